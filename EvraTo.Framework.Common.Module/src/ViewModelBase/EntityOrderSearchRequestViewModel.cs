/*
 * Holds the filter values of an order search as bindable properties over a wrapped
 * EntityOrderSearchRequest, with the same null-entity and change-detection rules as the other
 * entity wrappers. Five of the filters (CoyId, OrderNumber, SupplierId, AccountCode and
 * OrderTitle) also call a partial-method hook after a real change, so another part of this partial
 * class can react to it. SetIsMinimumFiltersSelected uses those same five to decide whether any
 * primary filter is filled. If none is, it clears the type, stage and date filters and invokes the
 * ResetSelectedOrderStageStatus callback. CreateValidation registers a date-range rule on
 * ToOrderDate.
 */
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityOrderSearchRequestViewModel : BaseEntityWrapper<EntityOrderSearchRequest>
    {
        #region Delegates
        /// <summary>
        /// Optional callback assigned from outside; it is null-checked before use, so leaving it
        /// unset is allowed and only skips that step of the reset.
        /// </summary>
        public Action ResetSelectedOrderStageStatus;
        #endregion


        #region Declarations
        /// <summary>
        /// Backing field for IsMinimumFiltersSelected; it starts as false until the flag is first
        /// computed or set.
        /// </summary>
        private bool _isMinimumFiltersSelected;
        #endregion

        #region Properties
        public String CoyId
        {
            get
            {
                return this.Entity != null ? this.Entity.CoyId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                        // The hook is called only when the value really changed, after the entity
                        // and dirty state are updated, so an implementation sees the new CoyId. If
                        // no other part of this partial class implements the hook, the call does
                        // nothing.
                        OnCoyIdChanged();
                    }
                    this.RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public String OrderNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                        OnOrderNumberChanged();
                    }
                    this.RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public String SupplierId
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierId, value))
                    {
                        this.Entity.SupplierId = value;
                        this.AddConditionalIsDirty();
                        OnSupplierIdChanged();
                    }
                    this.RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        public String AccountCode
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                        OnAccountCodeChanged();
                    }
                    this.RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public String OrderTitle
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderTitle : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderTitle, value))
                    {
                        this.Entity.OrderTitle = value;
                        this.AddConditionalIsDirty();
                        // OrderTitle is the fifth filter with a hook, matching the five fields
                        // that SetIsMinimumFiltersSelected inspects.
                        OnOrderTitleChanged();
                    }
                    this.RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        /// <summary>
        /// StageId, StatusId, TypeId and the date filters have no change hooks, so changing them
        /// does not trigger anything beyond the dirty call and the notification.
        /// </summary>
        public String StageId
        {
            get
            {
                return this.Entity != null ? this.Entity.StageId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StageId, value))
                    {
                        this.Entity.StageId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StageId);
                }
            }
        }
        public String StatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public String TypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.TypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TypeId, value))
                    {
                        this.Entity.TypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TypeId);
                }
            }
        }
        /// <summary>
        /// Range bounds are stored exactly as given; the check that From is not after To lives in
        /// the validation rule, not in these setters.
        /// </summary>
        public DateTime? FromOrderDate
        {
            get
            {
                return this.Entity != null ? this.Entity.FromOrderDate : new DateTime?();
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FromOrderDate, value))
                    {
                        this.Entity.FromOrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromOrderDate);
                }
            }
        }
        public DateTime? ToOrderDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ToOrderDate : new DateTime?();
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ToOrderDate, value))
                    {
                        this.Entity.ToOrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ToOrderDate);
                }
            }
        }
        #endregion

        #region Private Methods
        private void CreateValidation()
        {
            // The rule is attached to ToOrderDate only, and an empty string means the value is
            // valid.
            AddPropertyValidation(() => ToOrderDate,
                                 delegate
                                 {
                                     string errormessage = string.Empty;
                                     // The rule compares calendar days only, and only when both
                                     // bounds are set. From on day 10 with To on day 9 fails. From
                                     // at 14:00 with To at 08:00 on the same day passes, and so
                                     // does any range with a missing bound.
                                     if (FromOrderDate.HasValue && ToOrderDate.HasValue && FromOrderDate.Value.Date > ToOrderDate.Value.Date)
                                     {
                                         errormessage = "To Date should be greater than or equal to From Date.";
                                     }
                                     return errormessage;
                                 });
        }

        /// <summary>
        /// Each reset below goes through the public setter, so with an entity attached every
        /// cleared value raises PropertyChanged, and it marks the wrapper dirty only if it was not
        /// already null.
        /// </summary>
        private void SetIsMinimumFiltersSelected()
        {
            // The result is true when any of the five primary filters holds a non-blank value; the
            // two negated groups together mean "not all five blank". Whitespace counts as blank,
            // so an OrderTitle of spaces with the other four empty gives false.
            IsMinimumFiltersSelected = !(string.IsNullOrWhiteSpace(CoyId) && string.IsNullOrWhiteSpace(OrderNumber) && string.IsNullOrWhiteSpace(SupplierId) && string.IsNullOrWhiteSpace(AccountCode)) || !(string.IsNullOrWhiteSpace(OrderTitle));
            if (!IsMinimumFiltersSelected)
            {
                TypeId = null;
                StageId = null;
                // The callback runs after TypeId and StageId are cleared but before the dates, so
                // it sees the type and stage already reset.
                if (ResetSelectedOrderStageStatus != null)
                {
                    ResetSelectedOrderStageStatus();
                }
                // FromOrderDate is cleared before ToOrderDate; once both are null, the ToOrderDate
                // rule has nothing to compare and returns no message.
                FromOrderDate = null;
                ToOrderDate = null;
            }
        }

        #endregion
        /// <summary>
        /// These are partial hooks with no return value, which C# allows to stay unimplemented; in
        /// that case the calls to them in the setters are dropped.
        /// </summary>
        partial void OnCoyIdChanged();
        partial void OnOrderNumberChanged();
        partial void OnSupplierIdChanged();
        partial void OnAccountCodeChanged();
        partial void OnOrderTitleChanged();

        public bool IsMinimumFiltersSelected
        {
            get { return _isMinimumFiltersSelected; }
            // The setter has no equality check, so every assignment raises PropertyChanged, even
            // when SetIsMinimumFiltersSelected recomputes the same value.
            set
            {
                _isMinimumFiltersSelected = value;
                RaisePropertyChanged(() => IsMinimumFiltersSelected);
            }
        }
    }
}
