using System.Windows;
using System.Windows.Media;

namespace EvraTo.Framework.Common.Resources
{
    /// <summary>
    /// The icon geometries the path buttons show, each found among the application resources under its
    /// property name (null when the application has none of that name).
    /// </summary>
    public class VectorPathList
    {
        /// <summary>
        /// Gets the plus (add) icon.
        /// </summary>
        public Geometry PlusButton
        {
            get { return Find(nameof(PlusButton)); }
        }

        /// <summary>
        /// Gets the edit icon.
        /// </summary>
        public Geometry EditBarsIcon
        {
            get { return Find(nameof(EditBarsIcon)); }
        }

        /// <summary>
        /// Gets the stacked boxes icon.
        /// </summary>
        public Geometry BoxesStackGeometry
        {
            get { return Find(nameof(BoxesStackGeometry)); }
        }

        /// <summary>
        /// Gets the component icon.
        /// </summary>
        public Geometry ComponentGeometry
        {
            get { return Find(nameof(ComponentGeometry)); }
        }

        /// <summary>
        /// Gets the inventory warning icon.
        /// </summary>
        public Geometry InventoryWarningGeometry
        {
            get { return Find(nameof(InventoryWarningGeometry)); }
        }

        /// <summary>
        /// Gets the spare part icon.
        /// </summary>
        public Geometry SpareGeometry
        {
            get { return Find(nameof(SpareGeometry)); }
        }

        private static Geometry Find(string key)
        {
            return Application.Current?.TryFindResource(key) as Geometry;
        }
    }
}
