/*
 * Downloads a URL asynchronously into memory and raises progress events on the thread of a Windows
 * Forms control. StartDownload creates the request, lets OnStart adjust it, and then begins the
 * response. ResponseCallback starts a chain of reads of up to 10240 bytes. Each ReadCallback
 * appends its chunk to DownloadStream and queues the next read, until a read returns zero bytes or
 * fails, and then OnFinished runs. Failures are recorded in Error instead of being thrown, and
 * every event passes through owner.Invoke. NiceLinkAsyncDownloader builds the search URL, sets
 * HTTP headers and keeps a status string; at the end it decodes the page and runs a regular
 * expression over it, raising FindSearchItem once per match.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

namespace Belvanor.NiceLink
{
    /// <summary>
    /// サーバから読み込んだサイズを通知するイベントの通知デリゲート
    /// </summary>
    /// <param name="sender">イベントの発生源</param>
    /// <param name="e">イベント情報</param>
    public delegate void RecievingEventHandler(object sender, RecievingEventArgs e);

    /// <summary>
    /// サーバから読み込んだサイズを通知するイベントの情報クラス
    /// </summary>
    public class RecievingEventArgs : EventArgs
    {
        /// <summary>
        /// サーバから読み込んだサイズを取得します。
        /// </summary>
        public int ReadSize
        {
            get { return this.readSize; }
        }
        private int readSize;

        /// <summary>
        /// Holds the byte count of the read that just completed, not the running total; the total
        /// is the length of DownloadStream.
        /// </summary>
        public RecievingEventArgs(int readSize)
        {
            this.readSize = readSize;
        }
    }

    /// <summary>
    /// 非同期ダウンロードを補助する基底クラス
    /// </summary>
    /// <remarks>
    /// 使用する際は、このクラスの派生クラスを作成してください。
    /// </remarks>
    public class AsyncDownloader : IDisposable
    {
        /// <summary>
        /// 一度に読み込むバッファのサイズです。
        /// </summary>
        private const int bufferSize = 10240;
        /// <summary>
        /// サーバから数回に分けて読み込んだデータを受け取るための情報です。
        /// </summary>
        private MemoryStream requestData;
        /// <summary>
        /// サーバから数回に分けて読み込むためのバッファです。
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// 要求するURLです。
        /// </summary>
        private string url;

        /// <summary>
        /// 要求情報です。
        /// </summary>
        private WebRequest request;
        /// <summary>
        /// 回答を含む情報です。
        /// </summary>
        private WebResponse response;
        /// <summary>
        /// 通信中に発生した例外です。
        /// </summary>
        private Exception error;

        /// <summary>
        /// サブクラスに公開するコントロールです。
        /// </summary>
        protected Control Owner
        {
            get { return this.owner; }
        }
        /// <summary>
        /// 非同期メソッドの呼び出しを行うコントロールです。
        /// </summary>
        private Control owner;
        /// <summary>
        /// ユーザー情報ですが利用されていません。
        /// </summary>
        private object tag;

        /// <summary>
        /// 非同期通信を開始した時に発生するイベント
        /// </summary>
        public event EventHandler Start;
        /// <summary>
        /// 要求の送信を完了した時に発生するイベント
        /// </summary>
        public event EventHandler RequestFinished;
        /// <summary>
        /// 回答データの受信を行っている時に発生するイベント
        /// </summary>
        public event RecievingEventHandler ResponseRecieving;
        /// <summary>
        /// 回答データの受信を終了した時に発生するイベント
        /// </summary>
        public event EventHandler Finished;

        /// <summary>
        /// サーバから読み込んだデータを取得します。
        /// </summary>
        public MemoryStream DownloadStream
        {
            get { return requestData; }
        }
        
        /// <summary>
        /// 要求情報を取得します。
        /// </summary>
        public WebRequest Request
        {
            get { return request; }
        }

        /// <summary>
        /// 回答情報を取得します。
        /// </summary>
        public WebResponse Response
        {
            get { return response; }
        }

        /// <summary>
        /// 通信中に発生した例外を取得します。失敗していなければ null です。
        /// </summary>
        public Exception Error
        {
            get { return error; }
        }

        /// <summary>
        /// ユーザー情報を取得及び設定します。
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// このクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="owner">呼び出し元のコントロール</param>
        /// <param name="url">要求するURL</param>
        public AsyncDownloader(Control owner, string url)
        {
            this.owner = owner;
            this.url = url;

            // The buffer lasts as long as the object and collects every chunk, so DownloadStream
            // stays readable after Finished until Dispose is called.
            requestData = new MemoryStream();
        }

        /// <summary>
        /// ダウンロードを開始します。
        /// </summary>
        public void StartDownload()
        {
            // The request is kept in a field because the callbacks and derived classes read it
            // through Request.
            this.request = WebRequest.Create(this.url);
            // OnStart runs before BeginGetResponse so that overrides can still set headers on the
            // request before it is sent.
            this.OnStart();
            // Returns at once; the download continues in ResponseCallback on a thread-pool thread,
            // not on the caller's thread.
            this.request.BeginGetResponse(this.ResponseCallback, this.request);
        }

        /// <summary>
        /// 情報の受け取りを行います。
        /// </summary>
        /// <param name="asyncResult">非同期要求の状態を示す情報</param>
        private void ResponseCallback(IAsyncResult asyncResult)
        {
            try
            {
                // EndGetResponse throws WebException both when the connection fails and when the
                // server answers with an error status code.
                this.response = this.request.EndGetResponse(asyncResult);
            }
            catch (WebException ex)
            {
                // 接続の失敗やエラーの状態コードは、例外を添えて完了を知らせる
                if (ex.Response != null) ex.Response.Close();
                this.error = ex;
                this.OnFinished();
                // No read is started on this path, so Finished is the only event after Start, and
                // Error is non-null when it fires.
                return;
            }
            // Raised only after a response has arrived, before any body bytes are read.
            OnRequestFinished();
            Stream stream = this.response.GetResponseStream();
            // One buffer serves every read; the next BeginRead is issued only after the previous
            // chunk has been copied out of it.
            this.buffer = new byte[bufferSize];
            // The stream itself is passed as the state object, so ReadCallback can end the read
            // and continue the chain without another field.
            stream.BeginRead(this.buffer, 0, bufferSize, this.ReadCallback, stream);
        }

        /// <summary>
        /// 情報の受け取りを継続します。
        /// </summary>
        /// <param name="asyncResult">非同期要求の状態を示す情報</param>
        private void ReadCallback(IAsyncResult asyncResult)
        {
            Stream stream = (Stream)asyncResult.AsyncState;
            int bytesRead;
            try
            {
                // A return value of 0 marks the end of the body.
                bytesRead = stream.EndRead(asyncResult);
            }
            catch (Exception ex) when (ex is IOException || ex is WebException)
            {
                // 受信中に切れたら、例外を添えて完了を知らせる
                this.error = ex;
                // Forcing zero sends a broken transfer into the same branch as a normal end, so
                // Finished still fires once, with Error set and the partial data in
                // DownloadStream.
                bytesRead = 0;
            }
            if (bytesRead > 0)
            {
                // Only bytesRead bytes are copied because a chunk may fill the buffer only partly;
                // for example, a 23000-byte body read as two full chunks ends with a 2520-byte
                // chunk.
                this.requestData.Write(buffer, 0, bytesRead);
                this.OnResponseRecieving(bytesRead);
                // Each callback queues the next read, and the chain ends only in the zero-byte
                // branch below.
                stream.BeginRead(this.buffer, 0, bufferSize, this.ReadCallback, stream);
            }
            else
            {
                // Finished is raised before the stream is closed; handlers read the complete data
                // from DownloadStream.
                this.OnFinished();
                stream.Close();
            }
        }

        /// <summary>
        /// Startイベントを引き起こします。
        /// </summary>
        protected virtual void OnStart()
        {
            // Control.Invoke runs the handler on the owner's UI thread and blocks the calling
            // thread until the handler returns, so handlers can touch controls directly.
            if (this.Start != null) this.owner.Invoke(this.Start, this, new EventArgs());
        }

        /// <summary>
        /// RequestFinishedイベントを引き起こします。
        /// </summary>
        protected virtual void OnRequestFinished()
        {
            if (this.RequestFinished != null) this.owner.Invoke(this.RequestFinished, this, new EventArgs());
        }

        /// <summary>
        /// ResponseRecievingイベントを引き起こします。
        /// </summary>
        protected virtual void OnResponseRecieving(int readSize)
        {
            // readSize is the size of this chunk only.
            if (this.ResponseRecieving != null) this.owner.Invoke(this.ResponseRecieving, this, new RecievingEventArgs(readSize));
        }

        /// <summary>
        /// Finishedイベントを引き起こします。
        /// </summary>
        protected virtual void OnFinished()
        {
            if (this.Finished != null) this.owner.Invoke(this.Finished, this, new EventArgs());
        }
        #region IDisposable メンバ
        
        public void Dispose()
        {
            // Only the memory buffer is released; DownloadStream must not be read after this.
            requestData.Dispose();
        }

        #endregion

    }

    /// <summary>
    /// 検索結果項目
    /// </summary>
    public class SearchResult
    {
        /// <summary>
        /// タイトル
        /// </summary>
        public string Title;
        /// <summary>
        /// リンク
        /// </summary>
        public string Link;
        /// <summary>
        /// 概要もしくは説明部分
        /// </summary>
        public string Summary;

        /// <summary>
        /// A result placed in a list control is displayed by its title.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }

    /// <summary>
    /// WEBページ中のリストを検索するダウンローダ
    /// </summary>
    public class NiceLinkAsyncDownloader : AsyncDownloader
    {
        /// <summary>
        /// アイテムが見つかった時に発生するイベントのデリゲートメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="search">見つかった検索項目</param>
        public delegate void FindSearchItemHandler(object sender, SearchResult search);
        /// <summary>
        /// 検索項目を見つけた時に発生するイベント
        /// </summary>
        public event FindSearchItemHandler FindSearchItem;

        /// <summary>
        /// 検索を行うURLのベース
        /// </summary>
        private string baseUrl;
        /// <summary>
        /// リスト検索を行うパターン
        /// </summary>
        private string matchingPattern;
        /// <summary>
        /// ユーザーエージェント
        /// </summary>
        private string userAgent;
        /// <summary>
        /// ダウンロード状況
        /// </summary>
        private string stateString;
        /// <summary>
        /// リストファイルのエンコーディング
        /// </summary>
        private Encoding encoding;

        #region プロパティ
        /// <summary>
        /// リスト検索時に利用するユーザーエージェントの文字列を取得/設定します。
        /// </summary>
        public string UserAgent
        {
            get { return userAgent; }
            set { userAgent = value; }
        }

        /// <summary>
        /// ダウンロード状況を取得します。
        /// </summary>
        public string StateString
        {
            get { return stateString; }
        }
        #endregion

        /// <summary>
        /// このクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="owner">処理のオーナーとなるコントロール</param>
        /// <param name="searchUrl">リスト検索を行うURL</param>
        /// <param name="baseUrl">リスト検索を行うURLのベース</param>
        /// <param name="searchString">検索文字列</param>
        /// <param name="encoding">リストファイルのエンコーディング</param>
        /// <param name="matchingPattern">リスト検索を行うパターン</param>
        /// <param name="onFindItem">見つかったアイテムを通知するイベントハンドラ</param>
        public NiceLinkAsyncDownloader(Control owner, string searchUrl, string baseUrl, string searchString, Encoding encoding, string matchingPattern, FindSearchItemHandler onFindItem)
            : base(owner, searchUrl.Replace("$search$", Uri.EscapeDataString(searchString)))
        {
            // The base URL was built with $search$ replaced by Uri.EscapeDataString of the query,
            // so a search for "a b" is sent as a%20b.
            this.matchingPattern = matchingPattern;
            this.encoding = encoding;
            this.baseUrl = baseUrl;

            // The handler passed in is subscribed at once; OnFinished calls it through
            // Owner.Invoke for every match.
            this.FindSearchItem += onFindItem;
        }

        protected override void OnStart()
        {
            // The state is set before the Start event so a handler reading StateString sees the
            // new text.
            stateString = "ダウンロードを開始しています";
            base.OnStart();
            // Headers are set here because OnStart runs between request creation and
            // BeginGetResponse; the URL must be HTTP or HTTPS for this cast to give a request.
            HttpWebRequest request = this.Request as HttpWebRequest;
            request.UserAgent = this.UserAgent;
            request.Accept = "text/html";
            request.Headers["Accept-Language"] = "ja";
            // Only deflate-compressed responses are decompressed automatically before their bytes
            // reach DownloadStream.
            request.AutomaticDecompression = DecompressionMethods.Deflate;
            request.Headers["Accept-Charset"] = "utf-8";
        }

        protected override void OnRequestFinished()
        {
            stateString = "リクエスト送信完了";
            base.OnRequestFinished();
        }

        protected override void OnResponseRecieving(int readSize)
        {
            // Shows the running total, the Content-Length or ??? when ContentLength is -1, and the
            // last chunk size; two full reads of a 50000-byte page give 20480/50000 with 10240 in
            // brackets.
            stateString = string.Format("{0}/{1}バイト 読み込み済み({2}バイト 読み込み中)", DownloadStream.Length, (Response.ContentLength == -1) ? "???" : Response.ContentLength.ToString(), readSize);
            base.OnResponseRecieving(readSize);
        }

        protected override void OnFinished()
        {
            // Error covers both a failed request and a broken read; the page is not parsed and no
            // items are reported then.
            if (Error != null)
            {
                stateString = string.Format("受信に失敗しました: {0}", Error.Message);
                base.OnFinished();
                return;
            }

            // The body is decoded in one piece after the last chunk, so a multi-byte character
            // split between two reads is still decoded correctly.
            string result = encoding.GetString(DownloadStream.ToArray());

            Uri baseUri = null;
            // An empty base URL means links are used exactly as matched; otherwise relative links
            // are resolved against it.
            if (baseUrl != "")
            {
                baseUri = new Uri(baseUrl);
            }

            // Singleline lets . cross line breaks so one match can span several HTML lines; the
            // pattern supplies the named groups url, title and summary, and a group that is absent
            // gives an empty string.
            Regex regex = new Regex(matchingPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Matches any tag or a named entity such as &amp;, which are removed, not decoded;
            // numeric entities like &#91; stay because # is not a word character.
            Regex escaper = new Regex(@"(?:<[^>]*>|&\w+;)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            MatchCollection mc = regex.Matches(result);
            if (mc.Count > 0)
            {
                foreach (Match match in mc)
                {
                    SearchResult search = new SearchResult();
                    // new Uri(base, relative) resolves the matched link against the base, and a
                    // matched absolute link replaces the base entirely.
                    if (baseUri != null) search.Link = new Uri(baseUri, match.Groups["url"].Value).AbsoluteUri;
                    else search.Link = match.Groups["url"].Value;

                    search.Title = escaper.Replace(match.Groups["title"].Value, "");
                    search.Summary = escaper.Replace(match.Groups["summary"].Value, "");
                    // Matches are sent to the UI thread one at a time, in document order, before
                    // Finished is raised.
                    Owner.Invoke(this.FindSearchItem, this, search);
                }
                // The state is set before base.OnFinished so Finished handlers read the final
                // text.
                stateString = "受信完了";
            }
            else
            {
                stateString = "アイテムが見つかりませんでした";
            }
            base.OnFinished();
        }
    }
}
