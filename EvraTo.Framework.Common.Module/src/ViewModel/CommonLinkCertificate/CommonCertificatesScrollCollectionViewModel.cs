/*
 * Loads vessel certificates page by page from the vessel service, using the current Filter, and
 * wraps each record in a preview view model for a scrolling list. The constructors subscribe to
 * Messenger tokens so that outside code can ask for a refresh. A bool or string message on this
 * instance's ID re-raises the parameter's entity-changed message, and a true "OnPortCallsAdded"
 * message reloads the list. The requisition commands check the selection first, and in
 * multi-select mode exactly one item must be checked. They then navigate with parameters built
 * from the selected certificate. Selecting an item publishes a SelectionMessage under the
 * navigation context's ID. The attached grid property keeps its grid in a static field that every
 * instance shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Globalization;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.Common;
using System.Dynamic;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using CefSharp;
using CefSharp.Wpf;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Resource.Resources.Localization.ModuleDescription;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate
{
    public partial class CommonCertificatesScrollCollectionViewModel : BaseScrollCollection<CommonVesselCertificatePreviewViewModel>
    {
        #region VariableDeclaration
        /// <summary>
        /// Given by the caller and set to null in Cleanup.
        /// </summary>
        System.Action _refreshAction;
        private CertificatePreviewFilter _filter;
        /// <summary>
        /// Registered under the name "DataGrid", with this view model type as owner. Its change
        /// callback writes the grid into the static dataGrid field, so the grid set last wins for
        /// all instances.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(CommonCertificatesScrollCollectionViewModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataGridChanged)));
        /// <summary>
        /// Static, so it is shared by every instance of this view model, not held per list.
        /// </summary>
        private static VGridView dataGrid = null;
        /// <summary>
        /// Keeps the grid the attached property was set on, for the export.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            dataGrid = obj as VGridView;
        }

        /// <summary>
        /// Reads the attached value back from the element; this does not read the static field.
        /// </summary>
        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// Invoked first in OnSelectedItemChanged, before the selected id is updated and the
        /// selection message is sent.
        /// </summary>
        public Action SelectedItemChanged;
        /// <summary>
        /// Invoked whenever any loaded item reports a selection change, through the callback that
        /// GetItems attaches to each wrapper.
        /// </summary>
        public Action OnIsSelectedChanged;
        private string selectedExportFormat;

        List<WorkBasketDetailResponse> _pmsCertificates;

        private const Int32 WidthOfIndentColumns = 25;
        CultureInfo cultureToRestore;

        private bool _canIncludePMSCertificates;

        /// <summary>
        /// These borders are static and every constructor assigns them again, so all instances use
        /// the same three objects.
        /// </summary>
        static CellBorder borderWhite;
        static CellBorder borderBlack;
        static CellBorder borderBlackDotted;

        private bool _isMultiSelect;

        /// <summary>
        /// Backs IsActionsEnable. The constructor's direct write to this field raises no
        /// PropertyChanged, unlike a write through the property.
        /// </summary>
        public bool _isActionsEnable;
        private string _selectedVesselCertificateId;
        #endregion
        #region INotify

        private bool _isOpen;

        #endregion

        #region References
        /// <summary>
        /// Gives the default selected certificate id, the menu item and the certificate number, and
        /// receives the entity-changed messages.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.CertificateSummaryItemViewModel _parameter;

        private EvraTo.Framework.Common.Module.ViewModelBase.VesselPreviewViewModel _vesselHeaderDetail;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CommonCertificatesScrollCollectionViewModel(INavigationContext context, CertificatePreviewFilter filter, EvraTo.Framework.Common.Module.ViewModelBase.CertificateSummaryItemViewModel parameter, Action refreshAction, bool isActionsEnabled)
            : base(context, false)
        {
            // The token is this instance's ID, so only messages sent to that ID arrive here; the
            // bool value itself is ignored.
            Messenger.Default.Register<bool>(this, ID, RaiseParameterChanged);
            // Uses a fixed token, so every live instance receives the message; only a true value
            // reloads.
            Messenger.Default.Register<Boolean>(this, "OnPortCallsAdded", OnPortCallsAdded);
            AutoPage = true;
            Filter = filter;
            _parameter = parameter;
            _refreshAction = refreshAction;
            // The property is set first and then forced to false for the certificate menu types.
            // For example, isActionsEnabled = true with menu type VESSEL_CERTIFICATE ends as
            // false.
            IsActionsEnable = isActionsEnabled;
            _parameter = parameter;
            if (_parameter != null && _parameter.MenuItem != null && (_parameter.MenuItem.UserMenuItemType == UserMenuItemType.COMMON_VESSEL_CERTIFICATE || _parameter.MenuItem.UserMenuItemType == UserMenuItemType.VESSEL_CERTIFICATE))
            {
                _isActionsEnable = false;
            }

            // A string message on the same ID reaches RefreshDetails(string), which ignores the
            // string.
            Messenger.Default.Register<string>(this, ID, RefreshDetails);

            // Colours are fully opaque ARGB: white, black, and black with a dotted style.
            borderWhite = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 255, 255, 255)));
            borderBlack = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
            borderBlackDotted = new CellBorder(CellBorderStyle.Dotted, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
        }


        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CommonCertificatesScrollCollectionViewModel(INavigationContext context, CertificatePreviewFilter filter, EvraTo.Framework.Common.Module.ViewModelBase.CertificateSummaryItemViewModel parameter, Action refreshAction, bool isActionsEnabled, bool isMultiSelect)
            : this(context, filter, parameter, refreshAction, isActionsEnabled)
        {
            // The chained constructor runs first, so all registrations are in place before
            // multi-select is set. The five-argument form leaves _isMultiSelect false.
            _isMultiSelect = isMultiSelect;
        }


        #endregion

        private void OnPortCallsAdded(Boolean shouldRefresh)
        {
            if (shouldRefresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// A bool message on this instance's id raises the parameter's entity-changed message again.
        /// </summary>
        private void RaiseParameterChanged(bool value)
        {
            RefreshDetails(null);
        }

        /// <summary>
        /// The identifier is not used. With a null _parameter this does nothing; otherwise it sends
        /// an Updated change for the parameter.
        /// </summary>
        private void RefreshDetails(String selectedIdentifier)
        {
            if (_parameter != null)
            {
                _parameter.RaiseEntityChangeMessage(ChangeTypes.Updated);
            }
        }


        /// <summary>
        /// Moves the parameter's default certificate id into the backing field and clears it on the
        /// parameter, so the id is applied once only. Writing the field directly raises no
        /// PropertyChanged.
        /// </summary>
        public void RefreshCertificateList()
        {
            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.DefaultSelectedVesselCertificateId))
            {
                _selectedVesselCertificateId = _parameter.DefaultSelectedVesselCertificateId;
                _parameter.DefaultSelectedVesselCertificateId = null;
            }
            // Calls the parameterless overload, not RefreshDetails(string), so the list is
            // reloaded rather than the parameter change being raised.
            RefreshDetails();
        }

        /// <summary>
        /// Contains no await, so Refresh runs synchronously before the returned task completes.
        /// </summary>
        private async Task RefreshDetails()
        {
            Refresh();
        }

        /// <summary>
        /// Fetches the header only for a Vessel menu item with a non-blank identifier. Otherwise,
        /// or if the call is cancelled, vesselDetail stays null and an empty VesselPreviewViewModel
        /// is built.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            VesselPreview vesselDetail = null;
            if (_parameter != null && _parameter.MenuItem != null && !string.IsNullOrWhiteSpace(_parameter.MenuItem.Identifier) && _parameter.MenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                // The finally block pairs this with RemoveIsBusy, so the busy count is restored
                // even when the call is cancelled.
                AddIsBusy();
                try
                {
                    vesselDetail = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_parameter.MenuItem.Identifier, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (vesselDetail != null)
            {
                _vesselHeaderDetail = new EvraTo.Framework.Common.Module.ViewModelBase.VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                _vesselHeaderDetail = new EvraTo.Framework.Common.Module.ViewModelBase.VesselPreviewViewModel(NavigationContext);
            }
        }

        #region ViewLinkRequisitionCommand

        private Boolean CanLinkRequisition()
        {
            if (_isMultiSelect)
            {
                return SingleCertificateSelected();
            }
            else
            {
                // A null IsActive counts as inactive, so the item cannot be linked; a null
                // IsDeleted counts as not deleted.
                return SelectedItem != null && (SelectedItem.IsActive.GetValueOrDefault()) && !SelectedItem.IsDeleted.GetValueOrDefault();
            }
        }

        #endregion

        #region LinkRequisitionCommand

        private async Task LinkRequisition()
        {
            List<VesselOrderSearchResponse> data = null;
            // Releases the previous token before CreateCurrentCancelationToken makes a fresh one
            // for this request.
            ReleaseCurrentCancelationToken();

            AddIsBusy();
            try
            {
                data = await VMService.DataService.SSMarinePMSOrdersAPI.GetLinkedOrdersBySlgIdAndVesId(SelectedItem.VesselId, SelectedItem.VesselCertificateLogId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // This local dictionary hides the _parameter field within this method.
            Dictionary<String, Object> _parameter = new Dictionary<String, Object>();
            _parameter.Add("VesselId", SelectedItem.VesselId);
            _parameter.Add("VesselName", SelectedItem.Vessel);
            _parameter.Add("SelectedVesselCertificate", SelectedItem);

            if (data != null && data.Any())
            {
                // Passes only the order ids of the orders already linked, and only when at least
                // one exists.
                _parameter.Add("LinkedRequisition", data.Select(x => x.OrdId).ToList());
            }

            VMService.ModuleNavigationService.Certificates.NavigateLinkRequisition(NavigationContext, _parameter);
        }




        #endregion

        #region ViewLinkRequisitionCommand

        #region CanUnlinkRequisitionCommand

        /// <summary>
        /// Needs at least one mapped order and a non-blank log id. Unlike link and create, it has
        /// no separate multi-select branch.
        /// </summary>
        private Boolean CanUnlinkRequisition()
        {
            return SelectedItem != null && ((SelectedItem.MappedOrderCount > 0)) && !string.IsNullOrWhiteSpace(SelectedItem.VesselCertificateLogId);
        }

        #endregion

        #region UnlinkRequisitionCommand

        private void UnlinkRequisition()
        {
            Dictionary<String, Object> _parameter = new Dictionary<String, Object>();
            _parameter.Add("VesselId", SelectedItem.VesselId);
            _parameter.Add("VesselName", SelectedItem.Vessel);
            _parameter.Add("SelectedVesselCertificate", SelectedItem);
            _parameter.Add("IsUnlinkRequisition", true);
            // Passes the same ID the constructor uses as its Messenger token.
            _parameter.Add("ParentId", ID);

            VMService.ModuleNavigationService.Certificates.NavigateToViewLinkRequisition(NavigationContext, _parameter);

        }

        #endregion

        /// <summary>
        /// Uses the certificate it is given rather than SelectedItem, so it can act on a row other
        /// than the current selection.
        /// </summary>
        private void ViewLinkRequisition(CommonVesselCertificatePreviewViewModel selectedCertificate)
        {
            Dictionary<String, Object> _parameter = new Dictionary<String, Object>();
            _parameter.Add("VesselId", selectedCertificate.VesselId);
            _parameter.Add("VesselName", selectedCertificate.Vessel);
            _parameter.Add("SelectedVesselCertificate", selectedCertificate);
            VMService.ModuleNavigationService.Certificates.NavigateToViewLinkRequisition(NavigationContext, _parameter);
        }
        #endregion

        #region CreateRequisitionCommand


        private Boolean CanCreateRequisition()
        {
            if (_isMultiSelect)
            {
                return SingleCertificateSelected();
            }
            else
            {
                // In single-select mode, creating also needs a non-blank VesselCertificateLogId,
                // which linking does not check.
                return SelectedItem != null && (SelectedItem.IsActive.GetValueOrDefault()) && !SelectedItem.IsDeleted.GetValueOrDefault() && !String.IsNullOrWhiteSpace(SelectedItem.VesselCertificateLogId);
            }
        }

        private Boolean SingleCertificateSelected()
        {
            // Counts the checked items in the loaded collection; for example, two checked gives
            // false and none gives false.
            return this.Count(c => c.IsSelected) == 1;
        }

        private void CreateRequisition()
        {
            // Sets IsOpen to false before building the order-line parameters and navigating.
            IsOpen = false;
            OrderLineParameters parameter = new OrderLineParameters(NavigationContext);
            parameter.VesselId = SelectedItem.VesselId;
            parameter.VesselName = SelectedItem.Vessel;
            parameter.OrderType = PurchaseOrderType.CERTIFICATE;
            parameter.OrderNumber = null;
            parameter.IsEditMode = false;
            parameter.NavigateToOrderLine = false;
            parameter.VesselCertificateLogId = SelectedItem.VesselCertificateLogId;
            parameter.VesselCertificateId = SelectedItem.VesselCertificateId;
            // IsFromCertificate and ParentId tell the order-line view that it was opened from this
            // certificate list instance.
            parameter.IsFromCertificate = true;
            parameter.ParentId = ID;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselServiceListingView(NavigationContext, parameter);

        }

        void RaiseOnIsSelectedChanged()
        {
            if (OnIsSelectedChanged != null)
            {
                OnIsSelectedChanged();
            }
        }

        #endregion

        #region Get Items

        protected async override Task< ScrollResult<List<CommonVesselCertificatePreviewViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<CertificatePreview>> result = null;

            try
            {
                // Wraps the base paging request together with the current Filter, so a change to
                // Filter takes effect on the next page fetched.
                CorePagedRequest<CertificatePreviewFilter> pagedRequest = new CorePagedRequest<CertificatePreviewFilter>(request, Filter);
                result = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselCertificatesPaged(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore, a later request in underway
            }


            if (result != null && result.Result != null)
            {
                // Each wrapper's OnSelectionChanged forwards to RaiseOnIsSelectedChanged, which
                // connects the row checkboxes to OnIsSelectedChanged.
                var data = result.Result.Select(x => new CommonVesselCertificatePreviewViewModel(this.NavigationContext, x, false) { OnSelectionChanged = () => RaiseOnIsSelectedChanged() }).ToList();
                // Passes the server's paging figures through unchanged so the base class can
                // decide whether to load more pages.
                return new ScrollResult<List<CommonVesselCertificatePreviewViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<CommonVesselCertificatePreviewViewModel>>.EmptyResult();
            }
        }

        #endregion

        #region On Selected Item Changed

        protected override void OnSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }

            if (SelectedItem != null)
            {
                // Clearing the selection leaves the previous SelectedVesselCertificateId in place.
                SelectedVesselCertificateId = SelectedItem.VesselCertificateId;
            }

            // When nothing is selected, the message carries a null entity, which tells listeners
            // the selection was cleared.
            CertificatePreview entity = SelectedItem != null ? SelectedItem.Entity : null;
            Messenger.Default.Send<EvraTo.Framework.Common.Messaging.SelectionMessage<CertificatePreview>>(new EvraTo.Framework.Common.Messaging.SelectionMessage<CertificatePreview>(entity, NavigationContext.ID, null));
        }
        #endregion

        public override void Cleanup()
        {
            // Unregisters only the bool handler on ID; the string and "OnPortCallsAdded"
            // registrations are not removed here.
            Messenger.Default.Unregister<bool>(this, ID, RaiseParameterChanged);
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }
            if (_refreshAction != null)
            {
                _refreshAction = null;
            }

            OnIsSelectedChanged = null;
            base.Cleanup();
        }

        /// <summary>
        /// Only the entity's number is trimmed. For example, "AB1 " matches "AB1", but a parameter
        /// value of " AB1" does not. The entity's CertificateNumber must not be null.
        /// </summary>
        private bool IsCertificateNumberMatch(CommonVesselCertificatePreviewViewModel certificate) => certificate.Entity.CertificateNumber.Trim() == _parameter.CertificateNumber;

        public CertificatePreviewFilter Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                // Raises the change even when the same filter is assigned again.
                RaisePropertyChanged(() => Filter);
            }
        }

        public string SelectedVesselCertificateId
        {
            get { return _selectedVesselCertificateId; }
            set
            {
                _selectedVesselCertificateId = value;
                RaisePropertyChanged(() => SelectedVesselCertificateId);
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                RaisePropertyChanged(() => IsOpen);
            }
        }

        public bool IsActionsEnable
        {
            get { return _isActionsEnable; }
            set
            {
                _isActionsEnable = value;
                RaisePropertyChanged(() => IsActionsEnable);
            }
        }
    }
}
