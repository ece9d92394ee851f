/*
 * Wraps the standard Windows Forms message boxes, file and folder pickers and the program's own
 * input forms in static calls. Each message box uses the application's product name as its
 * caption. The query methods open a form modally and write the entered value back through a ref
 * parameter only when the user confirms with OK. Their bool result tells OK from cancel. The
 * InputBox variants are built on top of the matching query method and fall back to the initial
 * value when the user cancels. The file and folder helpers follow the same pattern, and their
 * shorter overloads fill in defaults and pass down a chain to one full implementation.
 */
using System;
using System.Collections.Generic;

namespace Belvanor
{
    /// <summary>
    /// ダイアログを集めた静的クラス
    /// </summary>
    public sealed class Dialog
    {
        private static string getProductName
        {
            // Read on every call, so each box's title bar shows the product name from the running
            // application's assembly metadata.
            get { return System.Windows.Forms.Application.ProductName; }
        }

        /// <summary>
        /// メッセージを表示
        /// </summary>
        /// <param name="prompt">メッセージ</param>
        public static void Alert(string prompt)
        {
            // A plain notice with a single OK button; the result is discarded because there is
            // nothing to choose.
            System.Windows.Forms.MessageBox.Show(
                prompt,
                getProductName,
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Question,
                System.Windows.Forms.MessageBoxDefaultButton.Button1
            );
        }

        /// <summary>
        /// エラーメッセージを表示
        /// </summary>
        /// <param name="caption">メッセージ</param>
        public static void Error(string caption)
        {
            // Same layout as Alert but with the Hand (error) icon, so only the icon tells the two
            // apart.
            System.Windows.Forms.MessageBox.Show(
                caption,
                getProductName,
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Hand,
                System.Windows.Forms.MessageBoxDefaultButton.Button1
            );
        }

