/*
 * View model for a detail view listing crew compliance entries. It shows a header with the vessel
 * count and has a command that opens a selected crew member's documents in onboard crewing. The
 * navigation parameter passed to the constructor supplies the vessel count for the header. Refresh
 * cleans the current items and marks the collection for group reset, then either adds new entries
 * and sets the header or clears the reset flag again, all inside AddIsBusy/RemoveIsBusy. Cleanup
 * releases the list, selection, cached command and parameter before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class SeafarerDeclarationComplianceDetailsViewModel : BaseTileViewModel
    {
        #region Private Variables
        private SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail> _crewDetailList;
        private EnvironmentalTrainingComplianceDetail _selectedCrewDetail;
        private string _header;
        private RelayCommand _navigateToCrewDetailCommand;

        /// <summary>
        /// Declaring navigation parameter
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationparameter;

        #endregion
        #region Public Properties
        public SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail> CrewDetailList
        {
            get { return _crewDetailList; }

            set { Set(() => CrewDetailList, ref _crewDetailList, value); }
        }
        public EnvironmentalTrainingComplianceDetail SelectedCrewDetail
        {
            get { return _selectedCrewDetail; }

            set { Set(() => SelectedCrewDetail, ref _selectedCrewDetail, value); }
        }
        public string Header
        {
            get { return _header; }

            set { Set(() => Header, ref _header, value); }
        }
        /// <summary>
        /// Created on first access and cached in the field; once Cleanup sets the field to null,
        /// the next access creates a new command.
        /// </summary>
        public RelayCommand NavigateToCrewDetailCommand => _navigateToCrewDetailCommand ?? (_navigateToCrewDetailCommand = new RelayCommand(NavigateToCrewDetail));
        #endregion

        #region Constructor
        public SeafarerDeclarationComplianceDetailsViewModel()
        {
            // Starts with an empty collection so Refresh can set IsResetGroup and call AddRange on
            // it.
            _crewDetailList = new SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail>();
        }


        /// <summary>
        /// Chains to the default constructor so the collection exists before the parameter is
        /// stored.
        /// </summary>
        public SeafarerDeclarationComplianceDetailsViewModel(TechnicalManagerNavigationParameter navigationparameter) : this()
        {
            _navigationparameter = navigationparameter;
        }

        public async override void Refresh(object parameter)
        {
            AddIsBusy();
            try
            {
                // Existing items are cleaned only when there are any; an empty or null list skips
                // this step.
                if (CrewDetailList != null && CrewDetailList.Any())
                {
                    CrewDetailList.CleanupItems();
                }
                CrewDetailList.IsResetGroup = true;
                var result = new System.Collections.Generic.List<EnvironmentalTrainingComplianceDetail>();
                // Entries are added and Header set only when there are results and a navigation
                // parameter. For example, a VesselCount of 4 gives "4 vessel(s)". Otherwise
                // IsResetGroup goes back to false and Header keeps its previous text.
                if (result != null && result.Any() && _navigationparameter != null)
                {
                    CrewDetailList.AddRange(result);
                    Header = $"{_navigationparameter.VesselCount.ToString()} vessel(s)";
                }
                else
                {
                    CrewDetailList.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Runs after the busy indicator has been released, whether or not the load was
            // cancelled.
            base.Refresh(parameter);
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Navigates to onboard crewing.
        /// </summary>
        private void NavigateToCrewDetail()
        {


            // Requires SelectedCrewDetail to be set. Missing sign-on or due-relief dates become
            // default(DateTime), which is DateTime.MinValue, and DueRelief is passed as the
            // signed-off date. SetId is a fixed value and does not depend on the selected entry.
            var onboardCrewingStartParameter = new OnboardCrewingStartParameter()
            {
                SetId = "VGRP00042587",
                VesselId = SelectedCrewDetail.VesselId,
                CrewId = SelectedCrewDetail.CrewId,
                SignOnDate = SelectedCrewDetail.SignOnDate ?? default(DateTime),
                SignedOffDate = SelectedCrewDetail.DueRelief ?? default(DateTime),
                IsDocumentsTabSelected = true
            };
            VMService.ModuleNavigationService.OnboardCrewing.NavigateToOnboardCrewPersonalDetailView(onboardCrewingStartParameter);

        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Each collaborator gets its own Cleanup before its field is cleared, and base.Cleanup
            // runs only after every field here is released.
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
