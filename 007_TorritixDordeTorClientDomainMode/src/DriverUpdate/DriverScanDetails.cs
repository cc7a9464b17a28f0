using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// One driver found by a scan, with its catalog, download, hash, dependency and risk data.
    /// </summary>
    [Serializable]
    public class DriverScanDetails
    {
        /// <summary>
        /// Id of table called driver scan result.
        /// </summary>
        public long RecordID
        {
            get;
            set;
        }

       
        /// <summary>
        /// The scan run that produced this result.
        /// </summary>
        public DriverScan DriverScan
        {
            get;
            set;
        }

        /// <summary>
        /// Version in which the driver is released by Torritix.
        /// </summary>
        public string DriverTorritixVersion
        {
            get;
            set;
        }

        /// <summary>
        /// It contains the device description oof the driver identified by the scan..
        /// </summary>
        public string DeviceDescription
        {
            get;
            set;
        }


        /// <summary>
        /// Driver ID.
        /// </summary>
        public string DriverId
        {
            get;
            set;
        }

        /// <summary>
        /// Driver title.
        /// </summary>
        public string DriverTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Driver release date.
        /// </summary>
        public string DriverReleaseDate
        {
            get;
            set;
        }

        /// <summary>
        /// Driver description.
        /// </summary>
        public string DriverDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Driver category.
        /// </summary>
        public string DriverCategory
        {
            get;
            set;
        }

        /// <summary>
        /// Driver Type.
        /// </summary>
        public string DriverType
        {
            get;
            set;
        }

        /// <summary>
        /// Driver Category name.
        /// </summary>
        public string DriverTypeName
        {
            get;
            set;
        }

        /// <summary>
        /// Driver Category name.
        /// </summary>
        public string DriverCategoryName
        {
            get;
            set;
        }

        /// <summary>
        /// Catalog version.
        /// </summary>
        public string CatalogVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates if reboot is required.
        /// </summary>
        public bool RebootRequired
        {
            get;
            set;
        }

        /// <summary>
        /// Driver importance level.
        /// </summary>
        public string DriverImportanceLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Driver unique id which will be combo of driver id + os + hashvalue.
        /// </summary>
        public string DriverUniqeID
        {
            get;
            set;
        }

        /// <summary>
        /// Size of the driver package in MB.
        /// </summary>
        public string DriverSize
        {
            get;
            set;
        }

        /// <summary>
        /// List of Ids that this driver depends on or is depended by. (or) List of Ids that the driver requires.
        /// </summary>
        public UpdateDependency Dependencies
        {
            get;
            set;
        }

        /// <summary>
        /// Driver name.
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Driver download URL.
        /// </summary>
        public string DownloadUrl
        {
            get;
            set;
        }

        /// <summary>
        /// The Torritix catalog PnPId that includes the device.
        /// </summary>
        public string CatalogPnpId
        {
            get;
            set;
        }

        /// <summary>
        /// This property indicates at what time the big data was modified.
        /// </summary>
        public DateTime ModifiedTime { get; set; }

        /// <summary>
        /// Driver download URL.
        /// </summary>
        public string ImportantUrl
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates the hash algorithm.
        /// </summary>
        public string HashAlgorithm
        {
            get;
            set;
        }

        /// <summary>
        /// Driver update as dependency.
        /// </summary>
        public bool IsDependency
        {
            get;
            set;
        }

        /// <summary>
        /// Driver update has driver dependency.
        /// </summary>
        public bool HasDependency
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates the hash value.
        /// </summary>
        public string HashValue
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates if it is an third party driver managed by plugin update framework.
        /// </summary>
        public bool IsInventoryComponent
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates the sorting order.
        /// </summary>
        public long SortOrder
        {
            get;
            set;
        }

        /// <summary>
        /// This property contains driver name part of UUI.
        /// </summary>
        public string ComponentIdMatchingInventory
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates the inventory version.
        /// </summary>
        public string InventoryVersion
        {
            get;
            set;
        }

        /// <summary>
        /// It represents if it is dock driver update.
        /// </summary>
        public bool IsDockUpdate
        {
            get;
            set;
        }
        /// <summary>
        /// Flag for an ISV lock on this driver update.
        /// </summary>
        public bool IsIsvLocked { get; set; }

        /// <summary>
        /// It indicates the plugin id.
        /// </summary>
        public string PluginId { get; set; }

        /// <summary>
        /// It indicates the shared module the plugin uses.
        /// </summary>       
        public string SharedModules { get; set; }

        /// <summary>
        /// Defaults to false, so drivers with no BSOD data are not marked as crash causing.
        /// </summary>
        public bool IsBSodCausing { get; set; } = false;
        /// <summary>
        /// Defaults to false, so a power adapter is required only when this is set.
        /// </summary>
        public bool IsPowerAdapterRequired { get; set; } = false;
        /// <summary>
        /// It contains the BSOD rate of the driver.
        /// </summary>
        public string BsodRate { get; set; }

        /// <summary>
        /// It contains the BSOD version of the driver.
        /// </summary>
        public string BsodVersion { get; set; }

        /// <summary>
        /// This property contains driver unique id combination of driver id + os name + hash value while downloading the driver package.
        /// </summary>
        public string FileUniqueId { get; set; }

        /// <summary>
        /// Gets or sets the Bios password status.
        /// </summary>
        public string IsBiosPasswordSet { get; set; }
        /// <summary>
        /// Importance after reclassification, kept apart from DriverImportanceLevel so the catalog
        /// value stays intact.
        /// </summary>
        public string ReclassifiedDriverImportance { get; set; }
        /// <summary>
        /// BIOS code status for this driver.
        /// </summary>
        public EBiosCodeStatus BiosCodeStatus { get; set; }
    }

    /// <summary>
    /// Dependency graph by driver guid. Any of the lists may be null when there are no
    /// dependencies.
    /// </summary>
    public class UpdateDependency
    {
        /// <summary>
        /// Requires.
        /// </summary>
        public List<Guid> Requires { get; set; }

        /// <summary>
        /// Required by.
        /// </summary>
        public List<Guid> RequiredBy { get; set; }

        /// <summary>
        /// Roots.
        /// </summary>
        public List<Guid> Roots { get; set; }
    }

    /// <summary>
    /// Static lists shared process-wide with no locking. They start null until they are assigned.
    /// </summary>
    public static class FilteredDriverList
    {
        /// <summary>
        /// This property will list the valid drivers list.
        /// </summary>
        public static List<string> ValidDriverList { get; set; }

        /// <summary>
        /// This property will list the invalid drivers.
        /// </summary>
        public static List<string> InValidDriverList { get; set; }
    }
}
