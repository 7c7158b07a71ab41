/*
 * Fills a CDA XML document's header from the health-checkup data pack and saves the document as an
 * XML file. The constructor loads a template from a path, creates the data pack bound to this
 * handler and selects two default section types. SetTargetDocument must come before write, because
 * write and the header calls use the document and header it stores. write validates the pack, adds
 * its error and warning counts to the document, copies every header value, then saves only if the
 * document has no errors or output is forced.
 */
using System.IO;
using System.Xml;

namespace generateHcCC
{
    /// <summary>
    /// 健診用CDAを扱うクラス
    /// </summary>
    public class HcCDAHandler
    {
        private CDAHeader _CDAHeader;
        private CDADocument _CDADocument;
        private CDATemplate _CDATemplate;

        private HcPrnDataPack _HcPrnDataPack;
        /// <summary>
        /// Eleven slots, while SetSectionIndex accepts at most ten types, so after that call the
        /// last slot is always null. Unused slots are null.
        /// </summary>
        private string[] _outSectionList = new string[11];

        public HcCDAHandler( string filePath )
        {
            _CDATemplate = new CDATemplate( filePath );
            _HcPrnDataPack = new HcPrnDataPack( this );
            _CDADocument = null;

            _outSectionList[0] = CHSectionInfo.GetSectionCode( CHSectionInfo.SectionType.TOKUTEI );
            _outSectionList[1] = CHSectionInfo.GetSectionCode( CHSectionInfo.SectionType.TSUIKA );
            _outSectionList[2] = null;
        }

        /// <summary>
        /// CDAに出力するセクションの種類を返す
        /// </summary>
        /// <returns></returns>
        public string[] GetSectionList()
        {
            return _outSectionList;
        }

        /// <summary>
        /// CDAに出力するセクションの種類を指定する
        /// </summary>
        /// <param name="secList"></param>
        public void SetSectionIndex( CHSectionInfo.SectionType[] secList )
        {
            // A list longer than ten is ignored, and the previous selection stays unchanged.
            if( secList.Length > 10 )
                return;

            // All slots are cleared first, so codes from a longer earlier list don't survive.
            for( int i = 0; i < _outSectionList.Length; ++i )
            {
                _outSectionList[i] = null;
            }

            for( int i = 0; i < secList.Length; ++i )
            {
                // An END entry leaves null at its own index. For example, {TOKUTEI, END, TSUIKA}
                // yields [code, null, code, null, ...].
                if( secList[i] != CHSectionInfo.SectionType.END )
                {
                    _outSectionList[i] = CHSectionInfo.GetSectionCode( secList[i] );
                }
            }
        }
        
        /// <summary>
        /// ひな形を取得する
        /// </summary>
        /// <returns></returns>
        public CDATemplate GetTemplate()
        {
            return _CDATemplate;
        }

        /// <summary>
        /// 出力先のうちデータへの参照をとる
        /// </summary>
        /// <param name="cdaDoc"></param>
        public void SetTargetDocument( CDADocument cdaDoc )
        {
            // The header and document are stored together. The header calls test only the document
            // but then use this header.
            _CDAHeader = cdaDoc.GetCDAHeader();
            _CDADocument = cdaDoc;
        }
        /// <summary>
        /// 出力先のCDAを返す
        /// </summary>
        /// <param name="cdaDoc"></param>
        /// <returns></returns>
        public CDADocument GetTargetDocument( CDADocument cdaDoc )
        {
            // The parameter is not used. The stored document is returned.
            return _CDADocument;
        }

        /// <summary>
        /// 健診用データセットを取得する
        /// </summary>
        /// <returns></returns>
        public HcPrnDataPack GetPrnDataPack()
        {
            return _HcPrnDataPack;
        }

        /// <summary>
        /// ヘッダのデータをセットする
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        private void SetCDAHeaderData( string name, string value )
        {
            //受け渡し先のCDAが存在する場合のみセットを実施
            if( _CDADocument != null )
            {
                // Without a target document, the value is silently dropped.
                _CDAHeader.SetCDAHeaderData( name, value );
            }
        }

        /// <summary>
        /// ヘッダのデータを取得する
        /// </summary>
        /// <param name="name"></param>
        public string GetCDAHeaderData( string name )
        {
            //受け渡し先のCDAが存在する場合のみ取得を実施
            if( _CDADocument != null )
            {
                return _CDAHeader.GetCDAHeaderData( name );
            }
            // Without a target document, an empty string is returned instead of a header value.
            return "";
        }


