/*
 * Builds a fixed-size modal form with a prompt label, an editable ComboBox and OK/Cancel buttons.
 * Callers set Prompt, fill or read InputText, and take the result from ShowDialog, which returns
 * the DialogResult of whichever button was pressed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Belvanor.Dialogs
{
    /// <summary>入力補完付き入力用ダイアログ</summary>
    internal class InputComboDialog : Form
    {
        private Button cancelButton;
        private Button okButton;
        private Label prompt;
        private ComboBox inputText;

        /// <summary>InputComboDialog の新しいインスタンスを初期化します</summary>
        public InputComboDialog()
        {
            SuspendLayout();
            // InitializeComponent must run first because it creates the controls that the
            // following lines configure; the fields are null until it has run.
            InitializeComponent();

            okButton.FlatStyle = FlatStyle.System;
            okButton.Name = "okButton";
            okButton.TabIndex = 6;
            AutoScaleBaseSize = new Size(5, 12);
            ClientSize = new Size(316, 95);
            cancelButton.FlatStyle = FlatStyle.System;
            cancelButton.Name = "cancelButton";
            cancelButton.TabIndex = 7;
            // Enter presses OK and Esc presses Cancel, and each button's DialogResult then closes
            // the dialog with OK or Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            inputText.Name = "inputText";
            inputText.TabIndex = 5;
            prompt.Name = "prompt";
            prompt.TabIndex = 4;
            Name = "InputComboDialog";
            ShowInTaskbar = false;
            ResumeLayout(false);
        }

        private void InitializeComponent()
        {
            inputText = new ComboBox();
            prompt = new Label();
            okButton = new Button();
            cancelButton = new Button();

            inputText.Location = new Point(12, 44);
            inputText.Size = new Size(300, 20);

            prompt.Location = new Point(16, 8);
            prompt.Size = new Size(296, 32);

            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(148, 68);
            okButton.Size = new Size(80, 24);
            okButton.Text = "OK";

            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(232, 68);
            cancelButton.Size = new Size(80, 24);
            cancelButton.Text = "キャンセル";

            this.Controls.Add(cancelButton);
            this.Controls.Add(okButton);
            this.Controls.Add(prompt);
            this.Controls.Add(inputText);

            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>入力の指示を取得または設定します</summary>
        public string Prompt
        {
            get { return prompt.Text; }
            set { prompt.Text = value; }
        }

        /// <summary>入力用テキストボックスを取得します</summary>
        public ComboBox InputText
        {
            get { return inputText; }
        }

        protected Button OkButton
        {
            get { return okButton; }
        }
    }
}
