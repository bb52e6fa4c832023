using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LanviVo;
using Xunit;

namespace LanviVo.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void LibLogWriterAppendsPlainAndErrorLinesToTheDaysFile()
        {
            string sMessage = Guid.NewGuid().ToString();
            Log.LibLogWriter(sMessage);
            Log.LibLogWriter(sMessage, true);

            string sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "Application_" + DateTime.Now.ToString("MM_dd_yyyy") + ".log");
            string[] lines = File.ReadAllLines(sPath).Where(l => l.EndsWith(sMessage)).ToArray();
            Assert.Equal(2, lines.Length);
            Assert.Matches(@"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d\.\d{3} \| " + sMessage + "$", lines[0]);
            Assert.Matches(@"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d\.\d{3} \| \[ERROR\] " + sMessage + "$", lines[1]);
        }
    }
}
