/*
 * Drives the "Select Grades" step of the lube oil setup wizard. In it, grades move between an
 * available list and a list mapped to the component given by SharedData.PtrId, and the user can
 * edit a main engine system oil value. Construction copies vessel and component details from the
 * shared data, builds both grade collections, and starts loading the component's stored parameter
 * rows without waiting for them. After the load, the available collection is refreshed, and its
 * completion callback moves the stored grades into the mapped list. AddGrades and RemoveGrades
 * move items between the lists on user action, and GoNext turns the differences from the stored
 * state into a save request kept on SharedData.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil
{
    public class LubeOilSelectGradesWizardStepViewModel : WizardStepViewModel<LubeOilSetupSharedData>
    {
        #region Declarations

        /// <summary>
        /// Identity values are copied once by InitialiseDetails and handed to the grade
        /// collections, so later changes to the shared data are not picked up here.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        private string _ptrId;
        /// <summary>
        /// PpvId of the stored system oil row, set by SetMappedGrades. It stays null when no such
        /// row exists, so GoNext then sends the value with a null PpvId.
        /// </summary>
        private string _systemOilPpvId;
        private string _componentName;
        /// <summary>
        /// Stored parameter rows for this component, filled by GetComponentParameterDetailsAsync
        /// and read by SetMappedGrades. Once the load finishes it is never null, only empty.
        /// </summary>
        private List<ComponentParameterDetailResponseViewModel> _componentParameterDetailCollection;
        /// <summary>
        /// System oil value as loaded, kept so GoNext sends the value only when the user changed
        /// it.
        /// </summary>
        private double? _dbMainEngineSystemOil;
        #endregion

        #region Properties

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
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

        private ComponentMainViewModel _componentDetails;
        public ComponentMainViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private LubeOilGradesScrollCollectionViewModel _mappedGradesScrollCollection;
        public LubeOilGradesScrollCollectionViewModel MappedGradesCollection
        {
            get { return _mappedGradesScrollCollection; }
            set { Set(() => MappedGradesCollection, ref _mappedGradesScrollCollection, value); }
        }

        /// <summary>
        /// Removed grades come back here still carrying their PpvId, which is how GoNext finds
        /// stored grades to delete.
        /// </summary>
        private LubeOilGradesScrollCollectionViewModel _availableGradesScrollCollection;
        public LubeOilGradesScrollCollectionViewModel AvailableGradesScrollCollection
        {
            get { return _availableGradesScrollCollection; }
            set { Set(() => AvailableGradesScrollCollection, ref _availableGradesScrollCollection, value); }
        }

        private double? _mainEngineSystemOil;
        public double? MainEngineSystemOil
        {
            get { return _mainEngineSystemOil; }
            set
            {
                // Only a real change marks the step dirty. SetMappedGrades writes the backing
                // field directly, so loading the stored value does not mark it.
                if (Set(() => MainEngineSystemOil, ref _mainEngineSystemOil, value))
                {
                    AddIsDirty();
                }
            }
        }
        #endregion

        #region Ctor

        /// <summary>
        /// When SharedData is null nothing is set up and both grade collections stay null, so
        /// CanGoNext returns false.
        /// </summary>
        public LubeOilSelectGradesWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges,
            LubeOilSetupSharedData sharedData)
            : base(navigationContext, "Select Grades", raiseCommandChanges, sharedData, 1)
        {
            if (SharedData != null)
            {
                Initialise();
            }
        }
        #endregion

        #region Public Set

        #region Public Events

        public override void GoNext()
        {
            // The request and its list are created on first use; later calls reuse them.
            if (SharedData.SaveLubeOilMapGradesRequest == null)
            {
                SharedData.SaveLubeOilMapGradesRequest = new SaveLubeOilComponentGradeMappingReq();
            }

            if (SharedData.SaveLubeOilMapGradesRequest.ComponentParameterDetailList == null)
            {
                SharedData.SaveLubeOilMapGradesRequest.ComponentParameterDetailList = new List<ComponentParameterDetailResponse>();
            }

            // Hands the mapped collection itself, not a copy, to the shared data.
            SharedData.MappedGradesScrollCollection = MappedGradesCollection;

            if (SharedData.SaveLubeOilMapGradesRequest.ComponentParameterDetailList != null)
            {
                // Clearing drops rows from an earlier GoNext, so going back and forward again does
                // not add duplicates.
                SharedData.SaveLubeOilMapGradesRequest.ComponentParameterDetailList.Clear();
            }

            // Example: loaded 12.5 and still 12.5 sends nothing, while a change to 13 sends one
            // row with the stored row's PpvId. A null value is never sent.
            if (_mainEngineSystemOil != null && _dbMainEngineSystemOil != _mainEngineSystemOil)
            {
                SharedData.SaveLubeOilMapGradesRequest.ComponentParameterDetailList.Add(new ComponentParameterDetailResponse
                {
                    PpvId = _systemOilPpvId,
                    PtrId = _ptrId,
                    PpsId = string.Empty,
                    PpvValue = MainEngineSystemOil.HasValue ? MainEngineSystemOil.Value.ToString() : null,
                    MlaIdSource = EquipmentOilAttributes.XREFProductGradeBM.GetKeyValue(),
                });
            }
            // Available grades that have a PpvId were stored for this component and then removed
            // by RemoveGrades, so they go out with IsDeleted true.
            if (AvailableGradesScrollCollection != null && AvailableGradesScrollCollection.Any(x => !string.IsNullOrWhiteSpace(x.PpvId)))
            {
                foreach (var grade in AvailableGradesScrollCollection.Where(x => !string.IsNullOrWhiteSpace(x.PpvId)))
                {
                    SharedData.SaveLubeOilMapGradesRequest.ComponentParameterDetailList.Add(new ComponentParameterDetailResponse
                    {
                        PpvId = grade.PpvId,
                        PtrId = _ptrId,
                        PpsId = string.Empty,
                        PpvValue = grade.GrdId,
                        MlaIdSource = EquipmentOilSource.ComponentManufacturerGrade.GetKeyValue(),
                        IsDeleted = grade.IsDeleted
                    });
                }
            }
            // Mapped grades without a PpvId are new. Example: with A and B stored, the user
            // removes B and adds C. The list gets B flagged deleted and C with an empty PpvId,
            // while A, unchanged and holding its PpvId, is not sent.
            if (MappedGradesCollection != null && MappedGradesCollection.Any(x => string.IsNullOrWhiteSpace(x.PpvId)))
            {
                foreach (var grade in MappedGradesCollection.Where(x => string.IsNullOrWhiteSpace(x.PpvId)))
                {
                    SharedData.SaveLubeOilMapGradesRequest.ComponentParameterDetailList.Add(new ComponentParameterDetailResponse
                    {
                        PpvId = grade.PpvId,
                        PtrId = _ptrId,
                        PpsId = string.Empty,
                        PpvValue = grade.GrdId,
                        MlaIdSource = EquipmentOilSource.ComponentManufacturerGrade.GetKeyValue(),
                        IsDeleted = grade.IsDeleted
                    });
                }
            }
        }

        /// <summary>
        /// The wizard moves on only when at least one grade is mapped.
        /// </summary>
        public override bool CanGoNext()
        {
            return MappedGradesCollection != null && MappedGradesCollection.Any();
        }
        #endregion

        #endregion

        #region Private Methods

        #region Commands
        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            // Built lazily. Cleanup nulls the field, so a later read creates a new command.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetails)); }
        }
        #endregion
        /// <summary>
        /// Order matters: details must be copied before the collections are built, because the
        /// collections take the vessel, component and PtrId values. The load task is started but
        /// not awaited, so the constructor returns before any data arrives.
        /// </summary>
        private void Initialise()
        {
           InitialiseDetails();
           InitialiseGradesCollection();
           var initialiseTask = InitialiseDetailsAsync();
        }

        private async Task InitialiseDetailsAsync()
        {
            // The busy flag covers the load only, and the finally block clears it whatever the
            // outcome.
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                // A default CancellationToken never signals cancellation.
                var token = new CancellationToken();

                await GetComponentParameterDetailsAsync(token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Have to refresh the data so source collections match 
            if (AvailableGradesScrollCollection != null)
            {
                // Refresh runs after the load, even when it was cancelled. So when SetMappedGrades
                // runs as the collection's OnRefreshComplete, _componentParameterDetailCollection
                // is already set.
                AvailableGradesScrollCollection.Refresh();
            }
        }

        private void InitialiseDetails()
        {
            // These are references taken from the shared data, and Cleanup later calls Cleanup on
            // these same header and component objects.
            VesselHeaderDetail = SharedData.VesselHeaderDetail;
            ComponentHierarchy = SharedData.ComponentHierarcy;
            ComponentDetails = SharedData.ComponentDetails;

            _vesselId = VesselHeaderDetail != null ? VesselHeaderDetail.VesselId : null;
            _vesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
            _componentName = ComponentDetails != null ? ComponentDetails.ComponentName : null;
            _ptrId = SharedData.PtrId;
        }

        private void InitialiseGradesCollection()
        {
            // The available list is assigned to the backing field, so no property change is
            // raised. It carries AddGrades for user picks and SetMappedGrades for when a refresh
            // finishes, while the mapped list gets PtrId and RemoveGrades.
            _availableGradesScrollCollection = new LubeOilGradesScrollCollectionViewModel(NavigationContext)
            {
                VesselId = _vesselId,
                AddGradesAction = AddGrades,
                RaiseCommandChangesAction = RaiseCommandChanges,
                OnRefreshComplete = SetMappedGrades
            };
            MappedGradesCollection = new LubeOilGradesScrollCollectionViewModel(NavigationContext)
            {
                PtrId = _ptrId,
                VesselId = _vesselId,
                VesselName = _vesselName,
                ComponentName = _componentName,
                RemoveGradeAction = RemoveGrades,
                RaiseCommandChangesAction = RaiseCommandChanges
            };
        }

        /// <summary>
        /// Applies the stored rows to the freshly refreshed lists. It runs after each refresh of
        /// the available collection.
        /// </summary>
        private void SetMappedGrades()
        {
            if (_componentParameterDetailCollection != null && _componentParameterDetailCollection.Any())
            {
                // The system oil row is the one whose MlaIdSource is the XREFProductGradeBM key,
                // and only the first such row is used.
                var mainEngineSystemOil = _componentParameterDetailCollection.FirstOrDefault(x => x.MlaIdSource == EquipmentOilAttributes.XREFProductGradeBM.GetKeyValue());
                if (mainEngineSystemOil != null)
                {
                    _mainEngineSystemOil = Convert.ToDouble(mainEngineSystemOil.PpvValue);
                    RaisePropertyChanged(() => MainEngineSystemOil);

                    _dbMainEngineSystemOil = _mainEngineSystemOil;
                    _systemOilPpvId = mainEngineSystemOil.PpvId;
                }

                // Grade rows store the grade id in PpvValue.
                var parameterDetails = _componentParameterDetailCollection.Where(p => p.MlaIdSource == EquipmentOilSource.ComponentManufacturerGrade.GetKeyValue());
                var GradeIds = parameterDetails.Select(y => y.PpvValue);

                // Only grades now in the available list can move, so a stored GrdId missing from
                // that list is not added to the mapped list.
                if (GradeIds != null && GradeIds.Any() && AvailableGradesScrollCollection != null && AvailableGradesScrollCollection.Any(x => GradeIds.Contains(x.GrdId)))
                {
                    var selectedGrades = AvailableGradesScrollCollection.Where(x => GradeIds.Contains(x.GrdId));
                    MappedGradesCollection.AddRange(selectedGrades);
                    AvailableGradesScrollCollection.RemoveRange(selectedGrades);
                }

                if (MappedGradesCollection != null && MappedGradesCollection.Any())
                {
                    // Copies each stored row's PpvId onto the matching mapped grade. A mapped
                    // grade with no stored row gets null, which GoNext treats as new.
                    MappedGradesCollection.ForEach(x=> 
                    {
                        var grade = parameterDetails.FirstOrDefault(c=>c.PpvValue == x.GrdId);
                        x.PpvId = grade != null ? grade.PpvId : null;
                    });
                }
            }

            // Runs even when no rows were loaded, so command states match the lists.
            RaiseCommandChanges();
        }

        private async Task GetComponentParameterDetailsAsync(CancellationToken token)
        {
            var request = getComponentParamRequest();
            List<ComponentParameterDetailResponse> response = null;
            try
            {
                // Cancellation leaves response null, which is handled like an empty result.
                response = await VMService.DataService.VesselPMSService.GetComponentParameterDetails(
                    request, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                _componentParameterDetailCollection = new List<ComponentParameterDetailResponseViewModel>(
                    response.Select(x => new ComponentParameterDetailResponseViewModel(x,NavigationContext)));
            }
            else
            {
                // An empty list rather than null when nothing came back.
                _componentParameterDetailCollection = new List<ComponentParameterDetailResponseViewModel>();
            }
        }

        /// <summary>
        /// Asks for this component's rows only, limited to the two MLA keys that SetMappedGrades
        /// reads: manufacturer grades and the system oil attribute.
        /// </summary>
        private ComponentParameterDetailRequest getComponentParamRequest()
        {
            return new ComponentParameterDetailRequest
            {
                PtrIds = new List<string> { _ptrId },
                MlaIds = new List<string> { EquipmentOilSource.ComponentManufacturerGrade.GetKeyValue(), EquipmentOilAttributes.XREFProductGradeBM.GetKeyValue() }
            };
        }
       
        /// <summary>
        /// IsDeleted is set before the grade moves back, so a stored grade is sent as a deletion by
        /// GoNext. AddGrades clears the flag, so a stored grade removed and then re-added is not
        /// sent at all.
        /// </summary>
        private void RemoveGrades(LubeOilGradeDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsDeleted = true;
                MappedGradesCollection.Remove(selectedItem);
                AvailableGradesScrollCollection.Add(selectedItem);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Null input is ignored, and each added item has IsDeleted cleared so it counts as kept.
        /// </summary>
        private void AddGrades(IEnumerable<LubeOilGradeDetailsResponseViewModel> items)
        {
            if (items != null)
            {
                items.ForEach(x => x.IsDeleted = false);
                MappedGradesCollection.AddRange(items);
                AvailableGradesScrollCollection.RemoveRange(items);
                RaiseCommandChanges();
            }
        }

        private void NavigateComponentDetails()
        {
            // Opens the component editor for SharedData.PtrId with the vessel id and name as the
            // menu item. Both are null when the header is missing.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                                                ID, null, SharedData.PtrId, null,
                                                new UserMenuItem
                                                {
                                                    Identifier = VesselHeaderDetail != null ? VesselHeaderDetail.VesselId : null,
                                                    DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null
                                                });
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Releases child view models and drops the references. The hierarchy list is only
            // dropped, since no Cleanup is called on it.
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

            _navigateComponentDetailCommand = null;

            // Base cleanup runs last, after this step's own references are released.
            base.Cleanup();
        }
        #endregion
    }
}
