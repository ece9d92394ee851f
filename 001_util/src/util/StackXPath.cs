/*
 * Builds a slash path from the stacked segments, bottom first: pushing "a" then "b" gives "/a/b",
 * and an empty stack gives "".
 */
using System.Collections;

namespace Belvanor
{
    /// <summary>スタックによるXPath操作をするためのクラス</summary>
    public class StackXPath : Stack
    {
        /// <summary>現在のスタックからパス形式の文字列を返します</summary>
        public override string ToString()
        {
            string path = "";

            foreach (string exp in this)
            {
                path = '/' + exp + path;
            }

            return path;
        }
    }
}
