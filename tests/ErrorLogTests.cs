/*
 * Tests the ErrorLogHandler line format, level, key 1, key 2 and message, and its output switch.
 */
using System.IO;
using generateHcCC;
using Xunit;

namespace generateHcCC.Tests
{
    public class ErrorLogTests
    {
        [Fact]
        public void OutLog_WritesALineAndKeepsOnlyKey1()
        {
            string log = TestSupport.OpenLog();
            ErrorLogHandler.SetErrorLevel("E");
            ErrorLogHandler.SetErrorKey2("k2");
            ErrorLogHandler.SetErrorMsg("first");
            // After a line is written the level and key 2 are cleared while key 1 stays, so the
            // second line starts with ",P1,,".
            ErrorLogHandler.OutLog();
            ErrorLogHandler.SetErrorMsg("second");
            ErrorLogHandler.OutLog();

            Assert.Equal(new[] { "E,P1,k2,first", ",P1,,second" }, TestSupport.CloseLog(log));
        }

        [Fact]
        public void SwitchOff_WritesNothing_AndAppendKeepsOldLines()
        {
            string log = TestSupport.OpenLog();
            ErrorLogHandler.SetErrorMsg("kept");
            ErrorLogHandler.OutLog();
            ErrorLogHandler.Close();

            // Reopening with true appends to the old file, key 1 does not survive Close, and
            // nothing is written while the switch is off.
            ErrorLogHandler.Open(log, true);
            ErrorLogHandler.SetOutputSwitch(false);
            ErrorLogHandler.SetErrorMsg("hidden");
            ErrorLogHandler.OutLog();
            ErrorLogHandler.SetOutputSwitch(true);
            ErrorLogHandler.SetErrorMsg("added");
            ErrorLogHandler.OutLog();

            Assert.Equal(new[] { ",P1,,kept", ",,,added" }, TestSupport.CloseLog(log));
        }
    }
}
