/*
 * Abstract base for containers that hold docking windows inside a split layout. Each instance owns
 * a SplitContainer and puts itself in its Panel1 when constructed; Init empties both panels and
 * re-adds itself unless it is an AutoHideContainer. Containers link through PrevContainer, with
 * the side stored as the split container's DockToPrev. SaveDocking and LoadOldDocking snapshot and
 * restore these two values. Setting CentralPanel moves the container between panels'
 * dockingWindowParents lists.
 */
using System;

namespace DockingWindows
{
	/// <summary>
	/// Abstract class for class DockableContainer and TabbedDocument.
	/// </summary>
	public abstract class DockContainer : System.Windows.Forms.UserControl
	{
		internal CentralPanel centralPanel = null;

		protected DockContainer prevContainer = null;
		private DockContainer oldPrevDock;
		private System.Windows.Forms.DockStyle oldDockToPrev;

		protected DockingWindows.WindowSet windowSet = new WindowSet();
		
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Content)]
		public WindowSet Items
		{ 
			get{ return windowSet; }
		}
		
		internal SplitContainer splitContainer = new SplitContainer();
		
		public abstract void AddWindow (DockingWindow window);
		internal abstract DockingWindow CheckedPage
		{
			get;
			set;
		}

		internal abstract void Fill ();
		internal abstract void AdjustBounds (int x, int y, int width, int height);

		internal CentralPanel CentralPanel
		{
			get
			{ 
				return centralPanel;
			}
			set
			{ 
				// Removing from the old panel's list first means reassignment does not leave the
				// container listed under both panels.
				if (centralPanel != null)
					centralPanel.dockPanel.dockingWindowParents.Remove (this);
				centralPanel = value;
				if (value != null)
					value.dockPanel.dockingWindowParents.Add (this);
			}
		}
		
		public DockContainer PrevContainer
		{
			get { return prevContainer; }
			set { prevContainer = value; }
		}

		public System.Windows.Forms.DockStyle DockToPrev
		{
			get { return splitContainer.DockToPrev; }
			set { splitContainer.DockToPrev = value; }
		}
		
		public System.Windows.Forms.DockStyle DockToPanel
		{
			get
			{ 
				if (PrevContainer == null)
					return DockToPrev;
				else
				{
					System.Windows.Forms.DockStyle dockToPrev = DockToPrev;
                    // Example: for chain A to B to C, where C has no PrevContainer, A starts with
                    // its own side, takes B's side, and stops at C, returning B's side. If A links
                    // straight to C, A's own side is returned.
                    for (DockContainer dockContainer = PrevContainer; dockContainer.PrevContainer != null; dockContainer = dockContainer.PrevContainer)
						dockToPrev = dockContainer.DockToPrev;
						
					return dockToPrev;
				}
			}
		}

		internal SplitContainer SplitContainer
		{
			get { return splitContainer; }
		}

		public double Panel1Part 
		{ 
			get { return splitContainer.Panel1Part; }
			set { splitContainer.Panel1Part = value; }
		}
		
		public DockContainer()
		{
			splitContainer.Panel1.Controls.Add (this);
		}

		public void Init()
		{
			// Both panels' shares are reset to zero before the panels are emptied.
			splitContainer.Panel1.PartOfParent = 0;
			splitContainer.Panel2.PartOfParent = 0;

			splitContainer.Panel1.Controls.Clear ();
			splitContainer.Panel2.Controls.Clear ();
			
			AutoHideContainer ahContainer = this as AutoHideContainer;
			if (ahContainer == null)
				splitContainer.Panel1.Controls.Add (this);	
		}
		
		internal void AdjustBounds ()
		{
			AdjustBounds (Left, Top, Width, Height);
		}

		public void SaveDocking ()
		{
			oldPrevDock = prevContainer;
			oldDockToPrev = DockToPrev;
		}
		
		public void LoadOldDocking ()
		{
			prevContainer = oldPrevDock;
			// The split container's setter runs only when the restored side actually differs.
			if (DockToPrev != oldDockToPrev)
				DockToPrev = oldDockToPrev;
		}
		
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			// Invalidate followed by Update repaints at once instead of waiting for the next paint
			// message.
			splitContainer.Text = Text + "SplitContainer";
			Invalidate ();
			Update ();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			Invalidate ();
			Update ();
		}
				
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			Invalidate ();
			Update ();
		}
	}
}
