/*
 * Reads and writes header values by name. Each name is looked up in the template's header table to
 * get an XPath, which is evaluated against the target document with the template's namespace
 * manager. Unknown names and paths that match nothing are skipped on write and read back as an
 * empty string.
 */
using System.Xml;

namespace generateHcCC
{
    /// <summary>
    /// CDAヘッダの項目を、ひな形のヘッダ定義のXPathで読み書きする
    /// </summary>
    public class CDAHeader
    {
        private XmlDocument _xmlDocument;
        private CDATemplate _cdaTemplate;

        public CDAHeader(XmlDocument cdaDoc, CDATemplate cdaTemplate)
        {
            _xmlDocument = cdaDoc;
            _cdaTemplate = cdaTemplate;
        }

        /// <summary>
        /// 項目名のノードを返す（定義がないか、文書から消えていれば null）
        /// </summary>
        private XmlNode FindNode(string name)
        {
            string xpath = _cdaTemplate.GetHeaderXPath(name);
            if (xpath == null)
            {
                return null;
            }
            return _xmlDocument.SelectSingleNode(xpath, _cdaTemplate.GetNameSpaceManager());
        }

        /// <summary>
        /// 値を属性か要素のテキストに書く。子要素をもつ要素に空の値を書くと、その要素を削除する
        /// </summary>
        public void SetCDAHeaderData(string name, string value)
        {
            XmlNode node = FindNode(name);
            if (node == null)
            {
                return;
            }
            // An element with children cannot just take text, because setting InnerText replaces
            // all of its children; an empty value therefore drops the whole block, and any other
            // value replaces the text of a childless element.
            if (node is XmlAttribute)
            {
                node.Value = value;
            }
            else if (value == "" && node.SelectSingleNode("*") != null)
            {
                node.ParentNode.RemoveChild(node);
            }
            else
            {
                node.InnerText = value;
            }
        }

        public string GetCDAHeaderData(string name)
        {
            XmlNode node = FindNode(name);
            if (node == null)
            {
                return "";
            }
            if (node is XmlAttribute)
            {
                return node.Value;
            }
            return node.InnerText;
        }

        /// <summary>
        /// beforeName を持つ要素と同じ名前の要素を code と value の属性付きで、その要素の直前に挿入する
        /// </summary>
        public void InsertCDAHeaderData(string value, string code, string beforeName)
        {
            XmlNode node = FindNode(beforeName);
            if (node == null)
            {
                return;
            }
            // When the XPath points at an attribute, the new sibling is modelled on the element
            // that owns it; for example, a path ending in amount/@value inserts a new amount
            // element.
            XmlElement before = (node is XmlAttribute) ? ((XmlAttribute)node).OwnerElement : (XmlElement)node;
            // Using the same prefix, local name and namespace keeps the new element in the hl7
            // namespace. Only code and value are set; other attributes of the original are not
            // copied.
            XmlElement element = _xmlDocument.CreateElement(before.Prefix, before.LocalName, before.NamespaceURI);
            element.SetAttribute("code", code);
            element.SetAttribute("value", value);
            // Each insert lands just before the named element, so repeated calls keep their call
            // order ahead of it.
            before.ParentNode.InsertBefore(element, before);
        }
    }
}
