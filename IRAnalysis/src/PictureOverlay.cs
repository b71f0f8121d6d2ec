using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// What the shapes, marks and labels on the picture share. They are controls on the picture
    /// box, but must behave like drawings on it: the mouse goes through them to the picture (its
    /// drawing tools), and a transparent one still shows the drawings under it (a transparent
    /// control shows only its parent's background, and Mono ignores Control.Region).
    /// </summary>
    internal static class PictureOverlay
    {
        static readonly string[] Events = { "MouseDown", "MouseMove", "MouseUp", "MouseClick", "MouseDoubleClick", "MouseWheel" };

        /// <summary>
        /// Hands c's mouse events to its parent, in the parent's coordinates.
        /// </summary>
        public static void PassMouseToParent(Control c)
        {
            foreach (string name in Events)
            {
                MethodInfo handler = typeof(Control).GetMethod("On" + name, BindingFlags.NonPublic | BindingFlags.Instance);
                c.GetType().GetEvent(name).AddEventHandler(c, new MouseEventHandler((s, e) =>
                {
                    if (c.Parent == null)
                        return;
                    MouseEventArgs moved = new MouseEventArgs(e.Button, e.Clicks, e.X + c.Left, e.Y + c.Top, e.Delta);
                    handler.Invoke(c.Parent, new object[] { moved });
                }));
            }
        }

        /// <summary>
        /// A copy of a bitmap icon (the .bmp pictures have no alpha) whose background colour, that
        /// of the lower left pixel, is transparent; null for null.
        /// </summary>
        public static Bitmap Keyed(Bitmap b)
        {
            if (b == null)
                return null;
            Bitmap copy = new Bitmap(b);
            copy.MakeTransparent();
            return copy;
        }

        /// <summary>
        /// Paints the shapes, marks and labels that lie under c (later in the z-order) and overlap it.
        /// </summary>
        public static void PaintBelow(Control c, Graphics g)
        {
            if (c.Parent == null)
                return;
            Control.ControlCollection siblings = c.Parent.Controls;
            // Mono clips the painting to c.Region but shows the whole control over what lies under it.
            Region clip = g.Clip;
            g.ResetClip();
            for (int i = siblings.Count - 1; i >= 0 && siblings[i] != c; i--)
            {
                Control s = siblings[i];
                if (!s.Visible || !s.Bounds.IntersectsWith(c.Bounds))
                    continue;
                g.TranslateTransform(s.Left - c.Left, s.Top - c.Top);
                if (s is ShapeControl)
                    ((ShapeControl)s).PaintMe(g);
                else if (s is TempMarkControl)
                    ((TempMarkControl)s).PaintMe(g);
                else if (s is LabelControl)
                    ((LabelControl)s).PaintMe(g);
                g.TranslateTransform(c.Left - s.Left, c.Top - s.Top);
            }
            g.Clip = clip;
        }
    }
}
