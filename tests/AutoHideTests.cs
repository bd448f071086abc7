/*
 * Drives the auto-hide flyout of the Host fixture by calling controls' protected mouse handlers
 * through reflection and pumping the message loop so that its timers run. Open hovers Hidden1's
 * tab on the right strip and waits for the slide to finish. The tests check the flyout's size and
 * layout on the right and bottom sides, its timed close, and how the caption's buttons and menu
 * take the window off the strip.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace DockingWindows.Tests
{
	public class AutoHideTests
	{
		private static AutoHideSplit Open(Host host)
		{
			Tab tab = host.Panel.autoHideStripRight.FindTab(host.Hidden1);
			Host.Raise(tab, "OnMouseEnter", EventArgs.Empty);
			// At timer1's 20 ms interval a slide of SlideSteps ticks is done well within 600 ms.
			Host.Pump(600);
			return host.Panel.autoHideSplitRight;
		}

		[Fact]
		public void HoveringTabOpensFlyoutAndLeavingItUnfocusedClosesIt()
		{
			using (Host host = new Host())
			{
				AutoHideSplit split = Open(host);
				Assert.True(split.Visible);
				Assert.Same(host.Hidden1, split.ActiveWindow);
				Assert.True(host.Hidden1.Visible);
				// FullThickness takes the window's own width while it is narrower than the split
				// less the splitter.
				Assert.Equal(host.Hidden1.Width, split.autoHidePage1.Width);
				// In split coordinates the window's right edge meets the page's right edge, the
				// outer side for a right strip.
				Assert.Equal(split.autoHidePage1.Right - host.Hidden1.Width, host.Hidden1.Left + split.autoHidePage1.Left);
				// The rest of the flyout shows what lay under it.
				Assert.NotNull(((AutoHideSplitPanel)split.Controls[2]).backImage);

				Host.Raise(host.Panel.autoHideStripRight.FindTab(host.Hidden1), "OnMouseLeave", EventArgs.Empty);
				// 1500 ms leaves room for timer2's 1000 ms delay and the slide back; the window
				// has no focus, so timer2_Tick does not keep it open.
				Host.Pump(1500);
				Assert.False(split.Visible);
			}
		}

		[Fact]
		public void BottomFlyoutHoldsWindowAndCaptionAboveItsSplitter()
		{
			using (Host host = new Host())
			{
				Caption caption = host.Output.caption1;
				// Mouse-up 30 px from the caption's right end, the pin button, sends Output to the
				// bottom strip before its tab is hovered.
				Host.Raise(caption, "OnMouseUp", Host.Left(caption.Width - 30, 5));
				Host.Pump(400);
				Host.Raise(host.Panel.autoHideStripBottom.FindTab(host.Out1), "OnMouseEnter", EventArgs.Empty);
				Host.Pump(600);
				AutoHideSplit split = host.Panel.autoHideSplitBottom;
				AutoHidePage page = split.autoHidePage1;
				Assert.True(split.Visible);
				// For a bottom strip FullThickness adds the caption height to the window's height.
				Assert.Equal(host.Out1.Height + Settings.DockingWindowCaptionHeight, page.Height);
				Assert.Equal(split.Height, page.Bottom);
				Assert.Equal(Settings.DockingWindowCaptionHeight, host.Out1.Top);
				Assert.Equal(split.Width, host.Out1.Width);
				// Controls[0] is splitter1, added first, so the splitter lies directly above the
				// page.
				Assert.Equal(page.Top, split.Controls[0].Bottom);
			}
		}

		[Fact]
		public void CloseButtonHidesWindowAndShowDockingWindowPutsItBackOnStrip()
		{
			using (Host host = new Host())
			{
				AutoHideSplit split = Open(host);
				Caption caption = split.autoHidePage1.caption1;
				// Mouse-up 10 px from the right end hits the close button: the window goes to
				// Hide, the emptied strip hides, and the window stays listed for the Windows menu.
				Host.Raise(caption, "OnMouseUp", Host.Left(caption.Width - 10, 5));
				Assert.False(split.Visible);
				Assert.Equal(DockingWindow.State.Hide, host.Hidden1.STATE);
				Assert.False(host.Panel.autoHideStripRight.Visible);
				Assert.Contains(host.Hidden1, host.Panel.DockingWindows);

				// HideActiveWindow recorded an AutoHide state for it, so showing it puts it back
				// on the right strip and opens the flyout.
				host.Panel.ShowDockingWindow(host.Hidden1);
				Host.Pump(400);
				Assert.Equal(DockingWindow.State.AutoHide, host.Hidden1.STATE);
				Assert.NotNull(host.Panel.autoHideStripRight.FindTab(host.Hidden1));
				Assert.True(split.Visible);
				Assert.Same(host.Hidden1, split.ActiveWindow);
			}
		}

		[Fact]
		public void PinButtonReturnsContainerToCentralPanel()
		{
			using (Host host = new Host())
			{
				AutoHideSplit split = Open(host);
				Caption caption = split.autoHidePage1.caption1;
				Host.Raise(caption, "OnMouseUp", Host.Left(caption.Width - 30, 5));
				Host.Pump();
				Assert.False(split.Visible);
				Assert.False(host.Panel.autoHideStripRight.Visible);
				Assert.Equal(DockingWindow.State.Dockable, host.Hidden1.STATE);
				// The window's grandparent is its container.
				DockableContainer container = (DockableContainer)host.Hidden1.Parent.Parent;
				Assert.True(host.Central.Items.Contains(container));
				// The container docks back to the side of the strip it came from.
				Assert.Equal(DockStyle.Right, container.DockToPanel);
				Assert.Same(host.Central, container.SplitContainer.Parent);
			}
		}

		[Fact]
		public void MenuMovesWindowOutOfTheStrip()
		{
			using (Host host = new Host())
			{
				AutoHideSplit split = Open(host);
				// The item named вкладкаToolStripMenuItem moves the window into the tabbed
				// container, emptying the strip.
				Host.Pick(split.autoHidePage1.caption1.contextMenuStrip1, "вкладкаToolStripMenuItem");
				Assert.Equal(DockingWindow.State.TabbedDocument, host.Hidden1.STATE);
				Assert.True(host.Tabbed.Items.Contains(host.Hidden1));
				Assert.False(split.Visible);
				Assert.False(host.Panel.autoHideStripRight.Visible);
			}
		}
	}
}
