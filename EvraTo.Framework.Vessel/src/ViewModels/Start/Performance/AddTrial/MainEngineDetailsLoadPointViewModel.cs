namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
    using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance;

    /// <summary>
    /// Class MainEngineDetailsLoadPointViewModel
    /// </summary>
    /// <seealso cref="BaseViewModel" />
    public class MainEngineDetailsLoadPointViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// The raise command changed
        /// </summary>
        public Action RaiseCommandChanged;

        /// <summary>
        /// The is run selection changed action
        /// </summary>
        public Action<MainEngineDetailsRunViewModel> IsRunSelectionChangedAction;

        /// <summary>
        /// The load point index
        /// </summary>
        private int _loadPointIndex;

        /// <summary>
        /// Gets or sets the load point index.
        /// </summary>
        /// <value>
        /// The load point index.
        /// </value>
        public int LoadPointIndex
        {
            get
            {
                return _loadPointIndex;
            }

            set
            {
                this.Set<int>(() => this.LoadPointIndex, ref _loadPointIndex, value);
            }
        }

        /// <summary>
        /// The is load point applicable
        /// </summary>
        private bool _isLoadPointApplicable;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is load point applicable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is load point applicable; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoadPointApplicable
        {
            get
            {
                return _isLoadPointApplicable;
            }

            set
            {
                this.Set<bool>(() => this.IsLoadPointApplicable, ref _isLoadPointApplicable, value);
            }
        }

        /// <summary>
        /// The load point percentage
        /// </summary>
        private int? _loadPointPercentage;

        /// <summary>
        /// Gets or sets the load point percentage.
        /// </summary>
        /// <value>
        /// The load point percentage.
        /// </value>
        public int? LoadPointPercentage
        {
            get
            {
                return _loadPointPercentage;
            }

            set
            {
                // Set returns true only when the value actually differs, so assigning the same
                // value never marks the view model dirty or sends the refresh message.
                if (this.Set<int?>(() => this.LoadPointPercentage, ref _loadPointPercentage, value))
                {
                    // The first real change is taken as the initial load and is neither marked
                    // dirty nor broadcast. Because the flag is cleared only inside this branch, if
                    // the first assignment equals the current value, the next differing value is
                    // still treated as the first.
                    if (!this._isValueChangingFirstTime)
                    {
                        this.AddIsDirty();

                        // Token and payload are the same string; listeners registered on this
                        // token refresh the previous performance shown in add trial.
                        Messenger.Default.Send<string>("RefreshAddTrialPreviousPerformanceToken", "RefreshAddTrialPreviousPerformanceToken");
                    }

                    this._isValueChangingFirstTime = false;
                }
            }
        }

        /// <summary>
        /// The is value changing first time
        /// </summary>
        private bool _isValueChangingFirstTime = true;

        /// <summary>
        /// The runs list
        /// </summary>
        private SpecialisedObservableCollection<MainEngineDetailsRunViewModel> _runsList;

        /// <summary>
        /// Gets or sets the runs list.
        /// </summary>
        /// <value>
        /// The runs list.
        /// </value>
        public SpecialisedObservableCollection<MainEngineDetailsRunViewModel> RunsList
        {
            get
            {
                return _runsList;
            }

            set
            {
                this.Set<SpecialisedObservableCollection<MainEngineDetailsRunViewModel>>(() => this.RunsList, ref _runsList, value);
            }
        }

        /// <summary>
        /// The is view mode
        /// </summary>
        private bool _isViewMode;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is view mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is view mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }

            set
            {
                this.Set<bool>(() => this.IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// Gets (Getter)
        /// Sets (Setter)
        /// </summary>
        /// <value>
        /// The vessel identifier.
        /// </value>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets (Getter)
        /// Sets (Setter)
        /// </summary>
        /// <value>
        /// The count of cylinder.
        /// </value>
        public int CylinderCount { get; set; }

        /// <summary>
        /// Gets (Getter)
        /// Sets (Setter)
        /// </summary>
        /// <value>
        /// The parameter.
        /// </value>
        public VesselPerformanceTrialViewModel Parameter { get; set; }

        /// <summary>
        /// The edit cylinder load point command
        /// </summary>
        private RelayCommand _editCylinderLoadPointCommand;

        /// <summary>
        /// Gets the edit cylinder load point command.
        /// </summary>
        /// <value>
        /// The edit cylinder load point command.
        /// </value>
        public RelayCommand EditCylinderLoadPointCommand
        {
            get
            {
                return this._editCylinderLoadPointCommand ?? (this._editCylinderLoadPointCommand = new RelayCommand(this.NavigateToEditCylinderLoadPoint));
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainEngineDetailsLoadPointViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="runsList">The runs list.</param>
        /// <param name="numberOfTurboChargers">The number of turbo chargers.</param>
        /// <param name="numberOfAirCoolers">The number of air coolers.</param>
        /// <param name="vesselParticularId">The vessel particular identifier.</param>
        /// <param name="mcrRPM">The mcr rpm.</param>
        /// <param name="isRunSelectionChangedAction">The is run selection changed action.</param>
        /// <param name="cylinderCount">The cylinder count.</param>
        /// <param name="isViewMode">if set to <c>true</c> [is view mode].</param>
        public MainEngineDetailsLoadPointViewModel(
            INavigationContext context,
            List<VesselPerformanceTrialLoadPointDetail> runsList,
            int numberOfTurboChargers,
            int numberOfAirCoolers,
            string vesselParticularId,
            decimal mcrRPM,
            Action<MainEngineDetailsRunViewModel> isRunSelectionChangedAction,
            int cylinderCount,
            bool isViewMode)
            : base(context)
        {
            // Set is view mode
            this.IsViewMode = isViewMode;

            // Set run selection changed action for the graph calculation
            this.IsRunSelectionChangedAction = isRunSelectionChangedAction;

            // For the navigation to edit cylinder load point sheet
            this.CylinderCount = cylinderCount;

            this.RunsList = new SpecialisedObservableCollection<MainEngineDetailsRunViewModel>(this.NavigationContext);

            // Always builds exactly two runs, one for run numbers 1 and 2, even when the source
            // list has fewer. Later code indexes RunsList[0] and RunsList[1] on this order.
            for (int count = 1; count <= 2; count++)
            {
                // When no source row has this run number, run stays null. The run is then created
                // empty and marked not applicable.
                var run = runsList.Where(x => x.RunNo == count).FirstOrDefault();

                // Only parameter rows belonging to this vessel particular are kept. A missing run
                // or missing detail list yields an empty list rather than null.
                List<VesselPerformanceTrialEngineParameterDetail> parameterDetails = run != null && run.VesselPerformanceTrialEngineParameterDetails != null ?
                    run.VesselPerformanceTrialEngineParameterDetails.Where(x => x.PtrId == vesselParticularId).ToList() : new List<VesselPerformanceTrialEngineParameterDetail>();

                // Cylinder rows are filtered the same way and tagged with the run's identifier, so
                // edits can be matched back to their run.
                List<VesPerformanceTrialCylinderViewModel> cylindersViewModelList = run != null && run.VesPerformanceTrialCylinders != null ?
                new List<VesPerformanceTrialCylinderViewModel>(run.VesPerformanceTrialCylinders.Where(x => x.PtrId == vesselParticularId).Select(x => new VesPerformanceTrialCylinderViewModel(x, this.NavigationContext)
                {
                    RunIdentifier = run != null ? run.LpdId : null,
                })) : new List<VesPerformanceTrialCylinderViewModel>();

                // RunIndex falls back to the loop counter when the source run or its number is
                // absent. IsRunApplicable is true only when a source row exists.
                MainEngineDetailsRunViewModel viewModel = new MainEngineDetailsRunViewModel(this.NavigationContext, parameterDetails, cylindersViewModelList, numberOfTurboChargers, numberOfAirCoolers, mcrRPM, isViewMode)
                {
                    RunIndex = run != null && run.RunNo.HasValue ? Convert.ToInt16(run.RunNo) : count,
                    IsRunApplicable = run != null,
                    RunIdentifier = run != null ? run.LpdId : null,
                };

                // Raise the command changed
                viewModel.CalculateAverageAction += this.CalculateAverageMainEnginePower;
                // Each run forwards its command and selection events through this load point, so
                // the owner wires handlers once here.
                viewModel.RaiseCommandChanged += this.RaiseCommandChanges;
                // Copies the action held at this moment; a later reassignment of
                // IsRunSelectionChangedAction does not reach runs already built.
                viewModel.IsRunSelectionChangedAction = IsRunSelectionChangedAction;

                this.RunsList.Add(viewModel);
            }

            // Add Validations
            this.AddLoadPointValidations();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Raise the command changed
            if (this.RaiseCommandChanged != null)
            {
                this.RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Calculates the average main engine power.
        /// </summary>
        private void CalculateAverageMainEnginePower()
        {
            if (this.RunsList != null && this.RunsList.Any())
            {
                if (this.RunsList.Where(x => x.IsRunApplicable).Any())
                {
                    // Averages only over runs marked applicable, with a missing power reading
                    // counted as zero. For example, runs of 1000 kW and 1100 kW give 1050 kW. If
                    // only run 1 applies at 1000 kW, the average is 1000 kW. The Any check above
                    // keeps the divisor from being zero.
                    var averageMainEnginePowerKW = this.RunsList.Where(x => x.IsRunApplicable).Select(x => x.MEPowerKW.ParameterValue.GetValueOrDefault()).Sum() / this.RunsList.Where(x => x.IsRunApplicable).Count();
                    var averageMainEnginePowerBHP = this.RunsList.Where(x => x.IsRunApplicable).Select(x => x.MEPowerbhp.ParameterValue.GetValueOrDefault()).Sum() / this.RunsList.Where(x => x.IsRunApplicable).Count();

                    // Caluculate Average Main Engine Power KW
                    this.RunsList.Where(x => x.IsRunApplicable).ToList().ForEach(x =>
                    {
                        x.AverageMEPowerKW.ParameterValue = averageMainEnginePowerKW;
                        x.AverageMEPowerbhp.ParameterValue = averageMainEnginePowerBHP;
                    });

                    // Runs that do not apply have their averages cleared, so a deselected run
                    // shows no stale average.
                    this.RunsList.Where(x => !x.IsRunApplicable).ToList().ForEach(x =>
                    {
                        x.AverageMEPowerKW.ParameterValue = null;
                        x.AverageMEPowerbhp.ParameterValue = null;
                    });
                }
                else
                {
                    // With no applicable run there is nothing to average, so every run's average
                    // is cleared.
                    this.RunsList.ToList().ForEach(x =>
                    {
                        x.AverageMEPowerKW.ParameterValue = null;
                        x.AverageMEPowerbhp.ParameterValue = null;
                    });
                }
            }
        }

        /// <summary>
        /// Navigates to edit cylinder load point.
        /// </summary>
        private void NavigateToEditCylinderLoadPoint()
        {
            // The dialog opens only for an applicable load point with at least one applicable run.
            // Parameter must be set before this runs, because its VesselHeaderDetail is read
            // below.
            if (this.IsLoadPointApplicable && this.RunsList.Any(x => x.IsRunApplicable))
            {
                TrialReportParameter parameter = new TrialReportParameter()
                {
                    VesselId = this.VesselId,
                    IsViewMode = this.IsViewMode,
                    RunsList = this.RunsList,
                    LoadPointIndex = this.LoadPointIndex,
                    LoadPointPercentage = this.LoadPointPercentage,
                    CylinderCount = this.CylinderCount,
                    Parameter = this.Parameter,
                    OnAddComplete = this.SetCylinderRunsList,
                    VesselHeaderDetail = Parameter.VesselHeaderDetail,
                };

                // The dialog receives the live RunsList and calls SetCylinderRunsList through
                // OnAddComplete when it finishes.
                this.VMService.ModuleNavigationService.Vessel.NavigateToEditCylinderLoadPointDialog(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Sets the cylinder runs list.
        /// </summary>
        /// <param name="cylinders">The cylinders.</param>
        private void SetCylinderRunsList(List<VesPerformanceTrialCylinderViewModel> cylinders)
        {
            // Nothing is written back in view mode, for a null or empty cylinder list, or while
            // there are no runs.
            if (cylinders != null && cylinders.Any() && this.RunsList != null && this.RunsList.Any() && !this.IsViewMode)
            {
                // Cylinder RunIndex is 1-based while RunsList is 0-based, so run 1 maps to
                // RunsList[0]. This relies on the constructor adding run 1 first.
                for (int runs = 0; runs < 2; runs++)
                {
                    // A run with no applicable cylinders keeps its previous averaged values and
                    // cylinder list.
                    if (cylinders.Any(x => x.RunIndex == runs + 1 && x.IsRunApplicable))
                    {
                        var cylinderDetailsForCalculation = cylinders.Where(x => x.RunIndex == runs + 1 && x.IsRunApplicable).ToList();

                        // A missing cylinder reading counts as zero. For example, readings of 140,
                        // 150 and a missing value average to 96.67, not 145.
                        this.RunsList[runs].MaximumPressure.ParameterValue = cylinderDetailsForCalculation.Select(x => x.MaxPressure.GetValueOrDefault()).Average();
                        this.RunsList[runs].CompressionPressure.ParameterValue = cylinderDetailsForCalculation.Select(x => x.CompPressure.GetValueOrDefault()).Average();
                        this.RunsList[runs].ExhaustGasTemp.ParameterValue = cylinderDetailsForCalculation.Select(x => x.ExhaustGasTemperature.GetValueOrDefault()).Average();
                        this.RunsList[runs].FuelRack.ParameterValue = cylinderDetailsForCalculation.Select(x => x.FuelRack.GetValueOrDefault()).Average();
                        this.RunsList[runs].VIT.ParameterValue = cylinderDetailsForCalculation.Select(x => x.VITIndex.GetValueOrDefault()).Average();
                        this.RunsList[runs].MFIOffset.ParameterValue = cylinderDetailsForCalculation.Select(x => x.MFIOffset.GetValueOrDefault()).Average();
                        this.RunsList[runs].PFIOffset.ParameterValue = cylinderDetailsForCalculation.Select(x => x.PFIOffset.GetValueOrDefault()).Average();
                        // Only applicable cylinders are kept on the run. Cylinders not applicable
                        // to this run are dropped from its list.
                        this.RunsList[runs].CylinderList = cylinderDetailsForCalculation;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the load point validations.
        /// </summary>
        private void AddLoadPointValidations()
        {
            this.AddPropertyValidation<int?>(() => this.LoadPointPercentage, () =>
            {
                // Values above 9999 fail validation. An empty string means the value is valid, and
                // null is accepted.
                return (this.LoadPointPercentage != null && this.LoadPointPercentage > 9999) ? string.Format("Value exceeds {0}.", 9999) : string.Empty;
            });
        }

        /// <summary>
        /// Cleanup this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the cached command makes a later access build a fresh one bound to this
            // instance.
            this._editCylinderLoadPointCommand = null;

            if (this.RunsList != null)
            {
                // Runs are cleaned up before the list is released so their own handlers and
                // resources are released too.
                this.RunsList.Cleanup();
                this.RunsList = null;
            }

            // Clearing these delegates drops the references to the owner's handlers once this load
            // point is discarded.
            this.RaiseCommandChanged = null;
            this.IsRunSelectionChangedAction = null;

            base.Cleanup();
        }

        #endregion Methods
    }
}
