/*
 * Handles a screen grab that ends on a left-button release, plus the form's smaller handlers. On
 * release, the drag state is reset. If a grab is pending, the picture box's child controls are set
 * aside, a fresh copy of the bitmap picked by image_model is shown, and then the controls are
 * restored. The delta-edit handlers turn the two name/value combo pairs and the reference text box
 * into calls to dataGridShapes.OnDeltaChange or OnReferValueChange; a timer hides the panel once
 * the mouse leaves it. Also here are a resource-keyed message box, an aspect-keeping resize,
 * temperature unit conversion, hover images for the title-bar buttons and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using TiffextDll;
using ValvaVik;

namespace IRAnalysis
{
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        #region "截屏"
        /// 拖拽鼠标左键抬起事件
        void mh_MouseUpEvent(object sender, MouseEventArgs e)
        {
            // Only the left button is handled; releases of any other button do nothing at all.
            if (e.Button == MouseButtons.Left)
            {
                // This return comes before the cursor and direction reset below, so a polygon
                // release leaves the current cursor and drag direction as they were.
                if((m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)){
                return;}//不支持多边形截屏
              

                // Clearing the cursor and direction here means the next mouse move starts with no
                // resize direction in effect.
                this.Cursor = Cursors.Arrow;
                direction = MouseDirection.None;

                // A grab runs only when the shape type is 0 and cutImage exists; cutImage is
                // disposed and set to null at the end, so each pending grab is processed once.
                if (m_curShapeType == 0 && cutImage != null)
                {
                    #region "抓取屏幕图形"

                    // A null cs marks the first grab: the picture box's child controls are copied
                    // into it and removed so they do not sit over the new image; they are added
                    // back below unless image_model is 9.
                    if (cs == null)//第一次抓取图片
                    {
                        //将当前截图存储起来
                        Control.ControlCollection controls = pictureBox1.Controls;
                        cs = new Control[controls.Count];
                        controls.CopyTo(cs, 0);
                        //清空当前图片上的控件
                        pictureBox1.Controls.Clear();
                    }

                    // tempPicRatio stays 1 and is handed to
                    // AdjustShapeLocationAfterPicRatioChanged after the new image is shown.
                    double tempPicRatio = 1;

                    Console.WriteLine("" + pictureBox1.Width + "&" + zoomPicW);
                    // picRatio is display width over zoomPicW, e.g. a 640-pixel box with zoomPicW
                    // 320 gives 2.0; the double cast keeps the fraction.
                    picRatio = (double)pictureBox1.Width / zoomPicW;


                    imgShowWidth = (UInt16)pictureBox1.Width;
                    imgShowHeight = (UInt16)pictureBox1.Height;

                    // An empty box returns here, before cutImage is disposed and before any
                    // removed controls are restored.
                    if (imgShowHeight == 0 || imgShowWidth == 0)
                        return;

                    // With IR data loaded, mode 3 copies ir_bitmap, 4 copies vi_bitmap and 9
                    // copies shoot_bitmap, each after disposing the previous copy; modes 3 and 9
                    // share ir_bitmap_max, and any other mode keeps the current m_bitmap.
                    if (isIRDataLoaded)
                    {
                        switch (image_model)
                        {
                            case 3:
                                if (ir_bitmap_max != null)
                                {
                                    ir_bitmap_max.Dispose();
                                    ir_bitmap_max = null;
                                }
                                ir_bitmap_max = CopyBitmep(this.ir_bitmap);
                                m_bitmap = ir_bitmap_max;
                                break;
                            case 4:
                                if (vi_bitmap_max != null)
                                {
                                    vi_bitmap_max.Dispose();
                                    vi_bitmap_max = null;
                                }
                                vi_bitmap_max = CopyBitmep(this.vi_bitmap);
                                m_bitmap = vi_bitmap_max;
                                break;
                            case 9:
                                if (ir_bitmap_max != null)
                                {
                                    ir_bitmap_max.Dispose();
                                    ir_bitmap_max = null;
                                }
                                ir_bitmap_max = CopyBitmep(this.shoot_bitmap);
                                m_bitmap = ir_bitmap_max;
                                break;
                            case 0:
                                break;
                            case 1:
                                break;
                            case 2:
                                break;

                        }
                        // Whichever source was chosen, the displayed image is the one returned by
                        // GetVisualImageAdapter with false.
                        m_bitmap = GetVisualImageAdapter(m_bitmap, false);
                    }
                    else
                    {
                        // Without IR data the image comes straight from GetVisualImage rather than
                        // from a copied bitmap.
                        m_bitmap = GetVisualImage(false);
                    }


                    // The order is assign, recenter, reposition shapes at ratio 1, then repaint,
                    // so shapes are drawn against the new layout.
                    pictureBox1.Image = m_bitmap;
                    CenterizePicturebox();
                    AdjustShapeLocationAfterPicRatioChanged(tempPicRatio);
                    pictureBox1.Refresh();

                    // In mode 9 cs keeps the removed controls and stays non-null, so a later grab
                    // skips the copy step and the controls stay detached.
                    if (this.image_model != 9)
                    {
                        if (cs != null)
                        {
                            //还原截图之前存储的Controls
                            pictureBox1.Controls.AddRange(cs);
                            cs = null;//表示不再记录图像
                        }
                        
                        pictureBox1.Refresh();
                    }
                    // Disposing and clearing cutImage makes further releases skip the grab until a
                    // new cutImage is set.
                    cutImage.Dispose();
                    cutImage = null;

                    #endregion
                }
                Console.WriteLine("弹起");
            }
        }
        #endregion

        private void IRAnalysisFormTif_FormClosed(object sender, FormClosedEventArgs e)
        {
            Console.WriteLine("............................................");
            mh.UnHook();
        }

        /// <summary>
        /// msg and title are resource keys read through resourceManager, and err is appended
        /// unchanged; only BoxMode 1 shows a box, and any languageCode other than "en" gets the
        /// Chinese OK button.
        /// </summary>
        private void MyMsgBox(string languageCode,string msg, string title, int BoxMode, string err)
        {
            string msgStr = resourceManager.GetString(msg);
            string titleStr = resourceManager.GetString(title);
            if (BoxMode == 1)//OK
            {
                MessageBoxEx.ButtonMsg button;
                if ("en".Equals(languageCode))
                {
                    button = MessageBoxEx.ButtonMsg.OK_en;
                }
                else
                {
                    button = MessageBoxEx.ButtonMsg.OK_zh;
                }
                MessageBoxEx.Show(msgStr + err, titleStr, button);
            }
        }

        /**
      * 等比例缩放图片
      * param imgToResize 缩放的图片对象
      * param size 缩放目标图片大小
      * return 等比例缩放后的图片对象
      */
        private Image resizeImage(Image imgToResize, Size size)
        {
            // The smaller of the width and height ratios is used so the result fits inside size
            // with the aspect kept: 400x200 into 100x100 gives ratios 0.25 and 0.5, so 0.25 and a
            // 100x50 bitmap.
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;
            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;
            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);
            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
            }
            else
            {
                nPercent = nPercentW;
            }
            // Sizes are truncated toward zero; a result width or height of 0 makes the Bitmap
            // constructor throw ArgumentException.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);
            // The caller owns the returned bitmap; only the Graphics object is disposed here.
            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage((Image)b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();
            return b;
        }

        /// <summary>
        /// 温度转换
        /// </summary>
        /// <param name="type">温度转换类型</param>
        /// <param name="temp">被转换的温度</param>
        /// <returns></returns>
        public static float TempConversion(TEMP_UNIT_CONVERSION type, float temp)
        {
            // An unmatched conversion type falls to default and returns 0, not the input value.
            float retTemp = 0;
            switch (type)
            {
                case TEMP_UNIT_CONVERSION.C_TO_F:
                    // Example: 100 C gives 100*9/5+32 = 212 F, and 212 F through F_TO_K gives
                    // 100+273.15 = 373.15 K.
                    retTemp = temp * 9 / 5 + 32;
                    break;
                case TEMP_UNIT_CONVERSION.C_TO_K:
                    retTemp = temp + 273.15f;
                    break;
                case TEMP_UNIT_CONVERSION.F_TO_C:
                    retTemp = (temp - 32) * 5 / 9;
                    break;
                case TEMP_UNIT_CONVERSION.F_TO_K:
                    retTemp = (temp - 32) * 5 / 9 + 273.15f;
                    break;
                case TEMP_UNIT_CONVERSION.K_TO_C:
                    retTemp = temp - 273.15f;
                    break;
                case TEMP_UNIT_CONVERSION.K_TO_F:
                    retTemp = (temp - 273.15f) * 9 / 5 + 32;
                    break;
                default:
                    break;

            }

            return retTemp;
        }

        #region delta
        /// <summary>
        /// The second argument of OnDeltaChange is 0 for the first parameter and 1 for the second;
        /// -1 in the later arguments means no parameter or no sub-value.
        /// </summary>
        private void comboBoxP1Name_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
                return;

            string name = comboBoxP1Name.Items[comboBoxP1Name.SelectedIndex].ToString();
            // Picking the reference name puts TextBoxReferValue where the value combo was and
            // reports -1, -1, so the typed reference value is used instead of a data line.
            if (name == dataGridShapes.referShortName)
            {
                TextBoxReferValue.Location = comboBoxP1Value.Location;
                TextBoxReferValue.Visible = true;
                comboBoxP1Value.Visible = false;
                //更新
                dataGridShapes.OnDeltaChange(curDeltaDataNo, 0, -1, -1);
                return;
            }
            // The first data line with a matching name is used; with no match the handler returns
            // before hiding the reference box or reporting anything.
            curDeltaParam1 = dataGridShapes.DataLines.Find(t => t.name == name);
            if (curDeltaParam1 == null)
                return;
            TextBoxReferValue.Visible = false;
            // A line with no sub-values hides the value combo and reports sub index -1.
            if (curDeltaParam1.subs == null || curDeltaParam1.subs.Count == 0)
            {
                comboBoxP1Value.Visible = false;
                //更新
                dataGridShapes.OnDeltaChange(curDeltaDataNo, 0, curDeltaParam1.no, -1);
                return;
            }
            // The handler is detached while the list is refilled and index 0 is set, so the change
            // is reported only once, by the explicit call with sub index 0; then it is reattached.
            comboBoxP1Value.SelectedIndexChanged -= comboBoxP1Value_SelectedIndexChanged;
            comboBoxP1Value.Items.Clear();
            foreach (SubData data in curDeltaParam1.subs)
            {
                comboBoxP1Value.Items.Add(data.name);
            }
            comboBoxP1Value.SelectedIndex = 0;
            comboBoxP1Value.Visible = true;
            //更新
            dataGridShapes.OnDeltaChange(curDeltaDataNo, 0, curDeltaParam1.no, 0);

            comboBoxP1Value.SelectedIndexChanged += comboBoxP1Value_SelectedIndexChanged;
        }

        private void comboBoxP1Value_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
                return;

            // Changes are ignored when the panel is hidden, the line has no sub-values, or the
            // index lies beyond the subs list.
            if (curDeltaParam1 == null || curDeltaParam1.subs == null || curDeltaParam1.subs.Count == 0)
                return;
            if (comboBoxP1Value.SelectedIndex >= curDeltaParam1.subs.Count)
                return;
            //更新
            dataGridShapes.OnDeltaChange(curDeltaDataNo, 0, curDeltaParam1.no, comboBoxP1Value.SelectedIndex);
        }

        private void comboBoxP2Name_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
                return;

            string name = comboBoxP2Name.Items[comboBoxP2Name.SelectedIndex].ToString();
            if (name == dataGridShapes.referShortName)
            {
                TextBoxReferValue.Location = comboBoxP2Value.Location;
                TextBoxReferValue.Visible = true;
                comboBoxP2Value.Visible = false;
                //更新
                dataGridShapes.OnDeltaChange(curDeltaDataNo, 1, -1, -1);
                return;
            }
            curDeltaParam2 = dataGridShapes.DataLines.Find(t => t.name == name);
            if (curDeltaParam2 == null)
                return;
            TextBoxReferValue.Visible = false;
            if (curDeltaParam2.subs == null || curDeltaParam2.subs.Count == 0)
            {
                comboBoxP2Value.Visible = false;
                //更新
                dataGridShapes.OnDeltaChange(curDeltaDataNo, 1, curDeltaParam2.no, -1);
                return;
            }
            comboBoxP2Value.SelectedIndexChanged -= comboBoxP2Value_SelectedIndexChanged;
            comboBoxP2Value.Items.Clear();
            foreach (SubData data in curDeltaParam2.subs)
            {
                comboBoxP2Value.Items.Add(data.name);
            }
            comboBoxP2Value.SelectedIndex = 0;
            comboBoxP2Value.Visible = true;
            //更新
            dataGridShapes.OnDeltaChange(curDeltaDataNo, 1, curDeltaParam2.no, 0);

            comboBoxP2Value.SelectedIndexChanged += comboBoxP2Value_SelectedIndexChanged;
        }

        private void TextBoxReferValue_TextChanged(object sender, EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
                return;

              // Parsing uses the current culture; text that does not parse, e.g. "abc" with
              // referValue 25, is replaced by "25.00" with the handler detached so the reset does
              // not re-enter.
              string str = TextBoxReferValue.Text.Trim();
              float v = float.NaN;
              if (!float.TryParse(str, out v))
              {
                  TextBoxReferValue.TextChanged -= TextBoxReferValue_TextChanged;
                  TextBoxReferValue.Text = dataGridShapes.referValue.ToString("0.00");
                  TextBoxReferValue.TextChanged += TextBoxReferValue_TextChanged;
                  return;
              }
              //更新
              dataGridShapes.OnReferValueChange(curDeltaDataNo, v);
        }

        /// <summary>
        /// The close timer runs only while the panel is visible.
        /// </summary>
        private void panelDeltaEdit_VisibleChanged(object sender, EventArgs e)
        {
            if (panelDeltaEdit.Visible)
            {
                timerDeltaEditClose.Enabled = true;
            }
            else
            {
                timerDeltaEditClose.Enabled = false;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            panelDeltaEdit.Hide();
        }

        /// <summary>
        /// Unlike the first value combo, this handler has no panel-visibility check; it applies the
        /// same sub-count and range guard.
        /// </summary>
        private void comboBoxP2Value_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (curDeltaParam2 == null || curDeltaParam2.subs == null || curDeltaParam2.subs.Count == 0)
                return;
            if (comboBoxP2Value.SelectedIndex >= curDeltaParam2.subs.Count)
                return;
            dataGridShapes.OnDeltaChange(curDeltaDataNo, 1, curDeltaParam2.no, comboBoxP2Value.SelectedIndex);
        }

        /// <summary>
        /// Each tick turns the screen mouse position into panel client coordinates and hides the
        /// panel once the mouse is outside it, which also stops this timer through VisibleChanged.
        /// </summary>
        private void timerDeltaEditClose_Tick(object sender, EventArgs e)
        {
            System.Drawing.Point p = MousePosition;
            p = panelDeltaEdit.PointToClient(p);
            if (!panelDeltaEdit.ClientRectangle.Contains(p))
                panelDeltaEdit.Visible = false;
        }
        #endregion

         /// <summary>
         /// The hover image depends on the window state: a normal window gets form_Max and a
         /// maximized one from_max; MouseLeave uses the matching _e images.
         /// </summary>
         void panel_form_max_MouseEnter(object sender, EventArgs e)
         {
             if (this.WindowState == FormWindowState.Normal)
             {
                 panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.form_Max;
             }
             else
             {
                 panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.from_max;
             }
         }

         void panel_form_max_MouseLeave(object sender, EventArgs e)
         {
             if (this.WindowState == FormWindowState.Normal)
             {
                 panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.form_Max_e;
             }
             else
             {
                 panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.from_max_e;
             }
         }

         void panel_form_close_MouseEnter(object sender, EventArgs e)
         {
             panel_form_close.BackgroundImage = IRAnalysis.Properties.Resources.from_close;
         }

         void panel_form_close_MouseLeave(object sender, EventArgs e)
         {
             panel_form_close.BackgroundImage = IRAnalysis.Properties.Resources.from_close_e;
         }

         private void panel_form_min_MouseEnter(object sender, EventArgs e)
         {
             panel_form_min.BackgroundImage = IRAnalysis.Properties.Resources.from_min;
         }

         private void panel_form_min_MouseLeave(object sender, EventArgs e)
         {
             panel_form_min.BackgroundImage = IRAnalysis.Properties.Resources.from_min_e;
         }

         private void label_basics_8_Click(object sender, EventArgs e)
         {

         }

         /// <summary>
         /// The palette menu opens to the right of the clicked button (its width plus 2) and at
         /// buttonSelect's height minus 20; the cast throws if the sender is not a Button.
         /// </summary>
         private void buttonPallete_Click(object sender, EventArgs e)
         {
             contextMenuPallete.Show((Button)sender, new Point(buttonPallete.Width + 2, buttonSelect.Height - 20));
         }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only for an explicit dispose, not from a finalizer call,
            // before the base class releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
