/*
 * Backs a dialog that shows a reported work order's details, symptoms and used parts, and closes
 * that work order on request. Refresh takes the selected vessel, work order, parent id and counter
 * flag from a parameter dictionary. When both the vessel and work order ids are present, it
 * fetches the reported details under the busy indicator and a fresh cancellation token. The
 * response fills the details view model, a comma-joined symptom summary with the free-text "other"
 * comment, and the parts list. Closing sends a Closed status update for the single work order and,
 * on success, alerts the user, broadcasts a refresh message and closes the dialog; a separate
 * command navigates to the work order.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.CloseWorkOrder
{
    public class HmmCloseWorkOrderDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Filled only by ExtractParameters; it stays null when the vessel entry is missing or not
        /// a UserMenuItem, which makes the detail fetch return early.
        /// </summary>
        private string _vesselId;
        private HotelDefectWorkBasketResponseViewModel _selectedWorkOrder;
        private UserMenuItem _selectedVessel;
        private string _parentId;
        /// <summary>
        /// Stays null without a selected work order, which makes both the detail fetch and the
        /// close request return early.
        /// </summary>
        private string _workOrderId;
        private string _workIndicationTypeId;
        private bool _isComponentCounterReadingsUpdated;
        /// <summary>
        /// Starts at 175, and only the RemarksHeight setter changes it.
        /// </summary>
        private int _remarksHeight = 175;

        private ReportedScheduledHotelWODetailViewModel _reportedWODetails;
        private SpecialisedObservableCollection<HotelDefectComponentSparesViewModel> _partsUsed;
        private string _symptomsObserved;
        private string _otherSymptomsObserved;
        private bool _showOtherSymptoms;
        private bool _hasRelatedJobs;

        private RelayCommand _closeWorkOrderCommand;
        private RelayCommand _viewReportFormCommand;
        private RelayCommand _workDoneDetailsCommand;
        #endregion

        #region Bindable Properties

        public ReportedScheduledHotelWODetailViewModel ReportedWODetails
        {
            get { return _reportedWODetails; }
            set { Set(() => ReportedWODetails, ref _reportedWODetails, value); }
        }

        public SpecialisedObservableCollection<HotelDefectComponentSparesViewModel> PartsUsed
        {
            get { return _partsUsed; }
            set { Set(() => PartsUsed, ref _partsUsed, value); }
        }

        /// <summary>
        /// Holds the comma-joined descriptions built by SetSymptoms and stays null when the
        /// response has no symptoms.
        /// </summary>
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

        /// <summary>
        /// True when any symptom carries the "other symptoms" key; OtherSymptomsObserved is
        /// assigned only in that case.
        /// </summary>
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

        public int RemarksHeight { get { return _remarksHeight; } set { Set(() => RemarksHeight, ref _remarksHeight, value); } }
        #endregion

        #region Command Properties

        public RelayCommand CloseWorkOrderCommand
        {
            // Each command is created lazily on first read and cached until Cleanup nulls it.
            get { return _closeWorkOrderCommand ?? (_closeWorkOrderCommand = new RelayCommand(CloseWorkOrder, CanCloseWorkOrder)); }
        }

        public RelayCommand ViewReportFormCommand
        {
            get { return _viewReportFormCommand ?? (_viewReportFormCommand = new RelayCommand(ViewReportForm)); }
        }

        public RelayCommand WorkDoneDetailsCommand
        {
            get { return _workDoneDetailsCommand ?? (_workDoneDetailsCommand = new RelayCommand(NavigateWorkOrder)); }
        }

        #endregion

        #region Constructor

        public HmmCloseWorkOrderDialogViewModel()
            : base("Close Work Order", "Close work order dialog box.", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Parameters must be extracted first because the fetch reads _vesselId and _workOrderId.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            GetReportedWorkOrderDetails();
        }

        #endregion

        #region Private Methods       

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves every field unchanged. All four keys must exist or
            // the indexer throws; Convert.ToString(null) gives an empty string and
            // Convert.ToBoolean(null) gives false.
            if (parameter is Dictionary<String, Object>)
            {
                Dictionary<String, Object> dic = parameter as Dictionary<String, Object>;

                _selectedVessel = dic["SelectedVessel"] as UserMenuItem;
                _selectedWorkOrder = dic["SelectedWorkOrder"] as HotelDefectWorkBasketResponseViewModel;
                _parentId = Convert.ToString(dic["ParentId"]);
                _isComponentCounterReadingsUpdated = Convert.ToBoolean(dic["IsComponentCounterUpdated"]);

                if (_selectedWorkOrder != null)
                {
                    _workOrderId = _selectedWorkOrder.HdwId;
                    _workIndicationTypeId = _selectedWorkOrder.IndicationTypeId;
                }

                if (_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                }
            }
        }

        private async Task GetReportedWorkOrderDetails()
        {
            // Without both identifiers no request is sent and the busy indicator is never raised.
            if (string.IsNullOrWhiteSpace(_vesselId) || string.IsNullOrWhiteSpace(_workOrderId))
            {
                return;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            ReportedScheduledHotelWODetail response = null;

            try
            {
                response = await VMService.DataService.VesselHDMService.GetScheduledHotelWODetail(new GetScheduledHotelWODetailRequest { VesselId = _vesselId, HdwId = _workOrderId }, token);
            }
            catch (OperationCanceledException)
            {
                //Ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves response null, so the dialog keeps whatever it showed
            // before.
            if (response != null)
            {
                UpdateReportedDetails(response);
            }
        }

        private void UpdateReportedDetails(ReportedScheduledHotelWODetail response)
        {
            ReportedWODetails = new ReportedScheduledHotelWODetailViewModel(response, NavigationContext);

            // Symptoms and parts are replaced only when the response has entries, so empty lists
            // keep the previous values.
            if (response.WorkOrderSymptoms != null && response.WorkOrderSymptoms.Any())
            {
                SetSymptoms(response.WorkOrderSymptoms);
            }

            if (response.PartsUsed != null && response.PartsUsed.Any())
            {
                PartsUsed = new SpecialisedObservableCollection<HotelDefectComponentSparesViewModel>(NavigationContext, response.PartsUsed.Select(part => new HotelDefectComponentSparesViewModel(part, NavigationContext)));
            }
        }

        private void SetSymptoms(List<HDMReportWorkOrderSymptom> WorkOrderSymptoms)
        {
            // For the descriptions "Leak" and "Noise" this gives "Leak, Noise".
            SymptomsObeserved = string.Join(", ", WorkOrderSymptoms.Select(symptom => symptom.SymptomDescription).ToList());
            ShowOtherSymptoms = WorkOrderSymptoms.Any(x => x.PwsId == WorkOrderSymptom.OtherSymptoms.GetKeyValue());
            if (ShowOtherSymptoms == true)
            {
                // FirstOrDefault cannot return null here because the Any check above tested the
                // same condition; only the first matching symptom's Comment is shown.
                OtherSymptomsObserved = WorkOrderSymptoms.Where(x => x.PwsId == WorkOrderSymptom.OtherSymptoms.GetKeyValue()).FirstOrDefault().Comment;
            }
        }

        private bool CanCloseWorkOrder()
        {
            return true;
        }

        private void CloseWorkOrder()
        {
            CloseWorkOrderAsync();
        }

        private async Task CloseWorkOrderAsync()
        {
            if (string.IsNullOrWhiteSpace(_workOrderId))
            {
                return;
            }

            AddIsBusy();

            // The status request takes a list, which here holds only the current work order id.
            var workOrderIds = new List<string>();
            workOrderIds.Add(_workOrderId);

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            UpdateResponse<Boolean> result = null;

            var request = new HotelWOStatusUpdateRequest { HdwIds = workOrderIds, WorkOrderStatus = HotelDefectWorkOrderStatus.Closed };

            try
            {
                // Cancellation is swallowed below, and the finally block lowers the busy indicator
                // on every path.
                result = await VMService.DataService.VesselHDMService.UpdateHotelWOStatus(request, false, token);
            }
            catch (OperationCanceledException)
            {
                //Ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // Closing steps run only when OperationSuccess is true; a cancelled or failed call
            // leaves the dialog open.
            if (result != null && result.OperationSuccess)
            {
                PerformClosingActions();                
            }
        }

        private void PerformClosingActions()
        {
            VMService.DialogService.AlertOnUI(MessageType.Information, "Defect closed successfully.");

            // Sent with a fixed token rather than _parentId, so only recipients registered under
            // that token receive it.
            Messenger.Default.Send<Boolean>(true, "RefreshPendingReviews");

            CloseAfterSave();
        }

        private void ViewReportForm()
        {
        }

        private ReportFormParameters GetReportFormParameters()
        {
            // GroupingId and the migration flag come from the loaded details;
            // IsDataMigrationRequired is false when the details or their PjlId are missing.
            ReportFormParameters parameters = new ReportFormParameters
            {
                ParentTable = FormParentTable.HDMWorkOrder,
                GroupingId = ReportedWODetails != null ? ReportedWODetails.PjlId : null,
                GroupTable = FormGroupTable.HotelDefectManager,
                IsDataMigrationRequired = !(ReportedWODetails == null || string.IsNullOrWhiteSpace(ReportedWODetails.PjlId)) ? ReportedWODetails.IsReportFormMigrationRequired : false,
                VesselName = _selectedVessel.DisplayText,
                ComponentName = _selectedWorkOrder != null ? _selectedWorkOrder.EquipmentName : null,
                JobName = _selectedWorkOrder != null ? _selectedWorkOrder.DefectDescription : null,
            };

            return parameters;
        }

        private void NavigateWorkOrder()
        {
            // Navigation needs both selections. ParentId carries this dialog's own ID, and the
            // vessel is passed as a new menu item holding only its id and display text.
            if (_selectedWorkOrder != null && _selectedVessel != null)
            {
                NavigateWorkOrderViewModel parameters = new NavigateWorkOrderViewModel
                {
                    WorkOrderId = _selectedWorkOrder.HdwId,
                    ParentId = ID,

                    ComponentId = _selectedWorkOrder.PtrId,
                    WorkOrderStatusId = _selectedWorkOrder.StatusId,

                    SelectedVessel = new UserMenuItem { Identifier = _vesselId, DisplayText = _selectedVessel.DisplayText },
                    IsComponentCounterUpdated = _isComponentCounterReadingsUpdated
                };

                VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrder(parameters);
            }
        }

        /// <summary>
        /// The commands are nulled so the getters would build new ones. The parts, the details and
        /// the selected work order are cleaned up, while the vessel reference is only dropped. The
        /// selected work order arrived through the parameter dictionary, so its Cleanup runs on the
        /// very instance the caller passed in.
        /// </summary>
        public override void Cleanup()
        {
            // Command objects cleanup
            _closeWorkOrderCommand = null;
            _viewReportFormCommand = null;
            _workDoneDetailsCommand = null;

            if (_partsUsed != null)
            {
                _partsUsed.Cleanup();
                _partsUsed = null;
            }

            if (_reportedWODetails != null)
            {
                _reportedWODetails.Cleanup();
                _reportedWODetails = null;
            }

            if (_selectedWorkOrder != null)
            {
                _selectedWorkOrder.Cleanup();
                _selectedWorkOrder = null;
            }

            if (_selectedVessel != null)
            {                
                _selectedVessel = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
