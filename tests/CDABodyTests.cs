/*
 * xUnit tests of writing observations into the CDA body. Each test gets a fresh handler, document
 * and male examinee pack from the constructor. It appends items straight through CDABody and
 * inspects the XML by XPath with the template's hl7 prefix. Together they cover section creation,
 * value formatting, normal-range flags, out-of-range and not-done forms, error counts with log
 * lines, and blood-pressure grouping.
 */
using System.Xml;
using generateHcCC;
using Xunit;

namespace generateHcCC.Tests
{
    public class CDABodyTests
    {
        const string Waist = "9N016160100000001";
        const string Triglyceride = "3F015000002327101";
        const string Hemoglobin = "2A030000001930101";
        const string UrineSugar = "1A020000000190111";
        const string Diagnosis = "9N501000000000153";
        const string Section = "01010";

        /// <summary>
        /// xUnit builds a new instance for each test, so these fields start fresh every time and no
        /// two tests share a document.
        /// </summary>
        HcCDAHandler _handler = new HcCDAHandler(TestSupport.TemplatePath);
        CDADocument _document;
        HcPrnDataPack _pack;
        CDABody _body;

        public CDABodyTests()
        {
            _document = new CDADocument(_handler.GetTemplate());
            _pack = _handler.GetPrnDataPack();
            TestSupport.FillExaminee(_pack, "1");
            // The body writes into the same XmlDocument that Select queries, so appends are
            // visible right away.
            _body = new CDABody(_handler.GetTemplate(), _document.GetDocument());
        }

        XmlNodeList Select(string xpath)
        {
            return _document.GetDocument().SelectNodes(xpath, _handler.GetTemplate().GetNameSpaceManager());
        }

        // The observation written for a code, as "attribute=value" pairs of its child elements.
        string Observation(string jlac)
        {
            // Only the first observation with a matching code is used, so tests that append one
            // code twice read by position instead.
            XmlNode code = Select("//hl7:observation/hl7:code[@code='" + jlac + "']")[0];
            string text = "";
            foreach (XmlNode child in code.ParentNode.ChildNodes)
            {
                // LocalName drops prefixes, so an xsi:type attribute shows as type; for example, a
                // waist value reads value type=PQ value=80.0 unit=cm; with children in document
                // order.
                text += child.LocalName;
                foreach (XmlAttribute a in child.Attributes)
                {
                    text += " " + a.LocalName + "=" + a.Value;
                }
                text += ";";
            }
            return text;
        }

        [Fact]
        public void Append_WritesItemsIntoTheirSections()
        {
            string log = TestSupport.OpenLog();
            // The test expects 180.4 to come back as 180 with flag H and method code 271, while
            // the waist's 80 becomes 80.0, so the number of decimals differs by item.
            _body.Append(Section, Triglyceride, "180.4", _pack);
            _body.Append("01020", Hemoglobin, "15", _pack);
            _body.Append(Section, Waist, "80", _pack);
            // 09999 has no known section name, so its section is expected to carry no displayName.
            _body.Append("09999", UrineSugar, "1", _pack);
            TestSupport.CloseLog(log);

            XmlNodeList sections = Select("//hl7:structuredBody/hl7:component/hl7:section/hl7:code");
            // Four appends give three sections: both 01010 items share one, and 01020 and 09999
            // each get their own.
            Assert.Equal(3, sections.Count);
            Assert.Equal("特定健診情報", ((XmlElement)sections[0]).GetAttribute("displayName"));
            Assert.Equal("追加健診情報", ((XmlElement)sections[1]).GetAttribute("displayName"));
            Assert.False(((XmlElement)sections[2]).HasAttribute("displayName"));
            Assert.Equal(2, Select("//hl7:section[hl7:code/@code='01010']/hl7:entry").Count);
            Assert.Equal("code code=3F015000002327101 displayName=中性脂肪;value type=PQ value=180 unit=mg/dL;"
                + "interpretationCode code=H;methodCode code=271;referenceRange;", Observation(Triglyceride));
            // The first low in any reference range belongs to triglyceride, the first item
            // appended, and is 30.
            Assert.Equal("30", ((XmlElement)Select("//hl7:referenceRange//hl7:low")[0]).GetAttribute("value"));
            Assert.Contains("value type=PQ value=80.0 unit=cm;interpretationCode code=N;referenceRange;", Observation(Waist));
            Assert.Contains("value type=CD code=1 codeSystem=1.2.392.200119.6.2101;", Observation(UrineSugar));
            Assert.Equal(0, _body.GetError());

            // A second body on the same document adds its sections to the existing structuredBody.
            new CDABody(_handler.GetTemplate(), _document.GetDocument()).Append("01030", Waist, "80", _pack);
            Assert.Equal(4, Select("//hl7:structuredBody/hl7:component/hl7:section").Count);
        }

