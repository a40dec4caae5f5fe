/*
 * Drives a report-work-done wizard step where condition-based monitoring readings are entered for
 * the work order in SharedData. SharedData.CbtId, compared with ConditionBasedMonitoringParameters
 * keys, picks vibration, thermographic, or one of three fluid-style analyses. The constructor
 * calls SetCBMData, which starts an unawaited load that fetches standards, parameters and history
 * from VMService.DataService.VesselServiceCoreAPI into the bound collections. StandardValues is
 * shared state read by the parameter lists, graph, colour logic and condition lookup, so the
 * vibration and fluid loaders fetch it first. Edits call RaiseCommandChanges so CanGoNext is
 * re-checked, and GoNext writes readings and the reported condition into SharedData and
 * Entity.WorkOrderHistoryCBMValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using VibrationAnalysisParameters = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// The generic argument types SharedData as the ReportWorkOrderViewModel handed in by the
    /// caller, so everything GoNext writes lands on that same object rather than on a copy held by
    /// this step.
    /// </summary>
    public class CBMReadingWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        public Action ParamterValuesChanged;

        #region Private Members

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Vibration measurement points, one per section group; it also carries the frequency that
        /// CanGoNext requires and GoNext copies to SharedData.
        /// </summary>
        private VibrationParamterAddEditCollection _vibrationParameterValueList;
        private SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel> _comparisionData;
        /// <summary>
        /// Condition standards (bands with FromValue, ToValue, colour and description) for the
        /// current task; vibration, thermographic and fluid loaders all fill this same field.
        /// </summary>
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        private DocumentDetailCollectionViewModel _cbmAttachments;
        private SpecialisedObservableCollection<ThermographicHistoricalDataViewModel> _thermographicHistoricalData;
        /// <summary>
        /// Fluid-style parameters (fuel oil, lube oil, main generator engine) whose CurrentReading
        /// values are validated and saved.
        /// </summary>
        private FuelOilSourceCollectionViewModel _parametersList;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        /// <summary>
        /// Stacked bar segments built from the standards for the fluid-style analyses, one segment
        /// per standard.
        /// </summary>
        private BaseStackMeasurementCollection _standardThresholdList;
        /// <summary>
        /// Starting width of the comparison graph before any bars; the design-time data and the
        /// vibration history loader add to it, while CreateGraphData resets it from 140.
        /// </summary>
        private double _graphMinWidth = 130;
        /// <summary>
        /// Width added per data point: every RMS value in ComparisionData widens the graph by this
        /// much.
        /// </summary>
        private double _barWidth = 60;
        private bool _isEdit;
        private RelayCommand _navigateImageViewerCommand;
        public RelayCommand _navigateComponentDetailCommand;
        #endregion

        #region Public Properties

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Set only raises change notification when the reference differs, so mutating the existing
        /// collection does not notify through this property.
        /// </summary>
        public VibrationParamterAddEditCollection VibrationParameterValueList
        {
            get
            {
                return _vibrationParameterValueList;
            }
            set { Set(() => VibrationParameterValueList, ref _vibrationParameterValueList, value); }
        }

        /// <summary>
        /// One entry per work-done date, each holding the RMS velocity values of that date in
        /// RMSVelocityData; the graph width is derived from the total of those inner lists.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel> ComparisionData
        {
            get { return _comparisionData; }
            set { Set(() => ComparisionData, ref _comparisionData, value); }
        }

        /// <summary>
        /// Order depends on the loader: fluid-style analyses sort by FromValue, the others keep the
        /// service order, and GetConditionId reads the first four positions in that order.
        /// </summary>
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get { return _standardValues; }
            set { Set(() => StandardValues, ref _standardValues, value); }
        }

        public DocumentDetailCollectionViewModel CBMAttachments
        {
            get { return _cbmAttachments; }
            set
            {
                Set(() => CBMAttachments, ref _cbmAttachments, value);
            }
        }

        public SpecialisedObservableCollection<ThermographicHistoricalDataViewModel> ThermographicHistoricalData
        {
            get { return _thermographicHistoricalData; }
            set { Set(() => ThermographicHistoricalData, ref _thermographicHistoricalData, value); }
        }

        public FuelOilSourceCollectionViewModel ParametersList
        {
            get { return _parametersList; }
            set { Set(() => ParametersList, ref _parametersList, value); }
        }

        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get { return _fluidAnalysisDetail; }
            set { Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value); }
        }

        /// <summary>
        /// Replaced on each fluid-style load; the vibration and thermographic paths never assign
        /// it.
        /// </summary>
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get { return _standardThresholdList; }
            set { Set(() => StandardThresholdList, ref _standardThresholdList, value); }
        }

        /// <summary>
        /// There is no setter, so the loaders change _graphMinWidth directly and then raise the
        /// change for this property themselves.
        /// </summary>
        public double GraphMinWidth
        {
            get { return _graphMinWidth; }
        }

        /// <summary>
        /// Always yields 60, the per-bar width used in every graph width sum.
        /// </summary>
        public double BarWidth
        {
            get { return _barWidth = 60; }
        }

        public bool IsEdit
        {
            get { return _isEdit; }
            set { Set(() => IsEdit, ref _isEdit, value); }
        }

        public RelayCommand NavigateImageViewerCommand
        {
            // Created on first read and reused afterwards, so bindings keep one command instance
            // until Cleanup drops it.
            get
            {
                return _navigateImageViewerCommand ??
                       (_navigateImageViewerCommand = new RelayCommand(NavigateImageViewer));
            }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            // Same lazy creation as the image viewer command; the command has no CanExecute, and
            // NavigateComponentDetail does its own null checks.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }
        #endregion
        /// <summary>
        /// The base receives the step title, the callback that re-evaluates wizard commands, and
        /// the shared work order; IsEdit is stored before loading starts.
        /// </summary>
        public CBMReadingWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, ReportWorkOrderViewModel sharedData, bool isEdit)
            : base(context, "CMT Readings", raiseCommandChangesAction, sharedData)
        {
            IsEdit = isEdit;
            // Without a shared work order nothing is fetched and every collection stays null,
            // which CanGoNext treats as invalid because of its final SharedData check.
            if (SharedData != null)
            {
                SetCBMData();
            }
        }

        #region DesignTime
        /// <summary>
        /// Parameterless constructor for the designer; the base still gets a design navigation
        /// context and an empty work order, and sample data is built only while IsInDesignMode is
        /// true.
        /// </summary>
        public CBMReadingWizardStepViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "CBM Readings", null, new ReportWorkOrderViewModel())
        {
            // Sample readings reused in the comparison data below.
            const int firstCount = 1, secondCount = 3;
            const int thirdCount = 2;
            if (IsInDesignMode)
            {
                CBMAttachments = new DocumentDetailCollectionViewModel();

                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                ComponentHierarchy =
                    new List<ComponentHierarchyResponseViewModel>
                    {
                         new ComponentHierarchyResponseViewModel(
                             new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse()
                             {
                                 Name = "MAIN PROPULSION & MANVOURING SYSTEM"
                             }, context),
                         new ComponentHierarchyResponseViewModel(
                             new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse()
                             {
                                 Name = "Main Propulsion Engine (Slow Speed)"
                             }, context),
                         new ComponentHierarchyResponseViewModel(
                             new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse()
                             {
                                 Name = "Main Engine"
                             }, context),
                    };
                // Sample component shown by the design surface; none of these values reach a
                // service.
                ComponentDetail = new ComponentSearchResponseViewModel(context)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };
                // Replaces the empty work order given to the base with a filled sample so the
                // bound fields show text in the designer.
                SharedData = new ReportWorkOrderViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ReportWorkOrder()
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                    CommentForReason = "Test\nDry dock",
                    WorkDoneDate = DateTime.Now,
                    AfterConditionId = "E",
                    BeforeConditionId = "G",
                    SymptomId = "V",
                    ReasonId = "D",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true
                }, context);

                // Two sample dates with five RMS values each, matching the shape
                // GetHistoricalVibrationAnalysisData builds.
                var comparisionList = new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(context);
                comparisionList.Add(new WorkOrderHistoryForCompareReponseViewModel(context)
                {
                    ReportWorkDoneDate = new DateTime(2017, 8, 23),
                    RMSVelocityData =
                        new List<WorkOrderHistoryForCompareReponseViewModel>
                        {
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "no1",
                                SectionDescription = "test1",
                                Value = firstCount
                            },
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "no2",
                                SectionDescription = "test2",
                                Value = secondCount
                            },
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "no3",
                                SectionDescription = "test3",
                                Value = 0.3m
                            },
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "no4",
                                SectionDescription = "test4",
                                Value = 1.3m
                            },
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "n5",
                                SectionDescription = "test5",
                                Value = 4.3m
                            }
                        }
                });
                comparisionList.Add(new WorkOrderHistoryForCompareReponseViewModel(context)
                {
                    ReportWorkDoneDate = new DateTime(2017, 9, 23),
                    RMSVelocityData =
                        new List<WorkOrderHistoryForCompareReponseViewModel>
                        {
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "no1",
                                SectionDescription = "test1",
                                Value = 0.9m
                            },
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "no2",
                                SectionDescription = "test2",
                                Value = thirdCount
                            },
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "no3",
                                SectionDescription = "test3",
                                Value = 3.3m
                            },
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "no4",
                                SectionDescription = "test4",
                                Value = 2.3m
                            },
                            new WorkOrderHistoryForCompareReponseViewModel(context)
                            {
                                SectionNumber = "n5",
                                SectionDescription = "test5",
                                Value = 7.3m
                            }
                        }
                });
                ComparisionData = comparisionList;
                if (ComparisionData != null)
                {
                    // Counts every inner RMS value: 5 + 5 = 10 points, so the width becomes 130 +
                    // 60 × 10 = 730.
                    var dataPoints = 0;
                    ComparisionData.ToList()
                        .ForEach(x => dataPoints += x.RMSVelocityData.Count);
                    _graphMinWidth += _barWidth*dataPoints;
                    RaisePropertyChanged(() => GraphMinWidth);
                }
            }
        }

        #endregion

        #region Public Methods

        #region Overrides
        /// <summary>
        /// The per-type checks only decide valid; every type also needs a remark of at least four
        /// characters after trimming, so a remark of "ok  " (two characters once trimmed) blocks
        /// the step whatever else is filled.
        /// </summary>
        public override bool CanGoNext()
        {
            var valid = true;

            if (SharedData != null)
            {
                // Vibration: an empty or null point list leaves valid true, otherwise every point
                // needs an RMS velocity value and the collection needs a frequency.
                if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                {
                    if (VibrationParameterValueList != null && VibrationParameterValueList.Any())
                    {
                        valid = VibrationParameterValueList.All(x => x.RmsVelocity != null && x.RmsVelocity.ParameterValue.HasValue) 
                                && VibrationParameterValueList.Frequency.HasValue;
                    }
                }
                else if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
                {
                    // Thermographic: at least one image that is not marked deleted, plus a
                    // selected standard; without images the step is invalid regardless of
                    // selection.
                    if (SharedData.ImageAttachments != null && SharedData.ImageAttachments.Any(x => !x.IsDeleted))
                        valid = StandardValues != null &&
                                    StandardValues.Any(x => x.IsSelected);
                    else
                        valid = false;
                }
                else if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ||
                         SharedData.CbtId ==
                         EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil) ||
                         SharedData.CbtId ==
                         EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.MainGeneratorEngineAnalysis))
                {
                    // Fluid-style: one current reading anywhere in the list is enough. A CbtId
                    // matching none of the branches keeps valid at true.
                    valid = ParametersList != null && ParametersList.Any(x => x.CurrentReading.HasValue);
                }
            }
            return valid && SharedData != null && !string.IsNullOrWhiteSpace(SharedData.Remark) && SharedData.Remark.Trim().Length >= 4;
        }

        /// <summary>
        /// Copies the step's input into SharedData for the analysis type in CbtId; an unmatched
        /// CbtId only gets its remark trimmed.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedData.Remark))
                {
                    // Trimming here makes the stored remark match the trimmed length test in
                    // CanGoNext.
                    SharedData.Remark = SharedData.Remark.Trim();
                }
                if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                {
                    // The whole point collection is handed over, not a snapshot, so later edits to
                    // it remain visible through SharedData.
                    SharedData.CbmParamtersList = VibrationParameterValueList;
                    SharedData.Frequency = SharedData.Frequency = VibrationParameterValueList.Frequency;
                    // Condition comes from the highest RMS velocity matched against the standard
                    // bands; an empty string when there is no reading or no standard.
                    SharedData.TcmId = GetConditionId();
                    // The save helper appends to this list, so it has to exist before
                    // SetVibrationAnalysisDataForSave runs.
                    if (SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues == null)
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues =
                            new List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue>();
                    }
                    SetVibrationAnalysisDataForSave();
                }
                else if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
                {
                    if (StandardValues != null && StandardValues.Any())
                    {
                        // Only the first selected standard counts; with none selected the previous
                        // TcmId, colour and condition stay as they were.
                        var selectedItem = StandardValues.FirstOrDefault(x => x.IsSelected);
                        if (selectedItem != null)
                        {
                            SharedData.TcmId = SharedData.TcmId = selectedItem.TcmId;
                            SharedData.ReportedConditionColor = selectedItem.ConditionColor;
                            SharedData.ReportedCondition = selectedItem.TcmDescription;
                        }
                    }
                }
                else if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ||
                         SharedData.CbtId ==
                         EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil) ||
                         SharedData.CbtId ==
                         EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.MainGeneratorEngineAnalysis))
                {
                    SharedData.CbmParamtersList = ParametersList;
                    // Highest SortOrder among parameters that have one, or null. Example: sort
                    // orders 1, 3 and none give 3, and the standard with SortOrder 3 supplies
                    // TcmId.
                    var maxValue = ParametersList.Where(x => x.SortOrder.HasValue).Any()
                                       ? ParametersList.Where(x => x.SortOrder.HasValue)
                                           .Max(x => x.SortOrder)
                                       : null;
                    if (maxValue != null)
                    {
                        // Looks the sort order up in _standardValues, the fluid-style list sorted
                        // by FromValue; when maxValue is null TcmId is left unchanged.
                        SharedData.TcmId =
                            _standardValues
                                .FirstOrDefault(x => x.SortOrder == maxValue)
                                .TcmId;
                    }
                    // Same guarantee as the vibration branch: the list must exist before
                    // SetFluidAnalysisDataForSave appends to it.
                    if (SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues == null)
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues =
                            new List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue>();
                    }
                    if (FluidAnalysisDetail != null)
                    {
                        // Fuel and lube oil carry grade, component and source ids from the loaded
                        // details; the main generator engine type carries a template name and id
                        // instead.
                        if (SharedData.CbtId ==
                            EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ||
                            SharedData.CbtId ==
                            EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
                        {
                            SharedData.GrdId = FluidAnalysisDetail.GrdId;
                            SharedData.CmpId = FluidAnalysisDetail.CmpId;
                            SharedData.MlaSourceId = FluidAnalysisDetail.FuelOilSourceId;
                        }
                        else
                        {
                            SharedData.TemplateName = FluidAnalysisDetail.TemplateName;
                            SharedData.TtcId = FluidAnalysisDetail.TtcId;
                        }
                    }
                    // Runs even when FluidAnalysisDetail is null, so readings are saved whether or
                    // not details were loaded.
                    SetFluidAnalysisDataForSave();
                }
            }
        }
        /// <summary>
        /// Opens the component editor with this step's ID, the component's system area, the work
        /// order's PtrId and the selected vessel; nothing happens until both ComponentDetail and
        /// SharedData are set.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (ComponentDetail != null && SharedData != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID,
                    ComponentDetail.SystemAreaId, SharedData.PtrId, null, _selectedVessel, null, true);
            }
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// Attached to each vibration measurement point: an edited value rebuilds the current
        /// date's graph bars and then re-evaluates the wizard commands.
        /// </summary>
        private void RaiseParameterValueChanged()
        {
            CreateGraphData();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Chooses the loader from CbtId and records the matching parameter as JobTaskName; a CbtId
        /// matching none of the five leaves JobTaskName untouched and loads nothing.
        /// </summary>
        private void SetCBMData()
        {
            if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
            {
                SharedData.JobTaskName = ConditionBasedMonitoringParameters.VibrationAnalysis;
                // The task is kept in a local and not awaited, so the constructor returns at once
                // and the collections fill later through their setters, which notify the bound
                // view.
                var task = GetVibrationAnalysisData();
                if (CBMAttachments == null)
                {
                    // Vibration readings get an attachment list; it is created only when none
                    // exists yet.
                    CBMAttachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                }
                if (CBMAttachments != null && CBMAttachments.Parameters != null)
                {
                    // Attachments are filtered by vessel and keyed by the schedule task id, under
                    // the planned maintenance component submodule and the work order follow-up
                    // category.
                    CBMAttachments.Parameters.VesselId = SharedData.VesId;
                    CBMAttachments.Parameters.SourceId = SharedData.PstId;
                    CBMAttachments.Parameters.DocumentSubModule = SubModule.PlannedMaintenanceComponent;
                    CBMAttachments.Parameters.Category = DocumentCategory.WorkOrderFollowUp;
                    CBMAttachments.Parameters.EtxId = "GLAS00000093";
                }
                // Refresh runs after the parameters are set so the list loads with them.
                CBMAttachments.Refresh();
            }
            else if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
            {
                SharedData.JobTaskName = ConditionBasedMonitoringParameters.ThermographicAnalysis;
                // Thermographic loading fetches standards and history together; images come from
                // SharedData.ImageAttachments, not from this step.
                var task = GetThermographicsAnalysisData();
            }
            else if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil))
            {
                SharedData.JobTaskName = ConditionBasedMonitoringParameters.FluidAnalysisFuelOil;
                // The three fluid-style types share one loader; they differ only in JobTaskName
                // and later in which detail ids GoNext copies.
                var task = GetFluidAnalysisData();
            }
            else if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
            {
                SharedData.JobTaskName = ConditionBasedMonitoringParameters.FluidAnalysisLubeOil;
                var task = GetFluidAnalysisData();

            }
            else if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.MainGeneratorEngineAnalysis))
            {
                SharedData.JobTaskName = ConditionBasedMonitoringParameters.MainGeneratorEngineAnalysis;
                var task = GetFluidAnalysisData();
            }
        }

        /// <summary>
        /// Fetches standards for the schedule task (PstId). Cancellation is swallowed, so a
        /// cancelled call continues as if nothing came back.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition> standardValues = null;
            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI
                        .GetConditionValuesForTask(SharedData.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // An empty or missing result leaves any earlier StandardValues in place for the
            // non-fluid types.
            if (standardValues != null && standardValues.Any())
            {
                StandardValues =
                    new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext,
                        standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }

            if (SharedData.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ||
                         SharedData.CbtId ==
                         EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil) ||
                         SharedData.CbtId ==
                         EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.MainGeneratorEngineAnalysis))
            {
                // Fluid-style types always get a fresh collection sorted by FromValue, empty when
                // the service returned nothing, so later code that calls StandardValues.ToList
                // gets a collection rather than null.
                StandardValues =
                    new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext,
                        (standardValues ?? new List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition>()).Select(x => new CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y => y.FromValue));
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                var stats = new List<MeasurementStats>();
                if (StandardValues != null && StandardValues.Any())
                {
                    var standardCount = StandardValues.Count;
                    // Each standard becomes one bar segment: the first and last are a fixed 10
                    // wide, middle ones span to the next FromValue. Example: FromValues 0, 25, 60,
                    // 90 give widths 10, 35, 30, 10 with labels "", "25%", "60%", "90%".
                    for (var i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, "",StandardValues[i].ConditionColor, false, true));
                        }
                        else if (i < standardCount - 1)
                        {
                            // Convert.ToInt32 rounds to the nearest whole number (ties to even)
                            // before subtracting, so fractional thresholds move the segment edges.
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, Convert.ToInt32(StandardValues[i+1].FromValue)-Convert.ToInt32(StandardValues[i].FromValue), 
                                Convert.ToInt32(StandardValues[i].FromValue)+"%",StandardValues[i].ConditionColor, false, true));
                        }
                        else if (i == standardCount - 1)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10,
                                Convert.ToInt32(StandardValues[i].FromValue) + "%", StandardValues[i].ConditionColor, false, true));   
                        }
                    }
                }
                // Old segments are cleared before the new set is applied; the segment whose
                // StatName equals the Maximum condition description is passed as the second
                // argument, or null when none matches.
                StandardThresholdList.Cleanup();
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x=>x.StatName==EnumsHelper.GetDescription(CbmStandardCondition.Maximum)));
            }
        }

        private async Task GetVibrationAnalysisData()
        {
            // Adds to the busy count and replaces any earlier token, so a new load cancels the
            // previous one; RemoveIsBusy in finally pairs with this call even when loading fails.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Awaited first because both following calls read StandardValues: the measurement
                // points take it as thresholds and the history builds its rows from it.
                await GetStandardThresholdValues(cancelToken);
                // Measurement points and history are independent of each other, so they run
                // together.
                await Task.WhenAll(GetVibrationMeasurementPoints(cancelToken),
                GetHistoricalVibrationAnalysisData(cancelToken));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches vibration parameters for the schedule task; the list is built even when the call
        /// was skipped or cancelled, so VibrationParameterValueList exists afterwards.
        /// </summary>
        private async Task GetVibrationMeasurementPoints(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue> parameterList = null;
            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PstId))
                {
                    parameterList =
                        await
                        VMService.DataService.VesselServiceCoreAPI.GetCBMTaskParamByScheduleTask(SharedData.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            CreateVibrationParameterValueList(parameterList);
        }

        private void CreateVibrationParameterValueList(List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue> parameterList)
        {
            // Created only once; frequency starts from SharedData and frequency edits re-evaluate
            // the wizard commands.
            if(VibrationParameterValueList == null)
            {
                VibrationParameterValueList = new VibrationParamterAddEditCollection(NavigationContext, true)
                {
                    Frequency = SharedData?.Frequency,
                    OnFrequencyChange = RaiseCommandChanges
                };
            }
            var groupedList = new List<List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue>>();

            if (parameterList != null && parameterList.Any())
            {
                groupedList = new List<List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterValue>>();
                // Rows are grouped by the pair Section and SectionNumber, compared by value.
                // Example: ten rows for section A/1 and ten for B/2 give two measurement points.
                var sectionList =
                    parameterList.GroupBy(x => new {x.Section, x.SectionNumber});
                foreach (var section in sectionList)
                {
                    groupedList.Add(section.ToList());
                }
                if (groupedList != null && groupedList.Any())
                {
                    foreach (var sectionList1 in groupedList)
                    {
                        // Each point gets its rows, edit mode, the standard entities as thresholds
                        // and the shared frequency; its value change callback rebuilds the graph.
                        VibrationParameterValueList.Add(new VibrationMeasurementPoints(NavigationContext, sectionList1, true,
                            StandardValues?.Select(x => x.Entity).ToList(),
                            SharedData?.Frequency)
                        { ParamterValuesChanged = RaiseParameterValueChanged});
                    }
                }
            }

            // When the work order already has saved CBM values, each of the ten channels is
            // restored by matching CtvId; channels without a saved value keep what the point was
            // built with.
            if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any())
            {
                foreach (var item in VibrationParameterValueList)
                {
                    // With duplicate CtvIds the first saved value wins, since FirstOrDefault is
                    // used after the Any check.
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialDisp.CtvId))
                    {
                        item.AxialDisp.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.AxialDisp.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialAcce.CtvId))
                    {
                        item.AxialAcce.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.AxialAcce.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialVelocity.CtvId))
                    {
                        item.AxialVelocity.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.AxialVelocity.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalDisp.CtvId))
                    {
                        item.HorizontalDisp.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.HorizontalDisp.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalAcce.CtvId))
                    {
                        item.HorizontalAcce.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.HorizontalAcce.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalVelocity.CtvId))
                    {
                        item.HorizontalVelocity.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.HorizontalVelocity.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalDisp.CtvId))
                    {
                        item.VerticalDisp.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.VerticalDisp.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalAcce.CtvId))
                    {
                        item.VerticalAcce.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.VerticalAcce.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalVelocity.CtvId))
                    {
                        item.VerticalVelocity.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.VerticalVelocity.CtvId)
                                .PhcValue;
                    }
                    if (SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.RmsVelocity.CtvId))
                    {
                        item.RmsVelocity.ParameterValue =
                            SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(
                                x => x.CtvId == item.RmsVelocity.CtvId)
                                .PhcValue;
                    }
                    // Recomputes the point's threshold colour once all restored values are in
                    // place.
                    item.SetThresholdColor();
                }
            }
            
        }

        /// <summary>
        /// Writes point readings into Entity.WorkOrderHistoryCBMValues: an existing row with the
        /// same CtvId is updated in place, otherwise a new row is appended, so repeated GoNext
        /// calls do not duplicate rows.
        /// </summary>
        private void SetVibrationAnalysisDataForSave()
        {
            foreach (var item in VibrationParameterValueList)
            {
                // Directional channels are saved only when checked; unchecked ones leave any
                // earlier row untouched.
                if (item.AxialAcce.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialAcce.CtvId))
                    {
                        // On update Convert.ToDecimal turns a missing value into 0, while the
                        // append branch stores the nullable value as it is.
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialAcce.CtvId).PhcValue = Convert.ToDecimal(item.AxialAcce.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.AxialAcce.CtvId,
                            PhcValue = item.AxialAcce.ParameterValue
                        });
                    }                    
                }
                if (item.AxialDisp.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialDisp.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialDisp.CtvId).PhcValue = Convert.ToDecimal(item.AxialDisp.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.AxialDisp.CtvId,
                            PhcValue = item.AxialDisp.ParameterValue
                        });
                    }
                }
                if (item.AxialVelocity.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialVelocity.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialVelocity.CtvId).PhcValue = Convert.ToDecimal(item.AxialVelocity.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.AxialVelocity.CtvId,
                            PhcValue = item.AxialVelocity.ParameterValue
                        });
                    }
                }
                if (item.HorizontalDisp.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalDisp.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalDisp.CtvId).PhcValue = Convert.ToDecimal(item.HorizontalDisp.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.HorizontalDisp.CtvId,
                            PhcValue = item.HorizontalDisp.ParameterValue
                        });
                    }
                }
                if (item.HorizontalAcce.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalAcce.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalAcce.CtvId).PhcValue = Convert.ToDecimal(item.HorizontalAcce.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.HorizontalAcce.CtvId,
                            PhcValue = item.HorizontalAcce.ParameterValue
                        });
                    }
                }
                if (item.HorizontalVelocity.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalVelocity.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalVelocity.CtvId).PhcValue = Convert.ToDecimal(item.HorizontalVelocity.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.HorizontalVelocity.CtvId,
                            PhcValue = item.HorizontalVelocity.ParameterValue
                        });
                    }
                }
                if (item.VerticalDisp.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalDisp.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalDisp.CtvId).PhcValue = Convert.ToDecimal(item.VerticalDisp.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.VerticalDisp.CtvId,
                            PhcValue = item.VerticalDisp.ParameterValue
                        });
                    }
                }
                if (item.VerticalAcce.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalAcce.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalAcce.CtvId).PhcValue = Convert.ToDecimal(item.VerticalAcce.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.VerticalAcce.CtvId,
                            PhcValue = item.VerticalAcce.ParameterValue
                        });
                    }
                }
                if (item.VerticalVelocity.IsParamterChecked)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalVelocity.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalVelocity.CtvId).PhcValue = Convert.ToDecimal(item.VerticalVelocity.ParameterValue);
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.VerticalVelocity.CtvId,
                            PhcValue = item.VerticalVelocity.ParameterValue
                        });
                    }
                }
                // RMS velocity is written for every point, checked or not, since it is the value
                // CanGoNext requires and the condition is derived from.
                if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.RmsVelocity.CtvId))
                {
                    SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.RmsVelocity.CtvId).PhcValue = Convert.ToDecimal(item.RmsVelocity.ParameterValue);
                }
                else
                {
                    SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                    {
                        CtvId = item.RmsVelocity.CtvId,
                        PhcValue = item.RmsVelocity.ParameterValue
                    });
                }
            }
            
        }

        /// <summary>
        /// Rebuilds the current work-done date's bars from the RMS values now entered and
        /// recalculates the graph width.
        /// </summary>
        private void CreateGraphData()
        {
            WorkOrderHistoryForCompareReponseViewModel viewAbleData = null;
            if (ComparisionData == null)
            {
                ComparisionData =
                    new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(NavigationContext);
            }
            else
            {
                // The current date's entry is found by exact DateTime equality between
                // ReportWorkDoneDate and SharedData.WorkDoneDate; without a match a new entry is
                // added below.
                viewAbleData = ComparisionData.FirstOrDefault(x => x.ReportWorkDoneDate == SharedData.WorkDoneDate);
            }

            if (VibrationParameterValueList != null && VibrationParameterValueList.Any())
            {
                var measuredValues = new List<WorkOrderHistoryForCompareReponseViewModel>();
                // Standard entities are passed to each bar, presumably for threshold colouring
                // inside the bar model.
                var thresholdList =
                    _standardValues?.Select(
                        x => x.Entity).ToList();
                foreach (var vibrationMeasurementPoints in VibrationParameterValueList)
                {
                    // Points without an RMS value produce no bar, so the bar count follows the
                    // filled readings.
                    if (vibrationMeasurementPoints.RmsVelocity != null &&
                        vibrationMeasurementPoints.RmsVelocity.ParameterValue.HasValue)
                    {
                        measuredValues.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext, thresholdList)
                        {
                            SectionNumber = vibrationMeasurementPoints.SectionNo,
                            Value = vibrationMeasurementPoints.RmsVelocity.ParameterValue
                        });
                    }
                }
                if (viewAbleData == null)
                {
                    ComparisionData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                    {
                        ReportWorkDoneDate = SharedData.WorkDoneDate,
                        RMSVelocityData = measuredValues
                    });
                }
                else
                {
                    // Replacing the inner list keeps the entry's position in ComparisionData.
                    viewAbleData.RMSVelocityData = measuredValues;
                }
                if(ComparisionData != null)
                {
                    var dataPoints = 0;
                    ComparisionData.ToList()
                        .ForEach(x => dataPoints += x.RMSVelocityData.Count);
                    // Width is reset, not added to: two history dates of four bars plus four
                    // current bars give 140 + 60 × 12 = 860.
                    _graphMinWidth = 140+_barWidth * dataPoints;
                    RaisePropertyChanged(() => GraphMinWidth);
                }
                
            }
        }

        /// <summary>
        /// Requests RMS velocity history for the work order, with PwhId set for the current history
        /// record, and builds one ComparisionData entry per completed date.
        /// </summary>
        private async Task GetHistoricalVibrationAnalysisData(CancellationToken cancelToken)
        {
            var request = new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryForCompareRequest()
            {
                PwoId = SharedData.PwoId,
                PwhId = SharedData.PwhId,
                CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity)
            };
            List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryForCompareReponse> result = null;
            try
            {
                result =
                    await
                    VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHistoryforCompare(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            if (result != null && result.Any())
            {
                // Existing comparison data is replaced only when history came back; otherwise the
                // previous value is kept.
                ComparisionData = new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(NavigationContext);
                var standardValues =
                        _standardValues?.Select(x => x.Entity).ToList();
                // Ordered oldest first, so the graph shows dates left to right in time order; each
                // group holds all sections of one date.
                var groupedData = result.OrderBy(y=> y.CompletedDate).GroupBy(x => x.CompletedDate);
                foreach (var group in groupedData)
                {
                    var historyData = new List<WorkOrderHistoryForCompareReponseViewModel>();
                    foreach (var data in @group)
                    {
                        // Each row becomes a bar model carrying its section, value and date plus
                        // the standards for colouring.
                        var model = new WorkOrderHistoryForCompareReponseViewModel(NavigationContext, standardValues)
                        {
                            SectionNumber = data.SectionNumber,
                            Section = data.Section,
                            Value = data.Value,
                            ReportWorkDoneDate = data.CompletedDate

                        };
                        historyData.Add(model);
                    }
                    ComparisionData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                    {
                        ReportWorkDoneDate = group.Key,
                        RMSVelocityData = historyData
                    });
                }
                if (ComparisionData != null)
                {
                    var dataPoints = 0;
                    ComparisionData.ToList()
                        .ForEach(x => dataPoints += x.RMSVelocityData.Count);
                    // Adds to the current width instead of resetting it: starting at 130 with
                    // three dates of four sections, the width becomes 130 + 60 × 12 = 850.
                    _graphMinWidth += _barWidth*dataPoints;
                    RaisePropertyChanged(() => GraphMinWidth);
                }
            }
        }

        /// <summary>
        /// Maps the highest RMS reading to a standard. Max skips points without a value, and the
        /// empty string is returned when no point has a value or there are no standards.
        /// </summary>
        private string GetConditionId()
        {
            string conditionId = string.Empty;
            if (VibrationParameterValueList!=null && VibrationParameterValueList.Any(x=>x.RmsVelocity != null && x.RmsVelocity.ParameterValue.HasValue))
            {
                var highestValue = Convert.ToDecimal(VibrationParameterValueList.Max(x => x.RmsVelocity.ParameterValue));
                if (StandardValues != null && StandardValues.Any())
                {
                    // Bands are tested in list order with both ends inclusive, so a value equal to
                    // a shared edge takes the earlier band. Example: bands 0–2.8 and 2.8–4.5 put
                    // 2.8 into the first.
                    if (highestValue >= _standardValues[0].FromValue && highestValue <= _standardValues[0].ToValue)
                    {
                        conditionId = _standardValues[0].TcmId;
                    }
                    else if (highestValue >= _standardValues[1].FromValue && highestValue <= _standardValues[1].ToValue)
                    {
                        conditionId = _standardValues[1].TcmId;
                    }
                        else if (highestValue >= _standardValues[2].FromValue && highestValue <= _standardValues[2].ToValue)
                    {
                        conditionId = _standardValues[2].TcmId;
                    }else if (highestValue >= _standardValues[3].FromValue && highestValue <= _standardValues[3].ToValue)
                    {
                        conditionId = _standardValues[3].TcmId;
                    }
                    else
                    {
                        // A value outside the first four bands, above them or in a gap between
                        // them, takes the fourth band's id.
                        conditionId = _standardValues[3].TcmId;
                    }
                }
            }
            return conditionId;
        }

        private async Task GetThermographicsAnalysisData()
        {
            // Same busy and token handling as the vibration loader; both fetches here catch their
            // own cancellation.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Conditions and history do not depend on each other, so both run together.
                await Task.WhenAll(GetCbmTaskConditions(cancelToken),
                    GetHistoricalThermographicAnalysisData(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Unlike the other loaders, standards here are fetched by the analysis type (CbtId) and
        /// not by schedule task.
        /// </summary>
        private async Task GetCbmTaskConditions(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition> standardValues = null;
            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.CbtId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditions(SharedData.CbtId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (standardValues != null && standardValues.Any())
            {
                // Selecting a standard re-evaluates wizard commands, since CanGoNext for
                // thermographic readings needs a selection.
                StandardValues =
                    new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext,
                        standardValues.Select(
                            x => new CBMTaskConditionViewModel(x, NavigationContext) { OnSelected = RaiseCommandChanges }));
                // A condition saved earlier (TcmId) is preselected, so an edited report reopens
                // with its chosen condition.
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.TcmId))
                {
                    var standard =
                        StandardValues.FirstOrDefault(x => x.TcmId == SharedData.TcmId);
                    if (standard != null)
                    {
                        standard.IsSelected = true;
                    }
                }
            }
            else
            {
                // With no standards an empty collection is used, so CanGoNext sees no selection
                // instead of a null list.
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext);
            }
        }

        private async Task GetHistoricalThermographicAnalysisData(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.ThermographicHistoricalData>
                result = null;
            try
            {
                // History is requested only when the work order id is present; PwhId is passed
                // along with it.
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PwoId))
                {
                    var request = new GetThermographicHistoricalDataRequest
                    {
                        PwoId = SharedData.PwoId,
                        PwhId = SharedData.PwhId
                    };

                    result =
                        await VMService.DataService.VesselServiceCoreAPI.GetThermographicHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (result != null && result.Any())
            {
                // Left unchanged when the service returned nothing or the call was cancelled.
                ThermographicHistoricalData =
                    new SpecialisedObservableCollection<ThermographicHistoricalDataViewModel>(NavigationContext,
                        result.Select(x => new ThermographicHistoricalDataViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Renumbers the images 0, 1, 2… in their current order before opening the viewer, and
        /// marks the selected image so the viewer can start on it.
        /// </summary>
        private void NavigateImageViewer()
        {
            if (SharedData != null && SharedData.ImageAttachments != null)
            {
                var index = 0;
                SharedData.ImageAttachments.ToList().ForEach(x => x.Index = index++);
                if (SharedData.ImageAttachments.SelectedItem != null)
                {
                    SharedData.ImageAttachments.SelectedItem.IsSelected = true;
                }
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageViewer(NavigationContext, SharedData.ImageAttachments, false);
            }
        }

        private async Task GetFluidAnalysisData()
        {
            // Same busy and token handling as the other loaders; cancellation is caught inside
            // each fetch.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The three fetches run one after another: standards feed the parameter list
                // constructor and colours, and historical readings need ParametersList to exist.
                await GetStandardThresholdValues(cancelToken);
                await GetFluidAnalysisParameters(cancelToken);
                await GetFluidAnalysisHistoricalReadings(cancelToken);
            }          
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.PlannedMaintenance.FluidAnalysisDetails result = null;
            try
            {
                // With an existing history record the saved parameter details are loaded;
                // otherwise the schedule task's defaults are loaded.
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PstId))
                {
                    if (!string.IsNullOrWhiteSpace(SharedData.PwhId))
                    {
                        result =
                            await VMService.DataService.VesselServiceCoreAPI.GetCbmHistoryParameterDetails(
                                new GetCbmHistoryParameterDetailsRequest()
                                {
                                    WorkOrderhistoryId = SharedData.PwhId,
                                    ScheduleTaskId = SharedData.PstId
                                }, cancelToken);
                    }
                    else
                    {
                        result =
                            await
                                VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisDetails(SharedData.PstId,
                                    cancelToken);
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            if (result != null)
            {
                // The details keep grade, component, source and template ids that GoNext copies to
                // SharedData.
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(result, NavigationContext);
                if (result.Parameters != null && result.Parameters.Any())
                {
                    // StandardValues is non-null here because the threshold loader always assigns
                    // it for fluid-style types before this runs.
                    ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, true, StandardValues.ToList())
                    {
                        ValuesChanged = RaiseCommandChanges
                    };
                    ParametersList.AddRange(
                        result.Parameters.Select(x => new CBMTaskParameterValueViewModel(x, NavigationContext)));
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any())
                    {
                        foreach (var item in ParametersList)
                        {
                            // Restores saved readings by CtvId and colours them with the same
                            // rules used for historical readings; parameters without a saved value
                            // keep the value from the service.
                            var history = SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.CtvId);
                            var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                            if (history != null && history.PhcValue.HasValue)
                            {
                                parameter.CurrentReading = history.PhcValue;
                                parameter.ConditionColor = SetColorForHistoricalReading(parameter, history.PhcValue);
                            }
                            // Read-only state is applied only in this branch, that is only when
                            // saved values exist.
                            parameter.SetReadingReadOnly(SharedData.IsInEditMode);
                        }
                    }
                }
            }

            // Without parameters an empty list is created with this step's ID, so CanGoNext and
            // GoNext get a collection.
            if(ParametersList == null)
            {
                ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, ID)
                {
                    ValuesChanged = RaiseCommandChanges
                };
            }
        }

        /// <summary>
        /// Fills the last and second-last historical readings of each parameter from the fluid
        /// history of the work order.
        /// </summary>
        private async Task GetFluidAnalysisHistoricalReadings(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryForCompareReponse>
                result = null;
            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PwoId))
                {
                    var request =
                        new GetFluidAnalysisHistoricalDataRequest
                        {
                            WorkOrderId = SharedData.PwoId,
                            WorkOrderHistoryId = SharedData.PwhId
                        };

                    result =
                        await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (result != null && result.Any() && ParametersList != null && ParametersList.Any())
            {
                // Ordered newest first, so group 0 is the most recent date and group 1 the one
                // before; older dates are not shown. Example: three dates give readings from the
                // newest two.
                var groupedData = result.OrderByDescending(y => y.CompletedDate).GroupBy(x => x.CompletedDate);
                SharedData.LastHistoricalReadingDate = groupedData.ElementAt(0).Key;
                SharedData.HasLastHistoricalReading = true;
                foreach (var item in groupedData.ElementAt(0))
                {
                    // History rows whose CtvId has no current parameter are skipped.
                    var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                    if (parameter == null)
                    {
                        continue;
                    }
                    parameter.LastHistoricalReading = item.Value;
                    parameter.LastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                }
                // The second-last columns are filled only when at least two dates exist; otherwise
                // its flag stays as it was.
                if (groupedData.Count() > 1)
                {
                    SharedData.SecondLastHistoricalReadingDate = groupedData.ElementAt(1).Key;
                    SharedData.HasSecondLastHistoricalReading = true;
                    foreach (var item in groupedData.ElementAt(1))
                    {
                        var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                        if (parameter == null)
                        {
                            continue;
                        }
                        parameter.SecondLastHistoricalReading = item.Value;
                        parameter.SecondLastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Same update-or-append rule as the vibration save, keyed by CtvId; null items are
        /// skipped, and new rows also carry name, unit and range so the row stands on its own.
        /// </summary>
        private void SetFluidAnalysisDataForSave()
        {
            foreach (var item in ParametersList)
            {
                if(item !=null)
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderHistoryCBMValues != null && SharedData.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.CtvId))
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.CtvId).PhcValue = item.CurrentReading;
                    }
                    else
                    {
                        SharedData.Entity.WorkOrderHistoryCBMValues.Add(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHistoryCBMValue()
                        {
                            CtvId = item.CtvId,
                            PhcValue = item.CurrentReading,
                            ParameterName = item.ParameterName,
                            PhcUnit = item.ParameterUnit,
                            MinimumValue = item.MinimumRange,
                            MaximumValue = item.MaximumRange
                        });
                    }
            }
        }

        /// <summary>
        /// Returns the colour of the standard that a reading falls in, using the parameter's
        /// minimum, maximum or both as reference; null when there are no standards, no value, no
        /// range, or no band matches.
        /// </summary>
        private string SetColorForHistoricalReading(CBMTaskParameterValueViewModel item, decimal? value)
        {
            // Standards express FromValue and ToValue as percentages of this 100.
            const int maxColorSortOrder = 100;
            if (_standardValues != null && _standardValues.Any() && value.HasValue)
            {
                if (item.MaximumRange != null && item.MinimumRange != null)
                {
                    // With both limits, a reading outside them is Unacceptable; the colour is null
                    // when no standard has that exact description.
                    var minmaxdiff = Convert.ToDecimal(item.MaximumRange - item.MinimumRange);
                    var unacceptableCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable");
                    if (value < item.MinimumRange || value > item.MaximumRange)
                    {
                        return unacceptableCondition?.ConditionColor;
                    }
                    foreach (var standardItem in _standardValues)
                    {
                        // Each band maps to two windows, one up from the minimum and one mirrored
                        // down from the maximum. Example: min 0, max 100, band 80–100 gives [0,
                        // 20) and (80, 100], so readings 10 and 90 take this colour.
                        var start = Convert.ToDecimal(item.MinimumRange) + minmaxdiff * (maxColorSortOrder - Convert.ToDecimal(standardItem.ToValue)) / 100;
                        var end = Convert.ToDecimal(item.MinimumRange) + minmaxdiff * (maxColorSortOrder - Convert.ToDecimal(standardItem.FromValue)) / 100;
                        var start1 = Convert.ToDecimal(item.MaximumRange) - minmaxdiff * (maxColorSortOrder - Convert.ToDecimal(standardItem.FromValue)) / 100;
                        var end1 = Convert.ToDecimal(item.MaximumRange) - minmaxdiff * (maxColorSortOrder - Convert.ToDecimal(standardItem.ToValue)) / 100;
                        if ((value >= start && value < end) || (value > start1 && value <= end1))
                        {
                            return standardItem.ConditionColor;
                        }
                    }
                }
                else if (item.MinimumRange != null)
                {
                    // With a zero minimum and a zero reading no percentage can be formed. The
                    // Unsatisfactory sort order is written onto the item, and its colour is
                    // returned.
                    if (item.MinimumRange == 0 && value == 0)
                    {
                        var unSatisfactoryCondition = _standardValues.FirstOrDefault(x=>x.TcmDescription =="Unsatisfactory");
                        item.SortOrder = unSatisfactoryCondition.SortOrder;
                        return unSatisfactoryCondition.ConditionColor;
                    }
                    else
                    {
                        // Percent above the minimum: min 50 and reading 60 give (10 / 50) × 100 =
                        // 20; with a zero minimum the raw reading is used as the percent.
                        var percent = item.MinimumRange != 0
                                          ? ((value - item.MinimumRange)/item.MinimumRange)*maxColorSortOrder
                                          : value;
                        // Good wins for any percent at or above its FromValue; otherwise the first
                        // band with FromValue ≤ percent < ToValue gives the colour.
                        var goodCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                        if (percent != null && goodCondition != null && percent >= goodCondition.FromValue)
                        {
                            return goodCondition.ConditionColor;
                        }
                        foreach (var standardItem in _standardValues)
                        {
                            if (percent >= standardItem.FromValue &&
                                percent < standardItem.ToValue)
                            {
                                return standardItem.ConditionColor;
                            }
                        }
                    }
                }
                else if (item.MaximumRange != null)
                {
                    // Zero maximum with zero reading: same write of the Unsatisfactory sort order
                    // as the minimum-only case, with its colour returned.
                    if (item.MaximumRange == 0 && value == 0)
                    {
                        var unSatisfactoryCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                        item.SortOrder = unSatisfactoryCondition.SortOrder;
                        return unSatisfactoryCondition.ConditionColor;
                    }
                    else
                    {
                        decimal? percentageOfPoints;
                        if (item.MaximumRange != 0)
                        {
                            // Percent of the maximum: max 40 and reading 30 give 75; with a zero
                            // maximum it is 100 plus the reading, so 5 gives 105.
                            percentageOfPoints = (value / item.MaximumRange) * maxColorSortOrder;
                        }
                        else
                        {
                            percentageOfPoints = maxColorSortOrder + value;
                        }
                        var goodCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                        // Good wins for any percent at or below its ToValue; otherwise the first
                        // band with FromValue < percent ≤ ToValue is used, the reverse of the
                        // minimum-only edges.
                        if (percentageOfPoints != null && goodCondition != null && percentageOfPoints <= goodCondition.ToValue)
                        {
                            return goodCondition.ConditionColor;
                        }
                        foreach (var standardItem in _standardValues)
                        {
                            if (percentageOfPoints > standardItem.FromValue &&
                                percentageOfPoints <= standardItem.ToValue)
                            {
                                return standardItem.ConditionColor;
                            }
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Releases child view models and collections and drops both commands and the callback,
        /// then calls the base last so its own cleanup runs after this step's state is gone.
        /// </summary>
        public override void Cleanup()
        {
            if (ParamterValuesChanged != null)
            {
                ParamterValuesChanged = null;
            }
            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }
            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }
            if (VibrationParameterValueList != null)
            {
                VibrationParameterValueList.Cleanup();
                VibrationParameterValueList = null;
            }
            if (StandardValues != null)
            {
                // Items are cleaned before the collection is cleared, since clearing first would
                // lose the references needed to clean them.
                StandardValues.CleanupItems();
                StandardValues.Clear();
                StandardValues.Cleanup();
                StandardValues = null;
            }
            if (ComparisionData != null)
            {
                ComparisionData.CleanupItems();
                ComparisionData.Clear();
                ComparisionData.Cleanup();
                ComparisionData = null;
            }
            if (CBMAttachments != null)
            {
                CBMAttachments.Cleanup();
                CBMAttachments = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_navigateImageViewerCommand != null)
            {
                _navigateImageViewerCommand = null;
            }
            if (ThermographicHistoricalData != null)
            {
                ThermographicHistoricalData.Reset();
                ThermographicHistoricalData.Cleanup();
                ThermographicHistoricalData = null;
            }
            if (ParametersList != null)
            {
                ParametersList.Cleanup();
                ParametersList = null;
            }
            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }
            base.Cleanup();
        }
    }
}
