/*
 * Holds the CDA being built: a deep copy of the template XML, a header accessor bound to that
 * copy, and running error and warning totals that callers add to.
 */
using System.Xml;

namespace generateHcCC
{
    /// <summary>
    /// 出力するCDA文書（ひな形の複製）とそのヘッダ、エラー数
    /// </summary>
    public class CDADocument
    {
        private XmlDocument _xmlDocument;
        private CDAHeader _cdaHeader;
        private int _errorCount;
        private int _warnCount;

        public CDADocument(CDATemplate cdaTemplate)
        {
            // CloneNode(true) copies the whole tree, so each document edits its own copy and
            // several documents can come from one template.
            _xmlDocument = (XmlDocument)cdaTemplate.GetDocument().CloneNode(true);
            _cdaHeader = new CDAHeader(_xmlDocument, cdaTemplate);
            _errorCount = 0;
            _warnCount = 0;
        }

        public XmlDocument GetDocument()
        {
            return _xmlDocument;
        }

        public CDAHeader GetCDAHeader()
        {
            return _cdaHeader;
        }

        public void IncrementError(int n)
        {
            _errorCount += n;
        }

        public void IncrementWarn(int n)
        {
            _warnCount += n;
        }

        public int GetError()
        {
            return _errorCount;
        }
    }
}
