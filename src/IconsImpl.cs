/*
 * Thin wrapper over IconResources that returns null instead of failing when no embedded drawing
 * matches the name.
 */
using System.Windows;

namespace CrashReport
{
    public class IconsImpl
    {
        private IconResources _resources = null;

        public IconsImpl(IconResources resouces)
        {
            _resources = resouces;
        }

        internal FrameworkElement CreateIcon(string name, string colorcode = null)
        {
            FrameworkElement v = null;

            if (_resources.ContainsStream(name))
                v = _resources.GetViewbox(name, colorcode);

            return v;
        }
    }
}
