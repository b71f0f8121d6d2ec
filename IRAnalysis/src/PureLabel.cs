/*
 * A transparent user control shows one line of text on a parent control. The user can drag it with
 * the left mouse button, remove it with Delete, or double-click it to hand it back to its owner
 * form. It is built with one of two owner forms, and whichever reference is set receives DelLabel
 * and ChangeLibel calls with this control's index `no`. setText stores the text, font and colour
 * and sizes the control from TextRenderer's measurement, and OnPaint draws the text in a rectangle
 * of that same size. Dragging records the press point in control coordinates and shifts Left/Top
 * by each later offset from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace IRAnalysis
{
    public class PureLabel : UserControl
    {
        #region 成员

        /// <summary>
        /// Set to true when hovering switches the cursor to the four-way move cursor.
        /// </summary>
        bool ShowingMoveCursor = false;
        /// <summary>
        /// Press location relative to this control; each later move is measured against it.
        /// </summary>
        Point mouseDownPoint;
        /// <summary>
        /// Screen position of the cursor at the press, from Control.MousePosition; OnMouseUp
        /// compares against it.
        /// </summary>
        Point mouseDownPointToClient;
        /// <summary>
        /// Only the owner passed to the constructor is assigned, and the handlers fall back to
        /// parentFormTif whenever this is null.
        /// </summary>
        IRAnalysisForm parentForm;
        IRAnalysisFormTif parentFormTif;
        /// <summary>
        /// Index the owner uses to identify this label in DelLabel and ChangeLibel.
        /// </summary>
        public int no;
        public string[] lines;
        public string labelText;
        #endregion

        #region 构造

        /// <summary>
        /// Assigning Parent adds the control to p's children, and the transparent background lets
        /// the parent show around the text.
        /// </summary>
        public PureLabel(IRAnalysisForm pform, Control p, int no)
        {
            this.parentForm = pform;
            this.Parent = p;
            this.no = no;
            this.BackColor = Color.Transparent;
            this.lines = null;
            this.MouseHover += new EventHandler(OnMouseHover);
            // Wired to KeyDown, so Delete takes effect on the key press.
            this.KeyDown += new KeyEventHandler(OnKeyUp);
            this.MouseMove += new MouseEventHandler(OnMouseMove);
            this.MouseDown += new MouseEventHandler(OnMouseDown);
            this.MouseUp += new MouseEventHandler(OnMouseUp);
            this.MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
        }

        public PureLabel(IRAnalysisFormTif pform, Control p, int no)
        {
            this.parentFormTif = pform;
            this.Parent = p;
            this.no = no;
            this.BackColor = Color.Transparent;
            this.lines = null;
            this.MouseHover += new EventHandler(OnMouseHover);
            this.KeyDown += new KeyEventHandler(OnKeyUp);
            this.MouseMove += new MouseEventHandler(OnMouseMove);
            this.MouseDown += new MouseEventHandler(OnMouseDown);
            this.MouseUp += new MouseEventHandler(OnMouseUp);
            this.MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
        }
        #endregion

        #region 事件

        protected void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Delete removes the label through its owner, which identifies it by `no`.
            if (e.KeyCode == Keys.Delete)
            {
                if (parentForm != null)
                {
                    parentForm.DelLabel(this.no);
                }
                else
                {
                    parentFormTif.DelLabel(this.no);
                }
                return;
            }
        }

        protected void OnMouseHover(object sender, EventArgs e)
        {
            this.Cursor = Cursors.SizeAll;
            ShowingMoveCursor = true;
        }

        void OnMouseLeave(object sender, EventArgs e)
        {
            if (ShowingMoveCursor)
            {
                this.Cursor = Cursors.Default;
                ShowingMoveCursor = false;
                return;
            }
        }

        protected void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.mouseDownPoint = e.Location;
                this.mouseDownPointToClient = MousePosition;
                
                return;
            }
        }

        protected void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Because the control moves with the cursor, the grab point stays near
                // mouseDownPoint. For example, a press at (5,5) followed by a move event at (8,4)
                // gives Left += 3 and Top -= 1.
                if (e.X != this.mouseDownPoint.X || e.Y != this.mouseDownPoint.Y)
                {
                    this.Left = (e.X - this.mouseDownPoint.X) + this.Left;
                    this.Top = (e.Y - this.mouseDownPoint.Y) + this.Top;
                }
                return;
            }    
        }

        protected void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Point mp = MousePosition;

                // Applies the final offset only if the screen cursor moved since the press, so a
                // plain click leaves the label where it is.
                if(mp.X - mouseDownPointToClient.X != 0 || mp.Y - mouseDownPointToClient.Y != 0)
                {
                    this.Left = (e.X - this.mouseDownPoint.X) + this.Left;
                    this.Top = (e.Y - this.mouseDownPoint.Y) + this.Top;
                }
                return;
            }         
        }

        protected void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int tempno = this.no;
                // Writes the label's index to the console before handing off to the owner.
                Console.WriteLine("当前是第：" + tempno + "个");

                if (parentForm != null)
                {
                   
                    parentForm.ChangeLibel(this.no); 
                }
                else
                {
                    parentFormTif.ChangeLibel(this.no); 
                }
                

                return;
            }
        }
        #endregion




        public void setText(string t, Font f, System.Drawing.Color c)
        {
            Text = t;
            this.labelText = t;
            Font = f;
            ForeColor = c;
            // Zeroing the size makes the new size come only from the measurement. For example,
            // measured text of 60x15 gives Width 70 and Height 15.
            this.Width = 0;
            this.Height = 0;

            // Get better width height
            Size sz = TextRenderer.MeasureText(this.Text, this.Font);
            if (sz.Width > this.Width)
            {
                // The extra 10 pixels match the rectangle that OnPaint draws into.
                this.Width = sz.Width + 10;
            }
            this.Height += sz.Height;
            Refresh();                     
        }

        /// <summary>
        /// Draws only the text and does not call the base paint, so the transparent background is
        /// all that shows around it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;

            Size sz = TextRenderer.MeasureText(this.Text, this.Font);
            Rectangle r = new Rectangle(0, 0, sz.Width + 10, sz.Height);
            g.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), r, format);
        }
    }
}
