using System;
using System.Windows.Forms;

namespace Belvanor.Dialogs
{
    /// <summary>
    /// どんなソフトでも一度はお世話になるダイアログ。
    /// 本当によく使うだろうから、簡易に呼び出せるようにラッピングしています。
    /// </summary>
    [Obsolete("このクラスはBelvanor名前空間に移動しました。Belvanor.Dialogクラスをお使いください")]
    public class FrequentlyUseDialogs
    {
        /// <summary>
        /// Static members only; no instance can be created.
        /// </summary>
        private FrequentlyUseDialogs() {}

        /// <summary>ユーザーからの文字列入力を求めます</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <param name="text">ユーザーが入力した文字列</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool InputQuery(string prompt, ref string text)
        {
            return Dialog.InputQuery(prompt, ref text);
        }

        /// <summary>ユーザーからの文字列入力を求めます（入力禁止文字列付き）</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <param name="banStrings">入力禁止文字列</param>
        /// <param name="text">ユーザーが入力した文字列</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool InputQuery(string prompt, string[] banStrings, ref string text)
        {
            return Dialog.InputQuery(prompt, banStrings, ref text);
        }

        /// <summary>ユーザーからの文字列入力を求めます（コンボボックス編）</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <param name="candidacy">コンボボックスに表示する項目</param>
        /// <param name="dropDownList">入力をすべてコンボボックスのリストで行わせるかどうか</param>
        /// <param name="text">ユーザーが入力した文字列</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool InputQueryCombo(string prompt, string[] candidacy, bool dropDownList, ref string text)
        {
            return Dialog.InputQueryCombo(prompt, candidacy, dropDownList, ref text);
        }

        /// <summary>ユーザーからの文字列入力を求めます</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <param name="def">入力される文字列のデフォルト値</param>
        /// <returns>
        /// ユーザーが入力した文字列
        /// ただし、「キャンセル」ボタンがクリックされた場合は、戻り値は def が返ります。
        /// </returns>
        public static string InputBox(string prompt, string def)
        {
            return Dialog.InputBox(prompt, def);
        }

        /// <summary>ユーザーからの文字列入力を求めます（入力禁止文字列付き）</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <param name="banStrings">入力禁止文字列</param>
        /// <param name="def">入力される文字列のデフォルト値</param>
        /// <returns>
        /// ユーザーが入力した文字列
        /// ただし、「キャンセル」ボタンがクリックされた場合は、戻り値は def が返ります。
        /// </returns>
        public static string InputBox(string prompt, string[] banStrings, string def)
        {
            return Dialog.InputBox(prompt, banStrings, def);
        }

        /// <summary>ユーザーからの文字列入力を求めます（コンボボックス編）</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <param name="candidacy">コンボボックスに表示する項目</param>
        /// <param name="dropDownList">入力をすべてコンボボックスのリストで行わせるかどうか</param>
        /// <param name="def">入力される文字列のデフォルト値</param>
        /// <returns>
        /// ユーザーが入力した文字列
        /// ただし、「キャンセル」ボタンがクリックされた場合は、戻り値は def が返ります。
        /// </returns>
        public static string InputBoxCombo(string prompt, string[] candidacy, bool dropDownList, string def)
        {
            return Dialog.InputBoxCombo(prompt, candidacy, dropDownList, def);
        }

        /// <summary>ユーザーに「警告」メッセージを提示します</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        public static void Alert(string prompt)
        {
            Dialog.Alert(prompt);
        }

        /// <summary>ユーザーに M/C のどちらかを選択させます。</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool Confirm(string prompt)
        {
            return Dialog.Confirm(prompt);
        }

