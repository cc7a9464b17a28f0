/*
 * Blocks the calling thread for the given number of seconds; a negative count returns at once
 * without sleeping.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Torritix.DordeTor.Client.Utilities
{
    public class WaitService : IWaitService
    {
        public void Wait(int seconds)
        {
            if(seconds < 0)
            {
                return;
            }
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
        }
    }
}
