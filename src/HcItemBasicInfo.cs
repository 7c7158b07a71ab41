/*
 * Loads a comma-separated table of item settings keyed by JLAC10 code and answers per-code lookups
 * of sex-specific ranges, input limits and a default method. The constructor keeps two copies: a
 * working table that SetNormalized edits in place, and a snapshot that Reset copies back. Each
 * getter returns the cell as a string, or null when the code is not in the table.
 */
using System;
using System.IO;
using System.Text;
using System.Data;

namespace generateHcCC
{
    //EXCELファイルから読み込んだ、JLAC10に対応する項目結果の基準値と単位のテキスト
    public class HcItemBasicInfo
    {
        /// <summary>
        /// Every column is a string and JLAC10 is the primary key.
        /// </summary>
        protected DataTable hcItemBasicInfoTable;	//全予期参照表になるDataTable
        /// <summary>
        /// Never edited after loading, so Reset can restore from it any number of times.
        /// </summary>
        protected DataTable hcItemBasicInfoTableOriginal;	// 全予期参照表になるDataTableのオリジナル

        // 全予期参照表の値達を初期設定に復す
        // HC-PRN＿SF用
        public void Reset()
        {
            // Copy makes a separate table with the same schema and rows, so later SetNormalized
            // calls do not reach the snapshot.
            hcItemBasicInfoTable = hcItemBasicInfoTableOriginal.Copy();
        }

        //ファイルリーダのコンストラクタ
        public HcItemBasicInfo(string path, string itemInfoFileName)
        {
            // The folder and file name are joined with the platform's separator.
            string itemInfoFilePath = Path.Combine(path, itemInfoFileName);
            // The reader is disposed even when a row makes the load throw.
            using StreamReader xmlItemInfo = new StreamReader(itemInfoFilePath, Encoding.Default);
            //エクセルから作成されたCSV形式の基準値ファイルを読み込む

            string[] columnName;	//読み込み対象ファイルのデータ項目名を最後に読み込んだ行に分割して入れる配列

            //ヘッダ行を飛ばして、2行目を列名として読み込むようにしてみる：仕様書に下位クラス名と処理概要を記入するようにしたため
            string line = xmlItemInfo.ReadLine();
            // This split is replaced by the second line's, which alone supplies column names. The
            // third line is discarded, so data start at line four, and a file shorter than three
            // lines makes Split throw on a null line.
            columnName = line.Split(new char[] { ',' });
            line = xmlItemInfo.ReadLine();
            columnName = line.Split(new char[] { ',' });
            line = xmlItemInfo.ReadLine();
            line.Split(new char[] { ',' });

            //指定の項目名のDataColumn（DataTableの柱）をもつDataTableを作成する
            DataColumn column;
            hcItemBasicInfoTable = new DataTable("xmlItemInfo");
            for (int i = 0; i < columnName.Length; i++)
            {
                column = new DataColumn();
                column.DataType = System.Type.GetType("System.String");
                column.ColumnName = columnName[i];
                column.AutoIncrement = false;
                column.ReadOnly = false;
                column.Unique = false;
                hcItemBasicInfoTable.Columns.Add(column);
            }

            //主キー情報をDataTableにセットする。
            DataColumn[] columns = new DataColumn[1];
            // The header must have a JLAC10 column. A repeated code in the data makes Rows.Add
            // throw a ConstraintException, and an empty line becomes a row keyed by the empty
            // string.
            columns[0] = hcItemBasicInfoTable.Columns["JLAC10"];
            hcItemBasicInfoTable.PrimaryKey = columns;

            //ファイルの残りを読み込んでデータテーブルに格納する
            string[] cols;	//射影行を分割して格納する配列
            while (!xmlItemInfo.EndOfStream)
            {
                line = xmlItemInfo.ReadLine();
                cols = line.Split(new char[] { ',' });	//ファイルから読み込んだ行を分割する。
                DataRow newRow = hcItemBasicInfoTable.NewRow();	//データテーブルの新しい行を作る
                // Cells go to columns by position; short lines are padded with empty strings and
                // surplus cells are dropped.
                for (int i = 0; i < columnName.Length; i++)
                {
                    if (i >= cols.Length)
                    {
                        newRow[i] = "";
                    }
                    else
                    {
                        newRow[i] = cols[i];
                    } //（分割した行の各データ＝dr[i]）を作った行の、対応する欄に入れる
                }
                hcItemBasicInfoTable.Rows.Add(newRow);	//作った行をデータテーブルに記録
            }
            // Taken after every row is added, so Reset brings back exactly the file's values.
            hcItemBasicInfoTableOriginal = hcItemBasicInfoTable.Copy();
            xmlItemInfo.Close();	//ファイル入力ストリームを閉じる
        }

        //動的正常範囲を設定
        public void SetNormalized(string jlac, string low, string high)
        {
            // Writes the same low and high for both sexes and ignores an unknown code. Example:
            // SetNormalized(code, "3.5", "5.0") makes all four range getters return those strings
            // until Reset.
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                row["MLOW"] = low;
                row["MHIGH"] = high;
                row["FLOW"] = low;
                row["FHIGH"] = high;
            }
        }

        //JLAC10に対応する動的正常範囲（男）の下限値を返す
        public string GetNormalizedMaleLow(string jlac)
        {
            // Like every getter here, this finds the row by primary key and casts the cell; a
            // header without the named column makes the indexer throw.
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                return (string)row["MLOW"];
            }
            return null;
        }

        //JLAC10に対応する動的正常範囲（男）の上限値を返す
        public string GetNormalizedMaleHigh(string jlac)
        {
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                return (string)row["MHIGH"];
            }
            return null;
        }

        //JLAC10に対応する動的正常範囲（女）の下限値を返す
        public string GetNormalizedFemaleLow(string jlac)
        {
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                return (string)row["FLOW"];
            }
            return null;
        }

        //JLAC10に対応する動的正常範囲（女）の上限値を返す
        public string GetNormalizedFemaleHigh(string jlac)
        {
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                return (string)row["FHIGH"];
            }
            return null;
        }

        // HC-PRN＿SF（その項目の特徴を示している方を）の入力範囲（入力下限値）を返す
        public string GetInputLow(string jlac)
        {
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                return (string)row["INPUTLOW"];
            }
            return null;
        }

        // HC-PRN＿SF（その項目の特徴を示している方を）の入力範囲（入力上限値）を返す
        public string GetInputHigh(string jlac)
        {
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                return (string)row["INPUTHIGH"];
            }
            return null;
        }

        // HC-PRN＿SF（その項目の測定方法を示している）の測定方法を返す
        public string GetMethod(string jlac)
        {
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                return (string)row["DEFAULT"];
            }
            return null;
        }
    }
}
