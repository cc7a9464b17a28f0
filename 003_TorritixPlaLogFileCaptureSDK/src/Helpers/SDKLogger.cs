/*
 * Writes the SDK's own diagnostic log through a Serilog file logger held in static state.
 * ConfigureLogger picks the level, file size limit and retained file count from appSettings when
 * present, otherwise from the client configuration, and sets two flags that gate every Info and
 * Error call; until then both are false and each call does nothing. Each entry is a string
 * dictionary with a level, message or masked exception, and a timestamp, written as one object per
 * line. Failures are passed to Trace.TraceError and swallowed, except a
 * LogFileClientConfigurationException from ConfigureLogger. Dispose clears the logger so
 * ConfigureLogger can build another.
 */
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Exceptions;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    internal static class SDKLogger
    {
        /// <summary>
        /// Set only by ConfigureLogger, from the chosen level.
        /// </summary>
        private static bool _canLogInfo = false;
        private static bool _canLogError = false;
        /// <summary>
        /// The string overloads write "Info" or "Error" as the Level value, the same text
        /// SDKLogLevel.Info and SDKLogLevel.Error give through ToString in the dictionary
        /// overloads.
        /// </summary>
        private const string LOG_LEVEL = "Level";
        private const string INFO_KEY = "Info";
        private const string ERROR_KEY = "Error";
        /// <summary>
        /// Millisecond precision with the UTC offset, formatted with the invariant culture in
        /// LogToFile.
        /// </summary>
        private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss.fff zzz";

        /// <summary>
        /// Stays null when the level is None, when configuration fails, and after Dispose.
        /// </summary>
        private static Logger _sdkLogger;

        /// <summary>
        /// To configure logger using configured settings
        /// </summary>
        /// <param name="configuration"></param>
        public static void ConfigureLogger(LogFileClientConfiguration configuration)
        {
            try
            {
                // Returns early once a logger exists, so the first successful configuration wins;
                // level and limits cannot change again until Dispose.
                if (configuration == null || _sdkLogger != null) return;

                // The default object (level None, 5242880 bytes, 5 files) is written onto the
                // caller's configuration, changing it in place.
                if(configuration.LogFileLogConfig == null)
                    configuration.LogFileLogConfig = new LogFileLogConfiguration();

                SDKLogLevel logLevel;
                long fileSizeLimitInBytes;
                int retainedFileCountLimit;

                // For each of the three settings, an appSettings value takes precedence over the
                // code configuration.
                string sdkLogLevelinConfigFile = ConfigurationManager.AppSettings["LogFileLogLevel"];

                if (!string.IsNullOrEmpty(sdkLogLevelinConfigFile) && !string.IsNullOrWhiteSpace(sdkLogLevelinConfigFile))
                {
                    // Parsing ignores case, so "error" and "ERROR" both match; an unknown name
                    // throws, and the catch below passes it to the caller.
                    if (!Enum.TryParse(sdkLogLevelinConfigFile, true, out logLevel))
                    {
                        throw new LogFileClientConfigurationException("Invalid SDK log level (LogFileLogLevel:" + sdkLogLevelinConfigFile +
                            ") configured in config file. Valid SDK log levels are None, All, Info and Error");
                    }
                }
                else
                {
                    logLevel = configuration.LogFileLogConfig.LogLevel;
                }

                // With level None no folder, file or logger is created, and both flags are
                // cleared.
                if (logLevel != SDKLogLevel.None)
                {
                    var sdkLogFileSizeinConfigFile = ConfigurationManager.AppSettings["LogFileLogFileSizeLimit"];
                    var sdkLogRetainFileCountinConfigFile = ConfigurationManager.AppSettings["LogFileLogFileRetainCount"];

                    // Whatever the source, the values are clamped below: a size under 512000
                    // bytes, for example 100000, becomes the 5242880-byte default rather than the
                    // minimum, and a count under 1 becomes 5.
                    if (!string.IsNullOrEmpty(sdkLogFileSizeinConfigFile) && !string.IsNullOrWhiteSpace(sdkLogFileSizeinConfigFile))
                    {
                        if (!long.TryParse(sdkLogFileSizeinConfigFile, out fileSizeLimitInBytes))
                        {
                            throw new LogFileClientConfigurationException("Invalid SDK log file size (ConfiguredFileSize:" + sdkLogFileSizeinConfigFile +
                                ") configured in config file. File size should be long type.");
                        }
                    }
                    else
                    {
                        fileSizeLimitInBytes = configuration.LogFileLogConfig.FileSizeLimitInBytes;
                    }

                    if (!string.IsNullOrEmpty(sdkLogRetainFileCountinConfigFile) && !string.IsNullOrWhiteSpace(sdkLogRetainFileCountinConfigFile))
                    {
                        if (!int.TryParse(sdkLogRetainFileCountinConfigFile, out retainedFileCountLimit))
                        {
                            throw new LogFileClientConfigurationException("Invalid SDK log file retain count (ConfiguredRetainCount:" + sdkLogRetainFileCountinConfigFile +
                                ") configured in config file. File count should be Integer type.");
                        }
                    }
                    else
                    {
                        retainedFileCountLimit = configuration.LogFileLogConfig.RetainedFileCountLimit;
                    }

                    // SDK log max file size cannot be less than 500 KB.
                    if (fileSizeLimitInBytes < 512000)
                        fileSizeLimitInBytes = LogFileLogConfiguration.DEFAULT_FILE_SIZE_LIMIT; // Default 5mb size
                    // Retain file count cannot be <1
                    if(retainedFileCountLimit < 1)
                        retainedFileCountLimit = LogFileLogConfiguration.DEFAULT_RETAIN_FILE_COUNT_LIMIT;                    

                    // Path.Combine throws on a null FolderPath or WebSvcApiKey; that exception is
                    // traced and swallowed, leaving _sdkLogger null.
                    var sdkLogFolder = Path.Combine(configuration.FolderPath, configuration.WebSvcApiKey, "Log");
                    SecureFileHelper.CreateSecureDirectory(sdkLogFolder);

                    // The trailing underscore sits before the date text Serilog inserts when
                    // rolling daily; a sequence suffix is added when a file reaches the size
                    // limit.
                    var sdkLogFilePath = Path.Combine(sdkLogFolder, "LogFileLog_.log");
                    // Only the message is printed, so the timestamp and level appear inside the
                    // logged dictionary, which the lj format renders as JSON.
                    var outputTemplate = "{Message:lj}";

                    // All enables both flags, and Info and Error enable one each; any other value
                    // enables neither, though the file logger is still built.
                    switch (logLevel)
                    {
                        case SDKLogLevel.All:
                            _canLogInfo = true;
                            _canLogError = true;
                            break;
                        case SDKLogLevel.Info:
                            _canLogInfo = true;
                            _canLogError = false;
                            break;
                        case SDKLogLevel.Error:
                            _canLogInfo = false;
                            _canLogError = true;
                            break;
                        default:
                            _canLogInfo = false;
                            _canLogError = false;
                            break;
                    }

                    // LogToFile always writes at Information, the minimum here, so the flags alone
                    // decide what is kept; shared lets several processes write the same file, and
                    // rolling keeps retainedFileCountLimit files.
                    _sdkLogger = new LoggerConfiguration().WriteTo.File(
                        sdkLogFilePath,
                        restrictedToMinimumLevel: LogEventLevel.Information,
                        outputTemplate: outputTemplate,
                        fileSizeLimitBytes: fileSizeLimitInBytes,
                        shared: true,
                        rollingInterval: RollingInterval.Day, 
                        rollOnFileSizeLimit: true,
                        retainedFileCountLimit: retainedFileCountLimit)
                        .CreateLogger();
                }
                else
                {
                    _canLogInfo = false;
                    _canLogError = false;
                }
            }
            catch(LogFileClientConfigurationException)
            {
                // Configuration errors keep their original stack trace; any other failure, such as
                // an unwritable folder, is only traced.
                throw;
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                // Logging failure shoud not stop other execution
                // Do nothing
            }
        }

        /// <summary>
        /// Log any json serializable value to user configured path
        /// </summary>
        /// <param name="value"></param>
        public static void Info(string value)
        {
            // The flag is checked before any dictionary is built, so a disabled level costs one
            // field read.
            if (_canLogInfo)
                SDKLog(INFO_KEY, value);
        }

        /// <summary>
        /// Log any serilizable dictionary data
        /// </summary>
        /// <param name="value"></param>
        public static void Info(Dictionary<string, string> data, string info)
        {
            if (_canLogInfo)
            {
                try
                {
                    // Copying leaves the caller's dictionary untouched by the added keys; a caller
                    // key named Level or Message is overwritten in the copy.
                    data = data == null ? new Dictionary<string, string>() : new Dictionary<string, string>(data);
                    data[LOG_LEVEL] = SDKLogLevel.Info.ToString();
                    data["Message"] = info;
                    LogToFile(data);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                    // Logging failure shoud not stop other execution
                    // Do nothing
                }
            }
        }

        public static void Error(string value)
        {
            if (_canLogError)
                SDKLog(ERROR_KEY, value);
        }

        public static void Error(Dictionary<string, string> data, string errorMessage)
        {
            if (_canLogError)
            {
                try
                {
                    data = data == null ? new Dictionary<string, string>() : new Dictionary<string, string>(data);
                    data[LOG_LEVEL] = SDKLogLevel.Error.ToString();
                    data["Message"] = errorMessage;
                    LogToFile(data);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                    // Logging failure shoud not stop other execution
                    // Do nothing
                }
            }
        }

        public static void Error(Dictionary<string, string> data, Exception exception)
        {
            if (_canLogError)
            {
                try
                {
                    // Unlike the message overload, this records no Message key, only the
                    // exception.
                    data = data == null ? new Dictionary<string, string>() : new Dictionary<string, string>(data);
                    data[LOG_LEVEL] = SDKLogLevel.Error.ToString();
                    // The exception passes through ExceptionAnalyzer.HideSensitiveData before
                    // ToString; a null result stores a null value instead of throwing.
                    data["Exception"] = ExceptionAnalyzer.HideSensitiveData(exception)?.ToString();
                    LogToFile(data);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                    // Logging failure shoud not stop other execution
                    // Do nothing
                }
            }
        }

        public static void Error(string message, Exception exception)
        {
            if (_canLogError)
            {
                try
                {
                    var data = new Dictionary<string, string>();
                    data[LOG_LEVEL] = SDKLogLevel.Error.ToString();
                    data["Message"] = message;
                    data["Exception"] = ExceptionAnalyzer.HideSensitiveData(exception)?.ToString();
                    LogToFile(data);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                    // Logging failure shoud not stop other execution
                    // Do nothing
                }
            }
        }

        public static void Error(Exception exception)
        {
            if (_canLogError)
            {
                try
                {
                    var data = new Dictionary<string, string>();
                    data[LOG_LEVEL] = SDKLogLevel.Error.ToString();
                    data["Exception"] = ExceptionAnalyzer.HideSensitiveData(exception)?.ToString();
                    LogToFile(data);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                    // Logging failure shoud not stop other execution
                    // Do nothing
                }
            }
        }

        /// <summary>
        /// Log a value as string in user configured format
        /// </summary>
        /// <param name="level"></param>
        /// <param name="value"></param>
        private static void SDKLog(string level, string value)
        {
            // Shared by the string Info and Error overloads, which check their flag before
            // calling.
            try
            {
                var data = new Dictionary<string, string>();
                data[LOG_LEVEL] = level;
                data["Message"] = value;
                LogToFile(data);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                // Logging failure shoud not stop other execution
                // Do nothing
            }
        }

        /// <summary>
        /// To log a string into defined log file
        /// </summary>
        /// <param name="data"></param>
        private static void LogToFile(Dictionary<string, string> data)
        {
            try
            {
                // Uses local time with its offset, not UTC; every caller passes a new or copied
                // dictionary, so adding this key leaves caller data unchanged.
                data["TimeStamp"] = DateTime.Now.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
                // The @ operator captures the dictionary as a structured value, and the newline
                // separates entries because the template adds none.
                _sdkLogger.Information("{@Data}\n", data);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                // Logging failure shoud not stop other execution
                // Do nothing
            }
        }

        /// <summary>
        /// Disposing closes the file sink; nulling the field lets a later ConfigureLogger call get
        /// past its early return.
        /// </summary>
        public static void Dispose()
        {
            if (_sdkLogger != null)
            {
                _sdkLogger.Dispose();
                _sdkLogger = null;
            }
        }
    }
}
