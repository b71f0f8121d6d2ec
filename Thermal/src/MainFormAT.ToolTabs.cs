/*
 * Part of the main form: it converts temperatures between units, owner-draws the headers of two
 * tab controls, switches the tool tabs from a row of buttons, lists the first removable drive's
 * files, shows localized message boxes and swaps caption-button images on hover. The tool-tab
 * handlers share tab_tool_index, which always matches the selected index of tabControl_tool and
 * the index into tool_buttons of the highlighted button. The tree view's right-button mouse-down
 * records in treeView_code where the click landed, and the context menu's Opening handler reads
 * that code to choose which items to show. Message texts come from resourceManager keys through
 * MyMsgBox.
 */
using Thermal.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IRAnalysis;
namespace Thermal
{
  public partial class MainFormAT : BaseForm
  {
    /// <summary>
    /// Converts a temperature with the formula the enum value selects. For example, 100 with C_TO_F
    /// gives 100 * 9 / 5 + 32 = 212, and 212 with F_TO_K gives (212 - 32) * 5 / 9 + 273.15 =
    /// 373.15.
    /// </summary>
    public float TempConversion(
      MainFormAT.TEMP_UNIT_CONVERSION type,
      float temp)
    {
      // Any enum value that no case matches leaves this at 0 and returns 0.0.
      float num = 0.0f;
      switch (type)
      {
        case MainFormAT.TEMP_UNIT_CONVERSION.C_TO_F:
          num = temp * 9f / 5f + 32f;
          break;
        case MainFormAT.TEMP_UNIT_CONVERSION.C_TO_K:
          num = temp + 273.15f;
          break;
        case MainFormAT.TEMP_UNIT_CONVERSION.F_TO_C:
          num = (temp - 32f) * 5f / 9f;
          break;
        case MainFormAT.TEMP_UNIT_CONVERSION.F_TO_K:
          // Goes through Celsius first, so the result is the F_TO_C value plus 273.15.
          num = (temp - 32f) * 5f / 9f + 273.15f;
          break;
        case MainFormAT.TEMP_UNIT_CONVERSION.K_TO_C:
          num = temp - 273.15f;
          break;
        case MainFormAT.TEMP_UNIT_CONVERSION.K_TO_F:
          num = (temp - 273.15f) * 9f / 5f + 32f;
          break;
      }
      return num;
    }
    private void report_model_Click(object sender, EventArgs e)
    {
      // The template is opened from the program's startup folder through the shell's file
      // association. Any exception from Process.Start is swallowed and shown as the localized
      // "reportTemplate" message instead.
      string fileName = Application.StartupPath + "\\template.docx";
      try
      {
        Process.Start(fileName);
      }
      catch
      {
        this.MyMsgBox(this.languageCode, "reportTemplate", "ftpErrTitle", 1, "");
      }
    }
    private void button_about_Click(object sender, EventArgs e) { new Analysis.about() { StartPosition = FormStartPosition.CenterScreen }.ShowDialog(); }
    /// <summary>
    /// Paints every tab header on each DrawItem call, whatever tab the event names. The background
    /// bitmap is stretched over the whole control first so the loop draws on top of it. The
    /// selected tab is outlined, and two lines under its bottom edge use the dark color and then
    /// the page color so the header runs into the page. Each other tab is shown as a gray box that
    /// sits 2 px lower.
    /// </summary>
    private void tabControl_tool_DrawItem(object sender, DrawItemEventArgs e)
    {
      Color backColor1 = Color.FromArgb(25, 25, 25);
      Color backColor2 = Color.FromArgb(50, 50, 50);
      Color color1 = Color.FromArgb(50, 50, 50);
      Color color2 = Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue);
      Color color3 = backColor1;
      // With no selected tab, the fill color falls back to the dark header color.
      if (this.tabControl_tool.SelectedTab != null)
        color3 = this.tabControl_tool.SelectedTab.BackColor;
      int x = 0;
      SolidBrush solidBrush1 = new SolidBrush(color2);
      StringFormat stringFormat = new StringFormat();
      stringFormat.Alignment = StringAlignment.Center;
      stringFormat.LineAlignment = StringAlignment.Center;
      Image mBitmapTabControlBack = COMMON.m_bitmap_TabControlBack;
      e.Graphics.DrawImage(mBitmapTabControlBack, 0, 0, this.tabControl_tool.Width, this.tabControl_tool.Height);
      for (int index = 0; index < this.tabControl_tool.TabPages.Count; ++index)
      {
        SolidBrush solidBrush2 = (SolidBrush) null;
        Rectangle tabRect = this.tabControl_tool.GetTabRect(index);
        x += tabRect.Width;
        int height = tabRect.Height;
        if (this.tabControl_tool.SelectedTab == this.tabControl_tool.TabPages[index])
        {
          solidBrush2 = new SolidBrush(backColor1);
          e.Graphics.DrawRectangle(new Pen(color1), tabRect);
          e.Graphics.DrawLine(new Pen(backColor1), new Point(tabRect.X, tabRect.Y + tabRect.Height), new Point(tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height));
          e.Graphics.DrawLine(new Pen(color3), new Point(tabRect.X, tabRect.Y + tabRect.Height + 1), new Point(tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height + 1));
        }
        else
        {
          // Example: a tab rect at Y=2 with H=20 becomes Y=0, H=22, so the page color also covers
          // the 2 px above the tab.
          tabRect = new Rectangle(tabRect.X, tabRect.Y - 2, tabRect.Width, tabRect.Height + 2);
          e.Graphics.FillRectangle((Brush) new SolidBrush(color3), tabRect);
          solidBrush2 = new SolidBrush(backColor2);
          // Continuing the example: Y=0, H=22 becomes Y=4, H=18, which leaves a 4 px band of page
          // color above the gray box.
          tabRect = new Rectangle(tabRect.X, tabRect.Y + 4, tabRect.Width, tabRect.Height - 4);
          e.Graphics.FillRectangle((Brush) solidBrush2, tabRect);
          e.Graphics.DrawRectangle(new Pen(color1), tabRect);
        }
      }
    }
    private void button1_Click(object sender, EventArgs e) { this.tabControl_tool.SelectedIndex = 1; }
    /// <summary>
    /// Draws tabControlFileInfo's headers with the same colors and geometry as the tool tab
    /// control.
    /// </summary>
    private void tabControlFileInfo_DrawItem(object sender, DrawItemEventArgs e)
    {
      Color backColor1 = Color.FromArgb(25, 25, 25);
      Color backColor2 = Color.FromArgb(50, 50, 50);
      Color color1 = Color.FromArgb(50, 50, 50);
      Color color2 = Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue);
      Color color3 = backColor1;
      if (this.tabControlFileInfo.SelectedTab != null)
        color3 = this.tabControlFileInfo.SelectedTab.BackColor;
      int x = 0;
      SolidBrush solidBrush1 = new SolidBrush(color2);
      StringFormat stringFormat = new StringFormat();
      stringFormat.Alignment = StringAlignment.Center;
      stringFormat.LineAlignment = StringAlignment.Center;
      Image mBitmapTabControlBack = COMMON.m_bitmap_TabControlBack;
      e.Graphics.DrawImage(mBitmapTabControlBack, 0, 0, this.tabControlFileInfo.Width, this.tabControlFileInfo.Height);
      for (int index = 0; index < this.tabControlFileInfo.TabPages.Count; ++index)
      {
        SolidBrush solidBrush2 = (SolidBrush) null;
        Rectangle tabRect = this.tabControlFileInfo.GetTabRect(index);
        x += tabRect.Width;
        int height = tabRect.Height;
        if (this.tabControlFileInfo.SelectedTab == this.tabControlFileInfo.TabPages[index])
        {
          solidBrush2 = new SolidBrush(backColor1);
          e.Graphics.DrawRectangle(new Pen(color1), tabRect);
          e.Graphics.DrawLine(new Pen(backColor1), new Point(tabRect.X, tabRect.Y + tabRect.Height), new Point(tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height));
          e.Graphics.DrawLine(new Pen(color3), new Point(tabRect.X, tabRect.Y + tabRect.Height + 1), new Point(tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height + 1));
        }
        else
        {
          tabRect = new Rectangle(tabRect.X, tabRect.Y - 2, tabRect.Width, tabRect.Height + 2);
          e.Graphics.FillRectangle((Brush) new SolidBrush(color3), tabRect);
          solidBrush2 = new SolidBrush(backColor2);
          tabRect = new Rectangle(tabRect.X, tabRect.Y + 4, tabRect.Width, tabRect.Height - 4);
          e.Graphics.FillRectangle((Brush) solidBrush2, tabRect);
          e.Graphics.DrawRectangle(new Pen(color1), tabRect);
        }
      }
    }
    /// <summary>
    /// Each of the four tool buttons gives its own button the dark active color, gives the old
    /// button the gray color back, stores the new index and selects the tab with that index. A
    /// click on the button that is already active, or an index outside 0 to 3, changes nothing.
    /// </summary>
    private void button_lead_Click(object sender, EventArgs e)
    {
      switch (this.tab_tool_index)
      {
        case 0:
        case 2:
        case 3:
          this.tool_buttons[1].BackColor = Color.FromArgb(25, 25, 25);
          this.tool_buttons[this.tab_tool_index].BackColor = Color.FromArgb(50, 50, 50);
          this.tab_tool_index = 1;
          this.tabControl_tool.SelectedIndex = this.tab_tool_index;
          break;
        case 1:
          break;
      }
    }
    private void button_screen_Click(object sender, EventArgs e)
    {
      // Focus moves to button_filter before the tab switch.
      this.button_filter.Focus();
      switch (this.tab_tool_index)
      {
        case 0:
        case 1:
        case 3:
          this.tool_buttons[2].BackColor = Color.FromArgb(25, 25, 25);
          this.tool_buttons[this.tab_tool_index].BackColor = Color.FromArgb(50, 50, 50);
          this.tab_tool_index = 2;
          this.tabControl_tool.SelectedIndex = this.tab_tool_index;
          break;
        case 2:
          break;
      }
    }
    private void but_about_Click(object sender, EventArgs e)
    {
      switch (this.tab_tool_index)
      {
        case 0:
        case 1:
        case 2:
          this.tool_buttons[3].BackColor = Color.FromArgb(25, 25, 25);
          this.tool_buttons[this.tab_tool_index].BackColor = Color.FromArgb(50, 50, 50);
          this.tab_tool_index = 3;
          this.tabControl_tool.SelectedIndex = this.tab_tool_index;
          break;
        case 3:
          break;
      }
    }
    /// <summary>
    /// Brings back tab 0. Unlike the other three buttons, it has nothing to do when tab 0 is
    /// already active.
    /// </summary>
    private void button_setting_Click(object sender, EventArgs e)
    {
      switch (this.tab_tool_index)
      {
        case 0:
          break;
        case 1:
        case 2:
        case 3:
          this.tool_buttons[0].BackColor = Color.FromArgb(25, 25, 25);
          this.tool_buttons[this.tab_tool_index].BackColor = Color.FromArgb(50, 50, 50);
          this.tab_tool_index = 0;
          this.tabControl_tool.SelectedIndex = this.tab_tool_index;
          break;
      }
    }
    /// <summary>
    /// Takes the first drive that GetDrives reports as Removable and makes its root the current
    /// path. Before the list is refilled, it clears the tree selection, unchecks temp_differ and
    /// temp_section, and stops a running transfer thread. A copy of the FTP listing is kept when
    /// one is on show.
    /// </summary>
    private void usb_import_Click(object sender, EventArgs e)
    {
      string str = "";
      foreach (DriveInfo drive in DriveInfo.GetDrives())
      {
        if (drive.DriveType == DriveType.Removable)
        {
          str = drive.Name.ToString();
          break;
        }
      }
      // str stays empty when no removable drive is found, and then only the "usbDetection" message
      // is shown.
      if (!"".Equals(str))
      {
        this.treeViewLocal.SelectedNode = (TreeNode) null;
        if (this.temp_differ.Checked)
          this.temp_differ.Checked = false;
        if (this.temp_section.Checked)
          this.temp_section.Checked = false;
        // The thread is aborted only while it is still alive, and the field is set to null so
        // later code sees no thread.
        if (this.tftpThread != null && this.tftpThread.IsAlive)
        {
          this.tftpThread.Abort();
          this.tftpThread = (Thread) null;
        }
        if (this.is_ftp_items)
        {
          this.is_ftp_items = false;
          if (this.arryViewItem != null)
            this.arryViewItem = (ListViewItem[]) null;
          // When the list shows FTP items, its items are copied into arryViewItem and its
          // LargeImageList into tftpImages before ShowFilesInListView replaces them. is_ftp_items
          // is cleared, so a second import does not copy the drive listing over this copy.
          this.arryViewItem = new ListViewItem[this.myListView.Items.Count];
          this.tftpImages = this.myListView.LargeImageList;
          this.myListView.Items.CopyTo((Array) this.arryViewItem, 0);
        }
        COMMON.m_curPath = str;
        this.is_localTiffDir = true;
        // is_localTiffDir is set and the file-info tabs are hidden before the drive's files are
        // listed.
        this.tabControlFileInfo.Visible = false;
        this.ShowFilesInListView(COMMON.m_curPath);
      }
      else
        this.MyMsgBox(this.languageCode, "usbDetection", "ftpErrTitle", 1, "");
    }
    /// <summary>
    /// Cut, copy and paste are always hidden. Code 2 (right-click on the selected node) shows
    /// delete and create-folder, and shows rename only for a node with a parent. The menu is
    /// cancelled when no node is selected. Code 0 (empty area) shows only add-folder, and code 1 (a
    /// node other than the selected one) cancels the menu.
    /// </summary>
    private void contextMenuTreeView_Opening(object sender, CancelEventArgs e)
    {
      this.MenuItemTreeViewCut.Visible = false;
      this.MenuItemTreeViewCopy.Visible = false;
      this.MenuItemTreeViewPaste.Visible = false;
      if (this.treeView_code == 2)
      {
        this.MenuItemTreeViewDelete.Visible = true;
        this.MenuItemTreeViewCreateFolder.Visible = true;
        this.MenuItemTreeViewAddFolder.Visible = false;
        TreeNode selectedNode = this.treeViewLocal.SelectedNode;
        if (selectedNode == null)
        {
          e.Cancel = true;
        }
        else
        {
          if (selectedNode.Parent == null)
            this.MenuItemTreeViewRename.Visible = false;
          else
            this.MenuItemTreeViewRename.Visible = true;
        }
      }
      else if (this.treeView_code == 0)
      {
        this.MenuItemTreeViewRename.Visible = false;
        this.MenuItemTreeViewDelete.Visible = false;
        this.MenuItemTreeViewCreateFolder.Visible = false;
        this.MenuItemTreeViewAddFolder.Visible = true;
      }
      else
      {
        // Any other code returns with the menu open and the item visibility left as it was last
        // set.
        if (this.treeView_code != 1)
          return;
        e.Cancel = true;
      }
    }
    private void myListView_MouseDown(object sender, MouseEventArgs e)
    {
      // Only right-button presses change is_ListView_Opening, which records whether the press
      // landed on an item.
      if (e.Button != MouseButtons.Right)
        return;
      if (this.myListView.GetItemAt(e.X, e.Y) == null)
        this.is_ListView_Opening = false;
      else
        this.is_ListView_Opening = true;
      // A rename in progress ends here, before the list handles the click: Mono's list ends it
      // inside its own mouse-down and then loses the clicked item.
      this.myListView.Focus();
    }
    /// <summary>
    /// Classifies a right-click for the context menu: 0 for empty space, 2 for the selected node, 1
    /// for any other node. Other buttons leave treeView_code unchanged.
    /// </summary>
    private void treeViewLocal_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
        return;
      TreeNode nodeAt = this.treeViewLocal.GetNodeAt(e.X, e.Y);
      if (nodeAt == null)
      {
        this.treeView_code = 0;
      }
      else
      {
        TreeNode selectedNode = this.treeViewLocal.SelectedNode;
        if (nodeAt.Equals((object) selectedNode))
          this.treeView_code = 2;
        else
          this.treeView_code = 1;
      }
    }
    /// <summary>
    /// msg and title are resource keys, and err is added to the looked-up message as it stands. A
    /// message box appears only for BoxMode 1. The language code "en" gets the OK_en button set,
    /// and any other code gets OK_zh.
    /// </summary>
    private void MyMsgBox(
      string languageCode,
      string msg,
      string title,
      int BoxMode = 1,
      string err = "")
    {
      string str1 = this.resourceManager.GetString(msg);
      string str2 = this.resourceManager.GetString(title);
      // Any other BoxMode returns after the lookups without showing anything.
      if (BoxMode != 1)
        return;
      if ("en".Equals(languageCode))
        MessageBoxEx.Show(str1 + err, str2, MessageBoxEx.ButtonMsg.OK_en);
      else
        MessageBoxEx.Show(str1 + err, str2, MessageBoxEx.ButtonMsg.OK_zh);
    }
    private void progressStopPanel_Paint(object sender, PaintEventArgs e)
    {
    }
    private void linkLabel_email_LinkClicked(
      object sender,
      LinkLabelLinkClickedEventArgs e)
    {
      // Opens a mailto address built from the link label's text, using outlook.exe as the program
      // to start.
      Process.Start("outlook.exe", "mailto:" + this.linkLabel_email.Text);
    }
    private void linkLabel_website_LinkClicked(
      object sender,
      LinkLabelLinkClickedEventArgs e)
    {
      // Passes the label's text as the argument to IExplore.
      Process.Start("IExplore", this.linkLabel_website.Text);
    }
    /// <summary>
    /// Each caption panel swaps its background image on hover: entering shows one image, and
    /// leaving shows the matching "_e" image.
    /// </summary>
    private void panel_FormMin_MouseEnter(object sender, EventArgs e)
    {
      this.panel_FormMin.BackgroundImage = (Image) Resources.from_min;
    }
    private void panel_FormMin_MouseLeave(object sender, EventArgs e)
    {
      this.panel_FormMin.BackgroundImage = (Image) Resources.from_min_e;
    }
    /// <summary>
    /// In the Normal window state, the maximize panel shows the form_Max pair of images. In any
    /// other state it shows the from_max pair.
    /// </summary>
    private void panel_FormMax_MouseEnter(object sender, EventArgs e)
    {
      if (this.WindowState == FormWindowState.Normal)
        this.panel_FormMax.BackgroundImage = (Image) Resources.form_Max;
      else
        this.panel_FormMax.BackgroundImage = (Image) Resources.from_max;
    }
    private void panel_FormMax_MouseLeave(object sender, EventArgs e)
    {
      if (this.WindowState == FormWindowState.Normal)
        this.panel_FormMax.BackgroundImage = (Image) Resources.form_Max_e;
      else
        this.panel_FormMax.BackgroundImage = (Image) Resources.from_max_e;
    }
    private void panel_FormClose_MouseEnter(object sender, EventArgs e)
    {
      this.panel_FormClose.BackgroundImage = (Image) Resources.from_close;
    }
    private void panel_FormClose_MouseLeave(object sender, EventArgs e)
    {
      this.panel_FormClose.BackgroundImage = (Image) Resources.from_close_e;
    }
    /// <summary>
    /// Disposes the components container only when disposing is true, then calls the base Dispose
    /// in every case.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }
  }
}
