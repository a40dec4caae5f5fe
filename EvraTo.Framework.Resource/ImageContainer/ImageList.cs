using System.Windows.Media;

namespace EvraTo.Framework.Resource.ImageContainer
{
    /// <summary>
    /// Icon shapes that views show as button content.
    /// </summary>
    public static class ImageList
    {
        /// <summary>
        /// A sheet of paper with a folded corner: a file.
        /// </summary>
        public static readonly Geometry FilePath = CreateFrozen("M 2,0 L 9,0 L 14,5 L 14,18 L 2,18 Z M 9,0 L 9,5 L 14,5");

        private static Geometry CreateFrozen(string data)
        {
            Geometry geometry = Geometry.Parse(data);
            geometry.Freeze();
            return geometry;
        }
    }
}
