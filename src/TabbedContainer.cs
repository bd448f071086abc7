/*
 * Hosts several docking windows as tabbed documents: each window gets a DocTab in a strip across
 * the top, and the windows sit stacked in a panel below with only the checked one visible. Fill
 * rebuilds tabs and panel contents from windowSet, CheckedPage then chooses the visible window and
 * focuses it, AdjustTabBounds lays out the tabs and AdjustBounds places the strip and panel. The
 * tab context menu moves the checked window to a floating form, a dockable container or an
 * auto-hide strip, or hides it; every one of these paths calls HideActiveWindow to take it out of
 * this container. Menu captions come from Settings and are refreshed on LanguageChanged, which
 * Dispose unsubscribes from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace DockingWindows {
	/// <summary>
	/// Контейнер, который вместо окон имеет набор вкладок.
	/// </summary>
	public partial class TabbedContainer : DockContainer {

		/// <summary>
		/// X offset of the first tab inside the strip.
		/// </summary>
		private static int LeftTabsIndent = 3;
		/// <summary>
		/// Pixels kept free at the right end of the strip; AdjustTabBounds hides a tab whose right
		/// edge would cross strip width minus this.
		/// </summary>
		private static int RightTabsIndent = 60;

		/// <summary>
		/// Read from Settings on every use, so a changed height takes effect on the next
		/// AdjustBounds.
		/// </summary>
		private static int tabHeight {
			get {
				return Settings.DocTabHeight;
			}
		}

		/// <summary>
		/// Window-to-tab map rebuilt by Fill; layout and z-ordering walk its Values, so tab order
		/// is its enumeration order, filled in windowSet order.
		/// </summary>
		Dictionary<DockingWindow, DocTab> dockingPages = new Dictionary<DockingWindow, DocTab>();

		/// <summary>
		/// The designer leaves tabStrip.TabbedContainer null, so it is linked back here.
		/// LanguageChanged is a static event, so this subscription keeps the instance reachable
		/// until Dispose removes it.
		/// </summary>
		public TabbedContainer()
			: base() {
			InitializeComponent();
			tabStrip.TabbedContainer = this;
			tabStrip.SizeChanged += new EventHandler(tabStrip_SizeChanged);
			самостоятельноеToolStripMenuItem.Text =
				DockingWindows.Settings.floatingText;
			закрепляемоеToolStripMenuItem.Text =
				DockingWindows.Settings.dockableText;
			вкладкаToolStripMenuItem.Text =
				DockingWindows.Settings.tabbedDocumentText;
			сворачивающеесяToolStripMenuItem.Text = Settings.autoHideText;
			скрытьToolStripMenuItem.Text = Settings.hideText;
			DockingWindows.Settings.LanguageChanged +=
				new EventHandler(Settings_LanguageChanged);
		}

		DockingWindow checkedPage = null;
		/// <summary>
		/// Null only clears the field and leaves tabs and visibility as they are; a window without
		/// a tab here is ignored. Otherwise exactly one tab is checked and only its window shown.
		/// </summary>
		internal override DockingWindow CheckedPage {
			get {
				return checkedPage;
			}
			set {
				if (value == null) {
					checkedPage = null;
					return;
				}
				if (!dockingPages.ContainsKey(value)) {
					return;
				}
				checkedPage = value;
				DocTab tab;
				bool needToCheck;
				foreach (DockingWindow win in dockingPages.Keys) {
					tab = dockingPages[win];
					needToCheck = false;
					if (win == value) {
						needToCheck = true;
					}
					tab.Checked = needToCheck;
					// Visible is written only when it differs, so windows already in the right
					// state are left untouched.
					if (win.Visible != needToCheck) {
						win.Visible = needToCheck;
					}
				}
				FocusCheckedPage();
				// Tabs overlap, so every other tab is sent to the back to put the checked one in
				// front. With three tabs and index 1 checked, tab 0 goes back, then tab 2 behind
				// it, giving front to back 1, 0, 2.
				DocTab[] arr = new DocTab[dockingPages.Count];
				dockingPages.Values.CopyTo(arr, 0);
				int checkedIndex = -1;
				for (int i = 0; i < arr.Length; i++) {
					if (arr[i].Checked) {
						checkedIndex = i;
					}
				}
				if (checkedIndex != -1) {
					for (int i = checkedIndex - 1; i >= 0; i--) {
						arr[i].SendToBack();
					}
					for (int i = checkedIndex + 1; i < arr.Length; i++) {
						arr[i].SendToBack();
					}
				}
				foreach (DocTab t in arr) {
					t.Invalidate();
				}
			}
		}

		/// <summary>
		/// Windows are added hidden, so a caller must set CheckedPage afterwards to show one.
		/// Controls.Clear detaches the windows without disposing them, while the old tabs are
		/// disposed explicitly. Every hosted window is switched to the TabbedDocument state.
		/// </summary>
		internal override void Fill() {
			tabStrip.Controls.Clear();
			pagesPanel.Controls.Clear();
			foreach (DocTab oldTab in dockingPages.Values) {
				oldTab.Dispose();
			}
			dockingPages.Clear();
			for (int ind = 0; ind < windowSet.Count; ind++) {
				DockingWindow win = windowSet[ind];
				DocTab tab = new DocTab(win);
				win.STATE = DockingWindow.State.TabbedDocument;
				dockingPages.Add(win, tab);
				tab.MouseDown += new MouseEventHandler(tab_MouseDown);
				tab.ContextMenuStrip = contextMenuStrip1;
			}
			// With no windows, both the strip and the pages panel are hidden.
			bool vis = false;
			if (windowSet.Count > 0) {
				vis = true;
			}
			tabStrip.Visible = vis;
			pagesPanel.Visible = vis;
			foreach (DockingWindow win in dockingPages.Keys) {
				DocTab tab = dockingPages[win];
				win.Visible = false;
				pagesPanel.Controls.Add(win);
				tabStrip.Controls.Add(tab);
			}
			AdjustTabBounds();
		}

		/// <summary>
		/// Paints the 2-pixel border that AdjustBounds leaves around the strip and panel: a gray
		/// outer line and a control-colored inner one.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.DrawRectangle(SystemPens.GrayText, 0, 0, this.Width - 1, this.Height - 1);
			g.DrawRectangle(SystemPens.Control, 1, 1, this.Width - 3, this.Height - 3);
		}

		/// <summary>
		/// Negative sizes are ignored and leave the current bounds unchanged.
		/// </summary>
		internal override void AdjustBounds(int x, int y, int width, int height) {
			if (width < 0 || height < 0) {
				return;
			}
			this.Bounds = new Rectangle(x, y, width, height);
			// This leaves a 2-pixel frame for OnPaint. With tabHeight 17 and height 200, the strip
			// spans y 2 to 20 and the pages panel starts at 20 with height 178, so it ends at 198.
			tabStrip.Bounds = new Rectangle(2, 2, width - 4, tabHeight + 1);
			pagesPanel.Bounds = new Rectangle(2, tabHeight + 3,
				width - 4, height - tabHeight - 5);
			// Hidden windows are resized too, so a window shown later by CheckedPage already fits
			// the panel.
			foreach (Control ctrl in pagesPanel.Controls) {
				ctrl.Bounds = pagesPanel.ClientRectangle;
			}
		}

		void tabStrip_SizeChanged(object sender, EventArgs e) {
			AdjustTabBounds();
		}

		/// <summary>
		/// Tabs go left to right, each starting TabWidth minus DocTab.TabIndent after the previous
		/// one, so neighbours overlap. With a strip 300 wide the limit is 240; a tab at TabLeft 170
		/// with TabWidth 80 ends at 250 and is hidden. A hidden tab's window stays in the panel.
		/// </summary>
		void AdjustTabBounds() {
			if (dockingPages.Count == 0) {
				return;
			}
			foreach (DocTab tab in dockingPages.Values) {
				tab.Size = new Size(tabStrip.Width, tabStrip.Height - 1);
				tab.MakeMaxSize();
			}
			int tabLeft = LeftTabsIndent;
			foreach (DocTab tab in dockingPages.Values) {
				tab.Top = 1;
				tab.TabLeft = tabLeft;
				if ((tab.TabLeft + tab.TabWidth) > (tabStrip.Width - RightTabsIndent)) {
					tab.Visible = false;
				}
				else {
					tab.Visible = true;
				}
				tab.Invalidate();
				tabLeft += tab.TabWidth - DocTab.TabIndent;
			}
			tabStrip.Invalidate();
		}

		/// <summary>
		/// The new window becomes the checked page, then the container is laid out again.
		/// </summary>
		public override void AddWindow(DockingWindow window) {
			windowSet.Add(window);
			Fill();
			CheckedPage = window;
			AdjustBounds();
		}

		/// <summary>
		/// Focus goes to the window's last focused inner control if it can take focus, else the
		/// window, else this container. The container focused before the call and the previous
		/// lastFocusedContainer get their caption and dockable form repainted so their focus look
		/// updates.
		/// </summary>
		internal void FocusCheckedPage() {
			DockContainer cont = centralPanel.focusedContainer;
			if (checkedPage != null && dockingPages.ContainsKey(checkedPage)) {
				DockingWindow checkedWindow = checkedPage;
				Control ctrl = checkedWindow.LastFocusedControl;
				if (ctrl != null && ctrl != checkedWindow && ctrl.CanFocus) {
					ctrl.Focus();
				}
				else if (checkedPage.CanFocus) {
					checkedPage.Focus();
				}
				else {
					this.Focus();
				}
			}
			else {
				this.Focus();
			}
			if (cont != null) {
				DockableContainer dCont = cont as DockableContainer;
				if (dCont != null) {
					dCont.caption1.Invalidate();
				}
				if (dCont != null && dCont.dockableForm != null) {
					dCont.dockableForm.Invalidate();
					dCont.dockableForm.Update();
				}
			}
			if (centralPanel.lastFocusedContainer != null
				&& cont != centralPanel.lastFocusedContainer) {
				DockableContainer dCont = centralPanel.lastFocusedContainer as DockableContainer;
				if (dCont != null) {
					dCont.caption1.Invalidate();
				}
				if (dCont != null && dCont.dockableForm != null) {
					dCont.dockableForm.Invalidate();
					dCont.dockableForm.Update();
				}
			}
			centralPanel.lastFocusedContainer = this;
		}


		/// <summary>
		/// With tofloating false the window is recorded in hideContainer with this container as
		/// parent so it can be restored later; callers that re-home the window pass true. The
		/// neighbour at the same index, or the one before it, is checked next: removing B from
		/// A,B,C checks C, removing C checks B.
		/// </summary>
		internal void HideActiveWindow(bool tofloating) {
			if (checkedPage == null) {
				return;
			}
			DockingWindow win = checkedPage;
			int ind = windowSet.IndexOf(win);
			windowSet.Remove(win);
			if (!tofloating) {
				HideWindowInfo info = new HideWindowInfo();
				info.State = DockingWindow.State.TabbedDocument;
				info.WindowParent = this;
				info.Bounds = new Rectangle(Point.Empty, this.Size);
				info.DockToPrev = DockToPrev;
				info.PrevDock = prevContainer;
				centralPanel.dockPanel.hideContainer.Add(win, info);
			}
			Fill();
			if (windowSet.Count > 0) {
				if (ind < windowSet.Count) {
					CheckedPage = Items[ind];
				}
				else {
					CheckedPage = Items[ind - 1];
				}
				AdjustBounds();
			}
		}

		/// <summary>
		/// Fires once, 100 ms after WindowToAutoHide opened a split, and collapses that split.
		/// </summary>
		void timer_Tick(object sender, EventArgs e) {
			Timer t = sender as Timer;
			// The timer is one-shot; it is switched off and disposed on its first tick.
			t.Enabled = false;
			t.Dispose();
			if (autoHideTemp != null) {
				autoHideTemp.STATE = AutoHideState.Hide;
			}
		}

		/// <summary>
		/// Split opened by the last WindowToAutoHide that reused an existing container, waiting for
		/// timer_Tick.
		/// </summary>
		AutoHideSplit autoHideTemp = null;

		/// <summary>
		/// Reuses the window's former dockable container only if centralPanel still holds it;
		/// otherwise a new container built by CreateDockableContainer is added to the central
		/// panel.
		/// </summary>
		public void WindowToDockable() {
			DockingWindow win = checkedPage;
			DockableContainer cont = null;
			if (win.OldDockableContainer != null) {
				for (int i = 0; i < centralPanel.Items.Count; i++) {
					DockableContainer contTemp = centralPanel.Items[i] as DockableContainer;
					if (contTemp != null &&  win.OldDockableContainer == contTemp) {
						cont = contTemp;
					}
				}
			}
			if (cont == null) {
				cont = CreateDockableContainer();
				cont.Name = win.Name + "Container";
				cont.Items.Add(win);
				HideActiveWindow(true);
				centralPanel.AddContainer(cont, true);
			}
			else {
				HideActiveWindow(true);
				cont.AddWindow(win);
			}
		}

		/// <summary>
		/// The screen position is read before HideActiveWindow removes the window. The form's size
		/// is 1.5 times this container's split share: on an 800 by 600 panel docked Top with
		/// Panel1Part 0.4 it is 800 by 360, offset 20, 10 from this container.
		/// </summary>
		internal void WindowToFloating() {
			if (checkedPage == null) {
				return;
			}
			Point point = this.PointToScreen(Point.Empty);
			DockingWindow win = checkedPage;
			CentralPanel centPan = centralPanel;
			HideActiveWindow(true);
			FloatingForm flForm = new FloatingForm();
			flForm.DockingWindow = win;
			flForm.CentralPanel = centPan;
			flForm.Location = point;
			flForm.Location = new Point(flForm.Left + 20, flForm.Top + 10);
			if (DockToPrev == DockStyle.Top || DockToPrev == DockStyle.Bottom) {
				flForm.Size = new Size(centPan.Width, 
					(int)(centPan.Height * this.SplitContainer.Panel1Part * 1.5));
			}
			else {
				flForm.Size = new Size(
					(int)(centPan.Width * this.SplitContainer.Panel1Part * 1.5), 
					centPan.Height);
			}
			flForm.Show(centPan);
		}

		/// <summary>
		/// The docking data and target strip are read before the window is removed; any DockToPanel
		/// other than Right, Top or Bottom selects the left strip. An auto-hide container with the
		/// same DockToPrev and PrevContainer is reused, the last match winning; it is shown with
		/// the window active, then hidden by the timer.
		/// </summary>
		internal void WindowToAutoHide() {
			if (checkedPage == null) {
				return;
			}
			DockingWindow win = checkedPage;
			CentralPanel centPan = centralPanel;
			DockStyle dockToPrev = DockToPrev;
			DockContainer prevCont = PrevContainer;
			DockStyle dockToPan = DockToPanel;
			AutoHideStrip strip = null;
			switch (dockToPan) {
				case DockStyle.Right:
					strip = centPan.dockPanel.autoHideStripRight;
					break;
				case DockStyle.Top:
					strip = centPan.dockPanel.autoHideStripTop;
					break;
				case DockStyle.Bottom:
					strip = centPan.dockPanel.autoHideStripBottom;
					break;
				default:
					strip = centPan.dockPanel.autoHideStripLeft;
					break;
			}
			HideActiveWindow(true);
			AutoHideContainer cont = null;
			for (int i = 0; i < strip.Items.Count; i++) {
				AutoHideContainer contTemp = strip.Items[i] as AutoHideContainer;
				if (contTemp.DockToPrev == dockToPrev && contTemp.PrevContainer == prevCont) {
					cont = contTemp;
				}
			}
			if (cont == null) {
				cont = new AutoHideContainer();
				cont.DockToPrev = dockToPrev;
				cont.PrevContainer = prevCont;
				cont.Name = this.Name;
				cont.Items.Add(win);
				centPan.dockPanel.AddContainerToStrip(strip, cont, win);
			}
			else {
				cont.AddWindow(win);
				strip.ArrangeContainers();
				AutoHideSplit spl = strip.autoHideSplit;
				spl.CloseAutoHideWindows();
				spl.ActiveWindow = win;
				spl.STATE = AutoHideState.Show;
				autoHideTemp = spl;
				Timer tim = new Timer();
				tim.Interval = 100;
				tim.Tick += new EventHandler(timer_Tick);
				tim.Enabled = true;
			}
		}
		
		/// <summary>
		/// If the previous container is no longer in centralPanel, the new container docks to the
		/// panel edge instead.
		/// </summary>
		public DockableContainer CreateDockableContainer() {
			DockableContainer cont = new DockableContainer();
			cont.Init();
			cont.DockToPrev = DockToPrev;
			cont.PrevContainer = PrevContainer;
			if (!centralPanel.Items.Contains(cont.PrevContainer)) {
				cont.PrevContainer = null;
				cont.DockToPrev = DockToPanel;
			}
			return cont;
		}

		/// <summary>
		/// Any mouse button on a tab makes its window the checked page.
		/// </summary>
		void tab_MouseDown(object sender, MouseEventArgs e) {
			DocTab tab = sender as DocTab;
			if (tab == null) {
				return;
			}
			CheckedPage = tab.DockingWindow;
		}
		
		/// <summary>
		/// Dispatches on the designer's Name strings, so renaming an item breaks its case; the
		/// Вкладка item has no case and does nothing.
		/// </summary>
		private void ToolStripMenuItem_Click(object sender, EventArgs e) {
			ToolStripMenuItem menu = sender as ToolStripMenuItem;
			if (menu == null) {
				return;
			}
			switch (menu.Name) {
				case "самостоятельноеToolStripMenuItem":
					WindowToFloating();
					break;
				case "закрепляемоеToolStripMenuItem":
					WindowToDockable();
					break;
				case "сворачивающеесяToolStripMenuItem":
					WindowToAutoHide();
					break;
				case "скрытьToolStripMenuItem":
					HideActiveWindow(false);
					break;
			}
		}

		/// <summary>
		/// Same assignments as in the constructor, repeated when the language changes.
		/// </summary>
		private void Settings_LanguageChanged(object sender, EventArgs e) {
			самостоятельноеToolStripMenuItem.Text =
				DockingWindows.Settings.floatingText;
			закрепляемоеToolStripMenuItem.Text =
				DockingWindows.Settings.dockableText;
			вкладкаToolStripMenuItem.Text =
				DockingWindows.Settings.tabbedDocumentText;
			сворачивающеесяToolStripMenuItem.Text = Settings.autoHideText;
			скрытьToolStripMenuItem.Text = Settings.hideText;
		}
	}
}
