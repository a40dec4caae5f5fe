/*
 * Drives a dialog that requests the outstanding delivery information report, either for one vessel
 * or for an office. Initialise builds the vessel lookup, fills the order-by choices from the enum,
 * starts loading offices in the background and registers the validation rules. Print validates the
 * form, then PrintAsync fetches the report definition, fills its parameters from the current
 * selections and queues the request, keeping the returned id in _reportRequestId. ReportCreated is
 * subscribed in the constructor and removed in Cleanup. It shows the final outcome when a queue
 * response carrying that id arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class OutstandingDeliveryInformationReportViewModel : BaseNavigationViewModel
    {
        #region Variables
        private List<LookupViewModel> _officeList;
        private LookupViewModel _selectedOffice;
        private bool _isVessel;
        /// <summary>
        /// Id returned when the report request is queued; PrintAsync resets it to null first, and
        /// ReportCreated reacts only to responses whose ResponseId equals it.
        /// </summary>
        private string _reportRequestId;
        private VesselLookupControlViewModel _vesselLookupControl;
        private List<OutstandingDeliveryInfoReportOrderBy> _orderByList;
        private OutstandingDeliveryInfoReportOrderBy? _selectedOrderBy;
        private string _vesselId;
        /// <summary>
        /// PDF starts selected while IsExcel is false; PrintAsync picks the Excel report and format
        /// only when IsExcel is true.
        /// </summary>
        private bool _isPDF=true;
        private bool _isExcel;
        private RelayCommand _printCommand;
        #endregion

        #region Properties
        public List<LookupViewModel> OfficeList
        {
            get => _officeList;
            set => Set(() => OfficeList, ref _officeList, value);
        }

        public LookupViewModel SelectedOffice
        {
            get => _selectedOffice;
            set => Set(() => SelectedOffice, ref _selectedOffice, value);
        }

        /// <summary>
        /// Switches between vessel mode and office mode, which decides which validation rule
        /// applies and which report parameters get real values.
        /// </summary>
        public bool IsVessel
        {
            get => _isVessel;
            set
            {
                // Set returns true only when the value actually changed, so selections are cleared
                // on a real switch and not when the same value is assigned again.
                if (Set(() => IsVessel, ref _isVessel, value))
                    LookupTypeChange();
            }
        }

        public VesselLookupControlViewModel VesselLookupControl
        {
            get => _vesselLookupControl;
            set => Set(() => VesselLookupControl, ref _vesselLookupControl, value);
        }

        public List<OutstandingDeliveryInfoReportOrderBy> OrderByList
        {
            get => _orderByList;
            set => Set(() => OrderByList, ref _orderByList, value);
        }

        public OutstandingDeliveryInfoReportOrderBy? SelectedOrderBy
        {
            get => _selectedOrderBy;
            set => Set(() => SelectedOrderBy, ref _selectedOrderBy, value);
        }

        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        public bool IsPDF
        {
            get => _isPDF;
            set { Set(() => IsPDF, ref _isPDF, value); }
        }

        public bool IsExcel
        {
            get => _isExcel;
            set { Set(() => IsExcel, ref _isExcel, value); }
        }
        #endregion

        #region Constructor        
        public OutstandingDeliveryInformationReportViewModel() : base(title: "Outstanding Delivery Information", description: "Outstanding Delivery Information")
        {
            // In the designer only sample data is built: a fixed vessel selection and every
            // order-by value, with the first one selected.
            if (IsInDesignMode)
            {
                VesselLookupControl = new VesselLookupControlViewModel(NavigationContext.DesignContext());
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper> { Entity = new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "Glas001", VesselName = "Lady Astrid", AccountingCompanyId = "1001" }) };
                OrderByList = new List<OutstandingDeliveryInfoReportOrderBy>();

                foreach (OutstandingDeliveryInfoReportOrderBy orderby in Enum.GetValues(typeof(OutstandingDeliveryInfoReportOrderBy)))
                {
                    OrderByList.Add(orderby);
                }

                SelectedOrderBy = OrderByList.FirstOrDefault();
            }
            // The handler is attached for every instance, designer or not; until Cleanup detaches
            // it, the notification service holds a reference to this view model.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #region Commands
        /// <summary>
        /// Created on first access and cached; Cleanup nulls the field, so a later access builds a
        /// new command.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));
        #endregion
        #endregion

        #region Methods

        #region Initialise       
        /// <summary>
        /// Order matters here: the vessel lookup must exist before IsVessel is set, because the
        /// change from the default false calls LookupTypeChange, which clears the lookup's
        /// selection and VesselId.
        /// </summary>
        protected override void Initialise()
        {
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext,
                                                    VesselLookupControl_SelectedItemChanged, new VesselLookupParameter { IsFetchActiveUserResVessel = true });
            IsVessel = true;
            OrderByList = new List<OutstandingDeliveryInfoReportOrderBy>();

            // Each value of OutstandingDeliveryInfoReportOrderBy becomes one choice, in enum
            // order; none is preselected, so the order-by rule fails until the user picks one.
            foreach (OutstandingDeliveryInfoReportOrderBy orderby in Enum.GetValues(typeof(OutstandingDeliveryInfoReportOrderBy)))
            {
                OrderByList.Add(orderby);
            }

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The task is not awaited, so Initialise returns while offices load; the busy mark set
            // inside keeps CanClose false until the fetch ends.
            Task task = GetOfficeList(token);
            CreateValidationRules();
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy are paired in the async methods, so closing is refused while
        /// an office fetch or a print request is still running.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Builds the office choices from a fleet lookup with fixed type and department codes,
        /// starting from a locally added AllOffice entry.
        /// </summary>
        private async Task GetOfficeList(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> officeList = new List<Lookup>();
            officeList.Add(new Lookup() { Description = "AllOffice" });

            try
            {
                // On cancellation the exception is swallowed and only the local entry remains in
                // officeList; the busy mark is removed in finally either way.
                officeList.AddRange(await VMService.DataService.VesselServiceCoreAPI.GetFleetsByTypeAndDept(new GetFleetsByTypeAndDeptRequest { FleetTypeId = "O", DepartmentId = "TECH" }, token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only lookups with a non-blank Identifier are turned into LookupViewModel items.
            if (officeList != null)
                OfficeList = officeList.Where(x => !string.IsNullOrWhiteSpace(x.Identifier)).Select(x =>
                                 new LookupViewModel(x, NavigationContext)).ToList();
        }

        /// <summary>
        /// Clears the selections from the previous mode, so a vessel or office chosen before a
        /// switch does not linger in the form.
        /// </summary>
        private void LookupTypeChange()
        {
            VesselId = null;

            if (VesselLookupControl != null)
                VesselLookupControl.SelectedItem = null;

            if (SelectedOffice != null)
                SelectedOffice = null;
        }
        /// <summary>
        /// Runs when the notification service delivers a queue response; null responses and
        /// responses for other requests are ignored.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                // PrintAsync has already released its busy mark, so none is removed here.
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The outstanding delivery information report has been downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The outstanding delivery information report has failed.");
                }
            }
        }

        private void CreateValidationRules()
        {
            // Vessel is required only in vessel mode; the empty string left by a cleared lookup
            // fails the same way as null.
            AddPropertyValidation(() => VesselId,
                                        new Func<string>(() =>
                                        {
                                            if (IsVessel && string.IsNullOrWhiteSpace(VesselId))
                                                return "Vessel is mandatory.";
                                            return null;
                                        })
                                     );

            // Order by is required in both modes; PrintAsync relies on this when it reads
            // SelectedOrderBy.Value.
            AddPropertyValidation(() => SelectedOrderBy,
                                        new Func<string>(() =>
                                        {
                                            return !SelectedOrderBy.HasValue ? "Select order by." : null;
                                        })
                                     );

            // Office is required only in office mode; an office with a blank Identifier passes
            // only when its Description is AllOffice.
            AddPropertyValidation(() => SelectedOffice, new Func<string>(() =>
               {
                   if (!IsVessel && (SelectedOffice == null || (string.IsNullOrWhiteSpace(SelectedOffice.Identifier) && SelectedOffice.Description != "AllOffice")))
                       return "Office is mandatory.";

                   return null;
               })
            );

        }
        #endregion

        #region Events
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A cleared selection yields an empty string rather than null, which still fails the
            // vessel rule in vessel mode.
            VesselId = selectedItem != null ? selectedItem.Entity.VesselId : string.Empty;
        }

        #endregion
        private void Print()
        {
            // Validate gates the request, so PrintAsync can assume the vessel or office and the
            // order-by value needed for the current mode are present.
            if (this.Validate())
            {
                // The task is not awaited; Print returns at once and PrintAsync reports its
                // outcome through alerts.
                var task = PrintAsync();
            }
        }
        private async System.Threading.Tasks.Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Reset first so that a missing, failed or cancelled attempt leaves a blank id, which
            // the finally block reports as an error.
            _reportRequestId = null;

            try
            {
                // The Excel or PDF report definition is looked up by the key of the matching
                // ReportMaster value; IsExcel alone decides which.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel == true ? EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.PurchasingOutstandingDeliveryInformationExcelReport) : EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.PurchasingOutstandingDeliveryInformationReport), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = IsExcel == true ? ReportExportTypes.Excel : ReportExportTypes.PDF;

                    // Parameters are matched by substring and each check is independent, so a name
                    // containing several patterns ends with the value of the last match. For
                    // example, in vessel mode @vesselId gets the selected vessel's id, while
                    // @identifier and OfficeName get empty strings.
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@vesselId"))
                        {
                            if (IsVessel) reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.VesselId }; else reportParameter.ValueToSet = new List<object>() { string.Empty };
                        }

                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            if (IsVessel) reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.AccountingCompanyId }; else reportParameter.ValueToSet = new List<object>() { string.Empty };
                        }

                        if (reportParameter.ParameterName.Contains("@orderBy"))
                        {
                            // Sent as the key value EnumsHelper gives for the selected order.
                            reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetKeyValue<OutstandingDeliveryInfoReportOrderBy>(SelectedOrderBy.Value) };
                        }

                        if (reportParameter.ParameterName.Contains("VesselName"))
                        {
                            if (IsVessel) reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.VesselName }; else reportParameter.ValueToSet = new List<object>() { string.Empty };
                        }

                        if (reportParameter.ParameterName.Contains("@identifier"))
                        {
                            if (!IsVessel)
                                reportParameter.ValueToSet = new List<object>() { SelectedOffice.Identifier };
                            else
                                reportParameter.ValueToSet = new List<object>() { string.Empty };
                        }

                        if (reportParameter.ParameterName.Contains("OfficeName"))
                        {
                            if (!IsVessel)
                                reportParameter.ValueToSet = new List<object>() { SelectedOffice.Description };
                            else
                                reportParameter.ValueToSet = new List<object>() { string.Empty };
                        }
                    }
                    // A null or blank id returned here is treated as failure by the finally block.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy mark is released before the alerts, so closing is allowed as soon as
                // the request is queued or has failed.
                RemoveIsBusy();
                // A blank id, after a missing report, cancellation or an empty reply, shows the
                // error alert.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    // This only confirms queuing; the final success or failure alert comes later
                    // from ReportCreated.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                }
            }
        }

        /// <summary>
        /// Detaches the notification handler first, then releases the child view models and lists,
        /// calling base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;

            if (OrderByList != null)
            {
                OrderByList.Clear();
                OrderByList = null;
            }

            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            if (_officeList != null)
            {
                // Each office item is cleaned up before the list is dropped; the selected office
                // is cleaned separately below.
                _officeList.ForEach(x => x.Cleanup());
                _officeList.Clear();
                _officeList = null;
            }

            if (_selectedOffice != null)
            {
                _selectedOffice.Cleanup();
                _selectedOffice = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
