using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace DockingWindows
{
	/// <summary>
	/// Container that shows auto-hidden docking windows as tabs on an auto-hide strip.
	/// </summary>
	public class AutoHideContainer : DockContainer
	{
		private Dictionary<DockingWindow, Tab> dockingPages = new Dictionary<DockingWindow, Tab>();
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// Collection that only stores objects of type Tab
		/// </summary>
		public class TabCollection : Control.ControlCollection
		{
			/// <summary>
			/// Initializes a new instance of the DockingWindows.AutoHideContainer.TabCollection control.
			/// </summary>
			/// <param name="owner"></param>
			public TabCollection (Control owner) : base (owner)
			{}

			/// <summary>
			/// Adds Tab controls to the collection. 
			/// </summary>
			/// <remarks>
			/// There is no need to call Add or AddRange manually.
			/// Simply create new controls with AudoHideContainer as Parent.
			/// </remarks>
			/// <param name="value">Reference to an instance of Tab</param>
			/// <exception cref="System.ArgumentException">
			/// value must be of type DockingWindows.Tab
			/// </exception>
			public override void Add (Control value)
			{
				// Only exact Tab instances are accepted; subclasses of Tab are rejected too.
				if (value.GetType() != typeof(Tab))
				{
					throw new ArgumentException ("value must be of type Tab.", "value");
				}
				base.Add (value);	

			}

			/// <summary>
			/// Adds an array of Tab controls to the collection
			/// </summary>
			/// <param name="controls">An array of Tab controls</param>
			/// <exception cref="System.ArgumentException">
			/// Each control in the array must be of type DockingWindows.Tab.
			/// </exception>
			public override void AddRange (Control[] controls)
			{
				// Every element is checked before any is added, so a bad array adds nothing.
				foreach (Control control in controls)
				{
					if (control.GetType() != typeof(Tab))
					{
						throw new ArgumentException ("value must be of type array of Tab.", "controls");
					}
				}
				base.AddRange (controls);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// AutoHideContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AutoHideContainer";
			this.Size = new System.Drawing.Size(808, 376);
			this.ResumeLayout(false);

		}
		#endregion

		internal Dictionary<DockingWindow, Tab> DockingPages
		{
			get {return dockingPages;}
		}

		internal override DockingWindow CheckedPage
		{
			// Auto-hidden windows have no checked page; setting it is ignored.
			get {return null;}
			set { /* Do nothing */}
		}

		AutoHideStrip autoHideStrip = null;

		/// <summary>
		/// Initializes a new instance of the AutoHideContainer control.
		/// </summary>
		public AutoHideContainer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates the control collection, which only accepts controls of type Tab.
		/// </summary>
		/// <returns>Tabcollection</returns>
        protected override Control.ControlCollection CreateControlsInstance() 
		{
            return new TabCollection (this);
        }

		internal override void Fill()
		{
			autoHideStrip = this.Parent as AutoHideStrip;
			// Fill only works once the container sits on an AutoHideStrip; AddWindow and the other
			// members read autoHideStrip and need Fill to have set it.
			if (autoHideStrip == null)
				return;

			DockStyle AhStripDock = autoHideStrip.Dock;

			// Fill rebuilds every tab from windowSet, so the old map and tab controls are dropped
			// first, the tabs disposed; otherwise dockingPages.Add would throw on a window already
			// present.
			foreach (Tab oldTab in dockingPages.Values)
				oldTab.Dispose();
			dockingPages.Clear();
			this.Controls.Clear();

			if (windowSet.Count == 0)
				return;
			
			if (this.CentralPanel == null)
				return;
			
			if (this.CentralPanel.dockPanel == null)
				return;
            
            Size tabSize = this.CentralPanel.dockPanel.Size;
			if (AhStripDock == DockStyle.Top || AhStripDock == DockStyle.Bottom)
				tabSize = new Size (tabSize.Width, (int)(this.Panel1Part*tabSize.Height));
			else
				tabSize = new Size ((int)(this.Panel1Part*tabSize.Width), tabSize.Height);
            
			for (int i = 0; i < windowSet.Count; i++)
			{
				DockingWindow page = windowSet[i];
				Tab tab = new Tab (page, AhStripDock);
				// Windows stay hidden until a tab is hovered; the windows themselves live on
				// autoHidePage1, and only the tabs live in this container.
				page.STATE = DockingWindow.State.AutoHide;
				page.Size = tabSize;
				dockingPages.Add (page, tab);
			}

			this.SuspendLayout();
			autoHideStrip.autoHideSplit.autoHidePage1.SuspendLayout();
			foreach (DockingWindow page in dockingPages.Keys)
			{
				Tab tab = dockingPages[page];
				page.Visible = false;
				this.Controls.Add (tab);
				autoHideStrip.autoHideSplit.autoHidePage1.Controls.Add (page);
				tab.MouseEnter += new System.EventHandler(tab_MouseEnter);
				tab.MouseLeave += new System.EventHandler(tab_MouseLeave);
				tab.LostFocus  += new System.EventHandler(tab_LostFocus);
				tab.MouseDown  += new System.Windows.Forms.MouseEventHandler(tab_MouseDown);
			}
		
			this.AdjustTabAndThisBounds();
			this.ResumeLayout(false);
			autoHideStrip.autoHideSplit.autoHidePage1.ResumeLayout(false);
		}

		/// <summary>
		/// Collects all the properly managed child windows in this container.
		/// </summary>
		public override void AddWindow(DockingWindow window)
		{
			DockStyle AhStripDock = autoHideStrip.Dock;

			windowSet.Add (window);
			
			Tab tab = new Tab (window, AhStripDock);
			window.STATE = DockingWindow.State.AutoHide;
			// A window already in dockingPages makes Add throw after windowSet has already been
			// changed.
			dockingPages.Add (window, tab);

			this.SuspendLayout();
			autoHideStrip.autoHideSplit.autoHidePage1.SuspendLayout();
			
			window.Visible = false;
			this.Controls.Add (tab);
			autoHideStrip.autoHideSplit.autoHidePage1.Controls.Add (window);

			tab.MouseEnter += new System.EventHandler(tab_MouseEnter);
			tab.MouseLeave += new System.EventHandler(tab_MouseLeave);
			tab.LostFocus  += new System.EventHandler(tab_LostFocus);
			tab.MouseDown  += new System.Windows.Forms.MouseEventHandler(tab_MouseDown);
		
			this.AdjustTabAndThisBounds();
			this.ResumeLayout(false);
			autoHideStrip.autoHideSplit.autoHidePage1.ResumeLayout(false);
		}

		/// <summary>
		/// Moves the windows of this container into a new DockableContainer on the central panel.
		/// </summary>
		public void ContainerToDockable()
		{
			CentralPanel cPanel = this.CentralPanel;
			DockableContainer container = this.CreateDockableContainer();
			for (int i = 0; i < this.windowSet.Count; i++)
			{
				container.Items.Add (windowSet[ i ]);
			}
			// Needed because cPanel.AddContainer() uses Name.
			container.Name = this.Name;
			// The CentralPanel reference is read into cPanel first because RemoveFromAutoHideStrip
			// sets it to null.
			this.RemoveFromAutoHideStrip();
			cPanel.AddContainer (container, true);
		}

		/// <summary>
		/// Creats and initializes a DockableContainer.
		/// The return value is an empty container with initialized state.
		/// </summary>
		public DockableContainer CreateDockableContainer()
		{
			DockableContainer container = new DockableContainer();
			container.Init();
			container.DockToPrev = this.DockToPrev;
			container.PrevContainer = this.PrevContainer;
			// When the previous container is no longer on the central panel, the new container
			// docks to the edge of this strip instead.
			if (!CentralPanel.Items.Contains (container.PrevContainer))
			{
				container.PrevContainer = null;
				container.DockToPrev = autoHideStrip.Dock;
			}
			return container;
		}

		private void AdjustTabAndThisBounds(){
			// With no tabs the container keeps its previous size.
			if (this.dockingPages.Count == 0)
				return;

			// Tabs are sized before placement because the layout below reads their Width, Height,
			// Right and Bottom.
			foreach (Tab tab in this.dockingPages.Values)
				tab.MakeMaxSize();

			DockStyle AhStripDock = autoHideStrip.Dock;

			int currentRight  = 0;
			int currentBottom = 0;
			if ((AhStripDock == DockStyle.Top) || (AhStripDock == DockStyle.Bottom))
			{
				int currentLeft = 0;
				// On a top or bottom strip the container height is fixed at 20 and its width grows
				// to the rightmost tab edge.
				currentBottom = 20;
				
				foreach (Tab tab in this.dockingPages.Values)
				{
					tab.Location = new Point (currentLeft, 0);
				
					// Each next tab starts Tab.WingLength before the previous tab's right edge, so
					// neighbouring tabs overlap by that amount.
					currentLeft += tab.Width - Tab.WingLength;
					if (currentRight < tab.Right)
						currentRight = tab.Right; // gets the largest right 
				}
			}
			else // if AhStripDock == DockStyle.Left || DockStyle.Right
			{
				int currentTop = 0;
				// On a left or right strip the container width is fixed at 20 and its height grows
				// to the lowest tab edge.
				currentRight = 20;

				foreach (Tab tab in this.dockingPages.Values)
				{
					tab.Location = new Point (0, currentTop);
				
					currentTop += tab.Height - Tab.WingLength;
					if (currentBottom < tab.Bottom)
						currentBottom = tab.Bottom; // gets the largest bottom 
				}
			}

			this.Size = new Size (currentRight, currentBottom);
	
		}

		private void RemoveFromAutoHideStrip()
		{
			autoHideStrip.SuspendLayout();
			autoHideStrip.Controls.Remove(this);
			autoHideStrip.Items.Remove (this);
			this.CentralPanel = null;
            autoHideStrip.ResumeLayout(false);

			if (autoHideStrip.Items.Count == 0)
			{
				autoHideStrip.Visible = false;
				int width = autoHideStrip.dockPanel.Width;
				// Changing the dock panel width by one pixel and restoring it forces a relayout
				// once the strip is hidden; if the width cannot grow, the restore is skipped
				// because nothing changed.
				autoHideStrip.dockPanel.Width = autoHideStrip.dockPanel.Width + 1;
				if (autoHideStrip.dockPanel.Width != width)
					autoHideStrip.dockPanel.Width = width;
			}
		}

		internal void HideWindow (DockingWindow window){
			// The window must have a tab here, or the dictionary lookup throws
			// KeyNotFoundException.
			Tab tab = dockingPages[window];

			this.Controls.Remove (tab);
			tab.Dispose ();
			dockingPages.Remove (window);
			windowSet.Remove (window);

			// Removing the last window removes the whole container from the strip; otherwise the
			// remaining tabs are laid out again.
			if (windowSet.Count == 0)
			{
				this.RemoveFromAutoHideStrip();
			}
			else
				this.AdjustTabAndThisBounds();
		}

		#region EVENT HANDLERS

		private void tab_MouseLeave(object sender, EventArgs e)
		{
			Tab tab = sender as Tab;
			// The delayed hide timer starts only when the window has no focus, so a focused window
			// stays open after the pointer leaves.
			if (tab.IsWindowFocused == false)
			{
				autoHideStrip.autoHideSplit.timer2.Enabled = true;
			}
		}

		private void tab_MouseEnter(object sender, EventArgs e)
		{
			Tab tab = sender as Tab;
			DockingWindow window = tab.DockingWindow;
			if (window == null)
				return;
			
			AutoHideSplit autoHideSplit = autoHideStrip.autoHideSplit;
			autoHideSplit.CloseAutoHideWindows();

			// Hovering the tab of the window already active shows it again at once, without hiding
			// and restarting the timer.
			if (autoHideSplit.ActiveWindow == window)
			{
				autoHideSplit.STATE = AutoHideState.Show;
				return;
			}

			autoHideSplit.ActiveWindow = window;
			// A different window is first hidden at once, then timer1 shows it on its next tick.
			autoHideSplit.STATE = AutoHideState.HideImmediately;
			timer1.Enabled = true;
		}

		private void tab_LostFocus(object sender, EventArgs e)
		{
			// Focus moving between the strip and the split does not hide the window.
			bool containerIsFocused = (autoHideStrip.ContainsFocus || autoHideStrip.autoHideSplit.ContainsFocus);
			if (!containerIsFocused)
				autoHideStrip.autoHideSplit.STATE = AutoHideState.Hide;
		}

		void tab_MouseDown (object sender, MouseEventArgs e)
		{
			Tab tab = sender as Tab;
			DockingWindow window = tab.DockingWindow;

			if (tab.IsWindowFocused == false)
			{
				// Focus goes back to the control that last had it inside the window, or to the tab
				// when there is none.
				if (window.LastFocusedControl != null && window.LastFocusedControl != window)
					window.LastFocusedControl.Focus();
				else
					tab.Focus();
				
				autoHideStrip.autoHideSplit.autoHidePage1.caption1.Invalidate();
			}
		}
			
		private void timer1_Tick(object sender, EventArgs e)
		{
			// The timer is one-shot: it is stopped before showing so the window is shown only once
			// per hover.
			this.timer1.Enabled = false;
			autoHideStrip.autoHideSplit.STATE = AutoHideState.Show;
		}
		
		#endregion

		internal override void AdjustBounds(int x, int y, int width, int height)
		{
			// No visible panels, nothing to do.
		}
	}
}
