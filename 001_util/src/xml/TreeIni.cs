/*
 * Keeps settings as an XML document in which each path segment is a nested element under a root
 * element, and missing elements are created on demand. Paths are resolved against a current URI in
 * an "xml:" scheme, so relative paths and ".." work as they do for files. Write turns values into
 * text, and Read parses the text back or returns the default. Changes stay in memory until
 * UpdateFile saves them.
 */
using System;
using System.Xml;
using System.IO;

namespace Belvanor.Xml
{
    /// <summary>
    /// ツリー構造の テキスト型 Ini読み込みユーティリティです。
    /// 内部的には、XMLDOM 構造に変換してファイルを保存します。
    /// </summary>
    public class TreeIni
    {
        /// <summary>
        /// CurrentPath removes exactly this many characters from the absolute URI, which leaves
        /// only the path part.
        /// </summary>
        protected const string Scheme = "xml:";
        private XmlDocument doc;

        private string fileName;
        /// <summary>
        /// Every path is resolved against this base. It starts at the root "xml:/" and only
        /// ChangeCurrent moves it.
        /// </summary>
        private Uri currentUri;

        /// <summary>TreeIni の新しいインスタンスを初期化します</summary>
        /// <param name="fileName">開くファイル名</param>
        /// <param name="writeOnly">ファイルが存在しない時新規作成する</param>
        public TreeIni(string fileName, bool writeOnly)
        {
            doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // refers to.
            doc.XmlResolver = null;
            this.fileName = fileName;
            this.currentUri = new Uri(Scheme + "/");

            // Any failure while loading is caught and ignored, and the checks below then add
            // whatever is missing. With writeOnly set, a file that does not exist is not loaded at
            // all.
            try
            {
                if (!writeOnly || File.Exists(fileName))
                {
                    doc.Load(fileName);
                }
            }
            catch
            {
            }

            // On an empty document, this puts the declaration first, ahead of the root element
            // added next.
            if (doc.FirstChild == null || doc.FirstChild.NodeType != XmlNodeType.XmlDeclaration)
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
            }

            if (doc.DocumentElement == null)
            {
                // Every path starts from this root, so PathToNode needs it to exist.
                doc.AppendChild(doc.CreateElement("setting"));
            }
        }

        /// <summary>TreeIni の新しいインスタンスを初期化します</summary>
        /// <param name="fileName">開くファイル名</param>
        public TreeIni(string fileName) : this(fileName, false)
        {
        }

        /// <summary>要素に文字列を書き込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="content">書き込む文字</param>
        public void Write(string path, string content)
        {
            // Setting InnerText replaces everything inside the element, child elements included,
            // with a single text node.
            this.PathToNode(path).InnerText = content;
        }

        /// <summary>要素に整数値を書き込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="content">書き込む整数値</param>
        public void Write(string path, int content)
        {
            this.Write(path, content.ToString());
        }

        /// <summary>要素に整数値を書き込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="content">書き込む整数値</param>
        public void Write(string path, long content)
        {
            this.Write(path, content.ToString());
        }

        /// <summary>要素に浮動小数点を書き込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="content">書き込む小数値</param>
        public void Write(string path, float content)
        {
            // ToString here and Parse in the matching Read both use the current culture, so a
            // value written under one decimal separator may not read back under another.
            this.Write(path, content.ToString());
        }

        /// <summary>要素に浮動小数点を書き込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="content">書き込む小数値</param>
        public void Write(string path, double content)
        {
            this.Write(path, content.ToString());
        }

        /// <summary>要素にブール値を書き込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="content">書き込むブール値</param>
        public void Write(string path, bool content)
        {
            this.Write(path, content.ToString());
        }

        /// <summary>要素に日付型を書き込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="content">書き込む日付</param>
        public void Write(string path, DateTime content)
        {
            this.Write(path, content.ToString());
        }

        /// <summary>要素に列挙型を書き込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="content">書き込む列挙子</param>
        public void Write(string path, Enum content)
        {
            this.Write(path, content.ToString());
        }

        /// <summary>要素から文字列を読み込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="def">読み込めなかった場合返す文字列</param>
        /// <returns>読み込んだ文字列</returns>
        public string Read(string path, string def)
        {
            // Resolving the path creates any missing elements, so reading an absent setting adds
            // an empty element that UpdateFile will later save.
            if (this.PathToNode(path).InnerText == "")
                return def;
            else
                return this.PathToNode(path).InnerText;
        }

