namespace RalteVik.Properties
{
    /// <summary>
    /// A strongly typed class for the resources in Resources.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RalteVik.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap back3
        {
            get
            {
                object obj = ResourceManager.GetObject("back3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Complete
        {
            get
            {
                object obj = ResourceManager.GetObject("Complete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap failed
        {
            get
            {
                object obj = ResourceManager.GetObject("failed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Processing_bar
        {
            get
            {
                object obj = ResourceManager.GetObject("Processing_bar", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The reader components, one CyvaVex element each.
        /// </summary>
        internal static string Reader
        {
            get
            {
                return ResourceManager.GetString("Reader", resourceCulture);
            }
        }

        /// <summary>
        /// The writer components, one CyvaVex element each.
        /// </summary>
        internal static string Writer
        {
            get
            {
                return ResourceManager.GetString("Writer", resourceCulture);
            }
        }
    }
}
