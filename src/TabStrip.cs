using System.Windows.Forms;

namespace DockingWindows {
	/// <summary>
	/// Strip along the top of a TabbedContainer that holds its DocTabs.
	/// </summary>
	internal class TabStrip : Panel {
		private TabbedContainer tabbedContainer = null;
		/// <summary>
		/// The container whose tabs this strip holds; its constructor sets itself here.
		/// </summary>
		public TabbedContainer TabbedContainer {
			get {
				return tabbedContainer;
			}
			set {
				tabbedContainer = value;
			}
		}
	}
}
