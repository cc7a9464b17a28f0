using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains Bsod alert details.
    /// </summary>
    [Serializable]
    public class BsodAlertDetails : ScanResultBase
    {
        public string BugCheckCode { get; set; }

        public List<string> BugCheckParams { get; set; }

        public string Driver { get; set; }

        public string DriverVersion { get; set; }

        public string Device { get; set; }

        public string ReportID { get; set; }
    }
}
