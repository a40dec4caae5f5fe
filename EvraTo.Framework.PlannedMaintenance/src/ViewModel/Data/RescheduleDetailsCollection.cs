/*
 * Loads a vessel's work-order reschedule history into this observable collection.
 * GetRescheduleHistory cancels any earlier load, takes a fresh token and shows busy state while it
 * fetches. In range mode it reads the performance-report history; otherwise it asks the core API,
 * passing the day window and calendar flag. Fetched records are wrapped in row view models and
 * appended to the existing items without clearing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class RescheduleDetailsCollection : SpecialisedObservableCollection<WorkOrderResceduleDetailViewModel>
    {
        #region Fields
        string _vesselId;
        int _inLastDays;
        bool _isCalendarBased;
        bool _isRange;
        #endregion

        #region Properties
        /// <summary>
        /// Read-only; both flags are fixed by the constructor.
        /// </summary>
        public bool IsCalendarBased { get { return _isCalendarBased; } }
        public bool IsRange { get { return _isRange; } }
        #endregion

        #region Constructor
        public RescheduleDetailsCollection(INavigationContext context,
            string vesselId, int inLastDays, bool isCalenderBased, bool isRange = false)
            : base(context)
        {
            _vesselId = vesselId;
            _inLastDays = inLastDays;
            _isCalendarBased = isCalenderBased;
            // Notifies bindings right after the field is set, since there is no setter to raise
            // it.
            RaisePropertyChanged(() => IsCalendarBased);
            _isRange = isRange;
            RaisePropertyChanged(() => IsRange);
        }
        #endregion

        #region GetRescheduleHistory
        public async Task GetRescheduleHistory()
        {
            List<WorkOrderResceduleDetail> result = null;

            // Releasing the old token first means a newer load supersedes one still running.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                if (_isRange)
                {
                    // Range mode uses only the vessel id and day window; the calendar flag is not
                    // sent.
                    result = await VMService.DataService.VesselPMSService.GetPerformanceReportWOHistory(_vesselId, _inLastDays, token);
                }
                else
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleWOHistory(new GetRescheduleWOHistoryRequest()
                    {
                        VesselId = _vesselId,
                        InLastDays = _inLastDays,
                        IsCalendarBased = _isCalendarBased,
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            // Result is null when the call is cancelled; when it is null or empty, the collection
            // is left unchanged.
            if (result != null && result.Any())
            {
                this.AddRange(result.Select(x => new WorkOrderResceduleDetailViewModel(x,NavigationContext)));
            }
        }
        #endregion
    }
}
