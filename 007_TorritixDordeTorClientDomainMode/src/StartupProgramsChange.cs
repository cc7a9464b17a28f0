/*
 * Pairs a startup program name with its status string.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class StartupProgramsChange
    {
        public string ProgramName { get; set; }
        public string ProgramStatus { get; set; }
    }
}
