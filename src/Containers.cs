/*
 * Keeps track of docking windows and their containers and builds the central layout from them.
 * HideContainer records hidden windows and marks each one Hide when it is stored through its own
 * Add or indexer. ContainerSet is the ordered list of DockContainers that CentralPanel owns and
 * that the designer edits. CentralPanel.Fill turns that list into a nested tree of
 * SplitContainers, where each container either wraps everything placed so far or takes the place
 * of its PrevContainer. AdjustBounds then pushes sizes down that tree. Fill and ShowDockableForm
 * rely on dockPanel, so the panel must sit inside a DockPanel first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace DockingWindows
{
	/// <summary>
	/// Maps each hidden docking window to its HideWindowInfo; only the new Add and indexer below
	/// set the window's STATE, so calls made through a Dictionary-typed reference store the entry
	/// without changing the state.
	/// </summary>
	internal class HideContainer : Dictionary<DockingWindow, HideWindowInfo>
	{
		protected DockPanel dockPanel;
		public DockPanel DockPanel
		{
			get { return dockPanel; }
			// Takes this set off the previous panel's dockingWindowParents and adds it to the new
			// one's, so at most one panel lists it; assigning null only unregisters.
			set
			{
				//to hide and right placement for controls
				if (dockPanel != null)
					dockPanel.dockingWindowParents.Remove(this);
				dockPanel = value;
				//to unhide and right placement remain windows need
				if (value != null)
					value.dockingWindowParents.Add(this);
			}
		}

		/// <summary>
		/// Hides the Dictionary member and marks the window Hide after storing it; like the base,
		/// it throws on a duplicate key, and in that case the state is left unchanged.
		/// </summary>
		new public void Add(DockingWindow key, HideWindowInfo value)
		{
			base.Add(key, value);
			key.STATE = DockingWindow.State.Hide;
		}

		new public HideWindowInfo this[DockingWindow key]
		{
			get { return base[key]; }
			set
			{
				base[key] = value;
				key.STATE = DockingWindow.State.Hide;
			}
		}
	}

	/// <summary>
	/// Lets the designer edit the collection with ContainerSetEditor; every accessor takes a lock
	/// on the collection itself, one operation at a time.
	/// </summary>
	[System.ComponentModel.Editor(typeof(ContainerSetEditor), typeof(System.Drawing.Design.UITypeEditor))] 
	public class ContainerSet : CollectionBase
	{
		public DockContainer this[int index]
		{
			get
			{
				DockContainer retVal;
				lock (this)
				{
					retVal=(DockContainer)this.List[index];
				}
				return retVal;
			}
			set
			{
				lock (this)
				{
					this.List[index] = value;
				}
			}
		}

		public int Add( DockContainer value )
		{
			int retVal;
			lock (this)
			{// This will cause an OnInsert event to fire
				retVal=this.List.Add( value ); 
			}
			return retVal;
		}

		/// <summary>
		/// Each element is added under its own lock, so other callers can run between elements and
		/// the range as a whole is not atomic.
		/// </summary>
		public void AddRange( DockContainer[] values )
		{
			for ( int i = 0; i < values.Length; i++ )
			{
				lock (this)
				{
					this.List.Add( values[i] );
				}
			}
		}

		public int IndexOf( DockContainer value )
		{
			int retVal;
			lock (this)
			{
				retVal=this.List.IndexOf( value );
			}
			return retVal;
		}

		public void Insert( int index, DockContainer value )
		{
			lock (this)
			{// This will cause an OnInsert event to fire
				this.List.Insert( index, value );
			}
		}

		// This will cause an OnRemove event to fire
		public void Remove( DockContainer value )
		{
			lock (this)
			{
				this.List.Remove( value );
			}
		}

		public bool Contains( DockContainer value )
		{
			bool retVal;
			lock (this)
			{
				retVal = this.List.Contains( value );
			}
			return retVal;
		}

		protected override void OnInsert( int index, Object value )
		{
		}

		protected override void OnRemove( int index, Object value )
		{
		}

		protected override void OnSet( int index, Object oldValue, Object newValue )
		{
		}

		/// <summary>
		/// CollectionBase calls this before each insert, set and remove; anything that is not a
		/// DockContainer, null included, is rejected with ArgumentException.
		/// </summary>
		protected override void OnValidate( Object value )
		{
			DockContainer dc = value as DockContainer;
			if ( dc == null )
			{
				throw new ArgumentException( "value must be of type DockContainer.", "value" );
			}
		}
	}

	public class ContainerSetEditor : System.ComponentModel.Design.CollectionEditor
	{
		public ContainerSetEditor()
			: base(typeof(ContainerSet))
		{
		}

		/// <summary>
		/// Lists the three container kinds the designer's add menu can create.
		/// </summary>
		protected override Type[] CreateNewItemTypes()
		{
			return new Type[] { typeof(DockableContainer), typeof(TabbedContainer), typeof(AutoHideContainer) };
		}
	}

	/// <summary>
	/// managed container for splitcontainers, contains all containers, does fill
	/// central panel
	/// </summary>
	internal class CentralPanel : UserControl
	{
		
		/// <summary>
		/// Order matters: Fill places a container only after the one named as its PrevContainer has
		/// been placed, so a container that comes before its PrevContainer loses that link.
		/// </summary>
		private ContainerSet containerSet = new ContainerSet();
		//should be a private set
		internal DockPanel dockPanel;
		//to understand which container was last focused
		internal DockContainer lastFocusedContainer;
		private System.ComponentModel.IContainer components;
		private PointersForm pointersForm = new PointersForm();
		internal PointersForm PointersForm
		{
			get { return pointersForm; }
			set { pointersForm = value; }
		}

		private AreaForm areaForm = new AreaForm();
		internal AreaForm AreaForm
		{
			get { return areaForm; }
		}
		//to give user opportunity to change something
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)] 
		public ContainerSet Items
		{
			get { return containerSet;}
		}
		//to show differnce between focused and selected and to restore layout
		internal DockContainer focusedContainer
		{
			// Scans in set order and returns the first container holding the focus, or null if
			// none does.
			get
			{
				for (int i = 0; i < containerSet.Count; i++)
				{
					if (containerSet[i].ContainsFocus) return containerSet[i];
				}
				return null;
			}
		}
		//for tabbed container (element of internal bpi mechanism to arrange bpi's sometimes)
		public TabbedContainer TabbedContainer
		{
			// Returns the first TabbedContainer in set order, or null if the set has none.
			get
			{
				for (int i = 0; i < containerSet.Count; i++)
				{
					TabbedContainer tc = containerSet[i] as TabbedContainer;
					if (tc!=null) return tc;
				}
				return null;
			}
		}



		public CentralPanel()
		{
			InitializeComponent();
			areaForm.Init(this);
		}

		/// <summary>
		/// Uses the one-child collection, so the panel can hold only a single DockContainer or
		/// SplitContainer; that is why children are cleared before a new root is added.
		/// </summary>
		protected override Control.ControlCollection CreateControlsInstance()
		{
			return new SplitContainer.ContainerCollection(this);
		}
		//fills CentralPanel using its containers
		internal void Fill()
		{
			// Does nothing until the panel's parent is a DockPanel.
			dockPanel = Parent as DockPanel;
			if (dockPanel == null) return;
			for (int i = 0; i < containerSet.Count; i++)
			{
				containerSet[i].Init();
			}
			Controls.Clear();
			List<DockContainer> done = new List<DockContainer>();

			for (int i = 0; i < containerSet.Count; i++)
			{
				DockContainer nc = containerSet[i];
				nc.CentralPanel = this;
				// A PrevContainer that has not been placed yet (earlier in the set) is dropped,
				// and the container becomes the new root.
				if (!done.Contains(nc.PrevContainer)) nc.PrevContainer = null;
				if (nc.PrevContainer == null)
				{
					// The new root's split container replaces the current root, which moves into
					// its Panel2; with containers A then B (no PrevContainer), B ends up as the
					// root and A sits inside B's Panel2.
					Control control2move2 = null;
					if (Controls.Count > 0)
					{
						control2move2 = Controls[0];
						Controls.Clear();
					}
					Controls.Add(nc.SplitContainer);
					if (control2move2 != null) nc.SplitContainer.Panel2.Controls.Add(control2move2);
				}
				else
				{
					// The control holding PrevContainer is emptied and given this container's
					// split container, and PrevContainer moves into that split container's Panel2.
					Control sp = nc.PrevContainer.Parent;
					sp.Controls.Clear();
					sp.Controls.Add(nc.SplitContainer);
					nc.SplitContainer.Panel2.Controls.Add(nc.PrevContainer);
				}
				done.Add(nc);
				DockableContainer dc = nc as DockableContainer;
				TabbedContainer tc = nc as TabbedContainer;
				if (dc != null)
				{
					// Each container must have at least one item, because its first item is
					// selected as the checked page.
					dc.Fill();
					dc.CheckedPage = dc.Items[0];
				}
				else if (tc != null)
				{
					tc.Fill();
					tc.CheckedPage = tc.Items[0];
				}
			}
		}
		//adjusts containers and splitcontainers' boundings, supposed to be called
		//from DockPanel to adjust central boundings
		public void AdjustBounds()
		{
			AdjustBounds(Left, Top, Width, Height);
		}

		public void AdjustBounds(int x, int y, int width, int height)
		{
			// Ignores negative sizes and does nothing unless the panel's single child is a
			// SplitContainer; that child is laid out at 0,0 to fill the panel.
			if (width < 0 || height < 0) return;
			if (this.Controls.Count != 1) return;
			SplitContainer sc = Controls[0] as SplitContainer;
			if (sc == null) return;
			Bounds = new Rectangle(x, y, width, height);
			sc.SuspendLayout();
			sc.AdjustBounds(0, 0, width, height);
			sc.ResumeLayout(false);
		}

		//dynamic window making
		internal void ShowDockableForm(DockingWindow window, Rectangle bounds)
		{
			// Taking the window out of the hide set before wrapping it in a new DockableContainer
			// stops it from being listed as hidden while it is shown in its own form, owned by
			// this panel.
			dockPanel.hideContainer.Remove(window);
			DockableContainer dc = new DockableContainer();
			dc.Items.Add(window);
			Items.Add(dc);
			dc.CentralPanel = this;
			DockableForm df = dc.ThisForm;
			df.DockableContainer = dc;
			df.Bounds = bounds;
			df.Show(this);
		}

		public void AddContainer(DockContainer dc, bool newarrange)
		{
			// With newarrange the container is added to the existing tree in place; otherwise
			// every container reloads its old docking and the whole tree is rebuilt by Fill.
			if (newarrange)
			{
			SuspendLayout();
			dc.CentralPanel = this;
				if (dc.PrevContainer == null)
				{
					Control control2move2 = null;
					if (Controls.Count > 0)
					{
						control2move2 = Controls[0];
						Controls.Clear();
					}
					Controls.Add(dc.SplitContainer);
					if (control2move2 != null) dc.SplitContainer.Panel2.Controls.Add(control2move2);
				}
				else if (containerSet.Contains(dc.PrevContainer))
				{
					// Only runs when PrevContainer is in the set; if it is not, dc is recorded but
					// not placed in the tree.
					Control c = dc.PrevContainer.Parent;
					c.Controls.Clear();
					dc.SplitContainer.Panel2.Controls.Add(dc.PrevContainer);
					c.Controls.Add(dc.SplitContainer);
				}
				ResumeLayout(false);
				// Removing and then adding again moves dc to the end, so a later Fill places it
				// after its PrevContainer.
				if (containerSet.Contains(dc))
					containerSet.Remove(dc);
				containerSet.Add(dc);
			}
			else 
			{
				for (int i = 0; i < containerSet.Count; i++) containerSet[i].LoadOldDocking();
				Fill();
			}
			// Both paths finish by filling dc, selecting its first page and laying out the whole
			// tree again.
			dc.Fill();
			dc.CheckedPage = dc.Items[0];
			AdjustBounds();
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
			this.SuspendLayout();
			// 
			// CentralPanel
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.MinimumSize = new Size(200, 200);
			this.Name = "CentralPanel";
			this.Size = new Size(200, 200);
			this.ResumeLayout(false);
		}
	}
}
