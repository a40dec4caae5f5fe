/*
 * Collection that loads crew change lineup rows for one vessel and wraps each row in a view model.
 * SetParameters must run before a refresh. Refresh skips the service call unless the request has a
 * vessel id and a start date. Each row gets vessel, port and position ids from the stored request
 * plus the stored country code and port name. OnRefreshComplete fires after every refresh,
 * including skipped, empty or cancelled ones.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.TaskBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class CrewLineupCollection : BaseEntityCollection<PortCrewChangeLineupDetailViewModel>
    {
        /// <summary>
        /// Invoked at the end of each Refresh; Cleanup sets it to null.
        /// </summary>
        public Action OnRefreshComplete;
        private PortCrewLineupRequest _request;
        private string _cntId;
        private string _portName;
        public CrewLineupCollection(INavigationContext navigationContext) : base(navigationContext)
        {

        }

        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            // Stays null when the request is incomplete or the call is cancelled, so no rows are
            // added.
            System.Collections.Generic.List<PortCrewChangeLineupDetail> crew = null;
            try
            {
                if (_request != null && !String.IsNullOrWhiteSpace(_request.VesselId)
                    && _request.StartDate.HasValue)
                {
                    // A cancellation is caught silently and leaves crew null; other exceptions
                    // pass out after the finally block removes the busy flag.
                    crew = await VMService.DataService.PortPlanningService.GetCrewChangeLineup(_request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (crew != null && crew.Any())
            {
                // PosId comes from the request, while AssignedPosId is the row's own position.
                AddRange(crew.Select(lineup => new PortCrewChangeLineupDetailViewModel(lineup, NavigationContext)
                {
                    VesselId = _request.VesselId,
                    PortId = _request.PortId,
                    PosId = _request.PosId,
                    AssignedPosId = lineup.PosId,
                    CountryCode =  _cntId,
                    PortName = _portName
                }));
            }

            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// End of day of the request's EndDate; without one, end of day of the start date, or of
        /// today when there is no start either.
        /// </summary>
        private DateTime GetToDate()
        {
            var toDate = (_request == null || !_request.EndDate.HasValue)
                ? ConvertToEndOfDay(GetFromDate())
                : ConvertToEndOfDay(_request.EndDate.Value);
            return toDate;
        }

        private DateTime ConvertToEndOfDay(DateTime date)
        {
            // Midnight of the next day minus one second, so any time on a day becomes 23:59:59 of
            // that day.
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        private DateTime GetFromDate()
        {
            // Falls back to today's local midnight when there is no request or no start date.
            var fromDate = (_request == null || !_request.StartDate.HasValue) ? DateTime.Now.Date :
                _request.StartDate.Value.Date;
            return fromDate;
        }          

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        /// <summary>
        /// Only stores the values; they take effect on the next Refresh.
        /// </summary>
        public void SetParameters(PortCrewLineupRequest request, string cntId, string portName)
        {
            _request = request;
            _cntId = cntId;
            _portName = portName;
        }

        public override void Cleanup()
        {
            OnRefreshComplete = null;
            // Clears the request, but _cntId and _portName keep their values.
            _request = null;
            base.Cleanup();
        }

    }
    
}
