/*
 * Holds the side-panel state for one reported work order in the work basket. The constructor takes
 * the selected work order and copies its JSA flags. Once SelectedVessel is set, GetDetails fetches
 * the reported detail for that vessel and work order and spreads it into bindable properties for
 * the detail, symptoms, related-job flag and parts used. Two lazily built commands use the same
 * vessel and work order to open the report form or the work order screen. Reset clears the loaded
 * detail between selections, while Cleanup tears down the children this instance holds, including
 * the work order it was given.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class ReportedWOSideDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Work order chosen in the basket, supplied by the constructor; this instance also cleans
        /// it up in Cleanup.
        /// </summary>
        private WorkBasketDetailResponseViewModel _selectedWorkOrder = null;
        private ReportedWorkOrderDetailViewModel _reportedWODetails = null;
        private SpecialisedObservableCollection<SearchPartResponseViewModel> _partsUsed = null;
        private bool _isComponentCounterReadingsUpdated;
        private UserMenuItem _selectedVessel = null;
        private string _symptomsObserved = null;
        private string _otherSymptomsObserved = null;
        private bool _showOtherSymptoms = false;
        private bool _hasRelatedJobs = false;
        private bool _isJsaRequired;
        private bool _isJsaPermit;

        /// <summary>
        /// The JSA flags are copied once here, so later changes on the work order object are not
        /// reflected in IsJsaPermit and IsJsaRequired.
        /// </summary>
        public ReportedWOSideDetailsViewModel(INavigationContext context, WorkBasketDetailResponseViewModel selectedWorkOrder) : base(context)
        {
            _selectedWorkOrder = selectedWorkOrder;
            if (_selectedWorkOrder != null)
            {
                IsJsaPermit = _selectedWorkOrder.JsaPermitRequired;
                IsJsaRequired = _selectedWorkOrder.JsaRequired;
            }
        }
        /// <summary>
        /// Parameterless constructor for the designer; it runs on a design navigation context and
        /// leaves every field unset.
        /// </summary>
        public ReportedWOSideDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #region Public Properties
        public ReportedWorkOrderDetailViewModel ReportedWODetails
        {
            get
            {
                return _reportedWODetails;
            }
            set
            {
                Set(() => ReportedWODetails, ref _reportedWODetails, value);
            }
        }
        public SpecialisedObservableCollection<SearchPartResponseViewModel> PartsUsed
        {
            get
            {
                return _partsUsed;
            }
            set
            {
                Set(() => PartsUsed, ref _partsUsed, value);
            }
        }

        public bool IsComponentCounterReadingsUpdated
        {
            get
            {
                return _isComponentCounterReadingsUpdated;
            }
            set
            {
                Set(() => IsComponentCounterReadingsUpdated, ref _isComponentCounterReadingsUpdated, value);
            }
        }
        /// <summary>
        /// Must be set before GetDetails, ViewReportForm or WorkDoneDetailsCommand do anything,
        /// since each returns early while it is null.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }
        /// <summary>
        /// Comma-separated descriptions of every reported symptom, for example "Leak, Other";
        /// filled by SetSymptoms and cleared by Reset.
        /// </summary>
        public string SymptomsObeserved
        {
            get
            {
                return _symptomsObserved;
            }
            set
            {
                Set(() => SymptomsObeserved, ref _symptomsObserved, value);
            }
        }
        public string OtherSymptomsObserved
        {
            get
            {
                return _otherSymptomsObserved;
            }
            set
            {
                Set(() => OtherSymptomsObserved, ref _otherSymptomsObserved, value);
            }
        }
        /// <summary>
        /// True when any reported symptom carries the OTHER key, which is exactly when
        /// OtherSymptomsObserved holds that symptom's free-text comment.
        /// </summary>
        public bool ShowOtherSymptoms
        {
            get
            {
                return _showOtherSymptoms;
            }
            set
            {
                Set(() => ShowOtherSymptoms, ref _showOtherSymptoms, value);
            }
        }
        public bool HasRelatedJobs
        {
            get
            {
                return _hasRelatedJobs;
            }
            set
            {
                Set(() => HasRelatedJobs, ref _hasRelatedJobs, value);
            }
        }
        public bool IsJsaRequired
        {
            get
            {
                return _isJsaRequired;
            }
            set
            {
                Set(() => IsJsaRequired, ref _isJsaRequired, value);
            }
        }
        public bool IsJsaPermit
        {
            get
            {
                return _isJsaPermit;
            }
            set
            {
                Set(() => IsJsaPermit, ref _isJsaPermit, value);
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Both commands are built on first access and reused; Cleanup nulls the fields, so a later
        /// access builds new instances.
        /// </summary>
        private RelayCommand _viewReportFormCommand = null;
        public RelayCommand ViewReportFormCommand
        {
            get
            {
                if (_viewReportFormCommand == null) _viewReportFormCommand = new RelayCommand(ViewReportForm);
                return _viewReportFormCommand;
            }
        }

        private RelayCommand _workDoneDetailsCommand = null;
        public RelayCommand WorkDoneDetailsCommand
        {
            get
            {
                if (_workDoneDetailsCommand == null) _workDoneDetailsCommand = new RelayCommand(NavigateWorkOrder);
                return _workDoneDetailsCommand;
            }
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Get reported work order detail from api
        /// </summary>
        public async Task GetDetails(CancellationToken token)
        {
            // Without a vessel or work order there is nothing to request, so the call returns
            // without touching the busy state.
            if (_selectedVessel == null || _selectedWorkOrder == null)
            {
                return;
            }
            // AddIsBusy is matched by RemoveIsBusy in the finally block, so the busy indicator
            // clears on success, cancellation or any other exception; exceptions other than
            // cancellation still propagate after that.
            AddIsBusy();
            ReportedWorkOrderDetail response = null;
            try
            {
                GetReportedWODetailRequest request = new GetReportedWODetailRequest { VesselId = _selectedVessel.Identifier, WorkOrderId = _selectedWorkOrder.WorkOrderId };
                response = await VMService.DataService.VesselServiceCoreAPI.GetReportedWODetail(request, token);
            }
            catch (OperationCanceledException)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }
            // Cancellation or a null reply leaves response null, so the current properties are
            // kept unchanged.
            if (response != null)
                UpdateReportedDetails(response);
        }

        /// <summary>
        /// update details
        /// </summary>
        private void UpdateReportedDetails(ReportedWorkOrderDetail response)
        {

            // A new detail view model replaces the previous reference each time details are
            // loaded.
            ReportedWODetails = new ReportedWorkOrderDetailViewModel(response, NavigationContext);

            // Symptoms and parts are only written when the response has entries; otherwise those
            // properties keep their current values, which Reset clears between selections.
            // HasRelatedJobs, by contrast, is recomputed on every load.
            if (response.WorkOrderSymptoms != null && response.WorkOrderSymptoms.Any())
                SetSymptoms(response.WorkOrderSymptoms);

            HasRelatedJobs = response.RelatedJobs != null && response.RelatedJobs.Any();

            if (response.PartsUsed != null && response.PartsUsed.Any())
                PartsUsed = new SpecialisedObservableCollection<SearchPartResponseViewModel>(NavigationContext, response.PartsUsed.Select(part => new SearchPartResponseViewModel(part, NavigationContext)));
        }


        /// <summary>
        /// Example: symptoms Noise and Other, where Other has PwsId equal to the OTHER key and
        /// comment "belt slipping", give SymptomsObeserved "Noise, Other", ShowOtherSymptoms true
        /// and OtherSymptomsObserved "belt slipping". Only the comment of the first OTHER entry is
        /// used.
        /// </summary>
        private void SetSymptoms(List<WorkOrderSymptomDetail> WorkOrderSymptoms)
        {
            SymptomsObeserved = String.Join(", ", WorkOrderSymptoms.Select(symptom => symptom.SymptomDescription).ToList());
            ShowOtherSymptoms = WorkOrderSymptoms.Any(x => x.PwsId == WorkOrderSymptom.OTHER.GetKeyValue());
            if (ShowOtherSymptoms)
                OtherSymptomsObserved = WorkOrderSymptoms.Where(x => x.PwsId == WorkOrderSymptom.OTHER.GetKeyValue()).FirstOrDefault().SymptomComment;
        }

        /// <summary>
        /// Opens the report form grouped by the reported job record, with the work order as the
        /// group. Does nothing until a vessel is selected.
        /// </summary>
        private void ViewReportForm()
        {
            if (_selectedVessel == null)
            {
                return;
            }
            // GroupingId and WorkOrderId come from the loaded detail and are null until GetDetails
            // has filled ReportedWODetails. Migration is flagged only when the detail has a
            // non-blank PjlId and its own IsReportFormMigrationRequired is true; a blank or
            // missing PjlId gives false.
            var reportParam = new ReportFormParameters
            {
                ParentTable = FormParentTable.PJL,
                GroupingId = ReportedWODetails?.PjlId,
                GroupTable = FormGroupTable.PWO,
                IsDataMigrationRequired = !string.IsNullOrWhiteSpace(ReportedWODetails?.PjlId) ? ReportedWODetails.IsReportFormMigrationRequired : false,
                VesselName = _selectedVessel.DisplayText,
                ComponentName = _selectedWorkOrder?.ComponentName,
                JobName = _selectedWorkOrder?.JobName,
                VesselId = _selectedVessel.Identifier,
                ComponentId = _selectedWorkOrder?.ComponentId,
                WorkOrderId = ReportedWODetails?.PwoId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(NavigationContext, reportParam);
        }

        /// <summary>
        /// Clears loaded data for reuse with another selection. The parts collection is emptied in
        /// place after its items are cleaned up, so bindings keep the same instance, and
        /// ReportedWODetails is cleaned up while the property still refers to it.
        /// </summary>
        public void Reset()
        {

            if (ReportedWODetails != null) ReportedWODetails.Cleanup();

            if (_partsUsed != null) { _partsUsed.CleanupItems(); _partsUsed.Clear(); }
            SymptomsObeserved = null;
            ShowOtherSymptoms = false;
            OtherSymptomsObserved = null;
            HasRelatedJobs = false;
        }

        /// <summary>
        /// Opens the work order screen for the selected work order, with ParentId tying it to this
        /// view model's ID; nothing happens unless both work order and vessel are set.
        /// </summary>
        private void NavigateWorkOrder()
        {
            if (_selectedWorkOrder != null && _selectedVessel != null)
            {
                PMSNavigationParameter parameters = new PMSNavigationParameter
                {
                    WorkOrderId = _selectedWorkOrder.WorkOrderId,
                    ScheduleTaskId = _selectedWorkOrder.ScheduleTaskId,
                    ComponentId = _selectedWorkOrder.ComponentId,
                    ParentId = this.ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = this.SelectedVessel
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(parameters);
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up and drops each child this instance holds, including the work order passed to
        /// the constructor, before the base cleanup; the instance should not be used afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedWorkOrder != null)
            {
                _selectedWorkOrder.Cleanup();
                _selectedWorkOrder = null;
            }
            if (_reportedWODetails != null)
            {
                _reportedWODetails.Cleanup();
                _reportedWODetails = null;
            }
            if (_partsUsed != null)
            {
                _partsUsed.Cleanup();
                _partsUsed = null;
            }
            _workDoneDetailsCommand = null;
            _viewReportFormCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
