/*
 * Wraps an AccumulatorHistoryResponse entity so a view can bind to it, edit it and validate it.
 * Each entity property reads from the wrapped entity, falling back to null or the type default
 * when there is none. Writes are ignored without an entity, and only a changed value marks the
 * wrapper dirty. The entity constructors call OnInitialised, which seeds the pay scale selection
 * from the entity and registers the validation rules. Choosing a pay scale copies its id and name
 * into the entity and recomputes IsDeduction. Cleanup clears the selection before the base cleanup
 * runs.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccumulatorHistoryResponseViewModel : BaseEntityWrapper<AccumulatorHistoryResponse>
    {
        /// <summary>
        /// Backing field for IsDeduction, which is only recomputed when a pay scale is selected.
        /// </summary>
        private bool _isDeduction;






        #region Entity Properties

        public string PayPeriodId
        {
            // Without an entity the getter returns null rather than throwing, so bindings can read
            // before an entity is attached.
            get { return Entity != null ? Entity.PayPeriodId : null; }
            // Every entity property setter below follows the same pattern as this one.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares by value, so assigning "P1" over "P1" does not mark
                    // the wrapper dirty.
                    if (!object.Equals(Entity.PayPeriodId, value))
                    {
                        Entity.PayPeriodId = value;
                        AddConditionalIsDirty();
                    }

                    // Change notification is raised even when the value is unchanged, so bindings
                    // refresh on every assignment while the dirty state only moves on a real
                    // change.
                    RaisePropertyChanged(() => PayPeriodId);
                }
            }
        }

        public DateTime CreatedOn
        {
            // DateTime has no null, so a missing entity reads as DateTime.MinValue through
            // default(DateTime).
            get { return Entity != null ? Entity.CreatedOn : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public DateTime UpdatedOn
        {
            get { return Entity != null ? Entity.UpdatedOn : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public DateTime PeriodStartDate
        {
            get { return Entity != null ? Entity.PeriodStartDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PeriodStartDate, value))
                    {
                        Entity.PeriodStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PeriodStartDate);
                }
            }
        }

        public DateTime PeriodEndDate
        {
            get { return Entity != null ? Entity.PeriodEndDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PeriodEndDate, value))
                    {
                        Entity.PeriodEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PeriodEndDate);
                }
            }
        }

        public string PayScaleId
        {
            get { return Entity != null ? Entity.PayScaleId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleId, value))
                    {
                        Entity.PayScaleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayScaleId);
                }
            }
        }

        public string PayScaleName
        {
            get { return Entity != null ? Entity.PayScaleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleName, value))
                    {
                        Entity.PayScaleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayScaleName);
                }
            }
        }

        public decimal? AccumulativeValue
        {
            // Nullable, so a missing entity and an entity with no amount both read as null; the
            // validation rule treats both as blank.
            get { return Entity != null ? Entity.AccumulativeValue : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccumulativeValue, value))
                    {
                        Entity.AccumulativeValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccumulativeValue);
                }
            }
        }

        public bool IsInitialBalanceAccumulatorValue
        {
            // A missing entity reads as false.
            get { return Entity != null ? Entity.IsInitialBalanceAccumulatorValue : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInitialBalanceAccumulatorValue, value))
                    {
                        Entity.IsInitialBalanceAccumulatorValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsInitialBalanceAccumulatorValue);
                }
            }
        }

        public string PRLPeriodAccumulatorId
        {
            get { return Entity != null ? Entity.PRLPeriodAccumulatorId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PRLPeriodAccumulatorId, value))
                    {
                        Entity.PRLPeriodAccumulatorId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PRLPeriodAccumulatorId);
                }
            }
        }

        public string AdjustmentReason
        {
            get { return Entity != null ? Entity.AdjustmentReason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustmentReason, value))
                    {
                        Entity.AdjustmentReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdjustmentReason);
                }
            }
        }

        public bool IsPaid
        {
            get { return Entity != null ? Entity.IsPaid : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPaid, value))
                    {
                        Entity.IsPaid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPaid);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Convenience overload that starts dirty tracking, passing true for isStartMarkingDirty.
        /// </summary>
        public AccumulatorHistoryResponseViewModel(AccumulatorHistoryResponse entity, INavigationContext context) : this(entity, context, true) { }

        public AccumulatorHistoryResponseViewModel(AccumulatorHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { OnInitialised(); }

        public AccumulatorHistoryResponseViewModel(INavigationContext context) : this(context, true) { }

        public AccumulatorHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccumulatorHistoryResponse(), context, true, isStartMarkingDirty, true) { OnInitialised(); }

        /// <summary>
        /// This constructor does not call OnInitialised, so no pay scale is seeded and no
        /// validation rules are added.
        /// </summary>
        public AccumulatorHistoryResponseViewModel()
        {

        }

        private void OnInitialised()
        {
            if (Entity != null)
            {
                // The seeded detail carries only id and name. Its setter writes the same values
                // back, so nothing is marked dirty, and IsDeduction comes from the detail's unset
                // attribute type.
                SelectedAccumulatorPayscale = new ClientAccumulatorMappingDetail()
                {
                    PsnId = Entity.PayScaleId,
                    PSNName = Entity.PayScaleName,
                };
            }
            // Rules are registered after seeding so they check the values already copied from the
            // entity.
            AddValidationRules();
        }
        #endregion
        public bool IsDeduction { get => _isDeduction; set => Set(() => IsDeduction, ref _isDeduction, value); }

        private ClientAccumulatorMappingDetail _selectedAccumulatorPayscale;
        public ClientAccumulatorMappingDetail SelectedAccumulatorPayscale
        {
            get => _selectedAccumulatorPayscale; set
            {
                // Set returns false when the same instance is assigned again, so the copy below
                // runs only on an actual change.
                if (Set(() => SelectedAccumulatorPayscale, ref _selectedAccumulatorPayscale, value))
                {
                    // Assigning null changes the selection but leaves the entity's pay scale id
                    // and name as they were.
                    if (SelectedAccumulatorPayscale != null)
                    {
                        PayScaleName = SelectedAccumulatorPayscale.PSNName;
                        PayScaleId = SelectedAccumulatorPayscale.PsnId;
                        // The enum key string is parsed with int.Parse, which throws
                        // FormatException if the key is not numeric; a match marks the entry as a
                        // deduction.
                        IsDeduction = SelectedAccumulatorPayscale.AttributeType == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deduction));
                    }
                }
            }
        }
        #region Fields
        /// <summary>
        /// Kept only on the wrapper and never copied into the entity.
        /// </summary>
        private string _pphId;
        public string PphId { get => _pphId; set => Set(() => PphId, ref _pphId, value); }
        #endregion
        #region Methods

        private void AddValidationRules()
        {
            // Only null and exactly 0 produce an error; any other value, such as 0.5 or -3,
            // returns null and passes.
            AddPropertyValidation(() => AccumulativeValue, () => AccumulativeValue == null ? "Amount cannot be blank." : AccumulativeValue == 0 ? "Amount must be equal to or greater than one." : null);
            // The transaction type is checked through PayScaleName, which is filled when a pay
            // scale is selected.
            AddPropertyValidation(() => PayScaleName, () => string.IsNullOrEmpty(PayScaleName) ? "Transaction Type cannot be blank" : null);
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Setting the selection to null raises its change notification but does not clear the
            // entity's pay scale fields.
            if (SelectedAccumulatorPayscale != null)
            {
                SelectedAccumulatorPayscale = null;
            }
            // The base cleanup runs last, after the selection has been cleared.
            base.Cleanup();
        }
        #endregion
    }
}
