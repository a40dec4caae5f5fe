/*
 * Loads a vessel's work-order reschedule history for a given day window and fills the collection
 * with one view model per returned record. The constructor stores the vessel id and day count,
 * then starts the load without awaiting it, so items arrive after construction returns. The load
 * marks the collection busy, clears that flag in a finally block, and adds nothing when the call
 * is cancelled or returns no records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// Dashboard Reschedule Collection
    /// </summary>
    public class HmmDashboardRescheduleCollection : SpecialisedObservableCollection<HMMWorkOrderResceduleDetailViewModel>
    {
        /// <summary>
        /// vessel id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// inLastDays
        /// </summary>
        private int _inLastDays;

        /// <summary>
        /// Initializes a new instance of the <see cref="HmmDashboardRescheduleCollection"/> class.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="vesselId"></param>
        /// <param name="inLastDays"></param>
        public HmmDashboardRescheduleCollection(INavigationContext context, string vesselId, int inLastDays)
            : base(context)
        {
            _vesselId = vesselId;
            _inLastDays = inLastDays;
            // Both fields must be set before this call because the load reads them when building
            // its request.
            _ = GetRescheduleHistoryDetail();
        }

        /// <summary>
        /// Gets the reschedule history
        /// </summary>
        /// <returns></returns>
        private async Task GetRescheduleHistory()
        {
            List<HMMWorkOrderResceduleDetail> result = null;

            ReleaseCurrentCancelationToken();
            // The token is taken after the current one is released, so this request runs with its
            // own token.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselHDMService.GetRescheduleHMMWOHistory(new RescheduleHMMWOHistoryRequest { VesselId = _vesselId, InLastDays = _inLastDays }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or any other exception, so the busy flag is always
                // cleared.
                RemoveIsBusy();
            }

            // Result stays null when the call was cancelled, so nothing is added then.
            if (result != null && result.Any())
            {
                // Records are appended to any items already present rather than replacing them.
                AddRange(result.Select(x => new HMMWorkOrderResceduleDetailViewModel(x, NavigationContext)));
            }
        }

        private async Task GetRescheduleHistoryDetail()
        {
            await GetRescheduleHistory();
        }
    }
}
