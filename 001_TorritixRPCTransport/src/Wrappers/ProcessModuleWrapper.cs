/*
 * Exposes a ProcessModule through IProcessModuleWrapper, forwarding each property read to the
 * wrapped module and disposing that module at most once.
 */
using Microsoft;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.RPC.Transport.Wrappers
{
   [ExcludeFromCodeCoverage]
   public class ProcessModuleWrapper : IProcessModuleWrapper, IDisposable
   {
      bool _disposedValue;
      ProcessModule _processModule;

      /// <summary>
      /// The module is required here, so the forwarding getters below dereference it without null
      /// checks.
      /// </summary>
      public ProcessModuleWrapper(ProcessModule processModule)
      {
         Requires.NotNull(processModule, nameof(processModule));

         _processModule = processModule;
      }
      public string ModuleName => _processModule.ModuleName;

      public string FileName => _processModule.FileName;

      public nint BaseAddress => _processModule.BaseAddress;

      public int ModuleMemorySize => _processModule.ModuleMemorySize;

      public nint EntryPointAddress => _processModule.EntryPointAddress;

      public FileVersionInfo FileVersionInfo => _processModule.FileVersionInfo;

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      protected virtual void Dispose(bool disposing)
      {
         // The flag turns repeated Dispose calls into no-ops, so the module is disposed only on
         // the first call.
         if (!_disposedValue)
         {
            if (disposing)
            {
               // The field is cleared after disposal, so the wrapper no longer holds a reference
               // to the module.
               if (_processModule is not null)
               {
                  _processModule.Dispose();
                  _processModule = null;
               }
            }
            _disposedValue = true;
         }
      }
   }
}
