/*
 * Tests the left DockableContainer of the Host fixture by calling its controls' protected mouse
 * handlers through reflection. Tab clicks choose the checked page, a caption double-click floats
 * the container and its close button then hides every page, and dragging or double-clicking a tab
 * tears a page off into a container of its own. The caption menu moves the checked page to
 * floating, tabbed, auto-hide or hidden, and the docked caption's buttons hide one page or pin the
 * container to a strip.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace DockingWindows.Tests
{
	public class DockableTests
	{
		[Fact]
		public void TabClickChecksPageAndCaptionFollows()
		{
			using (Host host = new Host())
			{
				// Mouse-down on Tool2's tab checks it; only the checked page shows, the
				// container's text follows it and focus moves into the container.
				Host.Raise(Host.TabOf<Tab>(host.Dockable.tabsPanel, host.Tool2), "OnMouseDown", Host.Left(10, 5));
				Assert.Same(host.Tool2, host.Dockable.CheckedPage);
				Assert.True(host.Tool2.Visible);
				Assert.False(host.Tool1.Visible);
				Assert.Equal("Tool2", host.Dockable.Text);
				Assert.True(host.Dockable.ContainsFocus);
			}
		}

		[Fact]
		public void DoubleClickedCaptionFloatsAndFloatingCloseButtonHidesAll()
		{
			using (Host host = new Host())
			{
				Caption caption = host.Dockable.caption1;
				// A click count of 2 makes the event a double-click, which floats the container on
				// a DockableForm.
				Host.Raise(caption, "OnMouseDoubleClick", Host.Left(20, 5, 2));
				Host.Pump();
				DockableForm form = host.Dockable.DockableForm;
				Assert.NotNull(form);
				Assert.True(form.Visible);
				Assert.Same(form, host.Dockable.SplitContainer.Parent);
				// The rest of the tree takes the central panel.
				Assert.Same(host.Tabbed.SplitContainer, host.Central.Controls[0]);

				// On the floating form a click 9 px from the caption's right end hides every page,
				// and the container leaves the central panel.
				Host.Raise(caption, "OnMouseClick", Host.Left(caption.Width - 9, 7));
				Host.Pump();
				Assert.False(form.Visible);
				Assert.Equal(DockingWindow.State.Hide, host.Tool1.STATE);
				Assert.Equal(DockingWindow.State.Hide, host.Tool2.STATE);
				Assert.False(host.Central.Items.Contains(host.Dockable));
			}
		}

		[Fact]
		public void DraggedOrDoubleClickedTabTearsPageOff()
		{
			using (Host host = new Host())
			{
				Tab tab = Host.TabOf<Tab>(host.Dockable.tabsPanel, host.Tool2);
				Host.Raise(tab, "OnMouseDown", Host.Left(10, 5));
				// Dragging 20 px above the tab strip tears Tool2 off onto a new floating
				// DockableContainer, so Tool2 is moved, not recorded as hidden.
				Host.Raise(tab, "OnMouseMove", Host.Left(10, -20));
				Host.Pump();
				DockableContainer torn = (DockableContainer)host.Tool2.Parent.Parent;
				Assert.NotSame(host.Dockable, torn);
				Assert.True(torn.DockableForm.Visible);
				Assert.Single(host.Dockable.Items);
				Assert.Same(host.Tool1, host.Dockable.CheckedPage);
				Assert.Equal(DockingWindow.State.Dockable, host.Tool2.STATE);
				Assert.DoesNotContain(host.Tool2, host.Panel.hideContainer.Keys);

				host.Dockable.AddWindow(host.Out1);
				// Each central container's PrevContainer and DockToPrev are recorded before a
				// second page is torn off and docked back, to compare afterwards.
				DockContainer[] others = new DockContainer[host.Central.Items.Count];
				DockContainer[] prevs = new DockContainer[others.Length];
				DockStyle[] docks = new DockStyle[others.Length];
				for (int i = 0; i < others.Length; i++)
				{
					others[i] = host.Central.Items[i];
					prevs[i] = others[i].PrevContainer;
					docks[i] = others[i].DockToPrev;
				}
				// A double-click on a tab tears its page off the same way a drag does.
				Host.Raise(Host.TabOf<Tab>(host.Dockable.tabsPanel, host.Out1), "OnMouseDoubleClick", Host.Left(10, 5, 2));
				Host.Pump();
				DockableContainer outTorn = (DockableContainer)host.Out1.Parent.Parent;
				Assert.NotNull(outTorn.DockableForm);
				Assert.Single(host.Dockable.Items);

				// Docking the torn-off page back by a double-click leaves the others' docking as it was.
				Host.Raise(outTorn.caption1, "OnMouseDoubleClick", Host.Left(20, 5, 2));
				Host.Pump();
				Assert.Null(outTorn.DockableForm);
				for (int i = 0; i < others.Length; i++)
				{
					Assert.Same(prevs[i], others[i].PrevContainer);
					Assert.Equal(docks[i], others[i].DockToPrev);
				}
			}
		}

		[Fact]
		public void CaptionMenuMovesCheckedPage()
		{
			using (Host host = new Host())
			{
				ContextMenuStrip menu = host.Dockable.caption1.contextMenuStrip1;
				// The item named самостоятельноеToolStripMenuItem puts the checked page, Tool1, on
				// a FloatingForm and Tool2 becomes checked.
				Host.Pick(menu, "самостоятельноеToolStripMenuItem");
				Assert.IsType<FloatingForm>(host.Tool1.Parent);
				Assert.Equal(DockingWindow.State.Floating, host.Tool1.STATE);
				Assert.Same(host.Tool2, host.Dockable.CheckedPage);

				DockingWindow doc3 = Host.Window("Doc3");
				// AddWindow leaves doc3 checked, so the next pick moves doc3 rather than Tool2.
				host.Dockable.AddWindow(doc3);
				Host.Pick(menu, "вкладкаToolStripMenuItem");
				Assert.True(host.Tabbed.Items.Contains(doc3));
				Assert.Equal(DockingWindow.State.TabbedDocument, doc3.STATE);

				// Tool2 is the last page, so moving it to the left strip, the side Dockable docked
				// to, empties Dockable out of the central panel.
				Host.Pick(menu, "сворачивающеесяToolStripMenuItem");
				Assert.Equal(DockingWindow.State.AutoHide, host.Tool2.STATE);
				Assert.NotNull(host.Panel.autoHideStripLeft.FindTab(host.Tool2));
				Assert.False(host.Central.Items.Contains(host.Dockable));

				menu = host.Output.caption1.contextMenuStrip1;
				Host.Pick(menu, "скрытьToolStripMenuItem");
				Assert.Equal(DockingWindow.State.Hide, host.Out1.STATE);
				Assert.Contains(host.Out1, host.Panel.DockingWindows);
			}
		}

		[Fact]
		public void PinButtonSendsContainerToStripAndCloseButtonHidesPage()
		{
			using (Host host = new Host())
			{
				Caption caption = host.Dockable.caption1;
				// The docked close button hides only the checked page, Tool1, and Tool2 takes its
				// place.
				Host.Raise(caption, "OnMouseUp", Host.Left(caption.Width - 10, 5));
				Assert.Equal(DockingWindow.State.Hide, host.Tool1.STATE);
				Assert.Same(host.Tool2, host.Dockable.CheckedPage);

				// The pin button 30 px from the right end sends the container to the left strip
				// without opening its flyout.
				Host.Raise(caption, "OnMouseUp", Host.Left(caption.Width - 30, 5));
				Host.Pump(300);
				Assert.Equal(DockingWindow.State.AutoHide, host.Tool2.STATE);
				Assert.NotNull(host.Panel.autoHideStripLeft.FindTab(host.Tool2));
				Assert.False(host.Central.Items.Contains(host.Dockable));
				Assert.False(host.Panel.autoHideSplitLeft.Visible);
			}
		}
	}
}
