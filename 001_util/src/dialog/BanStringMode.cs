namespace Belvanor.Dialogs
{
    /// <summary>
    /// 禁止文字列の参照方法
    /// </summary>
    public enum BanStringMode
    {
        /// <summary>
        /// 入力の先頭から一致チェック
        /// </summary>
        forward,
        /// <summary>
        /// 入力のどこかに含まれているか否か
        /// </summary>
        contain
    }
}
