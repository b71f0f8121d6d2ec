using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// The file list: draws its thumbnails itself (icon, name below, selection in a lighter
    /// box) and reports scrolling: VScroll when the vertical scroll position changes,
    /// NcmButtonRolling when the mouse wheel turns over it. The main window pages in more
    /// camera thumbnails on both.
    /// </summary>
    public class MyListView : ListView
    {
        private const int WM_VSCROLL = 0x115;

        public event EventHandler VScroll;
        public event EventHandler NcmButtonRolling;

        public MyListView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // Mono draws the list in managed code with its own scroll bar, which sends no
            // WM_VSCROLL; its value changes are reported instead.
            FieldInfo field = typeof(ListView).GetField("v_scroll", BindingFlags.Instance | BindingFlags.NonPublic);
            ScrollBar bar = field == null ? null : field.GetValue(this) as ScrollBar;
            if (bar != null)
                bar.ValueChanged += delegate { OnVScroll(EventArgs.Empty); };
        }

        public MyListView(IContainer container)
            : this()
        {
            container.Add(this);
        }

        protected virtual void OnVScroll(EventArgs e)
        {
            if (VScroll != null)
                VScroll(this, e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL)
                OnVScroll(EventArgs.Empty);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (NcmButtonRolling != null)
                NcmButtonRolling(this, e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (View == View.Details)
                return; // drawn per sub-item
            Graphics g = e.Graphics;
            ListViewItem item = e.Item;
            using (Brush back = new SolidBrush(BackColor))
                g.FillRectangle(back, e.Bounds);
            if (item.Selected)
            {
                using (Brush sel = new SolidBrush(Color.FromArgb(80, 80, 80)))
                    g.FillRectangle(sel, e.Bounds);
            }
            ImageList images = View == View.LargeIcon || View == View.Tile ? LargeImageList : SmallImageList;
            Rectangle iconRect = item.GetBounds(ItemBoundsPortion.Icon);
            if (images != null && item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count)
            {
                Size size = images.ImageSize;
                images.Draw(g, iconRect.X + (iconRect.Width - size.Width) / 2, iconRect.Y + (iconRect.Height - size.Height) / 2, item.ImageIndex);
            }
            if (item.Selected)
            {
                using (Pen border = new Pen(Color.FromArgb(144, 144, 144)))
                    g.DrawRectangle(border, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
            }
            Rectangle labelRect = item.GetBounds(ItemBoundsPortion.Label);
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix
                | (View == View.LargeIcon ? TextFormatFlags.HorizontalCenter | TextFormatFlags.Top : TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(g, item.Text, Font, labelRect, ForeColor, flags);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }
    }
}
