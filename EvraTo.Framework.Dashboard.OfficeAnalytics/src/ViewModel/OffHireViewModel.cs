/*
 * Backs a dashboard tile that lists off-hire events for an office and user, and opens voyage
 * reporting for a chosen event. Refresh sends the navigation parameter's display type, office and
 * user ids, wraps each returned record in an OffHireDetails, and builds a header when KeyValue is
 * OffHire or OffHireTechnical. The command and a row click both end in NavigateToVoyageReporting,
 * which turns the event's position dates into a voyage list filter. Cleanup releases the list and
 * the selection, and drops the parameter and the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class OffHireViewModel : BaseTileViewModel
    {

        #region Private Fields
        /// <summary>
        /// Only the parameterised constructor sets this; Refresh reads its request fields and
        /// KeyValue, so it must be supplied before Refresh runs.
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;
        private SpecialisedObservableCollection<OffHireDetails> _offHireDetailsList;
        private OffHireDetails _selectedOffHireDetails;
        private string _header;
        private RelayCommand _navigateToVoyageReportingCommand = null;
        private RelayCommand<object> _onVesselClickCommand = null;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// The constructor creates this, and each Refresh then clears and refills it in place.
        /// </summary>
        public SpecialisedObservableCollection<OffHireDetails> OffHireDetailsList
        {
            get
            {
                return _offHireDetailsList;
            }
            set
            {
                Set(() => OffHireDetailsList, ref _offHireDetailsList, value);
            }
        }
        public OffHireDetails SelectedOffHireDetails
        {
            get
            {
                return _selectedOffHireDetails;
            }
            set
            {
                Set(() => SelectedOffHireDetails, ref _selectedOffHireDetails, value);
            }
        }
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
        public RelayCommand NavigateToVoyageReportingCommand
        {
            get
            {
                return _navigateToVoyageReportingCommand = _navigateToVoyageReportingCommand ?? new RelayCommand(NavigateToVoyageReportingView);
            }
        }
        public RelayCommand<object> OnVesselClickCommand
        {
            get
            {
                return _onVesselClickCommand = _onVesselClickCommand ?? new RelayCommand<object>(OnVesselClick);
            }
        }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// parameterless constructor
        /// </summary>
        public OffHireViewModel()
        {
            OffHireDetailsList = new SpecialisedObservableCollection<OffHireDetails>();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationParameter"></param>
        public OffHireViewModel(TechnicalManagerNavigationParameter navigationParameter)
            : this()
        {
            _navigationParameters = navigationParameter;
        }
        #endregion Constructors

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        public override async void Refresh(object parameter)
        {
            // The busy marker added here is removed in the finally block, so a cancelled or failed
            // load still clears it.
            base.AddIsBusy();

            try
            {
                if(OffHireDetailsList != null && OffHireDetailsList.Any())
                {
                    // Earlier items go through CleanupItems before this load adds new ones.
                    OffHireDetailsList.CleanupItems();
                }

                OffHireDetailsList.IsResetGroup = true;

                // The next statement replaces this empty list with the service result.
                List<OffHireDetails> offhireList = new List<OffHireDetails>();

                // Cancellation through the current token is caught below and ends the load with
                // the list already cleared.
                offhireList = await VMService.DataService.VesselServiceCoreAPI.GetTMDBOffHire( new TMDBOffHireRequest()
                {
                    TypeId = _navigationParameters.DisplayType,
                    OfficeId = _navigationParameters.OfficeId,
                    UserId = _navigationParameters.UserId
                }, GetCurrentCancellationToken());


                if (offhireList != null && offhireList.Any())
                {
                    // Each service record is wrapped in a new OffHireDetails before it is added to
                    // the bound list.
                    OffHireDetailsList.AddRange(offhireList.Select(x => new OffHireDetails(x)));
                    if(_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.OffHire)) || _navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.OffHireTechnical)))
                    {
                        // The event count is the number of rows, and the vessel count is the
                        // number of distinct VesId values in the raw result. For example, four
                        // events on vessels A, A, B and C give "4 Off-Hire Events on 3 Vessels".
                        // Any other KeyValue leaves Header unchanged.
                        Header = OffHireDetailsList.Count().ToString() + " Off-Hire Events on " + offhireList.Select(x=> x.VesId).Distinct().Count().ToString() + " Vessels since the beginning of the year (YTD)";
                    }
                }
                else
                {
                    // IsResetGroup goes back to false when nothing is returned, and stays true
                    // when rows were added.
                    OffHireDetailsList.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException)
            {
                //Handle task Cancellation
            }
            finally
            {
                base.RemoveIsBusy();
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Navigate to voyage reporting for the selected off hire
        /// </summary>
        private void NavigateToVoyageReportingView()
        {
            // Does nothing until a row is selected.
            if (SelectedOffHireDetails != null)
            {
                NavigateToVoyageReporting(SelectedOffHireDetails);
            }
        }

        /// <summary>
        /// Navigate to Off hire tab
        /// </summary>
        /// <param name="item"></param>
       private void OnVesselClick(object item)
        {
            // Arguments of any other type are ignored, and the current selection stays as it was.
            if (item != null && item is OffHireDetails)
            {
                SelectedOffHireDetails = item as OffHireDetails;
                NavigateToVoyageReporting(SelectedOffHireDetails);
            }
        }

        /// <summary>
        /// Navigate to off hire voyage reporting
        /// </summary>
        /// <param name="item"></param>
        private void NavigateToVoyageReporting(OffHireDetails item)
        {
            if(item != null)
            {

                // The voyage reporting navigation service is read from VMService each time this
                // runs.
                IVoyageReportingNavigation offHireView = VMService.ModuleNavigationService.VoyageReporting;
                // The start date is the position from date truncated to midnight. The end date is
                // the position to date at midnight, or one month after the from date when there is
                // no to date, or null when both dates are missing. For example, a from date at
                // 14:30 with no to date gives a window from that midnight to the same day a month
                // later. The vessel is passed both as a preview with id and name and as VesselId,
                // along with the position id.
                VoyageListParameter parameter = new VoyageListParameter()
                {
                    FilterStartDate = item.PositionFromDate?.Date,
                    FilterEndDate = item.PositionToDate != null ? item.PositionToDate?.Date :  item.PositionFromDate.HasValue ? item.PositionFromDate.Value.Date.AddMonths(1) : null,
                    VesselDetail = new DataServices.Shared.Contracts.Vessel.VesselPreview()
                    {
                        Id = item.VesId,
                        Name = item.VesName
                    },
                    VesselId = item.VesId,
                    PosId = item.PositionId
                };
                offHireView.NavigateStart(parameter);
            }
        }

        /// <summary>
        /// Releases the list and the selection before nulling them, drops the parameter and the
        /// cached commands, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_offHireDetailsList != null)
            {
                _offHireDetailsList.Cleanup();
                _offHireDetailsList = null;
            }

            if(_selectedOffHireDetails != null)
            {
                _selectedOffHireDetails.Cleanup();
                _selectedOffHireDetails = null;
            }

            _navigateToVoyageReportingCommand = null;
            _onVesselClickCommand = null;
            _navigationParameters = null;   
            base.Cleanup();
        }
    }
}
