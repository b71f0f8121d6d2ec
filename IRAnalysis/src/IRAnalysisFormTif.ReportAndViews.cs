/*
 * Builds a Word report from the current thermal view, switches the displayed image between view
 * modes, and handles the form's edge resizing and picture layout. The report path renders
 * pictureBox1 with its labels, shapes and temperature scale into a temporary JPEG. It then opens
 * the Word template, fills each bookmark from a value dictionary or from the parameter, location,
 * image and measurement grids, saves the document and deletes the temporary image. The mode
 * handlers share three fields: img_model_index for panel highlighting, image_model for the active
 * image, and cs as a stash for pictureBox1's child controls. Load must run before any mode click,
 * because it builds the panel list those handlers index. MouseDown captures cutImage, which
 * panelPicture_ClientSizeChanged later rescales into m_bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace IRAnalysis
{
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        /// <summary>
        /// Writes a .docx report next to a user-chosen path. The annotated image is saved as a
        /// temporary JPEG, inserted into the template's bookmarks, and deleted again whether saving
        /// succeeds or fails.
        /// </summary>
        private void OutReport_Click(object sender, EventArgs e)
        {
            string reportPath = "";
            // The template is looked up under the executable's folder; without it the method shows
            // a message and exits before any dialog opens.
            string templatePath = string.Format("{0}\\report_template\\template.docx", Application.StartupPath);
            // Stays empty in this method, so the GPSImg bookmark gets no picture and the GPS
            // cleanup steps are skipped.
            string gpsImagePath = "";
            if (!File.Exists(templatePath))
            {
                MyMsgBox(languageCode, "modeNotExist", "prompt", 1, "");
                return;
            }
            FileInfo sourceFile = new FileInfo(filename);
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.OverwritePrompt = true;
            saveDialog.InitialDirectory = sourceFile.DirectoryName;
            saveDialog.Title = "报告输出";
            saveDialog.Filter = "Word 文档|*.docx";
            // The source file name must contain a dot, or Substring throws. With AddExtension off,
            // the suggested name keeps ".docx" exactly as typed, e.g. "a.tif" becomes "a.docx".
            saveDialog.FileName = sourceFile.Name.Substring(0, sourceFile.Name.LastIndexOf(".")) + ".docx";
            saveDialog.AddExtension = false;
            if (saveDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            reportPath = saveDialog.FileName;
            // Shown as a wait notice for the slow Word automation; both the success path and the
            // catch block hide it.
            prompt promptForm = new prompt();
            promptForm.StartPosition = FormStartPosition.CenterScreen;
            promptForm.Show();
            string irImagePath = "";
            try
            {
                // The report image is drawn off screen at the picture box's size, so it matches
                // what the user sees rather than the raw bitmap's resolution.
                Bitmap reportBitmap = new Bitmap(pictureBox1.Width, pictureBox1.Height);
                Graphics graphics = Graphics.FromImage(reportBitmap);
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.DrawImage(pictureBox1.Image, 0, 0);
                // Labels are child controls and are not part of pictureBox1.Image, so their text
                // is painted onto the bitmap by hand.
                if (mlabels != null)
                {
                    foreach (PureLabel label in mlabels)
                    {
                        graphics.DrawString(label.Text, label.Font, new SolidBrush(label.ForeColor), new RectangleF(label.Location, new SizeF(label.Width, label.Height)));
                    }
                }
                mshapeSets.PaintOnGraphic(graphics);
                // The temperature overlays exist only for loaded IR data: the max value sits at
                // the top right, the min value at the bottom right, and the palette bar fills the
                // gap between them.
                if (isIRDataLoaded)
                {
                    dataGridShapes.PaintOnGraphic(graphics);
                    string maxText = maxTemp.ToString(floatFormat);
                    string minText = minTemp.ToString(floatFormat);
                    Size textSize = TextRenderer.MeasureText(maxText, dataGridShapes.titleFont);
                    // The box is right-aligned with a 2 px margin. For a 640 px wide box and 50 px
                    // wide text, X = 640 - 2 - 50 = 588.
                    Rectangle maxRect = new Rectangle(pictureBox1.Width - 2 - textSize.Width, 2, textSize.Width, textSize.Height);
                    // Alpha 30 gives a faint grey backing so the number stays readable over bright
                    // pixels.
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(30, Color.Gray)), maxRect);
                    graphics.DrawString(maxText, dataGridShapes.titleFont, dataGridShapes.titleBrush, maxRect, dataGridShapes.nameFormat);
                    textSize = TextRenderer.MeasureText(minText, dataGridShapes.titleFont);
                    Rectangle minRect = new Rectangle(pictureBox1.Width - 2 - textSize.Width, pictureBox1.Height - 2 - textSize.Height, textSize.Width, textSize.Height);
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(30, Color.Gray)), minRect);
                    graphics.DrawString(minText, dataGridShapes.titleFont, dataGridShapes.titleBrush, minRect, dataGridShapes.nameFormat);
                    // Here textSize holds the min text's size. For a 640x480 box with 20 px text,
                    // maxRect.Y = 2 and minRect.Y = 458, so the bar spans Y = 24 with height 458 -
                    // 2 - 20 - 4 = 432, a 12 px wide strip 16 px from the right edge.
                    Rectangle paletteRect = default(Rectangle);
                    paletteRect.X = pictureBox1.Width - 4 - 12;
                    paletteRect.Y = maxRect.Y + textSize.Height + 2;
                    paletteRect.Width = 12;
                    paletteRect.Height = minRect.Y - maxRect.Y - textSize.Height - 4;
                    graphics.DrawRectangle(Pens.White, paletteRect);
                    // The rectangle shrinks by 1 px on every side so the palette image fills the
                    // inside of the white frame without covering it.
                    paletteRect.X += 1;
                    paletteRect.Y += 1;
                    paletteRect.Width -= 2;
                    paletteRect.Height -= 2;
                    graphics.DrawImage(pictureBoxPaletteStand.Image, paletteRect, new Rectangle(0, 0, pictureBoxPaletteStand.Image.Width, pictureBoxPaletteStand.Image.Height), GraphicsUnit.Pixel);
                }
                // Removes the file name and keeps the trailing backslash, e.g. "D:\r\a.docx"
                // becomes "D:\r\", so the temporary JPEG lands beside the report.
                string reportDir = reportPath.Replace(reportPath.Substring(reportPath.LastIndexOf("\\") + 1), "");
                DateTime now = DateTime.Now;
                // Naming the file by the current tick count gives each report run its own image
                // file name.
                irImagePath = string.Concat(reportDir, now.Ticks, ".jpg");
                reportBitmap.Save(irImagePath, ImageFormat.Jpeg);

                Dictionary<string, object> values = new Dictionary<string, object>();
                // RALLEFEN_JPG is reported as "RALLEFEN", and every other unlisted file type as "tif".
                if (_mFileType == AnalysisSDKAdapter.FileType.RALLEFEN)
                {
                    values.Add("IRFormat", "RALLEFEN");
                }
                else if (_mFileType == AnalysisSDKAdapter.FileType.FLIR)
                {
                    values.Add("IRFormat", "FLIR");
                }
                else if (_mFileType == AnalysisSDKAdapter.FileType.RALLEFEN_JPG)
                {
                    values.Add("IRFormat", "RALLEFEN");
                }
                else
                {
                    values.Add("IRFormat", "tif");
                }
                values.Add("IRImg", irImagePath);
                // The value is rounded to two decimals before the unit is appended, e.g. 36.4567
                // becomes "36.46" followed by tempUnitStr.
                values.Add("MaxTemp", string.Concat(Math.Round((double)maxTemp, 2), tempUnitStr));
                values.Add("MinTemp", string.Concat(Math.Round((double)minTemp, 2), tempUnitStr));
                values.Add("GPSImg", gpsImagePath);

                Word.Application wordApp = new Word.Application();
                object missing = Type.Missing;
                object template = templatePath;
                // Creating a document from the template leaves the template file itself unchanged;
                // the filled copy is saved to reportPath at the end.
                Word.Document document = wordApp.Documents.Add(ref template, ref missing, ref missing, ref missing);
                if (document == null)
                {
                    MyMsgBox(languageCode, "notWord", "prompt", 1, "");
                }
                // The application is taken from the document and made visible, so Word shows the
                // report while it is being filled.
                wordApp = ((Word._Document)document).Application;
                ((Word._Application)wordApp).Visible = true;
                // The bookmarks are copied into a list first. Replacing a bookmark's range text or
                // inserting a table into it can change the document's Bookmarks collection, and
                // the loop must not enumerate a collection that changes under it.
                List<Word.Bookmark> bookmarks = new List<Word.Bookmark>();
                foreach (Word.Bookmark mark in ((Word._Document)document).Bookmarks)
                {
                    bookmarks.Add(mark);
                }
                foreach (Word.Bookmark bookmark in bookmarks)
                {
                    string bookmarkName = bookmark.Name;
                    object value;
                    if ("IRImg".Equals(bookmarkName) || "GPSImg".Equals(bookmarkName))
                    {
                        values.TryGetValue(bookmarkName, out value);
                        // A missing or empty path leaves the bookmark untouched, so no empty
                        // picture frame is inserted.
                        if ((string)value != null && (string)value != "")
                        {
                            // Selecting the bookmark moves the Selection there, and AddPicture
                            // then inserts at that spot.
                            bookmark.Select();
                            Word.InlineShape picture = ((Word._Application)wordApp).Selection.InlineShapes.AddPicture((string)value, ref missing, ref missing, ref missing);
                            // RALLEFEN images are inserted portrait (240x320 points); all other types
                            // are inserted landscape (320x240).
                            if (_mFileType == AnalysisSDKAdapter.FileType.RALLEFEN)
                            {
                                // RALLEFEN images go in portrait at 240x320 points; every other
                                // file type goes in landscape at 320x240.
                                picture.Width = 240f;
                                picture.Height = 320f;
                            }
                            else
                            {
                                picture.Width = 320f;
                                picture.Height = 240f;
                            }
                        }
                    }
                    else if ("ImgParameters".Equals(bookmarkName))
                    {
                        bookmark.Select();
                        Word.Range paramRange = bookmark.Range;
                        // The whole parameter table is built only when location lines exist.
                        // Because locationCount is then at least 1, the header rows for the
                        // location and image sections can be placed by row offsets.
                        if (locationGrid.DataLines.Count > 0)
                        {
                            List<Data> paramLines = paramGrid.DataLines;
                            List<Data> locationLines = locationGrid.DataLines;
                            List<Data> imageLines = imageGrid.DataLines;
                            // The table has one row per data line plus one merged header row per
                            // section: three headers when parameters exist, two when they don't.
                            int lineCount = locationLines.Count + imageLines.Count + paramLines.Count;
                            if (paramLines.Count > 0)
                            {
                                // Example: 2 parameters, 1 location and 2 image lines give
                                // lineCount = 5 and an 8-row table. Row 1 is the parameter header,
                                // rows 2-3 the parameters, row 4 the geographic header, row 5 the
                                // location, row 6 the image header and rows 7-8 the images.
                                paramRange.Tables.Add(paramRange, lineCount + 3, 2, ref missing, ref missing);
                            }
                            else
                            {
                                paramRange.Tables.Add(paramRange, lineCount + 2, 2, ref missing, ref missing);
                            }
                            Word.Table table = paramRange.Tables[1];
                            table.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleOutset;
                            table.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleOutset;
                            int paramCount = paramLines.Count;
                            int locationCount = locationLines.Count;
                            // The loop walks the data lines in the flat order parameters,
                            // locations, images. Each section's table row is the index plus the
                            // number of headers above it: +2 for parameters, +3 for locations and
                            // +4 for images, or +2 and +3 when parameters are absent.
                            for (int row = 0; row < lineCount; row++)
                            {
                                if (paramCount > 0)
                                {
                                    // At the first line of each section, the header row above it
                                    // is merged and labelled before the line itself is written.
                                    if (row == 0 || row == paramCount || row == locationCount + paramCount)
                                    {
                                        if (row == paramCount)
                                        {
                                            // With 2 parameters, row == 2 merges table row 4 as
                                            // the geographic header and writes locations[0] into
                                            // row 5.
                                            table.Cell(row + 2, 1).Merge(table.Cell(row + 2, 2));
                                            table.Cell(row + 2, 1).Range.Text = resourceManager.GetString("geographicalPosition");
                                            table.Cell(row + 2, 1).Range.Font.Bold = 1;
                                            table.Cell(row + 3, 1).Range.Text = locationLines[row - paramCount].name;
                                            table.Cell(row + 3, 2).Range.Text = locationLines[row - paramCount].value;
                                        }
                                        else if (row == locationCount + paramCount)
                                        {
                                            table.Cell(row + 3, 1).Merge(table.Cell(row + 3, 2));
                                            table.Cell(row + 3, 1).Range.Text = resourceManager.GetString("imageInformation");
                                            table.Cell(row + 3, 1).Range.Font.Bold = 1;
                                            // The image index subtracts both earlier sections,
                                            // e.g. row 3 with 2 parameters and 1 location reads
                                            // imageLines[0] and writes it to table row 7.
                                            table.Cell(row + 4, 1).Range.Text = imageLines[row - paramCount - locationCount].name;
                                            table.Cell(row + 4, 2).Range.Text = imageLines[row - paramCount - locationCount].value;
                                        }
                                        else
                                        {
                                            // At row 0, Cell(row + 1, 2) is Cell(1, 2), so only
                                            // the first table row is merged into the parameter
                                            // header.
                                            table.Cell(1, 1).Merge(table.Cell(row + 1, 2));
                                            table.Cell(1, 1).Range.Text = resourceManager.GetString("parameter");
                                            table.Cell(1, 1).Range.Font.Bold = 1;
                                            table.Cell(row + 2, 1).Range.Text = paramLines[row].name;
                                            table.Cell(row + 2, 2).Range.Text = paramLines[row].value;
                                        }
                                    }
                                    else if (row > paramCount && row < locationCount + paramCount)
                                    {
                                        table.Cell(row + 3, 1).Range.Text = locationLines[row - paramCount].name;
                                        table.Cell(row + 3, 2).Range.Text = locationLines[row - paramCount].value;
                                    }
                                    else if (row > locationCount + paramCount)
                                    {
                                        table.Cell(row + 4, 1).Range.Text = imageLines[row - locationCount - paramCount].name;
                                        table.Cell(row + 4, 2).Range.Text = imageLines[row - locationCount - paramCount].value;
                                    }
                                    else
                                    {
                                        table.Cell(row + 2, 1).Range.Text = paramLines[row].name;
                                        table.Cell(row + 2, 2).Range.Text = paramLines[row].value;
                                    }
                                }
                                else if (row == 0 || row == locationCount)
                                {
                                    if (row == locationCount)
                                    {
                                        table.Cell(row + 2, 1).Merge(table.Cell(row + 2, 2));
                                        table.Cell(row + 2, 1).Range.Text = resourceManager.GetString("imageInformation");
                                        table.Cell(row + 2, 1).Range.Font.Bold = 1;
                                        table.Cell(row + 3, 1).Range.Text = imageLines[row - locationCount].name;
                                        table.Cell(row + 3, 2).Range.Text = imageLines[row - locationCount].value;
                                    }
                                    else
                                    {
                                        table.Cell(1, 1).Merge(table.Cell(row + 1, 2));
                                        table.Cell(1, 1).Range.Text = resourceManager.GetString("geographicalPosition");
                                        table.Cell(1, 1).Range.Font.Bold = 1;
                                        table.Cell(row + 2, 1).Range.Text = locationLines[row].name;
                                        table.Cell(row + 2, 2).Range.Text = locationLines[row].value;
                                    }
                                }
                                else if (row > locationCount)
                                {
                                    table.Cell(row + 3, 1).Range.Text = imageLines[row - locationCount].name;
                                    table.Cell(row + 3, 2).Range.Text = imageLines[row - locationCount].value;
                                }
                                else
                                {
                                    table.Cell(row + 2, 1).Range.Text = locationLines[row].name;
                                    table.Cell(row + 2, 2).Range.Text = locationLines[row].value;
                                }
                            }
                        }
                    }
                    else if ("Mesurments".Equals(bookmarkName))
                    {
                        bookmark.Select();
                        Word.Range measureRange = bookmark.Range;
                        List<Data> shapeLines = dataGridShapes.DataLines;
                        int shapeCount = shapeLines.Count;
                        if (shapeCount > 0)
                        {
                            // Counts the value rows. With shape A holding 2 subs and shape B
                            // holding none, valueRows = 3 and the table gets 3 + 2 = 5 rows: A,
                            // A's two subs, B, B.
                            int valueRows = 0;
                            foreach (Data data in shapeLines)
                            {
                                if (data.subs != null)
                                {
                                    valueRows += data.subs.Count;
                                    continue;
                                }
                                valueRows++;
                            }
                            measureRange.Tables.Add(measureRange, valueRows + shapeCount, 2, ref missing, ref missing);
                            Word.Table table = measureRange.Tables[1];
                            table.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleOutset;
                            table.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleOutset;
                            // Word table rows are 1-based, so the write position starts at 1 and
                            // advances after every title and value row.
                            int row = 1;
                            for (int i = 0; i < shapeCount; i++)
                            {
                                table.Cell(row, 1).Merge(table.Cell(row, 2));
                                table.Cell(row, 1).Range.Text = shapeLines[i].name;
                                row++;
                                if (shapeLines[i].subs != null)
                                {
                                    for (int j = 0; j < shapeLines[i].subs.Count; j++)
                                    {
                                        table.Cell(row, 1).Range.Text = shapeLines[i].subs[j].name;
                                        // The unit string is appended to the grid's value text as
                                        // it stands, with no rounding here.
                                        table.Cell(row, 2).Range.Text = shapeLines[i].subs[j].value + tempUnitStr;
                                        row++;
                                    }
                                }
                                else
                                {
                                    table.Cell(row, 1).Range.Text = shapeLines[i].name;
                                    table.Cell(row, 2).Range.Text = shapeLines[i].value + tempUnitStr;
                                    row++;
                                }
                            }
                        }
                    }
                    else
                    {
                        bookmark.Select();
                        // Names not in the dictionary leave value null; a matched value is cast to
                        // string and replaces the bookmark's text.
                        values.TryGetValue(bookmarkName, out value);
                        bookmark.Range.Text = (string)value;
                    }
                }
                // SaveAs writes to the path chosen in the dialog. That dialog already asked before
                // overwriting, because OverwritePrompt is set.
                object saveName = reportPath;
                ((Word._Document)document).SaveAs(ref saveName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                // The JPEG is only needed while Word inserts it, so it is deleted once the
                // document is saved.
                File.Delete(irImagePath);
                if (gpsImagePath != "")
                {
                    File.Delete(gpsImagePath);
                }
                showReportMsg();
                promptForm.Hide();
                now = DateTime.Now;
                Console.WriteLine("结束：" + now.ToString());
            }
            catch (Exception ex)
            {
                promptForm.Hide();
                Console.WriteLine(ex.ToString());
                File.Delete(irImagePath);
                if (gpsImagePath != "")
                {
                    File.Delete(gpsImagePath);
                }
                MyMsgBox(languageCode, "failedGenerateReport", "prompt", 1, "");
            }
        }

        /// <summary>
        /// Shows the success text and starts a 3-second one-shot timer whose tick hides it again.
        /// Each call creates a new Timer and stores it in reportTimer.
        /// </summary>
        private void showReportMsg()
        {
            reportMsg.Visible = true;
            reportMsg.Text = "生成报告成功!";
            reportTimer = new Timer();
            reportTimer.Interval = 3000;
            reportTimer.Tick += new EventHandler(timer_Tick);
            reportTimer.Start();
        }

        /// <summary>
        /// Stops reportTimer after the first tick, so the message hides once and the timer does not
        /// keep firing.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            reportMsg.Visible = false;
            reportMsg.Text = "";
            reportTimer.Stop();
        }

        /// <summary>
        /// Switches to the visible-light view. The switch lists every index except 1, so it
        /// highlights panel 1 and clears the old panel only when that view is not already selected.
        /// </summary>
        private void button_vi_Click(object sender, EventArgs e)
        {
            switch (img_model_index)
            {
                case 0:
                case 2:
                case 3:
                case 4:
                case 5:
                    img_model_panels[1].BackColor = Color.FromArgb(144, 144, 144);
                    img_model_panels[img_model_index].BackColor = Color.Transparent;
                    img_model_index = 1;
                    break;
            }
            // image_model 4 marks the visible view as already shown, so the image is not rebuilt.
            if (image_model == 4)
            {
                return;
            }
            // The picture box's child controls are stashed in cs and removed so the refresh
            // repaints the bare image. They are added back once the new image is set.
            if (cs == null)
            {
                Control.ControlCollection controls = pictureBox1.Controls;
                cs = new Control[controls.Count];
                controls.CopyTo(cs, 0);
                pictureBox1.Controls.Clear();
            }
            pictureBox1.Refresh();
            // The previous copy is disposed before it is replaced, so repeated clicks don't pile
            // up bitmaps. vi_bitmap itself is copied and never displayed directly.
            if (vi_bitmap_min != null)
            {
                vi_bitmap_min.Dispose();
                vi_bitmap_min = null;
            }
            vi_bitmap_min = CopyBitmep(vi_bitmap);
            m_bitmap = vi_bitmap_min;
            m_bitmap = GetVisualImageAdapter(m_bitmap, false);
            pictureBox1.Image = m_bitmap;
            image_model = 4;
            pictureBox1.Refresh();
            if (cs != null)
            {
                pictureBox1.Controls.AddRange(cs);
                cs = null;
            }
            pictureBox1.Cursor = Cursors.Default;
            // Switching views cancels any pending shape tool and drops the cached snapshot taken
            // on mouse down.
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
            if (cutImage != null)
            {
                cutImage.Dispose();
                cutImage = null;
            }
        }

        /// <summary>
        /// Mirror of the visible-light handler for the IR view: it highlights panel 2, uses
        /// image_model 3 and works from ir_bitmap.
        /// </summary>
        private void button_ir_Click(object sender, EventArgs e)
        {
            switch (img_model_index)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                case 5:
                    img_model_panels[2].BackColor = Color.FromArgb(144, 144, 144);
                    img_model_panels[img_model_index].BackColor = Color.Transparent;
                    img_model_index = 2;
                    break;
            }
            if (image_model == 3)
            {
                return;
            }
            if (cs == null)
            {
                Control.ControlCollection controls = pictureBox1.Controls;
                cs = new Control[controls.Count];
                controls.CopyTo(cs, 0);
                pictureBox1.Controls.Clear();
            }
            pictureBox1.Refresh();
            if (ir_bitmap_min != null)
            {
                ir_bitmap_min.Dispose();
                ir_bitmap_min = null;
            }
            ir_bitmap_min = CopyBitmep(ir_bitmap);
            m_bitmap = ir_bitmap_min;
            m_bitmap = GetVisualImageAdapter(m_bitmap, false);
            pictureBox1.Image = m_bitmap;
            image_model = 3;
            pictureBox1.Refresh();
            if (cs != null)
            {
                pictureBox1.Controls.AddRange(cs);
                cs = null;
            }
            pictureBox1.Cursor = Cursors.Default;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
            if (cutImage != null)
            {
                cutImage.Dispose();
                cutImage = null;
            }
        }

        /// <summary>
        /// Shows the shot image in image_model 9 and highlights panel 0. Unlike the other views, it
        /// has no early return when the mode is already active.
        /// </summary>
        private void pictureBox_shoot_Click(object sender, EventArgs e)
        {
            switch (img_model_index)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    img_model_panels[0].BackColor = Color.FromArgb(144, 144, 144);
                    img_model_panels[img_model_index].BackColor = Color.Transparent;
                    img_model_index = 0;
                    break;
            }
            // This view shares ir_bitmap_min with the IR view, so its copy of shoot_bitmap
            // replaces and disposes any IR copy.
            if (ir_bitmap_min != null)
            {
                ir_bitmap_min.Dispose();
                ir_bitmap_min = null;
            }
            ir_bitmap_min = CopyBitmep(shoot_bitmap);
            m_bitmap = ir_bitmap_min;
            m_bitmap = GetVisualImageAdapter(m_bitmap, false);
            pictureBox1.Image = m_bitmap;
            image_model = 9;
            // The child controls are stashed but not restored here, so they stay off the picture
            // box in this mode. MouseDown skips its own stash while image_model is 9.
            if (cs == null)
            {
                Control.ControlCollection controls = pictureBox1.Controls;
                cs = new Control[controls.Count];
                controls.CopyTo(cs, 0);
                pictureBox1.Controls.Clear();
            }
            pictureBox1.Cursor = Cursors.Default;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
            if (cutImage != null)
            {
                cutImage.Dispose();
                cutImage = null;
            }
        }

        /// <summary>
        /// The margin, fuse and pip handlers only move the highlight to panels 3, 4 and 5; they
        /// don't change the displayed image.
        /// </summary>
        private void label_margin_Click(object sender, EventArgs e)
        {
            switch (img_model_index)
            {
                case 0:
                case 1:
                case 2:
                case 4:
                case 5:
                    img_model_panels[3].BackColor = Color.FromArgb(144, 144, 144);
                    img_model_panels[img_model_index].BackColor = Color.Transparent;
                    img_model_index = 3;
                    break;
            }
        }

        private void label_fuse_Click(object sender, EventArgs e)
        {
            switch (img_model_index)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 5:
                    img_model_panels[4].BackColor = Color.FromArgb(144, 144, 144);
                    img_model_panels[img_model_index].BackColor = Color.Transparent;
                    img_model_index = 4;
                    break;
            }
        }

        private void label_pip_Click(object sender, EventArgs e)
        {
            switch (img_model_index)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    img_model_panels[5].BackColor = Color.FromArgb(144, 144, 144);
                    img_model_panels[img_model_index].BackColor = Color.Transparent;
                    img_model_index = 5;
                    break;
            }
        }

        /// <summary>
        /// Snapshots the picture as a 320x240 image before any drag. If the drag turns into a
        /// resize, panelPicture_ClientSizeChanged rebuilds the display from this snapshot.
        /// </summary>
        private void IRAnalysisFormTif_MouseDown(object sender, MouseEventArgs e)
        {
            if (cutImage != null)
            {
                cutImage.Dispose();
                cutImage = null;
            }
            zoomPicW = pictureBox1.Width;
            zoomPicH = pictureBox1.Height;
            cutImage = CopyControlImage(pictureBox1);
            cutImage = resizeImage(cutImage, new Size(320, 240));
            // The child controls are detached so they don't sit over the picture while it is
            // rescaled. Mode 9 is skipped because it already keeps them off.
            if (image_model != 9 && cs == null)
            {
                Control.ControlCollection controls = pictureBox1.Controls;
                cs = new Control[controls.Count];
                controls.CopyTo(cs, 0);
                pictureBox1.Controls.Clear();
            }
            if (e.Button == MouseButtons.Left)
            {
                // direction comes from MouseMove. The mouse capture is released so that the
                // WM_SYSCOMMAND message can hand the drag to the system's resize loop for that
                // edge or corner.
                switch (direction)
                {
                    case MouseDirection.Declining:
                        AnalysisForm.ReleaseCapture();
                        AnalysisForm.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOMRIGHT, 0);
                        break;
                    case MouseDirection.Herizontal:
                        AnalysisForm.ReleaseCapture();
                        AnalysisForm.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_RIGHT, 0);
                        break;
                    case MouseDirection.Vertical:
                        AnalysisForm.ReleaseCapture();
                        AnalysisForm.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOM, 0);
                        break;
                }
            }
        }

        private void IRAnalysisFormTif_MouseMove(object sender, MouseEventArgs e)
        {
            // The cursor position is converted from screen coordinates to offsets from the form's
            // top-left corner.
            int x = Control.MousePosition.X - Location.X;
            int y = Control.MousePosition.Y - Location.Y;
            // Each edge band is 3 px wide; for an 800 px wide form, x from 797 to 800 counts as
            // the right edge. The corner is tested first so it isn't caught by the single-edge
            // checks below.
            if (x >= this.Width - 3 && y > this.Height - 3)
            {
                this.Cursor = Cursors.SizeNWSE;
                direction = MouseDirection.Declining;
                return;
            }
            if (x >= this.Width - 3)
            {
                this.Cursor = Cursors.SizeWE;
                direction = MouseDirection.Herizontal;
                return;
            }
            if (y >= this.Height - 3)
            {
                this.Cursor = Cursors.SizeNS;
                direction = MouseDirection.Vertical;
                return;
            }
            // Away from the edges, the arrow cursor returns and a mouse-down won't start a resize.
            this.Cursor = Cursors.Arrow;
            direction = MouseDirection.None;
        }

        /// <summary>
        /// Refits pictureBox1 inside its parent while keeping m_bitmap's aspect ratio. It runs only
        /// after initialization and only once MouseDown has taken a snapshot.
        /// </summary>
        private void panelPicture_ClientSizeChanged(object sender, EventArgs e)
        {
            if (!is_init)
            {
                if (cutImage == null)
                {
                    Console.WriteLine("cutImage is null");
                    return;
                }
                Control parent = pictureBox1.Parent;
                double imageAspect = (double)m_bitmap.Width / (double)m_bitmap.Height;
                double parentAspect = (double)parent.Width / (double)parent.Height;
                // The equal-aspect case is followed by the if/else below, which handles equality
                // in its else branch and recomputes the fit by height.
                if (imageAspect == parentAspect)
                {
                    picRatio = (double)parent.Width / (double)m_bitmap.Width;
                    pictureBox1.Width = parent.ClientSize.Width;
                    pictureBox1.Height = parent.ClientSize.Height;
                    imgShowWidth = (ushort)pictureBox1.Width;
                    imgShowHeight = (ushort)pictureBox1.Height;
                }
                // A wider image is fitted to the parent's width and a taller one to its height. A
                // 320x240 image (1.33) in an 800x500 parent (1.6) takes the else branch: picRatio
                // = 500 / 240 ≈ 2.083, height 500, width (int)(2.083 * 320) = 666.
                if (imageAspect > parentAspect)
                {
                    picRatio = (double)parent.Width / (double)m_bitmap.Width;
                    pictureBox1.Width = parent.ClientSize.Width;
                    pictureBox1.Height = (int)(picRatio * m_bitmap.Height);
                    imgShowWidth = (ushort)pictureBox1.Width;
                    imgShowHeight = (ushort)pictureBox1.Height;
                }
                else
                {
                    picRatio = (double)parent.Height / (double)m_bitmap.Height;
                    pictureBox1.Height = parent.ClientSize.Height;
                    pictureBox1.Width = (int)(picRatio * m_bitmap.Width);
                    imgShowWidth = (ushort)pictureBox1.Width;
                    imgShowHeight = (ushort)pictureBox1.Height;
                }
                // A zero size, such as from a collapsed parent, would leave nothing to draw, so
                // the image is not rebuilt.
                if (imgShowHeight == 0 || imgShowWidth == 0)
                {
                    return;
                }
                if (isIRDataLoaded)
                {
                    if (ir_bitmap_max != null)
                    {
                        ir_bitmap_max.Dispose();
                        ir_bitmap_max = null;
                    }
                    // With IR data loaded, the display is rebuilt from the mouse-down snapshot;
                    // otherwise the visual image is regenerated.
                    ir_bitmap_max = CopyBitmep(new Bitmap(cutImage));
                    m_bitmap = ir_bitmap_max;
                    m_bitmap = GetVisualImageAdapter(m_bitmap, false);
                }
                else
                {
                    m_bitmap = GetVisualImage(false);
                }
                pictureBox1.Image = m_bitmap;
                CenterizePicturebox();
                pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// Ends any edge-resize state, so the next mouse-down doesn't start a resize until
        /// MouseMove finds an edge again.
        /// </summary>
        private void IRAnalysisFormTif_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            direction = MouseDirection.None;
        }

        private void IRAnalysisFormTif_Load(object sender, EventArgs e)
        {
            // The hook delivers mouse-up events to mh_MouseUpEvent even where the form's own
            // MouseUp event isn't raised.
            mh = new MouseHook();
            mh.SetHook();
            mh.MouseUpEvent += new MouseHook.MouseUpHandler(mh_MouseUpEvent);
            // The order here sets the indexes used by img_model_index: 0 shoot, 1 visible, 2 IR, 3
            // margin, 4 fuse, 5 pip.
            img_model_panels = new List<Panel>();
            img_model_panels.Add(panel_shoot);
            img_model_panels.Add(panel_vi);
            img_model_panels.Add(panel_ir);
            img_model_panels.Add(panel_margin);
            img_model_panels.Add(panel_fuse);
            img_model_panels.Add(panel_pip);
        }
    }
}