        /// <summary>
        /// 健診用データをCDAにセットする
        /// </summary>
        private void SetDataToCDA()
        {
            SetDataToCDA( false );
        }

        /// <summary>
        /// 健診用データをCDAにセットする
        /// </summary>
        /// <param name="printFlag"></param>
        private void SetDataToCDA( bool printFlag )
        {
            //健診用ヘッダ部分のデータをセット
            SetCDAHeaderData( "実施区分", _HcPrnDataPack.GetJisshiKubun() );
            SetCDAHeaderData( "健診機関番号", _HcPrnDataPack.GetOrgNo() );
            SetCDAHeaderData( "受診者保険者番号", _HcPrnDataPack.GetHokenNo() );
            SetCDAHeaderData( "受診者被保険者証記号", _HcPrnDataPack.GetHiHokenKigo() );
            SetCDAHeaderData( "受診者被保険者証番号", _HcPrnDataPack.GetHiHokenNo() );
            SetCDAHeaderData( "受診者氏名", _HcPrnDataPack.GetPrnKanaName() );
            SetCDAHeaderData( "受診者生年月日", _HcPrnDataPack.GetPrnBirthDate() );
            SetCDAHeaderData( "受診者性別", _HcPrnDataPack.GetPrnSexCode() );
            SetCDAHeaderData( "受診者郵便番号", _HcPrnDataPack.GetPrnPostalCode() );
            SetCDAHeaderData( "受診者住所", _HcPrnDataPack.GetPrnPostalAddr() );
            SetCDAHeaderData( "受診券整理番号", _HcPrnDataPack.GetJushinkenNo() );
            // The expiry date is written only when there is a ticket number. Otherwise it is set
            // to empty explicitly.
            if( _HcPrnDataPack.GetJushinkenNo().Length > 0 )
            {
                SetCDAHeaderData( "受診券有効期限", _HcPrnDataPack.GetJushinkenHighDate() );
            }
            else
            {
                SetCDAHeaderData( "受診券有効期限", "" );
            }
            SetCDAHeaderData( "窓口負担区分基本的な健診", _HcPrnDataPack.GetCheckupCardBasicKubun() );
            SetCDAHeaderData( "窓口負担額基本的な健診", _HcPrnDataPack.GetCheckupCardBasicAmount() );
            SetCDAHeaderData( "窓口負担率基本的な健診", _HcPrnDataPack.GetCheckupCardBasicRate() );
            SetCDAHeaderData( "窓口負担区分詳細な健診", _HcPrnDataPack.GetCheckupCardDetailKubun() );
            SetCDAHeaderData( "窓口負担額詳細な健診", _HcPrnDataPack.GetCheckupCardDetailAmount() );
            SetCDAHeaderData( "窓口負担率詳細な健診", _HcPrnDataPack.GetCheckupCardDetailRate() );
            SetCDAHeaderData( "窓口負担区分追加健診", _HcPrnDataPack.GetCheckupCardOtherKubun() );
            SetCDAHeaderData( "窓口負担額追加健診", _HcPrnDataPack.GetCheckupCardOtherAmount() );
            SetCDAHeaderData( "窓口負担率追加健診", _HcPrnDataPack.GetCheckupCardOtherRate() );

            // Both values are read first because the deletion test below needs them.
            string kubun = _HcPrnDataPack.GetCheckupCardHumanDockKubun();
            string maxcode = _HcPrnDataPack.GetCheckupCardHumanDockMaxCode();
            SetCDAHeaderData( "窓口負担区分人間ドック", _HcPrnDataPack.GetCheckupCardHumanDockKubun() );
            SetCDAHeaderData( "窓口負担額人間ドック", _HcPrnDataPack.GetCheckupCardHumanDockAmount() );
            SetCDAHeaderData( "窓口負担率人間ドック", _HcPrnDataPack.GetCheckupCardHumanDockRate() );
            SetCDAHeaderData( "窓口負担上限コード人間ドック", _HcPrnDataPack.GetCheckupCardHumanDockMaxCode() );
            SetCDAHeaderData( "窓口負担上限額人間ドック", _HcPrnDataPack.GetCheckupCardHumanDockMaxAmount() );
            // Only when both the human-dock burden class and the cap code are empty is the
            // human-dock deletion entry set, with an empty value.
            if( kubun == "" && maxcode == "" )
            {
                SetCDAHeaderData( "受診券人間ドック削除", "" );
            }

            SetCDAHeaderData( "請求区分", _HcPrnDataPack.GetClaimType() );
            SetCDAHeaderData( "委託料単価区分", _HcPrnDataPack.GetCommissionType() );
            SetCDAHeaderData( "基本的な健診単価", _HcPrnDataPack.GetUnitPriceBasic() );
            SetCDAHeaderData( "詳細な健診単価_4", _HcPrnDataPack.GetUnitPriceDetail4() );
            SetCDAHeaderData( "詳細健診コード_4", _HcPrnDataPack.GetUnitPriceDetailCode4() );
            SetCDAHeaderData( "詳細な健診単価_3", _HcPrnDataPack.GetUnitPriceDetail3() );
            SetCDAHeaderData( "詳細健診コード_3", _HcPrnDataPack.GetUnitPriceDetailCode3() );
            SetCDAHeaderData( "詳細な健診単価_2", _HcPrnDataPack.GetUnitPriceDetail2() );
            SetCDAHeaderData( "詳細健診コード_2", _HcPrnDataPack.GetUnitPriceDetailCode2() );
            SetCDAHeaderData( "詳細な健診単価_1", _HcPrnDataPack.GetUnitPriceDetail1() );
            SetCDAHeaderData( "詳細健診コード_1", _HcPrnDataPack.GetUnitPriceDetailCode1() );

            //Othersタグの挿入
            for( int i = 0; i < _HcPrnDataPack.GetUnitPriceOtherCount(); ++i )
            {
                // For each other-checkup unit price, this inserts the value and its code, keyed by
                // the basic payment entry name, before that entry is filled. It calls the header
                // directly, without the document check, so a target document must already be set.
                // A count of zero inserts nothing.
                _CDAHeader.InsertCDAHeaderData( _HcPrnDataPack.GetUnitPriceOther( i ), _HcPrnDataPack.GetUnitPriceOtherCode( i ), "窓口負担金額基本的な健診" );
            }

            SetCDAHeaderData( "窓口負担金額基本的な健診", _HcPrnDataPack.GetPaymentForBasic() );
            SetCDAHeaderData( "窓口負担金額詳細な健診", _HcPrnDataPack.GetPaymentForDetail() );
            SetCDAHeaderData( "窓口負担金額追加健診", _HcPrnDataPack.GetPaymentForOther() );

            SetCDAHeaderData( "単価合計", _HcPrnDataPack.GetUnitAmount() );
            SetCDAHeaderData( "窓口負担金額合計", _HcPrnDataPack.GetPaymentAmount() );
            SetCDAHeaderData( "他健診負担金額", _HcPrnDataPack.GetPaymentByOtherProgram() );
            SetCDAHeaderData( "請求金額", _HcPrnDataPack.GetClaimAmount() );
        }

