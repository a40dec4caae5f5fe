/*
 * Shows the crew lineup for a vessel's port-call window in a task expander and opens crew
 * management for the same window. SetParameters stores the vessel and dates and fills a reused
 * PortCrewLineupRequest whose start is the from date at midnight and whose end is the midnight
 * after the to date. Refresh passes that request and the vessel name to the owned collection and
 * reloads it. On completion the title shows the row count, and the expander is shown only when
 * there are rows.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Resource.Resource;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Contracts.Custom.PortPlanning;
using CommonServiceLocator;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders
{
    public class CrewLineupExpanderViewModel : TaskExpanderViewModel
    {
        private string _vesselId;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private PortCrewLineupRequest _request;


        private PortCrewLineupCollectionViewModel _crewLineups;
        public PortCrewLineupCollectionViewModel CrewLineups
        {
            get => _crewLineups;
            set => Set(() => CrewLineups, ref _crewLineups, value);
        }

        public CrewLineupExpanderViewModel(INavigationContext context, ModuleAccessParameter moduleAccess)
            : base(context, "Crew Lineup", moduleAccess)
        {
            SetInfoIconText(null);
            InitialiseCrewLineups();
        }

        protected override void NavigateModule()
        {
            NavigateCrew();
        }

        private void InitialiseCrewLineups()
        {
            if (_crewLineups != null) return;

            CrewLineups = new PortCrewLineupCollectionViewModel(NavigationContext)
            {
                OnRefreshComplete = OnRefreshComplete
            };
        }


        private void NavigateCrew()
        {
            VMService.ModuleNavigationService.OnboardCrewing.NavigateToCrewManagement(NavigationContext, GetOnboardParameters());
        }

        private PortPlanningOnboardParameters GetOnboardParameters()
        {
            return new PortPlanningOnboardParameters()
            {
                VesselId = _vesselId,
                FromDate = GetFromDate(),
                ToDate = GetToDate(),
            };
        }

        private DateTime GetToDate()
        {
            // The end is exclusive. A to date at any time of day becomes the midnight that starts
            // the next day, and with no to date the window covers only the from day: a from date
            // alone gives that day's midnight through the next day's midnight.
            return _toDate.HasValue ? ConvertToEndOfDay(_toDate.Value) : ConvertToEndOfDay(GetFromDate());
        }
        
        /// <summary>
        /// Drops the time and adds one day, so the result is the start of the following day rather
        /// than the last second of the given day.
        /// </summary>
        private DateTime ConvertToEndOfDay(DateTime date) => date.Date.AddDays(1);

        private DateTime GetFromDate() {
            // With no from date, the current local day is used, read on each call: the request
            // fixes it when SetParameters runs, while navigation reads it again later.
            return _fromDate.HasValue ? _fromDate.Value.Date : DateTime.Now.Date;
        }

        private void OnRefreshComplete()
        {
            var count = CrewLineups?.ItemsCount ?? 0;
            SetTitle(count);
            HideExpander();
            if(count > 0)
            {
                ShowExpander();
            }
            RaiseRefreshCompleted();
        }

        public void SetParameters(string vesselId, string vesselName, DateTime? startDate, DateTime? endDate)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;
            _fromDate = startDate;
            _toDate = endDate;
            // The request is created once and then updated in place on later calls.
            if (_request == null)
            {
                _request = new PortCrewLineupRequest();
            }
            _request.VesselId = vesselId;
            _request.StartDate = GetFromDate();
            _request.EndDate = GetToDate();
        }

        public void Refresh()
        {
            if(_crewLineups != null)
            {
                // Calling Refresh before any SetParameters passes a null request and a null vessel
                // name.
                _crewLineups.SetParameters(_request, _vesselName);
                CrewLineups.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (_crewLineups != null)
            {
                _crewLineups.Cleanup();
                _crewLineups = null;
            }
            base.Cleanup();
        }
    }
}
