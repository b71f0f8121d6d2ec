/*
 * Event handlers for the main form's menus, context menus and borderless window frame, plus
 * helpers that format sizes, durations and coordinates. The Update command either pulls a file
 * list over FTP and hands the first batch of ".tif" names to a background thumbnail thread, or
 * redisplays the current local folder. Local-tree commands create, cut, copy, paste, delete and
 * rename folders on disk and mirror each change in treeViewLocal, where child nodes carry their
 * full disk path in Name. COMMON.m_curPath is the paste target. path_list, COMMON.m_DataDir and
 * the DataPath entry of the executable's config file together hold the data roots shown in the
 * tree.
 */
using FTPClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IRAnalysis;

namespace Thermal
{
    public partial class MainFormAT : BaseForm
    {
        /// <summary>
        /// In FTP mode this reloads everything from the server: it clears the view and its
        /// thumbnails, fetches the list again, keeps only ".tif" names and starts GetFtpThumbnail
        /// on the first batch. In local mode it just redisplays COMMON.m_curPath.
        /// </summary>
        private void MenuItemUpdate_Click(object sender, EventArgs e)
        {
            if (is_ftp_items)
            {
                this.myListView.Items.Clear();
                // A fresh ImageList drops the previous thumbnails, so image indices of the new
                // items start again at zero; its size is set before any thumbnail is added.
                this.myListView.LargeImageList = new ImageList();
                this.myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
                // A local listing thread still running would keep adding items into the view that
                // was just cleared, so it is stopped first.
                if (m_ListViewThread != null && m_ListViewThread.IsAlive)
                {
                    m_ListViewThread.Abort();
                    m_ListViewThread = null;
                }

                gpsList.Clear();

                ftpList.Clear();
                ftpList = null;

                if (ftpList == null)
                {
                    try
                    {
                        ftpList = rallefenFtpClient.GetFileList();
                    }
                    catch (Exception)
                    {
                        // Any listing failure shows an error and turns FTP mode off, so the next
                        // Update falls back to the local-folder branch.
                        this.MyMsgBox(languageCode, "ftpErrMsg", "ftpErrTitle");
                        is_ftp_items = false;
                        return;
                    }

                    // The list is walked backwards so that RemoveAt does not shift entries not yet
                    // visited. IndexOf matches anywhere in the name and is case-sensitive:
                    // "a.tiff" is kept and "A.TIF" is dropped.
                    for (int i = ftpList.Count() - 1; i >= 0; i--)
                    {
                        if (ftpList[i].IndexOf(".tif") == -1)
                        {
                            ftpList.RemoveAt(i);
                        }
                    }
                }

                if (ftpList == null)
                {
                    return;
                }

                if (arryViewItem != null)
                {
                    arryViewItem = null;
                }

                // Set so that a pending type-1 tick of timerGeneral does not reload the local
                // folder over this FTP listing.
                this.refreshedaftertimerenabled = true;
                this.listViewCount = 0;
                this.StatusLabel.Text = listViewCount.ToString();
                int start = 0;
                int end;
                // Paging restarts at the first name. With ftpBatchCount 10, a 25-name list gives
                // end = 10 (names 0 to 9); a 7-name list gives end = 7.
                this.ftpShowIndex = 0;
                if ((ftpShowIndex + this.ftpBatchCount) > ftpList.Count())
                {
                    end = ftpList.Count();
                }
                else
                {
                    end = ftpShowIndex + this.ftpBatchCount;
                }
                // The thread gets its own copy of the batch, so a later Update that clears and
                // replaces ftpList does not change the names it is working on.
                List<string> _ftpFileList = new List<string>();
                for (int i = start; i < end; i++)
                {
                    _ftpFileList.Add(ftpList[i]);
                }
                tftpThread = new Thread(GetFtpThumbnail);
                tftpThread.IsBackground = true;
                tftpThread.Start(_ftpFileList);
            }
            else
            {
                // Nothing happens in local mode until a folder has been chosen and m_curPath is
                // set.
                if (COMMON.m_curPath != null)
                {
                    this.tabControlFileInfo.Visible = false;
                    ShowFilesInListView(COMMON.m_curPath);
                }
            }
        }

        /// <summary>
        /// One-shot timer: it disables itself first so it fires only once per enabling. Tag must
        /// hold a boxed int or the cast throws. Type 1 reloads the current local folder unless a
        /// refresh already ran after the timer was started. Other types do nothing here.
        /// </summary>
        private void timerGeneral_Tick(object sender, EventArgs e)
        {
            timerGeneral.Enabled = false;
            int type = (int)timerGeneral.Tag;
            if (type == 1 && !this.refreshedaftertimerenabled)
            {
                ShowFilesInListView(COMMON.m_curPath);
            }

        }
        /// <summary>
        /// Focus is moved to the list first so the selection shows as active rather than greyed.
        /// </summary>
        private void MenuItemSelectAll_Click(object sender, EventArgs e)
        {
            this.myListView.Focus();
            foreach (ListViewItem item in this.myListView.Items)
            {
                item.Selected = true;
            }
        }

