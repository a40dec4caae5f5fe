/*
 * Loads and edits the fuel tanks of one vessel's monitoring plan as a collection of
 * MonitoringPlanFuelTankViewModel items. RefreshItems runs six loaders in parallel: vessel tanks,
 * fuel types, monitoring methods, measuring equipment, uncertainty levels and density methods.
 * Each loader stores its result in a private field, and InitialiseTank then turns those fields
 * into items, each with its own copies of the dropdown lists. With an edit record it builds one
 * item from that record; otherwise it builds one item per vessel tank whose id is not in the
 * excluded tank ids. SetEditData, called once items exist, ticks the first item's dropdown entries
 * from the record's stored factors and wires its property changes to the command-refresh callback.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using EvraTo.Framework.Resource.Resources;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselEUMRV;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data
{
    /// <summary>
    /// Editable collection whose items are built in RefreshItems and whose callbacks (command
    /// refresh, selection change) are forwarded to the owner through the two public Action fields.
    /// </summary>
    public class MonitoringPlanFuelTankEditableCollectionViewModel :
        BaseEditableCollection<MonitoringPlanFuelTankViewModel>
    {
        #region Private Members

        /// <summary>
        /// Assigned from the constructor argument. It is invoked by RaiseCommandChanges and, after
        /// SetEditData, on every PropertyChanged of the edited tank.
        /// </summary>
        public Action RaiseCommandChanged;
        /// <summary>
        /// Not set by the constructor, so it stays null until a caller assigns it;
        /// OnSelectedItemChanged invokes it only when non-null.
        /// </summary>
        public Action SelectedItemChanged;
        /// <summary>
        /// Shared source list filled by GetDensityMethod. Tanks never receive its items directly:
        /// InitialiseTank wraps each underlying entity in a new view model per tank.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _densityMethodList;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>> _measuringEquipmentList;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _monitoringMethodList;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _fuelTypeList;
        private string _vesselId;
        /// <summary>
        /// Result of GetFuelTank. It stays null if that call is cancelled, and InitialiseTank
        /// prunes it in place.
        /// </summary>
        private List<MonitoringPlanFuelTank> _fuelTanks;
        /// <summary>
        /// When non-null, InitialiseTank builds a single item from this record instead of listing
        /// the vessel's tanks, and SetEditData copies its values onto that item.
        /// </summary>
        private MonitoringPlanFuelTank _editEntity;
        /// <summary>
        /// Tank ids to leave out of the list. It must be non-null whenever there is no edit record
        /// and tanks were loaded, because the filter in InitialiseTank calls Any on it.
        /// </summary>
        private List<string> _tankIds;
        private SpecialisedObservableCollection<LookupViewModel> _levelOfUncertaintyList;

        #endregion

        #region Public Properties

        /// <summary>
        /// Uncertainty choices shared by all tanks, unlike the per-tank copies of the other lists;
        /// Set raises a change notification whenever the whole collection is replaced.
        /// </summary>
        public SpecialisedObservableCollection<LookupViewModel> LevelOfUncertaintyList
        {
            get => _levelOfUncertaintyList;
            set => Set(() => LevelOfUncertaintyList, ref _levelOfUncertaintyList, value);
        }

        #endregion
        #region Constructor

        /// <summary>
        /// The ids list is stored by reference, not copied, so the filter and Cleanup act on the
        /// caller's own list instance.
        /// </summary>
        public MonitoringPlanFuelTankEditableCollectionViewModel(INavigationContext context,string vesselId, MonitoringPlanFuelTank editRecord,List<string> tankIds,Action raisecommandChanges )
            : base(context)
        {
            _vesselId = vesselId;
            _editEntity = editRecord;
            RaiseCommandChanged = raisecommandChanges; _tankIds=tankIds;
            // Runs after every field is assigned, because the loading path reads _vesselId,
            // _editEntity and _tankIds.
            base.Refresh();            
           
        }

        #endregion

        #region Overriden Methods
        public override async Task RefreshItems(CancellationToken token)
        {
           
            // All six loaders run concurrently and write separate fields. InitialiseTank must wait
            // for every one because it copies all the lists. Loaders swallow only
            // OperationCanceledException, so any other failure propagates out of WhenAll and no
            // items are built.
            await Task.WhenAll(GetFuelTank(token), GetFuelType(token), GetMonitoringMethod(token), GetMeasuringEquipment(token), GetLevelOfUncertainty(token), GetDensityMethod(token));
            InitialiseTank();
        }

        protected override void RaiseCommandChanges()
        {           
            // Invokes the owner's callback only when one is attached; after Cleanup it is null and
            // this does nothing.
            if (RaiseCommandChanged!= null)
            {
                RaiseCommandChanged();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
            // The owner's callback runs before the base handling of the new selection.
            base.OnSelectedItemChanged();
        }

        #endregion

        #region private Method

        /// <summary>
        /// Does nothing unless there is an edit record and at least one item. Only the first item
        /// is filled, which in edit mode is the single item built from the record; it must run
        /// after RefreshItems has finished so the dropdown lists exist.
        /// </summary>
        public void SetEditData()
        {

            if (_editEntity!=null && Items!=null && Items.Any())
            {
                var item = Items.FirstOrDefault();
                if (item!=null)
                {
                    // The same text goes into both TechnicalDescription and
                    // TempTechnicalDescription, so they start equal.
                    item.TechnicalDescription = item.TempTechnicalDescription = _editEntity.TechnicalDescription;

                    // A fresh lookup is built from the record's id and description instead of
                    // picking an entry from LevelOfUncertaintyList.
                    item.SelectedUncertaintyLevel = new LookupViewModel(new DataServices.Shared.Contracts.Common.Lookup() { Description = _editEntity.UncertaintyLevelSource, Identifier = _editEntity.UncertaintyLevelSourceId }, base.NavigationContext);

                    //Fuel Type  
                    if (item.FuelTypeList != null && item.FuelTypeList.Any())
                    {
                        List<long> values = null;
                        if (_editEntity.PossibleFuelTypeFactor.HasValue)
                        {
                            // The stored factor is expanded into a list of values that is matched
                            // against each entry's BitValue. For example, if the list were [1, 4],
                            // entries with BitValue 1 and 4 would be ticked and one with 2 would
                            // not, giving a count of 2.
                            values = StaticMethods.GetBinaryValuesFromActualValue(_editEntity.PossibleFuelTypeFactor.Value);
                        }
                        item.FuelTypeList.ToList().ForEach(x =>
                        {
                             // A missing factor or an empty expansion leaves every entry unticked.
                             x.Entity.IsChecked = values == null || !values.Any() ? false : values.Contains(x.Entity.BitValue);
                             // Called right after IsChecked is assigned, so whatever starting
                             // state it records already includes the loaded selection.
                             x.Entity.SetStartMarkDirty();
                        });
                        // The chained assignment stores the same ticked count in both the list's
                        // SelectedItemCount and the item's PossibleFuelCount.
                        item.FuelTypeList.SelectedItemCount = item.PossibleFuelCount = item.FuelTypeList.Count(x => x.Entity != null && x.Entity.IsChecked); 
                    }
                    //Monitoring Method
                    if (item.MonitoringMethodList != null && item.MonitoringMethodList.Any())
                    {
                        List<long> values = null;
                        if (_editEntity.MonitoringMethodFactor.HasValue)
                        {
                            values = StaticMethods.GetBinaryValuesFromActualValue(_editEntity.MonitoringMethodFactor.Value);
                        }
                        item.MonitoringMethodList.ToList().ForEach(x =>
                        {
                            // Same bit matching as fuel types, using MonitoringMethodFactor.
                            x.Entity.IsChecked = values == null || !values.Any() ? false : values.Contains(x.Entity.BitValue);
                            x.Entity.SetStartMarkDirty();
                        });
                        item.MonitoringMethodList.SelectedItemCount = item.MonitoringMethodCount = item.MonitoringMethodList.Count(x => x.Entity != null && x.Entity.IsChecked);
                    }
                    //Measuring equipment
                    if (item.MeasuringEquipmentList != null && item.MeasuringEquipmentList.Any())
                    {
                        item.MeasuringEquipmentList.ToList().ForEach(x =>
                        {
                            // Equipment is matched by id rather than by bits. An entry with a
                            // blank EmeId, or a record with no equipment list, stays unticked.
                            x.Entity.IsChecked = !string.IsNullOrWhiteSpace(x.Entity.EmeId) && _editEntity.MeasuringEquipment != null &&
                            _editEntity.MeasuringEquipment.Any(y => x.Entity.EmeId.Equals(y.MeasuringEquipmentId));
                            x.Entity.SetStartMarkDirty();
                        });
                        item.MeasuringEquipmentList.SelectedItemCount = item.MeasuringEquipmentCount = item.MeasuringEquipmentList.Count(x => x.Entity != null && x.Entity.IsChecked);
                    }
                    //Density Method
                    if (item.DensityMethodList != null && item.DensityMethodList.Any())
                    {
                        List<long> values = null;
                        if (_editEntity.DensityMethodFactor.HasValue)
                        {
                            values = StaticMethods.GetBinaryValuesFromActualValue(_editEntity.DensityMethodFactor.Value);
                        }
                        item.DensityMethodList.ToList().ForEach(x =>
                        {
                            // Same bit matching as fuel types, using DensityMethodFactor.
                            x.Entity.IsChecked = values == null || !values.Any() ? false : values.Contains(x.Entity.BitValue);
                            x.Entity.SetStartMarkDirty();
                        });
                        item.DensityMethodList.SelectedItemCount = item.DensityMethodCount = item.DensityMethodList.Count(x => x.Entity != null && x.Entity.IsChecked);
                    }
                    // Subscribed only after all the assignments above, so loading the record's
                    // values does not itself trigger RaiseCommandChanges.
                    item.PropertyChanged += EditTank_PropertyChanged;


                }
            }
        }

        /// <summary>
        /// Ignores which property changed; any change on the edited tank refreshes the owner's
        /// commands.
        /// </summary>
        private void EditTank_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Edit mode and list mode are exclusive. An edit record wins even when vessel tanks were
        /// also loaded.
        /// </summary>
        private void InitialiseTank()
        {
            if (_editEntity !=null)
            {
                // Edit mode builds one item marked IsIncluded and passes false as the last wrapper
                // argument. If a source list failed to load, the null-conditional yields null, and
                // null is what reaches that list's collection constructor.
                Add(new MonitoringPlanFuelTankViewModel(_editEntity, base.NavigationContext, false)
                {
                    IsIncluded = true,                   
                    VesId = _vesselId,
                    DensityMethodList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, _densityMethodList?.Select(y => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                    {
                        Entity = new MultiSelectDropDownViewModel(y.Entity.Entity, NavigationContext, false)
                    }).ToList()),
                    MeasuringEquipmentList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>>(NavigationContext, _measuringEquipmentList?.Select(y => new MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>()
                    {
                        Entity = new MeasuringEquipmentViewModel(y.Entity.Entity, base.NavigationContext, false)
                    }).ToList()),
                    MonitoringMethodList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, _monitoringMethodList?.Select(y => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                    {
                        Entity = new MultiSelectDropDownViewModel(y.Entity.Entity, NavigationContext, false)
                    }).ToList()),
                    FuelTypeList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, _fuelTypeList?.Select(y => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                    {
                        Entity = new MultiSelectDropDownViewModel(y.Entity.Entity, NavigationContext, false)
                    }).ToList())
                });
                
            }
            else if (_fuelTanks != null && _fuelTanks.Any())
            {
                // Removes tanks already listed in _tankIds from the loaded list itself. For
                // example, tanks A, B and C with excluded ids [B] leave A and C to be added.
                _fuelTanks.RemoveAll(x => _tankIds.Any(y => y == x.TankId));

                AddRange((from monitoringPlanFuelTank in _fuelTanks
                 select new MonitoringPlanFuelTankViewModel(monitoringPlanFuelTank, base.NavigationContext, false)
                 {
                     // List mode leaves IsIncluded unset, passes true as the last argument of the
                     // dropdown wrappers, and builds equipment wrappers with the two-argument
                     // constructor.
                     VesId = _vesselId,
                     DensityMethodList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, _densityMethodList?.Select(y => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                     {
                         Entity = new MultiSelectDropDownViewModel(y.Entity.Entity, NavigationContext, true)
                     }).ToList()),
                     MeasuringEquipmentList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>>(NavigationContext, _measuringEquipmentList?.Select(y => new MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>()
                     {
                         Entity = new MeasuringEquipmentViewModel(y.Entity.Entity, base.NavigationContext)
                     }).ToList()),
                     MonitoringMethodList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, _monitoringMethodList?.Select(y => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                     {
                         Entity = new MultiSelectDropDownViewModel(y.Entity.Entity, NavigationContext, true)
                     }).ToList()),
                     FuelTypeList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, _fuelTypeList?.Select(y => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                     {
                         Entity = new MultiSelectDropDownViewModel(y.Entity.Entity, NavigationContext, true)
                     }).ToList())
                 }).ToList());
                
            }


            // Applies to both modes. When no items were built, the current SelectedItem is left as
            // it was.
            if (Items != null && Items.Any())
            {
                // ToList takes a snapshot, so the loop does not enumerate Items directly while
                // calling into each item.
                Items.ToList().ForEach(x => { x.SetStartMarkDirty(); });
                SelectedItem = Items.FirstOrDefault();
            }
        }

        /// <summary>
        /// A cancelled request, or one that returns no rows, leaves _densityMethodList unchanged,
        /// so InitialiseTank may see null.
        /// </summary>
        private async Task GetDensityMethod(CancellationToken token)
        {
            List<TableAttribute> result = null;
            // AddIsBusy sits outside the try and RemoveIsBusy in finally, so every call is matched
            // even when the request throws.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(EnumsHelper.GetKeyValue(AttributeDefKeyName.Density), token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {

                _densityMethodList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, result.Select(x =>
                new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                {
                    Entity = new MultiSelectDropDownViewModel(x, NavigationContext, false)
                }).ToList());
            }

        }

        /// <summary>
        /// Only the uncertainty attribute is requested, yet each row is filtered again by its
        /// lookup code. Rows with a blank or different code are dropped, so the list can end up
        /// empty.
        /// </summary>
        private async Task GetLevelOfUncertainty(CancellationToken token)
        {
            List<EumrvAttributeLookup> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselEUMRVService.GetEUMRVAttributeLookup(new List<EumrvAttributeEnum>() {
                    EumrvAttributeEnum.FUEL_TANKS_LEVEL_OF_UNCERTAINTY },token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Assigning through the property raises its notification before any entries are
                // added, replacing any earlier list rather than appending to it.
                LevelOfUncertaintyList = new SpecialisedObservableCollection<LookupViewModel>();
                foreach(var attribute in result)
                {
                    if (!string.IsNullOrWhiteSpace(attribute.EalLookupCode))
                    {
                        if(attribute.EalLookupCode.Equals(EnumsHelper.GetKeyValue(EumrvAttributeEnum.FUEL_TANKS_LEVEL_OF_UNCERTAINTY)))
                        {
                            LevelOfUncertaintyList.Add(new LookupViewModel(new Lookup() { Identifier = attribute.EalId, Description = attribute.EALName}, base.NavigationContext));
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Equipment is requested for this vessel from the monitoring-plan source only.
        /// </summary>
        private async Task GetMeasuringEquipment(CancellationToken token)
        {
            List<MeasuringEquipment> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselEUMRVService.GetMeasuringEquipmentBySource(new GetMeasuringEquipmentBySourceRequest()
                {
                   VesselId = _vesselId,
                   Source = MeauringEquipmentSource.MonitoringPlan
                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Unlike the density and method loaders, an empty result still replaces the list,
            // leaving an empty dropdown rather than null.
            if (result != null)
            {
                _measuringEquipmentList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>>(NavigationContext, result.Select(x => new MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>()
                {
                    Entity = new MeasuringEquipmentViewModel(x, NavigationContext, false)
                }).ToList());
            }
        }

        /// <summary>
        /// Same pattern as GetDensityMethod: cancellation or an empty result leaves the field
        /// unchanged.
        /// </summary>
        private async Task GetMonitoringMethod(CancellationToken token)
        {
            List<TableAttribute> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(EnumsHelper.GetKeyValue(AttributeDefKeyName.MonitoringMethod), token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                _monitoringMethodList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, result.Select(x =>
                new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                {
                    Entity = new MultiSelectDropDownViewModel(x, NavigationContext, false)
                }).ToList());
            }
        }

        private async Task GetFuelType(CancellationToken token)
        {
            List<TableAttribute> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(EnumsHelper.GetKeyValue(AttributeDefKeyName.Fuel), token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty result is kept as an empty list; only a cancelled request leaves the field
            // unchanged.
            if (result != null)
            {
                _fuelTypeList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, result.Select(x =>
                new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                {
                    Entity = new MultiSelectDropDownViewModel(x, NavigationContext, false)
                }).ToList());
            }
        }

        /// <summary>
        /// No rows are mapped here; InitialiseTank filters and wraps the raw tanks. After a
        /// first-time cancellation the field stays null, and list mode adds nothing.
        /// </summary>
        private async Task GetFuelTank(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _fuelTanks = await VMService.DataService.VesselEUMRVService.GetVesselFuelTanks(_vesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        #endregion
        #region Cleanup

        /// <summary>
        /// The callbacks are cleared first so nothing reaches the owner during teardown. Each
        /// shared list has its own Cleanup called before the reference is dropped, and the base
        /// cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }

            if (_fuelTanks != null)
            {
                // Empties the list returned by the service before releasing the reference.
                _fuelTanks.Clear();
                _fuelTanks = null;
            }
            if (_editEntity != null)
            {
                _editEntity = null;
            }
            if (_densityMethodList != null)
            {
                _densityMethodList.Cleanup();
                _densityMethodList = null;
            }
            if (_measuringEquipmentList != null)
            {
                _measuringEquipmentList.Cleanup();
                _measuringEquipmentList = null;
            }
            if (_monitoringMethodList != null)
            {
                _monitoringMethodList.Cleanup();
                _monitoringMethodList = null;
            }
            if (_fuelTypeList != null)
            {
                _fuelTypeList.Cleanup();
                _fuelTypeList = null;
            }
            if (LevelOfUncertaintyList != null)
            {
                LevelOfUncertaintyList.Cleanup();
                // Setting the property to null also raises its change notification.
                LevelOfUncertaintyList = null;
            }
            if (_tankIds != null)
            {
                // This is the list instance the caller passed in, so the caller's own list is
                // emptied too.
                _tankIds.Clear();
                _tankIds = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
