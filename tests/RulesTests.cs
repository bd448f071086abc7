/*
 * Four facts each build a Host and drive the docking library through it, then read back layout and
 * state: a dragged splitter keeps its share of the split across a resize, tabs pack into their
 * strip, taking the root container out of the split tree keeps the other containers' sides, and a
 * window hidden from a floating container is restored there. Host.Pump follows changes whose sizes
 * must settle before they are read.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DockingWindows.Tests
{
	/// <summary>
	/// The rules the jobs rest on: split shares, tab widths and the restore of hidden windows.
	/// </summary>
	public class RulesTests
	{
		[Fact]
		public void DraggedSplitterShareSurvivesResize()
		{
			using (Host host = new Host())
			{
				SplitContainer split = host.Dockable.SplitContainer;
				split.Panel1.Width = 150;
				Host.Pump();
				// The share counts 2 pixels beyond the panel width: with a split 760 wide, 152 /
				// 760 gives 0.2, and the two panels' shares add up to 1.
				Assert.Equal(152.0 / split.Width, split.Panel1.PartOfParent, 6);
				Assert.Equal(1.0, split.Panel1.PartOfParent + split.Panel2.PartOfParent, 6);

				host.Form.Width += 200;
				Host.Pump();
				// This assumes the split widens by the same 200 pixels, so split.Width - 200 is
				// the old width. With 760 growing to 960, 0.2 × 960 = 192, minus 2 gives 190.
				Assert.Equal((int)(152.0 / (split.Width - 200) * split.Width) - 2, host.Dockable.Width);
			}
		}

		[Fact]
		public void TabsShrinkToFitTheirStripOrHideWhereItEnds()
		{
			using (Host host = new Host())
			{
				for (int i = 0; i < 6; i++)
				{
					host.Dockable.AddWindow(Host.Window("A window with a long title " + i));
					host.Tabbed.AddWindow(Host.Window("A document with a long title " + i));
				}
				Host.Pump();
				Tab[] tabs = host.Dockable.tabsPanel.Controls.OfType<Tab>().OrderBy(t => t.Left).ToArray();
				// Eight tabs are the container's two pages plus the six just added.
				Assert.Equal(8, tabs.Length);
				for (int i = 1; i < tabs.Length; i++)
					Assert.Equal(tabs[i - 1].Right - Tab.WingLength, tabs[i].Left);
				// Either the row fits in the panel, or every tab has shrunk to Tab.MinLength and
				// the row may run past the end.
				Assert.True(tabs[tabs.Length - 1].Right <= host.Dockable.tabsPanel.Width
					|| tabs.All(t => t.Width == Tab.MinLength));

				TabStrip strip = host.Tabbed.Controls.OfType<TabStrip>().Single();
				DocTab[] docTabs = strip.Controls.OfType<DocTab>().OrderBy(t => t.TabLeft).ToArray();
				Assert.Contains(docTabs, t => !t.Visible);
				foreach (DocTab tab in docTabs)
					Assert.Equal(tab.TabLeft + tab.TabWidth <= strip.Width - 60, tab.Visible);
				for (int i = 1; i < docTabs.Length; i++)
					Assert.Equal(docTabs[i - 1].TabLeft + docTabs[i - 1].TabWidth - DocTab.TabIndent, docTabs[i].TabLeft);
			}
		}

		[Fact]
		public void ClosingTheRootContainerLeavesTheRestDockedAsBefore()
		{
			using (Host host = new Host())
			{
				// Setting the root's side first shows that the remaining containers keep their own
				// DockToPrev values rather than taking this one.
				host.Dockable.DockToPrev = DockStyle.Right;
				Caption caption = host.Dockable.caption1;
				// One release over the caption's close area per page; the two releases empty the
				// container of both its pages.
				Host.Raise(caption, "OnMouseUp", Host.Left(caption.Width - 10, 5));
				Host.Raise(caption, "OnMouseUp", Host.Left(caption.Width - 10, 5));
				Assert.Same(host.Tabbed.SplitContainer, host.Central.Controls[0]);
				Assert.Equal(DockStyle.Left, host.Tabbed.DockToPrev);
				Assert.Equal(DockStyle.Bottom, host.Output.DockToPrev);
			}
		}

		[Fact]
		public void WindowHiddenFromFloatingContainerComesBackFloatingWhereItWas()
		{
			using (Host host = new Host())
			{
				Caption caption = host.Dockable.caption1;
				Host.Raise(caption, "OnMouseDoubleClick", Host.Left(20, 5, 2));
				Host.Pump();
				Rectangle bounds = host.Dockable.DockableForm.Bounds;
				host.Dockable.HideAll(false);
				Host.Pump();

				host.Panel.ShowDockingWindow(host.Tool2);
				Host.Pump();
				DockableContainer container = (DockableContainer)host.Tool2.Parent.Parent;
				Assert.True(container.DockableForm.Visible);
				Assert.Equal(bounds, container.DockableForm.Bounds);
				Assert.Equal(DockingWindow.State.Dockable, host.Tool2.STATE);
				// Tool1 is still hidden, so its entry remains.
				Assert.Single(host.Panel.hideContainer);
			}
		}
	}
}
