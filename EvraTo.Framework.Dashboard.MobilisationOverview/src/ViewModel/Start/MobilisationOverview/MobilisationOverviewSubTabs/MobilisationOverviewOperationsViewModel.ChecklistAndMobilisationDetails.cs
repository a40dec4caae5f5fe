/*
 * Loads the drill-down detail lists of a mobilisation overview operations tab for the selected
 * mobilisation cell, and writes the header text that labels each list. Every fetch method follows
 * the same steps: reset its target collection, raise a busy state, call a crewing data service
 * with the cell's Identifier and the current cancellation token, ignore cancellation, then wrap
 * each returned record in a row view model bound to NavigationContext. Most methods then build a
 * header from the description of SelectedMobilisationOverviewPlanningDetailFlags followed by the
 * row count in parentheses. GetChecklistStatusDesc turns checklist flags into status descriptions
 * held in _checklistStatusLookup. SelectedMobilisationCell and the selected flag must be set
 * before any fetch runs, because the request and the header both read them.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Reports;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Reports;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    using MobilisationOverview = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview;

    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        #region Methods
        /// <summary>
        /// Maps a checklist flag to a MobilisationChecklistStatus key, then looks up that key's
        /// description. MissingOffshoreCertCheckChecklist returns an empty string and any unlisted
        /// flag returns null, so a caller can tell "no status text" apart from "not a checklist
        /// flag".
        /// </summary>
        private string GetChecklistStatusDesc(MobilisationOverview flag)
        {
            return flag switch
            {
                MobilisationOverview.MissingRecertCheckCerts => GetChecklistStatusDescById(EnumsHelper.GetKeyValue(MobilisationChecklistStatus.RecertDue)),
                MobilisationOverview.MissingNewAppraisalCheckCerts => GetChecklistStatusDescById(EnumsHelper.GetKeyValue(MobilisationChecklistStatus.ScheduledButNotDone)),
                MobilisationOverview.MissingMedicalCheckChecklist => GetChecklistStatusDescById(EnumsHelper.GetKeyValue(MobilisationChecklistStatus.MedicalCheckRequired)),
                MobilisationOverview.InvalidEmployment => GetChecklistStatusDescById(EnumsHelper.GetKeyValue(MobilisationChecklistStatus.InvalidEmployment)),
                MobilisationOverview.MissingOffshoreCertCheckChecklist => string.Empty,
                _ => null
            };
        }

        /// <summary>
        /// Returns the AttributeDescription of the first lookup entry whose AttributeName equals
        /// id. It returns null when the lookup is not loaded or has no match. object.Equals is
        /// used, so a null id matches only an entry whose AttributeName is also null.
        /// </summary>
        private string GetChecklistStatusDescById(string id)
        {
            return _checklistStatusLookup != null && _checklistStatusLookup.Any(x => Equals(x.AttributeName, id)) ? _checklistStatusLookup.First(x => Equals(x.AttributeName, id)).AttributeDescription : null;
        }

        #endregion

        #region Fetch Data Methods
        /// <summary>
        /// Replaces CrewPlanningDetails with an empty collection first, so a cancelled call or an
        /// empty result leaves an empty grid rather than the previous cell's rows. No header is set
        /// here.
        /// </summary>
        private async Task GetPlanningDetails(MOPlanningTypes planningTypes)
        {
            var crewPlanningDetailsList = new List<CrewPlanningDetails>();

            CrewPlanningDetails = new SpecialisedObservableCollection<CrewPlanningDetailsViewModel>();

            AddIsBusy();

            try
            {
                // SelectedMobilisationCell is read without a null check, so it must be set. Only
                // OperationCanceledException is caught, so any other failure propagates after
                // RemoveIsBusy has run in the finally block.
                crewPlanningDetailsList = await VMService.DataService.CrewingDataserviceAPI.GetMOPlanningDetailByPoolId
                (
                  new CrewMOPlanningDetailRequest() { CrewPoolId = SelectedMobilisationCell.Identifier, RequestType = planningTypes }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            { RemoveIsBusy(); }

            if (crewPlanningDetailsList != null && crewPlanningDetailsList.Any())
                CrewPlanningDetails = new SpecialisedObservableCollection<CrewPlanningDetailsViewModel>(crewPlanningDetailsList
                                    .Select(x => new CrewPlanningDetailsViewModel(x, NavigationContext, false)).ToList());

        }

        /// <summary>
        /// Sets the list to null rather than to an empty collection before fetching. When nothing
        /// comes back it stays null, and MobChecklistHeaderCount keeps its earlier text.
        /// </summary>
        private async Task GetOnboardMissingChecklistDetails()
        {
            List<OnBoardMissingChecklistDetail> result = new List<OnBoardMissingChecklistDetail>();

            OnboardMissingChecklistDetails = null;

            AddIsBusy();

            try
            {
                // A null cell is passed on as a null CrewPoolId instead of throwing.
                result = await VMService.DataService.SSCrewingAPI.GetOnBoardMissingChecklistDetailsByPoolId
                         (
                              new OnBoardMissingChecklistDetailRequest()
                              {
                                  CrewPoolId = SelectedMobilisationCell?.Identifier,
                                  CPLType = 1
                              }
                              , GetCurrentCancellationToken()
                         );
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                OnboardMissingChecklistDetails = new SpecialisedObservableCollection<OnBoardMissingChecklistDetailViewModel>(result
                                               .Select(x => new OnBoardMissingChecklistDetailViewModel(x, NavigationContext, false)).ToList());

                // The count comes from the collection that was just built, so it always matches
                // the rows shown; for 3 records the header is the description followed by " (3)".
                MobChecklistHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.OnboardMissingChecklistDetails) + " (" + OnboardMissingChecklistDetails.Count + ")";
            }
        }

        /// <summary>
        /// MobilisationDetails starts as an empty list, so its Count is 0 when the call is
        /// cancelled or returns nothing.
        /// </summary>
        private async Task GetMobilisationDetails(MOEmbarkingType embarkingType)
        {
            List<MOEmbarkDisembarkDetail> data = null;

            MobilisationDetails = new List<MOEmbarkDisembarkDetailViewModel>();

            MOEmbarkDisembarkRequest request = new MOEmbarkDisembarkRequest()
            {
                EmbarkingType = embarkingType,
                CrewPoolId = SelectedMobilisationCell?.Identifier
            };

            AddIsBusy();

            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetMOEmbarkingDetailsByPoolIdV2(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (data != null && data.Any())
            {
                MobilisationDetails = data.Select(x => new MOEmbarkDisembarkDetailViewModel(x, NavigationContext, false)).ToList();
            }

            // Unlike the onboard checklist fetch, this switch runs even when no data came back, so
            // a listed flag gets a header ending in " (0)". A flag that is not listed leaves
            // MobilisationHeaderCount unchanged. Each case uses the same flag it matched, so
            // adding a flag means adding one more case of the same form.
            switch (SelectedMobilisationOverviewPlanningDetailFlags)
            {
                case MobilisationOverview.CrewWithNoReview:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewWithNoReview) + " (" + MobilisationDetails.Count + ")";
                    break;
                case MobilisationOverview.CrewDueSMSTrainingPriorPlanningScheduled:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewDueSMSTrainingPriorPlanningScheduled) + " (" + MobilisationDetails.Count + ")";
                    break;
                case MobilisationOverview.CrewDueSMSTraining:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewDueSMSTraining) + " (" + MobilisationDetails.Count + ")";
                    break;
                case MobilisationOverview.CrewwithNoOpenAppraisal:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewwithNoOpenAppraisal) + " (" + MobilisationDetails.Count + ")";
                    break;
                case MobilisationOverview.CrewWithOpenAppraisal:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewWithOpenAppraisal) + " (" + MobilisationDetails.Count + ")";
                    break;
                case MobilisationOverview.CrewDueVesselSpecificTrainingPriorPlanningScheduled:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewDueVesselSpecificTrainingPriorPlanningScheduled) + " (" + MobilisationDetails.Count + ")";
                    break;
                case MobilisationOverview.CrewDueVesselSpecifictraining:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewDueVesselSpecifictraining) + " (" + MobilisationDetails.Count + ")";
                    break;
                case MobilisationOverview.CrewDueVesselInductionPriorPlanningScheduled:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewDueVesselInductionPriorPlanningScheduled) + " (" + MobilisationDetails.Count + ")";
                    break;
                case MobilisationOverview.CrewDueVesselInduction:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewDueVesselInduction) + " (" + MobilisationDetails.Count + ")";
                    break;
            }
        }

        /// <summary>
        /// Fetches crew checklist summaries through the paging helper, resets the earlier rows with
        /// CleanupCrewChecklistSummaryDetails, and sets the header for the checklist flags.
        /// </summary>
        private async Task FetchMobilisationChecklistDetailsAsync(ChecklistSummaryType summaryType)
        {
            List<CrewChecklistSummaryDetail> summaryDetails = null;

            CleanupCrewChecklistSummaryDetails();

            AddIsBusy();

            try
            {
                // The helper receives 1000 and a delegate. For each paged request it supplies, the
                // delegate wraps that request together with the checklist type, the cell id (null
                // when no cell is selected) and the Crew dashboard type, then calls the summary
                // service.
                summaryDetails = await SharedFunctions.GetTotalItemsByPagedServiceAsync(1000,
                                 async pagedRequest =>
                                             await VMService.DataService.CrewingDataserviceAPI.GetCrewChecklistSummaryDetails(new CorePagedRequest<CrewChecklistSummaryRequest>(pagedRequest, new CrewChecklistSummaryRequest()
                                             {
                                                 ChecklistType = summaryType,
                                                 CplId = SelectedMobilisationCell != null ? SelectedMobilisationCell.Identifier : null,
                                                 DashboardType = ChecklistSummaryDashboardType.Crew
                                             }), GetCurrentCancellationToken()));
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // When no rows are returned, CrewChecklistSummaryDetails keeps whatever state
            // CleanupCrewChecklistSummaryDetails left it in, and the header below counts that
            // collection.
            if (summaryDetails != null && summaryDetails.Any())
            {
                CrewChecklistSummaryDetails = summaryDetails.Select(x => new CrewChecklistSummaryDetailViewModel(x, NavigationContext, false)).ToList();
            }

            // These five cases are the same flags that GetChecklistStatusDesc maps, so the header
            // and the status description stay paired for each checklist view.
            switch (SelectedMobilisationOverviewPlanningDetailFlags)
            {
                case MobilisationOverview.MissingRecertCheckCerts:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.MissingRecertCheckCerts) + " (" + CrewChecklistSummaryDetails.Count + ")";
                    break;
                case MobilisationOverview.MissingNewAppraisalCheckCerts:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.MissingNewAppraisalCheckCerts) + " (" + CrewChecklistSummaryDetails.Count + ")";
                    break;
                case MobilisationOverview.MissingMedicalCheckChecklist:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.MissingMedicalCheckChecklist) + " (" + CrewChecklistSummaryDetails.Count + ")";
                    break;
                case MobilisationOverview.InvalidEmployment:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.InvalidEmployment) + " (" + CrewChecklistSummaryDetails.Count + ")";
                    break;
                case MobilisationOverview.MissingOffshoreCertCheckChecklist:
                    MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.MissingOffshoreCertCheckChecklist) + " (" + CrewChecklistSummaryDetails.Count + ")";
                    break;
            }
        }

        /// <summary>
        /// Uses its own IsBusyDebriefingDetails flag instead of the AddIsBusy/RemoveIsBusy pair.
        /// The finally block clears the flag whether the call succeeds, is cancelled or throws.
        /// </summary>
        public async Task GetDebriefingDetails(CrewMODebriefingDetailType type)
        {
            List<CrewDebriefingPreview> crewDebriefings = null;
            CleanupCrewDebriefingPreview();
            IsBusyDebriefingDetails = true;
            try
            {
                // SelectedMobilisationCell is dereferenced directly, so a cell must be selected
                // before this runs.
                crewDebriefings = await VMService.DataService.CrewingDataserviceAPI.GetCrewMODebriefingDetailsByCplId(SelectedMobilisationCell.Identifier, type, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                IsBusyDebriefingDetails = false;
            }

            // Both the rows and the header are updated only when rows exist. With an empty result
            // the earlier header text remains, and the rows are whatever
            // CleanupCrewDebriefingPreview left.
            if (crewDebriefings != null && crewDebriefings.Any())
            {
                CrewDebriefingPreview = crewDebriefings.Select(x => new CrewDebriefingPreviewViewModel(x, NavigationContext, false)).ToList();
                // CrewDueVesselInduction also has a case in GetMobilisationDetails. Whichever
                // method runs last for that flag sets the header, using its own list's count.
                switch (SelectedMobilisationOverviewPlanningDetailFlags)
                {
                    case MobilisationOverview.CrewDueVesselInduction:
                        // Counts the raw service list rather than the view model list. Both have
                        // the same length because each record maps to exactly one row.
                        MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewDueVesselInduction) + " (" + crewDebriefings.Count + ")";
                        break;
                    case MobilisationOverview.MissingDebriefingCertificateCheckLists:
                        MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.MissingDebriefingCertificateCheckLists) + " (" + crewDebriefings.Count + ")";
                        break;
                }
            }
        }

        /// <summary>
        /// Fetches dispensation details for the selected cell, marked for the mobilisation
        /// dashboard, and builds a header for the three dispensation flags.
        /// </summary>
        public async Task GetMODispensationDetailsByCplId(CrewMODispensationsDetailType type)
        {
            List<CrewMoDispensationDetail> data = null;
            // The list starts empty, so bindings see an empty list rather than null when the call
            // is cancelled.
            CrewMoDispensationDetailList = new List<CrewMoDispensationDetailViewModel>();

            AddIsBusy();

            try
            {
                // The request is built inside the try block, so reading a missing
                // SelectedMobilisationCell throws from here. RemoveIsBusy still runs in the
                // finally block.
                var request = new FetchMODispensationDetails()
                {
                    CrewPoolId = SelectedMobilisationCell.Identifier,
                    DetailType = type,
                    IsForMobilisationDashboard = true,
                };
                // IsForMobilisationDashboard is sent as true so the service receives this
                // dashboard's context along with the pool id and detail type.
                data = await VMService.DataService.CrewingDataserviceAPI.GetMODispensationDetailsByCplId(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The dispensation list and the header are assigned only when data was returned.
            // Otherwise the list stays empty and the header keeps its earlier value.
            if (data != null && data.Any())
            {
                CrewMoDispensationDetailList = data.Select(x => new CrewMoDispensationDetailViewModel(x, NavigationContext, false)).ToList();

                // A selected flag outside these three cases leaves MobilisationHeaderCount
                // unchanged even when rows were loaded.
                switch (SelectedMobilisationOverviewPlanningDetailFlags)
                {
                    case MobilisationOverview.CrewMobilisationwithNoAuthorizedPositionDispensation:
                        MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewMobilisationwithNoAuthorizedPositionDispensation) + " (" + data.Count + ")";
                        break;
                    case MobilisationOverview.CrewMobilisationwithExpiredAuthorizedPositionDispensation:
                        MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewMobilisationwithExpiredAuthorizedPositionDispensation) + " (" + data.Count + ")";
                        break;
                    case MobilisationOverview.CrewMobilisationwithExpiringSoonAuthorizedPositionDispensation:
                        MobilisationHeaderCount = EnumsHelper.GetDescription(MobilisationOverview.CrewMobilisationwithExpiringSoonAuthorizedPositionDispensation) + " (" + data.Count + ")";
                        break;
                }
            }
        }

        #endregion
    }
}
