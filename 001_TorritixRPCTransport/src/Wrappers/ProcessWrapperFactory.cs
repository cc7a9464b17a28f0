/*
 * Opens a running process by id and wraps it with the shared module-wrapper factory.
 * GetProcessPathName uses it and disposes the result.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torritix.RPC.Transport.Wrappers
{
    [ExcludeFromCodeCoverage]
    public class ProcessWrapperFactory
    {
        private readonly ProcessModuleWrapperFactory _processModuleWrapperFactory;

        public ProcessWrapperFactory(ProcessModuleWrapperFactory processModuleWrapperFactory)
        {
            Microsoft.Requires.NotNull(processModuleWrapperFactory , nameof(processModuleWrapperFactory));

            _processModuleWrapperFactory = processModuleWrapperFactory;
        }

        /// <summary>
        /// Throws ArgumentException when no process runs with processId. The caller owns the
        /// returned wrapper and must dispose it.
        /// </summary>
        public virtual IProcessWrapper GetProcessById(int processId)
        {
            return new ProcessWrapper(System.Diagnostics.Process.GetProcessById(processId), _processModuleWrapperFactory);
        }
    }
}
