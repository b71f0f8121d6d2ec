using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// 注册: shows this computer's machine code and the registration's expiry, and saves the
    /// registration code the user enters to license.txt beside the program (line 1 machine code,
    /// line 2 registration code), where MainFormAT reads it at the next start.
    /// </summary>
    public class RegistForm : Form
    {
        private TextBox textBoxMachineCode;
        private TextBox textBoxRegistration;
        private Label labelExpiry;
        private Button buttonOK;
        private Button buttonCancel;

        public RegistForm(DateTime expiry)
        {
            // Any language but exactly "zh", including an unset null, gets the English texts.
            bool en = !"zh".Equals(COMMON.m_Language);
            this.Text = en ? "Registration" : "注册";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, 190);

            this.Controls.Add(new Label { Text = en ? "Machine code:" : "机器码：", Location = new Point(12, 18), Size = new Size(110, 20) });
            this.textBoxMachineCode = new TextBox { ReadOnly = true, Text = DeviceHelperClient.GetMachineCode(), Location = new Point(125, 15), Size = new Size(280, 24) };
            this.Controls.Add(this.textBoxMachineCode);

            this.Controls.Add(new Label { Text = en ? "Valid until:" : "有效期至：", Location = new Point(12, 52), Size = new Size(110, 20) });
            // 1900-01-01 is MainFormAT's value when no valid registration was found.
            string expiryText = expiry.Year <= 1900 ? (en ? "Not registered" : "未注册") : expiry.ToString("yyyy-MM-dd");
            this.labelExpiry = new Label { Text = expiryText, Location = new Point(125, 52), Size = new Size(280, 20) };
            this.Controls.Add(this.labelExpiry);

            this.Controls.Add(new Label { Text = en ? "Registration code:" : "注册码：", Location = new Point(12, 86), Size = new Size(110, 20) });
            // Prefilled with the current code so it can be edited; null gives an empty box.
            this.textBoxRegistration = new TextBox { Text = COMMON.m_Registration ?? "", Location = new Point(125, 83), Size = new Size(280, 24) };
            this.Controls.Add(this.textBoxRegistration);

            // No DialogResult here, so Enter or a click closes the dialog only once the click
            // handler sets one after saving.
            this.buttonOK = new Button { Text = en ? "Register" : "注册", Location = new Point(220, 140), Size = new Size(90, 30) };
            this.buttonOK.Click += buttonOK_Click;
            this.buttonCancel = new Button { Text = en ? "Cancel" : "取消", DialogResult = DialogResult.Cancel, Location = new Point(315, 140), Size = new Size(90, 30) };
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string registration = this.textBoxRegistration.Text.Trim();
            // A blank code keeps the dialog open and leaves license.txt and COMMON unchanged.
            if (registration == "")
                return;
            // Overwrites any existing license.txt, and ASCII turns non-ASCII characters into '?'.
            // A failed write throws before COMMON or DialogResult change.
            File.WriteAllLines(Path.Combine(Application.StartupPath, "license.txt"),
                new[] { this.textBoxMachineCode.Text, registration }, Encoding.ASCII);
            COMMON.m_MachineCode = this.textBoxMachineCode.Text;
            COMMON.m_Registration = registration;
            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
