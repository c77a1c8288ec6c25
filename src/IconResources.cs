/*
 * Finds XAML icon drawings embedded as manifest resources in an assembly and maps each icon's
 * short name to its resource name. It then loads an icon on demand as a Viewbox.
 * LoadEmbeddedIconResources must run first to fill the name map. ContainsStream and GetViewbox
 * then look up keys by the part before the first underscore, so "Close_Click" uses the "Close"
 * drawing. Loaded Viewboxes are cached by the full key, each key with its own color.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;


namespace CrashReport
{
    public class IconResources
    {
        private Assembly _Assembly;
        /// <summary>
        /// Cache keyed by the full key, so "Close" and "Close_Click" hold separate Viewbox objects.
        /// </summary>
        private Dictionary<string, Viewbox> _DrawingViewboxs = new Dictionary<string, Viewbox>();
        /// <summary>
        /// Maps each short icon name to its full manifest resource name.
        /// </summary>
        private Dictionary<string, string> _StreamNameDict = new Dictionary<string, string>();

        public IconResources(Assembly asm)
        {
            _Assembly = asm;
        }

        public void LoadEmbeddedIconResources(string iconFolder)
        {
            var names = _Assembly.GetManifestResourceNames();

            var prefix_length = iconFolder.Length;

            foreach (var name in names.Where(m => m.Contains(iconFolder)))
            {
                if (name.EndsWith(".xaml") == false)
                    continue;

                try
                {
                    var last = name.LastIndexOf('.');
                    // Takes the text after the last occurrence of the folder and before the final
                    // dot. "CrashReport.Resources.Close.xaml" with folder "Resources." gives
                    // "Close". For "Resources.xaml" the length is -1, so Substring throws and the
                    // catch skips that name.
                    var first = name.LastIndexOf(iconFolder) + prefix_length;
                    var length = last - first;
                    var classname = name.Substring(first, length);

                    // When two resources yield the same short name, the first one found is kept.
                    if (_StreamNameDict.ContainsKey(classname) == false)
                        _StreamNameDict.Add(classname, name);
                }
                catch (System.Exception)
                {
                }
            }
        }

        internal bool ContainsStream(string key)
        {
            // Only the text before the first underscore is looked up.
            var name = key.Split("_")[0];

            return _StreamNameDict.ContainsKey(name);
        }

        private Stream GetStream(string key)
        {
            var name = key.Split("_")[0];
            string stream_name = null;

            Stream stream = null;

            // Returns null when the short name is unknown, which is why callers check
            // ContainsStream first.
            if (_StreamNameDict.TryGetValue(name, out stream_name))
                 stream = _Assembly.GetManifestResourceStream(stream_name);
            return stream;
        }

        /// <summary>
        /// Loads the icon for the full key once and keeps it. A color code (#AARRGGBB) paints the
        /// Stroke of its Path or the Foreground of its TextBlock.
        /// </summary>
        internal Viewbox GetViewbox(string key, string colorcode = null)
        {
            Viewbox viewbox = null;

            // The color code only takes effect on the first call for a key. Later calls return the
            // cached Viewbox as it was painted then.
            if (_DrawingViewboxs.TryGetValue(key, out viewbox))
                return viewbox;

            using (var stream = GetStream(key))
            {
                viewbox = (Viewbox)XamlReader.Load(stream);
            }

            if (colorcode != null)
            {
                // ConvertFromString throws on text that is not a valid color.
                var brush = (Brush)new BrushConverter().ConvertFromString(colorcode);

                // Child types other than Path and TextBlock keep the colors from their XAML.
                if (viewbox.Child is System.Windows.Shapes.Path path)
                    path.Stroke = brush;
                else if (viewbox.Child is TextBlock text)
                    text.Foreground = brush;
            }

            _DrawingViewboxs.Add(key, viewbox);
            return viewbox;
        }
    }
}
