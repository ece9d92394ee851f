/*
 * Unit tests for the Belvanor helper library: input dialogs driven through Ui.Drive, the TreeIni
 * XML settings store, XmlConfiguration, path helpers, conversions and file loading. Each test
 * instance works in its own random temp directory, which Dispose deletes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Belvanor;
using Belvanor.Dialogs;
using Belvanor.Text;
using Belvanor.Xml;
using Xunit;

public class UtilTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public UtilTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    // 禁止文字列を入力すると OK が押せず、許された入力で OK すると入力が返る
    static string inputWithBanStrings(BanStringMode mode, string banned, string allowed)
    {
        string text = "";
        // The banned list is {"ab"}. The dialog must keep OK disabled for the banned text and
        // enable it for the allowed text, and the accepted text comes back through ref.
        Assert.True(Ui.Drive(() => Dialog.InputQuery("入力", new[] { "ab" }, mode, ref text), dialog => {
            TextBox input = Ui.Find<TextBox>(dialog, "inputText");
            Button ok = Ui.Find<Button>(dialog, "okButton");
            input.Text = banned;
            Assert.False(ok.Enabled);
            input.Text = allowed;
            Assert.True(ok.Enabled);
            ok.PerformClick();
        }));
        return text;
    }

    [Fact]
    public void InputQueryBansStringsByMode()
    {
        // forward bans only text that starts with "ab": "abc" is rejected and "xab" passes.
        Assert.Equal("xab", inputWithBanStrings(BanStringMode.forward, "abc", "xab"));
        // contain bans "ab" anywhere: "xab" is rejected and "a-b" passes.
        Assert.Equal("a-b", inputWithBanStrings(BanStringMode.contain, "xab", "a-b"));
    }

    [Fact]
    public void ComboAndCheckDialogsReturnTheChoice()
    {
        Assert.Equal("b", Ui.Drive(() => Dialog.InputBoxCombo("選択", new[] { "a", "b" }, true, "a"), dialog => {
            ComboBox input = Ui.Find<ComboBox>(dialog, "inputText");
            Assert.Equal(ComboBoxStyle.DropDownList, input.DropDownStyle);
            input.SelectedIndex = 1;
            Ui.Find<Button>(dialog, "okButton").PerformClick();
        }));
        // Cancel returns the default "def", not the edited text.
        Assert.Equal("def", Ui.Drive(() => Dialog.InputBox("入力", "def"), dialog => {
            Ui.Find<TextBox>(dialog, "inputText").Text = "changed";
            Ui.Find<Button>(dialog, "cancelButton").PerformClick();
        }));
        bool check = false;
        // OK returns true and writes the checkbox state back through check.
        Assert.True(Ui.Drive(() => Dialog.ConfirmWithCheck("確認", "チェック", ref check), dialog => {
            Ui.Find<CheckBox>(dialog, "boolVal").Checked = true;
            Ui.Find<Button>(dialog, "okButton").PerformClick();
        }));
        Assert.True(check);
    }

    [Fact]
    public void TreeIniWritesAndReadsBackTypedValues()
    {
        string file = Path.Combine(dir, "setting.xml");
        TreeIni ini = new TreeIni(file, true);
        ini.Write("/window/width", 640);
        // A path without a leading slash is relative to the current path "/", so it is read back
        // as /window/title.
        ini.Write("window/title", "題名");
        ini.Write("/flags/on", true);
        ini.Write("/ratio", 0.25);
        ini.Write("/mode", BanStringMode.contain);
        // The second instance reads only what UpdateFile has written to disk.
        ini.UpdateFile();

        TreeIni back = new TreeIni(file);
        Assert.Equal(640, back.Read("/window/width", 0));
        Assert.Equal("題名", back.Read("/window/title", ""));
        Assert.True(back.Read("/flags/on", false));
        Assert.Equal(0.25, back.Read("/ratio", 0.0));
        Assert.Equal(BanStringMode.contain, back.Read("/mode", BanStringMode.forward));

        Assert.Equal(7, back.Read("/none", 7));
        // "題名" can't be read as an int, so the default 3 is returned; the default's type decides
        // how the value is parsed.
        Assert.Equal(3, back.Read("/window/title", 3));
        Assert.Equal("def", back.Read("/none", "def"));
        Assert.Equal(BanStringMode.forward, back.Read("/nomode", BanStringMode.forward));
    }

    [Fact]
    public void TreeIniChangesCurrentPath()
    {
        TreeIni ini = new TreeIni(Path.Combine(dir, "current.xml"), true);
        Assert.Equal("/", ini.CurrentPath);
        ini.Write("/a/b/c", "abc");
        ini.ChangeCurrent("/a/");
        Assert.Equal("/a/", ini.CurrentPath);
        // A relative argument is appended to the current path, and a leading slash starts again
        // from the root.
        ini.ChangeCurrent("b/");
        Assert.Equal("/a/b/", ini.CurrentPath);
        Assert.Equal("abc", ini.Read("c", ""));
        ini.ChangeCurrent("/");
        Assert.Equal("abc", ini.Read("a/b/c", ""));
    }

    [Fact]
    public void XmlConfigurationReadsTextNodesAndListViews()
    {
        string file = Path.Combine(dir, "nodes.xml");
        File.WriteAllText(file, "<setting><name>abc</name><code><![CDATA[<x>]]></code></setting>");
        // CDATA content comes back unescaped, and a path with no node gives "".
        Assert.Equal(new[] { "abc", "<x>", "" }, XmlConfiguration.GetTextNodeCollection(file, "/setting/name", "/setting/code", "/setting/none"));

        ListView source = new ListView();
        source.Columns.Add("name");
        source.Columns.Add("value");
        source.Items.Add(new ListViewItem(new[] { "a", "1" }));
        source.Items.Add(new ListViewItem(new[] { "b", "2" }));
        XmlDocument doc = new XmlDocument();
        XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("rows"));
        XmlConfiguration.GetListView(root, source, "name");
        // Each row becomes an item element with one child per column, named after the column
        // header text.
        Assert.Equal("<rows><item><name>a</name><value>1</value></item><item><name>b</name><value>2</value></item></rows>", root.OuterXml);

        ListView copy = new ListView();
        // The target ListView has no columns, yet both subitems of each row are restored.
        XmlConfiguration.SetListView(root, copy);
        Assert.Equal(new[] { "a|1", "b|2" }, copy.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "|" + i.SubItems[1].Text));
    }

    [Fact]
    public void PathUtilsMakesRelativeAndAbsolutePaths()
    {
        // A base without a trailing backslash is still treated as a directory, so the path goes up
        // one level from b.
        Assert.Equal(@"..\c\d.txt", PathUtils.GetRelativePath(@"C:\a\b", @"C:\a\c\d.txt"));
        Assert.Equal(@".\d.txt", PathUtils.GetRelativePath(@"C:\a\", @"C:\a\d.txt"));
        // When the drives differ, no relative path exists and the target comes back unchanged.
        Assert.Equal(@"D:\x", PathUtils.GetRelativePath(@"C:\a", @"D:\x"));
        Assert.Equal(Path.Combine(dir, "b", "c.txt"), PathUtils.GetAbsolutePath(dir, "b/c.txt"));
        // AddPathDelim adds nothing when the separator is already there.
        Assert.Equal(PathUtils.AddPathDelim(dir), PathUtils.AddPathDelim(PathUtils.AddPathDelim(dir)));
    }

    [Fact]
    public void FormatsAndConversions()
    {
        // Worked example: 123456 ms is 0 h, 2 min, 3 s and 456 ms.
        Assert.Equal("0:2:3(456)", Formatter.TimesTo("{0}:{1}:{2}({3})", 123456));
        Assert.Equal(12, TypeUtils.StrToIntDef("12", 5));
        Assert.Equal(5, TypeUtils.StrToIntDef("x", 5));
        Assert.Equal(1.5, TypeUtils.StrToFloatDef("x", 1.5));
        // Index 1 maps to the second enum member, contain.
        Assert.Equal(BanStringMode.contain, TypeUtils.IndexToEnum(1, typeof(BanStringMode)));

        StackXPath path = new StackXPath();
        path.Push("setting");
        path.Push("item");
        // Pushed names are joined with "/" and given a leading slash.
        Assert.Equal("/setting/item", path.ToString());
    }

    [Fact]
    public void FileLoaderReadsTextAndImages()
    {
        string text = Path.Combine(dir, "a.txt");
        File.WriteAllText(text, "テキスト");
        Assert.Equal("テキスト", FileLoader.TextFile(text, System.Text.Encoding.UTF8));

        string image = Path.Combine(dir, "a.png");
        using (Bitmap bitmap = new Bitmap(3, 2))
        {
            bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
        }
        using (Image loaded = FileLoader.ImageFile(image))
        {
            // The loaded image keeps the saved 3×2 size.
            Assert.Equal(new Size(3, 2), loaded.Size);
        }
    }
}