        /// <summary>
        /// ユーザーに M/C のどちらかを選択させます。
        /// （※デフォルトは キャンセル です）
        /// </summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool ConfirmDefaultNo(string prompt)
        {
            // Button2 is the Cancel button, so pressing Enter cancels. The caption comes from
            // Application.ProductName.
            return MessageBox.Show(prompt, Application.ProductName,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                == DialogResult.OK;
        }

        /// <summary>チェックボックス付きのM/Cボックスを出します</summary>
        /// <param name="prompt">プロンプト（ダイアログに書かれる文）として表示する文字列</param>
        /// <param name="checkText">チェックボックスに出る文字列</param>
        /// <param name="check">チェックボックスがチェックされているかどうか</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool ConfirmWithCheck(string prompt, string checkText, ref bool check)
        {
            using (DialogWithChecked form = new DialogWithChecked())
            {
                form.Prompt = prompt;
                form.Check.Text = checkText;
                form.Check.Checked = check;

                // The caller's value is written back only on OK. Cancel or closing the window
                // leaves check as passed in.
                if (form.ShowDialog() == DialogResult.OK) check = form.Check.Checked;

                // After ShowDialog returns, form.DialogResult holds the same result, so this
                // matches the value tested above.
                return form.DialogResult == DialogResult.OK;
            }
        }

        /// <summary>ファイルの読込or保存時に出る「参照」ダイアログを出します</summary>
        /// <param name="fileName">表示されたディレクトリにある項目の中で最初に選択されているファイル</param>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="filter">ファイルのフィルタ項目（*.*を表示名に含まない場合はすべてのファイルを含めるべからず）</param>
        /// <param name="defaultExt">デフォルトの拡張子</param>
        /// <param name="initDir">最初に参照するディレクトリ</param>
        /// <param name="saveDialog">
        /// trueにすると「OK」時に上書き保存のプロンプトを表示します。
        /// falseはファイル存在チェック、パスチェックを有効にします。
        /// </param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool PromptForFileName(ref string fileName, string title, string filter, string defaultExt, string initDir, bool saveDialog)
        {
            // saveDialog picks the dialog type. Everything else is configured identically on the
            // shared FileDialog base.
            FileDialog dialog;
    
            if (saveDialog)
            {
                dialog = new SaveFileDialog();
            }
            else
            {
                dialog = new OpenFileDialog();
            }
    
            // Assigned only inside try. If anything there throws, the dialog is still disposed and
            // the exception propagates, so the return below is never reached unassigned.
            DialogResult ret;
            
            try
            {
                dialog.FileName = fileName;
                // RestoreDirectory puts the process current directory back after the dialog
                // closes.
                dialog.RestoreDirectory = true;
                dialog.DefaultExt = defaultExt;
                // Only an empty string falls back to the all-files filter.
                dialog.Filter = (filter == "") ? "すべてのファイル(*.*)|*.*" : filter;
                dialog.RestoreDirectory = true;
                dialog.InitialDirectory = initDir;
                // An empty title becomes "保存" or "開く" depending on the mode.
                dialog.Title = (title == "") ? (saveDialog ? "保存" : "開く") : title;
                
                // fileName is changed only on OK. On cancel it keeps the caller's value.
                if ((ret = dialog.ShowDialog()) == DialogResult.OK) fileName = dialog.FileName;
            }
            finally
            {
                dialog.Dispose();
            }
            
            return ret == DialogResult.OK;
        }

        /// <summary>ファイルの読込時に出る「参照」ダイアログを出します</summary>
        /// <param name="fileName">
        /// 表示されたディレクトリにある項目の中で最初に選択されているファイル
        /// </param>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="filter">ファイルのフィルタ項目</param>
        /// <param name="defaultExt">デフォルトの拡張子</param>
        /// <param name="initDir">最初に参照するディレクトリ</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool PromptForFileName(ref string fileName, string title, string filter, string defaultExt, string initDir)
        {
            // Every shorter overload funnels down here with "" for the omitted arguments. They
            // always show the open dialog, never the save one.
            return PromptForFileName(ref fileName, title, filter, defaultExt, initDir, false);
        }

        /// <summary>ファイルの読込時に出る「参照」ダイアログを出します</summary>
        /// <param name="fileName">
        /// 表示されたディレクトリにある項目の中で最初に選択されているファイル
        /// </param>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="filter">ファイルのフィルタ項目</param>
        /// <param name="defaultExt">デフォルトの拡張子</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool PromptForFileName(ref string fileName, string title, string filter, string defaultExt)
        {
            return PromptForFileName(ref fileName, title, filter, defaultExt, "");
        }

        /// <summary>ファイルの読込時に出る「参照」ダイアログを出します</summary>
        /// <param name="fileName">
        /// 表示されたディレクトリにある項目の中で最初に選択されているファイル
        /// </param>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="filter">ファイルのフィルタ項目</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool PromptForFileName(ref string fileName, string title, string filter)
        {
            return PromptForFileName(ref fileName, title, filter, "");
        }

        /// <summary>ファイルの読込時に出る「参照」ダイアログを出します</summary>
        /// <param name="fileName">
        /// 表示されたディレクトリにある項目の中で最初に選択されているファイル
        /// </param>
        /// <param name="title">ダイアログのタイトル</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool PromptForFileName(ref string fileName, string title)
        {
            return PromptForFileName(ref fileName, title, "");
        }

        /// <summary>ファイルの読込時に出る「参照」ダイアログを出します</summary>
        /// <param name="fileName">
        /// 表示されたディレクトリにある項目の中で最初に選択されているファイル
        /// </param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックしたら false
        /// </returns>
        public static bool PromptForFileName(ref string fileName)
        {
            return PromptForFileName(ref fileName, "");
        }

        /// <summary>フォルダを選択させるダイアログを出します</summary>
        /// <param name="description">ダイアログに示す説明文</param>
        /// <param name="rootFolder">最初に表示するフォルダ</param>
        /// <param name="directory">ユーザーが選択したフォルダ</param>
        /// <param name="showNewFolderButton">新しいフォルダを作るボタンを表示するかどうか</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックやエラーが発生したら false
        /// </returns>
        public static bool SelectDirectory(string description, Environment.SpecialFolder rootFolder, ref string directory, bool showNewFolderButton)
        {
            // Set inside the using block. The dialog is disposed before the result is checked.
            DialogResult ret;
            
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = description;
                folderBrowserDialog.RootFolder = rootFolder;
                folderBrowserDialog.ShowNewFolderButton = showNewFolderButton;
                // The caller's current directory is preselected. On OK it is replaced by the
                // chosen path, otherwise left untouched.
                folderBrowserDialog.SelectedPath = directory;
                
                if ((ret = folderBrowserDialog.ShowDialog()) == DialogResult.OK)
                {
                    directory = folderBrowserDialog.SelectedPath;
                }
            }
            
            return ret == DialogResult.OK;
        }

        /// <summary>フォルダを選択させるダイアログを出します</summary>
        /// <param name="description">ダイアログに示す説明文</param>
        /// <param name="rootFolder">最初に表示するフォルダ</param>
        /// <param name="directory">ユーザーが選択したフォルダ</param>
        /// <returns>
        /// ユーザーが「OK」ボタンをクリックしたら true、
        /// 「キャンセル」ボタンをクリックやエラーが発生したら false
        /// </returns>
        public static bool SelectDirectory(string description, Environment.SpecialFolder rootFolder, ref string directory)
        {
            return SelectDirectory(description, rootFolder, ref directory, false);
        }
    }
}
