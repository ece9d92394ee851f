namespace Belvanor.Text
{
    /// <summary>フォーマットを提供するクラス</summary>
    public class Formatter
    {
        private Formatter() {}

        /// <summary>ミリ秒をフォーマット付きの文字列に変換します</summary>
        /// <param name="format">フォーマット文字列</param>
        /// <param name="millisecond">ミリ秒</param>
        /// <remarks>
        /// # フォーマットに指定できる変数は、
        /// # {0} 時間
        /// # {1} 分
        /// # {2} 秒
        /// # {3} ミリ秒
        /// 上の４つです。
        /// たとえば、format を「"{0}:{1}:{2}({3})"」とする場合、
        /// １２３４５６ならば 0:2:3(456) に変換されます。
        /// </remarks>
        public static string TimesTo(string format, int millisecond)
        {
            int hour = millisecond / 3600000;
            millisecond %= 3600000;
            int min = millisecond / 60000;
            millisecond %= 60000;
            int sec = millisecond / 1000;
            millisecond %= 1000;

            return string.Format(format, hour, min, sec, millisecond);
        }
    }
}
