using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DockingWindows.Tests
{
	public class HiddenWindowsTests
	{
		[Fact]
		public void DockingWindowsListsAllSortedAndShowDockingWindowRestoresHidden()
		{
			using (Host host = new Host())
			{
				host.Dockable.CheckedPage = host.Tool2;
				host.Dockable.HideActiveWindow(false);
				host.Output.HideActiveWindow(false);
				host.Tabbed.HideActiveWindow(false);
				Assert.False(host.Central.Items.Contains(host.Output));
				Assert.Equal(new[] { "Doc1", "Doc2", "Hidden1", "Out1", "Tool1", "Tool2" },
					host.Panel.DockingWindows.Select(w => w.Text).ToArray());

				// Back into the container it was hidden from, which is still docked.
				host.Panel.ShowDockingWindow(host.Tool2);
				Assert.Same(host.Dockable, host.Tool2.Parent.Parent);
				Assert.Same(host.Tool2, host.Dockable.CheckedPage);

				// Its container left the panel with it, so a new one docks where it was.
				host.Panel.ShowDockingWindow(host.Out1);
				DockableContainer output = (DockableContainer)host.Out1.Parent.Parent;
				Assert.Same(host.Tabbed, output.PrevContainer);
				Assert.Equal(DockStyle.Bottom, output.DockToPrev);
				Assert.NotNull(output.FindForm());
				Assert.True(host.Central.Items.Contains(output));

				host.Panel.ShowDockingWindow(host.Doc1);
				Assert.Same(host.Doc1, host.Tabbed.CheckedPage);
				Assert.Equal(DockingWindow.State.TabbedDocument, host.Doc1.STATE);
				Assert.Empty(host.Panel.hideContainer);

				// A window in its place is brought forward.
				host.Panel.ShowDockingWindow(host.Tool1);
				Assert.Same(host.Tool1, host.Dockable.CheckedPage);
			}
		}
	}
}
