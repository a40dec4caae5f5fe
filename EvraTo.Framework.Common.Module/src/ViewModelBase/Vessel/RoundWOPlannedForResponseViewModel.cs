/*
 * Holds one round of work orders being re-planned: a shared plan date and reason, plus a row view
 * model for each scheduled task. The main constructor stores the limit and valid-day settings,
 * builds the rows from Entity.ScheduleTasks and then registers the property validations. A changed
 * plan date is pushed to every selected row, and a row that becomes selected takes the current
 * date through its SelectionChanged callback; both paths then raise ExternalChanges. Before
 * saving, Validate checks the selection and SetSave rewrites ScheduleTasks to hold only the
 * selected rows' entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    public partial class RoundWOPlannedForResponseViewModel : BaseEntityWrapper<RoundWOPlannedForResponse>
    {
        /// <summary>
        /// Leaves the entity and rows unset and registers no validations.
        /// </summary>
        public RoundWOPlannedForResponseViewModel()
        {
        }

        /// <summary>
        /// Starts from a new empty response and builds no rows, so RoundWorkOrders stays null; only
        /// the two validations are registered.
        /// </summary>
        public RoundWOPlannedForResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new RoundWOPlannedForResponse(), context, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Checked by the property validation, which rejects null or empty text but lets text of
        /// only spaces through.
        /// </summary>
        private string _plannedForReason;
        #region Events
        /// <summary>
        /// Raised after the plan date or any row selection changes.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region PrivateProps
        /// <summary>
        /// Passed unchanged to every row, which uses them to lock selection and to check or clamp
        /// its plan date.
        /// </summary>
        private int _plannedForMaxLimit;
        private int _validDays;
        private SpecialisedObservableCollection<RoundWOPlannedForDetailViewModel> _roundWorkOrders;
        private bool _isSelectAll;
        #endregion

        #region PublicProps
        public DateTime? DueDate
        {
            get { return Entity== null ? default(DateTime?) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    // Same pattern as the row properties: the hook may change the value, dirty
                    // marking and the Changed hook happen only on a real change, and the
                    // notification is raised regardless.
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public int? DueInterval
        {
            get { return Entity == null ? default(int?) : Entity.DueInterval; }
            set
            {
                if (Entity != null)
                {
                    OnDueIntervalChanging(ref value);
                    if (!object.Equals(Entity.DueInterval, value))
                    {
                        Entity.DueInterval = value;
                        AddConditionalIsDirty();
                        OnDueIntervalChanged();
                    }

                    RaisePropertyChanged(() => DueInterval);
                }
            }
        }

        public DateTime? RequestedPlannedForDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.RequestedPlannedForDate; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedPlannedForDateChanging(ref value);
                    if (!object.Equals(Entity.RequestedPlannedForDate, value))
                    {
                        Entity.RequestedPlannedForDate = value;
                        AddConditionalIsDirty();
                        // Called only when the date really changes, so re-entering the same date
                        // does not re-apply it to the rows.
                        OnRequestedPlannedForDateChanged();
                    }

                    RaisePropertyChanged(() => RequestedPlannedForDate);
                }
            }
        }

        public string JobDescription => Entity == null ? default(string) : Entity.JobDescription;

        public string GuidelineText => Entity == null ? default(string) : Entity.GuidelineText;
        #endregion
        private void OnRequestedPlannedForDateChanged()
        {
            // Only selected rows take the new date; each one clamps or flags it against its own
            // due date.
            if (_roundWorkOrders != null && _roundWorkOrders.Any(x=>x.IsSelected))
            {
                // Example: with validDays 7 and a plan date of 12 Jun, a selected row due 1 Jun is
                // clamped to 8 Jun, a selected row due 12 Jun is flagged invalid, and unselected
                // rows get no date.
                _roundWorkOrders.Where(x => x.IsSelected).ToList().ForEach(x => x.SetRequestedDueDate(RequestedPlannedForDate));
            }

            // Raised even when no row is selected.
            RaiseExternalChanges();
        }

        #region Ctor
        public RoundWOPlannedForResponseViewModel(RoundWOPlannedForResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, int plannedForMaxLimit, int validDays)
            : base(entity, context, false, isStartMarkingDirty: true)
        {
            // These must be set before AddRoundWorkOrders, which passes them to each row it
            // creates.
            _plannedForMaxLimit = plannedForMaxLimit;
            _validDays = validDays;
            AddRoundWorkOrders();
            OnInitialised();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Saving is allowed if the round itself or any single row has been changed.
        /// </summary>
        public override bool CanSave()
        {
            // Rows are checked separately because editing a row's date marks that row dirty rather
            // than this view model.
            return IsDirty || (_roundWorkOrders != null && _roundWorkOrders.Any(wo=>wo.IsDirty));
        }

        public override bool Validate()
        {
            bool isValid = true;

            // At least one row must be selected; an invalid selected row fails quietly because the
            // row already shows its own error.
            if(_roundWorkOrders == null || !_roundWorkOrders.Any(wo=>wo.IsSelected))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please select atleast one work order.");
                isValid = false;
            }
            else if (_roundWorkOrders != null && _roundWorkOrders.Any(wo => wo.IsSelected && wo.IsInValid))
            {
                isValid = false;
            }
            // base.Validate is evaluated first, so property validation always runs even when the
            // row checks fail.
            return base.Validate() && isValid;
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        private void AddRoundWorkOrders()
        {
            if (Entity != null && Entity.ScheduleTasks != null && Entity.ScheduleTasks.Any())
            {
                // Each row is wired to OnWorkOrderSelect so a newly selected row picks up the
                // current plan date at once.
                RoundWorkOrders = new SpecialisedObservableCollection<RoundWOPlannedForDetailViewModel>(NavigationContext, Entity.ScheduleTasks.Select(x => new RoundWOPlannedForDetailViewModel(x, NavigationContext, _plannedForMaxLimit, _validDays) { SelectionChanged = OnWorkOrderSelect }));
            }
            else
            {
                // With no tasks the rows are an empty collection, so later checks find nothing
                // selected and Validate reports the missing selection.
                RoundWorkOrders = new SpecialisedObservableCollection<RoundWOPlannedForDetailViewModel>(NavigationContext);
            }
        }

        private void OnWorkOrderSelect(string pwoId)
        {
            // On deselect no selected row matches, so only ExternalChanges is raised; on select
            // the row takes the current plan date, and a null plan date clears it.
            if(_roundWorkOrders != null && _roundWorkOrders.Any(x=>x.IsSelected && string.Equals(x.PwoId, pwoId)))
            {
                // PwoId is treated as unique; only the first selected match gets the date.
                _roundWorkOrders.Where(x => x.IsSelected && string.Equals(x.PwoId, pwoId)).FirstOrDefault().SetRequestedDueDate(RequestedPlannedForDate);
            }

            RaiseExternalChanges();
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // An empty reason fails while one of only spaces passes, since IsNullOrEmpty is used.
            AddPropertyValidation(() => PlannedForReason, () =>
            {
                if (string.IsNullOrEmpty(PlannedForReason)) { return "Reason and Justification cannot be blank."; }
                else return string.Empty;
            });

            // The round's plan date is required even though each row carries its own requested
            // date.
            AddPropertyValidation(() => RequestedPlannedForDate, () =>
            {
                if (!RequestedPlannedForDate.HasValue) { return "Plan date cannot be blank."; }
                else return string.Empty;
            });
        }

        /// <summary>
        /// Replaces ScheduleTasks with only the selected rows' entities; with none selected the
        /// list is left null.
        /// </summary>
        public void SetSave()
        {
            // The old list is emptied and dropped first; the rows still hold their entities, so
            // the selected ones can be added back below.
            if(Entity != null && Entity.ScheduleTasks != null && Entity.ScheduleTasks.Any())
            {
                Entity.ScheduleTasks.Clear();
                Entity.ScheduleTasks = null;
            }

            // If the list was already empty it is not reset, so with nothing selected
            // ScheduleTasks stays an empty list instead of null.
            if (Entity != null && _roundWorkOrders != null && _roundWorkOrders.Any(wo=>wo.IsSelected))
            {
                Entity.ScheduleTasks = new List<RoundWOPlannedForDetail>();
                // The row entities are the ones read from ScheduleTasks, so their requested due
                // dates go to the save as the rows set them.
                Entity.ScheduleTasks.AddRange(_roundWorkOrders.Where(wo => wo.IsSelected).Select(wo => wo.Entity).ToList());
            }
        }

        /// <summary>
        /// Select all and clear all only touch rows whose selection is enabled, so locked rows are
        /// never selected.
        /// </summary>
        private void SelectIsSelectAll()
        {
            if (_roundWorkOrders != null && _roundWorkOrders.Any(x=>x.IsSelectionEnabled))
            {
                // The flag is read once so every row gets the same value even if selection
                // handlers change state.
                var whetherToSelect = IsSelectAll;
                // ToList gathers the enabled rows before any of them is changed.
                _roundWorkOrders.Where(x => x.IsSelectionEnabled).ToList().ForEach(x => { x.IsSelected = whetherToSelect; });
            }
        }

        public override void Cleanup()
        {
            if (_roundWorkOrders != null)
            {
                _roundWorkOrders.Cleanup();
                _roundWorkOrders = null;
            }

            // Dropping the handler stops the owner from being called after cleanup.
            ExternalChanges = null;
            base.Cleanup();
        }
        #endregion
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnDueIntervalChanging(ref int? value);
        partial void OnDueIntervalChanged();
        partial void OnRequestedPlannedForDateChanging(ref DateTime? value);

        public SpecialisedObservableCollection<RoundWOPlannedForDetailViewModel> RoundWorkOrders
        {
            get { return _roundWorkOrders; }
            set
            {
                _roundWorkOrders = value;
                RaisePropertyChanged(() => RoundWorkOrders);
            }
        }

        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                // Set returns true only when the value changes, so assigning the same value does
                // not re-apply it to the rows.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectIsSelectAll();
                }
            }
        }

        public string PlannedForReason
        {
            get { return _plannedForReason; }
            set
            {
                _plannedForReason = value;
                RaisePropertyChanged(() => PlannedForReason);
            }
        }
    }
}
