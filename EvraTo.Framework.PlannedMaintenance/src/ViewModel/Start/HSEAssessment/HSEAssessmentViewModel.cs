/*
 * Screen model for the HSE risk assessments of a vessel's scheduled task, shown alongside vessel,
 * component, component-hierarchy and work-order headers. RefreshAsync reads the navigation
 * parameter into the id fields, loads the risk list (from the service when a schedule task id is
 * known, otherwise from a list passed in), and then loads the four header sections in parallel.
 * The Add and Edit commands navigate to the HSE entry screen with SetHSEAssessment as the
 * callback. Delete sends the selected risk back through the save API flagged as deleted. A
 * successful add, edit or delete reloads the list and sends a message to the parent screen.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.HSEAssessment
{
    public class HseAssessmentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Identifiers filled by RefreshAsync and reused by every loader and by the navigation
        /// parameters built for add and edit.
        /// </summary>
        string _vesselId, _componentId, _systemAreaId, _scheduleTaskId;
        /// <summary>
        /// Risks handed over in a dictionary parameter; they are shown only when no schedule task
        /// id is present.
        /// </summary>
        List<ScheduleTaskHSERiskViewModel> hseRisks;
        string _workOrderId;
        /// <summary>
        /// Running counter that numbers risks 1..n while the service result is projected.
        /// </summary>
        int _lastSeqNo;
        /// <summary>
        /// Set by Delete and read by TransformHseData to mark the outgoing record as deleted.
        /// </summary>
        bool _isDelete;
        /// <summary>
        /// Used as the Messenger token, so only recipients registered with the same id receive the
        /// refresh notice.
        /// </summary>
        string _parentId;
        /// <summary>
        /// Highest RiskLevel in the current list, or 0 when the list is empty; it drives RiskColor
        /// and RiskDesription.
        /// </summary>
        private int _maxRiskCount;

        private SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> _hseAssessmentList;
        public SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> HseAssessmentList
        {
            get => _hseAssessmentList;
            set => Set(() => HseAssessmentList, ref _hseAssessmentList, value);
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        private ComponentSearchResponseViewModel _componentDetail;
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get => _componentDetail;
            set => Set(() => ComponentDetail, ref _componentDetail, value);
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        private ReportWorkOrderViewModel _sharedObject;
        public ReportWorkOrderViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        /// <summary>
        /// Mean RiskLevel of the loaded risks, e.g. levels 2, 3 and 5 give 3.33; it is set only
        /// when the service returns at least one risk.
        /// </summary>
        private double _averageRiskLevel;
        public double AverageRiskLevel
        {
            get => _averageRiskLevel;
            set => Set(() => AverageRiskLevel, ref _averageRiskLevel, value);
        }

        private KPI _riskColor;
        public KPI RiskColor
        {
            get => _riskColor;
            set => Set(() => RiskColor, ref _riskColor, value);
        }

        private string _riskDescription;
        public string RiskDesription
        {
            get => _riskDescription;
            set => Set(() => RiskDesription, ref _riskDescription, value);
        }

        /// <summary>
        /// Commands are created lazily on first access; Cleanup nulls them, so a later access
        /// builds fresh instances.
        /// </summary>
        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(AddHSECommand));
            }
        }

        /// <summary>
        /// Edit and Delete are enabled only while a list item is selected.
        /// </summary>
        private RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(EditHSECommand, CanEdit));
            }
        }

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }

        /// <summary>
        /// In the designer, one sample risk is added so the layout can be previewed without service
        /// calls.
        /// </summary>
        public HseAssessmentViewModel()
            : base("HSE Assessment", "HSE Assessment")
        {
            if (IsInDesignMode)
            {
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                HseAssessmentList.Add(new ScheduleTaskHSERiskViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk{ RiskDate= DateTime.Now, VesselTaskRiskHazard= "Accidental start of main engine.", ImpactId= "HSETYPE00001", Impact= "Low", LikelehoodId = "HSETYPE00001", Likelihood = "Low", VesselTaskRiskControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",RnkId="",Rank= "2ND ENG"}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Accepts either a PMSNavigationParameter or a dictionary. Any other value leaves the id
        /// fields as they were and reloads with them.
        /// </summary>
        public override async System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter param = parameter as PMSNavigationParameter;

                _scheduleTaskId = param.ScheduleTaskId;
                _vesselId = param.VesselId;
                _componentId = param.ComponentId;
                _workOrderId = param.WorkOrderId;
                _systemAreaId = param.SystemAreaId;
                _parentId = param.ParentId;
            }
            else if (parameter is Dictionary<string, object>)
            {
                // The dictionary must contain "ScheduleTaskId" and "HseAssessmentKey", because the
                // indexer throws when a key is absent. ComponentId and VesselId are optional and
                // become null when missing. Work order, system area and parent ids keep their
                // earlier values.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    _scheduleTaskId = Convert.ToString(param["ScheduleTaskId"]);
                    hseRisks = param["HseAssessmentKey"] as List<ScheduleTaskHSERiskViewModel>;
                    _componentId = param.ContainsKey("ComponentId") ? Convert.ToString(param["ComponentId"]) : null;
                    _vesselId = param.ContainsKey("VesselId") ? Convert.ToString(param["VesselId"]) : null;
                }
            }

            // A new token replaces the previous one before any loading, so all loaders in this
            // refresh share the same token.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();

            // The service list takes precedence over passed-in risks. A passed list is shown as
            // given, without renumbering or recomputing the average, maximum, colour or
            // description.
            if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
            {
                await GetHseAssessmentDetails(token);
            }
            else if (hseRisks != null && hseRisks.Any())
            {
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext, hseRisks);
            }

            // The four header sections are independent, so they load concurrently; the outer busy
            // mark is removed only after all four complete.
            await System.Threading.Tasks.Task.WhenAll(new[] { GetVesselHeaderDetail(), GetComponentDetails(token), GetComponentHierarchy(token), GetWorkOrderDetails(token) });
            RemoveIsBusy();
        }

        /// <summary>
        /// Only commands that have already been created are re-evaluated, so this never forces lazy
        /// creation.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_editCommand != null) { _editCommand.RaiseCanExecuteChanged(); }
            if (_deleteCommand != null) { _deleteCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// A cancelled request leaves result null and falls through to an empty list, so
        /// HseAssessmentList is non-null after this method returns.
        /// </summary>
        private async System.Threading.Tasks.Task GetHseAssessmentDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskHSERisks(_scheduleTaskId, token);
                }
            }
            catch (System.OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }
            
            if (result != null && result.Any())
            {
                _lastSeqNo = 1;
                // The Select is evaluated while the collection is built, so _lastSeqNo++ numbers
                // items in service order: three risks get 1, 2 and 3.
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext, result.Select(x => new ScheduleTaskHSERiskViewModel(x, NavigationContext) { VesselTaskRiskNumber = _lastSeqNo++ }));
                AverageRiskLevel = HseAssessmentList.Select(x => x.RiskLevel).Average();
                // Selection changes refresh the Edit and Delete enabled state; the handler is
                // attached only to a list built from service data.
                HseAssessmentList.OnSelectedItemChanged += x => RaiseCommandChanges();
            }

            else
            {
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext);
            }

            // Example: levels 2, 3 and 5 give a maximum of 5, which maps to "5. High Risk" and
            // KPI.HighRisk.
            if (HseAssessmentList != null && HseAssessmentList.Count >= 1)
            {
                _maxRiskCount = HseAssessmentList.Select(x => x.RiskLevel).Max();
            }
            else
                _maxRiskCount = 0;

            //maxRiskCount based on risklevel
            SetHseRiskValueDescription(_maxRiskCount);
        }
        /// <summary>
        /// The argument only decides whether anything is set; the values come from the
        /// _maxRiskCount field. For 0, only the description is cleared and RiskColor keeps its
        /// previous value.
        /// </summary>
        private void SetHseRiskValueDescription(int maxRiskCount)
        {
            if (maxRiskCount > 0)
            {
                RiskColor = GetRiskColor(_maxRiskCount);
                RiskDesription = SetRiskDescription(_maxRiskCount);
            }
            else
                RiskDesription = null;
        }
        /// <summary>
        /// Maps levels 1 to 5 to their labels, e.g. 4 gives "4. Medium to High"; any other value
        /// gives null.
        /// </summary>
        private string SetRiskDescription(int maxRiskCount)
        {
            switch (maxRiskCount)
            {
                case 1:
                    return "1. Low Risk";

                case 2:
                    return "2. Low to Medium";

                case 3:
                    return "3. Medium Risk";

                case 4:
                    return "4. Medium to High";

                case 5:
                    return "5. High Risk";

                default:
                    return null;
            }
        }
        /// <summary>
        /// Levels 3 and 4 share KPI.MediumRisk. Values outside 1 to 5 give KPI.Good, although the
        /// only caller passes values above 0.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                    return KPI.LowRisk;

                case 2:
                    return KPI.LowToMedium;

                case 3:
                case 4:
                    return KPI.MediumRisk;

                case 5:
                    return KPI.HighRisk;
                default:
                    return KPI.Good;
            }
        }
        /// <summary>
        /// The header view model is created once and reused; later refreshes only change its
        /// VesselId and reload. No cancellation token is passed here.
        /// </summary>
        private async System.Threading.Tasks.Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }
        /// <summary>
        /// Nothing is requested without a component id. On no result or on cancellation,
        /// ComponentDetail keeps its previous value.
        /// </summary>
        private async System.Threading.Tasks.Task GetComponentDetails(System.Threading.CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (System.OperationCanceledException) { }

            if (componentDetail != null)
            {
                ComponentDetail = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }
        /// <summary>
        /// A component id takes precedence; without one, the system area id is sent as
        /// SystemAreaId. Only one of the two filters is non-null in the request.
        /// </summary>
        private async System.Threading.Tasks.Task GetComponentHierarchy(System.Threading.CancellationToken cancelToken)
        {
            string componentId = null;
            string componentCategoryId = null;

            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                componentId = _componentId;
            }
            else
            {
                componentCategoryId = _systemAreaId;
            }

            // Starting from an empty list means a cancelled call leads to the null branch below
            // rather than to stale data.
            var componentHierarchy = new List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse>();

            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = componentId, SystemAreaId = componentCategoryId }, cancelToken);

            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Reordered by Index from highest to lowest before display.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }
        /// <summary>
        /// A blank work order id skips the service and yields an empty ReportWorkOrderViewModel, so
        /// SharedObject is non-null after every run.
        /// </summary>
        private async System.Threading.Tasks.Task GetWorkOrderDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            EvraTo.Contracts.Custom.PlannedMaintenance.ReportWorkOrder data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // Without a schedule task, the work order is handled as unplanned and uses the
                    // unplanned-detail call. Otherwise the job-report call is used.
                    if (string.IsNullOrWhiteSpace(_scheduleTaskId))
                    {
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWODetailForReport(_workOrderId, token);
                    }
                    else
                    {
                        data = await VMService.DataService.VesselPMSService.GetWorkOrdDetailForReportJob(_workOrderId, token);
                    }
                }
            }
            catch (OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }
            
            if (data != null)
            {
                SharedObject = new ReportWorkOrderViewModel(data, NavigationContext);
            }
            else
            {
                SharedObject = new ReportWorkOrderViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// The entry screen reports back through OnHseAddedOrLinked. IsFinalSave is set to true for
        /// this screen.
        /// </summary>
        private void AddHSECommand()
        {
            var pms = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ScheduleTaskId = _scheduleTaskId,
                IsFinalSave = true,
                OnHseAddedOrLinked = SetHSEAssessment
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHseAssessment(NavigationContext, pms);
        }
        /// <summary>
        /// A false result changes nothing. On true, the list is dropped and reloaded without
        /// awaiting, so the message to the parent is sent before the reload completes.
        /// </summary>
        private void SetHSEAssessment(bool result)
        {
            if (result)
            {
                HseAssessmentList = null;
                var r = GetHseAssessmentDetails(GetCurrentCancellationToken());
                Messenger.Default.Send<bool>(true, _parentId);
            }
        }
        /// <summary>
        /// Deletion goes through the same save endpoint as other HSE saves, with the record flagged
        /// IsDeleted. A fresh token replaces the current one first.
        /// </summary>
        private async System.Threading.Tasks.Task DeleteHseAsync(ScheduleTaskHSERiskViewModel hseRisk)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<HseRiskDetailRequest> response = null;
            HseRiskDetailRequest request = TransformHseData(hseRisk);

            try
            {
                response = await VMService.DataService.SSMarineWorkBasketAPI.SaveHSERisksAssessment(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only a positive RecordsAffected counts as success; a null response, a zero count or
            // a cancellation shows nothing and leaves the list unchanged.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Hse Deleted successfully.");
                SetHSEAssessment(true);
            }

        }
        private bool CanEdit()
        {
            return HseAssessmentList != null && HseAssessmentList.SelectedItem != null;
        }
        private void EditHSECommand()
        {
            var pms = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ScheduleTaskId = _scheduleTaskId,
                SharedObject = HseAssessmentList.SelectedItem,
                IsFinalSave = true,
                OnHseAddedOrLinked = SetHSEAssessment
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHseAssessment(NavigationContext, pms);
        }
        private bool CanDelete()
        {
            return HseAssessmentList != null && HseAssessmentList.SelectedItem != null;
        }
        /// <summary>
        /// The returned task is not awaited, so this command returns at once. Busy state and the
        /// success alert are handled inside DeleteHseAsync.
        /// </summary>
        private void Delete()
        {
            _isDelete = true;
            var r = DeleteHseAsync(HseAssessmentList.SelectedItem);
        }
        /// <summary>
        /// When _isDelete is set, the selected view model itself gets IsDeleted = true before being
        /// copied into the request. Both paths build the request the same way.
        /// </summary>
        private HseRiskDetailRequest TransformHseData(ScheduleTaskHSERiskViewModel hseDetail)
        {
            if (_isDelete)
            {
                hseDetail.IsDeleted = true;
                return SetHseData(hseDetail);
            }
            else { return SetHseData(hseDetail); }
        }
        /// <summary>
        /// Wraps the single risk in a one-item HseRiskList and copies the vessel and PstId ids to
        /// both the header and the item. SourceId and VlkSourceId are sent as null.
        /// </summary>
        private HseRiskDetailRequest SetHseData(ScheduleTaskHSERiskViewModel hseDetail)
        {
            return new HseRiskDetailRequest()
            {
                PstId = hseDetail.PstId,
                VesId = hseDetail.VesId,
                SourceId = null,
                VlkSourceId =  null,
                HseRiskList = new List<HseRiskDetailResponse>
                {
                    new HseRiskDetailResponse()
                    {
                        RnkId =hseDetail.RnkId,
                        PstId = hseDetail.PstId,
                        VesId =   hseDetail.VesId,
                        RiskDate =  hseDetail.RiskDate,
                        VesselTaskRiskControlsRequired =  hseDetail.VesselTaskRiskControlsRequired,
                        VesselTaskRiskHazard = hseDetail.VesselTaskRiskHazard,
                        VesselTaskRiskNumber = hseDetail.VesselTaskRiskNumber,
                        ImpactId = hseDetail.ImpactId,
                        LikelehoodId =  hseDetail.LikelehoodId,
                        TaskName =  hseDetail.TaskName,
                        HsvId =  hseDetail.HsvId,
                        IsDeleted =  Convert.ToBoolean( hseDetail.IsDeleted)
                    }
                }
            };
        }

        /// <summary>
        /// The list's items are cleaned before the list is cleared and cleaned. The other children
        /// are released through their backing fields, so no property-change notifications are
        /// raised for them.
        /// </summary>
        public override void Cleanup()
        {
            if (HseAssessmentList != null)
            {
                HseAssessmentList.CleanupItems();
                HseAssessmentList.Clear();
                HseAssessmentList.Cleanup();
                HseAssessmentList = null;
            }

            if (_vesselHeaderDetail != null) { _vesselHeaderDetail.Cleanup(); _vesselHeaderDetail = null; }
            if (_componentDetail != null) { _componentDetail.Cleanup(); _componentDetail = null; }
            if (_componentHierarchy != null) { _componentHierarchy.Clear(); _componentHierarchy = null; }
            if (_sharedObject != null) { _sharedObject.Cleanup(); _sharedObject = null; }

            _addCommand = null; _editCommand = null; _deleteCommand = null;
            base.Cleanup();
        }
    }
}
