using System;
using System.IO;
using Xunit;
using ZalvoMex.Core;

namespace Security.Tests
{
    /// <summary>
    /// 009's logger as the start sets it up: log4net writing the daily "Purple" file.
    /// </summary>
    public class PurpleLogTests
    {
        [Fact]
        public void LogHandlerWritesLevelAndMessageToTheDailyPurpleFile()
        {
            var directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            PurpleLogConfigurator.Configure(directory);

            var logHandler = new PurpleLogHandler("Purple");
            logHandler.Debug("debug-1");
            logHandler.WriteError("error-2");
            log4net.LogManager.Flush(5000);

            var text = File.ReadAllText(Directory.GetFiles(directory, $"Purple_{DateTime.Now:yyyyMMdd}*")[0]);
            Assert.Contains("DEBUG - debug-1", text);
            Assert.Contains("ERROR - error-2", text);
        }
    }
}
