using System.Collections.Generic;
using Torritix.TrustedDevice.Agent.Common.Events;

namespace Torritix.TrustedDevice.Agent.Common.Interfaces
{
    /// <summary>
    /// Contains a Hash and the Hash Type used for verification purposes.
    /// </summary>
    public interface IHashData
    {
        /// <summary>
        /// The type of hash from the HashEnum enumeration.
        /// </summary>
        HashEnum HashType { get; }

        /// <summary>
        /// The hash in the form of a byte list.
        /// </summary>
        IReadOnlyList<byte> Hash { get; }
    }
}
