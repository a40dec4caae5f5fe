/*
 * Exposes the fields of an InventoryStockVerificationHistoryResponse as bindable properties. These
 * are the verification identifiers, the stock quantity, the location and condition names, who
 * verified it and in what role, and a row number. Every setter follows one sequence against the
 * wrapped Entity: it runs a Changing hook that may rewrite the incoming value, then compares that
 * value with the stored one. On a real change it stores the value and calls AddConditionalIsDirty
 * and then a Changed hook; after that it raises a property notification. The hooks, OnCreated and
 * OnInitialised are empty private methods here, so as shown they leave values and flow unchanged.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VesselPMS
{
    public partial class InventoryStockVerificationHistoryResponseViewModel : BaseEntityWrapper<InventoryStockVerificationHistoryResponse>
    {
        public string VshId
        {
            // Returns null when no entity is wrapped, so bindings read an empty value instead of
            // failing.
            get => Entity != null ? Entity.VshId : null;
            set
            {
                // Without an entity the assignment is dropped: no hook runs, nothing is stored and
                // no notification is raised.
                if (Entity != null)
                {
                    // The hook runs before the comparison and receives value by ref, so whatever
                    // it leaves in value is what gets compared and stored.
                    OnVshIdChanging(ref value);
                    // object.Equals compares strings by content and treats two nulls as equal, so
                    // re-assigning the same text or null again counts as no change.
                    if (!object.Equals(Entity.VshId, value))
                    {
                        Entity.VshId = value;
                        AddConditionalIsDirty();
                        // The Changed hook fires only after the new value is stored and the dirty
                        // call is made, and never for an unchanged value.
                        OnVshIdChanged();
                    }
                    // Raised whether or not the value changed, as long as an entity exists.
                    RaisePropertyChanged(() => VshId);
                }
            }
        }

        public string VesId
        {
            get => Entity != null ? Entity.VesId : null;
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VivId
        {
            get => Entity != null ? Entity.VivId : null;
            set
            {
                if (Entity != null)
                {
                    OnVivIdChanging(ref value);
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                        OnVivIdChanged();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string PilId
        {
            get => Entity != null ? Entity.PilId : null;
            set
            {
                if (Entity != null)
                {
                    OnPilIdChanging(ref value);
                    if (!object.Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                        OnPilIdChanged();
                    }
                    RaisePropertyChanged(() => PilId);
                }
            }
        }

        public int StockQuantity
        {
            // Returns 0 when no entity is wrapped, which a binding cannot tell apart from a stored
            // quantity of 0.
            get => Entity != null ? Entity.StockQuantity : 0;
            set
            {
                if (Entity != null)
                {
                    OnStockQuantityChanging(ref value);
                    // Both ints are boxed for object.Equals, which still compares them by value.
                    // Storing 5 over 5 skips AddConditionalIsDirty and OnStockQuantityChanged but
                    // still raises the notification.
                    if (!object.Equals(Entity.StockQuantity, value))
                    {
                        Entity.StockQuantity = value;
                        AddConditionalIsDirty();
                        OnStockQuantityChanged();
                    }
                    RaisePropertyChanged(() => StockQuantity);
                }
            }
        }

        public string LocationName
        {
            get => Entity != null ? Entity.LocationName : null;
            set
            {
                if (Entity != null)
                {
                    OnLocationNameChanging(ref value);
                    if (!object.Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                        OnLocationNameChanged();
                    }
                    RaisePropertyChanged(() => LocationName);
                }
            }
        }

        public string ConditionName
        {
            get => Entity != null ? Entity.ConditionName : null;
            set
            {
                if (Entity != null)
                {
                    OnConditionNameChanging(ref value);
                    if (!object.Equals(Entity.ConditionName, value))
                    {
                        Entity.ConditionName = value;
                        AddConditionalIsDirty();
                        OnConditionNameChanged();
                    }
                    RaisePropertyChanged(() => ConditionName);
                }
            }
        }

        public string VerifiedBy
        {
            get => Entity != null ? Entity.VerifiedBy : null;
            set
            {
                if (Entity != null)
                {
                    OnVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.VerifiedBy, value))
                    {
                        Entity.VerifiedBy = value;
                        AddConditionalIsDirty();
                        OnVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => VerifiedBy);
                }
            }
        }

        public string VerifiedByRole
        {
            get => Entity != null ? Entity.VerifiedByRole : null;
            set
            {
                if (Entity != null)
                {
                    OnVerifiedByRoleChanging(ref value);
                    if (!object.Equals(Entity.VerifiedByRole, value))
                    {
                        Entity.VerifiedByRole = value;
                        AddConditionalIsDirty();
                        OnVerifiedByRoleChanged();
                    }
                    RaisePropertyChanged(() => VerifiedByRole);
                }
            }
        }

        public int RowNumber
        {
            // Like StockQuantity, this reads 0 when there is no entity.
            get => Entity != null ? Entity.RowNumber : 0;
            set
            {
                if (Entity != null)
                {
                    OnRowNumberChanging(ref value);
                    // Setting 3 when the row number is 0 stores 3, calls AddConditionalIsDirty and
                    // OnRowNumberChanged, then notifies.
                    if (!object.Equals(Entity.RowNumber, value))
                    {
                        Entity.RowNumber = value;
                        AddConditionalIsDirty();
                        OnRowNumberChanged();
                    }
                    RaisePropertyChanged(() => RowNumber);
                }
            }
        }


        /// <summary>
        /// Defaults isStartMarkingDirty to true and forwards to the overload below.
        /// </summary>
        public InventoryStockVerificationHistoryResponseViewModel(InventoryStockVerificationHistoryResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing response and runs only OnInitialised. OnCreated is called only by the
        /// overload that builds a new response.
        /// </summary>
        public InventoryStockVerificationHistoryResponseViewModel(InventoryStockVerificationHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        public InventoryStockVerificationHistoryResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new empty response and passes true as the third base argument, unlike the
        /// entity overload. It then runs OnCreated before OnInitialised.
        /// </summary>
        public InventoryStockVerificationHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InventoryStockVerificationHistoryResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs neither OnCreated nor OnInitialised and supplies no entity or context to the base
        /// class.
        /// </summary>
        public InventoryStockVerificationHistoryResponseViewModel()
        {
        }

        /// <summary>
        /// Every hook from here down has an empty body, so a setter's only effects are the store,
        /// the dirty call and the notification.
        /// </summary>
        private void OnCreated() { }
        private void OnInitialised() { }
        private void OnVshIdChanging(ref string value) { }
        private void OnVshIdChanged() { }
        private void OnVesIdChanging(ref string value) { }
        private void OnVesIdChanged() { }
        private void OnVivIdChanging(ref string value) { }
        private void OnVivIdChanged() { }
        private void OnPilIdChanging(ref string value) { }
        private void OnPilIdChanged() { }
        /// <summary>
        /// The ref int lets this hook adjust a quantity before it is compared with the stored one.
        /// </summary>
        private void OnStockQuantityChanging(ref int value) { }
        private void OnStockQuantityChanged() { }
        private void OnVerifiedOnChanging(ref DateTime? value) { }
        private void OnVerifiedOnChanged() { }
        private void OnLocationNameChanging(ref string value) { }
        private void OnLocationNameChanged() { }
        private void OnConditionNameChanging(ref string value) { }
        private void OnConditionNameChanged() { }
        private void OnVerifiedByChanging(ref string value) { }
        private void OnVerifiedByChanged() { }
        private void OnVerifiedByRoleChanging(ref string value) { }
        private void OnVerifiedByRoleChanged() { }
        /// <summary>
        /// Same ref pattern as the quantity hook, applied to RowNumber before comparison.
        /// </summary>
        private void OnRowNumberChanging(ref int value) { }
        private void OnRowNumberChanged() { }
    }
}
