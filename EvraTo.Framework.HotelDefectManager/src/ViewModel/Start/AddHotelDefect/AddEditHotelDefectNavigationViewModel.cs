/*
 * Runs the add, edit and view screen for one hotel defect work order. RefreshAsync unpacks a
 * parameter dictionary and picks the title from the mode. It then loads the user, builds
 * SharedObject from the stored work order or a blank one, and loads the vessel header, defect
 * header and component breadcrumb side by side. Last it builds the tabs, which all share
 * SharedObject. Handlers on SharedObject reload the header and breadcrumb when the component or
 * parent changes. After a successful save they upload pending attachments, send messenger notices
 * and close. Most loads swap the base's current cancellation token and hold a busy count while
 * their request runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    public class AddEditHotelDefectNavigationViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Rejected-work-order details from GetWorkOrderDetails, passed to the RWD tab when the
        /// status is Rejected.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectReportWorkOrderViewModel _workOrderDetails;
        /// <summary>
        /// Comes from the optional "IsFromReject" parameter and sets comment visibility when an
        /// existing work order is loaded.
        /// </summary>
        private bool _isFromReject;
        /// <summary>
        /// Set by GetIsCounterUpdated: true when the vessel has no non-updated counter components,
        /// false when any are returned.
        /// </summary>
        private bool _isComponentCounterUpdated;
        /// <summary>
        /// Vessel id from the parameters, sent with every data request; GetComponentHierarchyAsync
        /// does nothing while it is blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Used as the messenger token when the saved work order id is broadcast after a save.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Current user, loaded only outside vessel view for a new defect; its display name becomes
        /// CreatedBy.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.User _reportedBy;
        /// <summary>
        /// Vessel user's display name, used as CreatedBy for new defects in vessel view.
        /// </summary>
        private string _loginBy;
        private EvraTo.Framework.Common.Module.ViewModelBase.HDMComponentDetailResponseViewModel _selectedComponent;
        /// <summary>
        /// Hierarchy passed in with the selected work order; null when that value is not a List of
        /// ComponentHierarchyResponse.
        /// </summary>
        private List<ComponentHierarchyResponse> _hierarchy;

        /// <summary>
        /// The five tab fields below are rebuilt on every InitialiseTabs call; the validation and
        /// save helpers reach into them directly.
        /// </summary>
        private AddEditHotelDefectDetailsTabViewModel _defectDetailsTab;
        private AddEditHotelDefectHistoryTabViewModel _defectHistoryTab;
        private AddEditHotelDefectLinksTabViewModel _defectLinksTab;
        private ViewDefectRwdTabViewModel _viewRwdTab;
        private AddEditHotelDefectMappedSparesTabViewModel _mappedSparesTab;

        /// <summary>
        /// Work order id; blank or null means a new defect, which decides the title, whether the
        /// record is fetched and whether the log tab is added.
        /// </summary>
        private string _hdwId;
        private string _statusId;
        private EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter _selectedWorkOrder;
        /// <summary>
        /// First element of the last breadcrumb result, handed to the details tab.
        /// </summary>
        private ComponentHierarchyResponse _componentHierarchyLastElement;
        private bool _isViewMode;
        private EvraTo.Contracts.Custom.HotelDefectManager.HDMWorkOrderHeaderDetail _defectHeader;
        private EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel _vesselHeaderDetail;
        private string _componentHierarchy;
        private EvraTo.Framework.Common.Module.Patterns.Tabs.TabCollectionViewModel _tabItems;
        private EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkOrderViewModel _sharedObject;

        private GalaSoft.MvvmLight.Command.RelayCommand _navigateComponentDetailsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;

        private string _cabinName;
        private string _cabinNumber;
        private string _cabinType;
        #endregion

        #region Properties
        /// <summary>
        /// Like the other properties here, set through MVVM Light's Set, which raises
        /// PropertyChanged only when the value differs.
        /// </summary>
        public EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }
            set
            {
                Set(() => SelectedWorkOrder, ref _selectedWorkOrder, value);
            }
        }
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }
        public EvraTo.Contracts.Custom.HotelDefectManager.HDMWorkOrderHeaderDetail DefectHeader
        {
            get { return _defectHeader; }
            set
            {
                Set(() => DefectHeader, ref _defectHeader, value);
            }
        }
        public EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Breadcrumb text such as "A &gt; B &gt; C"; set to an empty string when the component or
        /// parent is cleared.
        /// </summary>
        public string ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }
        public EvraTo.Framework.Common.Module.Patterns.Tabs.TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }
        /// <summary>
        /// Work order model shared by every tab; replaced on each refresh, and the handlers are
        /// attached to each new instance.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        public string CabinName
        {
            get { return _cabinName; }
            set
            {
                Set(() => CabinName, ref _cabinName, value);
            }
        }
        public string CabinNumber
        {
            get { return _cabinNumber; }
            set
            {
                Set(() => CabinNumber, ref _cabinNumber, value);
            }
        }
        public string CabinType
        {
            get { return _cabinType; }
            set
            {
                Set(() => CabinType, ref _cabinType, value);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Lazily created on first access and cached, so bindings always get the same command
        /// instance.
        /// </summary>
        public RelayCommand NavigateComponentDetailsCommand
        {
            get
            {
                return _navigateComponentDetailsCommand ??
                       (_navigateComponentDetailsCommand = new RelayCommand(NavigateComponentDetails));
            }
        }
        /// <summary>
        /// CanSave is re-queried whenever RaiseCommandChanges runs, which tabs and SharedObject
        /// changes trigger.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                       (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with the "Add" title; RefreshAsync switches it to Edit or View once parameters
        /// are known.
        /// </summary>
        public AddEditHotelDefectNavigationViewModel()
            : base("Add Hotel Defect", "Add Hotel Defect")
        {
            CabinName = "DK1/FZ2 - CABIN 0010";
            CabinNumber = "CB000123";
            CabinType = "Deluxe Room";

            // In the designer a design navigation context and a sample SharedObject give the
            // bindings values to render.
            if (IsInDesignMode)
            {
                var navCtx = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                ComponentHierarchy = "Main Propulsion Engine";
                CabinName = "DK1/FZ2 - CABIN 0010";
                CabinNumber = "CB000123";
                CabinType = "Deluxe Room";

                SharedObject = new HotelDefectWorkOrderViewModel(navCtx);
                SharedObject.DefectTitle = "Defect title";

            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// A null parameter leaves the screen untouched. The order matters: the user must be known
        /// before GetDefectWorkOrderDetail fills CreatedBy, SharedObject must exist before the
        /// parallel loads read its PtrId, and the tabs come last because they take the loaded
        /// header, breadcrumb element and RWD details.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                ExtractParameters(parameter);

                // An id without view mode gives "Edit"; view mode overrides to "View"; with
                // neither the constructor's "Add" title stays.
                if (!string.IsNullOrWhiteSpace(_hdwId) && !IsViewMode)
                {
                    Title = "Edit Hotel Defect";
                }

                if (IsViewMode)
                {
                    Title = "View Hotel Defect";
                }

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Vessel view reads the vessel user directly; otherwise the current user is looked
                // up only for new defects, since an existing work order brings its own creator.
                if (IsVesselView)
                {
                    await GetLoginUserDetail(token);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(_hdwId))
                    {
                        await GetCurrentUserDetailAsync(token);
                    }
                }

                // This call swaps the cancellation token itself, so the token is read again on the
                // next line before the parallel loads.
                await GetDefectWorkOrderDetail();

                token = GetCurrentCancellationToken();

                // The three loads run concurrently on one token; each keeps its own busy count, so
                // the screen stays busy until all finish.
                await Task.WhenAll(GetVesselHeaderDetail(),
                    GetDefectHeaderDetail(token),
                    GetComponentHierarchyAsync(SharedObject.PtrId, token));

                // Do-not-disturb is never applicable in view mode; otherwise it mirrors the loaded
                // IsDoNotDisturb flag.
                if (IsViewMode)
                {
                    SharedObject.IsDndApplicable = false;
                }
                else
                {
                    SharedObject.IsDndApplicable = SharedObject.IsDoNotDisturb;
                }

                // Rejected work orders also need their RWD details, which InitialiseTabs shows in
                // an extra leading tab.
                if (_selectedWorkOrder != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.StatusId)
                    && _selectedWorkOrder.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Rejected))
                {
                    await GetWorkOrderDetails(token);
                }
                InitialiseTabs();
            }
        }
        /// <summary>
        /// Save's CanExecute is refreshed before the base raises its own command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// tab.Validate() sits before the &amp;&amp; so every tab is validated and shows its errors
        /// even after one fails; for example, with the first tab invalid the second is still
        /// checked and the result is false.
        /// </summary>
        public override bool Validate()
        {
            bool isValidTabs = true;
            if (TabItems != null && TabItems.Any())
            {
                foreach (var tab in TabItems)
                {
                    isValidTabs = tab.Validate() && isValidTabs;
                }
            }

            return base.Validate() && isValidTabs;
        }
        /// <summary>
        /// A cancelled request leaves response null, and an empty view model is built instead, so
        /// the RWD tab always gets an object. The component name and status are copied in from the
        /// header and the selected work order, null when those are missing.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancellationToken)
        {
            AddIsBusy();
            HotelDefectReportWorkOrder response = null;
            try
            {
                GetHotelDefectRWDForEditRequest request = new GetHotelDefectRWDForEditRequest()
                {
                    VesselId = _vesselId,
                    HdwId = _hdwId
                };
                response = await VMService.DataService.VesselHDMService.GetHotelDefectRWDForEdit(request, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                _workOrderDetails = new HotelDefectReportWorkOrderViewModel(response, NavigationContext);
            }
            else
            {
                _workOrderDetails = new HotelDefectReportWorkOrderViewModel(NavigationContext);
            }

            if (_workOrderDetails != null)
            {
                _workOrderDetails.ComponentName = DefectHeader == null ? null: DefectHeader.ComponentName;
                _workOrderDetails.StatusId = _selectedWorkOrder == null ? null : _selectedWorkOrder.StatusId;
            }
        }

        /// <summary>
        /// Skipped when there is no vessel id, leaving the flag unchanged. For example, two
        /// returned components give false; a null or empty list, including after a cancel, gives
        /// true.
        /// </summary>
        private async Task GetIsCounterUpdated()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                EvraTo.Contracts.Custom.PlannedMaintenance.NonUpdatedCounterComponentRequest request
                   = new EvraTo.Contracts.Custom.PlannedMaintenance.NonUpdatedCounterComponentRequest()
                   {
                       VesselId = _vesselId,
                       IsFromHotelMaintenance = true
                   };
                AddIsBusy();
                List<NonUpdatedCounterComponentResponse> componentList = null;
                try
                {
                    componentList = await
                        VMService.DataService.VesselServiceCoreAPI.GetNonUpdatedCounterComponent(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (componentList != null && componentList.Any())
                {
                    _isComponentCounterUpdated = false;
                }
                else
                {
                    _isComponentCounterUpdated = true;
                }
            }
        }

        /// <summary>
        /// The user is reset first so a cancelled lookup leaves it null and CreatedBy falls back to
        /// an empty string; ClearIsDirty runs even after a cancel.
        /// </summary>
        private async Task GetCurrentUserDetailAsync(System.Threading.CancellationToken token)
        {
            _reportedBy = null;
            AddIsBusy();
            try
            {
                _reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            ClearIsDirty();
        }
        /// <summary>
        /// Replaces the current token before loading. For a new defect no request is sent,
        /// workOrderDetail stays null and the blank model below is used.
        /// </summary>
        private async Task GetDefectWorkOrderDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            HotelDefectWorkOrder workOrderDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_hdwId))
                {
                    GetHotelDefectWOForEditRequest request = new GetHotelDefectWOForEditRequest()
                    {
                        VesselId = _vesselId,
                        HdwId = _hdwId
                    };
                    workOrderDetail = await VMService.DataService.VesselHDMService.GetHotelDefectWOForEdit(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (workOrderDetail != null)
            {
                // SetSharedData turns any non-blank Notes into a new comment on save, so clearing
                // the loaded notes means only text typed in this session becomes a comment.
                workOrderDetail.Notes = null;
                SharedObject = new HotelDefectWorkOrderViewModel(workOrderDetail, NavigationContext);
                SharedObject.IsCommentVisible = _isFromReject;
            }
            else
            {
                // CreatedBy comes from the vessel user in vessel view, else the looked-up user's
                // display name, else an empty string. Both dates are built from year, month and
                // day, so they fall at midnight of today.
                SharedObject = new HotelDefectWorkOrderViewModel(NavigationContext)
                {
                    CreatedBy = IsVesselView ? _loginBy : !IsVesselView && _reportedBy != null ?
                        _reportedBy.UserDisplayName : string.Empty,
                    ReportedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                    DueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                    VesId = _vesselId
                };
            }


            if (SharedObject != null)
            {
                // Attached to the fresh SharedObject so component changes, parent changes and save
                // results reach this screen.
                SharedObject.PropertyChanged += SharedObject_PropertyChanged;
                SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                SharedObject.PtrIdChanged += SharedObject_PtridChanged;
                SharedObject.ParentIdChanged += SharedObject_ParentIdChanged;
            }


        }

        /// <summary>
        /// A non-blank parent gets a new token and its breadcrumb is reloaded; a blank parent
        /// clears the breadcrumb text.
        /// </summary>
        private void SharedObject_ParentIdChanged()
        {
            if (!string.IsNullOrWhiteSpace(SharedObject.ParentComponentId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                GetComponentHierarchyAsync(SharedObject.ParentComponentId, token);
            }
            else
            {
                ComponentHierarchy = "";
            }
        }
        /// <summary>
        /// Choosing a component reloads its header and breadcrumb; clearing it removes both.
        /// </summary>
        private void SharedObject_PtridChanged()
        {
            if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
            {
                GetComponentDetails();
            }
            else
            {
                DefectHeader = null;
                ComponentHierarchy = "";
            }
        }

        /// <summary>
        /// Both requests share one fresh token.
        /// </summary>
        private async Task GetComponentDetails()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetDefectHeaderDetail(token), GetComponentHierarchyAsync(SharedObject.PtrId, token));
        }

        /// <summary>
        /// Only a save reported as successful (Data true) moves on to attachments and closing.
        /// </summary>
        private void SharedObject_SaveExecuted(object sender, EventArgs<bool> response)
        {
            if (response != null && response.Data)
            {
                UploadAttachments();
            }
        }

        /// <summary>
        /// Uploads when any attachment item is new (no EttId) or dirty and the saved work order has
        /// an id, then notifies and closes. With no pending items it only notifies and closes. When
        /// items are pending but the id is blank neither branch runs and the screen stays open.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (_defectDetailsTab != null && _defectDetailsTab.Items != null
                         && _defectDetailsTab.Items.Any()
                         && _defectDetailsTab.Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty))
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.Entity.HdwId))
                {
                    bool isAttachmentUpdated = false;
                    AddIsBusy();
                    try
                    {
                        isAttachmentUpdated =
                            await _defectDetailsTab.Items.UploadAttachments(_vesselId,
                            SharedObject.Entity.HdwId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.HDM_WorkOrder);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    ClearIsBusy();
                    Messenger.Default.Send<string>(null, "HdmAttachmentUploaded");
                    // The parent id is the messenger token, so only receivers registered with that
                    // token get the work order id.
                    Messenger.Default.Send<string>(_hdwId, _parentId);
                    CloseAfterSave();
                }
            }
            else
            {
                ClearIsBusy();
                Messenger.Default.Send<string>(_hdwId, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Without a selected component no request is made and DefectHeader keeps its previous
        /// value.
        /// </summary>
        private async Task GetDefectHeaderDetail(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
            {
                AddIsBusy();
                try
                {
                    DefectHeader = await VMService.DataService.VesselHDMService.GetHotelDefectWOHeaderDetail(
                        new GetHotelDefectWOHeaderDetailRequest()
                        {
                            VesselId = _vesselId,
                            ComponentId = SharedObject.PtrId
                        }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// The menu item's text and id come from the loaded vessel header and are null until it has
        /// loaded.
        /// </summary>
        private void NavigateComponentDetails()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, null,
               SharedObject.PtrId, null, new UserMenuItem()
               {
                   DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ?
                   VesselHeaderDetail.VesselDetail.Name : null,
                   Identifier = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ?
                   VesselHeaderDetail.VesselDetail.Id : null,
                   UserMenuItemType = UserMenuItemType.View_Components
               },
               null, true, false);
        }

        /// <summary>
        /// Reads the display name straight from the module service; nothing is awaited.
        /// </summary>
        private async Task GetLoginUserDetail(CancellationToken token)
        {
            _loginBy = VMService.ModuleService.VesselUserDetail.UserDisplayName;
        }


        /// <summary>
        /// The breadcrumb is ordered by descending Index and joined with " &gt; ". For example,
        /// items Cabin (0), Deck (1), Hotel (2) give "Hotel &gt; Deck &gt; Cabin". A null or empty
        /// result leaves the text as it was. The first list item, not the highest index, is kept as
        /// the last element.
        /// </summary>
        private async Task GetComponentHierarchyAsync(string ptrId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(ptrId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                List<ComponentHierarchyResponse> areaPathList = new List<ComponentHierarchyResponse>();
                AddIsBusy();
                try
                {
                    ComponentCategoryTreeRequest treeRequest
                        = new ComponentCategoryTreeRequest()
                        {
                            ComponentId = ptrId,
                            VesselId = _vesselId,
                            FunctionalArea = SystemAreaFunctionalType.Functional,
                        };
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (areaPathList != null && areaPathList.Any())
                {
                    _componentHierarchyLastElement = areaPathList.FirstOrDefault();
                    string _systemAreaPathAppending = "";
                    if (areaPathList != null && areaPathList.Any())
                    {
                        _systemAreaPathAppending = string.Join(" > ", areaPathList.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
                    }

                    ComponentHierarchy = _systemAreaPathAppending;
                }
            }
        }

        /// <summary>
        /// Anything other than a Dictionary&lt;string, object&gt; is ignored. The four keys read
        /// with the indexer must be present or a KeyNotFoundException is thrown; IsViewMode and
        /// IsFromReject are optional and default to false.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            Dictionary<string, object> contents = parameter as Dictionary<string, object>;
            if (contents != null)
            {
                _vesselId = Convert.ToString(contents["VesselId"]);
                _parentId = Convert.ToString(contents["ParentId"]);
                _selectedComponent = contents["SelectedComponent"] as EvraTo.Framework.Common.Module.ViewModelBase.HDMComponentDetailResponseViewModel;
                SelectedWorkOrder = contents["SelectedWorkOrder"]
                     as EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter;
                // A blank id on the selected work order is turned into null, so later checks only
                // need IsNullOrWhiteSpace.
                _hdwId = _selectedWorkOrder != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.HdwId) ?
                    _selectedWorkOrder.HdwId : null;
                _statusId = _selectedWorkOrder != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.StatusId) ?
                     _selectedWorkOrder.StatusId : null;

                IsViewMode = contents.ContainsKey("IsViewMode")
                    ? Convert.ToBoolean(contents["IsViewMode"])
                    : false;

                _isFromReject = contents.ContainsKey("IsFromReject")
                    ? Convert.ToBoolean(contents["IsFromReject"])
                    : false;

                if (_selectedWorkOrder != null)
                {
                    _hierarchy = _selectedWorkOrder.ComponentHierarchy
                        as List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse>;
                }
            }
        }

        /// <summary>
        /// Builds a new set of tabs each call. A rejected work order puts the RWD tab first and
        /// selects it; otherwise the details tab is selected. Existing work orders also get a log
        /// tab, and all tabs are then refreshed with the shared object.
        /// </summary>
        public void InitialiseTabs()
        {
            if (SharedObject != null)
            {
                // The nested condition gives the vessel name only when the header and its
                // VesselDetail are both loaded, otherwise null.
                _mappedSparesTab = new AddEditHotelDefectMappedSparesTabViewModel(NavigationContext, SharedObject,
                    _vesselId, SharedObject.PtrId, IsViewMode, _vesselHeaderDetail != null ?
                    _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null : null)
                {
                    ValuesChanged = RaiseCommandChanges,
                    OnIsTabSelectedChanged = ValidateSpareTabChange
                };

                _defectDetailsTab = new AddEditHotelDefectDetailsTabViewModel(NavigationContext, SharedObject, _hierarchy, IsViewMode, _componentHierarchyLastElement) { ExternalChanges = RaiseCommandChanges };

                _defectHistoryTab = new AddEditHotelDefectHistoryTabViewModel(NavigationContext, SharedObject,
                _selectedWorkOrder.IsFromCrewTask, true)
                {
                    OnIsTabSelectedChanged = ValidateHistoryTabChange
                };

                _defectLinksTab = new AddEditHotelDefectLinksTabViewModel(NavigationContext, SharedObject, _vesselId, IsViewMode,
                    _vesselHeaderDetail != null ? _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ?
                    _vesselHeaderDetail.VesselDetail.Name : null : null, RaiseCommandChanges);
                if (_selectedWorkOrder != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.StatusId)
                    && _selectedWorkOrder.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Rejected))
                {
                    _viewRwdTab = new ViewDefectRwdTabViewModel(NavigationContext, _vesselId, _selectedWorkOrder,
                            _workOrderDetails,
                             _vesselHeaderDetail != null ? _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ?
                    _vesselHeaderDetail.VesselDetail.Name : null : null);
                    _viewRwdTab.IsSelected = true;
                    TabItems = new TabCollectionViewModel(NavigationContext, true,
                    new TabItemViewModel[] { _viewRwdTab, _defectDetailsTab, _mappedSparesTab,
                        _defectHistoryTab, _defectLinksTab });
                }
                else
                {
                    _defectDetailsTab.IsSelected = true;
                    TabItems = new TabCollectionViewModel(NavigationContext, true,
                    new TabItemViewModel[] { _defectDetailsTab, _mappedSparesTab,
                        _defectHistoryTab, _defectLinksTab });
                }

                if (!string.IsNullOrWhiteSpace(_hdwId))
                {
                    // The log tab is added only when a work order id exists.
                    TabItems.Add(new HotelDefectLogTabViewModel(NavigationContext, _hdwId));
                }

                if (TabItems != null && TabItems.Any())
                {
                    TabItems.Refresh(_sharedObject);
                }
            }
        }

        /// <summary>
        /// Runs when the spares tab selection changes. Without a component it warns and falls back
        /// to the details tab; otherwise the spares are refreshed for the current component.
        /// </summary>
        private void ValidateSpareTabChange()
        {
            if (string.IsNullOrWhiteSpace(SharedObject.PtrId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select component.");
                UnselectSpareTab();
            }
            else
            {
                if (_mappedSparesTab != null)
                {
                    _mappedSparesTab.Refresh(SharedObject);
                }
            }
        }

        /// <summary>
        /// Same check for the history tab: with no component it warns and returns to details,
        /// otherwise refreshes history for the current component.
        /// </summary>
        private void ValidateHistoryTabChange()
        {
            if (string.IsNullOrWhiteSpace(SharedObject.PtrId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select component.");
                UnselectHistoryTab();
            }
            else
            {
                if (_defectHistoryTab != null)
                {
                    _defectHistoryTab.Refresh(SharedObject);
                }
            }
        }

        private void UnselectHistoryTab()
        {
            _defectHistoryTab.IsSelected = false;
            _defectDetailsTab.IsSelected = true;
        }

        private void UnselectSpareTab()
        {
            _mappedSparesTab.IsSelected = false;
            _defectDetailsTab.IsSelected = true;
        }

        private void SharedObject_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Save is enabled when any of three holds: the navigation context is dirty, an attachment
        /// is new or dirty, or the links tab's requisition orders are dirty.
        /// </summary>
        private bool CanSave()
        {
            return (NavigationContext != null && NavigationContext.IsDirty)
                || (_defectDetailsTab != null && _defectDetailsTab.Items != null
                         && _defectDetailsTab.Items.Any(x => x.IsNew || x.IsDirty))
                || (_defectLinksTab != null && _defectLinksTab.RequisitionExpander != null
                && _defectLinksTab.RequisitionExpander.Orders != null && _defectLinksTab.RequisitionExpander.Orders.IsDirty);
        }

        /// <summary>
        /// Needs a vessel id and passing validation; tab data is copied into the entity before the
        /// save starts.
        /// </summary>
        private void Save()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.VesId) && Validate())
            {
                SetSharedData();
                SaveAsync();
            }
        }

        /// <summary>
        /// A blank description falls back to the selected defect type's name.
        /// </summary>
        private void SetSharedData()
        {
            if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.DefectDescription) &&
             _defectDetailsTab != null && _defectDetailsTab.SelectedHotelDefectType != null)
            {
                SharedObject.DefectDescription = _defectDetailsTab.SelectedHotelDefectType.DefectType;
            }
            if (_mappedSparesTab != null
                && _mappedSparesTab.MappedSparesList != null
                && _mappedSparesTab.MappedSparesList.Any()
                && SharedObject.Entity != null)
            {
                // The required spares list is rebuilt from scratch on each save from the spares
                // tab contents.
                SharedObject.Entity.RequiredSpares =
                    new List<HotelDefectComponentSpares>();
                foreach (var spares in _mappedSparesTab.MappedSparesList)
                {
                    // Keeps a spare when it has a VaiId or is not deleted, so only deleted spares
                    // without a VaiId are dropped. For example, a deleted spare with a VaiId is
                    // still sent, while a deleted new one is not.
                    if (!string.IsNullOrWhiteSpace(spares.VaiId)
                        || (string.IsNullOrWhiteSpace(spares.VaiId) && !spares.IsDeleted))
                    {
                        spares.Entity.PtrId = SharedObject.PtrId;
                        spares.Entity.ParentPtrId = DefectHeader.CabinId;
                        spares.Entity.VesId = _vesselId;
                        SharedObject.Entity.RequiredSpares.Add(spares.Entity);
                    }
                }
            }

            // A non-blank note is appended as one new comment tied to the work order id; the list
            // is created on first use.
            if (SharedObject != null && SharedObject.Entity != null
                && !string.IsNullOrWhiteSpace(SharedObject.Notes))
            {
                if (SharedObject.Entity.CommentList == null)
                {
                    SharedObject.Entity.CommentList = new List<HDMWorkorderCommentMApping>();
                }
                SharedObject.Entity.CommentList.Add(new HDMWorkorderCommentMApping()
                {
                    HDW_ID = SharedObject.Entity.HdwId,
                    Comment = SharedObject.Notes
                });
            }

            // The links tab writes its own data into the shared object.
            if (_defectLinksTab != null)
            {
                _defectLinksTab.SetSaveData();
            }
        }

        /// <summary>
        /// Keeps the screen busy while SharedObject saves; the result comes back through
        /// SaveExecuted.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            await SharedObject.Save();
            RemoveIsBusy();
        }
        /// <summary>
        /// The header view model is created once and reused; its vessel id is set again before
        /// every refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail()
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
        /// Disposes the child view models, detaches the handlers it attached and nulls the
        /// references so the screen state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }
            if (_sharedObject != null)
            {
                _sharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                _sharedObject.ParentIdChanged -= SharedObject_ParentIdChanged;
                _sharedObject.PtrIdChanged -= SharedObject_PtridChanged;
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            if (_selectedComponent != null)
            {
                _selectedComponent.Cleanup();
                _selectedComponent = null;
            }
            if (SelectedWorkOrder != null)
            {
                SelectedWorkOrder.Cleanup();
                SelectedWorkOrder = null;
            }

            if (_componentHierarchyLastElement != null)
            {
                _componentHierarchyLastElement = null;
            }
            _defectHeader = null;
            _saveCommand = null;
        }
        #endregion
    }
}
