/*
 * Extends CDAElement with writers that turn one checkup item, given by its JLAC code and a string
 * value, into CDA entry and observation elements. WriteSuperEntry chooses between a standalone
 * entry and a grouped entry whose members hang as entryRelationship elements under one group
 * observation. On both paths TryWriteObservation checks the value before the item's own
 * observation is written, and WriteObservation then picks the value element from the item's data
 * type in HcXmlItemInfo. Each Append helper adds one child under the wrapped node and returns it,
 * so nested structures are built by wrapping the returned node in a new HcCDAElement.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;

namespace generateHcCC
{
	/// <summary>
	/// CDAElementのHC拡張
	/// </summary>
	class HcCDAElement:CDAElement
    {

		#region コンストラクター


        /// <summary>
        /// 指定されたCDA要素のCDA要素を生成する
        /// </summary>
        /// <param name="cdaElement">該当CDA要素</param>
        /// <param name="xmlDoc"></param>
        /// <param name="nsManager"></param>
        /// <param name="ns">namespace</param>
		public HcCDAElement( XmlNode cdaElement, XmlDocument xmlDoc, XmlNamespaceManager nsManager, string ns)
            : base( cdaElement, xmlDoc, nsManager, ns)
        {
        }

        /// <summary>
        /// 指定されたCDA要素のCDA要素を生成する
        /// </summary>
        /// <param name="cdaElement">該当CDA要素</param>
        public HcCDAElement(XmlNode cdaElement):base(cdaElement)
        {
        }

        #endregion

        /// <summary>
        /// Overload without an author; the author name only reaches the output for ST items.
        /// </summary>
        public XmlNode WriteSuperEntry(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val)
        {
            return WriteSuperEntry(hcXmlItemInfo, jlacCode, val, "");
        }


        /// <summary>
        /// GetGroupCode decides where the item goes: an empty group code sends it to
        /// WriteEntryObservation as a standalone entry under this node, and any other code makes it
        /// share a group entry.
        /// </summary>
        public XmlNode WriteSuperEntry(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val, string authorName)
        {
            XmlNode entry = null;
            string groupCode= hcXmlItemInfo.GetGroupCode( jlacCode);

            if( groupCode.Length==0)
            {
                entry = this.WriteEntryObservation( hcXmlItemInfo, jlacCode, val, authorName);
            }
            else
            {
                Collection<string> jlacCodeCol= hcXmlItemInfo.GetJlacListFromGroupCode(groupCode);

                XmlNode existNode = null;

                foreach( string code in jlacCodeCol)
                {
                    // The code is concatenated into the XPath unquoted-escaped, so a code
                    // containing an apostrophe breaks the query; every member of the group is
                    // checked and the last one found wins.
                    // The group is looked for in the section being written (this element).
                    XmlNode node = _cdaElement.SelectSingleNode("hl7:entry/hl7:observation/hl7:entryRelationship/hl7:observation/hl7:code[@code='"+code+"']", _xmlManager);
                    if( node!=null)
                    {
                        existNode  = node;
                    }
                }

                HcCDAElement entryElement;

                // Reusing a group found here keeps all members of a group under one entry, even
                // when they come in through separate calls.
                if (existNode != null)
                {
                    // existNode is a member's code element; three parents up pass the member
                    // observation and its entryRelationship to reach the group observation, whose
                    // parent is the entry.
                    XmlNode groupObservation=existNode.ParentNode.ParentNode.ParentNode;
                    entry = groupObservation.ParentNode;
                    entryElement = new HcCDAElement(groupObservation);
                }
                else
                {
                    // No member is present yet, so a fresh entry and group observation are
                    // appended; entry is assigned inside the call so the check below can remove it
                    // again.
                    HcCDAElement newEntryElement = new HcCDAElement(entry = AppendCDABodyElement("entry"));

                    XmlNode observationNode = newEntryElement.AppendObservation();
                    entryElement = new HcCDAElement( observationNode);
                    // An empty code makes AppendObservationCode write nullFlavor NA, so the group
                    // observation carries a code element without a code value.
                    entryElement.AppendObservationCode("");
                }

                // Both branches end here, so a grouped item is always added as an
                // entryRelationship under the group observation, never as a direct entry. A
                // rejected first member takes its new group entry away again.
                if (entryElement.WriteEntryRelationshipObservation(hcXmlItemInfo, jlacCode, val, authorName) == null && existNode == null)
                {
                    _cdaElement.RemoveChild(entry);
                    entry = null;
                }
            }

            // For a grouped item this is the group entry, not the new relationship; it is null
            // when validation failed, unless the group entry already held another member.
            return entry;
        }


		public XmlNode WriteEntryRelationshipObservation(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val)
		{
			return WriteEntryRelationshipObservation(hcXmlItemInfo, jlacCode, val, "");
		}

		/// <summary>
		/// Appends entryRelationship and writes the observation inside it, returning the
		/// entryRelationship; when TryWriteObservation rejects the value nothing is appended, one
		/// error is counted and null is returned.
		/// </summary>
		public XmlNode WriteEntryRelationshipObservation(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val, string authorName)
		{
			if(TryWriteObservation(hcXmlItemInfo, jlacCode, val)==true)
			{
				XmlNode kNode=null;
				string targetNodeName="entryRelationship";
                // typeCode comes from the item's group relation code, so each member states its
                // own relation to the group observation.
                HcCDAElement kElement = new HcCDAElement(kNode = AppendCDABodyElement(targetNodeName, new string[,] {{"typeCode", hcXmlItemInfo.GetGroupRelationCode(jlacCode) }}));

				kElement.WriteObservation(hcXmlItemInfo, jlacCode, val, authorName);

				return kNode;
			}
			
			// 失敗した場合
			_errorCount++;
			return null;
		}

		public XmlNode WriteEntryObservation(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val)
		{
			return WriteEntryObservation(hcXmlItemInfo, jlacCode, val, "");
		}

		/// <summary>
		/// Same check as WriteEntryRelationshipObservation, but the observation is wrapped in a
		/// plain entry; a rejected value appends nothing and returns null.
		/// </summary>
		public XmlNode WriteEntryObservation(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val, string authorName)
		{
			if(TryWriteObservation(hcXmlItemInfo, jlacCode, val)==true)
			{
				XmlNode kNode=null;
				string targetNodeName="entry";
                HcCDAElement kElement = new HcCDAElement(kNode = AppendCDABodyElement(targetNodeName));

				kElement.WriteObservation(hcXmlItemInfo, jlacCode, val, authorName);

				return kNode;
			}
			
			// 失敗した場合
			_errorCount++;
			return null;
		}


		public XmlNode WriteObservation(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val)
		{
			return WriteObservation(hcXmlItemInfo, jlacCode, val, "");
		}

		/// <summary>
		/// Builds one observation under this node and returns it. The two marker values are checked
		/// before the data type is read: "未実施" gives an observation with negationInd true and only
		/// a code, and "測定不能" gives one whose value is a PQ with nullFlavor NI. Any other value
		/// gets its code and then a value element chosen by GetDataType.
		/// </summary>
		public XmlNode WriteObservation(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val, string authorName)
		{
			XmlNode kNode=null;

			if(val=="未実施")
			{
				kNode = AppendObservationNI();
				HcCDAElement kElement = new HcCDAElement(kNode);
				string xmlName = hcXmlItemInfo.GetXmlName( jlacCode);
				// The code carries a displayName only when GetXmlName returns one; an empty code
				// from GetCode becomes nullFlavor NA in AppendObservationCode.
				if (xmlName.Length>0)
					kElement.AppendObservationCodeName( hcXmlItemInfo.GetCode( jlacCode), xmlName);
				else
					kElement.AppendObservationCode( hcXmlItemInfo.GetCode( jlacCode));
			}
			else if(val=="測定不能")
			{	
				kNode = AppendObservation();
				HcCDAElement kElement = new HcCDAElement(kNode);
				string xmlName = hcXmlItemInfo.GetXmlName( jlacCode);
				if (xmlName.Length>0)
					kElement.AppendObservationCodeName( hcXmlItemInfo.GetCode( jlacCode), xmlName);
				else
					kElement.AppendObservationCode(hcXmlItemInfo.GetCode(jlacCode));
				kElement.AppendObservationValuePQ();
			}
			else
			{
				kNode = AppendObservation();
				HcCDAElement kElement = new HcCDAElement(kNode);
				string xmlName = hcXmlItemInfo.GetXmlName( jlacCode);
				if (xmlName.Length>0)
                    kElement.AppendObservationCodeName(hcXmlItemInfo.GetCode(jlacCode), xmlName);
				else
					kElement.AppendObservationCode( hcXmlItemInfo.GetCode( jlacCode));
				
				// The format string is read three ways: for PQ its characters form a number
				// pattern, for CD and CO only its length counts, and for ST it must parse as an
				// integer byte limit.
				string dataType = hcXmlItemInfo.GetDataType( jlacCode);
                string formatLength = hcXmlItemInfo.GetDataFormatLength(jlacCode);

                // 既定値設定
                double inputLow, inputHigh;
                // Input limits that do not parse fall back to -10.0 and 10000000.0, so an item
                // without limits takes any number in that span; a number outside the limits is
                // written as an L or H code instead of a number.
                string inputLowStr = hcXmlItemInfo.GetInputLow(jlacCode);
                string inputHighStr = hcXmlItemInfo.GetInputHigh(jlacCode);
                if (double.TryParse(inputLowStr, out inputLow) == false)
                    inputLow = -10.0;
                if (double.TryParse(inputHighStr, out inputHigh) == false)
                    inputHigh = 10000000.0;

                // Data types other than PQ, CD, CO and ST get an observation with a code but no
                // value element.
                if (dataType == "PQ")
                {
                    // A literal "L" or "H" is written as a coded out-of-range value, with no
                    // number or range check.
                    if (val == "L")
                    {
                        kElement.AppendObservationValuePQout("L", jlacCode);
                    }
                    else if (val == "H")
                    {
                        kElement.AppendObservationValuePQout("H", jlacCode);
                    }
                    else
                    {
                        double dblVal;
                        // Text that does not parse as a number goes to the error log below, and no
                        // value element is written.
                        if (double.TryParse(val, out dblVal))
                        {
                            string format = "";
                            bool isNeedZero = false;
                            // Turns the format into a .NET custom numeric pattern: each N before
                            // the point becomes #, each N after it becomes 0, and other characters
                            // are copied. For "NNN.N" this gives "###.0", so 12.34 is written as
                            // "12.3".
                            for (int i = 0; i < formatLength.Length; i++)
                            {
                                if (formatLength[i] == 'N')
                                {

                                    if (!isNeedZero)
                                    {
                                        format += "#";
                                    }
                                    else
                                    {
                                        format += "0";
                                    }
                                }
                                else if (formatLength[i] == '.')
                                {
                                    isNeedZero = true;
                                    format += formatLength.Substring(i, 1);
                                }
                                else
                                {
                                    format += formatLength.Substring(i, 1);
                                }
                            }
                            // Only the written text is rounded; the limit checks below still use
                            // the unrounded dblVal.
                            val = dblVal.ToString(format);

                            // Checks against the input limits, not the normal range; values inside
                            // them go to AppendObservationPQ, which rates them against the
                            // normalized range.
                            if (dblVal < inputLow)
                            {
                                kElement.AppendObservationValuePQout("L", jlacCode);
                            }
                            else if (dblVal > inputHigh)
                            {
                                kElement.AppendObservationValuePQout("H", jlacCode);
                            }
                            else
                            {
                                kElement.AppendObservationPQ(hcXmlItemInfo, jlacCode, val);
                            }
                        }
                        else
                        {
                            #region エラーログ
                            ErrorLogHandler.SetErrorLevel("E");
                            ErrorLogHandler.SetErrorKey2(hcXmlItemInfo.GetXmlName(jlacCode) + "," + jlacCode);
                            ErrorLogHandler.SetErrorMsg("E,数値型(PQ)なのに、数値に変換できない,値＝,"+val);
                            ErrorLogHandler.OutLog();
                            #endregion

                            // ↓のエラー状態となるときは既にエラーログを出力しているので２重のエラー報告は不要
                            _errorCount++;
                        }
                    }
                }
                else if (dataType == "CD")
                {
                    // Only the character count of the format string sets the limit, so a format
                    // such as "XXXX" allows at most 4 bytes as Checker.GetByteLength counts them.
                    int formatLen = formatLength.Length;
                    if (Checker.GetByteLength(val) > formatLen)
                    {
                        #region エラーログ
                        ErrorLogHandler.SetErrorLevel("E");
                        ErrorLogHandler.SetErrorKey2(hcXmlItemInfo.GetXmlName(jlacCode) + "," + jlacCode);
                        ErrorLogHandler.SetErrorMsg("E,コード型(" + dataType + ")で文字長が長すぎる,値;長さ＝," + val+";"+Checker.GetByteLength(val));
                        ErrorLogHandler.OutLog();
                        #endregion

                        // ↓のエラー状態となるときは既にエラーログを出力しているので２重のエラー報告は不要
                        _errorCount++;
                    }
                    else {
                        // The code system of the value comes from GetValueOid for the item.
                        kElement.AppendObservationValueCD(val, hcXmlItemInfo.GetValueOid(jlacCode));
                    }
                }
                else if (dataType == "CO")
                {
                    // Same length rule as CD; only the xsi:type of the written value differs.
                    int formatLen = formatLength.Length;
                    if (Checker.GetByteLength(val) > formatLen)
                    {
                        #region エラーログ
                        ErrorLogHandler.SetErrorLevel("E");
                        ErrorLogHandler.SetErrorKey2(hcXmlItemInfo.GetXmlName(jlacCode) + "," + jlacCode);
                        ErrorLogHandler.SetErrorMsg("E,コード型(" + dataType + ")で文字長が長すぎる,値;長さ＝," + val + ";" + Checker.GetByteLength(val));
                        ErrorLogHandler.OutLog();
                        #endregion

                        // ↓のエラー状態となるときは既にエラーログを出力しているので２重のエラー報告は不要
                        _errorCount++;
                    }
                    else
                    {
                        kElement.AppendObservationValueCO(val, hcXmlItemInfo.GetValueOid(jlacCode));
                    }
                }
                else if (dataType == "ST")
                {
                    int formatLen;
                    // A format that parses as an integer is the byte limit; a format that does not
                    // parse skips the check, and the value is still written.
                    if (int.TryParse(formatLength, out formatLen))
                    {
                        if (Checker.GetByteLength(val) > formatLen)
                        {
                            #region エラーログ
                            ErrorLogHandler.SetErrorLevel("E");
                            ErrorLogHandler.SetErrorKey2(hcXmlItemInfo.GetXmlName(jlacCode) + "," + jlacCode);
                            ErrorLogHandler.SetErrorMsg("E,コード型(" + dataType + ")で文字長が長すぎる,値;長さ＝," + val + ";" + Checker.GetByteLength(val));
                            ErrorLogHandler.OutLog();
                            #endregion

                            // ↓のエラー状態となるときは既にエラーログを出力しているので２重のエラー報告は不要
                            _errorCount++;
                        }
                        else
                        {
                            kElement.AppendObservationValueST(val);
                        }
                    }
                    else
                    {
                        kElement.AppendObservationValueST(val);  // 文字列長チェックできなくても、書き出す
                    }

                    // put author
                    if (authorName.Length > 0)
                    {
                        // An author is attached only to ST items. A name over 64 bytes is cut to
                        // its first 32 characters, so a name of 50 characters measuring 70 bytes
                        // keeps 32 of them.
                        if (Checker.GetByteLength(authorName) > 64)
                        {
                            authorName = authorName.Substring(0, Math.Min(32, authorName.Length));
                        }
                        kElement.AppendObservationAuhor(authorName);
                    }
                }
			}
			// Every branch returns the observation node, including those where a length or parse
			// error left it without a value element.
			return kNode;
		}

		/// <summary>
		/// Checks a value without writing nodes, only error log lines, so callers can reject an
		/// item before appending. A null or empty JLAC code fails; a null or empty value passes
		/// before the data type is fetched, and so do the two marker values. PQ accepts "H", "L" or
		/// any text double.TryParse reads; CD and CO cap the byte length by the length of the
		/// format string; ST caps it by the format parsed as an integer. Any other data type
		/// passes.
		/// </summary>
		public static bool TryWriteObservation(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val)
		{
			if(jlacCode==null)
				return false;
			if(jlacCode.Length==0)
				return false;
            if (val == null)
                return true;
            if (val.Length == 0)
                return true;

			string dataType = hcXmlItemInfo.GetDataType( jlacCode);

            if (val == "未実施" || val == "測定不能")
                return true;

			if(dataType=="PQ")
			{
				if(val=="H" || val=="L")
				    return true;
				else
				{
					double dVal;
					if(double.TryParse(val, out dVal)) // ただし重度の制限ないため
                        return true;

                    #region エラーログ
                    ErrorLogHandler.SetErrorLevel( "E");
                    ErrorLogHandler.SetErrorKey2(hcXmlItemInfo.GetXmlName(jlacCode) + "," + jlacCode);
                    ErrorLogHandler.SetErrorMsg( "E,数値型(PQ)なのに、数値に変換できない,値＝,"+val);
                    ErrorLogHandler.OutLog();
                    #endregion

					return false;
				}
			}
			else if(dataType=="CD" || dataType=="CO")
			{
				int formatLen = hcXmlItemInfo.GetDataFormatLength( jlacCode).Length;
                // Byte length, as WriteObservation measures it.
                if (Checker.GetByteLength(val) > formatLen)
                {
                    #region エラーログ
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.SetErrorKey2( hcXmlItemInfo.GetXmlName(jlacCode)+","+jlacCode);
                    ErrorLogHandler.SetErrorMsg("E,コード型(" + dataType + ")で文字長が長すぎる,値＝," + val);
                    ErrorLogHandler.OutLog();
                    #endregion

					return false;
				}

			}
			else if(dataType=="ST")
			{
				try
				{
					// Int32.Parse throws on a format that does not parse, and the catch turns that
					// into a logged definition error and a false result.
					int formatLen = Int32.Parse(hcXmlItemInfo.GetDataFormatLength( jlacCode));
					if( Checker.GetByteLength(val) > formatLen)
                    {
                        #region エラーログ
                        ErrorLogHandler.SetErrorLevel( "E");
                        ErrorLogHandler.SetErrorKey2( hcXmlItemInfo.GetXmlName(jlacCode)+","+jlacCode);
                        ErrorLogHandler.SetErrorMsg("E,文字列型(ST)で文字長が長すぎる,値＝," + val);
                        ErrorLogHandler.OutLog();
                        #endregion

						return false;
					}
				}
				catch
                {
                    #region エラーログ
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.SetErrorKey2(hcXmlItemInfo.GetXmlName(jlacCode) + "," + jlacCode);
                    ErrorLogHandler.SetErrorMsg("E,項目情報ファイル中の文字列長が数値に変換できない（定義ファイルのエラー）,値＝," + val);
                    ErrorLogHandler.OutLog();
                    #endregion
					return false;
				}

			}

			return true;
		}

		/// <summary>
		/// Plain observation with classCode OBS and moodCode EVN, used for group observations,
		/// members and measured values.
		/// </summary>
		public XmlNode AppendObservation()
		{
			string targetNodeName="observation";
			string[,] attributes= {{ "classCode", "OBS"},
									 { "moodCode", "EVN" }};

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// Adds negationInd true, which WriteObservation uses for the "未実施" marker.
		/// </summary>
		public XmlNode AppendObservationNI()
		{
			string targetNodeName="observation";
			string[,] attributes= {{ "classCode", "OBS"},
									 { "moodCode", "EVN" },
                                     { "negationInd", "true" }};

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// The observationRange inside referenceRange uses moodCode EVN.CRT rather than EVN.
		/// </summary>
		public XmlNode AppendObservationRange()
		{
			string targetNodeName="observationRange";
			string[,] attributes= {{ "classCode", "OBS"},
									 { "moodCode", "EVN.CRT" }};

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// Holds the low and high bounds as an IVL_PQ interval.
		/// </summary>
		public XmlNode AppendObservationRangeValue()
		{
			string targetNodeName="value";
			string[,] attributes= {{ "xsi:type", "IVL_PQ"}};

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// Writes a numeric value and its rating. When both normalized bounds parse, the value is
		/// rated N, or L below low, or H above high; for low 70 and high 109, a value of 120 gives
		/// H. Children are appended in the order value, interpretationCode, methodCode,
		/// referenceRange, and the rating and range are left out when a bound does not parse.
		/// Returns the last node appended, not the value, or null when val is not numeric.
		/// </summary>
		public XmlNode AppendObservationPQ(HcXmlItemInfo hcXmlItemInfo, string jlacCode, string val)
		{
			XmlNode kNode=null;
			
			double dValue;
			if(double.TryParse(val, out dValue))
			{
				string low = hcXmlItemInfo.GetNormalizedLow( jlacCode);
				string high = hcXmlItemInfo.GetNormalizedHigh( jlacCode);
				
				double dLow, dHigh;

				string interpretationCode = "";
						
				if(double.TryParse( low, out dLow) && double.TryParse( high, out dHigh))
				{
					interpretationCode = "N";
					if( dValue < dLow)
                        interpretationCode = "L";
					else if( dValue > dHigh)
                        interpretationCode = "H";
				}
						
						
				string unit = hcXmlItemInfo.GetXmlUnit( jlacCode);

				// The unit from GetXmlUnit is also used for both reference range bounds below.
				kNode=AppendObservationValuePQ(val, unit);

				if( interpretationCode.Length == 1) // 異常値検出できた場合
					kNode = AppendObservationInterpretationCode( interpretationCode);
				
				string method = hcXmlItemInfo.GetMethod( jlacCode);
                // Method codes shorter than three characters are not written.
                if (method.Length >= 3)
                    kNode = AppendObservationMethod(method);

				if( interpretationCode.Length == 1) // 異常値検出できた場合						
					kNode = AppendObservationReferenceRange( low, high, unit);

				return kNode;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Value for the "測定不能" marker: typed PQ with nullFlavor NI and no number.
		/// </summary>
		public XmlNode AppendObservationValuePQ()
		{
			string targetNodeName="value";
			string[,] attributes= {{ "xsi:type", "PQ"},
                                     { "nullFlavor", "NI" }};

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// The unit attribute is left out when the unit is empty.
		/// </summary>
		public XmlNode AppendObservationValuePQ(string value, string unit)
		{
			// 該当ノード名
			string targetNodeName="value";

			if( unit.Length>0)
			{
				string[,] attributes= {{ "xsi:type", "PQ"},
										 { "value", value},
                                         { "unit", unit}};

				return AppendCDABodyElement(targetNodeName, attributes);
			}
			else
			{
				string[,] attributes = { {"xsi:type", "PQ"},
										{"value", value} };

				return AppendCDABodyElement(targetNodeName, attributes);
			}
		}


		/// <summary>
		/// Writes an out-of-range marker as a CD value with displayName "以上" for H and "以下" for L.
		/// Any other code is logged and counted as an internal error, but the value element is
		/// still appended with an empty displayName.
		/// </summary>
		public XmlNode AppendObservationValuePQout(string code, string jlac)
		{
			string targetNodeName="value";

            string[,] attributes ={       {"xsi:type",      "CD"  },
                                          {"code",          "" },
                                          {"codeSystem",    "2.16.840.1.113883.5.83" },
                                          {"displayName",   ""} };
			
            attributes[1, 1] = code;

			if(code=="H")
            {
                attributes[3, 1] = "以上";
            }
			else if(code=="L")
			{
                attributes[3, 1] = "以下";
			}
            else
            {
                ErrorLogHandler.SetErrorLevel( "E");
                ErrorLogHandler.SetErrorKey2("," + jlac);
                ErrorLogHandler.SetErrorMsg( "E,システム内部エラー（HcCDAElement.AppendObservationValuePQoutで不正なコードが渡された),");
                ErrorLogHandler.OutLog();
                _errorCount++;
            }
            return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// code and codeSystem are filled in after the array literal; the CO writer below differs
		/// only in xsi:type.
		/// </summary>
		public XmlNode AppendObservationValueCD(string code, string oid)
		{
			string targetNodeName="value";
			string[,] attributes= {{ "xsi:type", "CD"},
                                     { "code", "" },
                                     { "codeSystem", "" }};

			attributes[1,1]=code;
            attributes[2,1]=oid;

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		public XmlNode AppendObservationValueCO(string code, string oid)
		{
			string targetNodeName="value";
			string[,] attributes= {{ "xsi:type", "CO"},
                                     { "code", "" },
                                     { "codeSystem", "" }};

			attributes[1,1]=code;
            attributes[2,1]=oid;

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		public XmlNode AppendObservationValueST(string val)
		{
			string targetNodeName="value";
			string[,] attributes= {{ "xsi:type", "ST"}};

			return AppendCDABodyElement(targetNodeName, attributes, val);
		}


		public XmlNode AppendObservationCodeOidName(string code, string oid, string dispName)
		{
			string targetNodeName="code";
			string[,] attributes= {{ "code", ""},
                                     { "codeSystem", "" },
                                     { "displayName", "" }};
			
			attributes[0,1]=code;
			attributes[1,1]=oid;
			attributes[2,1]=dispName;

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		public XmlNode AppendObservationCodeOid(string code, string oid)
		{
			string targetNodeName="code";
			string[,] attributes= {{ "code", ""},
            { "codeSystem", "" }};
			
			attributes[0,1]=code;
			attributes[1,1]=oid;

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// A code with displayName but no codeSystem; WriteObservation uses this when the item has
		/// an XML name.
		/// </summary>
		public XmlNode AppendObservationCodeName(string code, string dispName)
		{
			string targetNodeName="code";
			string[,] attributes= {{ "code", "" },
            { "displayName", "" }};
			
			attributes[0,1]=code;
			attributes[1,1]=dispName;

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// An empty code renames the single attribute to nullFlavor with value NA, so the element
		/// never carries an empty code attribute.
		/// </summary>
		public XmlNode AppendObservationCode(string code)
		{
			string targetNodeName="code";
			string[,] attributes = { { "code", "" } };

            // JLACにはコードが無い項目が（独自追加項目、文頭対応、等）
            if (code.Length > 0)
            {
                attributes[0, 1] = code;
            }
            else
            {
                attributes[0, 0] = "nullFlavor";
                attributes[0, 1] = "NA";
            }
			return AppendCDABodyElement(targetNodeName, attributes);
		}

		public XmlNode AppendObservationInterpretationCode(string code)
		{
			string targetNodeName="interpretationCode";
			string[,] attributes= {{ "code", ""}};
			
			attributes[0,1]=code;

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		public XmlNode AppendObservationMethod(string code)
		{
			string targetNodeName="methodCode";
			string[,] attributes = { { "code", ""} };
			
			attributes[0,1]=code;

			return AppendCDABodyElement(targetNodeName, attributes);
		}

		/// <summary>
		/// The unit attribute is left out when empty; AppendObservationReferenceRange passes the
		/// same unit to both low and high.
		/// </summary>
		public XmlNode AppendObservationReferenceRangeLow(string value, string unit)
		{
			// 該当ノード名
			string targetNodeName="low";

			if( unit.Length>0)
			{
				string[,] attributes= {{ "value", ""},
										  { "unit", ""}};

				attributes[0,1]=value;
				attributes[1,1]=unit;

				return AppendCDABodyElement(targetNodeName, attributes);
			}
			else
			{
				string[,] attributes = { {"value", ""}};

				attributes[0,1]=value;

				return AppendCDABodyElement(targetNodeName, attributes);
			}
		}

		public XmlNode AppendObservationReferenceRangeHigh(string value, string unit)
		{
			// 該当ノード名
			string targetNodeName="high";

			if( unit.Length>0)
			{
				string[,] attributes= {{ "value", ""},
										  { "unit", ""}};

				attributes[0,1]=value;
				attributes[1,1]=unit;

				return AppendCDABodyElement(targetNodeName, attributes);
			}
			else
			{
				string[,] attributes = { {"value", ""}};

				attributes[0,1]=value;

				return AppendCDABodyElement(targetNodeName, attributes);
			}
		}


		/// <summary>
		/// Builds referenceRange, then observationRange, then an IVL_PQ value holding low and high,
		/// and returns the outer referenceRange node. The bound strings are written exactly as the
		/// item info returned them.
		/// </summary>
		public XmlNode AppendObservationReferenceRange(string lowvalue, string highvalue, string unit)
		{
			XmlNode kNode=null;

			// 該当ノード名
			string targetNodeName="referenceRange";
			HcCDAElement kElement = new HcCDAElement(kNode = AppendCDABodyElement(targetNodeName));

			HcCDAElement rangeElement = new HcCDAElement( kElement.AppendObservationRange());

			HcCDAElement valueElement = new HcCDAElement( rangeElement.AppendObservationRangeValue());

			valueElement.AppendObservationReferenceRangeLow( lowvalue, unit);
			valueElement.AppendObservationReferenceRangeHigh( highvalue, unit);

			return kNode;
		}

        /// <summary>
        /// Author block for ST items: time and id carry nullFlavor NI, the given name goes into
        /// assignedAuthor/assignedPerson/name, and the author element is returned.
        /// </summary>
        public XmlNode AppendObservationAuhor(string author)
        {
            string[,] attributes = { { "nullFlavor", "NI" } };

            XmlNode ret = null;
            HcCDAElement authorElement = new HcCDAElement(ret = AppendCDABodyElement("author"));
            authorElement.AppendCDABodyElement("time", attributes);
            HcCDAElement assignedAuthorElement = new HcCDAElement(authorElement.AppendCDABodyElement("assignedAuthor"));
            assignedAuthorElement.AppendCDABodyElement("id", attributes);
            HcCDAElement assignedPersonElement = new HcCDAElement(assignedAuthorElement.AppendCDABodyElement("assignedPerson"));
            assignedPersonElement.AppendCDABodyElement("name", author);
            return ret;
        }

    }
}
