/*
 * Handles the main form's start-up, its FTP callbacks, the file list view, the settings page and
 * the edge-drag resizing. On load it creates the camera FTP client and captures the UI thread's
 * synchronization context, because the client's callbacks run off that thread and have to marshal
 * back to it. List view events read COMMON.m_curPath and the is_ftp_items flag to decide whether
 * items are local files or FTP names. Scrolling an FTP listing starts tftpThread on the next batch
 * of ftpList, and ftpShowIndex moves forward as each transfer arrives. Changes to the unit and
 * language are written to ThermalPipeLine.exe.Config. The temperature controls become an array of
 * Filter conditions that filterThread applies to local image files.
 */
using IRAnalysis;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TiffextDll;
using FTPClient;

namespace Thermal
{
    public partial class MainFormAT : BaseForm
    {
        #region 窗体状态

        /// <summary>
        /// Runs once when the form loads. It initializes the TIFF library before any TIFF call in
        /// this class, then builds the FTP client and subscribes to its two completion events.
        /// </summary>
        private void MainFormAT_Load(object sender, EventArgs e)
        {
            TiffextApi._XTIFFInitialize();
            // The host comes from the "CameraFtpHost" app setting; when that key is absent a fixed
            // default host is used. The user and password are passed as empty strings.
            rallefenFtpClient = new FTPClient.RallefenFtpClient(m_config.AppSettings.Settings["CameraFtpHost"] != null ? m_config.AppSettings.Settings["CameraFtpHost"].Value : "192.168.1.1", "", "");
            // Captured on the UI thread during load so that _rallefenFTP_DownloadFinished can
            // later post DownLoadStep back to this thread. Captured from a worker thread, it would
            // not target the form.
            mainThreadSynContext = SynchronizationContext.Current;
            rallefenFtpClient.DownLoadFinished += _rallefenFTP_DownloadFinished;
            rallefenFtpClient.TransferFinishedGetStream += _rallefenFTP_TransferFinishedGetStream;

            #region 获取语言配置

            // Only the exact value "zh" selects index 0. Any other value, including null, selects
            // index 1.
            if ("zh".Equals(COMMON.m_Language))
            {
                comboBox_language.SelectedIndex = 0;
            }
            else
            {
                comboBox_language.SelectedIndex = 1;
            }

            #endregion

            #region 获取单位

            // Maps the stored unit to a combo index: "℃" gives 0, "K" gives 2, and anything else
            // gives 1.
            if ("℃".Equals(COMMON.m_TempUnit))
            {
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

            #endregion

            dTempType.SelectedIndex = 0;
            // The mouse hook sees button releases even outside the form. It is removed in
            // MainFormAT_FormClosed, so the hook lives exactly as long as the form.
            mh = new MouseHook();
            mh.SetHook();
            mh.MouseUpEvent += mh_MouseUpEvent;
            // Clipping the tab control to the page's rectangle leaves the tab header strip outside
            // the drawn region, so no tab headers appear.
            tabControl_tool.Region = new Region(new RectangleF(tabPage_setting.Left, tabPage_setting.Top, tabPage_setting.Width, tabPage_setting.Height)); //去掉TabControl控件的表头
            tabControlFileInfo.Region = new Region(new RectangleF(tabPageImage.Left, tabPageImage.Top, tabPageImage.Width, tabPageImage.Height));
            // The four tool buttons are kept in this fixed order, and tab_tool_index starts at the
            // first of them.
            tab_tool_index = 0;
            tool_buttons = new List<Button>();
            tool_buttons.Add(button_setting);
            tool_buttons.Add(button_lead);
            tool_buttons.Add(button_screen);
            tool_buttons.Add(but_about);
        }

        private void MainFormAT_FormClosed(object sender, FormClosedEventArgs e)
        {
            mh.UnHook();
        }

        /// <summary>
        /// Receives releases from the global hook. A left release resets the cursor and clears
        /// direction, so a later MainFormAT_MouseDown does not start a resize left over from an
        /// earlier hover.
        /// </summary>
        void mh_MouseUpEvent(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.Arrow;
                direction = MouseDirection.None;
            }
        }
        #endregion



        #region ftpFile DownLoad
        /// <summary>
        /// FTP client callback for one finished thumbnail transfer. Invoke blocks until
        /// myAddListViewUI has added the item on the UI thread, so the stream is closed only after
        /// that. Each call advances ftpShowIndex by one, and the scroll handlers use it as the next
        /// index into ftpList to request.
        /// </summary>
        private void _rallefenFTP_TransferFinishedGetStream(string fileName, Stream stream, long fileSize)
        {
            FileInfoWithIcon fileInfo = new FileInfoWithIcon(fileName, stream, fileSize);
            this.Invoke(myAddListViewUI, new object[] { fileInfo });
            stream.Close();
            ftpShowIndex++;
        }

        /// <summary>
        /// Post does not wait. DownLoadStep runs later on the UI thread with a null state, while
        /// this callback only logs the finished path.
        /// </summary>
        private void _rallefenFTP_DownloadFinished(string filePath)
        {
            mainThreadSynContext.Post(DownLoadStep, null);
            Console.WriteLine(DateTime.Now.ToString() + ":" + filePath);
        }
        #endregion

        #region MenuItemOverListView_Click(listview样式的右键菜单)

