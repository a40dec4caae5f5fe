/*
 * Loads a crew member's daily work and rest hours page by page for a scrolling list. The base
 * scroll collection calls GetItems with a PagedRequest. GetItems combines that request with
 * RequestParameter, calls the vessel core service and wraps each returned day in a
 * CrewDailyHoursResponseViewModel. Each wrapped day gets a callback that forwards to
 * OnWorkAndRestRecordUpdated, so an edit to any day reaches the one listener set on this
 * collection. RequestParameter has to be set before the first page is requested, because it is
 * read on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    public class CrewMonthHistoryResponseCollectionViewModel : BaseScrollCollection<CrewDailyHoursResponseViewModel>
    {
        #region Events

        /// <summary>
        /// A public delegate field rather than an event, so assigning it replaces any earlier
        /// listener; Cleanup sets it to null.
        /// </summary>
        public Action OnWorkAndRestRecordUpdated;

        #endregion
        #region Fields
        private CrewWorkHistoryResquest _requestParameter;
        #endregion

        #region Propeties

        public CrewWorkHistoryResquest RequestParameter
        {
            get => _requestParameter;
            set => Set(() => RequestParameter, ref _requestParameter, value);
        }
        #endregion

        #region Constructor

        public CrewMonthHistoryResponseCollectionViewModel(INavigationContext context) : base(context, false)
        {
            AutoPage = true;
        }

        #endregion
        protected override async Task<ScrollResult<List<CrewDailyHoursResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<CrewDailyHoursResponse>> result = null;

            // Outside the vessel-office user view the page size is forced to 200, whatever the
            // base asked for; a null request skips this step.
            if (!IsVesselOfficeUserView && request != null)
            {
                request.PageSize = 200;
            }
            // The matching RemoveIsBusy is in the finally block, so the busy count is released
            // even when the call throws or is cancelled.
            AddIsBusy();
            try
            {

                CorePagedRequest<CrewWorkHistoryResquest> corePageRequest = new CorePagedRequest<CrewWorkHistoryResquest>(request, RequestParameter);

                result = await VMService.DataService.VesselServiceCoreAPI.GetCrewDailyHoursDetail(corePageRequest, token);
            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null Result list or an empty list all end in EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // The callback is bound to this instance, so items only reach whatever
                // OnWorkAndRestRecordUpdated holds at the moment they raise it.
                var data = result.Result.Select(x => new CrewDailyHoursResponseViewModel(x, NavigationContext, RaiseOnWorkAndRestRecordUpdated)).ToList();
                return new ScrollResult<List<CrewDailyHoursResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize,
                    result.PageNumber);
            }

            return ScrollResult<List<CrewDailyHoursResponseViewModel>>.EmptyResult();
        }
        private void RaiseOnWorkAndRestRecordUpdated()
        {
            OnWorkAndRestRecordUpdated?.Invoke();
        }

        #region Cleanup

        /// <summary>
        /// Once the callback is cleared, item view models that still hold
        /// RaiseOnWorkAndRestRecordUpdated find a null delegate and do nothing.
        /// </summary>
        public override void Cleanup()
        {

            if (_requestParameter != null)
            {
                _requestParameter = null;
            }
            if (OnWorkAndRestRecordUpdated != null)
            {
                OnWorkAndRestRecordUpdated = null;
            }

            base.Cleanup();
        }


        #endregion  
    }
}
