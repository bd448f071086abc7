/*
 * Draws and drives the title bar of a docking window, in one of three modes fixed when the control
 * is built: a window shown from an auto-hide strip, a docked DockableContainer, or a floating
 * DockableForm. The mouse handlers feed the pointer position into ButtonStatesUpdate, which sets
 * the three button-state fields; OnPaint and timer1_Tick then read those fields to draw highlights
 * and choose a tooltip. OnMouseDown stores the press point in screen coordinates in mousePoint.
 * OnMouseMove uses it as the baseline for the 5-pixel drag threshold and for moving the floating
 * form step by step, and OnMouseUp clears it. Menu clicks and button releases hand the actual
 * docking changes to the owning container or auto-hide split.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace DockingWindows
{
	// Caption для закрепляемого окна
	// а также для самостоятельных окон в панели AutoHidePage
	internal class Caption : Control
	{
		/// <summary>
		/// These read Settings on every access, so a change there takes effect on the next paint or
		/// hit test. They size the floating caption, its close button and the drag clamp.
		/// </summary>
		private static int frameThickness { get { return Settings.FrameThickness; } }
		private static int captionHeight { get { return Settings.CaptionHeight; } }
		private static Point closeButtonOffset { get { return Settings.CloseButtonOffset; } }
		private static Size closeButtonSize { get { return Settings.CloseButtonSize; } }
		private static int captionTextIndent { get { return Settings.CaptionTextIndent; } }

		/// <summary>
		/// Returns null in auto-hide mode. Code in that mode reaches the central panel through the
		/// autoHidePage chain instead, as contextMenuStrip1_Opening does.
		/// </summary>
		private CentralPanel centralPanel
		{
			get
			{
				if (isParentAutoHide)
					return null;
				else
					return dockableContainer.CentralPanel;
			}
		}

		/// <summary>
		/// Null in auto-hide mode and whenever the container has no floating form. Throughout the
		/// class, null means docked and non-null means floating.
		/// </summary>
		private DockableForm dockableForm
		{
			get
			{
				if (isParentAutoHide)
					return null;
				else
					return dockableContainer.DockableForm;
			}
		}

		/// <summary>
		/// Fixed by the constructor. It decides which of dockableContainer and autoHidePage is set;
		/// the other one stays null.
		/// </summary>
		private bool isParentAutoHide;
		private DockableContainer dockableContainer;
		private AutoHidePage autoHidePage;
		/// <summary>
		/// Screen coordinates of the last press or drag step. It is reset to Point.Empty when the
		/// button is released.
		/// </summary>
		private Point mousePoint = Point.Empty;

		/// <summary>
		/// Each field holds one of five states. Inactive and Active are plain looks chosen by
		/// focus, Focused and InactiveFocused are hover highlights chosen by focus, and Pressed is
		/// the pressed look.
		/// </summary>
		private CaptionButtonState positionButtonState;
		private CaptionButtonState autoHideButtonState;
		private CaptionButtonState closeButtonState;
		/// <summary>
		/// Set when a press lands on any caption button and cleared whenever the left button is up.
		/// While it is set, moving off the buttons keeps highlighted buttons highlighted.
		/// </summary>
		private bool captionButtonWasDown;
		/// <summary>
		/// Used only by the floating caption, where mouse handlers switch it between Normal, Hot
		/// and Pressed. The classic drawing path also reads it to choose the pressed look.
		/// </summary>
		public VisualStyleElement closeElement = VisualStyleElement.Window.SmallCloseButton.Normal;	// состояние кнопки закрытия
		/// <summary>
		/// Created on first use in SetRenderer and reused for both the caption and the close
		/// button.
		/// </summary>
		private VisualStyleRenderer Renderer;		// рендерер для отрисовки кнопки закрытия

		/// <summary>
		/// Counts drag steps of the floating form so that only every tenth step forces the central
		/// panel's parent form to update.
		/// </summary>
		private int mouseMoveCount;					// счётчик движений мышью
		private IContainer components;
		internal ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem самостоятельноеToolStripMenuItem;
		private ToolStripMenuItem закрепляемоеToolStripMenuItem;
		private ToolStripMenuItem вкладкаToolStripMenuItem;
		private ToolStripMenuItem сворачивающеесяToolStripMenuItem;
		private ToolStripMenuItem скрытьToolStripMenuItem;
		private ToolTip toolTip1;
		private Timer timer1;

		// создание заголовка для закрепляемого окна или окна панели сворачивания
		public Caption(bool isparentautohide, Control parent)
		{
			// инициализим переменные
			this.isParentAutoHide = isparentautohide;
			// The parent must be an AutoHidePage in auto-hide mode and a DockableContainer
			// otherwise; with any other parent the as-cast stores null.
			if (isparentautohide)
			{
				this.autoHidePage = parent as AutoHidePage;
			}
			else
			{
				this.dockableContainer = parent as DockableContainer;
			}
			// Must run before the menu items are touched below, because it creates them.
			InitializeComponent();

			// указываем разрешения
			this.SetStyle(ControlStyles.UserPaint, true);
			// With these three styles the whole caption is painted in OnPaint into an off-screen
			// buffer, with no separate background erase. This keeps the frequent Invalidate calls
			// from mouse moves from flickering.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.UpdateStyles();

			// меняем значения контекстного меню
			this.самостоятельноеToolStripMenuItem.Text = Settings.floatingText;
			this.закрепляемоеToolStripMenuItem.Text = Settings.dockableText;
			this.вкладкаToolStripMenuItem.Text = Settings.tabbedDocumentText;
			this.сворачивающеесяToolStripMenuItem.Text = Settings.autoHideText;
			this.скрытьToolStripMenuItem.Text = Settings.hideText;
			// Subscribes to a static event. Dispose removes the handler again.
			Settings.LanguageChanged += new EventHandler(Settings_LanguageChanged);
			// Ticks the menu item for the mode this caption starts in; the floating item is never
			// ticked here.
			if (isparentautohide)
			{
				this.сворачивающеесяToolStripMenuItem.Checked = true;
			}
			else
			{
				this.закрепляемоеToolStripMenuItem.Checked = true;
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// All five menu items share ToolStripMenuItem_Click, which dispatches on each item's Name,
		/// so the Name strings set here must match the case labels there. The tabbed item starts
		/// disabled, and contextMenuStrip1_Opening re-enables it when a tabbed container exists.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.самостоятельноеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.закрепляемоеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.вкладкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.сворачивающеесяToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.скрытьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.самостоятельноеToolStripMenuItem,
            this.закрепляемоеToolStripMenuItem,
            this.вкладкаToolStripMenuItem,
            this.сворачивающеесяToolStripMenuItem,
            this.скрытьToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(182, 114);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// самостоятельноеToolStripMenuItem
			// 
			this.самостоятельноеToolStripMenuItem.Name = "самостоятельноеToolStripMenuItem";
			this.самостоятельноеToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.самостоятельноеToolStripMenuItem.Text = "Самостоятельное";
			this.самостоятельноеToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// закрепляемоеToolStripMenuItem
			// 
			this.закрепляемоеToolStripMenuItem.Name = "закрепляемоеToolStripMenuItem";
			this.закрепляемоеToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.закрепляемоеToolStripMenuItem.Text = "Закрепляемое";
			this.закрепляемоеToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// вкладкаToolStripMenuItem
			// 
			this.вкладкаToolStripMenuItem.Enabled = false;
			this.вкладкаToolStripMenuItem.Name = "вкладкаToolStripMenuItem";
			this.вкладкаToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.вкладкаToolStripMenuItem.Text = "Вкладка";
			this.вкладкаToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// сворачивающеесяToolStripMenuItem
			// 
			this.сворачивающеесяToolStripMenuItem.Name = "сворачивающеесяToolStripMenuItem";
			this.сворачивающеесяToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.сворачивающеесяToolStripMenuItem.Text = "Сворачивающееся";
			this.сворачивающеесяToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// скрытьToolStripMenuItem
			// 
			this.скрытьToolStripMenuItem.Name = "скрытьToolStripMenuItem";
			this.скрытьToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.скрытьToolStripMenuItem.Text = "Скрыть";
			this.скрытьToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.BackColor = System.Drawing.Color.White;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Caption
			// 
			this.Size = new System.Drawing.Size(0, 17);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		// отрисовка заголовка
		protected override void OnPaint(PaintEventArgs e)
		{
			// The three modes paint in separate branches: auto-hide, then docked, then floating
			// (themed or classic). The first two branches return early.
			Graphics g = e.Graphics;
			// окно в панели сворачивания
			if (this.isParentAutoHide)
			{
				// If there is no split, no active window or no tab for it, the method returns and
				// the caption is left unpainted.
				AutoHideSplit split = this.autoHidePage.autoHideSplit;
				if (split == null)
					return;
				DockingWindow dockingWindow = split.ActiveWindow;	// определяем активное окно
				if (dockingWindow == null)
					return;
				Tab tab = split.autoHideStrip.FindTab(dockingWindow);
				if (tab == null)
					return;
				// рисуем загловок окон, если в строке сворачивания
				bool isTabFocused = tab.IsWindowFocused;		// определяем сфокусировано ли окно
				// устанавливаем состояния для активного и неактивного окна
				Brush brush = Settings.Brushes.InactiveDockingWindowCaption;
				// Starts with the inactive brush and text colour and switches to the active pair
				// only when the tab's window has focus.
				Color color = Settings.Colors.InactiveDockingWindowCaptionText;
				// устанавливаем размер заголовка
				Rectangle rectCaption = new Rectangle(0, 0, this.Width, Settings.DockingWindowCaptionHeight);
				// если окно в фокусе, то перезаписываем настройки
				if (isTabFocused)
				{
					brush = Settings.Brushes.ActiveDockingWindowCaption;
					color = Settings.Colors.ActiveDockingWindowCaptionText;
				}
				// рисуем заголовок
				g.FillRectangle(brush, rectCaption);
				// Only the left, top and right frame edges are drawn; the bottom edge of the
				// caption gets no line.
				g.DrawLine(Settings.Pens.DockingWindowCaptionFrame, rectCaption.Left,
					rectCaption.Bottom - 1, rectCaption.Left, rectCaption.Top);
				g.DrawLine(Settings.Pens.DockingWindowCaptionFrame, rectCaption.Left,
					rectCaption.Top, rectCaption.Right - 1, rectCaption.Top);
				g.DrawLine(Settings.Pens.DockingWindowCaptionFrame, rectCaption.Right - 1,
					rectCaption.Top, rectCaption.Right - 1, rectCaption.Bottom - 1);

				// For left or right strips the text starts at the caption width minus the window
				// width, for example 200 - 180 = 20. Its width of Width - 52 leaves room for the
				// three buttons, the leftmost of which starts at Width - 51.
				Rectangle rectText = new Rectangle(this.Width - dockingWindow.Width, 0,
					this.Width - 52, Settings.DockingWindowCaptionHeight);
				// если строка расположена сверху или снизу, то текст начинается с левого края
				if (split.DockToPanel == DockStyle.Top || split.DockToPanel == DockStyle.Bottom)
				{
					rectText = new Rectangle(0, 0, this.Width - 52, Settings.DockingWindowCaptionHeight);
				}
				// Each button is 16x15 and placed from the right edge. For Width 200 they sit at x
				// = 149, 165 and 183. OnMouseDown, OnMouseMove, OnMouseUp and ButtonStatesUpdate
				// rebuild these same rectangles, so all of them must change together.
				Rectangle rectPosition = new Rectangle(this.Width - 51, 0, 16, 15);
				Rectangle rectAutoHide = new Rectangle(this.Width - 35, 0, 16, 15);
				Rectangle rectClose = new Rectangle(this.Width - 17, 0, 16, 15);
				// With an icon, the text moves to x = 20 and narrows to Width - 72, leaving a
				// 16x16 icon slot at (1,1).
				if (dockingWindow.IsIconDrawInCaption)
				{
					rectText = new Rectangle(20, 0, this.Width - 72, Settings.DockingWindowCaptionHeight);
					Rectangle rectIcon = new Rectangle(1, 1, 16, 16);
					if (dockingWindow.ICON != null)
						g.DrawIcon(dockingWindow.ICON, rectIcon);
				}
				TextRenderer.DrawText(g, dockingWindow.Text, this.Font, rectText,
					color, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
				// Если окно сфокусировано, то подсвечиваются кнопки, 
				if (isTabFocused && this.positionButtonState == CaptionButtonState.Inactive
					&& this.autoHideButtonState == CaptionButtonState.Inactive
					&& this.closeButtonState == CaptionButtonState.Inactive)
				{
					// Switches all three buttons between the Inactive and Active looks only when
					// all three share the same plain state, so a hovered or pressed button keeps
					// its look. For example, if the tab gains focus while all three are Inactive,
					// all become Active.
					this.positionButtonState = CaptionButtonState.Active;
					this.autoHideButtonState = CaptionButtonState.Active;
					this.closeButtonState = CaptionButtonState.Active;
				}
				// если не в фокусе, то подсвечивать не надо
				if (!isTabFocused
					&& this.positionButtonState == CaptionButtonState.Active
					&& this.autoHideButtonState == CaptionButtonState.Active
					&& this.closeButtonState == CaptionButtonState.Active)
				{
					this.positionButtonState = CaptionButtonState.Inactive;
					this.autoHideButtonState = CaptionButtonState.Inactive;
					this.closeButtonState = CaptionButtonState.Inactive;
				}
				// Each draw method reads its own state field, which was set just above or earlier
				// by ButtonStatesUpdate.
				this.DrawPositionButton(g, rectPosition);
				this.DrawAutoHideButton(g, rectAutoHide);
				this.DrawCloseButton(g, rectClose);
				return;
			}
			// Ситуация для остальных случаев
			DockingWindow currentDockingWindow = null;
			// The checked page, when present, supplies the icon and title; otherwise the
			// container's own Text is shown.
			if (this.dockableContainer.CheckedPage != null)
				currentDockingWindow = this.dockableContainer.CheckedPage;
			// ContainsFocus is true when the container or any of its child controls has focus, so
			// focusing a control inside the page marks the caption active.
			bool isControlFocused = this.dockableContainer.ContainsFocus;
			// закрепленное окно
			if (this.dockableForm == null)
			{
				// Docked mode uses the same layout and focus-driven state swap as the auto-hide
				// branch, except that the text always starts at the left edge.
				Brush brush = Settings.Brushes.InactiveDockingWindowCaption;
				Color color = Settings.Colors.InactiveDockingWindowCaptionText;
				Rectangle rectCaption = new Rectangle(0, 0, this.Width, Settings.DockingWindowCaptionHeight);
				if (isControlFocused)
				{
					brush = Settings.Brushes.ActiveDockingWindowCaption;
					color = Settings.Colors.ActiveDockingWindowCaptionText;
				}
				g.FillRectangle(brush, rectCaption);
				g.DrawLine(Settings.Pens.DockingWindowCaptionFrame, rectCaption.Left,
					rectCaption.Bottom - 1, rectCaption.Left, rectCaption.Top);
				g.DrawLine(Settings.Pens.DockingWindowCaptionFrame, rectCaption.Left,
					rectCaption.Top, rectCaption.Right - 1, rectCaption.Top);
				g.DrawLine(Settings.Pens.DockingWindowCaptionFrame, rectCaption.Right - 1,
					rectCaption.Top, rectCaption.Right - 1, rectCaption.Bottom - 1);
				Rectangle rectText = new Rectangle(0, 0, this.Width - 52, Settings.DockingWindowCaptionHeight);
				Rectangle rectPosition = new Rectangle(this.Width - 51, 0, 16, 15);
				Rectangle rectAutoHide = new Rectangle(this.Width - 35, 0, 16, 15);
				Rectangle rectClose = new Rectangle(this.Width - 17, 0, 16, 15);

				// Если есть активная страница, то рисуем её иконку и текст
				if (currentDockingWindow != null)
				{
					if (currentDockingWindow.IsIconDrawInCaption)
					{
						rectText = new Rectangle(20, 0, this.Width - 72, Settings.DockingWindowCaptionHeight);
						Rectangle rectIcon = new Rectangle(1, 1, 16, 16);
						if (currentDockingWindow.ICON != null)
							g.DrawIcon(currentDockingWindow.ICON, rectIcon);
					}
					TextRenderer.DrawText(g, currentDockingWindow.Text, this.Font, rectText,
						color, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
				}
				// иначе только текст контейнера
				else
				{
					TextRenderer.DrawText(g, this.dockableContainer.Text, this.Font, rectText,
						color, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
				}
				// Если окно сфокусировано, то подсвечиваются кнопки, 
				if (isControlFocused && this.positionButtonState == CaptionButtonState.Inactive
					&& this.autoHideButtonState == CaptionButtonState.Inactive
					&& this.closeButtonState == CaptionButtonState.Inactive)
				{
					this.positionButtonState = CaptionButtonState.Active;
					this.autoHideButtonState = CaptionButtonState.Active;
					this.closeButtonState = CaptionButtonState.Active;
				}
				// если не в фокусе, то подсвечивать не надо
				if (!isControlFocused && this.positionButtonState == CaptionButtonState.Active
					&& this.autoHideButtonState == CaptionButtonState.Active
					&& this.closeButtonState == CaptionButtonState.Active)
				{
					this.positionButtonState = CaptionButtonState.Inactive;
					this.autoHideButtonState = CaptionButtonState.Inactive;
					this.closeButtonState = CaptionButtonState.Inactive;
				}
				this.DrawPositionButton(g, rectPosition);
				this.DrawAutoHideButton(g, rectAutoHide);
				this.DrawCloseButton(g, rectClose);


				return;
			}
			// плавающее окно
			if (Application.RenderWithVisualStyles)
			{
				// выбираем элемент заголовка
				VisualStyleElement element = null;
				// A disabled floating form always gets the disabled caption element, whatever the
				// focus.
				if (this.dockableForm.Enabled)
				{
					if (isControlFocused)
						element = VisualStyleElement.Window.SmallCaption.Active;
					else
						element = VisualStyleElement.Window.SmallCaption.Inactive;
				}
				else
					element = VisualStyleElement.Window.SmallCaption.Disabled;
				// SetRenderer returns false when the current theme lacks the element. In that case
				// neither the background nor the text is drawn.
				if (this.SetRenderer(element))
				{
					// The rectangle is shifted by -frameThickness on both axes and widened by
					// twice that, so the themed caption's own border falls outside the control.
					// With frameThickness 4 and Width 200 it spans from -4 to 204.
					Rectangle rectCaption = new Rectangle(-frameThickness, -frameThickness,
						this.Width + 2 * frameThickness, captionHeight);
					this.Renderer.DrawBackground(g, rectCaption);
					// Рисуем текст
					Rectangle rectText = new Rectangle(captionTextIndent - frameThickness, -frameThickness,
						this.Width + closeButtonOffset.X - 2 * captionTextIndent + 2 * frameThickness, captionHeight);
					Color textColor = Settings.Colors.InactiveCaptionText;
					if (isControlFocused)
						textColor = Settings.Colors.ActiveCaptionText;
					TextRenderer.DrawText(g, this.dockableContainer.Text, Settings.Fonts.SmallCaptionFont,
						rectText, textColor,
						TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
				}
				// Рисуем кнопку закрытия
				if (this.SetRenderer(this.closeElement))
				{
					// The same formula is used for hit testing in OnMouseDown, OnMouseMove,
					// OnMouseLeave and OnMouseClick, so a change here must be copied there.
					Rectangle rectCloseButton = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent + frameThickness,
						closeButtonOffset.Y - frameThickness, closeButtonSize.Width, closeButtonSize.Height);

					this.Renderer.DrawBackground(g, rectCloseButton);
				}
			}
			// Рисуем при отключенном XP
			else
			{
				// Рисуем заголовок
				Rectangle rectCaption = new Rectangle(0, 0, this.Width, captionHeight - frameThickness);
				// Without visual styles nothing is offset: the caption fills from (0,0) and is
				// frameThickness shorter than the themed caption height.
				Brush brush = Settings.Brushes.InactiveCaption;
				if (isControlFocused)
					brush = Settings.Brushes.ActiveCaption;
				g.FillRectangle(brush, rectCaption);
				// Рисуем текст
				Rectangle rectText = new Rectangle(captionTextIndent, 0,
					this.Width + closeButtonOffset.X - 2 * captionTextIndent, captionHeight - frameThickness);
				Color textColor = Settings.Colors.InactiveCaptionText;
				if (isControlFocused)
					textColor = Settings.Colors.ActiveCaptionText;
				TextRenderer.DrawText(g, this.dockableContainer.Text, Settings.Fonts.SmallCaptionFont,
					rectText, textColor,
					TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
				// Рисуем кнопку закрытия
				Rectangle rectCloseButton = new Rectangle(this.Width - 1 + closeButtonOffset.X + frameThickness,
					closeButtonOffset.Y - frameThickness, closeButtonSize.Width, closeButtonSize.Height);
				// The mouse handlers set closeElement to Pressed even when visual styles are off,
				// so it still decides between the sunken and the raised look here.
				bool closeButtonIsPressed = this.closeElement == VisualStyleElement.Window.SmallCloseButton.Pressed;
				this.DrawNotXPCloseButton(g, rectCloseButton, closeButtonIsPressed);
			}
		}

		/// <summary>
		/// When the element is undefined it returns false and leaves Renderer untouched. Otherwise
		/// the renderer is created once and afterwards only retargeted with SetParameters.
		/// </summary>
		private bool SetRenderer(VisualStyleElement element)
		{
			if (!VisualStyleRenderer.IsElementDefined(element))
				return false;
			if (this.Renderer == null)
				this.Renderer = new VisualStyleRenderer(element);
			else
				this.Renderer.SetParameters(element);
			return true;
		}

		// метод для отрисовки кнопки положения окна
		private void DrawPositionButton(Graphics g, Rectangle rect)
		{
			// A background is drawn only for Focused, InactiveFocused and Pressed; Active and
			// Inactive draw just the glyph. The glyph takes the inactive colour for Inactive and
			// InactiveFocused.
			CaptionButtonState buttonState = this.positionButtonState;
			// The fill is inset by one pixel. The frame is one pixel smaller because DrawRectangle
			// covers width + 1 pixels, so a 16-wide button gets a frame drawn over x .. x+15.
			Rectangle rectFocusLight = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
			Rectangle rectFocus = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			switch (buttonState)
			{
				case CaptionButtonState.Focused:
					g.FillRectangle(Settings.Brushes.FocusedActiveCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.FocusedActiveCaptionButtonFrame, rectFocus);
					break;
				case CaptionButtonState.InactiveFocused:
					g.FillRectangle(Settings.Brushes.FocusedInactiveCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.FocusedInactiveCaptionButtonFrame, rectFocus);
					break;
				case CaptionButtonState.Pressed:
					g.FillRectangle(Settings.Brushes.PressedCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.PressedCaptionButtonFrame, rectFocus);
					break;
			}
			Brush centralBrush = Settings.Brushes.ActiveDockingWindowCaptionText;
			if (buttonState == CaptionButtonState.Inactive || buttonState == CaptionButtonState.InactiveFocused)
				centralBrush = Settings.Brushes.InactiveDockingWindowCaptionText;
			// Four one-pixel rows of width 8, 6, 4 and 2 from y+8 down to y+11 form a downward
			// triangle centred on x+8.
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 4, rect.Y + 8, 8, 1));
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 5, rect.Y + 9, 6, 1));
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 6, rect.Y + 10, 4, 1));
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 7, rect.Y + 11, 2, 1));
		}

		// Метод для отрисовки Pushpin 
		private void DrawAutoHideButton(Graphics g, Rectangle rect)
		{
			CaptionButtonState buttonState = this.autoHideButtonState;
			Rectangle rectFocusLight = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
			Rectangle rectFocus = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			switch (buttonState)
			{
				case CaptionButtonState.Focused:
					g.FillRectangle(Settings.Brushes.FocusedActiveCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.FocusedActiveCaptionButtonFrame, rectFocus);
					break;
				case CaptionButtonState.InactiveFocused:
					g.FillRectangle(Settings.Brushes.FocusedInactiveCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.FocusedInactiveCaptionButtonFrame, rectFocus);
					break;
				case CaptionButtonState.Pressed:
					g.FillRectangle(Settings.Brushes.PressedCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.PressedCaptionButtonFrame, rectFocus);
					break;
			}
			Brush centralBrush = Settings.Brushes.ActiveDockingWindowCaptionText;
			if (buttonState == CaptionButtonState.Inactive || buttonState == CaptionButtonState.InactiveFocused)
				centralBrush = Settings.Brushes.InactiveDockingWindowCaptionText;
			// Five filled rectangles build the pin: a base bar at y+9, two uprights joined by a
			// top bar at y+3, and a three-pixel needle at x+7 below the base.
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 4, rect.Y + 9, 7, 1));
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 5, rect.Y + 3, 1, 6));
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 6, rect.Y + 3, 2, 1));
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 8, rect.Y + 3, 2, 6));
			g.FillRectangle(centralBrush, new Rectangle(rect.X + 7, rect.Y + 10, 1, 3));
		}

		// Рисуем кнопку закрытия
		private void DrawCloseButton(Graphics g, Rectangle rect)
		{
			CaptionButtonState buttonState = this.closeButtonState;
			Rectangle rectFocusLight = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
			Rectangle rectFocus = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			switch (buttonState)
			{
				case CaptionButtonState.Focused:
					g.FillRectangle(Settings.Brushes.FocusedActiveCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.FocusedActiveCaptionButtonFrame, rectFocus);
					break;
				case CaptionButtonState.InactiveFocused:
					g.FillRectangle(Settings.Brushes.FocusedInactiveCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.FocusedInactiveCaptionButtonFrame, rectFocus);
					break;
				case CaptionButtonState.Pressed:
					g.FillRectangle(Settings.Brushes.PressedCaptionButton, rectFocusLight);
					g.DrawRectangle(Settings.Pens.PressedCaptionButtonFrame, rectFocus);
					break;
			}
			Pen penCross = Settings.Pens.ActiveDockingWindowCaptionText;
			if (buttonState == CaptionButtonState.Inactive || buttonState == CaptionButtonState.InactiveFocused)
				penCross = Settings.Pens.InactiveDockingWindowCaptionText;
			// Each diagonal of the cross is two parallel one-pixel lines one pixel apart, giving a
			// two-pixel-thick X that spans from (3,4) to (11,11) inside the button.
			g.DrawLine(penCross, new Point(rect.X + 3, rect.Y + 4), new Point(rect.X + 10, rect.Y + 11));
			g.DrawLine(penCross, new Point(rect.X + 4, rect.Y + 4), new Point(rect.X + 11, rect.Y + 11));
			g.DrawLine(penCross, new Point(rect.X + 3, rect.Y + 11), new Point(rect.X + 10, rect.Y + 4));
			g.DrawLine(penCross, new Point(rect.X + 4, rect.Y + 11), new Point(rect.X + 11, rect.Y + 4));
		}

		// Рисуем закрывающий кнопки при выключенном XP
		private void DrawNotXPCloseButton(Graphics g, Rectangle rect, bool pressed)
		{
			// Pressed swaps the light and dark edges, so the button looks sunken instead of
			// raised. The fill grows from 7x8 to 8x9 and the cross moves one pixel right and down.
			if (pressed)
			{
				g.DrawLine(Settings.Pens.ControlDarkDark, rect.X, rect.Y, rect.Right - 2, rect.Y);
				g.DrawLine(Settings.Pens.ControlDarkDark, rect.X, rect.Y + 1, rect.X, rect.Bottom - 2);
				g.DrawLine(Settings.Pens.ControlLightLight, rect.X, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
				g.DrawLine(Settings.Pens.ControlLightLight, rect.Right - 1, rect.Y, rect.Right - 1, rect.Bottom - 2);
				g.FillRectangle(Settings.Brushes.Control, rect.X + 1, rect.Y + 1, 8, 9);
				g.DrawLine(Settings.Pens.ControlDark, rect.X + 1, rect.Y + 1, rect.Right - 3, rect.Y + 1);
				g.DrawLine(Settings.Pens.ControlDark, rect.X + 1, rect.Y + 2, rect.X + 1, rect.Bottom - 3);
				g.DrawLine(Pens.Black, rect.X + 3, rect.Y + 3, rect.X + 7, rect.Y + 7);
				g.DrawLine(Pens.Black, rect.X + 3, rect.Y + 7, rect.X + 7, rect.Y + 3);
			}
			else
			{
				g.DrawLine(Settings.Pens.ControlLightLight, rect.X, rect.Y, rect.Right - 2, rect.Y);
				g.DrawLine(Settings.Pens.ControlLightLight, rect.X, rect.Y + 1, rect.X, rect.Bottom - 2);
				g.DrawLine(Settings.Pens.ControlDarkDark, rect.X, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
				g.DrawLine(Settings.Pens.ControlDarkDark, rect.Right - 1, rect.Y, rect.Right - 1, rect.Bottom - 2);
				g.DrawLine(Settings.Pens.ControlDark, rect.X + 1, rect.Bottom - 2, rect.Right - 2, rect.Bottom - 2);
				g.DrawLine(Settings.Pens.ControlDark, rect.Right - 2, rect.Y + 1, rect.Right - 2, rect.Bottom - 3);
				g.FillRectangle(Settings.Brushes.Control, rect.X + 1, rect.Y + 1, 7, 8);
				g.DrawLine(Pens.Black, rect.X + 2, rect.Y + 2, rect.X + 6, rect.Y + 6);
				g.DrawLine(Pens.Black, rect.X + 2, rect.Y + 6, rect.X + 6, rect.Y + 2);
			}
		}

		// обработка нажатия кнопки мыши
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// In auto-hide mode a press first moves focus to the active window: to its last
			// focused control when that is not the window itself, and to its tab otherwise.
			if (this.isParentAutoHide)	// окно в панели сворачивания
			{
				// Установить в фокус активное окно 
				DockContainer lastFocusedContainer = this.autoHidePage.autoHideSplit.autoHideStrip.dockPanel.centralPanel.focusedContainer;
				DockingWindow dockingWindow = this.autoHidePage.autoHideSplit.ActiveWindow;
				// Если в окне присутствует котрол в фокусе, то в фокус отправляем его
				if (dockingWindow.LastFocusedControl != null && dockingWindow.LastFocusedControl != dockingWindow)
					dockingWindow.LastFocusedControl.Focus();
				// Иначе в фокус отправляем окно целиком
				else
				{
					Tab tab = this.autoHidePage.autoHideSplit.autoHideStrip.FindTab(dockingWindow);
					tab.Focus();
				}
				// Показываем контекстное меню при нажатии левой кнопкой на кнопку положения
				if (e.Button == MouseButtons.Left)
				{
					// A left press on the position button opens the context menu at the cursor.
					Rectangle rect = new Rectangle(this.Width - 51, 0, 16, 15);
					if (rect.Contains(e.Location))
						this.contextMenuStrip1.Show(this.PointToScreen(e.Location));
				}
				// Обновляем состояния кнопок
				ButtonStatesUpdate(e.Location, e.Button == MouseButtons.Left, true);
				if (lastFocusedContainer != null)
				{
					DockableContainer container = lastFocusedContainer as DockableContainer;
					if (container != null)
						container.caption1.Invalidate();
				}
				// перерисовываем заголовок контейнера, бывшего в фокусе последним
				DockableContainer lastContainer = this.autoHidePage.autoHideSplit.autoHideStrip.dockPanel.centralPanel.lastFocusedContainer as DockableContainer;
				if (lastContainer != null && lastContainer != lastFocusedContainer)
				{
					if (lastContainer != null)
						lastContainer.caption1.Invalidate();
				}

				this.Invalidate();
				// Включаем вывод контекстного меню
				this.ContextMenuStrip = this.contextMenuStrip1;
				this.autoHidePage.autoHideSplit.autoHideStrip.dockPanel.centralPanel.lastFocusedContainer = null;
				return;
			}
			// For a floating caption only the close button reacts: a left press inside its
			// rectangle shows the pressed look, and any other press resets it to Normal.
			if (this.dockableForm != null)		// плавающее окно
			{
				Rectangle rect = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent + frameThickness,
					closeButtonOffset.Y - frameThickness, closeButtonSize.Width, closeButtonSize.Height);
				this.closeElement = VisualStyleElement.Window.SmallCloseButton.Normal;
				if (e.Button == MouseButtons.Left && rect.Contains(e.Location))
					this.closeElement = VisualStyleElement.Window.SmallCloseButton.Pressed;
			}
			else
			{
				// Показываем контекстное меню при нажатии левой кнопкой на кнопку положения
				if (e.Button == MouseButtons.Left)
				{
					Rectangle rect = new Rectangle(this.Width - 51, 0, 16, 15);
					if (rect.Contains(e.Location))
						this.contextMenuStrip1.Show(this.PointToScreen(e.Location));
				}
				// Обновляем состояния кнопок
				ButtonStatesUpdate(e.Location, e.Button == MouseButtons.Left, true);
			}
			// Resets the docking pointers with no central panel. The first drag step in
			// OnMouseMove sees the missing panel and calls Init again with it.
			if (this.centralPanel != null)
				this.centralPanel.PointersForm.Init(null, this.dockableContainer);
			this.dockableContainer.FocusCheckedPage();
			// Screen coordinates are kept so that deltas stay correct while the caption itself
			// moves with the floating form.
			this.mousePoint = this.PointToScreen(e.Location);
			this.ContextMenuStrip = this.contextMenuStrip1;
		}

		// обработка движения мыши
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// для активности таймера
			Rectangle rectPosition = new Rectangle(this.Width - 51, 0, 16, 15);
			Rectangle rectAutoHide = new Rectangle(this.Width - 35, 0, 16, 15);
			Rectangle rectClose = new Rectangle(this.Width - 17, 0, 16, 15);
			if (rectPosition.Contains(e.Location) || 
				rectAutoHide.Contains(e.Location) || rectClose.Contains(e.Location))
				this.timer1.Enabled = true;
			else
			{
				this.toolTip1.SetToolTip(this, "");
				this.timer1.Enabled = false;
			}
			// Auto-hide captions cannot be dragged; a move only refreshes the button states and
			// repaints the three button areas.
			if (this.isParentAutoHide)
			{
				this.ButtonStatesUpdate(e.Location, e.Button == MouseButtons.Left, false);
				this.Invalidate(rectPosition);
				this.Invalidate(rectAutoHide);
				this.Invalidate(rectClose);
				return;
			}
			Point mousePointNew = this.PointToScreen(e.Location);
			if (this.dockableForm == null)		// закрепляемое окно
			{
				// Dragging out of a docked container requires its splitContainer to have a parent.
				Control parent = this.dockableContainer.splitContainer.Parent;

				// при ситуации что идет вытаскивание закрепляемого окна
				if (e.Button == MouseButtons.Left && parent != null)
				{
					// если курсор сдвинет на расстояние захвата, то начинается вытаскивание
					if (Math.Abs(mousePointNew.X - this.mousePoint.X) >= 5 ||
						Math.Abs(mousePointNew.Y - this.mousePoint.Y) >= 5)
					{
						// The stored press point is converted back to client coordinates, so a
						// drag that began on a caption button never floats the window.
						Point pointCaption = this.PointToClient(this.mousePoint);
						// Если вытаскивание происходит не с кнопок заголовка, то вытаскиваем
						if (!rectPosition.Contains(pointCaption) && !rectAutoHide.Contains(pointCaption) &&
							!rectClose.Contains(pointCaption))
						{
							// After ShowDockableForm the container has a floating form, so the
							// check just below skips the button update for this move.
							this.dockableContainer.ThisForm.Location = Point.Empty;
							this.dockableContainer.ShowDockableForm(mousePointNew.X - this.mousePoint.X,
								mousePointNew.Y - this.mousePoint.Y);
						}
					}
				}
				// если окно не стало плавающим, то обновляем состояния кнопок
				if (this.dockableForm == null)
				{
					this.ButtonStatesUpdate(e.Location, e.Button == MouseButtons.Left, false);
					this.Invalidate(rectPosition);
					this.Invalidate(rectAutoHide);
					this.Invalidate(rectClose);
				}
			}
			else	// плавающее окно
			{
				Rectangle rect = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent + frameThickness,
					closeButtonOffset.Y - frameThickness, closeButtonSize.Width, closeButtonSize.Height);
				// closeElement returns to Normal on every move and becomes Hot only while no
				// button is held and the pointer is over the close button.
				this.closeElement = VisualStyleElement.Window.SmallCloseButton.Normal;
				//при отсутствии нажатой клавиши, закрывающая кнопка подсвечивается
				if (e.Button == MouseButtons.None && rect.Contains(e.Location))
				{
					this.closeElement = VisualStyleElement.Window.SmallCloseButton.Hot;
					this.Invalidate(rect);
				}
				// при нажатой левой кнопке перемещаем плавающее окно
				if (e.Button == MouseButtons.Left)
				{
					// The pointer and area overlays are shown on the first drag step only.
					// Clearing Region first lets the pointer form show in full.
					if (!this.centralPanel.PointersForm.Visible)
					{
						this.centralPanel.PointersForm.Region = null;
						this.centralPanel.PointersForm.Show(this.centralPanel);
						this.centralPanel.PointersForm.BringToFront();
					}
					if (!this.centralPanel.AreaForm.Visible)
					{
						this.centralPanel.AreaForm.Show(this.centralPanel);
						this.centralPanel.AreaForm.BringToFront();
					}

					// Moves the form by the delta since the previous step, and mousePoint is then
					// advanced to the new point. A pointer going from x = 500 to x = 510 moves a
					// form at Left 300 to Left 310.
					this.dockableForm.Location = new Point(this.dockableForm.Left + mousePointNew.X - this.mousePoint.X,
						this.dockableForm.Top + mousePointNew.Y - this.mousePoint.Y);

					// не даём окну уйти за пределы рабочей области основного экрана
					Rectangle screenRect = Screen.PrimaryScreen.WorkingArea;
					if (dockableForm.Top < screenRect.Top)
						dockableForm.Top = screenRect.Top;
					if (dockableForm.Top > screenRect.Bottom - captionHeight)
						dockableForm.Top = screenRect.Bottom - captionHeight;
					if (dockableForm.Right <= screenRect.Left)
						dockableForm.Left = screenRect.Left - dockableForm.Width + 1;

					if (dockableForm.Left >= screenRect.Right)
						dockableForm.Left = screenRect.Right - 1;
					this.mousePoint = mousePointNew;
					PointersForm curPointerForm = this.centralPanel.PointersForm;
					// The central panel's parent form is forced to update on every tenth step,
					// while the dragged form updates on every step.
					this.mouseMoveCount++;
					if (this.mouseMoveCount >= 10)
					{
						this.mouseMoveCount = 0;
						this.centralPanel.ParentForm.Update();
					}
					this.dockableForm.Update();


					// The pointer form is re-initialised with the central panel if OnMouseDown
					// reset it, then chooses its active pointer from the screen position.
					if (curPointerForm.CentralPanel == null)
						curPointerForm.Init(this.centralPanel, this.dockableContainer);
					curPointerForm.Update(mousePointNew);
					this.centralPanel.AreaForm.AdjustBounds();
					// окно скрывается, если указатель над центром или над заголовком
					bool isVisible = true;
					// While the pointer is over the Center or Caption docking pointer, the
					// floating form is hidden.
					if (curPointerForm.ActivePointer == 
						PointersForm.DockPointer.Center || 
						curPointerForm.ActivePointer == 
						PointersForm.DockPointer.Caption)
						isVisible = false;
					// When the form reappears it is first shown with an empty region, so the
					// overlays can be raised above it before its real region is restored.
					if (!this.dockableForm.Visible)
					{
						// показываем форму с пустой областью, чтоб указатели остались поверх
						if (isVisible)
						{
							this.dockableForm.Region = new Region(Rectangle.Empty);
							this.dockableForm.Visible = isVisible;
							this.centralPanel.PointersForm.BringToFront();
							this.centralPanel.AreaForm.BringToFront();
							this.dockableForm.Region = null;
							return;
						}
					}
					this.dockableForm.Visible = isVisible;
					return;
				}
			}
		}

		// событие по отжатию кнопки мыши
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// определяется положение курсора и которой кнопкой закрывается
			if (this.isParentAutoHide)
			{
				// Auto-hide mode: release over a button triggers it.
				this.ButtonStatesUpdate(e.Location, e.Button == MouseButtons.Left, false);
				// Only the release point decides the action, so a press on the caption text
				// followed by a release over a button still triggers that button.
				if (e.Button == MouseButtons.Left)
				{
					Rectangle rectClose = new Rectangle(this.Width - 17, 0, 16, 15);
					Rectangle rectAutoHide = new Rectangle(this.Width - 35, 0, 16, 15);
					if (rectAutoHide.Contains(e.Location))
					{
						// In auto-hide mode the pushpin docks the active container back and the
						// close button hides the active window.
						this.autoHidePage.autoHideSplit.ActiveContainerToDockable();
					}
					else if (rectClose.Contains(e.Location))
					{
						this.autoHidePage.autoHideSplit.HideActiveWindow(false);
					}
				}
				this.ContextMenuStrip = null;
				return;
			}
			// Ends any drag; the next press sets a new baseline.
			this.mousePoint = Point.Empty;
			// если подключали закрепляемое окно
			if (this.dockableForm == null)
			{
				this.ButtonStatesUpdate(e.Location, e.Button == MouseButtons.Left, false);
				// кнопка для закрепляемого
				if (e.Button == MouseButtons.Left)
				{
					Rectangle rectAutoHide = new Rectangle(this.Width - 35, 0, 16, 15);
					Rectangle rectClose = new Rectangle(this.Width - 17, 0, 16, 15);
					// положение курсора при отпускании левой кнопки мыши
					if (rectAutoHide.Contains(e.Location))
					{
						// In docked mode the pushpin sends the container to auto-hide and the
						// close button hides its active window.
						this.dockableContainer.ContainerToAutoHide();	// в сворачивающееся
					}
					else if (rectClose.Contains(e.Location))
					{
						this.dockableContainer.HideActiveWindow(false);	// скрытие
					}
				}
			}
			else	// плавающее окно
			{
				// Releasing any button on a floating caption repaints the form and this caption,
				// then hands over to ShowDockContainer(true).
				this.dockableForm.Invalidate();
				this.Invalidate();
				this.dockableContainer.ShowDockContainer(true);
			}
			this.ContextMenuStrip = null;
		}

		// отработка ухода мышью с этого окна при погашении окна
		protected override void OnMouseLeave(EventArgs e)
		{
			if (this.isParentAutoHide)
			{
				// Point.Empty, (0,0), lies left of the buttons for captions wider than 51 pixels,
				// so the buttons drop their hover looks. Control.MouseButtons supplies the button
				// state because leave events carry no mouse data.
				this.ButtonStatesUpdate(Point.Empty, Control.MouseButtons == MouseButtons.Left, false);
				this.Invalidate();
				AutoHideSplit split = this.autoHidePage.autoHideSplit;
				if (split.ActiveWindow == null)
					return;
				Tab tab = split.autoHideStrip.FindTab(split.ActiveWindow);
				if (!tab.IsWindowFocused)
				{
					// When the active window does not have focus, leaving the caption starts the
					// split's timer2.
					split.timer2.Enabled = true;
					return;
				}
			}
			else
			{
				// A floating caption only needs its close button reset to Normal and repainted.
				if (this.dockableForm != null)
				{
					Rectangle rect = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent + frameThickness,
						closeButtonOffset.Y - frameThickness, closeButtonSize.Width, closeButtonSize.Height);
					this.closeElement = VisualStyleElement.Window.SmallCloseButton.Normal;
					this.Invalidate(rect);
					return;
				}
				ButtonStatesUpdate(Point.Empty, Control.MouseButtons == MouseButtons.Left, false);
				this.Invalidate();
			}
		}

		// выполнение операций по нажатию закрывающей кнопки
		protected override void OnMouseClick(MouseEventArgs e)
		{
			// Auto-hide captions ignore clicks here, and docked captions handle their buttons in
			// OnMouseUp, so only the floating close button acts.
			if (this.isParentAutoHide)
				return;
			if (this.dockableForm != null)
			{
				Rectangle rect = new Rectangle(this.Width + closeButtonOffset.X - captionTextIndent + frameThickness,
					closeButtonOffset.Y - frameThickness, closeButtonSize.Width, closeButtonSize.Height);
				if (e.Button == MouseButtons.Left && rect.Contains(e.Location))
				{
					// A left click completed over the close button hides every window of the
					// floating container.
					this.dockableContainer.HideAll(false);
				}
			}
		}

		// показ окна при двойном нажатии
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			// Double-clicking docked floats the window, offset away from the side it was docked
			// to: Right gives (-30, 20) and Bottom gives (30, -20). Double-clicking floating
			// re-docks via ShowDockContainer(false).
			if (this.isParentAutoHide)
				return;
			if (e.Button == MouseButtons.Left)
			{
				if (this.dockableForm == null)
				{
					switch (this.dockableContainer.DockToPrev)
					{
						case DockStyle.None:
						case DockStyle.Left:
						case DockStyle.Fill:
							this.dockableContainer.ShowDockableForm(30, 20);
							break;
						case DockStyle.Right:
							this.dockableContainer.ShowDockableForm(-30, 20);
							break;
						case DockStyle.Top:
							this.dockableContainer.ShowDockableForm(30, 20);
							break;
						case DockStyle.Bottom:
							this.dockableContainer.ShowDockableForm(30, -20);
							break;
					}
				}
				else
				{
					this.dockableContainer.ShowDockContainer(false);
				}
			}
		}

		// Метод изменения состояния кнопок
		internal void ButtonStatesUpdate(Point mousepoint, bool isleftmousebuttondown, bool frommousedownevent)
		{
			bool isControlFocused = false;
			// получим входные данные для положений состояния кнопок
			if (this.isParentAutoHide)	// окно в панели сворачивания
			{
				DockingWindow dockingWindow  = autoHidePage.autoHideSplit.ActiveWindow;
				Tab tab = autoHidePage.autoHideSplit.autoHideStrip.FindTab(dockingWindow);

				// In auto-hide mode, with no active window or tab, the method returns and every
				// state is left unchanged.
				if (dockingWindow == null || tab == null)
					return;

				isControlFocused = tab.IsWindowFocused;
			}
			else
			{
				isControlFocused = this.dockableContainer.ContainsFocus;
			}

			// задаем области кнопок и точек меню
			Rectangle positionRect = new Rectangle(this.Width - 51, 0, 16, 15);
			Rectangle autoHideRect = new Rectangle(this.Width - 35, 0, 16, 15);
			Rectangle closeRect = new Rectangle(this.Width - 17, 0, 16, 15);

			// устанавливаем на такой случай, что нужо отжать кнопку мыши для какой-то кнопки
			if (!isleftmousebuttondown)
				this.captionButtonWasDown = false;
			// Ситуация для кнопки положения
			if (positionRect.Contains(mousepoint))
			{
				// Ситуация при нажатии кнопки
				if (frommousedownevent)
				{
					if (isleftmousebuttondown)
						this.positionButtonState = CaptionButtonState.Pressed;
					// устанавливаем нажатие на одну из кнопок
					this.captionButtonWasDown = true;
				}
				// Ситуация при движении или отпускании мыши
				else
				{
					// подсвеченная кнопка становится нажатой
					if (isleftmousebuttondown)
					{
						if (this.positionButtonState != CaptionButtonState.Inactive &&
							this.positionButtonState != CaptionButtonState.Active)
							this.positionButtonState = CaptionButtonState.Pressed;
						else
						{
							if (isControlFocused)
								this.positionButtonState = CaptionButtonState.Active;
							else
								this.positionButtonState = CaptionButtonState.Inactive;
						}
					}
					// если не было нажатия левой кнопкой мыши
					else
					{
						if (isControlFocused)
							this.positionButtonState = CaptionButtonState.Focused;
						else
							this.positionButtonState = CaptionButtonState.InactiveFocused;
					}
				}
				// в случае если кнопка не подсвечена, то делаем следующую секцию
				if (this.positionButtonState == CaptionButtonState.Inactive ||
					this.positionButtonState == CaptionButtonState.Active)
				{
					// состояние кнопки сворачивания
					if (this.autoHideButtonState != CaptionButtonState.Inactive &&
						this.autoHideButtonState != CaptionButtonState.Active)
					{
						if (isControlFocused)
							this.autoHideButtonState = CaptionButtonState.Focused;
						else
							this.autoHideButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.autoHideButtonState = CaptionButtonState.Active;
						else
							this.autoHideButtonState = CaptionButtonState.Inactive;
					}
					// состояние закрытия
					if (this.closeButtonState != CaptionButtonState.Inactive &&
						this.closeButtonState != CaptionButtonState.Active)
					{
						if (isControlFocused)
							this.closeButtonState = CaptionButtonState.Focused;
						else
							this.closeButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.closeButtonState = CaptionButtonState.Active;
						else
							this.closeButtonState = CaptionButtonState.Inactive;
					}
					return;
				}
				// при подсвеченной кнопке остальные кнопки теряют подсветку
				if (isControlFocused)
					this.autoHideButtonState = CaptionButtonState.Active;
				else
					this.autoHideButtonState = CaptionButtonState.Inactive;
				if (isControlFocused)
					this.closeButtonState = CaptionButtonState.Active;
				else
					this.closeButtonState = CaptionButtonState.Inactive;
				return;
			}
			// если курсор расположен над кнопкой
			else if (autoHideRect.Contains(mousepoint))
			{
				// изменение в зависимости от того на значение было нажатие над кнопкой или за ее пределами
				if (frommousedownevent)
				{
					if (isleftmousebuttondown)
						this.autoHideButtonState = CaptionButtonState.Pressed;
					this.captionButtonWasDown = true;
				}
				else
				{
					if (isleftmousebuttondown)
					{
						if (this.autoHideButtonState != CaptionButtonState.Inactive &&
							this.autoHideButtonState != CaptionButtonState.Active)
							this.autoHideButtonState = CaptionButtonState.Pressed;
						else
						{
							if (isControlFocused)
								this.autoHideButtonState = CaptionButtonState.Active;
							else
								this.autoHideButtonState = CaptionButtonState.Inactive;
						}
					}
					else
					{
						if (isControlFocused)
							this.autoHideButtonState = CaptionButtonState.Focused;
						else
							this.autoHideButtonState = CaptionButtonState.InactiveFocused;
					}
				}
				// This follows the same rules as the position branch, with the pushpin as the
				// button under the pointer.
				if (this.autoHideButtonState == CaptionButtonState.Inactive ||
					this.autoHideButtonState == CaptionButtonState.Active)
				{
					if (this.positionButtonState != CaptionButtonState.Inactive &&
						this.positionButtonState != CaptionButtonState.Active)
					{
						if (isControlFocused)
							this.positionButtonState = CaptionButtonState.Focused;
						else
							this.positionButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.positionButtonState = CaptionButtonState.Active;
						else
							this.positionButtonState = CaptionButtonState.Inactive;
					}
					if (this.closeButtonState != CaptionButtonState.Inactive &&
						this.closeButtonState != CaptionButtonState.Active)
					{
						if (isControlFocused)
							this.closeButtonState = CaptionButtonState.Focused;
						else
							this.closeButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.closeButtonState = CaptionButtonState.Active;
						else
							this.closeButtonState = CaptionButtonState.Inactive;
					}
					return;
				}
				if (isControlFocused)
					this.positionButtonState = CaptionButtonState.Active;
				else
					this.positionButtonState = CaptionButtonState.Inactive;
				if (isControlFocused)
					this.closeButtonState = CaptionButtonState.Active;
				else
					this.closeButtonState = CaptionButtonState.Inactive;
				return;
			}
			else if (closeRect.Contains(mousepoint))
			{
				// Same rules again, with the close button under the pointer.
				if (frommousedownevent)
				{
					if (isleftmousebuttondown)
						this.closeButtonState = CaptionButtonState.Pressed;
					this.captionButtonWasDown = true;
				}
				else
				{
					if (isleftmousebuttondown)
					{
						if (this.closeButtonState != CaptionButtonState.Inactive &&
							this.closeButtonState != CaptionButtonState.Active)
							this.closeButtonState = CaptionButtonState.Pressed;
						else
						{
							if (isControlFocused)
								this.closeButtonState = CaptionButtonState.Active;
							else
								this.closeButtonState = CaptionButtonState.Inactive;
						}
					}
					else
					{
						if (isControlFocused)
							this.closeButtonState = CaptionButtonState.Focused;
						else
							this.closeButtonState = CaptionButtonState.InactiveFocused;
					}
				}
				if (this.closeButtonState == CaptionButtonState.Inactive ||
					this.closeButtonState == CaptionButtonState.Active)
				{
					if (this.autoHideButtonState != CaptionButtonState.Inactive &&
						this.autoHideButtonState != CaptionButtonState.Active)
					{
						if (isControlFocused)
							this.autoHideButtonState = CaptionButtonState.Focused;
						else
							this.autoHideButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.autoHideButtonState = CaptionButtonState.Active;
						else
							this.autoHideButtonState = CaptionButtonState.Inactive;
					}
					if (this.positionButtonState != CaptionButtonState.Inactive &&
						this.positionButtonState != CaptionButtonState.Active)
					{
						if (isControlFocused)
							this.positionButtonState = CaptionButtonState.Focused;
						else
							this.positionButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.positionButtonState = CaptionButtonState.Active;
						else
							this.positionButtonState = CaptionButtonState.Inactive;
					}
					return;
				}
				if (isControlFocused)
					this.autoHideButtonState = CaptionButtonState.Active;
				else
					this.autoHideButtonState = CaptionButtonState.Inactive;
				if (isControlFocused)
					this.positionButtonState = CaptionButtonState.Active;
				else
					this.positionButtonState = CaptionButtonState.Inactive;
				return;
			}
			// Если курсор мыши не над одной из кнопок
			else
			{
				// Состояние, когда ранее была нажата одна из кнопок
				if (this.captionButtonWasDown)
				{
					// подсвеченные кнопки остаются подсвеченными, остальные без подсветки
					if (this.positionButtonState != CaptionButtonState.Inactive &&
						this.positionButtonState != CaptionButtonState.Active)
					{
						// After a press on some button, moving off all buttons with the left
						// button held keeps each button's highlighted-or-plain class, recoloured
						// for the current focus.
						if (isControlFocused)
							this.positionButtonState = CaptionButtonState.Focused;
						else
							this.positionButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.positionButtonState = CaptionButtonState.Active;
						else
							this.positionButtonState = CaptionButtonState.Inactive;
					}
					if (this.autoHideButtonState != CaptionButtonState.Inactive &&
						this.autoHideButtonState != CaptionButtonState.Active)
					{
						if (isControlFocused)
							this.autoHideButtonState = CaptionButtonState.Focused;
						else
							this.autoHideButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.autoHideButtonState = CaptionButtonState.Active;
						else
							this.autoHideButtonState = CaptionButtonState.Inactive;
					}
					if (this.closeButtonState != CaptionButtonState.Inactive &&
						this.closeButtonState != CaptionButtonState.Active)
					{
						if (isControlFocused)
							this.closeButtonState = CaptionButtonState.Focused;
						else
							this.closeButtonState = CaptionButtonState.InactiveFocused;
					}
					else
					{
						if (isControlFocused)
							this.closeButtonState = CaptionButtonState.Active;
						else
							this.closeButtonState = CaptionButtonState.Inactive;
					}
					return;
				}
				// устанавливаем состояние кнопок в случае отсутствия нажатий кнопок
				// в зависимости от фокусировки
				if (isControlFocused)
					this.positionButtonState = CaptionButtonState.Active;
				else
					this.positionButtonState = CaptionButtonState.Inactive;
				// With no press pending, all three buttons return to their plain Active or
				// Inactive look by focus.
				if (isControlFocused)
					this.autoHideButtonState = CaptionButtonState.Active;
				else
					this.autoHideButtonState = CaptionButtonState.Inactive;
				if (isControlFocused)
					this.closeButtonState = CaptionButtonState.Active;
				else
					this.closeButtonState = CaptionButtonState.Inactive;
			}
		}

		// обработчик контекстного меню
		private void ToolStripMenuItem_Click(Object sender, EventArgs e)
		{
			// Dispatches on item Name, which must match the strings set in InitializeComponent.
			// The item ticked in the constructor for the current mode has no case here, so
			// choosing it does nothing.
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

			if (menuItem != null)
			{
				// определяем, находится ли окно в панели сворачивания
				if (this.isParentAutoHide)
				{
					switch (menuItem.Name)
					{
						case "самостоятельноеToolStripMenuItem":
							this.autoHidePage.autoHideSplit.ActiveWindowToFloating();
							break;
						case "закрепляемоеToolStripMenuItem":
							this.autoHidePage.autoHideSplit.ActiveWindowToDockable();
							break;
						case "вкладкаToolStripMenuItem":
							this.autoHidePage.autoHideSplit.ActiveWindowToTabbed();
							break;
						case "скрытьToolStripMenuItem":
							this.autoHidePage.autoHideSplit.HideActiveWindow(false);
							break;
					}
				}
				else
				{
					// The menu is detached before the container changes mode.
					ContextMenuStrip = null;
					switch (menuItem.Name)
					{
						case "самостоятельноеToolStripMenuItem":
							this.dockableContainer.WindowToFloating();
							break;
						case "вкладкаToolStripMenuItem":
							this.dockableContainer.WindowToTabbed();
							break;
						case "сворачивающеесяToolStripMenuItem":
							this.dockableContainer.WindowToAutoHide();
							break;
						case "скрытьToolStripMenuItem":
							this.dockableContainer.HideActiveWindow(false);
							break;
					}
				}
			}
		}

		// при открытии меню пункт вкладки доступен, если есть контейнер вкладок
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// Auto-hide mode has to reach the central panel through the strip chain, because the
			// centralPanel property returns null there.
			CentralPanel centralPanel = null;
			if (this.isParentAutoHide)
				centralPanel = this.autoHidePage.autoHideSplit.autoHideStrip.dockPanel.centralPanel;
			else
				centralPanel = this.centralPanel;
			if (centralPanel.TabbedContainer != null)
				вкладкаToolStripMenuItem.Enabled = true;
			else
				вкладкаToolStripMenuItem.Enabled = false;
		}

		// показ подсказки через таймер
		private void timer1_Tick(object sender, EventArgs e)
		{
			// Later checks override earlier ones, so close wins over pushpin, and pushpin over
			// position. An empty string clears the tooltip when no button is hovered.
			string strTooltip = "";
			if (this.positionButtonState == CaptionButtonState.Focused ||
				this.positionButtonState == CaptionButtonState.InactiveFocused)
				strTooltip = Settings.windowPositionText;
			if (this.autoHideButtonState == CaptionButtonState.Focused ||
				this.autoHideButtonState == CaptionButtonState.InactiveFocused)
				strTooltip = Settings.autoHideText;
			if (this.closeButtonState == CaptionButtonState.Focused ||
				this.closeButtonState == CaptionButtonState.InactiveFocused)
				strTooltip = Settings.closeText;
			this.toolTip1.SetToolTip(this, strTooltip);
		}

		// The static event would otherwise keep a disposed caption alive and updating its menu.
		protected override void Dispose(bool disposing)
		{
			// A newly built delegate removes the one added in the constructor, because delegate
			// equality compares target and method.
			if (disposing)
				Settings.LanguageChanged -= new EventHandler(Settings_LanguageChanged);
			base.Dispose(disposing);
		}

		// обработчик события смены язков
		private void Settings_LanguageChanged(object sender, EventArgs e)
		{
			// Refreshes the same five texts the constructor set; the ticked state of the items is
			// left as it is.
			this.самостоятельноеToolStripMenuItem.Text = Settings.floatingText;
			this.закрепляемоеToolStripMenuItem.Text = Settings.dockableText;
			this.вкладкаToolStripMenuItem.Text = Settings.tabbedDocumentText;
			this.сворачивающеесяToolStripMenuItem.Text = Settings.autoHideText;
			this.скрытьToolStripMenuItem.Text = Settings.hideText;
		}

	}
}
