/*
 * Gives typed access to Resources.resx: ResourceManager creates its manager on first use and keeps
 * it, and the bitmap property looks its image up by name through that manager in the culture set
 * through Culture.
 */
namespace ParamEditor.Properties
{
    /// <summary>
    /// The strongly typed resources of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first access only, then reused by every later lookup.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ParamEditor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // Null unless set, in which case lookups use the thread's current UI culture.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// The picture of the About window (a blank placeholder).
        /// </summary>
        internal static global::System.Drawing.Bitmap _120117ParamEditor
        {
            get
            {
                object obj = ResourceManager.GetObject("_120117ParamEditor", resourceCulture);
                // GetObject returns null for a missing resource; the cast throws if the object
                // found is not a Bitmap.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
