/*
 * Reads the newest security score event from the Windows event log, parses it into a SecurityScore
 * with one of three regular expressions, and then adds the latest BIOS, ME, secured component and
 * CVE results from a second channel. GetSecurityScoreEventLog drives the flow. The parser it picks
 * sets IsParseCVESCV, and GetDTDWELData reads that flag to decide whether the SCV and CVE events
 * are read at all. Each per-check event passes through GetWELData, which hands its description to
 * ParseEventLogDescription and ParseWELData to split status from return code. For certain codes or
 * statuses, ValidateJsonBlob checks the signed JSON result file of that check, and a missing file,
 * a failed check or an exception replaces the return code with a tampering value.
 */
using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.DataObjects;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.Common.Enums;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Text.RegularExpressions;
using Torritix.TrustedDevice.Common.Model;
using System.IO;
using System.Globalization;
using Newtonsoft.Json;

namespace Torritix.TrustedDevice.Common.Model
{
    /// <summary>
    /// Carries the status, return code, time text and, for BIOS events only, the full description
    /// of one per-check event read by EventLoggerHelper.GetWELData.
    /// </summary>
    public class WelResult
    {
        // product/vendor specific info
        public string ReturnCode { get; set; }
        /// <summary>
        /// Holds either the event's creation time as text (BIOS path) or the text captured by the
        /// timestamp group of the check's pattern.
        /// </summary>
        public string DateTime { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// All parameters default to empty strings, so new() gives a result whose fields are empty
        /// rather than null; ParseEventLogDescription relies on this when its pattern does not
        /// match.
        /// </summary>
        public WelResult(string returnCode = "", string dateTime = "", string status = "", string description = "")
        {
            this.ReturnCode = returnCode;
            this.DateTime = dateTime;
            this.Status = status;
            this.Description = description;
        }
    }
}

namespace Torritix.TrustedDevice.Common.Helpers
{
    public class EventLoggerHelper : IEventLogger
    {
        /// <summary>
        /// Name of the event log channel that GetWELData reads for the per-check result events.
        /// </summary>
        private const string DTDLogSource = "Torritix Trusted Device";
        /// <summary>
        /// Name of the channel holding the security score events; it also names the folder under
        /// the common application data folder that holds the JSON result files.
        /// </summary>
        private const string TorritixLogSource = "Torritix";
        private readonly ILog _log;
        private string JsonResultDirectoryPath { get; set; }
        /// <summary>
        /// Security score patterns are matched against the description with newlines turned into
        /// spaces. Every group is named, so .NET numbers them from 1 upward, left to right, and the
        /// parse methods read them by number: stts is 1, timestamp 2, scr 3, pssd 4, up to tpme at
        /// 16 in this full pattern.
        /// </summary>
        public const string SSWithServerResult = @"^(?<stts>.*).* at (?<timestamp>\w+).*Score: (?<scr>\d+).*Passed: (?<pssd>\d+), Medium: (?<wrng>\d+), High: (?<fld>\d+).*- Antivirus solution detected and enabled: (?<av>\w+).*- BIOS Admin Password set: (?<bap>\w+).*- BIOS Verification: (?<bv>\w+).*- ME Verification: (?<mev>\w+).*- Disk Encryption: (?<dske>\w+).*- Firewall solution detected and enabled: (?<fsde>\w+).*- Indicators of Attack detected: (?<ioad>\w+).*- CVE Verification: (?<cve>\w+).*- Secured Component Verification: (?<scv>\w+).*- TPM enabled: (?<tpme>\w+)";
        /// <summary>
        /// Same as SSWithServerResult but without the ME Verification group, so every group from
        /// dske onward sits one number lower: dske is 10 here and 11 in the full pattern, and tpme
        /// is 15.
        /// </summary>
        public const string SSWithServerResultOnAmd = @"^(?<stts>.*).* at (?<timestamp>\w+).*Score: (?<scr>\d+).*Passed: (?<pssd>\d+), Medium: (?<wrng>\d+), High: (?<fld>\d+).*- Antivirus solution detected and enabled: (?<av>\w+).*- BIOS Admin Password set: (?<bap>\w+).*- BIOS Verification: (?<bv>\w+).*- Disk Encryption: (?<dske>\w+).*- Firewall solution detected and enabled: (?<fsde>\w+).*- Indicators of Attack detected: (?<ioad>\w+).*- CVE Verification: (?<cve>\w+).*- Secured Component Verification: (?<scv>\w+).*- TPM enabled: (?<tpme>\w+)";
        /// <summary>
        /// Legacy pattern with no CVE or Secured Component groups; after ioad at 13 comes tpme at
        /// 14.
        /// </summary>
        public const string SSWithServerResultOld = @"^(?<stts>.*).* at (?<timestamp>\w+).*Score: (?<scr>\d+).*Passed: (?<pssd>\d+), Medium: (?<wrng>\d+), High: (?<fld>\d+).*- Antivirus solution detected and enabled: (?<av>\w+).*- BIOS Admin Password set: (?<bap>\w+).*- BIOS Verification: (?<bv>\w+).*- ME Verification: (?<mev>\w+).*- Disk Encryption: (?<dske>\w+).*- Firewall solution detected and enabled: (?<fsde>\w+).*- Indicators of Attack detected: (?<ioad>\w+).*- TPM enabled: (?<tpme>\w+)";
        /// <summary>
        /// In the per-check patterns, servicetag takes exactly seven characters, and result takes
        /// the run of letters, digits, spaces and dots after "Result: ". ParseWELData then splits
        /// that run at the dot.
        /// </summary>
        public const string MEVServerResult = @"^Torritix Trusted Device has completed an Intel ME Verification scan of the system with service tag (?<servicetag>.{7}) at (?<timestamp>.*)\..*Result: (?<result>[a-zA-Z0-9 ..]*).*$";
        public const string SCVServerResult = @"^Torritix Trusted Device has completed a Secured Component Verification scan of the system with service tag (?<servicetag>.{7}) at (?<timestamp>.*)\..*Result: (?<result>[a-zA-Z0-9 ..]*).*$";
        public const string CVEServerResult = @"^Torritix Trusted Device has completed a Common Vulnerabilities and Exposures \(CVE\) scan of the system with service tag (?<servicetag>.{7}) at (?<timestamp>.*)\..*Result: (?<result>[a-zA-Z0-9 ..]*).*$";
        /// <summary>
        /// Full paths of the signed JSON result files, one per check, built once in the constructor
        /// from fixed file names in the results folder.
        /// </summary>
        private readonly string bvJsonFilePath;
        private readonly string mevJsonFilePath;
        private readonly string scvJsonFilePath;
        private readonly string cveJsonFilePath;
        /// <summary>
        /// Culture captured at construction; it is used both to parse the BIOS return code and to
        /// format the BIOS tampering code.
        /// </summary>
        private readonly CultureInfo _currentCulture;
        /// <summary>
        /// Match time limit for the extra BIOS fields that GetDTDWELData reads from the
        /// description.
        /// </summary>
        private static readonly TimeSpan RegexTimeout = TimeSpan.FromMilliseconds(100);

