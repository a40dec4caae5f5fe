/*
 * Wraps a document-detail entity as a view model and loads its thumbnail image. Each entity field
 * is exposed as a property that writes through to Entity, marks the wrapper dirty only on a real
 * change, and raises PropertyChanged. Both constructors call OnInitialised, which starts
 * GetThumbnail and hands the resulting task to a BaseImageViewModel stored in Thumbnail.
 * GetThumbnail takes a fresh cancellation token and requests the thumbnail bytes by
 * ThumbnailIdentifier. It decodes them into an ImageSource, or falls back to a packaged
 * placeholder bitmap when there is nothing to decode.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CBADocDetailsViewModel : BaseEntityWrapper<CBADocDetails>
    {
        #region Private Members
        /// <summary>
        /// Set by OnInitialised in both constructors; after that it changes only through the
        /// Thumbnail setter.
        /// </summary>
        private BaseImageViewModel _thumbnail;
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns the downloaded thumbnail, or the placeholder image when there is no identifier
        /// or no bytes come back.
        /// </summary>
        public async Task<object> GetThumbnail()
        {
            // Cancels any earlier download for this document before starting a new one.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            // Stays null when no request is sent, and that null selects the placeholder branch
            // below.
            ThumbnailDownloadResponse response = null;

            // With a blank ThumbnailIdentifier no request is sent and the placeholder is used.
            if (!string.IsNullOrWhiteSpace(ThumbnailIdentifier))
            {
                // No try block surrounds this await, so a cancellation or service exception ends
                // the returned task with that exception instead of yielding the placeholder.
                response = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(new ThumbnailDownloadRequestNew() { ThumbnailId = ThumbnailIdentifier }, token);
            }

            
            // Typed as ImageSource so that both the decoded stream image and the BitmapImage
            // placeholder can be assigned.
            ImageSource bitmap;

            // A response whose DocumentBytes is null is handled like no response; an empty array
            // is not null, so it still goes to the helper.
            if(response != null && response.DocumentBytes != null)
            {
                // The helper takes the stream and is responsible for disposing it.
                bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
            }
            else
            {
                // Pack URI of a resource in the shared resource assembly; the image is loaded when
                // the BitmapImage is created.
                bitmap = new BitmapImage(new Uri("pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
            }
            // Returned as object because the method's result type is Task<object>, the task that
            // OnInitialised hands to BaseImageViewModel.
            return bitmap;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Every property below follows one pattern. With Entity null, the getter gives the type's
        /// default and the setter ignores the write. Otherwise the setter marks the wrapper dirty
        /// only when the value differs, but raises PropertyChanged even when it does not.
        /// </summary>
        public string DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }

        public string FileName
        {
            get { return Entity != null ? Entity.FileName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Returns 0 without an Entity; Equals boxes both ints, so the comparison is by value.
        /// </summary>
        public int FileSize
        {
            get { return Entity != null ? Entity.FileSize : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileSize, value))
                    {
                        Entity.FileSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileSize);
                }
            }
        }

        public string UploadedBy
        {
            get { return Entity != null ? Entity.UploadedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UploadedBy, value))
                    {
                        Entity.UploadedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UploadedBy);
                }
            }
        }

        /// <summary>
        /// Without an Entity the getter returns default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public DateTime UploadedOn
        {
            get { return Entity != null ? Entity.UploadedOn : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UploadedOn, value))
                    {
                        Entity.UploadedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UploadedOn);
                }
            }
        }

        /// <summary>
        /// Setting a new identifier does not reload Thumbnail; the image stays the one fetched for
        /// the identifier read when GetThumbnail last ran.
        /// </summary>
        public string ThumbnailIdentifier
        {
            get { return Entity != null ? Entity.ThumbnailIdentifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ThumbnailIdentifier, value))
                    {
                        Entity.ThumbnailIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ThumbnailIdentifier);
                }
            }
        }

        #endregion

        #region Public Constructors
        public CBADocDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CBADocDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region private Methods
        /// <summary>
        /// GetThumbnail is started here and its task passed in unawaited; the entity is new and
        /// empty, so its ThumbnailIdentifier is blank and this first call gives the placeholder.
        /// </summary>
        private void OnInitialised()
        {
            // An async method runs synchronously up to its first await, so the old token is
            // released and the new one created before BaseImageViewModel receives the task.
            Thumbnail = new BaseImageViewModel(NavigationContext, GetThumbnail());
        }
        #endregion


        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                RaisePropertyChanged(() => Thumbnail);
            }
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so the thumbnail request uses the
        /// ThumbnailIdentifier of the supplied entity.
        /// </summary>
        public CBADocDetailsViewModel(CBADocDetails entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
    }
}
