/*
 * Tests the library's logging, locale and manifest-reading code. The logging test checks the line
 * format, the timestamp and the file name for the current day, and checks that concurrent writes
 * are kept. The locale test sets LC_ALL and restores it afterwards. The manifest test deserializes
 * an inline JSON string.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace LanviVo.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void LibLogWriterAppendsPlainAndErrorLinesToTheDaysFile()
        {
            // A fresh Guid makes the message unique, so EndsWith picks out only this run's lines
            // from a file shared with other runs.
            string sMessage = Guid.NewGuid().ToString();
            DateTime before = DateTime.Now;
            Log.LibLogWriter(sMessage);
            Log.LibLogWriter(sMessage, true);
            DateTime after = DateTime.Now;

            // The day's name is computed again after writing, so a run that crosses midnight would
            // look in the next day's file.
            string sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "Application_" + DateTime.Now.ToString("MM_dd_yyyy") + ".log");
            string[] lines = File.ReadAllLines(sPath).Where(l => l.EndsWith(sMessage)).ToArray();
            Assert.Equal(2, lines.Length);
            // Each line is a timestamp, then " | ", then the message. The error flag inserts
            // "[ERROR] " before the message.
            Assert.Matches(@"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d\.\d{3} \| " + sMessage + "$", lines[0]);
            Assert.Matches(@"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d\.\d{3} \| \[ERROR\] " + sMessage + "$", lines[1]);
            // "MM-dd-yyyy HH:mm:ss.fff" is 10 + 1 + 12 = 23 characters. The lower bound is one
            // second early so that truncating to milliseconds cannot put the parsed time before
            // `before`.
            Assert.InRange(DateTime.ParseExact(lines[0].Substring(0, 23), "MM-dd-yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture), before.AddSeconds(-1), after);

            // Threads that log at once while the day's file doesn't exist yet keep all their lines.
            File.Delete(sPath);
            var barrier = new Barrier(8);
            // LongRunning gives each task its own thread, so all eight can reach the barrier
            // together instead of waiting for pool threads.
            Task.WaitAll(Enumerable.Range(0, 8).Select(i => Task.Factory.StartNew(() => { barrier.SignalAndWait(); Log.LibLogWriter(sMessage); }, TaskCreationOptions.LongRunning)).ToArray());
            Assert.Equal(8, File.ReadAllLines(sPath).Count(l => l.EndsWith(sMessage)));
        }

        [Fact]
        public void GetMachineCurrentLocationReadsTheLocalesTerritory()
        {
            // LC_ALL is process-wide, so its old value is saved here and restored in finally to
            // keep other tests unaffected.
            string sOld = Environment.GetEnvironmentVariable("LC_ALL");
            try
            {
                Environment.SetEnvironmentVariable("LC_ALL", "en_GB.UTF-8");
                Assert.Equal("GB", RegionAndLanguageHelper.GetMachineCurrentLocation());
                Environment.SetEnvironmentVariable("LC_ALL", "es_419.UTF-8");
                Assert.Equal("RU", RegionAndLanguageHelper.GetMachineCurrentLocation());
                Environment.SetEnvironmentVariable("LC_ALL", "C");
                Assert.Equal("US", RegionAndLanguageHelper.GetMachineCurrentLocation());
            }
            finally
            {
                Environment.SetEnvironmentVariable("LC_ALL", sOld);
            }
        }

        [Fact]
        public void ManifestTextFillsEveryFieldOfInstallObj()
        {
            // The JSON keys match the data member names that the serializer maps onto InstallObj.
            string sJson = "{\"Root\":{\"UpdateStatus\":true,\"Date\":\"2026-12-01\",\"Title\":\"Update\",\"Module\":{\"URL\":\"http://localhost/m.zip\",\"Version\":\"1.2.0\",\"CheckSum\":\"abc123\"}}}";
            InstallObj install;
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(sJson)))
            {
                install = (InstallObj)new DataContractJsonSerializer(typeof(InstallObj)).ReadObject(stream);
            }

            Assert.True(install.Root.UpdateStatus);
            Assert.Equal("2026-12-01", install.Root.Date);
            Assert.Equal("Update", install.Root.Title);
            Assert.Equal("http://localhost/m.zip", install.Root.Module.URL);
            Assert.Equal("1.2.0", install.Root.Module.Version);
            Assert.Equal("abc123", install.Root.Module.CheckSum);
        }
    }
}
