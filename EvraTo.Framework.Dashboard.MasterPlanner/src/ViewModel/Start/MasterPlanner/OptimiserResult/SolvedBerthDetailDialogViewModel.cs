/*
 * Loads the optimiser's solved berth rows for one request, vessel and planning cell into a dialog,
 * along with a vessel and crew pool description. RefreshAsync reads the three ids from a string
 * dictionary, swaps in a fresh cancellation token, and hands the ids to
 * FetchSolvedBerthDetailsAsync. That method clears the list, calls the crewing data service, wraps
 * each returned row in a view model and takes both descriptions from the first row. Initialise
 * supplies the empty collection that the fetch clears and fills, and Cleanup releases it; in
 * design mode the constructor fills the list with two sample rows instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    public class SolvedBerthDetailDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Rows bound to the dialog; Initialise replaces it with an empty collection and Cleanup
        /// sets it to null.
        /// </summary>
        private SpecialisedObservableCollection<OptimiserResponseBerthDetailViewModel> _solvedBerthDetailsList;
        /// <summary>
        /// Filled from the first fetched row only; a fetch that returns nothing leaves this and the
        /// vessel text at their previous values.
        /// </summary>
        private string _crewPoolDescription;
        private string _vesselDescription;

        #endregion Private Fields

        #region Property Declarations

        public SpecialisedObservableCollection<OptimiserResponseBerthDetailViewModel> SolvedBerthDetailsList
        {
            get
            {
                return _solvedBerthDetailsList;
            }
            set
            {
                Set(() => SolvedBerthDetailsList, ref _solvedBerthDetailsList, value);
            }
        }

        public string CrewPoolDescription
        {
            get
            {
                return _crewPoolDescription;
            }
            set
            {
                Set(() => CrewPoolDescription, ref _crewPoolDescription, value);
            }
        }

        public string VesselDescription
        {
            get
            {
                return _vesselDescription;
            }
            set
            {
                Set(() => VesselDescription, ref _vesselDescription, value);
            }
        }

        #endregion Property Declarations

        #region Constructor

        /// <summary>
        /// Both base arguments are the same title text; the sample rows exist only in design mode,
        /// and at runtime the list comes from Initialise and the fetch.
        /// </summary>
        public SolvedBerthDetailDialogViewModel() : base("Solved Berth", "Solved Berth")
        {
            if (IsInDesignMode)
            {
                SolvedBerthDetailsList = new SpecialisedObservableCollection<OptimiserResponseBerthDetailViewModel>()
                {
                        new OptimiserResponseBerthDetailViewModel(){ RankId ="RALVARIX000000022",RankDescription="Master",DeptId = "DECK/NAV", DeptShortName ="Deck",CrewId ="41065271",
                                                                     FirstName = "JOHN", LastName="SAMPLE", MiddleName="ALAN", OnBoardCrewId = "4106527124", OnBoardCrewFirstName = "PETER", OnBoardCrewLastName = "EXAMPLE", OnBoardCrewMiddleName = "Mark", TravelCost=50000,WageCost=60000,
                                                                     PromotionCost=4000,CoeExtensionCost=5000,PreferenceFactorBonus=4000,BudgetedNationalityCost=5000,CrewChangeLocationCost=5000,RankExperienceBonus=6000,PreviousExperienceBonuses=2000},

                                                                     new OptimiserResponseBerthDetailViewModel(){ RankId ="RALVARIX000000023",RankDescription="Chief engineer",DeptId = "ENGG", DeptShortName ="Engg",CrewId ="4106527123",
                                                                     FirstName = "DAVID", LastName="TESTER", MiddleName="Paul", OnBoardCrewId = "4106527125", OnBoardCrewFirstName = "MICHAEL", OnBoardCrewLastName = "DEMO PERSON", OnBoardCrewMiddleName = "JAMES",  TravelCost=60000,WageCost=50000,
                                                                     PromotionCost=2000,CoeExtensionCost=3000,PreferenceFactorBonus=1000,BudgetedNationalityCost=2000,CrewChangeLocationCost=4500,RankExperienceBonus=2300,PreviousExperienceBonuses=1200}
                };

            }

        }

        #endregion Constructor

        protected override void Initialise()
        {
            SolvedBerthDetailsList = new SpecialisedObservableCollection<OptimiserResponseBerthDetailViewModel>();
        }


        public override async Task RefreshAsync(object parameter)
        {
            // The parameter is expected to be a Dictionary<string, string> holding the keys
            // RequestId, VesselId and PlanningCellId; the indexer throws KeyNotFoundException if
            // any key is absent.
            var parameterDictionary = parameter as Dictionary<string, string>;

            if (parameter != null)
            {
                string requestId = parameterDictionary["RequestId"];
                string vesselId = parameterDictionary["VesselId"];
                string planningCellId = parameterDictionary["PlanningCellId"];

                // The current token is released before a new one is created, so each refresh runs
                // under its own token.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();
                await FetchSolvedBerthDetailsAsync(requestId, vesselId, planningCellId, token);
            }
        }

        private async Task FetchSolvedBerthDetailsAsync(string requestId, string vesselId, string planningCellId, CancellationToken token)
        {
            // The list is cleared first, so a refresh with blank ids, a cancelled call or an empty
            // result leaves the dialog empty rather than showing rows from the previous request.
            if (SolvedBerthDetailsList != null && SolvedBerthDetailsList.Any())
            {
                SolvedBerthDetailsList.Clear();
            }

            // All three ids must be non-blank; otherwise no service call is made and the list
            // stays empty.
            if (!string.IsNullOrWhiteSpace(requestId) && !string.IsNullOrWhiteSpace(vesselId) && !string.IsNullOrWhiteSpace(planningCellId))
            {
                List<OptimiserResponseBerthDetail> tempBerthDetails = null;

                // The busy count is raised here and lowered in the finally block, so it is
                // released on success, on cancellation and on any other exception.
                AddIsBusy();

                try
                {
                    tempBerthDetails = await VMService.DataService.CrewingDataserviceAPI.GetOptResponseByRequestId(new GetCrewOptimiserResponseDetailsRequest()
                    {
                        RequestId = requestId,
                        VesselId = vesselId,
                        PlanningCellId = planningCellId
                    }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // CancellationToken was cancelled.
                }
                finally { RemoveIsBusy(); }


                // After a cancellation tempBerthDetails is still null, so this check skips adding
                // rows; other exceptions have already left the method after RemoveIsBusy.
                if (tempBerthDetails != null && tempBerthDetails.Any())
                {
                    // Each contract row is wrapped in a view model that shares this dialog's
                    // NavigationContext, and all rows are added in one range.
                    SolvedBerthDetailsList.AddRange(tempBerthDetails.Select(x => new OptimiserResponseBerthDetailViewModel(x, NavigationContext)).ToList());

                    if (SolvedBerthDetailsList != null && SolvedBerthDetailsList.Any())
                    {
                        // The request is for one vessel and one planning cell, so the first row's
                        // vessel name and planning cell description serve as the headers for the
                        // whole list.
                        var fetchFirstRecord = SolvedBerthDetailsList.FirstOrDefault();

                        VesselDescription = fetchFirstRecord.VesselName;
                        CrewPoolDescription = fetchFirstRecord.PlanningCellDescription;
                    }

                }


            }
        }

        public override void Cleanup()
        {
            // The collection is cleaned up before the reference is dropped, and the base cleanup
            // runs last.
            if (_solvedBerthDetailsList != null)
            {
                _solvedBerthDetailsList.Cleanup();
                _solvedBerthDetailsList = null;
            }
            base.Cleanup();
        }
    }
}
