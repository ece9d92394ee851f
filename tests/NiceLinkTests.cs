/*
 * Exercises the link-search main form end to end against a local HTTP server. The constructor
 * starts an HttpListener on a free loopback port, writes a settings file whose single query points
 * at that server, and deletes the history file. Dispose undoes all three. serve answers every
 * request with the current page and statusCode fields and records the raw URL, so a test can
 * change those fields between searches. The helpers drive the form: search types a query, clicks
 * the first query menu item and waits until the result list is enabled again. Parallel runs are
 * disabled because every test rewrites the same settings and history files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Belvanor.NiceLink;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NiceLinkTests : IDisposable
{
    // Util.LoadPreference と SettingDialog が使う設定ファイル、MainForm が使う履歴ファイル
    static readonly string settingsFile = Path.ChangeExtension(typeof(MainForm).Assembly.Location, ".xml");
    static readonly string historyFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "queryhistory.txt");

    /// <summary>
    /// Uses named groups url, title and summary, and lazy matches so that each li element becomes
    /// its own match.
    /// </summary>
    const string pattern = "<li><a href=\"(?<url>[^\"]*)\">(?<title>.*?)</a>(?<summary>.*?)</li>";
    /// <summary>
    /// The first item has a relative href and a title containing markup and an entity; the second
    /// has a root-relative href and an empty summary, which is what the resolution and summary
    /// assertions rely on.
    /// </summary>
    const string twoItems = "<ul><li><a href=\"a.html\"><b>Alpha</b> &amp; co</a>first summary</li><li><a href=\"/b.html\">Beta</a></li>";

    readonly HttpListener listener = new HttpListener();
    readonly string server;
    /// <summary>
    /// These fields are read by serve on the listener's thread, so a test's change takes effect on
    /// the next request.
    /// </summary>
    string page = twoItems;
    int statusCode = 200;
    string requested;

    public NiceLinkTests()
    {
        // Binding to port 0 makes the OS choose a free port; the probe is stopped at once so that
        // the HttpListener prefix can use that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(server);
        listener.Start();
        // Starts the accept loop; serve re-arms it for every later request.
        listener.BeginGetContext(serve, null);

        File.Delete(historyFile);
        // The pattern goes inside CDATA so its quotes and angle brackets need no escaping. The
        // copy format combines $bltitle$, $url$, $br$ and $tlsearch$, whose expansion
        // CopyPutsExpandedFormatOnClipboard checks.
        File.WriteAllText(settingsFile,
            "<?xml version=\"1.0\"?><setting><queryitems>"
            + "<query title=\"Test\"><url>" + server + "find?q=$search$</url><basehref>" + server + "docs/</basehref>"
            + "<regexPattern><![CDATA[" + pattern + "]]></regexPattern><encoding>utf-8</encoding></query>"
            + "</queryitems><copyitems>"
            + "<copyformat title=\"Link\"><format>[$bltitle$]($url$)$br$$tlsearch$</format></copyformat>"
            + "</copyitems></setting>");
    }

    public void Dispose()
    {
        // Closing completes the pending BeginGetContext, so serve's EndGetContext throws and serve
        // returns without re-arming.
        listener.Close();
        File.Delete(settingsFile);
        File.Delete(historyFile);
    }

    void serve(IAsyncResult ar)
    {
        HttpListenerContext context;
        try { context = listener.EndGetContext(ar); } catch (Exception) { return; }
        // Re-armed before the response is written, so the next request can be accepted while this
        // one is answered.
        listener.BeginGetContext(serve, null);
        requested = context.Request.RawUrl;
        context.Response.StatusCode = statusCode;
        byte[] body = Encoding.UTF8.GetBytes(page);
        // deflate を求められたら圧縮して返す
        if ((context.Request.Headers["Accept-Encoding"] ?? "").Contains("deflate"))
        {
            MemoryStream compressed = new MemoryStream();
            // Disposing the DeflateStream flushes the final block before ToArray, and
            // MemoryStream.ToArray still works after its stream is closed.
            using (DeflateStream deflate = new DeflateStream(compressed, CompressionMode.Compress)) deflate.Write(body, 0, body.Length);
            body = compressed.ToArray();
            context.Response.AddHeader("Content-Encoding", "deflate");
        }
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    static MainForm showMainForm()
    {
        MainForm form = new MainForm();
        form.Show();
        // Lets the form's show and load handlers run before callers make assertions.
        Application.DoEvents();
        return form;
    }

    static ToolStripMenuItem menu(MainForm form, string name)
    {
        ToolStripItemCollection items = Ui.Find<MenuStrip>(form, "cMenuStrip").Items;
        // Top-level items are looked up first; a name not found there, where the indexer returns
        // null, is looked for in the cMenuItemToolMenus submenu.
        return (ToolStripMenuItem)(items[name] ?? ((ToolStripMenuItem)items["cMenuItemToolMenus"]).DropDownItems[name]);
    }

    static string status(MainForm form)
    {
        return Ui.Find<StatusStrip>(form, "cStatusBar").Items["cSBLabelStatus"].Text;
    }

    // 入力欄に文字を入れ、最初の検索クエリのメニューで検索して、終わるまで待つ
    static List<string> search(MainForm form, string query)
    {
        // Every change to the status text is recorded, so transient messages such as the
        // receive-complete text stay visible even after later text replaces them.
        List<string> statuses = new List<string>();
        ToolStripItem label = Ui.Find<StatusStrip>(form, "cStatusBar").Items["cSBLabelStatus"];
        EventHandler record = delegate { statuses.Add(label.Text); };
        label.TextChanged += record;
        Ui.Find<ComboBox>(form, "cComboInputText").Text = query;
        ToolStripMenuItem queries = menu(form, "cMenuItemQueryMenus");
        // Waits until the query menu becomes enabled once text has been entered.
        Ui.Pump(() => queries.Enabled);
        queries.DropDownItems[0].PerformClick();
        // An enabled result list is the signal that the search has finished. Pump gives up
        // silently after 10 seconds, and the assertions that follow then fail.
        Ui.Pump(() => Ui.Find<ListBox>(form, "cListResults").Enabled);
        label.TextChanged -= record;
        return statuses;
    }

    [Fact]
    public void StartBuildsMenusFromSettingsFile()
    {
        using (MainForm form = showMainForm())
        {
            Assert.Equal(16, form.Icon.Width);
            Assert.Equal(new[] { "Test" }, menu(form, "cMenuItemQueryMenus").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(new[] { "Link" }, menu(form, "cMenuItemCopyMenus").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        }
    }

    [Fact]
    public void SearchFillsResultsFromThePage()
    {
        using (MainForm form = showMainForm())
        {
            // With no input text the query menu is expected to be disabled.
            Ui.Pump(() => !menu(form, "cMenuItemQueryMenus").Enabled);
            Assert.False(menu(form, "cMenuItemQueryMenus").Enabled);

            List<string> statuses = search(form, "a&b #c");

            // Worked example: "a&b #c" must reach the server as a%26b%20%23c, so that the & and #
            // don't cut the query string short.
            Assert.Equal("/find?q=a%26b%20%23c", requested);
            Assert.Contains("受信完了", statuses);
            ListBox results = Ui.Find<ListBox>(form, "cListResults");
            SearchResult[] found = results.Items.Cast<SearchResult>().ToArray();
            // Tags and the &amp; entity are removed from the title, which leaves two spaces
            // between "Alpha" and "co".
            Assert.Equal(new[] { "Alpha  co", "Beta" }, found.Select(r => r.Title));
            // "a.html" is resolved against the basehref server + "docs/", while "/b.html" is
            // resolved against the server root.
            Assert.Equal(new[] { server + "docs/a.html", server + "b.html" }, found.Select(r => r.Link));
            Assert.Equal(new[] { "first summary", "" }, found.Select(r => r.Summary));
            // The search text becomes the newest entry in the history combo.
            Assert.Equal("a&b #c", Ui.Find<ComboBox>(form, "cComboInputText").Items[0]);

            // A page with no li elements gives no matches, so the list empties and the not-found
            // status is shown.
            page = "<p>nothing</p>";
            search(form, "none");
            Assert.Empty(results.Items);
            Assert.Equal("アイテムが見つかりませんでした", status(form));

            statusCode = 404;
            search(form, "missing");
            // On an HTTP error the list must still be re-enabled; otherwise search would only
            // return after its timeout.
            Assert.True(Ui.Find<ListBox>(form, "cListResults").Enabled);
            Assert.StartsWith("受信に失敗しました", status(form));

            // 本文の途中で接続が切られたとき
            TcpListener cut = new TcpListener(IPAddress.Loopback, 0);
            cut.Start();
            cut.BeginAcceptSocket(ar => {
                using (Socket socket = cut.EndAcceptSocket(ar))
                {
                    socket.Receive(new byte[4096]);
                    socket.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1000\r\n\r\n<li>"));
                    Thread.Sleep(200);
                    socket.LingerState = new LingerOption(true, 0);
                }
            }, null);
            ((QueryAction)menu(form, "cMenuItemQueryMenus").DropDownItems[0].Tag).URL = "http://127.0.0.1:" + ((IPEndPoint)cut.LocalEndpoint).Port + "/";
            search(form, "cut");
            cut.Stop();
            Assert.StartsWith("受信に失敗しました", status(form));
        }
    }

    [Fact]
    public void SelectingResultShowsItsSummary()
    {
        using (MainForm form = showMainForm())
        {
            search(form, "x");
            ListBox results = Ui.Find<ListBox>(form, "cListResults");
            // Right after the search the first result's summary is expected in the status bar.
            Assert.Equal("first summary", status(form));
            results.SelectedIndex = 1;
            // A result with an empty summary shows a fallback message instead.
            Assert.Equal("サマリはありません", status(form));
        }
    }

    [Fact]
    public void CopyPutsExpandedFormatOnClipboard()
    {
        using (MainForm form = showMainForm())
        {
            // The query contains angle brackets so the copy test can check that $tlsearch$ is
            // HTML-escaped.
            search(form, "<q>");
            Ui.Find<ListBox>(form, "cListResults").SelectedIndex = 1;
            Ui.Pump(() => menu(form, "cMenuItemCopyMenus").Enabled);
            menu(form, "cMenuItemCopyMenus").DropDownItems[0].PerformClick();
            // Worked example: selecting Beta gives "[Beta](" + server + "b.html)", then $br$ as
            // CRLF, then the escaped query "&lt;q&gt;".
            Assert.Equal("[Beta](" + server + "b.html)\r\n&lt;q&gt;", Clipboard.GetText());
        }
    }

    [Fact]
    public void SettingsDialogWritesFileAndRebuildsMenus()
    {
        using (MainForm form = showMainForm())
        {
            // Each step runs on its own timer tick. A query is added and moved above Test. Then a
            // copy format is added, Link is selected and moved down so the new format comes first,
            // and OK saves.
            Ui.Drive(() => { menu(form, "cMenuItemOptions").PerformClick(); return true; },
                dialog => {
                    Assert.Equal(new[] { "Test" }, Ui.Find<ListBox>(dialog, "cListQueryItems").Items.Cast<object>().Select(i => i.ToString()));
                    Ui.Find<Button>(dialog, "cButtonQueriesAddItem").PerformClick();
                },
                dialog => {
                    Ui.Find<Button>(dialog, "cButtonQueriesUpItem").PerformClick();
                    Ui.Find<TabControl>(dialog, "cTabControl").SelectedIndex = 1;
                },
                dialog => Ui.Find<Button>(dialog, "cButtonCopyFormatsAddItem").PerformClick(),
                dialog => Ui.Find<ListBox>(dialog, "cListCopyFormatItems").SelectedIndex = 0,
                dialog => Ui.Find<Button>(dialog, "cButtonCopyFormatsDownItem").PerformClick(),
                dialog => Ui.Find<Button>(dialog, "cButtonOK").PerformClick());
            Assert.Equal(new[] { "検索クエリ", "Test" }, menu(form, "cMenuItemQueryMenus").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(new[] { "コピー", "Link" }, menu(form, "cMenuItemCopyMenus").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            // The saved file must keep the regex inside CDATA, unchanged.
            Assert.Contains("<![CDATA[" + pattern + "]]>", File.ReadAllText(settingsFile));
        }
    }

    [Fact]
    public void HistoryIsSavedOnCloseAndLoadedOnStart()
    {
        // Starts from a full history of q0 to q19.
        File.WriteAllLines(historyFile, Enumerable.Range(0, 20).Select(i => "q" + i));
        // Worked example: searching q5 moves it to the front, and searching "new" pushes it down
        // to second place. The list stays at 20 entries, so q19 is dropped.
        List<string> expected = new[] { "new", "q5" }.Concat(Enumerable.Range(0, 19).Where(i => i != 5).Select(i => "q" + i)).ToList();
        using (MainForm form = showMainForm())
        {
            search(form, "q5");
            search(form, "new");
            Assert.Equal(expected, Ui.Find<ComboBox>(form, "cComboInputText").Items.Cast<string>());
            // Closing the form is what writes the history file; the second form then checks that
            // the file is loaded back unchanged.
            form.Close();
        }
        Assert.Equal(expected, File.ReadAllLines(historyFile));
        using (MainForm form = showMainForm())
        {
            Assert.Equal(expected, Ui.Find<ComboBox>(form, "cComboInputText").Items.Cast<string>());
        }
    }
}