        /// <summary>
        /// Queues the selected FTP names for download. When no download thread is alive, the list
        /// is cleared and a new thread starts on it. When one is running, the names are appended to
        /// the same list object that thread was given, and no new thread or progress reset happens.
        /// A name selected twice is added twice.
        /// </summary>
        private void MenuItemTftpDown_Click(object sender, EventArgs e)
        {
            if (myListView.SelectedItems.Count == 0)
            {
                return;
            }
            if (ftpDownloadThread == null || ftpDownloadThread.IsAlive == false)
            {
                downLoadfiles.Clear();
            }
            foreach (ListViewItem item in myListView.SelectedItems)
            {
                downLoadfiles.Add(item.Text);
            }
            // The thread receives downLoadfiles itself, not a copy, which is why later appends can
            // reach a running download.
            if (ftpDownloadThread == null || ftpDownloadThread.IsAlive == false)
            {
                ftpDownloadThread = null;
                ftpDownloadThread = new Thread(DownloadTifFile);//实例化线程
                ftpDownloadThread.Start(downLoadfiles);
                is_ftp_download = true;
                progressStop.SetProgress(downLoadfiles.Count(), 0, 1);
                progressStopPanel.Visible = true;
            }

        }

        /// <summary>
        /// Deletes the selected files from the current directory after one confirmation that gives
        /// the count. Example: with three items selected, the prompt reads countOne + "3" +
        /// countTwo.
        /// </summary>
        private void MenuItemListVDelete_Click(object sender, EventArgs e)
        {
            if (myListView.SelectedItems.Count == 0)
            {
                return;
            }

            List<string> deleteList = new List<string>();
            foreach (ListViewItem item in myListView.SelectedItems)
            {
                deleteList.Add(Path.Combine(COMMON.m_curPath, item.Text));
            }
            string askDeleteTitle = resourceManager.GetString("deleteFileTitle");

            MessageBoxEx.ButtonMsg yesNoButtonMsg;
            MessageBoxEx.ButtonMsg okButtonMsg;

            string countOne = resourceManager.GetString("deleteFileCountOne");
            string countTwo = resourceManager.GetString("deleteFileCountTwo");
            string deleteFailure = resourceManager.GetString("deleteFileFailure");

            // Only languageCode "en" gives English buttons; every other code uses the Chinese
            // ones.
            if ("en".Equals(languageCode))
            {
                yesNoButtonMsg = MessageBoxEx.ButtonMsg.YesNo_en;
                okButtonMsg = MessageBoxEx.ButtonMsg.OK_en;
            }
            else
            {
                yesNoButtonMsg = MessageBoxEx.ButtonMsg.YesNo_zh;
                okButtonMsg = MessageBoxEx.ButtonMsg.OK_zh;
            }

            // Any answer other than Yes leaves all files untouched.
            if (MessageBoxEx.Show(countOne + deleteList.Count + countTwo, askDeleteTitle, yesNoButtonMsg) != DialogResult.Yes)
            {
                return;
            }
            // A failed delete shows its error and the loop goes on with the next file. File.Delete
            // does not throw for a path that no longer exists.
            foreach (string f in deleteList)
            {
                try
                {
                    File.Delete(f);
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(deleteFailure + ex.Message, askDeleteTitle, okButtonMsg);
                }
            }
            // The list is rebuilt from disk after the loop, whatever each deletion did.
            ShowFilesInListView(COMMON.m_curPath);

        }
        /// <summary>
        /// Validates and performs a rename in the current directory. Setting CancelEdit makes the
        /// list view keep the old label, so every rejected or failed path sets it to keep the item
        /// text in step with the disk.
        /// </summary>
        private void myListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            string newName = e.Label;
            // A null label means the user ended the edit without changing the text.
            if (newName == null)
            {
                return;
            }
            // Mono's edit box for large icons is multi-line: a name committed with Enter ends with
            // its line break. The name is taken without it and, when kept, set on the item here.
            if (newName.EndsWith("\n"))
            {
                // The outer edit is cancelled so the label with the line break is never committed.
                // The handler then runs again on the trimmed name, for example "a.tif\n" becomes
                // "a.tif". The trimmed name no longer ends in a newline, so this recursion is one
                // level deep. Only if that inner pass accepts the name is the item text set by
                // hand.
                e.CancelEdit = true;
                LabelEditEventArgs typed = new LabelEditEventArgs(e.Item, newName.TrimEnd('\r', '\n'));
                myListView_AfterLabelEdit(sender, typed);
                if (!typed.CancelEdit)
                {
                    myListView.Items[e.Item].Text = typed.Label;
                }
                return;
            }
            ListViewItem item = myListView.Items[e.Item];
            string oldName = item.Text;
            // The comparison ignores case, so "A.TIF" to "a.tif" counts as no change and returns
            // without touching the file.
            if (newName.ToLower() == oldName.ToLower())
            {
                return;
            }
            if (newName == "")
            {
                e.CancelEdit = true;
                MyMsgBox(languageCode, "renameFileEmpty", "renameFileTitle", 1, "");
                return;
            }
            // File.Exists looks only for a file of that name in the current directory; the rename
            // is refused before File.Move could fail on it.
            if (File.Exists(Path.Combine(COMMON.m_curPath, newName)))
            {
                e.CancelEdit = true;
                MyMsgBox(languageCode, "renameFileRepeat", "renameFileTitle", 1, "");
                return;
            }
            // sees records that the extension changed. Example: "a.tif" to "a.jpg" compares ".tif"
            // with ".jpg", asks for confirmation, and a Cancel keeps the old name.
            bool sees = false;
            string oldExt = Path.GetExtension(oldName).ToLower();
            string newExt = Path.GetExtension(newName).ToLower();
            if (oldExt != newExt)
            {
                sees = true;
                string askDeleteTitle = resourceManager.GetString("renameFileTitle");
                string msgstr = resourceManager.GetString("renameFileSuffix");
                MessageBoxEx.ButtonMsg buttonMsg;
                if ("en".Equals(languageCode))
                {
                    buttonMsg = MessageBoxEx.ButtonMsg.OKCancel_en;
                }
                else
                {
                    buttonMsg = MessageBoxEx.ButtonMsg.OKCancel_zh;
                }
                if (System.Windows.Forms.DialogResult.Cancel == MessageBoxEx.Show(msgstr, askDeleteTitle, buttonMsg))
                {
                    e.CancelEdit = true;
                    return;
                }
            }


