/*
 * Wraps one PurchOrderDetails entity so a screen can bind to, edit and validate a purchase order.
 * Almost every property reads through to Entity. On assignment it writes back, calls
 * AddConditionalIsDirty when the value differs and raises a change notification; a few properties
 * hold view-model-only state instead. Constructors that take a navigation context finish with
 * OnInitialised, which copies two nullable flags into plain bools and then registers the
 * validation rules once. Those rules read OrdStatus, OrdStage, ApplicableAuxFlags and
 * CanShowReasonAndJustification each time they run, so callers set these before validating to
 * decide which fields are required. Cleanup drops the auxiliary flags before handing over to the
 * base cleanup.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class PurchOrderDetailsViewModel : BaseEntityWrapper<PurchOrderDetails>
    {
        /// <summary>
        /// Creates a fresh PurchOrderDetails rather than taking one, so OnInitialised reads both
        /// flags from that new object. It forwards isStartMarkingDirty unchanged and passes true in
        /// the slot where the entity-taking three-argument overload passes false.
        /// </summary>
        public PurchOrderDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new PurchOrderDetails(), context, true, isStartMarkingDirty)
        {
            // This runs after the base constructor, so the flag reads in OnInitialised see the
            // entity handed to the base. The rules it registers exist only from this point on.
            OnInitialised();
        }

        /// <summary>
        /// Calls no OnInitialised, so an instance built this way has no validation rules from this
        /// class. IsOrdApplicableForDryDock and IsOrdRollingPo keep their default false until set
        /// directly.
        /// </summary>
        public PurchOrderDetailsViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity and lets the base use its defaults for the remaining arguments.
        /// An entity whose two flags are null still leaves both Is flags false after
        /// initialisation.
        /// </summary>
        public PurchOrderDetailsViewModel(PurchOrderDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the two-argument overload, except that isStartMarkingDirty is forwarded and
        /// false is passed in the slot where the fresh-entity overload passes true.
        /// </summary>
        public PurchOrderDetailsViewModel(PurchOrderDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        private string _accountingCompanyIdOrderNumber;
        private string _accountingIdAndDescription;
        /// <summary>
        /// Held on the view model, not on the entity, so replacing it never marks the order dirty.
        /// The seven auxiliary rules read it live each time they run.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Accounts.ApplicableAccountAuxiliaries _applicableAuxFlags;
        /// <summary>
        /// Backing field for IsOrdApplicableForDryDock. Writing it touches neither Entity nor the
        /// dirty state.
        /// </summary>
        private bool _isOrdApplicableForDryDock;
        /// <summary>
        /// Backing field for CanShowReasonAndJustification. It starts false, so the justification
        /// and priority-reason rules pass until a caller sets it to true.
        /// </summary>
        private bool _canShowReasonAndJustification;
        /// <summary>
        /// Backing field for IsOrdRollingPo. Like the dry-dock flag, it is filled once in
        /// OnInitialised and otherwise changes only through its own setter.
        /// </summary>
        private bool _isOrdRollingPo;
        private PurchaseOrderStatus _orderStatus;
        private PurchaseOrderPriority _orderPriority;

        #region Properties

        /// <summary>
        /// Every property in this region wraps the matching field on Entity. The getter returns
        /// null when no entity is loaded, and the setter then does nothing. The order is marked
        /// dirty only when the value really changes, but a change notification is raised on every
        /// assignment.
        /// </summary>
        public Int32? AuthLevel
        {
            get { return Entity?.AuthLevel; }
            set
            {
                // Without an entity there is nowhere to store the value, so the assignment is
                // dropped silently.
                if (Entity != null)
                {
                    // Equals on nullable values treats two nulls as equal, so assigning null over
                    // null does not mark the order as changed.
                    if (!Equals(Entity.AuthLevel, value))
                    {
                        // Null and 0 are different values to Equals, so replacing null with 0
                        // counts as a change and marks the order dirty.
                        Entity.AuthLevel = value;
                        // This is the only place the setter marks the order dirty. Setting a value
                        // equal to the current one leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value is unchanged. This lets bound
                    // controls re-read the value and re-run validation.
                    RaisePropertyChanged(() => AuthLevel);
                }
            }
        }

        /// <summary>
        /// This stores a UTC timestamp as given. It is not converted here.
        /// </summary>
        public DateTime? LastModifiedOnUtc
        {
            get { return Entity?.LastModifiedOnUtc; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. Assigning a Local value
                    // with the same ticks as the stored UTC value therefore counts as no change,
                    // and the stored value, with its Kind, stays as it was.
                    if (!Equals(Entity.LastModifiedOnUtc, value))
                    {
                        Entity.LastModifiedOnUtc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastModifiedOnUtc);
                }
            }
        }

        /// <summary>
        /// Null, false and true are three distinct values here, so moving from null to false marks
        /// the order dirty even though neither is true.
        /// </summary>
        public Boolean? LongTermStorage
        {
            get { return Entity?.LongTermStorage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongTermStorage, value))
                    {
                        Entity.LongTermStorage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongTermStorage);
                }
            }
        }

        /// <summary>
        /// Kept as a raw Int32?. Nothing in this class maps it to named values or checks its range.
        /// </summary>
        public Int32? OrdAccessoryWork
        {
            get { return Entity?.OrdAccessoryWork; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAccessoryWork, value))
                    {
                        Entity.OrdAccessoryWork = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAccessoryWork);
                }
            }
        }

        /// <summary>
        /// Stored as given. No rule here checks it, so a null department number passes validation.
        /// </summary>
        public Int32? OrdAmosDeptNo
        {
            get { return Entity?.OrdAmosDeptNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAmosDeptNo, value))
                    {
                        Entity.OrdAmosDeptNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAmosDeptNo);
                }
            }
        }

        /// <summary>
        /// This and the other amount properties below pass decimals through without rounding or
        /// range checks. Zero and negative values are stored unchanged.
        /// </summary>
        public Decimal? OrdAmountBalance
        {
            get { return Entity?.OrdAmountBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAmountBalance, value))
                    {
                        Entity.OrdAmountBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAmountBalance);
                }
            }
        }

        /// <summary>
        /// Held apart from OrdAmountBalance. Neither setter updates the other, and nothing here
        /// computes one from the other.
        /// </summary>
        public Decimal? OrdAmountBalanceProposed
        {
            get { return Entity?.OrdAmountBalanceProposed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAmountBalanceProposed, value))
                    {
                        Entity.OrdAmountBalanceProposed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAmountBalanceProposed);
                }
            }
        }

        /// <summary>
        /// OrdAmountBase, OrdAmountCurr and BaseCurrencyAmount are three separate entity fields.
        /// This class does no currency conversion between them, so each must be set on its own.
        /// </summary>
        public Decimal? OrdAmountBase
        {
            get { return Entity?.OrdAmountBase; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAmountBase, value))
                    {
                        Entity.OrdAmountBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAmountBase);
                }
            }
        }

        public Decimal? OrdAmountCurr
        {
            get { return Entity?.OrdAmountCurr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAmountCurr, value))
                    {
                        Entity.OrdAmountCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAmountCurr);
                }
            }
        }

        /// <summary>
        /// The setter does not update IsOrdApplicableForDryDock. That flag takes this value only
        /// once, at initialisation.
        /// </summary>
        public Boolean? OrdApplicableForDryDock
        {
            get { return Entity?.OrdApplicableForDryDock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdApplicableForDryDock, value))
                    {
                        Entity.OrdApplicableForDryDock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdApplicableForDryDock);
                }
            }
        }

        /// <summary>
        /// The currency balance is stored independently of OrdAmountBalance and OrdAmountCurr. No
        /// balance is recalculated when an amount changes.
        /// </summary>
        public Decimal? OrdBalanceCurr
        {
            get { return Entity?.OrdBalanceCurr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdBalanceCurr, value))
                    {
                        Entity.OrdBalanceCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdBalanceCurr);
                }
            }
        }

        /// <summary>
        /// A raw Int32? with no validation rule of its own, unlike the priority reason, which is a
        /// string and can be made mandatory.
        /// </summary>
        public Int32? OrdBudgetReason
        {
            get { return Entity?.OrdBudgetReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdBudgetReason, value))
                    {
                        Entity.OrdBudgetReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdBudgetReason);
                }
            }
        }

        /// <summary>
        /// OrdCollected and OrdCollectedDate are set separately, and setting one leaves the other
        /// unchanged.
        /// </summary>
        public Int32? OrdCollected
        {
            get { return Entity?.OrdCollected; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdCollected, value))
                    {
                        Entity.OrdCollected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdCollected);
                }
            }
        }

        public DateTime? OrdCollectedDate
        {
            get { return Entity?.OrdCollectedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdCollectedDate, value))
                    {
                        Entity.OrdCollectedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdCollectedDate);
                }
            }
        }

        /// <summary>
        /// As with every date property here, null and a value are different to Equals. Clearing a
        /// set date marks the order dirty, while reassigning the same ticks does not.
        /// </summary>
        public DateTime? OrdDateAuthorised
        {
            get { return Entity?.OrdDateAuthorised; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDateAuthorised, value))
                    {
                        Entity.OrdDateAuthorised = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateAuthorised);
                }
            }
        }

        public DateTime? OrdDateConfirmed
        {
            get { return Entity?.OrdDateConfirmed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDateConfirmed, value))
                    {
                        Entity.OrdDateConfirmed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateConfirmed);
                }
            }
        }

        /// <summary>
        /// The setter only stores the value. No code in this class stamps it automatically.
        /// </summary>
        public DateTime? OrdDateEntered
        {
            get { return Entity?.OrdDateEntered; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDateEntered, value))
                    {
                        Entity.OrdDateEntered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateEntered);
                }
            }
        }

        /// <summary>
        /// Setting this to null makes the mandatory expected-delivery rule fail on the next
        /// validation.
        /// </summary>
        public DateTime? OrdDateExpectDelivery
        {
            get { return Entity?.OrdDateExpectDelivery; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDateExpectDelivery, value))
                    {
                        Entity.OrdDateExpectDelivery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateExpectDelivery);
                }
            }
        }

        public DateTime? OrdDateOriginated
        {
            get { return Entity?.OrdDateOriginated; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDateOriginated, value))
                    {
                        Entity.OrdDateOriginated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateOriginated);
                }
            }
        }

        /// <summary>
        /// The expected-delivery setter does not copy its old value here. A caller that wants to
        /// keep the previous date must assign this before changing OrdDateExpectDelivery.
        /// </summary>
        public DateTime? OrdDatePreviousExpectDelivery
        {
            get { return Entity?.OrdDatePreviousExpectDelivery; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDatePreviousExpectDelivery, value))
                    {
                        Entity.OrdDatePreviousExpectDelivery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDatePreviousExpectDelivery);
                }
            }
        }

        public DateTime? OrdDateReceived
        {
            get { return Entity?.OrdDateReceived; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDateReceived, value))
                    {
                        Entity.OrdDateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateReceived);
                }
            }
        }

        /// <summary>
        /// The OrdStatus setter does not update this date; the two are written independently.
        /// </summary>
        public DateTime? OrdDateStatus
        {
            get { return Entity?.OrdDateStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDateStatus, value))
                    {
                        Entity.OrdDateStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateStatus);
                }
            }
        }

        public DateTime? OrdDateSupplierDelivered
        {
            get { return Entity?.OrdDateSupplierDelivered; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDateSupplierDelivered, value))
                    {
                        Entity.OrdDateSupplierDelivered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateSupplierDelivered);
                }
            }
        }

        public Boolean? OrdDefectWorkOrderLinked
        {
            get { return Entity?.OrdDefectWorkOrderLinked; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDefectWorkOrderLinked, value))
                    {
                        Entity.OrdDefectWorkOrderLinked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDefectWorkOrderLinked);
                }
            }
        }

        /// <summary>
        /// No rule ties this to OrdDeliveryEnd, so either may be set, cleared or changed alone.
        /// </summary>
        public DateTime? OrdDelivery
        {
            get { return Entity?.OrdDelivery; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDelivery, value))
                    {
                        Entity.OrdDelivery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDelivery);
                }
            }
        }

        public DateTime? OrdDeliveryEnd
        {
            get { return Entity?.OrdDeliveryEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdDeliveryEnd, value))
                    {
                        Entity.OrdDeliveryEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDeliveryEnd);
                }
            }
        }

        public DateTime? OrdEnteredBy
        {
            get { return Entity?.OrdEnteredBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdEnteredBy, value))
                    {
                        Entity.OrdEnteredBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdEnteredBy);
                }
            }
        }

        /// <summary>
        /// No rule relates the estimate to the order amounts, and it is stored as given.
        /// </summary>
        public Decimal? OrdEstimate
        {
            get { return Entity?.OrdEstimate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdEstimate, value))
                    {
                        Entity.OrdEstimate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdEstimate);
                }
            }
        }

        /// <summary>
        /// This class only stores the flag. No logic here reacts when it changes.
        /// </summary>
        public Boolean? OrdExcludeBudget
        {
            get { return Entity?.OrdExcludeBudget; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdExcludeBudget, value))
                    {
                        Entity.OrdExcludeBudget = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdExcludeBudget);
                }
            }
        }

        public Int32? OrdExported
        {
            get { return Entity?.OrdExported; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdExported, value))
                    {
                        Entity.OrdExported = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdExported);
                }
            }
        }

        /// <summary>
        /// Freight and packaging each have balance, proposed balance and currency fields that
        /// mirror the order amount fields. Each is a separate entity field with no derived value.
        /// </summary>
        public Decimal? OrdFreightBalance
        {
            get { return Entity?.OrdFreightBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdFreightBalance, value))
                    {
                        Entity.OrdFreightBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdFreightBalance);
                }
            }
        }

        public Decimal? OrdFreightBalanceProposed
        {
            get { return Entity?.OrdFreightBalanceProposed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdFreightBalanceProposed, value))
                    {
                        Entity.OrdFreightBalanceProposed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdFreightBalanceProposed);
                }
            }
        }

        public Decimal? OrdFreightCurr
        {
            get { return Entity?.OrdFreightCurr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdFreightCurr, value))
                    {
                        Entity.OrdFreightCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdFreightCurr);
                }
            }
        }

        public Boolean? OrdIsProformaRequested
        {
            get { return Entity?.OrdIsProformaRequested; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdIsProformaRequested, value))
                    {
                        Entity.OrdIsProformaRequested = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdIsProformaRequested);
                }
            }
        }

        public Boolean? OrdMaterialDeclaration
        {
            get { return Entity?.OrdMaterialDeclaration; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdMaterialDeclaration, value))
                    {
                        Entity.OrdMaterialDeclaration = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdMaterialDeclaration);
                }
            }
        }

        public DateTime? OrdOrderDate
        {
            get { return Entity?.OrdOrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdOrderDate, value))
                    {
                        Entity.OrdOrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdOrderDate);
                }
            }
        }

        public PurchaseOrderPriority? OrdOrderStatus
        {
            get { return Entity?.OrdOrderStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdOrderStatus, value))
                    {
                        Entity.OrdOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdOrderStatus);
                }
            }
        }

        public Decimal? OrdPackagingBalance
        {
            get { return Entity?.OrdPackagingBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdPackagingBalance, value))
                    {
                        Entity.OrdPackagingBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdPackagingBalance);
                }
            }
        }

        public Decimal? OrdPackagingBalanceProposed
        {
            get { return Entity?.OrdPackagingBalanceProposed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdPackagingBalanceProposed, value))
                    {
                        Entity.OrdPackagingBalanceProposed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdPackagingBalanceProposed);
                }
            }
        }

        public Decimal? OrdPackagingCurr
        {
            get { return Entity?.OrdPackagingCurr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdPackagingCurr, value))
                    {
                        Entity.OrdPackagingCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdPackagingCurr);
                }
            }
        }

        /// <summary>
        /// Stored as given. Equals compares boxed Int32 values, so reassigning the same count is
        /// not a change.
        /// </summary>
        public Int32? OrdPieces
        {
            get { return Entity?.OrdPieces; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdPieces, value))
                    {
                        Entity.OrdPieces = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdPieces);
                }
            }
        }

        public Decimal? OrdPrevBalance
        {
            get { return Entity?.OrdPrevBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdPrevBalance, value))
                    {
                        Entity.OrdPrevBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdPrevBalance);
                }
            }
        }

        /// <summary>
        /// Nothing here copies OrdStatus into this field when OrdStatus changes, so the previous
        /// status holds only what callers assign.
        /// </summary>
        public PurchaseOrderStatus? OrdPrevstatus
        {
            get { return Entity?.OrdPrevstatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdPrevstatus, value))
                    {
                        Entity.OrdPrevstatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdPrevstatus);
                }
            }
        }

        public Boolean? OrdRequestAdditionalInfo
        {
            get { return Entity?.OrdRequestAdditionalInfo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdRequestAdditionalInfo, value))
                    {
                        Entity.OrdRequestAdditionalInfo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdRequestAdditionalInfo);
                }
            }
        }

        /// <summary>
        /// The setter does not update IsOrdRollingPo. That flag takes this value only once, at
        /// initialisation.
        /// </summary>
        public Boolean? OrdRollingPo
        {
            get { return Entity?.OrdRollingPo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdRollingPo, value))
                    {
                        Entity.OrdRollingPo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdRollingPo);
                }
            }
        }

        /// <summary>
        /// The title and priority rules read this stage, so changing it can turn those rules on or
        /// off when validation next runs.
        /// </summary>
        public PurchaseOrderStage? OrdStage
        {
            get { return Entity?.OrdStage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdStage, value))
                    {
                        Entity.OrdStage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdStage);
                }
            }
        }

        public Int32? OrdStock
        {
            get { return Entity?.OrdStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdStock, value))
                    {
                        Entity.OrdStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdStock);
                }
            }
        }

        /// <summary>
        /// OrdTotalCbm and OrdWeight are stored as given, with no range check.
        /// </summary>
        public Decimal? OrdTotalCbm
        {
            get { return Entity?.OrdTotalCbm; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdTotalCbm, value))
                    {
                        Entity.OrdTotalCbm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdTotalCbm);
                }
            }
        }

        public Boolean? OrdTracked
        {
            get { return Entity?.OrdTracked; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdTracked, value))
                    {
                        Entity.OrdTracked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdTracked);
                }
            }
        }

        public Int32? OrdTransNo
        {
            get { return Entity?.OrdTransNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdTransNo, value))
                    {
                        Entity.OrdTransNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdTransNo);
                }
            }
        }

        /// <summary>
        /// The order type is stored, but no rule here reads it, so changing it does not alter which
        /// fields are required.
        /// </summary>
        public PurchaseOrderType? OrdType
        {
            get { return Entity?.OrdType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdType, value))
                    {
                        Entity.OrdType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdType);
                }
            }
        }

        /// <summary>
        /// OrdTypeAppCerRec and OrdTypeAppCerReq are independent nullable flags, and setting one
        /// never changes the other.
        /// </summary>
        public Boolean? OrdTypeAppCerRec
        {
            get { return Entity?.OrdTypeAppCerRec; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdTypeAppCerRec, value))
                    {
                        Entity.OrdTypeAppCerRec = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdTypeAppCerRec);
                }
            }
        }

        public Boolean? OrdTypeAppCerReq
        {
            get { return Entity?.OrdTypeAppCerReq; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdTypeAppCerReq, value))
                    {
                        Entity.OrdTypeAppCerReq = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdTypeAppCerReq);
                }
            }
        }

        public Decimal? OrdWeight
        {
            get { return Entity?.OrdWeight; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdWeight, value))
                    {
                        Entity.OrdWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdWeight);
                }
            }
        }

        /// <summary>
        /// This stores the value as given, with no range check.
        /// </summary>
        public Int32? PaymentTerm
        {
            get { return Entity?.PaymentTerm; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaymentTerm, value))
                    {
                        Entity.PaymentTerm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentTerm);
                }
            }
        }

        /// <summary>
        /// This is the only non-nullable amount in the class. It follows the same change-tracking
        /// pattern as the other properties.
        /// </summary>
        public decimal BaseCurrencyAmount
        {
            // Unlike the nullable properties, this reports 0 rather than null when no entity is
            // loaded, so bindings always receive a number.
            get { return Entity != null ? Entity.BaseCurrencyAmount : 0; }
            set
            {
                // When no entity is loaded, the assignment is ignored and no change notification
                // is raised.
                if (Entity != null)
                {
                    // Equals compares boxed decimals by value, so 1.0 and 1.00 count as equal and
                    // do not mark the order as changed.
                    if (!Equals(Entity.BaseCurrencyAmount, value))
                    {
                        Entity.BaseCurrencyAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseCurrencyAmount);
                }
            }
        }
        #endregion

        #region Initialise
        /// <summary>
        /// This registers one rule per property name, and each rule returns an error message or
        /// null when the value passes. The rules read the current property values every time they
        /// run, so they follow later changes to status, stage and flags without being registered
        /// again.
        /// </summary>
        private void AddValidationRules()
        {
            // The key comes from the property expression, so renaming the property keeps the key
            // in step with its binding.
            ValidationRules.Add(GetPropertyName(() => OrdOrderName), delegate
            {
                // The title is required only for live orders at the Operator, Supplier or Invoice
                // stage. At any other stage, or once the order is rejected or cancelled, an empty
                // title passes. A null OrdStage matches none of the listed stages, so the title is
                // then optional.
                if ((OrdStatus != PurchaseOrderStatus.Rejected && OrdStatus != PurchaseOrderStatus.Cancelled)
                    && (OrdStage == PurchaseOrderStage.Operator || OrdStage == PurchaseOrderStage.Supplier || OrdStage == PurchaseOrderStage.Invoice))
                {
                    // IsNullOrWhiteSpace treats null, empty and all-space titles the same, so "
                    // " fails the rule just as null does.
                    if (string.IsNullOrWhiteSpace(OrdOrderName))
                    {
                        // Example: OrdStatus null, OrdStage Supplier and OrdOrderName "  " pass
                        // both checks above, so this message is returned. With OrdStatus
                        // Cancelled, the same title reaches the null below.
                        return "Title is mandatory.";
                    }
                }
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => OrdDateExpectDelivery), delegate
            {
                // The expected delivery date is required whatever the status or stage, so even
                // rejected or cancelled orders fail validation without it.
                if (!OrdDateExpectDelivery.HasValue)
                {
                    return "Expected delivery date is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => AccId), delegate
            {
                // The account code is required whatever the status or stage. A code made only of
                // spaces fails the rule.
                if (string.IsNullOrWhiteSpace(AccId))
                {
                    // Example: AccId "" or "   " returns this message, while "A" returns null.
                    return "Account code is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => OrdClaims), delegate
            {
                // Each auxiliary rule fires only when ApplicableAuxFlags is set and its flag is
                // exactly true. With no flags object, or a flag that is null or false, the field
                // is optional. Checking for null first keeps the rule from dereferencing a missing
                // flags object.
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxClaims.HasValue && ApplicableAuxFlags.AuxClaims == true && (string.IsNullOrWhiteSpace(OrdClaims)))
                {
                    // Example: AuxClaims true with OrdClaims "" returns this message. AuxClaims
                    // false or null, or ApplicableAuxFlags null, returns null whatever OrdClaims
                    // holds.
                    return "Insurance claim is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => OrdSeasonal), delegate
            {
                // This rule follows the same pattern as the claims rule, keyed on AuxSeasonal.
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxSeasonal.HasValue && ApplicableAuxFlags.AuxSeasonal == true && (string.IsNullOrWhiteSpace(OrdSeasonal)))
                {
                    // Example: AuxSeasonal true and OrdSeasonal null return this message. Once
                    // Cleanup has cleared the flags, the same field passes.
                    return "Seasonal is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => OrdNationality), delegate
            {
                // This rule follows the same pattern, keyed on AuxNationality.
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxNationality.HasValue && ApplicableAuxFlags.AuxNationality == true && (string.IsNullOrWhiteSpace(OrdNationality)))
                {
                    // Returned only when AuxNationality is true and the nationality is blank. Any
                    // non-blank value passes, since no format is checked.
                    return "Nationality is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => OrdRank), delegate
            {
                // This rule follows the same pattern, keyed on AuxRank.
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxRank.HasValue && ApplicableAuxFlags.AuxRank == true && (string.IsNullOrWhiteSpace(OrdRank)))
                {
                    // As with the other auxiliary fields, any non-blank rank passes, and the text
                    // is not checked against a list here.
                    return "Rank is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => OrdAuxvessel), delegate
            {
                // This rule follows the same pattern, keyed on AuxVessel.
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxVessel.HasValue && ApplicableAuxFlags.AuxVessel == true && (string.IsNullOrWhiteSpace(OrdAuxvessel)))
                {
                    // Returned only for a blank vessel while AuxVessel is true. Replacing
                    // ApplicableAuxFlags with an object whose AuxVessel is false makes the same
                    // value pass.
                    return "Vessel is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => OrdAuxgen1), delegate
            {
                // This rule follows the same pattern, keyed on AuxGeneral1.
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxGeneral1.HasValue && ApplicableAuxFlags.AuxGeneral1 == true && (string.IsNullOrWhiteSpace(OrdAuxgen1)))
                {
                    // A blank value with AuxGeneral1 true gives this message, and anything else
                    // gives null.
                    return "General 1 is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => OrdAuxgen3), delegate
            {
                // This rule follows the same pattern, keyed on AuxGeneral3.
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxGeneral3.HasValue && ApplicableAuxFlags.AuxGeneral3 == true && (string.IsNullOrWhiteSpace(OrdAuxgen3)))
                {
                    // A blank value with AuxGeneral3 true gives this message, and anything else
                    // gives null.
                    return "General 3 is mandatory.";
                }
                return null;
            });

            // Unlike the title rule, this check lets a null OrdStage through, because null is not
            // equal to Invoice. An order with no stage yet can therefore still need a
            // justification.
            ValidationRules.Add(GetPropertyName(() => OrdPriorityJustification), delegate
            {
                // Both priority rules apply only while the order is live and not yet at the
                // invoice stage. Rejected or cancelled orders, and orders at the Invoice stage,
                // never require a justification, even when CanShowReasonAndJustification is true.
                if ((OrdStatus != PurchaseOrderStatus.Rejected && OrdStatus != PurchaseOrderStatus.Cancelled)
                    && (OrdStage != PurchaseOrderStage.Invoice))
                {
                    // Both conditions must hold. With CanShowReasonAndJustification false, a blank
                    // justification passes. A value made only of spaces counts as blank.
                    if (CanShowReasonAndJustification && string.IsNullOrWhiteSpace(OrdPriorityJustification))
                    {
                        // Example: OrdStatus null, OrdStage Operator,
                        // CanShowReasonAndJustification true and an empty justification return
                        // this message. The same values at the Invoice stage return null.
                        return "Justification is mandatory.";
                    }
                }
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => PatIdPriorityReason), delegate
            {
                // This repeats the justification rule, so the reason and the justification are
                // required under the same conditions. If you change one rule, change the other to
                // match, or the screen can demand one field without the other.
                if ((OrdStatus != PurchaseOrderStatus.Rejected && OrdStatus != PurchaseOrderStatus.Cancelled)
                    && (OrdStage != PurchaseOrderStage.Invoice))
                {
                    // The rule has no effect while CanShowReasonAndJustification is false, so the
                    // reason field stays optional until the flag is turned on.
                    if (CanShowReasonAndJustification && string.IsNullOrWhiteSpace(PatIdPriorityReason))
                    {
                        // Example: with the flag true and PatIdPriorityReason null at the Supplier
                        // stage, this message is returned. Set the status to Rejected and the rule
                        // returns null.
                        return "Priority reason is mandatory.";
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// The auxiliary flags are dropped before the base cleanup runs. After this, every
        /// auxiliary rule treats its field as optional.
        /// </summary>
        public override void Cleanup()
        {
            // The null check skips the setter when the flags are already absent, so cleanup raises
            // no extra change notification.
            if (ApplicableAuxFlags != null)
            {
                // Going through the property raises a change notification, so anything bound to
                // the flags sees them cleared.
                ApplicableAuxFlags = null;
            }
            // The base cleanup runs last, so the flags are already cleared when it executes.
            base.Cleanup();
        }
        /// <summary>
        /// The two flags are copied before the rules are added, and a null nullable value becomes
        /// false, so they always hold a definite bool.
        /// </summary>
        private void OnInitialised()
        {
            // A null OrdApplicableForDryDock becomes false here.
            IsOrdApplicableForDryDock = (OrdApplicableForDryDock.HasValue) ? OrdApplicableForDryDock.Value : false;
            // A null OrdRollingPo becomes false here.
            IsOrdRollingPo = (OrdRollingPo.HasValue) ? OrdRollingPo.Value : false;
            // This must run only once per instance, because calling it again would add a second
            // rule under the same property name.
            AddValidationRules();
        }
        #endregion

        /// <summary>
        /// Assignment has no equality check, so every set raises a notification, even for the same
        /// object. The auxiliary rules read this live, so a new flags object changes which fields
        /// are required on the next validation run. Setting it does not itself revalidate.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Accounts.ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set
            {
                _applicableAuxFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        /// <summary>
        /// Writes only the view-model field. It never marks the order dirty and always raises a
        /// notification, even when the value is unchanged.
        /// </summary>
        public bool IsOrdApplicableForDryDock
        {
            get { return _isOrdApplicableForDryDock; }
            set
            {
                _isOrdApplicableForDryDock = value;
                RaisePropertyChanged(() => IsOrdApplicableForDryDock);
            }
        }

        /// <summary>
        /// Read live by the justification and priority-reason rules. Changing it does not
        /// revalidate, so the new value takes effect on the next validation run.
        /// </summary>
        public bool CanShowReasonAndJustification
        {
            get { return _canShowReasonAndJustification; }
            set
            {
                _canShowReasonAndJustification = value;
                RaisePropertyChanged(() => CanShowReasonAndJustification);
            }
        }

        /// <summary>
        /// Holds the copy made in OnInitialised unless a caller assigns it. It never writes back to
        /// OrdRollingPo on the entity.
        /// </summary>
        public bool IsOrdRollingPo
        {
            get { return _isOrdRollingPo; }
            set
            {
                _isOrdRollingPo = value;
                RaisePropertyChanged(() => IsOrdRollingPo);
            }
        }

        /// <summary>
        /// Equals on two strings is ordinal and case-sensitive, so changing "ab1" to "AB1" marks
        /// the order dirty, and null and "" count as different values. The same holds for every
        /// string property below.
        /// </summary>
        public string AccId
        {
            get { return Entity == null ? default(string) : Entity.AccId; }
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
        /// Required only while ApplicableAuxFlags has AuxGeneral1 true. Otherwise any value,
        /// including null, passes.
        /// </summary>
        public string OrdAuxgen1
        {
            get { return Entity == null ? default(string) : Entity.OrdAuxgen1; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAuxgen1, value))
                    {
                        Entity.OrdAuxgen1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAuxgen1);
                }
            }
        }

        /// <summary>
        /// Tied to AuxGeneral3 in the same way as OrdAuxgen1 is tied to AuxGeneral1.
        /// </summary>
        public string OrdAuxgen3
        {
            get { return Entity == null ? default(string) : Entity.OrdAuxgen3; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAuxgen3, value))
                    {
                        Entity.OrdAuxgen3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAuxgen3);
                }
            }
        }

        /// <summary>
        /// Tied to AuxVessel. The field is optional whenever that flag is null or false.
        /// </summary>
        public string OrdAuxvessel
        {
            get { return Entity == null ? default(string) : Entity.OrdAuxvessel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdAuxvessel, value))
                    {
                        Entity.OrdAuxvessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAuxvessel);
                }
            }
        }

        /// <summary>
        /// Tied to AuxClaims. Clearing ApplicableAuxFlags, as Cleanup does, makes it optional
        /// again.
        /// </summary>
        public string OrdClaims
        {
            get { return Entity == null ? default(string) : Entity.OrdClaims; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdClaims, value))
                    {
                        Entity.OrdClaims = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdClaims);
                }
            }
        }

        /// <summary>
        /// Tied to AuxNationality and checked only for blankness, not for content.
        /// </summary>
        public string OrdNationality
        {
            get { return Entity == null ? default(string) : Entity.OrdNationality; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdNationality, value))
                    {
                        Entity.OrdNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdNationality);
                }
            }
        }

        /// <summary>
        /// Checked by the title rule. Retyping the same title does not call AddConditionalIsDirty,
        /// because the value has not changed.
        /// </summary>
        public string OrdOrderName
        {
            get { return Entity == null ? default(string) : Entity.OrdOrderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdOrderName, value))
                    {
                        Entity.OrdOrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdOrderName);
                }
            }
        }

        /// <summary>
        /// Paired with PatIdPriorityReason. Both are checked under the same status, stage and
        /// CanShowReasonAndJustification conditions.
        /// </summary>
        public string OrdPriorityJustification
        {
            get { return Entity == null ? default(string) : Entity.OrdPriorityJustification; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdPriorityJustification, value))
                    {
                        Entity.OrdPriorityJustification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdPriorityJustification);
                }
            }
        }

        /// <summary>
        /// The rule tests only for blankness, so any non-blank text satisfies it.
        /// </summary>
        public string PatIdPriorityReason
        {
            get { return Entity == null ? default(string) : Entity.PatIdPriorityReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatIdPriorityReason, value))
                    {
                        Entity.PatIdPriorityReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdPriorityReason);
                }
            }
        }

        /// <summary>
        /// Tied to AuxSeasonal in the same way as the other auxiliary fields.
        /// </summary>
        public string OrdSeasonal
        {
            get { return Entity == null ? default(string) : Entity.OrdSeasonal; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdSeasonal, value))
                    {
                        Entity.OrdSeasonal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdSeasonal);
                }
            }
        }

        /// <summary>
        /// Tied to AuxRank in the same way as the other auxiliary fields.
        /// </summary>
        public string OrdRank
        {
            get { return Entity == null ? default(string) : Entity.OrdRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdRank, value))
                    {
                        Entity.OrdRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdRank);
                }
            }
        }

        /// <summary>
        /// Read by the title rule and both priority rules. Rejected or Cancelled switches them off,
        /// while null counts as a live order. The global:: prefix names the same enum that the
        /// using directive brings in.
        /// </summary>
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrdStatus
        {
            get { return Entity == null ? default(global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus?) : Entity.OrdStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdStatus, value))
                    {
                        Entity.OrdStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdStatus);
                }
            }
        }

        /// <summary>
        /// No rule is registered for notes, so they are always optional. The object.Equals and
        /// this-qualified forms behave the same as the plain Equals and property references used
        /// elsewhere.
        /// </summary>
        public string OrdNotes
        {
            get { return Entity != null ? Entity.OrdNotes : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdNotes, value))
                    {
                        Entity.OrdNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrdNotes);
                }
            }
        }
    }
}
