namespace EvraTo.Framework.Common.Resources
{
    /// <summary>
    /// A XAML resource that path buttons bind their icon to (<c>Path=VPathList.Name</c>).
    /// </summary>
    public class PathButtonLocator
    {
        private readonly VectorPathList _vPathList = new VectorPathList();

        /// <summary>
        /// Gets the icon geometries by name.
        /// </summary>
        public VectorPathList VPathList
        {
            get { return _vPathList; }
        }
    }
}
