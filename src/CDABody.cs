/*
 * Fills the structuredBody of a CDA ClinicalDocument one item value at a time. The constructor
 * takes the namespace manager and namespace from the CDATemplate and finds structuredBody under
 * /ClinicalDocument/component, creating it when absent, so that Append can rely on
 * _structuredNode. Each Append call finds the section whose code matches the section argument, or
 * builds component/section/code for it, and passes the item to HcCDAElement.WriteSuperEntry. Error
 * and warning counts from those elements add up in this object until ResetErrorWarn clears them.
 */
using System.Xml;

namespace generateHcCC
{
	public class CDABody
	{
		#region メンバー

        // HcgPrnWriterから置く(と言うか、切り出す)
        private XmlDocument _xmlCDADocument;
        private XmlNamespaceManager _xmlManager;
        private CDATemplate _cdaTemplate;
        private string _nameSpace;

        /// <summary>
        /// Parent for each new section component; set once in the constructor and not changed by
        /// Append.
        /// </summary>
        private XmlNode _structuredNode;
        /// <summary>
        /// Working node shared by the constructor and Append; after an Append it holds the section
        /// element of the last item written.
        /// </summary>
        private XmlNode _currentTargetNode;

        private string _currentSectionCode;

        #region カウント系
        /// <summary>
        /// Running totals across Append calls, summed from the counts of each HcCDAElement used.
        /// </summary>
        private int _errorCount;
        private int _warnCount;

        public int GetError()
        {
            return _errorCount;
        }
        public int GetWarn()
        {
            return _warnCount;
        }

        //!<!-- カウントをリセット
        public void ResetErrorWarn()
        {
            _errorCount = 0;
            _warnCount = 0;
        }
        #endregion

		#endregion

        #region コンストラクターメソッド



        //!<!-- コンストラクタ
        public CDABody(CDATemplate cdaTemplate, XmlDocument cdaDoc)
        {
            // メンバー移行
            _cdaTemplate = cdaTemplate;
            _xmlCDADocument = cdaDoc;

            // DEFをもとにネームスペース構築
            _xmlManager = cdaTemplate.GetNameSpaceManager();

            _nameSpace = _cdaTemplate.GetNameSpace();
            // bodyにコンポーネント(自由作成の故に)追加
            _currentTargetNode = _xmlCDADocument.SelectSingleNode("/hl7:ClinicalDocument/hl7:component", _xmlManager);
            // Counts start at zero for each instance, so creating structuredBody below is the
            // first thing that can be counted.
            ResetErrorWarn();

            // structuredBody is created only when absent; if the template already has one,
            // new sections are appended to it.
            _structuredNode = _xmlCDADocument.SelectSingleNode("/hl7:ClinicalDocument/hl7:component/hl7:structuredBody", _xmlManager);
            if (_structuredNode == null)
            {
                HcCDAElement kElement = new HcCDAElement(_currentTargetNode, _xmlCDADocument, _xmlManager, _nameSpace);
                kElement.ResetErrorWarn();
                _currentTargetNode = kElement.AppendCDABodyElement("structuredBody");
                _structuredNode = _currentTargetNode;
                // Assigned rather than added, which gives the same result here because the counts
                // were just reset.
                _errorCount = kElement.GetError();
                _warnCount = kElement.GetWarn();
            }
        }

        public void SetSectionCode(string sectionCode)
        {
            _currentSectionCode = sectionCode;
        }
        #endregion ConstractorMethods

		#region MainMethod

        //!<!-- 総合的揚物扱い
        public void Append(string section, string jlacCode, string val, HcgPrnCommonDataPack dPack)
        {
            // The author defaults to empty, so no author block is written for the item.
            Append(section, jlacCode, val, "", dPack);
        }

        //!<!-- 総合的揚物扱い
        public void Append(string section, string jlacCode, string val, string author, HcgPrnCommonDataPack dPack)
        {

            #region xml-component-structureBody-component-section-codeを探る
            // Only sections already under structuredBody are searched, matched on code/@code; when
            // several match, SelectSingleNode gives the first in document order.
            _currentTargetNode = _xmlCDADocument.SelectSingleNode("/hl7:ClinicalDocument/hl7:component/hl7:structuredBody/hl7:component/hl7:section/hl7:code[@code='" + section + "']", _xmlManager);
            #endregion

            // NULLだったら作る
            if (_currentTargetNode == null)
            {
                // An empty name means CHSectionInfo does not know the section code, and the code
                // element is then written without displayName.
                string sectionName = CHSectionInfo.FindSectinoName(section);

                HcCDAElement kElement_structuredBody = new HcCDAElement(_structuredNode, _xmlCDADocument, _xmlManager, _nameSpace);
                XmlNode kNode_component = kElement_structuredBody.AppendCDABodyElement("component");

                HcCDAElement kElement_component = new HcCDAElement(kNode_component, _xmlCDADocument, _xmlManager, _nameSpace);
                XmlNode kNode_section = kElement_component.AppendCDABodyElement("section");

                HcCDAElement kElement_section = new HcCDAElement(kNode_section, _xmlCDADocument, _xmlManager, _nameSpace);
                if (sectionName == "") // 見付からない
                {
                    string[,] attributes = { { "code", "" },
                        { "codeSystem", "1.2.392.200119.6.1010"} };
                    // The section code is filled in after the array literal; codeSystem has the
                    // same fixed value in both branches.
                    attributes[0, 1] = section;
                    kElement_section.AppendCDABodyElement("code", attributes);
                }
                else
                {
                    string[,] attributes = { { "code", "" },
                        { "codeSystem", "1.2.392.200119.6.1010"},
                        {"displayName",""}};
                    attributes[0, 1] = section;
                    attributes[2, 1] = sectionName;
                    kElement_section.AppendCDABodyElement("code", attributes);
                }
                // Items are written into the new section element, not into its code child.
                _currentTargetNode = kNode_section;
            }
            else
            {
                // currentTargetNodeは「糊代」を見ているので、親経由に上げる
                _currentTargetNode = _currentTargetNode.ParentNode;
            }


            // A fresh element for each item starts from zero, so its counts can be added to the
            // totals below.
            HcCDAElement kElement = new HcCDAElement(_currentTargetNode, _xmlCDADocument, _xmlManager, _nameSpace);
            kElement.ResetErrorWarn();

            // 受診者の性別で正常範囲を選び、項目を書き出す
            HcXmlItemInfo hcXmlItemInfo = _cdaTemplate.GetXmlItemInfo();
            hcXmlItemInfo.SetSexCode(dPack.GetPrnSexCode());
            kElement.WriteSuperEntry(hcXmlItemInfo, jlacCode, val, author);

            // エラー・ワーニング確認
            _errorCount += kElement.GetError();
            _warnCount += kElement.GetWarn();


        }
        #endregion ConstractorMethods

    }
}