        private void ToolStripMenuItemFile_DropDownOpening(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each branch sets all nine items, so no visibility carries over from a previous opening.
        /// When is_ListView_Opening is false, only Paste, Select All and Update show. For FTP items
        /// the commands are Select All, download and Update. For local items the commands are Open,
        /// Cut, Copy, Delete and Select All, with Rename added only when exactly one item is
        /// selected.
        /// </summary>
        private void contextMenuListView_Opening(object sender, CancelEventArgs e)
        {
            if (!is_ListView_Opening)
            {
                this.MenuItemListVOpen.Visible = false;
                this.MenuItemListVCut.Visible = false;
                this.MenuItemListVCopy.Visible = false;
                this.MenuItemListVPaste.Visible = true;
                this.MenuItemListVDelete.Visible = false;
                this.MenuItemListVRename.Visible = false;
                this.MenuItemListVSelectAll.Visible = true;
                this.MenuItemTftpDown.Visible = false;
                this.MenuItemUpdate.Visible = true;
            }
            else
            {
                if (is_ftp_items)
                {
                    this.MenuItemListVOpen.Visible = false;
                    this.MenuItemListVCut.Visible = false;
                    this.MenuItemListVCopy.Visible = false;
                    this.MenuItemListVPaste.Visible = false;
                    this.MenuItemListVDelete.Visible = false;
                    this.MenuItemListVRename.Visible = false;
                    this.MenuItemListVSelectAll.Visible = true;
                    this.MenuItemTftpDown.Visible = true;
                    this.MenuItemUpdate.Visible = true;
                }
                else
                {
                    this.MenuItemListVOpen.Visible = true;
                    this.MenuItemListVCut.Visible = true;
                    this.MenuItemListVCopy.Visible = true;
                    this.MenuItemListVPaste.Visible = false;
                    this.MenuItemListVDelete.Visible = true;
                    if (this.myListView.SelectedItems.Count == 1)
                    {
                        this.MenuItemListVRename.Visible = true;
                    }
                    else
                    {
                        this.MenuItemListVRename.Visible = false;
                    }
                    this.MenuItemListVSelectAll.Visible = true;
                    this.MenuItemTftpDown.Visible = false;
                    this.MenuItemUpdate.Visible = false;
                }
            }
        }

        //新建文件夹
        private void MenuItemCreateFolder_Click(object sender, EventArgs e)
        {
            // The folder is created inside the path returned by the dialog, which is built from
            // COMMON.m_curPath. The new node is added under the selected tree node with its full
            // path in Name, so the later cut, copy and rename handlers can use it.
            TreeNode node = treeViewLocal.SelectedNode;
            if (node == null)
            {
                return;
            }

            // The comparison is ordinal and exact, so the block applies only when the node's
            // FullPath text equals ftpLocalPath character for character.
            if (this.ftpLocalPath.Equals(node.FullPath))
            {
                //图像根目录不允许建文件夹
                this.MyMsgBox(languageCode, "noNewFolder", "ftpErrTitle");
                return;
            }
            CreateFolderForm createFolderForm = new CreateFolderForm(COMMON.m_curPath);
            if (createFolderForm.ShowDialog() == DialogResult.OK)
            {
                string newFolderPath = createFolderForm.newfolder;
                string newFolderName = createFolderForm.foldername;
                try
                {
                    System.IO.Directory.CreateDirectory(newFolderPath);
                    TreeNode new_node = new TreeNode(newFolderName, 0, 0);
                    new_node.Name = newFolderPath;
                    node.Nodes.Add(new_node);
                }
                catch (Exception)
                {
                    this.MyMsgBox(languageCode, "newFolderFailure", "newFolderTitle");
                }
            }
        }

        //剪切文件
        private void MenuItemTreeViewCut_Click(object sender, EventArgs e)
        {
            // Only places the node's Name path on the clipboard, marked as a cut. The actual move
            // happens in the paste handler, which reads that marker back.
            TreeNode node = treeViewLocal.SelectedNode;
            if (node == null)
            {
                return;
            }
            string path = node.Name;
            CopyToClipboard(new string[] { path }, true);
        }

        //复制文件夹
        private void MenuItemTreeViewCopy_Click(object sender, EventArgs e)
        {
            // Same as cut but marked as a copy, so pasting leaves the source in place.
            TreeNode node = treeViewLocal.SelectedNode;
            if (node == null)
            {
                return;
            }
            string path = node.Name;
            CopyToClipboard(new string[] { path }, false);
        }

        //粘贴文件
        private void MenuItemTreeViewPaste_Click(object sender, EventArgs e)
        {
            // Files and folders are written into COMMON.m_curPath, while new folder nodes are
            // added under the tree's selected node. The clipboard must hold a FileDrop list,
            // otherwise nothing happens.
            TreeNode node = treeViewLocal.SelectedNode;
            if (node == null)
            {
                return;
            }
            string[] source_paths;
            IDataObject d = Clipboard.GetDataObject();
            if (d.GetDataPresent(DataFormats.FileDrop))
            {
                source_paths = (string[])d.GetData(DataFormats.FileDrop);
            }
            else
            {
                return;
            }

            // The first byte of "Preferred DropEffect" is read as the effect: 2 means Move and 1
            // means Copy. If the entry is absent, Copy is assumed. Move is tested first, so a
            // value that has both bits set is handled as a cut.
            MemoryStream effectStream = d.GetData("Preferred DropEffect", true) as MemoryStream;
            DragDropEffects effect = effectStream != null ? (DragDropEffects)effectStream.ReadByte() : DragDropEffects.Copy;

            // In both branches, move_count counts files and copy_count counts folders. Files
            // trigger a list refresh; folders trigger expanding the tree node.
            int move_count = 0, copy_count = 0;
            //剪切
            if ((effect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                foreach (string path in source_paths)
                {
                    if (System.IO.File.Exists(path))//判断是否为文件
                    {
                        // A cut item already sitting in the target directory is skipped rather
                        // than moved onto itself.
                        if (Path.GetDirectoryName(path) == COMMON.m_curPath)//如果是文件，且文件所在目录==粘贴的目录返回空继续
                        {
                            continue;
                        }
                        string fileName = Path.GetFileName(path);
                        // The prefix is added again until the name is free, for example "a.tif",
                        // then the cut prefix plus "a.tif", then the prefix twice plus "a.tif".
                        while (File.Exists(Path.Combine(COMMON.m_curPath, fileName)))//如果目标目录下有相同文件名的文件则在文件名的前面加上"剪切"
                        {
                            fileName = "剪切" + fileName;
                        }
                        try
                        {
                            System.IO.File.Move(path, System.IO.Path.Combine(COMMON.m_curPath, fileName));
                        }
                        catch (Exception ex)
                        {
                            this.MyMsgBox(languageCode, "newFileFailure", "moveFileTitle", 1, ex.Message);
                        }
                        // Counted even when the move failed, so the list view is still refreshed
                        // afterwards.
                        move_count++;
                    }
                    else if (Directory.Exists(path))
                    {
                        if (System.IO.Directory.GetParent(path).FullName == COMMON.m_curPath)//如果是文件夹，且文件所在目录==粘贴的目录范围null继续
                        {
                            continue;
                        }
                        string folderName = System.IO.Path.GetFileName(path);
                        string newPath = Path.Combine(COMMON.m_curPath, folderName);
                        while (Directory.Exists(newPath))
                        {
                            folderName = "剪切" + folderName;
                            newPath = Path.Combine(COMMON.m_curPath, folderName);
                        }
                        try
                        {
                            // Directory.Move throws when source and target are on different
                            // volumes; that case ends up in the message box below, and no node is
                            // added.
                            System.IO.Directory.Move(path, newPath);
                            TreeNode new_node = new TreeNode(folderName, 0, 0);
                            new_node.Name = newPath;
                            node.Nodes.Add(new_node);
                        }
                        catch (Exception ex)
                        {
                            this.MyMsgBox(languageCode, "moveFolderFailure", "moveFolderTitle", 1, ex.Message);
                        }
                        copy_count++;
                    }
                }
            }
            //拷贝
            else if ((effect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                // Unlike cut, copying does not skip items already in the target directory. Pasting
                // into the same folder makes a duplicate whose name starts with the copy prefix.
                foreach (string path in source_paths)
                {
                    if (System.IO.File.Exists(path))//判断是否为文件
                    {
                        string fileName = System.IO.Path.GetFileName(path);
                        while (File.Exists(Path.Combine(COMMON.m_curPath, fileName)))
                        {
                            fileName = "复制" + fileName;
                        }
                        try
                        {
                            File.Copy(path, Path.Combine(COMMON.m_curPath, fileName));
                        }
                        catch (Exception ex)
                        {
                            this.MyMsgBox(languageCode, "copyFileFailure", "copyFileTitle", 1, ex.Message);
                        }
                        move_count++;
                    }
                    else if (Directory.Exists(path))
                    {
                        string folderName = System.IO.Path.GetFileName(path);
                        string newPath = Path.Combine(COMMON.m_curPath, folderName);
                        while (Directory.Exists(newPath))
                        {
                            folderName = "复制" + folderName;
                            newPath = Path.Combine(COMMON.m_curPath, folderName);
                        }
                        try
                        {
                            // Copies the whole folder tree. Any exception from a nested file
                            // propagates here and is reported, and in that case the node is not
                            // added.
                            this.CopyDirectory(path, newPath, true);
                            TreeNode new_node = new TreeNode(folderName, 0, 0);
                            new_node.Name = newPath;
                            node.Nodes.Add(new_node);
                        }
                        catch (Exception ex)
                        {
                            this.MyMsgBox(languageCode, "copyFolderFailure", "copyFolderTitle", 1, ex.Message);
                        }
                        copy_count++;
                    }
                }
            }
            // Clearing the clipboard after either branch means a cut or copy can be pasted only
            // once.
            Clipboard.Clear();
            if (move_count > 0)
            {
                ShowFilesInListView(COMMON.m_curPath);
            }
            if (copy_count > 0)
            {
                node.Expand();
            }
        }

        //复制文件夹（及文件夹下所属文件）到指定目录
        private bool CopyDirectory(string SourcePath, string DestinationPath, bool overwriteexisting)
        {
            bool ret = false;
            try
            {
                // A trailing backslash is ensured so plain concatenation builds child paths:
                // "D:\a" becomes "D:\a\", and file "x.tif" copied to "D:\b" lands at "D:\b\x.tif".
                SourcePath = SourcePath.EndsWith(@"\") ? SourcePath : SourcePath + @"\";
                DestinationPath = DestinationPath.EndsWith(@"\") ? DestinationPath : DestinationPath + @"\";


                if (Directory.Exists(SourcePath))
                {
                    if (Directory.Exists(DestinationPath) == false)
                        Directory.CreateDirectory(DestinationPath);

                    foreach (string fls in Directory.GetFiles(SourcePath))
                    {
                        FileInfo flinfo = new FileInfo(fls);
                        flinfo.CopyTo(DestinationPath + flinfo.Name, overwriteexisting);
                    }
                    foreach (string drs in Directory.GetDirectories(SourcePath))
                    {
                        DirectoryInfo drinfo = new DirectoryInfo(drs);

                        if (CopyDirectory(drs, DestinationPath + drinfo.Name, overwriteexisting) == false)
                        {
                            ret = false;
                        }
                    }
                }
                ret = true;
            }
            catch (Exception ex)
            {
                ret = false;
                throw ex;
            }
            return ret;
        }

        //删除文件夹
        private void MenuItemTreeViewDelete_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewLocal.SelectedNode;
            if (node == null)
            {
                return;
            }
            // FullPath joins node texts with the tree separator. Root text is a full disk path and
            // child texts are folder names, so root "D:\data" with child "img" gives
            // "D:\data\img".
            string path = node.FullPath;
            string deleteFolderMsg = resourceManager.GetString("deleteFolderMsg");
            string deleteFolderTitle = resourceManager.GetString("deleteFolderTitle");
            // Only the button caption language differs between the two branches. No, Cancel or
            // closing the box all abort.
            if ("en".Equals(languageCode))
            {
                if (MessageBoxEx.Show(MessageBoxEx.ButtonMsg.YesNoCancel_en, deleteFolderMsg + path + "?", deleteFolderTitle) != DialogResult.Yes)
                {
                    return;
                }

            }
            else
            {
                if (MessageBoxEx.Show(MessageBoxEx.ButtonMsg.YesNoCancel_zh, deleteFolderMsg + path + "?", deleteFolderTitle) != DialogResult.Yes)
                {
                    return;
                }
            }
            try
            {
                System.IO.Directory.Delete(path, true);
                int level = node.Level;
                TreeNode parent_node = null;
                // Level 0 is a data root. It has no parent to rebuild, so only its node is
                // removed.
                if (level > 0)
                {
                    parent_node = node.Parent;
                }
                treeViewLocal.Nodes.Remove(node);
                // When a root's direct child is deleted, the whole root node is recreated from its
                // text and rescanned.
                if (level == 1)
                {
                    string first_node_text = parent_node.FullPath;
                    treeViewLocal.Nodes.Remove(parent_node);
                    TreeNode new_node = new TreeNode(first_node_text);
                    new_node.ImageIndex = 0;
                    treeViewLocal.Nodes.Add(new_node);
                    GetLocalTreeView(first_node_text, new_node);
                }
                else if (level > 1)
                {
                    TreeNode grand_parent = parent_node.Parent;
                    string old_text = parent_node.FullPath;
                    grand_parent.Nodes.Remove(parent_node);
                    // The new node's text is the last path segment: "D:\data\img\day1" gives
                    // "day1". Name keeps the full path.
                    TreeNode new_node = new TreeNode(old_text.Substring(old_text.LastIndexOf("\\") + 1, old_text.Length - old_text.LastIndexOf("\\") - 1), 0, 0);
                    new_node.Name = old_text;
                    grand_parent.Nodes.Add(new_node);
                    GetLocalTreeView(old_text, new_node);
                }

            }
            catch (Exception ex)
            {
                this.MyMsgBox(languageCode, "deleteFolderFailure", "deleteFolderTitle", 1, ex.Message);
            }
        }
        //重命名
        private void MenuItemTreeViewRename_Click(object sender, EventArgs e)
        {
            // Root nodes (those without a parent) cannot be renamed. The disk rename itself
            // happens in AfterLabelEdit.
            TreeNode node = treeViewLocal.SelectedNode;
            TreeNode parent_node = node != null ? node.Parent : null;
            if (node == null || parent_node == null)
            {
                return;
            }
            node.BeginEdit();
        }

        /// <summary>
        /// Label is null when the edit was cancelled. The folder is renamed on disk first; only on
        /// success are the node's Name, its descendants' Names and its Text updated. On failure
        /// CancelEdit restores the old text.
        /// </summary>
        private void treeViewLocal_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            string label = e.Label;
            if (label == null)
            {
                return;
            }
            string oldPath = e.Node.Name;
            string oldName = System.IO.Path.GetFileName(oldPath);
            string upDir = System.IO.Directory.GetParent(oldPath).FullName;
            // A name that differs only in letter case, for example "Img" to "img", is not renamed
            // on disk.
            if (label.ToLower() == oldName.ToLower())
            {
                return;
            }
            if (label == "")
            {
                e.CancelEdit = true;
                this.MyMsgBox(languageCode, "renameFolderEmpty", "renameFolderTitle");
                return;
            }
            // The new folder stays in the same parent directory; only the last segment changes.
            string newPath = System.IO.Path.Combine(upDir, label);
            if (System.IO.Directory.Exists(newPath))
            {
                e.CancelEdit = true;
                this.MyMsgBox(languageCode, "renameFolderRepeat", "renameFolderTitle");
            }
            else
            {
                try
                {
                    System.IO.Directory.Move(oldPath, newPath);
                    e.CancelEdit = false;
                    e.Node.Name = newPath;
                    // Descendant nodes hold full paths that begin with the old path, so they must
                    // be rewritten too, or later operations on them would point at a path that no
                    // longer exists.
                    UpdateChildNodeNames(e.Node, oldPath, newPath);
                    e.Node.Text = label;
                }
                catch (Exception ex)
                {
                    e.CancelEdit = true;
                    this.MyMsgBox(languageCode, "renameFolderFailure", "renameFolderTitle", 1, ex.Message);
                }
            }
        }

        /// <summary>
        /// Recurses through every descendant and rewrites Names that begin with oldPath plus a
        /// separator. With oldPath "D:\a\img" and newPath "D:\a\pics", "D:\a\img\day1" becomes
        /// "D:\a\pics\day1". The separator in the test keeps a sibling such as "D:\a\img2" from
        /// matching. The comparison is ordinal and case-sensitive.
        /// </summary>
        private void UpdateChildNodeNames(TreeNode parent, string oldPath, string newPath)
        {
            foreach (TreeNode child in parent.Nodes)
            {
                if (child.Name.StartsWith(oldPath + System.IO.Path.DirectorySeparatorChar, StringComparison.Ordinal))
                {
                    child.Name = newPath + child.Name.Substring(oldPath.Length);
                }
                UpdateChildNodeNames(child, oldPath, newPath);
            }
        }

        /// <summary>
        /// Picks the largest unit the size strictly exceeds and rounds to two decimals. 1536 gives
        /// "1.5KB", 5,242,880 gives "5MB", and exactly 1,048,576 stays in KB as "1,024KB".
        /// </summary>
        public static string ToMegs(long lSize)
        {
            string strRet = "B";
            decimal decRet = (decimal)0.0;
            if (lSize > 1024 * 1024 * 1024)
            {
                strRet = "GB";
                decRet = (decimal)(Math.Round(((double)lSize / (1024 * 1024 * 1024)), 2));
            }
            else if (lSize > 1024 * 1024)
            {
                strRet = "MB";
                decRet = (decimal)(Math.Round(((double)lSize / (1024 * 1024)), 2));
            }
            else if (lSize > 1024)
            {
                strRet = "KB";
                decRet = (decimal)(Math.Round(((double)lSize / 1024), 2));
            }
            return decRet.ToString("###,###.##") + strRet;
        }

        /// <summary>
        /// Fractional seconds are truncated and hours are not padded: 3725.9 gives hours 1, then
        /// 125.9 seconds left, minutes 2, then 5.9 truncated to 5, so "1:02:05".
        /// </summary>
        public static string ToDuration(float seconds)
        {
            int hours = (int)(seconds / 3600);
            seconds = seconds - hours * 60 * 60;
            int minutes = (int)(seconds / 60);
            seconds = seconds - minutes * 60;
            int nSeconds = (int)seconds;
            return hours.ToString() + ":" + minutes.ToString("00") + ":" + nSeconds.ToString("00");
        }
        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // A zero-width client rectangle cannot back a LinearGradientBrush, so painting is
            // skipped while the panel is collapsed.
            if (panel1.Width != 0)
            {
                Graphics graphics = e.Graphics;
                Color c1 = Color.FromArgb(93, 93, 93);
                Color c2 = Color.FromArgb(34, 34, 34);
                // The vertical gradient runs from the lighter grey at the top to the darker grey
                // at the bottom.
                Brush brush = new LinearGradientBrush(panel1.ClientRectangle, c1, c2, LinearGradientMode.Vertical);
                graphics.FillRectangle(brush, panel1.ClientRectangle);
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The panel's mouse capture is released first; otherwise the panel keeps the mouse
                // and the system command sent to the form's handle could not take over the drag.
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, 61458, 0);//标题栏移动
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            this.isMouseDown = false;
        }

        /// <summary>
        /// Manual drag used while isMouseDown is set: the form moves by the cursor's travel since
        /// mouseOffset. For example, an offset of (500,300) and a cursor at (520,310) give x = -20
        /// and y = -10, so the form moves to FormLocation plus (20,10).
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int x = 0;
            int y = 0;
            if (isMouseDown)
            {
                Point mPos = Control.MousePosition;
                x = mouseOffset.X - mPos.X;
                y = mouseOffset.Y - mPos.Y;
                this.Location = new Point(FormLocation.X - x, FormLocation.Y - y);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Opens the analysis dialog modally with the current temperature unit.
            ComprehensiveAnalysis.CompAnalysisForm comAnalysis = new ComprehensiveAnalysis.CompAnalysisForm(COMMON.m_TempUnit);
            comAnalysis.ShowDialog();
        }

        private void MenuItem_Regist_Click(object sender, EventArgs e)
        {
            RegistForm registfrm = new RegistForm(p_oTime);
            registfrm.ShowDialog();
        }

        private void timerReg_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Adds another data root. A path already in path_list is rejected by exact string match.
        /// m_DataDir is rebuilt by joining path_list with ';' and then the new path is appended:
        /// ["D:\a","E:\b"] plus "F:\c" gives "D:\a;E:\b;F:\c". With an empty path_list the loop
        /// leaves m_DataDir as it was, and the new path is appended after a semicolon.
        /// </summary>
        private void MenuItemAddFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (path_list.Contains(dlg.SelectedPath))
                {
                    this.MyMsgBox(languageCode, "renameFolderRepeat", "ftpErrTitle");
                    return;
                }
                for (int i = 0; i < path_list.Count; i++)
                {
                    if (i == 0)
                    {
                        COMMON.m_DataDir = path_list[i];
                    }
                    else
                    {
                        COMMON.m_DataDir = COMMON.m_DataDir + ";" + path_list[i];
                    }
                }
                TreeNode root = new TreeNode(dlg.SelectedPath);
                this.treeViewLocal.Nodes.Add(root);
                GetLocalTreeView(dlg.SelectedPath, root);
                path_list.Add(dlg.SelectedPath);
                COMMON.m_DataDir = COMMON.m_DataDir + ";" + dlg.SelectedPath;
                // The settings file is the fixed config file name in the startup folder, opened as
                // a mapped exe config. A missing DataPath key makes the indexer return null, and
                // that error is reported through HintMessage.
                string exeConfigFileName = String.Format("{0}\\ThermalPipeLine.exe.Config", Application.StartupPath);
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = exeConfigFileName;
                m_config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                try
                {
                    m_config.AppSettings.Settings["DataPath"].Value = COMMON.m_DataDir;
                    m_config.Save(ConfigurationSaveMode.Modified);
                }
                catch (Exception ex)
                {
                    HintMessage("写入INI文件的数据存储位置参数出错：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Replaces all data roots with one folder. DataPath is saved first, then each old root
        /// node is removed, then path_list, the tree and m_DataDir are reset to the new folder.
        /// When m_DataDir holds several joined roots, any chosen folder counts as different.
        /// </summary>
        private void MenuItemSetDataFolder_Click(object sender, EventArgs e)
        {

            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = COMMON.m_DataDir;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (dlg.SelectedPath != COMMON.m_DataDir)
                {
                    string exeConfigFileName = String.Format("{0}\\ThermalPipeLine.exe.Config", Application.StartupPath);
                    ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                    fileMap.ExeConfigFilename = exeConfigFileName;
                    m_config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                    try
                    {
                        m_config.AppSettings.Settings["DataPath"].Value = dlg.SelectedPath;
                        m_config.Save(ConfigurationSaveMode.Modified);
                    }
                    catch (Exception ex)
                    {
                        HintMessage("写入INI文件的数据存储位置参数出错：" + ex.Message);
                    }
                    // The node collection is copied into an ArrayList so roots can be removed
                    // while looping.
                    foreach (TreeNode node in new System.Collections.ArrayList(treeViewLocal.Nodes))
                    {
                        // Every root of the old data folders (path_list) is removed; path_list is
                        // only replaced after this loop.
                        if (path_list.Contains(node.Text))
                        {
                            bool selected_flag = false;
                            if (node.IsSelected)
                            {
                                selected_flag = true;
                            }
                            else
                            {
                                // Walks up from the selected node to test whether it lies under
                                // this root. For example, selected "day1" under "img" under the
                                // root: first "img" is not the root, then the parent of "img" is,
                                // so the flag is set.
                                TreeNode s_n = treeViewLocal.SelectedNode;
                                while (s_n != null)
                                {
                                    if (s_n.Parent == node)
                                    {
                                        selected_flag = true;
                                        break;
                                    }
                                    s_n = s_n.Parent;
                                }
                            }
                            treeViewLocal.Nodes.Remove(node);
                            if (selected_flag)
                            {
                                // When the removed tree held the selected folder, the list view
                                // showed its files, so the loader thread is stopped and the view
                                // cleared.
                                if (m_ListViewThread != null && m_ListViewThread.IsAlive)
                                {
                                    m_ListViewThread.Abort();
                                    m_ListViewThread = null;
                                }
                                myListView.Clear();
                                tabControlFileInfo.Visible = false;
                            }
                        }
                    }
                    path_list = new List<string> { dlg.SelectedPath };

                    TreeNode root = new TreeNode(dlg.SelectedPath);
                    this.treeViewLocal.Nodes.Add(root);
                    GetLocalTreeView(dlg.SelectedPath, root);
                    COMMON.m_DataDir = dlg.SelectedPath;
                }
            }
        }

        private void panel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MaxAndNormal();
        }

        /// <summary>
        /// Before maximising, MaximumSize is limited to the primary screen's working area, so the
        /// borderless form stops at the working area instead of filling the whole screen.
        /// </summary>
        private void MaxAndNormal()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.MaximumSize = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                this.WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// Builds the department tree recursively from the service result. Unlike the disk nodes,
        /// Name holds the department Id as text. ImageIndex is set to 1 while SelectedImageIndex
        /// stays 0. A null ListSubDept ends the recursion.
        /// </summary>
        void GetLocalTreeView(HproseDLL.DeptTreeResult par, TreeNode node)
        {
            //在treeview上显示部(服务)树
            TreeNode node_new = new TreeNode(par.Tname, 0, 0);
            node_new.ImageIndex = 1;
            node_new.Name = Convert.ToString(par.Id);
            Console.WriteLine(par.Tname + "==" + par.Id);
            node.Nodes.Add(node_new);
            if (par.ListSubDept != null)
            {
                for (int i = 0; i < par.ListSubDept.Count; i++)
                {
                    GetLocalTreeView(par.ListSubDept[i], node_new);
                }
            }

        }
        //添加
        private void addListViewThread2(List<HproseDLL.FileAttribute> files)
        {
            fileViewSource = "server";
            myListView.Items.Clear();
            myListView.LargeImageList = new ImageList();
            myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            listViewCount = 0;
            foreach (HproseDLL.FileAttribute it in files)
            {
                Image image = Image.FromStream(new MemoryStream(it.FileBytes));
                ListViewItem item = new System.Windows.Forms.ListViewItem();

                myListView.LargeImageList.Images.Add(image);

                // Type 1 maps to image, type 2 to video, and every other value to GPS.
                if (it.FileType == 1) //1为图像 文件 FileTypeAT 
                {
                    item.Tag = FileTypeAT.IMG;
                }
                else if (it.FileType == 2)
                {
                    item.Tag = FileTypeAT.MOV;
                }
                else  //GPS
                {
                    item.Tag = FileTypeAT.GPS;
                }
                item.Text = it.Filename;
                item.ImageIndex = myListView.LargeImageList.Images.Count - 1;
                // The order of the subitems fixes the column order: creation, update, size, pixel
                // size, coordinate 0 (E/W), coordinate 1 (N/S), elevation, high and low
                // temperature, duration, speed, shooting time.
                item.SubItems.Add(it.CreationTime.ToString("yyyy-MM-dd HH:mm:ss"));
                item.SubItems.Add(it.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                item.SubItems.Add(it.FileSize);
                item.SubItems.Add(it.Pixel);//尺寸
                item.SubItems.Add(conversionCoordinates(it.Coordinates)[0]);
                item.SubItems.Add(conversionCoordinates(it.Coordinates)[1]);
                // The custom formats round and append units: an elevation of 12.34 gives "12.3米",
                // and a temperature of 0.5 with "#.00℃" gives ".50℃", with no leading zero.
                item.SubItems.Add(it.Elevation.ToString("#0.0米"));
                item.SubItems.Add(it.HighTemperature.ToString("#.00℃"));
                item.SubItems.Add(it.LowTemperature.ToString("#.00℃"));
                item.SubItems.Add(ToDuration(it.LengthTime));//时长
                item.SubItems.Add(it.PlaySpeed);
                item.SubItems.Add(it.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss"));
                myListView.Items.Add(item);

                listViewCount++;
                StatusLabel.Text = listViewCount.ToString();
            }
            LoadPrompt.Visible = false;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonFormMax_Click(object sender, EventArgs e)
        {
            MaxAndNormal();
        }

        private void buttonFormMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        //计算坐标
        private string[] conversionCoordinates(double[] coordinates)
        {
            string[] coordinatesStr = new string[2];
            int degree = 0;
            int minutes = 0;
            double second = 0;
            for (int i = 0; i < coordinates.Length; i++)
            {
                string dirStr = "";
                string[] cooArr = Convert.ToString(coordinates[i]).Split('.');
                if (i == 0)
                {
                    if (Convert.ToDouble(cooArr[0]) < 0)
                    {
                        dirStr = "W";
                    }
                    else
                    {
                        dirStr = "E";
                    }
                }
                else
                {
                    if (Convert.ToDouble(cooArr[0]) < 0)
                    {
                        dirStr = "S";
                    }
                    else
                    {
                        dirStr = "N";
                    }
                }

                if (cooArr.Length == 1)
                {
                    degree = Convert.ToInt32(cooArr[0]);
                    minutes = 0;
                    second = 0;
                }
                else
                {
                    // The degree keeps its minus sign, so -113.5 becomes "W -113°30′0″".
                    degree = Convert.ToInt32(cooArr[0]);
                    string[] floatStr = Convert.ToString(Convert.ToDouble("0." + cooArr[1]) * 60).Split('.');
                    if (floatStr.Length == 1)
                    {
                        minutes = Convert.ToInt32(floatStr[0]);
                        second = 0;
                    }
                    else
                    {
                        minutes = Convert.ToInt32(floatStr[0]);
                        second = Math.Round(Convert.ToDouble("0." + floatStr[1]) * 60, 2);
                    }
                }
                string str = dirStr + " " + degree + "°" + minutes + "′" + second + "″";
                coordinatesStr[i] = str;
            }
            return coordinatesStr;
        }

        //计算坐标
        private double[] calculationCoordinates(string[] coordinatesStr)
        {
            double[] coordinates = new double[2];
            double coordinate = 0;

            for (int i = 0; i < coordinatesStr.Length; i++)
            {
                string dirStr = "";
                string cooStr = "";
                if (coordinatesStr[i].IndexOf("N") > -1)
                {
                    cooStr = coordinatesStr[i].Replace("N", "");
                }
                else if (coordinatesStr[i].IndexOf("S") > -1)
                {
                    cooStr = coordinatesStr[i].Replace("S", "");
                    dirStr = "-";
                }
                else if (coordinatesStr[i].IndexOf("E") > -1)
                {
                    cooStr = coordinatesStr[i].Replace("E", "");
                }
                else if (coordinatesStr[i].IndexOf("W") > -1)
                {
                    cooStr = coordinatesStr[i].Replace("W", "");
                    dirStr = "-";
                }
                else
                {
                    cooStr = coordinatesStr[i];
                }

                string[] cooArr = cooStr.Split('°');
                string[] cooArr1 = cooArr[1].Split('′');
                double minutes = 0;
                double second = 0;
                double degree = Convert.ToDouble(cooArr[0]);
                if (Convert.ToDouble(cooArr1[0]) > 0)
                {
                    minutes = Convert.ToDouble(cooArr1[0]) / 60;
                }
                if (Convert.ToDouble(cooArr1[1].Replace("″", "")) > 0)
                {
                    second = Convert.ToDouble(cooArr1[1].Replace("″", "")) / 3600;
                }
                // When the degree text already carries a minus sign, minutes and seconds are
                // subtracted and the letter's sign is ignored, so "W -113°30′0″" also gives
                // -113.5.
                if (degree < 0)
                {
                    coordinate = degree - minutes - second;
                }
                else
                {
                    coordinate = degree + minutes + second;
                }
                coordinate = degree < 0 ? coordinate : Convert.ToDouble(dirStr + coordinate);
                coordinates[i] = coordinate;
            }

            return coordinates;
        }

        private void ServiceMenuItemFilter_Click(object sender, EventArgs e)
        {
            // Builds a polygon retrieve condition from fixed values. The ring is closed by
            // repeating the first vertex; c4 refers to the same array as c1.
            HproseDLL.RetrieveCondition rc = new HproseDLL.RetrieveCondition();
            rc.Collection = "2";
            rc.TaskName = "输出";
            List<object> arg1 = new List<object>() { "$gt", -100 };
            List<object> arg2 = new List<object>() { "$lte", 80 };
            List<List<object>> con = new List<List<object>>();
            con.Add(arg1);
            con.Add(arg2);
            rc.Shape = "polygon";
            List<double[]> coord = new List<double[]>();
            double[] c1 = new double[] { 113.084722222222, 27.0747222222222 };
            double[] c2 = new double[] { 113.084722222222, 28.0747222222222 };
            double[] c3 = new double[] { 112, 27.01 };
            double[] c4 = c1;
            coord.Add(c1);
            coord.Add(c2);
            coord.Add(c3);
            coord.Add(c4);
            rc.Coordinatess = coord;
            rc.Radius = 101321.65;
        }

        /// <summary>
        /// Counts the files in path, plus those in all nested folders when ifsub is true. A folder
        /// with 3 files and one subfolder holding 2 files gives 5, or 3 without ifsub. Directory
        /// access errors propagate to the caller.
        /// </summary>
        private int getFileCount(string path, bool ifsub)
        {
            int count = 0;
            string[] fileArr = System.IO.Directory.GetFiles(path);
            count = fileArr.Length;
            if (ifsub)
            {
                string[] dirArr = System.IO.Directory.GetDirectories(path);
                for (int i = 0; i < dirArr.Length; i++)
                {
                    count += getFileCount(dirArr[i], true);
                }
            }
            return count;
        }
    }
}
