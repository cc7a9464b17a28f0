using System;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// To execute in thread safe manner and to capture exceptions
    /// </summary>
    /// <typeparam name="T">Method input argument type</typeparam>
    /// <typeparam name="T1">Method return type, use "object"</typeparam>
    public interface IPluginExceptionHelper<T, T1>
    {
        /// <summary>
        /// Event notification of exceptions thrown
        /// </summary>
        event EventHandler<PluginException> ExceptionCaught;

        /// <summary>
        /// Provide the exception-handler an action to perform 
        /// </summary>
        T1 Execute(T arg, string pluginName = "");
    }
}
