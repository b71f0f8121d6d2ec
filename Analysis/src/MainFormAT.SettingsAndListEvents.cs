/*
 * Wires the main form's load-time setup, FTP transfer callbacks, file-list interactions, language
 * and temperature-unit settings, temperature filtering and edge-drag resizing. Load starts the
 * TIFF library, creates the FTP client, captures the UI synchronization context, seeds the combo
 * boxes from COMMON and installs a global mouse hook. FTP callbacks arrive off the UI thread and
 * reach the list through Invoke or a post to the captured context; scroll handlers fetch more FTP
 * thumbnails in batches tracked by ftpShowIndex. Setting changes are written to the application's
 * mapped config file and then reload the list from COMMON.m_curPath. The filter button turns the
 * temperature controls into Filter objects and passes them to a background thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AnalysisSDKAdapter;
using FTPClient;
using TiffextDll;
using IRAnalysis;
using System.Diagnostics.Eventing.Reader;
using System.Configuration;
using Analysis.resources;

namespace Analysis
{
    public partial class MainFormAT : BaseForm
    {
        #region============ SdkInit=============== 

        private void MainFormAT_Load(object sender, EventArgs e)
        {
            // The TIFF library is initialised here at load, before the double-click handler opens
            // any TIFF file through TiffextApi.
            TiffextApi._XTIFFInitialize();
            // The FTP client is created with a fixed host and an empty user name and password; its
            // two completion events below are how FTP data reaches this form.
            rallefenFtpClient = new RallefenFtpClient("192.168.1.1", "", "");
            //设置同步上下文

            mainThreadSynContext = SynchronizationContext.Current;
            // The context captured just above is the UI thread's, because Load runs on that
            // thread; it is captured before these handlers are attached, since the
            // download-finished handler posts through it.
            rallefenFtpClient.DownLoadFinished += _rallefenFTP_DownloadFinished;
            rallefenFtpClient.TransferFinishedGetStream += _rallefenFTP_TransferFinishedGetStream;
            //切换界面语言
            if ("zh".Equals(COMMON.m_Language))
            {
                // The language box maps "zh" to index 0 and any other stored value to index 1. If
                // the TextChanged handlers below are attached to these boxes, changing
                // SelectedIndex here runs them, which reapplies the language and writes it back to
                // the config file.
                comboBox_language.SelectedIndex = 0;
            }
            else
            {
                comboBox_language.SelectedIndex = 1;
            }
            //切换温度单位 
            if ("℃".Equals(COMMON.m_TempUnit))
            {
                // Unit mapping: "℃" selects index 0, "K" selects index 2, and any other stored
                // value, including null, falls through to index 1.
                comboBox_unit.SelectedIndex = 0;
            }
            else if ("K".Equals(COMMON.m_TempUnit))
            {
                comboBox_unit.SelectedIndex = 2;
            }
            else
            {
                comboBox_unit.SelectedIndex = 1;
            }
            dTempType.SelectedIndex = 0;



            // The global hook reports left-button releases anywhere on screen, so a resize drag
            // that ends outside the form still resets the cursor and direction; the hook is
            // removed again in FormClosed.
            mh = new MouseHook();
            mh.SetHook();
            mh.MouseUpEvent += new MouseHook.MouseUpHandler(mh_MouseUpEvent);
            // Clipping each tab control to the rectangle of its page hides the tab header strip,
            // so pages are switched only from code, for example through tool_buttons and the
            // file-type switch in ItemSelectionChanged.
            this.tabControl_tool.Region = new Region(
                new RectangleF(tabPage_setting.Left, tabPage_setting.Top, tabPage_setting.Width, tabPage_setting.Height));
            this.tabControlFileInfo.Region = new Region(
                new RectangleF(tabPageImage.Left, tabPageImage.Top, tabPageImage.Width, tabPageImage.Height));
            // tool_buttons keeps the buttons in the same order as their tab pages, starting from
            // tab index 0.
            this.tab_tool_index = 0;
            this.tool_buttons = new List<Button>();
            this.tool_buttons.Add(this.button_setting);
            this.tool_buttons.Add(this.button_lead);
            this.tool_buttons.Add(this.button_screen);
            this.tool_buttons.Add(this.but_about);

        }
        private void MainFormAT_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes the hook installed in Load so the global callback stops once the form is
            // closed.
            mh.UnHook();
        }

        private void mh_MouseUpEvent(object sender, MouseEventArgs e)
        {
            // Only a left release resets the state; this ends any resize that MainFormAT_MouseMove
            // and MainFormAT_MouseDown began.
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.Arrow;
                direction = MouseDirection.None;
            }
        }
        #endregion

        #region==============FTP===============
        /// <summary>
        /// Raised by the FTP client once a thumbnail transfer finishes, on whatever thread the
        /// client uses. Invoke is synchronous, so the item is on the list before the stream is
        /// closed and the counter is advanced.
        /// </summary>
        private void _rallefenFTP_TransferFinishedGetStream(string fileName, Stream stream, long fileSize)
        {
            FileInfoWithIcon showFileInfo = new FileInfoWithIcon(fileName, stream, fileSize);
            this.Invoke(myAddListViewUI, new object[] { showFileInfo });
            Application.DoEvents();
            stream.Close();
            // ftpShowIndex counts the thumbnails actually shown; the scroll handlers compare it
            // with ftpList to decide where the next batch starts.
            ftpShowIndex++;
        }
        private void _rallefenFTP_DownloadFinished(string filePath)
        {
            // Post is asynchronous, so DownLoadStep runs later on the UI thread and the FTP
            // client's thread carries on at once.
            mainThreadSynContext.Post(new SendOrPostCallback(this.DownLoadStep), null);
            Console.WriteLine(DateTime.Now.ToString() + ":" + filePath);
        }
        #endregion

        #region===========================Click事件===========================


        private void MenuItemTftpDown_Click(object sender, EventArgs e)
        {
            // With nothing selected the click does nothing, and no thread or progress panel is
            // started.
            if (myListView.SelectedItems.Count == 0)
            {
                return;
            }
            // The shared list is emptied only when no download is running; the running thread was
            // started with this same list object, so names selected while it runs are added to the
            // list it holds.
            if (this.ftpDownloadThread == null || !this.ftpDownloadThread.IsAlive)
            {
                this.downLoadfiles.Clear();
            }
            foreach (ListViewItem data in this.myListView.SelectedItems)
            {
                this.downLoadfiles.Add(data.Text);
            }
            // A new thread starts only when none is alive. The progress bar is sized from the list
            // count at this moment, so names added later do not change its maximum.
            if (this.ftpDownloadThread == null || !this.ftpDownloadThread.IsAlive)
            {
                this.ftpDownloadThread = null;
                this.ftpDownloadThread = new Thread(DownloadTifFile);
                ftpDownloadThread.Start(this.downLoadfiles);
                this.is_ftp_download = true;
                progressStop.SetProgress(this.downLoadfiles.Count(), 0, 1);
                this.progressStopPanel.Visible = true;
            }
        }
        //删除文件
        private void MenuItemListVDelete_Click(object sender, EventArgs e)
        {
            if (myListView.SelectedItems.Count == 0)
            {
                return;
            }
            // Full paths are collected before the confirmation dialog so that the count shown in
            // the message matches the files that will be deleted.
            List<string> deleteFiles = new List<string>();
            foreach (ListViewItem file in myListView.SelectedItems)
            {
                deleteFiles.Add(Path.Combine(COMMON.m_curPath, file.Text));
            }
            string messageStr1 = resourceManager.GetString("deleteFileCountOne");
            string messageStr2 = resourceManager.GetString("deleteFileCountTwo");
            string titleStr = resourceManager.GetString("deleteFileTitle");
            string messageStr3 = resourceManager.GetString("deleteFileFailure");
            MessageBoxEx.ButtonMsg bm;
            MessageBoxEx.ButtonMsg bm2;
            // Dialog buttons follow the current UI language; "en" uses the English variants and
            // any other code uses the Chinese ones.
            if ("en".Equals(languageCode))
            {
                bm = MessageBoxEx.ButtonMsg.YesNo_en;
                bm2 = MessageBoxEx.ButtonMsg.OK_en;
            }
            else
            {
                bm = MessageBoxEx.ButtonMsg.YesNo_zh;
                bm2 = MessageBoxEx.ButtonMsg.OK_zh;
            }
            // The message puts the selected count between two resource strings; any answer other
            // than Yes leaves every file untouched.
            if (MessageBoxEx.Show(messageStr1 + deleteFiles.Count + messageStr2, titleStr, bm) != DialogResult.Yes)
            {
                return;
            }
            foreach (string path in deleteFiles)
            {
                // Each file is deleted on its own, so one failure shows its message and the loop
                // goes on with the rest.
                try
                {
                    File.Delete(path);
                }
                catch (Exception exce)
                {
                    MessageBoxEx.Show(messageStr3 + exce.Message, titleStr, bm2);
                }
            }
            // The list is always rebuilt from disk afterwards, including after partial failures,
            // so it shows what actually remains.
            this.ShowFilesInListView(COMMON.m_curPath);

        }
        /// <summary>
        /// Renames the file on disk when a list label edit ends. Setting CancelEdit reverts the
        /// label whenever the file was not moved because of an empty name, an existing target or a
        /// refused extension change.
        /// </summary>
        private void myListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            string label = e.Label;
            // A null label means the edit ended without a new value, so there is nothing to
            // rename.
            if (label == null)
            {
                return;
            }
          
            // The names are compared case-insensitively, so "A.TIF" to "a.tif" counts as no change
            // and returns without a move.
            string oldName = myListView.Items[e.Item].Text;
            // 如果名称相同，则直接返回
            if (label.ToLower() == oldName.ToLower())
            {
                return;
            }
            // 如果名称为空，则返回
            if (label == "")
            {
                e.CancelEdit = true;
                MyMsgBox(languageCode, "renameFileEmpty", "renameFileTitle", 1, "");
                return;
            }
            // 如果文件名已存在
            if (File.Exists(Path.Combine(COMMON.m_curPath, label)))
            {
                e.CancelEdit = true;
                MyMsgBox(languageCode, "renameFileRepeat", "renameFileTitle", 1, "");
                return;
            }
            // flag records that the extension changed, which decides whether the list refresh is
            // deferred after the move.
            bool flag = false;
            string oldExtension = Path.GetExtension(oldName).ToLower();
            string newExtension = Path.GetExtension(label).ToLower();
            if (oldExtension != newExtension)
            {
                flag = true;
                //询问是否改变后缀
                string titleStr = resourceManager.GetString("renameFileTitle");
                MessageBoxEx.ButtonMsg bm;
                if ("en".Equals(languageCode))
                {
                    bm = MessageBoxEx.ButtonMsg.OKCancel_en;
                }
                else
                {
                    bm = MessageBoxEx.ButtonMsg.OKCancel_zh;
                }
                // Cancelling the extension prompt reverts the label; OK carries on to the move
                // with the new extension.
                if (MessageBoxEx.Show(resourceManager.GetString("renameFileSuffix"), titleStr, bm) == DialogResult.Cancel)
                {
                    e.CancelEdit = true;
                    return;
                }
            }
            try
            {
                //更改名称
                File.Move(Path.Combine(COMMON.m_curPath, oldName), Path.Combine(COMMON.m_curPath, label));
                // The label edit is accepted only after File.Move succeeds.
                e.CancelEdit = false;
                //后缀改变时 刷新暂时无效
                if (flag)
                {
                    // Instead of refreshing here, timerGeneral is armed with Tag 1 to fire after
                    // 300 ms, and refreshedaftertimerenabled is cleared first.
                    refreshedaftertimerenabled = false;
                    timerGeneral.Interval = 300;
                    timerGeneral.Tag = 1;
                    timerGeneral.Enabled = true;
                }
            }
            catch (Exception exce)
            {
                // Any failure in the move, such as a locked or missing file, reverts the label and
                // shows the exception text with the rename-failure message.
                e.CancelEdit = true;
                MyMsgBox(languageCode, "renameFailure", "renameFileTitle", 1, exce.Message);
            }


        }
        private void myListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // With no selection the details panel is hidden so stale values from the last file are
            // not shown.
            if (myListView.SelectedItems.Count == 0)
            {
                this.tabControlFileInfo.Visible = false;
                return;
            }
            // With several items selected, the details show the last entry of SelectedItems.
            ListViewItem viewItem = myListView.SelectedItems[myListView.SelectedItems.Count - 1];
            if (viewItem == null)
            {
                this.tabControlFileInfo.Visible = false;
                return;
            }
            // Each list item's Tag must hold a FileTypeAT value for this cast. Setting a page's
            // Parent to null takes it out of the tab control, so only the page for this file type
            // remains.
            switch ((FileTypeAT)viewItem.Tag)
            {
                case FileTypeAT.IMG:
                    tabPageImage.Parent = this.tabControlFileInfo;
                    tabPageVideo.Parent = null;
                    tabPageGPS.Parent = null;
                    // The sub-item indexes follow the column layout used when the list is filled:
                    // 1 created, 2 modified, 3 size, 4 pixels, 5–7 longitude, latitude and
                    // altitude, 8–9 max and min temperature, and 12 shooting time.
                    labelPCreateTime.Text = viewItem.SubItems[1].Text;
                    labelPModifyTime.Text = viewItem.SubItems[2].Text;
                    labelPShootTime.Text = viewItem.SubItems[12].Text;
                    labelPSize.Text = viewItem.SubItems[3].Text;
                    labelPPixle.Text = viewItem.SubItems[4].Text;
                    labelPLong.Text = viewItem.SubItems[5].Text;
                    labelPLat.Text = viewItem.SubItems[6].Text;
                    labelPAlt.Text = viewItem.SubItems[7].Text;
                    labelPMaxTemp.Text = viewItem.SubItems[8].Text;
                    labelPMinTemp.Text = viewItem.SubItems[9].Text;
                    this.tabControlFileInfo.Visible = true;
                    break;
                case FileTypeAT.MOV:
                    tabPageImage.Parent = null;
                    tabPageVideo.Parent = this.tabControlFileInfo;
                    tabPageGPS.Parent = null;
                    // Videos reuse columns 1–4, take the duration from column p_reginfolen and the
                    // frame rate from column 11.
                    labelVCreateTime.Text = viewItem.SubItems[1].Text;
                    labelVModifyTime.Text = viewItem.SubItems[2].Text;
                    labelVSize.Text = viewItem.SubItems[3].Text;
                    labelVPixle.Text = viewItem.SubItems[4].Text;
                    labelVDuration.Text = viewItem.SubItems[p_reginfolen].Text;
                    labelFPS.Text = viewItem.SubItems[11].Text;
                    this.tabControlFileInfo.Visible = true;
                    break;
                case FileTypeAT.GPS:
                    tabPageImage.Parent = null;
                    tabPageVideo.Parent = null;
                    tabPageGPS.Parent = this.tabControlFileInfo;
                    // GPS entries show only the time, size and duration columns.
                    labelGCreateTime.Text = viewItem.SubItems[1].Text;
                    labelGModifyTime.Text = viewItem.SubItems[2].Text;
                    labelGSize.Text = viewItem.SubItems[3].Text;
                    labelGDuration.Text = viewItem.SubItems[p_reginfolen].Text;
                    this.tabControlFileInfo.Visible = true;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// The Open menu item is enabled only when the cursor is over a list item; any exception
        /// during the hit test is swallowed and leaves the item as it was.
        /// </summary>
        private void myListView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                ListView clickedListView = sender as ListView;
                Point nowMousePoint = clickedListView.PointToClient(Cursor.Position);
                if (clickedListView.HitTest(nowMousePoint.X, nowMousePoint.Y).Item == null)
                {
                    MenuItemListVOpen.Enabled = false;
                }
                else
                {
                    MenuItemListVOpen.Enabled = true;
                }
            }
            catch (Exception)
            {
            }
        }
        private void myListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click opens only local files; in FTP listing mode it does nothing.
            if (is_ftp_items)
            {
                return;
            }
            ListViewHitTestInfo info = myListView.HitTest(e.X, e.Y);
            if (info.Item == null)
            {
                return;
            }
            // The Tag is read before the existence check and is passed unchanged to the open
            // routines.
            FileTypeAT fileType = (FileTypeAT)info.Item.Tag;

            //查看文件是否存在
            if (!File.Exists(COMMON.m_curPath + "\\" + info.Item.Text))
            {
                MyMsgBox(languageCode, "fileNotExist", "ftpErrTitle", 1, "");
                return;
            }
            string fileExtension = Path.GetExtension(COMMON.m_curPath + "\\" + info.Item.Text).ToLower();
            if (".tif".Equals(fileExtension))
            {
                // The handle is opened only to validate the file; OpenTifFile receives the path,
                // and the handle is closed after it returns.
                IntPtr opentif = TiffextApi.TIFFdytOpen(COMMON.m_curPath + "\\" + info.Item.Text, "r");
                // Only files that open, carry a valid tag block and report either the version held
                // in rallefenTifVersion or 12000 are passed on; anything else is closed and ignored
                // without a message, so the user sees no reaction to the double click.
                if (opentif == IntPtr.Zero || !TiffextApi.TIFF_validTIFFTag(opentif) || !(rallefenTifVersion.Equals(TiffextApi.TIFF_getVersion(opentif).ToString()) || "12000".Equals(TiffextApi.TIFF_getVersion(opentif).ToString())))
                {
                    TiffextApi.TIFFdytClose(opentif);
                    return;
                }
                OpenTifFile(fileType, COMMON.m_curPath + "\\" + info.Item.Text);
                TiffextApi.TIFFdytClose(opentif);
            }
            else if (".jpg".Equals(fileExtension) || ".mp4".Equals(fileExtension))
            {
                // JPEG and MP4 files skip TIFF validation; any other extension is ignored.
                OpenOneFile(fileType, COMMON.m_curPath + "\\" + info.Item.Text);
            }

        }

        /// <summary>
        /// Fetches the next batch of FTP thumbnails when a middle-button scroll nears the end of
        /// what has been loaded, and only when no thumbnail thread is running.
        /// </summary>
        private void myListView_NcmButtonRolling(object sender, EventArgs e)
        {
            if (is_ftp_items && (tftpThread == null || !tftpThread.IsAlive))
            {
                int listHeight = myListView.Height;
                // Probes the item 50 pixels from the left and 50 pixels above the bottom of the
                // list, which approximates the lowest visible row.
                ListViewItem currentItem = myListView.GetItemAt(50, listHeight - 50);
                if (currentItem != null)
                {
                    Console.WriteLine(currentItem.Text + ":" + currentItem.Index + ":" + currentItem.Bounds.Width);
                    int viewWidth = myListView.Width;
                    int itemWidth = currentItem.Bounds.Width;
                    // viewCount estimates the number of items in one row from the list width
                    // divided by the item width.
                    int viewCount = viewWidth / itemWidth;
                    // Another batch is fetched only when the item near the bottom-left of the view
                    // is within one visible row of the last loaded index, and only while
                    // ftpShowIndex is short of the end of ftpList. With a view 600 wide and
                    // items 120 wide, viewCount is 5, so the load starts once the visible item
                    // reaches ftpShowIndex - 5.
                    if (currentItem.Index >= ftpShowIndex - viewCount && ftpShowIndex < ftpList.Count())
                    {
                        if (tftpThread == null || !tftpThread.IsAlive)
                        {
                            Console.WriteLine("重新加载数据...");
                            int endIndex;
                            // The batch is capped at the end of ftpList. For example, with
                            // ftpShowIndex 40, ftpBatchCount 20 and 50 names, endIndex becomes 50
                            // and only 10 thumbnails are requested.
                            if (ftpShowIndex + ftpBatchCount > ftpList.Count())
                            {
                                endIndex = ftpList.Count();
                            }
                            else
                            {
                                endIndex = ftpShowIndex + ftpBatchCount;
                            }
                            tftpThread = null;
                            List<string> str = new List<string>();
                            for (int i = ftpShowIndex; i < endIndex; i++)
                            {
                                str.Add(ftpList[i]);
                            }
                            // The thread receives a copy of the names in that range, so ftpList is
                            // only read here; ftpShowIndex then advances in the transfer callback
                            // as each thumbnail arrives.
                            tftpThread = new Thread(GetFtpThumbnail);
                            tftpThread.Start(str);
                        }
                    }
                }
                Console.WriteLine("中键滚动");
            }
        }
        /// <summary>
        /// Uses the same batch test and loading steps as the middle-button handler above, run on
        /// vertical scrolling.
        /// </summary>
        private void myListView_VScroll(object sender, EventArgs e)
        {
            if (is_ftp_items && (tftpThread == null || !tftpThread.IsAlive))
            {
                int listHeight = myListView.Height;
                ListViewItem currentItem = myListView.GetItemAt(50, listHeight - 50);
                if (currentItem != null)
                {
                    Console.WriteLine(currentItem.Text + ":" + currentItem.Index + ":" + currentItem.Bounds.Width);
                    int viewWidth = myListView.Width;
                    int itemWidth = currentItem.Bounds.Width;
                    int viewCount = viewWidth / itemWidth;
                    if (currentItem.Index >= ftpShowIndex - viewCount && ftpShowIndex < ftpList.Count())
                    {
                        if (tftpThread == null || !tftpThread.IsAlive)
                        {
                            Console.WriteLine("重新加载数据...");
                            int endIndex;
                            if (ftpShowIndex + ftpBatchCount > ftpList.Count())
                            {
                                endIndex = ftpList.Count();
                            }
                            else
                            {
                                endIndex = ftpShowIndex + ftpBatchCount;
                            }
                            tftpThread = null;
                            List<string> str = new List<string>();
                            for (int i = ftpShowIndex; i < endIndex; i++)
                            {
                                str.Add(ftpList[i]);
                            }
                            tftpThread = new Thread(GetFtpThumbnail);
                            tftpThread.Start(str);
                        }
                    }
                }
                Console.WriteLine("垂直滚动条");
            }
        }

        private void label22_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies a newly chosen temperature unit: stores and saves it, then reloads the current
        /// folder so the list is rebuilt.
        /// </summary>
        private void comboBox_unit_TextChanged(object sender, EventArgs e)
        {
            //切换温度单位 
            if (this.temp_differ.Checked)
            {
                // Both filters are unchecked because their limits were entered in the previous
                // unit.
                this.temp_differ.Checked = false;
            }
            if (this.temp_section.Checked)
            {
                this.temp_section.Checked = false;
            }
            COMMON.m_TempUnit = comboBox_unit.Text;
            this.label_unit.Text = COMMON.m_TempUnit;
            // The config file is opened by path from the startup folder, so the saved value is
            // picked up at the next start.
            string configPath = string.Format("{0}\\ThermalPipeLine.exe.Config", Application.StartupPath);
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = configPath;
            m_config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            try
            {

                // If the TempUnit key is missing, the indexer returns null and the resulting
                // exception is caught below; COMMON.m_TempUnit keeps the new unit for this session
                // either way.
                m_config.AppSettings.Settings["TempUnit"].Value = COMMON.m_TempUnit;
                m_config.Save(ConfigurationSaveMode.Modified);

            }
            catch (System.Exception exce)
            {
                System.Console.WriteLine("===" + exce.ToString());
                HintMessage("写入INI文件的数据存储位置参数出错：" + exce.Message, 0);
            }





            // Without a current folder there is nothing to reload, so the unit change only updates
            // the label and the config.
            if (COMMON.m_curPath == null || COMMON.m_curPath == "")
            {
                return;
            }
            // A running thumbnail fetch is stopped so it cannot add FTP items to the list that is
            // about to be reloaded.
            if (tftpThread != null && tftpThread.IsAlive)
            {
                tftpThread.Abort();
                tftpThread = null;
            }
            if (this.is_ftp_items)
            {
                // Leaving FTP mode keeps a copy of the current items and their image list in
                // arryViewItem and tftpImages before the list is replaced.
                this.is_ftp_items = false;
                if (this.arryViewItem != null)
                {
                    this.arryViewItem = null;
                }
                this.arryViewItem = new ListViewItem[myListView.Items.Count];
                this.tftpImages = myListView.LargeImageList;
                myListView.Items.CopyTo(this.arryViewItem, 0);
            }
            // is_localTiffDir records whether the folder being shown is the local FTP download
            // folder.
            if (ftpLocalPath.Equals(COMMON.m_curPath))
            {
                this.is_localTiffDir = true;
            }
            else
            {
                this.is_localTiffDir = false;
            }
            this.tabControlFileInfo.Visible = false;
            // The list is reloaded from the current folder with the new unit in effect.
            ShowFilesInListView(COMMON.m_curPath);
        }

        /// <summary>
        /// Switches the UI and message language from the combo text: "English" selects "en", and
        /// any other text selects Chinese. It then rebuilds the tooltips and saves the choice.
        /// </summary>
        private void comboBox_language_TextChanged(object sender, EventArgs e)
        {
            string lan = comboBox_language.Text;
            if ("English".Equals(lan))
            {
                this.SetLang("en", this);
                languageCode = "en";
                // resourceManager provides the strings for message boxes and MyMsgBox, so it is
                // replaced together with languageCode to keep dialogs in step with the form.
                resourceManager = new ResourceManager("Analysis.resources.ResourceEN", typeof(ResourceEN).Assembly);
            }
            else
            {
                languageCode = "zh";
                this.SetLang("zh-CN", this);
                resourceManager = new ResourceManager("Analysis.resources.ResourceZH", typeof(ResourceZH).Assembly);
            }
            string companyStr = resourceManager.GetString("companyName");
            string versionStr = resourceManager.GetString("softwareVersions");
            this.about_versions.Text = versionStr;
            string messageStr1 = resourceManager.GetString("createTime");
            this.toolTip_title.SetToolTip(this.label_create_time, messageStr1);
            //工具提示
            this.toolTip_title.SetToolTip(this.label_create_time, this.label_create_time.Text);
            // Each tooltip takes its control's text as SetLang has just left it, so the tooltips
            // follow the chosen language.
            this.toolTip_title.SetToolTip(this.label_update_time, this.label_update_time.Text);
            this.toolTip_title.SetToolTip(this.label_shoot_time, this.label_shoot_time.Text);
            this.toolTip_title.SetToolTip(this.label_size, this.label_size.Text);
            this.toolTip_title.SetToolTip(this.label_parsing, this.label_parsing.Text);
            this.toolTip_title.SetToolTip(this.label_longitude, this.label_longitude.Text);
            this.toolTip_title.SetToolTip(this.label_dimension, this.label_dimension.Text);
            this.toolTip_title.SetToolTip(this.label_altitude, this.label_altitude.Text);
            this.toolTip_title.SetToolTip(this.label_max_temp, this.label_max_temp.Text);
            this.toolTip_title.SetToolTip(this.label_min_temp, this.label_min_temp.Text);
            this.toolTip_title.SetToolTip(this.button_setting, this.button_setting.Text);
            this.toolTip_title.SetToolTip(this.report_model, this.report_model.Text);
            this.toolTip_title.SetToolTip(this.button_lead, this.button_lead.Text);
            this.toolTip_title.SetToolTip(this.but_add_analyze_directory, this.but_add_analyze_directory.Text);
            this.toolTip_title.SetToolTip(this.usb_import, this.usb_import.Text);
            this.toolTip_title.SetToolTip(this.button_screen, this.button_screen.Text);
            this.toolTip_title.SetToolTip(this.but_about, this.but_about.Text);
            //切换界面语言
            COMMON.m_Language = this.languageCode;
            // The language is saved under the Language key of the same mapped config file as the
            // temperature unit; a failure is shown as a hint and the language stays switched for
            // this session.
            string configPath = string.Format("{0}\\ThermalPipeLine.exe.Config", Application.StartupPath);
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = configPath;
            m_config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            try
            {
                
                    m_config.AppSettings.Settings["Language"].Value = COMMON.m_Language;
                    m_config.Save(ConfigurationSaveMode.Modified);
                
            }
            catch (System.Exception exce)
            {
                HintMessage("写入INI文件的数据存储位置参数出错：" + exce.Message, 0);
            }


        }
        /// <summary>
        /// 切换语言方法
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="form"></param>
        public void SetLang(string lang, Form form)
        {
            // The UI culture is set on the calling thread first, because
            // ComponentResourceManager.ApplyResources picks the localized values by the current UI
            // culture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
            if (form != null)
            {
                ComponentResourceManager resources = new ComponentResourceManager(form.GetType());
                // "$this" is the resource key for the form itself, such as its title.
                resources.ApplyResources(form, "$this");
                // AppLang walks the form's control tree; the two context menus are not reached
                // through Controls, so they are localized separately.
                AppLang(form, resources);
                //菜单栏
                AppLang(this.contextMenuTreeView, resources);
                AppLang(this.contextMenuListView, resources);
                // messageLabel is localized under its own name as a separate step.
                resources.ApplyResources(messageLabel, messageLabel.Name);
            }
        }
        /// <summary>
        /// Applies resources to every child control by its Name and recurses through the tree; a
        /// control whose Name has no resource entry keeps its current values.
        /// </summary>
        private void AppLang(System.Windows.Forms.Control control, ComponentResourceManager resources)
        {
            // MenuStrip entries are ToolStripItems rather than Controls, so they are walked
            // through Items instead of Controls.
            if (control is MenuStrip)
            {
                resources.ApplyResources(control, control.Name);
                MenuStrip ms = (MenuStrip)control;
                if (ms.Items.Count > 0)
                {
                    foreach (ToolStripMenuItem item in ms.Items)
                    {
                        AppLang(item, resources);
                    }
                }
            }
            foreach (System.Windows.Forms.Control child in control.Controls)
            {
                // 应用资源
                resources.ApplyResources(child, child.Name);
                // 递归处理
                AppLang(child, resources);
            }
        }
        /// <summary>
        /// Localizes a menu item and then recurses into its drop-down entries.
        /// </summary>
        private void AppLang(ToolStripMenuItem item, ComponentResourceManager resources)
        {
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                ToolStripMenuItem menuStrip = item as ToolStripMenuItem;
                if (menuStrip.DropDownItems.Count > 0)
                {
                    for (int j = 0; j < menuStrip.DropDownItems.Count; j++)
                    {
                        // Only ToolStripMenuItem entries are recursed into; other item types, such
                        // as separators, are skipped.
                        if (menuStrip.DropDownItems[j] is ToolStripMenuItem)
                        {
                            ToolStripMenuItem subItem = menuStrip.DropDownItems[j] as ToolStripMenuItem;
                            AppLang(subItem, resources);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Localizes a context menu and each of its top-level menu items, which then recurse into
        /// their own drop-downs.
        /// </summary>
        public void AppLang(ContextMenuStrip item, ComponentResourceManager resources)
        {
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                ContextMenuStrip menuStrip = item as ContextMenuStrip;
                if (menuStrip.Items.Count > 0)
                {
                    for (int j = 0; j < menuStrip.Items.Count; j++)
                    {
                        if (menuStrip.Items[j] is ToolStripMenuItem)
                        {
                            ToolStripMenuItem subItem = menuStrip.Items[j] as ToolStripMenuItem;
                            AppLang(subItem, resources);
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Enables the temperature range inputs while the range filter is checked; unchecking
        /// restores the defaults of 0 and 40 and disables them.
        /// </summary>
        private void temp_section_CheckedChanged(object sender, EventArgs e)
        {
            if (this.temp_section.Checked)
            {
                this.LowTemperature.Enabled = true;
                this.HighTemperature.Enabled = true;
            }
            else
            {
                // Low is reset before High because of the clamping handlers. With Low 50 and High
                // 60, setting Low to 0 first and then High to 40 works, whereas setting High first
                // would clamp it back up to 50.
                this.LowTemperature.Value = 0;
                this.HighTemperature.Value = 40;
                this.LowTemperature.Enabled = false;
                this.HighTemperature.Enabled = false;
            }

        }

        /// <summary>
        /// Re-enables the range inputs when the box becomes visible while checked; it never
        /// disables them.
        /// </summary>
        private void temp_section_VisibleChanged(object sender, EventArgs e)
        {
            if (this.temp_section.Checked)
            {
                this.LowTemperature.Enabled = true;
                this.HighTemperature.Enabled = true;
            }
        }

        /// <summary>
        /// Enables the temperature-difference inputs while checked; unchecking resets the amount to
        /// 0 and disables both.
        /// </summary>
        private void temp_differ_CheckedChanged(object sender, EventArgs e)
        {
            if (this.temp_differ.Checked)
            {
                this.dTempType.Enabled = true;
                this.dTempNum.Enabled = true;
            }
            else
            {
                this.dTempNum.Value = 0;
                this.dTempType.Enabled = false;
                this.dTempNum.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors temp_section_VisibleChanged for the difference inputs.
        /// </summary>
        private void temp_differ_VisibleChanged(object sender, EventArgs e)
        {
            if (this.temp_differ.Checked)
            {
                this.dTempType.Enabled = true;
                this.dTempNum.Enabled = true;
            }
        }
        /// <summary>
        /// 最低温度不能大于于最高温度 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LowTemperature_ValueChanged(object sender, EventArgs e)
        {
            // For example, with High at 40, entering 45 for Low sets Low back to 40; this raises
            // the event again, and then the test passes.
            if (LowTemperature.Value > HighTemperature.Value)
            {
                LowTemperature.Value = HighTemperature.Value;
            }
        }
        /// <summary>
        /// 最高温度不能小于最低温度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HighTemperature_ValueChanged(object sender, EventArgs e)
        {
            // Setting High to Low's value raises ValueChanged again, which stops because the
            // values are now equal.
            if (HighTemperature.Value < LowTemperature.Value)
            {
                HighTemperature.Value = LowTemperature.Value;
            }
        }

        /// <summary>
        /// Starts filtering the selected folder by temperature on a background thread, or simply
        /// relists the folder when no filter applies.
        /// </summary>
        private void filterButton_Click(object sender, EventArgs e)
        {
            // Filtering works only on local folders; in FTP listing mode the click is ignored.
            if (is_ftp_items)
            {
                return;
            }
            decimal lowTe = LowTemperature.Value;
            decimal heiTe = HighTemperature.Value;
            string dType = dTempType.Text;
            decimal dTemNum = dTempNum.Value;
            FilteringParam filearr = new FilteringParam();
            TreeNode selectedNode = treeViewLocal.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }
            // The list-building thread is aborted so it cannot keep adding items while the filter
            // results fill the list.
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }
            //初始化数据
            string targetpath = null;
            // A tree node with an empty Name carries its path in Text; other nodes carry the path
            // in Name.
            if (selectedNode.Name == "")
            {
                targetpath = selectedNode.Text;
            }
            else
            {
                targetpath = selectedNode.Name;
            }
            string[] targetFiles = Directory.GetFiles(targetpath);
            //筛选条件初始化
            filearr.Filters = ReadFilterFromInterface();
            filearr.GeographicQueryNum = "";
            filearr.GeographicQueryType = "";

            //查看文件个数以及筛选器数量
            if (filearr.Filters.Count() == 0 && !this.temp_section.Checked && !this.temp_differ.Checked)
            {
                // With no filter produced and neither box checked, the folder is listed
                // unfiltered.
                ShowFilesInListView(targetpath);
                return;
            }
            List<string> iiii = new List<string>();

            // Only files whose lower-cased extension is in COMMON.m_imgExtentions go on to
            // filtering.
            foreach (string item in targetFiles)
            {
                if (COMMON.m_imgExtentions.Contains(Path.GetExtension(item).ToLower()))
                {
                    iiii.Add(item);
                }
            }
            targetFiles = iiii.ToArray();
            // The progress maximum is the number of image files handed to the thread.
            progressStop.SetProgress(targetFiles.Count(), 0, 1);
            progressStopPanel.Visible = true;
            filearr.files = targetFiles;
            // The list, its counter and a fresh image list sized to the icon maximum are reset
            // before the thread starts, because the results are added afresh.
            myListView.Items.Clear();
            listViewCount = 0;
            myListView.LargeImageList = new ImageList();
            myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            resultcount = 0;
            // resultcount starts at 0 here, and the status label shows that starting count.
            StatusLabel.Text = "当前数量:" + resultcount.ToString();
            if (m_FilterThread != null && m_FilterThread.IsAlive)
            {
                m_FilterThread.Abort();
                m_FilterThread = null;
            }
            // Any earlier filter run is aborted first, so only one filter thread feeds the list at
            // a time.
            m_FilterThread = new Thread(filterThread);
            m_FilterThread.Start(filearr);
        }
        // 从界面的控件上读取筛选项
        private Filter[] ReadFilterFromInterface()
        {
            // Builds the filter list from the controls; every filter is joined with AND.
            List<Filter> filterList = new List<Filter>();
            // 读取界面控件参数
            string filterComparer1Str = "大于等于";
            string filterComparer2Str = "小于等于";
            // The range comparers are fixed texts, so a checked range always produces two filters:
            // HigerOrEque with the low value and LowerOrEque with the high value. With Low 20 and
            // High 35, that gives HigerOrEque 20 AND LowerOrEque 35.
            string filterComparer3Str = this.dTempType.Text;
            if (temp_section.Checked)
            {

                if (filterComparer1Str != "" && filterComparer1Str != null)
                {
                    Filter filter = new Filter();
                    filter.filterJoin = FilterJoin.AND;
                    filter.filterType = FilterType.Temp;
                    if ("大于".Equals(filterComparer1Str))
                    {
                        filter.filterComparer = FilterComparer.Higher;
                    }
                    else if ("大于等于".Equals(filterComparer1Str))
                    {
                        filter.filterComparer = FilterComparer.HigerOrEque;
                    }
                    else
                    {
                        filter.filterComparer = FilterComparer.EqueLower;
                    }
                    filter.value = LowTemperature.Value;
                    filterList.Add(filter);
                }
                if (filterComparer2Str != "" && filterComparer2Str != null)
                {
                    Filter filter = new Filter();
                    filter.filterJoin = FilterJoin.AND;
                    filter.filterType = FilterType.Temp;
                    if ("小于".Equals(filterComparer2Str))
                    {
                        filter.filterComparer = FilterComparer.Lower;
                    }
                    else if ("小于等于".Equals(filterComparer2Str))
                    {
                        filter.filterComparer = FilterComparer.LowerOrEque;
                    }
                    else
                    {
                        filter.filterComparer = FilterComparer.EqueHigh;
                    }
                    filter.value = HighTemperature.Value;
                    filterList.Add(filter);
                }
            }
            // The difference filter is added only when its box is checked and the comparer combo
            // has text.
            if (temp_differ.Checked && filterComparer3Str != "" && filterComparer3Str != null)
            {
                Filter filter = new Filter();
                filter.filterJoin = FilterJoin.AND;
                filter.filterType = FilterType.TempDiff;
                if ("小于".Equals(filterComparer3Str))
                {
                    filter.filterComparer = FilterComparer.Lower;
                }
                else if ("小于等于".Equals(filterComparer3Str))
                {
                    filter.filterComparer = FilterComparer.LowerOrEque;
                }
                else if ("等于".Equals(filterComparer3Str))
                {
                    filter.filterComparer = FilterComparer.Eque;
                }
                else if ("大于".Equals(filterComparer3Str))
                {
                    filter.filterComparer = FilterComparer.Higher;
                }
                else
                {
                    // Any comparer text not matched above, including texts in another language,
                    // falls back to HigerOrEque.
                    filter.filterComparer = FilterComparer.HigerOrEque;
                }

                filter.value = this.dTempNum.Value;
                filterList.Add(filter);
            }

            return filterList.ToArray();
        }


        #endregion




        /// <summary>
        /// On a left press, the edge chosen in MainFormAT_MouseMove decides which sizing command is
        /// sent.
        /// </summary>
        private void MainFormAT_MouseDown(object sender, MouseEventArgs e)
        {



            if (e.Button == MouseButtons.Left)
            {
                switch (direction)
                {
                    case MouseDirection.Declining:
                        // ReleaseCapture first drops the mouse capture, so the WM_SYSCOMMAND sent
                        // next can take over the drag for the chosen edge.
                        ReleaseCapture();
                        SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOMRIGHT, 0);
                        break;

                    case MouseDirection.Herizontal:
                        //拖动时释放资源并改变窗体大小 
                        ReleaseCapture();//释放鼠标资源 
                        SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_RIGHT, 0);
                        break;

                    case MouseDirection.Vertical:
                        ReleaseCapture();
                        SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOM, 0);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the resize direction and cursor from the pointer's position within a 5-pixel band
        /// along the right and bottom edges.
        /// </summary>
        private void MainFormAT_MouseMove(object sender, MouseEventArgs e)
        {
            //调整窗口大小
                int x = Control.MousePosition.X - this.Location.X;
                int y = Control.MousePosition.Y - this.Location.Y;
                // Positions are screen coordinates minus the form's location. For an 800-wide
                // form, a relative x of 796 is at least 795, so the right edge is chosen unless y
                // is also within the bottom band, which makes it the corner.
                if (x >= this.Width - 5 && y > this.Height - 5)//光标位置变化 
                {
                    this.Cursor = Cursors.SizeNWSE;//设置鼠标的形状 
                    direction = MouseDirection.Declining;
                    Console.WriteLine("move");//斜向右下拉伸 
                }
                else if (x >= this.Width - 5)
                {
                    this.Cursor = Cursors.SizeWE;
                    direction = MouseDirection.Herizontal;//X轴右拉伸 
                }
                else if (y >= this.Height - 5)
                {
                    this.Cursor = Cursors.SizeNS;
                    direction = MouseDirection.Vertical;//Y轴下拉伸 
                }
                else
                {
                    this.Cursor = Cursors.Arrow;//鼠标始终为箭头 
                    direction = MouseDirection.None;
                }
        }

    }
}
