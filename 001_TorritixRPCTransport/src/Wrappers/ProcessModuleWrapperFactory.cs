using Microsoft;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.RPC.Transport.Wrappers
{
   /// <summary>
   /// It only builds the real wrapper, so there is nothing of its own to test.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public class ProcessModuleWrapperFactory
   {
      public virtual IProcessModuleWrapper CreateMainModule(IProcessWrapper processWrapper)
      {
         Requires.NotNull(processWrapper, nameof(processWrapper));

         //Must use realProcess so we can get access to main module
         return new ProcessModuleWrapper(processWrapper.RealProcess.MainModule);
      }
   }
}
