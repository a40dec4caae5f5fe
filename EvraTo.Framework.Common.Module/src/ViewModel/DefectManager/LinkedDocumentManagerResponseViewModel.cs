/*
 * Wraps one linked document-manager record for display and editing. Its entity-backed properties
 * write through to the wrapped LinkedDocumentManagerResponse, while the flags and display fields
 * live only on the view model. The unmap command asks for confirmation, then takes one of two
 * paths. A final delete of a row with a VmaId sends a delete request to the vessel service and
 * reports success through OnDocumentUnmapped. Any other row is only flagged deleted, and the owner
 * hears of it through OnDeletedChanged. The owner must assign these callbacks and IsFinalDelete
 * before the command runs, because Unmap reads them when the user confirms.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class LinkedDocumentManagerResponseViewModel : BaseEntityWrapper<LinkedDocumentManagerResponse>
    {
        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so a
        /// caller that gives only an entity and context gets dirty tracking from the start.
        /// </summary>
        public LinkedDocumentManagerResponseViewModel(LinkedDocumentManagerResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the constructor that builds a new empty
        /// entity passes true. OnCreated then OnInitialised run in that order once the base has
        /// taken the entity.
        /// </summary>
        public LinkedDocumentManagerResponseViewModel(LinkedDocumentManagerResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        #region Properties

        #region MasterEntityProperties
        /// <summary>
        /// Reads return null when there is no entity, and writes are then silently dropped. Each
        /// entity-backed property below follows this same getter and setter pattern.
        /// </summary>
        public string VmaId
        {
            get
            {
                return Entity != null ? Entity.VmaId : null;
            }

            set
            {
                if (Entity != null)
                {
                    // If implemented, the Changing hook can replace value by ref before it is
                    // compared, so the compared and stored value may differ from what the caller
                    // passed.
                    this.OnVmaIdChanging(ref value);
                    if (!Object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        // Only a real change reaches dirty marking and the Changed hook. Setting
                        // "A" over "A" skips both.
                        AddConditionalIsDirty();
                        this.OnVmaIdChanged();
                    }
                    // Raised on every write while an entity exists, including one that changes
                    // nothing, so bindings refresh even for an equal value.
                    this.RaisePropertyChanged(() => this.VmaId);
                }
            }
        }

        public string VmaSourcePkId
        {
            get
            {
                return Entity != null ? Entity.VmaSourcePkId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnVmaSourcePkIdChanging(ref value);
                    if (!Object.Equals(Entity.VmaSourcePkId, value))
                    {
                        Entity.VmaSourcePkId = value;
                        AddConditionalIsDirty();
                        this.OnVmaSourcePkIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VmaSourcePkId);
                }
            }
        }

        public string VmaRelatedPkId
        {
            get
            {
                return Entity != null ? Entity.VmaRelatedPkId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnVmaRelatedPkIdChanging(ref value);
                    if (!Object.Equals(Entity.VmaRelatedPkId, value))
                    {
                        Entity.VmaRelatedPkId = value;
                        AddConditionalIsDirty();
                        this.OnVmaRelatedPkIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VmaRelatedPkId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnVesselIdChanging(ref value);
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string DmfId
        {
            get
            {
                return Entity != null ? Entity.DmfId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnDmfIdChanging(ref value);
                    if (!Object.Equals(Entity.DmfId, value))
                    {
                        Entity.DmfId = value;
                        AddConditionalIsDirty();
                        this.OnDmfIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.DmfId);
                }
            }
        }

        public string FileName
        {
            get
            {
                return Entity != null ? Entity.FileName : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnFileNameChanging(ref value);
                    if (!Object.Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                        this.OnFileNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.FileName);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity != null ? Entity.UpdatedBy : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnUpdatedByChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                        this.OnUpdatedByChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get
            {
                return Entity != null ? Entity.UpdatedOn : default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    this.OnUpdatedOnChanging(ref value);
                    // Object.Equals boxes both nullable values, and an empty DateTime? boxes to
                    // null. Null over null therefore counts as equal and marks nothing dirty,
                    // while null over a date counts as a change.
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                        this.OnUpdatedOnChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        #endregion MasterEntityProperties

        // Properties: Other
        public Action OnDeletedChanged = null;

        private bool isDeleted;
        /// <summary>
        /// A view-only flag that is never written to the entity, so it does not mark the wrapper
        /// dirty. The non-final branch of Unmap sets it.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return isDeleted;
            }
            set
            {
                // MvvmLight's Set raises PropertyChanged only when the new value differs from the
                // field.
                this.Set(() => this.IsDeleted, ref isDeleted, value);
            }
        }

        private String _additionalDetail;
        public String AdditionalDetail
        {
            get
            {
                return _additionalDetail;
            }
            set
            {
                this.Set(() => this.AdditionalDetail, ref _additionalDetail, value);
            }
        }

        private Guid _additionalDetailRowIdentifier;
        /// <summary>
        /// Held on the view model only, and not copied to the entity.
        /// </summary>
        public Guid AdditionalDetailRowIdentifier
        {
            get
            {
                return _additionalDetailRowIdentifier;
            }
            set
            {
                this.Set(() => this.AdditionalDetailRowIdentifier, ref _additionalDetailRowIdentifier, value);
            }
        }

        private String _associationTypeId;
        /// <summary>
        /// Sent to the server as VlkId when a final unmap deletes the association link.
        /// </summary>
        public String AssociationTypeId
        {
            get
            {
                return _associationTypeId;
            }
            set
            {
                this.Set(() => this.AssociationTypeId, ref _associationTypeId, value);
            }
        }

        private bool _isFinalDelete;
        /// <summary>
        /// Chooses the branch in Unmap. When true and VmaId is not blank, the server delete runs.
        /// Otherwise the row is only flagged deleted.
        /// </summary>
        public bool IsFinalDelete
        {
            get
            {
                return _isFinalDelete;
            }
            set
            {
                this.Set(() => this.IsFinalDelete, ref _isFinalDelete, value);
            }
        }

        /// <summary>
        /// This class invokes it only with true, and only after the server confirms the delete. A
        /// failed or cancelled unmap never invokes it.
        /// </summary>
        public Action<bool> OnDocumentUnmapped = null;
        #endregion

        #region Commands

        // Commands: Other
        private RelayCommand _unmapCommand;
        /// <summary>
        /// Created on first read and then reused. It has no CanExecute, so the button stays
        /// enabled, and Unmap's confirmation is the only gate.
        /// </summary>
        public RelayCommand UnmapCommand
        {
            get
            {
                return _unmapCommand ?? (_unmapCommand = new RelayCommand(this.Unmap));
            }
        }

        private RelayCommand _navigateToFileCommand;
        /// <summary>
        /// Lazily created and cached like UnmapCommand. Whether it acts depends on DmfId when the
        /// command runs.
        /// </summary>
        public RelayCommand NavigateToFileCommand
        {
            get
            {
                return _navigateToFileCommand ?? (_navigateToFileCommand = new RelayCommand(this.NavigateToFile));
            }
        }
        #endregion

        #region Constructors

        // Constructors
        public LinkedDocumentManagerResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedDocumentManagerResponse(), context, true, isStartMarkingDirty, true)
        {
            // Builds a fresh empty entity, and runs the same hook order as the entity-taking
            // constructors.
            this.OnCreated();
            this.OnInitialised();
        }
        #endregion

        #region Functions

        // Methods: Other
        private void Unmap()
        {
            // Only an explicit Yes goes ahead. A null result, such as a dismissed dialog, is
            // treated like No.
            this.VMService.DialogService.Confirm("Do you want to unlink selected link?", (confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    // A server call is made only for a final delete of a row that already has a
                    // VmaId. Any other row is just flagged as deleted, and the owner is told so it
                    // can handle the removal itself.
                    if (this.IsFinalDelete && !string.IsNullOrWhiteSpace(this.VmaId))
                    {
                        // This call is not awaited. Its busy state, success and failure reporting
                        // are all handled inside UnmapDocumentManagerLinkAsync.
                        var vResult = this.UnmapDocumentManagerLinkAsync();
                    }
                    else
                    {
                        // IsDeleted is set before the callback, so the owner already sees the flag
                        // when it reacts.
                        this.IsDeleted = true;
                        // The callback is optional. With none assigned, the row is flagged deleted
                        // and nothing else happens.
                        if (this.OnDeletedChanged != null)
                            this.OnDeletedChanged();
                    }
                }
            });
        }

        /// <summary>
        /// Builds the delete request from the current VesselId, VmaId and AssociationTypeId, calls
        /// the vessel service under a fresh cancellation token, and raises a success or error alert
        /// from the result.
        /// </summary>
        private async Task UnmapDocumentManagerLinkAsync()
        {
            // Starts as null, so a cancelled call still falls through to the error alert.
            UpdateResponse<bool> response = null;

            // The previous token is released before a new one is created, so a repeated unmap
            // supersedes any request still in flight for this row.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            // The fields map across as follows: VesselId becomes VesId, VmaId stays VmaId, and
            // AssociationTypeId becomes VlkId. A row with VesselId "V1", VmaId "M1" and
            // AssociationTypeId "L1" sends VesId "V1", VmaId "M1" and VlkId "L1".
            var request = new DeleteVesModuleAssociationLinkRequest()
            {
                VesId = VesselId,
                VmaId = VmaId,
                VlkId = AssociationTypeId
            };

            // The busy counter is raised before the call. The finally block lowers it on success,
            // failure and cancellation alike.
            this.AddIsBusy();
            // Only cancellation is caught. Any other exception from the call leaves this method
            // after the finally block has lowered the busy counter.
            try
            {
                // A cancelled request is caught below and leaves response null, so it is reported
                // as a failure rather than thrown.
                response = await this.VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A response counts as success only when its bool payload says the link was deleted.
            if (response != null && response.Result)
            {
                // Shown only when a response came back and its Result is true.
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Technical Circular document unmapped successfully.");
                // True tells the owner that the link was removed on the server.
                if (this.OnDocumentUnmapped != null)
                    this.OnDocumentUnmapped(true);
            }
            else
            {
                // Covers both a null response, after a cancellation, and a response whose Result
                // is false.
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Technical Circular document unmap failed.");
            }
        }

        /// <summary>
        /// Opens the stored file for this row. The lookup key is DmfId, not FileName.
        /// </summary>
        private void NavigateToFile()
        {
            // A blank DmfId means there is no file to open, so the command does nothing.
            if (!string.IsNullOrWhiteSpace(this.DmfId))
            {
                // A new opener is created for each invocation, bound to this row's navigation
                // context and DmfId.
                var service = new CloudDocumentFileOpener(this.NavigationContext, this.DmfId);
                // The open is started and left to run. Any result or error is handled by the file
                // opener.
                Task vresult = service.ViewDocumentManagerFileAsync();
            }
        }

        public override void Cleanup()
        {
            // Only the backing fields are cleared. Reading a command property later creates a new
            // command.
            if(this.UnmapCommand != null)
                this._unmapCommand = null;

            if(this._navigateToFileCommand != null)
                this._navigateToFileCommand = null;

            // The base cleanup runs after the command fields are cleared.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Hook declarations for each entity-backed property. A Changing hook takes the value by
        /// ref and can rewrite it. The language drops calls to any partial method that has no
        /// implementing declaration.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnVmaSourcePkIdChanging(ref string value);
        partial void OnVmaSourcePkIdChanged();
        partial void OnVmaRelatedPkIdChanging(ref string value);
        partial void OnVmaRelatedPkIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnDmfIdChanging(ref string value);
        partial void OnDmfIdChanged();
        partial void OnFileNameChanging(ref string value);
        partial void OnFileNameChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnUpdatedOnChanging(ref DateTime? value);
        partial void OnUpdatedOnChanged();
        /// <summary>
        /// Backing fields for the link display properties. Like IsDeleted, these never reach the
        /// entity.
        /// </summary>
        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private string _tagText;
        private string _actionTitle;
        private bool _showActionTitle;

        #region Link display

        /// <summary>
        /// Display state assigned by the owner. Changing it raises PropertyChanged only when the
        /// value differs, and it never marks the wrapper dirty.
        /// </summary>
        public bool ShowUnlinkButton
        {
            get { return _showUnlinkButton; }
            set { Set(() => ShowUnlinkButton, ref _showUnlinkButton, value); }
        }

        public bool ShowLinkTypeTag
        {
            get { return _showLinkTypeTag; }
            set { Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value); }
        }

        /// <summary>
        /// Text for the link type tag, which the owner sets alongside ShowLinkTypeTag.
        /// </summary>
        public string TagText
        {
            get { return _tagText; }
            set { Set(() => TagText, ref _tagText, value); }
        }

        /// <summary>
        /// Action title text, which the owner sets alongside ShowActionTitle. It is stored here
        /// only and does not affect the unmap or open commands.
        /// </summary>
        public string ActionTitle
        {
            get { return _actionTitle; }
            set { Set(() => ActionTitle, ref _actionTitle, value); }
        }

        public bool ShowActionTitle
        {
            get { return _showActionTitle; }
            set { Set(() => ShowActionTitle, ref _showActionTitle, value); }
        }
        #endregion
    }
}
