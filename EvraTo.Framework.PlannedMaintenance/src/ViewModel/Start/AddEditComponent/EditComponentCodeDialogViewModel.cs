/*
 * Backs the dialog that edits the codes of a component's child components on one vessel.
 * RefreshAsync reads the navigation parameter, then loads the vessel header so it can tell whether
 * the vessel is a passenger vessel. It then creates the component list and loads the component
 * details and hierarchy path together. Only after both finish does it search for child components,
 * because the details load can fill in the system area and parent ids that the search uses. Saving
 * sends the id and code of each edited row, reports the outcome, runs the caller's callback and
 * closes the dialog. Cleanup releases the child view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class EditComponentCodeDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Comes from the navigation parameter and is invoked only after a successful save, before
        /// the dialog closes.
        /// </summary>
        private Action _refreshComponentList;
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// May be filled from the loaded component's PgrId when the navigation parameter did not
        /// supply it; used in the search only when _syaId is blank.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// When set, becomes the search's TopSystemAreaId and suppresses SyatemAreaId.
        /// </summary>
        private string _syaId;
        /// <summary>
        /// Falls back to the loaded component's PtrParentId; when non-blank it replaces the
        /// component id in the child search.
        /// </summary>
        private string _parentComponentId;
        /// <summary>
        /// Computed on each refresh; when true, the list's AutoPage is switched off.
        /// </summary>
        private bool _isPassengerVessel;
        /// <summary>
        /// Holds the PtrId of the highest-Index hierarchy entry that has one, or null.
        /// </summary>
        private string _parentCounterComponentId;

        VesselHeaderDetailViewModel _vesselHeaderDetail;
        ComponentMainViewModel _componentDetails;
        List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        string _systemAreaPath;
        ComponentScrollCollectionViewModel _componentList;
        #endregion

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

        public ComponentMainViewModel ComponentDetails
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

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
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
        /// Rows shown for editing; the rows marked dirty are what SaveAsync sends.
        /// </summary>
        public ComponentScrollCollectionViewModel ComponentList
        {
            get
            {
                return _componentList;
            }
            set
            {
                Set(() => ComponentList, ref _componentList, value);
            }
        }
        #endregion

        #region Commands
        RelayCommand _saveCommand;
        /// <summary>
        /// Created on first access; its enabled state is re-evaluated through RaiseCommandChanges.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion
        public EditComponentCodeDialogViewModel() : base("Edit Component Code", "Edit Component Code", null)
        {

        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameter(parameter);

            // Must finish before the passenger check below, which reads the loaded header.
            await GetVesselHeaderDetail(_vesselId);
            // A missing header or vessel detail counts as not a passenger vessel.
            _isPassengerVessel = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && VesselHeaderDetail.VesselDetail.VgtId == EnumsHelper.GetKeyValue(VesselGenericType.Passenger);

            // Creates the list only on the first refresh and reuses it on later ones.
            InitialiseComponentList();

            var tasks = new List<Task>
            {
                GetComponentDetails(_componentId),
                GetComponentHierarchyPath()
            };
            // Both loads must finish first, because GetComponentDetails can fill _systemAreaId and
            // _parentComponentId, which GetChildComponents reads through the search request.
            await Task.WhenAll(tasks);
            GetChildComponents();
        }
        /// <summary>
        /// Also called by the component list through RaiseExternalChanges, so edits to rows
        /// re-evaluate CanSave.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void ExtractParameter(object parameter)
        {
            // A null parameter, or one of any other type, leaves every field from the previous
            // refresh unchanged.
            var navigationParameter = parameter as PMSNavigationParameter;
            if (navigationParameter != null)
            {

                _vesselId = navigationParameter.VesselId;
                _componentId = navigationParameter.ComponentId;
                _parentComponentId = navigationParameter.ParentComponentId;
                _systemAreaId = navigationParameter.SystemAreaId;
                _syaId = navigationParameter.SyaId;
                _refreshComponentList = navigationParameter.OnComponentCodeUpdated;
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and then reused with the new vessel id.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetComponentHierarchyPath()
        {
            AddIsBusy();
            // GetComponentDetails is started first in RefreshAsync and replaces the current token
            // before its first await, so this call picks up that new token.
            var cancelToken = GetCurrentCancellationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // Both ids are required; otherwise the list stays empty, which yields a null
                // hierarchy and an empty path.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null,
                    }, cancelToken).ConfigureAwait(true);
                }
            }
            catch (System.OperationCanceledException)
            {
                //ignore, OK
            }
            finally
            {
                RemoveIsBusy();
            }

            _parentCounterComponentId = null;
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Entries are ordered by Index from highest to lowest, so entries with Index 0, 1
                // and 2 appear as 2, 1, 0.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.OrderByDescending(sya => sya.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                if (componentHierarchy.Any(x => !string.IsNullOrWhiteSpace(x.PtrId)))
                {
                    // The Any check above guarantees that FirstOrDefault finds an entry here, so
                    // reading PtrId does not hit null.
                    _parentCounterComponentId = componentHierarchy.OrderByDescending(x => x.Index).FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.PtrId)).PtrId;
                }
            }
            else
            {
                ComponentHierarchy = null;
            }

            string systemAreaPathAppending = "";
            if (this._componentHierarchy != null && this._componentHierarchy.Any())
            {
                // Joins names from the highest Index down; for example "Deck" with Index 1 and
                // "Winch" with Index 0 give "Deck > Winch".
                systemAreaPathAppending = string.Join(" > ", this._componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
            }
            SystemAreaPath = systemAreaPathAppending;
        }

        private async Task GetComponentDetails(string componentId)
        {
            AddIsBusy();
            // Replaces any previous token with a fresh one for this refresh.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            Contracts.Custom.PlannedMaintenance.ComponentMain componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentDetailForEdit(componentId, cancelToken).ConfigureAwait(true);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            {
                // General-tab rights are granted when there is no component id, or when the module
                // security key grants permission.
                ComponentDetails = new ComponentMainViewModel(componentDetail, NavigationContext)
                {
                    IsInViewMode = true,
                    HasGeneralTabRights = string.IsNullOrWhiteSpace(componentId) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46F1C42F-464A-49D1-B6FF-4CD27D6799CA").Permission
                };
                // Fallbacks apply only where the navigation parameter left the id blank.
                _systemAreaId = string.IsNullOrWhiteSpace(_systemAreaId) ? ComponentDetails.PgrId : _systemAreaId;
                _parentComponentId = string.IsNullOrWhiteSpace(_parentComponentId) ? ComponentDetails.PtrParentId : _parentComponentId;
            }
            else
            {
                // Used when the id is blank, the call was cancelled or nothing came back, so
                // ComponentDetails is never null afterwards.
                ComponentDetails = new ComponentMainViewModel(NavigationContext)
                {
                    IsInViewMode = true,
                    HasGeneralTabRights = string.IsNullOrWhiteSpace(componentId) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46F1C42F-464A-49D1-B6FF-4CD27D6799CA").Permission
                };
            }

            // Runs on both branches, so the class society state is set for the empty model too.
            ComponentDetails.SetClassSocietyEnability();
        }

        private void InitialiseComponentList()
        {
            if (ComponentList == null)
            {
                ComponentList = new ComponentScrollCollectionViewModel(NavigationContext);
                // Lets changes in the list reach this view model's RaiseCommandChanges, which
                // keeps SaveCommand's enabled state current.
                ComponentList.RaiseExternalChanges = new Action(this.RaiseCommandChanges);
            }
        }
        private void GetChildComponents()
        {
            // Reads the field, so it is skipped after Cleanup has cleared the list, and also when
            // the vessel id is blank.
            if (_componentList != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                // AutoPage is turned off for passenger vessels and on for all others.
                ComponentList.AutoPage = !_isPassengerVessel;
                ComponentList.VesselId = _vesselId;
                ComponentList.RefreshComponentDetails(GetSearchRequestForComponent());
            }
        }

        private SearchComponentsRequest GetSearchRequestForComponent()
        {
            var request = new SearchComponentsRequest
            {
                VesselId = _vesselId
            };

            // Only one area filter is used: with _syaId "A" and _systemAreaId "B", SyatemAreaId is
            // null and TopSystemAreaId is "A".
            request.SyatemAreaId = string.IsNullOrWhiteSpace(_syaId) ? _systemAreaId : null;
            request.ComponentId = !string.IsNullOrWhiteSpace(_componentId) ? _componentId : null;
            request.TopSystemAreaId = _syaId;
            //ParentCompId is required for getting component details of any node in thread
            if (!string.IsNullOrWhiteSpace(_parentComponentId))
            {
                // A parent id overrides the edited component's id, so the search is anchored on
                // the parent.
                request.ComponentId = _parentComponentId;
            }
            request.ComponentName = null;
            request.ClassCode = null;
            // Limits the search to the planned maintenance module key.
            request.ModuleId = EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance);
            request.AlternativeType = null;
            request.EquipmentCategory = null;
            request.DesignerId = null;
            request.MakerId = null;
            request.ModelId = null;

            request.IsFullTextSearch = true;
            request.IsFullTextSearchForClassCode = true;
            request.IsCritical = -1;
            request.IsAssigned = -1;
            request.AlternativeNumber = null;
            request.OnlyWithClassCode = -1;
            request.IsHDMComponentLinked = false;
            request.ConditionId = null;
            return request;
        }

        private bool CanSave()
        {
            // Depends only on the navigation context's dirty flag; SaveAsync checks the rows' own
            // dirty flags again before sending.
            return ComponentList != null && this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        private void Save()
        {
            // The task is discarded, so the command returns before the save completes.
            _ = SaveAsync();
        }
        public async Task SaveAsync()
        {
            // If no row is dirty, nothing is sent and no message is shown.
            if (ComponentList != null && ComponentList.Any(x => x.IsDirty))
            {
                DataServices.Shared.Contracts.UpdateResponse<bool> result = null;

                // Only the id and the new code of each dirty row are sent.
                var request = new UpdateComponentCodeRequest
                {
                    VesselId = _vesselId,
                    ComponentsToUpdate = ComponentList.Where(x => x.IsDirty).Select(y => new SearchComponentsResponse()
                    {
                        ComponentId = y.ComponentId,
                        ComponentCode = y.ComponentCode
                    }).ToList()
                };

                AddIsBusy();
                try
                {
                    if (request != null && request.ComponentsToUpdate != null && request.ComponentsToUpdate.Any())
                    {
                        result = await VMService.DataService.VesselPMSService.UpdateComponentCode(request, GetCurrentCancellationToken()).ConfigureAwait(true);
                    }
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves result null, so cancellation shows the failure message
                // and the dialog stays open.
                if (result != null && result.Result)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Component code updated successfully.");
                    if (_refreshComponentList != null)
                    {
                        // The caller's refresh runs before the dialog closes.
                        _refreshComponentList.Invoke();
                    }
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Component code failed to update.");
                }
            }
        }

        #region CLEANUP

        /// <summary>
        /// Child view models are cleaned up and then cleared; the hierarchy list is only dropped,
        /// and the cleared command would be recreated on next access.
        /// </summary>
        public override void Cleanup()
        {
            if (_componentList != null)
            {
                _componentList.Cleanup();
                _componentList = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
