#region Namespace

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.DummyData;

using FrameworkResource = EvraTo.Framework.Resource.MASC.EvraToResource;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;

using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine;
using System.Windows;

using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.ChartView;
using EvraTo.Framework.Common.Module.Utility;

using SFE = EvraTo.Framework.Resource.MASC.Strings.ShellForm.Elements;
#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    /// <summary>
    /// View Model for Main Generator Monthly Performance Analysis Tab
    /// </summary>
    public class MainGeneratorMonthlyPerformanceAnalysisTabViewModel : TabItemViewModel
    {
        #region Private Members

        /// <summary>
        /// The latest cylinder readings received through the messenger. They are kept so the
        /// difference helpers can walk them again, and they are cleaned up and released in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<CylinderEntity> _cylinderList;

        /// <summary>
        /// Member variable for Exhaust Temperature Negative Difference List
        /// </summary>
        private SpecialisedObservableCollection<decimal> _exhaustTemperatureNegativeDifferenceList;

        /// <summary>
        /// Member Variable for main generator details
        /// </summary>
        private VesselEngineDetailResponse _mainGeneratorDetails;

        /// <summary>
        /// Member Variable for pmax threshold positive value
        /// </summary>
        private decimal _pmaxThresholdPositiveValue;

        /// <summary>
        /// Member Variable for pmax threshold negative value
        /// </summary>
        private decimal _pmaxThresholdNegativeValue;

        /// <summary>
        /// Member Variable for Exhaust Gas Threshold Positive Value
        /// </summary>
        private decimal _exhaustGasThresholdPositiveValue;

        /// <summary>
        /// Member Variable for Exhaust Gas Threshold Negative Value
        /// </summary>
        private decimal _exhaustGasThresholdNegativeValue;

        /// <summary>
        /// Member variable for average exhaust gast
        /// </summary>
        private decimal? _averageExhaustGas;

        /// <summary>
        /// Member variable for average compressed pressure
        /// </summary>
        private decimal? _averageCompressedPressure;

        /// <summary>
        /// Member variable for average firing pressure
        /// </summary>
        private decimal? _averageFiringPressure;

        /// <summary>
        /// member variable for pressure axis max value
        /// </summary>
        private decimal? _pressureAxisMaxValue;

        /// <summary>
        /// member variable for pressure axis min value
        /// </summary>
        private decimal? _pressureAxisMinValue;

        /// <summary>
        /// Member variable for Firing Pressure Positive Difference List
        /// </summary>
        private SpecialisedObservableCollection<decimal> _firingPressurePositiveDifferenceList;

        /// <summary>
        /// Member variable for Firing Pressure Negative Difference List
        /// </summary>
        private SpecialisedObservableCollection<decimal> _firingPressureNegativeDifferenceList;

        /// <summary>
        /// Member variable for Exhaust Temperature Positive Difference List
        /// </summary>
        private SpecialisedObservableCollection<decimal> _exhaustTemperaturePositiveDifferenceList;

        /// <summary>
        /// Member variable for Is View Mode
        /// </summary>
        private bool _isViewMode;

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// Property to get Exhaust Temperature Negative Difference List
        /// </summary>
        public SpecialisedObservableCollection<decimal> ExhaustTemperatureNegativeDifferenceList
        {
            get
            {
                return _exhaustTemperatureNegativeDifferenceList;
            }

            set
            {
                Set(() => ExhaustTemperatureNegativeDifferenceList, ref _exhaustTemperatureNegativeDifferenceList, value);
            }
        }

        /// <summary>
        /// Property for main generator details
        /// </summary>
        public VesselEngineDetailResponse MainGeneratorDetails
        {
            get
            {
                return _mainGeneratorDetails;
            }

            set
            {
                Set(() => MainGeneratorDetails, ref _mainGeneratorDetails, value);
            }
        }

        /// <summary>
        /// Property for pmax threshold positive value
        /// </summary>
        public decimal PmaxThresholdPositiveValue
        {
            get
            {
                return _pmaxThresholdPositiveValue;
            }

            set
            {
                Set(() => PmaxThresholdPositiveValue, ref _pmaxThresholdPositiveValue, value);
            }
        }

        /// <summary>
        /// Property for pmax threshold negative value
        /// </summary>
        public decimal PmaxThresholdNegativeValue
        {
            get
            {
                return _pmaxThresholdNegativeValue;
            }

            set
            {
                Set(() => PmaxThresholdNegativeValue, ref _pmaxThresholdNegativeValue, value);
            }
        }

        /// <summary>
        /// Property for Exhaust Gas Threshold Positive Value
        /// </summary>
        public decimal ExhaustGasThresholdPositiveValue
        {
            get
            {
                return _exhaustGasThresholdPositiveValue;
            }

            set
            {
                Set(() => ExhaustGasThresholdPositiveValue, ref _exhaustGasThresholdPositiveValue, value);
            }
        }

        /// <summary>
        /// Property for Exhaust Gas Threshold Negative Value
        /// </summary>
        public decimal ExhaustGasThresholdNegativeValue
        {
            get
            {
                return _exhaustGasThresholdNegativeValue;
            }

            set
            {
                Set(() => ExhaustGasThresholdNegativeValue, ref _exhaustGasThresholdNegativeValue, value);
            }
        }

        /// <summary>
        /// Property for average exhaust gas
        /// </summary>
        public decimal? AverageExhaustGas
        {
            get
            {
                return _averageExhaustGas;
            }

            set
            {
                Set(() => AverageExhaustGas, ref _averageExhaustGas, value);
            }
        }

        /// <summary>
        /// Property for average compressed pressure
        /// </summary>
        public decimal? AverageCompressedPressure
        {
            get
            {
                return _averageCompressedPressure;
            }

            set
            {
                Set(() => AverageCompressedPressure, ref _averageCompressedPressure, value);
            }
        }

        /// <summary>
        /// Property for average firing pressure
        /// </summary>
        public decimal? AverageFiringPressure
        {
            get
            {
                return _averageFiringPressure;
            }

            set
            {
                Set(() => AverageFiringPressure, ref _averageFiringPressure, value);
            }
        }

        /// <summary>
        /// Property for pressure axis max value
        /// </summary>
        public decimal? PressureAxisMaxValue
        {
            get
            {
                return _pressureAxisMaxValue;
            }
            set
            {
                Set(() => PressureAxisMaxValue, ref _pressureAxisMaxValue, value);
            }
        }

        /// <summary>
        /// Property for  pressure axis min value
        /// </summary>
        public decimal? PressureAxisMinValue
        {
            get
            {
                return _pressureAxisMinValue;
            }
            set
            {
                Set(() => PressureAxisMinValue, ref _pressureAxisMinValue, value);
            }
        }

        /// <summary>
        /// Property to get Firing Pressure Positive Difference List
        /// </summary>
        public SpecialisedObservableCollection<decimal> FiringPressurePositiveDifferenceList
        {
            get
            {
                return _firingPressurePositiveDifferenceList;
            }
            set
            {
                Set(() => FiringPressurePositiveDifferenceList, ref _firingPressurePositiveDifferenceList, value);
            }
        }

        /// <summary>
        /// Proerty to get Firing Pressure Negative Difference List
        /// </summary>
        public SpecialisedObservableCollection<decimal> FiringPressureNegativeDifferenceList
        {
            get
            {
                return _firingPressureNegativeDifferenceList;
            }
            set
            {
                Set(() => FiringPressureNegativeDifferenceList, ref _firingPressureNegativeDifferenceList, value);
            }
        }

        /// <summary>
        /// Property to get Exhaust Temperature Positive Difference List
        /// </summary>
        public SpecialisedObservableCollection<decimal> ExhaustTemperaturePositiveDifferenceList
        {
            get
            {
                return _exhaustTemperaturePositiveDifferenceList;
            }
            set
            {
                Set(() => ExhaustTemperaturePositiveDifferenceList, ref _exhaustTemperaturePositiveDifferenceList, value);
            }
        }

        /// <summary>
        /// Property for Is View Mode
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainGeneratorMonthlyPerformanceAnalysisTabViewModel"/> class.
        /// </summary>
        /// <param name="navigtionContext">The navigation context.</param>
        /// <param name="isViewMode">The is view mode.</param>
        public MainGeneratorMonthlyPerformanceAnalysisTabViewModel(INavigationContext navigtionContext,
            bool isViewMode
            ) : base(navigtionContext, "PERFORMANCE CURVE", true, false)
        {
            IsViewMode = isViewMode;
            MainGeneratorDetails = new VesselEngineDetailResponse();
            // Graph data and engine details come from the parent monthly performance view model
            // through the messenger rather than the constructor. Both registrations must be
            // matched by the Unregister calls in Cleanup, or the messenger keeps delivering to
            // this tab.
            Messenger.Default.Register<SpecialisedObservableCollection<CylinderEntity>>(this, Constant.MainGeneratorMonthlyPerformanceGraphToken, SetGraphs);
            Messenger.Default.Register<VesselEngineDetailResponse>(this, Constant.MainGeneratorMonthlyPerformanceDetailsToken, SetDetails);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainGeneratorMonthlyPerformanceAnalysisTabViewModel"/> class.
        /// </summary>
        public MainGeneratorMonthlyPerformanceAnalysisTabViewModel()
            : base(DefaultNavigationContext.DesignContext(), "PERFORMANCE CURVE", false)
        {
        }



        #endregion Constructors

        /// <summary>
        /// Receives the engine details sent under the details token and replaces the current ones.
        /// The constructor's empty response stays in place until a message arrives.
        /// </summary>
        private void SetDetails(VesselEngineDetailResponse generatorDetails)
        {
            MainGeneratorDetails = generatorDetails;
        }

        /// <summary>
        /// Recomputes averages, thresholds and per-cylinder deviations from the cylinder list sent
        /// under the graph token. A null or empty list leaves every chart value as it was. Without
        /// this guard, dividing by a count of zero would throw.
        /// </summary>
        private void SetGraphs(SpecialisedObservableCollection<CylinderEntity> cylinderList)
        {
            _cylinderList = cylinderList;

            if (_cylinderList != null && _cylinderList.Any())
            {
                // These sums are nullable, so a single cylinder with a null reading makes that sum
                // null, and the matching average then becomes null too.
                decimal? firingPressureSum = 0,
                    compressedPressureSum = 0,
                    exhaustTemperatureSum = 0;

                int cylinderListCount = _cylinderList.Count();

                foreach (var item in _cylinderList)
                {
                    firingPressureSum = firingPressureSum + item.FiringPressure;
                    compressedPressureSum = compressedPressureSum + item.CompPressure;
                    exhaustTemperatureSum = exhaustTemperatureSum + item.ExhaustGasTemp;
                }

                // The average must be assigned before OnAverageFiringPressureChanged runs, because
                // that method measures each cylinder against AverageFiringPressure.
                AverageFiringPressure = firingPressureSum / cylinderListCount;
                // The Pmax band is a fixed plus or minus 5 around the average, whatever the
                // readings are.
                PmaxThresholdPositiveValue = 5;
                PmaxThresholdNegativeValue = -PmaxThresholdPositiveValue;

                OnAverageFiringPressureChanged();
                AverageCompressedPressure = compressedPressureSum / cylinderListCount;

                AverageExhaustGas = exhaustTemperatureSum / cylinderListCount;
                // The exhaust band is 20% of the average exhaust temperature, rounded to 2 places.
                // For example, an average of 352.5 gives 70.50 and -70.50. A null average counts
                // as 0, which gives a zero band.
                ExhaustGasThresholdPositiveValue = Decimal.Round(Convert.ToDecimal((AverageExhaustGas.GetValueOrDefault()) * 0.2M), 2);
                ExhaustGasThresholdNegativeValue = -ExhaustGasThresholdPositiveValue;

                // The sum and count are passed in so the average is worked out again from the same
                // figures. The result equals AverageExhaustGas.
                OnAverageExhaustTemperatureChanged(exhaustTemperatureSum, cylinderListCount);
            }
        }

        /// <summary>
        /// Builds two parallel lists with one entry per cylinder, in the same order as the cylinder
        /// list. Each cylinder's deviation goes into one list and a 0 goes into the other at the
        /// same index, so the two chart series stay aligned.
        /// </summary>
        private void OnAverageExhaustTemperatureChanged(decimal? _exhaustTemperatureSum, int _cylinderListCount)
        {
            decimal? averageExtVal = _exhaustTemperatureSum / _cylinderListCount;
            ExhaustTemperaturePositiveDifferenceList = new SpecialisedObservableCollection<decimal>();
            ExhaustTemperatureNegativeDifferenceList = new SpecialisedObservableCollection<decimal>();

            foreach (var item in _cylinderList)
            {
                // The deviation is the average minus the cylinder's reading, so a positive value
                // means the cylinder runs below the average. For example, with an average of 350
                // and a reading of 340, 10 goes to the positive list.
                var exhaustTemperatureDifference = (averageExtVal - item.ExhaustGasTemp).GetValueOrDefault();
                // A deviation of exactly zero falls into the negative list as 0. Both lists then
                // hold 0 for that cylinder.
                if (exhaustTemperatureDifference > 0)
                {
                    ExhaustTemperaturePositiveDifferenceList.Add(exhaustTemperatureDifference);
                    ExhaustTemperatureNegativeDifferenceList.Add(0);
                }
                else
                {
                    ExhaustTemperaturePositiveDifferenceList.Add(0);
                    ExhaustTemperatureNegativeDifferenceList.Add(exhaustTemperatureDifference);
                }
            }
        }

        /// <summary>
        /// Splits each cylinder's firing pressure deviation into positive and negative lists, like
        /// the exhaust method. It then sets the pressure axis limits so that every bar fits.
        /// </summary>
        private void OnAverageFiringPressureChanged()
        {
            int axisMarginValue = 1;

            // New collections are assigned instead of clearing the old ones, so the property
            // setters raise change notifications for bound charts.
            FiringPressurePositiveDifferenceList = new SpecialisedObservableCollection<decimal>();
            FiringPressureNegativeDifferenceList = new SpecialisedObservableCollection<decimal>();

            foreach (var item in _cylinderList)
            {
                // Same sign rule as the exhaust deviation: the average minus the reading, so a
                // cylinder below the average gives a positive value.
                var firingPressureDifference = (AverageFiringPressure - item.FiringPressure).GetValueOrDefault();
                if (firingPressureDifference > 0)
                {
                    FiringPressurePositiveDifferenceList.Add(firingPressureDifference);
                    FiringPressureNegativeDifferenceList.Add(0);
                }
                else
                {
                    FiringPressurePositiveDifferenceList.Add(0);
                    FiringPressureNegativeDifferenceList.Add(firingPressureDifference);
                }
            }

            // The zero placeholders guarantee that the minimum is at most 0 and the maximum at
            // least 0. The axis therefore always includes zero, and both lists have one entry per
            // cylinder because the list is not empty.
            decimal minValue = FiringPressureNegativeDifferenceList.Min(),
                maxValue = FiringPressurePositiveDifferenceList.Max();

            // Rounds to a whole number and widens by 1 when rounding pulled the limit inward. For
            // example, a minimum of -2.3 rounds to -2, which is above -2.3, so the axis minimum
            // becomes -3. Math.Round uses banker's rounding, so -2.5 gives -2 and then -3.
            PressureAxisMinValue = Math.Round(minValue);
            //Setting axis margin values to negative,for making it visible
            if (PressureAxisMinValue > minValue)
            {
                PressureAxisMinValue -= axisMarginValue;
            }

            // For example, a maximum of 2.3 rounds to 2, which is below 2.3, so the axis maximum
            // becomes 3. A maximum of 2.7 rounds to 3 and is left as it is.
            PressureAxisMaxValue = Math.Round(maxValue);
            //Setting axis margin values to positive,for making it visible
            if (PressureAxisMaxValue < maxValue)
            {
                PressureAxisMaxValue += axisMarginValue;
            }
        }
        /// <summary>
        /// Unregisters both messenger handlers first so that no late message can refill the lists
        /// during teardown. It then empties and drops the collections this tab holds.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SpecialisedObservableCollection<CylinderEntity>>(this, Constant.MainGeneratorMonthlyPerformanceGraphToken, SetGraphs);
            Messenger.Default.Unregister<VesselEngineDetailResponse>(this, Constant.MainGeneratorMonthlyPerformanceDetailsToken, SetDetails);

            if (_cylinderList != null)
            {
                // The cylinder list is the instance received by message, so clearing it here also
                // empties it for any other holder of the same instance.
                _cylinderList.CleanupItems();
                _cylinderList.Clear();
                _cylinderList = null;
            }


            if (ExhaustTemperatureNegativeDifferenceList != null)
            {
                ExhaustTemperatureNegativeDifferenceList.CleanupItems();
                ExhaustTemperatureNegativeDifferenceList.Clear();
                ExhaustTemperatureNegativeDifferenceList = null;
            }


            if (FiringPressurePositiveDifferenceList != null)
            {
                FiringPressurePositiveDifferenceList.CleanupItems();
                FiringPressurePositiveDifferenceList.Clear();
                FiringPressurePositiveDifferenceList = null;
            }


            if (ExhaustTemperaturePositiveDifferenceList != null)
            {
                ExhaustTemperaturePositiveDifferenceList.CleanupItems();
                ExhaustTemperaturePositiveDifferenceList.Clear();
                ExhaustTemperaturePositiveDifferenceList = null;
            }

            // The base cleanup runs last, after this class's own references are released.
            base.Cleanup();
        }
    }
}
