/*
 * Wraps a cargo discharge setup attribute detail entity for binding: each entity property forwards
 * reads and writes to the entity, marks the row dirty only on a real change, and raises a change
 * notice. Picking a component or unit from the bound lists writes its id, and for components its
 * name, back into those properties. Changes to the component id, unit id or deleted flag call the
 * owner's RaiseExternalChange callback. OnInitialised must run before the list setup methods,
 * since it creates the component list and registers for hierarchy explorer replies, which select a
 * component. The owner removes the row through OnEquipmentDeleted, and Cleanup drops callbacks,
 * lists and selections.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class CIICargoDischargeSetupAttributeDetailViewModel : BaseEntityWrapper<CIICargoDischargeSetupAttributeDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CIICargoDischargeSetupAttributeDetailViewModel(CIICargoDischargeSetupAttributeDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CIICargoDischargeSetupAttributeDetailViewModel(CIICargoDischargeSetupAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registers for explorer replies and creates the empty component list;
            // InitialiseComponentList needs that list to exist.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the constructor that starts from a new, empty entity with dirty marking on.
        /// </summary>
        public CIICargoDischargeSetupAttributeDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        #region Entity Properties/Fields

        public string CdaId
        {
            get => Entity?.CdaId;
            // The Changing hook may replace the incoming value before the comparison. The row is
            // marked dirty and the Changed hook runs only when the value really differs, but the
            // change notice is raised either way. With no entity the setter does nothing. Every
            // entity property below follows this same pattern.
            set
            {
                if (Entity != null)
                {
                    OnCdaIdChanging(ref value);
                    if (!Equals(Entity.CdaId, value))
                    {
                        Entity.CdaId = value;
                        AddConditionalIsDirty();
                        OnCdaIdChanged();
                    }
                    RaisePropertyChanged(() => CdaId);
                }
            }
        }

        public string PtrId
        {
            get => Entity?.PtrId;
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string CdsId
        {
            get => Entity?.CdsId;
            set
            {
                if (Entity != null)
                {
                    OnCdsIdChanging(ref value);
                    if (!Equals(Entity.CdsId, value))
                    {
                        Entity.CdsId = value;
                        AddConditionalIsDirty();
                        OnCdsIdChanged();
                    }
                    RaisePropertyChanged(() => CdsId);
                }
            }
        }

        public string PlkIdUnit
        {
            get => Entity?.PlkIdUnit;
            set
            {
                if (Entity != null)
                {
                    OnPlkIdUnitChanging(ref value);
                    if (!Equals(Entity.PlkIdUnit, value))
                    {
                        Entity.PlkIdUnit = value;
                        AddConditionalIsDirty();
                        OnPlkIdUnitChanged();
                    }
                    RaisePropertyChanged(() => PlkIdUnit);
                }
            }
        }

        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string UnitName
        {
            get => Entity?.UnitName;
            set
            {
                if (Entity != null)
                {
                    OnUnitNameChanging(ref value);
                    if (!Equals(Entity.UnitName, value))
                    {
                        Entity.UnitName = value;
                        AddConditionalIsDirty();
                        OnUnitNameChanged();
                    }
                    RaisePropertyChanged(() => UnitName);
                }
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Nullable, so null is a third state: Equals treats null and false as different, so going
        /// from null to false marks the row dirty.
        /// </summary>
        public bool? IsDeleted
        {
            get => Entity?.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion Entity Properties/Fields

        #region Binding Properties
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _componentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> ComponentList
        {
            get => _componentList;
            set => Set(() => ComponentList, ref _componentList, value);
        }

        private SearchComponentsResponseViewModel _selectedComponent;
        public SearchComponentsResponseViewModel SelectedComponent
        {
            get => _selectedComponent;
            set
            {
                // Set returns true only when the reference changes. Then the component's id and
                // name are written through PtrId and ComponentName, so the row is marked dirty and
                // OnPtrIdChanged fires when the id differs. Clearing the selection clears both
                // values.
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    if (SelectedComponent != null)
                    {
                        PtrId = SelectedComponent.ComponentId;
                        ComponentName = SelectedComponent.ComponentName;
                    }
                    else
                    {
                        PtrId = null;
                        ComponentName = null;
                    }
                }
            }
        }

        /// <summary>
        /// Notifies the owner whenever the stored component id actually changes, including changes
        /// made through SelectedComponent.
        /// </summary>
        public void OnPtrIdChanged()
        {
            RaiseExternalChange?.Invoke();
        }

        private List<PosAttributeLookupDetail> _unitList;
        public List<PosAttributeLookupDetail> UnitList
        {
            get => _unitList;
            set => Set(() => UnitList, ref _unitList, value);
        }

        private PosAttributeLookupDetail _selectedUnit;
        public PosAttributeLookupDetail SelectedUnit
        {
            get => _selectedUnit;
            set
            {
                // Selecting a unit stores only its PlkId; UnitName is left as it is.
                if (Set(() => SelectedUnit, ref _selectedUnit, value))
                {
                    if (SelectedUnit != null)
                    {
                        PlkIdUnit = SelectedUnit.PlkId;
                    }
                    else
                    {
                        PlkIdUnit = null;
                    }
                }
            }
        }

        /// <summary>
        /// Notifies the owner whenever the stored unit id actually changes, including through
        /// SelectedUnit.
        /// </summary>
        public void OnPlkIdUnitChanged()
        {
            RaiseExternalChange?.Invoke();
        }

        /// <summary>
        /// Notifies the owner whenever the deleted flag actually changes.
        /// </summary>
        public void OnIsDeletedChanged()
        {
            RaiseExternalChange?.Invoke();
        }

        private RelayCommand _deleteEquipmentCommand;
        /// <summary>
        /// Created once on first use and reused; CanDeleteEquipment enables it only while an owner
        /// has subscribed.
        /// </summary>
        public RelayCommand DeleteEquipmentCommand =>
            _deleteEquipmentCommand ?? (_deleteEquipmentCommand = new RelayCommand(DeleteEquipment, CanDeleteEquipment));

        private RelayCommand _hierarchyExplorerCommand;
        /// <summary>
        /// Created once on first use; CanOpenHierarchyExplorer enables it only when a vessel id is
        /// set.
        /// </summary>
        public RelayCommand HierarchyExplorerCommand =>
            _hierarchyExplorerCommand ?? (_hierarchyExplorerCommand = new RelayCommand(HierarchyExplorer, CanOpenHierarchyExplorer));

        private string _vesselName;
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        /// <summary>
        /// Set by the owning list to remove this row; CanDeleteEquipment also reads it.
        /// </summary>
        public Action<CIICargoDischargeSetupAttributeDetailViewModel> OnEquipmentDeleted;

        /// <summary>
        /// Owner callback run after component id, unit id or deleted flag changes and after
        /// deletion; it may be null.
        /// </summary>
        public Action RaiseExternalChange;
        #endregion Binding Properties

        #region Constructors
        public CIICargoDischargeSetupAttributeDetailViewModel(CIICargoDischargeSetupAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty, Action raiseCommandChanges) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
            // Stores the owner's callback that the change hooks and DeleteEquipment invoke.
            RaiseExternalChange = raiseCommandChanges;
            OnInitialised();
        }

        public CIICargoDischargeSetupAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new CIICargoDischargeSetupAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
            // This constructor supplies a fresh entity instead of wrapping an existing one.
            OnCreated();
            OnInitialised();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Makes sure the stored component id has an entry in ComponentList, building one from
        /// PtrId and ComponentName when absent, so a saved component missing from the loaded list
        /// can still be shown as selected. Example: the list holds A and B and PtrId is C, so an
        /// entry for C is appended. A blank PtrId adds nothing, and ComponentList must already
        /// exist.
        /// </summary>
        private void CheckIfComponentExists()
        {
            if (!string.IsNullOrWhiteSpace(PtrId) && !ComponentList.Any(x => x.ComponentId == PtrId))
            {
                ComponentList.Add(new SearchComponentsResponseViewModel(new SearchComponentsResponse {ComponentId = PtrId, ComponentName = ComponentName}, NavigationContext, false));
            }
        }

        /// <summary>
        /// A row can be deleted while an owner listens to take it out of its list.
        /// </summary>
        private bool CanDeleteEquipment()
        {
            return OnEquipmentDeleted != null;
        }

        private void DeleteEquipment()
        {
            // The owner removes the row first, then the external change callback runs.
            OnEquipmentDeleted?.Invoke(this);
            RaiseExternalChange?.Invoke();
        }

        /// <summary>
        /// The explorer opens on a vessel, so one must be set.
        /// </summary>
        private bool CanOpenHierarchyExplorer()
        {
            return !string.IsNullOrWhiteSpace(VesId);
        }

        private void HierarchyExplorer()
        {
            // Passes this row's ID with the Equipment selection; OnInitialised registers for
            // replies under a token built from the same two values.
            HierarchyExplorerParameter parameter = new HierarchyExplorerParameter(VesId, VesselName, ID, HierarchySelection.Equipment)
            {
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.None)
            };

            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, parameter);
        }

        private void RecieveObject(object recievedObject)
        {
            // Only hierarchy mapping results are handled; any other object sent under this token
            // is ignored.
            if (recievedObject is HierarchyExplorerMappingDetailViewModel)
            {
                var projectMapping = (HierarchyExplorerMappingDetailViewModel)recievedObject;

                // Setting a new view model writes PtrId and ComponentName at once, so
                // CheckIfComponentExists below sees the picked id.
                SelectedComponent = new SearchComponentsResponseViewModel(NavigationContext)
                {
                    ComponentId = projectMapping.PtrId,
                    ComponentName = projectMapping.ComponentName
                };
                // The picked component may not be in the loaded list; adding it afterwards and
                // selecting the list entry lets the bound list show the current selection.
                CheckIfComponentExists();
                SelectedComponent = ComponentList.FirstOrDefault(x => x.ComponentId == PtrId) ?? SelectedComponent;
            }
        }

        public void OnInitialised()
        {
            // The token joins this row's ID with the Equipment description, so only messages
            // addressed to this row reach RecieveObject.
            Messenger.Default.Register<object>(this, ID + HierarchySelection.Equipment.GetDescription(), RecieveObject);
            // Replaces any earlier list with an empty one, which the setup methods then fill.
            ComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(NavigationContext);
        }

        public void InitialiseComponentList(List<SearchComponentsResponse> componentList)
        {
            if (componentList != null)
            {
                // Entries are appended rather than replaced, so a second call adds duplicates of
                // components already present.
                ComponentList.AddRange(componentList.Select(x => new SearchComponentsResponseViewModel(x, NavigationContext, false)).ToList());
            }

            // Runs after loading, so the stored id is added only when the supplied list lacks it.
            CheckIfComponentExists();

            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                // Selecting the list entry writes its id and name back; if the entry's name
                // differs from the stored ComponentName, the name is updated and the row marked
                // dirty. A blank PtrId leaves the selection as it was.
                SelectedComponent = ComponentList.FirstOrDefault(x => x.ComponentId == PtrId);
            }
        }

        public void InitialiseUnitList(List<PosAttributeLookupDetail> unitList)
        {
            if(unitList != null)
            {
                // Copied, so later changes to the caller's list don't affect UnitList. A null list
                // leaves both UnitList and the selection unchanged.
                UnitList = new List<PosAttributeLookupDetail>(unitList);

                if (!string.IsNullOrWhiteSpace(PlkIdUnit))
                {
                    // If no unit matches, FirstOrDefault gives null. On a row with no prior
                    // selection Set then sees no change, so PlkIdUnit keeps its stored value. If a
                    // unit was selected before, the null clears PlkIdUnit.
                    SelectedUnit = UnitList.FirstOrDefault(x => x.PlkId == PlkIdUnit);
                }
            }
        }

        #endregion Methods
        #region Cleanup
        public override void Cleanup()
        {
            // Releases the command and owner callbacks, so this row no longer holds references
            // into its owner.
            _deleteEquipmentCommand = null;

            OnEquipmentDeleted = null;

            RaiseExternalChange = null; 

            _componentList?.Cleanup();
            _componentList = null;

            // Fields are cleared directly rather than through the setters, so cleanup causes no
            // property writes, dirty marks or change notices.
            _selectedComponent?.Cleanup();
            _selectedComponent = null;

            _unitList?.Clear();
            _unitList = null;

            _selectedUnit = null;

            // The base cleanup runs last, after this row's own state is released.
            base.Cleanup();
        }
        #endregion Cleanup
        /// <summary>
        /// Partial hooks called from the property setters; a declared hook with no body does
        /// nothing. The Changed hooks for PtrId, PlkIdUnit and IsDeleted are the public methods
        /// above instead.
        /// </summary>
        partial void OnCdaIdChanging(ref string value);
        partial void OnCdaIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnCdsIdChanging(ref string value);
        partial void OnCdsIdChanged();
        partial void OnPlkIdUnitChanging(ref string value);
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnUnitNameChanging(ref string value);
        partial void OnUnitNameChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnIsDeletedChanging(ref bool? value);
    }
}
