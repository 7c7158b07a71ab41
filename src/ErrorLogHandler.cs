/*
 * Writes comma-separated log lines to one file through static state shared by every caller. Open
 * must run before OutLog or Close, since the writer is created only there. Callers set a level,
 * two keys and a message, then call OutLog to emit one line. Close ends the file.
 */
using System.Text;
using System.IO;

namespace generateHcCC
{
    /// <summary>
    /// ログファイル関連のクラス
    /// </summary>
    static public class ErrorLogHandler
    {
        /// <summary>
        /// When false, OutLog still flushes and resets its fields but writes nothing, so logging
        /// can be muted without changing the call sequence.
        /// </summary>
        static bool _outputSwitch = true;
        static StreamWriter _errLogStream;
        static string _keyString1;
        static string _keyString2;
        static string _errString;
        static string _errorLevel;

        /// <summary>
        /// 出力のスイッチを切り替える
        /// </summary>
        /// <param name="sw"></param>
        public static void SetOutputSwitch( bool sw )
        {
            _outputSwitch = sw;
        }

        /// <summary>
        /// ログファイルを開く
        /// </summary>
        /// <param name="logFilePath"></param>
        public static void Open( string logFilePath )
        {
            // Overwrites any existing file and uses the platform's default encoding. Keys and
            // message are reset, but the error level is left as it was.
            _errLogStream = new StreamWriter( logFilePath, false, System.Text.Encoding.Default );
            _keyString1 = "";
            _keyString2 = "";
            _errString = "";
        }

        /// <summary>
        /// ログファイルを開く
        /// </summary>
        /// <param name="logFilePath"></param>
        public static void Open( string logFilePath ,bool append)
        {
            // With append true, new lines go after the file's existing content.
            _errLogStream = new StreamWriter(logFilePath, append, System.Text.Encoding.Default);
            _keyString1 = "";
            _keyString2 = "";
            _errString = "";
        }

        /// <summary>
        /// キーワード1をセットする
        /// </summary>
        /// <param name="s"></param>
        public static void SetErrorKey1( string s )
        {
            _keyString1 = s;
        }

        /// <summary>
        /// キーワード2をセットする
        /// </summary>
        /// <param name="s"></param>
        public static void SetErrorKey2( string s )
        {
            _keyString2 = s;
        }

        /// <summary>
        /// エラーメッセージをセットする
        /// </summary>
        /// <param name="s"></param>
        public static void SetErrorMsg( string s )
        {
            _errString = s;
        }

        /// <summary>
        /// エラーレベルをセットする
        /// </summary>
        /// <param name="s"></param>
        public static void SetErrorLevel( string s )
        {
            _errorLevel = s;
        }

        /// <summary>
        /// ログに出力する
        /// </summary>
        public static void OutLog()
        {
            if( _outputSwitch )
            {
                // For example, level "E", keys "A01" and "3" and message "bad" give the line
                // "E,A01,3,bad". Values are not escaped, so a comma inside one adds a column.
                _errLogStream.WriteLine( _errorLevel + "," + _keyString1 + "," + _keyString2 + "," + _errString );
            }
            // Flushes even when muted, so each written line reaches the file immediately.
            _errLogStream.Flush();

            // Key 1 is kept, so several entries for the same record share it. The other fields
            // start empty for the next entry.
            _errorLevel = "";
            _keyString2 = "";
            _errString = "";
        }

        /// <summary>
        /// 情報入力をクリアする
        /// </summary>
        public static void Clear()
        {
            // Unlike OutLog, this also clears key 1, for example when moving to another record.
            _errorLevel = "";
            _keyString1 = "";
            _keyString2 = "";
            _errString = "";
        }

        /// <summary>
        /// ファイルを閉じる
        /// </summary>
        public static void Close()
        {
            _errLogStream.Close();
        }
    }
}
