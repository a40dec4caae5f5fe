/*
 * Loads crew lineup rows for a vessel's port call from the port-planning data service.
 * SetParameters must supply a request before a refresh. Refresh calls the service only when the
 * request has non-blank VesselId and PosId, wraps the call in the busy counter, and appends the
 * returned rows. OnRefreshComplete fires at the end of every refresh that finishes without an
 * unhandled exception, including skipped and cancelled ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortCrewLineupCollectionViewModel : BaseEntityCollection<PortCrewLineupDetailViewModel>
    {
        #region Properties

        /// <summary>
        /// Raised at the end of each Refresh, whether or not any rows were loaded.
        /// </summary>
        public Action OnRefreshComplete;

        private PortCrewLineupRequest _request;
        private string _vesselName;

        #endregion

        #region Constructor

        public PortCrewLineupCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// RemoveIsBusy sits in finally so the busy count is released on success, cancellation or
        /// error. A cancellation is swallowed and leaves crew null, so no rows are added but the
        /// completion callback still runs. Any other exception propagates after the busy count is
        /// released and skips the callback.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<PortCrewLineupDetail> crew = null;
            try
            {
                if(_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.PosId))
                {
                    crew = await VMService.DataService.PortPlanningService.GetPortLineupCrews(_request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (crew != null && crew.Any())
            {
                AddRange(crew.Select(lineup => new PortCrewLineupDetailViewModel(lineup, NavigationContext, false)));
            }
            RaiseOnRefreshComplete();
        }

        private void InsertAddButton()
        {
            var item = new PortCrewLineupDetailViewModel(new PortCrewLineupDetail
            {
                VesselId = _request?.VesselId,
                VesselName = _vesselName
            }, NavigationContext) { IsAddButton = true };
            item.FromDate = GetFromDate();
            item.ToDate = GetToDate();
            Add(item);
        }

        /// <summary>
        /// Without an end date, the range ends at the close of the start day, so it covers one
        /// whole day.
        /// </summary>
        private DateTime GetToDate()
        {
            if (_request == null || _request.EndDate == null) return ConvertToEndOfDay(GetFromDate());
            return ConvertToEndOfDay((DateTime) _request.EndDate);
        }

        /// <summary>
        /// Moves to the last second of the same day: a time of 14:20 on any day becomes 23:59:59 on
        /// that day, found as midnight plus one day minus one second.
        /// </summary>
        private DateTime ConvertToEndOfDay(DateTime date)
        {
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        /// <summary>
        /// Without a request or a start date, this falls back to today's local date at midnight;
        /// otherwise the start date's time part is dropped.
        /// </summary>
        private DateTime GetFromDate()
        {
            if (_request == null || _request.StartDate == null) return DateTime.Now.Date;
            return ((DateTime)_request.StartDate).Date;
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        /// <summary>
        /// Only stores the values and does not trigger a refresh. The request is held by reference,
        /// so later changes to that object show up in the next refresh.
        /// </summary>
        public void SetParameters(PortCrewLineupRequest request, string vesselName = null)
        {
            _request = request;
            _vesselName = vesselName;
        }

        #endregion

        /// <summary>
        /// Clearing the callback and the request means a refresh after cleanup skips the service
        /// call.
        /// </summary>
        public override void Cleanup()
        {
            OnRefreshComplete = null;
            _request = null;
            base.Cleanup();
        }
    }
}
