/*
 * Hosts auto-hide containers in a row or column along one edge of the DockPanel. Fill runs once
 * the strip has a DockPanel parent: it sets the strip's thickness from the settings, adds and
 * initializes each stored container, hides the strip when there are none, and then fills
 * autoHideSplit from the strip. AddContainer does the same per-container steps for one container
 * added later and relies on the dockPanel that Fill assigns. ArrangeContainers lays the remaining
 * containers out again after one is removed, and FindTab searches every container for the tab that
 * shows a given window.
 */
namespace DockingWindows
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class AutoHideStrip : UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Fill takes this from Parent; ArrangeContainers does nothing while it is null, and
        /// AddContainer needs it set.
        /// </summary>
        internal DockPanel dockPanel;
        /// <summary>
        /// Nothing here assigns it, yet Fill and ArrangeContainers both use it, so it must be set
        /// before they run.
        /// </summary>
        internal AutoHideSplit autoHideSplit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // AutoHideStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AutoHideStrip";
            this.Size = new System.Drawing.Size(22, 150);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The strip's thickness: it becomes Height on a top or bottom strip and Width on a left or
        /// right one.
        /// </summary>
        internal static int StripWidth
        {
            get 
            {
                return Settings.AutoHideStripWidth;
            }
        }

        public ContainerSet Items
        {
            get
            {
                return containerSet;
            }
        }
        /// <summary>
        /// Containers are laid out in index order, and each entry is cast to AutoHideContainer
        /// wherever it is read.
        /// </summary>
        private ContainerSet containerSet = new ContainerSet();

        public AutoHideStrip()
        {
            InitializeComponent();
        }

        internal void Fill()
        {
            // If the parent is not a DockPanel, Fill returns before it touches size, child
            // controls or visibility.
            dockPanel = Parent as DockPanel;
            if (dockPanel == null)
            {
                return;
            }
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                Height = StripWidth;
            }
            else
            {
                Width = StripWidth;
            }
            // An empty strip is hidden so it takes no layout space at its edge; autoHideSplit is
            // filled in either case.
            if (containerSet.Count > 0)
            {
                for (int i = 0; i < containerSet.Count; i++)
                {
                    AutoHideContainer ahc =containerSet[i] as AutoHideContainer;
                    // Each container gets the central panel before Init and Fill, in the same
                    // order that AddContainer uses.
                    ahc.CentralPanel = dockPanel.centralPanel;
                    Controls.Add(ahc);
                    ahc.Init();
                    ahc.Fill();
                }
                Visible = true;
            }
            else
            {
                Visible = false;
            }
            autoHideSplit.Fill(this);
        }

        /// <summary>
        /// Wholly-handled method for incapsulation purposes.
        /// </summary>
        /// <param name="ahcontainer">The AutoHide container that should be added</param>
        public void AddContainer(AutoHideContainer ahcontainer)
        {
            // Visible is left unchanged here, so a strip that Fill hid while empty stays hidden
            // after this call.
            containerSet.Add(ahcontainer);
            ahcontainer.CentralPanel = dockPanel.centralPanel;
            Controls.Add(ahcontainer);
            ahcontainer.Init();
            ahcontainer.Fill();
        }

        /// <summary>
        /// When some AutoHide container is removed from this strip,
        /// this method should be called to make the rest arranged properly
        /// </summary>
        public void ArrangeContainers()
        {
            if (dockPanel == null)
            {
                return;
            }

            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                // Containers sit side by side, each starting 17 pixels after the previous one's
                // right edge; with a first container 60 wide, it lands at x 0 and the second at x
                // 77.
                int lastItemLeft = 0;
                for (int i = 0; i < containerSet.Count; i++)
                {
                    AutoHideContainer ahc = containerSet[i] as AutoHideContainer;

                    if (Dock == DockStyle.Top)
                    {
                        ahc.Location = new Point(lastItemLeft, 0);
                    }
                    else
                    {
                        // On the bottom strip containers sit 2 pixels down; on the top strip they
                        // are flush at y 0.
                        ahc.Location = new Point(lastItemLeft, 2);
                    }

                    lastItemLeft = ahc.Right + 17;
                }
            }
            else
            {
                bool showTop = false;
                // When the top strip holds items, side containers start one StripWidth down
                // instead of at 0.
                if (dockPanel.autoHideStripTop.Items.Count > 0)
                {
                    showTop = true;
                }

                int lastItemTop = 0;
                if (showTop)
                {
                    lastItemTop += StripWidth;
                }
                for (int i = 0; i < containerSet.Count; i++)
                {
                    AutoHideContainer ahc = containerSet[i] as AutoHideContainer;
                    if (Dock == DockStyle.Right)
                    {
                        // Right-strip containers are inset 2 pixels from the left, matching the
                        // bottom strip's offset.
                        ahc.Location = new Point(2, lastItemTop);
                    }
                    else
                    {
                        ahc.Location = new Point(0, lastItemTop);
                    }
                    // The gap is the same 17 pixels as in the horizontal case, measured from each
                    // container's bottom edge.
                    lastItemTop = ahc.Bottom + 17;
                }
            }

            // Whichever edge the strip is on, the split is sized to the whole central panel.
            autoHideSplit.Size = dockPanel.centralPanel.Size;
        }

        /// <summary>
        /// Returns the tab from the first container whose DockingPages holds the window, or null
        /// when the window is null or no container has it.
        /// </summary>
        public Tab FindTab(DockingWindow window)
        {
            if (window != null)
            {
                for (int i = 0; i < containerSet.Count; i++)
                {
                    AutoHideContainer ahc = containerSet[i] as AutoHideContainer;
                    if (ahc.DockingPages.ContainsKey(window))
                    {
                        return ahc.DockingPages[window];
                    }
                }
            }
            return null;
        }
    }
}
