using System;
using System.Drawing;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// The editor of a free text label on the picture: a text box with OK and Cancel. The window
    /// shows it where the label goes (with the old text when a label is edited), and takes
    /// LabelText, LabelFont and LabelColor on AfterOK; Enter is OK, Escape is Cancel.
    /// </summary>
    public class PureLabelEdit : UserControl
    {
        public event EventHandler AfterOK;
        public event EventHandler AfterCancel;

        public Font LabelFont = new Font("Microsoft YaHei", 12f);
        public Color LabelColor = Color.White;

        readonly TextBox textBox;
        readonly Button buttonOK;
        readonly Button buttonCancel;

        public PureLabelEdit()
        {
            BackColor = Color.FromArgb(50, 50, 50);
            textBox = new TextBox { Multiline = true, BorderStyle = BorderStyle.FixedSingle, BackColor = Color.FromArgb(70, 70, 70), ForeColor = Color.White, AcceptsReturn = false };
            buttonOK = new Button { Text = "OK", FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
            buttonCancel = new Button { Text = "Cancel", FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
            if (!"en".Equals(System.Threading.Thread.CurrentThread.CurrentUICulture.Name))
            {
                buttonOK.Text = "确定";
                buttonCancel.Text = "取消";
            }
            buttonOK.Click += (s, e) => OK();
            buttonCancel.Click += (s, e) => Cancel();
            textBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter && !e.Shift) { e.SuppressKeyPress = true; OK(); }
                else if (e.KeyCode == Keys.Escape) { e.SuppressKeyPress = true; Cancel(); }
            };
            Controls.Add(textBox);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Size = new Size(200, 80);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (textBox == null)
                return;
            int bh = 24, bw = 64;
            textBox.SetBounds(2, 2, Math.Max(10, Width - 4), Math.Max(10, Height - bh - 6));
            buttonCancel.SetBounds(Width - bw - 2, Height - bh - 2, bw, bh);
            buttonOK.SetBounds(Width - 2 * bw - 6, Height - bh - 2, bw, bh);
        }

        public string LabelText
        {
            get { return textBox.Text; }
            set { textBox.Text = value ?? ""; }
        }

        /// <summary>
        /// Shows the editor at p with text (empty for a new label), ready to type.
        /// </summary>
        public void ShowEdit(Point p, string text)
        {
            LabelText = text;
            Location = p;
            Visible = true;
            BringToFront();
            textBox.Focus();
            textBox.SelectAll();
        }

        void OK()
        {
            Visible = false;
            if (AfterOK != null)
                AfterOK(this, EventArgs.Empty);
        }

        void Cancel()
        {
            Visible = false;
            if (AfterCancel != null)
                AfterCancel(this, EventArgs.Empty);
        }
    }
}
