/*
 * Splits a flat list of planning cell summaries into rows of up to four and holds those rows as an
 * observable collection. The constructor starts AddItems without awaiting it. Each row's selection
 * callback is routed to RaiseOnSelectionChanged, which forwards to this collection's
 * OnSelectionChanged. The remaining methods either push one selection state out to every row or
 * combine the rows' selection answers.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts.Crew;
    using EvraTo.Framework.Common.ViewModel;

    public class ResultSummaryCollectionViewModel : SpecialisedObservableCollection<ResultSummaryCollectionSeparationViewModel>
    {
        public Action OnSelectionChanged;
        public ResultSummaryCollectionViewModel(List<CrewOptimiserResultPlanningCellSummary> resultPlanningCellList, string requestId)
        {
            _ = AddItems(resultPlanningCellList, requestId);
        }

        /// <summary>
        /// Steps through the list four items at a time and picks the row size from how many items
        /// are left; resultPlanningCellList must not be null. Example with 10 items: at i = 0 and
        /// at i = 4 it takes four items each. At i = 8, which equals Count - 2, it takes items 8
        /// and 9 as a two-cell row. An empty list adds no rows.
        /// </summary>
        private async Task AddItems(List<CrewOptimiserResultPlanningCellSummary> resultPlanningCellList, string requestId)
        {
            for (int i = 0; i < resultPlanningCellList.Count; i = i + 4)
            {
                if (i == resultPlanningCellList.Count - 1)
                {
                    Add(new ResultSummaryCollectionSeparationViewModel(resultPlanningCellList[i], null, null, null, NavigationContext, requestId)
                    {
                        OnSelectionChanged = new Action(RaiseOnSelectionChanged)
                    });
                }
                else if (i == resultPlanningCellList.Count - 2)
                {
                    Add(new ResultSummaryCollectionSeparationViewModel(resultPlanningCellList[i], resultPlanningCellList[i + 1], null, null, NavigationContext, requestId)
                    {
                        OnSelectionChanged = new Action(RaiseOnSelectionChanged)
                    });
                }
                else if (i == resultPlanningCellList.Count - 3)
                {
                    Add(new ResultSummaryCollectionSeparationViewModel(resultPlanningCellList[i], resultPlanningCellList[i + 1], resultPlanningCellList[i + 2], null, NavigationContext, requestId)
                    {
                        OnSelectionChanged = new Action(RaiseOnSelectionChanged)
                    });
                }
                else
                {
                    Add(new ResultSummaryCollectionSeparationViewModel(resultPlanningCellList[i], resultPlanningCellList[i + 1], resultPlanningCellList[i + 2], resultPlanningCellList[i + 3], NavigationContext, requestId)
                    {
                        OnSelectionChanged = new Action(RaiseOnSelectionChanged)
                    });
                }
                // Task.Delay(0) returns an already completed task, so this await resumes at once
                // and the loop runs to its end within the constructor call.
                await AwaitingFunction();
            }
        }

        private async Task AwaitingFunction()
        {
            await Task.Delay(0);
        }

        public void ChangePlanningCellSelection(bool isAllSelected)
        {
            if (Items != null && Items.Any())
            {
                // ToList takes a copy of the rows before each one is changed.
                Items.ToList().ForEach(item => item.ChangePlanningCellSelection(isAllSelected));
            }
        }

        private void RaiseOnSelectionChanged()
        {
            if(OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        public bool CheckIsAllPlanningCellSelected()
        {
            // All returns true for an empty collection, so having no rows counts as all selected.
            return Items != null && Items.All(item => item.CheckIsAllPlanningCellSelected());
        }

        /// <summary>
        /// Joins each row's selected ids in collection order, so the ids follow the order of the
        /// original summary list.
        /// </summary>
        public List<string> GetSelectedPlanningCell()
        {
            List<string> listPlanningCell = new List<string>();

            if (Items != null)
            {
                foreach (var item in Items)
                {
                    listPlanningCell.AddRange(item.GetSelectedPlanningCell());
                }
            }

            return listPlanningCell;
        }

        public override void Cleanup()
        {
            // The callback is cleared before the base cleanup runs.
            OnSelectionChanged = null;
            base.Cleanup();
        }
    }
}
