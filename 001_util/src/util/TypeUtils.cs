using System;

namespace Belvanor
{
    /// <summary>変数いじり関数を提供します</summary>
    public class TypeUtils
    {
        /// <summary>文字列型を整数型に変換します</summary>
        /// <param name="s">変換するための文字列</param>
        /// <param name="def">
        /// 変換時に失敗した場合に返される値
        /// （文字列に数値以外のものが含まれている場合など）
        /// </param>
        /// <returns>string型をint型に変換した変数を返す</returns>
        public static int StrToIntDef(string s, int def)
        {
            try
            {
                return int.Parse(s);
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>文字列型を浮動小数点型に変換します</summary>
        /// <param name="s">変換するための文字列</param>
        /// <param name="def">
        /// 変換時に失敗した場合に返される値
        /// （文字列に数値以外のものが含まれている場合など）
        /// </param>
        /// <returns>string型を float型に変換した変数を返す</returns>
        public static double StrToFloatDef(string s, double def)
        {
            try
            {
                return double.Parse(s);
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>文字列型を日時型に変換します</summary>
        /// <param name="s">変換するための文字列</param>
        /// <param name="def">
        /// 変換時に失敗した場合に返される値
        /// （文字列に数値以外のものが含まれている場合など）
        /// </param>
        /// <returns>string型を日時型に変換した変数を返す</returns>
        public static DateTime StrToDateTimeDef(string s, DateTime def)
        {
            try
            {
                return DateTime.Parse(s);
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>
        /// 数値を「列挙型（Enum型継承したクラス）」に変換します。
        /// これは列挙型ならどんな型でも使用でき、また
        /// 返した値をキャストして使うことで値を得ることが出来ます。
        /// </summary>
        /// <param name="index">変換したい数字</param>
        /// <param name="type">変換する列挙型</param>
        /// <returns>列挙された値を返す</returns>
        public static Enum IndexToEnum(int index, Type type)
        {
            return Enum.Parse(type, Enum.GetName(type, index)) as Enum;
        }
    }
}
