using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Management;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Utility class using WMI to retrieve SM-Bios specification data.
    /// </summary>
    /// <remarks>
    /// This is the class for interacting with the SM-Bios information.<br/>
    /// It uses the WMI route then parses the tables for easy access to the bios information.<br/>
    /// </remarks>
    public class WmiSmBios : IWmiSmBios
    {
        /// <summary>
        /// Structure types we natively support from SM-Bios
        /// </summary>
        public enum SupportedStructureTypes : byte
        {
            /// <summary>
            /// Bios Information
            /// </summary>
            BiosInformationStructure = 0,

            /// <summary>
            /// System Information
            /// </summary>
            SystemInformationStructure = 1,

            /// <summary>
            /// Baseboard Information
            /// </summary>
            BaseBoardInformationStructure = 2,

            /// <summary>
            /// Chasis type
            /// </summary>
            ChassisTypeStructure = 3,

            /// <summary>
            /// Processor information
            /// </summary>
            ProcessorInformationStructure = 4,

            /// <summary>
            /// OEM String Structure
            /// </summary>
            OemStringStructure = 11,

            /// <summary>
            /// Memory device Structure
            /// </summary>
            MemoryDeviceStructure = 17,

            /// <summary>
            /// Memory Array Mapped Address
            /// </summary>
            MemoryArrayMappedAddress = 19,

            /// <summary>
            /// Battery Info Structure
            /// </summary>
            BatteryInfoStructure = 22,

            /// <summary>
            /// Memory Channel
            /// </summary>
            MemoryChannel = 37,

            /// <summary>
            /// Revisions and id's
            /// </summary>
            RevisionsAndIdsStructure = 208,

            /// <summary>
            /// Inactive Structure
            /// </summary>
            InactiveStructure = 126,

            /// <summary>
            /// End Of Table
            /// </summary>
            EndOfTableStructure = 127
        }

        /// <summary>
        /// Hostname for localhost
        /// </summary>
        private const string HostName = "127.0.0.1";
        private readonly ILogger _log = LogManager.GetLogger(typeof(WmiSmBios));
        private readonly List<SmBiosStructure> _structures;
        private readonly byte[] _rawSmBiosTableData;

        /// <summary>
        /// Separators for the board serial string. The part after the first separator is returned
        /// as the service tag.
        /// </summary>
        private readonly char[] _serialNumberDelimiters = { '/', '.', '!', '$', '@' };

        [ExcludeFromCodeCoverage]
        public WmiSmBios()
        {
            try
            {
                ManagementScope scope = new ManagementScope($"\\\\{HostName}\\root\\WMI");
                scope.Connect();
                ObjectQuery query = new ObjectQuery("SELECT * FROM MSSmBios_RawSMBiosTables");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                // When several instances carry data, the last non-null SMBiosData wins. If none
                // do, the array stays null, the MemoryStream constructor throws
                // ArgumentNullException, and that is rethrown below as a parse error.
                foreach (ManagementObject mo in searcher.Get())
                {
                    if (mo["SMBiosData"] != null)
                    {
                        this._rawSmBiosTableData = (byte[])mo["SMBiosData"];
                    }
                }
                using (MemoryStream mstream = new MemoryStream(this._rawSmBiosTableData))
                {
                    using (BinaryReader reader = new BinaryReader(mstream))
                    {
                        this._structures = new List<SmBiosStructure>();
                        // CanRead does not change with position, so the loop ends only at a
                        // type-127 structure or when an exception leaves it.
                        while (reader.BaseStream.CanRead)
                        {
                            SmBiosStructure structure = null;
                            // Consumes the type byte that the SmBiosStructure constructor steps
                            // back over. At the end of the data this read throws before any
                            // structure is built.
                            reader.ReadByte();
                            try
                            {
                                // A structure that fails to parse is logged and skipped, and
                                // reading goes on from wherever the failed read left the stream.
                                structure = new SmBiosStructure(reader);
                                this._structures.Add(structure);
                                if (structure.Type == (byte)SupportedStructureTypes.EndOfTableStructure)
                                {
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                this._log.Error("Error in parsing: " + ex.Message);
                            }
                        }
                    }
                }
            }
            catch (ManagementException ex)
            {
                throw new ManagementException("Error getting table from WMI.", ex);
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException("Error parsing structures from table.", ex);
            }
        }

        public string GetSystemServiceTag()
        {
            List<string> serialNumberParts = GetSerialNumberParts();
            // Gives the second delimited part, so "X/ABC123/Y" returns "ABC123". The result is
            // null when the serial has fewer than two parts.
            return serialNumberParts?.ElementAtOrDefault(1);
        }

        /// <summary>
        /// Gets structures by type.
        /// </summary>
        /// <param name="type">
        /// The requested type.
        /// </param>
        /// <returns>
        /// A list of <seealso cref="SmBiosStructure"/> import for smbios
        /// </returns>
        [ExcludeFromCodeCoverage]
        private List<SmBiosStructure> GetStructsByType(SupportedStructureTypes type)
        {
            List<SmBiosStructure> structsByType = new List<SmBiosStructure>();

            foreach (SmBiosStructure structure in this._structures)
            {
                if (structure.Type == (byte)type)
                {
                    structsByType.Add(structure);
                }
            }

            if (structsByType.Count == 0)
            {
                // Throws when the table has no structure of the type. GetSystemServiceTag does not
                // catch this, so the exception reaches its caller.
                throw new Exception($"No tables found for type: {type}");
            }

            return structsByType;
        }

        /// <summary>
        /// Gets the <see cref="SmBiosStructure.GetStringByIndex"/> value by the specified offset, plus peeking the length. <br/>
        /// This int is the non-zero based index of the string in the string set.
        /// </summary>
        /// <param name="structure">
        /// The structure to retrieve the value from.
        /// </param>
        /// <param name="offset">
        /// The offset of the value.
        /// </param>
        /// <param name="length">
        /// The length of the field.
        /// </param>
        /// <returns>
        /// The string value of the specified field.
        /// </returns>
        /// <remarks>
        /// This gets the <b>SmBiosStructure.GetStringByIndex</b> value of the byte located at the specified field.
        /// The index is non-zero based.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        private static string GetValueByOffset(SmBiosStructure structure, byte offset, uint length)
        {
            // Only single-byte fields hold string indexes, and any other length throws.
            if (length == 1)
            {
                byte index = structure.Header[offset];
                // An index of 0, or one past the string set, gives null.
                if (structure.GetStringByIndex(index) is string resultString)
                {
                    return resultString;
                }
            }
            else
            {
                throw new Exception("Length not of byte, fetching string failed");
            }
            return null;
        }

        private List<string> GetSerialNumberParts()
        {
            // In SMBIOS, offset 7 of a type 2 (baseboard) structure holds the string index of the
            // board serial number.
            SmBiosStructure baseBoardStruct = GetStructsByType(SupportedStructureTypes.BaseBoardInformationStructure).FirstOrDefault();
            string boardSerialNumber = GetValueByOffset(baseBoardStruct, 7, 1);

            // A serial of two characters or fewer gives an empty list, so the service tag comes
            // back null.
            if (string.IsNullOrEmpty(boardSerialNumber) || boardSerialNumber.Length <= 2)
            {
                return new List<string>();
            }

            // Split keeps empty entries, so a leading or doubled separator still counts as a part.
            // "/ABC" gives ["", "ABC"], and index 1 is "ABC".
            string[] serialNumberParts = boardSerialNumber.Split(_serialNumberDelimiters);
            return serialNumberParts?.ToList();
        }
    }
}
