/*
 * A settings dialog for editing two ordered lists, search queries and copy formats, each shown in
 * a list box whose selected item is edited in a property grid. The constructor fills both lists
 * through three callbacks passed to Util.LoadPreference. Add, remove and up/down buttons share
 * handlers, which find their list box through the Tag of the button's parent panel. An
 * Application.Idle handler keeps the buttons' enabled state in step with the selection. OK writes
 * both lists as indented XML beside the executing assembly.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace Belvanor.NiceLink.Dialogs {
  public class SettingDialog : Form {
    /// <summary>
    /// Wraps a QueryAction with an editable title; ToString returns that title so the list box
    /// shows it as the item's text.
    /// </summary>
    public class QueryActionEx : QueryAction {
      private string title;
      public QueryActionEx(string title, string url, string baseHref, string pattern, string encode)
        : base(url, baseHref, pattern, encode) {
        this.title = title;
      }
      [Category("Appearance")]
      [Description("メニュー上に表示される、項目の表題を指定します。")]
      public string Title { get { return title; } set { title = value; } }
      public override string ToString() { return Title; }
    }
    /// <summary>
    /// Wraps a CopyAction with an editable title, used as its list box text in the same way.
    /// </summary>
    public class CopyActionEx : CopyAction {
      private string title;
      public CopyActionEx(string title, string format) : base(format) { this.title = title; }
      [Category("Default")]
      [Description("メニュー上に表示される、項目の表題を指定します。")]
      public string Title { get { return title; } set { title = value; } }
      public override string ToString() { return Title; }
    }

    private System.ComponentModel.IContainer components = null;
    private FlowLayoutPanel cPanelButtons;
    private Button cButtonOK;
    private Button cButtonCancel;
    private Panel cPanelMain;
    private TabControl cTabControl;
    private TabPage cPageQueries;
    private ListBox cListQueryItems;
    private PropertyGrid cPropGridQueries;
    private Splitter cSplitterQueries;
    private Panel cPanelQueries;
    private FlowLayoutPanel cPanelQueriesController;
    private Button cButtonQueriesAddItem;
    private Button cButtonQueriesRemoveItem;
    private Button cButtonQueriesUpItem;
    private Button cButtonQueriesDownItem;
    private TabPage cPageCopyFormats;
    private Panel cPanelCopyFormats;
    private ListBox cListCopyFormatItems;
    private FlowLayoutPanel cPanelCopyFormatsController;
    private Button cButtonCopyFormatsAddItem;
    private Button cButtonCopyFormatsRemoveItem;
    private Button cButtonCopyFormatsUpItem;
    private Button cButtonCopyFormatsDownItem;
    private Splitter cSplitterCopyFormats;
    private PropertyGrid cPropGridCopyFormats;

    public SettingDialog() {
      InitializeComponent();
      // Each controller panel's Tag names the list box its buttons act on, so one handler serves
      // both tabs.
      cPanelQueriesController.Tag = cListQueryItems;
      cPanelCopyFormatsController.Tag = cListCopyFormatItems;
      // The designer sets these Tags to the strings "-1" and "1"; replacing them with boxed ints
      // matters because the up/down handler unboxes with (int), which throws on a string.
      cButtonQueriesUpItem.Tag = cButtonCopyFormatsUpItem.Tag = -1;
      cButtonQueriesDownItem.Tag = cButtonCopyFormatsDownItem.Tag = 1;
      Application.Idle += new EventHandler(idle);
      // The first callback empties both lists; the other two copy each loaded action into a titled
      // wrapper and append it.
      Util.LoadPreference(
        delegate {
          cListQueryItems.Items.Clear();
          cListCopyFormatItems.Items.Clear();
        }, 
        delegate(string title, QueryAction action) {
          cListQueryItems.Items.Add(new QueryActionEx(title, action.URL, action.BaseHref, action.Pattern, action.Encode));
        }, 
        delegate(string title, CopyAction action) {
          cListCopyFormatItems.Items.Add(new CopyActionEx(title, action.Format));
        });
    }

    private void cButtonOK_Click(object sender, EventArgs e) {
      // The path is the assembly path with its extension swapped, e.g. app.exe becomes app.xml;
      // File.CreateText overwrites any existing file.
      using (TextWriter tw = File.CreateText(Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, ".xml"))) {
        XmlTextWriter xw = new XmlTextWriter(tw);
        xw.Formatting = Formatting.Indented;
        xw.WriteStartDocument();
        xw.WriteStartElement("setting");
        xw.WriteStartElement("queryitems");
        foreach (QueryActionEx qa in cListQueryItems.Items) {
          xw.WriteStartElement("query");
          xw.WriteAttributeString("title", qa.Title);
          xw.WriteElementString("url", qa.URL);
          xw.WriteElementString("basehref", qa.BaseHref);
          xw.WriteStartElement("regexPattern");
          // CDATA keeps characters such as < and & in the regex pattern literal in the file.
          xw.WriteCData(qa.Pattern);
          xw.WriteEndElement();
          xw.WriteElementString("encoding", qa.Encode);
          xw.WriteEndElement();
        }
        xw.WriteEndElement();
        xw.WriteStartElement("copyitems");
        foreach (CopyActionEx ca in cListCopyFormatItems.Items) {
          xw.WriteStartElement("copyformat");
          xw.WriteAttributeString("title", ca.Title);
          xw.WriteElementString("format", ca.Format);
          xw.WriteEndElement();
        }
        xw.WriteEndElement();
        xw.WriteEndElement();
        xw.WriteEndDocument();
      }
    }

    /// <summary>
    /// Up needs an item above, so index &gt; 0; down needs one below, so index &lt; count - 1. With
    /// three items and index 2, down is disabled. ANDing with the remove state stops index -1 from
    /// enabling down.
    /// </summary>
    private void idle(object sender, EventArgs e) {
      cButtonQueriesRemoveItem.Enabled = cListQueryItems.SelectedItem != null;
      cButtonQueriesUpItem.Enabled = cListQueryItems.SelectedIndex > 0 && cButtonQueriesRemoveItem.Enabled;
      cButtonQueriesDownItem.Enabled = cListQueryItems.SelectedIndex < cListQueryItems.Items.Count - 1 && cButtonQueriesRemoveItem.Enabled;
      cButtonCopyFormatsRemoveItem.Enabled = cListCopyFormatItems.SelectedItem != null;
      cButtonCopyFormatsUpItem.Enabled = cListCopyFormatItems.SelectedIndex > 0 && cButtonCopyFormatsRemoveItem.Enabled;
      cButtonCopyFormatsDownItem.Enabled = cListCopyFormatItems.SelectedIndex < cListCopyFormatItems.Items.Count - 1 && cButtonCopyFormatsRemoveItem.Enabled;
    }

    private void cListQueryItems_SelectedIndexChanged(object sender, EventArgs e) {
      cPropGridQueries.SelectedObject = cListQueryItems.SelectedItem;
    }

    private void cListCopyFormatItems_SelectedIndexChanged(object sender, EventArgs e) {
      cPropGridCopyFormats.SelectedObject = cListCopyFormatItems.SelectedItem;
    }

    private void cButtonListAddItem_Click(object sender, EventArgs e) {
      Button btn = sender as Button;
      ListBox lst = btn.Parent.Tag as ListBox;
      // Any list other than the query list gets a copy format item; each new item starts with a
      // default title and empty fields.
      object item = lst != cListQueryItems ? (object)new CopyActionEx("コピー", "") : new QueryActionEx("検索クエリ", "", "", "", "");
      // Items.Add returns the new index; selecting it raises SelectedIndexChanged, so the property
      // grid shows the new item.
      lst.SelectedIndex = lst.Items.Add(item);
    }

    private void cButtonListRemoveItem_Click(object sender, EventArgs e) {
      Button btn = sender as Button;
      ListBox lst = btn.Parent.Tag as ListBox;
      if (Dialog.Confirm("削除しますか？")) {
        int i = lst.SelectedIndex;
        lst.Items.RemoveAt(i);
        // Selection stays at the removed index if an item is still there, otherwise moves to the
        // last item. Removing index 2 of three selects index 1; removing the only item sets -1,
        // which clears the selection.
        lst.SelectedIndex = i < lst.Items.Count - 1 ? i : lst.Items.Count - 1;
      }
    }

    private void cButtonListUpDownItem_Click(object sender, EventArgs e) {
      Button btn = sender as Button;
      ListBox lst = btn.Parent.Tag as ListBox;
      object item = lst.SelectedItem;
      // j is the target index; the Idle checks keep it in range when the button is enabled.
      int i = lst.SelectedIndex, j = i + (int)btn.Tag;
      // With A,B,C and B selected, down removes B to give A,C, then inserts at 2 to give A,C,B.
      lst.Items.Remove(item);
      lst.Items.Insert(j, item);
      lst.SelectedIndex = j;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナにより生成されたコード
    private void InitializeComponent() {
      this.cPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
      this.cButtonCancel = new System.Windows.Forms.Button();
      this.cButtonOK = new System.Windows.Forms.Button();
      this.cPanelMain = new System.Windows.Forms.Panel();
      this.cTabControl = new System.Windows.Forms.TabControl();
      this.cPageQueries = new System.Windows.Forms.TabPage();
      this.cPanelQueries = new System.Windows.Forms.Panel();
      this.cListQueryItems = new System.Windows.Forms.ListBox();
      this.cPanelQueriesController = new System.Windows.Forms.FlowLayoutPanel();
      this.cButtonQueriesAddItem = new System.Windows.Forms.Button();
      this.cButtonQueriesRemoveItem = new System.Windows.Forms.Button();
      this.cButtonQueriesUpItem = new System.Windows.Forms.Button();
      this.cButtonQueriesDownItem = new System.Windows.Forms.Button();
      this.cSplitterQueries = new System.Windows.Forms.Splitter();
      this.cPropGridQueries = new System.Windows.Forms.PropertyGrid();
      this.cPageCopyFormats = new System.Windows.Forms.TabPage();
      this.cPanelCopyFormats = new System.Windows.Forms.Panel();
      this.cListCopyFormatItems = new System.Windows.Forms.ListBox();
      this.cPanelCopyFormatsController = new System.Windows.Forms.FlowLayoutPanel();
      this.cButtonCopyFormatsAddItem = new System.Windows.Forms.Button();
      this.cButtonCopyFormatsRemoveItem = new System.Windows.Forms.Button();
      this.cButtonCopyFormatsUpItem = new System.Windows.Forms.Button();
      this.cButtonCopyFormatsDownItem = new System.Windows.Forms.Button();
      this.cSplitterCopyFormats = new System.Windows.Forms.Splitter();
      this.cPropGridCopyFormats = new System.Windows.Forms.PropertyGrid();
      this.cPanelButtons.SuspendLayout();
      this.cPanelMain.SuspendLayout();
      this.cTabControl.SuspendLayout();
      this.cPageQueries.SuspendLayout();
      this.cPanelQueries.SuspendLayout();
      this.cPanelQueriesController.SuspendLayout();
      this.cPageCopyFormats.SuspendLayout();
      this.cPanelCopyFormats.SuspendLayout();
      this.cPanelCopyFormatsController.SuspendLayout();
      this.SuspendLayout();
      // 
      // cPanelButtons
      // 
      this.cPanelButtons.Controls.Add(this.cButtonCancel);
      this.cPanelButtons.Controls.Add(this.cButtonOK);
      this.cPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.cPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
      this.cPanelButtons.Location = new System.Drawing.Point(0, 377);
      this.cPanelButtons.Name = "cPanelButtons";
      this.cPanelButtons.Padding = new System.Windows.Forms.Padding(4);
      this.cPanelButtons.Size = new System.Drawing.Size(294, 36);
      this.cPanelButtons.TabIndex = 1;
      // 
      // cButtonCancel
      // 
      this.cButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cButtonCancel.Location = new System.Drawing.Point(208, 7);
      this.cButtonCancel.Name = "cButtonCancel";
      this.cButtonCancel.Size = new System.Drawing.Size(75, 23);
      this.cButtonCancel.TabIndex = 1;
      this.cButtonCancel.Text = "キャンセル";
      this.cButtonCancel.UseVisualStyleBackColor = true;
      // 
      // cButtonOK
      // 
      this.cButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.cButtonOK.Location = new System.Drawing.Point(127, 7);
      this.cButtonOK.Name = "cButtonOK";
      this.cButtonOK.Size = new System.Drawing.Size(75, 23);
      this.cButtonOK.TabIndex = 0;
      this.cButtonOK.Text = "OK";
      this.cButtonOK.UseVisualStyleBackColor = true;
      this.cButtonOK.Click += new System.EventHandler(this.cButtonOK_Click);
      // 
      // cPanelMain
      // 
      this.cPanelMain.Controls.Add(this.cTabControl);
      this.cPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cPanelMain.Location = new System.Drawing.Point(0, 0);
      this.cPanelMain.Name = "cPanelMain";
      this.cPanelMain.Padding = new System.Windows.Forms.Padding(8);
      this.cPanelMain.Size = new System.Drawing.Size(294, 377);
      this.cPanelMain.TabIndex = 0;
      // 
      // cTabControl
      // 
      this.cTabControl.Controls.Add(this.cPageQueries);
      this.cTabControl.Controls.Add(this.cPageCopyFormats);
      this.cTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cTabControl.Location = new System.Drawing.Point(8, 8);
      this.cTabControl.Name = "cTabControl";
      this.cTabControl.SelectedIndex = 0;
      this.cTabControl.Size = new System.Drawing.Size(278, 361);
      this.cTabControl.TabIndex = 1;
      // 
      // cPageQueries
      // 
      this.cPageQueries.Controls.Add(this.cPanelQueries);
      this.cPageQueries.Controls.Add(this.cSplitterQueries);
      this.cPageQueries.Controls.Add(this.cPropGridQueries);
      this.cPageQueries.Location = new System.Drawing.Point(4, 21);
      this.cPageQueries.Name = "cPageQueries";
      this.cPageQueries.Padding = new System.Windows.Forms.Padding(3);
      this.cPageQueries.Size = new System.Drawing.Size(270, 336);
      this.cPageQueries.TabIndex = 0;
      this.cPageQueries.Text = "検索クエリ";
      this.cPageQueries.UseVisualStyleBackColor = true;
      // 
      // cPanelQueries
      // 
      this.cPanelQueries.Controls.Add(this.cListQueryItems);
      this.cPanelQueries.Controls.Add(this.cPanelQueriesController);
      this.cPanelQueries.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cPanelQueries.Location = new System.Drawing.Point(3, 3);
      this.cPanelQueries.Name = "cPanelQueries";
      this.cPanelQueries.Size = new System.Drawing.Size(264, 182);
      this.cPanelQueries.TabIndex = 0;
      // 
      // cListQueryItems
      // 
      this.cListQueryItems.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cListQueryItems.FormattingEnabled = true;
      this.cListQueryItems.IntegralHeight = false;
      this.cListQueryItems.ItemHeight = 12;
      this.cListQueryItems.Location = new System.Drawing.Point(0, 0);
      this.cListQueryItems.Name = "cListQueryItems";
      this.cListQueryItems.Size = new System.Drawing.Size(264, 151);
      this.cListQueryItems.TabIndex = 0;
      this.cListQueryItems.SelectedIndexChanged += new System.EventHandler(this.cListQueryItems_SelectedIndexChanged);
      // 
      // cPanelQueriesController
      // 
      this.cPanelQueriesController.Controls.Add(this.cButtonQueriesAddItem);
      this.cPanelQueriesController.Controls.Add(this.cButtonQueriesRemoveItem);
      this.cPanelQueriesController.Controls.Add(this.cButtonQueriesUpItem);
      this.cPanelQueriesController.Controls.Add(this.cButtonQueriesDownItem);
      this.cPanelQueriesController.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.cPanelQueriesController.Location = new System.Drawing.Point(0, 151);
      this.cPanelQueriesController.Name = "cPanelQueriesController";
      this.cPanelQueriesController.Size = new System.Drawing.Size(264, 31);
      this.cPanelQueriesController.TabIndex = 3;
      // 
      // cButtonQueriesAddItem
      // 
      this.cButtonQueriesAddItem.Location = new System.Drawing.Point(3, 3);
      this.cButtonQueriesAddItem.Name = "cButtonQueriesAddItem";
      this.cButtonQueriesAddItem.Size = new System.Drawing.Size(75, 23);
      this.cButtonQueriesAddItem.TabIndex = 0;
      this.cButtonQueriesAddItem.Text = "追加(&A)";
      this.cButtonQueriesAddItem.UseVisualStyleBackColor = true;
      this.cButtonQueriesAddItem.Click += new System.EventHandler(this.cButtonListAddItem_Click);
      // 
      // cButtonQueriesRemoveItem
      // 
      this.cButtonQueriesRemoveItem.Location = new System.Drawing.Point(84, 3);
      this.cButtonQueriesRemoveItem.Name = "cButtonQueriesRemoveItem";
      this.cButtonQueriesRemoveItem.Size = new System.Drawing.Size(75, 23);
      this.cButtonQueriesRemoveItem.TabIndex = 1;
      this.cButtonQueriesRemoveItem.Text = "削除(&R)";
      this.cButtonQueriesRemoveItem.UseVisualStyleBackColor = true;
      this.cButtonQueriesRemoveItem.Click += new System.EventHandler(this.cButtonListRemoveItem_Click);
      // 
      // cButtonQueriesUpItem
      // 
      this.cButtonQueriesUpItem.Location = new System.Drawing.Point(165, 3);
      this.cButtonQueriesUpItem.Name = "cButtonQueriesUpItem";
      this.cButtonQueriesUpItem.Size = new System.Drawing.Size(44, 23);
      this.cButtonQueriesUpItem.TabIndex = 2;
      this.cButtonQueriesUpItem.Tag = "-1";
      this.cButtonQueriesUpItem.Text = "↑(&U)";
      this.cButtonQueriesUpItem.UseVisualStyleBackColor = true;
      this.cButtonQueriesUpItem.Click += new System.EventHandler(this.cButtonListUpDownItem_Click);
      // 
      // cButtonQueriesDownItem
      // 
      this.cButtonQueriesDownItem.Location = new System.Drawing.Point(215, 3);
      this.cButtonQueriesDownItem.Name = "cButtonQueriesDownItem";
      this.cButtonQueriesDownItem.Size = new System.Drawing.Size(42, 23);
      this.cButtonQueriesDownItem.TabIndex = 3;
      this.cButtonQueriesDownItem.Tag = "1";
      this.cButtonQueriesDownItem.Text = "↓(&D)";
      this.cButtonQueriesDownItem.UseVisualStyleBackColor = true;
      this.cButtonQueriesDownItem.Click += new System.EventHandler(this.cButtonListUpDownItem_Click);
      // 
      // cSplitterQueries
      // 
      this.cSplitterQueries.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.cSplitterQueries.Location = new System.Drawing.Point(3, 185);
      this.cSplitterQueries.Name = "cSplitterQueries";
      this.cSplitterQueries.Size = new System.Drawing.Size(264, 3);
      this.cSplitterQueries.TabIndex = 1;
      this.cSplitterQueries.TabStop = false;
      // 
      // cPropGridQueries
      // 
      this.cPropGridQueries.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.cPropGridQueries.Location = new System.Drawing.Point(3, 188);
      this.cPropGridQueries.Name = "cPropGridQueries";
      this.cPropGridQueries.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
      this.cPropGridQueries.Size = new System.Drawing.Size(264, 145);
      this.cPropGridQueries.TabIndex = 2;
      this.cPropGridQueries.ToolbarVisible = false;
      // 
      // cPageCopyFormats
      // 
      this.cPageCopyFormats.Controls.Add(this.cPanelCopyFormats);
      this.cPageCopyFormats.Controls.Add(this.cSplitterCopyFormats);
      this.cPageCopyFormats.Controls.Add(this.cPropGridCopyFormats);
      this.cPageCopyFormats.Location = new System.Drawing.Point(4, 21);
      this.cPageCopyFormats.Name = "cPageCopyFormats";
      this.cPageCopyFormats.Padding = new System.Windows.Forms.Padding(3);
      this.cPageCopyFormats.Size = new System.Drawing.Size(270, 336);
      this.cPageCopyFormats.TabIndex = 1;
      this.cPageCopyFormats.Text = "コピー書式";
      this.cPageCopyFormats.UseVisualStyleBackColor = true;
      // 
      // cPanelCopyFormats
      // 
      this.cPanelCopyFormats.Controls.Add(this.cListCopyFormatItems);
      this.cPanelCopyFormats.Controls.Add(this.cPanelCopyFormatsController);
      this.cPanelCopyFormats.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cPanelCopyFormats.Location = new System.Drawing.Point(3, 3);
      this.cPanelCopyFormats.Name = "cPanelCopyFormats";
      this.cPanelCopyFormats.Size = new System.Drawing.Size(264, 182);
      this.cPanelCopyFormats.TabIndex = 0;
      // 
      // cListCopyFormatItems
      // 
      this.cListCopyFormatItems.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cListCopyFormatItems.FormattingEnabled = true;
      this.cListCopyFormatItems.IntegralHeight = false;
      this.cListCopyFormatItems.ItemHeight = 12;
      this.cListCopyFormatItems.Location = new System.Drawing.Point(0, 0);
      this.cListCopyFormatItems.Name = "cListCopyFormatItems";
      this.cListCopyFormatItems.Size = new System.Drawing.Size(264, 151);
      this.cListCopyFormatItems.TabIndex = 1;
      this.cListCopyFormatItems.SelectedIndexChanged += new System.EventHandler(this.cListCopyFormatItems_SelectedIndexChanged);
      // 
      // cPanelCopyFormatsController
      // 
      this.cPanelCopyFormatsController.Controls.Add(this.cButtonCopyFormatsAddItem);
      this.cPanelCopyFormatsController.Controls.Add(this.cButtonCopyFormatsRemoveItem);
      this.cPanelCopyFormatsController.Controls.Add(this.cButtonCopyFormatsUpItem);
      this.cPanelCopyFormatsController.Controls.Add(this.cButtonCopyFormatsDownItem);
      this.cPanelCopyFormatsController.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.cPanelCopyFormatsController.Location = new System.Drawing.Point(0, 151);
      this.cPanelCopyFormatsController.Name = "cPanelCopyFormatsController";
      this.cPanelCopyFormatsController.Size = new System.Drawing.Size(264, 31);
      this.cPanelCopyFormatsController.TabIndex = 4;
      // 
      // cButtonCopyFormatsAddItem
      // 
      this.cButtonCopyFormatsAddItem.Location = new System.Drawing.Point(3, 3);
      this.cButtonCopyFormatsAddItem.Name = "cButtonCopyFormatsAddItem";
      this.cButtonCopyFormatsAddItem.Size = new System.Drawing.Size(75, 23);
      this.cButtonCopyFormatsAddItem.TabIndex = 0;
      this.cButtonCopyFormatsAddItem.Text = "追加(&A)";
      this.cButtonCopyFormatsAddItem.UseVisualStyleBackColor = true;
      this.cButtonCopyFormatsAddItem.Click += new System.EventHandler(this.cButtonListAddItem_Click);
      // 
      // cButtonCopyFormatsRemoveItem
      // 
      this.cButtonCopyFormatsRemoveItem.Location = new System.Drawing.Point(84, 3);
      this.cButtonCopyFormatsRemoveItem.Name = "cButtonCopyFormatsRemoveItem";
      this.cButtonCopyFormatsRemoveItem.Size = new System.Drawing.Size(75, 23);
      this.cButtonCopyFormatsRemoveItem.TabIndex = 1;
      this.cButtonCopyFormatsRemoveItem.Text = "削除(&R)";
      this.cButtonCopyFormatsRemoveItem.UseVisualStyleBackColor = true;
      this.cButtonCopyFormatsRemoveItem.Click += new System.EventHandler(this.cButtonListRemoveItem_Click);
      // 
      // cButtonCopyFormatsUpItem
      // 
      this.cButtonCopyFormatsUpItem.Location = new System.Drawing.Point(165, 3);
      this.cButtonCopyFormatsUpItem.Name = "cButtonCopyFormatsUpItem";
      this.cButtonCopyFormatsUpItem.Size = new System.Drawing.Size(44, 23);
      this.cButtonCopyFormatsUpItem.TabIndex = 2;
      this.cButtonCopyFormatsUpItem.Tag = "-1";
      this.cButtonCopyFormatsUpItem.Text = "↑(&U)";
      this.cButtonCopyFormatsUpItem.UseVisualStyleBackColor = true;
      this.cButtonCopyFormatsUpItem.Click += new System.EventHandler(this.cButtonListUpDownItem_Click);
      // 
      // cButtonCopyFormatsDownItem
      // 
      this.cButtonCopyFormatsDownItem.Location = new System.Drawing.Point(215, 3);
      this.cButtonCopyFormatsDownItem.Name = "cButtonCopyFormatsDownItem";
      this.cButtonCopyFormatsDownItem.Size = new System.Drawing.Size(42, 23);
      this.cButtonCopyFormatsDownItem.TabIndex = 3;
      this.cButtonCopyFormatsDownItem.Tag = "1";
      this.cButtonCopyFormatsDownItem.Text = "↓(&D)";
      this.cButtonCopyFormatsDownItem.UseVisualStyleBackColor = true;
      this.cButtonCopyFormatsDownItem.Click += new System.EventHandler(this.cButtonListUpDownItem_Click);
      // 
      // cSplitterCopyFormats
      // 
      this.cSplitterCopyFormats.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.cSplitterCopyFormats.Location = new System.Drawing.Point(3, 185);
      this.cSplitterCopyFormats.Name = "cSplitterCopyFormats";
      this.cSplitterCopyFormats.Size = new System.Drawing.Size(264, 3);
      this.cSplitterCopyFormats.TabIndex = 1;
      this.cSplitterCopyFormats.TabStop = false;
      // 
      // cPropGridCopyFormats
      // 
      this.cPropGridCopyFormats.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.cPropGridCopyFormats.Location = new System.Drawing.Point(3, 188);
      this.cPropGridCopyFormats.Name = "cPropGridCopyFormats";
      this.cPropGridCopyFormats.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
      this.cPropGridCopyFormats.Size = new System.Drawing.Size(264, 145);
      this.cPropGridCopyFormats.TabIndex = 2;
      this.cPropGridCopyFormats.ToolbarVisible = false;
      // 
      // SettingDialog
      // 
      this.AcceptButton = this.cButtonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cButtonCancel;
      this.ClientSize = new System.Drawing.Size(294, 413);
      this.Controls.Add(this.cPanelMain);
      this.Controls.Add(this.cPanelButtons);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MinimumSize = new System.Drawing.Size(300, 27);
      this.Name = "SettingDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "設定";
      this.cPanelButtons.ResumeLayout(false);
      this.cPanelMain.ResumeLayout(false);
      this.cTabControl.ResumeLayout(false);
      this.cPageQueries.ResumeLayout(false);
      this.cPanelQueries.ResumeLayout(false);
      this.cPanelQueriesController.ResumeLayout(false);
      this.cPageCopyFormats.ResumeLayout(false);
      this.cPanelCopyFormats.ResumeLayout(false);
      this.cPanelCopyFormatsController.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
