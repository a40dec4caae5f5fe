/*
 * Exposes the fields of an AccountingCompanyPreview entity as bindable properties, and keeps a
 * selection flag with an optional callback for use in lists. Each setter follows the same steps.
 * It does nothing while Entity is null. It writes through and asks the base for conditional dirty
 * marking only when the value differs under object.Equals. It then raises PropertyChanged for its
 * own name, whether or not the value changed. The constructors differ only in the entity, the
 * flags passed to BaseEntityWrapper and the stored selection callback and view mode.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

public partial class AccountingCompanyPreviewViewModel : BaseEntityWrapper<AccountingCompanyPreview>
{
        /// <summary>
        /// Adds nothing to the base construction. While Entity is null, every getter below returns
        /// null, false or 0, and every setter returns at once without notifying.
        /// </summary>
        public AccountingCompanyPreviewViewModel()
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public AccountingCompanyPreviewViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public AccountingCompanyPreviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccountingCompanyPreview(), context, true, isStartMarkingDirty, true)
        {
        }

    /// <summary>
    /// Every property in this region uses the shape shown here, so a change to the dirty or
    /// notification rules must be repeated in each setter.
    /// </summary>
    public string AccountingCompanyId
    {
        // The null-conditional read lets a binding query the property before an entity exists
        // without throwing.
        get { return Entity?.AccountingCompanyId; }
        set
        {
            // Returning here also skips RaisePropertyChanged, so a bound control gets no
            // notification when it writes to an empty wrapper.
            if (Entity == null) return;
            // The static object.Equals treats two nulls as equal and compares strings by value, so
            // assigning the same text again does not mark the wrapper dirty.
            if (!Equals(Entity.AccountingCompanyId, value))
            {
                Entity.AccountingCompanyId = value;
                // This runs only on a real change, which keeps repeated identical assignments from
                // dirtying the wrapper.
                AddConditionalIsDirty();
            }

            // Notification happens even when the value was unchanged. Setting "C01" over "C01"
            // still raises PropertyChanged, though it adds no dirty mark.
            RaisePropertyChanged(() => AccountingCompanyId);
        }
    }

    public string AccountingCompanyName
    {
        get { return Entity?.AccountingCompanyName; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AccountingCompanyName, value))
            {
                Entity.AccountingCompanyName = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AccountingCompanyName);
        }
    }

    /// <summary>
    /// The status id and its description are stored independently, and setting one never updates
    /// the other.
    /// </summary>
    public string AccountingCompanyStatusId
    {
        get { return Entity?.AccountingCompanyStatusId; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AccountingCompanyStatusId, value))
            {
                Entity.AccountingCompanyStatusId = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AccountingCompanyStatusId);
        }
    }

    public string AccountingCompanyStatusDescription
    {
        get { return Entity?.AccountingCompanyStatusDescription; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AccountingCompanyStatusDescription, value))
            {
                Entity.AccountingCompanyStatusDescription = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AccountingCompanyStatusDescription);
        }
    }

    public bool IsMultiVesselCompany
    {
        // Comparing the lifted bool? to true folds a missing entity into false. A getter therefore
        // never reports null for this flag.
        get { return Entity?.IsMultiVesselCompany == true; }
        set
        {
            if (Entity == null) return;
            // Both bools are boxed for object.Equals, which compares the values, so true over true
            // counts as no change.
            if (!Equals(Entity.IsMultiVesselCompany, value))
            {
                Entity.IsMultiVesselCompany = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => IsMultiVesselCompany);
        }
    }

    public string VesselName
    {
        get { return Entity?.VesselName; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.VesselName, value))
            {
                Entity.VesselName = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => VesselName);
        }
    }

    /// <summary>
    /// ChartHeaderId and ChartName are kept separately. Changing the header id leaves the name as
    /// it was.
    /// </summary>
    public string ChartHeaderId
    {
        get { return Entity?.ChartHeaderId; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.ChartHeaderId, value))
            {
                Entity.ChartHeaderId = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => ChartHeaderId);
        }
    }

    public string BaseCurrency
    {
        get { return Entity?.BaseCurrency; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BaseCurrency, value))
            {
                Entity.BaseCurrency = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => BaseCurrency);
        }
    }

    public string CoySourceLocation
    {
        get { return Entity?.CoySourceLocation; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CoySourceLocation, value))
            {
                Entity.CoySourceLocation = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => CoySourceLocation);
        }
    }

    /// <summary>
    /// With DateTime?, object.Equals sees two nulls as equal and compares boxed dates by value, so
    /// clearing an already empty date causes no dirty mark.
    /// </summary>
    public DateTime? FinancialYearStartDate
    {
        get { return Entity?.FinancialYearStartDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.FinancialYearStartDate, value))
            {
                Entity.FinancialYearStartDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => FinancialYearStartDate);
        }
    }

    /// <summary>
    /// No ordering check is made against FinancialYearStartDate, so any pair of dates is accepted.
    /// </summary>
    public DateTime? FinancialYearEndDate
    {
        get { return Entity?.FinancialYearEndDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.FinancialYearEndDate, value))
            {
                Entity.FinancialYearEndDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => FinancialYearEndDate);
        }
    }

    public bool IsInactive
    {
        get { return Entity?.IsInactive == true; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.IsInactive, value))
            {
                Entity.IsInactive = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => IsInactive);
        }
    }

    public DateTime? SalesLedgerCutOffDate
    {
        get { return Entity?.SalesLedgerCutOffDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.SalesLedgerCutOffDate, value))
            {
                Entity.SalesLedgerCutOffDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => SalesLedgerCutOffDate);
        }
    }

    public DateTime? PurchaseLedgerCutOffDate
    {
        get { return Entity?.PurchaseLedgerCutOffDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.PurchaseLedgerCutOffDate, value))
            {
                Entity.PurchaseLedgerCutOffDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => PurchaseLedgerCutOffDate);
        }
    }

    public int DeferredInvoicesCount
    {
        // The null-coalescing 0 means an empty wrapper reports a count of zero rather than
        // failing.
        get { return Entity?.DeferredInvoicesCount ?? 0; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DeferredInvoicesCount, value))
            {
                Entity.DeferredInvoicesCount = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => DeferredInvoicesCount);
        }
    }

    /// <summary>
    /// No range check is made, so negative counts pass straight through to the entity.
    /// </summary>
    public int PrePaymentInvoicesCount
    {
        get { return Entity?.PrePaymentInvoicesCount ?? 0; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.PrePaymentInvoicesCount, value))
            {
                Entity.PrePaymentInvoicesCount = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => PrePaymentInvoicesCount);
        }
    }

    public string AccountingCompanyType
    {
        get { return Entity?.AccountingCompanyType; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AccountingCompanyType, value))
            {
                Entity.AccountingCompanyType = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AccountingCompanyType);
        }
    }

    public string ChartName
    {
        get { return Entity?.ChartName; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.ChartName, value))
            {
                Entity.ChartName = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => ChartName);
        }
    }

    /// <summary>
    /// Unlike the plain bool flags, this nullable one returns null both when Entity is null and
    /// when the stored value is null. Callers cannot tell those two cases apart.
    /// </summary>
    public bool? IsChartDeleted
    {
        get { return Entity?.IsChartDeleted; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.IsChartDeleted, value))
            {
                Entity.IsChartDeleted = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => IsChartDeleted);
        }
    }

    public DateTime? LastRevaluationDate
    {
        get { return Entity?.LastRevaluationDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.LastRevaluationDate, value))
            {
                Entity.LastRevaluationDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => LastRevaluationDate);
        }
    }

    public DateTime? LastPOAccrualDate
    {
        get { return Entity?.LastPOAccrualDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.LastPOAccrualDate, value))
            {
                Entity.LastPOAccrualDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => LastPOAccrualDate);
        }
    }

    public DateTime? LastInvAccrualDate
    {
        get { return Entity?.LastInvAccrualDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.LastInvAccrualDate, value))
            {
                Entity.LastInvAccrualDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => LastInvAccrualDate);
        }
    }

    public DateTime? LastDepreciationDate
    {
        get { return Entity?.LastDepreciationDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.LastDepreciationDate, value))
            {
                Entity.LastDepreciationDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => LastDepreciationDate);
        }
    }

    /// <summary>
    /// Boxed decimals compare by numeric value. Assigning 1.00m over a stored 1.0m counts as
    /// unchanged, so the entity keeps 1.0m and nothing is marked dirty.
    /// </summary>
    public decimal? Amount
    {
        get { return Entity?.Amount; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.Amount, value))
            {
                Entity.Amount = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => Amount);
        }
    }

    public DateTime? GeneralLedgerCutOffDate
    {
        get { return Entity?.GeneralLedgerCutOffDate; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.GeneralLedgerCutOffDate, value))
            {
                Entity.GeneralLedgerCutOffDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => GeneralLedgerCutOffDate);
        }
    }

    public string AccountingOffice
    {
        get { return Entity?.AccountingOffice; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AccountingOffice, value))
            {
                Entity.AccountingOffice = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AccountingOffice);
        }
    }

    public bool IsTravelType
    {
        get { return Entity?.IsTravelType == true; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.IsTravelType, value))
            {
                Entity.IsTravelType = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => IsTravelType);
        }
    }

    public bool IsAPSupplierGroup
    {
        get { return Entity?.IsAPSupplierGroup == true; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.IsAPSupplierGroup, value))
            {
                Entity.IsAPSupplierGroup = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => IsAPSupplierGroup);
        }
    }

    public string HomeServer
    {
        get { return Entity?.HomeServer; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.HomeServer, value))
            {
                Entity.HomeServer = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => HomeServer);
        }
    }

    /// <summary>
    /// The bool passed here lands in the isStartMarkingDirty parameter of the five-argument
    /// constructor. No selection callback is set and view mode stays off.
    /// </summary>
    public AccountingCompanyPreviewViewModel(AccountingCompanyPreview entity, INavigationContext context, bool isMutable)
        : this(entity, context, isMutable, null, false)
    {
    }

    /// <summary>
    /// A preview used as a selected item: dirty marking starts at once, with no selection
    /// callback and not in view mode.
    /// </summary>
    public AccountingCompanyPreviewViewModel(AccountingCompanyPreview entity, INavigationContext context)
        : this(entity, context, true, null, false)
    {
    }

    /// <summary>
    /// This differs from the new-entity constructor by passing false as the third base argument,
    /// and by keeping the caller's entity instead of creating one.
    /// </summary>
    public AccountingCompanyPreviewViewModel(AccountingCompanyPreview entity,
        INavigationContext context,
        bool isStartMarkingDirty,
        Action isSelectedChanged, bool isViewMode) : base(entity, context, false, isStartMarkingDirty, true)
    {
        // The callback may be null. RaiseIsSelectedChanged checks for that before invoking it.
        IsSelectedChanged = isSelectedChanged;
        _isViewMode = isViewMode;
    }

    /// <summary>
    /// Because this is a public field rather than an event, assigning it replaces any earlier
    /// callback instead of adding another.
    /// </summary>
    public Action IsSelectedChanged;
    private bool _isViewMode = false;

    #region Custom Properties

    /// <summary>
    /// Built from the two properties on each read, so an empty wrapper yields " - ". The Id and
    /// Name setters raise change only for their own names, so a binding to this value is not
    /// refreshed when either part changes.
    /// </summary>
    public string AccountingCompanyIdAndName => AccountingCompanyId + " - " + AccountingCompanyName;
    private bool _isIconVisible;
    private bool? _isPostFixtureDataloy;
    /// <summary>
    /// This field is nullable, so it stays null until a selection state is first stored.
    /// </summary>
    private bool? _isSelected;

    #endregion Custom Properties

    #region Methods

    /// <summary>
    /// The null check lets wrappers built without a callback go through selection changes without
    /// throwing.
    /// </summary>
    private void RaiseIsSelectedChanged()
    {
        if (IsSelectedChanged != null)
        {
            IsSelectedChanged();
        }
    }

    /// <summary>
    /// Writes the backing field directly and raises IsSelected. It does not invoke the
    /// IsSelectedChanged callback and does not touch dirty state, so a selection set from code
    /// updates the view without re-entering selection handling.
    /// </summary>
    public void SetIsSelectedInternally(bool isSelected)
    {
        _isSelected = isSelected;
        RaisePropertyChanged(() => IsSelected);
    }

    #endregion Methods
}
