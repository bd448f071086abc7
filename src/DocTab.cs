/*
 * Draws one document tab as a control whose Region is cut to the tab outline: a one-pixel baseline
 * across the full width, plus a tab body with a slanted left edge that starts at TabLeft and is
 * TabWidth wide. The width comes from the page text when the tab is built. The outline is
 * recomputed when TabLeft or the control size changes. Checked switches the background at once,
 * and the font, text offset and frame colours on the next paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DockingWindows
{
    /// <summary>
    /// Документ-закладка
    /// </summary>
    public class DocTab : Control
    {
        private DockingWindow dockingWindow;
        private bool isChecked;
        public static int MinWidth = 41;
        private static StringFormat TextFormat;
        private int tabWidth;
        private int tabLeft;

        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Only BackColor changes here; the bold font and the frame colours follow on the
                // next paint, which reads isChecked.
                isChecked = value;
                if (value)
                {
                    BackColor = SystemColors.ButtonHighlight;
                }
                else
                {
                    BackColor = SystemColors.Control;
                }
            }
        }

        public DockingWindow DockingWindow
        {
            get
            {
                return dockingWindow;
            }
        }

        public bool IsWindowFocused
        {
            get
            {
                return Focused || dockingWindow.ContainsFocus;
            }
        }

        public int TabLeft
        {
            get
            {
                return tabLeft;
            }
            set
            {
                tabLeft = value;
                // The region depends on tabLeft, so it is rebuilt here; setting TabWidth alone
                // leaves the region as it was until TabLeft or the size is set again.
                Region = CalculateRegion(Point.Empty);
            }
        }

        public int TabWidth
        {
            get
            {
                return tabWidth;
            }
            set
            {
                tabWidth = value;
            }
        }

        public static int TabIndent = 9;

        static DocTab()
        {
            TextFormat = new StringFormat(StringFormatFlags.LineLimit);
            TextFormat.Alignment = StringAlignment.Near;
            TextFormat.LineAlignment = StringAlignment.Center;
            TextFormat.Trimming = StringTrimming.EllipsisCharacter;
        }

        public DocTab(DockingWindow page)
        {
            dockingWindow = page;
            Name = page.Text + "DocTab";
            Text = page.Text;
            MakeMaxSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graph = e.Graphics;
            if (!isChecked)
                if (Application.RenderWithVisualStyles)
                    ControlPaint.DrawButton(graph, tabLeft - 1, -1, tabWidth + 2, Height + 2, ButtonState.All);
            // Unchecked text starts 19 px in, past the slant; checked bold text starts 11 px in
            // with a wider box. Text is skipped when the font is taller than its box.
            RectangleF strRect = new RectangleF(tabLeft + 19, 0, tabWidth - 20, Height - 2);
            Font strFnt = Font;
            if (isChecked)
            {
                strFnt = new Font(strFnt, FontStyle.Bold);
                strRect = new RectangleF(tabLeft + 11, 0, tabWidth - 4, Height - 2);
            }
            if(strFnt.Height <= strRect.Height) graph.DrawString(Text, strFnt, SystemBrushes.ControlText, strRect, TextFormat);
            // The bold font was made for this paint only.
            if (isChecked) strFnt.Dispose();
            Pen pn = SystemPens.GrayText;
            Brush bsh = SystemBrushes.GrayText;
            if (isChecked)
            {
                pn = Settings.Pens.ActiveDocTabFrame;
                bsh = Settings.Brushes.ActiveDocTabFrame;
            }
            // The frame is drawn as the baseline on both sides of the tab, then the slant, the
            // corner pixels, the top edge and the right edge, tracing the outline built by
            // CalculateRegion.
            graph.DrawLine(pn, 0, Height - 1, tabLeft - 1, Height - 1);
            graph.DrawLine(pn, tabLeft + tabWidth, Height - 1, Width - 1, Height - 1);
            graph.DrawLine(pn, tabLeft, Height - 2, tabLeft + 13, Height - 15);
            graph.FillRectangle(bsh, tabLeft + 14, 2, 1, 1);
            graph.DrawLine(pn, tabLeft + 15, 1, tabLeft + 16, 1);
            graph.DrawLine(pn, tabLeft + 17, 0, tabLeft + tabWidth - 3, 0);
            graph.FillRectangle(bsh, tabLeft + tabWidth - 2, 1, 1, 1);
            graph.DrawLine(pn, tabLeft + tabWidth - 1, 2, tabLeft + tabWidth - 1, Height - 1);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Region = CalculateRegion(Point.Empty);
        }

        private static int TabHeight
        {
            get
            {
                return Settings.DocTabHeight;
            }
        }

        // Вычисление размера в зависимости от размера текста
        public void MakeMaxSize()
        {
            Label l = new Label();
            l.Text = dockingWindow.Text;
            Size sz = l.PreferredSize;
            // Text measuring 50 px gives a 74 px tab.
            tabWidth = 24 + sz.Width;
        }

        public Region CalculateRegion(Point location)
        {
            Region reg = new Region(Rectangle.Empty);
            
            int x = location.X;
            int y = location.Y;
            reg.Union(new Rectangle(x, Height - 1 + y, Width, 1));
            // Each slant row ends at tabLeft + tabWidth, so only the left edge steps in: with
            // tabLeft 10 and tabWidth 60, row Height-2 spans x 10 to 69 and row Height-15 spans 23
            // to 69. Rows 1 and 0 are cut at both ends to round the corners.
            for (int i = 0; i <= 13; i++)
            {
                reg.Union(new Rectangle(tabLeft + i + x, Height - 2 - i + y, tabWidth - i, 1));
            }
            reg.Union(new Rectangle(tabLeft + 15 + x, 1 + y, tabWidth - 16, 1));
            reg.Union(new Rectangle(tabLeft + 17 + x, y, tabWidth - 19, 1));

            return reg;
        }
    }
}
