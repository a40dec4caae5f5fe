/*
 * Wraps a new, not yet uploaded CloudFile for an upload screen, copying the identifiers and
 * document category onto the entity and keeping the local path, derived title, file type,
 * thumbnail and upload state beside it. Assigning FileName drives the rest: its setter derives
 * ShortFileName and DocumentFileType, and the constructor then reads FileName to start the
 * thumbnail load. Validation rules flag an empty title or description, and CanSave also refuses
 * while an upload is in process. A progress indicator is created on demand and detaches itself
 * when it reports completion, while Cleanup releases the thumbnail before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Documents
{
    [Obsolete]
    public partial class CloudDocumentViewModel : BaseEntityWrapper<CloudFile>, IDocumentUpload
    {
        /// <summary>
        /// Stays null unless the category is Investigation, in which case the constructor fills it
        /// with five fixed entries.
        /// </summary>
        private List<Lookup> _categoryLookup;
        private bool _showCategory;

        private string _fileName;

        private ProgressIndicator _progress;

        private UploadStates _uploadState;

        private BaseImageViewModel _thumbnail;
        private DocumentFileType _documentFileType;
        private string _shortFileName;

        /// <summary>
        /// Like the other setters here, it raises PropertyChanged on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        public DocumentFileType DocumentFileType
        {
            get
            {
                return _documentFileType;
            }
            set
            {
                _documentFileType = value;
                RaisePropertyChanged(() => DocumentFileType);
            }
        }

        public string ShortFileName
        {
            get
            {
                return _shortFileName;
            }
            set
            {
                _shortFileName = value;
                RaisePropertyChanged(() => ShortFileName);
            }
        }

        /// <summary>
        /// Wraps a new CloudFile marked for upload that also carries the category of its file.
        /// </summary>
        public CloudDocumentViewModel(string filename, INavigationContext navigationContext, string matchedId, DocumentCategory category, DocumentFileCategory fileType, string crewId = null, string vesselId = null, string cmpId = null, string coyId = null)
            : this(filename, navigationContext, matchedId, category, crewId, vesselId, cmpId, coyId)
        {
            // Runs after the chained constructor has finished, so FileName, identifiers and
            // category are already set when the file category is added.
            Entity.DocumentFileCategory = fileType;
        }

        /// <summary>
        /// Wraps a new CloudFile marked for upload. Setting FileName first derives the short name
        /// and file type.
        /// </summary>
        public CloudDocumentViewModel(string filename, INavigationContext navigationContext, string matchedId, DocumentCategory category, string crewId = null, string vesselId = null, string cmpId = null, string coyId = null) : base(new CloudFile(), navigationContext, true, true)
        {
            // Goes through the setter rather than the field, so ShortFileName and DocumentFileType
            // already exist before the validations are registered and before LoadThumbnail reads
            // FileName.
            FileName = filename;
            Entity.MatchedId = matchedId;
            Entity.CrewId = crewId;
            Entity.VesselId = vesselId;
            Entity.CmpId = cmpId;
            Entity.CoyId = coyId;
            Entity.DocumentCategory = category;
            // Only investigation documents get a sub-category picker. Other categories keep
            // ShowCategory false and no lookup list.
            if(category == DocumentCategory.Investigation)
            {
                CategoryLookup = new List<Lookup>
                {
                    new Lookup
                    {
                        Description = "Witness Statement",
                        Identifier = "WS"
                    },
                    new Lookup
                    {
                        Description = "Photographs",
                        Identifier = "PT"
                    },
                    new Lookup
                    {
                        Description = "Doctors Report",
                        Identifier = "DC"
                    },
                    new Lookup
                    {
                        Description = "Investigation Report",
                        Identifier = "IR"
                    },
                    new Lookup
                    {
                        Description = "Other",
                        Identifier = "OT"
                    }
                };
                ShowCategory = true;
            }

            // The thumbnail loads asynchronously from the local file path.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());

            // An empty string means valid, and any other text is the message shown for
            // ShortFileName.
            AddPropertyValidation(() => ShortFileName, () =>
            {
                if (string.IsNullOrWhiteSpace(ShortFileName))
                {
                    return "Title must have a value!";
                }

                return string.Empty;
            });

            // Description is not set by either constructor, so a new document starts with this
            // message until a value is entered.
            AddPropertyValidation(() => Description, () =>
            {
                if (string.IsNullOrWhiteSpace(Description))
                {
                    return "Description must have a value!";
                }

                return string.Empty;
            });
        }

        private async Task<object> LoadThumbnail()
        {
            // A blank path skips the thumbnail service and yields null instead of asking it to
            // read a missing file.
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }
            return null;
        }

        private void OnFileNameChanged()
        {
            // An empty or whitespace path gives an empty title, which fails the title validation.
            ShortFileName = !string.IsNullOrWhiteSpace(FileName) ? Path.GetFileNameWithoutExtension(FileName) : "";
            // For example, "C:\docs\Report.pdf" gives ShortFileName "Report" and passes ".pdf" to
            // the enum lookup.
            DocumentFileType = GetDocumentFileType(FileName);
        }

        private DocumentFileType GetDocumentFileType(string fileName)
        {
            // Path.GetExtension returns an empty string when there is no extension. In that case,
            // or with an unknown extension, TryParse fails and the enum default is returned.
            var extension = Path.GetExtension(fileName).Replace(".", "");
            // ignoreCase is true, so "PDF" and "pdf" parse to the same member when the enum has
            // one, and the return value of TryParse is not needed because a failed parse leaves
            // the default in type.
            Enum.TryParse(extension, true, out DocumentFileType type);
            return type;
        }

        public override bool CanSave()
        {
            // Blocks saving while an upload is running.
            return !IsBusy && UploadState != UploadStates.InProcess;
        }

        /// <summary>
        /// Creates the indicator lazily and subscribes once. CleanupProgess must detach the handler
        /// before the indicator is dropped.
        /// </summary>
        private ProgressIndicator CreateProgess()
        {
            // The null check makes repeated calls return the same indicator and keeps the handler
            // from being attached twice.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }

            return Progress;
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion tears down the indicator, so a later CreateProgess builds a fresh one.
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is removed before the reference is dropped so the finished indicator
                // keeps no link back to this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void CleanupThumbnail()
        {
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                // Clears the field directly, so no PropertyChanged is raised for Thumbnail during
                // cleanup.
                _thumbnail = null;
            }
        }

        public override void Cleanup()
        {
            // The thumbnail is released before the base cleanup runs.
            CleanupThumbnail();
            base.Cleanup();
        }

        public List<Lookup> CategoryLookup
        {
            get { return _categoryLookup; }
            set
            {
                _categoryLookup = value;
                RaisePropertyChanged(() => CategoryLookup);
            }
        }

        public bool ShowCategory
        {
            get { return _showCategory; }
            set
            {
                _showCategory = value;
                RaisePropertyChanged(() => ShowCategory);
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                RaisePropertyChanged(() => FileName);
                // Runs after the FileName notification on every assignment, so the title and type
                // are derived again even when the same path is set twice.
                OnFileNameChanged();
            }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set
            {
                _uploadState = value;
                RaisePropertyChanged(() => UploadState);
            }
        }

        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                RaisePropertyChanged(() => Thumbnail);
            }
        }

        public DocumentCategory DocumentCategory
        {
            // Returns the enum default when there is no entity to read from.
            get { return Entity != null ? Entity.DocumentCategory : default(DocumentCategory); }
            set
            {
                // With no entity the setter does nothing, not even raise a notification.
                if (Entity != null)
                {
                    // Only a real change marks the entity dirty, but the notification is raised
                    // whenever an entity exists.
                    if (!object.Equals(Entity.DocumentCategory, value))
                    {
                        Entity.DocumentCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentCategory);
                }
            }
        }
    }
}
