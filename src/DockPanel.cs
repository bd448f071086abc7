/*
 * Lays out a docking surface: four edge strips around a central panel, plus four auto-hide split
 * overlays that all share the central panel's rectangle. On load, ArrangePanels sends each
 * container in Items either to the strip named by its DockToPanel or to the central panel. It then
 * fills them and calls AdjustBounds. AdjustBounds runs again on every size change, shrinking the
 * central rectangle for each visible strip. ShowDockingWindow brings a window into view according
 * to its state, and rebuilds hidden windows from the HideWindowInfo kept in hideContainer.
 * AddContainerToStrip shows an auto-hide container, and a one-shot timer hides it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace DockingWindows
{
	public class DockPanel : UserControl
	{
		private IContainer components;

		#region [Form Designer Code]
		/// <summary>
		/// Only the four strips are docked; the central panel and the splits get their real bounds
		/// later from AdjustBounds, so the locations set here are overwritten once layout runs.
		/// </summary>
		private void InitializeComponent()
		{
			autoHideStripBottom = new AutoHideStrip();
			autoHideStripTop = new AutoHideStrip();
			autoHideStripRight = new AutoHideStrip();
			autoHideStripLeft = new AutoHideStrip();
			centralPanel = new CentralPanel();
			autoHideSplitRight = new AutoHideSplit();
			autoHideSplitTop = new AutoHideSplit();
			autoHideSplitBottom = new AutoHideSplit();
			autoHideSplitLeft = new AutoHideSplit();
			this.SuspendLayout();

			#region [AutoHideStrips]
			autoHideStripBottom.Dock = DockStyle.Bottom;
			autoHideStripBottom.Location = new System.Drawing.Point(22, 578);
			autoHideStripBottom.Name = "autoHideStripBottom";
			autoHideStripBottom.Size = new System.Drawing.Size(756, 22);
			autoHideStripBottom.TabIndex = 4;

			autoHideStripTop.Dock = DockStyle.Top;
			autoHideStripTop.Location = new System.Drawing.Point(22, 0);
			autoHideStripTop.Name = "autoHideStripTop";
			autoHideStripTop.Size = new System.Drawing.Size(756, 22);
			autoHideStripTop.TabIndex = 2;

			autoHideStripRight.Dock = DockStyle.Right;
			autoHideStripRight.Location = new System.Drawing.Point(778, 0);
			autoHideStripRight.Name = "autoHideStripRight";
			autoHideStripRight.Size = new System.Drawing.Size(22, 600);
			autoHideStripRight.TabIndex = 3;

			autoHideStripLeft.Dock = DockStyle.Left;
			autoHideStripLeft.Location = new System.Drawing.Point(0, 0);
			autoHideStripLeft.Name = "autoHideStripLeft";
			autoHideStripLeft.Size = new System.Drawing.Size(22, 600);
			autoHideStripLeft.TabIndex = 1;
			#endregion

			centralPanel.Location = new System.Drawing.Point(349, 158);
			centralPanel.MinimumSize = new Size(200, 200);
			centralPanel.Name = "centralPanel";
			centralPanel.Size = new System.Drawing.Size(200, 200);
			centralPanel.TabIndex = 0;

			#region [AutoHideSplits]
			autoHideSplitRight.Location = new System.Drawing.Point(213, 95);
			autoHideSplitRight.Name = "autoHideSplitRight";
			autoHideSplitRight.Size = new System.Drawing.Size(8, 8);
			autoHideSplitRight.TabIndex = 7;

			autoHideSplitTop.Location = new System.Drawing.Point(138, 118);
			autoHideSplitTop.Name = "autoHideSplitTop";
			autoHideSplitTop.Size = new System.Drawing.Size(150, 150);
			autoHideSplitTop.TabIndex = 6;

			autoHideSplitBottom.Location = new System.Drawing.Point(108, 60);
			autoHideSplitBottom.Name = "autoHideSplitBottom";
			autoHideSplitBottom.Size = new System.Drawing.Size(150, 150);
			autoHideSplitBottom.TabIndex = 8;

			autoHideSplitLeft.Location = new System.Drawing.Point(312, 61);
			autoHideSplitLeft.Name = "autoHideSplitLeft";
			autoHideSplitLeft.Size = new System.Drawing.Size(150, 150);
			autoHideSplitLeft.TabIndex = 5;
			#endregion

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(autoHideStripBottom);
			this.Controls.Add(autoHideStripTop);
			this.Controls.Add(autoHideStripRight);
			this.Controls.Add(autoHideStripLeft);
			this.Controls.Add(centralPanel);
			this.Controls.Add(autoHideSplitBottom);
			this.Controls.Add(autoHideSplitLeft);
			this.Controls.Add(autoHideSplitTop);
			this.Controls.Add(autoHideSplitRight);
			this.Name = "DockPanel";
			this.Size = new System.Drawing.Size(800, 600);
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


		private ContainerSet containerSet = new ContainerSet();

		/// <summary>
		/// Content serialization makes the designer write the collection's members rather than
		/// replace the reference; there is no setter, so the collection lives as long as the panel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ContainerSet Items
		{
			get { return this.containerSet; }
		}

		/// <summary>
		/// Gathers every window from the tracked parents and sorts them by text. A window reachable
		/// from two parents appears twice, since nothing removes duplicates.
		/// </summary>
		public DockingWindow[] DockingWindows
		{
			get
			{
				List<DockingWindow> list = new List<DockingWindow>();
				// Each parent is matched in turn as a DockContainer (all its items), a
				// FloatingForm (its single window) or a HideContainer (its keys); any other object
				// type contributes nothing.
				foreach (object parent in this.dockingWindowParents)
				{
					DockContainer container = parent as DockContainer;
					if (container != null)
					{
						for (int i = 0; i < container.Items.Count; i++)
						{
							list.Add(container.Items[i]);
						}
					}
					else
					{
						FloatingForm floatingForm = parent as FloatingForm;
						if (floatingForm != null)
						{
							list.Add(floatingForm.DockingWindow);
						}
						else
						{
							HideContainer hideContainer = parent as HideContainer;
							if (hideContainer != null)
							{
								foreach (DockingWindow window in hideContainer.Keys)
								{
									list.Add(window);
								}
							}
						}
					}
				}
				list.Sort(new Comparison<DockingWindow>(DockingWindow.CompareByText));
				return list.ToArray();
			}
		}

		/// <summary>
		/// Mixed-type list of window holders read by DockingWindows; entries are expected to be
		/// DockContainer, FloatingForm or HideContainer.
		/// </summary>
		internal List<object> dockingWindowParents = new List<object>();

		/// <summary>
		/// Hidden windows keyed by window, each mapped to the HideWindowInfo that ShowDockingWindow
		/// uses to restore it.
		/// </summary>
		internal HideContainer hideContainer = new HideContainer();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		internal HideContainer HideWindows
		{
			get { return this.hideContainer; }
		}


		internal AutoHideStrip autoHideStripBottom;
		internal AutoHideStrip autoHideStripTop;
		internal AutoHideStrip autoHideStripRight;
		internal AutoHideStrip autoHideStripLeft;

		internal CentralPanel centralPanel;

		internal AutoHideSplit autoHideSplitRight;
		internal AutoHideSplit autoHideSplitTop;
		internal AutoHideSplit autoHideSplitBottom;
		internal AutoHideSplit autoHideSplitLeft;

		/// <summary>
		/// Each strip must know its split before AddContainerToStrip or ShowDockingWindow run,
		/// because both reach the split through strip.autoHideSplit.
		/// </summary>
		public DockPanel()
		{
			InitializeComponent();

			this.autoHideStripLeft.autoHideSplit = this.autoHideSplitLeft;
			this.autoHideStripRight.autoHideSplit = this.autoHideSplitRight;
			this.autoHideStripTop.autoHideSplit = this.autoHideSplitTop;
			this.autoHideStripBottom.autoHideSplit = this.autoHideSplitBottom;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			ArrangePanels();
		}

		/// <summary>
		/// Distributes containers once at load. Non-auto-hide containers all go to the central
		/// panel, and auto-hide ones go to the strip matching DockToPanel. A DockToPanel of Fill or
		/// None adds the container to no strip at all.
		/// </summary>
		private void ArrangePanels()
		{
			for (int i = 0; i < this.containerSet.Count; i++)
			{
				DockContainer container = this.containerSet[i];
				AutoHideContainer autoHideContainer = container as AutoHideContainer;
				if (autoHideContainer == null)
				{
					this.centralPanel.Items.Add(container);
					continue;
				}

				switch (autoHideContainer.DockToPanel)
				{
					case DockStyle.Left:
						this.autoHideStripLeft.Items.Add(autoHideContainer);
						break;
					case DockStyle.Right:
						this.autoHideStripRight.Items.Add(autoHideContainer);
						break;
					case DockStyle.Top:
						this.autoHideStripTop.Items.Add(autoHideContainer);
						break;
					case DockStyle.Bottom:
						this.autoHideStripBottom.Items.Add(autoHideContainer);
						break;
				}
			}

			// Set before the Fill calls so the hidden-window store can reach this panel.
			this.hideContainer.DockPanel = this;

			this.centralPanel.Fill();
			this.autoHideStripLeft.Fill();
			this.autoHideStripRight.Fill();
			this.autoHideStripTop.Fill();
			this.autoHideStripBottom.Fill();

			// Runs last, so the strip visibility it reads reflects the strips after they were
			// filled.
			AdjustBounds();
		}

		/// <summary>
		/// Starts from the full control size and removes StripWidth for each visible strip. Only
		/// left and top also move the origin. Example: at 800×600 with only left and right strips
		/// visible, the rectangle is (StripWidth, 0, 800 − 2·StripWidth, 600).
		/// </summary>
		private void AdjustBounds()
		{
			Point point = Point.Empty;
			Size size = this.Size;

			if (this.autoHideStripLeft.Visible)
			{
				point.X += AutoHideStrip.StripWidth;
				size.Width -= AutoHideStrip.StripWidth;
			}
			if (this.autoHideStripRight.Visible)
			{
				size.Width -= AutoHideStrip.StripWidth;
			}
			if (this.autoHideStripTop.Visible)
			{
				point.Y += AutoHideStrip.StripWidth;
				size.Height -= AutoHideStrip.StripWidth;
			}
			if (this.autoHideStripBottom.Visible)
			{
				size.Height -= AutoHideStrip.StripWidth;
			}

			this.autoHideStripLeft.ArrangeContainers();
			this.autoHideStripRight.ArrangeContainers();
			this.autoHideStripTop.ArrangeContainers();
			this.autoHideStripBottom.ArrangeContainers();

			Rectangle rect = new Rectangle(point, size);

			// The central panel and all four splits get the same rectangle, so an auto-hide split
			// overlays exactly the area the central panel occupies.
			this.centralPanel.AdjustBounds(rect.X, rect.Y, rect.Width, rect.Height);
			this.autoHideSplitLeft.Bounds = rect;
			this.autoHideSplitRight.Bounds = rect;
			this.autoHideSplitTop.Bounds = rect;
			this.autoHideSplitBottom.Bounds = rect;
		}

		public void AddContainer(DockContainer container)
		{
			this.centralPanel.AddContainer(container, true);
		}

		/// <summary>
		/// Shows the strip with the new container. It opens the split on activewindow at once, then
		/// arms a 100 ms one-shot timer whose tick hides the split again.
		/// </summary>
		internal void AddContainerToStrip(AutoHideStrip strip, AutoHideContainer ahcontainer, DockingWindow activewindow)
		{
			AutoHideSplit autoHideSplit = strip.autoHideSplit;
			strip.AddContainer(ahcontainer);
			strip.ArrangeContainers();
			strip.Visible = true;

			// Nudging Width by one and back forces OnSizeChanged, so AdjustBounds recomputes the
			// central rectangle now that this strip is visible. If the width cannot grow, nothing
			// changes.
			int width = this.Width;
			this.Width += 1;
			if (this.Width != width) this.Width = width;

			autoHideSplit.CloseAutoHideWindows();
			autoHideSplit.ActiveWindow = activewindow;
			autoHideSplit.STATE = AutoHideState.ShowImmediately;
			// Only the most recent split is remembered, so a tick hides whichever split was shown
			// last, not necessarily the one its own call opened.
			hideSplit = autoHideSplit;

			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += new EventHandler(timer_Tick);
			timer.Enabled = true;
		}

		/// <summary>
		/// Dispatches on the window's current state. An auto-hide window opens its split, a docked
		/// or tabbed one becomes the checked page, and a floating one is brought to front. A hidden
		/// window is rebuilt according to the state it had before hiding. In every branch, a
		/// missing parent or missing tab makes the call do nothing.
		/// </summary>
		public void ShowDockingWindow(DockingWindow window)
		{
			switch (window.STATE)
			{
				case DockingWindow.State.AutoHide:
					// An auto-hide window sits two levels below its AutoHideSplit; any other
					// parent chain ends the call here.
					AutoHideSplit autoHideSplit = window.Parent.Parent as AutoHideSplit;
					if (autoHideSplit == null) break;
					Tab autoHideTab = autoHideSplit.autoHideStrip.FindTab(window);
					if (autoHideTab == null) break;
					autoHideSplit.CloseAutoHideWindows();
					autoHideTab.Focus();
					autoHideSplit.ActiveWindow = window;
					autoHideSplit.STATE = AutoHideState.Show;
					break;
				case DockingWindow.State.Dockable:
					DockableContainer dockableContainer = window.Parent.Parent as DockableContainer;
					if (dockableContainer == null) break;
					if (!dockableContainer.Items.Contains(window)) break;
					dockableContainer.CheckedPage = window;
					break;
				case DockingWindow.State.Floating:
					FloatingForm floatingForm = window.Parent as FloatingForm;
					if (floatingForm == null) break;
					floatingForm.BringToFront();
					break;
				case DockingWindow.State.Hide:
					// Restoring a hidden window depends on HideWindowInfo.State, the state saved
					// when it was hidden.
					if (!hideContainer.ContainsKey(window)) break;

					HideWindowInfo hideWindowInfo = hideContainer[window];
					switch (hideWindowInfo.State)
					{
						case DockingWindow.State.AutoHide:
							if (hideWindowInfo.WindowParent == null) break;
							AutoHidePage autoHidePage = hideWindowInfo.WindowParent as AutoHidePage;
							if (autoHidePage == null) break;
							if (autoHidePage.FindForm() == null) break;
							AutoHideSplit ahs = autoHidePage.autoHideSplit;
							AutoHideStrip ahstrip = ahs.autoHideStrip;

							DockStyle dds = hideWindowInfo.DockToPrev;
							DockContainer dc = hideWindowInfo.PrevDock;

							AutoHideContainer ahcontainer = null;
							this.hideContainer.Remove(window);

							// Looks for a container on the same strip with the same previous dock
							// side and previous container. If several match, the last one wins.
							for (int i = 0; i < ahstrip.Items.Count; i++)
							{
								AutoHideContainer ac = ahstrip.Items[i] as AutoHideContainer;
								if ((ac.DockToPrev == dds) && (ac.PrevContainer == dc))
								{
									ahcontainer = ac;
								}
							}

							if (ahcontainer != null)
							{
								ahcontainer.AddWindow(window);
							}
							else
							{
								// No match: a new container is built from the saved dock
								// information, and the strip is shown with the same width nudge
								// used in AddContainerToStrip so layout accounts for it.
								ahcontainer = new AutoHideContainer();
								ahcontainer.DockToPrev = hideWindowInfo.DockToPrev;
								ahcontainer.PrevContainer = hideWindowInfo.PrevDock;
								ahcontainer.Name = window.Name + "AutoHideContainer";
								ahcontainer.Items.Add(window);
								ahstrip.AddContainer(ahcontainer);

								ahstrip.Visible = true;
								int width = this.Width;
								this.Width += 1;
								if (this.Width != width) Width = width;
							}

							ahstrip.ArrangeContainers();

							Tab ahTab = ahstrip.FindTab(window);
							ahs.CloseAutoHideWindows();
							ahTab.Focus();
							ahs.ActiveWindow = window;
							ahs.STATE = AutoHideState.Show;
							break;
						case DockingWindow.State.Dockable:
							if (hideWindowInfo.WindowParent == null) break;

							// If the old parent is still inside a form, the window rejoins
							// whichever DockableContainer in Items contains that parent, and the
							// method returns.
							Form f1 = hideWindowInfo.WindowParent.FindForm();
							if (f1 != null)
							{
								for (int i = 0; i < this.containerSet.Count; i++)
								{
									DockableContainer dc1 = this.containerSet[i] as DockableContainer;
									if (dc1 != null)
									{
										if (dc1.Contains(hideWindowInfo.WindowParent))
										{
											hideContainer.Remove(window);
											dc1.AddWindow(window);
											return;
										}
									}
								}
							}

							DockableContainer container = new DockableContainer();
							container.Items.Add(window);
							container.DockToPrev = hideWindowInfo.DockToPrev;
							// The previous container is kept only if it is still among this
							// panel's containers; otherwise the new container has no anchor.
							if (this.Items.Contains(hideWindowInfo.PrevDock))
							{
								container.PrevContainer = hideWindowInfo.PrevDock;
							}
							else
							{
								container.PrevContainer = null;
							}

							hideContainer.Remove(window);

							// An empty saved location means the window was docked, so it returns
							// to the central panel. Otherwise it reopens as a dockable form at its
							// saved bounds.
							if (hideWindowInfo.Bounds.Location.IsEmpty)
							{
								this.centralPanel.AddContainer(container, true);
							}
							else
							{
								this.centralPanel.ShowDockableForm(window, hideWindowInfo.Bounds);
							}
							break;
						// Floating windows, and those whose saved state was itself Hide, come back
						// in a new FloatingForm at the saved bounds, owned by this control.
						case DockingWindow.State.Floating:
						case DockingWindow.State.Hide:
							hideContainer.Remove(window);
							FloatingForm floatingForm1 = new FloatingForm();
							floatingForm1.DockingWindow = window;
							floatingForm1.CentralPanel = this.centralPanel;
							floatingForm1.Bounds = hideWindowInfo.Bounds;
							floatingForm1.Show(this);
							break;
						// A tabbed document returns only to the exact TabbedContainer it left. If
						// that container is still in a form but is not in Items, the method
						// returns and the window stays in hideContainer.
						case DockingWindow.State.TabbedDocument:
							if (hideWindowInfo.WindowParent == null) break;

							Form f2 = hideWindowInfo.WindowParent.FindForm();
							if (f2 != null)
							{
								for (int i = 0; i < this.containerSet.Count; i++)
								{
									TabbedContainer dc1 = this.containerSet[i] as TabbedContainer;
									if (dc1 != null)
									{
										if (dc1 == hideWindowInfo.WindowParent)
										{
											hideContainer.Remove(window);
											dc1.AddWindow(window);
											return;
										}
									}
								}
								return;
							}
							break;
					}
					break;
				case DockingWindow.State.TabbedDocument:
					TabbedContainer tabbedContainer = window.Parent.Parent as TabbedContainer;
					if (tabbedContainer == null) break;
					if (!tabbedContainer.Items.Contains(window)) break;
					tabbedContainer.CheckedPage = window;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// A one-shot timer: it disables and disposes itself on the first tick. Every call to
		/// AddContainerToStrip creates its own timer.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			System.Windows.Forms.Timer timer = sender as Timer; 
			timer.Enabled = false;
			timer.Dispose();
			if (this.hideSplit != null)
			{
				this.hideSplit.STATE = AutoHideState.Hide;
			}
		}

		/// <summary>
		/// Split to hide on the next timer tick; overwritten by each AddContainerToStrip call.
		/// </summary>
		AutoHideSplit hideSplit = null;

		/// <summary>
		/// Keeps the strips, central panel and splits fitted to every new size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			AdjustBounds();
		}
	}

}
