/*
 * Loads, edits and saves the spare parts required by a defect work order for one vessel and
 * component. RefreshAsync reads ids, the shared work order and a view-mode flag from a dictionary
 * parameter. When a system area and a vessel are both given, it runs four loads together under one
 * new cancellation token: the component hierarchy path, the vessel header, the component header
 * and a part list built from the work order's required parts. The part list and its rows call back
 * into RaiseCommandChanges, so the save command's enabled state follows their dirty flags. Saving
 * validates the rows not marked deleted, posts all rows and, on success, broadcasts a refresh
 * message and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectRequiredSparesViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// These ids are filled from the refresh parameter and are read by every load, navigation
        /// and save below.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _systemAreaId;
        private string _parentComponentId;
        private string _dwoId;

        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        private VesselPreviewViewModel _vesselHeaderDetail;
        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private DefectWorkOrderViewModel _sharedObject;
        public DefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private string _defectName;
        public string DefectName
        {
            get { return _defectName; }
            set { Set(() => DefectName, ref _defectName, value); }
        }

        private string _defectNumber;
        public string DefectNumber
        {
            get { return _defectNumber; }
            set { Set(() => DefectNumber, ref _defectNumber, value); }
        }

        private WorkOrderSpareCollectionViewModel _partList;
        public WorkOrderSpareCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        #endregion

        #region RelayCommand

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand { get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(() => NavigateVessel())); } }

        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand { get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(() => NavigateComponentDetail())); } }

        private RelayCommand _saveCommand;
        /// <summary>
        /// The save command is enabled only while CanSaveRequiredSpareParts sees a change;
        /// RaiseCommandChanges re-queries it.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(() => SaveRequiredSpareParts(), () => CanSaveRequiredSpareParts())); } }

        #endregion


        /// <summary>
        /// A parameter that is not a Dictionary of string to object is ignored entirely, so no
        /// fields change and nothing loads.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;
                if (refreshParameter != null)
                {
                     // A missing key gives an empty string, and a value of another type gives null
                     // through the as cast; both count as blank in the checks below.
                     _systemAreaId = refreshParameter.ContainsKey("SystemAreaKey") ? (refreshParameter["SystemAreaKey"] as string) : string.Empty;
                     _componentId = refreshParameter.ContainsKey("ComponentId") ? (refreshParameter["ComponentId"] as string) : string.Empty;
                     _vesselId = refreshParameter.ContainsKey("VesselId") ? (refreshParameter["VesselId"] as string) : string.Empty;
                     _parentComponentId = refreshParameter.ContainsKey("ParentComponentIdKey") ? (refreshParameter["ParentComponentIdKey"] as string ): string.Empty;
                     _dwoId = refreshParameter.ContainsKey("DefectWorkOrderId") ? (refreshParameter["DefectWorkOrderId"] as string) : string.Empty;
                    var sharedObj = refreshParameter.ContainsKey("SharedObject") ? (refreshParameter["SharedObject"] as EvraTo.Contracts.Custom.DefectManager.DefectWorkOrder) : null;
                    // The value under IsViewMode is unboxed directly, so it must be a bool when
                    // the key is present.
                    IsViewMode = refreshParameter.ContainsKey("IsViewMode") ? ((bool)refreshParameter["IsViewMode"]) : false;    

                    // A missing work order is replaced by an empty one, so SharedObject is never
                    // null after a refresh. It has to be set here, before GetPartList runs,
                    // because that method reads its required parts.
                    SharedObject = new DefectWorkOrderViewModel(sharedObj ?? new EvraTo.Contracts.Custom.DefectManager.DefectWorkOrder(), base.NavigationContext);             
                }

                // The previous refresh's token is released and a fresh one is created and handed
                // to all four loads.
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();

                // Without both a system area and a vessel id, the fields above are still updated
                // but nothing is fetched.
                if (!string.IsNullOrWhiteSpace(_systemAreaId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    try
                    {
                        base.AddIsBusy();

                        // Task.WhenAll evaluates its arguments left to right, so GetPartList,
                        // which is synchronous, has finished building PartList by the time the
                        // awaited loads start completing.
                        await Task.WhenAll(GetSystemAreaPath(token), GetVesselHeaderDetail(token), GetComponentDetails(token), GetPartList(token));
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        base.RemoveIsBusy();
                    }                    
                }
            }


        }

        /// <summary>
        /// Called whenever the part list or a row changes, so the save button's enabled state is
        /// re-evaluated; the null check covers a save command that has not been bound yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            
            base.RaiseCommandChanges();
        }

        #region Section Search Methods

        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            VesselPreview vesselDetail = null;
            try
            {
                vesselDetail = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // On cancellation or a null result, an empty vessel preview is assigned so that
            // bindings and NavigateComponentDetail still have an object.
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, base.NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(base.NavigationContext);
            }
        }
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            List<ComponentHierarchyResponse> componentHierarchy = null;

            string systemAreaId = null;
            string componentId;

            // With a component id, the hierarchy is requested for that component alone, with a
            // null system area. Otherwise it is requested by system area plus the parent
            // component.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                componentId = _componentId;
            }
            else
            {
                systemAreaId = _systemAreaId;
                componentId = _parentComponentId;
            }

            // This busy count nests inside the one taken by RefreshAsync, and each is released in
            // its own finally block.
            base.AddIsBusy();

            try
            {
                componentHierarchy = await base.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new EvraTo.Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = componentId, SystemAreaId = systemAreaId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            // An empty or failed lookup leaves any earlier ComponentHierarchy in place rather than
            // clearing it.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, base.NavigationContext)));
                // Entries are sorted by descending Index; for example, indices 0, 1, 2 become 2,
                // 1, 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
        }
        /// <summary>
        /// Lists the spares the defect's work order requires, as the shared work order holds them;
        /// their saved allocations start as the blocked quantity.
        /// </summary>
        private Task GetPartList(CancellationToken token)
        {
            // A new collection is created on each refresh, and its OnValueChanged hook ties edits
            // to the save command's state.
            PartList = new WorkOrderSpareCollectionViewModel(base.NavigationContext, _vesselId, null, _componentId, _dwoId) { OnValueChanged = RaiseCommandChanges };

            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.RequiredParts != null && SharedObject.Entity.RequiredParts.Any())
            {
                SharedObject.Entity.RequiredParts.ForEach(x => x.BlockQuantity = x.AllocatedSpare);
                // Each row is tagged with the job-linked spares source, the work order id and the
                // vessel, and reports its cost changes back to the list's running total.
                PartList.AddRange(SharedObject.Entity.RequiredParts.Select(x => new SearchPartResponseViewModel(x, base.NavigationContext)
                {
                    SourceTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.AllocateSpareSource.JobLinkedSpares),
                    SourceId = _dwoId,
                    VesselId = _vesselId,
                    RaiseAction = RaiseCommandChanges,
                    OnTotalCostChanged = PartList.UpdateTotalSparesCost
                }).ToList());
                // The total is recomputed once after the bulk add, so it reflects the loaded rows
                // before any edit.
                PartList.UpdateTotalSparesCost();
            }

            // Adding or removing rows also re-evaluates whether save is allowed.
            PartList.CollectionChanged += (sender, e) =>
            {
                RaiseCommandChanges();
            };

            // No remote call is made here, so an already completed task is returned to fit
            // Task.WhenAll.
            return Task.CompletedTask;
        }

        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail = null;
            try
            {
                // Without a component id nothing is fetched and ComponentDetails ends up null.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await base.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, base.NavigationContext);
            }
            else
            {
                ComponentDetails = null;
            }
        }        

        #endregion

        #region Methods

        private void NavigateVessel()
        {
            VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
        }

        private void NavigateComponentDetail()
        {
            var _sharedObject = new UserMenuItem();
            _sharedObject.Identifier = _vesselId;
            // If the vessel header has not loaded, the display text is null.
            _sharedObject.DisplayText = VesselHeaderDetail?.Name;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(base.ID, _systemAreaId, _componentId, _parentComponentId, _sharedObject, null, true);
        }

        #region Spare Methods

        private bool CanSaveRequiredSpareParts()
        {
            // Save is allowed when the list itself is dirty, for example after rows are added or
            // removed, or when any row has been edited.
            return PartList != null && (PartList.IsDirty || PartList.Any(x => x.IsDirty));
        }

        /// <summary>
        /// This method is async void because it runs from a command; exceptions other than
        /// cancellation are not caught here.
        /// </summary>
        private async void SaveRequiredSpareParts()
        {
            bool isPartListValid = true;

            // An empty or null list skips saving entirely, with no message shown.
            if (PartList != null && PartList.Any())
            {
                // Rows marked deleted are exempt from validation, but they are still included in
                // the request below along with every other row.
                isPartListValid = PartList.Any(x => !x.IsDeleted && !x.Validate()) ? false : true;

                if (isPartListValid)
                {
                    UpdateResponse<List<SearchPartResponse>> response = null;

                    RequiredSpareRequest request = new RequiredSpareRequest() 
                    {
                        DwoId = _dwoId,
                        VesselId = _vesselId,
                        SpareParts = PartList.Select(x => x.Entity).ToList()
                    };
                    try
                    {
                        base.AddIsBusy();
                        // The call uses the current refresh token, so a later refresh can affect
                        // an in-flight save.
                        response = await VMService.DataService.VesselPMSService.SaveDefectLinkedSpares(request, false, base.GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                        //ignore it
                    }
                    finally
                    {
                        base.RemoveIsBusy();
                    }

                    // A cancelled call leaves the response null and therefore shows the failure
                    // alert.
                    if (response != null && response.OperationSuccess)
                    {
                        // The message carries true under the token RefreshDefectSideDetails, for
                        // any registered listeners, before the success alert and close.
                        Messenger.Default.Send(true, "RefreshDefectSideDetails");
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Defect details saved successfully.");
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Link Defect failed.");
                    }
                }
            }
        }

        #endregion      
        #endregion
        /// <summary>
        /// Child view models are cleaned up and released. The cached commands are nulled, so any
        /// later read of them recreates them lazily.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.ForEach(x => x.Cleanup());
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (PartList != null)
            {
                PartList.Cleanup();
                PartList.OnValueChanged = null;
                PartList.CollectionChanged -= (sender, e) =>
                {
                    RaiseCommandChanges();
                };

                PartList = null;
            }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            _navigateVesselCommand = null;
            _navigateComponentDetailCommand = null;            

            _saveCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Unlike the Set-based properties, these setters raise PropertyChanged on every
        /// assignment, even when the value has not changed.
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

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        /// <summary>
        /// Used as both the request's DwoId and each part row's SourceId, so it must be set before
        /// the part list is built and before saving.
        /// </summary>
        public string DwoId
        {
            get { return _dwoId; }
            set
            {
                _dwoId = value;
                RaisePropertyChanged(() => DwoId);
            }
        }
    }
}
