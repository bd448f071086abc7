/*
 * Holds the process-wide settings of the docking-window library: interface texts, window metrics,
 * colors with their cached brushes and pens, splitter cursors, the caption font and the control
 * types a docking window may host. The static constructor runs in a fixed order. It measures the
 * caption, frame and close button from the current visual style, or uses fixed sizes without one.
 * It then calls ResetGraphicsSettings, which assigns every color through the Colors setters, and
 * those setters rebuild the matching Brushes and Pens entries. Last come the cursors and the
 * English texts. Changing the language or any single text raises LanguageChanged so listeners
 * re-read the strings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.IO;
using DockingWindows.Properties;

namespace DockingWindows
{
    /// <summary>
    /// Contains all the settings related to docking windows.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Starts as English to agree with the English texts the static constructor loads, so the
        /// getter and the strings match before any setter runs.
        /// </summary>
        private static Language interfaceLanguage = Language.English;
        /// <summary>
        /// These text fields are written from three places: the static constructor, the
        /// InterfaceLanguage setter (all at once) and the individual text setters (one at a time).
        /// </summary>
        internal static string windowPositionText;
        internal static string autoHideText;
        internal static string closeText;
        internal static string floatingText;
        internal static string dockableText;
        internal static string tabbedDocumentText;
        internal static string hideText;
        internal static string windowsText;

        /// <summary>
        /// Raised with a null sender and null EventArgs, so handlers must not read either argument;
        /// it fires both on a language switch and on any single text change.
        /// </summary>
        internal static event EventHandler LanguageChanged;

        /// <summary>
        /// Setting a language overwrites all eight texts, including any custom ones set earlier
        /// through the individual text properties.
        /// </summary>
        public static Language InterfaceLanguage
        {
            get
            {
                return interfaceLanguage;
            }
            set
            {
                interfaceLanguage = value;

                // Only the four Language members have cases. Any other value cast to Language is
                // still stored and still raises the event, but leaves the previous texts in place.
                switch (value)
                {
                    case Language.English:
                        windowPositionText = Resources.EnWindowPosition;
                        autoHideText = Resources.EnAutoHide;
                        closeText = Resources.EnClose;
                        floatingText = Resources.EnFloating;
                        dockableText = Resources.EnDockable;
                        tabbedDocumentText = Resources.EnTabbed;
                        hideText = Resources.EnHide;
                        windowsText = Resources.EnWindows;

                        break;

                    case Language.Russian:
                        windowPositionText = Resources.RuWindowPosition;
                        autoHideText = Resources.RuAutoHide;
                        closeText = Resources.RuClose;
                        floatingText = Resources.RuFloating;
                        dockableText = Resources.RuDockable;
                        tabbedDocumentText = Resources.RuTabbed;
                        hideText = Resources.RuHide;
                        windowsText = Resources.RuWindows;

                        break;

                    case Language.Deutsche:
                        windowPositionText = Resources.DeWindowPosition;
                        autoHideText = Resources.DeAutoHide;
                        closeText = Resources.DeClose;
                        floatingText = Resources.DeFloating;
                        dockableText = Resources.DeDockable;
                        tabbedDocumentText = Resources.DeTabbed;
                        hideText = Resources.DeHide;
                        windowsText = Resources.DeWindows;

                        break;

                    case Language.French:
                        windowPositionText = Resources.FrWindowPosition;
                        autoHideText = Resources.FrAutoHide;
                        closeText = Resources.FrClose;
                        floatingText = Resources.FrFloating;
                        dockableText = Resources.FrDockable;
                        tabbedDocumentText = Resources.FrTabbed;
                        hideText = Resources.FrHide;
                        windowsText = Resources.FrWindows;

                        break;
                }
                // Raised after all eight strings are assigned, so a handler never sees a mix of
                // old and new languages; the null check skips the call when nobody is subscribed.
                if(LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        /// <summary>
        /// Replaces a single text without changing InterfaceLanguage, so the getter can then report
        /// a language whose texts are partly custom; the event is raised so open windows refresh
        /// the label.
        /// </summary>
        public static string WindowPositionText
        {
            get
            {
                return windowPositionText;
            }
            set
            {
                windowPositionText = value;
                if(LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        public static string AutoHideText
        {
            get
            {
                return autoHideText;
            }
            set
            {
                autoHideText = value;
                if (LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        public static string CloseText
        {
            get
            {
                return closeText;
            }
            set
            {
                closeText = value;
                if (LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        public static string FloatingText
        {
            get
            {
                return floatingText;
            }
            set
            {
                floatingText = value;
                if (LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        public static string DockableText
        {
            get
            {
                return dockableText;
            }
            set
            {
                dockableText = value;
                if (LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        public static string TabbedDocumentText
        {
            get
            {
                return tabbedDocumentText;
            }
            set
            {
                tabbedDocumentText = value;
                if (LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        public static string HideText
        {
            get
            {
                return hideText;
            }
            set
            {
                hideText = value;
                if (LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        public static string WindowsText
        {
            get
            {
                return windowsText;
            }
            set
            {
                windowsText = value;
                if (LanguageChanged != null)
                    LanguageChanged(null, null);
            }
        }

        /// <summary>
        /// Window metrics, written only in the static constructor. The caption brushes built by the
        /// Colors setters read CaptionHeight and FrameThickness at the moment they are created, so
        /// later changes here do not reshape existing brushes.
        /// </summary>
        internal static int FrameThickness;
        internal static int CaptionHeight;
        internal static Point CloseButtonOffset;
        internal static Size CloseButtonSize;
        internal static int CaptionTextIndent;

        /// <summary>
        /// The metrics must be in place before ResetGraphicsSettings runs, because the caption
        /// gradient brushes it triggers size themselves from CaptionHeight minus FrameThickness.
        /// </summary>
        static Settings()
        {
            #region Initialize dimension values
            if (Application.RenderWithVisualStyles)
            {
                // The control exists only to supply a Graphics for GetPartSize; both are disposed
                // once the three measurements are taken.
                Control control = new Control();
                Graphics g = control.CreateGraphics();

                // Each measurement is guarded. When the style does not define an element, the
                // matching metric keeps its default of zero instead of reading from a renderer
                // left on some other element.
                if (SetStaticRenderer(VisualStyleElement.Window.SmallCaption.Active))
                {
                    Size partSize = staticRenderer.GetPartSize(g, ThemeSizeType.True);
                    CaptionHeight = partSize.Height;
                }

                // The frame thickness is the Minimum width of the left frame part, not its True
                // size.
                if (SetStaticRenderer(VisualStyleElement.Window.SmallFrameLeft.Active))
                {
                    FrameThickness = staticRenderer.GetPartSize(g, ThemeSizeType.Minimum).Width;
                }

                // The offset is read from the theme's Offset point property. The fallback value
                // below has a negative X, which suggests it is measured from the right edge,
                // though this constructor does not use it that way itself.
                if (SetStaticRenderer(VisualStyleElement.Window.SmallCloseButton.Normal))
                {
                    CloseButtonSize = staticRenderer.GetPartSize(g, ThemeSizeType.True);
                    CloseButtonOffset = staticRenderer.GetPoint(PointProperty.Offset);
                }
                g.Dispose();
                control.Dispose();
            }
            else
            {
                // Fixed metrics used when visual styles are off.
                FrameThickness = 4;
                CaptionHeight = 19;
                CloseButtonOffset = new Point(-15, 6);
                CloseButtonSize = new Size(10, 11);
            }
            // Integer arithmetic rounds down: a FrameThickness of 4 gives 4 * 3 / 4 = 3, and a
            // FrameThickness of 3 gives 9 / 4 = 2.
            CaptionTextIndent = FrameThickness * 3 / 4;
            #endregion
            
            // Runs after the metrics are set and before the cursors and texts; it fills every
            // Colors value and, through their setters, the Brushes and Pens tables.
            ResetGraphicsSettings();

            // Initialize splitter cursors
            using (MemoryStream s = new MemoryStream(DockingWindows.Properties.Resources.splith))
                SplithCursor = new Cursor(s);
            // Each cursor is built from a resource byte array wrapped in a MemoryStream, and the
            // using block disposes the stream right after the Cursor constructor returns.
            using (MemoryStream s = new MemoryStream(DockingWindows.Properties.Resources.splitv))
                SplitvCursor = new Cursor(s);

            // Initialize language resources
            windowPositionText = Resources.EnWindowPosition;
            // The texts are assigned directly, not through InterfaceLanguage, so LanguageChanged
            // is not raised while the type is still initializing.
            autoHideText = Resources.EnAutoHide;
            closeText = Resources.EnClose;
            floatingText = Resources.EnFloating;
            dockableText = Resources.EnDockable;
            tabbedDocumentText = Resources.EnTabbed;
            hideText = Resources.EnHide;
            windowsText = Resources.EnWindows;
        }

        /// <summary>
        /// A single renderer is reused for every themed lookup and re-targeted by
        /// SetStaticRenderer; it is null until the first defined element is requested.
        /// </summary>
        static VisualStyleRenderer staticRenderer;

        /// <summary>
        /// Returns false without touching the renderer when the element is undefined. Callers read
        /// staticRenderer only after a true result, because otherwise it still points at the
        /// previous element or is null.
        /// </summary>
        private static bool SetStaticRenderer(VisualStyleElement element)
        {
            if (!VisualStyleRenderer.IsElementDefined(element))
                return false;

            // Creates the renderer on first use and afterwards only switches its class, part and
            // state through SetParameters.
            if (staticRenderer == null)
                staticRenderer = new VisualStyleRenderer(element);
            else
                staticRenderer.SetParameters(element);

            return true;
        }

        /// <summary>
        /// Assigns every color through its Colors property, so each setter rebuilds its cached
        /// brush or pen. Calling it again resets all colors, including user changes, to the system
        /// or scheme defaults.
        /// </summary>
        private static void ResetGraphicsSettings()
        {
            // The rest of original colors
            Colors.Control =
                System.Drawing.SystemColors.Control;
            // ActiveCaption is set before GradientActiveCaption, so its brush is first built with
            // an unset gradient color. The GradientActiveCaption assignment below rebuilds it with
            // both final colors, so these pairs must keep this order or the first brush must be
            // rebuilt some other way.
            Colors.ActiveCaption =
                System.Drawing.SystemColors.ActiveCaption;
            Colors.InactiveCaption =
                System.Drawing.SystemColors.InactiveCaption;
            Colors.GradientActiveCaption =
                System.Drawing.SystemColors.GradientActiveCaption;
            Colors.GradientInactiveCaption =
                System.Drawing.SystemColors.GradientInactiveCaption;
            Colors.ActiveCaptionText =
                System.Drawing.SystemColors.ActiveCaptionText;
            Colors.InactiveCaptionText =
                System.Drawing.SystemColors.InactiveCaptionText;
            // These three tab colors are fixed RGB values, independent of the system palette and
            // of visual styles.
            Colors.ActiveDocTabFrame =
                System.Drawing.Color.FromArgb(127, 157, 185);
            Colors.ActiveTabButton =
                System.Drawing.Color.FromArgb(193, 210, 238);
            Colors.ActiveTabButtonFrame =
                System.Drawing.Color.FromArgb(49, 106, 197);

            // Initialize colors dependent on Visual Styles
            if (Application.RenderWithVisualStyles)
            {
                // The palette is chosen from the visual-style color scheme name. Only "Metallic"
                // and "HomeStead" have their own palettes; every other scheme name falls to the
                // default case.
                switch (VisualStyleInformation.ColorScheme)
                {
                    case "Metallic":
                        // As with the window caption, the base color comes first and the gradient
                        // assignment after it rebuilds the brush with both colors.
                        Colors.ActiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(166, 165, 191);
                        Colors.GradientActiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(211, 212, 221);
                        Colors.InactiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(240, 240, 245);
                        Colors.ActiveDockingWindowCaptionText =
                            System.Drawing.Color.Black;
                        Colors.InactiveDockingWindowCaptionText =
                            System.Drawing.Color.Black;
                        Colors.FocusedActiveCaptionButton =
                            System.Drawing.Color.FromArgb(255, 227, 173);
                        Colors.FocusedActiveCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(74, 73, 107);
                        Colors.FocusedInactiveCaptionButton =
                            System.Drawing.Color.FromArgb(214, 215, 222);
                        Colors.FocusedInactiveCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(123, 125, 148);
                        Colors.PressedCaptionButton =
                            System.Drawing.Color.FromArgb(255, 182, 115);
                        Colors.PressedCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(74, 73, 107);
                        Colors.DockingWindowCaptionFrame =
                            System.Drawing.Color.FromArgb(145, 155, 156);
                        break;

                    case "HomeStead":
                        Colors.ActiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(145, 160, 117);
                        Colors.GradientActiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(182, 195, 146);
                        Colors.InactiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(204, 199, 186);
                        Colors.ActiveDockingWindowCaptionText =
                            System.Drawing.Color.White;
                        Colors.InactiveDockingWindowCaptionText =
                            System.Drawing.Color.Black;
                        Colors.FocusedActiveCaptionButton =
                            System.Drawing.Color.FromArgb(181, 199, 140);
                        Colors.FocusedActiveCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(118, 128, 95);
                        Colors.FocusedInactiveCaptionButton =
                            System.Drawing.Color.FromArgb(236, 233, 216);
                        Colors.FocusedInactiveCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(140, 134, 123);
                        Colors.PressedCaptionButton =
                            System.Drawing.Color.FromArgb(148, 162, 115);
                        Colors.PressedCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(118, 128, 95);
                        Colors.DockingWindowCaptionFrame =
                            System.Drawing.Color.FromArgb(172, 168, 153);

                        break;

                    // Used for every scheme name not matched above.
                    default:
                        Colors.ActiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(49, 106, 197);
                        Colors.GradientActiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(59, 128, 237);
                        Colors.InactiveDockingWindowCaption =
                            System.Drawing.Color.FromArgb(204, 199, 186);
                        Colors.ActiveDockingWindowCaptionText =
                            System.Drawing.Color.White;
                        Colors.InactiveDockingWindowCaptionText =
                            System.Drawing.Color.Black;
                        Colors.FocusedActiveCaptionButton =
                            System.Drawing.Color.FromArgb(156, 182, 231);
                        Colors.FocusedActiveCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(60, 90, 170);
                        Colors.FocusedInactiveCaptionButton =
                            System.Drawing.Color.FromArgb(236, 233, 216);
                        Colors.FocusedInactiveCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(140, 134, 123);
                        Colors.PressedCaptionButton =
                            System.Drawing.Color.FromArgb(120, 150, 210);
                        Colors.PressedCaptionButtonFrame =
                            System.Drawing.Color.FromArgb(60, 90, 170);
                        Colors.DockingWindowCaptionFrame =
                            System.Drawing.Color.FromArgb(172, 168, 153);

                        break;
                }
            }
            else
            {
                // Without visual styles the caption and button colors follow the system palette,
                // and the three button frames share one fixed RGB value.
                Colors.ActiveDockingWindowCaption =
                    System.Drawing.SystemColors.ActiveCaption;
                // Both ends of the active docking caption gradient are ActiveCaption here, so the
                // gradient brush paints a single solid color.
                Colors.GradientActiveDockingWindowCaption =
                    System.Drawing.SystemColors.ActiveCaption;
                Colors.InactiveDockingWindowCaption =
                    System.Drawing.SystemColors.ControlDark;
                Colors.ActiveDockingWindowCaptionText =
                    System.Drawing.SystemColors.ActiveCaptionText;
                Colors.InactiveDockingWindowCaptionText =
                    System.Drawing.SystemColors.InactiveCaptionText;
                Colors.FocusedActiveCaptionButton =
                    System.Drawing.SystemColors.ActiveCaption;
                Colors.FocusedActiveCaptionButtonFrame =
                    System.Drawing.Color.FromArgb(49, 78, 140);
                Colors.FocusedInactiveCaptionButton =
                    System.Drawing.SystemColors.ActiveCaption;
                Colors.FocusedInactiveCaptionButtonFrame =
                    System.Drawing.Color.FromArgb(49, 78, 140);
                Colors.PressedCaptionButton =
                    System.Drawing.SystemColors.ActiveCaption;
                Colors.PressedCaptionButtonFrame =
                    System.Drawing.Color.FromArgb(49, 78, 140);
                Colors.DockingWindowCaptionFrame =
                    System.Drawing.SystemColors.ControlDark;
            }

            // Fonts
            Fonts.SmallCaptionFont = SystemFonts.SmallCaptionFont;
        }

        /// <summary>
        /// The fraction of the split given to the first panel, 1/3 by default.
        /// </summary>
        internal static double panel1Part = 1.0 / 3.0;
        /// <summary>
        /// Fixed pixel sizes. DockingWindowCaptionHeight is 17 on its own and is not derived from
        /// the measured CaptionHeight.
        /// </summary>
        internal static int DockingWindowCaptionHeight = 17;
        internal static int AutoHideStripWidth = 22;
        internal static int DocTabHeight = 17;

        /// <summary>
        /// The setter stores any double without a range check, so values outside 0 to 1, or NaN,
        /// are kept as given.
        /// </summary>
        public static double Panel1Part
        {
            get
            {
                return panel1Part;
            }
            set
            {
                panel1Part = value;
            }
        }

        /// <summary>
        /// Filled once by the static constructor from embedded cursor resources.
        /// </summary>
        internal static Cursor SplithCursor;
        internal static Cursor SplitvCursor;
        
        /// <summary>
        /// The default admits Control itself and, through the name-based check, every type derived
        /// from it.
        /// </summary>
        internal static Type[] dockingWindowControlTypes = new Type[] { typeof(Control) };
        /// <summary>
        /// Sets or gets types of controls that can be placed inside docking windows (must be inherited from
        /// System.Windows.Forms.Control class).
        /// </summary>
        public static Type[] DockingWindowControlTypes
        {
            get
            {
                return dockingWindowControlTypes;
            }
            // The whole array is checked before anything is stored. If one type fails, the setter
            // returns silently and the previous array stays. An empty array passes and is stored,
            // and a null value throws at the foreach.
            set
            {
                foreach (Type t in value)
                {
                    if (!IsInheritedFromControl(t))
                        return;
                }

                // The caller's array reference is stored as is, so later changes the caller makes
                // to that array's elements are seen here.
                dockingWindowControlTypes = value;
            }
        }

        /// <summary>
        /// Walks the base-type chain recursively, comparing only the simple Name against "Control".
        /// Any type named Control in any namespace therefore counts as a match.
        /// </summary>
        private static bool IsInheritedFromControl(Type type)
        {
            // Lets Control itself, and not only its descendants, pass the check.
            if (type.Name == "Control")
                return true;

            Type t = type.BaseType;
            // Reaching a type with no base, such as Object or an interface, ends the walk with
            // false.
            if (t == null)
                return false;

            if (t.Name == "Control")
                return true;

            // Recurses on the base type. For a Button, Button's base ButtonBase is not named
            // Control, so the call moves to ButtonBase, whose base is Control, and returns true.
            return IsInheritedFromControl(t);
        }

        /// <summary>
        /// Contains all the color settings;
        /// </summary>
        public static class Colors
        {
            /// <summary>
            /// Besides the fill brush, one Control color yields three derived shades through
            /// ControlPaint (dark, dark-dark and light-light) and stores them as pens and a brush.
            /// </summary>
            public static Color Control
            {
                get
                {
                    return controlColor;
                }
                set
                {
                    controlColor = value;

                    Brushes.Control = new SolidBrush(value);
                    // The same dark shade backs both Pens.ControlDark and Brushes.ControlDark, so
                    // the two always agree.
                    Color darkColor = ControlPaint.Dark(value);
                    Pens.ControlDark = new Pen(darkColor);
                    Brushes.ControlDark = new SolidBrush(darkColor);
                    Pens.ControlDarkDark = new Pen(ControlPaint.DarkDark(value));
                    Pens.ControlLightLight = new Pen(ControlPaint.LightLight(value));
                }
            }
            /// <summary>
            /// The window-caption brush is a vertical gradient from activeCaption at the top to
            /// gradientActiveCaption at the bottom.
            /// </summary>
            public static Color ActiveCaption
            {
                get
                {
                    return activeCaption;
                }
                set
                {
                    activeCaption = value;
                    // The rectangle is one pixel wide because only its height matters in a
                    // vertical gradient. Without visual styles its height is 19 - 4 = 15 pixels.
                    Brushes.ActiveCaption = new System.Drawing.Drawing2D.LinearGradientBrush(
                        new Rectangle(0, 0, 1, CaptionHeight - FrameThickness), value, gradientActiveCaption,
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
            }
            public static Color InactiveCaption
            {
                get
                {
                    return inactiveCaption;
                }
                set
                {
                    inactiveCaption = value;
                    Brushes.InactiveCaption = new System.Drawing.Drawing2D.LinearGradientBrush(
                        new Rectangle(0, 0, 1, CaptionHeight - FrameThickness), value, gradientInactiveCaption,
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
            }
            /// <summary>
            /// Rebuilds the same ActiveCaption brush as the property above, keeping activeCaption
            /// as the top color, so setting either color of the pair yields the same brush.
            /// </summary>
            public static Color GradientActiveCaption
            {
                get
                {
                    return gradientActiveCaption;
                }
                set
                {
                    gradientActiveCaption = value;
                    Brushes.ActiveCaption = new System.Drawing.Drawing2D.LinearGradientBrush(
                        new Rectangle(0, 0, 1, CaptionHeight - FrameThickness), activeCaption, value,
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
            }
            public static Color GradientInactiveCaption
            {
                get
                {
                    return gradientInactiveCaption;
                }
                set
                {
                    gradientInactiveCaption = value;
                    Brushes.InactiveCaption = new System.Drawing.Drawing2D.LinearGradientBrush(
                        new Rectangle(0, 0, 1, CaptionHeight - FrameThickness), inactiveCaption, value,
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
            }
            /// <summary>
            /// Only the color is stored, with no brush or pen made for it.
            /// </summary>
            public static Color ActiveCaptionText
            {
                get
                {
                    return activeCaptionText;
                }
                set
                {
                    activeCaptionText = value;
                }
            }
            public static Color InactiveCaptionText
            {
                get
                {
                    return inactiveCaptionText;
                }
                set
                {
                    inactiveCaptionText = value;
                }
            }

#pragma warning disable 1591
            /// <summary>
            /// Unlike the window caption, this gradient puts the gradient color at the top and this
            /// color at the bottom, and it always spans a fixed 18 pixels rather than a measured
            /// height.
            /// </summary>
            public static Color ActiveDockingWindowCaption
            {
                get
                {
                    return activeDockingWindowCaption;
                }
                set
                {
                    activeDockingWindowCaption = value;
                    // The colors are passed in the same order as in the
                    // GradientActiveDockingWindowCaption setter, so either setter produces the
                    // same brush.
                    Brushes.ActiveDockingWindowCaption = new System.Drawing.Drawing2D.LinearGradientBrush(
                        new Rectangle(0, 0, 1, 18), gradientActiveDockingWindowCaption,
                        value, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
            }
            public static Color GradientActiveDockingWindowCaption
            {
                get
                {
                    return gradientActiveDockingWindowCaption;
                }
                set
                {
                    gradientActiveDockingWindowCaption = value;
                    Brushes.ActiveDockingWindowCaption = new System.Drawing.Drawing2D.LinearGradientBrush(
                        new Rectangle(0, 0, 1, 18), value, activeDockingWindowCaption,
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
            }
            /// <summary>
            /// A solid brush, since inactive docking captions get no gradient.
            /// </summary>
            public static Color InactiveDockingWindowCaption
            {
                get
                {
                    return inactiveDockingWindowCaption;
                }
                set
                {
                    inactiveDockingWindowCaption = value;
                    Brushes.InactiveDockingWindowCaption = new SolidBrush(value);
                }
            }
            /// <summary>
            /// Both a pen and a brush are made from the one text color, so lines and text drawn in
            /// it match.
            /// </summary>
            public static Color ActiveDockingWindowCaptionText
            {
                get
                {
                    return activeDockingWindowCaptionText;
                }
                set
                {
                    activeDockingWindowCaptionText = value;
                    Pens.ActiveDockingWindowCaptionText = new System.Drawing.Pen(value);
                    Brushes.ActiveDockingWindowCaptionText = new SolidBrush(value);
                }
            }
            public static Color InactiveDockingWindowCaptionText
            {
                get
                {
                    return inactiveDockingWindowCaptionText;
                }
                set
                {
                    inactiveDockingWindowCaptionText = value;
                    Pens.InactiveDockingWindowCaptionText = new System.Drawing.Pen(value);
                    Brushes.InactiveDockingWindowCaptionText = new SolidBrush(value);
                }
            }
            public static Color FocusedActiveCaptionButton
            {
                get
                {
                    return focusedActiveCaptionButton;
                }
                set
                {
                    focusedActiveCaptionButton = value;
                    Brushes.FocusedActiveCaptionButton = new SolidBrush(value);
                }
            }
            public static Color FocusedActiveCaptionButtonFrame
            {
                get
                {
                    return focusedActiveCaptionButtonFrame;
                }
                set
                {
                    focusedActiveCaptionButtonFrame = value;
                    Pens.FocusedActiveCaptionButtonFrame = new System.Drawing.Pen(value);
                }
            }
            public static Color FocusedInactiveCaptionButton
            {
                get
                {
                    return focusedInactiveCaptionButton;
                }
                set
                {
                    focusedInactiveCaptionButton = value;
                    Brushes.FocusedInactiveCaptionButton = new SolidBrush(value);
                }
            }
            public static Color FocusedInactiveCaptionButtonFrame
            {
                get
                {
                    return focusedInactiveCaptionButtonFrame;
                }
                set
                {
                    focusedInactiveCaptionButtonFrame = value;
                    Pens.FocusedInactiveCaptionButtonFrame = new System.Drawing.Pen(value);
                }
            }
            public static Color PressedCaptionButton
            {
                get
                {
                    return pressedCaptionButton;
                }
                set
                {
                    pressedCaptionButton = value;
                    Brushes.PressedCaptionButton = new SolidBrush(value);
                }
            }
            public static Color PressedCaptionButtonFrame
            {
                get
                {
                    return pressedCaptionButtonFrame;
                }
                set
                {
                    pressedCaptionButtonFrame = value;
                    Pens.PressedCaptionButtonFrame = new System.Drawing.Pen(value);
                }
            }
            public static Color DockingWindowCaptionFrame
            {
                get
                {
                    return dockingWindowCaptionFrame;
                }
                set
                {
                    dockingWindowCaptionFrame = value;
                    Pens.DockingWindowCaptionFrame = new System.Drawing.Pen(value);
                }
            }
            /// <summary>
            /// Used both as a frame pen and as a fill brush.
            /// </summary>
            public static Color ActiveDocTabFrame
            {
                get
                {
                    return activeDocTabFrame;
                }
                set
                {
                    activeDocTabFrame = value;
                    Pens.ActiveDocTabFrame = new System.Drawing.Pen(value);
                    Brushes.ActiveDocTabFrame = new SolidBrush(value);
                }
            }
            public static Color ActiveTabButton
            {
                get
                {
                    return activeTabButton;
                }
                set
                {
                    activeTabButton = value;
                    Brushes.ActiveTabButton = new SolidBrush(value);
                }
            }
            public static Color ActiveTabButtonFrame
            {
                get
                {
                    return activeTabButtonFrame;
                }
                set
                {
                    activeTabButtonFrame = value;
                    Pens.ActiveTabButtonFrame = new Pen(value);
                }
            }
            #region Fields
            /// <summary>
            /// Backing fields start as Color.Empty until ResetGraphicsSettings assigns them through
            /// the setters.
            /// </summary>
            private static Color controlColor;
            private static Color activeCaption;
            private static Color inactiveCaption;
            private static Color gradientActiveCaption;
            private static Color gradientInactiveCaption;
            private static Color activeCaptionText;
            private static Color inactiveCaptionText;
            private static Color activeDockingWindowCaption;
            private static Color gradientActiveDockingWindowCaption;
            private static Color inactiveDockingWindowCaption;
            private static Color activeDockingWindowCaptionText;
            private static Color inactiveDockingWindowCaptionText;
            private static Color focusedActiveCaptionButton;
            private static Color focusedActiveCaptionButtonFrame;
            private static Color focusedInactiveCaptionButton;
            private static Color focusedInactiveCaptionButtonFrame;
            private static Color pressedCaptionButton;
            private static Color pressedCaptionButtonFrame;
            private static Color dockingWindowCaptionFrame;
            private static Color activeDocTabFrame;
            private static Color activeTabButton;
            private static Color activeTabButtonFrame;
            #endregion
        }

        /// <summary>
        /// Written only by the Colors setters. Each color change replaces the object, so readers
        /// should fetch these fields when they paint rather than keep a copy.
        /// </summary>
        internal static class Brushes
        {
            internal static Brush Control;
            internal static Brush ControlDark;
            internal static Brush ActiveCaption;
            internal static Brush InactiveCaption;
            internal static Brush ActiveDockingWindowCaption;
            internal static Brush InactiveDockingWindowCaption;
            internal static Brush ActiveDockingWindowCaptionText;
            internal static Brush InactiveDockingWindowCaptionText;
            internal static Brush FocusedActiveCaptionButton;
            internal static Brush FocusedInactiveCaptionButton;
            internal static Brush PressedCaptionButton;
            internal static Brush ActiveDocTabFrame;
            internal static Brush ActiveTabButton;
        }

        /// <summary>
        /// Like Brushes, each field is replaced whenever its Colors property is set, and
        /// ControlDarkDark and ControlLightLight exist only as shades derived from Colors.Control.
        /// </summary>
        internal static class Pens
        {
            internal static Pen ControlDarkDark;
            internal static Pen ControlLightLight;
            internal static Pen ControlDark;
            internal static Pen ActiveDockingWindowCaptionText;
            internal static Pen InactiveDockingWindowCaptionText;
            internal static Pen FocusedActiveCaptionButtonFrame;
            internal static Pen FocusedInactiveCaptionButtonFrame;
            internal static Pen PressedCaptionButtonFrame;
            internal static Pen DockingWindowCaptionFrame;
            internal static Pen ActiveDocTabFrame;
            internal static Pen ActiveTabButtonFrame;
        }

        /// <summary>
        /// Settings of fonts used in the control.
        /// </summary>
        public static class Fonts
        {
            /// <summary>
            /// Font used to display captions of docking windows.
            /// </summary>
            public static Font SmallCaptionFont
            {
                get
                {
                    return smallCaptionFont;
                }
                // Stores the font object with no check; ResetGraphicsSettings sets it from
                // SystemFonts.SmallCaptionFont.
                set
                {
                    smallCaptionFont = value;
                }
            }
            #region Fields
            private static Font smallCaptionFont;
            #endregion
        }
    }

    /// <summary>
    /// Five states a caption button can be in.
    /// </summary>
    internal enum CaptionButtonState
    {
        Active,
        Focused,
        Pressed,
        Inactive,
        InactiveFocused
    }

    /// <summary>
    /// Each member has a case in the InterfaceLanguage setter. A new member needs its own case and
    /// resource strings, or selecting it leaves the previous texts in place.
    /// </summary>
    public enum Language
    {
        English,
        Russian,
        Deutsche,
        French
    }

    /// <summary>
    /// Four members that pair the two directions with an immediate variant of each.
    /// </summary>
    internal enum AutoHideState
    {
        Show,
        Hide,
        HideImmediately,
        ShowImmediately
    }
#pragma warning restore 1591
}
