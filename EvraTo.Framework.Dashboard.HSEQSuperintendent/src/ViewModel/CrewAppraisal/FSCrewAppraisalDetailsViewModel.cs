/*
 * Loads crew appraisal rows for the selected filter when Refresh receives parameters for its own
 * view key, then derives estimated review dates and overdue flags for each row. Refresh starts the
 * load without awaiting it and then calls the base refresh. GetCrewDetails forwards to
 * GetCrewDetailsAsync, which wraps the service call in busy markers, ignores cancellation, and
 * either replaces the collection or sets it to null when no rows came back.
 * NavigateCrewAppraisalTabViewCommand opens the crew summary on its appraisals tab for a chosen
 * row. Cleanup releases the collection and drops the command.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Common;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.CrewAppraisal
{
    public class FSCrewAppraisalDetailsViewModel : TileViewModel
    {
        #region Fields
        /// <summary>
        /// Set on the first accepted Refresh. Until then, even a matching type id passes the change
        /// check.
        /// </summary>
        private bool _isInitialised;
        private string _selectedId;
        private SpecialisedObservableCollection<CrewAppraisalDetailResponse> _crewAppraisalCollection;

        private RelayCommand<CrewAppraisalDetailResponse> _navigateCrewAppraisalTabViewCommand;
        public RelayCommand<CrewAppraisalDetailResponse> NavigateCrewAppraisalTabViewCommand
        {
            get
            {
                // Created lazily on first read; Cleanup nulls it, so a later read builds a new
                // one.
                return _navigateCrewAppraisalTabViewCommand ?? (_navigateCrewAppraisalTabViewCommand = new RelayCommand<CrewAppraisalDetailResponse>(NavigateToCrewAppraisal));
            }
        }

        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<CrewAppraisalDetailResponse> CrewAppraisalCollection
        {
            get { return _crewAppraisalCollection; }
            set { Set(() => CrewAppraisalCollection, ref _crewAppraisalCollection, value); }
        }
        #endregion

        #region Constructors

        public FSCrewAppraisalDetailsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(eventAggregator, "FSCrewAppraisalDetailsView")
        {
            
        }

        #endregion

        #region Class Methods

        public override void Refresh(DashboardContentParameters parameter)
        {
            // Passes on a changed filter with a non-zero type, on a type id that differs from the
            // last one or a first load, or on auto refresh. Example: type 3 with filter "X" twice
            // is skipped the second time, while type 3 with "Y" reloads.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("FSCrewAppraisalDetailsView") &&
                ((parameter.SelectedFilterId != _selectedId && parameter.TypeId != 0) ||
                !(parameter.TypeId == TypeId && _isInitialised) || parameter.IsAutoRefresh))
            {
                 _isInitialised = true;
                QueryParameterType parameterType = parameter.ParameterType;
                var selectedId = _selectedId = parameter.SelectedFilterId;
                string coyId = parameter.CoyId;
                TypeId = parameter.TypeId;

                // Not awaited, so base.Refresh runs before the rows arrive.
                _ = GetCrewDetails(parameterType, parameter.TypeId, selectedId, coyId, parameter.IsEnteringMgmt, parameter.IsLeftMgmt , parameter.IsLeavingMgmt);
                    base.Refresh(parameter);
            }
        }

        private async Task GetCrewDetails(QueryParameterType parameterType, int typeId, string identifier, string coyId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt)
        {
            await GetCrewDetailsAsync(typeId, identifier, coyId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt);
        }      

        /// <summary>
        /// Gets the crew details async.
        /// </summary>
        /// <param name="identifier">Based on the type (Crew, Rank, Ship, NonSea, Management)</param>
        /// <param name="typeId">Type of the Crew Summary (CrewId, RankId, VesselId, NonSea, Management)</param>
        /// <param name="coyId">Company Id</param>
        private async Task GetCrewDetailsAsync(int typeId, string identifier, string coyId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt)
        {
            // Starts as an empty list, so a cancelled call ends in the empty branch below and
            // clears the collection.
            List<CrewAppraisalDetailResponse> crewdetails = new List<CrewAppraisalDetailResponse>();

            AddIsBusy();
            try
            {
                // If the call is cancelled, crewdetails keeps its empty value. RemoveIsBusy in the
                // finally block balances AddIsBusy even when the call throws.
                crewdetails = await VMService.DataService.SuperintendentDashboardService.GetCrewAppraisalDetailsResponseSummary(typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, identifier, coyId);
            }
            catch (System.OperationCanceledException)
            {
                // DO NOTHING --> Swallow The Exception & Prevent it from Raising in the UI
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result sets the collection to null rather than to an empty
            // collection.
            if (crewdetails != null && crewdetails.Any())
            {

                CrewAppraisalCollection = new SpecialisedObservableCollection<CrewAppraisalDetailResponse>(NavigationContext, crewdetails);
                // The loop changes the row objects themselves, so the derived values show up in
                // the collection's items.
                CrewAppraisalCollection.ToList().ForEach(x =>
                {
                    if (x != null)
                    {
                        // True only when the service supplied a review date. It is worked out
                        // before the date is estimated below, so an estimate never counts as done.
                        x.IsMidTerm = x.MidTermReviewDate is null? false : true;
                        // With no review date but both sign dates, the estimate is the midpoint in
                        // whole days. Example: a 61-day gap gives 61/2 = 30, so the estimate is
                        // sign-on plus 30 days. Otherwise the existing value is kept.
                        x.MidTermReviewDate = x.MidTermReviewDate is not null || x.CrewSignOnDate is null || x.CrewSignOffDate is null ? x.MidTermReviewDate : x.CrewSignOnDate!.Value.AddDays((x.CrewSignOffDate!.Value - x.CrewSignOnDate!.Value).Days / 2);
                        // Overdue only when no review was recorded and the given or estimated date
                        // is before today, comparing dates without times.
                        x.IsMidTermOverdue = !x.IsMidTerm ? x.MidTermReviewDate is not null ? x.MidTermReviewDate!.Value.Date < System.DateTime.Today : false : false;

                        x.IsJoiningBriefing = x.JoiningBriefingDate is null ? false : true;
                        // With no briefing date and a known sign-on, the estimate is the sign-on
                        // day plus VesSpecificAttribute days, or plus 7 when that value is null.
                        // Example: an attribute of 10 gives sign-on plus 10 days.
                        x.JoiningBriefingDate = x.IsJoiningBriefing && x.JoiningBriefingDate is not null || x.CrewSignOnDate is null? x.JoiningBriefingDate : x.CrewSignOnDate!.Value.Date.AddDays(x.VesSpecificAttribute is not null? (double)x.VesSpecificAttribute! : 7);
                        // Overdue only when no briefing was recorded and the date is before today.
                        x.IsJoiningBriefingOverdue = !x.IsJoiningBriefing ? (x.JoiningBriefingDate is not null ? x.JoiningBriefingDate!.Value.Date < System.DateTime.Today : false) : false;
                    }
                });
            }
            else
            {
                CrewAppraisalCollection = null;
            }
        }

        /// <summary>
        /// Navigates to the appraisals tab of the crew summary.
        /// </summary>
        /// <param name="selectedCrew">The selected crew.</param>
        private void NavigateToCrewAppraisal(CrewAppraisalDetailResponse selectedCrew)
        {
            if (selectedCrew != null)
            {
                // Carries the crew id, the full name and the appraisals tab to open into the crew
                // summary navigation.
                var viewModel = new CrewWorkingListViewModel(NavigationContext, false)
                {
                    CrewId = selectedCrew.CrwId,
                    CrewForeName = selectedCrew.CrwFullName,
                    TabToBeSelected = (CrewBioDataTab?)CrewBioDataTab.Appraisals
                };

                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(viewModel, selectedCrew.CrwId);
            }
        }
        

        public override void Cleanup()
        {
            if (_crewAppraisalCollection != null)
            {
                // The collection's own cleanup runs before its items are cleared and the field is
                // dropped.
                _crewAppraisalCollection.Cleanup();
                _crewAppraisalCollection.Clear();
                _crewAppraisalCollection = null;
            }
            _navigateCrewAppraisalTabViewCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
