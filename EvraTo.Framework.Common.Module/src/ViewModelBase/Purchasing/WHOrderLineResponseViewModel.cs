/*
 * Wraps one warehouse order-line response for the receive screen. Entity-backed properties pass
 * through to the WHOrderLineResponse entity and mark it dirty only when a value really changes.
 * Changes to the received quantity, damaged quantity, received date and damaged remark run hooks
 * that invoke the optional _onSelect callback; the damaged hook can also reset the damaged count
 * and always derives PoorQuality. Quantity, date and remark rules report errors only while
 * IsSelect is true. Commands open the attachments dialog for a line with a RodId or the spare
 * editor for a line with a VivId. Cleanup releases the callback, the attachments and the cached
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.ResourceConstant.Attachments;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// This partial class wraps the entity used in the Add/Edit interface, and provides the validation rules.
    /// Use this partial class to customise any input validation.
    /// </summary>
    public partial class WHOrderLineResponseViewModel : BaseEntityWrapper<WHOrderLineResponse>
    {
        /// <summary>
        /// Optional listener called with (null, false) after edits to the receive fields. A null
        /// value is skipped through the null-conditional invoke.
        /// </summary>
        private Action<WHOrderLineResponseViewModel, bool> _onSelect;

        private RelayCommand _viewAttachmentsCommand;
        private RelayCommand _viewSpareDetailCommand;
        /// <summary>
        /// Quantity already received for this line before the current entry; it feeds the combined
        /// check in ValidateReceivedQty.
        /// </summary>
        private int? _prevRecQty;
        private string _vesselId;
        private bool _hasPreloadedAttachments;
        private bool _hasDeleteButton;
        private DocumentDetailCollectionViewModel _attachments;
        private bool _isSelect;
        private bool _isReceiveOrderEnable;
        private bool _isActionsOpen;
        private bool _poorQuality;
        private bool _incorrectItem;
        /// <summary>
        /// Set only by CheckPartDetailViewAccessAsync, which writes the field directly and so
        /// raises the change itself.
        /// </summary>
        private bool _hasPartDetailViewRights;

        #region Fields

        #endregion

        #region Entity Properties
        /// <summary>
        /// Every entity property below follows this pattern. With no Entity, a set is ignored and
        /// the getter returns null. AddConditionalIsDirty runs only when the value differs under
        /// object equality, yet PropertyChanged is raised on every set, even an unchanged one.
        /// </summary>
        public int? RodLineNumber
        {
            get { return Entity?.RodLineNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodLineNumber, value))
                    {
                        Entity.RodLineNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RodLineNumber);
                }
            }
        }
        public int? RodQuantityOrdered
        {
            get { return Entity?.RodQuantityOrdered; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodQuantityOrdered, value))
                    {
                        Entity.RodQuantityOrdered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RodQuantityOrdered);
                }
            }
        }
        public int? RodQuantityRecieved
        {
            get { return Entity?.RodQuantityRecieved; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodQuantityRecieved, value))
                    {
                        Entity.RodQuantityRecieved = value;
                        AddConditionalIsDirty();
                        // The hook runs after the new value is stored, so the callback sees the
                        // updated quantity.
                        OnRodQuantityRecievedChanged();
                    }
                    RaisePropertyChanged(() => RodQuantityRecieved);
                }
            }
        }
        public int? RodQuantityDamaged
        {
            get { return Entity?.RodQuantityDamaged; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodQuantityDamaged, value))
                    {
                        Entity.RodQuantityDamaged = value;
                        AddConditionalIsDirty();
                        // OnRodQuantityDamagedChanged may set RodQuantityDamaged again, which
                        // re-enters this setter once. The second pass stops because the value then
                        // stays 0.
                        OnRodQuantityDamagedChanged();
                    }
                    RaisePropertyChanged(() => RodQuantityDamaged);
                }
            }
        }
        public int? DocumentCount
        {
            get { return Entity?.DocumentCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }
        public byte? RodPoorQuality
        {
            get { return Entity?.RodPoorQuality; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodPoorQuality, value))
                    {
                        Entity.RodPoorQuality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RodPoorQuality);
                }
            }
        }
        public byte? RodIncorrectItem
        {
            get { return Entity?.RodIncorrectItem; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodIncorrectItem, value))
                    {
                        Entity.RodIncorrectItem = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RodIncorrectItem);
                }
            }
        }
        public DateTime? RodDateReceived
        {
            get { return Entity?.RodDateReceived; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodDateReceived, value))
                    {
                        Entity.RodDateReceived = value;
                        AddConditionalIsDirty();
                        OnRodDateReceivedChanged();
                    }
                    RaisePropertyChanged(() => RodDateReceived);
                }
            }
        }
        public PurchaseOrderStatus? RodStatus
        {
            get { return Entity?.RodStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodStatus, value))
                    {
                        Entity.RodStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RodStatus);
                }
            }
        }
        #endregion

        #region Navigation Properties

        #endregion

        #region Other Properties

        private void OnRodQuantityRecievedChanged()
        {
            _onSelect?.Invoke(null, false);
        }

        private void OnRodQuantityDamagedChanged()
        {
            // A comparison involving a null quantity is false, so no reset happens unless both
            // received and ordered have values. With ordered 5, received 8 and damaged 2, 8 > 7
            // resets damaged to 0. The nested call then checks 8 > 5 and assigns 0 again, which
            // equals the stored value and ends the chain.
            if (RodQuantityRecieved > ((RodQuantityDamaged ?? 0) + RodQuantityOrdered))
            {
                RodQuantityDamaged = 0;
            }

            // A null damaged quantity compares as false, so PoorQuality becomes false.
            PoorQuality = RodQuantityDamaged > 0 ? true : false;

            _onSelect?.Invoke(null, false);
        }

        private void OnRodDateReceivedChanged()
        {
            _onSelect?.Invoke(null, false);
        }

        private void OnRodQuantityDamagedRemarkChanged()
        {
            _onSelect?.Invoke(null, false);
        }

        #endregion

        #region Commands
        /// <summary>
        /// Gets the command to view attachment.
        /// </summary>
        public RelayCommand ViewAttachmentsCommand => _viewAttachmentsCommand ?? (_viewAttachmentsCommand = new RelayCommand(ViewAttachments, CanViewAttachments));

        public RelayCommand ViewSpareDetailCommand => _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));

        /// <summary>
        /// Grants part-detail rights when the module list contains one named "PlannedMaintenance".
        /// A cancelled request is swallowed and leaves the flag as it was, and RemoveIsBusy always
        /// balances AddIsBusy. Any other exception propagates after the finally block, so the
        /// property change and the command refresh below are then skipped.
        /// </summary>
        private async Task CheckPartDetailViewAccessAsync()
        {
            AddIsBusy();

            try
            {
                var moduleList = await VMService.ModuleService.GetModules();
                _hasPartDetailViewRights = moduleList != null && moduleList.Any(x => x.ModuleName == "PlannedMaintenance");
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            RaisePropertyChanged(() => HasPartDetailViewRights);
            // Re-queries the command states now that the rights flag may have changed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Attachments belong to a saved order line.
        /// </summary>
        private bool CanViewAttachments()
        {
            return !string.IsNullOrWhiteSpace(RodId);
        }

        /// <summary>
        /// The dialog's buttons depend on how much has arrived. With ordered 10 and received 10,
        /// delete is off and adding is hidden; with received 6, both are available. It shares the
        /// _attachments instance rather than a copy, and the line's RodId is sent as the source.
        /// </summary>
        private void ViewAttachments()
        {
            ViewDocumentsParameters param = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _attachments,
                HasDeleteButton = RodQuantityOrdered != RodQuantityRecieved,
                HideAddAttachmentsButton = RodQuantityOrdered == RodQuantityRecieved,
                AttachmentsParameters = GetAttachmentParameters(),
                HasPreloadedAttachments = HasPreloadedAttachments,
                ParentId = ID,
                SourceId = RodId
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, param);
        }

        /// <summary>
        /// Opens the spare editor with VesselId as the menu identifier and VivId as the spare; the
        /// two null arguments and the trailing true are passed as fixed values.
        /// </summary>
        private void ViewSpareDetail()
        {
            UserMenuItem userMenuItem = new UserMenuItem
            {
                Identifier = VesselId,
                UserMenuItemType = UserMenuItemType.AddEditSpares
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(this.NavigationContext, userMenuItem, VivId, null, null, true);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the collection only once, and assigns it through the Attachments property so
        /// that bindings are notified.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (_attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            }
        }
        /// <summary>
        /// Does nothing while Attachments is null; otherwise uploads under the current VesselId and
        /// RodId as warehouse-receive documents.
        /// </summary>
        public async Task UploadAttachments()
        {
            if (Attachments != null)
            {
                await Attachments.UploadAttachments(VesselId, RodId, DocumentCategory.WarehouseReceive, null);
            }
        }
        /// <summary>
        /// Gets the ccommon Attachment Parameter of the page
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            // IsFinalSave is always false here, and EtxId is a fixed identifier passed as given.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.WarehouseReceive,  //SubModule Id for warehouse receive
                VesselId = VesselId,
                SourceId = RodId,
                Category = DocumentCategory.WarehouseReceive,  //Document category id for warehouse receive.
                EtxId = "GLAS00000190"
            };
        }
        #endregion

        #region PRIVATE FUNCTIONS
        /// <summary>
        /// Each rule returns an empty string for valid input and an error message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => RodQuantityRecieved, ValidateReceivedQty);



            AddPropertyValidation(() => RodDateReceived, () =>
            {
                // A received date after the start of today is rejected, so a date-only value for
                // today passes.
                return !IsSelect ? string.Empty :
                    RodDateReceived == null ? "Received date cannot be blank." :
                    RodDateReceived > DateTime.Now.Date ? "Received date cannot be greater than current date." : string.Empty;
            });


            AddPropertyValidation(() => RodQuantityDamaged, () =>
            {
                // With received 4, damaged 5 fails, while damaged 4 passes. If either value is
                // null, the comparison is false and no error is reported.
                return !IsSelect ? string.Empty : RodQuantityDamaged > RodQuantityRecieved ? "Damaged quantity cannot be greater than received quantity." : string.Empty;
            });

            AddPropertyValidation(() => RodQuantityDamagedRemark, () =>
            {
                // A remark is required only for a selected line with a damaged count above zero.
                return IsSelect && RodQuantityDamaged != null && RodQuantityDamaged > 0 && string.IsNullOrWhiteSpace(RodQuantityDamagedRemark) ? "Remarks cannot be blank" : string.Empty;
            });
        }

        /// <summary>
        /// Checks run in order and the first failure wins, so a zero or blank entry is reported
        /// before any limit is checked.
        /// </summary>
        private string ValidateReceivedQty()
        {
            if (IsSelect)
            {
                //Validating received quantity of one line cant be zero or null.
                if ((RodQuantityRecieved ?? 0) == 0)
                {
                    return "Received quantity cannot be zero or blank.";
                }

                // The combined check applies only when something was received before. With ordered
                // 10, previously received 4 and received 7, 11 > 10 fails. With a null or zero
                // PrevRecQty, only the plain check below applies.
                if (PrevRecQty > 0 && (RodQuantityRecieved + PrevRecQty) > RodQuantityOrdered)
                {
                    return "Received quantity along with previously received quantity cannot be greater than order quantity.";
                }

                // A null ordered quantity makes this comparison false, so no limit error is
                // reported.
                if (RodQuantityRecieved > RodQuantityOrdered)
                {
                    return "Received quantity cannot be greater than order quantity.";
                }
            }

            return string.Empty;
        }
        #endregion

        #region "Cleanup"

        /// <summary>
        /// Unsubscribes to child view model events and calls cleanup helper.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the callback stops later property changes from reaching the listener.
            if (_onSelect != null)
            {
                _onSelect = null;
            }

            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }
            // Clearing the cached commands makes the lazy getters build new ones if they are read
            // again.
            _viewAttachmentsCommand = null;
            _viewSpareDetailCommand = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// This and the following plain properties raise PropertyChanged on every set, even when
        /// the value is unchanged, and do not touch the dirty state.
        /// </summary>
        public int? PrevRecQty
        {
            get { return _prevRecQty; }
            set
            {
                _prevRecQty = value;
                RaisePropertyChanged(() => PrevRecQty);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public bool HasPreloadedAttachments
        {
            get { return _hasPreloadedAttachments; }
            set
            {
                _hasPreloadedAttachments = value;
                RaisePropertyChanged(() => HasPreloadedAttachments);
            }
        }

        public bool HasDeleteButton
        {
            get { return _hasDeleteButton; }
            set
            {
                _hasDeleteButton = value;
                RaisePropertyChanged(() => HasDeleteButton);
            }
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// Gates every validation rule in CreateValidations; while it is false, all of them report
        /// no error.
        /// </summary>
        public bool IsSelect
        {
            get { return _isSelect; }
            set
            {
                _isSelect = value;
                RaisePropertyChanged(() => IsSelect);
            }
        }

        /// <summary>
        /// Derived from RodQuantityDamaged in OnRodQuantityDamagedChanged, but it can also be set
        /// independently.
        /// </summary>
        public bool PoorQuality
        {
            get { return _poorQuality; }
            set
            {
                _poorQuality = value;
                RaisePropertyChanged(() => PoorQuality);
            }
        }

        public bool HasPartDetailViewRights
        {
            get { return _hasPartDetailViewRights; }
            set
            {
                _hasPartDetailViewRights = value;
                RaisePropertyChanged(() => HasPartDetailViewRights);
            }
        }

        /// <summary>
        /// The spare can only be opened when the row has an inventory id.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            return !string.IsNullOrWhiteSpace(VivId);
        }

        public string RodQuantityDamagedRemark
        {
            get { return Entity == null ? default(string) : Entity.RodQuantityDamagedRemark; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodQuantityDamagedRemark, value))
                    {
                        Entity.RodQuantityDamagedRemark = value;
                        AddConditionalIsDirty();
                        // Only real changes reach the hook, and the hook only invokes _onSelect.
                        OnRodQuantityDamagedRemarkChanged();
                    }
                    RaisePropertyChanged(() => RodQuantityDamagedRemark);
                }
            }
        }

        public string VivId
        {
            get { return Entity == null ? default(string) : Entity.VivId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string RodId
        {
            get { return Entity == null ? default(string) : Entity.RodId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RodId, value))
                    {
                        Entity.RodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RodId);
                }
            }
        }
    }
}