        /// <summary>要素から整数値を読み込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="def">読み込めなかった場合返す整数値</param>
        /// <returns>読み込んだ整数値</returns>
        public int Read(string path, int def)
        {
            try
            {
                // An empty element passes "" to int.Parse, and the resulting FormatException gives
                // def. A number outside the int range throws OverflowException, which is not
                // caught here.
                return int.Parse(this.Read(path, ""));
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>要素から整数値を読み込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="def">読み込めなかった場合返す整数値</param>
        /// <returns>読み込んだ整数値</returns>
        public long Read(string path, long def)
        {
            try
            {
                return long.Parse(this.Read(path, ""));
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>要素から浮動小数点を読み込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="def">読み込めなかった場合返す小数値</param>
        /// <returns>読み込んだ小数値</returns>
        public float Read(string path, float def)
        {
            try
            {
                return float.Parse(this.Read(path, ""));
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>要素から浮動小数点を読み込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="def">読み込めなかった場合返す小数値</param>
        /// <returns>読み込んだ小数値</returns>
        public double Read(string path, double def)
        {
            try
            {
                return double.Parse(this.Read(path, ""));
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>要素からブール値を読み込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="def">読み込めなかった場合返すブール値</param>
        /// <returns>読み込んだブール値</returns>
        public bool Read(string path, bool def)
        {
            try
            {
                // bool.Parse accepts "True" or "False" in any letter case, which covers what Write
                // stores for a bool.
                return bool.Parse(this.Read(path, ""));
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>要素から日付型を読み込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="def">読み込めなかった場合返す日付</param>
        /// <returns>読み込んだ日付</returns>
        public DateTime Read(string path, DateTime def)
        {
            try
            {
                return DateTime.Parse(this.Read(path, ""));
            }
            catch (FormatException)
            {
                return def;
            }
        }

        /// <summary>要素から列挙型を読み込みます</summary>
        /// <param name="path">要素のパス</param>
        /// <param name="def">読み込めなかった場合返す列挙子</param>
        /// <returns>読み込んだ列挙子</returns>
        public Enum Read(string path, Enum def)
        {
            try
            {
                // The type of def decides which enum to parse. An empty or unknown name throws
                // ArgumentException, which returns def.
                return (Enum)Enum.Parse(def.GetType(), this.Read(path, ""));
            }
            catch (ArgumentException)
            {
                return def;
            }
        }

        /// <summary>XML形式でファイルを変更します</summary>
        public void UpdateFile()
        {
            // Saves the whole in-memory document under the constructor's file name, including any
            // empty elements created by reads.
            doc.Save(this.fileName);
        }

        /// <summary>カレントパスを変更します</summary>
        /// <param name="path">変更後のカレントパス</param>
        public void ChangeCurrent(string path)
        {
            // With a current URI of "xml:/a/", the path "b" gives "xml:/a/b". A path starting with
            // "/" starts again from the root.
            this.currentUri = new Uri(CurrentUri, path);
        }

        protected XmlNode PathToNode(string path)
        {
            XmlNode node = doc.DocumentElement;

            // Uri resolves "." and ".." first. Each remaining non-empty segment names one child
            // level, so repeated slashes are ignored, and a path that resolves to the root returns
            // the root element.
            foreach (string segment in new Uri(CurrentUri, path).AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // AbsolutePath percent-escapes characters such as non-ASCII letters, so each
                // segment is turned back into the name written in the path.
                string name = Uri.UnescapeDataString(segment);

                // The indexer returns the first child element with that name, so among duplicate
                // siblings only the first is ever used.
                if (node[name] == null)
                {
                    node.AppendChild(doc.CreateElement(name));
                }

                node = node[name];
            }

            return node;
        }

        /// <summary>カレントディレクトリを取得します</summary>
        public string CurrentPath
        {
            get { return CurrentUri.AbsoluteUri.Remove(0, Scheme.Length); }
        }

        /// <summary>カレントディレクトリのURIを取得します</summary>
        public Uri CurrentUri
        {
            get { return currentUri; }
        }
    }

    public class ExtendTreeIniWriter
    {
    }
}
