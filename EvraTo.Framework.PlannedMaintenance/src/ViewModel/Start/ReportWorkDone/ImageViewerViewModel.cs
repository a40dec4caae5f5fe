/*
 * Shows the images attached to a reported work order one at a time, with next and previous
 * commands to step through them. Refresh reads a parameter dictionary. In thumbnail mode it sets
 * the attachment collection's load parameters, listens for its range-changed event and reloads it;
 * the handler then numbers the items 0..n-1 and selects the first. Otherwise it takes the passed
 * collection and starts from whichever item is already marked selected. The _index field links
 * selection and commands: each step moves it by one, shows the item with that Index, keeps only
 * that item selected and re-raises CanExecute so the buttons turn off at either end.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class ImageViewerViewModel : BaseNavigationViewModel
    {
        #region Private Variables :

        /// <summary>
        /// Index of the displayed attachment, matched against each item's Index property; the
        /// CanSelect methods compare it with the smallest and largest Index in the collection.
        /// </summary>
        private int _index;
        /// <summary>
        /// Id received from the caller, used as SourceId when the collection loads its attachments
        /// in thumbnail mode.
        /// </summary>
        private string _workOrderHistoryId;
        private DocumentDetailCollectionViewModel _attachments;
        private DocumentDetailViewModel _imageAttachment;
        private string _fileName;
        /// <summary>
        /// When true, attachments are loaded here and Title stays fixed; when false, Title follows
        /// the displayed image.
        /// </summary>
        private bool _showThumbnails = false;

        private RelayCommand _nextImageCommand;
        private RelayCommand _previousImageCommand;
        #endregion

        #region Properties

        public DocumentDetailCollectionViewModel Attachments
        {
            get
            {
                return _attachments;
            }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        public DocumentDetailViewModel ImageAttachment
        {
            get
            {
                return _imageAttachment;
            }
            set
            {
                // Set returns true only when the value actually changes, so FileName and Title
                // update only then; assigning null leaves both at their previous values.
                if (Set(() => ImageAttachment, ref _imageAttachment, value))
                {
                    if (ImageAttachment != null)
                    {
                        FileName = ImageAttachment.Title;
                        if (!ShowThumbnails)
                        {
                            Title = ImageAttachment.Title;
                        }
                    }
                }
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set { Set(() => FileName, ref _fileName, value); }
        }

        public bool ShowThumbnails
        {
            get
            {
                return _showThumbnails;
            }
            set { Set(() => ShowThumbnails, ref _showThumbnails, value); }
        }

        public RelayCommand NextImageCommand
        {
            get
            {
                // Created lazily on first binding; RaiseCommandChanges checks the field for null,
                // so it never forces creation.
                return _nextImageCommand ?? (_nextImageCommand = new RelayCommand(SelectNextImage, CanSelectNextImage));
            }
        }
        public RelayCommand PreviousImageCommand
        {
            get
            {
                return _previousImageCommand ?? (_previousImageCommand = new RelayCommand(SelectPreviousImage, CanSelectPreviousImage));
            }
        }
        #endregion

        #region Constructor
        public ImageViewerViewModel()
            : base("Reported Images", "Reported Images", null)
        {
            if (IsInDesignMode)
            {
                Attachments = new DocumentDetailCollectionViewModel();
                ImageAttachment = Attachments.FirstOrDefault();
                ShowThumbnails = true;
            }
        }
        #endregion


        #region Refresh :
        protected override void Refresh(object parameter)
        {
            //get the parameters passed from Report Work Order form 
            if (parameter is Dictionary<string, object> parameters)
            {
                // A missing key falls back to a null collection, a null id and thumbnails off; the
                // as-cast also gives null if the value is not a DocumentDetailCollectionViewModel.
                Attachments = parameters.ContainsKey("ImgAttachments") ? parameters["ImgAttachments"] as DocumentDetailCollectionViewModel : null;
                _workOrderHistoryId = parameters.ContainsKey("WorkOrderHistoryId") ? Convert.ToString(parameters["WorkOrderHistoryId"]) : null;
                ShowThumbnails = parameters.ContainsKey("ShowThumbnails") ? Convert.ToBoolean(parameters["ShowThumbnails"]) : false;
            }

            if (ShowThumbnails)
            {
                // Thumbnail mode needs a collection to load into even when the caller passed none.
                if (Attachments == null)
                {
                    Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new Common.ModuleNavigation.Common.AttachmentParameters());
                }
                if (Attachments != null && Attachments.Parameters != null)
                {
                    Attachments.Parameters.SourceId = _workOrderHistoryId;
                    Attachments.Parameters.DocumentSubModule = SubModule.ReportWorkOrderEdit;
                    Attachments.Parameters.Category = DocumentCategory.WorkOrderAttachment;
                    Attachments.Parameters.EtxId = "GLAS00000094";
                    // Selection and numbering are not done here but in the handler once the
                    // collection reports its loaded range.
                    Attachments.CollectionRangeChanged += Attachments_CollectionRangeChanged;
                }
                Attachments.Refresh();
            }
            else
            {
                if (Attachments != null && Attachments.Any())
                {
                    // In viewer mode the caller marks the chosen image IsSelected; its Index
                    // becomes the starting _index and every other item is deselected so only one
                    // stays highlighted.
                    ImageAttachment = Attachments.Where(x => x.IsSelected).FirstOrDefault();
                    _index = ImageAttachment.Index;
                    Attachments.Where(x => x.Index != _index).ToList().ForEach(y => y.IsSelected = false);
                }
            }
            // _index may have changed, so button states must be re-evaluated.
            RaiseCommandChanges();
        }
        #endregion

        //For Navigating between Images Next and Previous
        #region RaiseCommandChanges

        public override void RaiseCommandChanges()
        {
            if (_nextImageCommand != null)
            {
                _nextImageCommand.RaiseCanExecuteChanged();
            }
            if (_previousImageCommand != null)
            {
                _previousImageCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region NextImage
        private bool CanSelectNextImage()
        {
            // Enabled unless the current image is the last; with Indexes 0, 1, 2 and _index 2 this
            // returns false.
            return Attachments != null && Attachments.Any() && _index != Attachments.Max(x => x.Index);
        }
        private void SelectNextImage()
        {
            // Moved before the lookup; the CanExecute check keeps it at or below the largest
            // Index, so _index 1 becomes 2 and the item with Index 2 is shown.
            _index += 1;

            if (Attachments != null && Attachments.Any())
            {
                // Clear every selection first so only the newly shown image ends up selected.
                Attachments.ToList().ForEach(y => y.IsSelected = false);
                ImageAttachment = Attachments.Where(x => x.Index == _index).FirstOrDefault();
                ImageAttachment.IsSelected = true;
            }
            //Refreshes the buttons (Enable//Disable)
            RaiseCommandChanges();
        }

        private void Attachments_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<DocumentDetailViewModel> eventArgs)
        {
            if (Attachments.Any())
            {
                int index = 0;
                // Numbers items in list order from zero, so three items get 0, 1 and 2; the plus
                // or minus one stepping relies on these consecutive values.
                Attachments.ToList().ForEach(x => x.Index = index++);
                // The first item is selected after each load and _index follows it.
                Attachments.FirstOrDefault().IsSelected = true;
                _index = Attachments.FirstOrDefault().Index;
                // Assigning through the property also updates FileName and, outside thumbnail
                // mode, Title.
                ImageAttachment = Attachments.Where(x => x.IsSelected).FirstOrDefault();
            }
            // Raised even for an empty collection, leaving both commands disabled.
            RaiseCommandChanges();
        }
        #endregion

        #region PreviousImage :
        private bool CanSelectPreviousImage()
        {
            // Enabled unless the current image is the first; with Indexes 0, 1, 2 and _index 0
            // this returns false.
            return Attachments != null && Attachments.Any() && _index != Attachments.Min(x => x.Index);
        }
        private void SelectPreviousImage()
        {
            // Moved before the lookup; the CanExecute check keeps it at or above the smallest
            // Index.
            _index -= 1;

            if (Attachments != null && Attachments.Any())
            {
                Attachments.ToList().ForEach(y => y.IsSelected = false);
                ImageAttachment = Attachments.Where(x => x.Index == _index).FirstOrDefault();
                ImageAttachment.IsSelected = true;
            }
            //Refreshes the buttons (Enable//Disable)
            RaiseCommandChanges();
        }

        #endregion

        //Cleanup Method
        #region Cleanup :
        public override void Cleanup()
        {
            if (_nextImageCommand != null)
            {
                // Dropping the command lets the getter create a fresh one if the view model is
                // reused.
                _nextImageCommand = null;
            }
            if (_previousImageCommand != null)
            {
                _previousImageCommand = null;
            }
            if (ImageAttachment != null)
            {
                // The displayed attachment is cleaned up before its reference is dropped; the null
                // assignment leaves FileName and Title unchanged.
                ImageAttachment.Cleanup();
                ImageAttachment = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
