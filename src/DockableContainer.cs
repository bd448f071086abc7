using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DockingWindows
{
	/// <summary>
	/// Summary description for DockableContainer.
	/// </summary>
	public class DockableContainer : DockContainer
	{
		public DockableContainer() {

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			tabsPanel.SizeChanged	+= new EventHandler(tabsPanel_SizeChanged);
			
			// Initialization caption
			caption1 = new Caption(false, this);

			// caption1
			this.caption1.Location	= new System.Drawing.Point(0, 0);
			this.caption1.Name		= "caption1";
			this.caption1.Size		= new System.Drawing.Size(150, 17);
			this.caption1.TabIndex	= 0;
			this.caption1.Text		= "caption1";
			this.Controls.Add(this.caption1);
		}

		// Initialization
		internal	override	void	Fill() {
			// Rebuilds all tabs from windowSet. A window kept across calls has its focus handlers
			// removed before they are added again, so it is subscribed once.
			pagesPanel.Controls.Clear();
			tabsPanel.Controls.Clear();
			dockingPages.Clear();

			if(windowSet.Count == 0) return;

			// Created and subscrive
			for(int i = 0; i < windowSet.Count; i++) {
				DockingWindow window	= windowSet[i];
				Tab tabPage				= new Tab(window, DockStyle.Top);

				window.STATE		= DockingWindow.State.Dockable;
				dockingPages.Add(window, tabPage);

				tabPage.MouseDown		+= new MouseEventHandler(tab_MouseDown);
				tabPage.MouseMove		+= new MouseEventHandler(tab_MouseMove);
				tabPage.MouseDoubleClick+= new MouseEventHandler(tab_MouseDoubleClick);
				tabPage.ContextMenuStrip	= caption1.contextMenuStrip1;
				window.GotFocus			-= new EventHandler(page_GotFocus);
				window.LostFocus		-= new EventHandler(page_LostFocus);
				window.GotFocus			+= new EventHandler(page_GotFocus);
				window.LostFocus		+= new EventHandler(page_LostFocus);
			}

			if(windowSet.Count > 1) {
				tabsPanel.Visible = true;
			} else {
				tabsPanel.Visible = false;
			}
			foreach(DockingWindow window in dockingPages.Keys) {
				Tab tabPage				= dockingPages[window];

				// Pages start hidden; the CheckedPage setter makes one visible.
				window.Visible			= false;
				pagesPanel.Controls.Add(	 window);
				tabsPanel.Controls.Add(tabPage);
			}

			// Calculation TabPage
			AdjustTabBounds();
		}
		// Sets the bounds of the container and its parts
		internal	override	void	AdjustBounds(int x, int y, int width, int height)
		{
			// Negative sizes are ignored, which can happen while the parent shrinks.
			if(width < 0 || height < 0) return;
			
			// Set bounds to self
			this.Bounds = new Rectangle(x, y, width, height);

			// Calculate sizes of the splitter
			int countvert = Settings.DockingWindowCaptionHeight;
			// Floating containers use the form's caption height minus its frame, so the inner
			// caption lines up with the floating frame.
			if(dockableForm != null) {
				countvert = captionHeight - frameThickness;
			}
		
			caption1.Bounds	= new Rectangle(0, 0, width, countvert);
			caption1.Invalidate();

			// The tab strip is shown only for two or more pages; with one page the page area takes
			// the full height under the caption.
			if(dockingPages.Count > 1) {
				pagesPanel.Bounds	= new Rectangle(0,		countvert,		width, height  - countvert - tabsPanelHeight);
				tabsPanel.Bounds	= new Rectangle(0, height - tabsPanelHeight,	width, tabsPanelHeight);
				tabsPanel.Visible	= true;
			} else {
				pagesPanel.Bounds	= new Rectangle(0,		countvert,		width, height - countvert);
				tabsPanel.Visible	= false;
			}

			// The size of all the controls on the internal panel
			foreach(Control c in pagesPanel.Controls) {
				// Every page gets the whole client area; only the checked page is visible.
				c.Bounds = pagesPanel.ClientRectangle;
			}
		}
		// Monitors panel size
		private		void	tabsPanel_SizeChanged(object sender, EventArgs e) {
			AdjustTabBounds();
		}
		// Calculates the width of Tab
		private		void	AdjustTabBounds() {
			if(dockingPages.Count == 0) {
				return;
			}
			// Setting the maximum width
			foreach(Tab tabPage in dockingPages.Values) {
				tabPage.MakeMaxSize();
			}

			int width = 0;
			Tab maxWidthTab = null;

			// Shrinks the widest tab by one pixel per pass until the strip fits the panel or the
			// widest tab reaches Tab.MinLength. The total counts each tab as Width minus
			// WingLength because neighbouring tabs overlap by their wings, then adds one
			// WingLength back for the last tab. Example: three tabs of 100 with a wing of 6 give
			// 3*94+6 = 288.
			do { 
				if(maxWidthTab != null) {
					maxWidthTab.Width -= 1;
				}
				// Total width, each tab counted without the wing it shares with its neighbour
				width		= 0;

				foreach(Tab tabPage in dockingPages.Values) {
					width += tabPage.Width - Tab.WingLength;
					
					if(maxWidthTab == null) {
						maxWidthTab = tabPage;
					} else if(tabPage.Width > maxWidthTab.Width) {
						maxWidthTab = tabPage;
					}

				}
				width += Tab.WingLength;
			} while(width > tabsPanel.Width && maxWidthTab.Width > Tab.MinLength);
			//--------------Если есть места на панели то никаких действий не производится
			//--------------Если су места нет то вычитается ширина панели из максимальной ширины
			//--------------Пока есть места на панел
			int location = 0; //---------Установка новых размеров
			// Each tab starts WingLength before the end of the previous one, so the wings overlap
			// with the same spacing as the width sum above.
			foreach(Tab tabPage in dockingPages.Values) {
				tabPage.Location = new Point(location, 0);
				location		+= tabPage.Width - Tab.WingLength;
			}
		}
		
		internal DockableForm DockableForm {
			get {
				return dockableForm;
			}
			set {
				dockableForm = value;
			}
		}
		internal DockableForm ThisForm{
			get {
				return thisForm;
			}
		}
		// Adds new window in the container
		public		override	void	AddWindow(DockingWindow window) {
			windowSet.Add(window);

			Fill();
			// Setting CheckedPage before AdjustBounds makes sure the new window is the visible
			// page when sizes are applied.
			CheckedPage = window;

			AdjustBounds();
		}
		// Active subscribed window
		internal	override	DockingWindow	CheckedPage {
			get {
				return checkedPage;
			}
			set {
				if(value == null) {
					checkedPage = null;
					return;
				}
				// Windows that are not in this container are ignored, so checkedPage always refers
				// to one of its own pages or is null.
				if(dockingPages.ContainsKey(value) == false) {
					return;
				}
				checkedPage = value;

				foreach(DockingWindow window in dockingPages.Keys) {
					Tab t = dockingPages[window];
					
					bool b = false;

					if(window == value) {
						b = true;
					}

					t.Checked	= b;

					if(window.Visible != b) {
						window.Visible = b;
					}
					if(b == true) {
						Text	= window.Text;
					}
				}
				FocusCheckedPage();

				// Every tab except the checked one is sent to the back, so the checked tab ends up
				// on top where tabs overlap. Dictionary value order is used as the tab order here
				// and in Fill.
				Tab[] a		= new Tab[dockingPages.Count];
				dockingPages.Values.CopyTo(a, 0);

				int n		= -1;
				for(int i = 0; i < a.Length; i++) {
					if(a[i].Checked == true) {
						n = i;
					}
				}
				if(n != -1) {
					for(int i = n - 1; i >= 0; i--) {
						a[i].SendToBack();
					}
					for(int i = n + 1; i < a.Length; i++) {
						a[i].SendToBack();
					}
				}
				foreach(Tab t in a) {
					t.Invalidate();
				}
			}
		}
		// Transferring input focus to the background page
		internal	void	FocusCheckedPage() {
			DockContainer dock		= centralPanel.focusedContainer;
			
			if(checkedPage != null && dockingPages.ContainsKey(checkedPage)) {
				DockingWindow window= checkedPage;
				Control control		= window.LastFocusedControl;

				// Focus goes back to the control last focused inside the page when possible,
				// falling back to the page and then to the container.
				if(control != null && control != window && control.CanFocus == true) {
					control.Focus();
				} else if(checkedPage.CanFocus == true) {
					checkedPage.Focus();
				} else {
					this.Focus();
				}
			} else {
				this.Focus();
			}
			// To change color of the caption
			if(dock != null) {
				if((dock as DockableContainer)  != null) {
					((DockableContainer)dock).caption1.Invalidate();
				}
			}
			// To change color of the caption
			if(centralPanel.lastFocusedContainer != null && dock != centralPanel.lastFocusedContainer) {
				if((centralPanel.lastFocusedContainer as DockableContainer)  != null) {
					((DockableContainer)centralPanel.lastFocusedContainer).caption1.Invalidate();
				}
			}
			// To change color of the caption
			caption1.Invalidate();
			centralPanel.lastFocusedContainer = this;
		}
		// Remove DockableContainer from centralpanel
		private		void	RemoveFromCentralPanel() {
			Control parent	= splitContainer.Parent;
			Control	c1 = null;
			Control c2 = null;
			// Defining controls in the panels
			if(splitContainer.Panel1.Controls.Count == 1) {
				c1 = splitContainer.Panel1.Controls[0];
			}
			if(splitContainer.Panel2.Controls.Count == 1) {
				c2 = splitContainer.Panel2.Controls[0];
			}
			
			// All items save their docking state before the split tree is taken apart, while
			// parent links are still intact.
			for(int i = 0; i < centralPanel.Items.Count; i++) {
				centralPanel.Items[i].SaveDocking();
			}
			// The split container is detached first so its children can be reparented without
			// being re-laid out inside it.
			if(parent != null) {
				parent.Controls.Remove(splitContainer);
			}
			splitContainer.Panel2.Controls.Remove(c2);
			// Reassembles the structure of the central panel
			// If the remote child without Brothers use c2 = null
			// The rest of the tree takes this place and keeps its own docking
			if(c1 == this) {
				if(c2 != null) {
					parent.Controls.Add(c2);
				}
			// Otherwise swap parent and the elder bro
			} else {
				//parent of the panel to be removed is always SplitContainer
				SplitContainer s	= this.Parent.Parent as SplitContainer;
				Control p			= s.Parent;
				s.Panel2.Controls.Remove(this);
				// Delete from any
				splitContainer.Panel1.Controls.Remove(c1);
				// Install panel on	top
				splitContainer.Panel1.Controls.Add(this);
				// Depending on what it is - reassembles the structure
				if(s == c1) {
					parent.Controls.Add(s);
				} else {
					p.Controls.Remove(s);
					// Put Control from the Panel in separator if it is
					// transferred to the top dock
					Control	 c = null;
					if(s.Panel1.Controls.Count == 1) {
						c		 = s.Panel1.Controls[0];
					}
					if(c != null) {
						s.Panel1.Controls.Remove(c);
						p.Controls.Add(c);
					}
					parent.Controls.Add(s);
					s.Panel1.Controls.Add(c1);
				}
				if(c2 != null) {
					s.Panel2.Controls.Add(c2);
				}
				s.DockToPrev = splitContainer.DockToPrev;
			}
			// Saved size of a nested container
			SplitContainer.SplitPanel	sp = parent as SplitContainer.SplitPanel;
			if(sp != null) {
				SplitContainer			ps = sp.Parent as SplitContainer;
				if(ps != null) {
					ps.AdjustBounds();
				} else {
					centralPanel.AdjustBounds();
				}
			} else {
				centralPanel.AdjustBounds();
			}
		}
		// It displays dockableForm with using controls dx and dy
		internal	void	ShowDockableForm(int dx, int dy) {
			Point p			= this.PointToScreen(Point.Empty);
			
			// dx and dy are the cursor's move since the press on the caption; added to the
			// container's screen position p, they keep the caption under the cursor
			//--------------------Location скоректирована относительно TabControl
			RemoveFromCentralPanel();
			
			DockableForm drag	= thisForm;
			drag.DockableContainer = this;

			// Only a form that was never placed gets positioned, using the screen position of this
			// container plus the cursor offset. A form already placed keeps its location.
			if(drag.Location.IsEmpty == true) {
				drag.Location  =	p;
				drag.Location  =	new Point(drag.Left + dx, drag.Top + dy);
			}
			
			// Across its docking side the form spans the central panel; along it, 1.5 times the
			// container's share
			if(DockToPrev == DockStyle.Top || DockToPrev == DockStyle.Bottom) {
				drag.Size		= new Size(	   centralPanel.Width, 
										(int)(centralPanel.Height * SplitContainer.Panel1Part * 1.5));
			} else {
					drag.Size		= new Size((int)(centralPanel.Width * SplitContainer.Panel1Part * 1.5),
										   centralPanel.Height);
			}
			// Show DockableForm
			drag.Show(centralPanel);
		}
		// Returns the container to a dock panel
		internal	void	ShowDockContainer(bool newarrange) {
			if(centralPanel == null) {
				return;
			}
			
			centralPanel.AreaForm.Hide();
			centralPanel.PointersForm.Hide();
			//Если перемещени на центральную панель или панель автосокрытия
			if (newarrange) {
				Panel1Part = Settings.panel1Part;
				//Uninstall any prevcontainer that will reference the form 
				//would be with its panel
				for(int i = 0; i < centralPanel.Items.Count; i++) {
					DockContainer container = centralPanel.Items[i];
					if(container.PrevContainer == this) {
						container.PrevContainer = this.PrevContainer;
					}
				}

				//Get pointer type and setting the tab
				PointersForm.DockPointer dp = centralPanel.PointersForm.ActivePointer;
				int position				= centralPanel.PointersForm.TabPosition;
				//If it is a changing form the container, i.e. tap
				if(dp != PointersForm.DockPointer.None) {
					DockableForm dform		= this.DockableForm;
					dform.DockableContainer = null;
					dform.Hide();
					//Activate parent
					centralPanel.ParentForm.Activate();
					//prev container, used to determine the prev tab, if all methods insert to switch work
					PrevContainer			= null;

					DockContainer container = centralPanel.PointersForm.MouseContainer;
					switch(dp) {
						case PointersForm.DockPointer.Left:
						case PointersForm.DockPointer.Left_Center:
							if(dp == PointersForm.DockPointer.Left_Center) {
								PrevContainer	= container;
							}
							DockToPrev			= DockStyle.Left;
							break;
						case PointersForm.DockPointer.Right:
						case PointersForm.DockPointer.Right_Center:
							if(dp == PointersForm.DockPointer.Right_Center) {
								PrevContainer	= container;
							}
							DockToPrev			= DockStyle.Right;
							break;
						case PointersForm.DockPointer.Up:
						case PointersForm.DockPointer.Up_Center:
							if(dp == PointersForm.DockPointer.Up_Center) {
								PrevContainer	= container;
							}
							DockToPrev			= DockStyle.Top;
							break;
						case PointersForm.DockPointer.Down:
						case PointersForm.DockPointer.Down_Center:
							if(dp == PointersForm.DockPointer.Down_Center) {
								PrevContainer	= container;
							}
							DockToPrev			= DockStyle.Bottom;
							break;
						case PointersForm.DockPointer.Center:
						case PointersForm.DockPointer.Caption:
							// Center and Caption merge the pages into the target at the hovered
							// tab position and drop this container from the panel. If the target
							// is not a DockableContainer, the container floats on where it was.
							if(container as DockableContainer != null) {
								DockableContainer dockable = (DockableContainer)container;
								//Remove from panel
								centralPanel.Items.Remove(this);
								centralPanel.dockPanel.dockingWindowParents.Remove(this);
								pagesPanel.Controls.Clear();

								for(int i = 0; i < windowSet.Count; i++) {
									DockingWindow window	= windowSet[i];
									dockable.Items.Insert(position + i, window);
								}
								dockable.Fill();
								dockable.AdjustBounds();
								dockable.CheckedPage = dockable.Items[0];
							} else {
								dform.DockableContainer = this;
								dform.Show(centralPanel);
							}
							break;
					}
					//Calculate prev and next containers, correct two containers, 
					//which means that when closing the insert
					if(dp != PointersForm.DockPointer.Center && dp != PointersForm.DockPointer.Caption) {
						centralPanel.AddContainer(this, newarrange);
						return;
					}
				}
			} else {
				DockableForm dform		= this.DockableForm;
				dform.DockableContainer = null;
				dform.Hide();
				//Activate parent
				centralPanel.ParentForm.Activate();
				centralPanel.AddContainer(this, newarrange);
			}
		}

		// Hide active window
		internal	void	HideActiveWindow(bool tofloating) {
			if(checkedPage == null) {
				return;
			}
			// Calculate parameters
			DockingWindow window= checkedPage;
			int position		= windowSet.IndexOf(window);

			// Remove closed window
			windowSet.Remove(window);
			window.GotFocus			-= new EventHandler(page_GotFocus);
			window.LostFocus		-= new EventHandler(page_LostFocus);

			// Записываем в HideWindowInfo состояние контейнера
			// For floating remove from the heap call form.Close
			if(tofloating == false) {
				HideWindowInfo hideinfo	= new HideWindowInfo();
				hideinfo.State			= DockingWindow.State.Dockable;
				hideinfo.WindowParent	= window.Parent;

				if(dockableForm != null) {
					hideinfo.Bounds		= dockableForm.Bounds;
				} else {
					hideinfo.Bounds		= new Rectangle(Point.Empty, this.Size);
				}
				hideinfo.DockToPrev		= DockToPrev;
				hideinfo.PrevDock		= prevContainer;
				centralPanel.dockPanel.hideContainer.Add(window, hideinfo);
			}

			// Record in the visible window of your selected
			if(windowSet.Count == 0) {
				RemoveFromCentralPanel();
				thisForm.Close();
				centralPanel.Items.Remove(this);
				CentralPanel		= null;
			} else {
				Fill();
				
				// After a removal, the page that took the removed page's index is selected, or the
				// previous page when the last one was removed.
				if(position < windowSet.Count) {
					CheckedPage	    = this.Items[position];
				} else {
					CheckedPage		= this.Items[position - 1];
				}
				AdjustBounds();
			}
			window.OldDockableContainer = this;
		}
		// Hides all windows container one by one
		internal	void	HideAll(bool tofloating) {
			//This cycle is saved for the windows
			while(CentralPanel != null) {
				HideActiveWindow(tofloating);
			}
		}

		// Translation window to Floating
		internal	void	WindowToFloating() {
			if(checkedPage == null) {
				return;
			}
			Point p				= this.PointToScreen(Point.Empty);

			DockingWindow window= checkedPage;
			CentralPanel panel  = centralPanel;

			// The window and panel are captured before hiding, because hiding the last window
			// clears centralPanel.
			HideActiveWindow(true);

			FloatingForm  form	= new FloatingForm();
			form.DockingWindow	= window;
			form.CentralPanel	= panel;
			form.Location		= thisForm.Location;
			
			if(form.Location.IsEmpty == true) {
				form.Location	 = p;
				form.Location	 = new Point(form.Left + 20, form.Top + 10);
			}

			if(DockToPrev == DockStyle.Top || DockToPrev == DockStyle.Bottom) {
				form.Size		= new Size(	   panel.Width, 
										(int)(panel.Height * SplitContainer.Panel1Part * 1.5));
			} else {
				form.Size		= new Size((int)(panel.Width * SplitContainer.Panel1Part * 1.5),
										   panel.Height);
			}
			form.Show(panel);
		}
		// Translation window in tabbed area
		internal	void	WindowToTabbed() {
			if(checkedPage == null) {
				return;
			}
			DockingWindow window   = checkedPage;
			CentralPanel panel     = centralPanel;

			HideActiveWindow(true);

			panel.TabbedContainer.AddWindow(window);
		}

		// Translation window to Autohide
		internal	void	WindowToAutoHide() {
			if(checkedPage == null) {
				return;
			}
			DockingWindow window   = checkedPage;
			CentralPanel panel     = centralPanel;

			//Calculate parameters
			DockStyle dock		   = DockToPrev;
			DockContainer prev	   = PrevContainer;
			DockStyle stripdock	   = DockToPanel;

			AutoHideStrip strip	= null;
		
			switch(stripdock) {
				case DockStyle.Right:
					strip			= panel.dockPanel.autoHideStripRight;
					break;
				case DockStyle.Top:
					strip			= panel.dockPanel.autoHideStripTop;
					break;
				case DockStyle.Bottom:
					strip			= panel.dockPanel.autoHideStripBottom;
					break;
				default:
					strip			= panel.dockPanel.autoHideStripLeft;
					break;
			}

			HideActiveWindow(true);

			AutoHideContainer	  container	 = null;
			// is it possible to place the window found in panel??
			for(int i = 0; i < strip.Items.Count; i++) 
			{
				AutoHideContainer fc	 = strip.Items[i] as AutoHideContainer;
				if(fc.DockToPrev == dock && fc.PrevContainer == prev) 
				{
					container			 = fc;
				}
			}

			// If not -> create
			if(container == null) {
				container			  = new AutoHideContainer();
				container.DockToPrev  = dock;
				container.PrevContainer= prev;
				container.Name		  = this.Name;
				container.Items.Add(window);

				panel.dockPanel.AddContainerToStrip(strip, container, window);
			// Otherwise - add in the last

			} else {
				container.AddWindow(window);
				strip.ArrangeContainers();

				AutoHideSplit auto = strip.autoHideSplit;

				auto.CloseAutoHideWindows();
				auto.ActiveWindow  = window;
				auto.STATE		   = AutoHideState.Show;
				// The auto-hide window is shown briefly and then hidden after 100 ms by
				// timer_Tick. A new timer is created on each call and disposed on its tick.
				autoHideTemp	   = auto;
				Timer timer		   = new Timer();
				timer.Interval	   = 100;
				timer.Tick		  += new EventHandler(timer_Tick);
				timer.Enabled	   = true;			
			}
		}

		private		void	timer_Tick(object sender, EventArgs e) {
			Timer  timer		  = sender as Timer;
			timer.Enabled		  = false;
			timer.Dispose();
			if(autoHideTemp != null) {
				autoHideTemp.STATE= AutoHideState.Hide;
			}
		}
		// Translation of the entire container to Autohide
		internal	void	ContainerToAutoHide() {
			DockPanel dock			= centralPanel.dockPanel;
			DockingWindow active	= checkedPage;

			AutoHideContainer container = new AutoHideContainer();
			container.DockToPrev  = DockToPrev;
			container.PrevContainer= PrevContainer;
			container.Name		  = this.Name;

			for(int i = 0; i < windowSet.Count; i++) {
				container.Items.Add(windowSet[i]);
			}

			//Calculate parameters
			DockStyle	stripdock	= DockToPanel;
			
			AutoHideStrip strip	= null;
			switch(stripdock) {
				case DockStyle.Right:
					strip			= dock.autoHideStripRight;
					break;
				case DockStyle.Top:
					strip			= dock.autoHideStripTop;
					break;
				case DockStyle.Bottom:
					strip			= dock.autoHideStripBottom;
					break;
				default:
					strip			= dock.autoHideStripLeft;
					break;
			}
			// HideAll runs after the windows are copied, because it empties windowSet.
			HideAll(true);

			dock.AddContainerToStrip(strip, container, active);
		}
		
		// Events in the tab area
		private		void	tab_MouseDown(object sender, MouseEventArgs e) {
			Tab tabPage				= sender as Tab;
			if(tabPage == null) return;
			CheckedPage				= tabPage.DockingWindow;
			// Preservation of location
			mousePoint				= tabPage.PointToScreen(e.Location);
		}
		private		void	tab_MouseMove(object sender, MouseEventArgs e) {
			Tab tabPage				= sender as Tab;
			if(tabPage == null) {
				return;
			}

			if(dockableForm == null) {
				Control parent		= splitContainer.Parent;
				// Verify that the mouse button is pressed and container is not
				if(e.Button == MouseButtons.Left && parent != null) {
					Point tp		= tabPage.PointToScreen(e.Location);
					// A drag starts only after the cursor moves 5 pixels or more from the press
					// point on either axis.
					if(Math.Abs(tp.X - mousePoint.X) >= 5 || Math.Abs(tp.Y - mousePoint.Y) >= 5) {
						if(dockingPages.ContainsValue(tabPage) == false) {
							return;
						}
						tabPage.Capture		   = false;

						DockingWindow window   = tabPage.DockingWindow;
						CentralPanel panel     = centralPanel;

						DockableContainer container = new DockableContainer();
						container.Init();
						container.CentralPanel = panel;
						container.DockToPrev = DockToPrev;
						container.PrevContainer= PrevContainer;
						container.Name			= window.Name + "Container";
						//added to prove that we are in the same tab
						container.Text			= window.Name + "Container";
					
						HideActiveWindow(false);
						// The hide record is dropped at once because the window moves straight
						// into the new container.
						panel.dockPanel.hideContainer.Remove(window);
						container.Items.Add(window);
						panel.Items.Add(container);
						for(int i = 0; i < panel.Items.Count; i++) {
							panel.Items[i].SaveDocking();
						}
				
						DockableForm drag	= container.ThisForm;
						drag.DockableContainer= container;

						if(DockToPrev == DockStyle.Top || DockToPrev == DockStyle.Bottom) {
							drag.Size		= new Size(	 centralPanel.Width, 
											   (int)(centralPanel.Height * SplitContainer.Panel1Part * 1.5));
						} else {
							drag.Size		= new Size((int)(centralPanel.Width * SplitContainer.Panel1Part * 1.5),
														 centralPanel.Height);
						}
						drag.Location		= new Point(tp.X - drag.Width/4, tp.Y - 10);
						drag.Show(centralPanel);
						// Press the left button on the new caption to continue dragging
						long lparam			= 0x000A0000 + drag.Width/4;
						// 0x0201 is the Win32 left-button-down message and wParam 1 marks the left
						// button as held. Sending it to the new caption hands the ongoing drag to
						// the new container without a second click. Changing the offsets of
						// drag.Location above without changing lparam makes the form jump under the
						// cursor.
						SendMessage(container.caption1.Handle, 0x0201, 1, (IntPtr)lparam);
					}
				}
			}
		}
		[System.Runtime.InteropServices.DllImport("User32.dll")]
		private		static	extern		void	SendMessage(IntPtr hWnd, int wMsg, int wParam, IntPtr lParam);

		///<summary>
		///Handles double-clicking a tab on the upper container strip
		///We make this container floating and delete this tab from its untabbed container
		///</summary>
		private	void tab_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			Tab tabPage = sender as Tab;
			if(tabPage == null) {
				return;
			}

			// Only docked containers respond; a container that is already floating ignores the
			// double-click.
			if(e.Button == MouseButtons.Left && dockableForm == null){
				Point virtualMousePoint = tabPage.PointToScreen(e.Location);
				DockingWindow window   = tabPage.DockingWindow;
				CentralPanel panel     = centralPanel;

				DockableContainer container = new DockableContainer();
				container.Init();
				container.CentralPanel = panel;
				container.DockToPrev = DockToPrev;
				container.PrevContainer= PrevContainer;
				container.Name			= window.Name + "Container";
				//added to prove that we are in the same tab
				container.Text			= window.Name + "Container";

				HideActiveWindow(false);
				panel.dockPanel.hideContainer.Remove(window);
				container.Items.Add(window);
				panel.Items.Add(container);
				for(int i = 0; i < panel.Items.Count; i++) {
					panel.Items[i].SaveDocking();
				}
				DockableForm dragForm	= container.ThisForm;
				dragForm.DockableContainer= container;

				if(DockToPrev == DockStyle.Top || DockToPrev == DockStyle.Bottom) {
					dragForm.Size	= new Size(	 centralPanel.Width, 
										 (int)(centralPanel.Height * SplitContainer.Panel1Part * 1.5));
				} else {
					dragForm.Size	= new Size((int)(centralPanel.Width * SplitContainer.Panel1Part * 1.5),
												  centralPanel.Height);
				}
				dragForm.Location	= new Point(virtualMousePoint.X - dragForm.Width/4, virtualMousePoint.Y - 10);
				dragForm.Show(centralPanel);

			}
		}
		// Loses and acquires input focus
		private		void	page_LostFocus(object sender, EventArgs e) {
			if(dockableForm != null) {
                dockableForm.Invalidate();
                this.Invalidate();
			} else if(centralPanel != null) {
				this.Invalidate();
			}
		}
		private        void	page_GotFocus(object sender, EventArgs e) {
			if(dockableForm != null) {
                dockableForm.Invalidate();
				this.Invalidate();
			} else if(centralPanel != null) {
				this.Invalidate();
			}
		}

	// Границы контейнера
	#region Properties
		private	static	int		   frameThickness {
			get {
				return Settings.FrameThickness;
			}
		}
		private	static	int		   captionHeight {
			get {
				return Settings.CaptionHeight;
			}
		}

	#endregion
		// The state of the container
		private	static		int				 tabsPanelHeight	= 20;
		private				DockingWindow	 checkedPage	= null;
		internal			DockableForm     dockableForm	= null; // = associated form
		//Saves Temp AutohidePanel
		private				AutoHideSplit	 autoHideTemp   = null;
		//----------------dockingPages - search in windows state
		private		Dictionary<DockingWindow, Tab> dockingPages = new Dictionary<DockingWindow, Tab>();
		private		Point     mousePoint	               = Point.Empty;
		private		DockableForm	 thisForm	= new DockableForm();

		// Visual style of the close button
		public	System.Windows.Forms.VisualStyles.VisualStyleElement closeElement {
			get {
				return caption1.closeElement;
			}
			set {
				caption1.closeElement = value;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.pagesPanel = new System.Windows.Forms.Panel();
            this.tabsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pagesPanel
            // 
            this.pagesPanel.Location = new System.Drawing.Point(0, 0);
            this.pagesPanel.Name = "panel1";
            this.pagesPanel.Size = new System.Drawing.Size(821, 273);
            this.pagesPanel.TabIndex = 0;
            // 
            // tabsPanel
            // 
            this.tabsPanel.Location = new System.Drawing.Point(0, 273);
            this.tabsPanel.Name = "panel2";
            this.tabsPanel.Size = new System.Drawing.Size(821, 20);
            this.tabsPanel.TabIndex = 1;
            // 
            // DockableContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pagesPanel);
            this.Controls.Add(this.tabsPanel);
            this.Name = "DockableContainer";
            this.Size = new System.Drawing.Size(821, 293);
            this.ResumeLayout(false);

		}

		#endregion
		internal Caption caption1;
		private System.ComponentModel.IContainer components;
		internal Panel pagesPanel;
		internal Panel tabsPanel;
	}
}
