/*
 * Handles a flag that needs a value by taking the next queued argument and passing it to the
 * callback.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.CommandLine
{
    public class ArgumentWithValue : Argument
    {
        private readonly SetValue _setValueDelegate;

        public delegate void SetValue(string value);

        public ArgumentWithValue(string name, string description, bool hidden, SetValue setValueDelegate)
            : base(name, description, hidden)
        {
            _setValueDelegate = setValueDelegate;
        }

        public override bool Handle(ref Queue<string> argsQ)
        {
            // A missing value, or a following token that itself parses as a flag, returns false so
            // the parser aborts, and nothing is dequeued in that case.
            if (argsQ.Count == 0 || Helper.IsFlag(argsQ.Peek()))
            {
                return false;
            }

            var val = argsQ.Dequeue();

            _setValueDelegate?.Invoke(val);

            return true;
        }
    }
}
