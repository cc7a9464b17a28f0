using Torritix.DordeTor.Client.Logger;
using Xunit;

namespace Security.Tests.Part010
{
    /// <summary>Tests that move the agent's log file (LogManager.LogFilePath) run alone.</summary>
    [CollectionDefinition("Agent log", DisableParallelization = true)]
    public class AgentLogCollection
    {
    }

    [Collection("Agent log")]
    public class LoggerTests
    {
        [Fact]
        public void Logger_WritesEachLevelWithItsClassToTheLogFile()
        {
            string previous = LogManager.LogFilePath;
            string file = Path.Combine(Path.GetTempPath(), "p010-" + Guid.NewGuid(), "agent.log");
            string id = Guid.NewGuid().ToString();
            try
            {
                LogManager.LogFilePath = file;
                var logger = LogManager.GetLogger(typeof(LoggerTests));
                logger.Debug("debug " + id);
                logger.Info("info {" + id + "}");
                logger.Warning("warning " + id);
                logger.Error(new InvalidOperationException("error " + id));
            }
            finally
            {
                LogManager.LogFilePath = previous;
            }

            string text = File.ReadAllText(file);
            Assert.Contains($"[DBG] {typeof(LoggerTests).FullName}: debug {id}", text);
            Assert.Contains("[INF] " + typeof(LoggerTests).FullName + ": info {" + id + "}", text);
            Assert.Contains("[WRN]", text);
            Assert.Contains($"error {id}{Environment.NewLine}System.InvalidOperationException: error {id}", text);
            Directory.Delete(Path.GetDirectoryName(file), true);
        }
    }
}
