namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The settings of an open- or save-file dialog and the files chosen.
    /// </summary>
    public class FileDialogParameters
    {
        /// <summary>
        /// Creates the parameters.
        /// </summary>
        /// <param name="multiSelect">Whether several files may be chosen.</param>
        public FileDialogParameters(bool multiSelect = false)
        {
            Multiselect = multiSelect;
        }

        /// <summary>
        /// Gets or sets the dialog title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the file-type filter ("Text|*.txt|All|*.*").
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Gets or sets the 1-based index of the selected filter.
        /// </summary>
        public int FilterIndex { get; set; }

        /// <summary>
        /// Gets or sets whether several files may be chosen.
        /// </summary>
        public bool Multiselect { get; set; }

        /// <summary>
        /// Gets or sets the folder the dialog starts in.
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// Gets or sets the chosen (or proposed) file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the chosen files.
        /// </summary>
        public string[] FileNames { get; set; }
    }
}
