/*
 * Runs a "Report Work Done" screen for a hotel defect work order, with ids and defect text taken
 * from a navigation dictionary. A refresh loads the vessel header, work order header, component
 * breadcrumb and defect record in parallel, then loads the report work order into SharedObject and
 * builds five tabs around it. SharedObject and most tabs call back into RaiseCommandChanges, so
 * the Save command re-checks CanSave whenever something becomes dirty. Save validates every tab,
 * copies spare usage into the entity and saves SharedObject. When SharedObject raises SaveExecuted
 * with true, links are saved, then attachments are uploaded, then the parent is messaged and the
 * screen closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Common.Login;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.Resource.Properties;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone
{
    public class ReportWorkDoneNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Set by ExtractParameters on every refresh; blank vessel, component or work order ids
        /// make the loaders that check them skip their service calls.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;
        /// <summary>
        /// Used only as a Messenger token after save, so whoever registered on that id is notified
        /// that the report finished.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// The tabs are kept in fields as well as in Items, so CanSave, Save and the upload path
        /// can reach a specific tab without searching the collection.
        /// </summary>
        private ReportWorkDoneDetailsTabViewModel _detailsTab;
        private ReportWorkDoneSparesTabViewModel _spareUsageTab;
        private AddEditHotelDefectDetailsTabViewModel _defectDetailsTab;

        private ReportWorkDoneAttachmentsTabViewModel _attachmentsTab;
        /// <summary>
        /// First entry of the breadcrumb list returned for the component; passed to the defect
        /// details tab and stays null when there is no component or the list is empty.
        /// </summary>
        private ComponentHierarchyResponse _componentHierarchyLastElement;

        private ReportWorkDoneLinksTabViewModel _linksTab;
        #endregion

        #region Public Properties

        /// <summary>
        /// Defect record loaded for editing, separate from the report record in SharedObject; it
        /// feeds only the defect details tab and keeps its previous value when the fetch returns
        /// nothing.
        /// </summary>
        private HotelDefectWorkOrderViewModel _defectSharedObject;
        public HotelDefectWorkOrderViewModel DefectSharedObject
        {
            get
            {
                return _defectSharedObject;
            }
            set
            {
                this.Set<HotelDefectWorkOrderViewModel>(() => this.DefectSharedObject, ref _defectSharedObject, value);
            }
        }

        /// <summary>
        /// Report work order shared by the details, spares, links and attachments tabs; after
        /// GetWorkOrderDetails it is never null, because a failed fetch falls back to an empty view
        /// model.
        /// </summary>
        private HotelDefectReportWorkOrderViewModel _sharedObject;
        public HotelDefectReportWorkOrderViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                this.Set<HotelDefectReportWorkOrderViewModel>(() => this.SharedObject, ref _sharedObject, value);
            }
        }

        /// <summary>
        /// Holds the five tabs once InitialiseTabs has run; null before the first refresh and after
        /// Cleanup, which Validate and CanSave both allow for.
        /// </summary>
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                this.Set<TabCollectionViewModel>(() => this.Items, ref _items, value);
            }
        }

        //Vessel Header
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set<VesselHeaderDetailViewModel>(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        // Workorder Header
        private HDMWorkOrderHeaderDetailViewModel _headerDetails;
        public HDMWorkOrderHeaderDetailViewModel HeaderDetails
        {
            get
            {
                return _headerDetails;
            }
            set
            {
                Set<HDMWorkOrderHeaderDetailViewModel>(() => HeaderDetails, ref _headerDetails, value);
            }
        }

        /// <summary>
        /// Breadcrumb text such as "Deck &gt; Room &gt; Pump", built by GetComponentHierarchyAsync.
        /// </summary>
        private string _componentHierarchy;
        public string ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        /// <summary>
        /// Comes straight from the navigation parameter and is not loaded from any service.
        /// </summary>
        private string _hotelDefectNumber;
        public string HotelDefectNumber
        {
            get
            {
                return _hotelDefectNumber;
            }
            set
            {
                Set(() => HotelDefectNumber, ref _hotelDefectNumber, value);
            }
        }
        public string _defectDescription;
        public string DefectDescription
        {
            get
            {
                return _defectDescription;
            }
            set
            {
                Set(() => DefectDescription, ref _defectDescription, value);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; its enabled state only changes when RaiseCommandChanges
                // calls RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        private RelayCommand _navigateComponentDetailsCommand;
        public RelayCommand NavigateComponentDetailsCommand
        {
            get
            {
                return _navigateComponentDetailsCommand ?? (_navigateComponentDetailsCommand = new RelayCommand(NavigateComponentDetails));
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// In design mode only a placeholder defect with a sample title is created; at runtime all
        /// state is filled in by RefreshAsync.
        /// </summary>
        public ReportWorkDoneNavigationViewModel() : base("Report Work Done", "Report Work Done", null)
        {
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.DefectSharedObject = new HotelDefectWorkOrderViewModel(navigationContext);
                this.DefectSharedObject.DefectTitle = "Defect title";

            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Parameters are read first because every loader uses the ids. The work order fetch waits
        /// for the parallel batch because InitialiseShareObject copies HeaderDetails.ComponentName.
        /// InitialiseTabs runs last because it needs SharedObject, DefectSharedObject, the
        /// breadcrumb element and the vessel name.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // The previous token is released before a new one is created for this refresh's calls.
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            // The vessel header load takes no token, so cancelling this refresh does not stop it.
            await Task.WhenAll(GetVesselHeaderDetail(),
                               GetHeaderDetails(token), GetComponentHierarchyAsync(token), GetDefectWorkOrderDetail(token));
            await GetWorkOrderDetails(GetCurrentCancellationToken());

            InitialiseTabs();
        }

        /// <summary>
        /// Passed to SharedObject and the tabs as their change callback, so any edit re-queries
        /// CanSave before the base class raises its own command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// ForEach with &amp;= runs Validate on every tab even after one fails. For example, tabs
        /// returning true, false, true leave isValid false, and the result is false whatever
        /// base.Validate returns.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item =>
                {
                    isValid &= item.Validate();
                });
            }
            return base.Validate() && isValid;
        }
        /// <summary>
        /// Fetches only when both the work order and vessel ids are non-blank. A cancelled call is
        /// swallowed and the busy counter is still released. A null result leaves
        /// DefectSharedObject unchanged.
        /// </summary>
        private async Task GetDefectWorkOrderDetail(CancellationToken token)
        {
            HotelDefectWorkOrder workOrderDetail = null;

            try
            {
                AddIsBusy();
                if (!string.IsNullOrWhiteSpace(_workOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    workOrderDetail = await VMService.DataService.VesselHDMService.GetHotelDefectWOForEdit(new GetHotelDefectWOForEditRequest
                    {
                        VesselId = _vesselId,
                        HdwId = _workOrderId
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                //canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (workOrderDetail != null)
            {
                //Shared Object
                DefectSharedObject = new HotelDefectWorkOrderViewModel(workOrderDetail, NavigationContext, showOnlyCustom: false);
            }
        }

        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; leaves every field from the
        /// previous refresh in place. A missing key sets the field to null. A key mapped to null
        /// gives an empty string, which the blank-id checks treat the same as a missing id.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var data = parameter as Dictionary<string, object>;
                _vesselId = data.ContainsKey("VesselId") ? Convert.ToString(data["VesselId"]) : null;
                _componentId = data.ContainsKey("ComponentId") ? Convert.ToString(data["ComponentId"]) : null;
                _workOrderId = data.ContainsKey("WorkOrderId") ? Convert.ToString(data["WorkOrderId"]) : null;
                _parentId = data.ContainsKey("ParentId") ? Convert.ToString(data["ParentId"]) : null;
                HotelDefectNumber = data.ContainsKey("HotelDefectNumber") ? Convert.ToString(data["HotelDefectNumber"]) : null;
                DefectDescription = data.ContainsKey("DefectDescription") ? Convert.ToString(data["DefectDescription"]) : null;
            }
        }

        /// <summary>
        /// Each call builds new tabs, replacing the previous ones. The report tabs share the same
        /// SharedObject, so an edit in one tab is seen by the others.
        /// </summary>
        private void InitialiseTabs()
        {
            _detailsTab = new ReportWorkDoneDetailsTabViewModel(NavigationContext, _sharedObject);
            // Every report tab is wired to RaiseCommandChanges so its edits can enable Save. The
            // links tab uses a property named ExternalChange for this.
            _detailsTab.ExternalChanges = RaiseCommandChanges;

            _defectDetailsTab = new AddEditHotelDefectDetailsTabViewModel(NavigationContext, this.DefectSharedObject, null, true, _componentHierarchyLastElement, "DEFECT DETAILS");

            // The vessel name is passed only when both the header and its vessel detail are
            // loaded; otherwise the spares and links tabs get null.
            _spareUsageTab = new ReportWorkDoneSparesTabViewModel(NavigationContext, _sharedObject, _vesselId,
                _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null);
            _spareUsageTab.ExternalChanges = RaiseCommandChanges;

            _attachmentsTab = new ReportWorkDoneAttachmentsTabViewModel(NavigationContext, _sharedObject, _vesselId);
            _attachmentsTab.ExternalChanges = RaiseCommandChanges;

            _linksTab = new ReportWorkDoneLinksTabViewModel(NavigationContext, _sharedObject,
                _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null);
            _linksTab.ExternalChange = RaiseCommandChanges;
            _linksTab.IsViewMode = false;

            // This order sets how the tabs are shown, with the defect details first.
            Items = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
            {
                    _defectDetailsTab,
                    _detailsTab,
                     _spareUsageTab,
                     _linksTab,
                    _attachmentsTab
            });

        }

        /// <summary>
        /// Unlike the other loaders there is no blank-id check here, and HeaderDetails is always
        /// replaced: a null result or a cancelled call yields an empty header view model.
        /// </summary>
        private async Task GetHeaderDetails(CancellationToken token)
        {
            HDMWorkOrderHeaderDetail headerDetails = null;

            try
            {
                AddIsBusy();

                headerDetails = await VMService.DataService.VesselHDMService.GetHotelDefectWOHeaderDetail(new GetHotelDefectWOHeaderDetailRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId
                }, token);
            }
            catch (OperationCanceledException)
            {
                //canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (headerDetails != null)
            {
                HeaderDetails = new HDMWorkOrderHeaderDetailViewModel(headerDetails, NavigationContext);
            }
            else
            {
                HeaderDetails = new HDMWorkOrderHeaderDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// The header view model is created once and reused across refreshes; only its vessel id is
        /// updated before it reloads.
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
        /// Runs after the parallel batch with no blank-id check; a null or cancelled result still
        /// reaches InitialiseShareObject, which then creates an empty report object.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken token)
        {
            HotelDefectReportWorkOrder workOrderDetails = null;

            try
            {
                AddIsBusy();

                workOrderDetails = await VMService.DataService.VesselHDMService.GetHotelDefectWODetail(new GetHotelDefectWODetailRequest
                {
                    VesselId = _vesselId,
                    HdwId = _workOrderId
                }, token);


            }
            catch (OperationCanceledException)
            {
                //canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            InitialiseShareObject(workOrderDetails);
        }

        /// <summary>
        /// Builds a new SharedObject and subscribes this screen to its change and save events, so
        /// RaiseCommandChanges and Save_Executed both run on it.
        /// </summary>
        private void InitialiseShareObject(HotelDefectReportWorkOrder workOrderDetails)
        {
            if (workOrderDetails != null)
            {
                //Shared Object
                SharedObject = new HotelDefectReportWorkOrderViewModel(workOrderDetails, NavigationContext);
            }
            else
            {
                //Shared Object
                SharedObject = new HotelDefectReportWorkOrderViewModel(NavigationContext);
            }

            SharedObject.ExternalChanges += RaiseCommandChanges;
            SharedObject.SaveExecuted += Save_Executed;

            // The component name comes from the header loaded earlier in RefreshAsync; if
            // HeaderDetails is null the name is left as the view model set it.
            if (HeaderDetails != null)
                SharedObject.ComponentName = HeaderDetails.ComponentName;
        }
        /// <summary>
        /// Only a save reported as successful (Data true) starts the follow-up. The task is not
        /// awaited, so the handler returns before links and attachments are processed.
        /// </summary>
        private void Save_Executed(object sender, Framework.Common.Events.EventArgs<bool> response)
        {
            if (response != null && response.Data)
            {
                Task saveLinks = SaveModuleAssociationLinksAsync();
            }
        }

        /// <summary>
        /// Links are saved only once the report has an HdwId. Attachments are uploaded in every
        /// case, and that step is what closes the screen.
        /// </summary>
        private async Task SaveModuleAssociationLinksAsync()
        {
            if (_linksTab != null && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.HdwId))
            {
                await _linksTab.SaveModuleAssociationLinks();
            }

            await UploadAttachments();
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so Save is enabled by any one of four things:
        /// SharedObject dirty, any tab dirty, any attachment new or dirty, or dirty requisition
        /// orders. For example, a clean report with one newly added attachment still returns true.
        /// </summary>
        private bool CanSave()
        {
            return (SharedObject != null && SharedObject.IsDirty ||
                Items != null && Items.Any(item => item.IsDirty) ||
                (_attachmentsTab != null && _attachmentsTab.Items != null && _attachmentsTab.Items.Any(x => x.IsNew || x.IsDirty) ||
                (_linksTab != null && _linksTab.RequisitionExpander != null && _linksTab.RequisitionExpander.Orders != null) && _linksTab.RequisitionExpander.Orders.IsDirty == true));
        }

        /// <summary>
        /// The spare list must be copied into the entity before SaveAsync, or the save would send
        /// the old spares. The task is not awaited; what follows is handled by Save_Executed.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                SetListForSharedObject();
                Task saveTask = SaveAsync();
            }
        }

        /// <summary>
        /// Only cancellation is caught here. The busy counter is released in every case because of
        /// the finally block.
        /// </summary>
        private async Task SaveAsync()
        {
            try
            {
                AddIsBusy();

                await _sharedObject.Save();
            }
            catch (OperationCanceledException)
            {
                //canceled
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Uploads when there is at least one attachment that has no EttId or is dirty. The upload
        /// branch needs a non-blank HdwId, and if the HdwId is blank nothing below runs and the
        /// screen stays open. With no pending attachments the else branch notifies the parent and
        /// closes at once.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (_attachmentsTab != null &&
                _attachmentsTab.Items != null &&
                _attachmentsTab.Items.Any() &&
                _attachmentsTab.Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty))
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.HdwId))
                {
                    bool response = false;
                    try
                    {
                        AddIsBusy();
                        response = await _attachmentsTab.Items.UploadAttachments(this._vesselId, SharedObject.HdwId,
                            DocumentCategory.HotelDefect, null);
                    }
                    catch (OperationCanceledException)
                    {
                        //canceled
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Clears any busy state still held, because the screen closes right after.
                    ClearIsBusy();

                    // The attachment message is sent only on the upload path; the parent token
                    // message is sent on both paths.
                    Messenger.Default.Send<string>(null, $"HdmReportAttachmentUploaded");
                    Messenger.Default.Send<string>(null, _parentId);
                    CloseAfterSave();
                }
            }
            else
            {
                ClearIsBusy();
                Messenger.Default.Send<string>(null, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// RequiredSpares is replaced only when the entity exists and the details tab has been
        /// built; the list itself comes from the spares tab.
        /// </summary>
        private void SetListForSharedObject()
        {
            if (_sharedObject != null && _sharedObject.Entity != null)
            {
                if (_detailsTab != null)
                {
                    _sharedObject.Entity.RequiredSpares = GetUpdatedSpares();
                }
            }
        }

        private List<HotelDefectWorkOrderTaskBreakdown> GetTaskList()
        {
            List<HotelDefectWorkOrderTaskBreakdown> lstResult = null;
            return lstResult;
        }

        private List<HotelDefectWorkOrderCrewList> GetCrewList()
        {
            List<HotelDefectWorkOrderCrewList> lstResult = null;

            return lstResult;
        }

        /// <summary>
        /// Returns null when the spares tab has not been built, which then replaces RequiredSpares
        /// with null.
        /// </summary>
        private List<HotelDefectComponentSpares> GetUpdatedSpares()
        {
            if (_spareUsageTab != null)
            {
                return _spareUsageTab.GetUpdatedSpares();
            }
            return null;
        }

        /// <summary>
        /// Opens the component add/edit view for the current component id. The vessel name and id
        /// from the loaded header are sent as a vessel menu item, or null if the header is not
        /// loaded.
        /// </summary>
        private void NavigateComponentDetails()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext,
                ID, null, _componentId, null, new UserMenuItem
                {
                    DisplayText = this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Name : null,
                    Identifier = this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Id : null,
                    UserMenuItemType = UserMenuItemType.Vessel
                }, null, true, false, false);
        }

        /// <summary>
        /// Runs only when both component and vessel ids are non-blank. The first entry of the
        /// result is kept for the defect details tab. The names are joined in descending Index
        /// order: entries with Index 0 "Pump", 1 "Room", 2 "Deck" give "Deck &gt; Room &gt; Pump".
        /// </summary>
        private async Task GetComponentHierarchyAsync(CancellationToken token)
        {

            if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
            {

                List<ComponentHierarchyResponse> areaPathList = new List<ComponentHierarchyResponse>();

                try
                {
                    AddIsBusy();

                    var treeRequest = new ComponentCategoryTreeRequest
                    {
                        ComponentId = _componentId,
                        VesselId = _vesselId,
                        FunctionalArea = SystemAreaFunctionalType.Component
                    };

                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, token);
                }
                catch (OperationCanceledException)
                {
                    //canceled
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty or null result, including after a cancelled call, leaves
                // ComponentHierarchy at its previous value.
                if (areaPathList != null && areaPathList.Any())
                {
                    string systemAreaPathAppending = "";
                    if (areaPathList != null && areaPathList.Any())
                    {
                        this._componentHierarchyLastElement = areaPathList.FirstOrDefault();
                        var hirerachialCount = areaPathList.Count;
                        systemAreaPathAppending = string.Join(" > ",
                       areaPathList.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
                    }

                    ComponentHierarchy = systemAreaPathAppending;
                }
            }
        }
        #endregion

        /// <summary>
        /// Cleans up and releases each child view model and the loaded values; the change handler
        /// is removed from SharedObject before its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (DefectSharedObject != null)
            {
                DefectSharedObject.Cleanup();
                DefectSharedObject = null;
            }
            if (_sharedObject != null)
            {
                _sharedObject.ExternalChanges -= RaiseCommandChanges;
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            //Defect Details Tab
            if (_defectDetailsTab != null)
            {
                _defectDetailsTab.Cleanup();
                _defectDetailsTab = null;
            }

            if(_componentHierarchyLastElement != null)
            {
                _componentHierarchyLastElement = null;
            }

            if(HotelDefectNumber != null)
            {
                HotelDefectNumber = null;
            }

            if(DefectDescription != null)
            {
                DefectDescription = null;
            }


            // Clearing the command fields means the next access to SaveCommand or
            // NavigateComponentDetailsCommand creates a new command.
            _saveCommand = null;
            _navigateComponentDetailsCommand = null;

            base.Cleanup();

        }
    }
}
