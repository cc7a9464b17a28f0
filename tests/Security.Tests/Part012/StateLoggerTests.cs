using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.Utilities.StateLogger;
using Xunit;

namespace Security.Tests.Part012
{
    [Collection("Agent log")]
    public class StateLoggerTests
    {
        private static string WithLogFile(Action log)
        {
            string previous = LogManager.LogFilePath;
            string file = Path.Combine(Path.GetTempPath(), "p012-" + Guid.NewGuid().ToString("N"), "agent.log");
            try
            {
                LogManager.LogFilePath = file;
                log();
            }
            finally
            {
                LogManager.LogFilePath = previous;
            }

            string text = File.ReadAllText(file);
            Directory.Delete(Path.GetDirectoryName(file), true);
            return text;
        }

        [Fact]
        public void CommercialStateLogger_WritesTheDordeTorOwnersStatesToTheAgentLogWithoutTheInstanceId()
        {
            var logger = new CommercialStateLogger();
            bool[] results = null;

            string text = WithLogFile(() => results = new[]
            {
                logger.LogRegistryState("{\"InstanceID\":\"DEV-42\",\"StatusCode\":\"RG003\"}", LogOwners.DordeTor),
                logger.LogRemoteCommandState("cmd-7", LogOwners.DordeTor, SystemStateLogLevel.Warning),
                logger.LogInstallerState("setup-9", LogOwners.DordeTor | LogOwners.EventLog)
            });

            Assert.All(results, Assert.True);
            Assert.Contains("[INF] " + typeof(LogWrapper).FullName + ": Registration State :{\"StatusCode\":\"RG003\"}", text);
            Assert.DoesNotContain("DEV-42", text);
            Assert.Contains("[ERR] " + typeof(LogWrapper).FullName + ": Remote commmand State :cmd-7", text);
            Assert.Contains("Installation State :setup-9", text);
        }

        [Fact]
        public void CommercialStateLogger_LogsNothingForNoOwner()
        {
            var logger = new CommercialStateLogger();
            bool result = true;

            string text = WithLogFile(() =>
            {
                result = logger.LogRegistryState("{\"StatusCode\":\"RG001\"}", LogOwners.None);
                LogManager.GetLogger(typeof(StateLoggerTests)).Info("marker");
            });

            Assert.False(result);
            Assert.DoesNotContain("RG001", text);
        }

        [Fact]
        public void LogWrapper_WritesAnErrorRemoteCommandStateAtErrorAndAnErrorRegistrationStateAtInfo()
        {
            string text = WithLogFile(() =>
            {
                new LogWrapper().LogRemoteCommandState("cmd-err", LogOwners.DordeTor, SystemStateLogLevel.Error);
                new LogWrapper().LogRegistryState("{\"StatusCode\":\"RG002\"}", LogOwners.DordeTor, SystemStateLogLevel.Error);
            });

            Assert.Contains("[ERR] " + typeof(LogWrapper).FullName + ": Remote commmand State :cmd-err", text);
            Assert.Contains("[INF] " + typeof(LogWrapper).FullName + ": Registration State :{\"StatusCode\":\"RG002\"}", text);
        }

        [Fact]
        public void ConsumerStateLogger_AcceptsEveryStateAndLogsNone()
        {
            var logger = new ConsumerStateLogger();
            bool result = false;

            string text = WithLogFile(() =>
            {
                result = logger.LogRegistryState("{\"StatusCode\":\"RG004\"}", LogOwners.DordeTor);
                LogManager.GetLogger(typeof(StateLoggerTests)).Info("marker");
            });

            Assert.True(result);
            Assert.DoesNotContain("RG004", text);
        }
    }
}
