/*
 * Returns new drive mappings and drive space figures, reusing the nested types of
 * MigrationReportSummary.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class RecalculateSpaceInfoData : IResponseData
    {
        public List<MigrationReportSummary.DriveMapping> DriveMappings { get; set; }
        public MigrationReportSummary.DriveSpaceInfo DriveSpaceInfo { get; set; }
    }
}
