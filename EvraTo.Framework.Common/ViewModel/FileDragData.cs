namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A file dragged from outside the application, e.g. from the file explorer, and dropped on an
    /// <see cref="IDropTarget"/>.
    /// </summary>
    public class FileDragData : IDragData
    {
        public FileDragData(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// The full path of the dropped file.
        /// </summary>
        public string FileName { get; }
    }
}
