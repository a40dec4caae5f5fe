/*
 * View model for the details screen of a vibration work order. The runtime constructor stores the
 * ids and the work order and header view models it is given, subscribes to string messages tagged
 * with this instance's ID, and starts a refresh. The refresh loads the vessel job description, the
 * condition threshold values and the grouped measurement points at the same time, then builds the
 * office description from the work order. Commands open dialogs through the navigation services,
 * and some of them pass ID, the same token the message subscription listens on. Cleanup
 * unsubscribes, tears down the owned child view models and collections, and drops the cached
 * commands.
 */
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.Model;
using Microsoft.Practices.ObjectBuilder2;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    public class VibrationWorkOrderDetailsViewModel : BaseViewModel
    {
        private string _workOrderId;
        private string _jobId;
        private string _scheduleTaskId;
        private string _officeJobDescription;
        private ReportWorkOrderViewModel _workOrderDetail;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private string _vesselJobDescription;
        /// <summary>
        /// Created on the first load and then reused, so later loads add measurement point groups
        /// to the same instance.
        /// </summary>
        private VibrationParamterAddEditCollection _vibrationParameterValueList;
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;

        public string OfficeJobDescription
        {
            get
            {
                return _officeJobDescription;
            }

            set
            {
                Set(() => OfficeJobDescription, ref _officeJobDescription, value);
            }
        }

        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
                
            }
        }

        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set
            {
                Set(() => HeaderDetails, ref _headerDetails, value);
            }
        }

        public string VesselJobDescription
        {
            get
            {
                return _vesselJobDescription;
            }

            set
            {
                Set(() => VesselJobDescription, ref _vesselJobDescription, value);
            }
        }

        public VibrationParamterAddEditCollection VibrationParameterValueList
        {
            get { return _vibrationParameterValueList; }
            set
            {
                Set(() => VibrationParameterValueList, ref _vibrationParameterValueList, value);
            }
        }

        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get
            {
                return _standardValues;
            }

            set
            {
                Set(() => StandardValues, ref _standardValues, value);
            }
        }

        /// <summary>
        /// Design-time constructor. It uses a design navigation context and fills sample data only
        /// when IsInDesignMode is true, so at run time this constructor leaves every property null.
        /// </summary>
        public VibrationWorkOrderDetailsViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(new ReportWorkOrder()
                {
                    ApproverRank = "Chief Engineer", OfficeApprovalRequired = true, ResponsibilityRank = "1st Officer",
                    ResponsibleDepartment = "Deck/Navigation", WorkOrderRanks = new List<WorkOrderRank>()
                    {
                        new WorkOrderRank()
                        {
                            ManHours = 5, RankDescription = "1st Engineer"
                        },
                        new WorkOrderRank()
                        {
                            ManHours = 3, RankDescription = "1st Officer"
                        }
                    }
                },Framework.Common.Services.Default.NavigationContext.DesignContext());

                // A single sample threshold band, "Good", running from 0 to 1.1.
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(this.NavigationContext, new List<CBMTaskConditionViewModel>() { new CBMTaskConditionViewModel(new CBMTaskCondition() { TcmDescription = "Good", FromValue = 0, ToValue = Convert.ToDecimal(1.1), ConditionColor = "" }, NavigationContext) });
            }
        }

        /// <summary>
        /// Runtime constructor. It records the inputs, then starts loading; the constructor returns
        /// before any data has arrived.
        /// </summary>
        public VibrationWorkOrderDetailsViewModel(INavigationContext context, string jobId, string workOrderId,string scheduleTaskId, ReportWorkOrderViewModel workOrderDetails,
            WorkOrderHeaderDetailViewModel headerDetails) : base(context)
        {
            // Any string sent with token ID reloads the vessel description. The payload is
            // ignored, so the message acts only as a signal.
            Messenger.Default.Register<string>(this, ID, GetUpdatedVesselJobDescription);
            _jobId = jobId;
            _workOrderId = workOrderId;
            _scheduleTaskId = scheduleTaskId;
            // Assigned to the backing fields rather than the properties, so no change
            // notifications are raised during construction.
            _workOrderDetail = workOrderDetails;
            _headerDetails = headerDetails;
           // Must run after the fields are set, because the loads read _jobId and
           // WorkOrderDetail.PstId.
           Initialise();
        }

        /// <summary>
        /// Command For Office Update
        /// </summary>
        GalaSoft.MvvmLight.Command.RelayCommand _updateOfficeDescriptionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand UpdateOfficeDescriptionCommand
        {
            get
            {
                // Created on first read and cached; Cleanup sets the field to null, so a read
                // after Cleanup builds a new command.
                return _updateOfficeDescriptionCommand ?? (_updateOfficeDescriptionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(UpdateOfficeDescription));
            }
        }

        /// <summary>
        /// Command for Vessel Update
        /// </summary>
        GalaSoft.MvvmLight.Command.RelayCommand _updateVesselDescriptionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand UpdateVesselDescriptionCommand
        {
            get
            {
                return _updateVesselDescriptionCommand ?? (_updateVesselDescriptionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(UpdateVesselDescription));
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _conditionalTriggerCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ConditionalTriggerCommand
        {
            get
            {
                return _conditionalTriggerCommand ?? (_conditionalTriggerCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ConditionalTrigger));
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _measurementStandardCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand MeasurementStandardCommand
        {
            get
            {
                return _measurementStandardCommand ?? (_measurementStandardCommand = new GalaSoft.MvvmLight.Command.RelayCommand(MeasurementStandard));
            }
        }


        void ConditionalTrigger()
        {
            // Navigates only when both the component id (PtrId) and the schedule task id (PstId)
            // are non-blank; otherwise the command does nothing.
            if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PtrId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId) )
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateConditionalTriggerDailogue(NavigationContext, ID,
                    WorkOrderDetail.PtrId, WorkOrderDetail.PstId);
            }
        }

        private void Initialise()
        {
            // The refresh task is not awaited, so construction continues while the three loads are
            // still running.
            var refresh = RefreshDetails().ConfigureAwait(false);
        }

        private void GetUpdatedVesselJobDescription(string obj)
        {
            // The busy marker is added and removed around the start of the request only, because
            // the returned task is not awaited here.
            AddIsBusy();
            var refresh = GetVesselJobDescription(CreateCurrentCancelationToken()).ConfigureAwait(false);
            RemoveIsBusy();
        }

        /// <summary>
        /// Builds the office description from the guideline text, an HTML line break, and the job
        /// description. For example, guideline "Check bearings" with a plain description "Measure"
        /// gives "Check bearings&lt;br/&gt;" followed by "Measure" converted by
        /// GetJobDescriptionInHtmlFormat.
        /// </summary>
        private string GetOfficeJobDescription()
        {
            var result = $"{WorkOrderDetail.JobGuidelineText}<br/>";

            // A description that already starts with "<!DOCTYPE html" is appended unchanged. The
            // check is case-sensitive, so "<!doctype html" goes through the converter.
            if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobDescription) && !WorkOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
            {
                result += WorkOrderDetail.JobDescription.GetJobDescriptionInHtmlFormat();
            }
            else
            {
                // A null or blank description is concatenated unchanged, so a null adds nothing
                // after the line break.
                result += WorkOrderDetail.JobDescription;
            }

            return result;
        }

        /// <summary>
        /// Opens the description editor with true, which selects the vessel description. An empty
        /// description is allowed, so a blank one can be filled in.
        /// </summary>
        private void UpdateVesselDescription()
        {
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(
                    NavigationContext, ID, _jobId, VesselJobDescription, true);
            }
        }

        private void UpdateOfficeDescription()
        {
            // The office variant also requires a non-blank OfficeJobDescription and passes false.
            if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(OfficeJobDescription))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(
                    NavigationContext, ID, _jobId, OfficeJobDescription, false);
            }
        }

        private async Task RefreshDetails()
        {
            AddIsBusy();

            //Release the last token so we get updated detail
            ReleaseCurrentCancelationToken();
            // All three loads share this one token.
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The loads run concurrently and each one catches its own cancellation, so
                // cancelling does not fault WhenAll. ConfigureAwait(true) resumes on the captured
                // context, so the property setters that follow run there.
                await Task.WhenAll(GetVesselJobDescription(cancelToken), GetStandardThresholdValues(cancelToken), GetVibrationMeasurementPoints(cancelToken)).ConfigureAwait(true);
            }
            finally
            {
                // Removes the busy marker even when a load throws. In that case the exception
                // propagates and the office description below is not built.
                RemoveIsBusy();
            }

           // The office description depends only on WorkOrderDetail, not on the loaded data, and
           // is computed once the loads have finished.
           if(WorkOrderDetail != null)
           {
                OfficeJobDescription = GetOfficeJobDescription();
            }
        }

        private async Task GetVesselJobDescription(CancellationToken cancelToken)
        {
            try
            {
                // With no job id, or on cancellation, VesselJobDescription keeps its previous
                // value.
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    VesselJobDescription = await VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(_jobId, cancelToken).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        void MeasurementStandard()
        {
            // WorkOrderDetail?.VesId passes null as the vessel when no work order is set.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMeasurementStandardPopup(NavigationContext,_scheduleTaskId,WorkOrderDetail?.VesId);
        }
        private async Task GetVibrationMeasurementPoints(CancellationToken cancelToken)
        {
            List<CBMTaskParameterValue> result = null;
            try
            {
                // Without a work order or a PstId, result stays null. The list builder still runs
                // and then only makes sure the collection exists.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetCBMTaskParamByScheduleTask(WorkOrderDetail.PstId,cancelToken).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {

            }

            // Runs after a cancellation too, with a null result.
            CreateVibrationParameterValueList(result);
        }

        /// <summary>
        /// Turns the flat parameter list into one VibrationMeasurementPoints per distinct Section
        /// and SectionNumber pair.
        /// </summary>
        private void CreateVibrationParameterValueList(List<CBMTaskParameterValue> parameterList)
        {
            // The collection is created only when it is missing. Existing groups are not cleared,
            // so each call appends to what is already there.
            if (VibrationParameterValueList == null)
            {
                VibrationParameterValueList = new VibrationParamterAddEditCollection(NavigationContext,false);
            }

            List<List<CBMTaskParameterValue>> groupedParameterList = new List<List<CBMTaskParameterValue>>();

            if (parameterList != null && parameterList.Any())
            {
                groupedParameterList = new List<List<CBMTaskParameterValue>>();
                // The anonymous-type key compares by value. GroupBy keeps the order of first
                // appearance, so (A,1), (A,2), (A,1) gives two groups: [(A,1),(A,1)] and [(A,2)].
                var groupedBySectionType = parameterList.GroupBy(x => new { x.Section, x.SectionNumber });

                foreach (var sectionName in groupedBySectionType)
                {
                    groupedParameterList.Add(sectionName.ToList());
                }

                if (groupedParameterList != null && groupedParameterList.Any())
                {
                    // Each group becomes one measurement point entry, built with false as its
                    // third argument.
                    groupedParameterList.ForEach(group => VibrationParameterValueList.Add(new Data.VibrationMeasurementPoints(NavigationContext, group,false)));
                }
            }
        }

        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            // Stays null when there is no work order or PstId, or when the request is cancelled.
            List<CBMTaskCondition> standardValues = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(WorkOrderDetail.PstId, cancelToken).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {

            }

            // StandardValues is always replaced with a new collection, which is empty when there
            // is no data. After this method the view is never bound to null.
            if (standardValues != null && standardValues.Any())
            {
                // Each returned condition is wrapped in its own CBMTaskConditionViewModel that
                // shares this screen's navigation context.
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            else
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Command For Viewing HSE Assessment
        /// </summary>
        GalaSoft.MvvmLight.Command.RelayCommand _viewHseAssessmentCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewHseAssessmentCommand
        {
            get
            {
                return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewHseAssessment));
            }
        }

        /// <summary>
        /// Opens the HSE assessment in view mode. The screen it opens depends on
        /// PmsWorkOrdersCanUseRiskAssessment.
        /// </summary>
        private void ViewHseAssessment()
        {
            // Without a work order there are no ids to pass, so the command does nothing.
            if (WorkOrderDetail == null)
                return;
            if (WorkOrderDetail.PmsWorkOrdersCanUseRiskAssessment)
            {

                // Risk-assessment path: the work order id is passed as both WorkOrderId and
                // SourceId, and the source type keys come from the WorkOrder members of the two
                // enums.
                var param = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    SourceId = WorkOrderDetail.PwoId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrder),
                    IsInViewMode = true
                };
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, param);


            }
            else
            {
                // Planned-maintenance path: it passes ParentId = ID instead of source information.
                var param = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    ParentId = ID,
                    IsInViewMode = true
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(NavigationContext, param);
            }

        }
        /// <summary>
        /// Tears down this view model. After it runs, the child view models and collections are
        /// null.
        /// </summary>
        public override void Cleanup()
        {
            // Unsubscribes first, with the same token and handler used at registration, so no
            // reload message arrives while the children are being torn down.
            Messenger.Default.Unregister<string>(this, ID, GetUpdatedVesselJobDescription);

            // The work order and header are cleaned and released through their fields, so no
            // change notification is raised for them.
            if(_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if(_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
            
            // These collections are set to null through their properties, which raises change
            // notifications.
            if(VibrationParameterValueList != null)
            {
                VibrationParameterValueList.Cleanup();
                VibrationParameterValueList = null;
            }

            if(StandardValues != null)
            {
                // Each item is cleaned up first, then the collection is emptied, then the
                // collection itself is cleaned up.
                StandardValues.CleanupItems();
                StandardValues.Clear();
                StandardValues.Cleanup();
                StandardValues = null;
            }

            // The cached commands are dropped. Nothing else is done with them.
            if(_updateOfficeDescriptionCommand != null)
            {
                _updateOfficeDescriptionCommand = null;
            }

            if (_updateVesselDescriptionCommand != null)
            {
                _updateVesselDescriptionCommand = null;
            }

            if(_conditionalTriggerCommand != null)
            {
                _conditionalTriggerCommand = null;
            }
            
            if (_measurementStandardCommand != null)
            {
                _measurementStandardCommand = null;
            }
            
            if(_viewHseAssessmentCommand != null)
            {
                _viewHseAssessmentCommand = null;
            }

            // The base cleanup runs last, after this class's own state has been released.
            base.Cleanup();
        }
    }
}
