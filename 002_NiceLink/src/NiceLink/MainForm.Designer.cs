namespace Belvanor.NiceLink
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip cContextMenuStrip;
		private System.Windows.Forms.ComboBox cComboInputText;
		private System.Windows.Forms.MenuStrip cMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemQueryMenus;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemToolMenus;
		private System.Windows.Forms.ListBox cListResults;
		private System.Windows.Forms.StatusStrip cStatusBar;
		private System.Windows.Forms.ToolStripStatusLabel cSBLabelStatus;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemCopyMenus;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemOpenPage;
		private System.Windows.Forms.ToolStripMenuItem cMenuItemOptions;
		
		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows フォーム デザイナで生成されたコード
		
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.cContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cComboInputText = new System.Windows.Forms.ComboBox();
			this.cMenuStrip = new System.Windows.Forms.MenuStrip();
			this.cMenuItemQueryMenus = new System.Windows.Forms.ToolStripMenuItem();
			this.cMenuItemCopyMenus = new System.Windows.Forms.ToolStripMenuItem();
			this.cMenuItemToolMenus = new System.Windows.Forms.ToolStripMenuItem();
			this.cMenuItemOpenPage = new System.Windows.Forms.ToolStripMenuItem();
			this.cMenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.cListResults = new System.Windows.Forms.ListBox();
			this.cStatusBar = new System.Windows.Forms.StatusStrip();
			this.cSBLabelStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.cMenuStrip.SuspendLayout();
			this.cStatusBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// cContextMenuStrip
			// 
			this.cContextMenuStrip.Name = "cContextMenuStrip";
			this.cContextMenuStrip.Size = new System.Drawing.Size(61, 4);
			// 
			// cComboInputText
			// 
			this.cComboInputText.Dock = System.Windows.Forms.DockStyle.Top;
			this.cComboInputText.FormattingEnabled = true;
			this.cComboInputText.Location = new System.Drawing.Point(0, 26);
			this.cComboInputText.Name = "cComboInputText";
			this.cComboInputText.Size = new System.Drawing.Size(293, 20);
			this.cComboInputText.TabIndex = 0;
			this.cComboInputText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cComboInputText_KeyDown);
			// 
			// cMenuStrip
			// 
			this.cMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.cMenuItemQueryMenus,
									this.cMenuItemCopyMenus,
									this.cMenuItemToolMenus});
			this.cMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.cMenuStrip.Name = "cMenuStrip";
			this.cMenuStrip.Size = new System.Drawing.Size(293, 26);
			this.cMenuStrip.TabIndex = 3;
			this.cMenuStrip.Text = "menuStrip1";
			// 
			// cMenuItemQueryMenus
			// 
			this.cMenuItemQueryMenus.Name = "cMenuItemQueryMenus";
			this.cMenuItemQueryMenus.Size = new System.Drawing.Size(99, 22);
			this.cMenuItemQueryMenus.Text = "検索クエリ(&Q)";
			// 
			// cMenuItemCopyMenus
			// 
			this.cMenuItemCopyMenus.Name = "cMenuItemCopyMenus";
			this.cMenuItemCopyMenus.Size = new System.Drawing.Size(74, 22);
			this.cMenuItemCopyMenus.Text = "コピー(&C)";
			// 
			// cMenuItemToolMenus
			// 
			this.cMenuItemToolMenus.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.cMenuItemOpenPage,
									this.cMenuItemOptions});
			this.cMenuItemToolMenus.Name = "cMenuItemToolMenus";
			this.cMenuItemToolMenus.Size = new System.Drawing.Size(74, 22);
			this.cMenuItemToolMenus.Text = "ツール(&T)";
			// 
			// cMenuItemOpenPage
			// 
			this.cMenuItemOpenPage.Name = "cMenuItemOpenPage";
			this.cMenuItemOpenPage.ShortcutKeys = System.Windows.Forms.Keys.F3;
			this.cMenuItemOpenPage.Size = new System.Drawing.Size(201, 22);
			this.cMenuItemOpenPage.Text = "検索結果を開く(&O)";
			this.cMenuItemOpenPage.Click += new System.EventHandler(this.cMenuItemOpenPage_Click);
			// 
			// cMenuItemOptions
			// 
			this.cMenuItemOptions.Name = "cMenuItemOptions";
			this.cMenuItemOptions.Size = new System.Drawing.Size(201, 22);
			this.cMenuItemOptions.Text = "設定(&O)...";
			this.cMenuItemOptions.Click += new System.EventHandler(this.cMenuItemOptions_Click);
			// 
			// cListResults
			// 
			this.cListResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cListResults.FormattingEnabled = true;
			this.cListResults.IntegralHeight = false;
			this.cListResults.ItemHeight = 12;
			this.cListResults.Location = new System.Drawing.Point(0, 46);
			this.cListResults.Name = "cListResults";
			this.cListResults.Size = new System.Drawing.Size(293, 312);
			this.cListResults.TabIndex = 1;
			this.cListResults.DoubleClick += new System.EventHandler(this.cListResults_DoubleClick);
			this.cListResults.SelectedIndexChanged += new System.EventHandler(this.cListResults_SelectedIndexChanged);
			this.cListResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cListResults_KeyDown);
			// 
			// cStatusBar
			// 
			this.cStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.cSBLabelStatus});
			this.cStatusBar.Location = new System.Drawing.Point(0, 336);
			this.cStatusBar.Name = "cStatusBar";
			this.cStatusBar.Size = new System.Drawing.Size(293, 22);
			this.cStatusBar.TabIndex = 2;
			this.cStatusBar.Tag = "";
			this.cStatusBar.Text = "statusStrip1";
			// 
			// cSBLabelStatus
			// 
			this.cSBLabelStatus.AutoSize = false;
			this.cSBLabelStatus.Name = "cSBLabelStatus";
			this.cSBLabelStatus.Size = new System.Drawing.Size(278, 17);
			this.cSBLabelStatus.Spring = true;
			this.cSBLabelStatus.Tag = "";
			this.cSBLabelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(293, 358);
			this.Controls.Add(this.cStatusBar);
			this.Controls.Add(this.cListResults);
			this.Controls.Add(this.cComboInputText);
			this.Controls.Add(this.cMenuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.Text = "NiceLink for Windows";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.mainForm_FormClosed);
			this.cMenuStrip.ResumeLayout(false);
			this.cMenuStrip.PerformLayout();
			this.cStatusBar.ResumeLayout(false);
			this.cStatusBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
