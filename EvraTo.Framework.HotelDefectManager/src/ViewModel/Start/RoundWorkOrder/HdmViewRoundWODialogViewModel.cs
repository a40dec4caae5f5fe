/*
 * Loads and shows a read-only detail view of one round work order entry. RefreshAsync first copies
 * identifiers out of the navigation parameter dictionary into fields. It then runs five lookups at
 * once under one cancellation token: work order header, history record, vessel header, component
 * header and component hierarchy, each filling its own bindable property or field. Only after all
 * of them finish are the summary and logs tabs built, because the summary tab is handed the
 * history record fetched in that batch. The component header lookup also stores the system area id
 * that the component navigation command needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RoundWorkOrder
{
    public class HdmViewRoundWODialogViewModel : BaseNavigationViewModel

    {
        #region Private Variable
        /// <summary>
        /// Holds the dictionary passed to RefreshAsync. It is null when the parameter is not a
        /// Dictionary&lt;string, object&gt;, and then every id field keeps the value an earlier
        /// refresh left.
        /// </summary>
        private Dictionary<string, object> _parameter;
        private string _vesselId;
        private string _workOrderId;
        private string _workOrderHistoryId;
        private string _componentId;
        private string _jobId;
        /// <summary>
        /// Raw history record for the work order entry. GetWorkOrderHistoryDetails writes it and
        /// InitialiseTabs reads it, so it must be loaded before the tabs are created.
        /// </summary>
        private HDMReportWorkOrder _workOrderHistoryDetail;
        /// <summary>
        /// Copied from the component header response. NavigateComponentDetail does nothing while
        /// this is blank.
        /// </summary>
        private string _systemAreaId;

        private UserMenuItem _selectedVessel;

        #endregion
        public TabCollectionViewModel Items { get { return _items; } private set { Set(() => Items, ref _items, value); } }
        private TabCollectionViewModel _items;

        public HotelDefectWOHeaderDetailViewModel HeaderDetails { get { return _headerDetails; } set { Set(() => HeaderDetails, ref _headerDetails, value); } }
        private HotelDefectWOHeaderDetailViewModel _headerDetails;

        public ComponentSearchResponseViewModel ComponentDetails { get { return _componentDetails; } set { Set(() => ComponentDetails, ref _componentDetails, value); } }
        private ComponentSearchResponseViewModel _componentDetails;

        public VesselHeaderDetailViewModel VesselHeaderDetail { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy { get { return _componentHierarchy; } set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); } }
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        public RelayCommand NavigateComponentDetailCommand { get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); } }
        private RelayCommand _navigateComponentDetailCommand;
        #region Constructor
        public HdmViewRoundWODialogViewModel() : base("View Details", "View Details", null)
        {

        }
        #endregion

        #region Public Method
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetHeaderDetails();
            InitialiseTabs();
        }

        #endregion
        #region Private Method
        private void ExtractParameters(object parameter)
        {
            _parameter = parameter as Dictionary<string, object>;

            if (_parameter != null)
            {
                // Convert.ToString turns a null value into an empty string, which the later
                // IsNullOrWhiteSpace checks treat as "skip this lookup". A key missing from the
                // dictionary throws KeyNotFoundException instead.
                _workOrderId = Convert.ToString(_parameter["WorkOrderId"]);
                _workOrderHistoryId = Convert.ToString(_parameter["WorkOrderHistoryId"]);
                _componentId = Convert.ToString(_parameter["ComponentId"]);
                // The vessel is read from the "VesselDetail" key. A value of any other type gives
                // null here and leaves _vesselId null as well.
                _selectedVessel = _parameter["VesselDetail"] as UserMenuItem;
                _vesselId = _selectedVessel?.Identifier;
            }
        }
        private async Task GetHeaderDetails()
        {
            AddIsBusy();
            // The previous token is released before a new one is taken, so each refresh runs its
            // lookups on its own token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                // The lookups run at the same time and each one swallows its own cancellation, so
                // WhenAll normally completes even when the token is cancelled. Any other exception
                // leaves RefreshAsync after the finally block has cleared the busy state, and the
                // tabs are then not built.
                await Task.WhenAll(
                    GetWorkOrderHeaderDetails(token),
                    GetWorkOrderHistoryDetails(token),
                    GetVesselHeaderDetail(),
                    GetComponentDetails(token),
                    GetSystemAreaPath(_componentId, token));
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        #region Get Header Details

        private async Task GetComponentDetails(System.Threading.CancellationToken token)
        {
            // Stays null when the id is blank or the request is cancelled. In that case
            // ComponentDetails and _systemAreaId keep their previous values.
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI
                        .GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                _systemAreaId = componentDetail.SystemAreaId;
            }
        }
        private async Task GetVesselHeaderDetail()
        {
            // The vessel header view model is created once and reused across refreshes. Only its
            // VesselId is changed before it reloads.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail =
                    new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // This lookup has its own busy pair and is not given the shared cancellation token.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        #endregion

        #region Get Tabs
        private void InitialiseTabs()
        {
            // The summary tab gets the history record as it stands after GetHeaderDetails. It is
            // null when the history id was blank or its request was cancelled on the first load.
            // The logs tab gets only the work order id.
            this.Items = new TabCollectionViewModel(this.NavigationContext,
                  new HdmRoundWOSummaryTabViewModel(_workOrderHistoryDetail, NavigationContext),
                  new HdmRoundWOLogsTabViewModel(_workOrderId, NavigationContext));
        }
        #endregion
        #region Navigation
        private void NavigateComponentDetail()
        {
            // The three values come from different places: _componentId and _selectedVessel from
            // the parameters, _systemAreaId from the component header response. The command does
            // nothing until the component lookup has succeeded.
            if (!string.IsNullOrWhiteSpace(_systemAreaId) &&
                !string.IsNullOrWhiteSpace(_componentId) &&
                _selectedVessel != null)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID,
                       _systemAreaId, _componentId, null, this._selectedVessel,
                       null, true, false, false);
            }
        }
        #endregion
        #region Server Call
        private async Task GetWorkOrderHistoryDetails(CancellationToken cancelToken)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    // On cancellation or a blank id the field is left as it was, so a record from
                    // an earlier refresh can carry over into the new tabs.
                    _workOrderHistoryDetail =
                        await VMService.DataService.VesselHDMService.GetRoundWOHistoryDetail(_workOrderHistoryId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
        }
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            HotelDefectWOHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselHDMService
                            .GetHMMWOHeaderDetail(new Common.Model.VesselHDM.GetHMMWOHeaderDetailRequest()
                            {
                                VesselId = _vesselId,
                                HdwId = _workOrderId
                            }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            if (data != null)
            {
                HeaderDetails =
            new HotelDefectWOHeaderDetailViewModel(data, NavigationContext);
            }

        }

        private async Task GetSystemAreaPath(string componentCategoryId, CancellationToken cancelToken)
        {

            // Because the list starts empty, a cancelled request falls through to the else branch
            // and clears ComponentHierarchy.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // The request uses the _componentId field and sends SystemAreaId as null. The call
                // is made even when the component id is blank.
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new Common.Model.VesselDetails.GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
            }
            catch (OperationCanceledException) { }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Entries are reordered by Index from highest to lowest. For example, indexes 0,
                // 1, 2 from the service become 2, 1, 0. Assigning through the property twice
                // raises the change notification twice.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }
        #endregion
        #endregion
        public override void Cleanup()
        {
            // Each child view model is cleaned up and its backing field cleared before
            // base.Cleanup. The fields are set directly, so no property change notification is
            // raised.
            if (_items != null) { _items.Cleanup(); _items = null; }
            if (_headerDetails != null) { _headerDetails.Cleanup(); _headerDetails = null; }
            if (_componentDetails != null) { _componentDetails.Cleanup(); _componentDetails = null; }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.ForEach(component => component.Cleanup());
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            // Dropping the cached command means a later read of NavigateComponentDetailCommand
            // builds a new RelayCommand.
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
    }
}