        /// <summary>
        /// プロンプトを出してユーザーから入力を受け取る
        /// </summary>
        /// <param name="prompt">プロンプト</param>
        /// <param name="text">入力の初期値</param>
        /// <returns>入力に応じて、OKかCancelを</returns>
        public static bool InputQuery(string prompt, ref string text)
        {
            // The form type is not given its prompt through a constructor, so the properties below
            // must be set before ShowDialog for them to appear.
            Dialogs.InputDialog fm = new Dialogs.InputDialog();
            fm.Prompt = prompt;
            fm.InputText.Text = text;
            // Selects the prefilled text so that typing replaces the initial value instead of
            // appending to it.
            fm.InputText.SelectAll();
            // On cancel the caller's variable is left untouched, so it still holds the initial
            // value it passed in.
            if (fm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                text = fm.InputText.Text;
            }
            // After ShowDialog returns, the form's DialogResult holds the same value ShowDialog
            // returned, so this matches the test above.
            return fm.DialogResult == System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// プロンプトを出してユーザーから入力を受け取る
        /// </summary>
        /// <param name="prompt">プロンプト</param>
        /// <param name="banStrings">入力として禁止する文字列のリスト</param>
        /// <param name="text">入力の初期値</param>
        /// <returns>入力に応じて、OKかCancelを</returns>
        public static bool InputQuery(string prompt, string[] banStrings, ref string text)
        {
            // Defaults to forward mode, so callers using this overload get matching from the start
            // of the input.
            return InputQuery(prompt, banStrings, Dialogs.BanStringMode.forward, ref text);
        }
        /// <summary>
        /// プロンプトを出してユーザーから入力を受け取る
        /// </summary>
        /// <param name="prompt">プロンプト</param>
        /// <param name="banStrings">入力として禁止する文字列のリスト</param>
        /// <param name="banMode">禁止する文字列の指定モード</param>
        /// <param name="text">入力の初期値</param>
        /// <returns>入力に応じて、OKかCancelを</returns>
        public static bool InputQuery(string prompt, string[] banStrings, Dialogs.BanStringMode banMode, ref string text)
        {
            Dialogs.InputDialogBanStrings fm = new Dialogs.InputDialogBanStrings();
            fm.Prompt = prompt;
            fm.InputText.Text = text;
            // The banned strings and the mode are handed to the form, and the check itself happens
            // inside that form; this method only reads the final text.
            fm.BanStrings = banStrings;
            fm.BanMode = banMode;
            fm.InputText.SelectAll();
            if (fm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                text = fm.InputText.Text;
            }
            return fm.DialogResult == System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// プロンプトを出してユーザーから入力を受け取る。リストから入力を選択できる。upDown-DropList等でDropDownList指定で選択のみ行える。
        /// </summary>
        /// <param name="prompt">プロンプト</param>
        /// <param name="candidacy">候補。ComboBoxに入れて表示される。</param>
        /// <param name="dropDownList">候補からの選択のみ行えるか否か。false=upDown-DropList、true=DropDownList</param>
        /// <param name="text">入力の初期値</param>
        /// <returns>入力に応じて、OKかCancelを</returns>
        public static bool InputQueryCombo(string prompt, string[] candidacy, bool dropDownList, ref string text)
        {
            // The using block disposes the form even when the return inside it leaves early.
            using (Dialogs.InputComboDialog fm = new Dialogs.InputComboDialog())
            {
                fm.Prompt = prompt;
                fm.InputText.Text = text;
                // The candidate array must not be null, because ComboBox.Items.AddRange rejects a
                // null array.
                fm.InputText.Items.AddRange(candidacy);
                // With DropDownList the user can only pick one of the candidates, so the text
                // written back is the selected item's text; otherwise free typing is also allowed.
                if(dropDownList)
                {
                    fm.InputText.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                }
                fm.InputText.SelectAll();
                if (fm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    text = fm.InputText.Text;
                }
                return fm.DialogResult == System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// プロンプトを出してユーザーから入力を受け取る
        /// </summary>
        /// <param name="prompt">プロンプト</param>
        /// <param name="def">入力の初期値</param>
        /// <returns>ユーザーの入力値</returns>
        public static string InputBox(string prompt, string def)
        {
            // Cancel and an OK with the text unchanged both return the same string, so callers
            // cannot tell them apart. For example, InputBox("Name", "abc") returns "abc" when the
            // user cancels.
            string text = def;
            if (InputQuery(prompt, ref text))
            {
                return text;
            }
            return def;
        }
        /// <summary>
        /// プロンプトを出してユーザーから入力を受け取る
        /// </summary>
        /// <param name="prompt">プロンプト</param>
        /// <param name="banStrings">入力として禁止する文字列のリスト</param>
        /// <param name="def">入力の初期値</param>
        /// <returns>ユーザーの入力値</returns>
        public static string InputBox(string prompt, string[] banStrings, string def)
        {
            string text = def;
            // Goes through the two-argument ban overload, so banned strings are always matched in
            // forward mode here.
            if (InputQuery(prompt, banStrings, ref text))
            {
                return text;
            }
            return def;
        }
        /// <summary>
        /// プロンプトを出してユーザーから入力を受け取る。リストから入力を選択できる。upDown-DropList等でDropDownList指定で選択のみ行える。
        /// </summary>
        /// <param name="prompt">プロンプト</param>
        /// <param name="candidacy">候補。ComboBoxに入れて表示される。</param>
        /// <param name="dropDownList">候補からの選択のみ行えるか否か。false=upDown-DropList、true=DropDownList</param>
        /// <param name="def">入力の初期値</param>
        /// <returns>ユーザーの入力値</returns>
        public static string InputBoxCombo(string prompt, string[] candidacy, bool dropDownList, string def)
        {
            string text = def;
            // Same fallback rule as InputBox: the user's choice on OK, otherwise def.
            if (InputQueryCombo(prompt, candidacy, dropDownList, ref text))
            {
                return text;
            }
            return def;
        }

        /// <summary>
        /// はい・いいえのダイアログを出す
        /// </summary>
        /// <param name="caption">メッセージ</param>
        /// <returns>ユーザーがOKならs.t.</returns>
        public static bool Confirm(string caption)
        {
            // True only for Yes. Button1 is the default, so pressing Enter answers Yes.
            return System.Windows.Forms.MessageBox.Show(
                caption,
                getProductName,
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question,
                System.Windows.Forms.MessageBoxDefaultButton.Button1
            )
                == System.Windows.Forms.DialogResult.Yes;
        }
        /// <summary>
        /// はい・いいえのダイアログを出す
        /// </summary>
        /// <param name="prompt">メッセージ</param>
        /// <returns>ユーザーがOKならs.t.</returns>
        public static bool ConfirmDefaultNo(string prompt)
        {
            // Identical to Confirm except that Button2 (No) is the default, so pressing Enter
            // answers No. Use it where the confirmed action is destructive.
            return System.Windows.Forms.MessageBox.Show(
                prompt,
                getProductName,
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question,
                System.Windows.Forms.MessageBoxDefaultButton.Button2
            )
                == System.Windows.Forms.DialogResult.Yes;
        }

        /// <summary>
        /// チェックボックス付きの確認画面を表示する
        /// </summary>
        /// <param name="prompt">プロンプト</param>
        /// <param name="checkText">メッセージ</param>
        /// <param name="check">チェックされているか否か</param>
        /// <returns>OKかCancelか</returns>
        public static bool ConfirmWithCheck(string prompt, string checkText, ref bool check)
        {
            // The form is disposed in the finally block, so it is released on both the OK and the
            // cancel path and also if setting up the controls throws.
            Dialogs.DialogWithChecked frmCheck = new Dialogs.DialogWithChecked();
            try
            {
                frmCheck.Prompt = prompt;
                frmCheck.Check.Text = checkText;
                frmCheck.Check.Checked = check;
                if (frmCheck.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The checkbox state is copied back only on OK; on cancel the caller's flag
                    // keeps its original value even if the user toggled it.
                    check = frmCheck.Check.Checked;
                }
                return frmCheck.DialogResult == System.Windows.Forms.DialogResult.OK;
            }
            finally
            {
                frmCheck.Dispose();
            }
        }

        /// <summary>
        /// ファイルを聞く・出す
        /// </summary>
        /// <param name="fileName">引数はデフォルトの出力を渡す。結果はファイル名を返す。</param>
        /// <param name="title">表題</param>
        /// <param name="filter">処理対象ファイルのフィルタを指定する。*.*で全ファイルだが、通常使用ファイルのみにすることも出来る。</param>
        /// <param name="defaultExt">デフォルトの拡張子(*.hogeのhogeの部分)を指定する。</param>
        /// <param name="initDir">初期ディレクトリ</param>
        /// <param name="saveDialog">保存ダイアログ指定</param>
        /// <returns>OKならtrue</returns>
        public static bool PromptForFileName(ref string fileName, string title, string filter, string defaultExt, string initDir, bool saveDialog)
        {
            // The cast to FileDialog gives both branches of the conditional one common type, so
            // the same property setup below works for saving and for opening.
            using (System.Windows.Forms.FileDialog fd = saveDialog ? (System.Windows.Forms.FileDialog)new System.Windows.Forms.SaveFileDialog() : new System.Windows.Forms.OpenFileDialog())
            {
                fd.FileName = fileName;
                // Makes the dialog put back the process's current directory when it closes, so
                // browsing does not change relative-path resolution elsewhere in the program.
                fd.RestoreDirectory = true;
                fd.DefaultExt = defaultExt;
                // An empty filter becomes a single all-files entry, so the dialog always lists
                // something.
                fd.Filter = filter == "" ? "すべてのファイル(*.*)|*.*" : filter;
                fd.InitialDirectory = initDir;
                // Nested conditional: an empty title becomes "保存" for a save dialog or "開く" for an
                // open dialog, and any other title is used as given.
                fd.Title = title == "" ? saveDialog ? "保存" : "開く" : title;
                // The result is kept in a local so that the write-back test and the return value
                // use the same value.
                System.Windows.Forms.DialogResult dr = fd.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = fd.FileName;
                }
                return dr == System.Windows.Forms.DialogResult.OK;
            }
        }
        /// <summary>ファイラ(OpenFileDialog)を出し、ファイル名を聞く</summary>
        /// <param name="fileName">入力ファイル名</param>
        /// <param name="title">表題</param>
        /// <param name="filter">処理対象ファイルのフィルタを指定する。*.*で全ファイルだが、通常使用ファイルのみにすることも出来る。</param>
        /// <param name="defaultExt">デフォルトの拡張子(*.hogeのhogeの部分)を指定する。</param>
        /// <param name="initDir">初期ディレクトリ</param>
        public static bool PromptForFileName(ref string fileName, string title, string filter, string defaultExt, string initDir)
        {
            // Each shorter overload supplies "" for one more argument and then calls the next
            // longer one, ending here with an open dialog. For example, PromptForFileName(ref f)
            // becomes title "", filter "" (all files), defaultExt "", initDir "", which opens a
            // dialog titled "開く".
            return PromptForFileName(ref fileName, title, filter, defaultExt, initDir,false);
        }
        /// <summary>
        /// ファイラ(OpenFileDialog)を出し、ファイル名を聞く
        /// </summary>
        /// <param name="fileName">入力ファイル名</param>
        /// <param name="title">表題</param>
        /// <param name="filter">処理対象ファイルのフィルタを指定する。*.*で全ファイルだが、通常使用ファイルのみにすることも出来る。</param>
        /// <param name="defaultExt">デフォルトの拡張子(*.hogeのhogeの部分)を指定する。</param>
        public static bool PromptForFileName(ref string fileName, string title, string filter, string defaultExt)
        {
            return PromptForFileName(ref fileName, title, filter, defaultExt, "");
        }
        /// <summary>
        /// ファイラ(OpenFileDialog)を出し、ファイル名を聞く
        /// </summary>
        /// <param name="fileName">入力ファイル名</param>
        /// <param name="title">表題</param>
        /// <param name="filter">処理対象ファイルのフィルタを指定する。*.*で全ファイルだが、通常使用ファイルのみにすることも出来る。</param>
        public static bool PromptForFileName(ref string fileName, string title, string filter)
        {
            return PromptForFileName(ref fileName, title, filter, "");
        }
        /// <summary>
        /// ファイラ(OpenFileDialog)を出し、ファイル名を聞く
        /// </summary>
        /// <param name="fileName">入力ファイル名</param>
        /// <param name="title">表題</param>
        public static bool PromptForFileName(ref string fileName, string title)
        {
            return PromptForFileName(ref fileName, title, "");
        }
        /// <summary>
        /// ファイラ(OpenFileDialog)を出し、ファイル名を聞く
        /// </summary>
        /// <param name="fileName">入力ファイル名</param>
        public static bool PromptForFileName(ref string fileName)
        {
            return PromptForFileName(ref fileName, "");
        }

        /// <summary>
        /// 作業フォルダ参照ダイアログ
        /// </summary>
        /// <param name="description">{Description}</param>
        /// <param name="rootFolder">{RootFolder}</param>
        /// <param name="directory">{SelectedPath}</param>
        /// <param name="showNewFolderButton">{ShowNewFolderButton}</param>
        public static bool SelectDirectory(
            string description,
            Environment.SpecialFolder rootFolder,
            ref string directory,
            bool showNewFolderButton
        )
        {
            // Declared outside the using block so the result is still readable after the dialog
            // has been disposed; it is always assigned by the condition below before use.
            System.Windows.Forms.DialogResult dr;
            using (System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog())
            {
                fd.Description = description;
                // The root folder limits browsing to that folder's subtree. The preselected path
                // set next is expected to lie inside it.
                fd.RootFolder = rootFolder;
                fd.ShowNewFolderButton = showNewFolderButton;
                fd.SelectedPath = directory;
                if ((dr = fd.ShowDialog()) == System.Windows.Forms.DialogResult.OK)
                {
                    // The chosen folder is written back only on OK; otherwise the caller's
                    // directory string is left as it was.
                    directory = fd.SelectedPath;
                }
            }
            return dr == System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// 作業フォルダ参照ダイアログ
        /// </summary>
        /// <param name="description">[Description]</param>
        /// <param name="rootFolder">[RootFolder]</param>
        /// <param name="directory">[SelectedPath]</param>
        public static bool SelectDirectory(
            string description,
            Environment.SpecialFolder rootFolder,
            ref string directory
        )
        {
            // Convenience overload that hides the new-folder button.
            return SelectDirectory(description, rootFolder, ref directory, false);
        }
    }
}
