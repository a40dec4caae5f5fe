/*
 * Holds the folder names used for document storage and defines two small value types that wrap a
 * file extension and a file path as strings. DocStoreConfig takes its sub-folder name once, in its
 * constructor, and returns two fixed folder names. FileExtension and FilePath convert to and from
 * string implicitly. Each compares equal to another instance or to a plain string holding the same
 * text.
 */
using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Helper
{
    /// <summary>
    /// The sub-folder is set only by the constructor and has no setter, so it cannot change after
    /// construction.
    /// </summary>
    public class DocStoreConfig
    {
        private string _subFolderName;


        public string SubFolderName { get { return _subFolderName; } }

        public string ShipsureFolderName { get { return @"Shipsure"; } }

        public string TempFolderName { get { return @"Temp"; } }
        public DocStoreConfig(string subFolderName)
        {
            _subFolderName = subFolderName;
        }
    }

    public struct FileExtension
    {
        /// <summary>
        /// Instances are built only by the implicit conversion from string, which turns null into
        /// an empty string first. Only default(FileExtension) ever holds a null field.
        /// </summary>
        private FileExtension(string fileExtension)
        {
            _fileExtension = fileExtension;
        }

        public static FileExtension Empty { get { return _empty; } }
        /// <summary>
        /// A null string becomes an empty extension, so FileExtension x = (string)null; gives x ==
        /// FileExtension.Empty as true.
        /// </summary>
        public static implicit operator FileExtension(string fileExtension)
        {
            return new FileExtension(fileExtension ?? String.Empty);
        }
        /// <summary>
        /// Returns the stored field as it is, so default(FileExtension) converts to null, while
        /// ToString on the same value returns an empty string.
        /// </summary>
        public static implicit operator string(FileExtension fileExtension)
        {
            return fileExtension._fileExtension;
        }
        public static bool operator !=(FileExtension first, FileExtension second)
        {
            return !(first.Equals(second));
        }
        public static bool operator ==(FileExtension first, FileExtension second)
        {
            return first.Equals(second);
        }
        /// <summary>
        /// Compares with ordinal, case-sensitive string equality, so ".pdf" equals ".pdf" but not
        /// ".PDF". A boxed string argument is compared directly, without being wrapped first.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null) return false;
            else if (other is FileExtension) return object.Equals(_fileExtension, ((FileExtension)other)._fileExtension);
            else if (other is string) return object.Equals(_fileExtension, (string)other);
            else return false;
        }
        /// <summary>
        /// Null is treated as empty here, so default(FileExtension) and Empty produce the same
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (_fileExtension ?? String.Empty).GetHashCode();
        }
        public override string ToString()
        {
            return _fileExtension ?? String.Empty;
        }
        private string _fileExtension;
        /// <summary>
        /// One shared instance is built once per type and returned by Empty.
        /// </summary>
        static FileExtension _empty = new FileExtension(String.Empty);
    }
    /// <summary>
    /// Works the same way as FileExtension: implicit conversions both ways, null mapped to empty on
    /// the way in, and ordinal string equality against either a FilePath or a string.
    /// </summary>
    public struct FilePath
    {
        private FilePath(string filePath)
        {
            _filePath = filePath;
        }

        public static FilePath Empty { get { return _empty; } }
        public static implicit operator FilePath(string filePath)
        {
            return new FilePath(filePath ?? String.Empty);
        }
        public static implicit operator string(FilePath filePath)
        {
            return filePath._filePath;
        }
        public static bool operator !=(FilePath first, FilePath second)
        {
            return !(first.Equals(second));
        }
        public static bool operator ==(FilePath first, FilePath second)
        {
            return first.Equals(second);
        }
        /// <summary>
        /// Path text is compared character for character, so "C:\a" and "c:\a" are not equal, and
        /// neither are paths with different separators.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null) return false;
            else if (other is FilePath) return object.Equals(_filePath, ((FilePath)other)._filePath);
            else if (other is string) return object.Equals(_filePath, (string)other);
            else return false;
        }
        public override int GetHashCode()
        {
            return (_filePath ?? String.Empty).GetHashCode();
        }
        public override string ToString()
        {
            return _filePath ?? String.Empty;
        }
        private string _filePath;
        static FilePath _empty = new FilePath(String.Empty);
    }
}
