/*
 * Loads a crew member's accumulator history for a dialog and releases it on cleanup. Refresh reads
 * the crew id and payroll period start date from a dictionary parameter and asks the gross payroll
 * core API for the history, holding the busy indicator for the duration of the call. Cleanup
 * empties and drops the list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class AccumulatorHistoryDialogViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Stays null until a refresh with a non-blank crew id, and is set back to null by Cleanup.
        /// </summary>
        private List<AccumulatorHistoryResponse> _accumulatorHistoryList;
        public List<AccumulatorHistoryResponse> AccumulatorHistoryList
        {
            get { return _accumulatorHistoryList; }
            set { Set(() => AccumulatorHistoryList, ref _accumulatorHistoryList, value); }
        }

        public AccumulatorHistoryDialogViewModel_MV()
            : base("Accumulator History", "Accumulator History")
        {

        }

        /// <summary>
        /// The caller gets control back at the first await, so base.Refresh runs only after the
        /// history has loaded or the call was cancelled.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The parameter must be a dictionary holding "CrweId" and "PayRollPeriodStartDate"
                // spelled exactly so; a missing key or a wrong value type throws here.
                var input = parameter as Dictionary<string, object>;
                string crewId = (string)input["CrweId"];
                DateTime startDate = (DateTime)input["PayRollPeriodStartDate"];

                if (!string.IsNullOrWhiteSpace(crewId))
                {
                    // Starts from an empty list so rows from an earlier load are not shown while
                    // the request is pending.
                    AccumulatorHistoryList = new List<AccumulatorHistoryResponse>();
                    AddIsBusy();
                    try
                    {
                        // A cancelled request is swallowed, leaving the list empty.
                        AccumulatorHistoryList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAccumulatorHistoryForCrew_MV(new Framework.Common.Model.GrossPayroll.AccumulationHistoryRequest()
                        {
                            CrewId = crewId,
                            PayrollStartDate = startDate,
                            FetchForCurrentPeriod = false,
                            CurrentPayPeriodId = null
                        }
                        , GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Clearing before nulling also empties the list for anything still holding a reference
            // to it.
            if (_accumulatorHistoryList != null)
            {
                _accumulatorHistoryList.Clear();
                _accumulatorHistoryList = null;
            }
            base.Cleanup();
        }

    }
}
