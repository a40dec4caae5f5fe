/*
 * Fills a defect work-basket list once, at construction, from one of three vessel-service queries,
 * chosen by the constructor used: reschedule history for a vessel up to a month-end date, defects
 * with outstanding orders, or defects included in damage forms filtered by work-order statuses and
 * a day window. Each query releases the collection's current cancellation token and takes a fresh
 * one, holds the busy state while awaiting, and appends one view model per returned row. A
 * cancelled call is swallowed and adds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class DefectRescheduleDetailsCollection : SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>
    {
        private string _vesselId;
        private DateTime _monthEndDate;
        private int _inLastDays;
        /// <summary>
        /// The caller's list is stored by reference, not copied, so the Clear in Cleanup also
        /// empties the caller's list if it still holds it.
        /// </summary>
        private List<string> _workOrderStatuses;
        private INavigationContext _navigationContext;

        public DefectRescheduleDetailsCollection(INavigationContext navigationContext, string vesselId, DateTime monthEndDate)
        {
            _navigationContext = navigationContext;
            _vesselId = vesselId;
            _monthEndDate = monthEndDate;
            // The task is discarded, so the constructor returns before any data arrives and rows
            // show up later through AddRange; exceptions other than cancellation are not caught
            // inside the query methods.
            _ = GetDefectReschedule();
        }

        public DefectRescheduleDetailsCollection(INavigationContext navigationContext, string vesselId)
        {
            _navigationContext = navigationContext;
            _vesselId = vesselId;
            // Only the vessel id is needed here, so the month-end date and the damage-form filters
            // keep their default values.
            _ = GetOutstandingOrder();
        }

        public DefectRescheduleDetailsCollection(INavigationContext navigationContext, string vesselId, int inLastDays, List<string> workOrderStatuses)
        {
            _navigationContext = navigationContext;
            _vesselId = vesselId;
            _inLastDays = inLastDays;
            _workOrderStatuses = workOrderStatuses;
            _ = GetDefectIncludedInDamageFormDetails();
        }

        private async Task GetOutstandingOrder()
        {
            await GetOutstandingDefectOrder();
        }

        private async Task GetOutstandingDefectOrder()
        {
            List<Contracts.Custom.DefectManager.DefectWorkBasketResponse> result = null;
            // The current token is released before a new one is taken, so this load runs under its
            // own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            // AddIsBusy is paired with the RemoveIsBusy in the finally block, so the busy state is
            // cleared even when the call throws or is cancelled.
            AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetDefectWithOutstandingOrder(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The result is null after a cancellation, and an empty list adds nothing, so the
            // collection only grows on a successful non-empty reply.
            if (result != null && result.Any())
            {
                this.AddRange(result.Select(x => new DefectWorkBasketResponseViewModel(x, _navigationContext)));
            }
        }

        private async Task GetDefectReschedule()
        {
            await GetDefectRescheduleHistory();
        }

        private async Task GetDefectRescheduleHistory()
        {
            List<Contracts.Custom.DefectManager.DefectWorkBasketResponse> result = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetDefectRescheduleDetail(new GetDefectRescheduleDetailRequest
                {
                    VesselId = _vesselId,
                    MonthEndDate = _monthEndDate
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                this.AddRange(result.Select(x => new DefectWorkBasketResponseViewModel(x, _navigationContext)));
            }
        }

        private async Task GetDefectIncludedInDamageFormDetails()
        {
            List<Contracts.Custom.DefectManager.DefectWorkBasketResponse> result = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                // The statuses list goes into the request exactly as supplied, and the day window
                // is zero unless the third constructor set it.
                result = await VMService.DataService.VesselServiceCoreAPI.GetDefectIncludedInDamageForm(new GetDefectIncludedInDamageFormRequest
                {
                    VesselId = _vesselId,
                    DefectWorkOrderStatuses = _workOrderStatuses,
                    InLastDays = _inLastDays
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                this.AddRange(result.Select(x => new DefectWorkBasketResponseViewModel(x, _navigationContext)));
            }
        }

        public override void Cleanup()
        {
            // Only the damage-form constructor sets this list, so the other two modes reach
            // base.Cleanup directly.
            if (_workOrderStatuses != null)
            {
                _workOrderStatuses.Clear();
                _workOrderStatuses = null;
            }

            base.Cleanup();
        }
    }
}
