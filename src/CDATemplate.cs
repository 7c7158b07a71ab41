/*
 * Loads the template once and keeps four things. It holds the XML, a namespace manager that maps
 * hl7 to the root element's namespace, a header name-to-XPath table, and the item definitions,
 * with both CSV files taken from the template's folder. Documents clone the XML and share the
 * rest.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace generateHcCC
{
    /// <summary>
    /// CDAのひな形。ひな形XMLと、同じフォルダのヘッダ定義（HcCDAHeader.csv）と項目定義（HcXmlItemInfo.csv）を読み込む
    /// </summary>
    public class CDATemplate
    {
        private XmlDocument _xmlDocument;
        private XmlNamespaceManager _xmlManager;
        private Dictionary<string, string> _headerXPath;
        private HcXmlItemInfo _hcXmlItemInfo;

        public CDATemplate(string filePath)
        {
            _xmlDocument = new XmlDocument();
            _xmlDocument.Load(filePath);

            _xmlManager = new XmlNamespaceManager(_xmlDocument.NameTable);
            // XPath needs a prefix even for a default namespace, so hl7 is bound to whatever
            // namespace the root element declares.
            _xmlManager.AddNamespace(GetNameSpace(), _xmlDocument.DocumentElement.NamespaceURI);
            _xmlManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            // 1行目は表題、2行目は列名（NAME,XPATH）、3行目は説明、4行目から1行1項目
            string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            string[] lines = File.ReadAllLines(Path.Combine(folder, "HcCDAHeader.csv"), Encoding.Default);
            _headerXPath = new Dictionary<string, string>();
            for (int i = 3; i < lines.Length; i++)
            {
                // A split count of 2 keeps commas inside the XPath; a line such as
                // name,concat(a,b) gives the key name and the whole rest as the path. Lines
                // without a comma are skipped, and a repeated name overwrites the earlier one.
                string[] cols = lines[i].Split(new char[] { ',' }, 2);
                if (cols.Length == 2)
                {
                    _headerXPath[cols[0]] = cols[1];
                }
            }

            _hcXmlItemInfo = new HcXmlItemInfo(folder, "HcXmlItemInfo.csv");
        }

        public XmlDocument GetDocument()
        {
            return _xmlDocument;
        }

        public XmlNamespaceManager GetNameSpaceManager()
        {
            return _xmlManager;
        }

        /// <summary>
        /// ひな形の名前空間の接頭辞
        /// </summary>
        public string GetNameSpace()
        {
            return "hl7";
        }

        /// <summary>
        /// ヘッダ項目名からXPathを返す（ない項目は null）
        /// </summary>
        public string GetHeaderXPath(string name)
        {
            string xpath;
            // A missing name leaves xpath null, which CDAHeader.FindNode treats as an undefined
            // item.
            _headerXPath.TryGetValue(name, out xpath);
            return xpath;
        }

        public HcXmlItemInfo GetXmlItemInfo()
        {
            return _hcXmlItemInfo;
        }
    }
}
