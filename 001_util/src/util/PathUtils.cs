/*
 * Static helpers for backslash-separated paths: adding a trailing separator, making a path
 * relative to a base by dropping their common leading segments case-insensitively, and resolving a
 * relative path against a base folder through Uri.
 */
using System;
using System.IO;
using System.Collections;

namespace Belvanor
{
    /// <summary>パス操作に関するメソッドを提供します</summary>
    public class PathUtils
    {
        private PathUtils() {}

        /// <summary>パスの最後に基本的なパス区切り文字を追加します</summary>
        /// <param name="path">パス</param>
        /// <returns>パスを返します</returns>
        public static string AddPathDelim(string path)
        {
            if (path.EndsWith(new string(Path.DirectorySeparatorChar, 1))) return path;
            else return path + Path.DirectorySeparatorChar;
        }

        /// <summary>基準ファイルから表示ファイルへの相対パスを求める</summary>
        /// <param name="baseHerf">基準ファイルのフルパス</param>
        /// <param name="destHerf">表示ファイルのフルパス</param>
        /// <returns>destHerf に対する baseHerf からの相対 URL</returns>
        public static string GetRelativePath(string baseHerf, string destHerf)
        {
            // The trailing backslash makes the last base segment empty, and the ".\" and "..\"
            // counts below rely on that extra element.
            if (!baseHerf.EndsWith(@"\")) baseHerf += @"\";

            ArrayList baseList = new ArrayList(baseHerf.Split('\\'));
            ArrayList destList = new ArrayList(destHerf.Split('\\'));

            // Different first segments, such as other drive letters, share no common root, so the
            // destination comes back unchanged.
            if (baseList[0].ToString().ToLower() != destList [0].ToString().ToLower())
            {
                return destHerf;
            }

            // Example: base C:\a\b\ splits to [C:, a, b, ""] and dest C:\a\c\f.txt to [C:, a, c,
            // f.txt]; after C: and a are dropped, base [b, ""] gives one "..\" and the result is
            // ..\c\f.txt.
            while (0 < baseList.Count
                && 0 < destList.Count
                && baseList[0].ToString().ToLower() == destList[0].ToString().ToLower())
            {
                baseList.RemoveAt(0);
                destList.RemoveAt(0);
            }

            string result = "";

            // Only the empty tail left means dest lies inside the base folder, as C:\a\ and
            // C:\a\f.txt give .\f.txt.
            if (baseList.Count == 1) result += @".\";

            for (int i=0; i<baseList.Count-1; i++) result += @"..\";

            return result + string.Join(@"\", (string[])destList.ToArray(typeof(string)));
        }

        /// <summary>baseHref から見た destHref の絶対パスを返す</summary>
        /// <param name="baseHerf">基準ファイルのフルパス</param>
        /// <param name="destHerf">destHrefからの相対ファイルパス</param>
        /// <returns>destHref の絶対パス文字列</returns>
        public static string GetAbsolutePath(string baseHerf, string destHerf)
        {
            return new Uri(new Uri(PathUtils.AddPathDelim(baseHerf)), destHerf).LocalPath;
        }
    }
}
