using System;
using System.IO;
using System.Linq;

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
        /// <param name="isDefaultFilterRequired">Whether the dialog keeps its default filter.</param>
        public FileDialogParameters(bool multiSelect = false, bool isDefaultFilterRequired = false)
        {
            Multiselect = multiSelect;
            IsDefaultFilterRequired = isDefaultFilterRequired;
        }

        /// <summary>
        /// Gets whether the dialog keeps its default filter.
        /// </summary>
        public bool IsDefaultFilterRequired { get; }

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

        /// <summary>
        /// Whether <see cref="FileName"/> has an extension the <see cref="Filter"/> accepts (every
        /// file is accepted when the filter is empty or has "*.*").
        /// </summary>
        public bool ValidateSelectedFileForExtension()
        {
            return IsAccepted(FileName);
        }

        /// <summary>
        /// Whether every file in <see cref="FileNames"/> has an extension the <see cref="Filter"/> accepts.
        /// </summary>
        public bool ValidateSelectedFilesForExtension()
        {
            var files = FileNames ?? (string.IsNullOrEmpty(FileName) ? new string[0] : new[] { FileName });
            return files.All(IsAccepted);
        }

        /// <summary>
        /// Gets a message when <see cref="FileName"/> cannot be read because another program holds it
        /// (or it is missing); empty when the file can be read.
        /// </summary>
        public string IsFileinUse()
        {
            if (string.IsNullOrWhiteSpace(FileName) || !File.Exists(FileName))
            {
                return "The file " + FileName + " cannot be found.";
            }

            try
            {
                using (new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return string.Empty;
                }
            }
            catch (IOException)
            {
                return "The file " + Path.GetFileName(FileName) + " is in use by another program. Close it and try again.";
            }
            catch (UnauthorizedAccessException)
            {
                return "The file " + Path.GetFileName(FileName) + " cannot be read.";
            }
        }

        private bool IsAccepted(string fileName)
        {
            if (string.IsNullOrWhiteSpace(Filter))
            {
                return true;
            }

            var parts = Filter.Split('|');
            var patterns = parts.Where((part, index) => index % 2 == 1)
                .SelectMany(part => part.Split(';'))
                .Select(pattern => pattern.Trim())
                .Where(pattern => pattern.Length > 0)
                .ToList();
            if (patterns.Count == 0 || patterns.Contains("*.*") || patterns.Contains("*"))
            {
                return true;
            }

            var extension = Path.GetExtension(fileName ?? string.Empty);
            return patterns.Any(pattern => string.Equals(Path.GetExtension(pattern), extension, StringComparison.OrdinalIgnoreCase));
        }
    }
}
