/*
 * Wraps one requisition order line detail entity for binding. Each public entity property reads
 * from and writes to Entity, marks the wrapper dirty only when the value really changes, and
 * raises a change notification whenever Entity exists. OnInitialised adds validation rules for
 * quantity, account code and required auxiliary codes, and creates the account lookup. The
 * lookup's selection callback sets AccId and then fetches the account's applicable auxiliaries.
 * Auxiliary codes live both in AuxiliaryDetail on the entity and in _accountEntity.Auxiliary,
 * which is handed to the auxiliary lookups; the selection handler and the header copy write a
 * chosen code to both. Spare part details, pending orders and attachments are loaded on demand,
 * kept, and released by Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedger;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityRequisitionOrderLineDetailViewModel : BaseEntityWrapper<EntityRequisitionOrderLineDetail>, IDragData
    {
        #region Public Properties

        /// <summary>
        /// Pass-through to Entity.EolId, and the pattern every entity-backed property below
        /// follows. The getter yields the type's empty value when there is no Entity. The setter
        /// does nothing at all without an Entity. With one, it writes and calls
        /// AddConditionalIsDirty only if Equals reports a difference. RaisePropertyChanged fires
        /// even when the value is unchanged, so bindings are refreshed on every assignment.
        /// </summary>
        public string EolId
        {
            get
            {
                return Entity == null ? null : Entity.EolId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EolId, value))
                    {
                        Entity.EolId = value;
                        // Dirty marking sits inside the inequality check, so reassigning the same
                        // id leaves the wrapper clean.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EolId);
                }
            }
        }

        public string EpiId
        {
            get
            {
                return Entity == null ? null : Entity.EpiId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpiId);
                }
            }
        }

        public string PartName
        {
            get
            {
                return Entity == null ? null : Entity.PartName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string PartNotes
        {
            get
            {
                return Entity == null ? null : Entity.PartNotes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartNotes, value))
                    {
                        Entity.PartNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartNotes);
                }
            }
        }

        public string MakerRefNumber
        {
            get
            {
                return Entity == null ? null : Entity.MakerRefNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerRefNumber, value))
                    {
                        Entity.MakerRefNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerRefNumber);
                }
            }
        }

        public string PlateSheetNumber
        {
            get
            {
                return Entity == null ? null : Entity.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get
            {
                return Entity == null ? null : Entity.DrawingPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string MunId
        {
            get
            {
                return Entity == null ? null : Entity.MunId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MunId, value))
                    {
                        Entity.MunId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MunId);
                }
            }
        }
        
        /// <summary>
        /// Reads as 0 rather than null when no Entity is attached, so a bound view shows zero
        /// before the line is loaded.
        /// </summary>
        public int RemainingOnBoard
        {
            get
            {
                return Entity == null ? 0 : Entity.RemainingOnBoard;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }

        /// <summary>
        /// Nullable, so an empty input stays null instead of becoming 0. The ReqestedQuantity
        /// validation rule turns that null into its own "cannot be blank" message, separate from
        /// the non-positive check.
        /// </summary>
        public int? ReqestedQuantity
        {
            get
            {
                // default(int?) is null, so a wrapper without an Entity reports a blank quantity
                // and fails validation rather than reading as zero.
                return Entity == null ? default(int?) : Entity.ReqestedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReqestedQuantity, value))
                    {
                        Entity.ReqestedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReqestedQuantity);
                }
            }
        }

        /// <summary>
        /// Without an Entity this reads false, indistinguishable from a line that is explicitly not
        /// hazardous.
        /// </summary>
        public bool IsHazardousMaterial
        {
            get
            {
                return Entity == null ? false : Entity.IsHazardousMaterial;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHazardousMaterial, value))
                    {
                        Entity.IsHazardousMaterial = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHazardousMaterial);
                }
            }
        }

        public bool IsCertificateRequired
        {
            get
            {
                return Entity == null ? false : Entity.IsCertificateRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCertificateRequired);
                }
            }
        }
        
        public int RecommendedQuantity
        {
            get
            {
                return Entity == null ? 0 : Entity.RecommendedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecommendedQuantity, value))
                    {
                        Entity.RecommendedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecommendedQuantity);
                }
            }
        }

        /// <summary>
        /// Stored like any other field. When a count is assigned that differs from the current one,
        /// the line is marked dirty like a user edit.
        /// </summary>
        public int MappedComponentCount
        {
            get
            {
                return Entity == null ? 0 : Entity.MappedComponentCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedComponentCount, value))
                    {
                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }

        public int PendingOrdersCount
        {
            get
            {
                return Entity == null ? 0 : Entity.PendingOrdersCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrdersCount, value))
                    {
                        Entity.PendingOrdersCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrdersCount);
                }
            }
        }

        /// <summary>
        /// Compared with object Equals, so a different instance with identical content counts as a
        /// change and marks the line dirty, unless the entity type overrides Equals.
        /// </summary>
        public EntityOrderLineEquipmentDetail EquipmentDetail
        {
            get
            {
                return Entity == null ? null : Entity.EquipmentDetail;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentDetail, value))
                    {
                        Entity.EquipmentDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentDetail);
                }
            }
        }

        /// <summary>
        /// Account id of the line. It is set from the account lookup's callback and read by
        /// GetAuxiliaryFlag, GetAuxiliaryDetails and the AccId validation rule.
        /// </summary>
        public string AccId
        {
            get
            {
                return Entity == null ? null : Entity.AccId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        /// <summary>
        /// Holds the line's auxiliary codes. OnInitialised creates one when missing and links it to
        /// _accountEntity. AccountingCompanySelectionChanged replaces it with a fresh object on
        /// every account change.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetail
        {
            get
            {
                return Entity == null ? null : Entity.AuxiliaryDetail;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxiliaryDetail, value))
                    {
                        Entity.AuxiliaryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryDetail);
                }
            }
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// Accounting company id sent with the pending-order and auxiliary requests and passed to
        /// the auxiliary lookups. It is null until assigned.
        /// </summary>
        private string _coyId = null;

        private EntityOrderLineEquipmentDetailViewModel _orderLineComponent = null;

        private EntitySparePartDetailViewModel _entityPartDetails = null;

        private SpecialisedObservableCollection<PendingEntityOrderSpareDetailViewModel> _pendingOrderList = null;

        /// <summary>
        /// Backing field for AccountCodeLookup. It is created in OnInitialised and cleaned up in
        /// Cleanup.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountCodeLookup = null;

        /// <summary>
        /// For Validation Rule
        /// </summary>
        private bool _validateAccId = false;

        /// <summary>
        /// Voucher account wrapper whose Auxiliary is the object the auxiliary lookups edit.
        /// ClearAuxiliaries and CheckAccountFlagCount work on this object, not on AuxiliaryDetail
        /// directly.
        /// </summary>
        private GeneralLedgerVoucherAccount _accountEntity = null;

        /// <summary>
        /// Applicable-auxiliary flags for the current account. CheckAccountFlagCount reads them to
        /// count how many aux codes apply.
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _accountFlag = null;

        private bool _isAuxCountUpdateOnAccountChange = false;

        /// <summary>
        /// Number of auxiliary types the current account requires. When above zero, the
        /// AuxiliaryCount validation rule checks the entered codes.
        /// </summary>
        private int _auxiliaryCount = 0;

        private AuxiliaryLookupsViewModel _auxiliaryLookups = null;

        private bool _isAuxiliaryVisible = false;

        /// <summary>
        /// Public delegate slot for a selection-change callback. Cleanup sets it to null so the
        /// owner is no longer referenced.
        /// </summary>
        public Action OnSelectionChanged = null;

        private string _eciId;

        private bool _isSelected;

        private string _sectionId;

        private string _ettId;

        private bool _isDiscontinued;

        private decimal _unitCost;

        private List<decimal> _supplierUnitCosts;

        /// <summary>
        /// for UI Purpose
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;

        #endregion

        #region Command Properties
        
        /// <summary>
        /// Each command below is created on first read of its property and reused afterwards; the
        /// ??= pattern keeps one instance per wrapper.
        /// </summary>
        private RelayCommand<string> _getSparePartDetailCommand;

        /// <summary>
        /// Takes the spare part id as parameter. Blank ids are ignored by GetSparePartDetail.
        /// </summary>
        public RelayCommand<string> GetSparePartDetailCommand
        {
            get
            {
                return _getSparePartDetailCommand ??
                         (_getSparePartDetailCommand = new RelayCommand<string>(GetSparePartDetail));
            }

        }

        private RelayCommand<string> _getPendingOrderDetailCommand;

        /// <summary>
        /// Takes the spare part id and starts GetPendingOrderDetailAsync without awaiting it.
        /// </summary>
        public RelayCommand<string> GetPendingOrderDetailCommand
        {
            get
            {
                return _getPendingOrderDetailCommand ??
                         (_getPendingOrderDetailCommand = new RelayCommand<string>(GenPendingOrders));
            }

        }

        private RelayCommand _getAuxiliariesCommand;

        public RelayCommand GetAuxiliariesCommand
        {
            get
            {
                return _getAuxiliariesCommand ??
                         (_getAuxiliariesCommand = new RelayCommand(GetAuxiliaryDetails));
            }

        }

        private RelayCommand _viewAttachmentCommand;

        public RelayCommand ViewAttachmentCommand
        {
            get
            {
                return _viewAttachmentCommand ??
                         (_viewAttachmentCommand = new RelayCommand(ViewAttachment));
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// The order of steps matters. Validation rules are registered first. The account lookup
        /// gets AccountingCompanySelectionChanged as its selection callback. AuxiliaryDetail is
        /// guaranteed to exist before _accountEntity wraps that same instance, so lookups editing
        /// _accountEntity.Auxiliary change the line's own detail.
        /// </summary>
        private void OnInitialised()
        {
            AddValidationRules();

            AccountCodeLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountingCompanySelectionChanged, "CreateRequisitionOrderLine");

            // The AuxiliaryDetail setter only writes when Entity is present. Without an Entity,
            // the property stays null and _accountEntity.Auxiliary ends up null as well.
            if (AuxiliaryDetail == null)
            {
                AuxiliaryDetail = new AuxiliaryDetail();
            }

            _accountEntity = new GeneralLedgerVoucherAccount()
            {
                Auxiliary = AuxiliaryDetail
            };
        }

        /// <summary>
        /// True only for two or more cost entries. A null list, an empty list or a single entry all
        /// give false.
        /// </summary>
        public bool IsMultipleSupplierUnitCosts
        {
            get
            {
                return SupplierUnitCosts != null && SupplierUnitCosts.Count > 1;
            }
        }

        /// <summary>
        /// Callback from the account lookup, run as async void, so exceptions other than those
        /// handled in GetAuxiliaryFlag are not returned to the lookup. A non-null account sets
        /// AccId first, because GetAuxiliaryFlag reads AccId to build its request. A null selection
        /// clears both AccId and AccountFlag without contacting the service.
        /// </summary>
        private async void AccountingCompanySelectionChanged(ChartAccountDetailResponseViewModel selectedAccount)
        {
            // When Account is changed, clear aux values
            AuxiliaryDetail = new AuxiliaryDetail();

            if (selectedAccount != null)
            {
                AccId = selectedAccount.AccountId;

                await GetAuxiliaryFlag();
            }
            else
            {
                AccId = null;
                AccountFlag = null;
            }
        }

        /// <summary>
        /// Each rule returns an error string, or null when valid, and is keyed by the property name
        /// it belongs to.
        /// </summary>
        private void AddValidationRules()
        {
            // Example: null gives the blank message, 0 or -2 give the greater-than-zero message,
            // and 5 passes.
            ValidationRules.Add(GetPropertyName(() => ReqestedQuantity), () =>
            {
                if (!ReqestedQuantity.HasValue)
                {
                    return "Requested quantity cannot be blank.";
                }
                else if (ReqestedQuantity <= 0)
                {
                    return "Quantity requested should be greater than zero.";
                }

                return null;
            });

            // Only enforced while ValidateAccId is true, so a blank or whitespace account passes
            // until the owner switches the check on.
            ValidationRules.Add(GetPropertyName(() => AccId), () =>
            {
                if (string.IsNullOrWhiteSpace(AccId) && ValidateAccId)
                {
                    return "Account code cannot be blank.";
                }

                return null;
            });

            // With a count of 0 the rule always passes. With a count above 0, CheckAccountAux
            // decides, and it only fails while the auxiliary panel is visible and lookups exist.
            ValidationRules.Add(GetPropertyName(() => AuxiliaryCount), () =>
            {
                if (AuxiliaryCount > 0)
                {
                    if (!CheckAccountAux())
                    {
                        return "AUX code cannot be blank.";
                    }
                }

                return null;
            });
        }

        /// <summary>
        /// Get Accounting Company Spare Part Detail
        /// </summary>
        private async Task GetPartDetailAsync(string selectedPartId)
        {
            //if no part details fetch part details again.
            if (_entityPartDetails == null)
            {
                EntitySparePartDetail entityPartDetail = null;

                // A new token is created for this request and handed to the service call. A
                // cancellation thrown by that call is swallowed below.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Busy is added before the try and removed in finally, so the busy counter stays
                // balanced even when the call throws.
                AddIsBusy();
                try
                {
                    entityPartDetail = await VMService.DataService.PurchasingDataserviceAPI.GetEntitySparePartDetail(selectedPartId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // After a cancellation or a null reply, an empty part view model is still stored.
                // That also satisfies the cache check, so the part is not fetched again.
                if (entityPartDetail != null)
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(entityPartDetail, NavigationContext);
                }
                else
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(NavigationContext);
                }

            }
        }

        /// <summary>
        /// Loads the pending orders of the selected part.
        /// </summary>
        private void GenPendingOrders(string selectedPartId)
        {
            var task = GetPendingOrderDetailAsync(selectedPartId);
        }

        /// <summary>
        /// Get pending orders of the spare part for the accounting company
        /// </summary>
        private async Task GetPendingOrderDetailAsync(string selectedPartId)
        {
            //if no pending orders fetch them.
            if (_pendingOrderList == null)
            {
                PendingOrderList = new SpecialisedObservableCollection<PendingEntityOrderSpareDetailViewModel>(NavigationContext);

                List<PendingEntityOrderSpareDetail> pendingOrders = null;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    // Looks orders up by accounting company and spare part id. The company comes
                    // from _coyId, not from the part.
                    pendingOrders = await VMService.DataService.PurchasingDataserviceAPI.GetPendingOrdersUsingCoyAndEpiId(new GetPendingOrdersUsingCoyAndEpiIdRequest()
                    {
                        AccountingCompanyId = _coyId,
                        EpiId = selectedPartId
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null reply, an empty reply or a cancellation all leave PendingOrderList as an
                // empty collection.
                if(pendingOrders != null && pendingOrders.Any())
                {
                    // Every wrapped order is tagged with the same _coyId used in the request.
                    PendingOrderList.AddRange(pendingOrders.Select(x => new PendingEntityOrderSpareDetailViewModel(x, NavigationContext, false) { CoyId = _coyId }).ToList());
                }

            }
        }

        /// <summary>
        /// Callback from AuxiliaryLookupsViewModel. A non-null selection writes its ShortCode into
        /// the field matching its AuxType, in both AuxiliaryDetail and the lookups' own account
        /// auxiliary. A null selection rebuilds every code in AuxiliaryDetail from whatever each
        /// lookup currently has selected.
        /// </summary>
        private void OnChangeOfAuxiliarySelectedItem(Auxiliary auxType, AuxiliaryListLookupWrapper selectedAux)
        {
            if (selectedAux != null)
            {
                // Types without a case here leave both targets untouched. This branch reads
                // AuxiliaryLookups without a null check.
                switch (selectedAux.AuxType)
                {
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.EntityVessel:
                        AuxiliaryDetail.EntityVesselId = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Department:
                        AuxiliaryDetail.DepartmentId = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Employee:
                        AuxiliaryDetail.EmployeeId = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Project:
                        AuxiliaryDetail.ProjectId = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Group:
                        AuxiliaryDetail.GroupId = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Expense:
                        AuxiliaryDetail.ExpenseId = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux7:
                        AuxiliaryDetail.Aux7Id = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.NationalityId = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux8:
                        AuxiliaryDetail.Aux8Id = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux9:
                        AuxiliaryDetail.Aux9Id = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Hfmc1:
                        AuxiliaryDetail.Hfmc1ShortCode = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Hfmc3:
                        AuxiliaryDetail.Hfmc3ShortCode = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = selectedAux.Entity.ShortCode;
                        break;
                }
            }
            else
            {
                // Each of these lines yields null when the lookups, that lookup or its selection
                // is missing. For example, with only DepartmentLookup selected, every field but
                // DepartmentId becomes null.
                AuxiliaryDetail.EntityVesselId = AuxiliaryLookups != null && AuxiliaryLookups.EntityVesselLookup != null && AuxiliaryLookups.EntityVesselLookup.SelectedItem != null ? AuxiliaryLookups.EntityVesselLookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.DepartmentId = AuxiliaryLookups != null && AuxiliaryLookups.DepartmentLookup != null && AuxiliaryLookups.DepartmentLookup.SelectedItem != null ? AuxiliaryLookups.DepartmentLookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.EmployeeId = AuxiliaryLookups != null && AuxiliaryLookups.EmployeeLookup != null && AuxiliaryLookups.EmployeeLookup.SelectedItem != null ? AuxiliaryLookups.EmployeeLookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.ProjectId = AuxiliaryLookups != null && AuxiliaryLookups.ProjectLookup != null && AuxiliaryLookups.ProjectLookup.SelectedItem != null ? AuxiliaryLookups.ProjectLookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.GroupId = AuxiliaryLookups != null && AuxiliaryLookups.GroupLookup != null && AuxiliaryLookups.GroupLookup.SelectedItem != null ? AuxiliaryLookups.GroupLookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.ExpenseId = AuxiliaryLookups != null && AuxiliaryLookups.ExpenseLookup != null && AuxiliaryLookups.ExpenseLookup.SelectedItem != null ? AuxiliaryLookups.ExpenseLookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.Aux7Id = AuxiliaryLookups != null && AuxiliaryLookups.Aux7Lookup != null && AuxiliaryLookups.Aux7Lookup.SelectedItem != null ? AuxiliaryLookups.Aux7Lookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.Aux8Id = AuxiliaryLookups != null && AuxiliaryLookups.Aux8Lookup != null && AuxiliaryLookups.Aux8Lookup.SelectedItem != null ? AuxiliaryLookups.Aux8Lookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.Aux9Id = AuxiliaryLookups != null && AuxiliaryLookups.Aux9Lookup != null && AuxiliaryLookups.Aux9Lookup.SelectedItem != null ? AuxiliaryLookups.Aux9Lookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.Hfmc1ShortCode = AuxiliaryLookups != null && AuxiliaryLookups.Hfmc1Lookup != null && AuxiliaryLookups.Hfmc1Lookup.SelectedItem != null ? AuxiliaryLookups.Hfmc1Lookup.SelectedItem.Entity.ShortCode : null;
                AuxiliaryDetail.Hfmc3ShortCode = AuxiliaryLookups != null && AuxiliaryLookups.Hfmc3Lookup != null && AuxiliaryLookups.Hfmc3Lookup.SelectedItem != null ? AuxiliaryLookups.Hfmc3Lookup.SelectedItem.Entity.ShortCode : null;
            }
        }

        /// <summary>
        /// Get the Applicable Aux on Account Change
        /// </summary>
        public async Task GetAuxiliaryFlag(bool isClear = true)
        {
            try
            {
                if (isClear)
                {
                    ClearAuxiliaries();
                }

                // A blank AccId skips the request and keeps the previous AccountFlag. Callers that
                // clear the account, as AccountingCompanySelectionChanged does, set AccountFlag to
                // null themselves.
                if (!string.IsNullOrWhiteSpace(AccId)) // if Account is selected
                {
                    AddIsBusy();
                    var auxRequest = new AuxiliarySearchRequest();
                    auxRequest.AccountId = AccId;
                    auxRequest.AccountingCompanyId = _coyId;

                    var accountFlagEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest);
                    // Replaces AccountFlag with a new view model. The previous instance is dropped
                    // without Cleanup here.
                    AccountFlag = new ApplicableAccountAuxiliariesViewModel(accountFlagEntity, NavigationContext, false);
                }
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();

            if (AuxiliaryLookups != null)
            {
                // Runs after the flag fetch, so the lookups reload against the account that has
                // just been resolved.
                await AuxiliaryLookups.GetAuxiliaries();
            }
        }

        /// <summary>
        /// Nulls every id and name pair on _accountEntity.Auxiliary, including fields with no
        /// counterpart in the selection handler. It does nothing if _accountEntity or its Auxiliary
        /// is null. While that Auxiliary is the instance OnInitialised took from AuxiliaryDetail,
        /// the line's own codes are cleared too.
        /// </summary>
        public void ClearAuxiliaries()
        {
            if (_accountEntity != null && _accountEntity.Auxiliary != null)
            {
                _accountEntity.Auxiliary.SeasonalId = null;
                _accountEntity.Auxiliary.SeasonalDescription = null;
                _accountEntity.Auxiliary.NationalityId = null;
                _accountEntity.Auxiliary.NationalityDescription = null;
                _accountEntity.Auxiliary.VesselManagementId = null;
                _accountEntity.Auxiliary.VesselName = null;
                _accountEntity.Auxiliary.CrewRankId = null;
                _accountEntity.Auxiliary.CrewRankDescription = null;
                _accountEntity.Auxiliary.General1Id = null;
                _accountEntity.Auxiliary.General1Description = null;
                _accountEntity.Auxiliary.General3Id = null;
                _accountEntity.Auxiliary.General3Description = null;
                _accountEntity.Auxiliary.EntityVesselId = null;
                _accountEntity.Auxiliary.EntityVesselName = null;
                _accountEntity.Auxiliary.DepartmentId = null;
                _accountEntity.Auxiliary.DepartmentName = null;
                _accountEntity.Auxiliary.EmployeeId = null;
                _accountEntity.Auxiliary.EmployeeName = null;
                _accountEntity.Auxiliary.ProjectId = null;
                _accountEntity.Auxiliary.ProjectName = null;
                _accountEntity.Auxiliary.GroupId = null;
                _accountEntity.Auxiliary.GroupName = null;
                _accountEntity.Auxiliary.ExpenseId = null;
                _accountEntity.Auxiliary.ExpenseName = null;
                _accountEntity.Auxiliary.Aux7Id = null;
                _accountEntity.Auxiliary.Aux7Name = null;
                _accountEntity.Auxiliary.Aux8Id = null;
                _accountEntity.Auxiliary.Aux8Name = null;
                _accountEntity.Auxiliary.Aux9Id = null;
                _accountEntity.Auxiliary.Aux9Name = null;
                _accountEntity.Auxiliary.Hfmc1ShortCode = null;
                _accountEntity.Auxiliary.Hfmc1Name = null;
                _accountEntity.Auxiliary.Hfmc3ShortCode = null;
                _accountEntity.Auxiliary.Hfmc3Name = null;
            }
        }

        /// <summary>
        /// Recounts applicable auxiliaries from AccountFlag and sets IsAuxiliaryVisible from the
        /// result. Vessel and group also receive default ids from the flags when still empty.
        /// Example: Vessel and Group true, all else false, gives a count of 2 and a visible panel;
        /// a null AccountFlag gives 0 and hides it.
        /// </summary>
        private void CheckAccountFlagCount()
        {
            // Written to the field, not the property, so only the explicit RaisePropertyChanged
            // below notifies listeners.
            _auxiliaryCount = 0;
            if (AccountFlag != null)
            {
                if (AccountFlag.Vessel == true)
                {
                    // A vessel code already entered is kept; only a null or whitespace id takes
                    // the account's default VesselId.
                    if (_accountEntity != null && _accountEntity.Auxiliary != null && string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.EntityVesselId))
                    {
                        _accountEntity.Auxiliary.EntityVesselId = AccountFlag.VesselId;
                    }

                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Department == true)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Employee == true)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Project == true)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Group == true)
                {
                    // Same rule as vessel: the account's AuxGroupId only fills an empty group id.
                    if (_accountEntity != null && _accountEntity.Auxiliary != null && string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.GroupId))
                    {
                        _accountEntity.Auxiliary.GroupId = AccountFlag.AuxGroupId;
                    }

                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Expense == true)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Aux7 == true)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Aux8 == true)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Aux9 == true)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Hfmc1 == true)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountFlag.Hfmc3 == true)
                {
                    _auxiliaryCount += 1;
                }
            }

            // Notify auxiliary count
            RaisePropertyChanged(() => AuxiliaryCount);

            IsAuxiliaryVisible = _auxiliaryCount > 0;
        }

        /// <summary>
        /// Handler for GetAuxiliariesCommand. It reloads lookup data only when an account is set,
        /// _accountEntity exists, at least one auxiliary applies and the lookups exist; otherwise
        /// it does nothing.
        /// </summary>
        private async void GetAuxiliaryDetails()
        {
            if (!string.IsNullOrWhiteSpace(AccId) && _accountEntity != null && AuxiliaryCount > 0 && _auxiliaryLookups != null)
            {
                await _auxiliaryLookups.GetAuxiliaries();
            }
        }

        /// <summary>
        /// Delegates to the lookups. It is a no-op before AuxiliaryLookups has been created.
        /// </summary>
        public void RestoreAuxiliary()
        {
            if (_auxiliaryLookups != null)
            {
                _auxiliaryLookups.RestoreAuxiliary();
            }
        }

        /// <summary>
        /// Copies the requisition header's auxiliary codes onto this line. Codes are cleared first.
        /// Each non-blank header code is written to both _accountEntity.Auxiliary and
        /// AuxiliaryDetail, and blank header codes leave AuxiliaryDetail's existing value. As async
        /// void, the caller cannot await the lookup reload.
        /// </summary>
        public async void SetAuxiliaryDetailsFromHeader(CreateEntityRequisitionDetailViewModel headerAux)
        {
            if (_accountEntity != null)
            {
                ClearAuxiliaries();

                // From here _accountEntity.Auxiliary is a new object, so each code below is
                // written to both targets separately.
                _accountEntity.Auxiliary = new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail();

                if (!string.IsNullOrWhiteSpace(headerAux.EntityVesselShortCode))
                {
                    _accountEntity.Auxiliary.EntityVesselId = headerAux.EntityVesselShortCode;
                    AuxiliaryDetail.EntityVesselId = headerAux.EntityVesselShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.DepartmentShortCode))
                {
                    _accountEntity.Auxiliary.DepartmentId = headerAux.DepartmentShortCode;
                    AuxiliaryDetail.DepartmentId = headerAux.DepartmentShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.EmployeeShortCode))
                {
                    _accountEntity.Auxiliary.EmployeeId = headerAux.EmployeeShortCode;
                    AuxiliaryDetail.EmployeeId = headerAux.EmployeeShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.ProjectAuxShortCode))
                {
                    _accountEntity.Auxiliary.ProjectId = headerAux.ProjectAuxShortCode;
                    AuxiliaryDetail.ProjectId = headerAux.ProjectAuxShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.GroupShortCode))
                {
                    _accountEntity.Auxiliary.GroupId = headerAux.GroupShortCode;
                    AuxiliaryDetail.GroupId = headerAux.GroupShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.ExpenseShortCode))
                {
                    _accountEntity.Auxiliary.ExpenseId = headerAux.ExpenseShortCode;
                    AuxiliaryDetail.ExpenseId = headerAux.ExpenseShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.Aux7ShortCode))
                {
                    _accountEntity.Auxiliary.Aux7Id = headerAux.Aux7ShortCode;
                    AuxiliaryDetail.Aux7Id = headerAux.Aux7ShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.Aux8ShortCode))
                {
                    _accountEntity.Auxiliary.Aux8Id = headerAux.Aux8ShortCode;
                    AuxiliaryDetail.Aux8Id = headerAux.Aux8ShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.Aux9ShortCode))
                {
                    _accountEntity.Auxiliary.Aux9Id = headerAux.Aux9ShortCode;
                    AuxiliaryDetail.Aux9Id = headerAux.Aux9ShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.HfmC1ShortCode))
                {
                    _accountEntity.Auxiliary.Hfmc1ShortCode = headerAux.HfmC1ShortCode;
                    AuxiliaryDetail.Hfmc1ShortCode = headerAux.HfmC1ShortCode;
                }
                if (!string.IsNullOrWhiteSpace(headerAux.HfmC3ShortCode))
                {
                    _accountEntity.Auxiliary.Hfmc3ShortCode = headerAux.HfmC3ShortCode;
                    AuxiliaryDetail.Hfmc3ShortCode = headerAux.HfmC3ShortCode;
                }

                // The old lookups are cleaned up but remain assigned. They are replaced only in
                // the branch with header flags; otherwise GetAuxiliaryFlag reloads them.
                if (AuxiliaryLookups != null)
                {
                    AuxiliaryLookups.Cleanup();
                }

                //Do not fetch Flag here instead use that of header
                if (headerAux.ApplicableAuxFlags != null)
                {
                    // Reuses the header's applicable-aux flags instead of asking the service, so
                    // every line follows the header's account rules.
                    AccountFlag = new ApplicableAccountAuxiliariesViewModel(headerAux.ApplicableAuxFlags, NavigationContext);
                    // _accountFlag is read after the AccountFlag setter above, so the lookups
                    // receive the flags just built.
                    AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId, _accountEntity, _accountFlag, NavigationContext,
                        OnChangeOfAuxiliarySelectedItem, "Aux Codes", false);
                    await AuxiliaryLookups.GetAuxiliaries();
                }
                else
                {
                    // No header flags: fall back to fetching them for AccId, with isClear false so
                    // the header codes just copied survive.
                    await GetAuxiliaryFlag(false);
                }
            }
        }

        /// <summary>
        /// Returns false at the first auxiliary type the lookups mark as required whose code in
        /// AuxiliaryDetail is blank, or whose AuxiliaryDetail is null. It returns true when the
        /// panel is hidden, no lookups exist or every required code is filled. Example: Department
        /// required and DepartmentId whitespace gives false.
        /// </summary>
        private bool CheckAccountAux()
        {
            if (IsAuxiliaryVisible && AuxiliaryLookups != null)
            {
                if (AuxiliaryLookups.IsAuxiliaryAux7Required && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux7Id)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryAux8Required && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux8Id)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryAux9Required && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux9Id)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryHfmc1Required && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc1ShortCode)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryHfmc3Required && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc3ShortCode)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryDepartmentRequired && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.DepartmentId)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryEmployeeRequired && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.EmployeeId)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryEntityVesselRequired && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.EntityVesselId)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryExpenseRequired && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.ExpenseId)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryGroupRequired && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.GroupId)))
                {
                    return false;
                }
                if (AuxiliaryLookups.IsAuxiliaryProjectRequired && (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.ProjectId)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the Attachments collection for this line's EciId. The collection uses the entity
        /// requisition sub-module and the technical category, and allows one uploaded file. Until
        /// this runs, Attachments is null and ViewAttachment does nothing. Calling it again
        /// replaces the collection without cleaning the previous one.
        /// </summary>
        public void CalculateUnitCosts()
        {
            Attachments = new DocumentDetailCollectionViewModel(NavigationContext,
                new AttachmentParameters()
                {
                    SourceId = EciId,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.EntityRequisition,
                    Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.Technical,
                    MaxUploadFileCount = 1,
                    EtxId = "GLAS00000170"
                });
        }

        /// <summary>
        /// An empty collection is loaded first, and AttachmentLoaded opens the first file when
        /// loading finishes. A loaded collection opens its first file at once.
        /// </summary>
        private void ViewAttachment()
        {
            if (Attachments != null)
            {
                if (!Attachments.Any())
                {
                    // Balanced by RemoveIsBusy in AttachmentLoaded, so the busy state lasts until
                    // the refresh callback runs.
                    AddIsBusy();

                    Attachments.Refresh();
                    Attachments.OnRefreshComplete = AttachmentLoaded;
                }
                else
                {
                    Attachments.FirstOrDefault().ViewFile();
                }
            }
        }

        /// <summary>
        /// Refresh-complete callback. The type pattern skips viewing when the collection is still
        /// empty or its first item is not a DocumentDetailViewModel. Busy is removed in either
        /// case.
        /// </summary>
        private void AttachmentLoaded()
        {
            if (Attachments != null && Attachments.FirstOrDefault() is DocumentDetailViewModel _attachment)
            {
                _attachment.ViewFile();
            }
            RemoveIsBusy();
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Releases each child view model that has its own Cleanup and drops the references. Cached
        /// parts, orders and attachments will therefore be fetched again if the wrapper is reused.
        /// base.Cleanup runs last, after this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            if(_entityPartDetails != null)
            {
                _entityPartDetails.Cleanup();
                _entityPartDetails = null;
            }

            if (_pendingOrderList != null)
            {
                _pendingOrderList.Cleanup();
                _pendingOrderList = null;
            }

            _getSparePartDetailCommand = null;
            _getPendingOrderDetailCommand = null;

            if (_accountCodeLookup != null)
            {
                _accountCodeLookup.Cleanup();
                _accountCodeLookup = null;
            }

            if (_accountFlag != null)
            {
                _accountFlag.Cleanup();
                _accountFlag = null;
            }

            if (_auxiliaryLookups != null)
            {
                _auxiliaryLookups.Cleanup();
                _auxiliaryLookups = null;
            }


            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }
            // Clearing the delegate and the voucher account removes references to the owner and to
            // the shared auxiliary object.
            OnSelectionChanged = null;
            _accountEntity = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Set by GetPartDetailAsync. A non-null value is what makes later part requests return
        /// early.
        /// </summary>
        public EntitySparePartDetailViewModel EntityPartDetails
        {
            get { return _entityPartDetails; }
            set
            {
                _entityPartDetails = value;
                RaisePropertyChanged(() => EntityPartDetails);
            }
        }

        /// <summary>
        /// Set by GetPendingOrderDetailAsync before its fetch. A non-null value blocks repeat
        /// loads.
        /// </summary>
        public SpecialisedObservableCollection<PendingEntityOrderSpareDetailViewModel> PendingOrderList
        {
            get { return _pendingOrderList; }
            set
            {
                _pendingOrderList = value;
                RaisePropertyChanged(() => PendingOrderList);
            }
        }

        public ChartDetailAccountLookupControlViewModel AccountCodeLookup
        {
            get { return _accountCodeLookup; }
            set
            {
                _accountCodeLookup = value;
                RaisePropertyChanged(() => AccountCodeLookup);
            }
        }

        /// <summary>
        /// Switch for the AccId validation rule. While false, a blank account code is accepted.
        /// </summary>
        public bool ValidateAccId
        {
            get { return _validateAccId; }
            set
            {
                _validateAccId = value;
                RaisePropertyChanged(() => ValidateAccId);
            }
        }

        public ApplicableAccountAuxiliariesViewModel AccountFlag
        {
            get { return _accountFlag; }
            set
            {
                _accountFlag = value;
                RaisePropertyChanged(() => AccountFlag);
            }
        }

        /// <summary>
        /// Raising AuxiliaryCount here also names the property the auxiliary validation rule is
        /// registered under.
        /// </summary>
        public int AuxiliaryCount
        {
            get { return _auxiliaryCount; }
            set
            {
                _auxiliaryCount = value;
                RaisePropertyChanged(() => AuxiliaryCount);
            }
        }

        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get { return _auxiliaryLookups; }
            set
            {
                _auxiliaryLookups = value;
                RaisePropertyChanged(() => AuxiliaryLookups);
            }
        }

        public bool IsAuxiliaryVisible
        {
            get { return _isAuxiliaryVisible; }
            set
            {
                _isAuxiliaryVisible = value;
                RaisePropertyChanged(() => IsAuxiliaryVisible);
            }
        }

        /// <summary>
        /// Source id used when CalculateUnitCosts builds the attachment collection.
        /// </summary>
        public string EciId
        {
            get { return _eciId; }
            set
            {
                _eciId = value;
                RaisePropertyChanged(() => EciId);
            }
        }

        public List<decimal> SupplierUnitCosts
        {
            get { return _supplierUnitCosts; }
            set
            {
                _supplierUnitCosts = value;
                RaisePropertyChanged(() => SupplierUnitCosts);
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
        /// Entity-backed like the properties at the top, compared with object.Equals and marked
        /// dirty only on a real change.
        /// </summary>
        public string Auxiliary
        {
            get { return Entity != null ? Entity.Auxiliary : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Auxiliary, value))
                    {
                        Entity.Auxiliary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Auxiliary);
                }
            }
        }

        /// <summary>
        /// Blank ids are ignored. The load is not awaited; the part arrives through the
        /// EntityPartDetails change notification.
        /// </summary>
        private void GetSparePartDetail(string selectedPartId)
        {
            if (!string.IsNullOrWhiteSpace(selectedPartId))
            {
                Task dummyFuncAsync = GetPartDetailAsync(selectedPartId);
            }
        }
    }
}
