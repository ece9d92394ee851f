/*
 * A fixed-border modal form with a prompt label, one checkbox and OK/Cancel buttons; callers set
 * Prompt, set up the checkbox through Check, call ShowDialog and then read Check.Checked. Both
 * buttons carry DialogResult values and are also AcceptButton and CancelButton, so Enter and
 * Escape close the form with those results.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Belvanor.Dialogs
{
    /// <summary>チェックボックス付きのインプットダイアログ。</summary>
    internal class DialogWithChecked : Form
    {
        private Button cancelButton;
        private Label prompt;
        private Button okButton;
        private CheckBox boolVal;

        /// <summary>DialogWithChecked の新しいインスタンスを初期化します</summary>
        public DialogWithChecked()
        {
            SuspendLayout();
            // The controls are created inside InitializeComponent, so the name and tab-order
            // settings below must come after this call; SuspendLayout here and ResumeLayout(false)
            // at the end hold back layout work until setup is done.
            InitializeComponent();

            boolVal.Name = "boolVal";
            boolVal.TabIndex = 1;

            okButton.FlatStyle = FlatStyle.System;
            okButton.TabIndex = 2;
            okButton.Name = "okButton";

            prompt.Name = "prompt";
            prompt.TabIndex = 0;

            cancelButton.FlatStyle = FlatStyle.System;
            cancelButton.Name = "cancelButton";
            cancelButton.TabIndex = 3;

            AcceptButton = okButton;
            AutoScaleBaseSize = new Size(7, 13);
            CancelButton = cancelButton;
            Name = "DialogWithChecked";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        private void InitializeComponent()
        {
            this.boolVal = new CheckBox();
            this.okButton = new Button();
            this.prompt = new Label();
            this.cancelButton = new Button();

            this.boolVal.Location = new Point(32, 24);
            this.boolVal.Size = new Size(200, 24);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(64, 52);
            this.okButton.Size = new Size(80, 24);
            this.okButton.Text = "OK";
            this.prompt.Location = new Point(20, 8);
            this.prompt.Size = new Size(212, 16);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(148, 52);
            this.cancelButton.Size = new Size(80, 24);
            this.cancelButton.Text = "キャンセル";
            this.ClientSize = new Size(240, 81);
            this.Controls.Add(this.boolVal);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.prompt);
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>入力の指示を取得または設定します</summary>
        public string Prompt
        {
            get { return prompt.Text; }
            set { prompt.Text = value; }
        }

        /// <summary>入力用チェックボックスを取得します</summary>
        public CheckBox Check
        {
            get { return boolVal; }
        }
    }
}
