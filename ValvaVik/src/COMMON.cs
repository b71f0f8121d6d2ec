/*
 * Holds program-wide images and cursors as public static fields with no initializers, so each
 * starts null until other code assigns it, and any assignment is seen everywhere the class is
 * used.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ValvaVik
{
    public class COMMON
    {
        public static Bitmap m_bitmap_photoBack;
        public static Bitmap m_bitmap_photo;
        public static Bitmap m_bitmap_point0188;
        public static Bitmap m_bitmap_point0155;
        public static Bitmap m_bitmap_plane15;
        public static Cursor m_cursor_DeleteCur;
        public static Cursor m_cursor_MyCrossCur;
        public static Cursor m_cursor_ZoomInCur;
        public static Cursor m_cursor_ZoomOutCur;
        public static Bitmap m_bitmap_point0888;
        public static Bitmap m_bitmap_point0411;
    }
}
