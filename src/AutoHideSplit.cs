namespace DockingWindows
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Flyout of one auto-hide strip. It lies over the whole central area, slides the active window
    /// out of the strip's side on autoHidePage1 with a splitter beside it, and shows the rest of the
    /// area as a picture of what lay under it when it opened.
    /// </summary>
    internal class AutoHideSplit : UserControl
    {
        private System.ComponentModel.IContainer components;
        internal AutoHidePage autoHidePage1;
        private Splitter splitter1;
        private AutoHideSplitPanel autoHideSplitPanel1;
        private Timer timer1;
        internal Timer timer2;
        internal AutoHideStrip autoHideStrip;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.autoHidePage1 = new AutoHidePage();
            this.splitter1 = new Splitter();
            this.autoHideSplitPanel1 = new AutoHideSplitPanel();
            this.timer1 = new Timer(components);
            this.timer2 = new Timer(components);
            this.SuspendLayout();
            // 
            // autoHidePage1
            // 
            this.autoHidePage1.Dock = DockStyle.Left;
            this.autoHidePage1.Name = "autoHidePage1";
            this.autoHidePage1.Size = new System.Drawing.Size(0, 150);
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Left;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 150);
            this.splitter1.TabStop = false;
            this.splitter1.SplitterMoving += new SplitterEventHandler(this.splitter1_SplitterMoving);
            this.splitter1.SplitterMoved += new SplitterEventHandler(this.splitter1_SplitterMoved);
            // 
            // autoHideSplitPanel1
            // 
            this.autoHideSplitPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.autoHideSplitPanel1.Name = "autoHideSplitPanel1";
            this.autoHideSplitPanel1.Size = new System.Drawing.Size(150, 150);
            this.autoHideSplitPanel1.Click += new EventHandler(this.autoHideSplitPanel1_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 20;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new EventHandler(this.timer2_Tick);
            // 
            // AutoHideSplit
            // 
            // Docking runs from the back of the z-order, so the page takes the edge, the splitter
            // lies beside it, and the undocked picture panel stays behind both.
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.autoHidePage1);
            this.Controls.Add(this.autoHideSplitPanel1);
            this.Name = "AutoHideSplit";
            this.Size = new System.Drawing.Size(150, 150);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Number of timer steps a slide out or back takes.
        /// </summary>
        private const int SlideSteps = 5;

        /// <summary>
        /// Thickness the page slides to, the full page while showing or 0 while hiding, and how
        /// far one timer step moves it.
        /// </summary>
        private int slideTarget;
        private int slideStep;

        public AutoHideSplit()
        {
            InitializeComponent();
            // The page lays its windows out by this split from its first resize on.
            autoHidePage1.autoHideSplit = this;
        }

        /// <summary>
        /// The side the flyout opens from: the Dock of its strip.
        /// </summary>
        internal DockStyle DockToPanel
        {
            get { return autoHideStrip.Dock; }
        }

        private DockingWindow activeWindow;

        /// <summary>
        /// The window the flyout shows; it is the only window visible on the page.
        /// </summary>
        internal DockingWindow ActiveWindow
        {
            get { return activeWindow; }
            set
            {
                activeWindow = value;
                autoHidePage1.ShowWindow(value);
            }
        }

        /// <summary>
        /// Binds the split to its strip and docks the page and splitter to the strip's side. The
        /// flyout stays hidden until a window is shown.
        /// </summary>
        internal void Fill(AutoHideStrip strip)
        {
            autoHideStrip = strip;
            autoHidePage1.Dock = strip.Dock;
            splitter1.Dock = strip.Dock;
            // Docking stretches the splitter along the side; across it, it stays 4 thick.
            splitter1.Size = new System.Drawing.Size(4, 4);
            if (strip.Dock == DockStyle.Top || strip.Dock == DockStyle.Bottom)
            {
                splitter1.Cursor = Settings.SplitvCursor;
            }
            else
            {
                splitter1.Cursor = Settings.SplithCursor;
            }
            Visible = false;
        }

        internal AutoHideState STATE
        {
            set
            {
                switch (value)
                {
                    case AutoHideState.Show:
                    case AutoHideState.ShowImmediately:
                        timer2.Enabled = false;
                        if (activeWindow == null)
                        {
                            return;
                        }
                        slideTarget = FullThickness;
                        slideStep = Math.Max(slideTarget / SlideSteps, 1);
                        if (value == AutoHideState.ShowImmediately)
                        {
                            timer1.Enabled = false;
                            Open();
                            PageThickness = slideTarget;
                        }
                        else
                        {
                            // A slide opens the flyout on its first step, once whatever the call
                            // came from, such as a menu, has left the screen.
                            timer1.Enabled = true;
                        }
                        break;
                    case AutoHideState.Hide:
                        timer2.Enabled = false;
                        slideTarget = 0;
                        slideStep = Math.Max(PageThickness / SlideSteps, 1);
                        timer1.Enabled = Visible;
                        break;
                    case AutoHideState.HideImmediately:
                        timer1.Enabled = false;
                        timer2.Enabled = false;
                        Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// The page's extent away from the strip: its width for a side strip, its height for a top
        /// or bottom one.
        /// </summary>
        private int PageThickness
        {
            get
            {
                if (DockToPanel == DockStyle.Top || DockToPanel == DockStyle.Bottom)
                {
                    return autoHidePage1.Height;
                }
                return autoHidePage1.Width;
            }
            set
            {
                if (DockToPanel == DockStyle.Top || DockToPanel == DockStyle.Bottom)
                {
                    autoHidePage1.Height = value;
                }
                else
                {
                    autoHidePage1.Width = value;
                }
            }
        }

        /// <summary>
        /// The page fits the active window and its caption, but leaves room for the splitter.
        /// </summary>
        private int FullThickness
        {
            get
            {
                if (DockToPanel == DockStyle.Top || DockToPanel == DockStyle.Bottom)
                {
                    return Math.Min(activeWindow.Height + Settings.DockingWindowCaptionHeight, Height - splitter1.Height);
                }
                return Math.Min(activeWindow.Width, Width - splitter1.Width);
            }
        }

        /// <summary>
        /// Shows the flyout with its page closed, over a picture of the area under it.
        /// </summary>
        private void Open()
        {
            if (Visible)
            {
                return;
            }
            if (autoHideSplitPanel1.backImage != null)
            {
                autoHideSplitPanel1.backImage.Dispose();
            }
            autoHideSplitPanel1.backImage = CaptureBackground();
            autoHideSplitPanel1.Bounds = ClientRectangle;
            PageThickness = 0;
            Visible = true;
            BringToFront();
        }

        private Bitmap CaptureBackground()
        {
            Rectangle rect = Parent.RectangleToScreen(Bounds);
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return null;
            }
            // The controls under the flyout paint themselves now, over whatever a flyout or menu
            // that has just closed left on the screen.
            Parent.Invalidate(true);
            UpdateAll(Parent);
            Bitmap bitmap = new Bitmap(rect.Width, rect.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(rect.Location, Point.Empty, rect.Size);
            }
            return bitmap;
        }

        private static void UpdateAll(Control control)
        {
            control.Update();
            foreach (Control child in control.Controls)
            {
                if (child.Visible)
                {
                    UpdateAll(child);
                }
            }
        }

        /// <summary>
        /// Hides every flyout of the dock panel at once, so that only one is open at a time.
        /// </summary>
        internal void CloseAutoHideWindows()
        {
            DockPanel dockPanel = autoHideStrip.dockPanel;
            dockPanel.autoHideSplitLeft.STATE = AutoHideState.HideImmediately;
            dockPanel.autoHideSplitRight.STATE = AutoHideState.HideImmediately;
            dockPanel.autoHideSplitTop.STATE = AutoHideState.HideImmediately;
            dockPanel.autoHideSplitBottom.STATE = AutoHideState.HideImmediately;
        }

        /// <summary>
        /// The container on this strip that holds the window, or null.
        /// </summary>
        private AutoHideContainer FindContainer(DockingWindow window)
        {
            for (int i = 0; i < autoHideStrip.Items.Count; i++)
            {
                AutoHideContainer ahc = autoHideStrip.Items[i] as AutoHideContainer;
                if (window != null && ahc.DockingPages.ContainsKey(window))
                {
                    return ahc;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the active window off the strip and closes the flyout. Unless the window goes on
        /// to another place, it is recorded as hidden so that ShowDockingWindow can put it back.
        /// </summary>
        internal void HideActiveWindow(bool tofloating)
        {
            DockingWindow window = activeWindow;
            AutoHideContainer container = FindContainer(window);
            if (container == null)
            {
                return;
            }
            if (!tofloating)
            {
                HideWindowInfo hideinfo = new HideWindowInfo();
                hideinfo.State = DockingWindow.State.AutoHide;
                hideinfo.WindowParent = autoHidePage1;
                hideinfo.Bounds = window.Bounds;
                hideinfo.DockToPrev = container.DockToPrev;
                hideinfo.PrevDock = container.PrevContainer;
                autoHideStrip.dockPanel.hideContainer.Add(window, hideinfo);
            }
            STATE = AutoHideState.HideImmediately;
            activeWindow = null;
            container.HideWindow(window);
        }

        /// <summary>
        /// Pin button: the whole container of the active window goes back to the central panel.
        /// </summary>
        internal void ActiveContainerToDockable()
        {
            AutoHideContainer container = FindContainer(activeWindow);
            if (container == null)
            {
                return;
            }
            STATE = AutoHideState.HideImmediately;
            activeWindow = null;
            container.ContainerToDockable();
        }

        internal void ActiveWindowToFloating()
        {
            DockingWindow window = activeWindow;
            if (window == null)
            {
                return;
            }
            Point point = autoHidePage1.PointToScreen(Point.Empty);
            CentralPanel panel = autoHideStrip.dockPanel.centralPanel;
            HideActiveWindow(true);
            FloatingForm form = new FloatingForm();
            form.DockingWindow = window;
            form.CentralPanel = panel;
            form.Location = new Point(point.X + 20, point.Y + 10);
            form.ClientSize = window.Size;
            form.Show(panel);
        }

        internal void ActiveWindowToDockable()
        {
            DockingWindow window = activeWindow;
            AutoHideContainer container = FindContainer(window);
            if (container == null)
            {
                return;
            }
            // The new container is made while the old one still knows its central panel.
            CentralPanel panel = container.CentralPanel;
            DockableContainer dockable = container.CreateDockableContainer();
            dockable.Name = window.Name + "Container";
            dockable.Items.Add(window);
            HideActiveWindow(true);
            panel.AddContainer(dockable, true);
        }

        internal void ActiveWindowToTabbed()
        {
            DockingWindow window = activeWindow;
            if (window == null)
            {
                return;
            }
            CentralPanel panel = autoHideStrip.dockPanel.centralPanel;
            HideActiveWindow(true);
            panel.TabbedContainer.AddWindow(window);
        }

        #region Event handlers

        private void timer1_Tick(object sender, EventArgs e)
        {
            Open();
            int thickness = PageThickness;
            if (thickness < slideTarget)
            {
                PageThickness = Math.Min(thickness + slideStep, slideTarget);
            }
            else
            {
                PageThickness = Math.Max(thickness - slideStep, slideTarget);
            }
            if (PageThickness == slideTarget)
            {
                timer1.Enabled = false;
                if (slideTarget == 0)
                {
                    Visible = false;
                }
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            timer2.Enabled = false;
            Tab tab = autoHideStrip.FindTab(activeWindow);
            if (tab != null && tab.IsWindowFocused)
            {
                return;
            }
            STATE = AutoHideState.Hide;
        }

        private void splitter1_SplitterMoving(object sender, SplitterEventArgs e)
        {
            // The window fills the page as the splitter resizes it, and so keeps the new size.
            autoHidePage1.isSplitterMoving = true;
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // A drag that ends where it began resizes nothing, and leaves no flag behind.
            autoHidePage1.isSplitterMoving = false;
        }

        private void autoHideSplitPanel1_Click(object sender, EventArgs e)
        {
            STATE = AutoHideState.Hide;
        }

        #endregion
    }
}
