/*
 * Builds one examinee's checkup CDA end to end and prints the result. It opens an error log, loads
 * the template, and registers a fresh document with the handler. It then fills the pack with
 * header data and test items, appends only the items whose section is in the handler's section
 * list to the body, and carries the body's counts into the document. Next it feeds some of the
 * stored values to the metabolic and guidance classifier. Last, it writes the XML and closes the
 * log.
 */
using System;
using System.IO;
using generateHcCC;

namespace example
{
    /// <summary>
    /// 受診者1人分の健診データからCDAを作る例。使い方: dotnet run --project example -- OUTDIR
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // A relative argument is made absolute, so the path printed at the end is absolute;
            // with no argument, output goes to the current directory.
            string outDir = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            string pid = "0000000001";
            // The output directory has to exist before the error log is opened inside it.
            Directory.CreateDirectory(outDir);
            ErrorLogHandler.Open(Path.Combine(outDir, "error.log"));
            ErrorLogHandler.SetErrorKey1(pid);

            // The template is looked up under the executable's folder, so the template folder with
            // its CSV definitions must sit next to the build output.
            HcCDAHandler handler = new HcCDAHandler(Path.Combine(AppContext.BaseDirectory, "template", "HcCDATemplate.xml"));
            // The document works on a deep copy of the template, and it must be registered as the
            // handler's target before write fills and saves it.
            CDADocument document = new CDADocument(handler.GetTemplate());
            handler.SetTargetDocument(document);

            // 受診者1人分のデータ
            HcPrnDataPack pack = handler.GetPrnDataPack();
            pack.SetKubun("1");
            pack.SetOrgInfo("1312345678", "東京健診センター", "0312345678", "100-0001", "東京都千代田区千代田１－１");
            pack.SetHoken("06139999", "１２３", "４５６７");
            pack.SetDemographics("150-0001", "東京都渋谷区神宮前１－２－３", "ヤマダタロウ", "1", "19700401");
            pack.SetJushinken("20271231", "12345678901");
            pack.SetCheckupCardBasic("1", "2", "1000", "");
            pack.SetClaimType("1");
            pack.SetCommissionType("1");
            pack.SetUnitPriceBasic("8000");
            pack.SetPaymentForBasic("1000");
            pack.SetUnitAmount("8000");
            pack.SetPaymentAmount("1000");
            pack.SetPaymentByOtherProgram("");
            pack.SetClaimAmount("7000");

            string tokutei = CHSectionInfo.GetSectionCode(CHSectionInfo.SectionType.TOKUTEI);
            // The AddItem arguments fill data-table columns by position; the loop below reads
            // column 2 as the JLAC10 code, column 3 as the value and column 5 as the sixth
            // argument, which is 健診太郎 on the 9N501 line.
            pack.AddItem("1", "0040", "3F015000002327101", "180", "", "", tokutei);
            pack.AddItem("1", "0010", "9N016160100000001", "92.3", "", "", tokutei);
            pack.AddItem("1", "0020", "9A751000000000001", "138", "", "", tokutei);
            pack.AddItem("1", "0030", "9A761000000000001", "82", "", "", tokutei);
            pack.AddItem("1", "0050", "3F070000002327101", "52", "", "", tokutei);
            pack.AddItem("1", "0060", "3D010000001926101", "104", "", "", tokutei);
            pack.AddItem("1", "0070", "9N501000000000153", "要指導", "", "健診太郎", tokutei);
            // Section 09999 is not in the handler's default section list, so the loop below skips
            // this item.
            pack.AddItem("9", "0080", "9Z999000000000001", "1", "", "", "09999");
            pack.Sort();

            // 出力するセクションの項目をCDA本体に書く
            CDABody body = new CDABody(handler.GetTemplate(), document.GetDocument());
            int column = (int)HcgPrnCommonDataPack.DataTableColumnIndex.SECTION;
            for (int i = 0; i < pack.GetItemCount(); i++)
            {
                // With the default list starting 01010 and 01020, the seven 01010 items are
                // appended and the 09999 item is not.
                if (Array.IndexOf(handler.GetSectionList(), pack.GetItemValue(i, column)) >= 0)
                {
                    body.Append(pack.GetItemValue(i, column), pack.GetItemValue(i, 2), pack.GetItemValue(i, 3), pack.GetItemValue(i, 5), pack);
                }
            }
            // Errors and warnings found while appending are added to the document's counters,
            // which is where the final error count is read from.
            document.IncrementError(body.GetError());
            document.IncrementWarn(body.GetWarn());

            // メタボリックシンドロームと保健指導レベルの判定
            HcHgClassification hg = new HcHgClassification();
            // The age is fixed at 56 here; only the sex comes from the pack.
            hg.setSexAge(pack.GetPrnSexCode(), 56);
            hg.setFat(0, Value(pack, "9N016160100000001"), 0, 0, 25.8f);
            // The int cast truncates, so 138 and 82 pass unchanged, but a stored 138.6 would
            // become 138.
            hg.setBP((int)Value(pack, "9A751000000000001"), 0, 0, (int)Value(pack, "9A761000000000001"), 0, 0);
            hg.setQAnswer("2", "2", "2", "2");
            hg.setLabo((int)Value(pack, "3D010000001926101"), 0, (int)Value(pack, "3F015000002327101"), (int)Value(pack, "3F070000002327101"));
            Console.WriteLine("メタボリックシンドローム判定: " + hg.JudgeMetabo());
            Console.WriteLine("保健指導レベル: " + hg.JudgeHgClass());

            // The trailing separator is needed because the file name is joined directly onto this
            // string. AlwaysOutput writes the file even when errors were counted.
            handler.write(outDir + Path.DirectorySeparatorChar, pid, CDAErrorLevelManager.OutputLevel.AlwaysOutput);
            ErrorLogHandler.Close();
            Console.WriteLine(Path.Combine(outDir, pid + ".xml"));
            Console.WriteLine("エラー数: " + document.GetError());
        }

        // 最後に入力した項目の値を数値で返す
        static float Value(HcPrnDataPack pack, string jlac)
        {
            // float.Parse throws on text, so this is only called for items entered as numbers and
            // never for the 要指導 entry.
            return float.Parse((string)pack.GetStoredRow(jlac)["VALUE"]);
        }
    }
}
