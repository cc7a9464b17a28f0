/*
 * Abstract set of non-blank strings that compares entries case-insensitively. Every member is
 * virtual, so subclasses can add format checks on top. The bulk Add and Remove overloads route
 * each element through the virtual single-item overloads, so overrides of those apply to every
 * element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <inheritdoc cref="IStringSet" />
    public abstract class StringSet : IStringSet
    {
        /// <summary>
        /// InvariantCultureIgnoreCase treats "ABcd" and "abcd" as one entry. HashSet.Add keeps the
        /// spelling that was stored first.
        /// </summary>
        private readonly HashSet<string> _Strings = new(StringComparer.InvariantCultureIgnoreCase);

        /// <inheritdoc />
        public int Count => _Strings.Count;

        /// <inheritdoc />
        public virtual void Add(string str)
        {
            if (str == null)
            {
                throw new ArgumentNullException(nameof(str));
            }

            if (string.IsNullOrWhiteSpace(str))
            {
                // Add, Remove and Contains all reject empty or whitespace-only strings rather than
                // treating them as absent.
                throw new ArgumentException($"Argument '{nameof(str)}' is invalid: '{str}'");
            }

            _Strings.Add(str);
        }

        /// <inheritdoc />
        public virtual void Add(IEnumerable<string> strs)
        {
            if (strs == null)
            {
                throw new ArgumentNullException(nameof(strs));
            }

            // Stops at the first invalid element and throws. Elements before it remain added.
            foreach (string str in strs)
            {
                Add(str);
            }
        }

        /// <inheritdoc />
        public virtual void Remove(string str)
        {
            if (str == null)
            {
                throw new ArgumentNullException(nameof(str));
            }

            if (string.IsNullOrWhiteSpace(str))
            {
                throw new ArgumentException($"Argument '{nameof(str)}' is invalid: '{str}'");
            }

            // Removing a string that is not present, in any casing, is a no-op.
            _Strings.Remove(str);
        }

        /// <inheritdoc />
        public virtual void Remove(IEnumerable<string> strs)
        {
            if (strs == null)
            {
                throw new ArgumentNullException(nameof(strs));
            }

            foreach (string str in strs)
            {
                Remove(str);
            }
        }

        /// <inheritdoc />
        public virtual bool Contains(string str)
        {
            if (str == null)
            {
                throw new ArgumentNullException(nameof(str));
            }

            if (string.IsNullOrWhiteSpace(str))
            {
                throw new ArgumentException($"Argument '{nameof(str)}' is invalid: '{str}'");
            }

            return _Strings.Contains(str);
        }

        /// <inheritdoc />
        public virtual void Clear()
        {
            _Strings.Clear();
        }

        /// <inheritdoc />
        public virtual bool IsEmpty()
        {
            return _Strings.Count == 0;
        }

        /// <inheritdoc />
        public virtual IEnumerator<string> GetEnumerator()
        {
            return _Strings.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