        /// <summary>
        /// 書き込みを実施する
        /// </summary>
        public void write( string dirPath, string pid, CDAErrorLevelManager.OutputLevel outputFlag )
        {
            // Validation runs first, so the counts read next reflect this data before they are
            // added to the document.
            _HcPrnDataPack.CheckData();
            
            int error   = _HcPrnDataPack.GetError();
            int warning = _HcPrnDataPack.GetWarning();

            //発生したエラーをCDADocumentクラスに加算
            _CDADocument.IncrementError( error );
            _CDADocument.IncrementWarn( warning );

            // The header is filled even when no file will be written, so the document holds the
            // data either way.
            SetDataToCDA();

            // Uses the document's accumulated error count, which may include errors added before
            // this call. Warnings never block output. For example, 0 errors and 3 warnings writes
            // the file, while 1 error writes it only with AlwaysOutput. The path is dirPath joined
            // directly with pid, so "out/" and "P001" give "out/P001.xml".
            if( _CDADocument.GetError() == 0 ||
                outputFlag == CDAErrorLevelManager.OutputLevel.AlwaysOutput )
            {
                //ファイル出力
                StreamWriter xmlFile = new StreamWriter( dirPath + pid + @".xml" );

                //XML文書をストリームに出力
                XmlTextWriter xtw = new XmlTextWriter( xmlFile );
                xtw.Formatting = Formatting.Indented;   //見やすいインデント付きXMLに整形して出力
                // Serializes the whole XML document through the indenting writer.
                _CDADocument.GetDocument().WriteTo( xtw );
                // The XmlTextWriter itself is never closed, so this Flush pushes its buffered
                // output into the stream before the stream is closed.
                xtw.Flush();

                //閉じる
                xmlFile.Close();
            }
        }
    }
}
