/*
 * Defines request payloads for hardware tests, system enumeration, settings changes, crash and
 * system-change history, session termination and Bsod queries, plus one response type. Most
 * request classes pair a parameterless constructor with a copy constructor that assigns each
 * property from another instance. A matching Args subclass adds the IArguments marker and forwards
 * to that copy constructor, so an existing request can be rewrapped as arguments without copying
 * fields by hand. Copies are shallow: reference-typed members such as RequestDetails and device
 * lists end up shared between source and copy.
 */
using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class RunTestRequest
    {
        public RunTestRequest()
        {

        }
        /// <summary>
        /// Copies by reference, so RequestDetails, SelectedDevices and systemInformation are the
        /// same objects in both instances, and a list change made through one is seen through the
        /// other. A null baseObj throws NullReferenceException.
        /// </summary>
        public RunTestRequest(RunTestRequest baseObj)
        {
            RequestDetails = baseObj.RequestDetails;
            Language = baseObj.Language;
            ProcessId = baseObj.ProcessId;
            ParentHandle = baseObj.ParentHandle;
            SelectedDevices= baseObj.SelectedDevices;
            systemInformation = baseObj.systemInformation;
        }
        public RequestDetails RequestDetails { get; set; }
        public string Language { get; set; }
        public int ProcessId { get; set; }
        public int ParentHandle { get; set; }

        public List<SelectedDeviceInfo> SelectedDevices { get; set; }

        public SystemInformation systemInformation { get; set; }
    }

    [Serializable]
    public class SystemInfoRequest
    {
        public RequestDetails RequestDetails { get; set; }
        public EEnumerationType EnumerationType { get; set; }
        /// <summary>
        /// A new instance starts at en-US; the copy constructor overwrites it with the source's
        /// value, even when that value is null.
        /// </summary>
        public string Language { get; set; } = "en-US";

        public SystemInfoRequest() { }

        public SystemInfoRequest(SystemInfoRequest baseObj)
        {
            RequestDetails = baseObj.RequestDetails;
            EnumerationType = baseObj.EnumerationType;
            Language = baseObj.Language;
        }
    }

    /// <summary>
    /// Class contains details on selected devices
    /// </summary>
    [Serializable]
    public class SelectedDeviceInfo
    {

        /// <summary>
        /// Gets or sets device Id
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets processed script file name
        /// </summary>
        public string ScriptFileName { get; set; }
    }

    [Serializable]
    public class SetSettingRequest
    {
        public SetSettingRequest()
        {

        }
        /// <summary>
        /// Assigns all fifteen properties one by one; a property added to this class must also be
        /// added here, or copies will leave it at its default.
        /// </summary>
        public SetSettingRequest(SetSettingRequest baseObj)
        {
            RequestDetails = baseObj.RequestDetails;
            Command = baseObj.Command;
            Locale = baseObj.Locale;
            ProxyType = baseObj.ProxyType;
            ProxyURL = baseObj.ProxyURL;
            ProxyPort = baseObj.ProxyPort;
            ProxyUser = baseObj.ProxyUser;
            ProxyPassword = baseObj.ProxyPassword;
            Upload = baseObj.Upload;
            Download = baseObj.Download;
            NotificationLow = baseObj.NotificationLow;
            NotificationMedium = baseObj.NotificationMedium;
            NotificationHigh = baseObj.NotificationHigh;
            ScheduleEnabled = baseObj.ScheduleEnabled;
            Status = baseObj.Status;
        }
        public RequestDetails RequestDetails { get; set; }
        public string Command { get; set; }
        public string Locale { get; set; }
        /// <summary>
        /// Every setting, including port and on/off-like values, is held as a string, so nothing
        /// here parses or checks them.
        /// </summary>
        public string ProxyType { get; set; }
        public string ProxyURL { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
        public string Upload { get; set; }
        public string Download { get; set; }
        public string NotificationLow { get; set; }
        public string NotificationMedium { get; set; }
        public string NotificationHigh { get; set; }
        public string ScheduleEnabled { get; set; }
        public string Status { get; set; }
    }
    [Serializable]
    public class GetAppCrashRequest
    {
        public GetAppCrashRequest()
        {

        }
        /// <summary>
        /// GetAppCrashRequest and SystemChangeRequest carry the same two members and copy them the
        /// same way, keeping the date filter as unparsed text.
        /// </summary>
        public GetAppCrashRequest(GetAppCrashRequest baseObj)
        {
            RequestDetails = baseObj.RequestDetails;
            SearchFromDateTime = baseObj.SearchFromDateTime;
        }
        public RequestDetails RequestDetails { get; set; }

        public string SearchFromDateTime { get; set; }
    }

    [Serializable]
    public class SystemChangeRequest
    {
        public SystemChangeRequest()
        {
        }

        public SystemChangeRequest(SystemChangeRequest baseObj)
        {
            RequestDetails = baseObj.RequestDetails;
            SearchFromDateTime = baseObj.SearchFromDateTime;
        }

        public RequestDetails RequestDetails { get; set; }

        public string SearchFromDateTime { get; set; }
    }

    /// <summary>
    /// Unlike its neighbors, it has no copy constructor and no Args subclass.
    /// </summary>
    public class FullSysInfoRequest
    {
        public RequestDetails RequestDetails { get; set; }
    }
    /// <summary>
    /// The copy constructor takes any SystemInfoRequest, so Language comes from the source rather
    /// than from the en-US default.
    /// </summary>
    [Serializable]
    public class EnumerationRequestArgs : SystemInfoRequest, IArguments
    {
        public EnumerationRequestArgs()
        {

        }
        public EnumerationRequestArgs(SystemInfoRequest baseObj) : base(baseObj)
        {

        }
    }

    [Serializable]
    public class RunTestArgs : RunTestRequest, IArguments
    {
        public RunTestArgs()
        {
        }
        public RunTestArgs(RunTestRequest baseObj) : base(baseObj)
        {

        }
    }

    /// <summary>
    /// Implements IArguments directly, without a request base class; its single member is named
    /// Request, not RequestDetails.
    /// </summary>
    [Serializable]
    public class CancelJobArgs :IArguments
    {
        public RequestDetails Request { get; set; }
    }
    
    [Serializable]
    public class TerminateSessionRequest
    {
        public TerminateSessionRequest()
        {
        }

        /// <summary>
        /// Copies the request reference, timeout and reason; TimeOutInSecs is a plain int with no
        /// range check, so zero or negative values pass through.
        /// </summary>
        public TerminateSessionRequest(TerminateSessionRequest request)
        {
            Request = request.Request;
            TimeOutInSecs = request.TimeOutInSecs;
            Reason = request.Reason;
        }

        public RequestDetails Request { get; set; }

        public int TimeOutInSecs { get; set; }

        public string Reason { get; set; }
    }

    [Serializable]
    public class TerminateSessionArgs : TerminateSessionRequest, IArguments
    {
        public TerminateSessionArgs()
        {
        }

        public TerminateSessionArgs(TerminateSessionRequest baseObj) : base(baseObj)
        {
        }
    }

    [Serializable]
    public class GetAppCrashArgs : GetAppCrashRequest, IArguments
    {
        public GetAppCrashArgs()
        {

        }
        public GetAppCrashArgs(GetAppCrashRequest baseObj) : base(baseObj)
        {

        }
    }

    /// <summary>
    /// Can serve as MessageResponse.ResponseData through IResponseData, and carries only a success
    /// flag.
    /// </summary>
    [Serializable]
    public class SystemHistoryResponse : IResponseData
    {
        public bool Status { get; set; }
    }

    /// <summary>
    /// This class has all parameters to publish and subscribe mesage for system perfromance
    /// </summary>
    [Serializable]
    public class BsodRequest
    {
        public BsodRequest() { }
        /// <summary>
        /// Copies the same members as RunTestRequest's copy constructor, minus systemInformation,
        /// plus LaunchContext and SearchFromDateTime; SelectedDevices remains a shared list
        /// reference.
        /// </summary>
        public BsodRequest(BsodRequest request)
        {
            this.RequestDetails = request.RequestDetails;
            LaunchContext = request.LaunchContext;
            Language = request.Language;
            ProcessId = request.ProcessId;
            ParentHandle = request.ParentHandle;
            SelectedDevices = request.SelectedDevices;
            SearchFromDateTime = request.SearchFromDateTime;
        }

        public RequestDetails RequestDetails { get; set; }
        public ELaunchContext LaunchContext { get;set; }

        public string Language { get; set; }

        public int ProcessId { get; set; }

        public int ParentHandle { get; set; }

        public List<SelectedDeviceInfo> SelectedDevices { get; set;}

        public string SearchFromDateTime { get; set; }
    }

    /// <summary>
    /// Adds the IArguments marker to BsodRequest, and its one-argument constructor reuses the base
    /// copy constructor.
    /// </summary>
    public class BsodRequestArgs : BsodRequest, IArguments
    {
        public BsodRequestArgs() { }
        public BsodRequestArgs(BsodRequest baseObj) : base(baseObj) { }
    }
}
