/*
 * Serves the main form's tool strip and file browser. It converts temperatures between Celsius,
 * Fahrenheit and Kelvin, paints two tab controls by hand, switches tool pages from a row of
 * buttons, lists files from a removable drive, and chooses which tree context-menu items to show.
 * The four tool-button handlers share tab_tool_index and tool_buttons, so the highlighted button
 * stays in step with tabControl_tool's selected page. treeViewLocal_MouseDown stores where a right
 * click landed in treeView_code, and contextMenuTreeView_Opening reads that value when the menu
 * opens next.
 */
using HoneywellThermalAnalysis2;
using HoneywellThermalAnalysis2.Common;
using HoneywellThermalAnalysis2.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace Analysis
{
	public partial class MainFormAT : BaseForm
	{
		/// <summary>
		/// Picks one formula by conversion direction. For example, C_TO_F with 100 gives 100 * 9 /
		/// 5 + 32 = 212, and F_TO_K with 212 gives (212 - 32) * 5 / 9 + 273.15 = 373.15.
		/// </summary>
		public static float TempConversion(TEMP_UNIT_CONVERSION type, float temp)
		{
			// A direction with no matching case returns 0, not the input unchanged.
			float num = 0f;
			switch (type)
			{
			case TEMP_UNIT_CONVERSION.C_TO_F:
				// Worked example: 37 °C gives 37 * 9 = 333, then / 5 = 66.6, then + 32 = 98.6 °F.
				num = temp * 9f / 5f + 32f;
				break;
			case TEMP_UNIT_CONVERSION.C_TO_K:
				num = temp + 273.15f;
				break;
			case TEMP_UNIT_CONVERSION.F_TO_C:
				num = (temp - 32f) * 5f / 9f;
				break;
			case TEMP_UNIT_CONVERSION.F_TO_K:
				// Goes through Celsius first and then adds the Kelvin offset, so it equals F_TO_C
				// followed by C_TO_K.
				num = (temp - 32f) * 5f / 9f + 273.15f;
				break;
			case TEMP_UNIT_CONVERSION.K_TO_C:
				num = temp - 273.15f;
				break;
			case TEMP_UNIT_CONVERSION.K_TO_F:
				// Worked example: 300 K gives 26.85 °C, then * 9 / 5 + 32 = 80.33 °F.
				num = (temp - 273.15f) * 9f / 5f + 32f;
				break;
			}
			return num;
		}

        private void report_model_Click(object sender, EventArgs e)
        {
            // The template is expected next to the executable. Process.Start opens it with
            // whatever program the shell associates with .docx.
            string str = System.Windows.Forms.Application.StartupPath + "\\template.docx";
            // Any failure to start the file, such as a missing file or no associated program, ends
            // in the catch block. That block shows the "reportTemplate" resource message.
            try {
                Process.Start(str);
            } catch {
                MyMsgBox(languageCode, "reportTemplate", "ftpErrTitle", 1, "");
            }
        }

        private void button_about_Click(object sender, EventArgs e) {
            // ShowDialog is modal, so the main form waits until the about box is closed.
            new about() {
                StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen
            }.ShowDialog();
        }

        /// <summary>
        /// Each DrawItem call repaints the background and every tab in the strip, not only the tab
        /// named by e.Index.
        /// </summary>
        private void tabControl_tool_DrawItem(object sender, DrawItemEventArgs e)
        {
            Color color = Color.FromArgb(25, 25, 25);
            Color color2 = Color.FromArgb(50, 50, 50);
            Color color3 = Color.FromArgb(50, 50, 50);
            Color color4 = Color.FromArgb(255, 255, 255);
            Color color5 = color;
            // SelectedTab is null when nothing is selected, for example when there are no pages.
            // The fill colour then falls back to the darkest shade.
            if (tabControl_tool.SelectedTab != null) {
                color5 = tabControl_tool.SelectedTab.BackColor;
            }
            int num = 0;
            SolidBrush brush = new SolidBrush(color4);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            Image image = COMMON.m_bitmap_TabControlBack;
            e.Graphics.DrawImage(image, 0, 0, tabControl_tool.Width, tabControl_tool.Height);
            for (int i = 0; i < tabControl_tool.TabPages.Count; i++) {
                SolidBrush brush2 = null;
                Rectangle tabRect = tabControl_tool.GetTabRect(i);
                num += tabRect.Width;
                int height = tabRect.Height;
                // For the selected tab, two lines are drawn under it: one in the dark colour along
                // the bottom edge, and one in the page's back colour a pixel lower. Together they
                // make the tab appear joined to its page.
                if (tabControl_tool.SelectedTab == tabControl_tool.TabPages[i]) {
                    brush2 = new SolidBrush(color);
                    Pen pen = new Pen(color3);
                    e.Graphics.DrawRectangle(pen, tabRect);
                    e.Graphics.DrawLine(new Pen(color), new Point(tabRect.X, tabRect.Y + tabRect.Height), new Point(tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height));
                    e.Graphics.DrawLine(new Pen(color5), new Point(tabRect.X, tabRect.Y + tabRect.Height + 1), new Point(tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height + 1));
                }
                else {
                    // Unselected tabs are first grown 2 px upward and filled with the page colour.
                    // The face is then moved down 4 px and made 4 px shorter. For a tab at Y=2
                    // with H=20, the band covers Y=0 to Y=22 and the face covers Y=4 with height
                    // 18, so unselected tabs look 2 px lower than the selected one.
                    tabRect = new Rectangle(tabRect.X, tabRect.Y - 2, tabRect.Width, tabRect.Height + 2);
                    e.Graphics.FillRectangle(new SolidBrush(color5), tabRect);
                    brush2 = new SolidBrush(color2);
                    tabRect = new Rectangle(tabRect.X, tabRect.Y + 4, tabRect.Width, tabRect.Height - 4);
                    e.Graphics.FillRectangle(brush2, tabRect);
                    Pen pen2 = new Pen(color3);
                    e.Graphics.DrawRectangle(pen2, tabRect);
                }
            }
        }

        private void button1_Click(object sender, EventArgs e) {
            // Selects page 1 directly; tab_tool_index and the button colours are left unchanged.
            tabControl_tool.SelectedIndex = 1;
        }

        /// <summary>
        /// This handles tabControlFileInfo and reads rectangles, pages, selection and size
        /// from tabControlFileInfo. The drawing therefore follows that control's tab layout.
        /// </summary>
        private void tabControlFileInfo_DrawItem(object sender, DrawItemEventArgs e)
        {
            Color color = Color.FromArgb(25, 25, 25);
            Color color2 = Color.FromArgb(50, 50, 50);
            Color color3 = Color.FromArgb(50, 50, 50);
            Color color4 = Color.FromArgb(255, 255, 255);
            Color color5 = color;
            if (tabControlFileInfo.SelectedTab != null) {
                color5 = tabControlFileInfo.SelectedTab.BackColor;
            }
            int num = 0;
            SolidBrush brush = new SolidBrush(color4);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            Image image = COMMON.m_bitmap_TabControlBack;
            e.Graphics.DrawImage(image, 0, 0, tabControlFileInfo.Width, tabControlFileInfo.Height);
            // Uses the same colours and geometry as tabControl_tool_DrawItem, so both tab strips
            // look alike.
            for (int i = 0; i < tabControlFileInfo.TabPages.Count; i++) {
                SolidBrush brush2 = null;
                Rectangle tabRect = tabControlFileInfo.GetTabRect(i);
                num += tabRect.Width;
                int height = tabRect.Height;
                if (tabControlFileInfo.SelectedTab == tabControlFileInfo.TabPages[i]) {
                    brush2 = new SolidBrush(color);
                    Pen pen = new Pen(color3);
                    e.Graphics.DrawRectangle(pen, tabRect);
                    e.Graphics.DrawLine(new Pen(color), new Point(tabRect.X, tabRect.Y + tabRect.Height), new Point(tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height));
                    e.Graphics.DrawLine(new Pen(color5), new Point(tabRect.X, tabRect.Y + tabRect.Height + 1), new Point(tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height + 1));
                }
                else {
                    tabRect = new Rectangle(tabRect.X, tabRect.Y - 2, tabRect.Width, tabRect.Height + 2);
                    e.Graphics.FillRectangle(new SolidBrush(color5), tabRect);
                    brush2 = new SolidBrush(color2);
                    tabRect = new Rectangle(tabRect.X, tabRect.Y + 4, tabRect.Width, tabRect.Height - 4);
                    e.Graphics.FillRectangle(brush2, tabRect);
                    Pen pen2 = new Pen(color3);
                    e.Graphics.DrawRectangle(pen2, tabRect);
                }
            }
        }

        private void button_lead_Click(object sender, EventArgs e) {
            // tool_buttons is indexed by page number: 0 is setting, 1 is lead, 2 is screen and 3
            // is about. The target button gets the dark colour and the previous one goes back to
            // the lighter colour. If the page is already current, or the index is outside 0 to 3,
            // nothing happens.
            switch (tab_tool_index) {
            case 0:
            case 2:
            case 3: {
                    tool_buttons[1].BackColor = Color.FromArgb(25, 25, 25);
                    // This must run before tab_tool_index is overwritten, because it uses the old
                    // index to find the previous button.
                    tool_buttons[tab_tool_index].BackColor = Color.FromArgb(50, 50, 50);
                    tab_tool_index = 1;
                    tabControl_tool.SelectedIndex = tab_tool_index;
                    break;
                }
            case 1:
                break;
            }
        }

        private void button_screen_Click(object sender, EventArgs e) {
            button_filter.Focus();
            switch (tab_tool_index) {
            case 0:
            case 1:
            case 3: {
                    // Same switching pattern as button_lead_Click, here moving to page 2.
                    tool_buttons[2].BackColor = Color.FromArgb(25, 25, 25);
                    tool_buttons[tab_tool_index].BackColor = Color.FromArgb(50, 50, 50);
                    tab_tool_index = 2;
                    tabControl_tool.SelectedIndex = tab_tool_index;
                    break;
                }
            case 2:
                break;
            }
        }

        private void but_about_Click(object sender, EventArgs e) {
            switch (tab_tool_index) {
            case 0:
            case 1:
            case 2: {
                    // Same switching pattern, moving to page 3.
                    tool_buttons[3].BackColor = Color.FromArgb(25, 25, 25);
                    tool_buttons[tab_tool_index].BackColor = Color.FromArgb(50, 50, 50);
                    tab_tool_index = 3;
                    tabControl_tool.SelectedIndex = tab_tool_index;
                    break;
                }
            case 3:
                break;
            }
        }

        private void button_setting_Click(object sender, EventArgs e) {
            switch (tab_tool_index) {
            case 0:
                break;
            case 1:
            case 2:
            case 3: {
                    // Same switching pattern, moving to page 0.
                    tool_buttons[0].BackColor = Color.FromArgb(25, 25, 25);
                    tool_buttons[tab_tool_index].BackColor = Color.FromArgb(50, 50, 50);
                    tab_tool_index = 0;
                    tabControl_tool.SelectedIndex = tab_tool_index;
                    break;
                }
            }
        }

        private void usb_import_Click(object sender, EventArgs e)
        {
            string text = "";
            DriveInfo[] drives = DriveInfo.GetDrives();
            DriveInfo[] array = drives;
            // Only the first removable drive in GetDrives order is used, and text holds its root,
            // such as "E:\".
            foreach (DriveInfo driveInfo in array) {
                if (driveInfo.DriveType == DriveType.Removable) {
                    text = driveInfo.Name.ToString();
                    break;
                }
            }
            // An empty text means no removable drive was found, which leads to the "usbDetection"
            // message.
            if (!"".Equals(text)) {
                treeViewLocal.SelectedNode = null;
                if (temp_differ.Checked) {
                    temp_differ.Checked = false;
                }
                if (temp_section.Checked) {
                    temp_section.Checked = false;
                }
                // Any running transfer thread is stopped before the list is switched to the drive.
                if (tftpThread != null && tftpThread.IsAlive) {
                    tftpThread.Abort();
                    tftpThread = null;
                }
                // When the list holds FTP items, its items and image list are copied into
                // arryViewItem and tftpImages. This has to happen before ShowFilesInListView
                // refills myListView.
                if (is_ftp_items) {
                    is_ftp_items = false;
                    if (arryViewItem != null) {
                        arryViewItem = null;
                    }
                    arryViewItem = new ListViewItem[myListView.Items.Count];
                    tftpImages = myListView.LargeImageList;
                    myListView.Items.CopyTo(arryViewItem, 0);
                }
                COMMON.m_curPath = text;
                // String.Equals here is ordinal and case-sensitive, so "E:\" and "e:\" do not
                // match.
                if (ftpLocalPath.Equals(COMMON.m_curPath)) {
                    is_localTiffDir = true;
                }
                else {
                    is_localTiffDir = false;
                }
                tabControlFileInfo.Visible = false;
                ShowFilesInListView(COMMON.m_curPath);
            }
            else {
                MyMsgBox(languageCode, "usbDetection", "ftpErrTitle", 1, "");
            }
        }

        private void contextMenuTreeView_Opening(object sender, CancelEventArgs e)
        {
            // Cut, copy and paste are hidden on every opening.
            MenuItemTreeViewCut.Visible = false;
            MenuItemTreeViewCopy.Visible = false;
            MenuItemTreeViewPaste.Visible = false;
            // Code 2 means the click hit the selected node: delete and create folder are shown,
            // and rename is shown only for nodes that have a parent. Code 0 means empty space and
            // shows only add folder. Code 1 cancels the menu. Any other value changes only the
            // three items hidden above.
            if (treeView_code == 2) {
                MenuItemTreeViewDelete.Visible = true;
                MenuItemTreeViewCreateFolder.Visible = true;
                MenuItemTreeViewAddFolder.Visible = false;
                TreeNode selectedNode = treeViewLocal.SelectedNode;
                if (selectedNode == null) {
                    e.Cancel = true;
                }
                else if (selectedNode.Parent == null) {
                    MenuItemTreeViewRename.Visible = false;
                }
                else {
                    MenuItemTreeViewRename.Visible = true;
                }
            }
            else if (treeView_code == 0) {
                MenuItemTreeViewRename.Visible = false;
                MenuItemTreeViewDelete.Visible = false;
                MenuItemTreeViewCreateFolder.Visible = false;
                MenuItemTreeViewAddFolder.Visible = true;
            }
            else if (treeView_code == 1) {
                e.Cancel = true;
            }
        }

        private void myListView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only right clicks update the flag; other buttons leave its last value.
            if (e.Button == MouseButtons.Right) {
                if (myListView.GetItemAt(e.X, e.Y) == null) {
                    is_ListView_Opening = false;
                }
                else {
                    is_ListView_Opening = true;
                }
            }
        }

        private void treeViewLocal_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) {
                // A right click does not change the TreeView selection here. Clicking a node other
                // than the selected one therefore gives code 1, which suppresses the menu.
                TreeNode nodeAt = treeViewLocal.GetNodeAt(e.X, e.Y);
                if (nodeAt == null) {
                    treeView_code = 0;
                    return;
                }
                TreeNode selectedNode = treeViewLocal.SelectedNode;
                if (nodeAt.Equals(selectedNode)) {
                    treeView_code = 2;
                }
                else {
                    treeView_code = 1;
                }
            }
        }

        private void MyMsgBox(string languageCode, string msg, string title, int BoxMode, string err)
        {
            // msg and title are resource keys, not display text.
            string @string = resourceManager.GetString(msg);
            string string2 = resourceManager.GetString(title);
            // Only BoxMode 1 shows anything; other values return without a message.
            if (BoxMode == 1) {
                MessageBoxEx.ButtonMsg buttonMsg;
                // The parameter hides any member of the same name. Only the exact code "en" gets
                // the English OK button; every other code gets OK_zh.
                if ("en".Equals(languageCode)) {
                    buttonMsg = MessageBoxEx.ButtonMsg.OK_en;
                }
                else {
                    buttonMsg = MessageBoxEx.ButtonMsg.OK_zh;
                }
                // err is appended directly after the message text, so callers pass "" when there
                // is no detail.
                MessageBoxEx.Show(@string + err, string2, buttonMsg);
            }
        }

        private void progressStopPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Follows the dispose pattern: the components container is released only when
            // disposing is true, then the base form cleans up.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
