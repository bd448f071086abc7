/*
 * Drives a tabbed document container through its tabs. DocTabOf finds a window's DocTab inside the
 * container's TabStrip. The fact first clicks a tab to check its window, then uses that one tab's
 * context menu to float, dock, auto-hide and hide the container's windows.
 */
using System.Windows.Forms;
using Xunit;

namespace DockingWindows.Tests
{
	public class TabbedTests
	{
		internal static DocTab DocTabOf(TabbedContainer tabbed, DockingWindow window)
		{
			foreach (Control control in tabbed.Controls)
			{
				if (control is TabStrip)
					return Host.TabOf<DocTab>(control, window);
			}
			// Null comes back when the container has no TabStrip among its children.
			return null;
		}

		[Fact]
		public void DocTabClickChecksWindowAndTabMenuMovesIt()
		{
			using (Host host = new Host())
			{
				DocTab tab = DocTabOf(host.Tabbed, host.Doc2);
				// The click point is offset from TabLeft so that it falls inside this tab's span
				// of the strip.
				Host.Raise(tab, "OnMouseDown", Host.Left(tab.TabLeft + 20, 5));
				Assert.Same(host.Doc2, host.Tabbed.CheckedPage);
				Assert.True(tab.Checked);
				Assert.True(host.Doc2.Visible);
				Assert.False(host.Doc1.Visible);

				DockingWindow doc3 = Host.Window("Doc3"), doc4 = Host.Window("Doc4");
				host.Tabbed.AddWindow(doc3);
				host.Tabbed.AddWindow(doc4);
				ContextMenuStrip menu = tab.ContextMenuStrip;
				// The menu came from Doc2's tab, yet each pick moves the container's checked page,
				// and the next page then becomes checked. The four picks therefore move doc4,
				// doc3, Doc2 and Doc1 in turn.
				Host.Pick(menu, "самостоятельноеToolStripMenuItem");
				Assert.IsType<FloatingForm>(doc4.Parent);
				Assert.Same(doc3, host.Tabbed.CheckedPage);

				Host.Pick(menu, "закрепляемоеToolStripMenuItem");
				DockableContainer container = (DockableContainer)doc3.Parent.Parent;
				Assert.True(host.Central.Items.Contains(container));
				Assert.Equal(DockingWindow.State.Dockable, doc3.STATE);
				Assert.Single(host.Panel.DockingWindows, w => w == doc3);

				Host.Pick(menu, "сворачивающеесяToolStripMenuItem");
				Assert.Equal(DockingWindow.State.AutoHide, host.Doc2.STATE);
				Assert.NotNull(host.Panel.autoHideStripLeft.FindTab(host.Doc2));

				Host.Pick(menu, "скрытьToolStripMenuItem");
				Assert.Equal(DockingWindow.State.Hide, host.Doc1.STATE);
				// The hidden record keeps the state the window had before hiding, so showing it
				// again can return it to the document tabs.
				Assert.Equal(DockingWindow.State.TabbedDocument, host.Panel.hideContainer[host.Doc1].State);
				Assert.Empty(host.Tabbed.Items);
			}
		}
	}
}
