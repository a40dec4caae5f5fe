/*
 * Holds a set of image entries and moves a current image forward or back by matching each entry's
 * Index against a private cursor. Refresh reads the list and starting cursor from a parameter
 * dictionary and picks the entry whose Index equals the cursor. The two lazily built commands step
 * the cursor by one and look the entry up again. After each change, RaiseCommandChanges re-queries
 * both commands so their enabled state follows the cursor between the lowest and highest Index.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Controls
{
    public class ImageViewerNavigationViewModel : BaseNavigationViewModel
    {
        /* ========================================================================================================== */

        #region Members

        int _index;

        ImageViewerEntity _imageAttachment;
        SpecialisedObservableCollection<ImageViewerEntity> _attachments;
        string _fileName;

        RelayCommand _nextImageCommand;
        RelayCommand _previousImageCommand;

        #endregion

        /* ========================================================================================================== */

        #region Public Properties
        public ImageViewerEntity ImageAttachment
        {
            get
            {
                return _imageAttachment;
            }
            set
            {
                Set(() => ImageAttachment, ref _imageAttachment, value);
            }
        }

        public SpecialisedObservableCollection<ImageViewerEntity> Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                Set(() => Attachments, ref _attachments, value);
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                Set(() => FileName, ref _fileName, value);
            }
        }

        public RelayCommand NextImageCommand
        {
            get
            {
                // Created on first read and then reused, so RaiseCommandChanges has nothing to
                // notify until a binding has read this property.
                return _nextImageCommand
                    ?? (_nextImageCommand = new RelayCommand(
                    SelectNextImage,
                    CanSelectNextImage));
            }
        }
        
        public RelayCommand PreviousImageCommand
        {
            get
            {
                return _previousImageCommand
                    ?? (_previousImageCommand = new RelayCommand(
                    SelectPreviousImage,
                    CanSelectPreviousImage));
            }
        }
        #endregion

        /* -------------------------------------------------------------------------------------------------------------------*/
        #region Constructor

        public ImageViewerNavigationViewModel()
            : base("Image Viewer", "Image viewer", null)
        {
        }

        #endregion

        /* -------------------------------------------------------------------------------------------------------------------*/

        #region Methods

        bool CanSelectNextImage()
        {
            // Enabled while the cursor is not at the largest Index; e.g. with indices 0 to 3 this
            // returns false at 3 and true at 2, and a null or empty collection disables it.
            return Attachments != null
                && Attachments.Any()
                && _index != Attachments.Max(x => x.Index);
        }

        void SelectNextImage()
        {
            // The cursor moves before the lookup; if no entry carries the new Index,
            // FirstOrDefault sets ImageAttachment to null.
            _index++;

            if (Attachments != null
                && Attachments.Any())
            {
                ImageAttachment = Attachments.FirstOrDefault(x => x.Index == _index);
            }
            RaiseCommandChanges();
        }

        bool CanSelectPreviousImage()
        {
            return Attachments != null
                && Attachments.Any()
                && _index != Attachments.Min(x => x.Index);
        }

        void SelectPreviousImage()
        {
            _index--;

            if (Attachments != null
                && Attachments.Any())
            {
                ImageAttachment = Attachments.FirstOrDefault(x => x.Index == _index);
            }
            RaiseCommandChanges();
        }

       protected override void Refresh(object parameter)
        {
            // A parameter that is not a Dictionary<string, object> leaves the cursor and
            // collection as they were and only refreshes command state.
            Dictionary<string, object> paraDictionary = parameter as Dictionary<string, object>;
            IList<ImageViewerEntity> images = null;
            if (paraDictionary != null)
            {
                // The list is read only as a List<ImageViewerEntity>; a value of another type, or
                // a missing key, yields null.
                images = paraDictionary.ContainsKey("ImgAttachments") ? paraDictionary["ImgAttachments"] as List<ImageViewerEntity> : null;              
                // A missing SelectedIndex resets the cursor to 0; Convert.ToInt32 also turns a
                // null value into 0 and throws on a value it cannot convert.
                _index = paraDictionary.ContainsKey("SelectedIndex") ? Convert.ToInt32(paraDictionary["SelectedIndex"]) : 0;
            }

            // With no images the previous Attachments and ImageAttachment stay in place, even
            // though the cursor may already have changed above.
            if (images != null && images.Any())
            {
                Attachments = new SpecialisedObservableCollection<ImageViewerEntity>(images);
                if (Attachments != null
                && Attachments.Any())
                {
                    ImageAttachment = Attachments.Where(x => x.Index == _index).FirstOrDefault();
                }                
            }
            RaiseCommandChanges();
        }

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

        public override void Cleanup()
        {
            // Nulling the fields means a later read of either command property builds a fresh
            // RelayCommand.
            if (_nextImageCommand != null)
            {
                _nextImageCommand = null;
            }
            if (_previousImageCommand != null)
            {
                _previousImageCommand = null;
            }
            if (ImageAttachment != null)
            {
                // The current entry's own Cleanup runs before the reference is cleared; other
                // entries in Attachments are left untouched.
                ImageAttachment.Cleanup();
                ImageAttachment = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
