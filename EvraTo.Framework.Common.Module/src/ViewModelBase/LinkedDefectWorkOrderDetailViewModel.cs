/*
 * Wraps one LinkedDefectWorkOrderDetail as a bindable row that shows a linked defect, opens
 * related defect screens and lets the user unmap the defect. Most data properties pass through to
 * the wrapped entity: a missing entity reads as null and ignores writes, a changed value is
 * written and marked dirty, and a change notification is raised even when the value is unchanged.
 * Unmapping runs as Unmap, then a confirmation dialog, then UnmapDefect. That last step either
 * deletes the association on the server when IsFinalDelete is set and VmaId is present, or marks
 * the row deleted locally and notifies the owner. The owner plugs in behaviour through public
 * Action fields (CloseSpecificsPopupAction, OnDefectUnmapped, RemoveItemOnUnmap, OnDeletedChanged)
 * and two Messenger tokens. Both constructors call OnInitialised after the base constructor so
 * IsCocRequired reflects the entity's COC status.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedDefectWorkOrderDetailViewModel : BaseEntityWrapper<LinkedDefectWorkOrderDetail>
    {
        /// <summary>
        /// Uses MvvmLight's Set, which stores the value and raises PropertyChanged only when it
        /// differs from the current one.
        /// </summary>
        public bool IsAddButton
        {
            get { return _isAddButton; }
            set { Set(() => IsAddButton, ref _isAddButton, value); }
        }

        private bool _isLink;
        /// <summary>
        /// Invoked, when assigned, just before navigating to the defect details, so the owner can
        /// close its popup first.
        /// </summary>
        public Action CloseSpecificsPopupAction;
        /// <summary>
        /// Called with true only after the server confirms the association was deleted; the local
        /// unmap path does not call it.
        /// </summary>
        public Action<bool> OnDefectUnmapped;

        /// <summary>
        /// Computed on every read: false when DuplicateLinks is null or no link has IsTask set.
        /// Nothing raises a change for it, so bindings see new values only when they re-read it.
        /// </summary>
        public bool IsLinkedToTask { get { return DuplicateLinks == null ? false : DuplicateLinks.Any(x => x.IsTask); } }
        /// <summary>
        /// Called on the local unmap path, after IsDeleted has been set to true.
        /// </summary>
        public Action RemoveItemOnUnmap;
        private List<MOCLinksDetail> _duplicateLinks;
        private bool _isCritical;

        /// <summary>
        /// Sets the pattern the entity-backed properties share. Object.Equals treats two nulls as
        /// equal, so assigning null over null neither writes nor marks dirty. PropertyChanged is
        /// still raised on every call with a non-null Entity.
        /// </summary>
        public string DefectNo
        {
            get { return Entity == null ? null : Entity.DefectNo; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.DefectNo, value))
                {
                    Entity.DefectNo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectNo);
            }
        }

        public string SourceId
        {
            get { return Entity == null ? null : Entity.SourceId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.SourceId, value))
                {
                    Entity.SourceId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SourceId);
            }
        }

        public string DefectTitle
        {
            get { return Entity == null ? null : Entity.DefectTitle; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.DefectTitle, value))
                {
                    Entity.DefectTitle = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectTitle);
            }
        }

        /// <summary>
        /// For nullable dates Object.Equals compares the boxed values, so the same date assigned
        /// again is not treated as a change.
        /// </summary>
        public DateTime? CurrentDueDate
        {
            get { return Entity == null ? null : Entity.CurrentDueDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.CurrentDueDate, value))
                {
                    Entity.CurrentDueDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CurrentDueDate);
            }
        }


        public DateTime? DateCompleted
        {
            get { return Entity == null ? null : Entity.DateCompleted; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.DateCompleted, value))
                {
                    Entity.DateCompleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DateCompleted);
            }
        }

        public string DefectStatus
        {
            get { return Entity == null ? null : Entity.DefectStatus; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.DefectStatus, value))
                {
                    Entity.DefectStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectStatus);
            }
        }

        public string DefectId
        {
            get { return Entity == null ? null : Entity.DefectId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.DefectId, value))
                {
                    Entity.DefectId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectId);
            }
        }

        public string VmaId
        {
            get { return Entity == null ? null : Entity.VmaId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.VmaId, value))
                {
                    Entity.VmaId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VmaId);
            }
        }

        public string PlannedFor
        {
            get { return Entity == null ? null : Entity.PlannedFor; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.PlannedFor, value))
                {
                    Entity.PlannedFor = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PlannedFor);
            }
        }

        /// <summary>
        /// Same pass-through rule for a nullable count: null over null, or 3 over 3, leaves the
        /// dirty state untouched.
        /// </summary>
        public int? LinkedRequisitionCount
        {
            get { return Entity == null ? null : Entity.LinkedRequisitionCount; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.LinkedRequisitionCount, value))
                {
                    Entity.LinkedRequisitionCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LinkedRequisitionCount);
            }
        }

        /// <summary>
        /// Plain property with no notification. IsLinkedToTask reads this list on every access, and
        /// Cleanup clears it and sets it to null.
        /// </summary>
        public List<MOCLinksDetail> DuplicateLinks { get => _duplicateLinks; set => _duplicateLinks = value; }


        private RelayCommand _viewDefectDetailsCommand;
        public RelayCommand ViewDefectDetailsCommand
        {
            get
            {
                // Built lazily on first access. Cleanup nulls this field, so any later access
                // builds a new command.
                return _viewDefectDetailsCommand ?? (_viewDefectDetailsCommand = new RelayCommand(ViewDefectDetails));
            }
        }
        private RelayCommand _navigateRequisitionCommand;
        public RelayCommand NavigateRequisitionCommand
        {
            get
            {
                return _navigateRequisitionCommand ?? (_navigateRequisitionCommand = new RelayCommand(NavigateRequisition));
            }
        }

        private RelayCommand _navigateRescheduleHistoryCommand;
        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get
            {
                return _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory));
            }
        }

        private RelayCommand _unMapCommand;
        public RelayCommand UnMapCommand
        {
            get
            {
                // The same Unmap handler as UnmapDefectCommand, gated by CanUnMap.
                // UnmapDefectCommand has no predicate and can always execute.
                return _unMapCommand ?? (_unMapCommand = new RelayCommand(Unmap, CanUnMap));
            }
        }


        private RelayCommand _unmapDefectCommand;
        public RelayCommand UnmapDefectCommand
        {
            get
            {
                return _unmapDefectCommand ?? (_unmapDefectCommand = new RelayCommand(Unmap));
            }
        }


        private void ViewDefectDetails()
        {
            // The popup is closed before navigating so it is not left open over the defect screen.
            if (CloseSpecificsPopupAction != null)
            {
                CloseSpecificsPopupAction();
            }

            // The form name comes from GlobalSettings.DefectFormName only when GlobalSettings
            // exists and the name is not blank. For example, a null GlobalSettings or a name of "
            // " falls back to Constant.Tec01.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID,
                  null, null, VesselId, vesselName: null,
                  DefectId, (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)) ?
                    VMService.ModuleService.GlobalSettings.DefectFormName : Constant.Tec01, isNew: null, isDetails: false, isFromLinkedListing: true, null);
        }


        /// <summary>
        /// Opens the reschedule history of the defect.
        /// </summary>
        private void NavigateRescheduleHistory()
        {
            // With no entity there is no DefectId to pass, so nothing happens.
            if (Entity != null)
            {
                VMService.ModuleNavigationService.DefectManager.NavigateDefectRescheduleHistory(NavigationContext, Entity.DefectId);
            }
        }

        private void NavigateRequisition()
        {
            if (Entity != null)
            {
                // Maps entity fields onto the shape the requisition navigation takes: DefectNo to
                // DefectNumber, DefectId to DwoId and DefectTitle to DefectName.
                var dwo = new DefectWorkBasketResponse()
                {
                    DefectNumber = Entity.DefectNo,
                    DwoId = Entity.DefectId,
                    DefectName = Entity.DefectTitle
                };
                VMService.ModuleNavigationService.DefectManager.NavigateRequisition(NavigationContext, dwo, VesselId);
            }
        }

        /// <summary>
        /// Empties and drops the link list, then drops three lazily built commands before the base
        /// cleanup. _unMapCommand and _unmapDefectCommand are not reset here.
        /// </summary>
        public override void Cleanup()
        {
            if (DuplicateLinks != null)
            {
                DuplicateLinks.Clear();
                DuplicateLinks = null;
            }

            _navigateRequisitionCommand = null;
            _navigateRescheduleHistoryCommand = null;
            _viewDefectDetailsCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Plain property without notification. It feeds the navigation calls and the VesId of the
        /// delete request.
        /// </summary>
        public string  VesselId { get; set; }
        /// <summary>
        /// Selects the unmap permission rule in CanUnMap and becomes the VlkId of the delete
        /// request. When blank, the Defect association key is used instead.
        /// </summary>
        public string AssociationTypeId { get; set; }
        public string DefectCategory
        {
            get { return Entity == null ? null : Entity.DefectCategory; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.DefectCategory, value))
                {
                    Entity.DefectCategory = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectCategory);
            }
        }
        public string DwcId
        {
            get { return Entity == null ? null : Entity.DwcId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.DwcId, value))
                {
                    Entity.DwcId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DwcId);
            }
        }
        public string DalIdCocStatus
        {
            get { return Entity == null ? null : Entity.DalIdCocStatus; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.DalIdCocStatus, value))
                {
                    Entity.DalIdCocStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DalIdCocStatus);
            }
        }
        private void OnInitialised()
        {
            // Only ever switches the flag on. A status equal to the InProgress or Completed key
            // sets it and raises the change, while a blank or any other status leaves it at its
            // current value.
            if(!string.IsNullOrWhiteSpace(DalIdCocStatus) && (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.InProgress)
                || DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Completed)))
            {
                _isCocRequired = true;
                RaisePropertyChanged(() => IsCocRequired);
            }
        }

        private bool _isCocRequired;
        private string _defectStatusDescription;
        private string _defectStatusId;
        private bool _isDeleted;

        /// <summary>
        /// Plain backing-field properties with no change notification and no link to the entity.
        /// </summary>
        public string DefectStatusDescription { get => _defectStatusDescription; set => _defectStatusDescription = value; }
        public string DefectStatusId { get => _defectStatusId; set => _defectStatusId = value; }
        public bool IsDeleted
        {
            get => _isDeleted;
            set
            {
                // The owner's callback runs only on a real change of the flag.
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    OnDeletedChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Called whenever IsDeleted actually changes.
        /// </summary>
        public Action OnDeletedChanged;

        private string _additionalDetail;
        private Guid _additionalDetailRowIdentifier;

        /// <summary>
        /// Stored on the view model, not on the entity, so changes here do not mark the row dirty.
        /// </summary>
        public string AdditionalDetail
        {
            get { return _additionalDetail; }
            set { Set(() => AdditionalDetail, ref _additionalDetail, value); }
        }

        /// <summary>
        /// Holds Guid.Empty until a value is assigned.
        /// </summary>
        public Guid AdditionalDetailRowIdentifier
        {
            get { return _additionalDetailRowIdentifier; }
            set { Set(() => AdditionalDetailRowIdentifier, ref _additionalDetailRowIdentifier, value); }
        }

        public string Responsibility
        {
            get { return Entity == null ? null : Entity.Responsibility; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.Responsibility, value))
                {
                    Entity.Responsibility = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Responsibility);
            }
        }

        public string ComponentName
        {
            get { return Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.ComponentName, value))
                {
                    Entity.ComponentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ComponentName);
            }
        }
        /// <summary>
        /// Another entity pass-through property with the same null-guard, change check and dirty
        /// marking as DefectNo.
        /// </summary>
        public int? RescheduleCount
        {
            get { return Entity == null ? null : Entity.RescheduleCount; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.RescheduleCount, value))
                {
                    Entity.RescheduleCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RescheduleCount);
            }
        }

        private bool CanUnMap()
        {
            // Checklist associations can always be unmapped. Any other type, including a blank
            // AssociationTypeId, depends on the Permission of the named security key.
            if (!string.IsNullOrWhiteSpace(AssociationTypeId) && AssociationTypeId.Equals(
                 VesselModuleAssociationType.Checklist.GetKeyValue()))
            {
                return true;
            }
            else
            {
                return VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4").Permission;
            }
        }

        private void Unmap()
        {
            // Blocks only when unlinking COC defects is not allowed and the status equals the
            // Completed key. An InProgress status, or CanUnlinkCocDefect set to true, goes on to
            // the confirmation.
            if (!_canUnlinkCocDefect && !string.IsNullOrWhiteSpace(DalIdCocStatus) && DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Completed))
            {
                VMService.DialogService.Alert("Selected finding is linked with Defect which has approved COC. Kindly unlink the finding from Defect - Update COC popup.");
            }
            else
            {
                // The dialog's answer reaches UnmapDefect as a nullable bool.
                VMService.DialogService.Confirm("Are you sure you want to unmap the Defect?", UnmapDefect);
            }
        }
        private void UnmapDefect(bool? confirmed)
        {
            // Only an explicit true proceeds; false or null (dialog dismissed) leaves the row as
            // it is.
            if (confirmed == true)
            {
                // The server path needs both IsFinalDelete and a non-blank VmaId. Without a VmaId
                // the row is always handled locally.
                if (IsFinalDelete && !string.IsNullOrWhiteSpace(VmaId))
                {
                    // The returned task is held in a local. The dialog callback returns while the
                    // request runs, and DeleteDefectModuleAssociationAsync reports its own
                    // outcome.
                    var result = DeleteDefectModuleAssociationAsync();
                }
                else
                {
                    // Setting the flag first lets OnDeletedChanged run before the removal callback
                    // and the broadcast. Setting it when it is already true raises nothing.
                    IsDeleted = true;
                    if (RemoveItemOnUnmap != null)
                    {
                        RemoveItemOnUnmap();
                    }
                    // Broadcasts the defect number under the "UnmapLocalDefect" token, so only
                    // recipients registered for that token receive it.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(DefectNo, "UnmapLocalDefect");
                }
            }
        }
        private bool _isAddButton;
        private bool _isFinalDelete;
        private bool _canUnlinkCocDefect;
        /// <summary>
        /// Sends the association delete, keeps the busy indicator up while waiting, and reports
        /// success or failure on the UI. It raises OnDefectUnmapped and broadcasts a refresh only
        /// on success.
        /// </summary>
        private async Task DeleteDefectModuleAssociationAsync()
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            // The token comes from the base wrapper and lets the pending request be cancelled.
            var token = CreateCurrentCancelationToken();
            // VlkId is fixed here, so the request already carries the Defect fallback before
            // AssociationTypeId itself is filled in below.
            var request = new DeleteVesModuleAssociationLinkRequest
            {
                VesId = VesselId,
                VmaId = VmaId, 
                VlkId = (!string.IsNullOrWhiteSpace(AssociationTypeId) ? AssociationTypeId : VesselModuleAssociationType.Defect.GetKeyValue())
            };

            // Paired with RemoveIsBusy in the finally block so the busy count is restored even
            // when the call throws.
            AddIsBusy();
            try
            {
                // Stores the fallback on the property as well, so later CanUnMap checks and
                // requests see the Defect key.
                if (string.IsNullOrWhiteSpace(AssociationTypeId))
                {
                    AssociationTypeId = VesselModuleAssociationType.Defect.GetKeyValue();
                }
                // A cancellation is caught and leaves response null, which then leads to the
                // failure alert below.
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            finally
            {
                RemoveIsBusy();
            }

            // Success is judged by getting a response back whose result says the link was deleted.
            if (response != null && response.Result)
            {
                // AlertOnUI is used because this code runs after an await.
                VMService.DialogService.AlertOnUI(MessageType.Success, "Defect Unmapped successfully");
                if (OnDefectUnmapped != null)
                {
                    OnDefectUnmapped(true);
                }

                // Asks listeners registered under the "RefreshLinkedListing" token to reload.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshLinkedListing");
            }
            else
            {
                // Reached on a cancelled call (null response) or when the server returns false.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unmapping Defect failed");
            }
        }

        public bool IsCocRequired
        {
            get { return _isCocRequired; }
            set
            {
                // Raises the change on every assignment, with no equality check.
                _isCocRequired = value;
                RaisePropertyChanged(() => IsCocRequired);
            }
        }

        /// <summary>
        /// Lets a defect with a completed certificate be unmapped.
        /// </summary>
        public bool CanUnlinkCocDefect
        {
            get { return _canUnlinkCocDefect; }
            set
            {
                // Read by Unmap at the moment the user unmaps, so changing it affects only later
                // unmap attempts.
                _canUnlinkCocDefect = value;
                RaisePropertyChanged(() => CanUnlinkCocDefect);
            }
        }

        public bool IsCritical
        {
            get { return _isCritical; }
            set
            {
                // Stored and announced only; nothing in this class reads it.
                _isCritical = value;
                RaisePropertyChanged(() => IsCritical);
            }
        }

        public bool IsFinalDelete
        {
            get { return _isFinalDelete; }
            set
            {
                // Chooses between the server delete and the local removal in UnmapDefect.
                _isFinalDelete = value;
                RaisePropertyChanged(() => IsFinalDelete);
            }
        }

        /// <summary>
        /// Starts dirty-marking by default by forwarding true for isStartMarkingDirty.
        /// </summary>
        public LinkedDefectWorkOrderDetailViewModel(LinkedDefectWorkOrderDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public LinkedDefectWorkOrderDetailViewModel(LinkedDefectWorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, because OnInitialised reads
            // DalIdCocStatus through Entity.
            OnInitialised();
        }

        public LinkedDefectWorkOrderDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new empty entity and passes true as the third base argument, where the
        /// entity-taking constructor passes false.
        /// </summary>
        public LinkedDefectWorkOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedDefectWorkOrderDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private string _tagText;
        private string _actionTitle;
        private bool _showActionTitle;

        #region Link display

        /// <summary>
        /// Display-only flags and texts for the link row, stored through Set with no further logic
        /// and assigned by the owner.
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

        public string TagText
        {
            get { return _tagText; }
            set { Set(() => TagText, ref _tagText, value); }
        }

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
