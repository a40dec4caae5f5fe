/*
 * Loads a tile of charter underperformance episodes, for either speed or fuel, and lets the user
 * open the voyage reporting dashboard for one vessel. The parameterised constructor sets the mode
 * and the navigation parameters. Refresh then swaps in a fresh collection, queries the vessel
 * service with those values and builds the header from the number of rows returned. Both the
 * selection command and the vessel click command end in NavigateToVoyageReporting, which passes
 * the vessel name and id on. Cleanup releases the list, the selection, the commands and the
 * parameters.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class CharterUnderPerformanceViewModel : BaseTileViewModel
    {
        #region "Local Variables"

        /// <summary>
        /// Navigation param
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;

        /// <summary>
        /// Contains under performance list
        /// </summary>
        private SpecialisedObservableCollection<UnderPerformanceDetails> _underPerformanceDetailsList;

        /// <summary>
        /// Selected Item
        /// </summary>
        private UnderPerformanceDetails _selectedUnderPerformanceDetails;

        /// <summary>
        /// Header for tile
        /// </summary>
        private string _header;

        /// <summary>
        /// Flag to represent Under performance speed consumption
        /// </summary>
        private bool _isForSpeed;

        /// <summary>
        /// Command to navigate to Voyage reporting dashboard
        /// </summary>
        private RelayCommand _navigateToVoyageReportingCommand;

        /// <summary>
        /// Vessel Click Command
        /// </summary>
        private RelayCommand<object> _onVesselClickCommand;

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets or sets the under performance details collection
        /// </summary>
        public SpecialisedObservableCollection<UnderPerformanceDetails> UnderPerformanceDetailsList
        {
            get
            {

                return _underPerformanceDetailsList;
            }

            set
            {
                Set(() => UnderPerformanceDetailsList, ref _underPerformanceDetailsList, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedUnderPerformanceDetails
        /// </summary>
        public UnderPerformanceDetails SelectedUnderPerformanceDetails
        {
            get
            {
                return _selectedUnderPerformanceDetails;
            }
            set
            {
                Set(() => SelectedUnderPerformanceDetails, ref _selectedUnderPerformanceDetails, value);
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
        /// Gets or sets flag to represent Under performance speed consumption
        /// </summary>
        public bool IsForSpeed
        {
            get
            {
                return _isForSpeed;
            }
            set
            {
                Set(() => IsForSpeed, ref _isForSpeed, value);
            }
        }

        /// <summary>
        /// Gets the Relayt command for navigation to Voyage reporting dashboard
        /// </summary>
        public RelayCommand NavigateToVoyageReportingCommand
        {
            get
            {
                // Created on first read and cached, so the view binds the same instance each time.
                // After Cleanup drops the reference, the next read builds a new one.
                return _navigateToVoyageReportingCommand ?? (_navigateToVoyageReportingCommand = new RelayCommand(NavigateToVoyageReportingView));
            }
        }

        /// <summary>
        /// Gets command for vessel click
        /// </summary>
        public RelayCommand<object> OnVesselClickCommand
        {
            get
            {
                // Created lazily and cached in the same way as NavigateToVoyageReportingCommand.
                return _onVesselClickCommand ?? (_onVesselClickCommand = new RelayCommand<object>(OnVesselClick));
            }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Constructor
        /// </summary>
        public CharterUnderPerformanceViewModel()
        {
            // Starts with an empty list so bindings have a collection before the first Refresh.
            UnderPerformanceDetailsList = new SpecialisedObservableCollection<UnderPerformanceDetails>();
        }

        /// <summary>
        /// Parameter Constructor
        /// </summary>
        public CharterUnderPerformanceViewModel(TechnicalManagerNavigationParameter navigationParameter, bool isForSpeed)
            : this()
        {
            IsForSpeed = isForSpeed;
            _navigationParameters = navigationParameter;
        }

        #endregion

        #region "Public Methods"
        /// <summary>
        /// Busy is added before the try and removed in finally, so a failed or cancelled load still
        /// clears the busy state. A cancelled load is swallowed, and base.Refresh still runs
        /// afterwards.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            AddIsBusy();
            try
            {
                // The old collection's items are cleaned up and the property is set to null before
                // a new collection is assigned. Each refresh therefore shows only the latest
                // results rather than adding to the previous ones.
                if (UnderPerformanceDetailsList!=null)
                {
                    UnderPerformanceDetailsList.CleanupItems();
                    UnderPerformanceDetailsList = null;
                }

                UnderPerformanceDetailsList = new SpecialisedObservableCollection<UnderPerformanceDetails>();

                // IsResetGroup stays true only when data arrives; a null or empty result turns it
                // off below.
                UnderPerformanceDetailsList.IsResetGroup = true;
                
                // The two flags are always opposite, so the service is asked for exactly one kind
                // of consumption: speed when IsForSpeed is true, fuel otherwise.
                var underPerformanceList = await VMService.DataService.VesselServiceCoreAPI.GetTMDBFuelAndSpeedConsumption(
                    new TMDBFuelAndSpeedConsumptionRequest()
                    {
                        OfficeId = _navigationParameters.OfficeId,
                        UserId = _navigationParameters.UserId,
                        IsFuelConsumption = !IsForSpeed,
                        IsSpeedConsumption = IsForSpeed

                    }, GetCurrentCancellationToken());

                // On a null or empty result Header is not touched and keeps whatever an earlier
                // refresh set.
                if (underPerformanceList != null && underPerformanceList.Any())
                {
                    UnderPerformanceDetailsList.AddRange(underPerformanceList);

                    if	(IsForSpeed)
                    {
                        // Example: 12 episodes with a VesselCount of 5 give "12 Charter
                        // Underperformance (Speed) Episodes on 5 Vessels for last 30 days".
                        Header = UnderPerformanceDetailsList.Count().ToString() + " Charter Underperformance (Speed) Episodes on " + _navigationParameters.VesselCount.ToString() + " Vessels for last 30 days";
                    }
                    else
                    {
                        Header = UnderPerformanceDetailsList.Count().ToString() + " Charter Underperformance (Fuel) Episodes on " + _navigationParameters.VesselCount.ToString() + " Vessels for last 30 days";
                    }
                }
                else
                {
                    UnderPerformanceDetailsList.IsResetGroup = false;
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
        /// Method to navigate to Voyage Reporting dashboard
        /// </summary>
        private void NavigateToVoyageReportingView()
        {
            // Does nothing when no row is selected.
            if (SelectedUnderPerformanceDetails != null)
            {
                NavigateToVoyageReporting(SelectedUnderPerformanceDetails); 
            }
        }

        /// <summary>
        /// Click event for vessel
        /// </summary>
        /// <param name="item"></param>
        private void OnVesselClick(object item)
        {
            // Null and anything that is not an UnderPerformanceDetails are ignored. Otherwise the
            // clicked item also becomes the selection before navigation.
            if (item != null && item is UnderPerformanceDetails)
            {
                SelectedUnderPerformanceDetails = (UnderPerformanceDetails)item;
                NavigateToVoyageReporting(SelectedUnderPerformanceDetails);
            }
        }

        private void NavigateToVoyageReporting(UnderPerformanceDetails item)
        {
            if (item != null)
            {
                // The landing page receives the vessel name and id, plus a fixed NavigationSource
                // string naming the dashboard the user came from.
                var parameters = new Dictionary<string, object>
                {
                    {"VesselName",item.VesName },
                    {"VesselId",item.VesId },
                    { "NavigationSource","SeniorManagerAndDirectorDashboard" }
                };
                VMService.ModuleNavigationService.VoyageReporting.NavigateToVoyageReportingLandingPage(parameters);
            }
        }

        public override void Cleanup()
        {
            // Cleans up the collection and the selected item before dropping their references,
            // then clears the commands and parameters, and runs the base cleanup last.
            if (_underPerformanceDetailsList != null)
            {
                _underPerformanceDetailsList.Cleanup();
                _underPerformanceDetailsList = null;
            }
            if (_selectedUnderPerformanceDetails != null)
            {
                _selectedUnderPerformanceDetails.Cleanup();
                _selectedUnderPerformanceDetails = null;
            }
            _navigateToVoyageReportingCommand = null;
            _onVesselClickCommand = null;
            _navigationParameters  = null;
            base.Cleanup();
        }

        #endregion
    }
}
