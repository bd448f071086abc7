/*
 * Hosts a single DockingWindow in a sizable tool window while it floats and lets the user move it
 * to another docking state. Assigning DockingWindow makes it the form's control, copies its text
 * into the caption and marks it Floating; assigning CentralPanel registers the form in the dock
 * panel's dockingWindowParents. A right-click release on the caption, close button or sizing
 * border opens a context menu, and its items route through ToolStripMenuItem_Click. Each
 * conversion saves the window and central panel and then closes the form, whose OnClosing parks
 * the window in hideContainer and detaches everything, before handing the window to its new place.
 * Menu captions come from Settings and are updated whenever its language changes.
 */
namespace DockingWindows
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class FloatingForm : Form
    {
        public DockingWindow DockingWindow
        {
            get
            {
                return dockingWindow;
            }
            set
            {
                // When a window is replaced, the old one is removed and the captions are reset
                // before the new one is added; assigning null just empties the form.
                SuspendLayout();
                if (dockingWindow != null)
                {
                    Controls.Clear();
                    Text = "Floating Form";
                    Name = "Floating Form";
                }
                dockingWindow = value;
                if (value != null)
                {
                    Controls.Add(value);
                    // The caption is copied only at assignment, so later changes to the window's
                    // Text do not reach the form.
                    Text = value.Text;
                    Name = value.Text;
                    value.STATE = DockingWindow.State.Floating;
                }
                ResumeLayout(false);
            }
        }
        private DockingWindow dockingWindow;

        public CentralPanel CentralPanel
        {
            get
            {
                return centralPanel;
            }
            set
            {
                // The registration moves from the old dock panel's dockingWindowParents to the new
                // one's; null only unregisters.
                if (centralPanel != null)
                {
                    centralPanel.dockPanel.dockingWindowParents.Remove(this);
                }
                centralPanel = value;
                if (value != null)
                { 
                    value.dockPanel.dockingWindowParents.Add(this);
                }
            }
        }
        private CentralPanel centralPanel;

        #region Ctor

        public FloatingForm()
        {
            InitializeComponent();
            // The captions come from Settings rather than the designer text, and
            // Settings_LanguageChanged repeats the same five assignments.
            самостоятельноеToolStripMenuItem.Text = Settings.floatingText;
            закрепляемоеToolStripMenuItem.Text = Settings.dockableText;
            вкладкаToolStripMenuItem.Text = Settings.tabbedDocumentText;
            сворачивающеесяToolStripMenuItem.Text = Settings.autoHideText;
            скрытьToolStripMenuItem.Text = Settings.hideText;
            Settings.LanguageChanged += new EventHandler(Settings_LanguageChanged);
        }

        private void Settings_LanguageChanged(object sender, EventArgs e)
        {
            самостоятельноеToolStripMenuItem.Text = Settings.floatingText;
            закрепляемоеToolStripMenuItem.Text = Settings.dockableText;
            вкладкаToolStripMenuItem.Text = Settings.tabbedDocumentText;
            сворачивающеесяToolStripMenuItem.Text = Settings.autoHideText;
            скрытьToolStripMenuItem.Text = Settings.hideText;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Records the window's floating state, its parent (this form) and the form's screen
        /// bounds, and files that record in hideContainer under the window. It then detaches
        /// CentralPanel and DockingWindow, which unregisters the form and removes the window from
        /// its controls.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            DockingWindow dw = dockingWindow;
            HideWindowInfo hwi = new HideWindowInfo();
            hwi.State = DockingWindow.State.Floating;
            hwi.WindowParent = dw.Parent;
            // These are the bounds of the whole form, frame included, in screen coordinates.
            hwi.Bounds = Bounds;
            hwi.DockToPrev = DockStyle.None;
            hwi.PrevDock = null;
            centralPanel.dockPanel.hideContainer.Add(dw, hwi);
            CentralPanel = null;
            DockingWindow = null;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (dockingWindow != null)
            {
                // Keeps the hosted window filling the client area whenever the form resizes;
                // ClientRectangle starts at 0,0, so it can be used directly as Bounds.
                dockingWindow.Bounds = ClientRectangle;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Hit-test codes that nonclient mouse messages carry in WParam to say which part of
            // the frame was clicked.
            int HTCAPTION = 2,
                HTLEFT = 10,
                HTRIGHT = 11,
                HTTOP = 12,
                HTTOPLEFT = 13,
                HTTOPRIGHT = 14,
                HTBOTTOM = 15,
                HTBOTTOMLEFT = 16,
                HTBOTTOMRIGHT = 17,
                HTCLOSE = 20;

            #region nonclient messages
            switch (m.Msg)
            {
                case 164: // WM_NCRBUTTONDOWN
                    {
                        int wparam = (int)m.WParam;
                        // The press on the caption is swallowed so the default handling doesn't
                        // act on it; the menu opens on the release instead.
                        if (wparam == HTCAPTION)
                            return;
                        break;
                    }
                case 165: // WM_NCRBUTTONUP
                    {
                        int wparam = (int)m.WParam;
                        // Only the caption, the close button and the sizing borders open the
                        // custom menu; clicks anywhere else fall through to the default handling.
                        if (wparam == HTCAPTION ||
                            wparam == HTCLOSE ||
                            wparam == HTLEFT ||
                            wparam == HTRIGHT ||
                            wparam == HTTOP ||
                            wparam == HTTOPLEFT ||
                            wparam == HTTOPRIGHT ||
                            wparam == HTBOTTOM ||
                            wparam == HTBOTTOMLEFT ||
                            wparam == HTBOTTOMRIGHT)
                        {
                            // lParam holds screen coordinates, with x in the low word and y in the
                            // high word. For 13107300 (200 * 65536 + 100), x is 100 and y is 200.
                            // Each word is signed, so monitors left of or above the primary one
                            // give negative coordinates.
                            long lparam = (long)m.LParam;
                            int x = (short)(lparam & 0xFFFF);
                            int y = (short)((lparam >> 16) & 0xFFFF);
                            Point p = new Point(x, y);

                            // Show(Point) expects screen coordinates, which lParam already holds,
                            // so no conversion is needed.
                            contextMenuStrip1.Show(p);
                            // The default handling would open the system menu as well.
                            return;
                        }
                        break;
                    }
                default:
                    break;
            }
            #endregion

            // Every message that did not return above gets the default handling.
            base.WndProc(ref m);
        }

        #endregion

        #region utility methods

        /// <summary>
        /// The window, bounds and central panel are read before Close because OnClosing clears
        /// dockingWindow and centralPanel. The dockable form then opens with the floating form's
        /// last screen bounds.
        /// </summary>
        private void WindowToDockable()
        {
            DockingWindow dw = dockingWindow;
            Rectangle rectangle = Bounds;
            CentralPanel cp = centralPanel;
            Close();
            cp.ShowDockableForm(dw, rectangle);
        }

        /// <summary>
        /// The window always goes to the left auto-hide strip as a new container that holds only
        /// that window and has no previous container.
        /// </summary>
        private void WindowToAutoHide()
        {
            DockingWindow dw = dockingWindow;
            DockPanel dp = centralPanel.dockPanel;
            // Close resets Name, so the window's name is kept for the new container.
            string name = Name;
            AutoHideContainer ahc;
            Close();
            // Unlike WindowToDockable, this takes the window back out of hideContainer, where
            // Close has just put it.
            dp.hideContainer.Remove(dw);
            ahc = new AutoHideContainer();
            ahc.DockToPrev = DockStyle.Left;
            ahc.PrevContainer = null;
            ahc.Name = name;
            ahc.Items.Add(dw);
            dp.AddContainerToStrip(dp.autoHideStripLeft, ahc, dw);
        }

        private void WindowToTabbed()
        {
            DockingWindow dw = dockingWindow;
            CentralPanel cp = centralPanel;
            Close();
            // Close parked the window in hideContainer; it leaves it again for the tabbed
            // container.
            cp.dockPanel.hideContainer.Remove(dw);
            // This relies on TabbedContainer being set, which contextMenuStrip1_Opening checks
            // before it enables the item.
            cp.TabbedContainer.AddWindow(dw);
        }

        #endregion

        #region Event handlers for menu items

        /// <summary>
        /// All menu items share this handler and are told apart by their designer Name, so renaming
        /// an item breaks its case. The item captioned with Settings.floatingText has no case, so
        /// clicking it does nothing.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi == null)
                return;

            switch (tsmi.Name)
            { 
                case "закрепляемоеToolStripMenuItem":
                    {
                        WindowToDockable();
                        break;
                    }
                case "вкладкаToolStripMenuItem":
                    {
                        WindowToTabbed();
                        break;
                    }
                case "сворачивающеесяToolStripMenuItem":
                    {
                        WindowToAutoHide();
                        break;
                    }
                case "скрытьToolStripMenuItem":
                    {
                        // Hiding is a plain Close, which leaves the window filed in hideContainer
                        // with its floating bounds.
                        Close();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// The tabbed item is enabled only while the central panel has a TabbedContainer, because
        /// WindowToTabbed adds the window straight to it.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (centralPanel.TabbedContainer != null)
            {
                вкладкаToolStripMenuItem.Enabled = true;
            }
            else
            {
                вкладкаToolStripMenuItem.Enabled = false;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem самостоятельноеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem закрепляемоеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem вкладкаToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem сворачивающеесяToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem скрытьToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A closed form leaves the static event, which would otherwise keep it alive.
            if (disposing)
            {
                // A new delegate removes the earlier subscription because delegates compare equal
                // by target and method.
                Settings.LanguageChanged -= new EventHandler(Settings_LanguageChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The menu is not assigned to the form's ContextMenuStrip property; WndProc opens it by
        /// hand. The tabbed item starts out disabled until the menu's Opening event checks it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.самостоятельноеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.закрепляемоеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.вкладкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сворачивающеесяToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.скрытьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.самостоятельноеToolStripMenuItem,
            this.закрепляемоеToolStripMenuItem,
            this.вкладкаToolStripMenuItem,
            this.сворачивающеесяToolStripMenuItem,
            this.скрытьToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(182, 136);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // самостоятельноеToolStripMenuItem
            // 
            this.самостоятельноеToolStripMenuItem.Checked = true;
            this.самостоятельноеToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.самостоятельноеToolStripMenuItem.Name = "самостоятельноеToolStripMenuItem";
            this.самостоятельноеToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.самостоятельноеToolStripMenuItem.Text = "Самостоятельное";
            this.самостоятельноеToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // закрепляемоеToolStripMenuItem
            // 
            this.закрепляемоеToolStripMenuItem.Name = "закрепляемоеToolStripMenuItem";
            this.закрепляемоеToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.закрепляемоеToolStripMenuItem.Text = "Закрепляемое";
            this.закрепляемоеToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // вкладкаToolStripMenuItem
            // 
            this.вкладкаToolStripMenuItem.Enabled = false;
            this.вкладкаToolStripMenuItem.Name = "вкладкаToolStripMenuItem";
            this.вкладкаToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.вкладкаToolStripMenuItem.Text = "Вкладка";
            this.вкладкаToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // сворачивающеесяToolStripMenuItem
            // 
            this.сворачивающеесяToolStripMenuItem.Name = "сворачивающеесяToolStripMenuItem";
            this.сворачивающеесяToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.сворачивающеесяToolStripMenuItem.Text = "Сворачивающееся";
            this.сворачивающеесяToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // скрытьToolStripMenuItem
            // 
            this.скрытьToolStripMenuItem.Name = "скрытьToolStripMenuItem";
            this.скрытьToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.скрытьToolStripMenuItem.Text = "Скрыть";
            this.скрытьToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // FloatingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FloatingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FloatingForm";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
