using System;
using System.IO;
using generateHcCC;
using Xunit;

// The library keeps static state (the error log, the element counters), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace generateHcCC.Tests
{
    static class TestSupport
    {
        public static string TemplatePath = Path.Combine(AppContext.BaseDirectory, "template", "HcCDATemplate.xml");

        public static string NewDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hccc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Opens a new error log with key 1 set to "P1" and returns its path.
        public static string OpenLog()
        {
            string path = Path.Combine(NewDirectory(), "error.log");
            ErrorLogHandler.SetOutputSwitch(true);
            ErrorLogHandler.Open(path);
            ErrorLogHandler.SetErrorKey1("P1");
            return path;
        }

        public static string[] CloseLog(string path)
        {
            ErrorLogHandler.Close();
            return File.ReadAllLines(path);
        }

        // Report code, insurance, examinee and ticket data that pass CheckData.
        public static void FillExaminee(HcgPrnCommonDataPack pack, string sex)
        {
            pack.SetKubun("1");
            pack.SetOrgInfo("1312345678", "東京健診センター", "0312345678", "100-0001", "東京都千代田区千代田１－１");
            pack.SetHoken("06139999", "１２３", "４５６７");
            pack.SetDemographics("150-0001", "東京都渋谷区神宮前１－２－３", "ヤマダタロウ", sex, "19700401");
            pack.SetJushinken("20271231", "12345678901");
        }
    }
}
