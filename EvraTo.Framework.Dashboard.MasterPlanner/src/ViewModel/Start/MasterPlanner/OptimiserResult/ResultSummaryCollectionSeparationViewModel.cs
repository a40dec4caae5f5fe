/*
 * Groups up to four planning cell summaries of one optimiser request into a single row and answers
 * selection questions for that row. The constructor wraps each summary in its own child view model
 * and gives it the request id. It also points the child's selection callback at
 * RaiseOnSelectionChanged, which forwards to this row's OnSelectionChanged, so a parent hears
 * about a change in any slot. ChangePlanningCellSelection pushes one selected state down to every
 * present child. CheckIsAllPlanningCellSelected and GetSelectedPlanningCell read back only the
 * children that have an Entity and a visible check box. Cleanup tears down the four children and
 * clears the callback.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    using System;
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared.Contracts.Crew;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class ResultSummaryCollectionSeparationViewModel : BaseViewModel
    {
        // <Event Handler>
        public Action OnSelectionChanged;
        // </Event Handler>

        // <viewmodel>
        private CrewOptimiserResultPlanningCellSummaryViewModel _firstResultPlanningCellSummary;
        /// <summary>
        /// Slots one to four keep the order of the summaries passed to the constructor, and that
        /// order is also the order of the ids returned by GetSelectedPlanningCell.
        /// </summary>
        public CrewOptimiserResultPlanningCellSummaryViewModel FirstResultPlanningCellSummary
        {
            get
            {
                return _firstResultPlanningCellSummary;
            }
            set
            {
                Set(() => this.FirstResultPlanningCellSummary, ref _firstResultPlanningCellSummary, value);
            }
        }
        private CrewOptimiserResultPlanningCellSummaryViewModel _secondResultPlanningCellSummary;
        public CrewOptimiserResultPlanningCellSummaryViewModel SecondResultPlanningCellSummary
        {
            get
            {
                return _secondResultPlanningCellSummary;
            }
            set
            {
                Set(() => this.SecondResultPlanningCellSummary, ref _secondResultPlanningCellSummary, value);
            }
        }
        private CrewOptimiserResultPlanningCellSummaryViewModel _thirdResultPlanningCellSummary;
        public CrewOptimiserResultPlanningCellSummaryViewModel ThirdResultPlanningCellSummary
        {
            get
            {
                return _thirdResultPlanningCellSummary;
            }
            set
            {
                Set(() => this.ThirdResultPlanningCellSummary, ref _thirdResultPlanningCellSummary, value);
            }
        }
        private CrewOptimiserResultPlanningCellSummaryViewModel _fourthResultPlanningCellSummary;
        public CrewOptimiserResultPlanningCellSummaryViewModel FourthResultPlanningCellSummary
        {
            get
            {
                return _fourthResultPlanningCellSummary;
            }
            set
            {
                Set(() => this.FourthResultPlanningCellSummary, ref _fourthResultPlanningCellSummary, value);
            }
        }
        // </viewmodel>

        public ResultSummaryCollectionSeparationViewModel(CrewOptimiserResultPlanningCellSummary firstResultPlanningCellSummary,
            CrewOptimiserResultPlanningCellSummary secondResultPlanningCellSummary,
            CrewOptimiserResultPlanningCellSummary thirdResultPlanningCellSummary,
            CrewOptimiserResultPlanningCellSummary fourthResultPlanningCellSummary,
            INavigationContext navigationContext,
            string requestId
        ) : base(navigationContext)
        {
            // A child is made for every slot, even when its summary argument is null, as happens
            // for the trailing slots of a short last row. Whether such a slot counts later depends
            // on the Entity and check box tests in the read methods.
            FirstResultPlanningCellSummary = new CrewOptimiserResultPlanningCellSummaryViewModel(firstResultPlanningCellSummary, navigationContext)
            {
                RequestId = requestId,
                OnSelectionChanged = new Action(RaiseOnSelectionChanged)
            };
            SecondResultPlanningCellSummary = new CrewOptimiserResultPlanningCellSummaryViewModel(secondResultPlanningCellSummary, navigationContext)
            {
                RequestId = requestId,
                OnSelectionChanged = new Action(RaiseOnSelectionChanged)
            };
            ThirdResultPlanningCellSummary = new CrewOptimiserResultPlanningCellSummaryViewModel(thirdResultPlanningCellSummary, navigationContext)
            {
                RequestId = requestId,
                OnSelectionChanged = new Action(RaiseOnSelectionChanged)
            };
            FourthResultPlanningCellSummary = new CrewOptimiserResultPlanningCellSummaryViewModel(fourthResultPlanningCellSummary, navigationContext)
            {
                RequestId = requestId,
                OnSelectionChanged = new Action(RaiseOnSelectionChanged)
            };
        }

        /// <summary>
        /// Applies the same selected state to each non-null child; the Entity and check box tests
        /// used by the two read methods are not applied here.
        /// </summary>
        public void ChangePlanningCellSelection(bool isAllSelected)
        {
            if (_firstResultPlanningCellSummary != null)
            {
                _firstResultPlanningCellSummary.ChangePlanningCellSelection(isAllSelected);
            }

            if (_secondResultPlanningCellSummary != null)
            {
                _secondResultPlanningCellSummary.ChangePlanningCellSelection(isAllSelected);
            }

            if (_thirdResultPlanningCellSummary != null)
            {
                _thirdResultPlanningCellSummary.ChangePlanningCellSelection(isAllSelected);
            }

            if (_fourthResultPlanningCellSummary != null)
            {
                _fourthResultPlanningCellSummary.ChangePlanningCellSelection(isAllSelected);
            }
        }

        /// <summary>
        /// Returns true when every counted slot is selected. A slot counts only if it is non-null,
        /// has an Entity and shows its check box. Example: two counted slots, one selected and one
        /// not, give true AND false = false; a row with no counted slot returns the starting value,
        /// true.
        /// </summary>
        public bool CheckIsAllPlanningCellSelected()
        {
            var isAllSelected = true;
            if (_firstResultPlanningCellSummary != null && _firstResultPlanningCellSummary.Entity != null
                && _firstResultPlanningCellSummary.IsCheckBoxVisible)
            {
                isAllSelected &= _firstResultPlanningCellSummary.IsPlanningCellSelected
                && _firstResultPlanningCellSummary.IsCheckBoxVisible;
            }

            if (_secondResultPlanningCellSummary != null && _secondResultPlanningCellSummary.Entity != null
                && _secondResultPlanningCellSummary.IsCheckBoxVisible)
            {
                isAllSelected &= _secondResultPlanningCellSummary.IsPlanningCellSelected
                && _secondResultPlanningCellSummary.IsCheckBoxVisible;
            }

            if (_thirdResultPlanningCellSummary != null && _thirdResultPlanningCellSummary.Entity != null
                && _thirdResultPlanningCellSummary.IsCheckBoxVisible)
            {
                isAllSelected &= _thirdResultPlanningCellSummary.IsPlanningCellSelected
                && _thirdResultPlanningCellSummary.IsCheckBoxVisible;
            }

            if (_fourthResultPlanningCellSummary != null && _fourthResultPlanningCellSummary.Entity != null
                && _fourthResultPlanningCellSummary.IsCheckBoxVisible)
            {
                isAllSelected &= _fourthResultPlanningCellSummary.IsPlanningCellSelected
                && _fourthResultPlanningCellSummary.IsCheckBoxVisible;
            }

            return isAllSelected;
        }

        /// <summary>
        /// Shared target for all four children's callbacks; it does nothing while no handler is
        /// attached.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            OnSelectionChanged?.Invoke();
        }

        /// <summary>
        /// Collects the PlanningCellId of each counted slot that is selected, in slot order from
        /// first to fourth; with nothing selected the list is empty, not null.
        /// </summary>
        public List<string> GetSelectedPlanningCell()
        {
            List<string> listPlanningCell = new List<string>();

            if (_firstResultPlanningCellSummary != null && _firstResultPlanningCellSummary.Entity != null
                && _firstResultPlanningCellSummary.IsPlanningCellSelected && _firstResultPlanningCellSummary.IsCheckBoxVisible)
            {
                listPlanningCell.Add(_firstResultPlanningCellSummary.PlanningCellId);
            }

            if (_secondResultPlanningCellSummary != null && _secondResultPlanningCellSummary.Entity != null
                && _secondResultPlanningCellSummary.IsPlanningCellSelected && _secondResultPlanningCellSummary.IsCheckBoxVisible)
            {
                listPlanningCell.Add(_secondResultPlanningCellSummary.PlanningCellId);
            }

            if (_thirdResultPlanningCellSummary != null && _thirdResultPlanningCellSummary.Entity != null
                && _thirdResultPlanningCellSummary.IsPlanningCellSelected && _thirdResultPlanningCellSummary.IsCheckBoxVisible)
            {
                listPlanningCell.Add(_thirdResultPlanningCellSummary.PlanningCellId);
            }

            if (_fourthResultPlanningCellSummary != null && _fourthResultPlanningCellSummary.Entity != null
                && _fourthResultPlanningCellSummary.IsPlanningCellSelected && _fourthResultPlanningCellSummary.IsCheckBoxVisible)
            {
                listPlanningCell.Add(_fourthResultPlanningCellSummary.PlanningCellId);
            }

            return listPlanningCell;
        }

        public override void Cleanup()
        {
            // Goes through the property setters, so each slot is set to null through Set after its
            // child has been cleaned up.
            if (FirstResultPlanningCellSummary != null)
            {
                FirstResultPlanningCellSummary.Cleanup();
                FirstResultPlanningCellSummary = null;
            }
            if (SecondResultPlanningCellSummary != null)
            {
                SecondResultPlanningCellSummary.Cleanup();
                SecondResultPlanningCellSummary = null;
            }
            if (ThirdResultPlanningCellSummary != null)
            {
                ThirdResultPlanningCellSummary.Cleanup();
                ThirdResultPlanningCellSummary = null;
            }
            if (FourthResultPlanningCellSummary != null)
            {
                FourthResultPlanningCellSummary.Cleanup();
                FourthResultPlanningCellSummary = null;
            }
            // Clearing the callback drops this row's reference to the parent's handler.
            OnSelectionChanged = null;
            base.Cleanup();
        }
    }
}
