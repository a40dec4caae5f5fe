/*
 * Drives a read-only screen for one completed condition-based vibration work order, loading its
 * thresholds, measurement points, history, triggered jobs, component images and vessel settings.
 * The runtime constructor stores the work order and vessel, derives crew man-hours, then starts
 * GetVibrationAnalysisData. That method loads the threshold conditions first and then runs the
 * other loaders side by side under one shared cancellation token. The measurement and history
 * loaders both write into ComparisonData, which feeds a per-date RMS velocity chart whose minimum
 * width grows with the number of bars. Two commands open reschedule history and the HSE
 * assessment, and Cleanup releases every owned collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using AttachmentCollectionViewModel = EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments.AttachmentCollectionViewModel;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using VibrationAnalysisParameters = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Holds bindable state for the vibration history view; most collections are replaced whole
    /// rather than edited, so the view sees a fresh instance after each load.
    /// </summary>
    public class VibrationHistoryViewModel : BaseViewModel
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Designer-only constructor: it fills the bindable properties with fixed sample values
        /// only when IsInDesignMode is true, and it never calls the service loaders.
        /// </summary>
        public VibrationHistoryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // Sample work order with a single rank line, so the rank grid and the man-hour
                // total have something to show.
                WorkOrderDetail = new ReportWorkOrderViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ReportWorkOrder()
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
                    OfficeApprovalRequired = true,
                    WorkOrderRanks = new List<WorkOrderRank>
                {
                    new WorkOrderRank()
                    {
                        RankDescription = "1st Engineer",
                        ManHours = 10
                    }
                }

                }, NavigationContext);

                // Two sample dates with the same five sections each, giving ten bars for the chart
                // preview.
                ComparisonData = new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(NavigationContext);

                ComparisonData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                {
                    ReportWorkDoneDate = new DateTime(2017, 8, 23),
                    RMSVelocityData = new List<WorkOrderHistoryForCompareReponseViewModel>()
                  {
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "no1",
                           SectionDescription = "test1",
                           Value = 1
                       },
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "no2",
                           SectionDescription = "test2",
                           Value = 3
                       },
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "no3",
                           SectionDescription = "test3",
                           Value = 0.3m
                       },
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "no4",
                           SectionDescription = "test4",
                           Value = 1.3m
                       },
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "n5",
                           SectionDescription = "test5",
                           Value = 4.3m
                       }
                   }

                });

                ComparisonData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                {
                    ReportWorkDoneDate = new DateTime(2017, 9, 23),
                    RMSVelocityData = new List<WorkOrderHistoryForCompareReponseViewModel>()
                  {
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "no1",
                           SectionDescription = "test1",
                           Value = 0.9m
                       },
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "no2",
                           SectionDescription = "test2",
                           Value = 2
                       },
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "no3",
                           SectionDescription = "test3",
                           Value = 3.3m
                       },
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "no4",
                           SectionDescription = "test4",
                           Value = 2.3m
                       },
                       new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                       {
                           SectionNumber = "n5",
                           SectionDescription = "test5",
                           Value = 7.3m
                       }
                   }

                });


                // Mirrors the runtime constructor: one rank view model per rank row, and the total
                // is the sum of their man-hours (10 here).
                if (WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
                {
                    RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)));
                    TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
                }

                // One sample triggered job using the design navigation context.
                JobsList = new SpecialisedObservableCollection<JobsToTriggerViewModel>();
                JobsList.Add(new JobsToTriggerViewModel(new JobsToTrigger()
                {
                    ConditionColor = "#000000",
                    ConditionDescription = "Unsatisfactory",
                    JobClassShortCode = "CBM",
                    JobName = "Thermographic",
                    IntervalName = "M",
                    IntervalValue = 3
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));

                // A single "Good" band from 0 to 1.1 stands in for the threshold conditions that
                // GetStandardThresholdValues would load.
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, new List<CBMTaskConditionViewModel>{
                    new CBMTaskConditionViewModel(new CBMTaskCondition{
                          TcmDescription = "Good",
                        FromValue = 0,
                        ToValue= 1.1m,
                        ConditionColor=string.Empty,
                    },NavigationContext)


                });

            }
        }

        /// <summary>
        /// Runtime entry point. workOrderDetail may be null; every loader checks it before using
        /// its ids, and selectedVessel is kept for the triggered jobs and the vessel configuration
        /// lookup.
        /// </summary>
        public VibrationHistoryViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel)
            : base(context)
        {
            WorkOrderDetail = workOrderDetail;
            _selectedVessel = selectedVessel;

            // Rank details and total are built only when the work order has at least one rank row;
            // otherwise both stay unset.
            if (WorkOrderDetail != null && WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
            {
                RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)));
                TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
            }

            // Starts loading without awaiting it, so the constructor returns while the data still
            // arrives, and properties fill in as each loader finishes.
            GetVibrationAnalysisData();
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Runs the full load sequence and then widens the chart to fit the bars that were
        /// produced.
        /// </summary>
        async Task GetVibrationAnalysisData()
        {
            // Marks the view busy; the matching RemoveIsBusy sits in the finally block so the flag
            // is cleared even if a loader throws.
            this.AddIsBusy();
            // Drops any earlier token before a new one is created, so every loader below shares a
            // single fresh token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();

            try
            {
                // Awaited on its own first because CreateVibrationParameterValueList,
                // CreateGraphData and GetHistoricalVibrationAnalysisData all read StandardValues,
                // which must already be set when they run.
                await GetStandardThresholdValues(cancelToken);
                // These five loaders do not depend on one another, except that the measurement and
                // history loaders both add to ComparisonData; the date checks in each keep a
                // single entry per work-done date.
                await Task.WhenAll(this.GetComponentImage(cancelToken), this.GetVibrationMeasurementPoints(cancelToken), this.GetHistoricalVibrationAnalysisData(cancelToken), this.GetJobsToTrigger(cancelToken), this.GetVesselConfigurationDetails(cancelToken));

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Runs after the busy flag is cleared, and is skipped if an exception escapes the
            // awaits above.
            if (ComparisonData != null)
            {
                // Counts every bar across all dates. Example: two dates with five sections each
                // gives 10, so the width grows from 140 by 50 * 10 to 640.
                int dataPoints = 0;
                ComparisonData.ToList().ForEach(x => dataPoints += x.RMSVelocityData.Count);
                _graphMinWidth += _barWidth * dataPoints;
                // GraphMinWidth has no setter, so the change has to be announced by hand here.
                RaisePropertyChanged(() => GraphMinWidth);
            }


        }

        /// <summary>
        /// Loads the jobs this historical work order triggered; both the history id and the work
        /// order id are required, otherwise no call is made.
        /// </summary>
        async Task GetJobsToTrigger(CancellationToken cancelToken)
        {
            List<JobsToTrigger> jobs = null;

            try
            {
                // A cancellation is swallowed below and leaves jobs null, which falls through to
                // the empty-list branch.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                {
                    jobs = await this.VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(WorkOrderDetail.PwhId, WorkOrderDetail.PwoId, cancelToken);
                }

            }
            catch (OperationCanceledException)
            {
                //ignore
            }


            // JobsList always ends up as a collection, empty when there are no jobs. Each job view
            // model gets the selected vessel for its own use.
            if (jobs != null && jobs.Any())
            {
                JobsList = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext, jobs.Select(x => new JobsToTriggerViewModel(x, base.NavigationContext) { SelectedVessel = _selectedVessel }));
            }
            else
            {
                JobsList = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the schedule task's documents and exposes only those of the component type as
        /// image attachments.
        /// </summary>
        async Task GetComponentImage(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskDocument> documents = null;

            try
            {

                // Without a schedule task id no request is made, and ComponentImageItems stays
                // unset.
                if (WorkOrderDetail != null && WorkOrderDetail.PstId != null)
                {
                    documents = await this.VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskDocuments(WorkOrderDetail.PstId, cancelToken);
                }

            }
            catch (OperationCanceledException)
            {
                //ignore
            }

            // Matching is done by comparing MlaId with the key value of the Component document
            // type; when no document matches, no attachment collection is created.
            if (documents != null && documents.Any(x => x.MlaId == EnumsHelper.GetKeyValue(ScheduleTaskDocumentType.Component)))
            {

                var items = new EvraTo.DataServices.ShipSure.DAL.HelperClasses.EntityCollection<EvraTo.DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity>();
                // Each component document becomes a cloud document entity. The description is the
                // title without its extension, a missing creation date falls back to the current
                // time, and every item gets sequence 1.
                items.AddRange(documents.Where(x => x.MlaId == EnumsHelper.GetKeyValue(ScheduleTaskDocumentType.Component)).Select(x => new EvraTo.DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity()
                {
                    EttId = x.EttId,
                    EttDesc = System.IO.Path.GetFileNameWithoutExtension(x.Title),
                    FkMatchedId = x.StdId,
                    EttFileName = x.Title,
                    EttCreatedOn = x.CreatedOn ?? DateTime.Now,
                    EttSequence = 1,
                    IsFileSync = x.TransferToOffice
                }));

                // Walks every returned document, not just the component ones. Any row whose EttId
                // matches an item adds its ThbId as a thumbnail to the first item with that id, so
                // several rows for one file collect several thumbnails.
                foreach (var document in documents)
                {
                    var selectedDocument = items.FirstOrDefault(x => x.EttId == document.EttId);

                    if (selectedDocument != null)
                    {
                        selectedDocument.Thumbnails.Add(new EvraTo.DataServices.ShipSure.DAL.EntityClasses.ThumbnailEntity()
                        {
                            ThbId = document.ThbId
                        });

                    }

                }

                // The attachment collection is built from the finished list under the job
                // component image category.
                ComponentImageItems = new AttachmentCollectionViewModel(NavigationContext, items.ToList(), DocumentCategory.JobComponentImage);

            }

        }

        /// <summary>
        /// Loads the condition bands (From/To values per condition) for the schedule task; these
        /// bands act as thresholds for measurement points and chart bars.
        /// </summary>
        async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            List<CBMTaskCondition> standardValues = null;


            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    standardValues = await this.VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }

            // StandardValues is always set to a collection here, empty on no data or cancellation,
            // so later .Select calls on it do not meet null.
            if (standardValues != null && standardValues.Any())
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            else
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Fetches the task's CBM parameter values and hands them, or null, to
        /// CreateVibrationParameterValueList.
        /// </summary>
        async Task GetVibrationMeasurementPoints(CancellationToken cancelToken)
        {
            List<CBMTaskParameterValue> result = null;

            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    result = await this.VMService.DataService.VesselServiceCoreAPI.GetCBMTaskParamByScheduleTask(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }

            // Called even when the fetch was skipped or cancelled, so the parameter collection is
            // still created and history values can still be applied.
            CreateVibrationParameterValueList(result);

        }

        /// <summary>
        /// Builds one measurement-point row per section, fills in the values recorded for this work
        /// order, and then adds the current date's bars to the chart.
        /// </summary>
        void CreateVibrationParameterValueList(List<CBMTaskParameterValue> parameterList)
        {
            // The collection is created only once; later calls append rows to the existing
            // collection instead of replacing it.
            if (VibrationParameterValueList == null)
            {
                VibrationParameterValueList = new VibrationParamterAddEditCollection(NavigationContext, false);
                if (WorkOrderDetail != null)
                {
                    VibrationParameterValueList.Frequency = WorkOrderDetail.Frequency;
                }
            }

            var unitizedList = new List<List<CBMTaskParameterValue>>();

            if (parameterList != null && parameterList.Any())
            {
                unitizedList = new List<List<CBMTaskParameterValue>>();

                // Values sharing both Section and SectionNumber form one row. Example: six values
                // for section "A"/"1" and six for "A"/"2" yield two rows.
                var groups = parameterList.GroupBy(x => new { x.Section, x.SectionNumber });

                foreach (var item in groups)
                {
                    unitizedList.Add(item.ToList());
                }

                if (unitizedList != null && unitizedList.Any())
                {
                    // Each row receives the threshold conditions as plain entities, taken from
                    // StandardValues, which was loaded earlier.
                    unitizedList.ForEach(group => VibrationParameterValueList.Add(new VibrationMeasurementPoints(NavigationContext, group, false, StandardValues.Select(x => x.Entity).ToList())));
                }

            }

            // Recorded values are applied only when the work order carries history CBM values;
            // without them the rows keep their empty values and no current-date bars are added.
            if (WorkOrderDetail != null && WorkOrderDetail.Entity != null && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues != null && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any())
            {
                foreach (var item in VibrationParameterValueList)
                {

                    // Each of the nine parameters is handled the same way: when it exists, has a
                    // CtvId, and a history value has that CtvId, the first matching PhcValue is
                    // copied in.
                    if (item.AxialDisp != null && !string.IsNullOrWhiteSpace(item.AxialDisp.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialDisp.CtvId))
                    {
                        item.AxialDisp.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialDisp.CtvId)
                            .PhcValue;
                    }

                    if (item.AxialAcce != null && !string.IsNullOrWhiteSpace(item.AxialAcce.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialAcce.CtvId))
                    {
                        item.AxialAcce.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialAcce.CtvId)
                            .PhcValue;
                    }

                    if (item.AxialVelocity != null && !string.IsNullOrWhiteSpace(item.AxialVelocity.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.AxialVelocity.CtvId))
                    {
                        item.AxialVelocity.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.AxialVelocity.CtvId)
                            .PhcValue;
                    }

                    if (item.HorizontalDisp != null && !string.IsNullOrWhiteSpace(item.HorizontalDisp.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalDisp.CtvId))
                    {
                        item.HorizontalDisp.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalDisp.CtvId)
                            .PhcValue;
                    }

                    if (item.HorizontalAcce != null && !string.IsNullOrWhiteSpace(item.HorizontalAcce.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalAcce.CtvId))
                    {
                        item.HorizontalAcce.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalAcce.CtvId)
                            .PhcValue;
                    }

                    if (item.HorizontalVelocity != null && !string.IsNullOrWhiteSpace(item.HorizontalVelocity.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.HorizontalVelocity.CtvId))
                    {
                        item.HorizontalVelocity.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.HorizontalVelocity.CtvId)
                            .PhcValue;
                    }

                    if (item.VerticalDisp != null && !string.IsNullOrWhiteSpace(item.VerticalDisp.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalDisp.CtvId))
                    {
                        item.VerticalDisp.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalDisp.CtvId)
                            .PhcValue;
                    }

                    if (item.VerticalAcce != null && !string.IsNullOrWhiteSpace(item.VerticalAcce.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalAcce.CtvId))
                    {
                        item.VerticalAcce.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalAcce.CtvId)
                            .PhcValue;
                    }

                    if (item.VerticalVelocity != null && !string.IsNullOrWhiteSpace(item.VerticalVelocity.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.VerticalVelocity.CtvId))
                    {
                        item.VerticalVelocity.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.VerticalVelocity.CtvId)
                            .PhcValue;
                    }

                    if (item.RmsVelocity != null && !string.IsNullOrWhiteSpace(item.RmsVelocity.CtvId) && WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.RmsVelocity.CtvId))
                    {
                        item.RmsVelocity.ParameterValue = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.RmsVelocity.CtvId)
                            .PhcValue;
                    }

                    // Recolours the row once all nine values are in place.
                    item.SetThresholdColor();

                }

                // Runs only within this branch, because the bars come from the recorded
                // RmsVelocity values.
                CreateGraphData();

            }

        }

        /// <summary>
        /// Adds or updates the chart entry for this work order's own work-done date, using the
        /// RmsVelocity of each measurement row.
        /// </summary>
        void CreateGraphData()
        {
            WorkOrderHistoryForCompareReponseViewModel currentData = null;
            // With no ComparisonData yet, currentData stays null and a new entry is added below;
            // otherwise an entry with the same date, possibly added by the history loader, gets
            // its bars replaced instead.
            if (ComparisonData == null)
            {
                ComparisonData = new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(NavigationContext);
            }
            else
            {
                currentData = ComparisonData.FirstOrDefault(x => x.ReportWorkDoneDate == WorkOrderDetail.WorkDoneDate);
            }
            if (VibrationParameterValueList != null && VibrationParameterValueList.Any())
            {
                List<WorkOrderHistoryForCompareReponseViewModel> RMSVelocityList = new List<WorkOrderHistoryForCompareReponseViewModel>();

                // Threshold entities are given to each bar; _standardValues is already set,
                // because the threshold load finishes before this runs.
                List<CBMTaskCondition> StandardVal = _standardValues.Select(x => x.Entity).ToList();

                foreach (var item in VibrationParameterValueList)
                {
                    // Rows with no RmsVelocity value are left out, so a date can show fewer bars
                    // than there are sections.
                    if (item.RmsVelocity != null && item.RmsVelocity.ParameterValue != null)
                    {
                        RMSVelocityList.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext, StandardVal)
                        {
                            SectionNumber = item.SectionNo,
                            Value = item.RmsVelocity.ParameterValue
                        });
                    }
                }

                // Example: if the history loader has already added this date, its bars are swapped
                // for the freshly built list and no second entry appears.
                if (currentData == null)
                {
                    ComparisonData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                    {
                        ReportWorkDoneDate = WorkOrderDetail.WorkDoneDate,
                        RMSVelocityData = RMSVelocityList,

                    });
                }
                else
                {
                    currentData.RMSVelocityData = RMSVelocityList;
                }
            }


        }

        /// <summary>
        /// Loads earlier RMS velocity readings for this work order and adds one chart entry per
        /// completion date.
        /// </summary>
        async Task GetHistoricalVibrationAnalysisData(CancellationToken cancelToken)
        {
            WorkOrderHistoryForCompareRequest request = new WorkOrderHistoryForCompareRequest()
            {
                PwoId = WorkOrderDetail.PwoId,
                PwhId = WorkOrderDetail.PwhId,
                CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity)
            };

            List<WorkOrderHistoryForCompareReponse> result = null;
            try
            {
                // The request is sent only when the work order id, the history id and the RMS
                // velocity parameter key are all present.
                if (!string.IsNullOrWhiteSpace(request.PwoId) && !string.IsNullOrWhiteSpace(request.PwhId) && !string.IsNullOrWhiteSpace(request.CjpId))
                {
                    result = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHistoryforCompare(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }

            if (result != null && result.Any())
            {
                if (ComparisonData == null)
                {
                    ComparisonData = new SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel>(NavigationContext);
                }
                // Threshold entities are passed to every historical bar, matching what
                // CreateGraphData does for the current date.
                var standardValues = _standardValues.Select(x => x.Entity).ToList();

                // Sorting before grouping makes the groups come out in ascending date order.
                // Example: readings dated 23 Aug, 23 Aug and 23 Sep give two groups, of two bars
                // and one bar.
                var groupedData = result.OrderBy(y => y.CompletedDate).GroupBy(x => x.CompletedDate);

                foreach (var group in groupedData)
                {
                    // A date already present, such as the current work order's own entry, is kept
                    // and the history group for it is skipped.
                    if (ComparisonData.Any(x => x.ReportWorkDoneDate == group.Key))
                    {
                        continue;
                    }
                    List<WorkOrderHistoryForCompareReponseViewModel> historyData = new List<WorkOrderHistoryForCompareReponseViewModel>();
                    foreach (var item in group)
                    {
                        WorkOrderHistoryForCompareReponseViewModel data = new WorkOrderHistoryForCompareReponseViewModel(NavigationContext, standardValues)
                        {
                            SectionNumber = item.SectionNumber,
                            Section = item.Section,
                            Value = item.Value,
                            ReportWorkDoneDate = item.CompletedDate,
                        };
                        historyData.Add(data);
                    }
                    ComparisonData.Add(new WorkOrderHistoryForCompareReponseViewModel(NavigationContext)
                    {
                        ReportWorkDoneDate = group.Key,
                        RMSVelocityData = historyData
                    });
                }

            }

        }

        /// <summary>
        /// Enables the reschedule command only for a loaded work order that has been rescheduled.
        /// </summary>
        private bool CanNavigateRescheduleHistory()
        {
            return WorkOrderDetail != null && WorkOrderDetail.HasRescheduled;
        }

        private void NavigateRescheduleHistory()
        {
            // Treats the due date as recurring when the interval type is OnRecurring, Recommended
            // or Rotational; every other type passes false.
            bool IsDueonRecurring = WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.OnRecurring) ||
                                    WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Recommended) ||
                                    WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Rotational);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, WorkOrderDetail.PwoId, WorkOrderDetail.PwhId, false, IsDueonRecurring);

        }

        /// <summary>
        /// Reads the vessel setting that decides which HSE assessment view opens; with no vessel
        /// identifier, or on cancellation, the flag keeps its default of false.
        /// </summary>
        private async Task GetVesselConfigurationDetails(CancellationToken cancellationToken)
        {
            try
            {
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    Contracts.Custom.Vessel.VesselConfigurationDetails vesselConfiguration = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_selectedVessel.Identifier, cancellationToken);
                    // A missing configuration counts as false.
                    _pmsWorkOrdersCanUseRiskAssessment = vesselConfiguration == null ? false : vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
        }

        /// <summary>
        /// Opens the HSE assessment for this work order in view mode, with the route chosen by the
        /// vessel's risk-assessment setting.
        /// </summary>
        private void ViewRWDHseAssessment()
        {
            if (WorkOrderDetail == null)
            {
                return;
            }

            // The flag is filled in asynchronously, so if this runs before the configuration load
            // finishes, the else route is taken.
            if (_pmsWorkOrdersCanUseRiskAssessment)
            {
                PMSNavigationParameter parameter = new PMSNavigationParameter()
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    SourceId = WorkOrderDetail.PwhId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.HistoricalWorkOrder),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.RiskAssessment),
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, parameter);
            }
            else
            {
                // The other route passes no source ids and sets ParentId to this view model's ID.
                PMSNavigationParameter parameter = new PMSNavigationParameter()
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    ParentId = ID,
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(NavigationContext, parameter);
            }
        }

        #endregion

        #region DATA PROPERTIES

        /// <summary>
        /// Vessel handed to each triggered job and used for the configuration lookup; cleared in
        /// Cleanup.
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Set by GetVesselConfigurationDetails and read by ViewRWDHseAssessment.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;

        ReportWorkOrderViewModel _workOrderDetail;
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        VibrationParamterAddEditCollection _vibrationParameterValueList;
        public VibrationParamterAddEditCollection VibrationParameterValueList
        {
            get { return _vibrationParameterValueList; }
            set { Set(() => VibrationParameterValueList, ref _vibrationParameterValueList, value); }
        }

        SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get { return _standardValues; }
            set { Set(() => StandardValues, ref _standardValues, value); }
        }

        BaseStackMeasurementCollection _standardThresholdList;
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get { return _standardThresholdList; }
            set { Set(() => StandardThresholdList, ref _standardThresholdList, value); }
        }


        SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel> _comparisonData;
        public SpecialisedObservableCollection<WorkOrderHistoryForCompareReponseViewModel> ComparisonData
        {
            get { return _comparisonData; }
            set { Set(() => ComparisonData, ref _comparisonData, value); }
        }

        SpecialisedObservableCollection<WorkOrderRankViewModel> _rankDetails;
        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankDetails
        {
            get { return _rankDetails; }
            set { Set(() => RankDetails, ref _rankDetails, value); }
        }

        float? _totalManHours;
        public float? TotalManHours
        {
            get { return _totalManHours; }
            set { Set(() => TotalManHours, ref _totalManHours, value); }
        }

        SpecialisedObservableCollection<JobsToTriggerViewModel> _jobsList;
        public SpecialisedObservableCollection<JobsToTriggerViewModel> JobsList
        {
            get { return _jobsList; }
            set { Set(() => JobsList, ref _jobsList, value); }
        }

        AttachmentCollectionViewModel _componentImageItems;
        public AttachmentCollectionViewModel ComponentImageItems
        {
            get { return _componentImageItems; }
            set { Set(() => ComponentImageItems, ref _componentImageItems, value); }
        }

        /// <summary>
        /// Base width of the chart before any bars; GetVibrationAnalysisData adds to this field
        /// once loading is done.
        /// </summary>
        double _graphMinWidth = 140;
        public double GraphMinWidth { get { return _graphMinWidth; } }

        /// <summary>
        /// Width added to the chart minimum for each bar.
        /// </summary>
        double _barWidth = 50;
        public double BarWidth { get { return _barWidth = 50; } }

        #endregion

        #region COMMANDS

        RelayCommand _rescheduleWorkOrderCommand;
        public RelayCommand RescheduleWorkOrderCommand
        {
            get
            {
                // Created lazily on first access, and its CanExecute is tied to
                // CanNavigateRescheduleHistory.
                return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));
            }
        }

        RelayCommand _viewRWDHseAssessmentCommand;
        public RelayCommand ViewRWDHseAssessmentCommand
        {
            get
            {
                return _viewRWDHseAssessmentCommand ?? (_viewRWDHseAssessmentCommand = new RelayCommand(ViewRWDHseAssessment));
            }
        }

        #endregion

        #region CLEAN UP

        /// <summary>
        /// Cleans up each owned collection and child view model before clearing its reference, so
        /// nothing it holds outlives this screen.
        /// </summary>
        public override void Cleanup()
        {

            if (VibrationParameterValueList != null)
            {
                VibrationParameterValueList.Cleanup();
                VibrationParameterValueList = null;
            }

            if (StandardValues != null)
            {
                StandardValues.Cleanup();
                StandardValues = null;
            }
            if (StandardThresholdList != null)
            {
                StandardThresholdList.Cleanup();
                StandardThresholdList = null;
            }
            if (WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }
            if (ComparisonData != null)
            {
                ComparisonData.Cleanup();
                ComparisonData = null;
            }
            if (RankDetails != null)
            {
                RankDetails.Cleanup();
                RankDetails = null;
            }
            if (JobsList != null)
            {
                JobsList.Cleanup();
                JobsList = null;
            }

            if (RescheduleWorkOrderCommand != null)
            {
                _rescheduleWorkOrderCommand = null;
            }

            if (_componentImageItems != null)
            {
                _componentImageItems.Cleanup();
                _componentImageItems = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_viewRWDHseAssessmentCommand != null)
            {
                _viewRWDHseAssessmentCommand = null;
            }

            // The base cleanup runs last, after the owned objects have been released.
            base.Cleanup();
        }

        #endregion
    }
}
