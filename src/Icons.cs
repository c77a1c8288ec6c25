/*
 * Static catalog of the application's icons. The static constructor loads the drawings under
 * "Resources." from this assembly. Each property then asks IconsImpl for the icon named after the
 * property, with a color from the ColorCode resources. A property returns null when no embedded
 * drawing matches its name, and repeated reads return the same cached element.
 */
using System.Runtime.CompilerServices;
using CrashReport.Properties.Resources.Image;

namespace CrashReport
{
    using WPF = System.Windows;

    public static class Icons
    {
        private static IconsImpl _icons = null;
        private static IconResources _iconResources = null;

        static Icons()
        {
            if (_iconResources == null)
            {
                // Resources are read from the assembly that contains this class.
                _iconResources = new IconResources(typeof(Icons).Assembly);
                _iconResources.LoadEmbeddedIconResources("Resources.");
            }
            _icons = new IconsImpl(_iconResources);
        }
        /// <summary>
        /// CallerMemberName fills name with the calling property's name. Reading Close_Click passes
        /// "Close_Click", which resolves to the "Close" drawing painted with ButtonColor_X_Click.
        /// </summary>
        private static WPF.FrameworkElement CreateIcon(string colorcode = null, [CallerMemberName]string name = null)
        {
            return _icons.CreateIcon(name, colorcode);
        }

        public static WPF.FrameworkElement favicon
        {
            // No color is passed, so the icon keeps the colors from its XAML.
            get { return CreateIcon(name: "favicon"); }
        }

        public static WPF.FrameworkElement Close
        {
            get { return CreateIcon(ColorCode.ButtonColor_X_Grayed_out); }
        }

        public static WPF.FrameworkElement Close_Click
        {
            get { return CreateIcon(ColorCode.ButtonColor_X_Click); }
        }

        public static WPF.FrameworkElement Close_Grayed_out
        {
            get { return CreateIcon(ColorCode.ButtonColor_X_Grayed_out); }
        }

        public static WPF.FrameworkElement Close_Mouseover
        {
            get { return CreateIcon(ColorCode.ButtonColor_X_Mouseover); }
        }

        public static WPF.FrameworkElement PrivacyPlicy
        {
            get { return CreateIcon(ColorCode.TextColor_Link); }
        }

        public static WPF.FrameworkElement PrivacyPlicy_Click
        {
            get { return CreateIcon(ColorCode.TextColor_Link_Clickcolor); }
        }

        public static WPF.FrameworkElement PrivacyPlicy_Mouseover
        {
            get { return CreateIcon(ColorCode.TextColor_Link_Mouseover); }
        }
    }
}
