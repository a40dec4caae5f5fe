/*
 * Shows a vessel's exposure hours for a date range and lets the user recalculate them with a 12-
 * or 24-hour day and a 1,000,000 or 200,000 hour base. RefreshAsync takes the vessel id and dates
 * from a HazOcsParameter and picks default options from global settings. It then loads the vessel
 * header and the exposure hours together, builds the label texts, and loads the charter/cruise
 * details last. The vessel header load sets the passenger and offshore flags, which
 * GetCharterCruiseDetail and SetDataSource read, so it has to finish before them. The calculate
 * and refresh commands rerun the exposure-hour request and the charter/cruise step with the
 * current dates and options.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    public partial class MECalcViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Set only from the navigation parameter in RefreshAsync, and sent with the vessel
        /// preview, exposure-hour, charter/cruise and navigation requests.
        /// </summary>
        string _vesselId;
        string _averageCrewMessage;
        string _averagePAXMessage;
        string _crewExpHrsMessage;
        string _passengersExpHrsMessage;
		IncidentExposureHrs _vesselExpHours;
        VesselPreviewViewModel _vesselHeaderDetail;

        DateTime? _startDateTime;
        DateTime? _endDateTime;

        /// <summary>
        /// Option flags in two pairs; nothing in this class clears the other flag of a pair. Hours
        /// reads only TwelveHrsSelected, and CalcHours reads only TwoHndThousandSelected.
        /// </summary>
        bool _millionSelected;
        bool _twoHndThousandSelected;
        bool _twentyFourHrsSelected;
        bool _twelveHrsSelected;
        /// <summary>
        /// Set by GetVesselDetails from the attribute rules, and both can end up true; they decide
        /// whether charter/cruise details are fetched and which data source is shown.
        /// </summary>
        bool _isPassengerVessel;
        bool _isOffshoreVessel;
        string _dataSource;
        /// <summary>
        /// True when the charter/cruise fetch returned nothing or any returned charter is not
        /// valid.
        /// </summary>
        bool _isCharterCruiseMisingDetail;
        bool _dataSourceFromCruise;
        bool _dataSourceFromCharter;
        bool _dataSourceFromVesselDetail;



        #endregion
        #region Properties

        public string AverageCrewMessage { get { return _averageCrewMessage; } }
        public string AveragePAXMessage { get { return _averagePAXMessage; } }
        public string CrewExpHrsMessage { get { return _crewExpHrsMessage; } }
        public string PassengersExpHrsMessage { get { return _passengersExpHrsMessage; } }

        public IncidentExposureHrs VesselExpHours { get { return _vesselExpHours; } set { Set(() => VesselExpHours, ref _vesselExpHours, value); } }

        public VesselPreviewViewModel VesselHeaderDetail { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }

        /// <summary>
        /// Changing either date re-evaluates CanCalculate, so the calculate command enables only
        /// when both dates are set.
        /// </summary>
        public DateTime? StartDateTime { get { return _startDateTime; } set { Set(() => StartDateTime, ref _startDateTime, value); RaiseCommandChanges(); } }
        public DateTime? EndDateTime { get { return _endDateTime; } set { Set(() => EndDateTime, ref _endDateTime, value); RaiseCommandChanges(); } }


        /// <summary>
        /// With neither hour flag set, the day counts as 24 hours.
        /// </summary>
        public short Hours { get { if (TwelveHrsSelected) { return 12; } else { return 24; } } }
        /// <summary>
        /// Yields 1,000,000 whenever TwoHndThousandSelected is false, even if MillionSelected is
        /// false too.
        /// </summary>
        public int CalcHours { get { if (TwoHndThousandSelected) { return 200000; } else { return 1000000; } } }

        public bool MillionSelected { get { return _millionSelected; } set { Set(() => MillionSelected, ref _millionSelected, value); } }
        public bool TwoHndThousandSelected { get { return _twoHndThousandSelected; } set { Set(() => TwoHndThousandSelected, ref _twoHndThousandSelected, value); } }

        public bool TwentyFourHrsSelected { get { return _twentyFourHrsSelected; } set { Set(() => TwentyFourHrsSelected, ref _twentyFourHrsSelected, value); } }
        public bool TwelveHrsSelected { get { return _twelveHrsSelected; } set { Set(() => TwelveHrsSelected, ref _twelveHrsSelected, value); } }

        public bool IsPassengerVessel { get { return _isPassengerVessel; } }
        public bool IsOffshoreVessel { get { return _isOffshoreVessel; } }
        public string DataSource { get { return _dataSource; } }
        public bool IsCharterCruiseMisingDetail { get { return _isCharterCruiseMisingDetail; } }
        public bool DataSourceFromCruise { get { return _dataSourceFromCruise; } }
        public bool DataSourceFromCharter { get { return _dataSourceFromCharter; } }
        public bool DataSourceFromVesselDetail { get { return _dataSourceFromVesselDetail; } }


        #endregion
       
        #region Command
        RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }
        RelayCommand _calculateCommand;
        public RelayCommand CalculateCommand
        {
            get
            {
                return _calculateCommand ?? (_calculateCommand = new RelayCommand(Calculate, CanCalculate));
            }
        }

        RelayCommand _refreshCalc;
        public RelayCommand RefreshCalc
        {
            get
            {
                return _refreshCalc ?? (_refreshCalc = new RelayCommand(RefreshDetails));
            }
        }

        RelayCommand _viewCharterDetailCommand;

        public RelayCommand ViewCharterDetailCommand => _viewCharterDetailCommand ?? (_viewCharterDetailCommand = new RelayCommand(ViewCharterDetails));
        #endregion
        #region Ctor
        public MECalcViewModel() : base("Exposure Hours Calc", "Exposure Hours Calc", null)
        {

            // Sample values so a designer shows a charter-sourced offshore vessel with missing
            // details.
            if (IsInDesignMode)
            {
                StartDateTime = new DateTime(2020, 1, 1);
                EndDateTime = new DateTime(2020, 4, 5);

                _dataSourceFromCharter = true;  RaisePropertyChanged(() => DataSourceFromCharter);
                _dataSourceFromCruise = false; RaisePropertyChanged(() => DataSourceFromCruise);
                _dataSourceFromVesselDetail = false; RaisePropertyChanged(() => DataSourceFromVesselDetail);

                _isOffshoreVessel = true; RaisePropertyChanged(() => IsOffshoreVessel);
                _isCharterCruiseMisingDetail = true; RaisePropertyChanged(() => IsCharterCruiseMisingDetail);
                _dataSource = "Charter"; RaisePropertyChanged(() => DataSource);
            }
        }
        #endregion

        public override void RaiseCommandChanges()
        {
            // The getter creates the command on first use, so this call also builds it.
            if (CalculateCommand != null)
                CalculateCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Order matters: GetDetails sets the vessel flags, and GetCharterCruiseDetail and
        /// SetDataSource read them afterwards.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {

            var navigationParameter = parameter as HazOcsParameter;
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                // The start is cut to midnight, and the end is moved to 23:59:59 so the whole end
                // day counts. For example, an end date of 5 Apr 14:30 becomes 5 Apr 23:59:59.
                StartDateTime = new DateTime(navigationParameter.StartDate.Year, navigationParameter.StartDate.Month, navigationParameter.StartDate.Day);
                EndDateTime = new DateTime(navigationParameter.EndDate.Year, navigationParameter.EndDate.Month, navigationParameter.EndDate.Day,23,59,59);
            }
            //By default set to MillionSelected;
            MillionSelected = true;

            // Without global settings the flag is 0, which falls through to the 24-hour option.
            var calcFlag = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.HazoccMillionExposureHrs : 0;
            if (calcFlag == 12)
            {
                TwelveHrsSelected = true;
            }
            else
            {
                TwentyFourHrsSelected = true;
            }

            //Hrs value base  on setting of globalparameter
            await GetDetails();
            SetAverageValueMessages();
            SetExposureHrsLabel();
            await GetCharterCruiseDetail();
        }


        /// <summary>
        /// Swaps in a new cancellation token that both loads share, and holds the busy indicator
        /// until both have finished, even if one throws.
        /// </summary>
        private async Task GetDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(new[] { GetVesselDetails(token), CalcExposureHrs(token) });
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Returns with no changes when there is no vessel id, when the preview call is cancelled,
        /// or when it returns null. The header and flags then keep their earlier values.
        /// </summary>
        private async Task GetVesselDetails(System.Threading.CancellationToken token)
        {
            VesselPreview entity = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    entity = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(_vesselId, token);
                }

            }
            catch (OperationCanceledException)
            {
                return;
            }
            if (entity != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(entity, NavigationContext);
                List<EvraTo.Framework.Common.Model.VesselDetails.VesAttributeLookupDetailResponse> vesAttribute = null;
                // Both flags are reset before the rules are applied, so values from an earlier
                // vessel do not carry over.
                _isOffshoreVessel = _isPassengerVessel = false;
                try
                {

                    // Asks for a single fixed lookup entry. If this call is cancelled,
                    // vesAttribute stays null and both flags stay false.
                    var vesselAttributeResult = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookupDetails(new EvraTo.Framework.Common.Model.VesselDetails.VesAttributeLookupDetailRequest() { VlkIds = new List<string>() { "GLAS00000587" } }, token);
                    if (vesselAttributeResult != null && vesselAttributeResult.Any())
                    {
                        vesAttribute = vesselAttributeResult.ToList();
                    }
                }
                catch (OperationCanceledException)
                {
                }

                if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VgtId))
                {
                    if (vesAttribute != null && vesAttribute.Any())
                    {
                        var templateResult = vesAttribute.FirstOrDefault();
                        // Only the first lookup entry is used; its setting text is parsed into the
                        // list of rules.
                        var rules = templateResult.VlkSetting.GetObjectFromXML<VesselAttributeSpecific>("Response");
                        if (rules != null && rules.Any())
                        {
                            rules.ForEach(x =>
                            {
                                // VesGenType holds a comma-separated list of type ids, so "A, B"
                                // gives ["A","B"]. The match against VgtId is exact. A matching
                                // rule with the "Cruise" type sets the passenger flag, and one
                                // with the "Project" type sets the offshore flag. Other types are
                                // ignored, and several matching rules can set both flags.
                                var vgtIds = x.VesGenType.Split(',').Select(item => item.Trim()).ToList();
                                if (vgtIds != null && vgtIds.Any(s => s == VesselHeaderDetail.VgtId))
                                {
                                    if (x.CalculationType == "Cruise")
                                    {
                                        _isPassengerVessel = true;
                                    }
                                    else if (x.CalculationType == "Project")
                                    {
                                        _isOffshoreVessel = true;
                                    }
                                }
                            });
                        }
                    }
                }

                // Raised even when no rule matched, so bindings pick up the reset values.
                RaisePropertyChanged(() => IsOffshoreVessel);
                RaisePropertyChanged(() => IsPassengerVessel);
            }
        }


        /// <summary>
        /// Reads Hours and CalcHours at call time, so the current options go into the request.
        /// Missing dates fall back to today, from midnight to 23:59:59. On cancellation
        /// VesselExpHours keeps its earlier value.
        /// </summary>
        private async Task CalcExposureHrs(System.Threading.CancellationToken token)
        {
            // This busy count is separate from the one in GetDetails; each is released in its own
            // finally.
            AddIsBusy();
            var request = new IncidentExposureRequest
            {
                VesselId = _vesselId,
                FromDate = StartDateTime != null ? new DateTime(StartDateTime.Value.Year, StartDateTime.Value.Month, StartDateTime.Value.Day) :
                          new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day),
                ToDate = EndDateTime != null ? new DateTime(EndDateTime.Value.Year, EndDateTime.Value.Month, EndDateTime.Value.Day,23,59,59) :
                           new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59),
                Hours = Hours,
                ExpHours = CalcHours
            };

          
            try
            {
                VesselExpHours = await VMService.DataService.VesselHazoccService.GetIncidentExposureHrsByVessel(request,token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Works out the exposure hours and the charter details for the chosen dates; the command
        /// does not wait for them.
        /// </summary>
        void Calculate()
        {
            _ = GetExposureHrsAndCharterDetails();
        }

        /// <summary>
        /// Both dates are needed; the setters of StartDateTime and EndDateTime re-raise this check.
        /// </summary>
        bool CanCalculate()
        {
            return StartDateTime.HasValue && EndDateTime.HasValue;
        }

        /// <summary>
        /// Fixed explanatory texts; they hold no vessel values.
        /// </summary>
        private void SetAverageValueMessages()
        {
            _averageCrewMessage = "No of crew getting from vessel detail - " +
                "Average Crew compliment and if Avg Crew compliment is blank, use LSA capacity value. " +
                "If LSA capacity is blank, use default value 20 for calculation.";
            RaisePropertyChanged(() => AverageCrewMessage);

            _averagePAXMessage = "No of passenger is from vessel detail";
            RaisePropertyChanged(() => AveragePAXMessage);

        }


        private void NavigateVessel()
        {
            // Navigates only when the header has both a name and an id.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.Id);
            }
        }


        private void RefreshDetails()
        {
            // The label is rebuilt first, so it shows the current options while the request runs.
            // The task is not awaited.
            SetExposureHrsLabel();

            var refreshTask = GetExposureHrsAndCharterDetails();
        }

        /// <summary>
        /// For example, 12 hours with the 200,000 base gives "Avg Crew X Days used in calc X 12
        /// hours / 200,000". With neither base flag set, the text ends at "/ ".
        /// </summary>
        private void SetExposureHrsLabel()
        {
            _crewExpHrsMessage = "Avg Crew X Days used in calc X " + (TwentyFourHrsSelected ? 24 : 12) + " hours / ";
            _passengersExpHrsMessage = "Avg Project Crew X Days used in calc X " + (TwentyFourHrsSelected ? 24 : 12) + " hours / ";
            if (MillionSelected)
            {
                _crewExpHrsMessage += "1,000,000";
                _passengersExpHrsMessage += "1,000,000";
            }
            else if (TwoHndThousandSelected)
            {
                _crewExpHrsMessage += "200,000";
                _passengersExpHrsMessage += "200,000";
            }

            RaisePropertyChanged(() => CrewExpHrsMessage);
            RaisePropertyChanged(() => PassengersExpHrsMessage);

        }

        /// <summary>
        /// Passes 200 and a factory for paged requests to the shared paging helper, which returns
        /// one list of charter/cruise entries.
        /// </summary>
        private async Task GetCharterCruiseDetail()
        {
            // Charter and cruise details are fetched only for passenger or offshore vessels, and
            // only with both dates set. Otherwise IsCharterCruiseMisingDetail is left unchanged, but
            // the data source is still set below.
            if ((_isPassengerVessel || _isOffshoreVessel) && _startDateTime.HasValue && _endDateTime.HasValue)
            {
                AddIsBusy();
                // The token is replaced here as well, so this fetch gets its own token apart from
                // the one GetDetails used.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                List<VoyageCharterCruiseDetail> result = null;
                List<EvraTo.Framework.Common.Module.ViewModelBase.VoyageCharterCruiseDetailViewModel> charterDetails = null;
                var request = new CharterCruiseRequest
                {
                    VesId = _vesselId,
                    StartDate = _startDateTime.Value,
                    EndDate = _endDateTime.Value
                };
                try
                {

                    result = await SharedFunctions.GetTotalItemsByPagedServiceAsync
                        (200,
                        (item) => VMService.DataService.VesselServiceCoreAPI.GetVoyageCharterCruiseListPaged(new CorePagedRequest<CharterCruiseRequest>(item, request), token));

                }

                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty or cancelled fetch counts as missing detail.
                if (result != null && result.Any())
                {
                    charterDetails = result.Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.VoyageCharterCruiseDetailViewModel(x, NavigationContext) { VesselId = _vesselId }).ToList();
                    // Each charter is checked against every charter with a different ChtId, so
                    // overlaps are marked in both directions. Entries that share a ChtId are not
                    // compared with each other.
                    foreach (var item in charterDetails)
                    {
                        var otherCharters = charterDetails.Where(x => x.ChtId != item.ChtId);
                        if (otherCharters != null && otherCharters.Any())
                        {
                            otherCharters.ToList().ForEach(oc => item.SetOverlappedValue(oc.StartDate, oc.EndDate));
                        }
                    }

                    // One invalid charter is enough to flag the details as missing.
                    _isCharterCruiseMisingDetail = charterDetails.Any(x => !x.IsValidCharter);
                }
                else
                {
                    _isCharterCruiseMisingDetail = true;
                }

                RaisePropertyChanged(() => IsCharterCruiseMisingDetail);
            }
            // Runs even when the fetch above is skipped, so the data source still follows the
            // vessel flags.
            SetDataSource();
        }

        /// <summary>
        /// Runs the two steps one after the other. The exposure request uses the current token
        /// instead of a new one, and the charter step then replaces that token.
        /// </summary>
        private async Task GetExposureHrsAndCharterDetails()
        {
            await CalcExposureHrs(GetCurrentCancellationToken());
            await GetCharterCruiseDetail();
        }

        private void ViewCharterDetails()
        {
            // Opens the charter/cruise list filtered to this vessel and the current dates, with
            // this view model's ID as the parent.
            var navigationParameter = new VoyageListParameter
            {
                VesselId = _vesselId,
                FilterStartDate = _startDateTime,
                FilterEndDate = _endDateTime,
                ParentId = ID
            };
            VMService.ModuleNavigationService.VoyageReporting.OpenCharterCruiseList(
                NavigationContext,
                navigationParameter);
        }

        private void SetDataSource()
        {
            // The passenger flag wins over offshore: with both flags true the source is "Cruises".
            // Exactly one of the three source flags ends up true.
            if (_isPassengerVessel)
            {
                _dataSource = "Cruises";
                _dataSourceFromCruise = true;
                _dataSourceFromCharter = false;
                _dataSourceFromVesselDetail = false;
            }
            else if(_isOffshoreVessel)
            {
                _dataSource = "Charter/Project";
                _dataSourceFromCruise = false;
                _dataSourceFromCharter = true;
                _dataSourceFromVesselDetail = false;
            }
            else
            {
                _dataSource = "Vessel Details";
                _dataSourceFromCruise = false;
                _dataSourceFromCharter = false;
                _dataSourceFromVesselDetail = true;
            }

            RaisePropertyChanged(() => DataSource);
            RaisePropertyChanged(() => DataSourceFromCruise);
            RaisePropertyChanged(() => DataSourceFromCharter);
            RaisePropertyChanged(() => DataSourceFromVesselDetail);
        }

        public override void Cleanup()
        {
            // The header view model is cleaned up before its reference is dropped.
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (VesselExpHours != null)
            {
                VesselExpHours = null;
            }
            // Dropping the commands means their getters would build new ones if used after
            // cleanup.
            _refreshCalc = null;
            _calculateCommand = null;
            _navigateVesselCommand = null;
            _viewCharterDetailCommand = null;

            base.Cleanup();
        }
    }
}
