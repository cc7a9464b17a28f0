using System;

namespace Torritix.DordeTor.Client.DomainModel.FullSysInfo
{
    /// <summary>
    /// One parameter a diagnostics test takes.
    /// </summary>
    [Serializable]
    public class Parameters
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }
    }
}
