/*
 * Runs a dialog that maps lube oil grades to one component, keeping the grades in two scroll
 * collections: available and mapped. RefreshAsync loads the component hierarchy, component details
 * and vessel header in parallel, builds both collections, fetches the component's parameter
 * details, and then refreshes the available collection. When that refresh completes,
 * SetMappedGrades moves grades already recorded as consumption parameters into the mapped
 * collection. AddGrades and RemoveGrades then move grades between the two collections through
 * callbacks. Save validates, sends only the grade changes together with the attribute parameters,
 * then saves units and extra info, invokes the caller's action and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil
{
    public class LubeOilSetupMapGradesDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the navigation parameter; SaveAttributeDetails invokes it after the
        /// save calls.
        /// </summary>
        private Action _saveAction;
        private string _vesselId;
        private string _vesselName;
        private string _ptrId;
        private string _componentName;
        /// <summary>
        /// Parameter rows loaded for the component; SetMappedGrades uses them to map grades, and
        /// LubeOilAttributes uses them for its own values.
        /// </summary>
        private List<ComponentParameterDetailResponseViewModel> _componentParameterDetailCollection;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentMainViewModel _componentDetails;
        /// <summary>
        /// Grades currently mapped to the component; items with an empty PpvId are new mappings
        /// that have not been saved yet.
        /// </summary>
        private LubeOilGradesScrollCollectionViewModel _mappedGradesScrollCollection;
        /// <summary>
        /// Grades not mapped to the component; items that still carry a PpvId were mapped before
        /// and have since been removed.
        /// </summary>
        private LubeOilGradesScrollCollectionViewModel _availableGradesScrollCollection;
        private LubeOilAttributesViewModel _lubeOilAttributes;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentMainViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public LubeOilGradesScrollCollectionViewModel MappedGradesCollection
        {
            get { return _mappedGradesScrollCollection; }
            set { Set(() => MappedGradesCollection, ref _mappedGradesScrollCollection, value); }
        }

        public LubeOilGradesScrollCollectionViewModel AvailableGradesScrollCollection
        {
            get { return _availableGradesScrollCollection; }
            set { Set(() => AvailableGradesScrollCollection, ref _availableGradesScrollCollection, value); }
        }

        public LubeOilAttributesViewModel LubeOilAttributes
        {
            get { return _lubeOilAttributes; }
            set { Set(() => LubeOilAttributes, ref _lubeOilAttributes, value); }
        }

        RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created lazily; Cleanup nulls the field, so the next read builds a new command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetails));
            }
        }

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave always allows execution, so validation happens inside Save instead of
                // disabling the command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public LubeOilSetupMapGradesDialogViewModel()
            : base("Map Grades", "Map Grades")
        {

        }

        /// <summary>
        /// Refreshes only for a non-null parameter; the "as" cast gives null for any other type,
        /// and ExtractParameter then leaves the previous ids in place.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                ExtractParameter(parameter as PMSNavigationParameter);
                AddIsBusy();
                try
                {
                    // Releases any earlier token first, so loads still running from a previous
                    // refresh are cancelled before new ones start.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = GetCurrentCancellationToken();

                    // The three loads do not depend on one another; GetVesselHeaderDetail takes no
                    // token, so cancellation cannot stop it.
                    await Task.WhenAll(GetComponentHierarchyPath(token),
                        GetComponentDetails(token),
                        GetVesselHeaderDetail());

                    // Runs only after all three loads, because the mapped collection is created
                    // with _vesselName and _componentName, which those loads set.
                    await InitialiseDetailsAsync(token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                // Only raised if the command already exists, so that reading SaveCommand here does
                // not create it.
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // Starts false, so the result is false whenever LubeOilAttributes is null, even if
            // every grade is valid.
            bool isValid = false;
            if (LubeOilAttributes != null)
            {
                isValid = LubeOilAttributes.Validate();
            }

            if (MappedGradesCollection != null && MappedGradesCollection.Any())
            {
                MappedGradesCollection.ForEach(x =>
                {
                    if (x != null)
                    {
                        // x.Validate() is evaluated before isValid, so every grade runs its
                        // validation even after an earlier failure; a grade is never skipped. For
                        // example, if the first grade fails and the second is also invalid, both
                        // still show their errors.
                        isValid = x.Validate() && isValid;
                    }
                });
            }
            return base.Validate() && isValid;
        }

        #region Private Methods

        /// <summary>
        /// Copies only the vessel id, component id and save callback; _vesselName and
        /// _componentName are filled later by the loaders.
        /// </summary>
        private void ExtractParameter(PMSNavigationParameter parameter)
        {
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _ptrId = parameter.PtrId;
                _saveAction = parameter.SaveAction;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and reused; later refreshes only change VesselId and reload.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
            // The vessel name is kept for the mapped collection, which is created afterwards in
            // InitialiseGradesCollection.
            _vesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
        }

        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // With no vessel or component id, no request is sent and the empty list leads to
                // ComponentHierarchy being null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_ptrId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _ptrId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Ordered by descending Index, so the entry with the highest Index comes first;
                // for example, indexes 0, 1, 2 are shown as 2, 1, 0.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.OrderByDescending(sya => sya.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            // Stays null when there is no id or the call is cancelled, which leads to the empty
            // view model below.
            Contracts.Custom.PlannedMaintenance.ComponentMain componentDetail = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_ptrId))
                {
                    componentDetail = await VMService.DataService
                                                     .VesselServiceCoreAPI
                                                     .GetComponentDetailForEdit(_ptrId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentMainViewModel(componentDetail, NavigationContext);
                _componentName = ComponentDetails.ComponentName;
            }
            else
            {
                // An empty view model, so later calls such as SetComponentExtraInfoDetails still
                // receive an object; _componentName keeps whatever value it had before.
                ComponentDetails = new ComponentMainViewModel(NavigationContext);
            }
        }

        private async Task InitialiseDetailsAsync(CancellationToken token)
        {
            // The collections are created before any awaiting, so the dialog can bind to them
            // while parameter details load.
            InitialiseGradesCollection();

            AddIsBusy();
            try
            {
                await GetComponentParameterDetailsAsync(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The refresh runs last because its OnRefreshComplete callback, SetMappedGrades, reads
            // _componentParameterDetailCollection, which must already be loaded.
            if (AvailableGradesScrollCollection != null)
            {
                AvailableGradesScrollCollection.Refresh();
            }
        }

        private async Task GetComponentParameterDetailsAsync(CancellationToken token)
        {
            ComponentParameterDetailRequest request = GetComponentParamRequest();
            List<ComponentParameterDetailResponse> response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.GetComponentParameterDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            // A null, empty or cancelled response leaves an empty list rather than null.
            if (response != null && response.Any())
            {
                _componentParameterDetailCollection = new List<ComponentParameterDetailResponseViewModel>(response.Select(x => new ComponentParameterDetailResponseViewModel(x, NavigationContext)));
            }
            else
            {
                _componentParameterDetailCollection = new List<ComponentParameterDetailResponseViewModel>();
            }
        }

        private void InitialiseGradesCollection()
        {
            // Each collection is created only once; VesselId, PtrId, names and callbacks are set
            // only at creation, so later refreshes keep those first values.
            if (AvailableGradesScrollCollection == null)
            {
                AvailableGradesScrollCollection = new LubeOilGradesScrollCollectionViewModel(NavigationContext)
                {
                    VesselId = _vesselId,
                    AddGradesAction = AddGrades,
                    RaiseCommandChangesAction = RaiseCommandChanges,
                    OnRefreshComplete = SetMappedGrades
                };
            }
            if (MappedGradesCollection == null)
            {
                MappedGradesCollection = new LubeOilGradesScrollCollectionViewModel(NavigationContext)
                {
                    PtrId = _ptrId,
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ComponentName = _componentName,
                    RemoveGradeAction = RemoveGrades,
                    RaiseCommandChangesAction = RaiseCommandChanges
                };
                // Keeps the crank case and cylinder oil category flags on LubeOilAttributes in
                // step with the mapped grades.
                MappedGradesCollection.CollectionChanged += OnMappedCollectionChanged;
            }
        }

        private void OnMappedCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (LubeOilAttributes != null)
            {
                if (MappedGradesCollection != null && MappedGradesCollection.Any())
                {
                    // True if at least one mapped grade belongs to the category that captures sump
                    // oil in the system.
                    LubeOilAttributes.IsCrankCaseCategoryGradeMapped = MappedGradesCollection
                                                                        .Any(x => x.GradeCategoryCaptureSumpOilInSystem);
                    LubeOilAttributes.IsCLOCategoryGradeMapped = MappedGradesCollection
                                                                        .Any(x => x.GradeCategoryCaptureCylinderOilFeedRate);
                }
                else
                {
                    // An empty mapped collection clears both category flags.
                    LubeOilAttributes.IsCrankCaseCategoryGradeMapped = false;
                    LubeOilAttributes.IsCLOCategoryGradeMapped = false;
                }

            }
        }

        private void SetMappedGrades()
        {
            // Attributes are set up first, so that when AddRange below changes the mapped
            // collection, OnMappedCollectionChanged finds LubeOilAttributes and sets its category
            // flags.
            SetLubeOilAttributes();
            if (_componentParameterDetailCollection != null && _componentParameterDetailCollection.Any())
            {
                // Only consumption-source parameters represent grade mappings; each such row's
                // PpvValue holds a grade id.
                var parameterDetails = _componentParameterDetailCollection.Where(p => p.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EquipmentOilSource.Consumption));
                IEnumerable<string> GradeIds = parameterDetails.Select(y => y.PpvValue);
                if (GradeIds != null &&
                    GradeIds.Any() &&
                    AvailableGradesScrollCollection != null &&
                    AvailableGradesScrollCollection.Any(x => GradeIds.Contains(x.GrdId)))
                {
                    // Every available grade whose GrdId appears among those parameter values is
                    // moved to the mapped side.
                    var itemsToMove = AvailableGradesScrollCollection.Where(x => GradeIds.Contains(x.GrdId));
                    MappedGradesCollection.AddRange(itemsToMove);
                    AvailableGradesScrollCollection.RemoveRange(itemsToMove);
                }

                if (MappedGradesCollection != null && MappedGradesCollection.Any())
                {
                    MappedGradesCollection.ForEach(x =>
                    {
                        // Links each mapped grade to its stored parameter row by grade id. For
                        // example, a grade with GrdId "G1" takes the PpvId of the row whose
                        // PpvValue is "G1", while a grade with no row gets null and is treated as
                        // a new mapping when saving.
                        var parameterDetailResponse = parameterDetails.FirstOrDefault(c => c.PpvValue == x.GrdId);
                        x.PpvId = parameterDetailResponse != null ? parameterDetailResponse.PpvId : null;
                        // Unit validation is created for every mapped grade, including ones mapped
                        // earlier in the session.
                        x.CreateUnitValidation();
                    });
                }
            }

            RaiseCommandChanges();
        }

        private void SetLubeOilAttributes()
        {
            // Creates the attributes once and reloads them from the current component details and
            // parameter rows on each call.
            InitializeLubeOilAttributes();
        }

        private void InitializeLubeOilAttributes()
        {
            if (LubeOilAttributes == null)
            {
                // Passes RaiseCommandChanges so that attribute edits can refresh the save command
                // state.
                LubeOilAttributes = new LubeOilAttributesViewModel(NavigationContext, RaiseCommandChanges);
            }

            LubeOilAttributes.SetComponentExtraInfoDetails(_componentDetails);

            LubeOilAttributes.SetComponentParameterDetails(_componentParameterDetailCollection);
        }

        private ComponentParameterDetailRequest GetComponentParamRequest()
        {
            // Requests the parameter rows of this one component for three attribute keys:
            // consumption source, replacement interval and parameters.
            return new ComponentParameterDetailRequest
            {
                PtrIds = new List<string>
                {
                    _ptrId
                },
                MlaIds = new List<string>
                {
                    EnumsHelper.GetKeyValue(EquipmentOilSource.Consumption),
                    EnumsHelper.GetKeyValue(EquipmentOilAttributes.ReplacementInterval),
                    EnumsHelper.GetKeyValue(EquipmentOilAttributes.Parameters)
                }
            };
        }

        private void RemoveGrades(LubeOilGradeDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                // Marked deleted so that, if the grade has a PpvId, the save request sends it as a
                // deletion.
                selectedItem.IsDeleted = true;
                // Clears its unit validation so the removed grade no longer affects Validate.
                selectedItem.ResetValidation();
                MappedGradesCollection.Remove(selectedItem);
                AvailableGradesScrollCollection.Add(selectedItem);
                RaiseCommandChanges();
            }
        }

        private void AddGrades(IEnumerable<LubeOilGradeDetailsResponseViewModel> items)
        {
            if (items != null)
            {
                // Clears any earlier deleted mark and creates unit validation before the grades
                // become mapped; items is enumerated three times here.
                items.ForEach(x =>
                {
                    x.IsDeleted = false;
                    x.CreateUnitValidation();
                });
                MappedGradesCollection.AddRange(items);
                AvailableGradesScrollCollection.RemoveRange(items);
                RaiseCommandChanges();
            }
        }

        private void NavigateComponentDetails()
        {
            // Opens the add/edit component view for this component, passing the vessel id and name
            // as the menu item.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _ptrId, null, new UserMenuItem { Identifier = VesselHeaderDetail != null ? VesselHeaderDetail.VesselId : null, DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null }, null, true, false, false);
        }

        private bool CanSave()
        {
            return true;
        }

        private void Save()
        {
            if (Validate())
            {
                SaveLubeOilComponentGradeMappingReq request = GetSaveGradesRequest();
                // The save runs without being awaited; busy state and alerts are handled inside
                // SaveAsync.
                _ = SaveAsync(request);
            }
        }

        private SaveLubeOilComponentGradeMappingReq GetSaveGradesRequest()
        {
            return new SaveLubeOilComponentGradeMappingReq
            {
                PtrId = _ptrId,
                VesId = _vesselId,
                ComponentParameterDetailList = GetComponentParameterDetailList()
            };
        }

        /// <summary>
        /// Builds a change set rather than the full mapping: attribute rows, then deletions, then
        /// additions. Mapped grades that already have a PpvId are left out. For example, with
        /// mapped grades A (PpvId "1") and B (no PpvId), and removed grade C (PpvId "2"), the
        /// result holds C marked deleted and B as a new row.
        /// </summary>
        private List<ComponentParameterDetailResponse> GetComponentParameterDetailList()
        {
            List<ComponentParameterDetailResponse> result = new List<ComponentParameterDetailResponse>();

            if (LubeOilAttributes != null)
            {
                result.AddRange(LubeOilAttributes.GetComponentParameterDetailsForSave());
            }

            // An available grade only has a PpvId if it was mapped earlier and then removed, so
            // its IsDeleted is set by RemoveGrades.
            if (AvailableGradesScrollCollection != null && AvailableGradesScrollCollection.Any(x => !string.IsNullOrWhiteSpace(x.PpvId)))
            {
                foreach (var item in AvailableGradesScrollCollection.Where(x => !string.IsNullOrWhiteSpace(x.PpvId)))
                {
                    result.Add(new ComponentParameterDetailResponse
                    {
                        PpvId = item.PpvId,
                        PtrId = _ptrId,
                        PpsId = string.Empty,
                        PpvValue = item.GrdId,
                        MlaIdSource = EnumsHelper.GetKeyValue(EquipmentOilSource.Consumption),
                        IsDeleted = item.IsDeleted
                    });
                }
            }

            // A mapped grade without a PpvId has no stored row yet, so it is sent as a new mapping
            // with an empty PpvId.
            if (MappedGradesCollection != null && MappedGradesCollection.Any(x => string.IsNullOrWhiteSpace(x.PpvId)))
            {
                foreach (var item in MappedGradesCollection.Where(x => string.IsNullOrWhiteSpace(x.PpvId)))
                {
                    result.Add(new ComponentParameterDetailResponse
                    {
                        PpvId = item.PpvId,
                        PtrId = _ptrId,
                        PpsId = string.Empty,
                        PpvValue = item.GrdId,
                        MlaIdSource = EnumsHelper.GetKeyValue(EquipmentOilSource.Consumption),
                        IsDeleted = item.IsDeleted
                    });
                }
            }

            return result;
        }

        private async Task SaveAsync(SaveLubeOilComponentGradeMappingReq request)
        {
            // The mapping call runs only with a non-empty change list and a component id; if
            // nothing changed, no alert is shown.
            if (request != null &&
                request.ComponentParameterDetailList != null
                && request.ComponentParameterDetailList.Any()
                && !string.IsNullOrWhiteSpace(_ptrId))
            {
                AddIsBusy();

                UpdateResponse<bool> response = null;
                try
                {
                    // Cancels any load still in flight and uses a new token for the save.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    response = await VMService.DataService
                                             .VesselPMSService
                                             .SaveLubeOilComponentGradeMapping(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response, including one from a cancelled call, is reported as a failure.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Grades mapped successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Grade mapping failed.");
                }
            }

            // Units, extra info and the caller's callback are saved, and the dialog closed,
            // whether or not the mapping call ran or succeeded.
            await SaveAttributeDetails();
            CloseAfterSave();
        }

        private async Task SaveAttributeDetails()
        {
            // Save Grade Unit
            if (MappedGradesCollection != null)
            {
                // Saves the units entered on the mapped grades through the collection.
                await MappedGradesCollection.SaveLubeOilUnit();
            }

            // Save Equipment Extra Information Detail
            if (LubeOilAttributes != null)
            {
                await LubeOilAttributes.SaveVesParticularExtraInfoDetails(_componentDetails);
            }

            if (_saveAction != null)
            {
                // Runs last, after the unit and extra info saves have finished.
                _saveAction.Invoke();
            }
        }

        #endregion Private Methods

        public override void Cleanup()
        {
            if (_componentParameterDetailCollection != null)
            {
                // Each child view model is cleaned up before its reference is dropped.
                _componentParameterDetailCollection.ForEach(x => x.Cleanup());
                _componentParameterDetailCollection.Clear();
                _componentParameterDetailCollection = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_mappedGradesScrollCollection != null)
            {
                _mappedGradesScrollCollection.Cleanup();
                _mappedGradesScrollCollection = null;
            }
            if (_availableGradesScrollCollection != null)
            {
                _availableGradesScrollCollection.Cleanup();
                _availableGradesScrollCollection = null;
            }
            if (_lubeOilAttributes != null)
            {
                _lubeOilAttributes.Cleanup();
                _lubeOilAttributes = null;
            }
            // Nulling the command fields makes the lazy getters build new commands if the view
            // model is used again.
            _navigateComponentDetailCommand = null;
            _saveCommand = null;
            _saveAction = null;
            base.Cleanup();
        }
    }
}
