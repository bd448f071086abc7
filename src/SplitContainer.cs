/*
 * Lays out a two-pane split by hand: panel1 holds a docked container, panel2 holds the rest of the
 * tree, and a 4-pixel splitter sits between them. AdjustBounds works out the three rectangles from
 * panel1's share of the size, hands them to each SplitPanel, and each panel passes its size on to
 * its one child, which is either a nested SplitContainer or a DockContainer. The panelsAdjusting
 * flag stops SplitPanel.OnSizeChanged from reacting to sizes that AdjustBounds sets itself. When a
 * size changes from outside, such as a splitter drag, the panel lays out its child again and
 * updates its stored share. ContainerCollection limits each holder to one child.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DockingWindows
{
	/// <summary>
	///unmanaged container which contains this.Panel1, this.Panel2, this.Splitter
	/// does adjust bounds of childs (except CentralPanel)
	/// </summary>
	internal class SplitContainer : ContainerControl
	{
		private Splitter splitter1;
		private SplitPanel panel1;
		private SplitPanel panel2;

		/// <summary>
		/// The side of the previous content that panel1 sits on; None and Fill are handled the same
		/// as Left.
		/// </summary>
		private DockStyle dockToPrev;
		public DockStyle DockToPrev
		{
			get { return dockToPrev; }
			set
			{
				dockToPrev = value;
				SuspendLayout();
				switch (value)
				{
					case DockStyle.None:
					case DockStyle.Left:
					case DockStyle.Fill:
						panel1.Dock = DockStyle.Left;
						splitter1.Dock = DockStyle.Left;
						splitter1.Cursor = Settings.SplithCursor;
						panel2.Dock = DockStyle.Fill;
						break;
					case DockStyle.Right:
						panel1.Dock = DockStyle.Right;
						splitter1.Dock = DockStyle.Right;
						splitter1.Cursor = Settings.SplithCursor;
						panel2.Dock = DockStyle.Fill;
						break;
					case DockStyle.Top:
						panel1.Dock = DockStyle.Top;
						splitter1.Dock = DockStyle.Top;
						splitter1.Cursor = Settings.SplitvCursor;
						panel2.Dock = DockStyle.Fill;
						break;
					case DockStyle.Bottom:
						panel1.Dock = DockStyle.Bottom;
						splitter1.Dock = DockStyle.Bottom;
						splitter1.Cursor = Settings.SplitvCursor;
						panel2.Dock = DockStyle.Fill;
						break;
				}
				ResumeLayout(false);
			}
		}
		/// <summary>
		/// Only the first share used; once panel2 has a non-zero share, AdjustBounds uses panel1's
		/// stored PartOfParent instead.
		/// </summary>
		private double panel1Part;
		public double Panel1Part
		{
			get { return panel1Part; }
			set { panel1Part = value; }
		}
		public SplitPanel Panel1
		{
			get { return panel1; }
		}
		public SplitPanel Panel2
		{
			get { return panel2; }
		}

		public bool SplitterEnabled
		{
			get { return splitter1.Enabled; }
			set { splitter1.Enabled = value; }
		}

		public SplitContainer()
		{
			InitializeComponent();
			DockToPrev = DockStyle.Left;
			panel1Part = Settings.panel1Part;
		}

		private void InitializeComponent()
		{
			this.splitter1 = new Splitter();
			this.panel1 = new SplitPanel();
			this.panel2 = new SplitPanel();
			this.SuspendLayout();
			// 
			// splitter1
			// 
			this.splitter1.Location = new Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new Size(3, 0);
			this.splitter1.TabIndex = 0;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Location = new Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.TabIndex = 0;

			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.ResumeLayout(false);
		}

		//container bounds adjusters
		public void AdjustBounds()
		{
			AdjustBounds(Left, Top, Width, Height);
		}

		/// <summary>
		/// True while AdjustBounds is setting panel sizes, so OnSizeChanged does not run the layout
		/// again or overwrite the shares.
		/// </summary>
		private bool panelsAdjusting;

		public void AdjustBounds(int x, int y, int width, int height)
		{
			if (width < 0 || height < 0) return;
			panelsAdjusting = true;
			Bounds = new Rectangle(x, y, width, height);
			Rectangle p1r = Rectangle.Empty;
			// Panel2 is shown only when it holds exactly one control; otherwise panel1 takes the
			// whole area.
			if (panel2.Controls.Count == 1)
			{
				double _panel1Part = panel1Part;
				if(panel2.PartOfParent!=0)
				{
					_panel1Part = panel1.PartOfParent;
				}
				splitter1.Visible = true;
				panel2.Visible = true;
				Rectangle p2r = Rectangle.Empty;
				if (dockToPrev == DockStyle.Top)
				{
					// Example for Left with a 0.25 share and width 400: panel1 is 98 wide, the
					// splitter spans x 98 to 101, and panel2 starts at 102 with width 298; the
					// same arithmetic runs vertically for Top.
					int panel1Height = (int)(_panel1Part * height) - 2;
					p1r = new Rectangle(0, 0, width, panel1Height);
					splitter1.Bounds = new Rectangle(0, panel1Height, width, 4);
					p2r = new Rectangle(0, panel1Height + 4, width, height - panel1Height - 4);
				}
				else if (dockToPrev == DockStyle.Bottom)
				{
					int panel1Height = (int)(_panel1Part * height) - 2;
					// Panel1 is pinned to the bottom edge and the splitter sits 4 pixels above it;
					// Right mirrors this horizontally.
					p1r = new Rectangle(0, height - panel1Height, width, panel1Height);
					splitter1.Bounds = new Rectangle(0, height - panel1Height - 4, width, 4);
					p2r = new Rectangle(0, 0, width, height - panel1Height - 4);
				}
				else if (dockToPrev == DockStyle.Right)
				{
					int panel1Width = (int)(_panel1Part * width) - 2;
					p1r = new Rectangle(width - panel1Width, 0, panel1Width, height);
					splitter1.Bounds = new Rectangle(width - panel1Width - 4, 0, 4, height);
					p2r = new Rectangle(0, 0, width - panel1Width - 4, height);
				}
				else
				{
					int panel1Width = (int)(_panel1Part * width) - 2;
					p1r = new Rectangle(0, 0, panel1Width, height);
					splitter1.Bounds = new Rectangle(panel1Width, 0, 4, height);
					p2r = new Rectangle(panel1Width + 4, 0, width - panel1Width - 4, height);
				}
				panel2.AdjustBounds(p2r.X, p2r.Y, p2r.Width, p2r.Height);
				// Adding back 2 undoes the minus 2 above, so the shares come out the same: in the
				// Left example, (98+2)/400 = 0.25 and (298+2)/400 = 0.75.
				if (dockToPrev == DockStyle.Top || dockToPrev == DockStyle.Bottom)
				{
					panel1.PartOfParent = (double)(p1r.Height + 2) / height;
					panel2.PartOfParent = (double)(p2r.Height + 2) / height;
				}
				else
				{
					panel1.PartOfParent = (double)(p1r.Width + 2) / width;
					panel2.PartOfParent = (double)(p2r.Width + 2) / width;
				}
			}
			else
			{
				splitter1.Visible = false;
				panel2.Visible = false;					
				// A zero ratio marks panel2 as unused. This is the test used above and in
				// OnSizeChanged.
				panel2.PartOfParent = 0;
				p1r = new Rectangle(0, 0, width, height);
			}
			panel1.AdjustBounds(p1r.X, p1r.Y, p1r.Width, p1r.Height);
			panel1.SendToBack();
			panel2.BringToFront();
			panelsAdjusting = false;
		}

		/// <summary>
		/// Child panel for SplitContainer
		/// </summary>
		public class SplitPanel : Panel
		{
			/// <summary>
			/// The panel's share of the parent split along the split axis; 0 on panel2 means panel2
			/// is unused.
			/// </summary>
			private double partOfParent;
			public double PartOfParent
			{
				get { return partOfParent; }
				set { partOfParent = value; }
			}

			public SplitPanel()
			{
				Size = Size.Empty;
			}

			protected override Control.ControlCollection CreateControlsInstance()
			{
				return new ContainerCollection(this);
			}

			protected override void OnSizeChanged(System.EventArgs e)
			{
				base.OnSizeChanged(e);
				SplitContainer sc = Parent as SplitContainer;
				// Runs only for sizes set from outside AdjustBounds; the share is updated along
				// the axis that DockToPrev selects, and a 0 share is left alone so an unused
				// panel2 stays marked unused.
				if (sc != null && !sc.panelsAdjusting)
				{
					AdjustBounds();
					if (PartOfParent != 0)
					{
						if (sc.dockToPrev == DockStyle.Top || sc.dockToPrev == DockStyle.Bottom)
						{
							PartOfParent = (double)(Height + 2) / sc.Height;
						}
						else
						{
							PartOfParent = (double)(Width + 2) / sc.Width;
						}
					}
				}
			}

			//container bounds adjusters
			public void AdjustBounds()
			{
				AdjustBounds(Left, Top, Width, Height);
			}

			public void AdjustBounds(int x, int y, int width, int height)
			{
				if (width < 0 || height < 0) return;
				// With no child, or more than one, the panel is not moved at all; its single child
				// is laid out at 0,0 with the panel's size.
				if (Controls.Count != 1) return;
				Control control = Controls[0];
				SplitContainer sc = control as SplitContainer;
				Bounds = new Rectangle(x, y, width, height);
				if (sc != null)
				{
					sc.SuspendLayout();
					sc.AdjustBounds(0, 0, width, height);
					sc.ResumeLayout(false);
				}
				else
				{
					DockContainer dc = control as DockContainer;
					if (dc != null)
					{
						dc.AdjustBounds(0, 0, width, height);
					}
				}
			}
		}

		public class ContainerCollection : Control.ControlCollection
		{
			public ContainerCollection(Control owner)
				: base(owner)
			{
			}

			public override void Add(Control value)
			{
				DockContainer dc = value as DockContainer;
				// Accepts any DockContainer subclass but only the exact SplitContainer type, and
				// refuses a second child, so callers must clear the collection first.
				if (dc == null && value.GetType() != typeof(SplitContainer))
				{
					throw new System.ArgumentException("value must be of type DockContainer or SplitContainer.", "value");
				}
				if (Count > 0)
				{
					throw new System.InvalidOperationException("Collection cannot have Count > 1");
				}
				base.Add(value);
			}

			public override void AddRange(Control[] controls)
			{
				foreach (Control control in controls)
				{
					DockContainer dc = control as DockContainer;
					if (dc == null && control.GetType() != typeof(SplitContainer))
					{
						throw new System.ArgumentException("value must be of type array of DockContainer or SplitContainer.", "controls");
					}
				}
				// All types are checked first; the call then fails if a child already exists or
				// more than one control is given.
				if (Count > 0 || controls.Length > 1)
				{
					throw new System.InvalidOperationException("Collection cannot have Count > 1");
				}
				base.AddRange(controls);
			}
		}
	}
}
