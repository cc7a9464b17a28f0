using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace Torritix.TrustedDevice.Common.DataObjects;

/// <summary>
/// Data Object that contains information about the operating system, used in the Respond workflows.
/// </summary>
public class OsInfo
{
    /// <summary>
    /// The operating system code; typically Windows, Linux, etc.
    /// </summary>
    /// <value>The os code, e.g. Windows, Linux etc.</value>
    [JsonProperty("osCode", NullValueHandling = NullValueHandling.Ignore)]
    public string OsCode { get; set; }
    /// <summary>
    /// The operating system architecture: x86, AMD64, ARM etc.
    /// </summary>
    /// <value>The os architecture, e.g. x86, AMD64, ARM etc.</value>
    [JsonProperty("osArch", NullValueHandling = NullValueHandling.Ignore)]
    public string OsArch { get; set; }
    /// <summary>
    /// The operating system architecture major version.
    /// </summary>
    /// <value>The major version.</value>
    [JsonProperty("majorVersion", NullValueHandling = NullValueHandling.Ignore)]
    public int MajorVersion { get; set; }
    /// <summary>
    /// The operating system architecture minor version.
    /// </summary>
    /// <value>The minor version.</value>
    [JsonProperty("minorVersion", NullValueHandling = NullValueHandling.Ignore)]
    public int MinorVersion { get; set; }

    /// <summary>
    /// Gets the operating system information.
    /// </summary>
    public void GetOperatingSystemInfo()
    {
        // Platform is the enum name, for example Win32NT or Unix, not a marketing name.
        OsCode = Environment.OSVersion.Platform.ToString();
        // This is the OS architecture, which can differ from the process architecture.
        OsArch = RuntimeInformation.OSArchitecture.ToString();
        Version currentVersion = Environment.OSVersion.Version;
        MajorVersion = currentVersion.Major;
        MinorVersion = currentVersion.Minor;
    }

    /// <summary>
    /// Overides ToString.
    /// </summary>
    /// <returns>A <see cref="string"/> that represents the current <see cref="OsInfo"/>.</returns>
    public override string ToString()
    {
        return $"OSInfo object with values: {OsCode}, {OsArch}, {MajorVersion}, {MinorVersion}.";
    }
}
