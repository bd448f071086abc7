using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace DockingWindows.Tests
{
	public class LayoutTests
	{
		[Fact]
		public void LoadPlacesContainersAndResizeLaysThemOutAgain()
		{
			using (Host host = new Host())
			{
				// The dockable container, added after the tabbed one, becomes the root of the split
				// tree, docked left, with the tabbed container in its second panel.
				Assert.Same(host.Dockable.SplitContainer, host.Central.Controls[0]);
				// The output container takes the tabbed container's slot and nests it in its second
				// panel, docked below it.
				Assert.Same(host.Tabbed.SplitContainer, host.Dockable.SplitContainer.Panel2.Controls[0]);
				Assert.Same(host.Output.SplitContainer, host.Tabbed.SplitContainer.Panel1.Controls[0]);
				Assert.Same(host.Tabbed, host.Output.SplitContainer.Panel2.Controls[0]);
				Assert.Equal(DockStyle.Bottom, host.Output.SplitContainer.Panel1.Dock);
				Assert.Equal(DockStyle.Left, host.Dockable.DockToPanel);
				// The auto-hide container sits on the right strip; the strip takes its width from
				// the central panel.
				Assert.Same(host.Panel.autoHideStripRight, host.AutoHide.Parent);
				Assert.True(host.Panel.autoHideStripRight.Visible);
				Assert.False(host.Panel.autoHideStripLeft.Visible);
				Assert.Equal(new Rectangle(0, 0, host.Panel.Width - 22, host.Panel.Height), host.Central.Bounds);
				// The first page of each container is the one shown; auto-hidden windows wait.
				Assert.True(host.Tool1.Visible);
				Assert.False(host.Tool2.Visible);
				Assert.True(host.Doc1.Visible);
				Assert.False(host.Doc2.Visible);
				Assert.False(host.Hidden1.Visible);
				Assert.Equal((int)(host.Central.Width / 3.0) - 2, host.Dockable.Width);

				host.Form.Width += 300;
				Host.Pump();
				Assert.Equal(host.Panel.Width - 22, host.Central.Width);
				Assert.Equal((int)(host.Central.Width / 3.0) - 2, host.Dockable.Width);
				Assert.Equal(host.Central.Width - host.Dockable.Width - 4, host.Tabbed.Width);
				Assert.Equal(host.Central.Height - host.Output.Height - 4, host.Tabbed.Height);
			}
		}
	}
}
