using Torritix.DordeTor.Client.AgentContracts;
using Torritix.DordeTor.Client.Contracts;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DomainModel.DriverUpdate;
using Torritix.DordeTor.Client.DomainModel.FullSysInfo;
using Torritix.DordeTor.Client.DomainModel.Utility;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities.AddOnUtility;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Torritix.DordeTor.Client.XmlSchemaDefinition.Generated;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Claims;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.Utilities.AddOnUtility
{
    /// <summary>
    /// Utility methods to be used by Scripings for processing their AddOn commands
    /// </summary>
    public static class ScriptUtilityProvider
    {
        #region private fields
        private static readonly Torritix.DordeTor.Client.Logger.ILogger Logger = Torritix.DordeTor.Client.Logger.LogManager.GetLogger(typeof(ScriptUtilityProvider));
        #endregion

        #region public Methods

        //Check for UI busy status
        public static bool CheckForUIBusy(ICentralDataStore centralDataStore)
        {
            // This blocks synchronously on the async call. ConfigureAwait(false) avoids resuming
            // on the caller's context while the caller waits.
            bool isUIBusy = centralDataStore.IsUIBusyAsync().ConfigureAwait(false).GetAwaiter().GetResult();
            Logger.Info($"UI busy status = {isUIBusy}");
            return isUIBusy;
        }


        //Action to take based addon status
        public static bool CheckIsAddOnValid(string addOnStatus)
        {
            var isAddOnValid = false;

            // Any name or numeric string that Enum.TryParse accepts counts as valid unless it
            // parses to Deleted. An unparsable or null status is treated as not valid.
            if (Enum.TryParse<ENotificationStatus>(addOnStatus, out ENotificationStatus status))
            {              
                isAddOnValid = status != ENotificationStatus.Deleted;
            }
            else
            {
                Logger.Error($"Not able to parse {nameof(addOnStatus)} value = '{addOnStatus}' to type {nameof(ENotificationStatus)}");
            }

            return isAddOnValid;
        }

        //Delete file or folder of given path
        public static bool DeleteFiles(string path)
        {
            try
            {
                if(string.IsNullOrWhiteSpace(path))
                {
                    Logger.Error($"FilePath is not passed for delete operation");
                    return false;
                }

                if (File.Exists(path)
                        || Directory.Exists(path))
                {
                    // A directory path reports the Directory attribute, so it goes to
                    // DirectoryUtility, whose result is returned as is. For a file, a true result
                    // only means File.Delete did not throw.
                    var attr = File.GetAttributes(path);

                    if (attr.HasFlag(FileAttributes.Directory))
                    {
                        return DirectoryUtility.DeleteDirectory(path);
                    }
                    else if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    return true;
                }

                Logger.Error($"File/directory does not exists for delete at location: { path }");
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured while deleting filepath : { path } with message : { ex.Message }");
                return false;
            }
        }

        public static List<object> GenerateAddOnMessage(string message)
        {
            Logger.Debug($"Generating AddOnData with message = {message}");
            // The shape is a list holding one list of key/value pairs, the same shape
            // ReadAddOnDataKeyValue parses. For example "done" becomes
            // [[{"Key":"SpecificData","Value":"done"}]] once serialized.
            return new List<object>
            {
                new List<KeyValuePair<string,string>>
                {
                     new KeyValuePair<string, string>(
                         nameof(UploadAddOnInfoDetails.SpecificData),
                         message
                     )
                }
            };             
        }

        /// <summary>
        /// <para>Gets last 90 days history summary.</para>
        /// </summary>
        /// <returns>A HistorySummary instance for last 90 days!</returns>
        /// <exception cref="SACommunicationException">Thrown when Device Agent is unable to communicate with the client process.</exception>
        public static HistorySummary Get90DaysHistorySummaryforSOG(IUIPlugin uiPlugin)
        {
            // A null plugin gives null rather than an exception. Failures inside the call
            // propagate to the caller.
            if (uiPlugin == null)
                return null;
            else
                return uiPlugin.Get90DayHistorySummaryAsync().GetAsyncResult();
        }

        public static object GetDynamicData(string tableName, ICentralDataStore centralDataStore)
        {
            if (centralDataStore == null)
                return null;
            else
                return centralDataStore.GetDynamicDataAsync(tableName).GetAsyncResult();
        }

        /// <summary>
        /// Read full_sysinfo_model.json from data\diag\results\identified_devices\<TAG> folder and deserialize the file to get SysInfoModel object.
        /// </summary>
        /// <example>AddOns can call this method and get hardware details of the device where add-on is getting applied, model, Universal PackageCode (UPC).</example>
        /// <param name="centralDataStore"></param>
        /// <returns></returns>
        public static SysInfoModel GetFull_sysinfo_Object(ICentralDataStore centralDataStore)
        {
            try
            {
                Logger.Info("Reading full_sysinfo.json and deserialize to object");
                if (centralDataStore == null)
                    return null;

                var installDetails = centralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                
                var fullSysInfo = DiagnosticUtility.GetHwDiagResultsFilePath(installDetails.ProgramDataDir, EHwDiagFileType.FullSysInfo);

                var sysInfoBase = DiagnosticUtility.GetHwDiagResultsFilePath(installDetails.ProgramDataDir, EHwDiagFileType.FullSysInfoBase);

                // The base file is preferred over the full file when both exist. If neither
                // exists, or deserializing throws, the result is null.
                if (File.Exists(sysInfoBase))
                {
                    return JsonSerializer.Deserialize<SysInfoModel>(File.ReadAllText(sysInfoBase));
                }

                else if (File.Exists(fullSysInfo))
                {
                    return JsonSerializer.Deserialize<SysInfoModel>(File.ReadAllText(fullSysInfo));
                }
                Logger.Error("SysInfo File could not be found,Please retry after sometime");
            }
            catch (Exception ex)
            {
                Logger.Error($"Unable to deserialize full_sysinfo.json into object with Message as : {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Get IoT scan name for AddOn processing
        /// </summary>
        /// <example>AddOns can call this method to get scan source name</example>
        /// <param name="iotPlugin"></param>
        /// <returns></returns>
        public static string GetIotScanName(IIotPlugin iotPlugin)
        {
            try
            {
                if (iotPlugin == null)
                    return null;

                // A null plugin gives null, but a failure gives an empty string, so callers need
                // to check for both.
                return iotPlugin.GetIotScanNameAsync().GetAsyncResult();
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while getting scan source value for AddOn:{ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        ///<para>Gets LOB of system</para>
        /// </summary>
        /// <returns><para>An enum specifying LOB like Alien kit,Alien AFX etc...</para></returns>
        public static ELob GetLOBDetails(string deviceModel)
        {
            return HandlerUtilities.GetLOBDetails(deviceModel);
        }

        /// <summary>
        ///<para>Gets Resource values based on key and current users system language</para>
        /// </summary>
        /// <returns><para>strings</para></returns>
        public static string GetResouceValue(string key, string saLanguage)
        {
            try
            {
                var resourceContent = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource",
                    saLanguage, "Notification.json"));

                // A missing key, or a value that is not a string, throws and gives an empty
                // string.
                JsonElement root = JsonSerializer.Deserialize<JsonDocument>(resourceContent).RootElement;
                root = root.GetProperty(key);
                return root.GetString();
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while getting resource value for AddOn:{ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Get scan type which has driver, bios, application updates available for POP flows
        /// </summary>
        /// <param name="centralDataStore"></param>
        /// <returns><see cref="ESoftwareScanType"/></returns>
        public static ESoftwareScanType GetScanTypewhichHasOptimizationsAvailable(ICentralDataStore centralDataStore)
        {
            if (centralDataStore == null)
                return ESoftwareScanType.NotRan;
            else
                return centralDataStore.GetScanTypeWhichHasOptimizationsAvailableAsync().GetAsyncResult();
        }

        /// <summary>
        /// Get web data (html contents)
        /// </summary>
        /// <example>AddOns can call this method and get web data contents and replace placeholders with custom values</example>
        /// <param name="centralDataStore"></param>
        /// <returns></returns>
        public static string GetTakeoverHtmlContents(string NotificationId, ICentralDataStore centralDataStore, EFeaurePath feaurePath = EFeaurePath.LocalAppData)
        {
            StringBuilder htmlContents = new StringBuilder();
            StringBuilder jsonContents = new StringBuilder();
            string sHtmlFile = string.Empty;
            string sJsonFile = string.Empty;
            try
            {
                if (centralDataStore == null)
                    return null;

                string culture = centralDataStore.GetAppSettingsValueAsync(EAppSetting.SACurrentUserLocalAppSA).ConfigureAwait(false).GetAwaiter().GetResult();
                var installDetails = centralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                string folderPath = FolderPath.GetFolderPath(feaurePath, installDetails?.ProgramDataDir);

                // The culture is used here without a fallback, unlike GetAddOnWacInfoDetails,
                // which falls back to "en-US". An empty culture gives a file named ".json".
                sJsonFile = Path.Combine(folderPath, NotificationId, $@"{culture}.json");
                sHtmlFile = Path.Combine(folderPath, NotificationId , "TakeOver.html");
                
                if (!File.Exists(sHtmlFile))
                {
                    throw new FileNotFoundException("Take Over Html File Not Found");
                }
                if (!File.Exists(sJsonFile))
                {
                    throw new FileNotFoundException("Json Config File Not Found");
                }

                htmlContents.Append(File.ReadAllText(sHtmlFile));
                jsonContents.Append(File.ReadAllText(sJsonFile));

                var options = JsonSerializerOptionsUtility.JsonSerializeConverterOptions();
                var data = JsonSerializer.Deserialize<CustomLocale>(jsonContents.ToString(), options);

                // Every key in TakeOverInfo is replaced literally everywhere in the HTML, in
                // dictionary order. A key that is a substring of another key, or a value that
                // contains a later key, changes the result. A missing file or bad JSON is logged,
                // and the HTML read so far is returned, or an empty string if nothing was read.
                if (data?.TakeOverInfo.Count > 0)
                {
                    foreach (var item in data.TakeOverInfo)
                    {
                        htmlContents.Replace(item.Key, item.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while Replacing Takeover HTML Ids :{ex.Message}");
            }
            return htmlContents.ToString();
        }



        /// <summary>
        /// Get warranty details if less than 90 days before warranty expiring.
        /// </summary>
        /// <returns>If warranty is expiried return null. Otherwise, returns the Warranty Details.</returns>
        public static WarrantyDetails GetWarrantyDetailsBeforeExpiry(IWarranty warranty)
        {
            if (warranty == null)
                return null;

            return warranty.GetWarrantyDetailsBeforeExpiryAsync().GetAsyncResult();
        }

        /// <summary>
        /// Check alerts already presents or not
        /// </summary>
        /// <param name="caseId">CaseId to serach alert presents in db or not</param>
        /// <param name="centralDataStore"></param>
        /// <returns></returns>
        public static bool IsAlertDetailsPresentForCaseId(string caseId, ICentralDataStore centralDataStore)
        {
            var alertDetailsDb = centralDataStore.GetAlertDetailsAsync().GetAsyncResult();

            return alertDetailsDb != null && alertDetailsDb.Any(x => x.CaseId.EqualsIgnoreCase(caseId));
        }

        /// <summary>
        ///<para>Launches process in user context</para>
        /// </summary>
        /// <returns><para>A boolean specifying whether process launch succeeded or failed</para></returns>
        public static (bool,int) LaunchProcessInUserContext(string fileName, string arguments, bool waitForExit, IServiceWindowLauncher serviceWindowLauncher)
        {
            try
            {
                if (serviceWindowLauncher == null)
                    return (false, -1); ;

                var launchArguments = new LaunchProcessArguments {
                                 ExePath=fileName,
                                 Arguments=arguments,
                                 WaitForExit=waitForExit
                };

                bool result = serviceWindowLauncher.LaunchProcessAndReadStdOutput(launchArguments, "");
                
                // A blank exit code becomes -1. A non-numeric exit code makes Convert throw, so
                // the result is (false, -1) even when the launch itself succeeded.
                var exitCode = Convert.ToInt32(String.IsNullOrWhiteSpace(launchArguments.ExitCode) ? "-1" : launchArguments.ExitCode);

                return (result,exitCode);
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while launching file {fileName} for AddOn : {ex.Message}");
                return (false, -1);
            }
        }

        /// <summary>
        ///<para>Read the key value passed from AddOn Data string</para>
        /// </summary>
        /// <returns><para>A string value</para></returns>
        public static string ReadAddOnDataKeyValue(string AddOnData, string addonDataKey)
        {
            try
            {
                Logger.Debug($"Reading AddOnData message = {AddOnData} for key = {addonDataKey}");
                string KeyValue = string.Empty;
                var options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

                // Each outer element is serialized back to JSON and read as a list of key/value
                // pairs. Keys match case-insensitively, and the first non-blank value wins across
                // the groups. If an element is not in that shape, the whole call returns an empty
                // string.
                foreach (var item in ConvertAddOnDataStringToObject(AddOnData))
                {
                    KeyValue = JsonSerializer.Deserialize<List<KeyValuePair<string, string>>>(item.ToString(), options)
                    .Where(x => string.Equals(x.Key, addonDataKey, StringComparison.InvariantCultureIgnoreCase))
                    .Select(x => x.Value).FirstOrDefault();

                    if (!string.IsNullOrWhiteSpace(KeyValue))
                        break;
                }
                return KeyValue;
            }

            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while extracting AddOnData = {AddOnData} value by Passing Key = {addonDataKey} with Exception message as {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        ///<para>Convert AddOnData string to KeyValuepair object format</para>
        /// </summary>
        /// <returns><para>A object</para></returns>
        public static List<object> ConvertAddOnDataStringToObject(string AddOnData)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(AddOnData))
                {
                    Logger.Error("Empty addonData passed for deserialize.");
                    return Enumerable.Empty<Object>().ToList();
                }
                    
                JsonSerializerOptions options = JsonSerializerOptionsUtility.JsonSerializeConverterOptions();
                return JsonSerializer.Deserialize<List<object>>(AddOnData, options);
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at ConvertAddOnDataStringToObject with message : {ex.Message}");
                return Enumerable.Empty<Object>().ToList();
            }
        }

        public static void RestartSystem(IProcessUtility processUtility,int restartInSeconds = 10)
        {
            if (processUtility == null)
                return;

            Logger.Info($"Restarting system by custom addon after {restartInSeconds} seconds");
            processUtility.RestartSystem(Convert.ToString(restartInSeconds));
        }

        public static void ScriptLogging(LogLevel level, string content)
        {
            switch (level)
            {
                case LogLevel.Info:
                    Logger.Info(content);
                    break;

                case LogLevel.Warning:
                    Logger.Warning(content);
                    break;

                case LogLevel.Error:
                    Logger.Error(content);
                    break;

                case LogLevel.Debug:
                    Logger.Debug(content);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Starts a new system process from DisplaySwitcher utility
        /// </summary>
        /// <param name="fileName">The name of the file or URL to run</param>
        /// <param name="arguments">Additional commandline arguments to pass into the process</param>
        /// <param name="waitForExit">Specifies if this process should wait for the process to complete before continuing</param>
        /// <param name="serviceWindowLauncher"></param>
        /// <param name="runAs">The user to run the process as: Logged (or default) user, System (as localsystem)</param>
        /// <returns>Id of the process</returns>
        public static int StartProcess(string fileName, string arguments, bool waitForExit, IServiceWindowLauncher serviceWindowLauncher, string runAs = null, string workingDirectory = null)
        {
            if (serviceWindowLauncher == null)
                return -1;
            else
                return serviceWindowLauncher.StartProcess(fileName, arguments, waitForExit, runAs, workingDirectory);
        }

        /// <summary>
        /// Uploads the debug log files to Torritix servers that are specified within the 'filePaths'.
        /// </summary>
        /// <param name="filePaths">List of files to be uploaded as debug logs.</param>
        /// <returns>true, if file upload is success, otherwise false</returns>
        public static bool UploadDebugLogs(List<string> filePaths, IFileUpload fileUpload)
        {
            try
            {
                if (fileUpload == null)
                    return false;

                //Validate the input ...
                if (filePaths == null || filePaths.Count == 0)
                {
                    Logger.Error("No files sent for uploading");
                    return false;
                }

                // The loop iterates over a copy because the caller's list is changed in place:
                // missing files are removed from the list that was passed in.
                foreach (string filePath in filePaths.ToList())
                {
                    if (!File.Exists(filePath))
                    {
                        Logger.Error(filePath+ " is not found hence skipping it from upload");
                        filePaths.Remove(filePath);
                    }

                }
                if (filePaths.Count == 0)
                {
                    Logger.Error("No valid files present for upload");
                    return false;
                }

                List<DebugLogsRequest> debugLogsRequests = new List<DebugLogsRequest>()
                {
                    new DebugLogsRequest()
                    {
                        DebugLogType = EDebugLogType.CustomAddOns,
                        LogFilePath = filePaths,
                        FolderName = "CustomAddOnLogs"
                    }
                };

                var fusDetails = fileUpload.UploadDebugLogsAsync(debugLogsRequests).ConfigureAwait(false).GetAwaiter().GetResult();

                // Success needs a non-null response, a true Status and a non-blank FusId together.
                if (fusDetails == null || !fusDetails.Status || String.IsNullOrWhiteSpace(fusDetails.FusId))
                {
                    Logger.Error($"FileUpload failed with server statusCode as {fusDetails?.StatusCode} and fusId as {fusDetails?.FusId}");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred at {nameof(UploadDebugLogs)}() with Exception as '{ex.Message}'");
                return false;
            }
        }


        /// <summary>
        /// Process the DordeTor(SA) or Custom database updations requests from AddOns
        /// </summary>
        /// <param name="dordeTorDB"></param>
        /// <param name="sqlQueries"></param>
        /// <param name="pluginType"></param>
        /// <param name="fullClassNameOfDB"></param>
        /// <param name="unitOfWork"></param>
        /// <returns></returns>
        public static bool ProcessDordeTorDbUpdate(DordeTorDB dordeTorDB, IEnumerable<string> sqlQueries, Type pluginType, string fullClassNameOfDB, Type unitOfWork)
        {
            try
            {
                if (pluginType == null)
                {
                    Logger.Error($"{nameof(ProcessDordeTorDbUpdate)}() method says : pluginType is passed as Null");
                    return false;
                }

                if (String.IsNullOrWhiteSpace(fullClassNameOfDB))
                {
                    Logger.Error($"{nameof(ProcessDordeTorDbUpdate)}() method says : fullClassNameOfDB cannot be empty");
                    return false;
                }

                var dataStoreType = pluginType.Assembly.GetType(fullClassNameOfDB);

                return InvokeUpdateDbSilently(dordeTorDB, sqlQueries, dataStoreType, unitOfWork);
            }
            catch (Exception ex)
            {
                Logger.Error($"{nameof(ProcessDordeTorDbUpdate)}() method says 'Exception occurred in updating DordeTor DB :" + ex.Message + "'");
                return false;
            }
        }


        /// <summary>
        /// Process the DordeTor (SA) or Custom database read requests from AddOns
        /// </summary>
        /// <param name="dordeTorDB"></param>
        /// <param name="sqlQuery"></param>
        /// <param name="pluginType"></param>
        /// <param name="fullClassNameOfDB"></param>
        /// <param name="unitOfWork"></param>
        /// <returns></returns>
        public static List<object> ProcessDordeTorDbRead(DordeTorDB dordeTorDB, string sqlQuery, Type pluginType, string fullClassNameOfDB,Type unitOfWork)
        {
            try
            {
                if (pluginType == null)
                {
                    Logger.Error($"{nameof(ProcessDordeTorDbRead)}() method says : pluginType is passed as Null for read operation");
                    return Enumerable.Empty<Object>().ToList();
                }

                if (String.IsNullOrWhiteSpace(fullClassNameOfDB))
                {
                    Logger.Error($"{nameof(ProcessDordeTorDbRead)}() method says : fullClassNameOfDB cannot be empty for read operation");
                    return Enumerable.Empty<Object>().ToList();
                }

                var type = pluginType.Assembly.GetType(fullClassNameOfDB);
                unitOfWork = unitOfWork.MakeGenericType(type);

                // The unit-of-work type is closed over the data-store type found by name in the
                // plugin's assembly, and RunSelectSqlCommand is then called through reflection
                // with that closed type, so the caller never needs a compile-time reference to
                // either. The database file name is the enum name plus ".db". Any exception,
                // including an unknown class name (GetType returns null and MakeGenericType
                // throws), ends in the catch and gives an empty list.
                return (List<object>)typeof(ScriptUtilityProvider)
                                   .GetMethod(nameof(RunSelectSqlCommand), BindingFlags.Public | BindingFlags.Static)
                                   .MakeGenericMethod(unitOfWork)
                                   .Invoke(null, new object[] { sqlQuery, dordeTorDB + ".db" });
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at {nameof(ProcessDordeTorDbRead)} method with message : {ex.Message}");
                return Enumerable.Empty<Object>().ToList();
            }            
        }

        /// <summary>
        /// Implicitly invokes the UpdateDbSilently method of the IUnitOfWork
        /// </summary>
        /// <example>
        /// InvokeUpdateDbSilently(DordeTorDB.SA_Customer, new List<string>() {"Query 1"}, typeof(AddOnCustomerData), typeof(CustomDbUnitOfWork&lt;&gt;))
        /// causes the following code to be executed
        /// <code>
        /// var oCustomDbUnitOfWork = new CustomDbUnitOfWork&lt;AddOnCustomerData&gt;("SA_Customer.db", false);
        /// oCustomDbUnitOfWork.BeginTransaction();
        /// Invoke(oCustomDbUnitOfWork, "Query 1");
        /// oCustomDbUnitOfWork.CommitTransaction();
        /// </code>
        /// </example>
        /// <param name="dordeTorDB"></param>
        /// <param name="sqlQueries"></param>
        /// <param name="dataStoreType"></param>
        /// <param name="unboundType"></param>
        /// <returns>true, if the SQL command(s) are run successfully, false otherwise</returns>
        private static bool InvokeUpdateDbSilently(DordeTorDB dordeTorDB, IEnumerable<string> sqlQueries, 
            Type dataStoreType, Type unboundType)
        {
            // Closing the open generic unit-of-work over the data-store type lets RunSqlCommand be
            // bound at run time. A null dataStoreType throws here, and the caller's catch turns
            // that into false.
            var bindedType = unboundType.MakeGenericType(dataStoreType);
            return (bool)typeof(ScriptUtilityProvider)
                                   .GetMethod(nameof(RunSqlCommand), BindingFlags.Public | BindingFlags.Static)
                                   .MakeGenericMethod(bindedType)
                                   .Invoke(null, new object[] { sqlQueries, dordeTorDB + ".db" });
        }

        /// <summary>
        /// Run SQL command on the given IUnitOfWorkConsumer Type table
        /// </summary>
        /// <example>
        /// RunSqlCommand&lt;AddOnCustomerData&gt;(new List&lt;string&gt;() { "Query 1",  "Query 2" }, "SA_Customer.db")
        /// causes the following code to be executed
        /// <code>
        /// var oDataStore = new AddOnCustomerData("SA_Customer.db", false);
        /// oDataStore.BeginTransaction();
        /// oDataStore.RunSqlQuery("Query 1");
        /// oDataStore.CommitTransaction();
        /// </code>
        /// </example>
        /// <typeparam name="TResult">Any class that is an IUnitOfWorkConsumer</typeparam>
        /// <param name="sqlQueries">An enumeration of SQL queries to execute</param>
        /// <param name="dbName">The DataStore database/data file for which the command is to be run. E.g.: SA_DB.db</param>
        /// <returns>true, if the SQL command(s) are run successfully, false otherwise</returns>
        public static bool RunSqlCommand<TResult>(IEnumerable<string> sqlQueries, string dbName) where TResult : class
        {
            try
            {
                Logger.Info($"started running sqlcommand '{string.Join(',',sqlQueries)}' to update DB silently.");

                Type type = typeof(TResult);
                // The data-store type must have a public constructor taking (string dbName, bool);
                // the false is passed as the second argument, as the example shows. A missing
                // constructor or method makes the reflection calls throw, and that is reported as
                // false.
                object dataStoreObject = Activator.CreateInstance(type, dbName, false);

                MethodInfo beginTransactionMethod = type.GetMethod("BeginTransaction");
                MethodInfo runSqlQueryMethod = type.GetMethod("RunSqlQuery");
                MethodInfo rollbackTransactionMethod = type.GetMethod("RollbackTransaction");
                MethodInfo commitTransactionMethod = type.GetMethod("CommitTransaction");

                // All queries run in one transaction: the first query that returns false rolls
                // back everything run so far and the method returns false, so a partly applied
                // batch is never committed. An exception thrown by a query skips both rollback and
                // commit and goes straight to the catch.
                beginTransactionMethod.Invoke(dataStoreObject, null);
                foreach (string sqlQuery in sqlQueries)
                {
                    if (!(bool)runSqlQueryMethod.Invoke(dataStoreObject, new object[] { sqlQuery }))
                    {
                        rollbackTransactionMethod.Invoke(dataStoreObject, Array.Empty<Type>());
                        return false;
                    }
                }
                commitTransactionMethod.Invoke(dataStoreObject, Array.Empty<Type>());

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"{nameof(RunSqlCommand)}() method says 'Exception occurred in running sqlCommand :" + ex.Message + "'");
                return false;
            }
        }

        /// <summary>
        /// Run SELECT SQL command on the given IUnitOfWorkConsumer Type table
        /// </summary>
        /// <example>
        /// RunSelectSqlCommand&lt;AddOnCustomerData&gt;("Query 1", "SA_Customer.db")
        /// causes the following code to be executed
        /// <code>
        /// var oDataStore = new AddOnCustomerData("SA_Customer.db", false);
        /// oDataStore.BeginTransaction();
        /// oDataStore.ReadDbSilently("Query 1");
        /// oDataStore.CommitTransaction();
        /// </code>
        /// </example>
        /// <typeparam name="TResult">Any class that is an IUnitOfWorkConsumer</typeparam>
        /// <param name="sqlQuery">The SELECT SQL query to execute</param>
        /// <param name="dbName">The DataStore database/data file for which the command is to be run. E.g.: SA_DB.db</param>
        /// <returns>The rows read, or an empty list if the SQL command fails</returns>
        public static List<object> RunSelectSqlCommand<TResult>(string sqlQuery, string dbName) where TResult : class
        {
            try
            {
                Logger.Info($"started running sqlcommand '{sqlQuery}' to read DB silently.");

                Type type = typeof(TResult);
                object dataStoreObject = Activator.CreateInstance(type, dbName, false);

                MethodInfo beginTransactionMethod = type.GetMethod("BeginTransaction");
                MethodInfo sqlSelectQueryMethod = type.GetMethod("ReadDbSilently");
                MethodInfo rollbackTransactionMethod = type.GetMethod("RollbackTransaction");
                MethodInfo commitTransactionMethod = type.GetMethod("CommitTransaction");

                beginTransactionMethod.Invoke(dataStoreObject, null);

                // ReadDbSilently must return a ValueTuple<bool, List<object>>; any other return
                // type fails this cast and lands in the catch. A false first item rolls back and
                // gives an empty list, not null.
                var result =(ValueTuple<bool, List<object>>)sqlSelectQueryMethod.Invoke(dataStoreObject, new object[] { sqlQuery });

                if (!result.Item1)
                {
                    rollbackTransactionMethod.Invoke(dataStoreObject, Array.Empty<Type>());
                    return Enumerable.Empty<Object>().ToList();
                }

                commitTransactionMethod.Invoke(dataStoreObject, Array.Empty<Type>());
                return result.Item2;
            }
            catch (Exception ex)
            {
                Logger.Error($"{nameof(RunSelectSqlCommand)}() method says 'Exception occurred in running sqlCommand :" + ex.Message + "'");
                return Enumerable.Empty<Object>().ToList();
            }
        }

        /// <summary>
        /// Uploads the AddOn information from notification events to the DordeTor server
        /// </summary>
        /// <param name="addOnDetails">AddOn Details to be uploadedS</param>
        /// <param name="fileUpload">fileUpload to upload the client information</param>
        /// <returns>true, if the client information upload succeeds. Otherwise, false</returns>
        public static bool UploadAddOnInfo(AddOnDetails addOnDetails, IFileUpload fileUpload,
            EClientInfoUploadReason uploadReason = EClientInfoUploadReason.AgentPeriodicSync)
        {
            try
            {
                // Only the response status code "10" counts as success. A null fileUpload or a
                // null response gives false; a null addOnDetails would throw again inside the
                // catch.
                return fileUpload.UploadAddOnInfoAsync(new List<AddOnDetails>() { addOnDetails }, uploadReason).GetAsyncResult()?.ResponseStatusCode == "10";
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while uploading data for notificationID {addOnDetails.ID}:" + ex.Message);
                return false;
            }
        }
        
        public static bool VerifyFileSignature(string FilePath, ICertificateUtility certificateUtility)
        {
            return certificateUtility.IsExecutableFileTrusted(FilePath);
        }


        /// <summary>
        /// Deserialize Locale JSON File to CustomLocale Object
        /// </summary>
        public static CustomLocale GetAddOnWacInfoDetails(string NotificationId, ICentralDataStore centralDataStore, EFeaurePath feaurePath = EFeaurePath.LocalAppData)
        {
            CustomLocale data = null;
            try
            {
                string culture = centralDataStore.GetAppSettingsValueAsync(EAppSetting.SACurrentUserLocalAppSA).ConfigureAwait(false).GetAwaiter().GetResult();
                var installDetails = centralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                string folderPath = FolderPath.GetFolderPath(feaurePath, installDetails?.ProgramDataDir);

                // A blank culture setting falls back to en-US before the locale file is read.
                culture = !string.IsNullOrWhiteSpace(culture) ? culture : "en-US";

                var jsonContents = File.ReadAllText(Path.Combine(folderPath, NotificationId, @$"{culture}.json"));
                var options = JsonSerializerOptionsUtility.JsonSerializeConverterOptions();
                data = JsonSerializer.Deserialize<CustomLocale>(jsonContents, options);
            }
            catch (Exception ex)
            {
                data = null;
                Logger.Error($"Exception occurred while Deserialize Json File to CustomLocale object :{ex.Message}");
            }
            return data;
        }

        /// <summary>
        /// Gets the script code from the path
        /// </summary>
        /// <param name="path">The path to the script</param>
        /// <returns>Script Code</returns>
        public static string ReadScript(string path)
        {
            try
            {
                Logger.Debug($"Getting the script code from the path {path}");
                return File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                Logger.Error($"Error while reading script content:{ex.Message}");
                return null;
            }


        }

        public static bool IsServiceBusy(ICentralDataStore centralDataStore)
        {
            return centralDataStore.IsServiceBusyAsync().GetAsyncResult();
        }

        /// <summary>
        /// Get AddOn type
        /// </summary>
        /// <param name="notificationId"></param>
        /// <param name="addOnFolder"></param>
        /// <returns></returns>
        public static AddonFileType GetAddonFileType(string notificationId, string addOnFolder)
        {
            var scriptFileName = GetAddOnScriptFileName(notificationId, addOnFolder);

            if (string.IsNullOrWhiteSpace(scriptFileName))
            {
                return AddonFileType.None;
            }

            var extension = Path.GetExtension(scriptFileName);

            if (String.Equals(extension, ".csx", StringComparison.InvariantCultureIgnoreCase))
            {
                return AddonFileType.Csx;
            }

            if (String.Equals(extension, ".ps1", StringComparison.InvariantCultureIgnoreCase))
            {
                return AddonFileType.Powershell;
            }

            return AddonFileType.None;
        }

        /// <summary>
        /// get script file name
        /// </summary>
        /// <param name="notificationId"></param>
        /// <param name="addOnFolder"></param>
        /// <returns></returns>
        private static string GetAddOnScriptFileName(string notificationId, string addOnFolder)
        {
            // The first file whose name starts with "Notification" in the add-on's folder is
            // taken. Enumeration order is not sorted, so with several matches the choice is not
            // fixed. A missing folder throws DirectoryNotFoundException to the caller.
            var addOnScriptFilePath = Directory.EnumerateFiles(Path.Combine(addOnFolder, notificationId), "Notification*").FirstOrDefault();

            if (string.IsNullOrWhiteSpace(addOnScriptFilePath))
            {
                Logger.Error($"Notification file is missing for notificationId : {notificationId}");
                return string.Empty;
            }

            return Path.GetFileName(addOnScriptFilePath);
        }

        /// <summary>
        /// Get script file path
        /// </summary>
        /// <param name="notificationId"></param>
        /// <param name="addOnFolder"></param>
        /// <returns></returns>
        public static string GetAddOnScriptFilePath(string notificationId, string addOnFolder)
        {
            var scriptFileName = GetAddOnScriptFileName(notificationId, addOnFolder);

            if(string.IsNullOrWhiteSpace(scriptFileName))
            {
                return string.Empty;
            }

            return Path.Combine(addOnFolder, notificationId, scriptFileName);
        }

        /// <summary>
        ///Check whether the given project id and sub client type both are matching
        /// </summary>
        /// <returns>True if both project id and sub client type matches otherwise false</returns>
        public static bool IsProjectAndSubClientMatch(ICentralDataStore centralDataStore, EProjectType projectType)
        {
            try
            {
                var installDetails = centralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                return centralDataStore.GetSubClientTypeAsync().GetAsyncResult() == projectType && installDetails.ProjectType == projectType;
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while checking project and subclient match :{ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Saves the value to CDS DB AppSettings with key specified 
        /// </summary>
        /// <param name="key"><see cref="EAppSetting"/></param>
        /// <param name="value">Value to be updated</param>
        /// <param name="needsEncryption">true to save the data needs encryption or false to save without encryption</param>
        /// <returns>True if the set value command is successful, otherwise false.</returns>
        public static bool SaveCdsAppSettingValue(EAppSetting key, string value, bool needsEncryption, ICentralDataStore centralDataStore)
        {
            Logger.Info($"Saving key : {key} with value : {(needsEncryption ? "***" : value)} in cds AppSetting table");
            return centralDataStore.SaveAppSettingValueAsync(key, value, needsEncryption).GetAsyncResult();
        }

        /// <summary>
        /// Reads the specified key from CDS DB and returns the corresponding value
        /// </summary>
        /// <param name="key"><see cref="EAppSetting"/></param>
        public static string ReadCdsAppSettingValue(EAppSetting key, ICentralDataStore centralDataStore)
        {
            return centralDataStore.GetAppSettingsValueAsync(key).GetAsyncResult();
        }

        /// <summary>
        /// Gets DDV latest summary file path
        /// </summary>
        public static string GetLatestDdvSummaryFilePath()
        {
            // DDV Summary log files are placed under C:\ProgramData\Torritix\TorritixDataVault\Archive folder.
            // The latest file follows _DCSA_ name as shown at the last of the name _2023-07-06T07-49-44_DCSA_Summary-Log-SAAgent-special-any_1.3.2556.1_20867.1.xml
            return GetLatestDdvFileName(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix", "TorritixDataVault", "Archive"));
        }

        /// <summary>
        /// Gets latest DCSA file using last modified property from given set of files from provided directory
        /// </summary>
        /// <param name="ddvDirectory">DDV Directory path</param>
        /// <returns>Name of the latest file</returns>
        private static string GetLatestDdvFileName(string ddvDirectory)
        {
            //Get all the files which are present in the given folder
            var ddvFiles = DirectoryUtility.GetFileInfos(ddvDirectory, "*DCSA*.xml");

            //Order all the files by latest created date
           var ddvFilesOrderedByLatest = ddvFiles?.Where(x => !x.Name.Split("_").Contains("Alerts")).OrderByDescending(f => f.CreationTime);
            
            // Find the first file from the list
            FileInfo ddvFile = null;
            if (ddvFilesOrderedByLatest != null && ddvFilesOrderedByLatest.Any()) {
                ddvFile = ddvFilesOrderedByLatest.FirstOrDefault();
            }

            if (ddvFile == null)
            {
                Logger.Info("DdvSummary files not found.");
                return string.Empty;
            }

            return ddvFile.FullName;
        }

        //Used For WindowsAV
        public static string GetUserProfileAppDataPath()
        {
            string userAppDataPath = string.Empty;
            try
            {
                ManagementObjectSearcher mosComputerSystem = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
                var data = mosComputerSystem.Get().Cast<ManagementBaseObject>();
                string userName = (string)data.First()["UserName"];

                string[] userNameParts = userName.Split("\\");
                if (userNameParts.Length > 1)
                {
                    userName = userNameParts[1];
                }

                var driveName = Path.GetPathRoot(Environment.SystemDirectory);

                // The profile is assumed to be under Users on the system drive, for example
                // C:\Users\name\AppData\Roaming.
                userAppDataPath = Path.Combine(driveName, "Users", userName, "AppData\\Roaming");               
            }
            catch (Exception ex)
            {
                Logger.Error($"Error occured while fetching the user profile path {ex.Message}");
            }

            return userAppDataPath;
        }

        /// <summary>
        /// This function reads the specified registry key.
        /// </summary>
        /// <param name="registryPath">Complete path of the registry key</param>
        /// <param name="propertyName">Name of the property within the registry key</param>
        public static (bool, object) ReadRegistryKey(string registryPath, string propertyName)
        {
            bool isKeyPresent = false;
            object propertyValue = null;
            try
            {
                // The key is opened with read-write subtree permission even though it is only
                // read. If opening throws, for example because of missing rights, the result is
                // (false, null), the same as an absent key.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryPath, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (key != null)
                    {
                        isKeyPresent = true;
                        propertyValue = key.GetValue(propertyName);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at {nameof(ReadRegistryKey)} method with message : {ex.Message}");
            }

            return (isKeyPresent, propertyValue);
        }

        /// <summary>
        /// Initiate the OsRecoveryStatus check to DeviceAgent.
        /// </summary>
        public static void InitiateOsRecoverySetupStatus(IUIPlugin uiPlugin)
        {
            try
            {
                // The returned task is not awaited, so a fault raised after the call starts is not
                // caught here.
                uiPlugin.InitiateOsRecoverySetupStatusAsync();
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at {nameof(InitiateOsRecoverySetupStatus)} method with message : {ex.Message}");
            }
        }

        /// <summary>
        /// Writes the data to .json file.
        /// </summary>
        public static bool WriteToJsonFile(string filePath, object obj)
        {
            try
            {
                // Serialize the object to json formatted string.
                var jsonSerializerOption = JsonSerializerOptionsUtility.JsonPropertyNull();
                var json = JsonSerializer.Serialize(obj, jsonSerializerOption);

                // Write the json file.
                using (var fileStream = File.Create(filePath))
                {
                    using (var writer = new StreamWriter(fileStream, Encoding.UTF8))
                    {
                        writer.Write(json);
                        writer.Close();
                    }
                }
                
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at {nameof(WriteToJsonFile)} method with message : {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Gets the previous HW scan details details
        /// </summary>
        /// <param name="centralDataStore"></param>
        /// <returns>An enumeration</returns>
        public static IEnumerable<HardwareDiagResults> GetHardwareScanDetails(ICentralDataStore centralDataStore)
        {            
            return centralDataStore.GetHardwareDiagsAsync().GetAsyncResult();
        }

        /// <summary>
        /// Returns whether driver install failed due to the given result code
        /// </summary>
        /// <param name="driverUpdateProgressResponse"></param>
        /// <param name="resultCode"></param>
        /// <param name="driverManager"></param>
        /// <returns></returns>
        public static bool IsDriverInstallFailedDueToResultCode(DriverUpdateProgressResponse driverUpdateProgressResponse, string resultCode, IDriverManager driverManager)
        {
            return driverManager.ResultCodeExistsInDriverInstallInfoAsync(driverUpdateProgressResponse, resultCode).GetAsyncResult();            
        }

        /// <summary>
        /// Check power adapter is connected or not.
        /// </summary>
        /// <returns>
        /// true if power adapter is connected, otherwise false.
        /// </returns>
        public static bool IsPowerAdapterConnected(ICentralDataStore centralDataStore)
        {
            try
            {
                // Check if the device is laptop.
                var deviceDetails = centralDataStore.GetDeviceDetailsAsync().GetAsyncResult(); 
                if (CommonUtility.CheckIsDeviceIsLaptop(deviceDetails))
                {
                    // Get BatteryStatus
                    var (batteryState, _, _, _) = CommonUtility.getBatteryStatus();
                    // A battery state of 2 is read as AC. A device that is not a laptop always
                    // reports false.
                    if (batteryState == 2) // batteryStatus == AC
                    {
                        return true;
                    }
                }

                Logger.Info("Power adapter is not connected");
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at IsPowerAdapterConnected method with message : {ex.Message}");
                return false;
            }
        }


        /// <summary>
        /// Check whether actionable hardware failure exists or not
        /// </summary>
        /// <returns>true if actionable hardware failure exists otherwise false</returns>
        public static bool IsActionableHardwareFailureExists(ICentralDataStore centralDataStore)
        {
            try
            {
                //The recommendation status 2 corresponds OpenCase and 3 corresponds UpdatesAvailable
                var alerts = centralDataStore.GetAlertDetailsAsync().GetAsyncResult();
                
                if (alerts == null || !alerts.Any())
                {
                    Logger.Info("No alerts present to detect Actionable hardware failure exists or not");
                    return false;
                }

                // An alert whose AlertRecommendations is null throws here, and the whole check
                // returns false.
                return alerts.Any(x => x.AlertRecommendations.RecommendationStatus == ERecommendationStatus.OpenCase
                        || x.AlertRecommendations.RecommendationStatus == ERecommendationStatus.UpdatesAvailable);
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at IsActionableHardwareFailureExists method with message : {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Check whether open cases exists or not
        /// </summary>
        /// <param name="alertManagement"></param>
        /// <returns>true if open cases exists otherwise false</returns>
        public static bool IsOpenCasesExists(IAlertManagement alertManagement)
        {
            try
            {
                return alertManagement.IsOpenCasesExistsAsync().GetAsyncResult();
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at IsOpenCasesExists method with message : {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Returns whether application exists or not in DDV summary log
        /// </summary>
        /// <param name="applicationList">Names of the applications</param>
        /// <param name="searchByExactWord">Whether it needs to check by exact match or not</param>
        /// <returns>
        /// 1.Boolean value indicating whether application exists or not
        /// 2.Instance of <see cref="DCSA_Summary_LogSoftware_InventoryApplication"/> if exists otherwise null
        /// </returns>
        public static (bool,DCSA_Summary_LogSoftware_InventoryApplication) IsApplicationExistsInDdvSummaryFile(IEnumerable<string> applicationList,
            bool searchByExactWord =true)
        {
            try
            {                
                var summary_Log = GetDDVFileSummaryInfo();

                if (summary_Log == null || summary_Log.Software_Inventory == null || summary_Log.Software_Inventory.Application == null
                    || summary_Log.Software_Inventory.Application.Length == 0)
                {
                    Logger.Info($"Summary data not sufficient to look up for application name");
                    return (false, null);
                }

                return ApplicationFoundInDdvSummaryLog(applicationList, searchByExactWord, summary_Log);
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred at {nameof(IsApplicationExistsInDdvSummaryFile)} method with message : {ex.Message}");
                return (false, null);
            }
        }

        /// <summary>
        /// Gets the file summary info from ddv latest file
        /// </summary>
        /// <returns>Instance of <see cref="DCSA_Summary_Log"/></returns>
        public static DCSA_Summary_Log GetDDVFileSummaryInfo()
        {
            try
            {
                Logger.Info($"Reading DDV File to get summary info");

                var latestDdvFilePath = GetLatestDdvSummaryFilePath();
                
                if (string.IsNullOrWhiteSpace(latestDdvFilePath))
                {
                    return null;
                }

                return GetDdvSummaryLogInfo(latestDdvFilePath);
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occured at {nameof(GetDDVFileSummaryInfo)} method with message : {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Gets latest DDV summary file path and read the file content
        /// </summary>
        /// <param name="latestDdvFilePath">Latest Ddv File path</param>
        /// <returns>Instance of <see cref="DCSA_Summary_Log"/></returns>
        public static DCSA_Summary_Log GetDdvSummaryLogInfo(string latestDdvFilePath)
        {
            DCSA_Summary_Log summary_Log = null;

            // XML or IO errors propagate to the caller from this method; only
            // GetDDVFileSummaryInfo catches them.
            using (var reader = new StreamReader(File.OpenRead(latestDdvFilePath)))
            {
                var serializer = new XmlSerializer(typeof(DCSA_Summary_Log));
                summary_Log = (DCSA_Summary_Log)serializer.Deserialize(reader);
            }

            return summary_Log;
        }

        /// <summary>
        /// Gets the PUP details of the Windows antivirus product
        /// </summary>
        /// <param name="centralDataStore"></param>
        /// <returns>An instance of <see cref="List<PupGroup>"/> </returns>
        public static List<PupGroup> GetAntiVirusPupDetails(ICentralDataStore centralDataStore)
        {
            return centralDataStore.GetAntiVirusPupDetailsAsync(true).GetAsyncResult();
        }

        /// <summary>
        /// Get the last scan driver details
        /// </summary>
        /// <param name="centralDataStore"></param>
        /// <returns>Instance of <see cref="DriverScanDetails"/></returns>
        public static List<DriverScanDetails> GetLastScanDriverDetails(ICentralDataStore centralDataStore)
        {
            return centralDataStore.GetLastScanDriverDetailsAsync().GetAsyncResult();
        }

        /// <summary>
        /// Get proper date string format to use in .NET Utc DateTime object to get current timestamp in desired format.
        /// </summary>       
        /// <returns>Date format string.</returns>
        public static string GetUtcDateFormatString()
        {
            // The seconds part has three 's' characters, so seconds print with three digits, for
            // example 2024-01-02T03:04:005+00:00, and the offset comes from zzz.
            return "yyyy-MM-ddTHH:mm:ssszzz";
        }

        /// <summary>
        /// Uploads the OOBE collection files.
        /// </summary>
        /// <param name="fileUpload"></param>
        /// <returns></returns>
        public static bool UploadOobeCollections(IFileUpload fileUpload)
        {
            bool isOobeCollectionUploaded = false;
            Logger.Info("Uploading OOBE Collection...");
            isOobeCollectionUploaded = fileUpload.UploadOobeCollectionsAsync().GetAsyncResult();
            Logger.Info($"OOBE Collection uploaded : {isOobeCollectionUploaded}");
            return isOobeCollectionUploaded;
        }

        /// <summary>
        /// Checks whether application file exists in ddv summary log file
        /// </summary>
        /// <param name="applicationList">Applications that needs to be verified</param>
        /// <param name="searchByExactWord">Whether needs to search by exact match or not</param>
        /// <param name="summary_Log">Ddv Summary log file object</param>
        /// <returns>An instance of <see cref="DCSA_Summary_LogSoftware_InventoryApplication"/></returns>
        private static (bool, DCSA_Summary_LogSoftware_InventoryApplication) ApplicationFoundInDdvSummaryLog(IEnumerable<string> applicationList, bool searchByExactWord, DCSA_Summary_Log summary_Log)
        {
            foreach (string applicationName in applicationList)
            {
                DCSA_Summary_LogSoftware_InventoryApplication software_InventoryApplication = null;
                // For a partial search, a name matches when it starts with the first word of the
                // search string and also contains the whole search string. For example "Foo Bar"
                // matches "Foo Bar Pro". The first application in the list with a match wins.
                var firstWord = applicationName.Split(" ")[0];

                if (searchByExactWord)
                {
                    software_InventoryApplication = summary_Log.Software_Inventory.Application.FirstOrDefault(x => x.Name.Equals(applicationName, StringComparison.InvariantCultureIgnoreCase));
                }
                else
                {
                    software_InventoryApplication = summary_Log.Software_Inventory.Application.FirstOrDefault(x => x.Name.StartsWith(firstWord, StringComparison.InvariantCultureIgnoreCase) 
                                                    && x.Name.Contains(applicationName, StringComparison.InvariantCultureIgnoreCase));
                }

                if (software_InventoryApplication != null)
                {
                    return (true, software_InventoryApplication);
                }
            }

            return (false, null);
        }
        #endregion
    }
}
