/*
 * SoftwareChanges lists programs added, removed and changed, and all three lists use the
 * ProgramsAdded shape: a program name plus localized name/value properties.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class ProgramsProperty
    {
        public string LocalizedName { get; set; }
        public string Value { get; set; }

    }
    public class ProgramsAdded
    {
        public string ProgramName { get; set; }
        public List<ProgramsProperty> Properties { get; set; }
    }
    public class SoftwareChanges
    {
        public List<ProgramsAdded> ProgramsAdded { get; set; }
        public List<ProgramsAdded> ProgramsRemoved { get; set; }
        public List<ProgramsAdded> ProgramsChanged { get; set; }
    }
}
