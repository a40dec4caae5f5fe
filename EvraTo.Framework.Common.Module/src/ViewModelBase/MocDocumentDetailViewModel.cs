/*
 * Wraps a MocDocumentDetail entity for editing and viewing a management-of-change document.
 * Property setters write through to the entity and mark it dirty only on real changes.
 * OnInitialised decides edit versus create mode from MdtId, registers the Title rule and stamps
 * the entity with a unique identifier. ExecuteSave sends the entity to the MOC service and handles
 * the reply according to that mode. ViewFileCommand opens the document, downloading it first when
 * it has an EttId and otherwise using the local FilePath, with a progress indicator that exists
 * only while the download runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts;

using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.ManagementOfChange;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MocDocumentDetailViewModel : BaseEntityWrapper<MocDocumentDetail>
    {
        #region Fields

        /// <summary>
        /// Fixed at initialisation: true when the entity already has an MdtId, which ExecuteSave
        /// uses to choose between returning the saved record and replacing Entity.
        /// </summary>
        private bool _isEditMode;
        private bool _isDeletedTemporary;
        /// <summary>
        /// Backing field for Progress; non-null only between CreateProgess and CleanupProgess
        /// during a cloud download.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Created lazily by ViewFileCommand on first access and reused afterwards.
        /// </summary>
        private RelayCommand _viewFileCommand;

        #endregion

        #region Properties

        #region Entity

        /// <summary>
        /// Gets or sets the MdtId.
        /// </summary>
        /// <value>
        /// The MdtId.
        /// </value>
        public string MdtId
        {
            get
            {
                return this.Entity?.MdtId;
            }
            set
            {
                // Like every entity property here, a null Entity makes the setter a no-op;
                // notification fires even when the value is unchanged, but the dirty mark only on
                // a real change.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MdtId, value))
                    {
                        this.Entity.MdtId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MdtId);
                }
            }
        }

        public string Title
        {
            get
            {
                return this.Entity?.Title;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Title);
                }
            }
        }

        public string Description
        {
            get
            {
                return this.Entity?.Description;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Setter only: bindings can assign a category but there is no getter to read it back
        /// through this wrapper.
        /// </summary>
        public MOCDocumentCategory DocumentCategory
        {
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentCategory, value))
                    {
                        this.Entity.DocumentCategory = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(nameof(DocumentCategory));
                }
            }
        }

        public string ModId
        {
            get
            {
                return this.Entity?.ModId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ModId);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDeleted : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string FilePath
        {
            get
            {
                return this.Entity?.FilePath;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FilePath, value))
                    {
                        this.Entity.FilePath = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FilePath);
                }
            }
        }

        public string EttId
        {
            get
            {
                return this.Entity?.EttId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EttId, value))
                    {
                        this.Entity.EttId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EttId);
                }
            }
        }

        public string EttFileName
        {
            get
            {
                return this.Entity?.EttFileName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EttFileName, value))
                    {
                        this.Entity.EttFileName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EttFileName);
                }
            }
        }

        public Guid UniqueIdentifier
        {
            get
            {
                return this.Entity != null ? this.Entity.UniqueIdentifier : default(Guid);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UniqueIdentifier, value))
                    {
                        this.Entity.UniqueIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get
            {
                return this.Entity?.CreatedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        #endregion

        #endregion

        #region Methods

        private void OnInitialised()
        {
            // A non-blank MdtId means the record already exists, so "MDT-7" gives edit mode while
            // null or "  " gives create mode; the flag is captured once and not re-evaluated if
            // MdtId changes later.
            this._isEditMode = !string.IsNullOrWhiteSpace(this.MdtId);

            this.AddValidation();
            //Set Unique ID
            this.Entity.UniqueIdentifier = new Guid(this.ID);

        }

        public RelayCommand ViewFileCommand
        {
            get
            {
                // CanViewFile serves as the command's CanExecute predicate, so the command is
                // enabled only when EttId or FilePath is set.
                return this._viewFileCommand ?? (this._viewFileCommand = new RelayCommand(this.ViewFile, this.CanViewFile));
            }
        }

        protected override async Task<UpdateResponse<MocDocumentDetail>> ExecuteSave(MocDocumentDetail entity, CancellationToken token)
        {
            // The single entity is sent as a one-item list, with the flag and token passed
            // straight through to the service.
            var response = await VMService.DataService.VesselMOCServiceCoreAPI.SaveMocDocument(new List<MocDocumentDetail>() { entity }, true, token);
            // A null response, null Result or empty Result falls through to return null.
            if (response != null && response.Result != null && response.Result.Any())
            {
                // In edit mode the first saved record is returned to the caller; in create mode it
                // replaces Entity instead and the method still returns null.
                if (this._isEditMode)
                {
                    return new UpdateResponse<MocDocumentDetail>()
                    {
                        OperationSuccess = response.OperationSuccess,
                        RecordsAffected = response.RecordsAffected,
                        Result = response.Result.FirstOrDefault(),
                    };
                }
                else
                {
                    this.Entity = response.Result.FirstOrDefault();
                }
            }
            return null;
        }

        private void AddValidation()
        {
            // A null, empty or whitespace-only title yields the error message; any other title
            // passes by returning null.
            this.AddPropertyValidation(() => Title, () =>
            {
                if (string.IsNullOrWhiteSpace(this.Title))
                {
                    return "Title is mandatory.";
                }
                return null;
            });
        }

        /// <summary>
        /// Opens the document from the command (the download runs on).
        /// </summary>
        private void ViewFile()
        {
            // The task is kept in a local and not awaited, so the command returns at once while
            // any download continues; exceptions from it other than cancellation are not observed
            // here.
            var task = this.ViewDocument();
        }

        /// <summary>
        /// Example: EttId "E1" with no FilePath gives true; both null or whitespace gives false.
        /// </summary>
        public bool CanViewFile()
        {
            //PRGE-65: if both FilePath and EttId are empty -> disable this button.
            return !string.IsNullOrWhiteSpace(this.EttId) || !string.IsNullOrWhiteSpace(this.FilePath);
        }

        private async Task ViewDocument()
        {
            if (this.CanViewFile())
            {
                string documentPath = null;
                // The cloud EttId takes precedence: when both are set the stored copy is
                // downloaded and FilePath is ignored.
                if (!string.IsNullOrWhiteSpace(this.EttId))
                {
                    // Busy is raised before the request is built and always released in the
                    // finally block below, even if the download throws.
                    this.AddIsBusy();
                    // The file type is found by matching each DocumentFileType key value to the
                    // extension of EttFileName, dot included ("report.pdf" gives ".pdf"); with no
                    // match FirstOrDefault yields the enum's default value.
                    CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest
                    {
                        DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.VesselMOC,
                        Identifier = this.EttId,
                        DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(this.EttFileName)).FirstOrDefault()
                    };

                    CancellationToken token = base.CreateCurrentCancelationToken();
                    this.CreateProgess();
                    try
                    {
                        // A cancellation through token is swallowed, leaving documentPath null so
                        // nothing opens and no alert is shown; other exceptions still propagate
                        // after the finally block.
                        documentPath = await this.VMService.DataService.DocumentService.GetCloudEntityDocument(request, this.Progress, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        // CleanupProgess may already have run from ProgressComplete; this second
                        // call then finds Progress null and does nothing.
                        this.CleanupProgess();
                        this.RemoveIsBusy();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(this.FilePath))
                {
                    documentPath = this.FilePath;
                }

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        // A path that is missing on disk, whether downloaded or local, produces an
                        // error alert instead of being opened.
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                    }
                }
            }
        }

        private void CreateProgess()
        {
            // Reuses an existing indicator, so repeated calls never subscribe the completion
            // handler twice.
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        private void CleanupProgess()
        {
            if (this.Progress != null)
            {
                // Unsubscribing before clearing the field lets the old indicator go without
                // calling back into this view model.
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        #endregion

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                // No equality check: every assignment, including null, raises PropertyChanged so
                // bound progress UI appears or disappears.
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        /// <summary>
        /// Drops the indicator as soon as it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion clears the indicator before the awaited download call returns to the
            // finally block.
            CleanupProgess();
        }
    }
}
