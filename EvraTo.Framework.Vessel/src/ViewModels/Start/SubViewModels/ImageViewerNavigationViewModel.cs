/*
 * Shows one image at a time from a collection of attachments and steps forward and back through
 * them with two commands. The collection comes from the navigation parameter dictionary under
 * "ImgAttachments". Refresh numbers every attachment by position and picks the current one. From
 * then on, _index holds the current attachment's Index, and exactly one attachment is flagged
 * selected. The commands' can-execute checks compare _index with the lowest and highest Index, so
 * RaiseCommandChanges runs after every move to update them. Setting ImageAttachment also copies
 * its Title into FileName and the view Title.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels
{
    public class ImageViewerNavigationViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// Index of the current attachment, kept equal to ImageAttachment.Index after each refresh
        /// or move; Next and Previous step it by one and look up the attachment with that Index.
        /// </summary>
        private int _index;
        private DocumentDetailCollectionViewModel _attachments;
        private DocumentDetailViewModel _imageAttachment;
        private string _fileName;

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { this.Set(() => this.Attachments, ref _attachments, value); }
        }
        public DocumentDetailViewModel ImageAttachment
        {
            get { return _imageAttachment; }
            set
            {
                // Set returns true only when the value really changed, so the title update runs
                // once per new attachment; assigning null keeps the previous FileName and Title.
                if (this.Set(() => ImageAttachment, ref _imageAttachment, value))
                {
                    if (ImageAttachment != null)
                    {
                        this.FileName = ImageAttachment.Title;
                        this.Title = this.FileName;
                    }
                }
            }
        }
        public string FileName
        {
            get { return _fileName; }
            set { this.Set(() => this.FileName, ref _fileName, value); }
        }
        private RelayCommand _nextImageCommand;
        public RelayCommand NextImageCommand
        {
            get
            {
                // Created on first read and reused; Cleanup drops the cached instance so a later
                // read would build a new one.
                return _nextImageCommand ?? (_nextImageCommand = new RelayCommand(SelectNextImage, CanSelectNextImage));
            }
        }
        private RelayCommand _previousImageCommand;
        public RelayCommand PreviousImageCommand
        {
            get
            {
                return _previousImageCommand ?? (_previousImageCommand = new RelayCommand(SelectPreviousImage, CanSelectPreviousImage));
            }
        }
        public ImageViewerNavigationViewModel() : base("ImageViewer", "")
        {
            // Design mode gets an empty collection so bindings have something to show.
            if (IsInDesignMode)
            {
                Attachments = new DocumentDetailCollectionViewModel();
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> para)
            {
                // A missing key or a value of another type gives null Attachments; a parameter
                // that is not a dictionary keeps the current Attachments and only re-runs
                // GetImages on them.
                this.Attachments = para.ContainsKey("ImgAttachments") ? para["ImgAttachments"] as DocumentDetailCollectionViewModel : null;
            }
            GetImages();
        }

        public override void RaiseCommandChanges()
        {
            // The commands exist only after they were first read, so either one may still be null
            // here.
            if (_nextImageCommand != null)
            {
                _nextImageCommand.RaiseCanExecuteChanged();
            }
            if (_previousImageCommand != null)
            {
                _previousImageCommand.RaiseCanExecuteChanged();
            }
        }
        private void GetImages()
        {
            if (Attachments != null && Attachments.Any())
            {
                int index = 0;
                // Indexes are assigned 0 to n-1 in enumeration order, e.g. three attachments get
                // 0, 1 and 2, so the neighbours of the current image are always at Index plus or
                // minus one.
                this.Attachments.ToList().ForEach(x => x.Index = index++);
                // The first item already flagged selected (or else the first item) becomes current,
                // and the rest are then unselected.
                this.ImageAttachment = this.Attachments.FirstOrDefault(x => x.IsSelected == true) ?? this.Attachments.First();
                this.ImageAttachment.IsSelected = true;
                _index = this.ImageAttachment.Index;
                this.Attachments.Where(x => x.Index != _index).ToList().ForEach(y => y.IsSelected = false);
            }
            // Also raised when there are no attachments, which disables both commands.
            this.RaiseCommandChanges();
        }

        #region Image Viewer
        private bool CanSelectNextImage()
        {
            // With indexes 0 to 2 and _index at 2 this returns false, so Next is disabled on the
            // last image.
            return Attachments != null && Attachments.Any() && _index != Attachments.Max(x => x.Index);
        }
        private void SelectNextImage()
        {
            // _index moves before the lookup; the can-execute check keeps it from passing the
            // highest Index, so the lookup finds the next attachment.
            _index++;
            if (Attachments != null && Attachments.Any())
            {
                ImageAttachment = Attachments.FirstOrDefault(x => x.Index == _index);
                ImageAttachment.IsSelected = true;
                // Clears every other flag so only the new current image stays selected.
                Attachments.Where(x => x.Index != _index).ToList().ForEach(y => y.IsSelected = false);
            }
            this.RaiseCommandChanges();
        }

        private bool CanSelectPreviousImage()
        {
            return Attachments != null && Attachments.Any() && _index != Attachments.Min(x => x.Index);
        }
        private void SelectPreviousImage()
        {
            // The mirror of SelectNextImage: CanSelectPreviousImage keeps _index from dropping
            // below the lowest Index.
            _index--;
            if (Attachments != null && Attachments.Any())
            {
                ImageAttachment = Attachments.FirstOrDefault(x => x.Index == _index);
                ImageAttachment.IsSelected = true;
                Attachments.Where(x => x.Index != _index).ToList().ForEach(y => y.IsSelected = false);
            }
            this.RaiseCommandChanges();
        }
        #endregion


        /// <summary>
        /// Only the cached command references are dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_nextImageCommand != null)
            {
                _nextImageCommand = null;
            }
            if (_previousImageCommand != null)
            {
                _previousImageCommand = null;
            }
            base.Cleanup();
        }
    }
}
