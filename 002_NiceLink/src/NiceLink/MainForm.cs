/*
 * Runs a user's query against searches defined in the settings, lists the matches, and lets the
 * user copy a formatted link or open a match in the browser. Util.LoadPreference rebuilds the
 * query and copy menus, and each menu item carries its action in Tag. Clicking a query item starts
 * a NiceLinkAsyncDownloader whose events update the status bar, disable and re-enable the
 * controls, and add each match to the list. Query history lives in queryhistory.txt beside the
 * executable, newest first and capped at 20. An Application.Idle handler keeps the menu items
 * enabled in step with the input text and the selection.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Belvanor.NiceLink.Dialogs;
using System.Xml.XPath;

namespace Belvanor.NiceLink {
	public delegate void ResetSettingsHandler();
	public delegate void FoundQueryItemHandler(string title, QueryAction action);
	public delegate void FoundCopyItemHandler(string title, CopyAction action);
	
	public partial class MainForm
		: System.Windows.Forms.Form {
		/// <summary>
		/// Built once per form in the format "name vVersion/.NET Framework vRuntime" and sent with
		/// every download.
		/// </summary>
		readonly string userAgent = string.Format("{0} v{1}/.NET Framework v{2}",
												  Application.ProductName,
												  Application.ProductVersion,
												  Environment.Version.ToString());
		
		public MainForm() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			//
			// 設定の読み込みを行います。
			//
			this.loadPreference();
			
			// Idle 時毎回呼ばれるハンドラを登録する  
			// その中でメニューの状態を制御する
			Application.Idle += new EventHandler(this.application_Idle);
			
			//
			// クエリ履歴ロード
			//
			try {
				// History must load after loadPreference, because its reset callback clears the
				// combo items. A missing file leaves the list empty, but other I/O errors escape
				// the constructor.
				using (StreamReader sr = new StreamReader(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "queryhistory.txt"), Encoding.UTF8)) {
					while (!sr.EndOfStream) {
						cComboInputText.Items.Add(sr.ReadLine());
					}
				}
			} catch (FileNotFoundException) {
				// 存在しなかったら、しなかったで別に気にしない
			}
		}
		
		/// <summary>
		/// Idle fires each time the message queue empties, so these flags track text and selection
		/// changes without any per-control events.
		/// </summary>
		private void application_Idle(object sender, System.EventArgs e) {
			cMenuItemQueryMenus.Enabled = cComboInputText.Text != "";
			cMenuItemCopyMenus.Enabled = cListResults.SelectedItem != null;
			cMenuItemOpenPage.Enabled = cListResults.SelectedItem != null;
		}
		
		private void mainForm_FormClosed(object sender, FormClosedEventArgs e) {
			//
			// クエリ履歴セーブ
			//
			using (StreamWriter sw = new StreamWriter(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "queryhistory.txt"), false, Encoding.UTF8)) {
				// The writer was opened with append false, so each close rewrites the whole
				// history, one entry per line.
				foreach (string str in cComboInputText.Items) {
					sw.WriteLine(str);
				}
			}
		}
		
		private void cMenuItemDoQuery_Click(object sender, System.EventArgs e) {
			ComboBox.ObjectCollection coll = cComboInputText.Items;
			string query = cComboInputText.Text;
			
			// 既存ならば一度削除し、再び先頭に追加する
			coll.Remove(query);
			// Remove does nothing when the query is absent, so a repeated query moves to the
			// front. For example, [a, b, c] queried with b becomes [b, a, c].
			coll.Insert(0, query);

			// 最大件数
			while (coll.Count > 20) {
				// This trims from index 20 onward, which drops the oldest entries.
				coll.RemoveAt(20);
			}
			
			cComboInputText.Text = query;

			//
			// メニューの情報を使って正規表現の検索とかして  
			// 結果を得ていく
			//
			QueryAction action = (QueryAction)((ToolStripMenuItem)sender).Tag;
			// Tag holds the QueryAction copied in loadPreference. Encoding.GetEncoding throws when
			// the configured name is unknown.
			NiceLinkAsyncDownloader download =
				new NiceLinkAsyncDownloader(
					this,
					action.URL,
					action.BaseHref,
					query,
					Encoding.GetEncoding(action.Encode),
					action.Pattern,
					new NiceLinkAsyncDownloader.FindSearchItemHandler(download_FindSearchItem));
			
			// NiceLinkのバージョン付きUser-Agent
			download.UserAgent = userAgent;
			
			// イベントハンドラーたちを登録する
			download.Start += new EventHandler(download_Start);
			// All handlers are attached before StartDownload, so the form receives the download's
			// first event.
			download.RequestFinished += new EventHandler(download_RequestFinished);
			download.ResponseRecieving += new RecievingEventHandler(download_ResponseRecieving);
			download.Finished += new EventHandler(download_Finished);
			
			// ダウンロードを開始
			download.StartDownload();
		}
		
		private void cMenuItemDoCopyLink_Click(object sender, System.EventArgs e) {
			if (cListResults.SelectedItem != null) {
				SearchResult searchResult = (SearchResult)cListResults.SelectedItem;
				CopyAction ca = (CopyAction)((ToolStripMenuItem)sender).Tag;
				// The selected result, the copy format and the current query text are combined
				// into the data placed on the clipboard.
				Clipboard.SetDataObject(Util.ExpandURLData(ca, searchResult, cComboInputText.Text));
			}
		}

		private void cMenuItemOpenPage_Click(object sender, System.EventArgs e) {
			if (cListResults.SelectedItem != null) {
				SearchResult searchResult = (SearchResult)cListResults.SelectedItem;
				Uri uri;
				// Only absolute http or https links are opened. Any other link is ignored without
				// a message.
				if (Uri.TryCreate(searchResult.Link, UriKind.Absolute, out uri)
					&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)) {
					Process.Start(uri.AbsoluteUri);
				}
			}
		}

		private void cMenuItemOptions_Click(object sender, System.EventArgs e) {
			using (SettingDialog settingDialog = new SettingDialog()) {
				// Settings reload only on OK. The reload rebuilds both menus and also empties the
				// history shown in the combo box.
				if (settingDialog.ShowDialog() == DialogResult.OK) {
					// 各種設定を再度読み込みなおす
					this.loadPreference();
				}
			}
		}

		// クエリが入力ボックスで押下され、Enter ならクエリ開始
		private void cComboInputText_KeyDown(object sender, KeyEventArgs e) {
			// Enter without modifiers runs the first query item, which is the first query action
			// found in the settings.
			if (e.KeyData == Keys.Enter && e.Modifiers == Keys.None && ((ComboBox)sender).Text != "" && cMenuItemQueryMenus.DropDownItems.Count > 0) {
				cMenuItemQueryMenus.DropDownItems[0].PerformClick();
			}
		}
		
		// キーが押下され、Enter なら最初のコピー項目を実行する
		private void cListResults_KeyDown(object sender, KeyEventArgs e) {
			// Enter without modifiers runs the first copy item on the selected result.
			if (e.KeyData == Keys.Enter && e.Modifiers == Keys.None && ((ListBox)sender).SelectedItem != null && cMenuItemCopyMenus.DropDownItems.Count > 0) {
				cMenuItemCopyMenus.DropDownItems[0].PerformClick();
			}
		}
		
		// ダブルクリックされ、ならページを開く
		private void cListResults_DoubleClick(object sender, System.EventArgs e) {
			// The open handler checks for a selection itself, so a double-click on empty space
			// does nothing.
			cMenuItemOpenPage.PerformClick();
		}
		
		// 結果リストの選択状態が変更され、  
		// Summary を statusBar に表示
		private void cListResults_SelectedIndexChanged(object sender, System.EventArgs e) {
			// SelectedItem is null once the list is cleared at download start, and the status text
			// is then left as it is.
			SearchResult searchResult = ((SearchResult)((ListBox)sender).SelectedItem);
			if (searchResult == null) {
				return;
			}
			
			// An empty summary is replaced by a fixed message, so the status bar never shows blank
			// text.
			this.cSBLabelStatus.Text = (searchResult.Summary == "") ? "サマリはありません" : searchResult.Summary;
		}

		// リクエスト開始時
		private void download_Start(object sender, System.EventArgs e) {
			// ステータスを更新
			cSBLabelStatus.Text = ((NiceLinkAsyncDownloader)sender).StateString;
			// 前回の結果を削除しておく
			cListResults.Items.Clear();
			// コントロールを全部無効にする
			this.enabledAlls(this, false);
		}
		
		// リクエスト完了時
		private void download_RequestFinished(object sender, System.EventArgs e) {
			// ステータスを更新のみ
			cSBLabelStatus.Text = ((NiceLinkAsyncDownloader)sender).StateString;
		}
		
		// 受信中
		private void download_ResponseRecieving(object sender, RecievingEventArgs e) {
			// ステータスを更新のみ
			cSBLabelStatus.Text = ((NiceLinkAsyncDownloader)sender).StateString;
		}
		
		// 完了時
		private void download_Finished(object sender, System.EventArgs e) {
			// ステータスを更新のみ
			cSBLabelStatus.Text = ((NiceLinkAsyncDownloader)sender).StateString;
			// コントロールを全部有効にする
			this.enabledAlls(this, true);
			// 結果に項目があったら、  
			// 一番上の項目を選択する
			if (cListResults.Items.Count > 0) {
				// フォーカスを結果リストに移す  
				// そうすると、Enterを押したら結果をコピーできる
				cListResults.Focus();
				// Focus moves to the list before the first item is selected, so Enter immediately
				// copies that result.
				cListResults.SelectedIndex = 0;
			}
		}
		
		// 正規表現の検索結果が見つかった場合・送られてくる
		private void download_FindSearchItem(object sender, SearchResult search) {
			// Matches are appended in the order the downloader reports them.
			cListResults.Items.Add(search);
		}

		// このフォーム上にある各コントロールを可能・不可能にする
		private void enabledAlls(Control parent, bool enabled) {
			foreach (Control control in parent.Controls) {
				// The status bar stays enabled so progress text remains visible. The recursion
				// reaches controls nested inside containers.
				if (control != cStatusBar) {
					control.Enabled = enabled;
					// 再帰で
					this.enabledAlls(control, enabled);
				}
			}
		}
		
		// 設定を各ファイルからロードする
		private void loadPreference() {
			// Util.LoadPreference 関数が、設定を各ファイルを元にロードする  
			// 　| 初期化するイベントハンドラ
			// 　V
			Util.LoadPreference(() => {
				// メニューと項目をクリアする
				cMenuItemQueryMenus.DropDownItems.Clear();
				// Clearing first keeps a reload from duplicating menu items.
				cMenuItemCopyMenus.DropDownItems.Clear();
				cComboInputText.Items.Clear();
			},
			// 　　| クエリ項目を見つけたら呼ばれる
			// 　　V
			(string title, QueryAction action) => {
				// 設定からメニューを作りこみ  
				// 　| Click Event
				// 　V
				ToolStripMenuItem item = new ToolStripMenuItem(title, null, new EventHandler(cMenuItemDoQuery_Click));
				// The Tag gets its own QueryAction built from the callback's fields.
				item.Tag = new QueryAction(action.URL, action.BaseHref, action.Pattern, action.Encode);
				cMenuItemQueryMenus.DropDownItems.Add(item);
			},
			// 　　| コピー項目を見つけたら呼ばれる
			// 　　V
			(string title, CopyAction action) => {
				// 設定からメニューを作りこみ
				// 　| Click Event
				// 　V
				ToolStripMenuItem item = new ToolStripMenuItem(title, null, new EventHandler(cMenuItemDoCopyLink_Click));
				// The copy item's Tag holds a new CopyAction carrying only the format.
				item.Tag = new CopyAction(action.Format);
				cMenuItemCopyMenus.DropDownItems.Add(item);
			});
		}
	}
}
