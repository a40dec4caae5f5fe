/*
 * Loads a crew's accumulator history for display in a dialog. When navigation refreshes it with a
 * dictionary holding "SetId" and "PayRollPeriodStartDate", Refresh asks the gross payroll service
 * for that set's history from the given start date, keeping the busy indicator up during the call,
 * and only then runs the base refresh. Cleanup empties and drops the list before the base cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class AccumulatorHistoryDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Null until the first refresh that has a non-blank set id. Afterwards it holds the
        /// service result, or an empty list if the call was cancelled.
        /// </summary>
        private List<AccumulatorHistoryResponse> _accumulatorHistoryList;
        #endregion

        #region Properties
        public List<AccumulatorHistoryResponse> AccumulatorHistoryList
        {
            get
            {
                return _accumulatorHistoryList;
            }
            set { Set(() => AccumulatorHistoryList, ref _accumulatorHistoryList, value); }
        }
        #endregion

        #region Constructor
        public AccumulatorHistoryDialogViewModel()
            : base("Accumulator History", "Accumulator History")
        {
        }
        #endregion

        #region Common Method
        /// <summary>
        /// Runs as async void, so base.Refresh runs only after the awaited fetch has finished or
        /// been cancelled.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The parameter must be a dictionary holding both keys. The indexers throw
                // KeyNotFoundException if either key is missing, and the casts need a string and a
                // DateTime.
                Dictionary<string, object> input = parameter as Dictionary<string, object>;

                string setId = (string)input["SetId"];
                DateTime startDate = (DateTime)input["PayRollPeriodStartDate"];

                // A null, empty or whitespace set id skips the fetch and leaves whatever list is
                // already shown.
                if (!string.IsNullOrWhiteSpace(setId))
                {
                    // Replaced with an empty list before the call, so a cancelled fetch leaves an
                    // empty history rather than the previous set's rows.
                    AccumulatorHistoryList = new List<AccumulatorHistoryResponse>();
                    AddIsBusy();
                    try
                    {
                        AccumulatorHistoryList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAccumulatorHistoryForCrew(new AccumulationHistoryRequest()
                        {
                            ServiceId = setId,
                            PayrollStartDate = startDate,
                            FetchForCurrentPeriod = false,                         
                            CurrentPayPeriodId = null
                        }, GetCurrentCancellationToken());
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
            // Works on the backing field rather than the property, so clearing it raises no
            // property-change notification.
            if (_accumulatorHistoryList != null)
            {
                _accumulatorHistoryList.Clear();
                _accumulatorHistoryList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
