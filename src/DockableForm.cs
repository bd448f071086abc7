/*
 * Provides a borderless window that paints its own small caption, frame and close button, and
 * hosts a DockableContainer's SplitContainer inside a frame-thick inset. Painting uses
 * visual-style elements when styles are on, and Settings brushes, pens and colours otherwise.
 * WndProc answers hit-testing so the frame bands resize the form, while the close button is
 * treated as client area. The mouse handlers switch the close button element, which is stored on
 * the attached container. Both size changes and attaching a container re-lay the split container
 * inside the frame.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;

namespace DockingWindows
{
	class DockableForm : Form
	{
		#region [Form Designer Code]
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "DockableForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "DockableForm";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Очистка всех используемых ресурсов.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components;

		[DllImport("User32.dll", EntryPoint = "SendMessage")]
		private static extern void SendMessage (IntPtr hWnd, int wMsg, int wParam, IntPtr lParam);

		/// <summary>
		/// A single renderer is shared by every element; SetRenderer retargets it before each draw.
		/// </summary>
		VisualStyleRenderer Renderer;

		/// <summary>
		/// These static helpers read Settings on each access, so changing Settings affects the next
		/// paint and hit-test.
		/// </summary>
		private static int frameThickness
		{
			get { return Settings.FrameThickness; }
		}
		private static int captionHeight
		{
			get { return Settings.CaptionHeight; }
		}
		private static Point closeButtonOffset
		{
			get { return Settings.CloseButtonOffset; }
		}
		private static Size closeButtonSize
		{
			get { return Settings.CloseButtonSize; }
		}
		private static int captionTextIndent
		{
			get { return Settings.CaptionTextIndent; }
		}
		/// <summary>
		/// The close button element lives on the attached container. With no container the getter
		/// returns null, which makes OnPaint skip the button, and the setter does nothing.
		/// </summary>
		public VisualStyleElement CloseElement
		{
			get
			{
				if (this.dockableContainer != null)
				{
					return this.dockableContainer.closeElement;
				}
				return null;
			}
			set
			{
				if (this.dockableContainer != null)
				{
					this.dockableContainer.closeElement = value;
				}
			}
		}

		/// <summary>
		/// Insets all four sides by frameThickness. Example: a 292×266 form with a frame of 4 gives
		/// (4, 4, 284, 258).
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				return new Rectangle(frameThickness, frameThickness,
									 this.Width - 2 * frameThickness, this.Height - 2 * frameThickness);
			}
		}

		#region [DockableContainer]
		private DockableContainer dockableContainer;

		/// <summary>
		/// Replacing a container first detaches the old one: it clears its back reference and
		/// removes its split container from Controls. The new one is added, filled, and given its
		/// first item as the checked page. Items must therefore hold at least one window. Finally
		/// it is laid out inside the frame inset.
		/// </summary>
		public DockableContainer DockableContainer
		{
			get { return this.dockableContainer; }
			set
			{
				if (this.dockableContainer != null)
				{
					this.dockableContainer.DockableForm = null;
					this.Controls.Remove(this.dockableContainer.SplitContainer);
					this.dockableContainer = null;
				}

				this.dockableContainer = value;
				if (value != null)
				{
					SplitContainer splitContainer = this.dockableContainer.SplitContainer;
					this.Controls.Add(splitContainer);
					value.Fill();
					value.CheckedPage = value.Items[0];
					value.DockableForm = this;

					// Layout is suspended around AdjustBounds so the split container's children
					// are not re-laid out while its bounds change.
					splitContainer.SuspendLayout();
					splitContainer.AdjustBounds(frameThickness, frameThickness,
												this.Width - 2 * frameThickness, this.Height - 2 * frameThickness);
					splitContainer.ResumeLayout(false);
				}
			}
		}

		#endregion

		/// <summary>
		/// Hides the base Text. The getter shows the attached container's text, while the setter
		/// writes only the form's own text, so a value set here is visible only when no container
		/// is attached.
		/// </summary>
		public string Text
		{
			get
			{
				if (this.dockableContainer != null)
				{
					return this.dockableContainer.Text;
				}
				else
				{
					return base.Text;
				}
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		/// SupportsTransparentBackColor has to be set before BackColor becomes Transparent, or
		/// WinForms rejects that colour. User painting with double buffering lets OnPaint draw the
		/// whole frame without flicker.
		/// </summary>
		public DockableForm()
		{
			InitializeComponent();

			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.UpdateStyles();
			this.BackColor = Color.Transparent;
		}

		/// <summary>
		/// The form's child collection is a SplitContainer.ContainerCollection bound to this form
		/// instead of the default control collection.
		/// </summary>
		protected override Control.ControlCollection CreateControlsInstance()
		{
			return new SplitContainer.ContainerCollection(this);
		}

		/// <summary>
		/// The caption element depends on both Enabled and focus, but the frame elements depend
		/// only on focus. Each element is drawn only if the current theme defines it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			bool focus = this.ContainsFocus;

			if (Application.RenderWithVisualStyles)
			{
				VisualStyleElement capElement = null;
				VisualStyleElement frmElement1 = null;
				VisualStyleElement frmElement2 = null;
				VisualStyleElement frmElement3 = null;
				if (this.Enabled)
				{
					if (focus)
					{
						capElement = VisualStyleElement.Window.SmallCaption.Active;
					}
					else
					{
						capElement = VisualStyleElement.Window.SmallCaption.Inactive;
					}
				}
				else
				{
					capElement = VisualStyleElement.Window.SmallCaption.Disabled;
				}
				if (focus)
				{
					frmElement1 = VisualStyleElement.Window.SmallFrameBottom.Active;
					frmElement2 = VisualStyleElement.Window.SmallFrameLeft.Active;
					frmElement3 = VisualStyleElement.Window.SmallFrameRight.Active;
				}
				else
				{
					frmElement1 = VisualStyleElement.Window.SmallFrameBottom.Inactive;
					frmElement2 = VisualStyleElement.Window.SmallFrameLeft.Inactive;
					frmElement3 = VisualStyleElement.Window.SmallFrameRight.Inactive;
				}

				if (SetRenderer(capElement))
				{
					Rectangle capRectangle = new Rectangle(0, 0, this.Width, captionHeight);
					Renderer.DrawBackground(g, capRectangle);

					// The text runs from the indent up to the close button. Example: Width 200,
					// CloseButtonOffset.X of −20 and indent 4 give a width of 200 − 20 − 8 = 172.
					Rectangle TextRectangle = new Rectangle(captionTextIndent, 0, this.Width + closeButtonOffset.X - 2 * captionTextIndent, captionHeight);
					Color textColor = SystemColors.InactiveCaptionText;
					if (focus)
					{
						textColor = SystemColors.ActiveCaptionText;
					}
					TextRenderer.DrawText(g, this.Text, SystemFonts.SmallCaptionFont, TextRectangle, textColor,
						TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				}

				if (SetRenderer(frmElement1))
				{
					Rectangle lowerSide = new Rectangle(0, this.Height - frameThickness, this.Width, frameThickness);
					Renderer.DrawBackground(g, lowerSide);
				}
				if (SetRenderer(frmElement2))
				{
					Rectangle leftSide = new Rectangle(0, captionHeight, frameThickness, this.Height - captionHeight - frameThickness);
					Renderer.DrawBackground(g, leftSide);
				}
				if (SetRenderer(frmElement3))
				{
					Rectangle rightSide = new Rectangle(this.Width - frameThickness, captionHeight, frameThickness, this.Height - captionHeight - frameThickness);
					Renderer.DrawBackground(g, rightSide);
				}
				if ((CloseElement != null) && SetRenderer(CloseElement))
				{
					Rectangle closeButtonRectangle = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent, closeButtonOffset.Y,
																   closeButtonSize.Width, closeButtonSize.Height);
					Renderer.DrawBackground(g, closeButtonRectangle);
				}
			}
			else  // визуальное оформление не включено
			{
				// Without visual styles the caption is inset by the frame and painted with
				// Settings brushes. A raised 3D border follows: light lines on the top and left,
				// and dark and darker lines on the inner and outer bottom and right.
				Rectangle captionRectangle = new Rectangle(frameThickness, frameThickness, this.Width - 2 * frameThickness, captionHeight - frameThickness);
				Brush captionBrush = Settings.Brushes.InactiveCaption;
				if (focus)
				{
					captionBrush = Settings.Brushes.ActiveCaption;
				} 
				g.FillRectangle(captionBrush, captionRectangle);

				Rectangle TextRectangle = new Rectangle(frameThickness + captionTextIndent, frameThickness,
														this.Width + closeButtonOffset.X - 2 * captionTextIndent - frameThickness, captionHeight - frameThickness);
				Color textColor = Settings.Colors.InactiveCaptionText;
				if (focus)
				{
					textColor = Settings.Colors.ActiveCaptionText;
				}
				TextRenderer.DrawText(g, this.Text,
					Settings.Fonts.SmallCaptionFont,
					TextRectangle,
					textColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

				g.DrawLine(Settings.Pens.ControlLightLight, 1, 1, this.Width - 3, 1);
				g.DrawLine(Settings.Pens.ControlLightLight, 1, 2, 1, this.Height - 3);
				g.DrawLine(Settings.Pens.ControlDark, 1, this.Height - 2, this.Width - 2, this.Height - 2);
				g.DrawLine(Settings.Pens.ControlDark, this.Width - 2, 1, this.Width - 2, this.Height - 3);
				g.DrawLine(Settings.Pens.ControlDarkDark, 0, this.Height - 1, this.Width - 1, this.Height - 1);
				g.DrawLine(Settings.Pens.ControlDarkDark, this.Width - 1, 0, this.Width - 1, this.Height - 2);
			}
		}

		/// <summary>
		/// Returns false, leaving the renderer unchanged, when the theme lacks the element, so
		/// callers skip that part. The renderer is created on first success and retargeted
		/// afterwards.
		/// </summary>
		private bool SetRenderer(VisualStyleElement element)
		{
			if ( VisualStyleRenderer.IsElementDefined(element) )
			{
				if (Renderer == null)
				{
					Renderer = new VisualStyleRenderer(element);
				}
				else
				{
					Renderer.SetParameters(element);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Keeps the hosted split container inside the frame inset after every resize; with no
		/// container attached there is nothing to lay out.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (this.dockableContainer == null) return;
			SplitContainer splitContainer = this.dockableContainer.SplitContainer;
			splitContainer.SuspendLayout();
			splitContainer.AdjustBounds(frameThickness, frameThickness,
										this.Width - 2 * frameThickness, this.Height - 2 * frameThickness);
			splitContainer.ResumeLayout(false);
		}

		/// <summary>
		/// Repaints the container's caption whenever the form's activation changes; the same
		/// happens on deactivation.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (this.dockableContainer != null)
			{
				this.dockableContainer.caption1.Invalidate();
			}
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (this.dockableContainer != null)
			{
				this.dockableContainer.caption1.Invalidate();
			}
		}

		/// <summary>
		/// The close button rectangle is computed the same way here, in OnPaint and in the other
		/// mouse handlers. The button shows Hot only while no mouse button is held over it, and
		/// only its rectangle is invalidated.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Rectangle button = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent, closeButtonOffset.Y, closeButtonSize.Width, closeButtonSize.Height);
			this.CloseElement = VisualStyleElement.Window.SmallCloseButton.Normal;
			if ((e.Button == MouseButtons.None) && button.Contains(e.Location))
			{
				this.CloseElement = VisualStyleElement.Window.SmallCloseButton.Hot;
			}
			Invalidate(button);
		}
		/// <summary>
		/// A left press inside the button shows it Pressed; any other press resets it to Normal
		/// without repainting.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Rectangle button = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent, closeButtonOffset.Y, closeButtonSize.Width, closeButtonSize.Height);
			this.CloseElement = VisualStyleElement.Window.SmallCloseButton.Normal;
			if ((e.Button == MouseButtons.Left) && button.Contains(e.Location))
			{
				this.CloseElement = VisualStyleElement.Window.SmallCloseButton.Pressed;
				Invalidate(button);
			}
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			Rectangle button = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent, closeButtonOffset.Y, closeButtonSize.Width, closeButtonSize.Height);
			this.CloseElement = VisualStyleElement.Window.SmallCloseButton.Normal;
			Invalidate(button);
		}
		/// <summary>
		/// Closing happens on click rather than on press, so releasing outside the button does not
		/// close the form.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			Rectangle button = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent, closeButtonOffset.Y, closeButtonSize.Width, closeButtonSize.Height);
			if ( (e.Button == MouseButtons.Left) && button.Contains(e.Location) )
			{
				Close();
			}
		}

		/// <summary>
		/// The HT values are the standard Win32 hit-test codes returned for WM_NCHITTEST.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			int HTCLIENT = 1;

			int HTTOPLEFT = 13;
			int HTTOP = 12;
			int HTTOPRIGHT = 14;
			int HTRIGHT = 11;
			int HTBOTTOMRIGHT = 17;
			int HTBOTTOM = 15;
			int HTBOTTOMLEFT = 16;
			int HTLEFT = 10;
			switch (m.Msg)
			{
				case (int)WindowsMessages.WM_NCHITTEST:
					// LParam carries screen coordinates, x in the low word and y in the high word.
					// Casting each to short keeps negative values on monitors left of or above the
					// primary one.
					long n = (long)m.LParam;
					int x = (short)(n & 0xFFFF);
					int y = (short)((n >> 16) & 0xFFFF);
					Point point = new Point(x, y);
					// Every rectangle is in screen coordinates, built from Left, Top, Right and
					// Bottom. Corners are 10 pixels wide and only frameThickness tall.
					Rectangle rectangleClose = new Rectangle(
							this.Right + closeButtonOffset.X - captionTextIndent, this.Top + closeButtonOffset.Y,
							closeButtonSize.Width, closeButtonSize.Height);
					Rectangle topLeft = new Rectangle(this.Left, this.Top, 10, frameThickness);
					Rectangle topRight = new Rectangle(this.Right - 10, this.Top, 10, frameThickness);
					Rectangle bottomLeft = new Rectangle(this.Left, this.Bottom - frameThickness, 10, frameThickness);
					Rectangle bottomRight = new Rectangle(this.Right - 10, this.Bottom - frameThickness, 10, frameThickness);
					Rectangle top = new Rectangle(this.Left, this.Top, this.Width, frameThickness);
					Rectangle bottom = new Rectangle(this.Left, this.Bottom - frameThickness, this.Width, frameThickness);
					Rectangle left = new Rectangle(this.Left, this.Top, frameThickness, this.Height);
					Rectangle right = new Rectangle(this.Right - frameThickness, this.Top, frameThickness, this.Height);

					// The order matters. The close button comes first, so clicks reach
					// OnMouseClick instead of starting a resize. Corners come before edges because
					// the edge bands overlap them. Example: a point frameThickness + 2 pixels
					// below Top at the left edge misses topLeft and returns HTLEFT. Points outside
					// every band fall through to the base handler.
					if (rectangleClose.Contains(point))
					{
						m.Result = (IntPtr)HTCLIENT;
						return;
					}
					if (topLeft.Contains(point))
					{
						m.Result = (IntPtr)HTTOPLEFT;
						return;
					}
					if (topRight.Contains(point))
					{
						m.Result = (IntPtr)HTTOPRIGHT;
						return;
					}
					if (bottomLeft.Contains(point))
					{
						m.Result = (IntPtr)HTBOTTOMLEFT;
						return;
					}
					if (bottomRight.Contains(point))
					{
						m.Result = (IntPtr)HTBOTTOMRIGHT;
						return;
					}
					if (top.Contains(point))
					{
						m.Result = (IntPtr)HTTOP;
						return;
					}
					if (bottom.Contains(point))
					{
						m.Result = (IntPtr)HTBOTTOM;
						return;
					}
					if (left.Contains(point))
					{
						m.Result = (IntPtr)HTLEFT;
						return;
					}
					if (right.Contains(point))
					{
						m.Result = (IntPtr)HTRIGHT;
						return;
					}
					break;
				case (int)WindowsMessages.WM_NCLBUTTONDOWN:
					// Focuses the container's checked page before the base handler processes the
					// non-client press.
					if (this.dockableContainer != null)
					{
						this.dockableContainer.FocusCheckedPage();
					}
					break;
			}
			base.WndProc(ref m);
		}
	}
}
