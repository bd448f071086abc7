/*
 * Draws a tab for a DockingWindow along one edge, using its text and icon. The constructor turns
 * Fill and None into Top and rotates the icon for Left and Right. It then sizes the tab, and that
 * raises OnSizeChanged. OnSizeChanged forces the tab to 20 pixels thick and at least MinLength
 * long. It mirrors or transposes the shared static wing outline into leftWing and rightWing for
 * that edge and clips the control to them with CalculateRegion. OnPaint draws the background, icon
 * and trimmed text, then outlines the same wings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DockingWindows
{
	class Tab : Control
	{

		#region fields
		/// <summary>
		/// Bound used by every loop over wingPoints, leftWing and rightWing, so all three arrays
		/// must have exactly this many points.
		/// </summary>
		private const int pointsCountInWing = 21;
		
		private DockingWindow dockingWindow;
		private Icon icon;
		private DockStyle dockStyle;
		private bool isChecked;
		#endregion

		#region static fields
		public static int WingLength = 13;
		/// <summary>
		/// Minimum length along the docking edge that OnSizeChanged enforces.
		/// </summary>
		public static int MinLength = 41;
		private static Point[] wingPoints;
		private static StringFormat TextFormat;
		private static StringFormat VerticalTextFormat;
		#endregion

		public bool Checked
		{
			get { return this.isChecked; }
			set
			{
				this.isChecked = value;
				if (value)
					this.BackColor = SystemColors.ButtonHighlight;
				else
					this.BackColor = SystemColors.Control;
			}
		}
		public DockingWindow DockingWindow
		{
			get { return this.dockingWindow; }
		}
		/// <summary>
		/// True if the tab or any control inside its window has focus.
		/// </summary>
		public bool IsWindowFocused
		{
			get { return this.Focused || this.dockingWindow.ContainsFocus; }
		}

		//specify the shape of wings and text format
		static Tab()
		{
			TextFormat = new StringFormat(StringFormatFlags.LineLimit);
			TextFormat.Alignment = StringAlignment.Near;
			TextFormat.LineAlignment = StringAlignment.Center;
			TextFormat.Trimming = StringTrimming.EllipsisCharacter;
			VerticalTextFormat = new StringFormat(TextFormat);
			VerticalTextFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
			// Each point is one row further from the edge. The last point, (13,19), is where a
			// wing meets the tab's far side.
			Point[] points = new Point[pointsCountInWing];
			points[0] = new Point(0, 0);
			points[1] = new Point(1, 1);
			points[2] = new Point(1, 2);
			points[3] = new Point(2, 3);
			points[4] = new Point(2, 4);
			points[5] = new Point(3, 5);
			points[6] = new Point(3, 6);
			points[7] = new Point(4, 7);
			points[8] = new Point(4, 8);
			points[9] = new Point(5, 9);
			points[10] = new Point(5, 10);
			points[11] = new Point(6, 11);
			points[12] = new Point(6, 12);
			points[13] = new Point(7, 13);
			points[14] = new Point(7, 14);
			points[15] = new Point(8, 15);
			points[16] = new Point(9, 16);
			points[17] = new Point(10, 17);
			points[18] = new Point(11, 18);
			points[19] = new Point(12, 18);
			points[20] = new Point(13, 19);
			wingPoints = points;
		}

		/// <summary>
		/// Fill and None become Top so every later switch meets one of the four edge styles.
		/// </summary>
		public Tab(DockingWindow page, DockStyle dockstyle)
		{
			this.dockingWindow = page;
			this.Name = page.Text + "Tab";
			this.Text = page.Text;
			this.icon = page.ICON;
			if (dockstyle == DockStyle.Fill || dockstyle == DockStyle.None)
				dockstyle = DockStyle.Top;
			if (dockstyle == DockStyle.Left || dockstyle == DockStyle.Right)
				this.icon = RotateFlipIcon(this.icon, RotateFlipType.Rotate90FlipNone);
			this.dockStyle = dockstyle;
			// Setting Size here raises OnSizeChanged, which fills the wing arrays and sets the
			// Region.
			this.MakeMaxSize();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graph = e.Graphics;
			// With visual styles on, an unchecked tab gets a button face drawn one pixel past each
			// side, so its border falls outside the control. A checked tab shows only its
			// BackColor.
			if (!this.isChecked && Application.RenderWithVisualStyles)
				ControlPaint.DrawButton(graph, -1, -1, this.Width + 2, this.Height + 2, ButtonState.All);
			// The icon sits 10 pixels along the tab, clear of the slanted wing, and 1 or 3 pixels
			// across depending on which edge it hangs from.
			if (this.icon != null)
				switch (this.dockStyle)
				{
					case DockStyle.Top:
						graph.DrawIcon(this.icon, 10, 1);
						break;
					case DockStyle.Bottom:
						graph.DrawIcon(this.icon, 10, 3);
						break;
					case DockStyle.Left:
						graph.DrawIcon(this.icon, 1, 10);
						break;
					case DockStyle.Right:
						graph.DrawIcon(this.icon, 3, 10);
						break;
				}
			switch (this.dockStyle)
			{
				case DockStyle.Top:
				case DockStyle.Bottom:
					// Text starts 27 pixels in, past the wing and icon. It is skipped when the
					// font is taller than the 18 usable pixels.
					RectangleF rectF = new RectangleF(27, 0, this.Width - 28, this.Height - 2);
					if (this.Font.Height <= rectF.Height)
						graph.DrawString(Text, this.Font, SystemBrushes.ControlText, rectF, TextFormat);
					break;
				case DockStyle.Left:
				case DockStyle.Right:
					RectangleF vRectF = new RectangleF(0, 27, this.Width - 2, this.Height - 28);
					if (this.Font.Height <= vRectF.Height)
						graph.DrawString(Text, this.Font, SystemBrushes.ControlText, vRectF, VerticalTextFormat);
					break;
			}
			// The two curves trace the slanted sides, and the line joins their last points to
			// close the far side.
			graph.DrawCurve(SystemPens.GrayText, this.leftWing);
			graph.DrawCurve(SystemPens.GrayText, this.rightWing);
			graph.DrawLine(SystemPens.GrayText, this.leftWing[Tab.pointsCountInWing - 1],
															this.rightWing[Tab.pointsCountInWing - 1]);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			switch (this.dockStyle)
			{
				case DockStyle.Top:
				case DockStyle.Bottom:
					// Each correction returns at once because the assignment raises OnSizeChanged
					// again. The nested call rebuilds the wings at the final size. For example, a
					// Top tab resized to 30x15 first gets Height 20, then Width 41.
					if (this.Height != 20)
					{
						this.Height = 20;
						return;
					}
					if (this.Width < Tab.MinLength)
					{
						this.Width = Tab.MinLength;
						return;
					}
					break;
				case DockStyle.Left:
				case DockStyle.Right:
					if (this.Width != 20)
					{
						this.Width = 20;
						return;
					}
					if (this.Height < Tab.MinLength)
					{
						this.Height = Tab.MinLength;
						return;
					}
					break;
			}
			// Top uses the table as is from the top-left and mirrored in X from the top-right.
			// Bottom also flips Y. Left and Right swap X and Y. For a Top tab 60 wide,
			// leftWing[20] = (13,19) and rightWing[20] = (59-13,19) = (46,19).
			Point locoffs = Point.Empty;
			switch (this.dockStyle)
			{
				case DockStyle.Top:
					locoffs = new Point(0, 0);
					for (int i = 0; i < pointsCountInWing; i++)
						this.leftWing[i] = new Point(locoffs.X + wingPoints[i].X, locoffs.Y + wingPoints[i].Y);
					locoffs = new Point(this.ClientRectangle.Right - 1, 0);
					for (int i = 0; i < pointsCountInWing; i++)
						this.rightWing[i] = new Point(locoffs.X - wingPoints[i].X, locoffs.Y + wingPoints[i].Y);
					break;
				case DockStyle.Bottom:
					locoffs = new Point(0, this.ClientRectangle.Bottom - 1);
					for (int i = 0; i < pointsCountInWing; i++)
						this.leftWing[i] = new Point(locoffs.X + wingPoints[i].X, locoffs.Y - wingPoints[i].Y);
					locoffs = new Point(this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom - 1);
					for (int i = 0; i < pointsCountInWing; i++)
						this.rightWing[i] = new Point(locoffs.X - wingPoints[i].X, locoffs.Y - wingPoints[i].Y);
					break;
				case DockStyle.Left:
					locoffs = new Point(0, 0);
					for (int i = 0; i < pointsCountInWing; i++)
						this.leftWing[i] = new Point(locoffs.X + wingPoints[i].Y, locoffs.Y + wingPoints[i].X);
					locoffs = new Point(0, this.ClientRectangle.Bottom - 1);
					for (int i = 0; i < pointsCountInWing; i++)
						this.rightWing[i] = new Point(locoffs.X + wingPoints[i].Y, locoffs.Y - wingPoints[i].X);
					break;
				case DockStyle.Right:
					locoffs = new Point(this.ClientRectangle.Right - 1, 0);
					for (int i = 0; i < pointsCountInWing; i++)
						this.leftWing[i] = new Point(locoffs.X - wingPoints[i].Y, locoffs.Y + wingPoints[i].X);
					locoffs = new Point(this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom - 1);
					for (int i = 0; i < pointsCountInWing; i++)
						this.rightWing[i] = new Point(locoffs.X - wingPoints[i].Y, locoffs.Y - wingPoints[i].X);
					break;
			}
			// Pixels outside the wings become transparent and ignore input.
			this.Region = this.CalculateRegion(Point.Empty);
		}
		
		public void MakeMaxSize()
		{
			// The label is not given this tab's Font, so the width is measured in the label's own
			// font. The extra 39 pixels make room for the wings and icon.
			Label labelSize = new Label();
			labelSize.Text = this.dockingWindow.Text;
			Size TxtSize = labelSize.PreferredSize;
			switch (this.dockStyle)
			{
				case DockStyle.Top:
				case DockStyle.Bottom:
					this.Size = new Size(39 + TxtSize.Width, 20);
					break;
				case DockStyle.Left:
				case DockStyle.Right:
					this.Size = new Size(20, 39 + TxtSize.Width);
					break;
			}
		}

		/// <summary>
		/// For each i, unions the rectangle spanning leftWing[i] to rightWing[i], shifted by
		/// location. Top and Bottom pairs share a Y and give one-pixel rows; Left and Right pairs
		/// share an X and give one-pixel columns. For a Top tab 60 wide, i = 0 gives (0,0,60,1) and
		/// i = 20 gives (13,19,34,1).
		/// </summary>
		public Region CalculateRegion(Point location)
		{
			Region rgn = new Region(Rectangle.Empty);
			int locX = location.X;
			int locY = location.Y;
			switch (this.dockStyle)
			{
				case DockStyle.Top:
					for (int i = 0; i < pointsCountInWing; i++)
						rgn.Union(new Rectangle(
										this.leftWing[i].X + locX,
										this.leftWing[i].Y + locY,
										this.rightWing[i].X - this.leftWing[i].X + 1,
										this.rightWing[i].Y - this.leftWing[i].Y + 1
										));
					break;
				case DockStyle.Bottom:
					for (int i = 0; i < pointsCountInWing; i++)
						rgn.Union(new Rectangle(
										this.leftWing[i].X + locX,
										this.leftWing[i].Y + locY,
										this.rightWing[i].X - this.leftWing[i].X + 1,
										this.rightWing[i].Y - this.leftWing[i].Y + 1
										));
					break;
				case DockStyle.Left:
					for (int i = 0; i < pointsCountInWing; i++)
						rgn.Union(new Rectangle(
										this.leftWing[i].X + locX,
										this.leftWing[i].Y + locY,
										this.rightWing[i].X - this.leftWing[i].X + 1,
										this.rightWing[i].Y - this.leftWing[i].Y + 1
										));
					break;
				case DockStyle.Right:
					for (int i = 0; i < pointsCountInWing; i++)
						rgn.Union(new Rectangle(
										this.leftWing[i].X + locX,
										this.leftWing[i].Y + locY,
										this.rightWing[i].X - this.leftWing[i].X + 1,
										this.rightWing[i].Y - this.leftWing[i].Y + 1
										));
					break;
			}
			return rgn;
		}

		private static Icon RotateFlipIcon(Icon icon, RotateFlipType type)
		{
			// A null icon passes through unchanged, so a window without an icon still gets a tab.
			if (icon == null) return null;
			Bitmap bmp = icon.ToBitmap();
			bmp.RotateFlip(type);
			// Returns a new Icon built from the rotated bitmap's handle.
			return Icon.FromHandle(bmp.GetHicon());
		}

		/// <summary>
		/// Per-tab wing outlines, filled by OnSizeChanged. Field initializers create them before
		/// any size change, so each point is (0,0) until the first fill.
		/// </summary>
		private Point[] leftWing = new Point[pointsCountInWing];
		private Point[] rightWing = new Point[pointsCountInWing];

	}
}
