/*
 * Loads and presents the vibration readings of one condition-based maintenance work order, and
 * builds a bar graph that compares its RMS velocity values with earlier completions. The main
 * constructor starts GetVibrationAnalysisData without awaiting it. That method loads the standard
 * condition bands first, because the measurement rows and graph points need them. It then runs
 * four loaders in parallel: images, measurement points, history and triggered jobs. Measurement
 * points are grouped into rows, filled from the work order's saved values, and turned into a graph
 * entry for the current work-done date. History adds one graph entry per earlier completion date,
 * and GraphMinWidth grows with the total number of bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CBMJobs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.Threading;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using AttachmentCollectionViewModel = EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments.AttachmentCollectionViewModel;
using VibrationAnalysisParameters = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.VibrationAnalysisParameters;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CBMJobs
{
    public class VibrationReadingTabViewModel : BaseViewModel
    {
        /// <summary>
        /// Starting width of the comparison graph. GetVibrationAnalysisData adds one bar width per
        /// plotted point to it.
        /// </summary>
        private double _graphMinWidth = 140.0;
        /// <summary>
        /// Width given to each bar when the graph's minimum width is worked out.
        /// </summary>
        private double _barWidth = 50.0;


        #region Bindable Properties

        /// <summary>
        /// Vessel passed in by the caller. It is handed to every triggered-job row and cleared in
        /// Cleanup.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private ReportWorkOrderViewModel _workOrderDetail;
        /// <summary>
        /// Work order being shown. Its PstId, PwoId and PwhId select what every loader fetches, and
        /// its saved CBM values fill in the reading rows.
        /// </summary>
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }


        private VibrationParamterAddEditCollection _vibrationParameterValueList;
        /// <summary>
        /// One row per measurement section, built by CreateVibrationParameterValueList from the
        /// schedule task's CBM parameters.
        /// </summary>
        public VibrationParamterAddEditCollection VibrationParameterValueList
        {
            get { return _vibrationParameterValueList; }
            set
            {
                Set(() => VibrationParameterValueList, ref _vibrationParameterValueList, value);
            }
        }

        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        /// <summary>
        /// Condition bands for the schedule task. The measurement rows and the graph points get
        /// their entities, so this must be loaded before either is built.
        /// </summary>
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get { return _standardValues; }
            set
            {
                Set(() => StandardValues, ref _standardValues, value);
            }
        }

        BaseStackMeasurementCollection _standardThresholdList;
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get { return _standardThresholdList; }
            set
            {
                Set(() => StandardThresholdList, ref _standardThresholdList, value);
            }
        }

        private SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel> _comparisonData;

        /// <summary>
        /// Graph series: one entry per work-done date, and each entry's RMSVelocityData holds one
        /// point per section. The current work order's entry comes from CreateGraphData and earlier
        /// ones from GetHistoricalVibrationAnalysisData.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel> ComparisonData
        {
            get { return _comparisonData; }
            set { Set(() => ComparisonData, ref _comparisonData, value); }
        }

        private SpecialisedObservableCollection< JobsToTriggerViewModel> _jobsList;
        /// <summary>
        /// Jobs that this work order triggers. Every load replaces it with a new collection, which
        /// is empty when nothing was returned or the call was cancelled.
        /// </summary>
        public SpecialisedObservableCollection<JobsToTriggerViewModel> JobsList
        {
            get
            {
                return _jobsList;
            }
            set
            {
                Set(() => JobsList, ref _jobsList, value);
            }
        }

        private AttachmentCollectionViewModel _componentImageItems;
        /// <summary>
        /// Attachments of the schedule task shown as component images. It stays null when the task
        /// has no documents of the schedule-task type.
        /// </summary>
        public AttachmentCollectionViewModel ComponentImageItems
        {
            get
            {
                return _componentImageItems;
            }
            set
            {
                Set(() => ComponentImageItems, ref _componentImageItems, value);
            }
        }

        /// <summary>
        /// Read-only. Whenever GetVibrationAnalysisData changes it, a property change is raised so
        /// the view can widen the graph.
        /// </summary>
        public double GraphMinWidth
        {
            get { return _graphMinWidth; }
        }

        public double BarWidth
        {
            // The getter writes 50.0 back into the backing field before returning it, so the value
            // read here is always 50.
            get { return _barWidth = 50.0; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Design-time constructor. It fills the view model with sample data only when
        /// IsInDesignMode is true; at run time it leaves everything null. It never calls
        /// GetVibrationAnalysisData, so GraphMinWidth stays at its starting 140 here.
        /// </summary>
        public VibrationReadingTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Sample values 1, 3 and 2, used as decimal bar values in the design-time graph data
            // below.
            int cnt = 1, col = 3, end = 2;
            if (IsInDesignMode)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(new ReportWorkOrder()
                {
                    JobName= "Check Length and Remarks",
                    ComponentName="Main Engine",
                    DueDate=DateTime.Now,
                    DueInterval=6,
                    DueDateIntervalType="Months",
                    Remark="3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                    CommentForReason = "Test\nDry dock",
                    WorkDoneDate = DateTime.Now,
                    AfterConditionId ="E",
                    BeforeConditionId="G",
                    SymptomId="V",
                    ReasonId="D",
                    JobType="Adjust",
                    ApproverRank="Chief Engineer",
                    OfficeApprovalRequired=true,
                    WorkOrderRanks = new List<WorkOrderRank>()
                    {
                        new WorkOrderRank()
                        {
                             RankDescription="1st Engineer",ManHours=10
                        }
                    }
                }, NavigationContext);

                // Two sample dates with five sections each give the designer a grouped bar graph
                // to draw.
                ComparisonData = new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(NavigationContext);
                ComparisonData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                {
                    ReportWorkDoneDate = new DateTime(2017, 8, 23) ,
                    RMSVelocityData = new List<WorkOrderHistoryForCompareReponseViewModel>()
                    {
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="no1",SectionDescription="test1",Value=cnt},
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="no2",SectionDescription="test2",Value=col},
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="no3",SectionDescription="test3",Value=0.3M},
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="no4",SectionDescription="test4",Value=1.3M},
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="n5",SectionDescription="test5",Value=4.3M}
                    }
                });
                ComparisonData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                {
                    ReportWorkDoneDate = new DateTime(2017, 9, 23),
                    RMSVelocityData = new List<WorkOrderHistoryForCompareReponseViewModel>()
                    {
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="no1",SectionDescription="test1",Value=0.9M},
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="no2",SectionDescription="test2",Value=end},
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="no3",SectionDescription="test3",Value=3.3M},
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="no4",SectionDescription="test4",Value=2.3M},
                        new WorkOrderHistoryForCompareReponseViewModel(NavigationContext){SectionNumber="n5",SectionDescription="test5",Value=7.3M}
                    }
                });

                // Built without a navigation context, unlike the other design-time collections.
                JobsList = new SpecialisedObservableCollection<JobsToTriggerViewModel>();
                JobsList.Add(new JobsToTriggerViewModel(new JobsToTrigger()
                {
                    ConditionColor = "#000000",
                    ConditionDescription = "Unsatisfactory",
                    JobClassShortCode = "CBM",
                    JobName = "Thermographic",
                    IntervalName = "M",
                    IntervalValue = 3
                },EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                // One sample condition band, from 0 to 1.1, so threshold-related bindings have
                // data at design time.
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, new List<CBMTaskConditionViewModel>() {
                    new CBMTaskConditionViewModel(new CBMTaskCondition()
                    {
                        TcmDescription="Good",FromValue=0,ToValue=1.1M,ConditionColor=""
                    },NavigationContext)
                });
                
            }
        }

        /// <summary>
        /// Run-time constructor. It keeps the work order and vessel, then starts loading. It
        /// returns before any data arrives, and the bound properties fill in later through property
        /// change notifications.
        /// </summary>
        public VibrationReadingTabViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel) : base(context)
        {
            WorkOrderDetail = workOrderDetail;
            _selectedVessel = selectedVessel;
#pragma warning disable 4014
            GetVibrationAnalysisData();
#pragma warning restore 4014
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Runs every loader with one shared cancellation token and keeps the busy indicator raised
        /// while they run. RemoveIsBusy sits in finally, so the indicator drops even if a loader
        /// throws. A loader exception other than a cancellation skips the graph-width update and
        /// leaves this task faulted.
        /// </summary>
        private async Task GetVibrationAnalysisData()
        {
            AddIsBusy();
            // Releases any token created earlier before making the new one that all the loaders
            // below receive.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Awaited on its own first. CreateVibrationParameterValueList, CreateGraphData and
                // the history loader all read StandardValues, and this call always assigns it
                // whenever it completes without throwing.
                await GetStandardThresholdValues(cancelToken);
                // These four have no ordering between them. The measurement-point loader and the
                // history loader both add entries to ComparisonData, so the order of entries
                // depends on which finishes first.
                await Task.WhenAll(new Task[] {
                    GetComponentImageAndAttachments(cancelToken),
                    GetVibrationMeasurementPoints(cancelToken),                    
                    GetHistoricalVibrationAnalysisData(cancelToken),
                    GetTriggeredWorkOrderDetail(cancelToken)
                });
                
            }
            finally
            {
                RemoveIsBusy();
            }
            // Widens the graph by one bar per plotted point. Example: two dates with five sections
            // each give 10 points, so the width becomes 140 + 50 × 10 = 640.
            if (ComparisonData != null)
            {
                int dataPoints = 0;
                ComparisonData.ToList().ForEach(x => dataPoints += x.RMSVelocityData.Count);
                _graphMinWidth = _graphMinWidth + (_barWidth * dataPoints);
                RaisePropertyChanged(() => GraphMinWidth);
            }

        }

        /// <summary>
        /// Fetches the jobs triggered by this work history and order. It calls the service only
        /// when both PwhId and PwoId are present. A cancellation is swallowed, which leaves jobs
        /// null and results in an empty JobsList.
        /// </summary>
        private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
        {
            List<JobsToTrigger> jobs = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                {
                    jobs = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(WorkOrderDetail.PwhId, WorkOrderDetail.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException e) { }
            if (jobs != null && jobs.Any())
            {
                // Each row gets the selected vessel, set through the initializer after the row is
                // constructed.
                JobsList = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext, jobs.Select(x => new JobsToTriggerViewModel(x, NavigationContext) { SelectedVessel = _selectedVessel }));
            }
            else { JobsList = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext); }
        }

        /// <summary>
        /// Loads the schedule task's documents and keeps only those whose MlaId matches the
        /// schedule-task document type. Each kept document becomes a cloud document entity for the
        /// attachment view. When nothing matches, or the call is cancelled, ComponentImageItems is
        /// left unchanged.
        /// </summary>
        private async Task GetComponentImageAndAttachments(CancellationToken cancelToken)
        {
            List<ScheduleTaskDocument> documents = null;
            try
            {
                if (WorkOrderDetail != null && WorkOrderDetail.PstId != null)
                {
                    documents = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskDocuments(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException e) { }
            if (documents != null && documents.Any(x => x.MlaId == EnumsHelper.GetKeyValue(ScheduleTaskDocumentType.ScheduleTask)))
            {
                var items = new EntityCollection<CloudDocumentEntity>();
                // The description is the title without its extension. The creation date falls back
                // to the current time when the document has none. The sequence is fixed at 1.
                items.AddRange(documents.Where(x => x.MlaId == EnumsHelper.GetKeyValue(ScheduleTaskDocumentType.ScheduleTask)).Select(x =>{ var c =new CloudDocumentEntity()
                    {
                        EttId = x.EttId,
                        EttDesc = System.IO.Path.GetFileNameWithoutExtension(x.Title),
                        FkMatchedId = x.StdId,
                        EttFileName = x.Title,
                        EttCreatedOn = x.CreatedOn ?? DateTime.Now,
                        EttSequence = 1,
                        IsFileSync = x.TransferToOffice

                    }; return c; }));
                                             
                // Goes over every returned document, including those filtered out above, and adds
                // its thumbnail id to the entity with the same EttId. Rows that share an EttId all
                // add their thumbnails to the first matching entity.
                foreach (var document in documents)
                {
                    var selectedDocument = items.FirstOrDefault((x => x.EttId == document.EttId));
                    if(selectedDocument!=null)
                    {
                        selectedDocument.Thumbnails.Add(new ThumbnailEntity { ThbId = document.ThbId });
                    }
                }
                ComponentImageItems = new AttachmentCollectionViewModel(NavigationContext,items.ToList(),DocumentCategory.CBMCondition);
            }
        }

        /// <summary>
        /// Loads the condition bands for the schedule task. It always leaves StandardValues
        /// non-null: filled from the result, or empty when there is no PstId, no data, or a
        /// cancellation.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            List<CBMTaskCondition> standardValues = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException e) { }
            if (standardValues != null && standardValues.Any())
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            else { StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext); }
        }

        /// <summary>
        /// Fetches the CBM parameters of the schedule task and hands them, possibly null, to
        /// CreateVibrationParameterValueList. That method still creates the row collection when the
        /// fetch returns nothing.
        /// </summary>
        private async Task GetVibrationMeasurementPoints(CancellationToken cancelToken)
        {
            List<CBMTaskParameterValue> result = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetCBMTaskParamByScheduleTask(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException e) { }
            CreateVibrationParameterValueList(result);
        }

        /// <summary>
        /// Builds the reading rows from the parameter list and copies in the values already saved
        /// on the work order. It then colours each row against the standard bands and builds the
        /// current graph entry. Rows are added to an existing collection rather than replacing it.
        /// </summary>
        private void CreateVibrationParameterValueList(List<CBMTaskParameterValue> parameterList)
        {
            // The collection is created only once, and at that point it takes the work order's
            // Frequency.
            if (VibrationParameterValueList == null)
            {
                VibrationParameterValueList = new VibrationParamterAddEditCollection(NavigationContext,false);
                if (WorkOrderDetail != null)
                {
                    VibrationParameterValueList.Frequency = WorkOrderDetail.Frequency;
                }
            }
            List<List<CBMTaskParameterValue>> groupedList = new List<List<CBMTaskParameterValue>>();

            if (parameterList != null && parameterList.Any())
            {
                groupedList = new List<List<CBMTaskParameterValue>>();
                // One row per distinct Section and SectionNumber pair. Example: parameters for
                // (A,1), (A,1) and (B,2) give two groups, and so two rows.
                var _tempList = parameterList.GroupBy(x => new { x.Section, x.SectionNumber });

                foreach (var group in _tempList)
                {
                    groupedList.Add(group.ToList());
                }
                if (groupedList != null && groupedList.Any())
                {
                    // Each row receives the condition entities so it can judge its values against
                    // the bands. StandardValues is already set because its loader was awaited
                    // first.
                    groupedList.ForEach(group => VibrationParameterValueList.Add(new VibrationMeasurementPoints(NavigationContext, group, false, StandardValues.Select(x=>x.Entity).ToList())));
                }
            }
            // The saved values are applied, and the graph entry is built, only when the work order
            // carries saved CBM values. Without them the current date gets no graph entry.
            if (WorkOrderDetail != null && WorkOrderDetail.Entity != null && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues != null && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any())
            {
                // For each of the ten parameter slots of a row (displacement, acceleration and
                // velocity on three axes, plus RMS velocity), a slot with a CtvId takes PhcValue
                // from the first saved value that has the same CtvId. Slots with no match keep
                // their current value.
                foreach (var item in VibrationParameterValueList)
                {
                    if (item.AxialDisp != null && !string.IsNullOrWhiteSpace(item.AxialDisp.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialDisp.CtvId))
                    {
                        item.AxialDisp.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialDisp.CtvId).PhcValue;
                    }
                    if (item.AxialAcce != null && !string.IsNullOrWhiteSpace(item.AxialAcce.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialAcce.CtvId))
                    {
                        item.AxialAcce.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialAcce.CtvId).PhcValue;
                    }
                    if (item.AxialVelocity != null && !string.IsNullOrWhiteSpace(item.AxialVelocity.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialVelocity.CtvId))
                    {
                        item.AxialVelocity.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialVelocity.CtvId).PhcValue;
                    }
                    if (item.HorizontalDisp != null && !string.IsNullOrWhiteSpace(item.HorizontalDisp.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalDisp.CtvId))
                    {
                        item.HorizontalDisp.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalDisp.CtvId).PhcValue;
                    }
                    if (item.HorizontalAcce != null && !string.IsNullOrWhiteSpace(item.HorizontalAcce.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalAcce.CtvId))
                    {
                        item.HorizontalAcce.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalAcce.CtvId).PhcValue;
                    }
                    if (item.HorizontalVelocity != null && !string.IsNullOrWhiteSpace(item.HorizontalVelocity.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalVelocity.CtvId))
                    {
                        item.HorizontalVelocity.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalVelocity.CtvId).PhcValue;
                    }
                    if (item.VerticalDisp != null && !string.IsNullOrWhiteSpace(item.VerticalDisp.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalDisp.CtvId))
                    {
                        item.VerticalDisp.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalDisp.CtvId).PhcValue;
                    }
                    if (item.VerticalAcce != null && !string.IsNullOrWhiteSpace(item.VerticalAcce.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalAcce.CtvId))
                    {
                        item.VerticalAcce.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalAcce.CtvId).PhcValue;
                    }
                    if (item.VerticalVelocity != null && !string.IsNullOrWhiteSpace(item.VerticalVelocity.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalVelocity.CtvId))
                    {
                        item.VerticalVelocity.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalVelocity.CtvId).PhcValue;
                    }
                    if (item.RmsVelocity != null && !string.IsNullOrWhiteSpace(item.RmsVelocity.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.RmsVelocity.CtvId))
                    {
                        item.RmsVelocity.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.RmsVelocity.CtvId).PhcValue;
                    }
                    // Recolours the row now that its values may have changed.
                    item.SetThresholdColor();
                }
                CreateGraphData();
            }

            }

        /// <summary>
        /// Builds the current work order's graph entry from the rows' RMS velocity values. Rows
        /// with no RMS velocity value are skipped. If ComparisonData already holds an entry with
        /// the same work-done date, that entry's points are replaced; otherwise a new entry is
        /// added.
        /// </summary>
        private void CreateGraphData()
        {
            WorkOrderHistoryForCompareReponseViewModel currentWorkOrderGraphData = null;
            if (ComparisonData == null)
            {
                ComparisonData = new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(NavigationContext);
            }
            else
            {
                // Matching is by exact date value. A history entry whose completion date equals
                // WorkDoneDate is therefore overwritten instead of being shown twice.
                currentWorkOrderGraphData = ComparisonData.FirstOrDefault(x => x.ReportWorkDoneDate == WorkOrderDetail.WorkDoneDate);
            }
            
            // With no rows, nothing is added, even though ComparisonData may just have been
            // created empty.
            if (VibrationParameterValueList != null && VibrationParameterValueList.Any())
            {
                var RmsVelocityData = new List<WorkOrderHistoryForCompareReponseViewModel>();
                var standardValueEntities = _standardValues.Select(x => x.Entity).ToList();
                foreach (var x in VibrationParameterValueList)
                {
                    if (x.RmsVelocity != null && x.RmsVelocity.ParameterValue.HasValue)
                    {
                        RmsVelocityData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext, standardValueEntities)
                        {
                            SectionNumber = x.SectionNo,
                            Value = x.RmsVelocity.ParameterValue
                        });
                    }
                }
                if (currentWorkOrderGraphData == null)
                {
                    ComparisonData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                    {
                        ReportWorkDoneDate = this.WorkOrderDetail.WorkDoneDate,
                        RMSVelocityData = RmsVelocityData
                    });
                }
                else
                {
                    currentWorkOrderGraphData.RMSVelocityData = RmsVelocityData;
                }
            }

        }

        /// <summary>
        /// Requests earlier completions of this work order for the RMS velocity parameter only. It
        /// calls the service only when the order id, history id and parameter key are all present.
        /// A cancellation leaves the result null and adds nothing.
        /// </summary>
        private async Task GetHistoricalVibrationAnalysisData(CancellationToken cancelToken)
        {
            WorkOrderHistoryForCompareRequest request = new WorkOrderHistoryForCompareRequest();
            request.PwoId = WorkOrderDetail.PwoId;
            request.PwhId = WorkOrderDetail.PwhId;
            request.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.RMSVelocity);
            List<WorkOrderHistoryForCompareReponse> result = null;
            try {
                if (!string.IsNullOrWhiteSpace(request.PwoId)
                && !string.IsNullOrWhiteSpace(request.PwhId)
                && !string.IsNullOrWhiteSpace(request.CjpId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHistoryforCompare(request, cancelToken);
                }
            }
            catch (OperationCanceledException e) { }
            if (result != null && result.Any())
            {
                if (ComparisonData == null)
                {
                    ComparisonData = new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(NavigationContext);
                }
                var standardValues = _standardValues.Select(x => x.Entity).ToList();
                // Sorting before grouping makes the date entries arrive in ascending order.
                // Example: rows dated D2, D1, D2 become one entry for D1, then one entry for D2
                // holding two points.
                var groupedData = result.OrderBy(y => y.CompletedDate).GroupBy(x => x.CompletedDate);
                foreach (var group in groupedData)
                {
                    var historyData = new List<WorkOrderHistoryForCompareReponseViewModel>();
                    foreach (var item in group)
                    {
                        // Each point gets the condition entities, the same as the current work
                        // order's points in CreateGraphData.
                        var data = new WorkOrderHistoryForCompareReponseViewModel(NavigationContext, standardValues)
                        {
                            SectionNumber = item.SectionNumber,
                            Section = item.Section,
                            Value = item.Value,
                            ReportWorkDoneDate=item.CompletedDate
                            
                        };
                        historyData.Add(data);                        
                    }

                    // Entries are appended after whatever ComparisonData already holds, such as
                    // the current work order's entry if that was built first.
                    ComparisonData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                        {
                            ReportWorkDoneDate = group.Key,
                            RMSVelocityData = historyData
                        });

                }
            }
        }
        #endregion
        #region Overridden methods

        /// <summary>
        /// Cleans up each child view model and clears its reference, then lets the base class clean
        /// up last. Clearing through the property setters raises change notifications. The image
        /// collection is cleared through its field, so it raises none.
        /// </summary>
        public override void Cleanup()
        {
            if (VibrationParameterValueList!=null)
            {
                VibrationParameterValueList.Cleanup();
                VibrationParameterValueList = null;
            }
            if (StandardValues !=null)
            {
                StandardValues.Cleanup();
                StandardValues = null;
            }
            if (StandardThresholdList!=null)
            {
                StandardThresholdList.Cleanup();
                StandardThresholdList = null;
            }
            if (WorkOrderDetail!=null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }
            if (ComparisonData!=null)
            {
                ComparisonData.Cleanup();
                ComparisonData = null;
            }
            if (JobsList!=null)
            {
                JobsList.Cleanup();
                JobsList = null;
            }
            
            if (_componentImageItems != null)
            {
                _componentImageItems.Cleanup();
                _componentImageItems = null;
            }
            if(_selectedVessel!=null)
            {
                _selectedVessel = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
