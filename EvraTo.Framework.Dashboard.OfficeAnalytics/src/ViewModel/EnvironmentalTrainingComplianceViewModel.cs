/*
 * Loads the crew with missing environmental training compliance for an office and user, shows a
 * header counting them, and opens the onboard crewing personal detail view for a selected crew
 * row. Refresh reuses the one collection created in the constructor: it cleans out the old items
 * and adds the new ones. The navigation command reads SelectedCrewDetail, which must be set before
 * the command runs. Cleanup releases the collection, the selection, the command and the
 * parameters.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class EnvironmentalTrainingComplianceViewModel : BaseTileViewModel
    {
        #region "Local Variables"

        /// <summary>
        /// Contains environmental training Compliance list
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail> _crewDetailList;
  
        /// <summary>
        /// Selected item
        /// </summary>
        private EnvironmentalTrainingComplianceDetail _selectedCrewDetail;

        /// <summary>
        /// Header for tile
        /// </summary>
        private string _header;

        /// <summary>
        /// Navigation params
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationparameter;

        /// <summary>
        /// Command to navigate to Crew Detail view
        /// </summary>
        private RelayCommand _navigateToCrewDetailCommand;

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets or sets the complianceDetail collection
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail> CrewDetailList
        {
            get
            {

                return _crewDetailList;
            }

            set
            {
                Set(() => CrewDetailList, ref _crewDetailList, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedCrewDetail
        /// </summary>
        public EnvironmentalTrainingComplianceDetail SelectedCrewDetail
        {
            get
            {
                return _selectedCrewDetail;
            }
            set
            {
                Set(() => SelectedCrewDetail, ref _selectedCrewDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the Header
        /// </summary>
        public string Header
        {
            get
            {
                return _header;
            }

            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        
        /// <summary>
        /// Gets the Relayt command for navigation to Crew Detail view
        /// </summary>
        public RelayCommand NavigateToCrewDetailCommand
        {
            get
            {
                return _navigateToCrewDetailCommand ?? (_navigateToCrewDetailCommand = new RelayCommand(NavigateToCrewDetail));
            }
        }

		#endregion

		#region "Constructor"

		/// <summary>
		/// Constructor
		/// </summary>
		public EnvironmentalTrainingComplianceViewModel()
        {
            // Assigns the field directly, so no change notification is raised; the collection
            // exists before any binding reads it.
            _crewDetailList = new SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail>();
        }

        /// <summary>
        /// Parameter Constructor
        /// </summary>
        public EnvironmentalTrainingComplianceViewModel(TechnicalManagerNavigationParameter navigationparameter) : this()
        {
            // Refresh reads OfficeId, UserId and VesselCount from this, and only this constructor
            // sets it.
            _navigationparameter = navigationparameter;
        }

        #endregion

        #region "Public Methods"
        public override async void Refresh(object parameter)
        {
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state clears after
            // success, cancellation and the early return alike.
            AddIsBusy();
            try
            {
                // Existing items are cleaned up, but the same collection instance is kept, so the
                // view's binding does not change between refreshes.
                if (CrewDetailList != null && CrewDetailList.Any())
                {
                    CrewDetailList.CleanupItems();
                }

                CrewDetailList.IsResetGroup = true;
                // A new default CancellationToken can never be cancelled, so this load runs to
                // completion even if the tile is cleaned up meanwhile.
                var environmentalComplianceData = await VMService.DataService.CrewingDataserviceAPI.GetTMDBVesselDetailEnviromentalCompliance
                    (new EnvironmentalTrainingComplianceRequest()
                    {
                        OfficeId = _navigationparameter.OfficeId,
                        UserId = _navigationparameter.UserId
                    },new System.Threading.CancellationToken());

                // The tile may have been cleaned up while the load was awaited.
                if (CrewDetailList == null || _navigationparameter == null)
                {
                    // Returning here still runs the finally block but skips base.Refresh.
                    return;
                }
               
                if (environmentalComplianceData != null && environmentalComplianceData.Any())
                {
                    // Counts distinct CrewId values, not rows. Example: five records for three
                    // crew members with a VesselCount of 4 give "3 crew with missing environmental
                    // compliance for 4 vessel(s)."
                    Header = $"{environmentalComplianceData.Select(x => x.CrewId).Distinct().Count()} crew with missing environmental compliance for {_navigationparameter.VesselCount} vessel(s).";

                    CrewDetailList.AddRange(environmentalComplianceData);
                }
                else
                {
                    // A null or empty result turns grouping off and writes a fixed zero header, so
                    // an earlier header does not remain.
                    CrewDetailList.IsResetGroup = false;
                    Header = "0 crew with missing environmental compliance for 0 vessel(s).";
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Method to navigate to Crew Detail view
        /// </summary>
        private void NavigateToCrewDetail()
        {
            // Reads SelectedCrewDetail without a null check, so a crew row must be selected before
            // this command runs.
            var parameter = new EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter();
            parameter.VesselId = SelectedCrewDetail.VesselId;
            parameter.CrewId = SelectedCrewDetail.CrewId;
            // A missing sign-on date or due relief is passed as default(DateTime), which is
            // DateTime.MinValue. The due relief date fills the sign-off date slot.
            parameter.SignOnDate = SelectedCrewDetail.SignOnDate.HasValue ? SelectedCrewDetail.SignOnDate.Value : default(DateTime);
            parameter.SignedOffDate = SelectedCrewDetail.DueRelief.HasValue ? SelectedCrewDetail.DueRelief.Value : default(DateTime);
            parameter.DocumentId = SelectedCrewDetail.CrdId;
            // Opens the target view with its documents tab showing; DocumentId is taken from
            // CrdId.
            parameter.IsDocumentsTabSelected = true;
            VMService.ModuleNavigationService.OnboardCrewing.NavigateToOnboardCrewPersonalDetailView(parameter);
        }

        public override void Cleanup()
        {
            // Cleans up owned objects before dropping their references, and calls the base cleanup
            // last.
            if (_crewDetailList != null)
            {
                _crewDetailList.Cleanup();
                _crewDetailList = null;
            }
            if (_selectedCrewDetail != null)
            {
                _selectedCrewDetail.Cleanup();
                _selectedCrewDetail = null;
            }
            _navigateToCrewDetailCommand = null;
            _navigationparameter = null;
            base.Cleanup();
        }

        #endregion
    }
}
