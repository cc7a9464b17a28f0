/*
 * Pairs a feature name with an on/off state, untyped arguments and a launch context.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class DordeTorFeatures
    {
        public EFeatureName FeatureName { get; set; }
        public bool State { get; set; } 
        public IEnumerable<object> Arguments { get; set; }
        public ELaunchContext Context { get; set; }
    }
}
