/*
 * Paints only an optional bitmap, drawn at its natural size at the top-left corner, with double
 * buffering so repaints don't flicker; OnPaint draws nothing while backImage is null.
 */
namespace DockingWindows
{
    using System.Windows.Forms;
    using System.Drawing;

    internal class AutoHideSplitPanel : Panel
    {
        internal Bitmap backImage;

        public AutoHideSplitPanel()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (backImage != null)
            { 
                g.DrawImage(backImage, Point.Empty);
            }
        }
    }
}
