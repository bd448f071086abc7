using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DockingWindows.Tests
{
	/// <summary>
	/// A shown form with a DockPanel as a host sets it up: a tabbed container with two documents,
	/// a dockable container with two windows docked left, one with a window docked below the
	/// documents, and an auto-hide container on the right strip.
	/// </summary>
	internal class Host : IDisposable
	{
		public Form Form = new Form();
		public DockPanel Panel = new DockPanel();
		public TabbedContainer Tabbed = new TabbedContainer();
		public DockableContainer Dockable = new DockableContainer();
		public DockableContainer Output = new DockableContainer();
		public AutoHideContainer AutoHide = new AutoHideContainer();
		public DockingWindow Doc1 = Window("Doc1"), Doc2 = Window("Doc2");
		public DockingWindow Tool1 = Window("Tool1"), Tool2 = Window("Tool2");
		public DockingWindow Out1 = Window("Out1"), Hidden1 = Window("Hidden1");

		public Host()
		{
			Tabbed.Items.Add(Doc1);
			Tabbed.Items.Add(Doc2);
			Dockable.DockToPrev = DockStyle.Left;
			Dockable.Items.Add(Tool1);
			Dockable.Items.Add(Tool2);
			Output.DockToPrev = DockStyle.Bottom;
			Output.PrevContainer = Tabbed;
			Output.Items.Add(Out1);
			AutoHide.DockToPrev = DockStyle.Right;
			AutoHide.Items.Add(Hidden1);
			Panel.Items.Add(Tabbed);
			Panel.Items.Add(Dockable);
			Panel.Items.Add(Output);
			Panel.Items.Add(AutoHide);
			Panel.Dock = DockStyle.Fill;
			Form.StartPosition = FormStartPosition.Manual;
			Form.Bounds = new Rectangle(0, 0, 900, 700);
			Form.Controls.Add(Panel);
			Form.Show();
			Pump();
		}

		public static DockingWindow Window(string text)
		{
			DockingWindow window = new DockingWindow();
			window.Name = text;
			window.Text = text;
			window.Controls.Add(new TextBox());
			return window;
		}

		/// <summary>
		/// Lets the message loop run, so that timers and painting go on as in the example.
		/// </summary>
		public static void Pump(int milliseconds = 50)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			do
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			} while (DateTime.Now < end);
		}

		/// <summary>
		/// Calls a control's protected event method, as the message loop does for user input.
		/// </summary>
		public static void Raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		public static MouseEventArgs Left(int x, int y, int clicks = 1)
		{
			return new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);
		}

		/// <summary>
		/// Opens the menu and clicks the item of the given name, as the user picks it.
		/// </summary>
		public static void Pick(ContextMenuStrip menu, string name)
		{
			menu.Show(Point.Empty);
			Pump();
			menu.Items[name].PerformClick();
			Pump();
		}

		/// <summary>
		/// The tab of a window in the tab strip of its container.
		/// </summary>
		public static T TabOf<T>(Control strip, DockingWindow window) where T : Control
		{
			foreach (Control control in strip.Controls)
			{
				Tab tab = control as Tab;
				DocTab docTab = control as DocTab;
				if ((tab != null && tab.DockingWindow == window) || (docTab != null && docTab.DockingWindow == window))
					return (T)control;
			}
			return null;
		}

		internal CentralPanel Central
		{
			get { return Panel.centralPanel; }
		}

		public void Dispose()
		{
			Form[] forms = new Form[Application.OpenForms.Count];
			((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
			foreach (Form form in forms)
			{
				form.Close();
			}
			Form.Dispose();
			Settings.InterfaceLanguage = Language.English;
		}
	}
}
