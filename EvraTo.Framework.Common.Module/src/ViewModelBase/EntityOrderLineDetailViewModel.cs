/*
 * Wraps one purchasing order line (EntityOrderLineDetail) as an editable view model that sends
 * change notifications: each entity-backed property reads from Entity and, on a real change,
 * writes back and calls AddConditionalIsDirty. Construction runs OnInitialised first (validation
 * rules, enable flags and a fire-and-forget load of the line's stored auxiliaries), then the
 * extended constructor stores chart header, company and order type before building the account
 * lookup that reads them. Picking an account flows through AccountCode_SelectionChanged into
 * GetAuxiliaryFlag, which clears auxiliary codes, fetches the account's applicable auxiliaries and
 * reloads AuxiliaryLookups. SetAuxiliaryDetailsFromHeader seeds codes from a header and rebuilds
 * those lookups, whose selections come back through OnChangeOfAuxiliarySelectedItem. IsAuxLoading
 * is shared state across these steps, and GetPartDetailAsync and ShowAuxDetails both release and
 * recreate the base class's current cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Purchasing;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.DataServices;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityOrderLineDetailViewModel : BaseEntityWrapper<EntityOrderLineDetail>
    {
        #region Readonly Fields

        /// <summary>
        /// Component passed to the extended constructor; it stays null when only the three-argument
        /// constructor is used.
        /// </summary>
        private readonly EntityOrderLineEquipmentDetailViewModel _orderLineComponent;

        #endregion

        #region Backing Variables

        /// <summary>
        /// Computed once in OnInitialised as the inverse of IsCertificateReceived; after that it
        /// changes only through the IsCertificateRequiredEnabled setter.
        /// </summary>
        private bool _isCertificateRequiredEnabled;
        /// <summary>
        /// Computed once in OnInitialised as the inverse of IsHazardousMaterial; the
        /// IsHazardousMaterial setter does not update it.
        /// </summary>
        private bool _isDangerousGoodsEnabled;
        /// <summary>
        /// Filled by GetPartDetailAsync; once it is non-null, further part requests return without
        /// calling the service until Cleanup resets it to null.
        /// </summary>
        private EntitySparePartDetailViewModel _entityPartDetails;

        /// <summary>
        /// Account picker built in InitialiseAccountCodeLookup; its selection callback is
        /// AccountCode_SelectionChanged.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountLookupControl;
        /// <summary>
        /// Chart header id, used as ChartHeaderId in the account lookup filter, so it must be
        /// stored before InitialiseAccountCodeLookup runs.
        /// </summary>
        private string _chhId;

        /// <summary>
        /// Voucher-account holder whose Auxiliary is handed to AuxiliaryLookupsViewModel; the
        /// constructor points it at the line's AuxiliaryDetail and SetAuxiliaryDetailsFromHeader
        /// gives it a fresh one.
        /// </summary>
        private GeneralLedgerVoucherAccount _accountEntity;
        /// <summary>
        /// Applicable auxiliaries of the selected account, wrapped by GetAuxiliaryFlag and set to
        /// null when the account selection is cleared.
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _accountFlag;
        private bool _isAuxCountUpdateOnAccountChange;
        /// <summary>
        /// Number of auxiliary kinds the account enables, as computed by CheckAccountFlagCount; a
        /// value above zero switches on the AUX code validation.
        /// </summary>
        private int _auxiliaryCount;
        /// <summary>
        /// Lookup set for the auxiliary codes, rebuilt by SetAuxiliaryDetailsFromHeader; its
        /// selections are reported to OnChangeOfAuxiliarySelectedItem.
        /// </summary>
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        private bool _isAuxiliaryVisible;
        /// <summary>
        /// Accounting company id; GetAuxiliaryFlag queries the service only when both this and
        /// AccId are non-blank.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// Auxiliary entries stored for this order line, fetched by ShowAuxDetails using the line's
        /// EolId.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        /// <summary>
        /// Count of AuxiliaryList as last loaded; it keeps its earlier value when a load returns
        /// null or is cancelled.
        /// </summary>
        private int _auxReadCount;
        /// <summary>
        /// True from the extended constructor until GetAuxiliaryFlag reloads the lookups; while
        /// set, ClearAuxiliaries keeps the current AuxiliaryDetail and lookup selections do not
        /// mark the line dirty.
        /// </summary>
        private bool _isAuxLoading;
        /// <summary>
        /// Number of GRNI vouchers on the entity at construction, 0 when that list is null.
        /// </summary>
        private int _gRNIVouchersCount;
        /// <summary>
        /// Order type handed to SetAccountLookupFilter when the account lookup is built.
        /// </summary>
        public string _orderType;

        #endregion

        #region Command Declerations

        /// <summary>
        /// Command fields are created on first read through the ?? pattern in the Command
        /// Definitions region and set back to null in Cleanup.
        /// </summary>
        private RelayCommand<string> _getSparePartDetailCommand;
        private RelayCommand _getAuxiliariesCommand;
        private RelayCommand<EntityOrderLineDetailViewModel> _showAuxDetailCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows this pattern: the getter returns the type's
        /// default while Entity is null, the setter does nothing without an Entity, writes and
        /// calls AddConditionalIsDirty only when the value differs, and raises its change
        /// notification even when the value is equal. ShowAuxDetails sends this id to the service.
        /// </summary>
        public string EolId
        {
            get { return Entity == null ? null : Entity.EolId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EolId, value))
                    {
                        Entity.EolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EolId);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no Entity, so a missing entity and line number 0 look the same
        /// here.
        /// </summary>
        public int LineNumber
        {
            get { return Entity == null ? 0 : Entity.LineNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineNumber, value))
                    {
                        Entity.LineNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineNumber);
                }
            }
        }

        /// <summary>
        /// Setting the same id again does not touch the entity or dirtiness; it only re-raises the
        /// notification.
        /// </summary>
        public string EpiId
        {
            get { return Entity == null ? null : Entity.EpiId; }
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

        /// <summary>
        /// String comparison uses Equals, so null and an empty string count as different values and
        /// switching between them marks the line dirty.
        /// </summary>
        public string PartName
        {
            get { return Entity == null ? null : Entity.PartName; }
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

        /// <summary>
        /// Same pattern as PartName; the notes are written straight through to the entity.
        /// </summary>
        public string PartNotes
        {
            get { return Entity == null ? null : Entity.PartNotes; }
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
            get { return Entity == null ? null : Entity.MakerRefNumber; }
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
            get { return Entity == null ? null : Entity.PlateSheetNumber; }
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
            get { return Entity == null ? null : Entity.DrawingPosition; }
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

        /// <summary>
        /// Text id held on the entity; null is returned while there is no Entity.
        /// </summary>
        public string MunId
        {
            get { return Entity == null ? null : Entity.MunId; }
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
        /// Nullable: without an Entity the getter returns null rather than 0, unlike
        /// RemainingOnBoard.
        /// </summary>
        public int? MinOrderLevel
        {
            get { return Entity == null ? default(int?) : Entity.MinOrderLevel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MinOrderLevel, value))
                    {
                        Entity.MinOrderLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinOrderLevel);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a missing Entity reads as 0 remaining on board.
        /// </summary>
        public int RemainingOnBoard
        {
            get { return Entity == null ? 0 : Entity.RemainingOnBoard; }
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
        /// Read by AreQuantitiesEqual, IsQtyHigher and IsQtyLower; this setter raises only its own
        /// notification, not those of the derived flags.
        /// </summary>
        public int? EnquiredQuantity
        {
            get { return Entity == null ? default(int?) : Entity.EnquiredQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnquiredQuantity, value))
                    {
                        Entity.EnquiredQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnquiredQuantity);
                }
            }
        }

        /// <summary>
        /// Compared with EnquiredQuantity in AreQuantitiesEqual, where null counts as 0.
        /// </summary>
        public int? ReqestedQuantity
        {
            get { return Entity == null ? default(int?) : Entity.ReqestedQuantity; }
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
        /// Id paired with PsoDescription; the two are set independently, each with its own dirty
        /// check.
        /// </summary>
        public string PsoId
        {
            get { return Entity == null ? null : Entity.PsoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsoId, value))
                    {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoId);
                }
            }
        }

        public string PsoDescription
        {
            get { return Entity == null ? null : Entity.PsoDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsoDescription, value))
                    {
                        Entity.PsoDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoDescription);
                }
            }
        }

        /// <summary>
        /// Bool properties read false when Entity is null through the short-circuit &amp;&amp;. The
        /// value seen by OnInitialised decides IsDangerousGoodsEnabled.
        /// </summary>
        public bool IsHazardousMaterial
        {
            get { return Entity != null && Entity.IsHazardousMaterial; }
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

        /// <summary>
        /// Decides whether IsOrderLineCertificateReceived reports a value or null.
        /// </summary>
        public bool IsCertificateRequired
        {
            get { return Entity != null && Entity.IsCertificateRequired; }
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

        /// <summary>
        /// The value seen by OnInitialised decides IsCertificateRequiredEnabled: an already
        /// received certificate disables the required flag.
        /// </summary>
        public bool IsCertificateReceived
        {
            get { return Entity != null && Entity.IsCertificateReceived; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCertificateReceived, value))
                    {
                        Entity.IsCertificateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCertificateReceived);
                }
            }
        }

        /// <summary>
        /// Validated as required in OnInitialised; AccountCode_SelectionChanged sets it from the
        /// lookup together with AccDescription.
        /// </summary>
        public string AccId
        {
            get { return Entity == null ? null : Entity.AccId; }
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

        public string AccDescription
        {
            get { return Entity == null ? null : Entity.AccDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccDescription, value))
                    {
                        Entity.AccDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccDescription);
                }
            }
        }

        /// <summary>
        /// Compared against ReceivedQuantity by IsAllQuantityReceived and against EnquiredQuantity
        /// by IsQtyHigher and IsQtyLower.
        /// </summary>
        public int? OrderedQuantity
        {
            get { return Entity == null ? default(int?) : Entity.OrderedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderedQuantity, value))
                    {
                        Entity.OrderedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedQuantity);
                }
            }
        }

        /// <summary>
        /// IsAllQuantityReceived treats null here as 0.
        /// </summary>
        public int? ReceivedQuantity
        {
            get { return Entity == null ? default(int?) : Entity.ReceivedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedQuantity, value))
                    {
                        Entity.ReceivedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQuantity);
                }
            }
        }

        public int? DamagedQuantity
        {
            get { return Entity == null ? default(int?) : Entity.DamagedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamagedQuantity, value))
                    {
                        Entity.DamagedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamagedQuantity);
                }
            }
        }

        public DateTime? ReceivedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReceivedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        public bool IsIncorrectItem
        {
            get { return Entity != null && Entity.IsIncorrectItem; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIncorrectItem, value))
                    {
                        Entity.IsIncorrectItem = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncorrectItem);
                }
            }
        }

        public bool IsPoortQuality
        {
            get { return Entity != null && Entity.IsPoortQuality; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPoortQuality, value))
                    {
                        Entity.IsPoortQuality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPoortQuality);
                }
            }
        }

        public bool IsPoorPackaging
        {
            get { return Entity != null && Entity.IsPoorPackaging; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPoorPackaging, value))
                    {
                        Entity.IsPoorPackaging = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPoorPackaging);
                }
            }
        }

        /// <summary>
        /// The change test uses object.Equals, so a different instance counts as a change unless
        /// the type overrides Equals.
        /// </summary>
        public EntityOrderLineEquipmentDetail EquipmentDetail
        {
            get { return Entity == null ? null : Entity.EquipmentDetail; }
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

        public string OrderLineNotes
        {
            get { return Entity == null ? null : Entity.OrderLineNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderLineNotes, value))
                    {
                        Entity.OrderLineNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineNotes);
                }
            }
        }

        /// <summary>
        /// IsDocumentsAttached reads this value; its notification is raised in OnInitialised, not
        /// by this setter.
        /// </summary>
        public decimal AttachmentCount
        {
            get { return Entity == null ? 0 : Entity.AttachmentCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public decimal? UnitPrice
        {
            get { return Entity == null ? default(decimal?) : Entity.UnitPrice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitPrice);
                }
            }
        }

        /// <summary>
        /// Replacing this object, as ClearAuxiliaries does, goes through AddConditionalIsDirty, but
        /// writes to its fields elsewhere bypass this setter, which is why
        /// OnChangeOfAuxiliarySelectedItem marks the line dirty itself.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetail
        {
            get { return Entity == null ? null : Entity.AuxiliaryDetail; }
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

        /// <summary>
        /// Runs from the three-argument constructor, so in the extended constructor it runs before
        /// _chhId, _coyId, _orderType and IsAuxLoading are assigned.
        /// </summary>
        private void OnInitialised()
        {
            // The enable flags are snapshot inverses: a line whose certificate is already received
            // starts with IsCertificateRequiredEnabled false.
            _isCertificateRequiredEnabled = !IsCertificateReceived;
            _isDangerousGoodsEnabled = !IsHazardousMaterial;

            // A null, empty or whitespace-only account id fails with this message; any other text
            // passes.
            AddPropertyValidation(() => AccId, () => {
                if (string.IsNullOrWhiteSpace(AccId))
                {
                    return "Account code cannot be blank.";
                }
                return null;
            });

            // Checked only when at least one auxiliary kind applies; with AuxiliaryCount at 0 this
            // rule always passes.
            AddPropertyValidation(() => AuxiliaryCount, () => {
                if (AuxiliaryCount > 0)
                {
                    if (!CheckAccountAux())
                    {
                        return "AUX code cannot be blank.";
                    }
                }
                return null;
            });

            // Raised by hand because the enable flags were written to their fields directly and
            // IsDocumentsAttached has no setter.
            RaisePropertyChanged(() => IsCertificateRequiredEnabled);
            RaisePropertyChanged(() => IsDangerousGoodsEnabled);
            RaisePropertyChanged(() => IsDocumentsAttached);
            // ShowAuxDetails is async void, so the request for the line's stored auxiliaries
            // starts here and construction continues before it returns; it needs only EolId, which
            // the entity already holds.
            ShowAuxDetails(this);
        }
        #endregion

        #region Readonly Properties

        /// <summary>
        /// Null counts as 0 on both sides: Enquired null and Requested 0 give true; Enquired 5 and
        /// Requested 4 give false.
        /// </summary>
        public bool AreQuantitiesEqual => EnquiredQuantity.GetValueOrDefault() == ReqestedQuantity.GetValueOrDefault();

        /// <summary>
        /// Null counts as 0, so a line with neither an ordered nor a received quantity reads as
        /// fully received.
        /// </summary>
        public bool IsAllQuantityReceived => OrderedQuantity.GetValueOrDefault() == ReceivedQuantity.GetValueOrDefault();

        /// <summary>
        /// Three-state: null when no certificate is required, otherwise the value of
        /// IsCertificateReceived.
        /// </summary>
        public bool? IsOrderLineCertificateReceived => IsCertificateRequired ? IsCertificateReceived : null;

        /// <summary>
        /// False whenever either quantity is null; Ordered 12 against Enquired 10 gives true, 10
        /// against 10 gives false.
        /// </summary>
        public bool IsQtyHigher => OrderedQuantity == null || EnquiredQuantity == null? false : OrderedQuantity.GetValueOrDefault() > EnquiredQuantity.GetValueOrDefault();

        /// <summary>
        /// Mirror of IsQtyHigher: Ordered 8 against Enquired 10 gives true, and a null on either
        /// side gives false.
        /// </summary>
        public bool IsQtyLower => OrderedQuantity == null || EnquiredQuantity == null ? false : OrderedQuantity.GetValueOrDefault() < EnquiredQuantity.GetValueOrDefault();

        /// <summary>
        /// True only for a positive attachment count on an existing Entity.
        /// </summary>
        public bool IsDocumentsAttached => Entity != null && Entity.AttachmentCount > 0;

        #endregion

        #region Command Definitions
        /// <summary>
        /// Each command is built on its first read and built again on the next read after Cleanup
        /// has set its field to null.
        /// </summary>
        public RelayCommand<string> GetSparePartDetailCommand => _getSparePartDetailCommand ?? (_getSparePartDetailCommand = new RelayCommand<string>(GetSparePartDetail));
        public RelayCommand GetAuxiliariesCommand => _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand(GetAuxiliaryDetails));
        public RelayCommand<EntityOrderLineDetailViewModel> ShowAuxDetailCommand => _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<EntityOrderLineDetailViewModel>(ShowAuxDetails));
        #endregion

        #region Constructors

        /// <summary>
        /// Forwards isStartMarkDirty to the base together with fixed false and true arguments; the
        /// base constructor completes before OnInitialised runs.
        /// </summary>
        public EntityOrderLineDetailViewModel(EntityOrderLineDetail orderLine, INavigationContext context, bool isStartMarkDirty)
            : base(orderLine, context, false, isStartMarkDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the three-argument constructor first, so OnInitialised has already run when
        /// this body starts.
        /// </summary>
        [SuppressMessage("ReSharper", "LocalizableElement")]
        public EntityOrderLineDetailViewModel(EntityOrderLineDetail orderLine, INavigationContext context, EntityOrderLineEquipmentDetailViewModel component, bool isStartMarkDirty, string chhId = null, string coyId = null, string orderType = null)
            : this(orderLine, context, isStartMarkDirty)
        {
            _orderLineComponent = component;
            // These are stored before InitialiseAccountCodeLookup, which reads _chhId and
            // _orderType while building the filter.
            _chhId = chhId;
            _coyId = coyId;
            _orderType = orderType;
            // Marks auxiliary loading as started; GetAuxiliaryFlag sets it back to false once the
            // lookups have reloaded.
            IsAuxLoading = true;
            InitialiseAccountCodeLookup();
            // Created after the lookup so that it wraps the entity's current AuxiliaryDetail.
            _accountEntity = new GeneralLedgerVoucherAccount()
            {
                Auxiliary = AuxiliaryDetail
            };
            // Reads Entity directly, so this constructor expects a non-null order line.
            GRNIVouchersCount = Entity.GRNIVouchers != null ? Entity.GRNIVouchers.Count : 0;
        }

        private void InitialiseAccountCodeLookup()
        {
            // The lookup calls AccountCode_SelectionChanged whenever its selection changes.
            AccountLookupControl = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCode_SelectionChanged, "EntityCopyOrderLineToken");
            // Preselects the account already on the line so the picker shows the saved code and
            // description.
            AccountLookupControl.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse() { AccountId = AccId, ChartDescription = AccDescription }, NavigationContext);
            // Base filter: normal posting accounts, no paying accounts, active accounts only,
            // within chart header _chhId.
            AccountLookupControl.Filter = new ChartAccountDetailRequest() { ChdPosting = EnumsHelper.GetKeyValue(AccountType.Normal), IsPayingAccount = false, FetchOnlyActiveAccounts = true, ChartHeaderId = _chhId };
            SetAccountLookupFilter(_orderType);
        }

        /// <summary>
        /// Narrows the account lookup to the accounts the order type may use.
        /// </summary>
        private void SetAccountLookupFilter(string orderType)
        {
            // Called after InitialiseAccountCodeLookup has assigned the Filter.
            EvraTo.Framework.Common.Module.Model.SharedFunctions.SetChartDetailAccountLookupFilter(orderType, AccountLookupControl);
        }

        /// <summary>
        /// Loads the spare part at most once: when _entityPartDetails is already set the method
        /// returns without a request.
        /// </summary>
        private async System.Threading.Tasks.Task GetPartDetailAsync(string selectedPartId)
        {
            if (_entityPartDetails == null)
            {
                EntitySparePartDetail entitySparePartDetail = null;

                // Drops the previous token and creates a new one; ShowAuxDetails uses the same
                // current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The busy counter is raised before the request and lowered in finally, so it
                // stays balanced whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    entitySparePartDetail = await VMService.DataService.PurchasingDataserviceAPI.GetEntitySparePartDetail(selectedPartId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty result still produces an empty
                // EntitySparePartDetailViewModel, so _entityPartDetails becomes non-null and later
                // requests are skipped.
                if (entitySparePartDetail != null)
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(entitySparePartDetail, NavigationContext);
                }
                else
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(NavigationContext);
                }
            }
        }

        #endregion

        #region Other Functions
        /// <summary>
        /// Async void callback from the account lookup; the account id and description go through
        /// their setters, so each marks the line dirty when it changes.
        /// </summary>
        private async void AccountCode_SelectionChanged(ChartAccountDetailResponseViewModel selectedAccount)
        {
            if (selectedAccount != null)
            {
                AccId = selectedAccount.AccountId;
                AccDescription = selectedAccount.ChartDescription;
                // Clears the previous auxiliary codes and fetches which auxiliaries the new
                // account uses.
                await GetAuxiliaryFlag();            
            }
            else
            {
                // Clearing the selection blanks the account and its flags; auxiliary codes already
                // set are left as they are.
                AccId = null;
                AccDescription = null;
                AccountFlag = null;
            }
        }

        /// <summary>
        /// Callback from AuxiliaryLookupsViewModel; it expects AuxiliaryDetail and AuxiliaryLookups
        /// to exist. A non-null selection writes its ShortCode into the matching field of both
        /// objects, so a department with ShortCode "OPS" sets DepartmentId to "OPS" in each.
        /// </summary>
        private void OnChangeOfAuxiliarySelectedItem(Auxiliary auxType, AuxiliaryListLookupWrapper selectedAux)
        {
            if (selectedAux != null)
            {
                // Auxiliary kinds not listed in this switch leave both objects unchanged.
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
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.HfmcTypeOne:
                        AuxiliaryDetail.Hfmc1ShortCode = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = selectedAux.Entity.ShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.HfmcTypeThree:
                        AuxiliaryDetail.Hfmc3ShortCode = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = selectedAux.Entity.ShortCode;
                        break;
                }
            }
            else
            {
                // A null selection rebuilds every code from each lookup's current SelectedItem,
                // giving null wherever the lookup set, that lookup or its selection is missing.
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
            // The field writes above bypass the entity property setters, so dirtiness is set here;
            // it is skipped while IsAuxLoading so that filling the lookups does not dirty an
            // unchanged line, and skipped when the line is already dirty.
            if (!IsAuxLoading && !IsDirty)
            {
                AddIsDirty();
            }
        }

        /// <summary>
        /// Runs after an account change: clears existing codes first, then fetches the account's
        /// applicable auxiliaries for the company and reloads AuxiliaryLookups.
        /// </summary>
        private async System.Threading.Tasks.Task GetAuxiliaryFlag()
        {
            ClearAuxiliaries();
            if (!string.IsNullOrWhiteSpace(AccId) && !string.IsNullOrWhiteSpace(_coyId))
            {
                AddIsBusy();
                AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest()
                {
                    AccountId = AccId,
                    AccountingCompanyId = _coyId
                };          
                // Pre-filled with an empty instance, so when the call is cancelled AccountFlag is
                // still built, from empty flags.
                ApplicableAccountAuxiliaries accountFlagEntity = new ApplicableAccountAuxiliaries();
                try
                {
                    // Uses the default token, so this request is not tied to the view model's
                    // current cancellation token.
                    accountFlagEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, default(System.Threading.CancellationToken));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (accountFlagEntity != null)
                {
                    AccountFlag = new ApplicableAccountAuxiliariesViewModel(accountFlagEntity, NavigationContext, false);
                }
            }
            // Runs even when the account or company id is blank; IsAuxLoading becomes false only
            // when lookups exist.
            if (AuxiliaryLookups != null)
            {
                await AuxiliaryLookups.GetAuxiliaries();
                IsAuxLoading = false;
            }
        }

        /// <summary>
        /// While IsAuxLoading is true the entity's AuxiliaryDetail is kept; otherwise a fresh empty
        /// AuxiliaryDetail replaces it through the setter.
        /// </summary>
        public void ClearAuxiliaries()
        {
            if (!IsAuxLoading)
            {
                AuxiliaryDetail = new AuxiliaryDetail();
            }

            // Blanks every id and name on the auxiliary held by _accountEntity; while that is
            // still the object the constructor took from the entity, the line's own codes are
            // cleared too.
            if (_accountEntity != null && _accountEntity.Auxiliary != null)
            {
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
        /// Counts the auxiliary kinds the account enables; a flag counts only when it has a value
        /// of true. For example Vessel true, Group true and all others null or false give 2, which
        /// makes IsAuxiliaryVisible true.
        /// </summary>
        private void CheckAccountFlagCount()
        {
            _auxiliaryCount = 0;
            if (AccountFlag != null)
            {
                if (AccountFlag.Vessel.HasValue && AccountFlag.Vessel != false)
                {
                    // Vessel and Group also seed a default id from the account flags, but only
                    // into a blank slot, so a code already chosen is kept.
                    if (_accountEntity != null && _accountEntity.Auxiliary != null && string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.EntityVesselId))
                    {
                        _accountEntity.Auxiliary.EntityVesselId = AccountFlag.VesselId;
                    }
                    _auxiliaryCount = _auxiliaryCount += 1;                    
                }
                if (AccountFlag.Department.HasValue && AccountFlag.Department != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Employee.HasValue && AccountFlag.Employee != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Project.HasValue && AccountFlag.Project != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Group.HasValue && AccountFlag.Group != false)
                {
                    if (_accountEntity != null && _accountEntity.Auxiliary != null && string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.GroupId))
                    {
                        _accountEntity.Auxiliary.GroupId = AccountFlag.AuxGroupId;
                    }
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Expense.HasValue && AccountFlag.Expense != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Aux7.HasValue && AccountFlag.Aux7 != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Aux8.HasValue && AccountFlag.Aux8 != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Aux9.HasValue && AccountFlag.Aux9 != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Hfmc1.HasValue && AccountFlag.Hfmc1 != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
                if (AccountFlag.Hfmc3.HasValue && AccountFlag.Hfmc3 != false)
                {
                    _auxiliaryCount = _auxiliaryCount += 1;
                }
            }

            // The count was written to the field directly, so its notification is raised by hand
            // before visibility is set.
            RaisePropertyChanged(() => AuxiliaryCount);
            IsAuxiliaryVisible = _auxiliaryCount > 0;
        }

        /// <summary>
        /// Command handler: reloads the lookups only when an account is chosen, the holder exists
        /// and at least one auxiliary kind applies.
        /// </summary>
        private async void GetAuxiliaryDetails()
        {
            if (!string.IsNullOrWhiteSpace(AccId) && _accountEntity != null && AuxiliaryCount > 0)
            {
                if (_auxiliaryLookups != null)
                {
                    await _auxiliaryLookups.GetAuxiliaries();
                }
            }
        }

        /// <summary>
        /// Delegates to the lookups; does nothing before SetAuxiliaryDetailsFromHeader has built
        /// them or after Cleanup.
        /// </summary>
        public void RestoreAuxiliary()
        {
            if (_auxiliaryLookups != null)
            {
                _auxiliaryLookups.RestoreAuxiliary();
            }
        }

        /// <summary>
        /// Fetches the stored auxiliary entries for the given line's EolId and records how many
        /// came back.
        /// </summary>
        private async void ShowAuxDetails(EntityOrderLineDetailViewModel orderLine)
        {
            if (orderLine != null)
            {
                // Shares the current token with GetPartDetailAsync; starting either one replaces
                // it.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // On cancellation AuxiliaryList keeps its earlier value.
                    AuxiliaryList = await VMService.DataService.PurchasingDataserviceAPI.GetEntityAuxiliaryDetailByEolId(new GetEntityAuxiliaryDetailByEolIdRequest() { EntityOrderLineId = orderLine.EolId }, token);
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsBusy();
                // A null result leaves AuxReadCount at its previous value.
                if (AuxiliaryList != null)
                {
                    AuxReadCount = AuxiliaryList.Count;
                }
            }
        }

        /// <summary>
        /// Returns false at the first required auxiliary whose code is blank, or when
        /// AuxiliaryDetail is null while anything is required; returns true when auxiliaries are
        /// hidden or no lookups exist. A required department with a blank DepartmentId gives false
        /// even when every other code is filled.
        /// </summary>
        private bool CheckAccountAux()
        {
            if (IsAuxiliaryVisible && AuxiliaryLookups != null)
            {
                if (AuxiliaryLookups.IsAuxiliaryAux7Required)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux7Id))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryAux8Required)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux8Id))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryAux9Required)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux9Id))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryHfmc1Required)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc1ShortCode))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryHfmc3Required)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc3ShortCode))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryDepartmentRequired)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.DepartmentId))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryEmployeeRequired)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.EmployeeId))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryEntityVesselRequired)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.EntityVesselId))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryExpenseRequired)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.ExpenseId))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryGroupRequired)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.GroupId))
                    {
                        return false;
                    }
                }

                if (AuxiliaryLookups.IsAuxiliaryProjectRequired)
                {
                    if (AuxiliaryDetail == null || string.IsNullOrWhiteSpace(AuxiliaryDetail.ProjectId))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Seeds codes from a header: clears current codes, gives _accountEntity a new empty
        /// Auxiliary, copies each non-blank header short code into it and into AuxiliaryDetail,
        /// then rebuilds the lookups on _accountEntity. headerAux must not be null.
        /// </summary>
        public void SetAuxiliaryDetailsFromHeader(AuxiliaryDetail headerAux)
        {
            if (_accountEntity != null)
            {
                ClearAuxiliaries();
                // From here _accountEntity no longer holds the entity's AuxiliaryDetail object, so
                // both are written separately below.
                _accountEntity.Auxiliary = new AuxiliaryDetail();

                // A blank header code leaves the slot empty, as ClearAuxiliaries left it.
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

                if (!string.IsNullOrWhiteSpace(headerAux.ProjectShortCode))
                {
                    _accountEntity.Auxiliary.ProjectId = headerAux.ProjectShortCode;
                    AuxiliaryDetail.ProjectId = headerAux.ProjectShortCode;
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

                if (!string.IsNullOrWhiteSpace(headerAux.Hfmc1ShortCode))
                {
                    _accountEntity.Auxiliary.Hfmc1ShortCode = headerAux.Hfmc1ShortCode;
                    AuxiliaryDetail.Hfmc1ShortCode = headerAux.Hfmc1ShortCode;
                }

                if (!string.IsNullOrWhiteSpace(headerAux.Hfmc3ShortCode))
                {
                    _accountEntity.Auxiliary.Hfmc3ShortCode = headerAux.Hfmc3ShortCode;
                    AuxiliaryDetail.Hfmc3ShortCode = headerAux.Hfmc3ShortCode;
                }

                // Any earlier lookup set is cleaned up before the new one is assigned.
                if (AuxiliaryLookups != null)
                {
                    AuxiliaryLookups.Cleanup();
                }

                // The new lookups get the current _accountFlag and report selections to
                // OnChangeOfAuxiliarySelectedItem.
                AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId, _accountEntity, _accountFlag, NavigationContext, OnChangeOfAuxiliarySelectedItem, "Aux Codes", false);
            }
        }

        /// <summary>
        /// Cleans up the child view models and sets their fields to null, so a second call finds
        /// nothing left to clean, then clears the commands and calls base.Cleanup last.
        /// </summary>
        [SuppressMessage("ReSharper", "LocalizableElement")]
        public override void Cleanup()
        {
            if (_entityPartDetails != null)
            {
                _entityPartDetails.Cleanup();
                _entityPartDetails = null;
            }
            _getSparePartDetailCommand = null;

            if (_accountLookupControl != null)
            {
                _accountLookupControl.Cleanup();
                _accountLookupControl = null;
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

            _accountEntity = null;
            _getAuxiliariesCommand = null;

            _getSparePartDetailCommand = null;
            _showAuxDetailCommand = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The notifying properties below store straight to their fields and raise on every set,
        /// with no equality check and no dirty marking.
        /// </summary>
        public bool IsCertificateRequiredEnabled
        {
            get { return _isCertificateRequiredEnabled; }
            set
            {
                _isCertificateRequiredEnabled = value;
                RaisePropertyChanged(() => IsCertificateRequiredEnabled);
            }
        }

        public bool IsDangerousGoodsEnabled
        {
            get { return _isDangerousGoodsEnabled; }
            set
            {
                _isDangerousGoodsEnabled = value;
                RaisePropertyChanged(() => IsDangerousGoodsEnabled);
            }
        }

        /// <summary>
        /// Set by GetPartDetailAsync to either a loaded or an empty part view model.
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

        public ChartDetailAccountLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set
            {
                _accountLookupControl = value;
                RaisePropertyChanged(() => AccountLookupControl);
            }
        }

        /// <summary>
        /// Assigned by GetAuxiliaryFlag and set to null when the account selection is cleared;
        /// SetAuxiliaryDetailsFromHeader passes its current value into new lookups.
        /// </summary>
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
        /// The AUX code validation in OnInitialised is registered against this property.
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
        /// Replaced as a whole by ShowAuxDetails; AuxReadCount is updated separately after it.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set
            {
                _auxiliaryList = value;
                RaisePropertyChanged(() => AuxiliaryList);
            }
        }

        public int AuxReadCount
        {
            get { return _auxReadCount; }
            set
            {
                _auxReadCount = value;
                RaisePropertyChanged(() => AuxReadCount);
            }
        }

        /// <summary>
        /// Decides whether ClearAuxiliaries replaces AuxiliaryDetail and whether lookup selections
        /// mark the line dirty.
        /// </summary>
        public bool IsAuxLoading
        {
            get { return _isAuxLoading; }
            set
            {
                _isAuxLoading = value;
                RaisePropertyChanged(() => IsAuxLoading);
            }
        }

        /// <summary>
        /// Set once in the extended constructor from the entity's voucher list.
        /// </summary>
        public int GRNIVouchersCount
        {
            get { return _gRNIVouchersCount; }
            set
            {
                _gRNIVouchersCount = value;
                RaisePropertyChanged(() => GRNIVouchersCount);
            }
        }

        /// <summary>
        /// Entity-backed like the properties at the top, using object.Equals for the change test.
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
                // Once a part detail exists any later id is ignored, because GetPartDetailAsync
                // returns early.
                Task dummyFuncAsync = GetPartDetailAsync(selectedPartId);
            }
        }
    }
}
