/*
 * Carries an installation status code and its time, both as strings.
 */
namespace Torritix.DordeTor.Client.DomainModel.AddLogger
{
    public class InstallationStateInfo
    {
        public string StatusCode { get; set; }
        public string Time { get; set; }
    }
}
