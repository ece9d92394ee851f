/*
 * Two modal text-input dialogs. InputDialog shows a prompt label, a TextBox and OK/Cancel buttons,
 * takes the application's product name as its title, and places the controls by the font height on
 * every resize. InputDialogBanStrings adds a rule: OK is disabled while the text matches any entry
 * of BanStrings, either as a prefix or as a substring depending on BanMode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belvanor.Dialogs
{
    /// <summary>入力用ダイアログ</summary>
    internal class InputDialog : Form
    {
        private Button cancelButton;
        private Button okButton;
        private Label prompt;
        private System.Windows.Forms.TextBox inputText;

        /// <summary>InputDialog の新しいインスタンスを初期化します</summary>
        public InputDialog()
        {
            SuspendLayout();
            InitializeComponent();

            Text = Application.ProductName;

            inputText.Name = "inputText";
            inputText.TabIndex = 1;

            prompt.Name = "prompt";
            prompt.TabIndex = 0;

            okButton.FlatStyle = FlatStyle.System;
            okButton.Name = "okButton";
            okButton.TabIndex = 2;

            cancelButton.FlatStyle = FlatStyle.System;
            cancelButton.Name = "cancelButton";
            cancelButton.TabIndex = 3;

            AcceptButton = okButton;
            AutoScaleBaseSize = new Size(5, 12);
            CancelButton = cancelButton;
            Name = "InputDialog";
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(318, 97);

            ResumeLayout(false);
        }

        private void InitializeComponent()
        {
            prompt = new Label();
            inputText = new System.Windows.Forms.TextBox();
            okButton = new Button();
            cancelButton = new Button();

            inputText.Location = new Point(12, 44);
            inputText.Size = new Size(300, 19);
            inputText.Text = "";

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

            Controls.Add(prompt);
            Controls.Add(inputText);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
        }

        /// <summary>入力の指示を取得または設定します</summary>
        public string Prompt
        {
            get { return prompt.Text; }
            set { prompt.Text = value; }
        }

        /// <summary>入力用テキストボックスを取得します</summary>
        public System.Windows.Forms.TextBox InputText
        {
            get { return inputText; }
        }

        protected Button OkButton
        {
            get { return okButton; }
        }

        /// <summary>
        /// The layout is based on the height of "M" in the current font, and the margin is half
        /// that height. For example, a 12-pixel height gives a margin of 6, and a client width of
        /// 318 gives the prompt and text box a width of 306.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            int charHeight;
            int margin;

            using (Graphics graph = CreateGraphics())
            {
                charHeight = (int)graph.MeasureString("M", Font).Height;
                margin = (int)(charHeight * 0.5);
            }

            prompt.Bounds = new Rectangle(
                margin, margin,
                ClientSize.Width - charHeight, prompt.Height
            );
            inputText.Bounds = new Rectangle(
                prompt.Left, prompt.Bottom + charHeight,
                prompt.Width, inputText.Height
            );
            // OK sits two button widths plus two character heights from the right edge, and Cancel
            // sits one of each. With 80-pixel buttons and a 12-pixel height, OK starts at 134 and
            // Cancel at 226, leaving a 12-pixel gap.
            okButton.Bounds = new Rectangle(
                ClientSize.Width - okButton.Width * 2 - charHeight * 2,
                inputText.Bottom + charHeight,
                okButton.Width, okButton.Height
            );
            cancelButton.Bounds = new Rectangle(
                ClientSize.Width - okButton.Width - charHeight,
                okButton.Top,
                okButton.Width, okButton.Height
            );
        }
    }

    internal class InputDialogBanStrings : InputDialog
    {
        private string[] banStrings;
        private BanStringMode banMode;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The handler is attached on load, so text set before the form is shown is not checked
            // and OK stays enabled until the first edit. BanStrings must be non-null by then.
            InputText.TextChanged += new EventHandler(InputTextTextChanged);
        }

        /// <summary>入力を禁止する文字列群を取得または設定します</summary>
        public string[] BanStrings
        {
            get { return banStrings; }
            set { banStrings = value; }
        }

        /// <summary>入力禁止文字列の制限モードを取得または設定します</summary>
        public BanStringMode BanMode
        {
            get { return banMode; }
            set { banMode = value; }
        }

        private void InputTextTextChanged(object sender, EventArgs e)
        {
            bool enabled = true;

            // The first entry that matches under the active mode disables OK and ends the loop.
            // For the entry "/", forward mode bans "/a" but not "a/", while contain mode bans
            // both. An empty entry matches any text.
            foreach (string bs in BanStrings)
            {
                if ((banMode == BanStringMode.forward && InputText.Text.StartsWith(bs))
                    || (banMode == BanStringMode.contain && InputText.Text.Contains(bs)))
                {
                    enabled = false;
                    break;
                }
            }

            OkButton.Enabled = enabled;
        }
    }
}
