/*
 * Drives the page for rescheduling a defect work order. RefreshAsync reads the vessel and work
 * order ids from a parameter dictionary. It loads the defect first, because that load sets the
 * component and system area ids the later loads read. It then loads the hierarchy path, vessel
 * header, component header and reschedule log in parallel. Last, it builds the reschedule request
 * and three tabs that share the loaded data. The send command validates the request, saves any COC
 * details on the request tab, then saves the request. A successful save notifies the parent page
 * and closes this one.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Navigation page whose base constructor gets the same text for both title arguments; all
    /// loading happens in RefreshAsync and all release in Cleanup.
    /// </summary>
    public class DefectRescheduleWorkOrderNavigationViewModel : BaseNavigationViewModel

	{
    #region properties in need of define
    /// <summary>
    /// Vessel id and name come from the refresh parameters and are passed on to the request, the
    /// request tab and component navigation.
    /// </summary>
    private string _vesselId;
    private string _vesselName;
    /// <summary>
    /// When this is empty or whitespace, the defect load and the log load are both skipped.
    /// </summary>
    private string _defectWorkOrderId;    
    /// <summary>
    /// Assigned only when the defect has no PtrId, from the header's PgrId; used for the hierarchy
    /// query and component navigation.
    /// </summary>
    private string _systemAreaId;
    /// <summary>
    /// Component id from PtrId when present, otherwise the header's ParentComponentId; an empty
    /// value skips the component header load.
    /// </summary>
    private string _componentId;
    #endregion

    #region  GetDefectDetails
    /// <summary>
    /// Defect loaded by GetDefectDetails and handed to both the request tab and the detail tab.
    /// </summary>
    private DefectDetail _defectDetail;
    #endregion

    #region GetLogs
    /// <summary>
    /// Reschedule log for the work order; left unchanged when there is no work order id or the load
    /// is cancelled.
    /// </summary>
    private List<RescheduleDefectWorkOrder> _logs;
    #endregion

    /// <summary>
    /// Name of the hierarchy entry with the lowest Index, set by GetSystemAreaPath and passed to
    /// the request tab.
    /// </summary>
    private string _defectCreatedOnName;
        private string _parentComponentId;
        private bool _checkDefectRescheduleRules;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private TabCollectionViewModel _tabItems;
        private string _systemAreaPath;
        private ComponentSearchResponseViewModel _componentDetails;
        private DefectHeaderDetail _defectAttribute;
        private List<ComponentHierarchyResponse> _componentPathList;
        private RescheduleDefectWorkOrderViewModel _recheduleRequest;
        private string _buttonText;
        private bool _showCloseButton;
        private RelayCommand _sendRequestCommand;
        /// <summary>
        /// Public backing field for the lazily created navigation command; Cleanup sets it to null.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;

        #region properties

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>The vessel header detail.</value>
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
        /// Gets or sets the tab items.
        /// </summary>
        /// <value>The tab items.</value>
        public TabCollectionViewModel TabItems
        {
            get
            {
                return _tabItems;
            }

            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        /// <summary>
        /// Gets or sets the system area path.
        /// </summary>
        /// <value>The system area path.</value>
        public string SystemAreaPath
        {
            get
            {
                return _systemAreaPath;
            }

            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }


        /// <summary>
        /// Gets or sets the component details.
        /// </summary>
        /// <value>The component details.</value>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }

            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

 

        /// <summary>
        /// Gets or sets the defect attribute.
        /// </summary>
        /// <value>The defect attribute.</value>
        public DefectHeaderDetail DefectAttribute
        {
            get
            {
                return _defectAttribute;
            }

            set
            {
                Set(() => DefectAttribute, ref _defectAttribute, value);
            }
        }

        /// <summary>
        /// Gets or sets the component path list.
        /// </summary>
        /// <value>The component path list.</value>
        public List<ComponentHierarchyResponse> ComponentPathList
        {
            get
            {
                return _componentPathList;
            }

            set
            {
                Set(() => ComponentPathList, ref _componentPathList, value);
            }
        }

        /// <summary>
        /// Gets or sets the reschedule request.
        /// </summary>
        /// <value>The reschedule request.</value>
        public RescheduleDefectWorkOrderViewModel RescheduleRequest
        {
            get
            {
                return _recheduleRequest;
            }

            set
            {
                Set(() => RescheduleRequest, ref _recheduleRequest, value);
            }
        }

        /// <summary>
        /// Gets or sets the text of the button.
        /// </summary>
        /// <value>The text of the button.</value>
        public string ButtonText
        {
            get
            {
                return _buttonText;
            }

            set
            {
                Set(() => ButtonText, ref _buttonText, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show close button].
        /// </summary>
        /// <value><c>true</c> if [show close button]; otherwise, <c>false</c>.</value>
        public bool ShowCloseButton
        {
            get
            {
                return _showCloseButton;
            }

            set
            {
                Set(() => ShowCloseButton, ref _showCloseButton, value);
            }
        }

        /// <summary>
        /// Gets the send request command.
        /// </summary>
        /// <value>The send request command.</value>
        public RelayCommand SendRequestCommand
        {
            get
            {
                // Created on first access; CanSendRescheduleRequest is checked again whenever
                // RaiseCommandChanges runs, which happens on every property change of the request.
                return _sendRequestCommand ?? (_sendRequestCommand = new RelayCommand(SendRescheduleRequest, CanSendRescheduleRequest));
            }
        }

        /// <summary>
        /// Gets the navigate component detail command.
        /// </summary>
        /// <value>The navigate component detail command.</value>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion properties

        #region Contructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DefectRescheduleWorkOrderNavigationViewModel" /> class.
        /// </summary>
        public DefectRescheduleWorkOrderNavigationViewModel() : base("Reschedule Work Order", "Reschedule Work Order")
        {
            // Sample data only for the designer; at run time the constructor leaves every property
            // null until RefreshAsync fills them.
            if (IsInDesignMode)
            {
                ShowCloseButton = false;
                ButtonText = "Cancel";
                INavigationContext VMNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                ComponentPathList = new List<ComponentHierarchyResponse>()
                {
                    new ComponentHierarchyResponse
                    {
                        Name = "Main Propulsion"
                    },
                    new ComponentHierarchyResponse
                    {
                        Name = "Main Engine"
                    }
                };

                ComponentDetails = new ComponentSearchResponseViewModel(new ComponentSearchResponse(), NavigationContext)
                {
                    ComponentName = "Air Duster",
                    MakerName = "Shengen",
                    Model = "FN-10",
                    Designer = "A&C Ltd.",
                    WarrantyDate = DateTime.Today,
                    AlternativeNumberType = "BGN",
                    AlternativeNumber = "1245BG"
                };

                DefectAttribute = new DefectHeaderDetail()
                {
                    DefectName = "Main Engine sparking",
                    DefectNumber = "V/17/2018",
                    Priority = "High",
                    SiteType = "At Port",
                    StaffType = "Shore Staff"
                };

                // Parameterless tab view models, used only for the designer preview.
                TabItems = new TabCollectionViewModel(VMNavigationContext,
                new DefectRescheduleRequestTabViewModel(),
                new DefectDetailTabViewModel(),
                new DefectRescheduleLogTabViewModel());              
            }
        }
        #endregion Contructor
        /// <summary>
        /// Null until a defect with a header loads; a later load that returns no header does not
        /// reset it.
        /// </summary>
        private DateTime? previousDueDate;
        /// <summary>
        /// Used as the Messenger token when telling the parent page that the reschedule was saved.
        /// </summary>
        private string _parentId;
        #region Refresh
        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not a string-to-object dictionary makes the refresh do
            // nothing. The dictionary indexer throws for a missing key, and the bool cast throws
            // if CanCheckDefectRescheduleRules is absent or not a bool.
            Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;
            if (refreshParameter != null)
            {              
                 _vesselId = refreshParameter["VesselId"] as string;
                _vesselName= refreshParameter["VesselName"] as string;
                _defectWorkOrderId = refreshParameter["DefectWorkOrderId"] as string;
                _parentId = refreshParameter["ParentId"] as string;
                _checkDefectRescheduleRules = (bool)refreshParameter["CanCheckDefectRescheduleRules"];

                // Releases the token from any earlier refresh and creates a new one that every
                // load below receives, except the vessel header load.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // Awaited on its own before the parallel loads, because it sets _componentId and
                // _systemAreaId, which GetSystemAreaPath and GetComponentDetails read.
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    await GetDefectDetails(cancelToken);
                }
              

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The four loads run at the same time; each catches its own cancellation, so
                    // WhenAll finishes even after a cancel.
                    await Task.WhenAll(GetSystemAreaPath(cancelToken),
                        GetVesselHeaderDetail(_vesselId),
                        GetComponentDetails(cancelToken),
                        GetLogs(cancelToken)
                   );
                }

                ButtonText = "Cancel";
                // GetDefectDetails sets the due date. If the defect load was skipped, cancelled or
                // returned no header, the default date is used.
                RescheduleRequest = new RescheduleDefectWorkOrderViewModel(new RescheduleDefectWorkOrder
                {
                    PreviousDueDate = previousDueDate.GetValueOrDefault(),
                    DwoId = _defectWorkOrderId
                }, NavigationContext, _vesselId, _vesselName, false);

                // For a defect at sea, the request's reason id is preset to the at-sea defect
                // reason.
                if (DefectAttribute != null && DefectAttribute.SiteTypeId == EnumsHelper.GetKeyValue(DefectSiteType.AtSea))
                {
                    RescheduleRequest.PwrId = EnumsHelper.GetKeyValue(PPMWorkOrderReason.AtSeaDefect);
                }

                // Called after PwrId is preset and before the handlers below are attached, so the
                // preset does not reach the PropertyChanged handler.
                RescheduleRequest.SetStartMarkDirty();
               
                // Any change to the request re-checks whether Send is enabled, so the button
                // follows IsDirty.
                RescheduleRequest.PropertyChanged += (sender, e) =>
                {
                    RaiseCommandChanges();
                };

                RescheduleRequest.SaveExecuted += (sender, eventOccurred) =>
                {
                    // Only a save result of true notifies listeners registered under _parentId and
                    // closes the page; a null or false result leaves the page open.
                    if (eventOccurred != null && eventOccurred.Data)
                    {
                        Messenger.Default.Send(true, _parentId);
                        CloseAfterSave();
                    }
                };

                // The tabs are rebuilt only after the request exists, because the request tab is
                // built with it and with the loaded defect, logs and due date.
                InitialiseTabs();
                TabItems.Refresh(parameter);
            }
        }
        #endregion Refresh

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_sendRequestCommand != null)
            {
                _sendRequestCommand.RaiseCanExecuteChanged();
            }            

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determine whether the page can be closed.
        /// </summary>
        /// <returns>True if possible to close otherwise false.</returns>
        public override bool CanClose()
        {
            // && binds tighter than ||, so the page can close when it is not busy, or when a
            // request exists and the request itself is not busy.
            return !IsBusy || RescheduleRequest != null && !RescheduleRequest.IsBusy;
        }

        #region Get Logs

        /// <summary>
        /// Gets the logs.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetLogs(CancellationToken cancelToken)
        {
            // Increments the busy count; the finally block decrements it even when the load is
            // cancelled.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    // Cancellation lands in the empty catch and leaves _logs as it was.
                    _logs = await VMService.DataService.VesselServiceCoreAPI.GetDefectWORescheduleLog(_defectWorkOrderId, cancelToken);
                }              
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion Get Logs

        /// <summary>
        /// Sets the buttons for tab.
        /// </summary>
        /// <param name="showCloseButton">if set to <c>true</c> [show close button].</param>
        public void SetButtonsForTab(bool showCloseButton)
        {
            // Called through each tab's Selected delegate; true shows the close button with
            // "Close", false hides it with "Cancel".
            if (showCloseButton)
            {
                ButtonText = "Close";
                ShowCloseButton = showCloseButton;
            }
            else
            {
                ButtonText = "Cancel";
                ShowCloseButton = showCloseButton;
            }
        }

        #region PrivateMethods
        /// <summary>
        /// Determines whether this instance [can send reschedule request].
        /// </summary>
        /// <returns><c>true</c> if this instance [can send reschedule request]; otherwise, <c>false</c>.</returns>
        private bool CanSendRescheduleRequest()
        {
            // Send is enabled only after the request exists and reports unsaved changes.
            return RescheduleRequest != null && RescheduleRequest.IsDirty;
        }

        /// <summary>
        /// Sends the reschedule request.
        /// </summary>
        private void SendRescheduleRequest()
        {
            // The returned task is not awaited, so the command returns at once while the save
            // runs.
            Task sendRequest = RequestReschedule();
        }

        /// <summary>
        /// Requests the reschedule.
        /// </summary>
        /// <returns></returns>
        private async Task RequestReschedule()
        {
            AddIsBusy();
            // If validation fails nothing is saved; the busy count is still decremented below.
            if (RescheduleRequest != null && RescheduleRequest.Validate())
            {
                // COC details are saved before the request itself, so they are stored even when
                // the request save does not close the page.
                await SaveCocDetails();
                await RescheduleRequest.Save();
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Initialises the tabs.
        /// </summary>
        private void InitialiseTabs()
        {
            // Earlier tabs are cleaned up before replacement, so each refresh leaves only one set
            // of tabs.
            if (TabItems != null && TabItems.Any())
            {
                TabItems.Cleanup();
                TabItems = null;
            }

            // Every tab's Selected delegate points at SetButtonsForTab, so switching tabs changes
            // the button text and close-button visibility.
            TabItems = new TabCollectionViewModel(NavigationContext,
            new DefectRescheduleRequestTabViewModel(NavigationContext, RescheduleRequest, previousDueDate, _logs, _defectDetail, _vesselId, _defectWorkOrderId, _defectCreatedOnName, _vesselName, _checkDefectRescheduleRules)
            {
                Selected = SetButtonsForTab
            },
            new DefectDetailTabViewModel(NavigationContext, _defectDetail)
            {
                Selected = SetButtonsForTab
            },
            new DefectRescheduleLogTabViewModel(NavigationContext)
            {
                Selected = SetButtonsForTab
            });
        }

        #endregion PrivateMethods

        #region GetDefectDetails
        /// <summary>
        /// Get Defect Work Order
        /// </summary>
        /// <param name="token">The request cancellation token</param>
        async Task GetDefectDetails(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                 // On cancellation the assignment does not happen, and the checks below work with
                 // whatever _defectDetail already held.
                 _defectDetail = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_defectWorkOrderId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A missing detail or header leaves the attribute, due date and component ids
            // unchanged.
            if (_defectDetail != null && _defectDetail.HeaderDetail != null)
            {
                DefectAttribute = _defectDetail.HeaderDetail;
                previousDueDate = _defectDetail.DueDate;
                // With PtrId "P1" and ParentComponentId "C1", the component is "P1" and its parent
                // "C1". With PtrId empty, "C1" becomes the component and PgrId the system area.
                if (!string.IsNullOrWhiteSpace(DefectAttribute.PtrId))
                {
                    _componentId = DefectAttribute.PtrId;
                    _parentComponentId = DefectAttribute.ParentComponentId;
                }
                else
                {
                    _componentId = DefectAttribute.ParentComponentId;                    
                    _systemAreaId = DefectAttribute.PgrId;
                }
            }
        }
        #endregion GetDefectDetails

        #region GetComponentDetails
        /// <summary>
        /// Gets the component headers asynchronous.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            // No busy counting here; an empty component id or a cancelled call leaves this null,
            // which clears ComponentDetails below.
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail =
                       await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
            else
            {
                ComponentDetails = null;
            }
        }
        #endregion GetComponentDetails

        #region GetSystemAreaPath
        /// <summary>
        /// Gets the system area path.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The hierarchy is requested with the vessel, component and system area ids set by
                // GetDefectDetails; cancellation leaves the list as it was.
                ComponentPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId
                }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // After the descending sort the last entry has the lowest Index. For Index values 0, 1
            // and 2 the order becomes 2, 1, 0, and _defectCreatedOnName takes the name of the
            // entry with Index 0.
            if (ComponentPathList != null && ComponentPathList.Any())
            {
                ComponentPathList = ComponentPathList.OrderByDescending(x => x.Index).ToList();
                _defectCreatedOnName = ComponentPathList.LastOrDefault() != null ? ComponentPathList.LastOrDefault().Name : null;
            }
        }
        #endregion GetSystemAreaPath

        #region GetVesselHeaderDetail
        /// <summary>
        /// Method to get the vessel header detail
        /// </summary>
        /// <param name="vesselId">Id of the vessel</param>
        /// <returns>A task</returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is updated before it reloads.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            // The busy count stays raised for the whole header reload.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();                       
        }
        #endregion GetVesselHeaderDetail

        #region SaveCocDetails
        /// <summary>
        /// Saves the coc details.
        /// </summary>
        /// <returns></returns>
        private async Task SaveCocDetails()
        {
            // Only tabs of exactly the request tab type match, so the as-cast that follows always
            // succeeds for them.
            if(TabItems != null && TabItems.Any())
            {
                foreach(var item in TabItems)
                {
                    if(item.GetType() == typeof(DefectRescheduleRequestTabViewModel))
                    {
                        var requestTab = item as DefectRescheduleRequestTabViewModel;
                        // COC details are saved only when the request tab shows them and holds a
                        // details object.
                        if (requestTab != null && requestTab.IsCocDetailsVisible)
                        {
                            if (requestTab.DefectCOCDetails != null)
                            {
                                // Both the COC status and the flag status are set to the Pending
                                // value of DefectCocStatus before saving.
                                requestTab.DefectCOCDetails.COCStatusId =
                          EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectCocStatus.Pending);

                                requestTab.DefectCOCDetails.FlagStatusId =
                          EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectCocStatus.Pending);

                                await requestTab.DefectCOCDetails.Save();
                            }
                           
                        }
                    }
                }
            }
        }
        #endregion SaveCocDetails

        /// <summary>
        /// Navigates the component detail.
        /// </summary>
        private void NavigateComponentDetail()
        {
            // The vessel is passed to the navigation as a menu item built from the current id and
            // name.
            UserMenuItem vesselItem = new UserMenuItem()
            {
                Identifier = _vesselId,
                DisplayText = _vesselName                
            };

            // Opens the component add-or-edit page with this page's ID and the system area,
            // component and parent component ids worked out in GetDefectDetails.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, _systemAreaId, _componentId, _parentComponentId, vesselItem);
        }

        #region Cleanup
        /// <summary>
        /// Cleanup for instance.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are dropped; the hierarchy
            // list is cleared, and the request and tabs are released before the base cleanup.
            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (_vesselHeaderDetail != null)

            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }

            if (_defectDetail != null)
            {
                _defectDetail = null;
                _defectDetail = null;
            }

            if (DefectAttribute != null)
            {
                DefectAttribute = null;
            }

            if (ComponentPathList != null)
            {
                ComponentPathList.Clear();
                ComponentPathList = null;
            }

            if (RescheduleRequest != null)
            {
                RescheduleRequest.Cleanup();
                RescheduleRequest = null;
            }

            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
