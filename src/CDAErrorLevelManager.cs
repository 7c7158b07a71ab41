namespace generateHcCC
{
    /// <summary>
    /// CDAを出力するエラーレベルを扱うクラス
    /// </summary>
    public class CDAErrorLevelManager
    {
        /// <summary>
        /// AlwaysOutput はエラーがあっても出力し、OutputOnlyWhenErrorNonexistence はエラーがないときだけ出力する
        /// </summary>
        public enum OutputLevel
        {
            AlwaysOutput,
            OutputOnlyWhenErrorNonexistence,
        }
    }
}
