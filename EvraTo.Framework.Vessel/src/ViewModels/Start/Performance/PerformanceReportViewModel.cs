/*
 * View model for a vessel performance report page. It loads one trial's details and the vessel's
 * next position, and holds a fixed load diagram computed in the constructor. The constructor seeds
 * a few (RPM, power) points, interpolates more from them, and reshapes them into the chart series
 * exposed as LoadPoint* properties. Data arrives either through RefreshAsync, during navigation,
 * or through a Messenger message with the same trial id. Each path fetches the position header,
 * then the trial report, and rebuilds the trial details and performance curve child view models.
 * Cleanup unregisters the message handler and tears down every child view model and point
 * collection it owns.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Framework.Vessel.ViewModels.Start.Performance.Report;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class PerformanceReportViewModel : BaseNavigationViewModel
    {
        #region "Variables"

        /// <summary>
        /// Set in RefreshAsync only when the parameter has a non-blank TrialId. TrialDetailsChanged
        /// compares incoming messages against it, so before any trial is loaded only a message
        /// whose TrialId is also null matches.
        /// </summary>
        private string _trialId;
        /// <summary>
        /// Created on first read of CompareTrialsCommand. Cleanup sets it back to null, so a later
        /// read builds a new command.
        /// </summary>
        private RelayCommand _compareTrialsCommand;
        /// <summary>
        /// The last parameter RefreshAsync resolved, either converted from a string or cast from an
        /// object. It is null when neither step yields a TrialReportParameter.
        /// </summary>
        private EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance.TrialReportParameter _parameter;

        #endregion "Variables"

        #region "Properties"
        /// <summary>
        /// Compare trails command for selecting the trail dates for comparision
        /// </summary>
        public RelayCommand CompareTrialsCommand
        {
            get
            {
                // Lazy creation: the command is built on first access and reused after that.
                return _compareTrialsCommand ?? (_compareTrialsCommand = new RelayCommand(CompareTrials));
            }
        }

        private string _trialType;
        public string TrialType
        {
            get { return _trialType; }
            set { Set(() => TrialType, ref _trialType, value); }
        }

        private DateTime? _trialDate;
        public DateTime? TrialDate
        {
            get { return _trialDate; }
            set { Set(() => TrialDate, ref _trialDate, value); }
        }

        private string _place;
        public string Place
        {
            get { return _place; }
            set { Set(() => Place, ref _place, value); }
        }

        private string _latitudeOrLongitude;
        public string LatitudeOrLongitude
        {
            get { return _latitudeOrLongitude; }
            set { Set(() => LatitudeOrLongitude, ref _latitudeOrLongitude, value); }
        }

        /// <summary>
        /// Copied from the loaded trial detail in SetHeaderDetails.
        /// </summary>
        private string _vesselId;

        private VesselPostionViewModel _vesselNextPosition;
        /// <summary>
        /// Replaced on every header refresh, and the previous instance is cleaned up first by
        /// CleanupVesselNextPosition.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private bool _isActualVisible;
        /// <summary>
        /// Starts false in the constructor and becomes true only when the compare dialog closes
        /// with a true result.
        /// </summary>
        public bool IsActualVisible
        {
            get { return _isActualVisible; }
            set { Set(() => IsActualVisible, ref _isActualVisible, value); }
        }

        private bool _isTrialLoadDetailVisible;
        public bool IsTrialLoadDetailVisible
        {
            get { return _isTrialLoadDetailVisible; }
            set { Set(() => IsTrialLoadDetailVisible, ref _isTrialLoadDetailVisible, value); }
        }

        /// <summary>
        /// Rebuilt for each successfully loaded trial and disposed through CleanUpSubTabs before
        /// each reload and on Cleanup.
        /// </summary>
        private TrialDetailsViewModel _trialDetailsViewModel;
        /// <summary>
        /// Trial Details
        /// </summary>
        public TrialDetailsViewModel TrialDetailsViewModel
        {
            get { return _trialDetailsViewModel; }
            set { Set(() => TrialDetailsViewModel, ref _trialDetailsViewModel, value); }
        }

        private PerformanceCurveTabViewModel _performanceCurve;
        /// <summary>
        /// Performance Curve
        /// </summary>
        public PerformanceCurveTabViewModel PerformanceCurve
        {
            get { return _performanceCurve; }
            set { Set(() => PerformanceCurve, ref _performanceCurve, value); }
        }

        /// <summary>
        /// Built once in the constructor from the interpolated points at or above 95 RPM, plus a
        /// leading (0, 3000) point, and then partly edited in place.
        /// </summary>
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPoints;
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPoints
        {
            get { return _loadPoints; }
            set { Set(() => LoadPoints, ref _loadPoints, value); }
        }

        /// <summary>
        /// Working list of (RPM, power) points. GetDefaultLoadPoints seeds it, and each
        /// CalculateLoadPoints call reads its neighbours from it and appends its result, so the
        /// constructor's call order decides every later value.
        /// </summary>
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPointsTempData;

        /// <summary>
        /// Load Point Values for the Restricted Load curve at 1000,000 mile lines: point of RPM 50,60,95 ,100, 105,110
        /// </summary>
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPoint50;
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPoint60;
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPoint95;
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPoint100;
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPoint105Straight;
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPoint105;
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPoint110;

        /// <summary>
        /// Short series built in the constructor: (50, 3000), (95, 7000) and the 100 RPM point
        /// taken from LoadPoints.
        /// </summary>
        private SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> _loadPointNCR;

        /// <summary>
        /// Power value used for the 100 RPM seed point. It must be set before GetDefaultLoadPoints
        /// runs, and changing it later recomputes nothing.
        /// </summary>
        private double _mCREngine;
        /// <summary>
        /// Load Point Values for the Restricted Load curve at 1000,000 mile lines: point of RPM 50,60,95 ,100, 105,110
        /// </summary>
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPoint50
        {
            get
            {
                return _loadPoint50;
            }
            set
            {
                Set(() => LoadPoint50, ref _loadPoint50, value);
            }
        }
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPoint60
        {
            get
            {
                return _loadPoint60;
            }
            set
            {
                Set(() => LoadPoint60, ref _loadPoint60, value);
            }
        }
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPoint95
        {
            get
            {
                return _loadPoint95;
            }
            set
            {
                Set(() => LoadPoint95, ref _loadPoint95, value);
            }
        }
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPoint100
        {
            get
            {
                return _loadPoint100;
            }
            set
            {
                Set(() => LoadPoint100, ref _loadPoint100, value);
            }
        }
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPoint105Straight
        {
            get
            {
                return _loadPoint105Straight;
            }
            set
            {
                Set(() => LoadPoint105Straight, ref _loadPoint105Straight, value);
            }
        }
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPoint105
        {
            get
            {
                return _loadPoint105;
            }
            set
            {
                Set(() => LoadPoint105, ref _loadPoint105, value);
            }
        }
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPoint110
        {
            get
            {
                return _loadPoint110;
            }
            set
            {
                Set(() => LoadPoint110, ref _loadPoint110, value);
            }
        }
        public SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> LoadPointNCR
        {
            get
            {
                return _loadPointNCR;
            }
            set
            {
                Set(() => LoadPointNCR, ref _loadPointNCR, value);
            }
        }
        public double MCREngine
        {
            get
            {
                return _mCREngine;
            }
            set
            {
                Set(() => MCREngine, ref _mCREngine, value);
            }
        }

        private List<string> _legendItems;
        public List<string> LegendItems
        {
            get
            {
                return _legendItems;
            }
            set
            {
                Set(() => LegendItems, ref _legendItems, value);
            }
        }
        #endregion "Properties"

           #region "Constructor"
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PerformanceReportViewModel(object parameter)
            : base("Vessel Performance Report",
            "Vessel Performance Report",
            new ResourceIcon("VesselGeometry"))
        {
            // Paired with the Unregister in Cleanup. Without that call, the messenger would keep
            // delivering messages to this instance after it is cleaned up.
            Messenger.Default.Register<EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance.TrialReportParameter>(
                this, TrialDetailsChanged);

            // Must come before GetDefaultLoadPoints, which reads MCREngine for both the 100 RPM
            // seed point and the LoadPoint100 series.
            MCREngine = 7980;
            IsActualVisible = false;

            IsTrialLoadDetailVisible = true;
            _loadPointsTempData = new SpecialisedObservableCollection<ViewModels.Start.Data.PerformanceLoadDiagramViewModel>();
            // Seeds the working list with (50, 3990), (60, 5979), (85, 6783) and (100, 7980).
            GetDefaultLoadPoints();
            // The order 95, 105, 110 matters, because each later call builds on the points the
            // earlier calls appended. 95 gives 6783 + 10 * 1197 / 15 = 7581. 105 extrapolates from
            // 95 and 100 to 7581 + 10 * 399 / 5 = 8379. 110 extrapolates from 100 and 105 to 7980
            // + 10 * 399 / 5 = 8778.
            CalculateLoadPoints(95);
            CalculateLoadPoints(105);
            CalculateLoadPoints(110);

            // Filtering on RPM > 85 keeps the points at 95, 100, 105 and 110, in ascending order.
            // The inserted point then starts the curve at (0, 3000).
            LoadPoints = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>
                (_loadPointsTempData.Where(x => x.LoadPointRPM > 85).OrderBy(x => x.LoadPointRPM).ToList());
            LoadPoints.Insert(0, new PerformanceLoadDiagramViewModel() { LoadPointRPM = 0, LoadPointPower = 3000 });

            // These lookups take the first match or null. Each RPM exists here only because of the
            // seed and calculate calls above.
            PerformanceLoadDiagramViewModel loadPoint100 = LoadPoints.Where(x => x.LoadPointRPM == 100).FirstOrDefault();
            PerformanceLoadDiagramViewModel loadPoint105 = LoadPoints.Where(x => x.LoadPointRPM == 105).FirstOrDefault();
            // Flattens the top of the curve: the 105 RPM point takes the 100 RPM power, 7980, in
            // place of the interpolated 8379.
            loadPoint105.LoadPointPower = loadPoint100.LoadPointPower;

            // Turns the 110 point into (105, 0), so the curve drops straight to zero at 105.
            // LoadPoints becomes (0, 3000), (95, 7581), (100, 7980), (105, 7980), (105, 0).
            PerformanceLoadDiagramViewModel loadPoint110 = LoadPoints.Where(x => x.LoadPointRPM == 110).FirstOrDefault();
            loadPoint110.LoadPointRPM = 105;
            loadPoint110.LoadPointPower = 0;

            SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> loadPointNCR = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>();
            loadPointNCR.Add(new PerformanceLoadDiagramViewModel() { LoadPointPower = 3000, LoadPointRPM = 50 });
            loadPointNCR.Add(new PerformanceLoadDiagramViewModel() { LoadPointPower = 7000, LoadPointRPM = 95 });

            // Takes the working-list entries at RPM 105 and appends (105, 0), which closes a
            // vertical segment down to the axis.
            LoadPoint105Straight = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>(_loadPointsTempData.Where(x => x.LoadPointRPM == 105).OrderBy(x => x.LoadPointRPM).ToList());
            LoadPoint105Straight.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 105, LoadPointPower = 0 });

            // Reads the 100 RPM item after the edits above, so this series ends at (100, 7980).
            loadPointNCR.Add(LoadPoints.Where(x => x.LoadPointRPM == 100).FirstOrDefault());

            LoadPointNCR = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>(loadPointNCR);
            // GetPerformanceDetails does work only in design mode, so at run time the header stays
            // empty until RefreshAsync or a message supplies data.
            GetPerformanceDetails();
        }

        #endregion

        #region "Functionalities/Command Methods"

        /// <summary>
        /// Messenger handler registered in the constructor. A null message, or one for a different
        /// trial, is ignored.
        /// </summary>
        private void TrialDetailsChanged(EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance.TrialReportParameter parameter)
        {
            //only refresh when it is the matching ID
            if (parameter != null && (parameter.TrialId == _trialId))
            {
                // Passes the message to Refresh so the page reloads for the same trial.
                Refresh(parameter);
            }
        }

        /// <summary>
        /// Getting address details and trial details(having placeholders as as of now)
        /// </summary>
        private void GetPerformanceDetails()
        {
            // Fills the header and trial details with fixed sample values, so a designer surface
            // has something to show. No data service is called.
            if (this.IsInDesignMode)
            {
              this.TrialDetailsViewModel = new Report.TrialDetailsViewModel(new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPerformanceTrialDetail(), NavigationContext.DesignContext());
                this._trialDate = DateTime.Now.AddMonths(-5);
                this.VesselName = "DEMO CARRIER";
                this.LatitudeOrLongitude = "25,54,N/44,45,W";
                this.TrialType = "Sea Trial (Yard)";
                this.Place = "Singapore";
            }
        }
        /// <summary>
        /// Opens window to prompt the trial dates for comparision
        /// </summary>
        private void CompareTrials()
        {
            // Builds the dialog content in code: a caption label, an empty spacer label and a
            // combo box of fixed entries.
            StackPanel stakPanel = new StackPanel()
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            Label selectDateLabel = new Label()
            {
                Content = "Select Date:  "
            };
            // Thickness is a struct, so the margin is copied, its Top changed, and the copy
            // assigned back. Changing Top directly on the property would not compile.
            System.Windows.Thickness selectDateMargin = selectDateLabel.Margin;
            selectDateMargin.Top = 5;
            selectDateLabel.Margin = selectDateMargin;
            stakPanel.Children.Add(selectDateLabel);
            stakPanel.Children.Add(new Label()
            {
                Content = ""
            });

            // The items are a fixed string list, and the first one is preselected.
            ComboBox comboBox = new ComboBox();
            List<string> dateSelectionComboBox = new List<string>();
            dateSelectionComboBox.Add("10 May 2016");
            dateSelectionComboBox.Add("27 May 2016");
            dateSelectionComboBox.Add("20 Jun 2016");
            comboBox.ItemsSource = dateSelectionComboBox;
            comboBox.SelectedIndex = 0;
            stakPanel.Children.Add(comboBox);
            DialogParameters dialogParameters = new DialogParameters()
            {
                Content = stakPanel,
                OkButtonContent = "Compare",
                Header = "Compare Performance",
                Closed = (value) =>
                {
                    // The static Equals matches only a boxed true. A null, false or non-bool
                    // result leaves IsActualVisible unchanged. The combo box selection is not read
                    // here.
                    if (Equals(value, true))
                    {
                        this.IsActualVisible = true;
                    }
                }
            };

            // The dialog is shown through the shared dialog service, and its result reaches the
            // code only through the Closed callback above.
            this.VMService.DialogService.Alert(dialogParameters);
        }
        /// <summary>
        /// Refreshes the page for the data
        /// </summary>
        /// <param name="parameter">Holds data for performane details</param>
        public override async Task RefreshAsync(object parameter)
        {
            // Covers navigation from a dashboard item, which passes a string. ContextDataHelper
            // fills a new TrialReportParameter from it, and the result is null if the conversion
            // does not yield that type.
            if (parameter != null && parameter is string)
            {

                //this condition added to handle dashboard item clicked, which will pass parameter as string, and we need to convert this to corresponding source parameter class
                _parameter =
                    Framework.Common.Helpers.ContextDataHelper.GetAllSourceParameters(new
               EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance.TrialReportParameter(),
               parameter as string) as EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance.TrialReportParameter;
            }
            else
            {
                // An "as" cast, so any other parameter type, or null, leaves _parameter null.
                _parameter = parameter as EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance.TrialReportParameter;
            }

            // When no parameter could be resolved, the page keeps its current state and the URL is
            // not updated.
            if (_parameter != null)
            {

                // The header is fetched first, and then the report only when a trial id is
                // present. Both requests run one after the other because each awaits completion.
                this.VesselName = _parameter.VesselName;

                //Refreshing the postion details
                await RefreshHeaderDetails(_parameter);

                // A blank TrialId skips the report and leaves _trialId and the child tabs as they
                // were.
                if (!string.IsNullOrWhiteSpace(_parameter.TrialId))
                {
                    //Checking if the perfromance details loaded for the other trial
                    _trialId = _parameter.TrialId;
                    await GetPerformanceReport(_parameter.TrialId);
                }

                // Records the current page as module, view and parameter, with tags generated from
                // the same parameter, so the same report can be navigated to again.
                SetURL(new PageSourceParameters()
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(_parameter),
                    NavigationDetails = new PageSourceNavigationDetails()
                    {
                        ModuleName = "Vessel",
                        ViewName = "PerformanceReportView",
                        Param = _parameter
                    }
                });
            }
        }
        /// <summary>
        /// Genereates the report 
        /// </summary>
        /// <param name="trailId">Trail Id</param>
        private async Task GetPerformanceReport(string trailId)
        {
            // Stays null when the request is canceled, which leads to the child tabs being cleared
            // without replacement.
            VesselPerformanceTrialDetail VesselPerformanceDetail = null;
            // Increments the busy indicator. RemoveIsBusy at the end decrements it after both the
            // canceled path and the normal path.
            AddIsBusy();

            //Cancel any pending data service calls
            ReleaseCurrentCancelationToken();

            //Get the cancelation token
            System.Threading.CancellationToken token = GetCurrentCancellationToken();

            try
            {
                // Only OperationCanceledException is caught, so any other failure from the service
                // leaves this method before RemoveIsBusy runs.
                VesselPerformanceDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesPerformanceTrialForRpt(trailId, token);
            }
            catch (OperationCanceledException)
            {
            }

            // Runs even when nothing was loaded, so tabs from a previous trial never stay beside a
            // new header.
            CleanUpSubTabs();

            if (VesselPerformanceDetail != null)
            {
                // The header fields are updated only when data arrived, so a canceled load keeps
                // the previous header values.
                SetHeaderDetails(VesselPerformanceDetail);

                // Both child view models receive the same detail object and navigation context.
                TrialDetailsViewModel = new Report.TrialDetailsViewModel(VesselPerformanceDetail, this.NavigationContext);
                PerformanceCurve = new Report.PerformanceCurveTabViewModel(VesselPerformanceDetail, this.NavigationContext);
            }

            RemoveIsBusy();
        }

        private void SetHeaderDetails(VesselPerformanceTrialDetail VesselPerformanceDetail)
        {
            // Copies the header fields from the loaded detail. Each assignment except the vessel
            // id raises a property change.
            _vesselId = VesselPerformanceDetail.VesselId;
            TrialDate = VesselPerformanceDetail.TrialDate;
            LatitudeOrLongitude = GetFormattedLatitudeAndLongitude(VesselPerformanceDetail.LatitudeDegrees, VesselPerformanceDetail.LatitudeMinutes, VesselPerformanceDetail.LatitudeDirection,
                VesselPerformanceDetail.LongitudeDegrees, VesselPerformanceDetail.LongitudeMinutes, VesselPerformanceDetail.LongitudeDirection);

            TrialType = VesselPerformanceDetail.TrialType;
            Place = VesselPerformanceDetail.Place;
        }

        public string GetFormattedLatitudeAndLongitude(int latitudeDegrees, int latitudeMinutes, string latitudeDirection, int longitudeDegrees, int longitudeMinutes, string longitudeDirection)
        {
            // For example, (25, 54, "N", 44, 45, "W") gives "25° 54' N / 44° 45' W". The
            // directions are inserted as given, so null directions produce empty text.
            string formattedLatitudeAndLongitude = latitudeDegrees.ToString() + "° " + latitudeMinutes.ToString() + "' " + latitudeDirection + " / " + longitudeDegrees.ToString() + "° " + longitudeMinutes.ToString() + "' " + longitudeDirection;
            return formattedLatitudeAndLongitude;
        }

        /// <summary>
        /// Refreshes the position header details
        /// </summary>
        /// <param name="parameter"></param>
        private async Task RefreshHeaderDetails(EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance.TrialReportParameter parameter)
        {
            // Disposes the previous position view model before the new request, so the header
            // never shows a stale position while loading.
            AddIsBusy();
            CleanupVesselNextPosition();

            //Cancel any pending data service calls
            this.ReleaseCurrentCancelationToken();

            //Using the navigation parameter to get the next position details
            VesselPosition vessselPositionEntity = new VesselPosition();
            // Because vessselPositionEntity starts as a new, empty VesselPosition, a canceled
            // request leaves it non-null. The view model is then built from that empty entity.
            if (parameter != null)
            {
                //Get the cancelation token
                System.Threading.CancellationToken token = this.CreateCurrentCancelationToken();

                try
                {
                    // Queries a single vessel id. When several positions come back, the one with
                    // the earliest DateOfArrival is kept.
                    var objvesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { parameter.VesselId }, token);

                    //Filtering the value with the earliest date of arrival
                    vessselPositionEntity =
                        objvesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
                catch (OperationCanceledException)
                {
                }
                // A null entity means the service returned no positions. In that case the view
                // model is built from the parameter's vessel id and name alone.
                this.VesselNextPosition = (vessselPositionEntity == null) ? new VesselPostionViewModel(this.NavigationContext,
                    parameter.VesselId, parameter.VesselName) : new VesselPostionViewModel(vessselPositionEntity, this.NavigationContext);
            }
            RemoveIsBusy();
        }

        #region Performance Curve

        /// <summary>
        /// Each series here follows the shape (0, P), (R, P), (R, 0): a horizontal line at power P,
        /// then a vertical drop at RPM R. The 85 RPM point goes only into the working list, as an
        /// interpolation anchor. In LoadPoint50 the first point sets only LoadPointPower.
        /// </summary>
        private void GetDefaultLoadPoints()
        {
            if (_loadPointsTempData == null)
                _loadPointsTempData = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>();

            _loadPointsTempData.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 50, LoadPointPower = 3990 });
            SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> loadPoint50Data = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>();
            loadPoint50Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointPower = 3990 });
            loadPoint50Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 50, LoadPointPower = 3990 });
            loadPoint50Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 50, LoadPointPower = 0 });
            LoadPoint50 = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>(loadPoint50Data);

            _loadPointsTempData.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 60, LoadPointPower = 5979 });
            SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> loadPoint60Data = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>();
            loadPoint60Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 0, LoadPointPower = 5979 });
            loadPoint60Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 60, LoadPointPower = 5979 });
            loadPoint60Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 60, LoadPointPower = 0 });
            LoadPoint60 = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>(loadPoint60Data);

            _loadPointsTempData.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 85, LoadPointPower = 6783 });
            _loadPointsTempData.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 100, LoadPointPower = MCREngine });
            SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> loadPoint100Data = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>();
            loadPoint100Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 0, LoadPointPower = MCREngine });
            loadPoint100Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 100, LoadPointPower = MCREngine });
            loadPoint100Data.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 100, LoadPointPower = 0 });
            LoadPoint100 = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>(loadPoint100Data);
        }

        /// <summary>
        /// Linear interpolation or extrapolation on the working list for a target RPM. The result
        /// is appended to the list, and the series for 95, 105 or 110 is set.
        /// </summary>
        private void CalculateLoadPoints(double loadPointRPM)
        {
            double rateMeasure;
            double powerMW1 = 0;
            double rpmM1 = 0;
            double powerMW2 = 0;
            double rpmM2 = 0;
            // Both filters are strict, so an RPM already in the list is never used as its own
            // neighbour, and the two surrounding points are taken instead.
            PerformanceLoadDiagramViewModel secondLoadPoint = _loadPointsTempData.Where(y => y.LoadPointRPM > loadPointRPM).OrderBy(x => x.LoadPointRPM).FirstOrDefault();
            PerformanceLoadDiagramViewModel firstLoadPoint = _loadPointsTempData.Where(y => y.LoadPointRPM < loadPointRPM).OrderByDescending(x => x.LoadPointRPM).FirstOrDefault();
            // Above the highest RPM, the two highest points are used and the line is extrapolated.
            // For example, 105 with points up to 100 uses 95 and 100.
            if (secondLoadPoint == null)
            {
                secondLoadPoint = _loadPointsTempData.OrderByDescending(x => x.LoadPointRPM).FirstOrDefault();
                firstLoadPoint = _loadPointsTempData.Where(y => y.LoadPointRPM < secondLoadPoint.LoadPointRPM).OrderByDescending(x => x.LoadPointRPM).FirstOrDefault();
            }
            else if (firstLoadPoint == null)
            {
                // Below the lowest RPM, the two lowest points are used and the line is
                // extrapolated downward.
                firstLoadPoint = _loadPointsTempData.OrderBy(x => x.LoadPointRPM).FirstOrDefault();
                secondLoadPoint = _loadPointsTempData.Where(y => y.LoadPointRPM > firstLoadPoint.LoadPointRPM).OrderBy(x => x.LoadPointRPM).FirstOrDefault();
            }
            if (firstLoadPoint != null)
            {
                rpmM1 = firstLoadPoint.LoadPointRPM;
                powerMW1 = firstLoadPoint.LoadPointPower;
            }
            if (secondLoadPoint != null)
            {
                rpmM2 = secondLoadPoint.LoadPointRPM;
                powerMW2 = secondLoadPoint.LoadPointPower;
            }

            // Straight line through (rpmM1, powerMW1) and (rpmM2, powerMW2) evaluated at
            // loadPointRPM. For example, 95 between (85, 6783) and (100, 7980) gives 7581. With
            // fewer than two distinct RPMs the divisor is zero, and the double result is infinite
            // or NaN.
            rateMeasure = powerMW1 + ((loadPointRPM - rpmM1) * (powerMW2 - powerMW1) / (rpmM2 - rpmM1));

            SpecialisedObservableCollection<PerformanceLoadDiagramViewModel> loadPointData = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>();
            // The same horizontal-then-vertical shape as the seeded series, at the computed power.
            loadPointData.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 0, LoadPointPower = rateMeasure });
            loadPointData.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = loadPointRPM, LoadPointPower = rateMeasure });
            loadPointData.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = loadPointRPM, LoadPointPower = 0 });
            if (loadPointRPM == 95)
            {
                LoadPoint95 = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>(loadPointData);
            }
            if (loadPointRPM == 105)
            {
                // The filter keeps only the middle point (105, power) when the power is positive.
                // A point at (60, 3000) is then appended, so this series is a sloped line.
                LoadPoint105 = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>(loadPointData.Where(x => x.LoadPointRPM == 105 && x.LoadPointPower > 0));
                LoadPoint105.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = 60, LoadPointPower = 3000 });
            }
            if (loadPointRPM == 110)
            {
                LoadPoint110 = new SpecialisedObservableCollection<PerformanceLoadDiagramViewModel>(loadPointData.Where(x => x.LoadPointRPM == 110 && x.LoadPointPower > 0));
            }
            // Appended after the series are built, so later calls use this point as a neighbour
            // and the constructor can pick it up for LoadPoints.
            _loadPointsTempData.Add(new PerformanceLoadDiagramViewModel() { LoadPointRPM = loadPointRPM, LoadPointPower = rateMeasure });
            // During the constructor, LoadPoints is still null when this notification is raised.
            RaisePropertyChanged(() => LoadPoints);
        }

        #endregion

        #endregion "Functionalities/Command Methods"

        #region methods
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Must match the constructor's registration, with the same recipient and handler, or
            // the handler stays registered.
            Messenger.Default.Unregister<EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance.TrialReportParameter>(
                this, TrialDetailsChanged);

            // Disposes the trial details and performance curve child view models and sets both to
            // null.
            CleanUpSubTabs();

            // Dropping the command means CompareTrialsCommand would create a new one if read again
            // after cleanup.
            if (_compareTrialsCommand != null)
            {
                _compareTrialsCommand = null;
            }

            if (LoadPoints != null)
            {
                // Items are cleaned up before the collection is emptied and dropped.
                LoadPoints.CleanupItems();
                LoadPoints.Clear();
                LoadPoints.Clear();
                LoadPoints = null;
            }

            // Only LoadPoints and the working list are torn down here. The individual LoadPoint*
            // series keep their references.
            if (_loadPointsTempData != null)
            {
                _loadPointsTempData.CleanupItems();
                _loadPointsTempData.Clear();
                _loadPointsTempData.Clear();
                _loadPointsTempData = null;
            }

            CleanupVesselNextPosition();
            // The base cleanup runs last, after this class has released its own handlers and child
            // view models.
            base.Cleanup();
        }

        /// <summary>
        /// Each child view model is cleaned up before its property is set to null, so the bound
        /// view releases it too. Both GetPerformanceReport and Cleanup call this.
        /// </summary>
        private void CleanUpSubTabs()
        {
            //Trial Details
            if (TrialDetailsViewModel != null)
            {
                TrialDetailsViewModel.Cleanup();
                TrialDetailsViewModel = null;
            }

            //Performance Curve
            if (PerformanceCurve != null)
            {
                PerformanceCurve.Cleanup();
                PerformanceCurve = null;
            }
        }

        /// <summary>
        /// Shared by RefreshHeaderDetails, before each fetch, and by Cleanup. It does nothing when
        /// no position is loaded.
        /// </summary>
        private void CleanupVesselNextPosition()
        {
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
        }


        #endregion
    }
}
