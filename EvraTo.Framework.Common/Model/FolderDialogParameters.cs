namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The settings of a folder-browser dialog and the folder chosen.
    /// </summary>
    public class FolderDialogParameters
    {
        /// <summary>
        /// Gets or sets the description shown in the dialog.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the chosen (or proposed) folder.
        /// </summary>
        public string SelectedPath { get; set; }
    }
}
