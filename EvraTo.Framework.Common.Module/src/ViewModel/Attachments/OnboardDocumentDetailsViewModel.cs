/*
 * Wraps one onboard document detail record for data binding. Each property reads from the wrapped
 * entity and writes through to it, marking the record dirty only when a value really differs. The
 * Type label is derived from SsmId, and a placeholder thumbnail is built during construction. The
 * ExecuteDelete override calls DeleteAttachments, which queries the not-deleted documents sharing
 * the record's DatId. It then passes those of the same document type (file or web link) to
 * DeleteCloudDocument, which deletes them through the document service and then either broadcasts
 * a refresh message or shows an error alert. Busy state is raised around the delete and around
 * each cloud deletion pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
namespace EvraTo.Framework.Common.Module.ViewModel.Attachments
{
    public class OnboardDocumentDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.Document.OnboardDocumentDetails>
    {
        #region Constructors
        /// <summary>
        /// Constructor to create ViewModel when data is retrieved from DB.
        /// Please use this constructor to create ViewModel when data is retrieved from DB.
        /// </summary>
        public OnboardDocumentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.Document.OnboardDocumentDetails(), context, true, isStartMarkingDirty, true)
        {
            // The thumbnail is created once, here; Type is read from the current SsmId.
            OnInitialised();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the DatId
        /// </summary>		
        public string DatId
        {
            get
            {
                // With no entity the getter yields null, the string default. Every string property
                // below reads the same way.
                return (this.Entity != null) ? this.Entity.DatId : default(System.String);
            }

            // When Entity is null the setter does nothing at all, not even notify. This holds for
            // every setter in this class.
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on two strings compares them ordinally and case-sensitively.
                    // Changing "abc" to "ABC" therefore counts as a change and marks the record
                    // dirty, while assigning an equal string does not.
                    if (!object.Equals(this.Entity.DatId, value))
                    {
                        this.Entity.DatId = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification is raised on every assignment, even when the value did not
                    // change, so bindings re-read after each set.
                    RaisePropertyChanged(() => this.DatId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesId
        /// </summary>		
        public string VesId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.VesId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DctId
        /// </summary>		
        public string DctId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.DctId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DctId, value))
                    {
                        this.Entity.DctId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DctId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SsmId
        /// </summary>		
        public string SsmId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.SsmId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    // A new SsmId also changes the computed Type label, but dirty marking is
                    // decided only by this comparison.
                    if (!object.Equals(this.Entity.SsmId, value))
                    {
                        this.Entity.SsmId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SsmId);
                    // Type recomputes its label from SsmId on each read, so its listeners must be
                    // told here. Without this line, a changed SsmId would leave the old label on
                    // screen.
                    RaisePropertyChanged(() => this.Type);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SourceId
        /// </summary>		
        public string SourceId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.SourceId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceId, value))
                    {
                        this.Entity.SourceId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SourceId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Title
        /// </summary>		
        public string Title
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Title : default(System.String);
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

                    RaisePropertyChanged(() => this.Title);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>		
        public string Description
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Description : default(System.String);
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

                    RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Originator
        /// </summary>		
        public string Originator
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Originator : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Originator, value))
                    {
                        this.Entity.Originator = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Originator);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RequiredToSync
        /// </summary>		
        public bool RequiredToSync
        {
            get
            {
                // For bool properties a missing entity reads as false, the same as a stored false.
                return (this.Entity != null) ? this.Entity.RequiredToSync : default(System.Boolean);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed and compared by value. Setting true over true leaves
                    // dirty state untouched but still notifies.
                    if (!object.Equals(this.Entity.RequiredToSync, value))
                    {
                        this.Entity.RequiredToSync = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RequiredToSync);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsDeleted
        /// </summary>		
        public bool IsDeleted
        {
            get
            {
                return (this.Entity != null) ? this.Entity.IsDeleted : default(System.Boolean);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        // Setting this only flags the entity. Removing stored documents is done by
                        // the ExecuteDelete override further down, not by this setter.
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the EttId
        /// </summary>		
        public string EttId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.EttId : default(System.String);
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

                    RaisePropertyChanged(() => this.EttId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UniqueIdentifier
        /// </summary>		
        public Guid UniqueIdentifier
        {
            get
            {
                // With no entity this reads as Guid.Empty.
                return (this.Entity != null) ? this.Entity.UniqueIdentifier : default(System.Guid);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Guids compare by value, so assigning an equal Guid from another source is
                    // not a change.
                    if (!object.Equals(this.Entity.UniqueIdentifier, value))
                    {
                        this.Entity.UniqueIdentifier = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UniqueIdentifier);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FilePath
        /// </summary>		
        public string FilePath
        {
            get
            {
                return (this.Entity != null) ? this.Entity.FilePath : default(System.String);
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

                    RaisePropertyChanged(() => this.FilePath);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CreatedOn
        /// </summary>		
        public DateTime CreatedOn
        {
            get
            {
                // With no entity this reads as DateTime.MinValue.
                return (this.Entity != null) ? this.Entity.CreatedOn : default(System.DateTime);
            }

            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. A value with the
                    // same ticks but a different Kind therefore does not mark the record dirty.
                    if (!object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CreatedBy
        /// </summary>		
        public string CreatedBy
        {
            get
            {
                return (this.Entity != null) ? this.Entity.CreatedBy : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CreatedBy, value))
                    {
                        this.Entity.CreatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ThbId
        /// </summary>		
        public string ThbId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.ThbId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ThbId, value))
                    {
                        this.Entity.ThbId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ThbId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CategoryName
        /// </summary>		
        public string CategoryName
        {
            get
            {
                return (this.Entity != null) ? this.Entity.CategoryName : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CloudFileName
        /// </summary>		
        public string CloudFileName
        {
            get
            {
                return (this.Entity != null) ? this.Entity.CloudFileName : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CloudFileName, value))
                    {
                        this.Entity.CloudFileName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CloudFileName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CloudDocumentStatus
        /// </summary>		
        public Nullable<EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus> CloudDocumentStatus
        {
            get
            {
                // Null here means either no entity or no status stored; the two cases cannot be
                // told apart.
                return (this.Entity != null) ? this.Entity.CloudDocumentStatus : default(System.Nullable<EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus>);
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on two null nullables is true. Assigning null to an unset
                    // status therefore only raises the notification.
                    if (!object.Equals(this.Entity.CloudDocumentStatus, value))
                    {
                        this.Entity.CloudDocumentStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CloudDocumentStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsNewDocument
        /// </summary>		
        public bool IsNewDocument
        {
            get
            {
                return (this.Entity != null) ? this.Entity.IsNewDocument : default(System.Boolean);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsNewDocument, value))
                    {
                        this.Entity.IsNewDocument = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsNewDocument);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DocumentType
        /// </summary>		
        public Nullable<Int32> DocumentType
        {
            get
            {
                // A null DocumentType matches neither the File nor the Weblink key in
                // DeleteAttachments.
                return (this.Entity != null) ? this.Entity.DocumentType : default(System.Nullable<System.Int32>);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Nullable ints compare by presence and value. Going from null to 5 is a
                    // change; going from 5 to 5 is not.
                    if (!object.Equals(this.Entity.DocumentType, value))
                    {
                        this.Entity.DocumentType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DocumentType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the WebAddress
        /// </summary>		
        public string WebAddress
        {
            get
            {
                return (this.Entity != null) ? this.Entity.WebAddress : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WebAddress, value))
                    {
                        this.Entity.WebAddress = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WebAddress);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CanRequestDocument
        /// </summary>		
        public bool CanRequestDocument
        {
            get
            {
                return (this.Entity != null) ? this.Entity.CanRequestDocument : default(System.Boolean);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CanRequestDocument, value))
                    {
                        this.Entity.CanRequestDocument = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CanRequestDocument);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ReplicateToVessel
        /// </summary>		
        public Nullable<System.Boolean> ReplicateToVessel
        {
            get
            {
                // Three states are possible here: null, false and true. Null is also what a
                // missing entity reads as.
                return (this.Entity != null) ? this.Entity.ReplicateToVessel : default(System.Nullable<System.Boolean>);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReplicateToVessel, value))
                    {
                        this.Entity.ReplicateToVessel = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReplicateToVessel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the EtxId
        /// </summary>		
        public string EtxId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.EtxId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EtxId, value))
                    {
                        this.Entity.EtxId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EtxId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Currency
        /// </summary>		
        public string Currency
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Currency : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }
        #endregion
        #region Private Helpers

        private string _type;
        public string Type
        {
            // The label is recomputed from SsmId on each read, and _type is not consulted. An
            // SsmId exactly equal to the Adm10 key (ordinal, case-sensitive) gives "ADM 10". A
            // null, blank or any other SsmId gives "Cash Advance Summary".
            get { return (!string.IsNullOrWhiteSpace(this.SsmId) && this.SsmId.Equals(EnumsHelper.GetKeyValue(CrewOnboardAttachmentType.Adm10)) ? "ADM 10" : "Cash Advance Summary"); }
            // Assigning stores the value in _type, but reads still come from SsmId.
            set { Set(() => Type, ref _type, value); }
        }

        private BaseImageViewModel _thumbnail;
        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set { Set(() => Thumbnail, ref _thumbnail, value); }
        }

        private void OnInitialised()
        {
            // Type is assigned the same expression its getter evaluates, so the stored value and
            // the read value agree at construction.
            Type = (!string.IsNullOrWhiteSpace(this.SsmId) && this.SsmId.Equals(EnumsHelper.GetKeyValue(CrewOnboardAttachmentType.Adm10)) ? "ADM 10" : "Cash Advance Summary");
            // GetThumbnail is started here and its task is handed to BaseImageViewModel without
            // being awaited in this class.
            this.Thumbnail = new BaseImageViewModel(this.NavigationContext, GetThumbnail());
        }

        /// <summary>
        /// Always produces the same placeholder image from the resource assembly. Having no awaits,
        /// it runs synchronously and returns an already finished task.
        /// </summary>
        private async Task<object> GetThumbnail()
        {
            return new BitmapImage(new Uri("pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
        }

        protected override async Task<UpdateResponse<EvraTo.Framework.Common.Model.Marine.Document.OnboardDocumentDetails>>
            ExecuteDelete(EvraTo.Framework.Common.Model.Marine.Document.OnboardDocumentDetails entity, CancellationToken token)
        {
            // Busy state is cleared in finally. It is released on success, on cancellation
            // (swallowed here) and when any other exception propagates.
            this.AddIsBusy();
            try
            {
                await DeleteAttachments(entity, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // A new, empty UpdateResponse is returned both when the deletion completes and when it
            // is cancelled.
            return new UpdateResponse<EvraTo.Framework.Common.Model.Marine.Document.OnboardDocumentDetails>();
        }

        public async Task<bool> DeleteAttachments(EvraTo.Framework.Common.Model.Marine.Document.OnboardDocumentDetails entity, CancellationToken token)
        {
            bool isAttachmentDeleted = false;

            // A null, empty or whitespace DatId ends the method before any query or deletion.
            if (string.IsNullOrWhiteSpace(entity.DatId))
            {
                return isAttachmentDeleted;
            }
            // The filter keeps documents whose DatId equals this entity's and whose IsDeleted is
            // false, so documents already flagged deleted are excluded.
            var filter = new EvraTo.DataServices.Shared.DirectQueryFilter();
            filter.AddPredicate<System.String>(EvraTo.Contracts.Custom.Document.DocumentDetailFilter.DatId, Framework.Common.Model.Data.Enumerations.Operator.Equals, entity.DatId);
            filter.AddPredicate(EvraTo.Contracts.Custom.Document.DocumentDetailFilter.IsDeleted, Framework.Common.Model.Data.Enumerations.Operator.Equals, false);

            // The token given to this method applies only to this query. DeleteCloudDocument runs
            // its deletions under a token it creates itself.
            var documents = await base.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllDocuments(filter, token);
            // Only documents of the entity's own type are deleted. A File entity deletes the
            // File-type results, and a Weblink entity deletes the Weblink-type results. A null
            // DocumentType matches neither: boxing a null int? makes Equals false, and the lifted
            // == below is false.
            if (Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentType.File)).Equals(entity.DocumentType))
            {
                await DeleteCloudDocument(documents.Where(x => Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentType.File)).Equals(x.DocumentType)).ToList());
            }
            if (entity.DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentType.Weblink)))
            {
                await DeleteCloudDocument(documents.Where(x => Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentType.Weblink)).Equals(x.DocumentType)).ToList());
            }

            return isAttachmentDeleted;
        }

        /// <summary>
        /// Sends the given documents for deletion one at a time through the document service. The
        /// outcome reported is that of the last DeleteDocument call made.
        /// </summary>
        private async Task<bool> DeleteCloudDocument(List<DocumentDetail> documents)
        {
            var isSuccess = false;
            // The view model's current cancellation token is released and replaced before the
            // loop, so each deletion runs under the fresh token.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            try
            {
                this.AddIsBusy();

                foreach (var item in documents)
                {
                    // A document is sent for deletion only when it has an EttId and a cloud file name.
                    if (!string.IsNullOrWhiteSpace(item.EttId) && !string.IsNullOrWhiteSpace(item.CloudFileName))
                    {
                        // isSuccess is overwritten on each call. If document A succeeds and then B
                        // fails, the result is false and the error alert is shown. Documents
                        // skipped by the check above leave it unchanged.
                        isSuccess = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(item.EttId, cancellationToken);
                    }
                }

                // On success, a bool message tagged "RefreshAttachments" goes through the default
                // MvvmLight messenger to its registered listeners. When no document qualified, or
                // the last deletion failed, the error alert is shown instead.
                if (isSuccess)
                {
                    Messenger.Default.Send<bool>(true, "RefreshAttachments");
                }
                else if (!isSuccess)
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to delete document");
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy state is cleared even when cancellation is swallowed or another exception
                // leaves the method.
                this.RemoveIsBusy();
            }
            return isSuccess;
        }
        #endregion
    }
}
