/*
 * Wraps one XML node and appends namespaced child elements to it, with optional attributes and
 * text, returning each new element. The target document, namespace manager and namespace prefix
 * are static and shared by every instance, so the four-argument constructor has to run before any
 * wrapper made with the one-argument constructor appends anything.
 */
using System;

using System.Xml;

namespace generateHcCC
{
    class CDAElement
    {
        protected XmlNode _cdaElement;

        /// <summary>
        /// Set only by the four-argument constructor; each later call to it replaces these values
        /// for all instances.
        /// </summary>
        protected static XmlDocument _cdaDocument = null;
        protected static XmlNamespaceManager _xmlManager = null;
        protected static String _nameSpace = null;

        protected CDAElement(XmlNode cdaElement, XmlDocument xmlDoc, XmlNamespaceManager nsManager, String ns)
        {
            _cdaElement = cdaElement;
            _cdaDocument = xmlDoc;
            _xmlManager = nsManager;
            _nameSpace = ns;
        }
        protected CDAElement(XmlNode cdaElement)
        {
            _cdaElement = cdaElement;
        }

        /// <summary>
        /// Static, so the counts are totals over all instances, and ResetErrorWarn on any instance
        /// clears them for all.
        /// </summary>
        protected static int _errorCount = 0;
        protected static int _warnCount = 0;

        public int GetError()
        {
            return _errorCount;
        }
        public int GetWarn()
        {
            return _warnCount;
        }

        public void ResetErrorWarn()
        {
            _errorCount = 0;
            _warnCount = 0;
        }

        public XmlNode AppendCDABodyElement(string elementName)
        {
            return this.AppendCDABodyElement(elementName, "");
        }


        public XmlNode AppendCDABodyElement(string elementName, string datum)
        {
            // _nameSpace is passed to LookupNamespace as a prefix, so the element gets the URI
            // that the manager maps that prefix to.
            XmlElement cdaElement = _cdaDocument.CreateElement(elementName, _xmlManager.LookupNamespace(_nameSpace));
            // A null or empty datum leaves the element with no text child.
            if (datum != null && !datum.Equals(""))
            {
                XmlNode textNode = _cdaDocument.CreateTextNode(datum);
                cdaElement.AppendChild(textNode);
            }
            this._cdaElement.AppendChild(cdaElement);
            return cdaElement;
        }
        public XmlNode AppendCDABodyElement(string elementName, string[,] attributes)
        {
            return this.AppendCDABodyElement(elementName, attributes, "");
        }

        public XmlNode AppendCDABodyElement(string elementName, string[,] attributes, string datum)
        {
            XmlElement cdaElement = _cdaDocument.CreateElement(elementName, _xmlManager.LookupNamespace(_nameSpace));
            // attributes is an n-by-2 array with the name in column 0 and the value in column 1;
            // with zero rows no attribute is set.
            for (int i = 0; i < attributes.GetLength(0); i++)
            {
                // Example: name xsi:type with value PQ becomes SetAttribute("type", URI of xsi,
                // "PQ"); only the text between the first and second colon is used as the local
                // name.
                if (attributes[i, 0].Contains(":"))
                {
                    string[] attRef = attributes[i, 0].Split(new Char[] { ':' });
                    cdaElement.SetAttribute(attRef[1], _xmlManager.LookupNamespace(attRef[0]), attributes[i, 1]);
                }
                else
                {
                    cdaElement.SetAttribute(attributes[i, 0], attributes[i, 1]);
                }
            }
            if (datum != null && !datum.Equals(""))
            {
                XmlNode textNode = _cdaDocument.CreateTextNode(datum);
                cdaElement.AppendChild(textNode);
            }
            this._cdaElement.AppendChild(cdaElement);
            return cdaElement;
        }
    }
}
