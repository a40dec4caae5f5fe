/*
 * Shows attachment images one at a time in a dialog, with next and previous navigation. Refresh
 * reads a parameter dictionary, creates the image collection on the first call, subscribes to its
 * refresh-complete event, and reloads it. When a reload finishes, the images are numbered from
 * zero in order and the first one is selected. _index tracks the selected number. The next and
 * previous commands step it and are enabled only while it is not at the highest or lowest number.
 * Cleanup unsubscribes from the collection before disposing of it.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.ImageViewer
{
    public partial class ImageViewerDialogViewModel : BaseNavigationViewModel
    {
        #region Property Members

        /// <summary>
        /// Read from the parameters and passed to the image collection only when the collection is
        /// first created.
        /// </summary>
        private AttachmentParameters _attachmentParameters;

        private string _parentId;

        /// <summary>
        /// Index of the selected image. SelectFirstImage numbers the images from 0, so this ranges
        /// over 0 to count minus 1.
        /// </summary>
        private int _index;

        private string _imageName;
        private DocumentDetailCollectionViewModel _images;
        private DocumentDetailViewModel _selectedImage;

        private RelayCommand _nextImageCommand;
        private RelayCommand _previousImageCommand;

        #endregion

        #region Public Properties
        public string ImageName
        {
            get => _imageName;
            set => Set(() => ImageName, ref _imageName, value);
        }
        public DocumentDetailCollectionViewModel Images
        {
            get => _images;
            set => Set(() => Images, ref _images, value);
        }

        public DocumentDetailViewModel SelectedImage
        {
            get => _selectedImage;
            set
            {
                // Set returns true only when the value actually changes, so ImageName follows the
                // selection only on a real change.
                if (Set(() => SelectedImage, ref _selectedImage, value))
                {
                    OnSelectedImageChanged();
                }
            }
        }
        /// <summary>
        /// Commands are created lazily, and their CanExecute is re-evaluated through
        /// RaiseCommandChanges after each move.
        /// </summary>
        public RelayCommand NextImageCommand => _nextImageCommand ?? (_nextImageCommand = new RelayCommand(SelectNextImage, CanSelectNextImage));
        public RelayCommand PreviousImageCommand => _previousImageCommand ?? (_previousImageCommand = new RelayCommand(SelectPreviousImage, CanSelectPreviousImage));
        #endregion
        #region Constructor
        public ImageViewerDialogViewModel() : base("View Images", "View Images dialog view.")
        {
            if (IsInDesignMode)
            {
                Images = new DocumentDetailCollectionViewModel();
            }
        }
        #endregion

        /// <summary>
        /// Refresh all the information to this BaseViewModel.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // The order matters. Parameters come first because InitialiseImages passes
            // _attachmentParameters, and the collection must exist and be subscribed before it is
            // refreshed.
            ExtractParameters(parameter);
            InitialiseImages();
            RefreshImages();
        }

        #region Commands
        public override void RaiseCommandChanges()
        {
            _nextImageCommand?.RaiseCanExecuteChanged();
            _previousImageCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Each reload of the images selects the first one again.
        /// </summary>
        private void OnImagesRefreshed()
        {
            SelectFirstImage();
        }

        private void SelectFirstImage()
        {
            if (Images != null && Images.Any())
            {
                int index = 0;
                // Numbers follow enumeration order. For example, three images get 0, 1 and 2, so
                // Next is disabled at 2 and Previous at 0.
                Images.ToList().ForEach((x) => x.Index = index++);

                SelectedImage = Images.FirstOrDefault();
                SelectedImage.IsSelected = true;
                _index = SelectedImage.Index;

                // Clears IsSelected on every other image so that only the current one is flagged.
                Images.Where(x => x.Index != _index)
                    .ToList()
                    .ForEach(y => y.IsSelected = false);
            }
            RaiseCommandChanges();
        }

        private void InitialiseImages()
        {
            // The collection is built once. Later refreshes reuse it, along with the
            // AttachmentParameters given on that first call.
            if (_images == null)
            {
                Images = new DocumentDetailCollectionViewModel(NavigationContext, _attachmentParameters);
                Images.OnRefreshComplete += OnImagesRefreshed;
            }
        }

        private void RefreshImages()
        {
            if (_images != null)
            {
                Images.Refresh();
            }
        }
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    _parentId = parameters.ContainsKey("ParentId") ?
                        Convert.ToString(parameters["ParentId"]) :
                        null;
                    _attachmentParameters = parameters.ContainsKey("AttachmentParameters")
                        ? parameters["AttachmentParameters"] as AttachmentParameters
                        : null;

                    // The current Title is kept when the dictionary has no Title entry.
                    Title = parameters.ContainsKey(nameof(Title)) ?
                       Convert.ToString(parameters[nameof(Title)]) :
                       Title;
                }
            }
        }

        private void OnSelectedImageChanged()
        {
            if (SelectedImage != null)
            {
                ImageName = SelectedImage.Title;
            }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Enabled unless the current index equals the highest Index. With images numbered 0 to 2
        /// and _index at 2, this returns false.
        /// </summary>
        private bool CanSelectNextImage() => Images != null && Images.Any() && _index != Images.Max(x => x.Index);

        private void SelectNextImage()
        {
            // The index is stepped before the lookup. Because the numbers are contiguous from 0,
            // the next number names the following image.
            _index++;

            if (Images != null && Images.Any())
            {
                SelectedImage = Images.FirstOrDefault(x => x.Index == _index);
                SelectedImage.IsSelected = true;

                Images.Where(x => x.Index != _index)
                    .ToList()
                    .ForEach(y => y.IsSelected = false);
            }
            RaiseCommandChanges();
        }

        private bool CanSelectPreviousImage() => Images != null && Images.Any() && _index != Images.Min(x => x.Index);

        private void SelectPreviousImage()
        {
            // The previous number names the preceding image; CanSelectPreviousImage keeps this
            // from going below the lowest Index.
            _index--;

            if (Images != null && Images.Any())
            {
                SelectedImage = Images.FirstOrDefault(x => x.Index == _index);
                SelectedImage.IsSelected = true;

                Images.Where(x => x.Index != _index)
                    .ToList()
                    .ForEach(y => y.IsSelected = false);
            }
            RaiseCommandChanges();
        }
        #endregion

        /// <summary>
        /// Clean up this BaseViewModel - should handle setting as 
        /// null or clearing collections.
        /// </summary>
        public override void Cleanup()
        {
            _attachmentParameters = null;

            if (_images != null)
            {
                // Unsubscribing first stops a late refresh from calling back into this view model
                // after cleanup.
                _images.OnRefreshComplete -= OnImagesRefreshed;
                _images.Cleanup();
                _images = null;
            }

            if (_selectedImage != null)
            {
                _selectedImage.Cleanup();
                _selectedImage = null;
            }
            _nextImageCommand = null;
            _previousImageCommand = null;

            base.Cleanup();
        }
    }
}
