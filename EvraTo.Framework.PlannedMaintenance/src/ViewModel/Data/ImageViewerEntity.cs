/*
 * Describes one image shown in a viewer: its file path, upload date, id, position and thumbnail,
 * each raising change notification through Set, plus a display name derived from the path.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.IO;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ImageViewerEntity : BaseViewModel
    {
        #region Private Members       
        private string _filePath;
        private string _fileName;
        private DateTime? _uploadDate;
        private string _imageId;
        private int _index;
        private BaseImageViewModel _thumbnail;      
        #endregion
        #region Public Properties      
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {             
                Set(() => FilePath, ref _filePath, value);
            }
        }

        public string FileName
        {
            // Recomputed on every read and written into _fileName. For a FilePath of
            // C:\photos\pump.jpg it returns "pump"; for a null or whitespace path it returns null.
            get { return _fileName = !string.IsNullOrWhiteSpace(FilePath) ? System.IO.Path.GetFileNameWithoutExtension(FilePath) : null; }          
        }

        public DateTime? UploadDate
        {
            get
            {
                return _uploadDate;
            }
            set
            {
                Set(() => UploadDate, ref _uploadDate, value);
            }
        }

        public string ImageId
        {
            get { return _imageId; }
            set
            {
                Set(() => ImageId, ref _imageId, value);
            }
        }
        /// <summary>
        /// Position of the image in its list; the value is stored as given, with no range check.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                Set(() => Index, ref _index, value);
            }
        }

        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                Set(() => Thumbnail, ref _thumbnail, value);
            }
        }


        #endregion
        #region Constructors      
        /// <summary>
        /// Only passes the navigation context to the base; every property keeps its default until
        /// it is set.
        /// </summary>
        public ImageViewerEntity(INavigationContext context) : base(context)
        {

        }
        #endregion
    }
}
