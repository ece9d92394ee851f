/*
 * Holds the two kinds of user setting, a search definition and a copy format, and the helpers that
 * load them from XML and expand a copy format for one search result. LoadPreference finds the XML
 * file next to the running module, clears existing settings through a callback, and passes each
 * parsed item to the caller's callbacks. ExpandURLData fills a CopyAction format with fields of a
 * SearchResult through the shared replace routine escape, which HtmlEscape and BracketEscape also
 * use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml;
using System.Drawing.Design;

namespace Belvanor.NiceLink
{
    /// <summary>
    /// 検索設定
    /// </summary>
    public class QueryAction
    {
        /// <summary>
        /// The URL may contain $search$, which NiceLinkAsyncDownloader replaces with the escaped
        /// query text.
        /// </summary>
        private string url;
        private string baseHref;
        private string pattern;
        private string encode;

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        public QueryAction()
        {
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="url">検索時にアクセスするURL</param>
        /// <param name="baseHref">BASE要素のhrefに設定するURL</param>
        /// <param name="pattern">リスト検索パターンの正規表現</param>
        /// <param name="encode">リストファイルのエンコーディング</param>
        public QueryAction(string url, string baseHref, string pattern, string encode)
        {
            this.url = url;
            this.baseHref = baseHref;
            this.pattern = pattern;
            this.encode = encode;
        }

        /// <summary>
        /// 検索時にアクセスするURLを取得/設定します。
        /// </summary>
        [Category("Behavior")]
        [Description("検索URLを指定します。$search$が検索文字列に置き換えられます。")]
        public string URL
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// BASE要素のhrefに設定するURLを取得/設定します。
        /// </summary>
        [Category("Behavior")]
        [Description("表示の際ベースとなるURLを指定します。")]
        public string BaseHref
        {
            get { return baseHref; }
            set { baseHref = value; }
        }

        /// <summary>
        /// リスト検索パターンの正規表現を取得/設定します。
        /// </summary>
        [Category("Appearance")]
        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
        [Description("リスト検索パターンを指定します。")]
        public string Pattern
        {
            // The MultilineStringEditor attribute gives this property a multi-line editor in a
            // PropertyGrid, as patterns are matched in Singleline mode and may span lines.
            get { return pattern; }
            set { pattern = value; }
        }
        
        /// <summary>
        /// リストファイルのエンコーディングを取得/設定します。
        /// </summary>
        [Category("Appearance")]
        [Description("ページのエンコードを指定します。")]
        public string Encode
        {
            get { return encode; }
            set { encode = value; }
        }
    }

    /// <summary>
    /// タイトルコピーの設定
    /// </summary>
    public class CopyAction
    {
        private string format;

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        public CopyAction()
        {
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="format">コピーフォーマット</param>
        public CopyAction(string format)
        {
            this.Format = format;
        }

        /// <summary>
        /// コピーフォーマットを取得/設定します。
        /// </summary>
        /// <remarks>
        /// 展開される文字列はReadme.txtを確認してください。
        /// </remarks>
        [Category("Behavior")]
        [Description("文字列のコピーフォーマットを指定します。展開される文字列はReadme.txtを確認してください。")]
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
    }
    
    /// <summary>
    /// ユーティリティクラス
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// HTML文字列をエスケープします。
        /// </summary>
        /// <param name="source">対象のテキスト</param>
        /// <returns>HTML文字列に使用できるようにエスケープされた文字列</returns>
        public static string HtmlEscape(string source)
        {
            // Entries are applied one after another to the whole text in the dictionary's
            // enumeration order; & comes first so the & inside &lt; is not turned into &amp;lt;,
            // and <a&b> becomes &lt;a&amp;b&gt;.
            Dictionary<string, string> escapeList
                = new Dictionary<string, string>(4);
            escapeList["&"] = "&amp;";
            escapeList["<"] = "&lt;";
            escapeList[">"] = "&gt;";
            escapeList["\""] = "&quot;";
            return escape(source, escapeList);
        }

        /// <summary>
        /// ブラケットをエスケープします。
        /// </summary>
        /// <param name="source">対象のテキスト</param>
        /// <returns>エスケープされた文字列</returns>
        public static string BracketEscape(string source)
        {
            Dictionary<string, string> escapeList
                = new Dictionary<string, string>(2);
            // Brackets become numeric character references, so [x] becomes &#91;x&#93;; the
            // results contain no brackets, so the order of the two entries does not matter.
            escapeList["["] = "&#91;";
            escapeList["]"] = "&#93;";
            return escape(source, escapeList);
        }

        /// <summary>
        /// URLデータを展開します。
        /// </summary>
        /// <param name="action">コピーアクション</param>
        /// <param name="search">検索結果</param>
        /// <param name="queryString">検索文字列</param>
        /// <returns>展開されたコピーデータ</returns>
        public static string ExpandURLData(CopyAction action, SearchResult search, string queryString)
        {
            // $title$ is not part of $tltitle$ or $bltitle$ because the character before title
            // there is l, so each key replaces only its own placeholder; the format
            // $title$$br$$url$ gives the title, a CRLF and the link.
            Dictionary<string, string> escapeList
                = new Dictionary<string, string>(7);
            escapeList["$br$"] = "\r\n";
            escapeList["$url$"] = search.Link;
            escapeList["$title$"] = search.Title;
            escapeList["$summary$"] = search.Summary;
            escapeList["$search$"] = queryString;
            escapeList["$tltitle$"] = HtmlEscape(search.Title);
            escapeList["$bltitle$"] = BracketEscape(search.Title);
            escapeList["$tlsearch$"] = HtmlEscape(queryString);
            escapeList["$blsearch$"] = BracketEscape(queryString);

            return escape(action.Format, escapeList);
        }

        /// <summary>
        /// 文字を置換します。
        /// </summary>
        /// <param name="source">処理対象のテキスト</param>
        /// <param name="escapeList">置換リスト</param>
        /// <returns>置換された文字列</returns>
        private static string escape(string source, Dictionary<string, string> escapeList)
        {
            // StringBuilder.Replace changes every occurrence of a key, and later keys also search
            // text inserted by earlier ones, so this is a chain of replacements, not a single
            // simultaneous substitution.
            StringBuilder result = new StringBuilder(source);
            foreach (KeyValuePair<string, string> item in escapeList)
            {
                result.Replace(item.Key, item.Value);
            }
            return result.ToString();
        }

        /// <summary>
        /// 個人設定ファイルの読み込みを行います。
        /// </summary>
        /// <param name="resetSetting">個人設定コントロールをリセットするメソッド</param>
        /// <param name="foundQueryItem">検索設定を追加するメソッド</param>
        /// <param name="foundCopyItem">タイトル取得設定を追加するメソッド</param>
        public static void LoadPreference(ResetSettingsHandler resetSetting, FoundQueryItemHandler foundQueryItem,  FoundCopyItemHandler foundCopyItem)
        {
            // The settings file is the module's path with its extension changed, so NiceLink.exe
            // reads NiceLink.xml in the same folder.
            string fileName = Path.ChangeExtension(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName, ".xml");
            // Without the file nothing happens and the current settings are left untouched.
            if (File.Exists(fileName))
            {
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xDoc.XmlResolver = null;
                try
                {
                    xDoc.Load(fileName);
                    // The reset runs only after the file has loaded, so malformed XML leaves the
                    // existing settings in place; a failure inside the loops keeps the items
                    // already added.
                    resetSetting();
                    QueryAction action;
                    // Each child of setting/queryitems needs a title attribute and url, basehref,
                    // regexPattern and encoding elements.
                    foreach (XmlNode search in xDoc["setting"]["queryitems"])
                    {
                        action = new QueryAction();
                        action.URL = search["url"].InnerText;
                        action.BaseHref = search["basehref"].InnerText;
                        action.Pattern = search["regexPattern"].InnerText;
                        action.Encode = search["encoding"].InnerText;
                        // The title and action go to the caller, and Util keeps no copy.
                        foundQueryItem(search.Attributes["title"].InnerText, action);
                    }

                    CopyAction copy;
                    foreach (XmlNode find in xDoc["setting"]["copyitems"])
                    {
                        copy = new CopyAction();
                        // Each copy item needs a title attribute and a format element.
                        copy.Format = find["format"].InnerText;
                        foundCopyItem(find.Attributes["title"].InnerText, copy);
                    }
                }
                catch (NullReferenceException)
                {
                    // A missing element or attribute makes an indexer return null, and the next
                    // member access throws the exception caught here.
                    MessageBox.Show("要素が見つかりません"
                        , "エラー"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Error
                        , MessageBoxDefaultButton.Button1);
                }
                catch (Exception ex)
                {
                    // Any other failure, such as malformed XML, is shown as its message and not
                    // passed on to the caller.
                    MessageBox.Show(ex.Message
                        , "エラー"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Error
                        , MessageBoxDefaultButton.Button1);
                }
            }
        }
    }
}
