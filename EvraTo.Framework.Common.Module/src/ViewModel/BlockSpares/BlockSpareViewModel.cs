/*
 * Loads and edits the spare-part allocation for one work order or unplanned job on a vessel.
 * RefreshAsync first copies the ids from a PMSNavigationParameter into private fields. It then
 * loads the vessel header, component hierarchy, component details and work-order header in
 * parallel, and only after those finish builds the WorkOrderRequiredPartCollection from the same
 * ids. Edits in that collection call back into RaiseCommandChanges, so the save command re-checks
 * CanSave and is enabled only while some part is new or dirty. Saving validates every part and
 * persists through the collection. It then messages the parent view, using _parentId as the token,
 * and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModel.BlockSpares
{
    /// <summary>
    /// ViewModel class to allocate spares
    /// </summary>
    public partial class BlockSpareViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The _source identifier
        /// </summary>
        private string _sourceId;

        /// <summary>
        /// The _vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The equipment identifier
        /// </summary>
        private string _componentId;

        /// <summary>
        /// The _schedule task identifier
        /// </summary>
        private string _scheduleTaskId;

        /// <summary>
        /// The _parent identifier
        /// </summary>
        private string _parentId;

        /// <summary>
        /// The AllocateSpareSource Type
        /// </summary>
        private string _allocateSpareSourceId;

        /// <summary>
        /// The vessel header detail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// The component hierarchy
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        /// <summary>
        /// The component details
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// The _save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// The _work order header detail
        /// </summary>
        private WorkOrderHeaderDetailViewModel _workOrderHeaderDetails;

        /// <summary>
        /// The important note
        /// </summary>
        private string _importantNote;

        /// <summary>
        /// The _navigate component detail command
        /// </summary>
        private RelayCommand _navigateComponentDetailCommand;

        /// <summary>
        /// The _view purchase basket command
        /// </summary>
        private RelayCommand _viewPurchaseBasketCommand;

        /// <summary>
        /// The _parts list
        /// </summary>
        private WorkOrderRequiredPartCollection _partList;

        #region Command methods

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            // Created on first read. The command asks CanSave each time RaiseCanExecuteChanged
            // fires, so Save stays disabled until the part list reports a new or changed row.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveBlockedSpareDetail, CanSave)); }
        }

        /// <summary>
        /// Gets the navigate component detail command.
        /// </summary>
        /// <value>
        /// The navigate component detail command.
        /// </value>
        public RelayCommand NavigateComponentDetailCommand
        {
            // Created on first read; the handler does nothing when no component id was passed in.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        /// <summary>
        /// Gets the view purchase basket command.
        /// </summary>
        /// <value>
        /// The view purchase basket command.
        /// </value>
        public RelayCommand ViewPurchaseBasketCommand
        {
            // Created on first read; the handler does nothing when no vessel id was passed in.
            get { return _viewPurchaseBasketCommand ?? (_viewPurchaseBasketCommand = new RelayCommand(NavigatePurchaseBasket)); }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockSpareViewModel"/> class.
        /// </summary>
        public BlockSpareViewModel() : base("Allocate Spare", "Allocate Spare", null)
        {
            // Runs at design time only and fills the header bindings with fixed sample data so the
            // designer has something to render. At run time the constructor sets nothing, and
            // every field waits for RefreshAsync.
            if (IsInDesignMode)
            {
                INavigationContext context = Services.Default.NavigationContext.DesignContext();

                // Three sample hierarchy levels, listed in the order they are shown.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){Name ="Main Engine"}, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){Name ="Cylinder Units"}, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){Name ="Cylinder Cover"}, context)
                };

                ComponentDetails = new ComponentSearchResponseViewModel(context)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                WorkOrderHeaderDetails = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail()
                {
                    ComponentName = "Main Engine",
                    WorkOrderStatus = "Work Order",
                    WorkOrderStatusCode = "WO",
                    MakerName = "Wu Xi Hailian Marine Fittings Co., Ltd.",
                    Model = "",
                    Designer = "",
                    DueDate = DateTime.Now,
                    IntervalValue = 2,
                    DueDateIntervalType = EnumsHelper.GetDescription(JobIntervalType.Days),
                    DueDateIntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Days),
                    JobTypeDescription = EnumsHelper.GetDescription(JobType.Overhaul),
                    JobTypeShortCode = "OVH"
                }, context);
            }
        }

        /// <summary>
        /// Initializes view model and call service to fill the data
        /// </summary>
        /// <param name="parameter">view parameters</param>
        /// <returns>
        /// void
        /// </returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because the header loads and the part list below read the id fields
            // it sets.
            ExtractNavigationParameters(parameter);

            // Awaited before the part list is built, so the list is created only after all four
            // header loads have finished or been cancelled.
            await GetHeaderDetails();

            InitialisePartList();
        }

        /// <summary>
        /// Builds the spare part list of the work order from the extracted ids and loads it; a
        /// change to a part re-evaluates the save command.
        /// </summary>
        private void InitialisePartList()
        {
            // Packs the ids set by ExtractNavigationParameters back into a parameter; SourceTypeId
            // carries _allocateSpareSourceId.
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ScheduleTaskId = _scheduleTaskId,
                SourceId = _sourceId,
                ComponentId = _componentId,
                ParentId = _parentId,
                SourceTypeId = _allocateSpareSourceId
            };
            // Every refresh replaces any earlier collection with a new one. OnValueChanged ties
            // part edits to the save command's enabled state.
            PartList = new WorkOrderRequiredPartCollection(NavigationContext, parameter)
            {
                OnValueChanged = RaiseCommandChanges
            };
            PartList.Refresh();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Makes bound save buttons re-query CanSave before the base class raises its own
            // command changes.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region View and icon binding

        /// <summary>
        /// Extracts the navigation parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractNavigationParameters(object parameter)
        {
            // The as-cast yields null for any other type. In that case all six id fields keep
            // their previous values.
            PMSNavigationParameter viewParameters = parameter as PMSNavigationParameter;

            if (viewParameters != null)
            {
                _vesselId = viewParameters.VesselId;
                _scheduleTaskId = viewParameters.ScheduleTaskId;
                _sourceId = viewParameters.SourceId;
                _componentId = viewParameters.ComponentId;
                _parentId = viewParameters.ParentId;
                _allocateSpareSourceId = viewParameters.SourceTypeId;
            }
        }

        /// <summary>
        /// Gets the header details.
        /// </summary>
        /// <returns></returns>
        private async Task GetHeaderDetails()
        {
            // Busy is raised once for the whole batch. GetVesselHeaderDetail also adds and removes
            // busy around its own refresh.
            AddIsBusy();

            // The previous token is released before a fresh one is created. The fresh token is
            // shared by three of the four loads; the vessel header load takes none.
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            try
            {
                // The four loads run concurrently, and each writes only its own property, so the
                // order in which they complete does not matter. Each loader that takes the token
                // catches its own OperationCanceledException, so a cancelled load does not fault
                // WhenAll.
                await Task.WhenAll(new[]
                {
                    GetVesselHeaderDetail(),
                    GetComponentHierarchy(cancellationToken),
                    GetComponentDetails(cancellationToken),
                    GetWorkOrderHeaderDetails(cancellationToken)
                });
            }
            finally
            {
                // Placed in finally so the busy state is cleared even when a load throws something
                // other than a cancellation.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is updated.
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
        /// Gets the component hierarchy.
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list, so a skipped or cancelled call falls through to the else
            // branch and clears the hierarchy.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                // Both a vessel id and a component id are required; SystemAreaId is always sent as
                // null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Triggered when loading page is stopped
            }

            // A null or empty response sets ComponentHierarchy to null rather than to an empty
            // list, so bindings see null.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorts by Index, highest first. For example, items with indexes 0, 1 and 2 from
                // the service are shown as 2, 1, 0. Each assignment raises its own change
                // notification.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Gets the component details.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetComponentDetails(CancellationToken token)
        {
            // Stays null when there is no component id or the call is cancelled.
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Triggered when loading page is stopped
            }

            // Unlike the hierarchy, a missing result leaves the previous ComponentDetails in place
            // rather than clearing it.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Gets the work order header details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;
            try
            {
                // Nothing is loaded without a source id. With a schedule task id, the core API's
                // work-order header is requested. Without one, VesselPMSService's unplanned-work
                // header is requested for the same source id.
                if (!string.IsNullOrWhiteSpace(_sourceId))
                {
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_sourceId, cancelToken);
                    }
                    else
                    {
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_sourceId, cancelToken);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Triggered when loading page is stopped
            }

            if (data != null)
            {
                WorkOrderHeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);

                // Writes the backing field directly, then raises ImportantNote once by hand. The
                // due date appears as a two-digit day, the current culture's abbreviated month
                // name and a four-digit year.
                _importantNote = string.Format("Please select the spares you would like to allocate for this Work Order which is due on {0}. The Required Quantity will be stored as a request and highlight on other Work Orders which can consume these spares. ROB is not updated by this action.", data.DueDate.ToString("dd MMM yyyy"));

                RaisePropertyChanged(() => ImportantNote);
            }
        }

        #endregion

        /// <summary>
        /// Navigates the component detail.
        /// </summary>
        private void NavigateComponentDetail()
        {
            // Navigation is skipped without a component id. The vessel name comes from the loaded
            // header when both it and its VesselDetail exist; otherwise the menu item has no
            // display text.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                UserMenuItem currentVessel = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, null, currentVessel, null, true);
            }
        }

        /// <summary>
        /// Navigates the purchase basket.
        /// </summary>
        private void NavigatePurchaseBasket()
        {
            // Requires a vessel id; the basket opens for that vessel in the current navigation
            // context.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(NavigationContext, _vesselId, null);
            }
        }

        /// <summary>
        /// Check whether update buttons could be enabled or not
        /// </summary>
        /// <returns>bool</returns>
        private bool CanSave()
        {
            // Returns false while the list is null or has no new or dirty part. For example, a
            // freshly loaded list with no edits keeps Save disabled.
            return PartList != null && PartList.Any(x => x.IsDirty || x.IsNew);
        }

        /// <summary>
        /// Validates and saves the blocked spare detail.
        /// </summary>
        private void SaveBlockedSpareDetail()
        {
            bool isValid = true;
            string validationMessage = string.Empty;

            if (PartList != null && PartList.Any())
            {
                // Writing x.Validate() before && isValid makes Validate run on every part, even
                // after one fails. For example, with part A valid and parts B and C invalid, all
                // three are validated and isValid ends false.
                PartList.ToList().ForEach(x => isValid = x.Validate() && isValid);
            }

            if (isValid)
            {
                // Started without await, so the messaging and closing happen after this method has
                // returned.
                SaveRequiredAndBlockedSparesAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, validationMessage);
            }
        }

        /// <summary>
        /// Saves the required and blocked spares.
        /// </summary>
        /// <returns></returns>
        private async Task SaveRequiredAndBlockedSparesAsync()
        {
            // Only a true result from the collection's save leads to the message and the close. On
            // false the view stays open with its edits.
            bool result = await PartList.SaveBlockSparesDetail();
            if (result)
            {
                // Sends true through the default messenger with _parentId as the token, so only
                // recipients registered under that same token receive it.
                Messenger.Default.Send(true, _parentId);

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Shares _vesselId with the loaders. A later RefreshAsync given a PMSNavigationParameter
        /// overwrites it.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Shares _componentId with the loaders and the component navigation. A later RefreshAsync
        /// given a PMSNavigationParameter overwrites it.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                _vesselHeaderDetail = value;
                RaisePropertyChanged(() => VesselHeaderDetail);
            }
        }

        /// <summary>
        /// Null when no hierarchy was found, so bindings must handle null as well as a list.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set
            {
                _componentHierarchy = value;
                RaisePropertyChanged(() => ComponentHierarchy);
            }
        }

        /// <summary>
        /// Keeps its last value when a load returns nothing.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                _componentDetails = value;
                RaisePropertyChanged(() => ComponentDetails);
            }
        }

        public WorkOrderHeaderDetailViewModel WorkOrderHeaderDetails
        {
            get { return _workOrderHeaderDetails; }
            set
            {
                _workOrderHeaderDetails = value;
                RaisePropertyChanged(() => WorkOrderHeaderDetails);
            }
        }

        /// <summary>
        /// Normally filled by GetWorkOrderHeaderDetails, which sets the backing field and raises
        /// the change itself.
        /// </summary>
        public string ImportantNote
        {
            get { return _importantNote; }
            set
            {
                _importantNote = value;
                RaisePropertyChanged(() => ImportantNote);
            }
        }

        /// <summary>
        /// Replaced by InitialisePartList on every refresh. CanSave and the save path both read it.
        /// </summary>
        public WorkOrderRequiredPartCollection PartList
        {
            get { return _partList; }
            set
            {
                _partList = value;
                RaisePropertyChanged(() => PartList);
            }
        }
    }
}
