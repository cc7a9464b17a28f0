using System;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// An exception caught in a plug-in, with the plug-in and function it came from
    /// (IPluginExceptionHelper.ExceptionCaught).
    /// </summary>
    public class PluginException : Exception, IPluginException
    {
        public PluginException(string message, Exception innerException = null) : base(message, innerException)
        {
        }

        public string PluginName { get; set; }

        public string FunctionName { get; set; }
    }
}
