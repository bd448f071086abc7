/*
 * A borderless, see-through form with no taskbar button, tinted blue, that places itself over one
 * side strip of a panel. Init stores the CentralPanel. AdjustBounds then reads that panel's
 * PointersForm, takes its ActivePointer and MouseContainer, and sets the form's screen bounds to
 * the matching strip. Plain pointers use the central panel and the *_Center pointers use the mouse
 * container's parent; in both cases the strip is Settings.panel1Part of the width or height.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DockingWindows
{
	internal class AreaForm : Form
	{
		private System.ComponentModel.IContainer components;
		private CentralPanel centralPanel;

		#region Dispose and InitializeComponent
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AreaForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(48, 107, 196);
			this.ClientSize = new System.Drawing.Size(0, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "AreaForm";
			this.Opacity = 0.39;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "AreaForm";
			this.ResumeLayout(false);
		}
		#endregion
		
		public AreaForm()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Init must run before AdjustBounds, which dereferences centralPanel without a null check.
		/// </summary>
		public void Init(CentralPanel centralpanel)
		{
			this.centralPanel = centralpanel;
		}
		
		public void AdjustBounds()
		{
			Rectangle rectBounds = Rectangle.Empty;
			DockContainer dCont = centralPanel.PointersForm.MouseContainer;
			Rectangle centralPanelRect = centralPanel.RectangleToScreen(centralPanel.DisplayRectangle); //in screen coordinates
			// With an 800x600 panel and a panel1Part of 0.25, w1 = 200 and h1 = 150, so Left
			// covers X..X+200 at full height and Right starts at Right-200.
			int w1 = (int)(centralPanelRect.Width * Settings.panel1Part);
			int h1 = (int)(centralPanelRect.Height * Settings.panel1Part);
			Rectangle dContRect = Rectangle.Empty;
			// With no mouse container, dContRect stays Empty, so w2 and h2 are 0 and every
			// *_Center case yields a zero-size rectangle at the screen origin.
			if (centralPanel.PointersForm.MouseContainer != null)
				dContRect = dCont.Parent.RectangleToScreen(dCont.Parent.ClientRectangle);
			int w2 = (int)(dContRect.Width * Settings.panel1Part);
			int h2 = (int)(dContRect.Height * Settings.panel1Part);
			// Any pointer value not listed leaves rectBounds Empty, which shrinks the form to
			// nothing at the origin.
			switch (this.centralPanel.PointersForm.ActivePointer)
			{
				case PointersForm.DockPointer.Left:
					rectBounds = new Rectangle(centralPanelRect.X, centralPanelRect.Y, w1, centralPanelRect.Height);
					break;
				case PointersForm.DockPointer.Right:
					rectBounds = new Rectangle(centralPanelRect.Right - w1, centralPanelRect.Y, w1, centralPanelRect.Height);
					break;
				case PointersForm.DockPointer.Up:
					rectBounds = new Rectangle(centralPanelRect.X, centralPanelRect.Y, centralPanelRect.Width, h1);
					break;
				case PointersForm.DockPointer.Down:
					rectBounds = new Rectangle(centralPanelRect.X, centralPanelRect.Bottom - h1, centralPanelRect.Width, h1);
					break;
				case PointersForm.DockPointer.Left_Center:
					rectBounds = new Rectangle(dContRect.X, dContRect.Y, w2, dContRect.Height);
					break;
				case PointersForm.DockPointer.Right_Center:
					rectBounds = new Rectangle(dContRect.Right - w2, dContRect.Y, w2, dContRect.Height);
					break;
				case PointersForm.DockPointer.Up_Center:
					rectBounds = new Rectangle(dContRect.X, dContRect.Y, dContRect.Width, h2);
					break;
				case PointersForm.DockPointer.Down_Center:
					rectBounds = new Rectangle(dContRect.X, dContRect.Bottom - h2, dContRect.Width, h2);
					break;
			}
			// Bounds is assigned only when the target differs from the current bounds.
			if (this.Bounds != rectBounds)
				this.Bounds = rectBounds;
		}
	}
}
