/*
 * Shows the unique identifiers and serial numbers recorded for one order line, beside a vessel
 * header. RefreshAsync first copies values from a PMSNavigationParameter into fields and bindable
 * properties. It then swaps the cancellation token and runs the vessel header load and the serial
 * number fetch at the same time, awaiting both. The serial number fetch calls the purchasing data
 * service only when GetRequest builds a request, and it assigns Identifiers whenever that call
 * finishes or is cancelled. Both loads raise and lower the shared busy count around their awaits,
 * and Cleanup releases both child view models before the base cleanup.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder.UniqueIdentifier
{
    public class ViewUniqueIdentifierDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Values taken from the navigation parameter: _vesselId and _vivId decide whether
        /// GetRequest builds a request, and _rodId becomes the request's OrderLineId.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _vivId;
        private string _rodId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private int _totalReceivedQuantity;
        private string _partName;
        private string _makerRefNo;
        private string _plateSheetNo;
        private string _drawingPosition;
        private SpecialisedObservableCollection<OrderLineSerialNumberDetailResponseViewModel> _identifiers;

        #region Properties
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Filled from the parameter's ReqQuantity in ExtractParameters, not counted from the
        /// fetched identifiers.
        /// </summary>
        public int TotalReceivedQuantity
        {
            get
            {
                return _totalReceivedQuantity;
            }

            set
            {
                Set(() => TotalReceivedQuantity, ref _totalReceivedQuantity, value);
            }
        }

        public string PartName
        {
            get
            {
                return _partName;
            }

            set
            {
                Set(() => PartName, ref _partName, value);
            }
        }

        public string MakerRefNo
        {
            get
            {
                return _makerRefNo;
            }

            set
            {
                Set(() => MakerRefNo, ref _makerRefNo, value);
            }
        }

        public string PlateSheetNo
        {
            get
            {
                return _plateSheetNo;
            }

            set
            {
                Set(() => PlateSheetNo, ref _plateSheetNo, value);

            }
        }

        public string DrawingPosition
        {
            get
            {
                return _drawingPosition;
            }

            set
            {
                Set(() => DrawingPosition, ref _drawingPosition, value);
            }
        }

        /// <summary>
        /// Replaced as a whole by GetSpareSerialNumberDetails on each refresh and never changed in
        /// place here, so the view rebinds to the new collection; it stays null until the first
        /// fetch finishes.
        /// </summary>
        public SpecialisedObservableCollection<OrderLineSerialNumberDetailResponseViewModel> Identifiers
        {
            get
            {
                return _identifiers;
            }

            set
            {
                Set(() => Identifiers, ref _identifiers, value);
            }
        }
        #endregion

        /// <summary>
        /// The two strings passed to the base constructor are the dialog's title and description.
        /// </summary>
        public ViewUniqueIdentifierDialogViewModel() : base("View Unique Identifier/Serial Number", "View Unique Identifier/Serial Number dialog")
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before both loads start, because the header load reads _vesselId and
            // GetRequest reads _vivId, _vesselId and _rodId.
            ExtractParameters(parameter);
            // The previous refresh's token is released before a new one is created; only the
            // serial number fetch receives the token, the header load does not.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // WhenAll finishes once both loads complete and rethrows a failure from either of
            // them.
            await Task.WhenAll(GetVesselHeaderDetail(), GetSpareSerialNumberDetails(token));
        }

        /// <summary>
        /// Method to extract parameters
        /// </summary>
        /// <param name="parameter">input parameter</param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type, including null, leaves every field and property as the
            // previous refresh set it.
            if (parameter is PMSNavigationParameter)
            {
                var param = parameter as PMSNavigationParameter;

                if (param != null)
                {
                    _vesselId = param.VesselId;
                    _parentId = param.ParentId;
                    _vivId = param.VivId;
                    _rodId = param.RodId;
                    this.PartName = param.PartName;
                    this.PlateSheetNo = param.PlateSheetNo;
                    this.MakerRefNo = param.MakerRefNo;
                    this.DrawingPosition = param.DrawingPosition;
                    this.TotalReceivedQuantity = param.ReqQuantity;
                }
            }
        }

        /// <summary>
        /// Method to load spare serial number details
        /// </summary>
        /// <param name="token">cancellation token</param>
        /// <returns>returns a async task</returns>
        private async Task GetSpareSerialNumberDetails(CancellationToken token)
        {
            // The busy count is raised before the request is built and lowered in the finally
            // block, so it drops on success, cancellation or any exception.
            AddIsBusy();
            var request = GetRequest();
            List<OrderLineSerialNumberDetailResponse> result = null;
            try
            {
                // With no request, result stays null and the else branch assigns an empty
                // collection.
                if (request != null)
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.GetOrderLineSerialNumberDetail(request, token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled fetch also leaves result null and so also ends in an empty list; any
            // other exception leaves this method before this point and keeps the old Identifiers.
            if (result != null && result.Any())
            {
                // Each response becomes one row view model that shares this dialog's
                // NavigationContext.
                this.Identifiers = new SpecialisedObservableCollection<OrderLineSerialNumberDetailResponseViewModel>(this.NavigationContext, result.Select(i => new OrderLineSerialNumberDetailResponseViewModel(i, NavigationContext, false)));
            }
            else
            {
                this.Identifiers = new SpecialisedObservableCollection<OrderLineSerialNumberDetailResponseViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// Method to generate request
        /// </summary>
        /// <returns>returns order line serial number detail request</returns>
        private OrderLineSerialNumberDetailRequest GetRequest()
        {
            // Example: _vivId "V1" and _vesselId "S1" give a request whose OrderLineId is _rodId,
            // even when _rodId is blank; if either checked value is null or whitespace, the method
            // returns null and no call is made.
            if (!string.IsNullOrWhiteSpace(_vivId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new OrderLineSerialNumberDetailRequest()
                {
                    OrderLineId = _rodId
                };
            }

            return null;
        }

        /// <summary>
        /// Method to get vessel header
        /// </summary>
        /// <returns>returns async task</returns>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its
            // VesselId is updated before each RefreshDetail.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // RemoveIsBusy runs in a finally block, so the busy count is lowered even if
            // RefreshDetail throws.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Works on the fields rather than the properties, so no change notification is raised, and
        /// nulls them so a repeated Cleanup skips them.
        /// </summary>
        public override void Cleanup()
        {
            if (_identifiers != null)
            {
                _identifiers.Cleanup();
                _identifiers = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
    }
}
