using System;
using System.Drawing;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// Message box whose buttons speak the user's language: the caller picks the buttons and the
    /// language in one ButtonMsg (OK_en, OK_zh, ...). The text and caption come already translated.
    /// </summary>
    public static class MessageBoxEx
    {
        public enum ButtonMsg
        {
            OK_en, OK_zh, OKCancel_en, OKCancel_zh, YesNo_en, YesNo_zh, YesNoCancel_en, YesNoCancel_zh
        }

        public static DialogResult Show(string text, string caption, ButtonMsg buttons)
        {
            return Show(buttons, text, caption, "");
        }

        public static DialogResult Show(ButtonMsg buttons, string text, string caption)
        {
            return Show(buttons, text, caption, "");
        }

        /// <summary>
        /// detail, when not empty, is shown under the text.
        /// </summary>
        public static DialogResult Show(ButtonMsg buttons, string text, string caption, string detail)
        {
            using (MessageForm form = new MessageForm(buttons, string.IsNullOrEmpty(detail) ? text : text + Environment.NewLine + detail, caption))
            {
                return form.ShowDialog(Form.ActiveForm);
            }
        }

        /// <summary>
        /// The buttons of a ButtonMsg, in the order they appear, with their texts.
        /// </summary>
        internal static DialogResult[] Buttons(ButtonMsg buttons, out string[] texts)
        {
            bool en = buttons.ToString().EndsWith("_en");
            DialogResult[] results;
            switch (buttons)
            {
                case ButtonMsg.OKCancel_en:
                case ButtonMsg.OKCancel_zh:
                    results = new[] { DialogResult.OK, DialogResult.Cancel };
                    break;
                case ButtonMsg.YesNo_en:
                case ButtonMsg.YesNo_zh:
                    results = new[] { DialogResult.Yes, DialogResult.No };
                    break;
                case ButtonMsg.YesNoCancel_en:
                case ButtonMsg.YesNoCancel_zh:
                    results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    break;
                default:
                    results = new[] { DialogResult.OK };
                    break;
            }
            texts = new string[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                switch (results[i])
                {
                    case DialogResult.OK: texts[i] = en ? "OK" : "确定"; break;
                    case DialogResult.Cancel: texts[i] = en ? "Cancel" : "取消"; break;
                    case DialogResult.Yes: texts[i] = en ? "Yes" : "是"; break;
                    default: texts[i] = en ? "No" : "否"; break;
                }
            }
            return results;
        }

        class MessageForm : Form
        {
            public MessageForm(ButtonMsg buttons, string text, string caption)
            {
                Text = caption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                BackColor = Color.FromArgb(50, 50, 50);
                ForeColor = Color.White;
                Font = new Font("Microsoft YaHei", 9f);

                Label label = new Label();
                label.AutoSize = true;
                label.MaximumSize = new Size(420, 0);
                label.Text = text;
                label.Location = new Point(20, 20);
                Controls.Add(label);
                Size textSize = label.GetPreferredSize(new Size(420, 0));

                string[] texts;
                DialogResult[] results = Buttons(buttons, out texts);
                int buttonWidth = 80, gap = 10;
                int width = Math.Max(textSize.Width + 40, results.Length * (buttonWidth + gap) + 30);
                int top = 20 + textSize.Height + 20;
                ClientSize = new Size(width, top + 25 + 15);
                for (int i = 0; i < results.Length; i++)
                {
                    Button b = new Button();
                    b.Text = texts[i];
                    b.DialogResult = results[i];
                    b.FlatStyle = FlatStyle.Flat;
                    b.BackColor = Color.FromArgb(70, 70, 70);
                    b.Size = new Size(buttonWidth, 25);
                    b.Location = new Point(width - (results.Length - i) * (buttonWidth + gap) - 10, top);
                    Controls.Add(b);
                    if (i == 0)
                        AcceptButton = b;
                    if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1)
                        CancelButton = b;
                }
            }
        }
    }
}
