/*
 * Static helpers between XML and the UI. GetTextNodeCollection streams a file with XmlTextReader,
 * keeps the open element path in a StackXPath and copies text whose path string equals a requested
 * one; GetListView and SetListView turn ListView rows into item elements with one child per column
 * and back again.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace Belvanor.Xml
{
    /// <summary>XMLファイルから各種データを読み取ったり書き出したりするヘルパークラスです</summary>
    public sealed class XmlConfiguration
    {
        private XmlConfiguration() {}

        /// <summary>
        /// テキストノードの値を配列に適えます。
        /// テキストのノードであれば、CDATA以外のフォーマットでも対応しています。
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="xPath">要素名</param>
        /// <returns>XML の 指定した要素のテキスト</returns>
        public static string[] GetTextNodeCollection(string path, params string[] xPath)
        {
            string[] returnStrings = new string[xPath.Length];
            bool[] access = new bool[xPath.Length];

            // Every slot starts as an empty string, so a path that never matches, or a missing
            // file, yields "" rather than null.
            for (int i=0; i<returnStrings.Length; i++)
            {
                returnStrings[i] = "";
                access[i] = false;
            }

            if (File.Exists(path))
            {
                StackXPath nowpath = new StackXPath();
                XmlTextReader reader = new XmlTextReader(path);
                // A null resolver keeps the reader from fetching external DTDs or entities.
                reader.XmlResolver = null;

                try
                {
                    while (reader.Read())
                    {
                        bool endFlag = false;

                        switch (reader.NodeType)
                        {
                          case XmlNodeType.Element:
                            // Self-closing elements such as <a/> raise no EndElement, so pushing
                            // them would leave the stack out of step with the document.
                            if (!reader.IsEmptyElement) nowpath.Push(reader.Name);
                            break;
                          case XmlNodeType.EndElement:
                            // The path is taken before the Pop below, so it names the element
                            // being closed.
                            string nstr = nowpath.ToString();

                            for (int i=0; i<xPath.Length; i++)
                            {
                                endFlag = endFlag && access[i];
                                if (xPath[i] == nstr) access[i] = true;
                            }

                            nowpath.Pop();
                            break;
                          case XmlNodeType.Text:
                          case XmlNodeType.CDATA:
                            string nodeStr = nowpath.ToString();

                            for (int i=0; i<xPath.Length; i++)
                            {
                                // Text reaching here belongs to the innermost open element, and
                                // later text overwrites earlier, so for <a>x<b/>y</a> with the
                                // requested path for a the result is y.
                                if (xPath[i] == nodeStr) returnStrings[i] = reader.Value;

                                endFlag = endFlag && returnStrings[i] != "";
                            }

                            break;
                          case XmlNodeType.Attribute: break;
                        }

                        if (endFlag) break;
                    }
                }
                finally
                {
                    // Closing in finally also covers an XmlException from malformed input, which
                    // still propagates to the caller.
                    reader.Close();
                }
            }

            return returnStrings;
        }

        /// <summary>XmlDocument を rootNode 親ノード下に、ListView を XML 化する</summary>
        /// <param name="rootNode">親ノード</param>
        /// <param name="listView">変換するListView</param>
        /// <param name="columnName">カラムのXML」要素名</param>
        /// <returns>変換したListView</returns>
        public static XmlElement GetListView(XmlElement rootNode, ListView listView, params string[] columnName)
        {
            foreach (ListViewItem item in listView.Items)
            {
                XmlElement itemNode = rootNode.OwnerDocument.CreateElement("item");

                // Column i is named columnName[i] when one is given, otherwise by its header text,
                // which must be a valid XML name or CreateElement throws; each item needs at least
                // as many subitems as there are columns.
                for (int i=0; i<listView.Columns.Count; i++)
                {
                    XmlElement column = rootNode.OwnerDocument.CreateElement(
                        (columnName.Length > i)
                            ? columnName[i] : listView.Columns[i].Text
                    );

                    column.InnerText = item.SubItems[i].Text;
                    itemNode.AppendChild(column.CloneNode(true));
                }

                rootNode.AppendChild(itemNode.CloneNode(true));
            }

            return rootNode;
        }

        /// <summary>XMLの node から ListView にアイテムを登録します</summary>
        /// <param name="rootNode">XMLの登録するアイテムの親ノード</param>
        /// <param name="listView">登録先のListView</param>
        public static void SetListView(XmlElement rootNode, ListView listView)
        {
            foreach (XmlNode itemNode in rootNode.ChildNodes)
            {
                // A new ListViewItem already holds one empty subitem for its text; the RemoveAt(0)
                // below drops it so the first child's text becomes the item text, e.g. children A
                // and 1 give Text A with subitems [A, 1].
                ListViewItem item = new ListViewItem( );

                foreach (XmlNode colNode in itemNode.ChildNodes)
                {
                    item.SubItems.Add(colNode.InnerText);
                }

                item.SubItems.RemoveAt(0);
                listView.Items.Add(item);
            }
        }
    }
}
