/*
 * Wraps a VerifierOption flags value. Set replaces the value, Add ORs bits in, Remove clears bits
 * with AND NOT, and Contains asks HasFlag whether every given bit is set. Reset returns the value
 * to NO_OPTION.
 */
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <inheritdoc cref="IVerifierOptions" />
    public class VerifierOptions : IVerifierOptions
    {
        /// <summary>
        /// The public setter changes Value directly, with the same effect as Set.
        /// </summary>
        public VerifierOption Value { get; set; }

        public VerifierOptions()
            :this(Interfaces.VerifierOption.NO_OPTION)
        {
        }

        public VerifierOptions(VerifierOption value)
        {
            Set(value);
        }

        /// <inheritdoc />
        public VerifierOption Get()
        {
            return Value;
        }

        /// <inheritdoc />
        public void Set(VerifierOption value)
        {
            Value = value;
        }

        /// <inheritdoc />
        public void Add(VerifierOption value)
        {
            Value |= value;
        }

        /// <inheritdoc />
        public void Remove(VerifierOption value)
        {
            // Clears only the given bits, and bits that are not set stay unset.
            Value &= ~value;
        }

        /// <inheritdoc />
        public bool Contains(VerifierOption value)
        {
            // HasFlag is true only when every bit of value is also set in Value.
            return Value.HasFlag(value);
        }

        /// <inheritdoc />
        public void Reset()
        {
            Set(Interfaces.VerifierOption.NO_OPTION);
        }
    }
}
