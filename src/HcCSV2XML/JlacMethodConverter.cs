/*
 * Loads a comma-separated table that maps a pair of JLAC code and local method to a JLAC method,
 * and answers lookups on that pair. The constructor reads the whole file into the table at once;
 * GetJalcMethod then searches it by its two-column primary key, trying a fixed JLAC_MATCHED key
 * before the given code.
 */
using System;
using System.IO;
using System.Text;
using System.Data;

namespace HcCSV2XML
{
    //JLAC10の標準測定法及び試薬
    public class JlacMethodConverter
    {
        /// <summary>
        /// Every cell is a string; rows are keyed by the pair JLAC_MATCHED and LOCAL_METHOD.
        /// </summary>
        DataTable jlacMethodConvTable; //JLAC10のコードから単位、測定法、試薬を返すテーブル

        //ファイルリーダのコンストラクタ
        public JlacMethodConverter(string filePath)
        {
            StreamReader sr;
            try
            {
                sr = new StreamReader(filePath, Encoding.Default);
            }
            catch (Exception e)
            {
                throw e;
            }
            try
            {
                string line;
                string[] columnName;

                //ヘッダ行を飛ばして、2行目を列名として読み込む
                line = sr.ReadLine();
                line.Split(new char[] { ',' });

                // Only the second line is kept, as column names; the first and third are read and
                // discarded, so data start at the fourth line, and a file with fewer than three
                // lines makes Split run on a null line and throw.
                line = sr.ReadLine();
                columnName = line.Split(new char[] { ',' });

                line = sr.ReadLine();
                line.Split(new char[] { ',' });

                DataColumn column;
                jlacMethodConvTable = new DataTable("jlacMethod");
                for (int i = 0; i < columnName.Length; i++)
                {
                    column = new DataColumn();
                    column.DataType = System.Type.GetType("System.String");
                    column.ColumnName = columnName[i];
                    column.AutoIncrement = false;
                    column.ReadOnly = false;
                    column.Unique = false;
                    jlacMethodConvTable.Columns.Add(column);
                }
                DataColumn[] columns = new DataColumn[2];
                columns[0] = jlacMethodConvTable.Columns["JLAC_MATCHED"];
                columns[1] = jlacMethodConvTable.Columns["LOCAL_METHOD"];
                // The header must name both key columns; a data row repeating an existing pair
                // makes Rows.Add throw a ConstraintException.
                jlacMethodConvTable.PrimaryKey = columns;

                string[] cols;
                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    // Lines starting with '#' are comments; empty lines are skipped.
                    if (line.Length > 0 && line[0] != '#')
                    {
                        cols = line.Split(new char[] { ',' });
                        DataRow newRow = jlacMethodConvTable.NewRow();
                        // Cells go to columns by position; missing trailing cells become empty
                        // strings and surplus cells are dropped.
                        for (int i = 0; i < columnName.Length; i++)
                        {
                            if (i >= cols.Length)
                            {
                                newRow[i] = "";
                            }
                            else
                            {
                                newRow[i] = cols[i];
                            }
                        }
                        jlacMethodConvTable.Rows.Add(newRow);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Runs on success and on error, so the reader is closed either way.
                sr.Close();
            }
        }

        //JLAC10コードから測定法を返す
        public string GetJalcMethod(string jlacMatched, string localMethod)
        {
            if (jlacMethodConvTable == null) return null;
            DataRow row;
            // A row whose JLAC_MATCHED holds this fixed value matches on the local method alone
            // and is tried first, so it wins over a row for the specific code.
            string[] localKeys = new string[] { "ZZZZZZZZZZZZZZZZZ", localMethod };
            row = jlacMethodConvTable.Rows.Find(localKeys);
            if (row != null)
            {
                return (string)row["JLAC_METHOD"];
            }
            // Falls back to the exact pair, and returns null when neither key exists. Example: for
            // (X, M) with rows (fixed, M) and (X, M) both present, the JLAC_METHOD of the fixed
            // row is returned.
            string[] jlacKeys = new string[] { jlacMatched, localMethod };
            row = jlacMethodConvTable.Rows.Find(jlacKeys);
            if (row != null)
            {
                return (string)row["JLAC_METHOD"];
            }
            return null;
        }
    }
}
