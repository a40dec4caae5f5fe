/*
 * Backs a component editor tab where the user picks a component icon and moves hotel defect types
 * between an unmapped grid (DefectTypes) and a mapped grid (SelectedTypes). Refresh starts two
 * loads that share one cancellation token. The icon load preselects the icon matching
 * SharedObject.MlaIdIconType. The defect-type load splits the types between the two grids
 * according to the mapping rows already on SharedObject.Entity. Map and Unmap move items between
 * the grids, re-sort them, mark the tab dirty and fire ExternalChanges, and SetSave must run
 * before saving to write the chosen types back into Entity.MapDefectTypeToComponentDetail.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    /// <summary>
    /// Reads and writes SharedObject.MlaIdIconType and
    /// SharedObject.Entity.MapDefectTypeToComponentDetail, so the shared object must be set before
    /// Refresh loads data.
    /// </summary>
    public class HDMComponentsParameterTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        /// <summary>
        /// Owner-supplied callback, invoked through RaiseExternalChanges after an icon change, a
        /// wrapper selection, Map or Unmap; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Stamped as VesId on every new mapping row that SetSave creates.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Every defect-type wrapper built by the last load, mapped or not; Map and Unmap do
        /// nothing while it is null, and Cleanup cleans each entry.
        /// </summary>
        private List<SymptomsWrapper<HotelDefectAttributeDetail>> _allTypes;

        private ComponentMainViewModel _sharedObject;

        public ComponentMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private List<MaintenanceAttributeLookupViewModel> _componentIconList;

        public List<MaintenanceAttributeLookupViewModel> ComponentIconList
        {
            get { return _componentIconList; }
            set { Set(() => ComponentIconList, ref _componentIconList, value); }
        }

        private MaintenanceAttributeLookupViewModel _selectedComponentIcon;

        public MaintenanceAttributeLookupViewModel SelectedComponentIcon
        {
            get { return _selectedComponentIcon; }
            set
            {
                // Set returns true only when the value actually changes, so reassigning the
                // current icon does not mark the tab dirty.
                if (Set(() => SelectedComponentIcon, ref _selectedComponentIcon, value))
                {
                    OnSelectedComponentIconChanged();
                }
            }
        }

        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        private SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>> _defectTypes;
        public SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>> DefectTypes
        {
            get { return _defectTypes; }
            set { Set(() => DefectTypes, ref _defectTypes, value); }
        }

        private SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>> _selectedTypes;
        public SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>> SelectedTypes
        {
            get { return _selectedTypes; }
            set { Set(() => SelectedTypes, ref _selectedTypes, value); }
        }

        private RelayCommand<IEnumerable> _mapCommand;
        public RelayCommand<IEnumerable> MapCommand
        {
            get
            {
                // Created once on first access; CanMap is re-queried whenever RaiseCommandChanges
                // runs.
                return _mapCommand ?? (_mapCommand = new RelayCommand<IEnumerable>(Map, CanMap));
            }
        }

        private RelayCommand<IEnumerable> _unmapCommand;
        public RelayCommand<IEnumerable> UnmapCommand
        {
            get
            {
                return _unmapCommand ?? (_unmapCommand = new RelayCommand<IEnumerable>(Unmap, CanUnmap));
            }
        }

        #region Constructors
        public HDMComponentsParameterTabViewModel(INavigationContext context, ComponentMainViewModel sharedObject, string vesselId) : base(context, "HDM PARAMETERS", true, false)
        {
            SharedObject = sharedObject;
            _vesselId = vesselId;
        }

        /// <summary>
        /// For blend purposes only
        /// </summary>
        public HDMComponentsParameterTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "HDM PARAMETERS", false)
        {
            // The parameterless constructor only fills an empty icon list, and only when
            // IsInDesignMode is true.
            if (IsInDesignMode)
            {
                ComponentIconList = new List<MaintenanceAttributeLookupViewModel>();
            }
        }
        #endregion

        public override void Refresh(ComponentMainViewModel parameter)
        {
            // The returned task is not awaited, so Refresh returns before either load finishes;
            // results arrive later through property change notifications.
            var task = GetDropdowns();
            base.Refresh(parameter);
        }

        /// <summary>
        /// raise command changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Runs after each selection change in either grid and after Map or Unmap, so the
            // buttons re-evaluate CanMap and CanUnmap.
            if (MapCommand != null)
                MapCommand.RaiseCanExecuteChanged();

            if (UnmapCommand != null)
                UnmapCommand.RaiseCanExecuteChanged();
        }

        private async Task GetDropdowns()
        {
            ReleaseCurrentCancelationToken();
            // Both loads below receive this same token.
            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetMaintenanceAttributes(token), GetDefectTypeList(token));
        }

        private async Task GetMaintenanceAttributes(CancellationToken cancelToken)
        {
            List<MaintenanceAttributeLookup> result = null;
            // RemoveIsBusy sits in finally, so the busy count is restored even when the call is
            // cancelled; only the icon load touches it.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.ICON }, cancelToken);                
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // On cancellation result stays null, and the icon list and selection are left
            // unchanged.
            if (result != null && result.Any())
            {
                ComponentIconList = result.Where(x => x.LookupCode == EnumsHelper.GetDescription(MaintenanceAttributeLookupCode.ICON))
                                           .Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();

                if (!string.IsNullOrWhiteSpace(SharedObject.MlaIdIconType) && ComponentIconList != null && ComponentIconList.Any())
                {
                    // Writes the backing field and raises the notification by hand, bypassing the
                    // setter, so preselection neither marks the tab dirty nor writes back to
                    // SharedObject. If no AttributeId matches, the selection becomes null.
                    _selectedComponentIcon = ComponentIconList.FirstOrDefault(x => x.AttributeId == SharedObject.MlaIdIconType);
                    RaisePropertyChanged(() => SelectedComponentIcon);
                }
            }
        }

        private void OnSelectedComponentIconChanged()
        {
            // Reached only through the setter. Clearing the icon writes null into MlaIdIconType.
            AddIsDirty();

            if (SharedObject != null)
                SharedObject.MlaIdIconType = _selectedComponentIcon?.AttributeId;
            RaiseExternalChanges();
        }

        /// <summary>
        /// Gets list of sub systems and types
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetDefectTypeList(CancellationToken cancelToken)
        {
            List<HotelDefectAttributeDetail> attributeList = null;
            try
            {
                attributeList = await VMService.DataService.VesselHDMService.GetHotelDefectAttribute(new List<HotelDefectAttribute>() { HotelDefectAttribute.DEFECT_TYPE }, cancelToken);
            }
            catch (OperationCanceledException) { }

            // Cancelled, null or empty results still produce empty but non-null collections with
            // handlers attached, so later Map, Unmap and SetSave calls see empty lists rather than
            // null.
            if (attributeList != null && attributeList.Any())
            {
                AddDefectTypeAttributes(attributeList);
            }
            else
            {
                _allTypes = new List<SymptomsWrapper<HotelDefectAttributeDetail>>();
                DefectTypes = new SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>>(NavigationContext);
                SelectedTypes = new SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>>(NavigationContext);

                DefectTypes.OnSelectedItemsChanged += RaiseCommandChanges;
                SelectedTypes.OnSelectedItemsChanged += RaiseCommandChanges;
            }
        }

        private void AddDefectTypeAttributes(List<HotelDefectAttributeDetail> attributeList)
        {
            // Each load replaces both grids with new instances and subscribes RaiseCommandChanges
            // on them, so a selection in either grid refreshes the command states.
            _allTypes = new List<SymptomsWrapper<HotelDefectAttributeDetail>>();
            DefectTypes = new SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>>(NavigationContext);
            SelectedTypes = new SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>>(NavigationContext);

            DefectTypes.OnSelectedItemsChanged += RaiseCommandChanges;
            SelectedTypes.OnSelectedItemsChanged += RaiseCommandChanges;


            // Sorting by name here gives both grids an alphabetical starting order. Rows whose
            // LookupCode is not the DEFECT_TYPE key are skipped. The wrapper whose HdaId equals
            // the key of DefectTypes.Other is built disabled.
            foreach (HotelDefectAttributeDetail attribute in attributeList.OrderBy(attribute => attribute.AttributeName))
            {
                if (attribute.LookupCode != EnumsHelper.GetKeyValue(HotelDefectAttribute.DEFECT_TYPE))
                    continue;

                SymptomsWrapper<HotelDefectAttributeDetail> model = new SymptomsWrapper<HotelDefectAttributeDetail>
                {
                    IsSelected = HasAttribute(attribute),
                    Symptom = attribute,
                    OnSelected = OnTypeSelected,
                    IsEnabled = attribute.HdaId != EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.DefectTypes.Other)
                };
                _allTypes.Add(model);

                // For example, if the entity already has a row with HdaIdDefectType equal to this
                // attribute's HdaId, IsSelected is true and the wrapper starts in the mapped grid.
                // Otherwise it starts in the unmapped grid.
                if (model.IsSelected)
                {
                    _selectedTypes.Add(model);
                    continue;
                }
                _defectTypes.Add(model);
            }
        }

        private bool HasAttribute(HotelDefectAttributeDetail attribute)
        {
            // Any row with a matching HdaIdDefectType counts, whatever its IsDeleted flag. When
            // the entity or its list is null, every type starts unmapped.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.MapDefectTypeToComponentDetail != null)
                return SharedObject.Entity.MapDefectTypeToComponentDetail.Any(x => x.HdaIdDefectType == attribute.HdaId);
            else
                return false;
        }

        /// <summary>
        /// Assigned as OnSelected on every wrapper, so ticking an item refreshes the command states
        /// and notifies the owner.
        /// </summary>
        private void OnTypeSelected()
        {
            RaiseCommandChanges();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Set the count of the selected items
        /// </summary>
        private void SetCount()
        {
            // Sets the count to zero, then rebuilds SelectedTypes from the items ticked in
            // DefectTypes, then stores the final count of ticked items.
            if(_defectTypes  == null)
                return;
            
            DefectTypes.SelectedItemCount = 0;
            if (SelectedTypes != null)
            {
                SelectedTypes.Clear();
                SelectedTypes.AddRange(DefectTypes.Where(x => x.IsSelected).Select(x => x));
            }

            DefectTypes.SelectedItemCount = DefectTypes.Count(x => x.IsSelected);
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }

        public void SetSave()
        {
            // Without an entity nothing is written; a missing mapping list is created first so the
            // steps below can add to it.
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (SharedObject.Entity.MapDefectTypeToComponentDetail == null)
                    SharedObject.Entity.MapDefectTypeToComponentDetail = new List<MapDefectTypeToComponent>();

                if (SelectedTypes != null && SelectedTypes.Any())
                {
                    // A row that already exists for the type has IsDeleted cleared, which revives
                    // it if it was flagged. Otherwise a new row is added with only the defect type
                    // and vessel id, leaving HctId blank.
                    SelectedTypes.ToList().ForEach(x =>
                    {
                        var existing = SharedObject.Entity.MapDefectTypeToComponentDetail.FirstOrDefault(detail => detail.HdaIdDefectType == x.Symptom.HdaId);
                        if (existing != null)
                            existing.IsDeleted = false;
                        else
                        {
                            SharedObject.Entity.MapDefectTypeToComponentDetail.Add( new MapDefectTypeToComponent
                            {
                                HdaIdDefectType = x.Symptom.HdaId,
                                VesId = _vesselId
                            });
                        }
                            
                    });                    
                }

                if (SelectedTypes != null)
                    SharedObject.Entity.MapDefectTypeToComponentDetail.RemoveAll(x => string.IsNullOrWhiteSpace(x.HctId) && !SelectedTypes.Any(y => y.Symptom.HdaId == x.HdaIdDefectType));

                if (SharedObject.Entity.MapDefectTypeToComponentDetail != null && SharedObject.Entity.MapDefectTypeToComponentDetail.Any())
                {
                    SharedObject.Entity.MapDefectTypeToComponentDetail.ForEach(x =>
                    {
                        if (!string.IsNullOrWhiteSpace(x.HctId))
                        {
                            // Only rows with an HctId are flagged for deletion when their defect
                            // type is no longer in SelectedTypes. Rows without one were added in
                            // this editor and are removed above when no longer mapped.
                            if (SelectedTypes != null && !SelectedTypes.Any(y => y.Symptom.HdaId == x.HdaIdDefectType))
                                x.IsDeleted = true;
                        }
                    });
                }                
            }
        }
        #region Map/Unmap Logic
        private bool CanMap(IEnumerable selectedRoles)
        {
            // The command parameter is ignored; the button depends only on the unmapped grid's own
            // SelectedItems and busy state.
            return DefectTypes != null && !DefectTypes.IsBusy && DefectTypes.SelectedItems != null
                && DefectTypes.SelectedItems.Any();
        }

        private void Map(IEnumerable selectedTypes)
        {
            // The passed items are copied into a list before either grid is changed, and anything
            // not of the wrapper type is dropped.
            var typesToAdd = selectedTypes.OfType<SymptomsWrapper<HotelDefectAttributeDetail>>().ToList();

            if (typesToAdd != null && typesToAdd.Any() && SelectedTypes != null && DefectTypes != null && _allTypes != null)
            {
                // Types already in the mapped grid, matched by HdaId, are not added twice. Each
                // type is then removed from the unmapped grid by HdaId, not by reference.
                SelectedTypes.AddRange(typesToAdd.Where(r => !SelectedTypes.Any(i => i.Symptom.HdaId == r.Symptom.HdaId)));
                typesToAdd.ForEach(r =>
                {
                    var selectedType = DefectTypes.FirstOrDefault(item => item.Symptom.HdaId == r.Symptom.HdaId);
                    DefectTypes.Remove(selectedType);
                });

                // New items are appended at the end, so both grids are re-sorted by name.
                SortGrids();

                // Marks the tab and both grids dirty before notifying the command states and the
                // owner.
                AddIsDirty();
                DefectTypes.AddIsDirty();
                SelectedTypes.AddIsDirty();

                RaiseCommandChanges();
                RaiseExternalChanges();
            }
        }

        private bool CanUnmap(IEnumerable selectedRoles)
        {
            // As with CanMap, the parameter is ignored and only the mapped grid's SelectedItems
            // are checked.
            return SelectedTypes != null && !SelectedTypes.IsBusy && SelectedTypes.SelectedItems != null
                && SelectedTypes.SelectedItems.Any();
        }

        private void Unmap(IEnumerable selectedTypes)
        {
            var typesToRemove = selectedTypes.OfType<SymptomsWrapper<HotelDefectAttributeDetail>>().ToList();

            if (typesToRemove != null && typesToRemove.Any() && SelectedTypes != null && SelectedTypes.Any() && DefectTypes != null && _allTypes != null)
            {
                // Items are removed from the mapped grid by reference, while re-adding to the
                // unmapped grid skips any HdaId it already holds.
                SelectedTypes.RemoveRange(typesToRemove);
                DefectTypes.AddRange( typesToRemove.Where(r => !DefectTypes.Any(i => i.Symptom.HdaId == r.Symptom.HdaId)));

                SortGrids();

                AddIsDirty();
                DefectTypes.AddIsDirty();
                SelectedTypes.AddIsDirty();

                RaiseCommandChanges();
                RaiseExternalChanges();
            }
        }

        private void SortGrids()
        {
            if(_defectTypes != null && _defectTypes.Any())
            {
                // Sorts by clearing and re-adding a name-ordered copy, because the collection
                // itself is not reordered in place.
                var tmp = _defectTypes.OrderBy(d => d.Symptom.AttributeName).ToList();
                _defectTypes.Clear();
                DefectTypes.AddRange(tmp);
            }

            if(_selectedTypes != null && _selectedTypes.Any())
            {
                var tmp = _selectedTypes.OrderBy(d => d.Symptom.AttributeName).ToList();
                _selectedTypes.Clear();
                SelectedTypes.AddRange(tmp);
            }
        }

        #endregion
        public override void Cleanup()
        {
            // The callback is cleared first so nothing below can notify the owner. Each grid's
            // handler is detached before that grid is cleaned and released, and base.Cleanup runs
            // last.
            ExternalChanges = null;

            if (_defectTypes != null)
            {
                DefectTypes.OnSelectedItemsChanged -= RaiseCommandChanges;
                _defectTypes.Cleanup();
                _defectTypes = null;
            }
            if (_selectedComponentIcon != null)
            {
                _selectedComponentIcon.Cleanup();
                _selectedComponentIcon = null;
            }

            if (_selectedTypes != null)
            {
                SelectedTypes.OnSelectedItemsChanged -= RaiseCommandChanges;
                _selectedTypes.Cleanup();
                _selectedTypes = null;
            }

            if (_componentIconList != null)
            {
                if (_componentIconList.Any())
                    _componentIconList.ForEach(c => c.Cleanup());
                _componentIconList.Clear();
                _componentIconList = null;
            }

            if (_allTypes != null)
            {
                if (_allTypes.Any())
                    _allTypes.ForEach(c => c.Cleanup());
                _allTypes.Clear();
                _allTypes = null;
            }
            base.Cleanup();
        }
    }
}
