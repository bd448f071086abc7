/*
 * Hosts docking windows and one caption bar, and lays out whichever window its parent reports as
 * active. The replaced control collection accepts only DockingWindow or Caption children. OnLoad
 * finds the parent AutoHideSplit, and OnSizeChanged then uses that parent's ActiveWindow and
 * DockToPanel to place the window and the caption. A resize with isSplitterMoving set makes the
 * window fill the page below the caption and clears the flag, so the flag must be set before the
 * size change it is meant for.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DockingWindows
{
	/// <summary>
	/// CLass provides page to place DockingWindows.
	/// </summary>
	internal class AutoHidePage : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
        internal AutoHideSplit autoHideSplit;
        /// <summary>
        /// Consumed only by an OnSizeChanged that reaches layout; if autoHideSplit or its active
        /// window is null, the flag stays set for a later resize.
        /// </summary>
        internal bool isSplitterMoving = false;
		internal Caption caption1;
		

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null) )
			{
				components.Dispose();
			}
			
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AutoHidePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AutoHidePage";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Standart constructor.
		/// </summary>
		public AutoHidePage()
		{
			InitializeComponent();
			
			// Added after InitializeComponent, so the Add goes through DockingWindowCollection,
			// which accepts Caption.
			caption1 = new Caption (true, this);
			caption1.Location = new System.Drawing.Point(0, 0);
			caption1.Name = "caption1";
			caption1.Size = new System.Drawing.Size(150, 17);
			caption1.TabIndex = 0;
			caption1.Text = "caption1";
			this.Controls.Add (caption1);
		}
		/// <summary>
		/// Replacing the collection puts the type check on every Controls.Add and Controls.AddRange
		/// made on this page.
		/// </summary>
		protected override System.Windows.Forms.Control.ControlCollection CreateControlsInstance()
		{
			return new DockingWindowCollection(this);
		}

		public class DockingWindowCollection : Control.ControlCollection
		{
			public DockingWindowCollection(Control owner) : base(owner)
			{
			}
			
			public override void Add(Control value)
			{
				// Subclasses of DockingWindow are accepted as well.
				if (!(value is DockingWindow) &&
					!(value is Caption))
				{
					// Thrown before base.Add, so a rejected control is never added.
					throw new ArgumentException ("value must be of type DockingWindow or Caption.", "value");
				}
			
				base.Add (value);
			}
			
			public override void AddRange(Control[] controls)
			{
				// Every element is checked before any is added, so one wrong element means none of
				// the array is added.
				foreach (Control control in controls)
				{
					if (!(control is DockingWindow) &&
						!(control is Caption))
					{
						throw new ArgumentException ("value must be of type array of DockingWindow or Caption.", "controls");
					}
				}
			
				base.AddRange (controls);
			}
		} // DockingWindowCollection class
		
		protected override void OnLoad (EventArgs e)
		{
			base.OnLoad (e);
			// OnSizeChanged lays nothing out until autoHideSplit is set, as in the resizes that
			// InitializeComponent makes before the page has a parent.
			autoHideSplit = this.Parent as AutoHideSplit;
		}
		
		protected override void OnSizeChanged (EventArgs e)
		{
			base.OnSizeChanged (e);
			if (autoHideSplit == null)
				return;

			DockingWindow dockingWindow = autoHideSplit.ActiveWindow;
			if (dockingWindow == null)
				return;
			if (isSplitterMoving)
			{
				dockingWindow.Bounds = new System.Drawing.Rectangle (0, Settings.DockingWindowCaptionHeight, Width, Height - Settings.DockingWindowCaptionHeight);
				caption1.Bounds = new Rectangle (0, 0, Width, Settings.DockingWindowCaptionHeight);
				isSplitterMoving = false;
			}
			else
			{
				DockStyle dockStyle = autoHideSplit.DockToPanel;
				
				// Worked numbers, with Height 200 and a caption height of 20: for Left or Right
				// the window gets height 180 at y 20; for Bottom it sits at y 20; for Top its
				// bottom edge is put at Bottom.
				if (dockStyle == DockStyle.Top || dockStyle == DockStyle.Bottom)
				{	// dock top or bottom
					dockingWindow.Width = Width;
					if (dockStyle == DockStyle.Top)
						dockingWindow.Location = new System.Drawing.Point (0, Bottom - dockingWindow.Height);
					else
						dockingWindow.Location = new System.Drawing.Point (0, Settings.DockingWindowCaptionHeight);
				}
				else
				{	// dock left or right
					dockingWindow.Height = Height - Settings.DockingWindowCaptionHeight;
					if (dockStyle == DockStyle.Right)
					{	// right dock
						dockingWindow.Location = new System.Drawing.Point (0, Settings.DockingWindowCaptionHeight);
					}	
					else
					{	// left dock
						dockingWindow.Location = new System.Drawing.Point (Right - dockingWindow.Width, Settings.DockingWindowCaptionHeight);
					}
				}
				
				// The caption sits directly above the window, with the same left edge and width,
				// in all four dock cases.
				caption1.Bounds = new Rectangle (dockingWindow.Left, dockingWindow.Top - Settings.DockingWindowCaptionHeight, dockingWindow.Width, Settings.DockingWindowCaptionHeight);
			}
		}
		
		/// <summary>
		/// Only DockingWindow children are touched, so the caption stays as it is; if window is not
		/// a child, every docking window is hidden.
		/// </summary>
		public void ShowWindow (DockingWindow window)
		{
			foreach (System.Windows.Forms.Control c in Controls)
			{
				DockingWindow aWindow = c as DockingWindow;
				if (aWindow != null)
				{
					if (aWindow == window)
						aWindow.Visible = true;
					else
						aWindow.Visible = false;
				}
			}
		}
	}
}
