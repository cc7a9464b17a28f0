using System;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// A statistics record linking OS, platform and driver id to a BSOD rate. All fields are
    /// strings, and the rate is not parsed here.
    /// </summary>
    public class DriversStaticalRecordInfo
    {
        /// <summary>
        /// It indicates the value os from catalog.
        /// </summary>
        public String OS
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates the platform.
        /// </summary>
        public String Platform
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates the driver id.
        /// </summary>
        public String Driver_Id
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates the rate.
        /// </summary>
        public String BsodRate
        {
            get;
            set;
        }
    }
}
