/*
 * Wraps a TravelCostHeaderResponse for editing a route's travel cost: origin and destination
 * country and airport, cost, currency, validity and audit fields. Setters write through to the
 * entity, call AddConditionalIsDirty only on a real change, and then raise PropertyChanged.
 * Changes to the two country ids are also pushed to optional caller-supplied callbacks, for
 * example so an owner can react to a new country. Constructors that take a navigation context
 * register the validation rules through OnInitialised. The parameterless one does not, so an
 * instance built that way has no rules.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Controls;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Crew;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    // Type: TravelCostHeaderResponse
    public class TravelCostHeaderResponseViewModel : BaseEntityWrapper<TravelCostHeaderResponse>
    {
        /// <summary>
        /// Invoked with the new CntIdTo. Null when a constructor without callbacks is used.
        /// </summary>
        Action<string> _onDestinationCountryChanged;
        /// <summary>
        /// Invoked with the new CntIdFrom. Null when a constructor without callbacks is used.
        /// </summary>
        Action<string> _onSourceCountryChanged;
        public string TrcId
        {
            get { return Entity?.TrcId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TrcId, value))
                {
                    Entity.TrcId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TrcId);

            }
        }

        public string CntIdFrom
        {
            get { return Entity?.CntIdFrom; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CntIdFrom, value))
                {
                    // The entity is updated before the callback fires, so the callback reads the
                    // new value through CntIdFrom.
                    Entity.CntIdFrom = value;
                    AddConditionalIsDirty();
                    // Runs only when the value differs. Setting the same country again does not
                    // notify the owner.
                    OnCntIdFromChanged();
                }
                RaisePropertyChanged(() => CntIdFrom);

            }
        }

        public string CntIdTo
        {
            get { return Entity?.CntIdTo; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CntIdTo, value))
                {
                    Entity.CntIdTo = value;
                    AddConditionalIsDirty();
                    // The new value reaches _onDestinationCountryChanged before PropertyChanged is
                    // raised for CntIdTo.
                    OnCntIdToChanged();
                }
                RaisePropertyChanged(() => CntIdTo);

            }
        }

        public string AicIdFrom
        {
            get { return Entity?.AicIdFrom; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AicIdFrom, value))
                {
                    Entity.AicIdFrom = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AicIdFrom);

            }
        }

        public string AicIdTo
        {
            get { return Entity?.AicIdTo; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AicIdTo, value))
                {
                    Entity.AicIdTo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AicIdTo);

            }
        }

        public double? Cost
        {
            get { return Entity?.Cost; }
            set
            {
                if (Entity == null) return;
                // Boxed nullable doubles are compared by value. Null to null counts as equal, and
                // 5.0 to 5.0 counts as no change.
                if (!Equals(Entity.Cost, value))
                {
                    Entity.Cost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Cost);

            }
        }

        public string CurrencyId
        {
            get { return Entity?.CurrencyId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CurrencyId, value))
                {
                    Entity.CurrencyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurrencyId);

            }
        }

        public string UpdatedBy
        {
            get { return Entity?.UpdatedBy; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UpdatedBy, value))
                {
                    Entity.UpdatedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UpdatedBy);

            }
        }

        public DateTime? UpdatedOn
        {
            get { return Entity?.UpdatedOn; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UpdatedOn, value))
                {
                    Entity.UpdatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UpdatedOn);

            }
        }

        public string CreatedBy
        {
            get { return Entity?.CreatedBy; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CreatedBy, value))
                {
                    Entity.CreatedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CreatedBy);

            }
        }

        public DateTime? CreatedOn
        {
            get { return Entity?.CreatedOn; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CreatedOn, value))
                {
                    Entity.CreatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CreatedOn);

            }
        }

        public DateTime? ValidFrom
        {
            get { return Entity?.ValidFrom; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ValidFrom, value))
                {
                    Entity.ValidFrom = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ValidFrom);

            }
        }

        public bool IsArchived
        {
            // Returns false when Entity is null.
            get { return Entity?.IsArchived == true; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsArchived, value))
                {
                    Entity.IsArchived = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsArchived);

            }
        }

        public string AirportFrom
        {
            get { return Entity?.AirportFrom; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AirportFrom, value))
                {
                    Entity.AirportFrom = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AirportFrom);

            }
        }

        public string AirportFromState
        {
            get { return Entity?.AirportFromState; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AirportFromState, value))
                {
                    Entity.AirportFromState = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AirportFromState);

            }
        }

        public string AirportTo
        {
            get { return Entity?.AirportTo; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AirportTo, value))
                {
                    Entity.AirportTo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AirportTo);

            }
        }

        public string AirportToState
        {
            get { return Entity?.AirportToState; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AirportToState, value))
                {
                    Entity.AirportToState = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AirportToState);

            }
        }



        /// <summary>
        /// Registers the validation rules after the base constructor has run with the supplied
        /// entity.
        /// </summary>
        public TravelCostHeaderResponseViewModel(TravelCostHeaderResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh entity. Its country, airport, cost and currency start empty, so every
        /// validation rule fails until they are filled in.
        /// </summary>
        public TravelCostHeaderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TravelCostHeaderResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so no property validation is registered and no callbacks are set.
        /// </summary>
        public TravelCostHeaderResponseViewModel()
        {

        }
        void OnInitialised()
        {
            AddValidationRules();
        }
        private void OnCntIdFromChanged()
        {
            // Null-checked because the constructors without callbacks never assign this field.
            if (_onSourceCountryChanged != null)
            {
                _onSourceCountryChanged(CntIdFrom);
            }
        }
        private void OnCntIdToChanged()
        {
            if (_onDestinationCountryChanged != null)
            {
                _onDestinationCountryChanged(CntIdTo);
            }
        }



        /// <summary>
        /// Parameter order is destination callback first, then source. The chained constructor runs
        /// first and registers validation, and the callbacks are stored only after it returns.
        /// </summary>
        public TravelCostHeaderResponseViewModel(TravelCostHeaderResponse entity, INavigationContext context, Action<string> onDestinationCountryChanged, Action<string> onSourceCountryChanged) : this(entity, context, true)
        {
            _onDestinationCountryChanged = onDestinationCountryChanged;
            _onSourceCountryChanged = onSourceCountryChanged;
        }
        /// <summary>
        /// Same wiring as the entity overload, but for a newly created entity. isStartMarkingDirty
        /// is fixed to true.
        /// </summary>
        public TravelCostHeaderResponseViewModel(INavigationContext context, Action<string> onDestinationCountryChanged, Action<string> onSourceCountryChanged) : this(context, true)
        {
            _onDestinationCountryChanged = onDestinationCountryChanged;
            _onSourceCountryChanged = onSourceCountryChanged;
        }
        #region Validation

        /// <summary>
        /// Each rule returns string.Empty when the value passes and a message otherwise.
        /// Whitespace-only strings count as missing. The airport names, states, dates and audit
        /// fields have no rule.
        /// </summary>
        void AddValidationRules()
        {
            AddPropertyValidation(() => CntIdFrom, () => string.IsNullOrWhiteSpace(CntIdFrom) ? "Source country is missing." : string.Empty);
            AddPropertyValidation(() => CntIdTo, () => string.IsNullOrWhiteSpace(CntIdTo) ? "Destination country is missing." : string.Empty);

            AddPropertyValidation(() => AicIdFrom, () => string.IsNullOrWhiteSpace(AicIdFrom) ? "Source airport is missing." : string.Empty);
            AddPropertyValidation(() => AicIdTo, () => string.IsNullOrWhiteSpace(AicIdTo) ? "Destination Airport is missing." : string.Empty);

            // Zero and negative amounts fail as well as null: 0 and -5 both give the message,
            // while 12.5 passes.
            AddPropertyValidation(() => Cost, () => Cost == null || Cost <= 0 ? "Travel Cost is missing." : string.Empty);
            AddPropertyValidation(() => CurrencyId, () => string.IsNullOrWhiteSpace(CurrencyId) ? "Cost Currency is missing." : string.Empty);
        }
        #endregion

    }
}
