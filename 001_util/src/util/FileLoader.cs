/*
 * Reads a whole file at once, either as a string decoded with a given or default encoding or as an
 * Image. The Image is built from an in-memory copy of the file's bytes, so the file handle is
 * closed before the method returns.
 */
using System.IO;
using System.Drawing;
using System.Text;

namespace Belvanor
{
    /// <summary>ファイルからデータを読み込みます</summary>
    public class FileLoader
    {
        /// <summary>テキストファイルの内容を文字列型として返します</summary>
        /// <param name="fileName">ファイル名を示す文字列</param>
        /// <returns>ファイルの中身</returns>
        public static string TextFile(string fileName)
        {
            // Encoding.Default depends on the runtime and system settings, so the same file can
            // decode differently on another machine.
            return TextFile(fileName, System.Text.Encoding.Default);
        }

        /// <summary>テキストファイルの内容を文字列型として返します</summary>
        /// <param name="fileName">ファイル名を示す文字列</param>
        /// <param name="encoding">ファイルを開くエンコード</param>
        /// <returns>ファイルの中身</returns>
        public static string TextFile(string fileName, Encoding encoding)
        {
            // This StreamReader constructor also honours a byte order mark, which overrides the
            // given encoding.
            using (StreamReader reader = new StreamReader(fileName, encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>指定の画像ファイルを読み込み返します</summary>
        /// <param name="fileName">画像ファイルの名前を指定します</param>
        /// <returns>画像ファイルのイメージオブジェクト</returns>
        public static Image ImageFile(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // Image は元のストリームを使い続けるので、閉じないメモリ上の写しから作る
                MemoryStream memory = new MemoryStream();
                stream.CopyTo(memory);
                return Image.FromStream(memory);
            }
        }
    }
}
