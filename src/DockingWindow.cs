/*
 * A user control that serves as a dockable window, holding a docking state that starts at Hide, an
 * optional icon and the control that last lost focus. At construction it subscribes its own
 * ControlAdded, ControlRemoved and LostFocus events; each added child and its whole subtree get
 * the same handlers, and removal unsubscribes the subtree again. So focus loss anywhere below the
 * window updates LastFocusedControl. A nested designer draws an outline when there is no border,
 * and a nested collection editor offers Settings.dockingWindowControlTypes as new item types.
 * HideWindowInfo bundles a window's state, parent, bounds and docking links.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DockingWindows
{
	/// <summary>
	/// Summary description for DockingWindow.
	/// </summary>
	[Designer (typeof (DockingWindows.DockingWindow.DockingWindowDesigner))]
	public class DockingWindow : UserControl
	{
		public enum State { Floating, Dockable, TabbedDocument, AutoHide, Hide }
		private State dockingState;
		
		/// <summary>
		/// Designer class for DockingWindow.
		/// </summary>
		internal class DockingWindowDesigner : ScrollableControlDesigner
		{
			public DockingWindowDesigner()
			{
				AutoResizeHandles = true;
			}
			
			protected override void OnPaintAdornments (PaintEventArgs pe)
			{ 
				Graphics g = pe.Graphics;
				DockingWindow dockingWindow = (DockingWindow)Component;

				if (dockingWindow.BorderStyle == System.Windows.Forms.BorderStyle.None)            
				{	// "Outline" border around the whole content:
					// DrawRectangle covers width plus one pixel, so for Width 100 the outline runs
					// from column 1 to column 99, the last column of the control.
					Rectangle r = new Rectangle (1, 1, dockingWindow.Width-2, dockingWindow.Height-2); 
					g.DrawRectangle (SystemPens.ControlDarkDark, r); 
				}	

				base.OnPaintAdornments (pe); 
			}
		} // DockingWindowDesigner class

		private Icon icon;
		private bool isIconDrawInCaption = false;
		public bool IsIconDrawInCaption
		{
			get { return isIconDrawInCaption; }
			set { isIconDrawInCaption = value; }
		}

		[DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
		[EditorBrowsable (EditorBrowsableState.Always)]
		[Browsable (true)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}
		
		[EditorBrowsable (EditorBrowsableState.Always)] 
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[Editor (typeof (DockingWindow.ControlsEditor), typeof (UITypeEditor))]
		[Browsable (true)]
		public new ControlCollection Controls
		{
			get { return base.Controls; }
		}

		private System.Windows.Forms.Control lastFocusedControl = null;

		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		[Browsable (false)]
		public Control LastFocusedControl
		{
			get { return lastFocusedControl; }
		}

		/// <summary>
		/// Collection editor for Controls.
		/// </summary>
		public class ControlsEditor : CollectionEditor
		{
			/// <summary>
			/// The editor is created for the ContainerSet collection type, and CreateNewItemTypes
			/// limits new items to the types listed in Settings.
			/// </summary>
			public ControlsEditor () : base(typeof (DockingWindows.ContainerSet))
			{}

			protected override System.Type[] CreateNewItemTypes ()
			{
				return Settings.dockingWindowControlTypes;
			}
		}

		private System.ComponentModel.IContainer components;
		
		
		/// <summary>
		/// Get or set Icon.
		/// </summary>
		public Icon ICON
		{
			get { return icon; }
			set { icon = value; }
		}

		/// <summary>
		/// Property DockingState.
		/// </summary>
		internal State STATE
		{
			get { return dockingState; }
			set { dockingState = value; }
		}
	
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DockingWindow ()
		{
			// Subscribing the window itself means its own LostFocus also sets LastFocusedControl,
			// not only its descendants'.
			this.ControlAdded += new ControlEventHandler (Control_ControlAdded); 
			this.ControlRemoved += new ControlEventHandler (Control_ControlRemoved); 
			this.LostFocus += new EventHandler (Control_LostFocus); 
			
			InitializeComponent();

			// Set after InitializeComponent, so a new window always starts in the Hide state.
			dockingState = State.Hide;
		} // DockingWindow () constructor
		
		/// <summary>
		/// Method for ControlAdded event handling.
		/// </summary>
		private void Control_ControlAdded (object sender, ControlEventArgs e)
		{
			// Sender is the control whose collection gained a child; non-control senders are
			// ignored.
			Control control = sender as Control;
			if (control == null)
				return;
			
			Control childControl = e.Control;	
			if (childControl == null)
				return;	
			
			// The new child receives the same three handlers, so children added to it later are
			// handled again here, and SubscribeControlsToEvents covers the controls it already
			// holds.
			childControl.ControlAdded += new ControlEventHandler (Control_ControlAdded); 
			childControl.ControlRemoved += new ControlEventHandler (Control_ControlRemoved); 
			childControl.LostFocus += new EventHandler (Control_LostFocus); 
			SubscribeControlsToEvents (childControl.Controls);
		} // Control_ControlAdded ()

		private void SubscribeControlsToEvents (Control.ControlCollection controls)
		{
			foreach (Control item in controls)
			{
				item.ControlAdded += new ControlEventHandler (Control_ControlAdded); 
				item.ControlRemoved += new ControlEventHandler (Control_ControlRemoved); 
				item.LostFocus += new EventHandler (Control_LostFocus); 
				SubscribeControlsToEvents (item.Controls);
			}
		} // SubscribeControlsToEvents ()

		
		/// <summary>
		/// Method for ControlRemoved event handling.
		/// </summary>
		private void Control_ControlRemoved (object sender, ControlEventArgs e)
		{
			Control control = e.Control;
			// Removing with a new delegate works because delegates compare equal by target and
			// method, so this detaches the handlers added earlier.
			control.ControlAdded -= new ControlEventHandler (Control_ControlAdded); 
			control.ControlRemoved -= new ControlEventHandler (Control_ControlRemoved); 
			control.LostFocus -= new EventHandler (Control_LostFocus); 
			// Descendants of the removed control are detached too, mirroring the recursive
			// subscription.
			DisconnectControlsWithEvents (control.Controls);
		} // Control_ControlRemoved ()

		private void DisconnectControlsWithEvents (Control.ControlCollection controls)
		{
			foreach (Control item in controls)
			{
				item.ControlAdded -= new ControlEventHandler (Control_ControlAdded); 
				item.ControlRemoved -= new ControlEventHandler (Control_ControlRemoved); 
				item.LostFocus -= new EventHandler (Control_LostFocus); 
				DisconnectControlsWithEvents (item.Controls);
			}
		} // DisconnectControlsWithEvents ()

		private void Control_LostFocus (object sender, EventArgs e)
		{
			// Records whichever subscribed control raised LostFocus, including the window itself.
			lastFocusedControl = sender as Control;
		} // Control_LostFocus ()

		/// <summary>
		/// Static method to compare DockingWindows by its text values.
		/// </summary>
		public static int CompareByText (DockingWindow dw1, DockingWindow dw2)
		{
			// Culture-sensitive comparison of the two Text values; the signature matches
			// Comparison of DockingWindow, so it can be passed to a list sort.
			return String.Compare (dw1.Text, dw2.Text);
		} // CompareByText ()
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			
			base.Dispose( disposing );
		}

		#region Code added by VisualStudio .NET
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DockingWindow
			// 
			this.Name = "DockingWindow";
			this.ResumeLayout(false);
		}
		#endregion
				
		/// <summary>
		/// OnSizeChange virtual method capture.
		/// </summary>
		protected override void OnSizeChanged (EventArgs e)
		{
			// Only forwards to the base class; no layout is done here.
			base.OnSizeChanged (e);
		} // OnSizeChanged ()

		/// <summary>
		/// Property OldDockableContainer.
		/// </summary>
		private DockableContainer oldDockableContainer;

		public DockableContainer OldDockableContainer
		{
			get { return oldDockableContainer; }
			set { oldDockableContainer = value; }
		}

	} // DockingWindow class
	
	/// <summary>
	/// Summary description for HideWindowInfo.
	/// </summary>
	internal class HideWindowInfo
	{
		/// <summary>
		/// The docking state of the window when this record was made.
		/// </summary>
		public DockingWindow.State State;
		public System.Windows.Forms.Control WindowParent;
		
		/// <summary>
		/// Bounds of the window, kept together with its parent and docking links.
		/// </summary>
		public System.Drawing.Rectangle Bounds;
		
		public System.Windows.Forms.DockStyle DockToPrev;
		/// <summary>
		/// Previous container in the docking chain, paired with DockToPrev to give the side.
		/// </summary>
		public DockContainer PrevDock;	
		
		public HideWindowInfo()
		{}	
	}
}// DockingWindows
