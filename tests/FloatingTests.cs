using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DockingWindows.Tests
{
	public class FloatingTests
	{
		/// <summary>
		/// Presses the caption of a floating container, drags it over points of the screen and
		/// releases it at the last one.
		/// </summary>
		private static void DragTo(Caption caption, params Point[] screens)
		{
			Host.Raise(caption, "OnMouseDown", Host.Left(20, 5));
			foreach (Point screen in screens)
			{
				for (int i = 0; i < 2; i++)
				{
					Point local = caption.PointToClient(screen);
					Host.Raise(caption, "OnMouseMove", Host.Left(local.X, local.Y, 0));
					Host.Pump();
				}
			}
			Point end = caption.PointToClient(screens[screens.Length - 1]);
			Host.Raise(caption, "OnMouseUp", Host.Left(end.X, end.Y));
			Host.Pump();
		}

		/// <summary>
		/// Double-clicks the tab of a page, whose first click checks it.
		/// </summary>
		private static void TearOff(DockableContainer container, DockingWindow window)
		{
			Tab tab = Host.TabOf<Tab>(container.tabsPanel, window);
			Host.Raise(tab, "OnMouseDown", Host.Left(10, 5));
			Host.Raise(tab, "OnMouseDoubleClick", Host.Left(10, 5, 2));
		}

		private static Point CenterOf(Control control)
		{
			Rectangle rect = control.Parent.RectangleToScreen(control.Parent.ClientRectangle);
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		[Fact]
		public void DraggedFloatingCaptionDocksAtPointerAndDoubleClickRestores()
		{
			using (Host host = new Host())
			{
				Caption caption = host.Dockable.caption1;
				Host.Raise(caption, "OnMouseDoubleClick", Host.Left(20, 5, 2));
				Host.Pump();
				Assert.NotNull(host.Dockable.DockableForm);
				Host.Raise(caption, "OnMouseDoubleClick", Host.Left(20, 5, 2));
				Host.Pump();
				Assert.Null(host.Dockable.DockableForm);
				Assert.Same(host.Dockable.SplitContainer, host.Central.Controls[0]);
				Assert.Equal(DockStyle.Left, host.Dockable.DockToPrev);

				// Leaving the central panel after passing over a pointer docks nothing.
				Host.Raise(caption, "OnMouseDoubleClick", Host.Left(20, 5, 2));
				Rectangle central = host.Central.RectangleToScreen(host.Central.ClientRectangle);
				Point rightPointer = new Point(central.Right - 29, central.Y + central.Height / 2);
				DragTo(caption, rightPointer, new Point(central.Right + 5, rightPointer.Y));
				Assert.True(host.Dockable.DockableForm.Visible);

				// The right edge pointer docks at the right of the whole central panel.
				DragTo(caption, rightPointer);
				Assert.Null(host.Dockable.DockableForm);
				Assert.False(host.Central.PointersForm.Visible);
				Assert.Same(host.Dockable.SplitContainer, host.Central.Controls[0]);
				Assert.Equal(DockStyle.Right, host.Dockable.DockToPrev);
				Assert.Null(host.Dockable.PrevContainer);

				// The upper arm of the centre cross docks above the container under the cursor.
				Host.Raise(caption, "OnMouseDoubleClick", Host.Left(20, 5, 2));
				Point center = CenterOf(host.Output);
				DragTo(caption, new Point(center.X, center.Y - 29));
				Assert.Same(host.Output, host.Dockable.PrevContainer);
				Assert.Equal(DockStyle.Top, host.Dockable.DockToPrev);
				Assert.Same(host.Dockable.SplitContainer, host.Output.Parent.Parent);

				// The centre merges the pages into that container.
				Host.Raise(caption, "OnMouseDoubleClick", Host.Left(20, 5, 2));
				DragTo(caption, CenterOf(host.Output));
				Assert.Equal(3, host.Output.Items.Count);
				Assert.Same(host.Output, host.Tool2.Parent.Parent);
				Assert.False(host.Central.Items.Contains(host.Dockable));

				// The next drag over the same container previews and merges its present pages.
				TearOff(host.Output, host.Tool2);
				DockableContainer torn = (DockableContainer)host.Tool2.Parent.Parent;
				DragTo(torn.caption1, CenterOf(host.Output));
				Assert.Equal(new object[] { host.Out1, host.Tool1, host.Tool2 }, host.Output.Items.Cast<object>());

				// Over the centre of the documents nothing takes the pages: the container floats on
				// and its close button hides them.
				TearOff(host.Output, host.Tool2);
				torn = (DockableContainer)host.Tool2.Parent.Parent;
				DragTo(torn.caption1, CenterOf(host.Tabbed));
				Assert.True(torn.DockableForm.Visible);
				Host.Raise(torn.caption1, "OnMouseClick", Host.Left(torn.caption1.Width - 9, 7));
				Assert.Equal(DockingWindow.State.Hide, host.Tool2.STATE);
			}
		}

		/// <summary>
		/// Floats the checked page of a docked container through its caption menu.
		/// </summary>
		private static FloatingForm Float(DockableContainer container)
		{
			DockingWindow window = container.CheckedPage;
			Host.Pick(container.caption1.contextMenuStrip1, "самостоятельноеToolStripMenuItem");
			return (FloatingForm)window.Parent;
		}

		/// <summary>
		/// Releases the right button over the frame's caption, as the window system reports it.
		/// </summary>
		private static ContextMenuStrip OpenFrameMenu(FloatingForm form)
		{
			Message message = Message.Create(form.Handle, 165, (IntPtr)2, (IntPtr)(200 * 65536 + 100));
			typeof(FloatingForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { message });
			ContextMenuStrip menu = (ContextMenuStrip)typeof(FloatingForm).GetField("contextMenuStrip1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
			Assert.True(menu.Visible);
			return menu;
		}

		[Fact]
		public void FloatingFormMenuMovesWindowAndClosingRecordsIt()
		{
			using (Host host = new Host())
			{
				DockingWindow tool3 = Host.Window("Tool3"), tool4 = Host.Window("Tool4");
				host.Dockable.AddWindow(tool3);
				host.Dockable.AddWindow(tool4);
				Host.Pick(OpenFrameMenu(Float(host.Dockable)), "закрепляемоеToolStripMenuItem");
				Assert.True(((DockableContainer)tool4.Parent.Parent).DockableForm.Visible);
				Assert.Single(host.Panel.DockingWindows, w => w == tool4);

				Host.Pick(OpenFrameMenu(Float(host.Dockable)), "вкладкаToolStripMenuItem");
				Assert.True(host.Tabbed.Items.Contains(tool3));
				Assert.Single(host.Panel.DockingWindows, w => w == tool3);

				Host.Pick(OpenFrameMenu(Float(host.Dockable)), "сворачивающеесяToolStripMenuItem");
				Assert.Equal(DockingWindow.State.AutoHide, host.Tool2.STATE);
				Assert.NotNull(host.Panel.autoHideStripLeft.FindTab(host.Tool2));

				// Hiding closes the form; the window is recorded with the form's bounds and comes
				// back in a new floating form there.
				FloatingForm form = Float(host.Dockable);
				Rectangle bounds = form.Bounds;
				Host.Pick(OpenFrameMenu(form), "скрытьToolStripMenuItem");
				Assert.False(form.Visible);
				HideWindowInfo info = host.Panel.hideContainer[host.Tool1];
				Assert.Equal(DockingWindow.State.Floating, info.State);
				Assert.Equal(bounds, info.Bounds);
				Assert.Equal(DockingWindow.State.Hide, host.Tool1.STATE);
				host.Panel.ShowDockingWindow(host.Tool1);
				Assert.Equal(bounds, ((FloatingForm)host.Tool1.Parent).Bounds);
				Assert.Equal(DockingWindow.State.Floating, host.Tool1.STATE);
			}
		}
	}
}