        public string BvJsonFilePath => bvJsonFilePath;

        public string MevJsonFilePath => mevJsonFilePath;

        public string ScvJsonFilePath => scvJsonFilePath;

        public string CveJsonFilePath => cveJsonFilePath;

        private bool _isParseCVESCV;

        /// <summary>
        /// The parsers for the newer event formats set this to true and the legacy parser sets it
        /// to false; GetDTDWELData reads SCV and CVE results only while it is true. A failed parse
        /// leaves the value from the previous call in place.
        /// </summary>
        public bool IsParseCVESCV
        {
            get => _isParseCVESCV;
            set { _isParseCVESCV = value; }
        }
        /// <summary>
        /// Creates an instance of the EventLoggerHelper.
        /// </summary>
        /// <param name="logFactory"></param>
        public EventLoggerHelper(ILogFactory logFactory)
        {
            // A null factory throws here, before any paths are built.
            ArgumentNullException.ThrowIfNull(logFactory, nameof(logFactory));
            // Result files live under the common application data folder, in
            // Torritix\trusteddevice\results.
            string innerDirectoryPath = @"trusteddevice\results";
            string absolutePath = GetTorritixPath();
            // With CommonApplicationData at C:\ProgramData this gives
            // C:\ProgramData\Torritix\trusteddevice\results; Path.Combine accepts the trailing
            // separator that GetTorritixPath adds.
            JsonResultDirectoryPath = Path.Combine(absolutePath, innerDirectoryPath);
            // Each path is the folder plus a fixed file name and a .json extension;
            // ValidateJsonBlob reports false when the file does not exist.
            bvJsonFilePath = Path.Combine(JsonResultDirectoryPath, "4345CBAD-0910-48C1-B822-901A809A5590") + ".json";
            mevJsonFilePath = Path.Combine(JsonResultDirectoryPath, "CB18BDDF-94DD-44E1-84CB-69912CBBC9A3") + ".json";
            scvJsonFilePath = Path.Combine(JsonResultDirectoryPath, "7178FB8E-2667-4A00-B16F-FB7A5F5C1937") + ".json";
            cveJsonFilePath = Path.Combine(JsonResultDirectoryPath, "9C1A8B38-CDC9-45B6-807E-F5DFFB719308") + ".json";
            _currentCulture = CultureInfo.CurrentCulture;
            _log = logFactory.CreateLogger("EventLoggerHelper", typeof(EventLoggerHelper));
            _log.Info("EventLoggerHelper initiated.");
        }
        /// <summary>
        /// This method return the Torritix folder path for DTD
        /// </summary>
        /// <returns></returns>
        private string GetTorritixPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), TorritixLogSource) + Path.DirectorySeparatorChar;
        }
        /// <summary>
        /// Reads Event logs and parses BIOS returncode
        /// </summary>
        /// <returns>Bios verification return code.</returns>
        public WelResult GetBIOSVerificationEventLog(string eventQuery)
        {
            _log.Info("Reading the BIOS verification details.");
            // A null pattern sends the description down the BIOS branch of
            // ParseEventLogDescription, which takes the first number as the return code and keeps
            // the full description for the extra fields.
            return GetWELData(eventQuery, null, _log);
        }
        /// <summary>
        /// Reads Event logs and parses MEV returncode
        /// </summary>
        /// <returns>MEV verification return code.</returns>
        public WelResult GetMEVVerificationEventLog(string eventQuery)
        {
            _log.Info("Reading the MEV verification details.");
            return GetWELData(eventQuery, MEVServerResult, _log);
        }
        /// <summary>
        /// Reads Event logs and parses SCV returncode
        /// </summary>
        /// <returns>SCV verification return code.</returns>
        public WelResult GetSCVVerificationEventLog(string eventQuery)
        {
            _log.Info("Reading the secured component verification details.");
            return GetWELData(eventQuery, SCVServerResult, _log);
        }
        /// <summary>
        /// Reads Event logs and parses CVE returncode
        /// </summary>
        /// <returns>CVE verification return code.</returns>
        public WelResult GetCVEVerificationEventLog(string CVEQuery)
        {
            _log.Info("Reading the CVE details.");
            return GetWELData(CVEQuery, CVEServerResult, _log);
        }

        /// <summary>
        /// Queries result event logs and parses them to get the return code.
        /// </summary>
        /// <returns>WelResult objects</returns>
        public static WelResult GetWELData(string query, string regEx, ILog log)
        {
            // The query is an XPath filter on event IDs, like those built in
            // GetSecurityScoreEventLog; log is used without a null check.
            ArgumentNullException.ThrowIfNull(query, nameof(query));
            WelResult welResult = null;
            // Reads the channel named by DTDLogSource, while the score event comes from the
            // channel named by TorritixLogSource.
            EventLogQuery eventsQuery = new(DTDLogSource, PathType.LogName, query);
            log.Info($"Querying the result data : - {eventsQuery}");

            // Reading newest first makes the single ReadEvent below return the latest matching
            // event, so older results are ignored.
            eventsQuery.ReverseDirection = true;
            using (EventLogReader logReader = new(eventsQuery))
            {
                using EventRecord eventdetail = logReader.ReadEvent();
                // With no matching event welResult stays null, and callers carry that through
                // their ?. chains as null return codes.
                if (eventdetail != null)
                {
                    string description = eventdetail.FormatDescription();
                    log.Info("GetWELData description : - " + description);
                    // TimeCreated is nullable, and ToString on an empty value gives an empty
                    // string, so in that case the BIOS branch stores an empty DateTime.
                    welResult = ParseEventLogDescription(description, eventdetail.TimeCreated.ToString(),
                                                         regEx, log);
                }
            }
            return welResult;
        }
        /// <summary>
        /// Reads Event logs and parses it based on regular expression and returns Return code for respective scan
        /// Regex can be null for BIOS returncodes
        /// </summary>
        /// <param name="description">description from eventlog message</param>
        /// <param name="eventTime">Event time</param>
        /// <param name="regEx">used to extract returncode from description</param>
        /// <returns>return code for respective scans</returns>
        private static WelResult ParseEventLogDescription(string description, string eventTime, string regEx, ILog log)
        {
            log.Info("Parsing the BV/MEV/SCV data");
            // Starting from the all-empty WelResult means a pattern that does not match returns
            // empty strings rather than null.
            WelResult welResult = new();
            // A null description throws ArgumentNullException here, and GetWELData does not catch
            // it.
            ArgumentNullException.ThrowIfNull(description, nameof(description));
            if (regEx != null)
            {
                Regex regExpr = new(regEx);
                // '.' does not match '\n', so newlines become spaces to let one pattern span the
                // whole multi-line message; '\r' is left in place, and '.' matches it.
                Match match = regExpr.Match(description.Replace('\n', ' '));
                if (match.Success)
                {
                    log.Info("Regular expression matches for  - " + description);
                    // ParseWELData builds a fresh result that replaces the empty one, and the time
                    // text is then taken from the message's timestamp group, not from the event
                    // record.
                    welResult = ParseWELData(match);
                    welResult.DateTime = match.Groups["timestamp"].Value;
                }
            }
            else
            {
                // Only the text before the first blank line is searched. Example: "Code 2
                // done\r\n\r\nHashAlgorithm: X" gives ReturnCode "2"; text with no digit gives an
                // empty code.
                string strEvent = description.Split("\r\n\r\n")[0];
                welResult.ReturnCode = Regex.Match(strEvent, @"\d+").Value;
                // The full description is kept because GetDTDWELData reads HashAlgorithm,
                // PQCVerification, FallbackResult and ThreatIndicator from it.
                welResult.Description = description;
                if (eventTime != null)
                {
                    welResult.DateTime = eventTime;
                }
            }
            return welResult;
        }

        /// <summary>
        /// Helper method to reduce cognitive complexity.
        /// </summary>
        /// <param name="match">Regex match object containing the event log description.</param>
        /// <returns></returns>
        private static WelResult ParseWELData(Match match)
        {
            WelResult welResult = new WelResult();
            // Trimmed first, so spaces left over from the newline replacement do not count.
            string result = match.Groups["result"].Value.Trim();
            if (result.Contains("BIOS Torritix"))
            {
                // Anything from "BIOS Torritix" onward is not part of the result and is cut before
                // the dot split.
                result = result.Split("BIOS Torritix")[0].Trim();
            }
            // Status and return code are split at the dot when something follows it. Example:
            // "Passed. 7" gives Status "Passed" and ReturnCode "7"; "Passed. 7. x" also gives "7",
            // because only the second piece is taken.
            if ((result.Split(".").Length > 1) && !string.IsNullOrEmpty(result.Trim().Split(".")[1]))
            {
                welResult.Status = result.Split(".")[0].ToString().Trim();
                welResult.ReturnCode = result.Split(".")[1].ToString().Trim();
            }
            else
            {
                // No dot, or nothing after it, puts the same text in both fields: "Passed." gives
                // "Passed." for both, and an empty result gives empty strings.
                welResult.Status = result;
                welResult.ReturnCode = result;
            }
            return welResult;
        }

        /// <summary>
        /// Reads Event logs and parses security score computed by windows application
        /// </summary>
        /// <returns>Security score details.</returns>
        public SecurityScore GetSecurityScoreEventLog()
        {
            _log.Info("Reading the Security Score details.");
            SecurityScore securityScore = null;
            // Each query is an XPath filter matching any of the listed EventId values; the CVE
            // query has two IDs and the others three. These four are passed to GetDTDWELData and
            // run against DTDLogSource.
            string BVQuery = $"*[System/EventID={(int)EventId.BVFailure}" +
                $" or System/EventID = {(int)EventId.BVPass} " +
                $"or System/EventID = {(int)EventId.BVWarning}]";

            string SQQuery = $"*[System/EventID={(int)EventId.SSFail}" +
                $" or System/EventID = {(int)EventId.SSPass} " +
                $"or System/EventID = {(int)EventId.SSWarning}]";

            string MEVQuery = $"*[System/EventID={(int)EventId.ManageabilityEngineVerificationFailure}" +
                $" or System/EventID = {(int)EventId.ManageabilityEngineVerificationPass} " +
                $"or System/EventID = {(int)EventId.ManageabilityEngineVerificationWarning}]";

            string SCVQuery = $"*[System/EventID={(int)EventId.SecuredComponentVerificationFail}" +
                $" or System/EventID = {(int)EventId.SecuredComponentVerificationPass} " +
                $"or System/EventID = {(int)EventId.SecuredComponentVerificationWarning}]";

            string CVEQuery = $"*[System/EventID={(int)EventId.CommonVulnerabilitiesAndExposuresVuln}" +
                $" or System/EventID = {(int)EventId.CommonVulnerabilitiesAndExposuresSoc}]";

            // Only the score query runs here, against the TorritixLogSource channel, newest event
            // first.
            EventLogQuery eventsQuery = new(TorritixLogSource, PathType.LogName, SQQuery);

            _log.Info($"Security Score query : - {eventsQuery}");

            eventsQuery.ReverseDirection = true;
            using (EventLogReader logReader = new(eventsQuery))
            {
                using (EventRecord eventdetail = logReader.ReadEvent())
                {
                    if (eventdetail != null)
                    {
                        string description = eventdetail.FormatDescription();
                        _log.Info("Security Score WEL description : - " + description);
                        if (description != null)
                        {
                            // The pattern is chosen by marker text. "CVE Verification" together
                            // with "ME Verification" uses the full pattern, "CVE Verification"
                            // alone uses the pattern without the ME group, and no "CVE
                            // Verification" uses the legacy pattern. The wrong choice would shift
                            // every numbered group or fail to match.
                            if (description.Contains("CVE Verification")) // Newer DCP based SS events
                            {
                                if (description.Contains("ME Verification"))
                                {
                                    _log.Info("Try parsing the security score details");
                                    ParseSecurityScoreEventLog(description, SSWithServerResult, out securityScore);
                                }
                                else
                                {
                                    _log.Info("Try parsing the security score details for AMD");
                                    ParseSecurityScoreEventLogOnAmd(description, SSWithServerResultOnAmd, out securityScore);
                                }
                            }
                            else
                            {
                                /* Legacy Windows app based SS event */
                                _log.Info("Try parsing the legacy version of security score details");
                                ParseLegacySecurityScoreEventLog(description, SSWithServerResultOld, out securityScore);
                            }
                        }

                        // A failed match leaves securityScore null, so the time is set only on
                        // success; it comes from the event record, because the Result field holds
                        // the message's timestamp text.
                        if (securityScore != null)
                        {
                            securityScore.Timestamp = eventdetail.TimeCreated;
                        }
                    }
                }
            }
            // The per-check events are read only after a score was parsed, since the parser has
            // just set IsParseCVESCV for GetDTDWELData. With no score event, or no match, the
            // method returns null without reading them.
            if (securityScore != null)
            {
                GetDTDWELData(securityScore, BVQuery, MEVQuery, SCVQuery, CVEQuery);
            }
            _log.Info("Completed executing the method - GetSecurityScoreEventLog");
            return securityScore;
        }

        /// <summary>
        /// Fills the per-check fields of securityScore, which must not be null, in a fixed order:
        /// BIOS, then ME, then secured component and CVE when IsParseCVESCV is true. Each step
        /// reads the newest event and stores its return code, which can then be replaced by a
        /// tampering value after a check of that check's signed JSON file.
        /// </summary>
        public void GetDTDWELData(SecurityScore securityScore, string BVQuery, string MEVQuery, string SCVQuery, string CVEQuery)
        {
            // Processing WEL data
            WelResult welResult;

            // BIOS results take the null-pattern path, so ReturnCode is the first number in the
            // event text.
            welResult = GetBIOSVerificationEventLog(BVQuery);
            // ?. covers the whole chain: a missing event gives a null code, while an event with no
            // digit gives an empty string.
            securityScore.BVReturnCode = welResult?.ReturnCode.Trim();
            _log.Info("WEL BV return code - " + welResult?.ReturnCode?.Replace("\r", "").Replace("\n", ""));
            // Description is set only on the BIOS path, so these extra fields come from the BIOS
            // event alone; a field that is not found leaves its property unchanged.
            if (welResult?.Description != null)
            {
                var hashMatch = System.Text.RegularExpressions.Regex.Match(welResult.Description, @"HashAlgorithm:\s*(\S+)", System.Text.RegularExpressions.RegexOptions.None, RegexTimeout);
                if (hashMatch.Success)
                {
                    securityScore.HashAlgorithm = hashMatch.Groups[1].Value.Replace("\r", "").Replace("\n", "");
                    _log.Info("WEL BV HashAlgorithm - " + securityScore.HashAlgorithm);
                }

                var pqcMatch = System.Text.RegularExpressions.Regex.Match(welResult.Description, @"PQCVerification:\s*(\S+)", System.Text.RegularExpressions.RegexOptions.None, RegexTimeout);
                // bool.TryParse accepts "true" or "false" in any letter case; any other text
                // leaves PQCState at its current value, which is null on a new score.
                if (pqcMatch.Success && bool.TryParse(pqcMatch.Groups[1].Value, out bool pqc))
                {
                    securityScore.PQCState = pqc;
                    _log.Info($"WEL BV PQCVerification - {securityScore.PQCState}");
                }

                // Unlike the other fields, this one takes everything to the end of the line,
                // spaces included: "FallbackResult: a b\r\n" gives "a b".
                var fallbackMatch = System.Text.RegularExpressions.Regex.Match(welResult.Description, @"FallbackResult:\s*(.+?)(?:\r?\n|$)", System.Text.RegularExpressions.RegexOptions.None, RegexTimeout);
                if (fallbackMatch.Success)
                {
                    securityScore.FallbackResult = fallbackMatch.Groups[1].Value.Trim().Replace("\r", "").Replace("\n", "");
                    _log.Info("WEL BV FallbackResult - " + securityScore.FallbackResult);
                }

                var threatMatch = System.Text.RegularExpressions.Regex.Match(welResult.Description, @"ThreatIndicator:\s*(\S+)", System.Text.RegularExpressions.RegexOptions.None, RegexTimeout);
                if (threatMatch.Success)
                {
                    securityScore.ThreatIndicator = threatMatch.Groups[1].Value.Replace("\r", "").Replace("\n", "");
                    _log.Info("WEL BV ThreatIndicator - " + securityScore.ThreatIndicator);
                }
            }
            // int.TryParse leaves 0 for a null, empty or non-numeric string, so a missing BIOS
            // event or an unreadable code counts as code 0 and the result file is still checked.
            int.TryParse(securityScore.BVReturnCode, NumberStyles.Integer, _currentCulture, out int bvReturnCode);
            try
            {
                // Codes 0 and 1 are the only ones checked against the BIOS result file; any other
                // code is kept as read.
                if (bvReturnCode == 0 || bvReturnCode == 1)
                {
                    if (!ValidateJsonBlob(BvJsonFilePath))
                    {
                        _log.Info("Payload verification failed - tampered result detected");
                        securityScore.BVReturnCode = Convert.ToString(DTDResult.BvTamperingDetected, _currentCulture);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex, "Exception occurred while validating the BIOS result payload.");
                // Any exception while reading or verifying the file, including malformed JSON, is
                // treated the same as a failed check.
                securityScore.BVReturnCode = Convert.ToString(DTDResult.BvTamperingDetected, _currentCulture);
            }

            welResult = GetMEVVerificationEventLog(MEVQuery);
            // The status, not the return code, decides whether the ME result file is checked.
            string mevReturnString = welResult?.Status.Trim();
            securityScore.MEVReturnCode = welResult?.ReturnCode.Trim();
            _log.Info("WEL MEV return code - " + welResult?.ReturnCode);
            try
            {

                if (mevReturnString == Resources.MEVerificationSuccess || mevReturnString == Resources.MEVerificationFailure)
                {
                    if (!ValidateJsonBlob(MevJsonFilePath))
                    {
                        _log.Info("Payload verification failed - tampered result detected");
                        securityScore.MEVReturnCode = Resources.MEVTamperingDetected;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Exception occurred while validating the MEV result payload. : {0}", ex.ToString());
                securityScore.MEVReturnCode = Resources.MEVTamperingDetected;
            }


            // SCV and CVE are read only when the last parse set IsParseCVESCV; otherwise
            // SCVReturnCode and CVEReturnCode keep their current values, which are null on a new
            // score.
            if (IsParseCVESCV)
            {
                welResult = GetSCVVerificationEventLog(SCVQuery);
                string scvReturnString = welResult?.Status.Trim();
                securityScore.SCVReturnCode = welResult?.ReturnCode.Trim();
                _log.Info("WEL SCV return code - " + welResult?.ReturnCode);

                try
                {
                    if (scvReturnString == Resources.SCVSuccess || scvReturnString == Resources.SCVFailure)
                    {
                        if (!ValidateJsonBlob(ScvJsonFilePath))
                        {
                            _log.Info("SCV Payload verification failed - tampered result detected");
                            // The SCV and CVE tampering cases set the same resource value as the
                            // ME case.
                            securityScore.SCVReturnCode = Resources.MEVTamperingDetected;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Exception occurred while validating the SCV result payload. : {0}", ex.ToString());
                    securityScore.SCVReturnCode = Resources.MEVTamperingDetected;
                }

                welResult = GetCVEVerificationEventLog(CVEQuery);
                string cveReturnString = welResult?.Status.Trim();
                securityScore.CVEReturnCode = welResult?.ReturnCode.Trim();
                _log.Info("WEL CVE return code - " + welResult?.ReturnCode);

                try
                {
                    // Only the success status leads to a file check; && skips reading the file
                    // when the status differs.
                    if (cveReturnString == Resources.CveEventLogMessageSuccess && !ValidateJsonBlob(CveJsonFilePath))
                    {
                        _log.Info("CVE Payload verification failed - tampered result detected");
                        securityScore.CVEReturnCode = Resources.MEVTamperingDetected;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Exception occurred while validating the CVE result payload. : {0}", ex.ToString());
                    securityScore.CVEReturnCode = Resources.MEVTamperingDetected;
                }
            }


        }


        /// <summary>
        /// Validates the integrity of the JSON blob by verifying its signature and checking the payload.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool ValidateJsonBlob(string filePath)
        {
            // A missing file counts as failed verification, so callers mark the result as
            // tampered.
            if (!File.Exists(filePath))
            {
                return false;
            }

            // The file is first read with X509 as a list of certificates. Json.NET throws
            // JsonSerializationException when that node is a single string, and the second read
            // then treats it as one certificate. Other exceptions, such as malformed JSON, I/O
            // errors or a failure of the second read, pass to the caller.
            try
            {
                ResultBlob jsonResult = null;
                jsonResult = DeserializeContent<ResultBlob>(filePath);
                return Verifypayload(jsonResult);
            }
            catch (JsonSerializationException ex)
            {
                _log.Info("JsonSerializationException occurred - " + ex.Message);
                _log.Info("x509 node contains single certificate hence converting in to ResultBlobSinglex509 object");
                ResultBlobSinglex509 jsonResult = null;
                jsonResult = DeserializeContent<ResultBlobSinglex509>(filePath);
                return VerifypayloadWithSingleX509(jsonResult);
            }
        }
        /// <summary>
        /// Helper method to reduce cognitive complexity by extracting the JSON deserialization logic.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static T DeserializeContent<T>(string filePath)
        {
            // The whole file is read into memory and parsed in one step.
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));
        }
        /// <summary>
        /// Verify signature with Singlex509, which will used to validate the signature of the payload from single certificate in the blob.
        /// </summary>
        /// <param name="jsonResult"></param>
        /// <returns></returns>
        private bool VerifypayloadWithSingleX509(ResultBlobSinglex509 jsonResult)
        {
            BiosPayloadValidation validate = new();
            // Null-conditional reads let a null blob or signature reach ValidatePayload as null
            // arguments instead of throwing here.
            SignatureSinglex509 signature = jsonResult?.Signature;
            string signatureValue = signature?.Value;
            string payload = jsonResult?.Payload;
            string padding = signature?.Padding;
            string hashAlgo = signature?.HashAlg;
            string x509 = signature?.X509;

            return validate.ValidatePayload(signatureValue, payload, x509, padding, hashAlgo);
        }
        /// <summary>
        /// Verify signature with X509, which will used to validate the signature of the payload from first certificate in the blob.
        /// </summary>
        /// <param name="jsonResult"></param>
        /// <returns></returns>
        private bool Verifypayload(ResultBlob jsonResult)
        {
            BiosPayloadValidation validate = new();
            Signature signature = jsonResult?.Signature;

            string payload = jsonResult?.Payload;

            // Only the first certificate in the list is used. An empty list throws
            // ArgumentOutOfRangeException, which GetDTDWELData turns into a tampering code, while
            // a null list gives a null certificate.
            string x509 = signature?.X509?[0];
            string padding = signature?.Padding;
            string hashAlgo = signature?.HashAlg;

            // Arguments go in the order signature value, payload, certificate, padding and hash
            // algorithm, the same as in VerifypayloadWithSingleX509.
            return validate.ValidatePayload(signature?.Value, payload, x509, padding, hashAlgo);
        }

        /// <summary>
        /// Parse the security score details received from the event log
        /// </summary>
        /// <param name="description"></param>
        /// <param name="regEx"></param>
        /// <param name="securityScore"></param>
        private void ParseSecurityScoreEventLog(string description, string regEx, out SecurityScore securityScore)
        {
            // Returns through out: null when the full pattern does not match, otherwise a new
            // SecurityScore filled by group number.
            ArgumentNullException.ThrowIfNull(description, nameof(description));
            securityScore = null;
            Regex regExpr = new(regEx);
            Match match = regExpr.Match(description.Replace('\n', ' '));
            if (match.Success && match.Length > 0)
            {
                // Events in this format carry SCV and CVE results, so setting the flag lets
                // GetDTDWELData read them.
                IsParseCVESCV = true;
                securityScore = new SecurityScore();
                securityScore.Status = match.Groups[1].Value;
                // Result receives group 2, the timestamp group: a single run of word characters
                // after " at ".
                securityScore.Result = match.Groups[2].Value;
                securityScore.Score = match.Groups[3].Value;
                securityScore.SSPass = match.Groups[4].Value;
                securityScore.SSWarning = match.Groups[5].Value;
                securityScore.SSFail = match.Groups[6].Value;
                securityScore.AntiVirus = match.Groups[7].Value;
                securityScore.BiosAdminPass = match.Groups[8].Value;
                securityScore.BiosVerification = match.Groups[9].Value;
                securityScore.MEVerification = match.Groups[10].Value;
                securityScore.DiskEncryption = match.Groups[11].Value;
                securityScore.Firewall = match.Groups[12].Value;
                securityScore.IOA = match.Groups[13].Value;
                securityScore.CVE = match.Groups[14].Value;
                securityScore.SCV = match.Groups[15].Value;
                securityScore.TPM = match.Groups[16].Value;
            }
            _log.Info("Completed parsing the security score details.");
        }

        /// <summary>
        /// Same as ParseSecurityScoreEventLog, but for events without the ME field: MEVerification
        /// stays null, and the fields from DiskEncryption on are read one group lower.
        /// </summary>
        private void ParseSecurityScoreEventLogOnAmd(string description, string regEx, out SecurityScore securityScore)
        {
            ArgumentNullException.ThrowIfNull(description, nameof(description));
            securityScore = null;
            Regex regExpr = new(regEx);
            Match match = regExpr.Match(description.Replace('\n', ' '));
            if (match.Success && match.Length > 0)
            {
                IsParseCVESCV = true;
                securityScore = new SecurityScore();
                securityScore.Status = match.Groups[1].Value;
                securityScore.Result = match.Groups[2].Value;
                securityScore.Score = match.Groups[3].Value;
                securityScore.SSPass = match.Groups[4].Value;
                securityScore.SSWarning = match.Groups[5].Value;
                securityScore.SSFail = match.Groups[6].Value;
                securityScore.AntiVirus = match.Groups[7].Value;
                securityScore.BiosAdminPass = match.Groups[8].Value;
                securityScore.BiosVerification = match.Groups[9].Value;
                securityScore.DiskEncryption = match.Groups[10].Value;
                securityScore.Firewall = match.Groups[11].Value;
                securityScore.IOA = match.Groups[12].Value;
                securityScore.CVE = match.Groups[13].Value;
                securityScore.SCV = match.Groups[14].Value;
                securityScore.TPM = match.Groups[15].Value;
            }
            _log.Info("Completed parsing the security score details.");
        }

        /// <summary>
        /// Maps the legacy pattern. It has no CVE or SCV groups, so those fields stay null, and
        /// clearing the flag makes GetDTDWELData skip those two checks.
        /// </summary>
        private void ParseLegacySecurityScoreEventLog(string description, string regEx, out SecurityScore securityScore)
        {
            ArgumentNullException.ThrowIfNull(description, nameof(description));
            securityScore = null;
            Regex regExpr = new(regEx);
            Match match = regExpr.Match(description.Replace('\n', ' '));
            if (match.Success && match.Length > 0)
            {
                IsParseCVESCV = false;
                securityScore = new SecurityScore();
                securityScore.Status = match.Groups[1].Value;
                securityScore.Result = match.Groups[2].Value;
                securityScore.Score = match.Groups[3].Value;
                securityScore.SSPass = match.Groups[4].Value;
                securityScore.SSWarning = match.Groups[5].Value;
                securityScore.SSFail = match.Groups[6].Value;
                securityScore.AntiVirus = match.Groups[7].Value;
                securityScore.BiosAdminPass = match.Groups[8].Value;
                securityScore.BiosVerification = match.Groups[9].Value;
                securityScore.MEVerification = match.Groups[10].Value;
                securityScore.DiskEncryption = match.Groups[11].Value;
                securityScore.Firewall = match.Groups[12].Value;
                securityScore.IOA = match.Groups[13].Value;
                securityScore.TPM = match.Groups[14].Value;
            }
            _log.Info("Completed parsing the legacy security score details.");
        }

    }
}
