/*
 * Builds a Word report from the displayed thermal image and handles the form's custom edge-drag
 * resizing, plus a few small helpers. OutReport_Click takes template, save and map paths from a
 * ReportOutput dialog and stores a changed template path in the executable's config file. It then
 * draws the picture box content into a temporary JPEG beside the save path, fills the template's
 * bookmarks through Word interop, saves, and deletes the temporary images. For resizing, MouseMove
 * picks an edge direction, MouseDown snapshots the picture into cutImage, detaches the picture
 * box's child controls into cs and starts system sizing, and the hooked mouse-up rebuilds the
 * image at the new size and restores the controls. panelPicture_ClientSizeChanged refits the
 * picture box while that snapshot exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Configuration;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text;
using System.IO;
using System.Resources;
using System.Runtime.Remoting;
using AnalysisSDKAdapter;

namespace IRAnalysis
{
    public partial class IRAnalysisForm : AnalysisForm
    {
        /// <summary>
        /// Report export entry point; every file write happens only after the dialog returns OK,
        /// and any failure after that is caught below, cleans up temporary images and shows a
        /// localized error.
        /// </summary>
        private void OutReport_Click(object sender, EventArgs e)
        {
            // Order matters to ReportOutput: longitude first, then latitude.
            double[] alarmLngLat = new double[] { this.alarmLng, this.alarmLat };

            bool isModelNotExit = false;
            // With no configured template, the bundled template under the startup folder is tried;
            // if it does not exist the path stays "". isModelNotExit is set either way, which
            // forces the config write further down.
            if (templateWordPath == "")//配置文件取出报告模板路径为空
            {
                templateWordPath = string.Format(@"{0}\report_template\template.docx", Application.StartupPath);
                if (!File.Exists(templateWordPath))
                {
                    templateWordPath = "";
                }
                isModelNotExit = true;
            }
            outReportPath = "";
            ReportOutput _reportOutput = new ReportOutput(this.atalsType, alarmLngLat, filename, templateWordPath);
            _reportOutput.ShowDialog();
            string modelPath = "";
            string savePath = "";
            string mapPath = "";

            // Cancel or any other non-OK result leaves without touching the config file or
            // creating images.
            if (_reportOutput.DialogResult != DialogResult.OK)
            {
                return;
            }

            //word模板路径，地图图片路径，导出报告的路径，
            modelPath = _reportOutput._modelPath;
            savePath = _reportOutput._savePath;
            string open_modelPath = _reportOutput._openFilePath;
            // The config is rewritten only when the template the user opened differs from the
            // current one, or when the fallback path was used above.
            if (!this.templateWordPath.Equals(open_modelPath) || isModelNotExit)
            {
                this.templateWordPath = _reportOutput._openFilePath;
                // A mapped exe configuration writes to this named config file next to the
                // executable, not to the running process's default config.
                string configPath = string.Format(@"{0}\ThermalPipeLine.exe.Config", Application.StartupPath);
                ExeConfigurationFileMap configFile = new ExeConfigurationFileMap();
                configFile.ExeConfigFilename = configPath;
                m_config = ConfigurationManager.OpenMappedExeConfiguration(configFile,
                     ConfigurationUserLevel.None);
                // Add when the key is absent, otherwise update it; Save with Modified writes only
                // changed settings.
                if (m_config.AppSettings.Settings["TemplateWordPath"] == null)
                {
                    m_config.AppSettings.Settings.Add("TemplateWordPath", this.templateWordPath);
                }
                else
                {
                    m_config.AppSettings.Settings["TemplateWordPath"].Value = this.templateWordPath;
                }
                m_config.Save(ConfigurationSaveMode.Modified);
            }
            // The map image is optional; when the dialog gives null, mapPath stays "". That blocks
            // the GPSImg picture insert and the map delete later on.
            if (_reportOutput._mapPath != null)
            {
                mapPath = _reportOutput._mapPath;
            }
            // All needed values have been read out of the dialog before it is disposed.
            _reportOutput.Dispose();
            _reportOutput = null;

            string imgPath = "";
            try
            {
                // The composite is sized to the picture box, so the report image shows what is on
                // screen at display resolution. Layers are drawn bottom to top: image, labels,
                // shapes, logo, then the IR overlays.
                Bitmap reportImage = new Bitmap(pictureBox1.Width, pictureBox1.Height);

                Graphics _m_graph = Graphics.FromImage(reportImage);
                _m_graph.CompositingQuality = CompositingQuality.HighQuality;

                _m_graph.DrawImage(pictureBox1.Image, 0, 0);

                if (mlabels != null)
                {
                    foreach (PureLabel plabel in mlabels)
                    {
                        _m_graph.DrawString(plabel.Text, plabel.Font, new SolidBrush(plabel.ForeColor),
                            new RectangleF(plabel.Location, new SizeF(plabel.Width, plabel.Height)));
                    }
                }
                // Shape overlays are drawn after the labels, so they cover label text where the
                // two overlap.
                mshapeSets.PaintOnGraphic(_m_graph);

                //画logo
                _m_graph.DrawImage(bmpLogo, 5, pictureBox1.Height - 5 - bmpLogo.Height);

                //画最高最低点，还有色标及其色标上的温度
                if (this.isIRDataLoaded)
                {
                    // IR-only overlays: the data-grid shapes, the span maximum in the top-right
                    // corner, the minimum in the bottom-right, each inset 2 px on a gray fill with
                    // alpha 30, and the palette bar between them.
                    this.dataGridShapes.PaintOnGraphic(_m_graph);

                    String maxText = this.maxSpanTemp.ToString(floatFormat);
                    String minText = this.minSpanTemp.ToString(floatFormat);
                    Size maxSize = TextRenderer.MeasureText(maxText, this.dataGridShapes.titleFont);
                    Rectangle maxRect = new Rectangle(pictureBox1.Width - 2 - maxSize.Width, 2, maxSize.Width, maxSize.Height);
                    _m_graph.FillRectangle(new SolidBrush(Color.FromArgb(30, Color.Gray)), maxRect);
                    _m_graph.DrawString(maxText, this.dataGridShapes.titleFont, this.dataGridShapes.titleBrush, maxRect, this.dataGridShapes.nameFormat);

                    // maxSize is reused here and now holds the minimum text's size; the bar
                    // geometry below reads that height.
                    maxSize = TextRenderer.MeasureText(minText, dataGridShapes.titleFont);
                    Rectangle minRect = new Rectangle(pictureBox1.Width - 2 - maxSize.Width, pictureBox1.Height - 2 - maxSize.Height,
                        maxSize.Width, maxSize.Height);
                    _m_graph.FillRectangle(new SolidBrush(Color.FromArgb(30, Color.Gray)), minRect);
                    _m_graph.DrawString(minText, this.dataGridShapes.titleFont, this.dataGridShapes.titleBrush, minRect, this.dataGridShapes.nameFormat);

                    // Bar is 12 px wide with its right edge 4 px from the picture edge and a 2 px
                    // gap to each label. Example: 640x480 picture, 20 px text: top label Y=2,
                    // bottom label Y=458, bar X=624, Y=24, Height=458-2-20-4=432, ending at 456.
                    Rectangle standRect = new Rectangle();
                    standRect.X = pictureBox1.Width - 4 - 12;
                    standRect.Y = maxRect.Y + maxSize.Height + 2;
                    standRect.Width = 12;
                    standRect.Height = minRect.Y - maxRect.Y - maxSize.Height - 4;
                    _m_graph.DrawRectangle(Pens.White, standRect);
                    // The palette is drawn 1 px inside the white outline so the outline stays
                    // visible around it.
                    standRect.X += 1; standRect.Y += 1; standRect.Width -= 2; standRect.Height -= 2;
                    // The whole palette strip image is stretched into the bar, whatever its own
                    // size.
                    _m_graph.DrawImage(this.pictureBoxPaletteStand.Image, standRect, new Rectangle(0, 0,
                        this.pictureBoxPaletteStand.Image.Width, this.pictureBoxPaletteStand.Image.Height),
                        GraphicsUnit.Pixel); //画色标棒
                }
                // Removes the file name after the last backslash and keeps the trailing backslash,
                // so "D:\r\out.docx" becomes "D:\r\". With no backslash the whole path counts as
                // the name, the directory becomes "" and the image goes to the working directory.
                string savePathChildDir = savePath.Replace(savePath.Substring(savePath.LastIndexOf("\\") + 1), "");

                // Tick-based name keeps the temporary JPEG distinct from earlier exports; it is
                // deleted once the document is saved.
                imgPath = savePathChildDir + DateTime.Now.Ticks + ".jpg";

                reportImage.Save(imgPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                reportImage.Clone();

                // Keys match template bookmark names; the bookmark loop looks values up by the
                // bookmark's own name.
                Dictionary<string, object> inReportDic = new Dictionary<string, object>();

                //检测数据获取
                if (_mFileType == FileType.RALLEFEN)
                {
                    inReportDic.Add("IRFormat", "RALLEFEN");
                }
                else if (_mFileType == FileType.FLIR)
                {
                    inReportDic.Add("IRFormat", "FLIR");
                }
                else if (_mFileType == FileType.RALLEFEN_SECOND)
                {
                    inReportDic.Add("IRFormat", "RALLEFEN");
                }
                else
                {
                    inReportDic.Add("IRFormat", "");
                }

                inReportDic.Add("IRImg", imgPath);
                // Rounded to two decimals and the unit appended, e.g. 36.456 becomes "36.46"
                // followed by tempUnit.
                inReportDic.Add("MaxTemp", Math.Round(this.maxTemp, 2) + tempUnit);
                inReportDic.Add("MinTemp", Math.Round(this.minTemp, 2) + tempUnit);
                inReportDic.Add("GPSImg", mapPath);

                // Word is started through COM interop and a new document is created from the
                // chosen template, so the template file itself is not modified.
                Microsoft.Office.Interop.Word.Application oWord = new Microsoft.Office.Interop.Word.ApplicationClass();
                Microsoft.Office.Interop.Word.Documents oDocs = oWord.Documents;

                Object oTemplate = modelPath;

                Object oMissing = System.Reflection.Missing.Value;
                Microsoft.Office.Interop.Word.Document oDoc = oDocs.Add(ref oTemplate, ref oMissing, ref oMissing, ref oMissing);
                oWord = oDoc.Application;
                // The document window is made visible; the document is not closed in this method,
                // so it stays open in Word after saving.
                oDoc.ActiveWindow.Visible = true;

                object BookMarkTxt;
                object nFormat = Missing.Value;

                object missingobj = System.Reflection.Missing.Value;

                // Bookmarks are handled by name: IRImg and GPSImg take pictures, ImgParameters and
                // Mesurments become tables, and every other bookmark takes its text from
                // inReportDic.
                foreach (Microsoft.Office.Interop.Word.Bookmark markb in oDoc.Bookmarks)
                {
                    string name = markb.Name;
                    if ("IRImg".Equals(name) || "GPSImg".Equals(name))
                    {
                        inReportDic.TryGetValue(name, out BookMarkTxt);
                        // A missing or empty path leaves the bookmark as is, e.g. the GPSImg
                        // bookmark when no map was exported.
                        if ((string)BookMarkTxt != null && (string)BookMarkTxt != "")
                        {
                            markb.Select();
                            Microsoft.Office.Interop.Word.InlineShapes shapes = oWord.Selection.InlineShapes;
                            String BookMarkTxt_S = (String)BookMarkTxt;
                            Microsoft.Office.Interop.Word.InlineShape shape = shapes.AddPicture(BookMarkTxt_S, missingobj, missingobj, missingobj);

                            //根据图像大小设定报告中图像的大小
                            if (_mFileType == FileType.RALLEFEN)
                            {
                                shape.Width = 240f;
                                shape.Height = 320f;
                            }
                            else
                            {
                                shape.Width = 320f;
                                shape.Height = 240f;
                            }
                        }
                        continue;
                    }
                    else if ("ImgParameters".Equals(name))
                    {//导出报告的表格信息
                        // Table of parameter, location and image rows, built only when the
                        // location grid has rows, even if the other grids have some. It has two
                        // columns and one merged header row per section: three headers when
                        // parameter rows exist, two otherwise.
                        markb.Select();
                        Microsoft.Office.Interop.Word.Range wordRange = markb.Range;
                        if (this.locationGrid.DataLines.Count > 0)
                        {
                            List<Data> paramData = this.paramGrid.DataLines;
                            List<Data> locationData = this.locationGrid.DataLines;
                            List<Data> imageData = this.imageGrid.DataLines;

                            int count = locationData.Count + imageData.Count + paramData.Count;
                            if (paramData.Count > 0)
                            {
                                wordRange.Tables.Add(wordRange, count + 3, 2, ref oMissing, ref oMissing);
                            }
                            else
                            {
                                wordRange.Tables.Add(wordRange, count + 2, 2, ref oMissing, ref oMissing);
                            }
                            Microsoft.Office.Interop.Word.Table wordTable = wordRange.Tables[1];
                            wordTable.Borders.OutsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleOutset;
                            wordTable.Borders.InsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleOutset;
                            // l starts and increments together with i, so the two are always equal
                            // here; row formulas mixing them are interchangeable.
                            int l = 0;
                            for (int i = 0; i < count; i++, l++)
                            {
                                if (paramData.Count > 0)
                                {

                                    // With P parameter and L location rows the layout is: row 1
                                    // "参数", rows 2..P+1 parameters, row P+2 "地理位置", rows
                                    // P+3..P+L+2 locations, row P+L+3 "图像信息", then image rows.
                                    // Example P=2, L=1, 2 image rows: 8 rows, with location 0 at
                                    // row 5 and image 0 at row 7.
                                    if (i == 0 || i == paramData.Count || i == locationData.Count + paramData.Count)
                                    {

                                        if (i == paramData.Count)
                                        {
                                            wordTable.Cell(l + 2, 1).Merge(wordTable.Cell(l + 2, 2));
                                            wordTable.Cell(l + 2, 1).Range.Text = "地理位置";
                                            wordTable.Cell(l + 2, 1).Range.Font.Bold = 1;
                                            wordTable.Cell(i + 3, 1).Range.Text = locationData[l - paramData.Count].name;
                                            wordTable.Cell(i + 3, 2).Range.Text = locationData[l - paramData.Count].value;
                                            continue;
                                        }
                                        if (i == locationData.Count + paramData.Count)
                                        {
                                            wordTable.Cell(l + 3, 1).Merge(wordTable.Cell(l + 3, 2));
                                            wordTable.Cell(l + 3, 1).Range.Text = "图像信息";
                                            wordTable.Cell(l + 3, 1).Range.Font.Bold = 1;
                                            wordTable.Cell(l + 4, 1).Range.Text = imageData[l - paramData.Count - locationData.Count].name;
                                            wordTable.Cell(l + 4, 2).Range.Text = imageData[l - paramData.Count - locationData.Count].value;
                                            continue;
                                        }
                                        // With l=0 this merges row 1 across both columns for the
                                        // section header.
                                        wordTable.Cell(1, 1).Merge(wordTable.Cell(l + 1, 2));
                                        wordTable.Cell(1, 1).Range.Text = "参数";
                                        wordTable.Cell(1, 1).Range.Font.Bold = 1;
                                        wordTable.Cell(i + 2, 1).Range.Text = paramData[i].name;
                                        wordTable.Cell(i + 2, 2).Range.Text = paramData[i].value;
                                        continue;
                                    }
                                    // Location rows after the first: one row below the item index,
                                    // to allow for the two headers above.
                                    if (i > paramData.Count && i < locationData.Count + paramData.Count)
                                    {
                                        wordTable.Cell(l + 3, 1).Range.Text = locationData[l - paramData.Count].name;
                                        wordTable.Cell(l + 3, 2).Range.Text = locationData[l - paramData.Count].value;
                                        continue;
                                    }
                                    // Image rows after the first: three rows below the item index,
                                    // to allow for all three headers.
                                    if (i > locationData.Count + paramData.Count)
                                    {
                                        wordTable.Cell(l + 4, 1).Range.Text = imageData[l - locationData.Count - paramData.Count].name;
                                        wordTable.Cell(l + 4, 2).Range.Text = imageData[l - locationData.Count - paramData.Count].value;
                                        continue;
                                    }
                                    // Parameter rows after the first: only the first header sits
                                    // above them.
                                    wordTable.Cell(i + 2, 1).Range.Text = paramData[i].name;
                                    wordTable.Cell(i + 2, 2).Range.Text = paramData[i].value;
                                    continue;
                                }
                                // No parameter rows: row 1 "地理位置", rows 2..L+1 locations, row L+2
                                // "图像信息", then images. Example L=2, 1 image row: 5 rows, with the
                                // image at row 5.
                                if (i == 0 || i == locationData.Count)
                                {
                                    if (i == locationData.Count)
                                    {
                                        wordTable.Cell(l + 2, 1).Merge(wordTable.Cell(l + 2, 2));
                                        wordTable.Cell(l + 2, 1).Range.Text = "图像信息";
                                        wordTable.Cell(l + 2, 1).Range.Font.Bold = 1;
                                        wordTable.Cell(l + 3, 1).Range.Text = imageData[l - locationData.Count].name;
                                        wordTable.Cell(l + 3, 2).Range.Text = imageData[l - locationData.Count].value;
                                        continue;
                                    }
                                    wordTable.Cell(1, 1).Merge(wordTable.Cell(l + 1, 2));
                                    wordTable.Cell(1, 1).Range.Text = "地理位置";
                                    wordTable.Cell(1, 1).Range.Font.Bold = 1;
                                    wordTable.Cell(i + 2, 1).Range.Text = locationData[i].name;
                                    wordTable.Cell(i + 2, 2).Range.Text = locationData[i].value;
                                    continue;
                                }
                                if (i > locationData.Count)
                                {
                                    wordTable.Cell(l + 3, 1).Range.Text = imageData[l - locationData.Count].name;
                                    wordTable.Cell(l + 3, 2).Range.Text = imageData[l - locationData.Count].value;
                                    continue;
                                }
                                wordTable.Cell(i + 2, 1).Range.Text = locationData[i].name;
                                wordTable.Cell(i + 2, 2).Range.Text = locationData[i].value;
                                continue;
                            }
                        }
                        continue;
                    }
                    else if ("Mesurments".Equals(name))
                    {
                        markb.Select();
                        Microsoft.Office.Interop.Word.Range wordRange = markb.Range;
                        // Measurement table: each shape gets a merged title row plus either one
                        // row per sub-entry or, without subs, one row repeating its name and
                        // value. Example: A with 3 subs and B with none gives subLength=4 and
                        // 4+2=6 rows.
                        List<Data> shapeData = this.dataGridShapes.DataLines;
                        int shapeCount = shapeData.Count;
                        if (shapeCount > 0)
                        {
                            int subLength = 0;
                            foreach (Data data in shapeData)
                            {
                                // A non-null but empty subs list counts zero, so that shape gets
                                // only its title row.
                                if (data.subs != null)
                                {
                                    foreach (SubData subData in data.subs)
                                    {
                                        subLength++;
                                    }
                                    continue;
                                }
                                subLength++;
                            }

                            wordRange.Tables.Add(wordRange, subLength + shapeCount, 2, ref oMissing, ref oMissing);
                            Microsoft.Office.Interop.Word.Table wordTable;
                            wordTable = wordRange.Tables[1];
                            wordTable.Borders.OutsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleOutset;
                            wordTable.Borders.InsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleOutset;

                            int l = 1;

                            for (int i = 0; i < shapeCount; i++)
                            {
                                wordTable.Cell(l, 1).Merge(wordTable.Cell(l, 2));
                                wordTable.Cell(l, 1).Range.Text = shapeData[i].name;
                                l++;
                                if (shapeData[i].subs != null)
                                {
                                    for (int sub_i = 0; sub_i < shapeData[i].subs.Count; sub_i++)
                                    {
                                        wordTable.Cell(l, 1).Range.Text = shapeData[i].subs[sub_i].name;
                                        // Each value gets the current temperature unit appended as
                                        // text.
                                        wordTable.Cell(l, 2).Range.Text = shapeData[i].subs[sub_i].value + tempUnit;
                                        l++;
                                    }
                                    continue;
                                }
                                wordTable.Cell(l, 1).Range.Text = shapeData[i].name;
                                wordTable.Cell(l, 2).Range.Text = shapeData[i].value + tempUnit;
                                l++;
                            }
                        }
                        continue;
                    }

                    // Any other bookmark, e.g. IRFormat, MaxTemp or MinTemp, has its range
                    // replaced by the dictionary text for its name.
                    markb.Select();
                    inReportDic.TryGetValue(name, out BookMarkTxt);
                    markb.Range.Text = (String)BookMarkTxt;
                }
                object saveFile = savePath;
                // Format is left Missing, so Word chooses the save format.
                oDoc.SaveAs(ref saveFile, ref nFormat, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);

                // The temporary images are deleted only after SaveAs, once Word has embedded them
                // in the document.
                File.Delete(imgPath);//删除报告模板中的图片

                if (mapPath != "")
                {
                    File.Delete(mapPath);//删除报告模板中的地图
                }

                // Success notice on the form; it hides itself after a timer.
                showReportMsg();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // imgPath is still "" when the failure came before the image path was set.
                // File.Delete does not throw for a path that does not exist.
                if (imgPath != "")
                {
                    File.Delete(imgPath);//删除报告模板中的图片
                }

                if (mapPath != "")
                {
                    File.Delete(mapPath);//删除报告模板中的地图
                }

                MyMsgBox(languageCode, "failedGenerateReport", "prompt", 1, "");
            }
        }

        /// <summary>
        /// Each call creates and starts a new 3-second timer; its tick hides and clears the message
        /// and stops the timer.
        /// </summary>
        private void showReportMsg()
        {
            reportMsg.Visible = true;
            reportMsg.Text = @"生成报告成功!";
            reportTimer = new System.Windows.Forms.Timer();
            reportTimer.Interval = 3000;
            reportTimer.Tick += new EventHandler(timer_Tick);
            reportTimer.Start();
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            reportMsg.Visible = false;
            reportMsg.Text = "";
            reportTimer.Stop();
        }

        /// <summary>
        /// Acts only after initialization and only while cutImage exists, which MouseDown creates
        /// and the mouse-up handler disposes, so it refits the picture box during a drag resize.
        /// </summary>
        private void panelPicture_ClientSizeChanged(object sender, EventArgs e)
        {
            if (this.is_init == false)
            {
                if (this.cutImage == null)
                {
                    Console.WriteLine("cutImage is null");
                    return;
                }
                Control p = this.pictureBox1.Parent;
                // Fits the bitmap into the parent with its aspect ratio kept. Example: 640x480
                // bitmap (1.33) in an 800x500 parent (1.6) takes the height-fit branch: ratio
                // 500/480≈1.042, size 666x500.
                double bitRatio = (double)m_bitmap.Width / m_bitmap.Height;
                double pStretRatio = (double)p.Width / p.Height;
                // When the ratios are equal, the else branch below also runs and its height-based
                // values are the ones kept.
                if (bitRatio == pStretRatio)
                {
                    this.picRatio = (double)p.Width / m_bitmap.Width;
                    this.pictureBox1.Width = p.ClientSize.Width;
                    this.pictureBox1.Height = p.ClientSize.Height;
                    imgShowWidth = (ushort)pictureBox1.Width;
                    imgShowHeight = (ushort)pictureBox1.Height;
                }
                if (bitRatio > pStretRatio)
                {
                    this.picRatio = (double)p.Width / m_bitmap.Width;
                    this.pictureBox1.Width = p.ClientSize.Width;

                    this.pictureBox1.Height = (int)(this.picRatio * m_bitmap.Height);
                    imgShowWidth = (ushort)pictureBox1.Width;
                    imgShowHeight = (ushort)pictureBox1.Height;
                }
                else
                {
                    this.picRatio = (double)p.Height / m_bitmap.Height;
                    this.pictureBox1.Height = p.ClientSize.Height;

                    this.pictureBox1.Width = (int)(this.picRatio * m_bitmap.Width);
                    imgShowWidth = (ushort)pictureBox1.Width;
                    imgShowHeight = (ushort)pictureBox1.Height;
                }

                // A zero display size, e.g. when the parent has collapsed, stops before any image
                // is rebuilt.
                if (imgShowHeight == 0 || imgShowWidth == 0)
                {
                    return;
                }

                // IR data is redrawn from a fresh copy of the snapshot through the visual adapter;
                // the previous copy is disposed first.
                if (this.isIRDataLoaded)
                {
                    if (pic_biemap != null)
                    {
                        pic_biemap.Dispose();
                        pic_biemap = null;
                    }
                    pic_biemap = CopyBitmep(new Bitmap(cutImage));
                    m_bitmap = pic_biemap;

                    m_bitmap = GetVisualImageAdapter(m_bitmap, false);
                }
                else
                {
                    // Without IR data the visual image is regenerated directly.
                    m_bitmap = GetVisualImage(false);
                }
                this.pictureBox1.Image = m_bitmap;

                // Re-centres the resized picture box inside its parent before repainting.
                CenterizePicturebox();
                pictureBox1.Refresh();
            }
        }
        /// <summary>
        /// Deep-copies a bitmap by round-tripping it through PNG in memory, then copying into a new
        /// Bitmap so the result does not depend on the stream. Null input returns null.
        /// </summary>
        private Bitmap CopyBitmep(Bitmap old_bmp)
        {
            if (old_bmp == null)
            {
                return null;
            }
            Bitmap new_bmp = null;
            using (MemoryStream stream = new MemoryStream())
            {
                old_bmp.Save(stream, ImageFormat.Png);
                stream.Seek(0, SeekOrigin.Begin);//定位到流的开头  
                using (Bitmap loaded = new Bitmap(stream))
                {
                    new_bmp = new Bitmap(loaded);
                }
                stream.Close();
            }
            return new_bmp;
        }

        /// <summary>
        /// Runs on every mouse press over the form, not only on edges. It takes a fresh snapshot
        /// scaled to the file's image size and records the picture size at drag start for the
        /// mouse-up ratio.
        /// </summary>
        private void IRAnalysisForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (cutImage != null)
            {
                cutImage.Dispose();
                cutImage = null;
            }
            zoomPicW = pictureBox1.Width;
            zoomPicH = pictureBox1.Height;
            cutImage = CopyControlImage(pictureBox1);
            cutImage = resizeImage(cutImage, new Size(imgWidthFromFile, imgHeightFromFile));
            // Child controls are moved into cs only if not already detached, so a second press
            // before mouse-up keeps the first saved set.
            if (cs == null)
            {
                Control.ControlCollection c = pictureBox1.Controls;
                cs = new Control[c.Count];
                c.CopyTo(cs, 0);
                pictureBox1.Controls.Clear();
            }
            // On an edge, mouse capture is released and a system command is sent with the
            // direction's sizing code, so Windows runs the resize drag itself.
            if (e.Button == MouseButtons.Left)
            {
                switch (direction)
                {
                    case MouseDirection.Declining:
                        ReleaseCapture();
                        SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOMRIGHT, 0);
                        break;
                    case MouseDirection.Herizontal:
                        ReleaseCapture();
                        SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_RIGHT, 0);
                        break;
                    case MouseDirection.Vertical:
                        ReleaseCapture();
                        SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOM, 0);
                        break;
                }
            }
        }
        /// <summary>
        /// Scales uniformly by the smaller of the two factors so the result fits inside size with
        /// aspect kept. Example: 800x400 into 640x480 gives factors 0.8 and 1.2, so 0.8 and
        /// 640x320; the cast truncates fractions.
        /// </summary>
        private Image resizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage((Image)b);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();
            return (Image)b;
        }

        /// <summary>
        /// Converts between Celsius, Fahrenheit and Kelvin. Example: 100 C to F gives 212, 0 C to K
        /// gives 273.15. An unlisted enum value returns 0.
        /// </summary>
        public static float TempConversion(TEMP_UNIT_CONVERSION type, float temp)
        {
            float result = 0;
            switch (type)
            {
                case TEMP_UNIT_CONVERSION.C_TO_F:
                    result = temp * 9 / 5 + 32;
                    break;
                case TEMP_UNIT_CONVERSION.C_TO_K:
                    result = temp + 273.15f;
                    break;
                case TEMP_UNIT_CONVERSION.F_TO_C:
                    result = (temp - 32) * 5 / 9;
                    break;
                case TEMP_UNIT_CONVERSION.F_TO_K:
                    result = (temp - 32) * 5 / 9 + 273.15f;
                    break;
                case TEMP_UNIT_CONVERSION.K_TO_C:
                    result = temp - 273.15f;
                    break;
                case TEMP_UNIT_CONVERSION.K_TO_F:
                    result = (temp - 273.15f) * 9 / 5 + 32;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Treats the inputs as Celsius and converts all three in place to ℉ or K; any other unit
        /// string leaves them unchanged.
        /// </summary>
        private void ShapeTempTransverter(string unitStr, ref float max, ref float min, ref float atemp)
        {
            if ("℉".Equals(unitStr))
            {
                max = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, max);
                min = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, min);
                atemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, atemp);
            }
            else if ("K".Equals(unitStr))
            {
                max = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, max);
                min = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, min);
                atemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, atemp);
            }
        }

        /// <summary>
        /// Position is taken from the screen cursor minus the form's location, so it is measured
        /// from the form's outer corner. The last 3 px along the right and bottom edges count as
        /// resize zones, e.g. x &gt;= 797 on an 800 px wide form.
        /// </summary>
        private void IRAnalysisForm_MouseMove(object sender, MouseEventArgs e)
        {
            int x = Control.MousePosition.X - this.Location.X;
            int y = Control.MousePosition.Y - this.Location.Y;

            // The corner test uses a strict > for y while the bottom test uses >=, so at exactly
            // Height-3 on the right edge the horizontal direction wins.
            if (x >= this.Width - 3 && y > this.Height - 3)
            {
                this.Cursor = Cursors.SizeNWSE;
                direction = MouseDirection.Declining;
                Console.WriteLine("move");
            }
            else if (x >= this.Width - 3)
            {
                this.Cursor = Cursors.SizeWE;
                direction = MouseDirection.Herizontal;
            }
            else if (y >= this.Height - 3)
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

        /// <summary>
        /// Installs the mouse hook whose mouse-up event ends a drag resize in mh_MouseUpEvent.
        /// </summary>
        private void IRAnalysisForm_Load(object sender, EventArgs e)
        {
            mh = new MouseHook();
            mh.SetHook();
            mh.MouseUpEvent += new MouseHook.MouseUpHandler(mh_MouseUpEvent);
        }

        /// <summary>
        /// Finishes a resize on left-button release unless a polygon is being drawn. The image is
        /// rebuilt only when no shape tool is active and a snapshot exists.
        /// </summary>
        private void mh_MouseUpEvent(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_curShapeType != SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
            {
                this.Cursor = Cursors.Arrow;
                direction = MouseDirection.None;
                if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_NONE)
                {
                    if (cutImage != null)
                    {
                        // Detaches the child controls if MouseDown did not, so they can be
                        // re-added below.
                        if (cs == null)
                        {
                            Control.ControlCollection c = pictureBox1.Controls;
                            cs = new Control[c.Count];
                            c.CopyTo(cs, 0);
                            pictureBox1.Controls.Clear();
                        }
                        double seeRatio = 1;
                        Console.WriteLine(pictureBox1.Width + "&" + zoomPicW);
                        // New scale relative to the width at mouse-down, e.g. 640 to 960 px gives
                        // 1.5.
                        this.picRatio = (double)pictureBox1.Width / zoomPicW;

                        imgShowWidth = (ushort)pictureBox1.Width;
                        imgShowHeight = (ushort)pictureBox1.Height;
                        // When the size is zero this returns with cs and cutImage still held, so
                        // the controls stay detached until a later mouse-up gets through.
                        if (imgShowHeight == 0 || imgShowWidth == 0)
                        {
                            return;
                        }

                        if (this.isIRDataLoaded)
                        {
                            // Non-FLIR IR files are reloaded from disk through the SDK adapter;
                            // FLIR data uses GetIRImage.
                            if (_mFileType != FileType.FLIR)
                            {
                                SDKAdapter.GetImg(filename, _mFileType, ref m_bitmap);
                                this.m_bitmap = GetVisualImageAdapter(this.m_bitmap, false);
                            }
                            else
                            {
                                this.m_bitmap = GetIRImage();
                            }
                        }
                        else
                        {
                            this.m_bitmap = GetVisualImage(false);
                        }

                        this.pictureBox1.Image = m_bitmap;

                        CenterizePicturebox();

                        // Shape positions are adjusted with a fixed ratio of 1 after the image and
                        // picture box have been updated.
                        AdjustShapeLocationAfterPicRatioChanged(seeRatio);

                        pictureBox1.Refresh();
                        if (cs != null)
                        {
                            // Restores the controls detached at mouse-down, then clears cs so the
                            // next press saves them again.
                            pictureBox1.Controls.AddRange(cs);
                            cs = null;
                        }
                        pictureBox1.Refresh();
                        cutImage.Dispose();
                        cutImage = null;
                    }
                }
            }
            Console.WriteLine("弹起");
        }

        /// <summary>
        /// Opens the palette menu just right of the button, shifted vertically by buttonSelect's
        /// height minus 20.
        /// </summary>
        private void buttonPallete_Click(object sender, EventArgs e)
        {
            contextMenuPallete.Show((Button)sender, new Point(buttonPallete.Width + 2, buttonSelect.Height - 20));
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Title-bar buttons swap to their highlight image on enter and back to the "_e" image on
        /// leave.
        /// </summary>
        private void panel_form_min_MouseEnter(object sender, EventArgs e)
        {
            panel_form_min.BackgroundImage = IRAnalysis.Properties.Resources.from_min;
        }
        private void panel_form_min_MouseLeave(object sender, EventArgs e)
        {
            panel_form_min.BackgroundImage = IRAnalysis.Properties.Resources.from_min_e;
        }
        private void panel_form_max_MouseEnter(object sender, EventArgs e)
        {
            // The maximize button's images depend on the window state, with one pair for a normal
            // window and another for a maximized one.
            if (WindowState == FormWindowState.Normal)
            {
                panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.form_Max;
            }
            else
            {
                panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.from_max;
            }
        }
        private void panel_form_max_MouseLeave(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.form_Max_e;
            }
            else
            {
                panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.from_max_e;
            }
        }
        private void panel_form_close_MouseEnter(object sender, EventArgs e)
        {
            panel_form_close.BackgroundImage = IRAnalysis.Properties.Resources.from_close;
        }
        private void panel_form_close_MouseLeave(object sender, EventArgs e)
        {
            panel_form_close.BackgroundImage = IRAnalysis.Properties.Resources.from_close_e;
        }

        /// <summary>
        /// msg and title are resource keys; err is appended to the looked-up message. Only BoxMode
        /// 1 shows a box, with an English OK button for "en" and a Chinese one for any other code.
        /// </summary>
        private void MyMsgBox(string languageCode, string msg, string title, int BoxMode, string err)
        {
            string msgValue = resourceManager.GetString(msg);
            string titleValue = resourceManager.GetString(title);
            if (BoxMode == 1)
            {
                MessageBoxEx.ButtonMsg btnMsg;
                if ("en".Equals(languageCode))
                {
                    btnMsg = MessageBoxEx.ButtonMsg.OK_en;
                }
                else
                {
                    btnMsg = MessageBoxEx.ButtonMsg.OK_zh;
                }
                MessageBoxEx.Show(msgValue + err, titleValue, btnMsg);
            }
        }
    }
}
