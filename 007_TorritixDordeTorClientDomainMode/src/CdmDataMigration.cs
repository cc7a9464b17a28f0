/*
 * Holds one data migration record: its id, source PC, start and end dates, elapsed seconds and
 * report path.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class CdmDataMigration
    {
        public string Id { get; set; }
        public ECdmReqMsg ComponentType { get; set; }
        public string SourcePC { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// MigrationStatus uses the same ECdmReqMsg enum type as ComponentType.
        /// </summary>
        public ECdmReqMsg MigrationStatus { get; set; }
        public long TimeElapsedInSeconds { get; set; }
        public string MigrationReportPath { get; set; }
    }
}
