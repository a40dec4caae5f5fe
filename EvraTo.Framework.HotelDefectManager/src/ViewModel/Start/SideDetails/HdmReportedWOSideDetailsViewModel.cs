/*
 * Shows the details of one reported hotel work order in a side panel. The constructor only stores
 * the work order and the crew-task flag. A caller must set SelectedVessel and then await
 * GetDetails, which fetches the detail from the VesselHDM service. UpdateReportedDetails then
 * fills the bindable properties: the detail view model, the symptom text, the "Other" comment and
 * the parts used. Both commands read the stored work order and the loaded detail to open the
 * report form or the work order view. Reset clears what is shown so the panel can be reused, and
 * Cleanup releases the objects this instance holds.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using HotelDefectWorkBasketResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    public class HdmReportedWOSideDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Private variables

        /// <summary>
        /// Work order passed to the constructor. It supplies the HdwId for the fetch and the ids
        /// used in navigation, and Cleanup calls its Cleanup, so this view model treats it as its
        /// own.
        /// </summary>
        private HotelDefectWorkBasketResponseViewModel _selectedWorkOrder;
        private bool _isFromCrewtask;

        private ReportedScheduledHotelWODetailViewModel _reportedWODetails;
        private SpecialisedObservableCollection<HotelDefectComponentSpares> _partsUsed;
        private bool _isComponentCounterReadingsUpdated;
        private UserMenuItem _selectedVessel;
        private string _symptomsObserved;
        private string _otherSymptomsObserved;
        private bool _showOtherSymptoms;
        private bool _hasRelatedJobs;

        private RelayCommand _viewReportFormCommand;
        private RelayCommand _workDoneDetailsCommand;
        #endregion

        #region Public properties

        public ReportedScheduledHotelWODetailViewModel ReportedWODetails
        {
            get { return _reportedWODetails; }
            set { Set(() => ReportedWODetails, ref _reportedWODetails, value); }
        }
        public SpecialisedObservableCollection<HotelDefectComponentSpares> PartsUsed
        {
            get { return _partsUsed; }
            set { Set(() => PartsUsed, ref _partsUsed, value); }
        }
        public bool IsComponentCounterReadingsUpdated
        {
            get { return _isComponentCounterReadingsUpdated; }
            set { Set(() => IsComponentCounterReadingsUpdated, ref _isComponentCounterReadingsUpdated, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public string SymptomsObeserved
        {
            get { return _symptomsObserved; }
            set { Set(() => SymptomsObeserved, ref _symptomsObserved, value); }
        }
        public string OtherSymptomsObserved
        {
            get { return _otherSymptomsObserved; }
            set { Set(() => OtherSymptomsObserved, ref _otherSymptomsObserved, value); }
        }
        public bool ShowOtherSymptoms
        {
            get { return _showOtherSymptoms; }
            set { Set(() => ShowOtherSymptoms, ref _showOtherSymptoms, value); }
        }
        public bool HasRelatedJobs
        {
            get { return _hasRelatedJobs; }
            set { Set(() => HasRelatedJobs, ref _hasRelatedJobs, value); }
        }
        public RelayCommand ViewReportFormCommand { get { return _viewReportFormCommand ?? (_viewReportFormCommand = new RelayCommand(ViewReportForm)); } }
        public RelayCommand WorkDoneDetailsCommand { get { return _workDoneDetailsCommand ?? (_workDoneDetailsCommand = new RelayCommand(NavigateWorkOrder)); } }

        #endregion

        #region Constructor
        /// <summary>
        /// Loads nothing here. Details appear only after SelectedVessel is set and GetDetails is
        /// awaited.
        /// </summary>
        public HdmReportedWOSideDetailsViewModel(INavigationContext context, HotelDefectWorkBasketResponseViewModel selectedWorkOrder, bool isFromCrewTask) : base(context)
        {
            _selectedWorkOrder = selectedWorkOrder;
            _isFromCrewtask = isFromCrewTask;

        }
        /// <summary>
        /// Design-time constructor. The work order stays null, so GetDetails returns at once and no
        /// fetch is made.
        /// </summary>
        public HdmReportedWOSideDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Exposed methods
        /// <summary>
        /// Returns quietly, with no busy state, when the vessel or the work order is missing. A
        /// cancelled request is swallowed and leaves response null, so the properties already shown
        /// stay. Other exceptions still reach the caller after the finally block.
        /// </summary>
        public async Task GetDetails(CancellationToken token)
        {
            if (_selectedVessel == null || _selectedWorkOrder == null)
                return;
            // Paired with RemoveIsBusy in the finally block, so the busy state is released on
            // success, on cancellation and on error.
            AddIsBusy();
            ReportedScheduledHotelWODetail response = null;
            try
            {
                response = await VMService.DataService.VesselHDMService.GetScheduledHotelWODetail(new GetScheduledHotelWODetailRequest
                {
                    VesselId = _selectedVessel.Identifier,
                    HdwId = _selectedWorkOrder.HdwId
                }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null)
                UpdateReportedDetails(response);
        }


        /// <summary>
        /// ReportedWODetails is replaced on every call. When the response has no symptoms or no
        /// parts, the values from an earlier load stay in place, and only Reset clears them.
        /// </summary>
        private void UpdateReportedDetails(ReportedScheduledHotelWODetail response)
        {
            ReportedWODetails = new ReportedScheduledHotelWODetailViewModel(response, NavigationContext);
            if (response.WorkOrderSymptoms != null && response.WorkOrderSymptoms.Any())
            {
                SetSymptoms(response.WorkOrderSymptoms);
            }
            if (response.PartsUsed != null && response.PartsUsed.Any())
            {
                PartsUsed = new SpecialisedObservableCollection<HotelDefectComponentSpares>(NavigationContext, response.PartsUsed);
            }
        }

        /// <summary>
        /// Joins every description, for example "Leak" and "Other" give "Leak, Other". If any entry
        /// has the Other key, the Comment of the first such entry is shown. If none has it,
        /// OtherSymptomsObserved is left unchanged.
        /// </summary>
        private void SetSymptoms(List<HDMReportWorkOrderSymptom> WorkOrderSymptoms)
        {
            SymptomsObeserved = string.Join(", ", WorkOrderSymptoms.Select(symptom => symptom.SymptomDescription).ToList());
            ShowOtherSymptoms = WorkOrderSymptoms.Any(x => x.PwsId == EnumsHelper.GetKeyValue(WorkOrderSymptom.Other));
            if (ShowOtherSymptoms)
                OtherSymptomsObserved = WorkOrderSymptoms.Where(x => x.PwsId == EnumsHelper.GetKeyValue(WorkOrderSymptom.Other)).FirstOrDefault().Comment;

        }


        /// <summary>
        /// Builds the report form request from the loaded detail. PjlId is the grouping id, and the
        /// migration flag comes from the detail only when PjlId is not blank, otherwise it is
        /// false. _selectedVessel is read without a null check, so SelectedVessel must be set
        /// before this command runs.
        /// </summary>
        private void ViewReportForm()
        {
            ReportFormParameters reportFormParameters = new ReportFormParameters();
            reportFormParameters.ParentTable = FormParentTable.HDM;
            reportFormParameters.GroupingId = ReportedWODetails?.PjlId;
            reportFormParameters.GroupTable = FormGroupTable.c_HDM_PlannedJobSchedule;
            reportFormParameters.IsDataMigrationRequired = ReportedWODetails != null && !string.IsNullOrWhiteSpace(ReportedWODetails.PjlId) ? ReportedWODetails.IsReportFormMigrationRequired : false;
            reportFormParameters.VesselName = _selectedVessel.DisplayText;
            reportFormParameters.ComponentName = _selectedWorkOrder?.EquipmentName;
            reportFormParameters.JobName = ReportedWODetails?.JobName;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(NavigationContext, reportFormParameters);
        }
        /// <summary>
        /// Clears the shown data but keeps the work order, the vessel and the PartsUsed instance,
        /// which is emptied rather than replaced. ReportedWODetails is cleaned up but still
        /// referenced until the next load. IsComponentCounterReadingsUpdated is not reset.
        /// </summary>
        public void Reset()
        {
            ReportedWODetails?.Cleanup();

            if (_partsUsed != null)
            {
                _partsUsed.CleanupItems();
                _partsUsed.Clear();
            }
            SymptomsObeserved = null;
            ShowOtherSymptoms = false;
            OtherSymptomsObserved = null;
            HasRelatedJobs = false;
        }

        /// <summary>
        /// The vessel for navigation is built from the work order's VesId rather than from
        /// SelectedVessel. ParentId is this view model's ID, and the work order must not be null.
        /// </summary>
        private void NavigateWorkOrder()
        {
            var input = new NavigateWorkOrderViewModel()
            {
                WorkOrderId = _selectedWorkOrder.HdwId,
                ParentId = ID,
                ComponentId = _selectedWorkOrder.PtrId,
                WorkOrderStatusId = _selectedWorkOrder.StatusId,
                SelectedVessel = new UserMenuItem { Identifier = _selectedWorkOrder.VesId},
                IsCrewTaskView = _isFromCrewtask,
                IsComponentCounterUpdated = _isComponentCounterReadingsUpdated
            };

            VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrder(input);
        }

        #endregion

        #region Clean up
        /// <summary>
        /// Cleans up and drops each held object. The commands are nulled, so their getters would
        /// build new ones if read again. base.Cleanup runs last.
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
