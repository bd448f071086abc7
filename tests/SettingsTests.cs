/*
 * Checks the static Settings and the typed collections. A language switch or a single text
 * override updates menus that already exist. A type list holding a non-Control type is ignored.
 * Colour changes rebuild the matching pen or brush. The collections and split panels refuse
 * members of other types, and the collection editors offer their item types. Settings are shared
 * across tests, so the type and colour checks put back the values they change.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DockingWindows.Properties;
using Xunit;

namespace DockingWindows.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void LanguageAndSingleTextsReachLiveMenus()
		{
			using (Host host = new Host())
			{
				ToolStripItemCollection caption = host.Dockable.caption1.contextMenuStrip1.Items;
				ToolStripItemCollection tab = TabbedTests.DocTabOf(host.Tabbed, host.Doc1).ContextMenuStrip.Items;
				// The menus were read before the switch, so these asserts show that existing items
				// are relabelled in place.
				Settings.InterfaceLanguage = Language.French;
				Assert.Equal(Resources.FrFloating, caption[0].Text);
				Assert.Equal(Resources.FrHide, tab[4].Text);
				Settings.InterfaceLanguage = Language.Russian;
				Assert.Equal(Resources.RuAutoHide, caption[3].Text);
				Assert.Equal(Resources.RuDockable, tab[1].Text);
				// The override replaces only the tabbed-document item; caption[0] still follows
				// the Russian resource.
				Settings.TabbedDocumentText = "Tabbed";
				Assert.Equal("Tabbed", caption[2].Text);
				Assert.Equal(Resources.RuFloating, caption[0].Text);
			}
		}

		[Fact]
		public void ControlTypesTakeOnlyControlsAndColorsRebuildPens()
		{
			Type[] types = Settings.DockingWindowControlTypes;
			Settings.DockingWindowControlTypes = new Type[] { typeof(Button), typeof(string) };
			// Because string is not a control type, the whole array is dropped without an
			// exception and the earlier array stays in place.
			Assert.Same(types, Settings.DockingWindowControlTypes);
			Type[] buttons = new Type[] { typeof(Button) };
			Settings.DockingWindowControlTypes = buttons;
			Assert.Same(buttons, Settings.DockingWindowControlTypes);
			Settings.DockingWindowControlTypes = types;

			Color frame = Settings.Colors.DockingWindowCaptionFrame;
			Settings.Colors.DockingWindowCaptionFrame = Color.Red;
			Assert.Equal(Color.Red, Settings.Pens.DockingWindowCaptionFrame.Color);
			Settings.Colors.DockingWindowCaptionFrame = frame;
			Color inactive = Settings.Colors.InactiveDockingWindowCaption;
			Settings.Colors.InactiveDockingWindowCaption = Color.Green;
			Assert.Equal(Color.Green, ((SolidBrush)Settings.Brushes.InactiveDockingWindowCaption).Color);
			Settings.Colors.InactiveDockingWindowCaption = inactive;
		}

		[Fact]
		public void CollectionsRefuseOtherTypes()
		{
			Assert.Throws<ArgumentException>(() => ((IList)new WindowSet()).Add(new Button()));
			Assert.Throws<ArgumentException>(() => ((IList)new ContainerSet()).Add(Host.Window("W")));
			SplitContainer split = new SplitContainer();
			// A split panel takes only containers, and only one: a second one throws
			// InvalidOperationException instead of ArgumentException.
			Assert.Throws<ArgumentException>(() => split.Panel1.Controls.Add(new Button()));
			split.Panel1.Controls.Add(new DockableContainer());
			Assert.Throws<InvalidOperationException>(() => split.Panel1.Controls.Add(new TabbedContainer()));
			Assert.Throws<ArgumentException>(() => new AutoHidePage().Controls.Add(new Button()));
			Assert.Throws<ArgumentException>(() => new AutoHideContainer().Controls.Add(Host.Window("W")));
			// A window of a class derived from DockingWindow is taken as one.
			new WindowSet().Add(new ToolWindow());
			new AutoHidePage().Controls.Add(new ToolWindow());
		}

		private class ToolWindow : DockingWindow
		{
		}

		private static Type[] NewItemTypes(object editor)
		{
			// CreateNewItemTypes is non-public, so reflection is used to reach it.
			return (Type[])editor.GetType().GetMethod("CreateNewItemTypes", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, null);
		}

		[Fact]
		public void EditorsOfferTheirTypes()
		{
			Assert.Equal(new Type[] { typeof(DockableContainer), typeof(TabbedContainer), typeof(AutoHideContainer) },
				NewItemTypes(new ContainerSetEditor()));
			// The controls editor hands back the very array Settings holds, not a copy.
			Assert.Same(Settings.DockingWindowControlTypes, NewItemTypes(new DockingWindow.ControlsEditor()));
		}
	}
}
