/*
 * Builds a demo form whose DockPanel holds one container of each kind, every container filled with
 * text-box windows, under a menu strip. The Windows menu is rebuilt from the panel's
 * DockingWindows list each time it opens, and picking an entry asks the panel to show that window.
 * The Language menu writes the enum value kept in each item's Tag to Settings.InterfaceLanguage.
 */
using System;
using System.Windows.Forms;
using DockingWindows;

namespace Demo
{
	/// <summary>
	/// Example host: a form with a DockPanel holding every kind of container, a "Windows" menu
	/// that brings any window forward or back from hiding, and a "Language" menu.
	/// </summary>
	internal class MainForm : Form
	{
		private DockPanel dockPanel = new DockPanel();
		private ToolStripMenuItem windowsMenu = new ToolStripMenuItem("Windows");

		public MainForm()
		{
			Text = "DockingWindows example";
			Size = new System.Drawing.Size(1000, 700);

			TabbedContainer documents = new TabbedContainer();
			documents.Items.Add(NewWindow("Document 1"));
			documents.Items.Add(NewWindow("Document 2"));

			DockableContainer tools = new DockableContainer();
			tools.DockToPrev = DockStyle.Left;
			tools.Items.Add(NewWindow("Explorer"));
			tools.Items.Add(NewWindow("Properties"));

			DockableContainer output = new DockableContainer();
			output.DockToPrev = DockStyle.Bottom;
			// Output docks below the documents container named here; tools names no PrevContainer.
			output.PrevContainer = documents;
			output.Items.Add(NewWindow("Output"));

			AutoHideContainer toolbox = new AutoHideContainer();
			toolbox.DockToPrev = DockStyle.Right;
			toolbox.Items.Add(NewWindow("Toolbox"));

			dockPanel.Dock = DockStyle.Fill;
			dockPanel.Items.Add(documents);
			dockPanel.Items.Add(tools);
			dockPanel.Items.Add(output);
			dockPanel.Items.Add(toolbox);

			MenuStrip menu = new MenuStrip();
			// A placeholder item gives the menu a drop-down from the start; the opening handler
			// replaces it each time.
			windowsMenu.DropDownItems.Add("-");
			windowsMenu.DropDownOpening += new EventHandler(windowsMenu_DropDownOpening);
			menu.Items.Add(windowsMenu);
			ToolStripMenuItem languageMenu = new ToolStripMenuItem("Language");
			// One item per Language value, each tagged with its value so that a single handler
			// serves them all.
			foreach (Language language in Enum.GetValues(typeof(Language)))
			{
				ToolStripMenuItem item = new ToolStripMenuItem(language.ToString());
				item.Tag = language;
				item.Click += new EventHandler(languageItem_Click);
				languageMenu.DropDownItems.Add(item);
			}
			menu.Items.Add(languageMenu);

			// The menu strip, added last, sits at the back of the z-order and docks to the top
			// first, so the fill-docked panel takes only the space below it.
			Controls.Add(dockPanel);
			Controls.Add(menu);
			MainMenuStrip = menu;
		}

		private static DockingWindow NewWindow(string text)
		{
			DockingWindow window = new DockingWindow();
			// The name drops spaces, so "Document 1" is named Document1.
			window.Name = text.Replace(" ", "");
			window.Text = text;
			TextBox textBox = new TextBox();
			textBox.Multiline = true;
			textBox.Dock = DockStyle.Fill;
			textBox.Text = text;
			window.Controls.Add(textBox);
			return window;
		}

		private void windowsMenu_DropDownOpening(object sender, EventArgs e)
		{
			// Clearing drops the placeholder and the last opening's items; DockingWindows still
			// lists hidden windows, so a hidden window can be brought back from here.
			windowsMenu.DropDownItems.Clear();
			foreach (DockingWindow window in dockPanel.DockingWindows)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(window.Text);
				item.Tag = window;
				item.Click += new EventHandler(windowItem_Click);
				windowsMenu.DropDownItems.Add(item);
			}
		}

		private void windowItem_Click(object sender, EventArgs e)
		{
			// The Tag holds the window set when the menu was built.
			dockPanel.ShowDockingWindow((DockingWindow)((ToolStripItem)sender).Tag);
		}

		private void languageItem_Click(object sender, EventArgs e)
		{
			Settings.InterfaceLanguage = (Language)((ToolStripItem)sender).Tag;
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
