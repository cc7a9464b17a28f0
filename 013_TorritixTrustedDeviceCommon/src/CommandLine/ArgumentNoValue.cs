/*
 * Handles a bare flag by invoking the supplied callback, if any, without touching the argument
 * queue. It always reports success, so such a flag never aborts parsing.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.CommandLine
{
    public class ArgumentNoValue : Argument
    {
        private readonly Notify _notifyDelegate;

        public delegate void Notify();

        public ArgumentNoValue(string name, string description, bool hidden, Notify notifyDelegate)
            : base(name, description, hidden)
        {
            _notifyDelegate = notifyDelegate;
        }

        public override bool Handle(ref Queue<string> argsQ)
        {
            _notifyDelegate?.Invoke();
            return true;
        }
    }
}