            try
            {
                // Both paths are joined to COMMON.m_curPath, so a rename never moves a file to
                // another directory.
                File.Move(Path.Combine(COMMON.m_curPath, oldName), Path.Combine(COMMON.m_curPath, newName));
                e.CancelEdit = false;
                // Only after an extension change is timerGeneral armed, with a 300 ms interval and
                // Tag 1, and refreshedaftertimerenabled cleared; a plain rename leaves the timer
                // alone.
                if (sees)
                {
                    refreshedaftertimerenabled = false;
                    timerGeneral.Interval = 300;
                    timerGeneral.Tag = 1;
                    timerGeneral.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // On any I/O error the label reverts and the exception text goes into the message
                // box.
                e.CancelEdit = true;
                MyMsgBox(languageCode, "renameFailure", "renameFileTitle", 1, ex.Message);
            }


        }
        #endregion

        #region 文件列表

        /// <summary>
        /// 选择listview文件加载文件信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void myListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Shows the detail panel for the last item in the selection, or hides it when nothing
            // is selected.
            if (myListView.SelectedItems.Count == 0)
            {
                tabControlFileInfo.Visible = false;
                return;
            }
            ListViewItem item = myListView.SelectedItems[myListView.SelectedItems.Count - 1];
            if (item == null)
            {
                tabControlFileInfo.Visible = false;
                return;
            }
            // Every item's Tag must hold a FileTypeAT; unboxing any other value, or null, throws
            // here.
            FileTypeAT type = (FileTypeAT)item.Tag;
            switch (type)
            {
                case FileTypeAT.IMG:
                    {
                        // Only one info page stays attached at a time. Setting a page's Parent to
                        // null removes it from the tab control, and the matching page is
                        // re-attached.
                        tabPageImage.Parent = tabControlFileInfo;
                        tabPageVideo.Parent = null;
                        tabPageGPS.Parent = null;
                        #region 公共
                        // Fixed sub-item layout: 1 created, 2 modified, 3 size, 4 pixels, 5 to 7
                        // longitude, latitude and altitude, 8 and 9 max and min temperature, 12
                        // shooting time. An item with fewer columns throws here.
                        labelPCreateTime.Text = item.SubItems[1].Text;
                        labelPModifyTime.Text = item.SubItems[2].Text;
                        labelPShootTime.Text = item.SubItems[12].Text;
                        labelPSize.Text = item.SubItems[3].Text;
                        labelPPixle.Text = item.SubItems[4].Text;
                        #endregion

                        #region GPs
                        labelPLong.Text = item.SubItems[5].Text;
                        labelPLat.Text = item.SubItems[6].Text;
                        labelPAlt.Text = item.SubItems[7].Text;
                        #endregion

                        #region 温度
                        labelPMaxTemp.Text = item.SubItems[8].Text;
                        labelPMinTemp.Text = item.SubItems[9].Text;
                        #endregion
                        tabControlFileInfo.Visible = true;
                        break;
                    }
                case FileTypeAT.MOV:
                    {
                        tabPageImage.Parent = null;
                        tabPageVideo.Parent = tabControlFileInfo;
                        tabPageGPS.Parent = null;
                        labelVCreateTime.Text = item.SubItems[1].Text;
                        labelVModifyTime.Text = item.SubItems[2].Text;
                        labelVSize.Text = item.SubItems[3].Text;
                        labelVPixle.Text = item.SubItems[4].Text;
                        // Duration is read from the column at index p_reginfolen, and 11 holds the
                        // frame rate.
                        labelVDuration.Text = item.SubItems[p_reginfolen].Text;
                        labelFPS.Text = item.SubItems[11].Text;
                        tabControlFileInfo.Visible = true;
                        break;
                    }
                case FileTypeAT.GPS:
                    {
                        tabPageImage.Parent = null;
                        tabPageVideo.Parent = null;
                        tabPageGPS.Parent = tabControlFileInfo;
                        labelGCreateTime.Text = item.SubItems[1].Text;
                        labelGModifyTime.Text = item.SubItems[2].Text;
                        labelGSize.Text = item.SubItems[3].Text;
                        labelGDuration.Text = item.SubItems[p_reginfolen].Text;
                        tabControlFileInfo.Visible = true;
                        break;
                    }
                // For any other file type the pages and the panel's visibility stay as they were.
                default:
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// 右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void myListView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The hit test uses the current mouse position, so the Open entry is enabled only
                // when the click landed on an item. If sender is not a ListView, the resulting
                // exception is swallowed and the entry keeps its previous state.
                ListView thecontrol = sender as ListView;
                Point p = thecontrol.PointToClient(Control.MousePosition);
                ListViewItem item = thecontrol.HitTest(p.X, p.Y).Item;
                if (item == null)
                {
                    MenuItemListVOpen.Enabled = false;
                }
                else
                {
                    MenuItemListVOpen.Enabled = true;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// 预览图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void myListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // FTP listings have no local files to open, so double-clicks there are ignored.
            if (is_ftp_items)
            {
                return;
            }
            ListViewHitTestInfo item = myListView.HitTest(e.X, e.Y);
            if (item.Item == null)
            {
                return;
            }
            FileTypeAT type = (FileTypeAT)item.Item.Tag;
           
            // The path is joined with a backslash, not Path.Combine, and the same string is
            // rebuilt for the extension check and the open calls.
            if (!File.Exists(COMMON.m_curPath + "\\" + item.Item.Text))
            {
                MyMsgBox(languageCode, "fileNotExist", "ftpErrTitle", 1);
                return;
            }
            string ext = Path.GetExtension(COMMON.m_curPath + "\\" + item.Item.Text).ToLower();
            // The extension is lowercased, so ".TIF" also matches. Extensions other than .tif,
            // .jpg and .mp4 are ignored without a message.
            if (".tif".Equals(ext))
            {
                #region 查看tif文件
                IntPtr ptif = TiffextApi.TIFFdytOpen(COMMON.m_curPath + "\\" + item.Item.Text, "r");
                // The TIFF is opened only to check that it carries a valid tag and a version equal
                // to rallefenTifVersion or "12000". The handle is closed on both paths.
                if (ptif == IntPtr.Zero || !TiffextApi.TIFF_validTIFFTag(ptif) || (!rallefenTifVersion.Equals(TiffextApi.TIFF_getVersion(ptif).ToString()) && !"12000".Equals(TiffextApi.TIFF_getVersion(ptif).ToString())))
                {
                    TiffextApi.TIFFdytClose(ptif);
                    return;
                }
                // OpenTifFile runs while the validation handle is still open; the handle is closed
                // only after it returns.
                OpenTifFile(type, COMMON.m_curPath + "\\" + item.Item.Text);
                TiffextApi.TIFFdytClose(ptif);
                #endregion
            }
            else if (".jpg".Equals(ext)||".mp4".Equals(ext))
            {
                OpenOneFile(type, COMMON.m_curPath + "\\" + item.Item.Text);
            }
        }
        /// <summary>
        /// 鼠标滚轮中键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void myListView_NcmButtonRolling(object sender, EventArgs e)
        {
            // Loads the next batch of FTP thumbnails when the wheel brings the list near its
            // loaded end, and only while no thumbnail thread is running. Same logic as
            // myListView_VScroll, so the two must be changed together.
            if (is_ftp_items && (tftpThread == null || !tftpThread.IsAlive))
            {
                #region 判断读数据阈值
                int listItemHeight = myListView.Height;
                // The item 50 pixels above the bottom edge stands for the last visible row; if no
                // item sits there, nothing loads.
                ListViewItem endItem = myListView.GetItemAt(50, listItemHeight - 50);
                if (endItem != null)
                {
                    System.Console.WriteLine(endItem.Text + ":" + endItem.Index + ":" + endItem.Bounds.Width);
                    int listWidth = myListView.Width;
                    int itemWidth = endItem.Bounds.Width;
                    // width is the number of items per row. Example: an 800-pixel list with
                    // 160-pixel items gives 5. More data is fetched once that bottom item is
                    // within one row of ftpShowIndex and names remain in ftpList.
                    int width = listWidth / itemWidth;
                    if (endItem.Index >= (ftpShowIndex - width) && ftpShowIndex < ftpList.Count())
                    {
                        if (tftpThread == null || tftpThread.IsAlive == false)
                        {
                            Console.WriteLine("重新加载数据...");
                            int iMax;
                            // iMax caps the batch at the end of ftpList. Example: ftpShowIndex 40,
                            // ftpBatchCount 20, 50 names gives iMax 50, so indices 40 to 49 are
                            // requested.
                            if (ftpShowIndex + ftpBatchCount > ftpList.Count())
                            {
                                iMax = ftpList.Count();
                            }
                            else
                            {
                                iMax = ftpShowIndex + ftpBatchCount;
                            }
                            tftpThread = null;
                            List<string> theFtpList = new List<string>();
                            // ftpShowIndex is not advanced here. It grows as each transfer reaches
                            // _rallefenFTP_TransferFinishedGetStream, so the next batch starts
                            // where arrivals left off.
                            for (int i = ftpShowIndex; i < iMax; i++)
                            {

                                theFtpList.Add(ftpList[i]);
                            }
                            // The thread gets its own copy of the batch names, so later changes to
                            // ftpList do not affect it.
                            tftpThread = new Thread(GetFtpThumbnail);//实例化线程
                            tftpThread.Start(theFtpList);
                        }
                    }
                }
                #endregion
                System.Console.WriteLine("中键滚动");
            }

        }
        /// <summary>
        /// 鼠标垂直滚动条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void myListView_VScroll(object sender, EventArgs e)
        {
            // Same paging rule as myListView_NcmButtonRolling, triggered from the vertical scroll
            // bar instead of the wheel.
            if (is_ftp_items && (tftpThread == null || !tftpThread.IsAlive))
            {
                #region 判断读数据阈值
                int listItemHeight = myListView.Height;
                ListViewItem endItem = myListView.GetItemAt(50, listItemHeight - 50);
                if (endItem != null)
                {
                    System.Console.WriteLine(endItem.Text + ":" + endItem.Index + ":" + endItem.Bounds.Width);
                    int listWidth = myListView.Width;
                    int itemWidth = endItem.Bounds.Width;
                    int width = listWidth / itemWidth;
                    // Fires once the item near the bottom edge is within one row of ftpShowIndex
                    // and unread names remain; see the worked numbers in
                    // myListView_NcmButtonRolling.
                    if (endItem.Index >= (ftpShowIndex - width) && ftpShowIndex < ftpList.Count())
                    {
                        if (tftpThread == null || tftpThread.IsAlive == false)
                        {
                            Console.WriteLine("重新加载数据...");
                            int iMax;
                            if (ftpShowIndex + ftpBatchCount > ftpList.Count())
                            {
                                iMax = ftpList.Count();
                            }
                            else
                            {
                                iMax = ftpShowIndex + ftpBatchCount;
                            }
                            tftpThread = null;
                            List<string> theFtpList = new List<string>();
                            for (int i = ftpShowIndex; i < iMax; i++)
                            {

                                theFtpList.Add(ftpList[i]);
                            }
                            tftpThread = new Thread(GetFtpThumbnail);//实例化线程
                            tftpThread.Start(theFtpList);
                        }
                    }
                }
                #endregion
                System.Console.WriteLine("垂直滚动条");
            }

        }
        #endregion

        #region 设置


        private void label22_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies and saves a new temperature unit, then reloads the current listing. Both
        /// temperature filters are unchecked first; their CheckedChanged handlers below disable the
        /// inputs and reset dTempNum to 0.
        /// </summary>
        private void comboBox_unit_TextChanged(object sender, EventArgs e)
        {
            if (temp_differ.Checked)
            {
                temp_differ.Checked = false;
            }
            if (temp_section.Checked)
            {
                temp_section.Checked = false;
            }
            COMMON.m_TempUnit = comboBox_unit.Text;
            #region 设置温度界面中的单位显示
            label_unit.Text = COMMON.m_TempUnit;

            #endregion
            // The config is reopened from ThermalPipeLine.exe.Config next to the executable,
            // replacing m_config. If the "TempUnit" key is missing, the indexer yields null, and
            // the resulting exception is reported through HintMessage instead of stopping the
            // reload.
            string configFile = String.Format("{0}\\ThermalPipeLine.exe.Config", System.Windows.Forms.Application.StartupPath);
            ExeConfigurationFileMap exeConfigurationFileMap = new ExeConfigurationFileMap();
            exeConfigurationFileMap.ExeConfigFilename = configFile;
            m_config = ConfigurationManager.OpenMappedExeConfiguration(exeConfigurationFileMap, ConfigurationUserLevel.None);
            try
            {
                m_config.AppSettings.Settings["TempUnit"].Value = COMMON.m_TempUnit;
                m_config.Save(ConfigurationSaveMode.Modified);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("===" + ex.ToString());
                HintMessage("写入INI文件的数据存储位置参数出错：" + ex.Message, 0);
            }
            // With no current directory yet, only the setting is saved.
            if (COMMON.m_curPath == null || COMMON.m_curPath == "")
            {
                return;
            }
            // A running thumbnail thread is aborted so it cannot keep adding items during the
            // reload.
            if (tftpThread != null && tftpThread.IsAlive)
            {
                tftpThread.Abort();
                tftpThread = null;
            }
            // For an FTP listing nothing is re-read. The current items and their image list are
            // copied into arryViewItem and tftpImages, and the method returns.
            if (is_ftp_items)//FTP文件
            {
                if (arryViewItem != null)
                {
                    arryViewItem = null;
                }
                arryViewItem = new ListViewItem[myListView.Items.Count];
                tftpImages = myListView.LargeImageList;
                myListView.Items.CopyTo(arryViewItem, 0);
                return;
            }
            string diskLabel = "";
            // Only the first removable drive's root, such as "E:\", is kept. Together with
            // ftpLocalPath it marks the directories where is_localTiffDir is true, which
            // filterButton_Click requires.
            foreach (DriveInfo Drive in DriveInfo.GetDrives())
            {
                if (Drive.DriveType == DriveType.Removable)
                {
                    diskLabel = Drive.Name.ToString();
                    break;
                }
            }
            // Both checks are exact string matches, so a subfolder of the drive or a path with
            // different casing counts as not local.
            if (ftpLocalPath.Equals(COMMON.m_curPath) || diskLabel.Equals(COMMON.m_curPath))//tiff缓存路径,映射盘
            {
                is_localTiffDir = true;
            }
            else
            {
                is_localTiffDir = false;
            }
            tabControlFileInfo.Visible = false;
            ShowFilesInListView(COMMON.m_curPath);
        }

        /// <summary>
        /// Switches the UI language, swaps resourceManager to the matching resource set used by
        /// message boxes, and saves the choice. Only the exact text "English" selects English;
        /// anything else selects Chinese.
        /// </summary>
        private void comboBox_language_TextChanged(object sender, EventArgs e)
        {
            string tab_text = comboBox_language.Text;
            if ("English".Equals(tab_text))
            {
                // SetLang runs before the tooltips are rebuilt because the tooltips copy the
                // control texts it has just relocalized.
                this.SetLang("en", this);
                languageCode = "en";
                resourceManager = new System.Resources.ResourceManager("Thermal.resources.ResourceEN", typeof(Thermal.resources.ResourceEN).Assembly);
                label4.Visible = true;
            }
            else
            {
                languageCode = "zh";
                this.SetLang("zh-CN", this);
                resourceManager = new System.Resources.ResourceManager("Thermal.resources.ResourceZH", typeof(Thermal.resources.ResourceZH).Assembly);
                label4.Visible = false;
            }

            #region 设置界面控件文字
            // These two labels are filled from resourceManager, not from the form's resources that
            // SetLang applies.
            string labelCompany = resourceManager.GetString("companyName");
            string softwareVersions = resourceManager.GetString("softwareVersions");
            label_company_name.Text = labelCompany;
            about_versions.Text = softwareVersions;
            #endregion

            #region File_Info_ToolTip

            string create_time = resourceManager.GetString("createTime");
            // Each tooltip is set to its control's current text. The createTime string set first
            // on label_create_time is replaced at once by the label's own text.
            toolTip_title.SetToolTip(label_create_time, create_time);
            toolTip_title.SetToolTip(label_create_time, label_create_time.Text);
            toolTip_title.SetToolTip(label_update_time, label_update_time.Text);
            toolTip_title.SetToolTip(label_shoot_time, label_shoot_time.Text);
            toolTip_title.SetToolTip(label_size, label_size.Text);
            toolTip_title.SetToolTip(label_parsing, label_parsing.Text);
            toolTip_title.SetToolTip(label_longitude, label_longitude.Text);
            toolTip_title.SetToolTip(label_dimension, label_dimension.Text);
            toolTip_title.SetToolTip(label_altitude, label_altitude.Text);
            toolTip_title.SetToolTip(label_max_temp, label_max_temp.Text);
            toolTip_title.SetToolTip(label_min_temp, label_min_temp.Text);
            toolTip_title.SetToolTip(button_setting, button_setting.Text);
            toolTip_title.SetToolTip(report_model, report_model.Text);
            toolTip_title.SetToolTip(button_lead, button_lead.Text);
            toolTip_title.SetToolTip(but_add_analyze_directory, but_add_analyze_directory.Text);
            toolTip_title.SetToolTip(usb_import, usb_import.Text);
            toolTip_title.SetToolTip(button_screen, button_screen.Text);
            toolTip_title.SetToolTip(but_about, but_about.Text);


            #endregion
            // The code is stored as "en" or "zh" in the "Language" key, which MainFormAT_Load
            // later reads back through COMMON.m_Language.
            COMMON.m_Language = languageCode;
            string configFile = String.Format("{0}\\ThermalPipeLine.exe.Config", System.Windows.Forms.Application.StartupPath);
            ExeConfigurationFileMap exeConfigurationFileMap = new ExeConfigurationFileMap();
            exeConfigurationFileMap.ExeConfigFilename = configFile;
            m_config = ConfigurationManager.OpenMappedExeConfiguration(exeConfigurationFileMap, ConfigurationUserLevel.None);
            try
            {
                // As with TempUnit, a missing "Language" key throws and is reported through
                // HintMessage; the UI has already switched by then.
                m_config.AppSettings.Settings["Language"].Value = COMMON.m_Language;
                m_config.Save(ConfigurationSaveMode.Modified);
            }
            catch (Exception ex)
            {
                HintMessage("写入INI文件的数据存储位置参数出错：" + ex.Message, 0);
            }
        }
        #endregion
        #region 多语言页面切换

        /// <summary>
        /// 语言选择
        /// </summary>
        /// <param name="lang">zh-CN(中文)    en-US(英语)</param>
        /// <param name="form">ref System.Windows.Forms.Form，传this代表整个窗体</param>
        public void SetLang(string lang, System.Windows.Forms.Form form)
        {
            // Only the calling thread's UI culture changes. ApplyResources without an explicit
            // culture then resolves against that culture, so a null form changes only the culture
            // and relocalizes nothing.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
            if (form != null)
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(form.GetType());
                // "$this" holds the form's own entries. Then the control tree is walked, and the
                // two context menus and messageLabel are applied separately because they are not
                // reached through the form's Controls collection.
                resources.ApplyResources(form, "$this");
                AppLang(form, resources);
                AppLang(contextMenuTreeView, resources);
                AppLang(contextMenuListView, resources);
                resources.ApplyResources(messageLabel, messageLabel.Name);
            }
        }
        /// <summary>
        /// Walks the control tree depth first, applying each child's resources by its Name before
        /// descending into it. A MenuStrip also has its items walked, and each top-level item must
        /// be a ToolStripMenuItem because the foreach casts every one.
        /// </summary>
        private void AppLang(System.Windows.Forms.Control control, System.ComponentModel.ComponentResourceManager resources)
        {
            if (control is System.Windows.Forms.MenuStrip)
            {
                resources.ApplyResources(control, control.Name);
                System.Windows.Forms.MenuStrip ms = (System.Windows.Forms.MenuStrip)(control);
                if (ms.Items.Count > 0)
                {
                    foreach (ToolStripMenuItem item in ms.Items)
                    {
                        AppLang(item, resources);
                    }

                }
            }
            // ApplyResources sets every property the resources hold for that name, such as text,
            // size or location, not only text.
            foreach (System.Windows.Forms.Control ctrl in control.Controls)
            {
                resources.ApplyResources(ctrl, ctrl.Name);
                AppLang(ctrl, resources);
            }
        }
        /// <summary>
        /// Applies an item's resources and recurses into its drop-down. Entries that are not
        /// ToolStripMenuItem, such as separators, are skipped.
        /// </summary>
        private void AppLang(System.Windows.Forms.ToolStripMenuItem item, System.ComponentModel.ComponentResourceManager resources)
        {
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                System.Windows.Forms.ToolStripMenuItem mi = (System.Windows.Forms.ToolStripMenuItem)(item);
                if (mi.DropDownItems.Count > 0)
                {
                    for (int i = 0; i < mi.DropDownItems.Count; i++)
                    {
                        if (mi.DropDownItems[i] is System.Windows.Forms.ToolStripMenuItem)
                        {
                            System.Windows.Forms.ToolStripMenuItem mm = (System.Windows.Forms.ToolStripMenuItem)(mi.DropDownItems[i]);
                            AppLang(mm, resources);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same walk for a context menu: the menu itself, then every ToolStripMenuItem among its
        /// items, recursively.
        /// </summary>
        public void AppLang(System.Windows.Forms.ContextMenuStrip item, System.ComponentModel.ComponentResourceManager resources)
        {
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                System.Windows.Forms.ContextMenuStrip mi = (System.Windows.Forms.ContextMenuStrip)(item);
                if (mi.Items.Count > 0)
                {
                    for (int i = 0; i < mi.Items.Count; i++)
                    {
                        if (mi.Items[i] is System.Windows.Forms.ToolStripMenuItem)
                        {
                            System.Windows.Forms.ToolStripMenuItem mm = (System.Windows.Forms.ToolStripMenuItem)(mi.Items[i]);
                            AppLang(mm, resources);
                        }
                    }
                }
            }
        }
        #endregion

        #region 温度值统计1
        /// <summary>
        /// The temperature range inputs are enabled only while the range filter is checked.
        /// </summary>
        private void temp_section_CheckedChanged(object sender, EventArgs e)
        {
            if (temp_section.Checked)
            {
                LowTemperature.Enabled = true;
                HighTemperature.Enabled = true;
            }
            else
            {
                LowTemperature.Enabled = false;
                HighTemperature.Enabled = false;
            }
        }

        /// <summary>
        /// When the box is shown already checked, the inputs are enabled again. Nothing is disabled
        /// here when it is unchecked.
        /// </summary>
        private void temp_section_VisibleChanged(object sender, EventArgs e)
        {
            if (temp_section.Checked)
            {
                LowTemperature.Enabled = true;
                HighTemperature.Enabled = true;
            }
        }

        /// <summary>
        /// Unchecking the difference filter also resets its value to 0 before disabling the inputs.
        /// </summary>
        private void temp_differ_CheckedChanged(object sender, EventArgs e)
        {
            if (temp_differ.Checked)
            {
                dTempType.Enabled = true;
                dTempNum.Enabled = true;
            }
            else
            {
                dTempNum.Value = 0;
                dTempType.Enabled = false;
                dTempNum.Enabled = false;
            }
        }
        private void temp_differ_VisibleChanged(object sender, EventArgs e)
        {
            if (temp_differ.Checked)
            {
                dTempType.Enabled = true;
                dTempNum.Enabled = true;
            }
        }
        /// <summary>
        /// Keeps Low not above High. Example: with High at 40, entering 50 as Low snaps it back to
        /// 40. That assignment raises ValueChanged again, but the condition is then false, so it
        /// stops.
        /// </summary>
        private void LowTemperature_ValueChanged(object sender, EventArgs e)
        {
            if (LowTemperature.Value > HighTemperature.Value)
            {
                LowTemperature.Value = HighTemperature.Value;
            }
        }
        /// <summary>
        /// The mirror rule: High cannot drop below Low and is raised to Low's value.
        /// </summary>
        private void HighTemperature_ValueChanged(object sender, EventArgs e)
        {
            if (HighTemperature.Value < LowTemperature.Value)
            {
                HighTemperature.Value = LowTemperature.Value;
            }
        }

        #endregion

        #region 文件查找

        /// <summary>
        /// Lists the chosen directory, filtered by temperature when any condition is active. It
        /// only works on local TIFF directories and never on FTP listings.
        /// </summary>
        private void filterButton_Click(object sender, EventArgs e)
        {
            if (is_ftp_items)
            {
                return;
            }
            FilteringParam fp = new FilteringParam();
            if (!is_localTiffDir)
            {
                return;
            }
            TreeNode localSelectedNode = treeViewLocal.SelectedNode;
            string selectDirectory = null;
            // The directory is the selected tree node's Name, or its Text when Name is empty, and
            // the current path when no node is selected.
            if (localSelectedNode == null)
            {
                selectDirectory = COMMON.m_curPath;
            }
            else
            {
                if (localSelectedNode.Name == "")
                {
                    selectDirectory = localSelectedNode.Text;
                }
                else
                {
                    selectDirectory = localSelectedNode.Name;
                }
            }
            // Any running listing thread is aborted so it cannot fill the list while the filter
            // runs.
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }
            // GetFiles is not recursive, so only files directly in the directory are considered.
            string[] files = Directory.GetFiles(selectDirectory);
            fp.Filters = ReadFilterFromInterface();
            fp.GeographicQueryNum = "";
            fp.GeographicQueryType = "";
            // With no filter conditions and neither box checked, the plain listing is shown. A
            // checked difference filter with an empty type adds no Filter but still goes down the
            // filtering path.
            if (fp.Filters.Count() == 0 && !temp_section.Checked && !temp_differ.Checked)
            {
                ShowFilesInListView(selectDirectory);
            }
            else
            {
                List<string> imageFiles = new List<string>();
                foreach (var file in files)
                {
                    // Files are kept only when their lowercased extension is in
                    // COMMON.m_imgExtentions.
                    if (COMMON.m_imgExtentions.Contains(Path.GetExtension(file).ToLower()))
                    {
                        imageFiles.Add(file);
                    }

                }
                files = imageFiles.ToArray();
                progressStop.SetProgress(files.Count(), 0, 1);
                progressStopPanel.Visible = true;

                fp.files = files;
                // The list, its image list, listViewCount and the result counter are reset before
                // the thread starts, because the thread fills them from an empty state.
                myListView.Items.Clear();
                listViewCount = 0;
                myListView.LargeImageList = new ImageList();
                myListView.LargeImageList.ImageSize = new System.Drawing.Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
                resultcount = 0;
                StatusLabel.Text = resultcount.ToString();
                // A previous filter run is aborted, so only one filterThread runs at a time.
                if (m_FilterThread != null && m_FilterThread.IsAlive)
                {
                    m_FilterThread.Abort();
                    m_FilterThread = null;
                }
                m_FilterThread = new Thread(filterThread);
                m_FilterThread.Start(fp);
            }
        }
        /// <summary>
        /// 从界面上读取封装的过滤器查询条件
        /// </summary>
        /// <returns></returns>
        private Filter[] ReadFilterFromInterface()
        {
            List<Filter> filters = new List<Filter>();
            string minquery = "大于等于";
            string maxquery = "小于等于";
            string tempdiftype = dTempType.Text;
            if (temp_section.Checked)
            {
                if (minquery != "" && minquery != null)
                {
                    Filter filter = new Filter();
                    filter.filterJoin = FilterJoin.AND;
                    filter.filterType = FilterType.Temp;
                    if ("大于".Equals(minquery))
                    {
                        filter.filterComparer = FilterComparer.Higher;
                    }
                    else if ("大于等于".Equals(minquery))
                    {
                        filter.filterComparer = FilterComparer.HigerOrEque;
                    }
                    else
                    {
                        filter.filterComparer = FilterComparer.EqueLower;
                    }
                    filter.value = LowTemperature.Value;
                    filters.Add(filter);
                }
                if (maxquery != "" && maxquery != null)
                {
                    Filter filter = new Filter();
                    filter.filterJoin = FilterJoin.AND;
                    filter.filterType = FilterType.Temp;
                    if ("小于".Equals(maxquery))
                    {
                        filter.filterComparer = FilterComparer.Lower;
                    }
                    else if ("小于等于".Equals(maxquery))
                    {
                        filter.filterComparer = FilterComparer.LowerOrEque;
                    }
                    else
                    {
                        filter.filterComparer = FilterComparer.EqueHigh;
                    }
                    filter.value = HighTemperature.Value;
                    filters.Add(filter);
                }
            }
            if (temp_differ.Checked)
            {
                // The difference type maps by exact text: "小于", "小于等于", "等于" and "大于" each have
                // their comparer, and any other text, English included, falls back to HigerOrEque.
                if (tempdiftype != "" && tempdiftype != null)
                {
                    Filter filter = new Filter();
                    filter.filterJoin = FilterJoin.AND;
                    filter.filterType = FilterType.TempDiff;
                    if ("小于".Equals(tempdiftype))
                    {
                        filter.filterComparer = FilterComparer.Lower;
                    }
                    else if ("小于等于".Equals(tempdiftype))
                    {
                        filter.filterComparer = FilterComparer.LowerOrEque;
                    }
                    else if ("等于".Equals(tempdiftype))
                    {
                        filter.filterComparer = FilterComparer.Eque;
                    }
                    else if ("大于".Equals(tempdiftype))
                    {
                        filter.filterComparer = FilterComparer.Higher;
                    }
                    else
                    {
                        filter.filterComparer = FilterComparer.HigerOrEque;
                    }
                    filter.value = dTempNum.Value;
                    filters.Add(filter);
                }
            }
            // When neither box is checked, the array is empty.
            return filters.ToArray();
        }
        #endregion


        #region 窗体左边拖动

        /// <summary>
        /// Starts a resize on a left press along the edge chosen by MainFormAT_MouseMove. Mouse
        /// capture is released first, then WM_SYSCOMMAND is sent with the edge's WMSZ constant so
        /// the system's own sizing takes over the drag. With direction None, a press does nothing.
        /// </summary>
        private void MainFormAT_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (direction == MouseDirection.Declining)
                {
                    ReleaseCapture();
                    SendMessage(Handle, WM_SYSCOMMAND, WMSZ_BOTTOMRIGHT, 0);
                }
                else if (direction == MouseDirection.Herizontal)
                {
                    ReleaseCapture();
                    SendMessage(Handle, WM_SYSCOMMAND, WMSZ_RIGHT, 0);
                }
                else if (direction == MouseDirection.Vertical)
                {
                    ReleaseCapture();
                    SendMessage(Handle, WM_SYSCOMMAND, WMSZ_BOTTOM, 0);
                }
            }
        }

        /// <summary>
        /// Picks the resize edge from the pointer's offset to the form's top-left in screen
        /// coordinates, with a 5-pixel band along the right and bottom edges. Example with a
        /// 1000×700 form: offset (997, 698) is the corner, (997, 300) is the right edge and (400,
        /// 696) is the bottom edge. Because the corner test on Y is strict, an offset of (997, 695)
        /// counts as the right edge.
        /// </summary>
        private void MainFormAT_MouseMove(object sender, MouseEventArgs e)
        {
            int relativeX = Control.MousePosition.X - Location.X;
            int relativeY = Control.MousePosition.Y - Location.Y;
            if (relativeX >= this.Width - 5 && relativeY > this.Height - 5)
            {
                this.Cursor = Cursors.SizeNWSE;
                direction = MouseDirection.Declining;
                Console.WriteLine("move");
            }
            else if (relativeX >= this.Width - 5)
            {
                this.Cursor = Cursors.SizeWE;
                direction = MouseDirection.Herizontal;
            }
            else if (relativeY >= this.Height - 5)
            {
                this.Cursor = Cursors.SizeNS;
                direction = MouseDirection.Vertical;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                direction = MouseDirection.None;
            }
        }

        #endregion
    }
}
