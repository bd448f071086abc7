/*
 * Shows a borderless overlay over the central panel while a window is dragged, drawing docking
 * pointers and a preview of where the dragged tabs would go. Init records the panel and the
 * dragged container, collects every DockContainer under the panel and builds one preview tab per
 * dragged item; Update is then called with each screen mouse position. Update sizes the form to
 * the panel, picks the container under the mouse, sets ActivePointer, lays out preview tabs as
 * child controls and sets Region so that only the pointers and the preview strip show. Update
 * reads CentralPanel, which OnShown clears, so Init has to follow the first Show.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using DockingWindows.Properties;

namespace DockingWindows
{
    internal class PointersForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        public List<DockContainer> Containers = new List<DockContainer>();

        public PointersForm()
        {
            InitializeComponent();

            // User painting with double buffering paints the invalidated icon areas off screen
            // before they are shown, on every mouse move.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            UpdateStyles();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(292, 266);
            FormBorderStyle = FormBorderStyle.None;
            Name = "PointersForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "PointersForm";
            ResumeLayout(false);
        }

        /// <summary>
        /// Left to Down are the four edge arrows in pointerRects, the *_Center values are the arms
        /// of the central cross with Center as its middle, and Caption means the mouse is over a
        /// tab strip of a DockableContainer.
        /// </summary>
        public enum DockPointer
        {
            None = 0,
            Left = 1,
            Right = 2,
            Up = 3,
            Down = 4,
            Center = 5,
            Left_Center = 6,
            Right_Center = 7,
            Up_Center = 8,
            Down_Center = 9,
            Caption = 10,
        }

        private CentralPanel centralPanel;
        public CentralPanel CentralPanel
        {
            get
            {
                return centralPanel;
            }
        }

        private DockableContainer dockableContainer;

        private DockContainer mouseContainer;
        public DockContainer MouseContainer
        {
            get
            {
                return mouseContainer;
            }
        }

        private DockPointer activePointer;
        public DockPointer ActivePointer
        {
            get
            {
                return activePointer;
            }
        }

        private int tabPosition;
        public int TabPosition
        {
            get
            {
                return tabPosition;
            }
        }

        public void Init(CentralPanel centralpanel, DockableContainer dockablecontainer)
        {
            centralPanel = centralpanel;
            dockableContainer = dockablecontainer;

            activePointer = DockPointer.None;

            // With no panel only the pointer is reset; the containers and tabs keep their previous
            // values.
            if (centralpanel == null) return;

            Bounds = Rectangle.Empty;
            Containers.Clear();
            // The container under the cursor is found anew, so its tabs are rebuilt for this drag.
            mouseContainer = null;
            ScanControl(centralpanel);

            dockableTabs = new Tab[dockableContainer.Items.Count];
            for (int i = 0; i < dockableContainer.Items.Count; i++)
                dockableTabs[i] = new Tab(dockableContainer.Items[i], DockStyle.Top);
        }

        /// <summary>
        /// Depth-first, so a container is listed before the containers nested inside it; Update
        /// keeps the last match, which makes the innermost container under the mouse win.
        /// </summary>
        private void ScanControl(Control control)
        {
            foreach (Control c in control.Controls)
            {
                if (c is DockContainer)
                    Containers.Add((DockContainer)c);
                ScanControl(c);
            }
        }

        #region Visuals

        private Rectangle[] pointerRects = new Rectangle[4];
        private Rectangle centerRect;
        private Tab[] dockableTabs;
        private Tab[] containerTabs;

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Each icon has an _active variant, drawn only when it matches activePointer.
            if (activePointer != DockPointer.Left) g.DrawIconUnstretched(Resources.left, pointerRects[0]);
            else g.DrawIconUnstretched(Resources.left_active, pointerRects[0]);
            if (activePointer != DockPointer.Right) g.DrawIconUnstretched(Resources.right, pointerRects[1]);
            else g.DrawIconUnstretched(Resources.right_active, pointerRects[1]);
            if (activePointer != DockPointer.Up) g.DrawIconUnstretched(Resources.up, pointerRects[2]);
            else g.DrawIconUnstretched(Resources.up_active, pointerRects[2]);
            if (activePointer != DockPointer.Down) g.DrawIconUnstretched(Resources.down, pointerRects[3]);
            else g.DrawIconUnstretched(Resources.down_active, pointerRects[3]);

            Rectangle rC;
            Rectangle rL;
            Rectangle rR;
            Rectangle rU;
            Rectangle rD;
            // The centre icon and the four arms are placed inside the 88 by 88 centerRect: the
            // arms are 31 px deep against its edges, and the centre is 41 px square at offset 23.
            rC = new Rectangle(centerRect.X + 23, centerRect.Y + 23, 41, 41);
            rL = new Rectangle(centerRect.X, centerRect.Y + 29, 31, 29);
            rR = new Rectangle(centerRect.Right - 31, centerRect.Y + 29, 31, 29);
            rU = new Rectangle(centerRect.X + 29, centerRect.Y, 29, 31);
            rD = new Rectangle(centerRect.X + 29, centerRect.Bottom - 31, 29, 31);

            if (activePointer != DockPointer.Center) g.DrawIconUnstretched(Resources.center, rC);
            else g.DrawIconUnstretched(Resources.center_active, rC);
            if (activePointer != DockPointer.Left_Center) g.DrawIconUnstretched(Resources.left_center, rL);
            else g.DrawIconUnstretched(Resources.left_center_active, rL);
            if (activePointer != DockPointer.Right_Center) g.DrawIconUnstretched(Resources.right_center, rR);
            else g.DrawIconUnstretched(Resources.right_center_active, rR);
            if (activePointer != DockPointer.Up_Center) g.DrawIconUnstretched(Resources.up_center, rU);
            else g.DrawIconUnstretched(Resources.up_center_active, rU);
            if (activePointer != DockPointer.Down_Center) g.DrawIconUnstretched(Resources.down_center, rD);
            else g.DrawIconUnstretched(Resources.down_center_active, rD);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // An empty region hides the form until Update gives it a shape; Update forces a full
            // redraw while the region is still empty.
            Region = new Region(Rectangle.Empty);
            centralPanel = null;
        }

        private Rectangle oldMouseContRect = new Rectangle();

        private void SetBounds(Rectangle bounds)
        {
            Bounds = bounds;
            Point p = new Point(Width / 2, Height / 2);
            // Edge arrows sit 13 px in from each side and are centred on the other axis; for a 400
            // by 300 form they are at (13,135), (355,135), (185,13) and (185,255).
            pointerRects[0] = new Rectangle(13, p.Y - 15, 32, 29);
            pointerRects[1] = new Rectangle(Width - 45, p.Y - 15, 32, 29);
            pointerRects[2] = new Rectangle(p.X - 15, 13, 29, 32);
            pointerRects[3] = new Rectangle(p.X - 15, Height - 45, 29, 32);
        }

        private void AddPointersToRegion(Region reg)
        {
            foreach (Rectangle r in pointerRects)
                reg.Union(r);

            // Two 88 by 29 bars form the cross, and the four small triangles below fill the inner
            // corners between its arms.
            reg.Union(new Rectangle(centerRect.X, centerRect.Y + 29, 88, 29));
            reg.Union(new Rectangle(centerRect.X + 29, centerRect.Y, 29, 88));
            Point[] points = new Point[3];
            points[0] = new Point(centerRect.X + 21, centerRect.Y + 29);
            points[1] = new Point(centerRect.X + 29, centerRect.Y + 29);
            points[2] = new Point(centerRect.X + 29, centerRect.Y + 21);
            GraphicsPath gp = new GraphicsPath();
            gp.StartFigure();
            gp.AddPolygon(points);
            gp.CloseFigure();
            reg.Union(gp);
            points[0] = new Point(centerRect.X + 57, centerRect.Y + 21);
            points[1] = new Point(centerRect.X + 57, centerRect.Y + 29);
            points[2] = new Point(centerRect.X + 65, centerRect.Y + 29);
            gp = new GraphicsPath();
            gp.StartFigure();
            gp.AddPolygon(points);
            gp.CloseFigure();
            reg.Union(gp);
            points[0] = new Point(centerRect.X + 23, centerRect.Y + 58);
            points[1] = new Point(centerRect.X + 29, centerRect.Y + 58);
            points[2] = new Point(centerRect.X + 29, centerRect.Y + 64);
            gp = new GraphicsPath();
            gp.StartFigure();
            gp.AddPolygon(points);
            gp.CloseFigure();
            reg.Union(gp);
            points[0] = new Point(centerRect.X + 58, centerRect.Y + 58);
            points[1] = new Point(centerRect.X + 58, centerRect.Y + 64);
            points[2] = new Point(centerRect.X + 64, centerRect.Y + 58);
            gp = new GraphicsPath();
            gp.StartFigure();
            gp.AddPolygon(points);
            gp.CloseFigure();
            reg.Union(gp);
        }

        private void AdjustTabsWidth(DockableContainer mousedc, Tab[] unitedtabs)
        {
            // Tabs overlap by WingLength, so the strip width is the sum of each width minus the
            // wing, plus one wing. While that exceeds the container width, the widest tab shrinks
            // by one pixel per pass, stopping at MinLength. For example, with a 10 px wing, tabs
            // of 100 and 80 need 170 px; in a 160 px container the first tab shrinks to 90.
            int width = 0;
            Tab maxTab = null;
            do
            {
                if (maxTab != null) maxTab.Width -= 1;
                width = 0;
                foreach (Tab item in unitedtabs)
                {
                    width += item.Width - Tab.WingLength;
                    if (maxTab == null) maxTab = item;
                    else if (item.Width > maxTab.Width) maxTab = item;
                }
                width += Tab.WingLength;
            } while (width > mousedc.Width && maxTab.Width > Tab.MinLength);
        }

        private Tab[] UnionTabs()
        {
            // Puts the dragged tabs at index tabPosition among the container's tabs: container
            // tabs A, B, C, dragged tabs X, Y and tabPosition 1 give A, X, Y, B, C.
            Tab[] ret = new Tab[containerTabs.Length + dockableTabs.Length];
            for (int i = 0; i < tabPosition; i++)
                ret[i] = containerTabs[i];
            for (int i = 0; i < dockableTabs.Length; i++)
                ret[tabPosition + i] = dockableTabs[i];
            for (int i = tabPosition; i < containerTabs.Length; i++)
                ret[dockableTabs.Length + i] = containerTabs[i];

            return ret;
        }

        public void Update(Point mousepoint)
        {
            bool full_redraw = false;

            DockPointer oldP = activePointer;
            Rectangle old_rect = Bounds;
            // The form follows the panel's display area in screen coordinates; the pointer
            // rectangles are recomputed only when that area moves or resizes.
            Rectangle new_rect = centralPanel.RectangleToScreen(centralPanel.DisplayRectangle);
            if (new_rect != old_rect) SetBounds(new_rect);

            Rectangle rtMouseCont = new Rectangle();
            Region reg = new Region(Rectangle.Empty);
            
            if (new_rect.Contains(mousepoint))
            {
                DockContainer oldMouseCont = mouseContainer;
                mouseContainer = null;
                Rectangle mcrect;
                foreach (DockContainer dc in Containers)
                {
                    mcrect = dc.Parent.RectangleToScreen(dc.Parent.ClientRectangle);
                    if (mcrect.Contains(mousepoint))
                        mouseContainer = dc;
                }

                // Preview tabs for the container are rebuilt only when the container under the
                // mouse changes, and are reused otherwise.
                if (mouseContainer != oldMouseCont)
                {
                    if (mouseContainer != null)
                    {
                        containerTabs = new Tab[mouseContainer.Items.Count];
                        for (int i = 0; i < mouseContainer.Items.Count; i++)
                            containerTabs[i] = new Tab(mouseContainer.Items[i], DockStyle.Top);
                    }
                    else containerTabs = null;
                }

                if (mouseContainer != null)
                {
                    rtMouseCont = RectangleToClient(mouseContainer.Parent.RectangleToScreen(mouseContainer.Parent.ClientRectangle));
                    // The cross is centred on the container's parent: a client rectangle at
                    // (100,50) sized 400 by 300 gives centerRect at (256,156).
                    centerRect = new Rectangle(rtMouseCont.X + rtMouseCont.Width / 2 - 44, rtMouseCont.Y + rtMouseCont.Height / 2 - 44, 88, 88);
                }

                AddPointersToRegion(reg);

                activePointer = DockPointer.None;
                Point p = PointToClient(mousepoint);
                DockableContainer mousedc = null;

                if (mouseContainer != null) mousedc = mouseContainer as DockableContainer;

                int mouseX = -1;

                // For a DockableContainer the top 18 px and the bottom 20 px of its area count as
                // Caption; only the bottom strip records mouseX, which later picks the insertion
                // slot among the tabs.
                if (mousedc != null)
                {
                    Rectangle mouse_contRt = mousedc.Parent.RectangleToScreen(mousedc.Parent.ClientRectangle);
                    Rectangle mouse_tabsRt = new Rectangle(mouse_contRt.X, mouse_contRt.Y, mouse_contRt.Width, 18);
                    if (mouse_tabsRt.Contains(mousepoint)) activePointer = DockPointer.Caption;

                    mouse_tabsRt = new Rectangle(mouse_contRt.X, mouse_contRt.Bottom - 20, mouse_contRt.Width, 20);
                    if (mouse_tabsRt.Contains(mousepoint))
                    {
                        activePointer = DockPointer.Caption;
                        mouseX = PointToClient(mousepoint).X;
                    }
                }

                // Pointer icons take priority over Caption. The hit boxes for the arms are 30 px
                // deep, one less than the painted icons, and anything else inside centerRect is
                // Center.
                if (reg.IsVisible(p))
                {
                    if (pointerRects[0].Contains(p)) activePointer = DockPointer.Left;
                    else if (pointerRects[1].Contains(p)) activePointer = DockPointer.Right;
                    else if (pointerRects[2].Contains(p)) activePointer = DockPointer.Up;
                    else if (pointerRects[3].Contains(p)) activePointer = DockPointer.Down;
                    else if (centerRect.Contains(p))
                    {
                        Rectangle rL, rR, rU, rD;
                        rL = new Rectangle(centerRect.X, centerRect.Y + 29, 30, 29);
                        rR = new Rectangle(centerRect.Right - 30, centerRect.Y + 29, 30, 29);
                        rU = new Rectangle(centerRect.X + 29, centerRect.Y, 29, 30);
                        rD = new Rectangle(centerRect.X + 29, centerRect.Bottom - 30, 29, 30);
                        if (rL.Contains(p)) activePointer = DockPointer.Left_Center;
                        else if (rR.Contains(p)) activePointer = DockPointer.Right_Center;
                        else if (rU.Contains(p)) activePointer = DockPointer.Up_Center;
                        else if (rD.Contains(p)) activePointer = DockPointer.Down_Center;
                        else activePointer = DockPointer.Center;
                    }
                }

                // Only the icon areas are repainted here; a change of shape is handled through
                // full_redraw below.
                if (oldP != activePointer || new_rect != old_rect || rtMouseCont != oldMouseContRect)
                {
                    foreach (Rectangle r in pointerRects) Invalidate(r);
                    Invalidate(centerRect);
                }

                // Entering the tab preview from any other pointer needs a new region; moving
                // within the preview does not.
                if (mousedc != null && (activePointer == DockPointer.Center || activePointer == DockPointer.Caption))
                {
                    switch (oldP)
                    {
                        case DockPointer.Center:
                        case DockPointer.Caption: break;
                        default:
                            full_redraw = true;
                            break;
                    }
                    DockingWindow dp = mousedc.CheckedPage;
                    // The dragged tabs first go after the container's tabs so that all tabs can be
                    // sized. The tab of the container's checked page is marked so it is drawn
                    // checked and brought to the front.
                    tabPosition = containerTabs.Length;
                    Tab[] tbs = UnionTabs();
                    foreach (Tab tab in tbs)
                    {
                        tab.MakeMaxSize();
                        if (tab.DockingWindow == dp) tab.Checked = true;
                    }
                    AdjustTabsWidth(mousedc, tbs);

                    Rectangle dgTabsRt = mousedc.RectangleToScreen(mousedc.ClientRectangle);
                    int x, y;
                    // The preview strip is the bottom 20 px of the container, in form client
                    // coordinates, and is added to the region.
                    x = dgTabsRt.X - Left;
                    y = dgTabsRt.Bottom - 20 - Top;
                    reg.Union(new Rectangle(x, y, mousedc.Width, 20));
                    Point[] locations = new Point[tbs.Length];
                    int left = 0, right = 0;
                    // Starts one past the end so the first pass, after the decrement, places the
                    // dragged tabs last. Each pass moves them one slot left and lays the strip out
                    // again, until mouseX falls inside the first dragged tab, position 0 is
                    // reached, or there is no mouseX. Over Center there is no mouseX, so the
                    // dragged tabs stay last.
                    tabPosition = containerTabs.Length + 1;
                    do
                    {
                        x = dgTabsRt.X - Left;
                        tabPosition--;
                        tbs = UnionTabs();
                        for (int i = 0; i < tbs.Length; i++)
                        {
                            Tab tab = tbs[i];
                            locations[i] = new Point(x, y);
                            if (tab == dockableTabs[0])
                            {
                                left = x;
                                right = x + tab.Width - Tab.WingLength;
                            }
                            x += tab.Width - Tab.WingLength;
                        }
                    } while (mouseX > -1 && tabPosition > 0 && (mouseX < left || mouseX > right));
                    for (int i = 0; i < tbs.Length; i++) tbs[i].Location = locations[i];

                    SuspendLayout();
                    // Tabs are added once and kept as children until a Controls.Clear runs outside
                    // the preview.
                    foreach (Tab tab in tbs) if(!Controls.Contains(tab)) Controls.Add(tab);
                    ResumeLayout(false);

                    // The checked tab ends in front, and tabs right of it go behind those left of
                    // it. Among the left tabs each lies over the one before it; among the right
                    // tabs each lies under the one before it.
                    int check = -1;
                    for (int i = 0; i < tbs.Length; i++)
                        if (tbs[i].Checked) check = i;
                    if (check != -1)
                    {
                        for (int i = check- 1; i >= 0; i--)
                            tbs[i].SendToBack();
                        for (int i = check + 1; i < tbs.Length; i++)
                            tbs[i].SendToBack();
                    }
                }
                else
                {
                    // Leaving the preview removes the tab controls, and the region must shrink
                    // back to the pointers.
                    Controls.Clear();
                    if (oldP == DockPointer.Center || oldP == DockPointer.Caption)
                        full_redraw = true;
                }
            }
            else if (activePointer != DockPointer.None)
            {
                // Outside the central panel no pointer is active, so a release there docks nothing.
                activePointer = DockPointer.None;
                Controls.Clear();
                Invalidate();
            }
            
            // Geometry changes make the old shape invalid, so the region is rebuilt.
            if (rtMouseCont != oldMouseContRect || new_rect != old_rect) full_redraw = true;

            // An empty region, as left by OnShown, also forces the new shape, so the pointers
            // appear on the first move inside the panel.
            if (!full_redraw && new_rect.Contains(mousepoint))
                using (Region empty = new Region(Rectangle.Empty))
                using (Graphics graphics = CreateGraphics())
                    if (Region.Equals(empty, graphics))
                        full_redraw = true;

            // The form's visible shape becomes the pointers plus, while previewing, the tab strip;
            // reg is rebuilt on each call but applied only when needed.
            if (full_redraw) Region = reg;

            // Control.Update paints the invalidated areas now, before the next mouse move.
            base.Update();

            // Stored in form client coordinates, matching rtMouseCont, for the comparison on the
            // next call.
            oldMouseContRect = new Rectangle();
            if (mouseContainer != null)
                oldMouseContRect = RectangleToClient(mouseContainer.Parent.RectangleToScreen(mouseContainer.Parent.ClientRectangle));
        }

        #endregion
    }
}
