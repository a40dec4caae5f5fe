/*
 * Wraps an MOC attribute detail so that a view can show and edit its approval state and its
 * attached documents. The status is held as a string key in MoaStatusId. That key is compared
 * against the Approved and Rejected keys to pick a KPI colour, to decide whether editing is
 * allowed and to set the enum form in MoaStatus, and OnMoaStatusChanged turns the enum back into
 * the key. A document collection is built with fixed category settings and refreshed, and its
 * change notice is forwarded to listeners through ExternalChanges. UploadAttachments sends pending
 * files, and Cleanup detaches the forwarding and releases the collection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
    public partial class MOCAttributeDetailViewModel : BaseEntityWrapper<MOCAttributeDetail>
    {
        #region Events
        /// <summary>
        /// Listeners set here are called through RaiseExternalChanges each time the attachment
        /// collection reports a change; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region Private Property
        /// <summary>
        /// Enum form of the approval status, null until a recognised status is set;
        /// OnMoaStatusChanged writes the key back only while this holds a value.
        /// </summary>
        private MOCApprovalRequiredStatus? _moaStatus;
        #endregion

        #region Private Fields
        /// <summary>
        /// Null until InitialiseAttachments runs; while it is null, IsApprovalDirty and
        /// UploadAttachments ignore attachments entirely.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        private RelayCommand _openAttachmentsCommand;
        #endregion
        #region Properties
        /// <summary>
        /// Approved gives Reached and Rejected gives NotReached; a blank key or any other key falls
        /// through to Unknown.
        /// </summary>
        public KPI ApprovalStatusColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(MoaStatusId))
                {
                    if (this.MoaStatusId == EnumsHelper.GetKeyValue(MOCApprovalRequiredStatus.Approved))
                    {
                        return KPI.Reached;
                    }
                    else if(this.MoaStatusId == EnumsHelper.GetKeyValue(MOCApprovalRequiredStatus.Rejected))
                    {
                        return KPI.NotReached;
                    }
                }
                return KPI.Unknown;
            }
        }

        #endregion

        #region Command

        public RelayCommand OpenAttachmentsCommand
        {
            // Built on first read and cached, so all bindings share one instance until Cleanup
            // clears it.
            get { return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments)); }
        }

        #endregion        

        #region Private Methods
        /// <summary>
        /// A blank status, or one that is neither Approved nor Rejected, keeps the row editable, so
        /// a decided approval locks it. The backing field is written directly, and the notification
        /// is raised by hand so bound controls re-read IsEditable.
        /// </summary>
        private void SetEnability()
        {
            this._isEditable = string.IsNullOrWhiteSpace(this.MoaStatusId) ||
                (this.MoaStatusId != EnumsHelper.GetKeyValue(MOCApprovalRequiredStatus.Approved) && this.MoaStatusId != EnumsHelper.GetKeyValue(MOCApprovalRequiredStatus.Rejected));
            this.RaisePropertyChanged(() => this.IsEditable);
        }

        /// <summary>
        /// True when the wrapped entity is dirty, when the collection itself is dirty, or when any
        /// single attachment is dirty; without a collection only the entity counts.
        /// </summary>
        public bool IsApprovalDirty()
        {
            return base.IsDirty || (this._attachments != null && (this._attachments.IsDirty || this._attachments.Any(i => i.IsDirty)));
        }

        private void InitialiseAttachments()
        {
            if (this.Attachments == null)
            {
                // The collection is keyed by MsaId and VesselId and uses the same category, EtxId
                // and DctId as GetAttachmentParameters, so keep the two in step when changing
                // either.
                this.Attachments = new DocumentDetailCollectionViewModel(base.NavigationContext,
                    new AttachmentParameters
                    {
                        SourceId = this.MsaId,
                        VesselId = this.VesselId,
                        DocumentSubModule = SubModule.CMSMarine,
                        Category = DocumentCategory.MarineManagementOfChangeFiles,
                        EtxId = "GLAS00000240",
                        DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.SearchAll)
                    });
            }
            // The subscription is made before Refresh, so changes reported during the refresh
            // already reach ExternalChanges.
            this.Attachments.OnDocumentCollectionChanged += this.RaiseExternalChanges;
            this.Attachments.Refresh();
        }

        /// <summary>
        /// Only the Approved and Rejected keys set MoaStatus; a blank or any other key leaves the
        /// current enum value as it is.
        /// </summary>
        private void SetStatusFlags()
        {
            if (string.IsNullOrWhiteSpace(this.MoaStatusId))
            {
                return;
            }
            
            if(this.MoaStatusId == EnumsHelper.GetKeyValue(MOCApprovalRequiredStatus.Approved))
            {
                this.MoaStatus = MOCApprovalRequiredStatus.Approved;
            }

            if (this.MoaStatusId == EnumsHelper.GetKeyValue(MOCApprovalRequiredStatus.Rejected))
            {
                this.MoaStatus = MOCApprovalRequiredStatus.Rejected;
            }
        }

        private void RaiseExternalChanges()
        {
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges();
            }
        }

        /// <summary>
        /// Converts the enum back to its key; a null status leaves MoaStatusId unchanged.
        /// </summary>
        private void OnMoaStatusChanged()
        {
            if (this._moaStatus != null)
            {
                this.MoaStatusId = EnumsHelper.GetKeyValue(this.MoaStatus.Value);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// AddIsBusy and RemoveIsBusy pair through finally, so the busy state clears on success,
        /// cancellation or error. Cancellation is swallowed, while other exceptions reach the
        /// caller. Nothing uploads when the collection is missing or empty.
        /// </summary>
        public async Task UploadAttachments()
        {
            base.AddIsBusy();
            try
            {
                if (this._attachments != null && this._attachments.Any())
                    await this._attachments.UploadAttachments(this.VesselId, this.MsaId, DocumentCategory.MarineManagementOfChangeFiles, null);
            }
            catch (OperationCanceledException)
            {
                //no action needed
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        #endregion

        #region private Functions

        private void OpenAttachments()
        {
            // The dialog receives this view model's own Attachments instance together with the
            // entity ID and MsaId.
            var parameters = new Dictionary<string, object>
            {
                { "ParentId", base.ID },
                { "SourceId", this.MsaId },
                { "AttachmentParameters", this.GetAttachmentParameters() },
                { "Attachments", this.Attachments}
            };
            base.VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(base.NavigationContext, parameters);
        }
        /// <summary>
        /// Dialog settings: not a final save and link button hidden; unlike the collection's
        /// parameters, no VesselId is set.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.CMSMarine,
                Category = DocumentCategory.MarineManagementOfChangeFiles,
                EtxId = "GLAS00000240",
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.SearchAll),
                SourceId = this.MsaId,
                IsLinkButtonVisible = false
            };
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Listeners are dropped first, so no change notice fires while the collection is torn
            // down.
            this.ExternalChanges = null;
            if (this._attachments != null)
            {
                this.Attachments.OnDocumentCollectionChanged -= this.RaiseExternalChanges;
                this._attachments.Cleanup();
                this._attachments = null;
            }

            // Cleared so that a later read of OpenAttachmentsCommand would build a fresh command.
            this._openAttachmentsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