        [Fact]
        public void NormalRange_FollowsTheExamineesSex_AndSetNormalized()
        {
            // The same 12.5 hemoglobin is expected to be flagged L for a male examinee and N once
            // the pack is refilled as female (sex 2).
            _body.Append(Section, Hemoglobin, "12.5", _pack);
            Assert.Contains("interpretationCode code=L;", Observation(Hemoglobin));

            TestSupport.FillExaminee(_pack, "2");
            // A new document and body are needed because Observation takes the first match and
            // would otherwise read the earlier write.
            _document = new CDADocument(_handler.GetTemplate());
            _body = new CDABody(_handler.GetTemplate(), _document.GetDocument());
            _body.Append(Section, Hemoglobin, "12.5", _pack);
            Assert.Contains("interpretationCode code=N;", Observation(Hemoglobin));

            HcXmlItemInfo itemInfo = _handler.GetTemplate().GetXmlItemInfo();
            // The override to 30–199 makes 180 normal (N); after Reset, the same 180 under the
            // default range is expected to be H.
            itemInfo.SetNormalized(Triglyceride, "30", "199");
            _body.Append(Section, Triglyceride, "180", _pack);
            itemInfo.Reset();
            _body.Append("01020", Triglyceride, "180", _pack);
            XmlNodeList flags = Select("//hl7:observation[hl7:code/@code='" + Triglyceride + "']/hl7:interpretationCode");
            Assert.Equal("N", ((XmlElement)flags[0]).GetAttribute("code"));
            Assert.Equal("H", ((XmlElement)flags[1]).GetAttribute("code"));
        }

        [Fact]
        public void ValueOutsideTheInputRange_IsWrittenAsHOrL()
        {
            // Waist 300 and 30 lie outside the accepted input range, so the test expects them as
            // coded values (CD) H with display name 以上 and L, not as PQ.
            _body.Append(Section, Waist, "300", _pack);
            _body.Append("01020", Waist, "30", _pack);
            XmlNodeList values = Select("//hl7:observation[hl7:code/@code='" + Waist + "']/hl7:value");
            // Passing the XMLSchema-instance namespace reads the xsi:type attribute.
            Assert.Equal("CD", ((XmlElement)values[0]).GetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance"));
            Assert.Equal("H", ((XmlElement)values[0]).GetAttribute("code"));
            Assert.Equal("以上", ((XmlElement)values[0]).GetAttribute("displayName"));
            Assert.Equal("L", ((XmlElement)values[1]).GetAttribute("code"));
        }

        [Fact]
        public void NotDone_AndNotMeasurable_HaveTheirOwnForms()
        {
            // 未実施 is expected to give an observation with negationInd true and only a code child,
            // while 測定不能 keeps a PQ value with nullFlavor NI.
            _body.Append(Section, Waist, "未実施", _pack);
            _body.Append(Section, Hemoglobin, "測定不能", _pack);
            Assert.Equal("true", ((XmlElement)Select("//hl7:observation[hl7:code/@code='" + Waist + "']")[0]).GetAttribute("negationInd"));
            Assert.Equal("code code=9N016160100000001 displayName=腹囲（実測）;", Observation(Waist));
            Assert.Contains("value type=PQ nullFlavor=NI;", Observation(Hemoglobin));
        }

        [Fact]
        public void BadValues_AreCountedAndLogged_StTextKeepsItsAuthor()
        {
            string log = TestSupport.OpenLog();
            // Five appends, of which four are bad: urine sugar 12 is too long for a code, then an
            // empty code, then triglyceride abc, then blood pressure abc. Only the diagnosis text
            // becomes an entry.
            _body.Append(Section, UrineSugar, "12", _pack);
            _body.Append(Section, "", "1", _pack);
            _body.Append(Section, Triglyceride, "abc", _pack);
            _body.Append(Section, Diagnosis, "要指導", "健診太郎", _pack);
            _body.Append(Section, "9A751000000000001", "abc", _pack);
            string[] lines = TestSupport.CloseLog(log);

            Assert.Equal(4, _body.GetError());
            Assert.Equal(1, Select("//hl7:entry").Count);
            // The first line carries E and P1, then the item name and code, then E again before
            // the message.
            Assert.StartsWith("E,P1,尿糖,1A020000000190111,E,コード型(CD)で文字長が長すぎる", lines[0]);
            // Three log lines against four counted errors, so the test expects one error without a
            // line of its own.
            Assert.Equal(3, lines.Length);
            Assert.Equal("要指導", Select("//hl7:observation/hl7:value")[0].InnerText);
            // The fourth Append argument is expected to become an author name under the
            // observation.
            Assert.Equal("健診太郎", Select("//hl7:observation/hl7:author//hl7:name")[0].InnerText);
        }

        [Fact]
        public void BloodPressureReadings_ShareOneGroupObservation()
        {
            // Systolic then diastolic should merge into one entry whose outer observation has a
            // code with nullFlavor NA and holds both readings as COMP relationships in append
            // order.
            _body.Append(Section, "9A751000000000001", "138", _pack);
            _body.Append(Section, "9A761000000000001", "82", _pack);

            Assert.Equal(1, Select("//hl7:section/hl7:entry").Count);
            XmlNodeList members = Select("//hl7:section/hl7:entry/hl7:observation/hl7:entryRelationship[@typeCode='COMP']/hl7:observation/hl7:code");
            Assert.Equal("9A751000000000001", ((XmlElement)members[0]).GetAttribute("code"));
            Assert.Equal("9A761000000000001", ((XmlElement)members[1]).GetAttribute("code"));
            Assert.Equal(1, Select("//hl7:section/hl7:entry/hl7:observation/hl7:code[@nullFlavor='NA']").Count);
        }
    }
}
