/*
 * Wraps a garbage discharge record for editing. The record's distance from nearest land filters
 * the garbage description data, which feeds a cascade of area, type and description lookup lists,
 * with a single choice picked automatically. Port discharges instead pick from a flat category
 * list. Loading runs the description and category fetches together, and `_isInitialised` stays set
 * while an existing record's selections are restored so that user-driven defaulting is held back.
 * Before saving, the chosen description, the matching description record id and the incineration
 * flag are written back into the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GarbageDischargeDetailViewModel : BaseEntityWrapper<GarbageDischargeDetail>
    {
        #region Members
        /// <summary>
        /// `_isInitialised` is true while `GetGarbageDescriptionList` restores an existing record;
        /// it blocks distance-triggered rebuilds and some defaulting of `SelectedDischargeType` and
        /// `DescriptionId`.
        /// </summary>
        bool _isInitialised, _isCopy, _isOldRecord;
        /// <summary>
        /// The full list as loaded, and the subset whose distance from nearest land is at or below
        /// the entered distance; area, type and description lookups are built from the subset.
        /// </summary>
        List<GarbageDescriptionDetail> _garbageDescriptionList, _garbageDescriptionFilteredList;
        List<CategoriesDetail> _categoryList;
        List<LookupViewModel> _areaList, _typeList, _descriptionList;
        LookupViewModel _areaId;
        /// <summary>
        /// Fixed choices built in `InitialisedWasteDischarge`: "1" for incineration and "2" for
        /// discharge; `SelectedDischargeType` holds one of these identifiers.
        /// </summary>
        List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _dischargeTypes;
        string _selectedDischargeType;
        bool _isDischargeTypeEnable;
        string _selectedDischargeDescription;
        LookupViewModel _typeId, _descriptionId;
        WasteDischargeDetailViewModel _wasteDischarge;
        /// <summary>
        /// `_ignoreDistanceFilter` is set for the occasional-discharge type, where the entered
        /// distance does not narrow the list.
        /// </summary>
        bool _isDistanceNotValid, _ignoreDistanceFilter;
        bool _isVoyIdApplicable;
        #endregion
        #region Methods

        /// <summary>
        /// Derived fields must be filled in before the entity is sent, so `SetRegionDetails` runs
        /// first and mutates the entity that is being saved.
        /// </summary>
        protected override Task<UpdateResponse<GarbageDischargeDetail>> ExecuteSave(GarbageDischargeDetail entity, CancellationToken token)
        {
            SetRegionDetails();
            return VMService.DataService.VesselServiceCoreAPI.SaveGarbageDischargeDetail(entity, true, token);
        }

        /// <summary>
        /// Rebuilds the filtered description list and `AreaList` from the current distance. Any
        /// earlier area, type and description lists are dropped first so that stale choices from a
        /// previous distance cannot remain.
        /// </summary>
        public void AlertDistanceValidation()
        {
            if (DescriptionList != null)
            {
                DescriptionList.Clear();
                DescriptionList = null;
            }
            if (TypeList != null)
            {
                TypeList.Clear();
                TypeList = null;
            }
            if (AreaList != null)
            {
                AreaList.Clear();
                AreaList = null;
            }
            if (DistanceFromNearestLand != null)
            {
                // With the filter ignored, no distance is rejected. `maxDistance` treats nulls as
                // 0, so every entry with a non-null distance passes the filter; for example, with
                // distances 3, 12 and 25, all three are kept.
                if (IgnoreDistanceFilter)
                {
                    IsDistanceNotValid = false;
                    GarbageDescriptionFilteredList = new List<GarbageDescriptionDetail>();
                    var maxDistance = (from x in GarbageDescriptionList select x.DistanceFromNearestLand ?? 0).Max();
                    foreach (var filter in GarbageDescriptionList.Where(x => x.DistanceFromNearestLand <= maxDistance))
                    {
                        GarbageDescriptionFilteredList.Add(filter);
                    }
                    // Areas matter only for discharges at sea. Each distinct `AreaId` becomes one
                    // lookup, ordered by its area description and labelled with the first matching
                    // entry's description.
                    if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea)
                    {
                        if (AreaList != null) { AreaList.Clear(); AreaList = new List<LookupViewModel>(); }
                        else if (AreaList == null) { AreaList = new List<LookupViewModel>(); }
                        List<LookupViewModel> tempList = new List<LookupViewModel>();
                        foreach (var item in GarbageDescriptionFilteredList.OrderBy(x => x.AreaDescription).Select(x => x.AreaId).Distinct())
                        {
                            LookupViewModel temp = new LookupViewModel(NavigationContext, false);
                            temp.Identifier = item;
                            temp.Description = GarbageDescriptionFilteredList.Where(x => x.AreaId == item).FirstOrDefault().AreaDescription;
                            tempList.Add(temp);
                        }
                        AreaList = tempList;
                        // A single possible area is selected automatically, which lets the type
                        // list be built without a user choice.
                        if (AreaList != null && AreaList.Count == 1) { AreaId = AreaList.FirstOrDefault(); }
                    }
                    return;
                }
                // The entered distance is rounded to two places before comparing, so 12.347 is
                // compared as 12.35.
                decimal distance = Math.Round(DistanceFromNearestLand.Value, 2);
                // `minDistance` is the smallest distance in the list. A null entry sorts first,
                // which makes `minDistance` null; the comparison below is then false, and no
                // distance is rejected.
                var minDistance = (from x in GarbageDescriptionList select x.DistanceFromNearestLand).OrderBy(x => x).Distinct().FirstOrDefault();
                // A distance closer to land than any allowed entry is flagged, and the discharge
                // volume is cleared. For example, with distances 3, 12 and 25, an entry of 2 is
                // rejected, and the filtered list and lookups stay empty.
                if (distance < minDistance)
                {
                    IsDistanceNotValid = true;
                    minDistance = null;
                    DischargeVolume = minDistance;
                    return;
                }
                IsDistanceNotValid = false;
                GarbageDescriptionFilteredList = new List<GarbageDescriptionDetail>();
                // Keeps entries allowed at or below the entered distance; entering 15 against 3,
                // 12 and 25 keeps the 3 and 12 entries.
                foreach (var filter in GarbageDescriptionList.Where(x => x.DistanceFromNearestLand <= Math.Round(DistanceFromNearestLand.Value, 2)))
                {
                    GarbageDescriptionFilteredList.Add(filter);
                }
                // This repeats the at-sea area building from the ignore-filter branch, now over
                // the distance-filtered subset.
                if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea)
                {
                    if (AreaList != null) { AreaList.Clear(); AreaList = new List<LookupViewModel>(); }
                    else if (AreaList == null) { AreaList = new List<LookupViewModel>(); }
                    List<LookupViewModel> tempList = new List<LookupViewModel>();
                    foreach (var item in GarbageDescriptionFilteredList.OrderBy(x => x.AreaDescription).Select(x => x.AreaId).Distinct())
                    {
                        LookupViewModel temp = new LookupViewModel(NavigationContext, false);
                        temp.Identifier = item;
                        temp.Description = GarbageDescriptionFilteredList.Where(x => x.AreaId == item).FirstOrDefault().AreaDescription;
                        tempList.Add(temp);
                    }
                    AreaList = tempList;
                    if (AreaList != null && AreaList.Count == 1) { AreaId = AreaList.FirstOrDefault(); }
                }
            }
        }

        /// <summary>
        /// Copies the chosen description into the category fields. At sea, it looks up the
        /// description record whose area, type and category all match the three current selections,
        /// and stores its `EgdId`.
        /// </summary>
        private void SetRegionDetails()
        {
            CategoryId = DescriptionId.Identifier;
            CategoryDescription = DescriptionId.Description;
            if (WasteDischarge.IsDischargeAtSea)
            {
                EgdId = GarbageDescriptionList.Where(x => AreaId != null && TypeId != null && DescriptionId != null &&
                x.AreaId == AreaId.Identifier && x.Description == TypeId.Identifier && x.CategoryId == DescriptionId.Identifier).FirstOrDefault().EgdId;
            }
            // A port discharge is never incineration. At sea, only discharge type "1" marks the
            // record as incinerated, and any other choice stores false.
            if (WasteDischarge != null && WasteDischarge.IsDischargeAtPort)
            {
                IsIncinerated = false;
            }
            else if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea)
            {
                IsIncinerated = !string.IsNullOrWhiteSpace(SelectedDischargeType) && SelectedDischargeType == "1";
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Like the other entity-backed properties here, this does nothing when there is no entity.
        /// It marks the model dirty only on a real change, but it raises change notification on
        /// every set.
        /// </summary>
        public decimal? DischargeVolume
        {
            get { return Entity != null ? Entity.DischargeVolume : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeVolume, value))
                    {
                        Entity.DischargeVolume = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeVolume);
                }
            }
        }
        /// <summary>
        /// Only an actual change of distance triggers the filter rebuild through
        /// `OnDistanceFromNearestLandChanged`; setting the same value again does not rebuild
        /// anything.
        /// </summary>
        public decimal? DistanceFromNearestLand
        {
            get { return Entity != null ? Entity.DistanceFromNearestLand : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistanceFromNearestLand, value))
                    {
                        Entity.DistanceFromNearestLand = value;
                        AddConditionalIsDirty();
                        OnDistanceFromNearestLandChanged();
                    }
                    RaisePropertyChanged(() => DistanceFromNearestLand);
                }
            }
        }
        public bool? IsIncinerated
        {
            get { return Entity != null ? Entity.IsIncinerated : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIncinerated, value))
                    {
                        Entity.IsIncinerated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncinerated);
                }
            }
        }
        #endregion
        #region Initialisation

        /// <summary>
        /// Sets up flags, validations and the waste discharge child, then starts both loads with a
        /// fresh cancellation token. The combined task is not awaited, so the loads finish after
        /// this method returns.
        /// </summary>
        private void OnInitialised()
        {
            // The occasional-discharge type turns off distance filtering in
            // `AlertDistanceValidation`.
            IgnoreDistanceFilter = (!string.IsNullOrWhiteSpace(EntId) && EntId == EnumsHelper.GetKeyValue(DischargeTypeMaster.GarbageBelievedOccasionalDischargeOfGarbage));
            IsDischargeTypeEnable = true;
            AddValidations();
            InitialisedWasteDischarge();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();
            Task task = Task.WhenAll(new Task[]
            {
                GetGarbageDescriptionList(cancellationToken),
                GetCategoryList(cancellationToken)
            });

            // This runs after both load methods have reached their first await;
            // `GetGarbageDescriptionList` has already set `_isInitialised` by then.
            DescriptionList = new List<LookupViewModel>();
        }

        /// <summary>
        /// Distance edits rebuild the lists only at sea and outside the initial restore, because
        /// `GetGarbageDescriptionList` calls `AlertDistanceValidation` itself when it restores a
        /// record.
        /// </summary>
        private void OnDistanceFromNearestLandChanged()
        {
            if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea && !_isInitialised)
            {
                AlertDistanceValidation();
            }
        }

        #endregion
        #region Functions

        /// <summary>
        /// Wraps the entity's existing waste discharge detail, or creates a new one and stores its
        /// entity back on this record, so that the record always carries a detail after this runs.
        /// </summary>
        private void InitialisedWasteDischarge()
        {
            WasteDischarge = WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty, false) : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty, false);
            if (WasteDischargeDetail == null && WasteDischarge != null)
            {
                WasteDischargeDetail = WasteDischarge.Entity;
            }
            DischargeTypes = new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>();
            DischargeTypes.Add(new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = "1", Description = "Incineration" });
            DischargeTypes.Add(new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = "2", Description = "Discharge" });
            // Maps the stored flag to a discharge type: true selects "1", false selects "2", and
            // null leaves the selection unset.
            if (_isCopy || !_isInitialised)
            {
                if (Entity != null && Entity.IsIncinerated.HasValue && Entity.IsIncinerated.Value)
                {
                    SelectedDischargeType = DischargeTypes[0].Identifier;
                }
                else if (Entity != null && Entity.IsIncinerated.HasValue)
                {
                    SelectedDischargeType = DischargeTypes[1].Identifier;
                }
            }

        }

        /// <summary>
        /// At sea, this rebuilds `DescriptionList` for the current area and type. An "Incineration"
        /// type forces discharge type "1" and locks the choice; other types reset the choice unless
        /// a record is being restored.
        /// </summary>
        private void OnTypeIdChanged()
        {
            IsDischargeTypeEnable = true;
            if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea)
            {
                if (DescriptionList != null) { DescriptionList.Clear(); DescriptionList = null; }
                if (DescriptionList == null) { DescriptionList = new List<LookupViewModel>(); }
                if (TypeId != null && TypeId.Identifier.Equals("Incineration"))
                {
                    if (!_isInitialised)
                    {
                        SelectedDischargeType = DischargeTypes.FirstOrDefault(x => x.Identifier == "1").Identifier;
                    }
                    IsDischargeTypeEnable = false;
                }
                else if (!_isInitialised)
                {
                    SelectedDischargeType = null;
                    IsDischargeTypeEnable = true;
                }
                List<LookupViewModel> tempList = new List<LookupViewModel>();
                // Keeps filtered entries whose type (stored in `Description`) and area match the
                // current selections. If either selection is null, the result is empty.
                List<GarbageDescriptionDetail> temp = GarbageDescriptionFilteredList.Where(x => TypeId != null && AreaId != null &&
                x.Description == TypeId.Identifier && x.AreaId == AreaId.Identifier).ToList();
                // Produces one lookup per distinct category, ordered by category code and labelled
                // as code and description; code "A" with "Plastics" gives "A - Plastics", and a
                // blank code gives just "Plastics".
                foreach (var item in temp.OrderBy(x => x.CategoryCode).Select(x => x.CategoryId).Distinct())
                {
                    LookupViewModel tempType = new LookupViewModel(NavigationContext, false);
                    tempType.Identifier = item;
                    tempType.Description = temp.Where(x => x.CategoryId == item).FirstOrDefault().CategoryCode +
                        (!string.IsNullOrWhiteSpace(temp.Where(x => x.CategoryId == item).FirstOrDefault().CategoryCode) ? " - " : "")
                        + temp.Where(x => x.CategoryId == item).FirstOrDefault().CategoryDescription;
                    tempList.Add(tempType);
                }
                DescriptionList = tempList;
                // A sole description is picked automatically, except while a copied record is
                // being restored, when the copied choice is kept.
                if (DescriptionList.Count == 1 && (!_isCopy || !_isInitialised)) { DescriptionId = DescriptionList != null ? DescriptionList.FirstOrDefault() : null; }
            }
        }

        /// <summary>
        /// At sea, this resets the type list, drops the description list, and rebuilds types from
        /// filtered entries in the chosen area. Each distinct `Description` value becomes a lookup
        /// labelled with its first entry's `Message`.
        /// </summary>
        private void OnAreaIdChanged()
        {
            if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea)
            {
                if (TypeList != null) { TypeList.Clear(); TypeList = new List<LookupViewModel>(); }
                if (DescriptionList != null) { DescriptionList.Clear(); DescriptionList = null; }
                List<LookupViewModel> tempList = new List<LookupViewModel>();
                List<GarbageDescriptionDetail> temp = GarbageDescriptionFilteredList.Where(x => AreaId != null && x.AreaId == AreaId.Identifier).ToList();
                foreach (var item in temp.OrderBy(x => x.Description).Select(x => x.Description).Distinct())
                {
                    LookupViewModel tempType = new LookupViewModel(NavigationContext, false);
                    tempType.Identifier = item;
                    tempType.Description = temp.Where(x => x.Description == item).FirstOrDefault().Message;
                    tempList.Add(tempType);
                }
                TypeList = tempList;
                // A single type is selected automatically, the same way a single area is selected
                // in `AlertDistanceValidation`.
                if (TypeList.Count == 1) { TypeId = TypeList != null ? TypeList.FirstOrDefault() : null; }
            }
        }
        /// <summary>
        /// Fetches garbage categories for the discharge method and holds the busy indicator while
        /// the fetch runs. A cancelled fetch is swallowed, and the steps after it still run.
        /// </summary>
        private async Task GetCategoryList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                EnvironmentCategoryRequest environmentCategoryRequest = new EnvironmentCategoryRequest()
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType> { EnvironmentCategoriesType.Garbage },
                    DischargeMethod = DischargeMethod.Discharge
                };
                CategoryList = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(environmentCategoryRequest, token);

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Port discharges, and at-sea records that have a category but no description record
            // id, use the flat category list instead of the area/type cascade.
            if ((WasteDischarge != null && WasteDischarge.IsDischargeAtPort) || (EgdId == null && CategoryId != null && WasteDischarge != null && WasteDischarge.IsDischargeAtSea))
            {
                if (DescriptionList != null)
                {
                    DescriptionList.Clear();
                }
                if (DescriptionList == null)
                {
                    DescriptionList = new List<LookupViewModel>();
                }
                List<LookupViewModel> tempTypeList = new List<LookupViewModel>();
                foreach (var item in CategoryList.OrderBy(x => x.EncCode))
                {
                    LookupViewModel tempType = new LookupViewModel(NavigationContext, false);
                    tempType.Identifier = item.EncId;
                    tempType.Description = item.EncCode + (!string.IsNullOrWhiteSpace(item.EncCode) ? " - " : "") + item.EncDescription;
                    tempTypeList.Add(tempType);
                }
                DescriptionList = tempTypeList;
                // Reselects the stored category when it is present in the rebuilt list.
                if (CategoryId != null && DescriptionList != null && DescriptionList.Any(x => x.Identifier == CategoryId))
                {
                    DescriptionId = DescriptionList.Where(x => x.Identifier == CategoryId).FirstOrDefault();
                }
            }


            // An at-sea record with a category but no `EgdId` is marked `IsOldRecord`.
            if (EgdId == null && CategoryId != null && WasteDischarge != null && WasteDischarge.IsDischargeAtSea)
            {
                IsOldRecord = true;
            }
        }

        /// <summary>
        /// Loads the garbage descriptions and, for a record that already has an `EgdId`, rebuilds
        /// the filtered lists and restores the saved area, type and description. `_isInitialised`
        /// is set before the first await, so it covers the whole restore.
        /// </summary>
        private async Task GetGarbageDescriptionList(CancellationToken token)
        {
            _isInitialised = true;
            AddIsBusy();
            try
            {
                GarbageDescriptionList = await VMService.DataService.VesselServiceCoreAPI.GetGarbageDescriptionDetail(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (GarbageDescriptionList != null)
            {
                GarbageDescriptionDetail garbageDetail = null;
                if (EgdId != null)
                {
                    garbageDetail = GarbageDescriptionList.Where(x => x.EgdId == EgdId).FirstOrDefault();
                    // Builds the filtered list and `AreaList` from the record's stored distance
                    // before the saved selections are looked up in those lists.
                    AlertDistanceValidation();

                }
                if (garbageDetail != null && EgdId != null)
                {
                    // The order is area, then type, then description. `TypeList` and
                    // `DescriptionList` are searched right after `AreaId` and `TypeId` are set, so
                    // they must already hold the entries for those choices.
                    AreaId = AreaList.Where(x => x.Identifier == garbageDetail.AreaId).FirstOrDefault();
                    TypeId = TypeList.Where(x => x.Identifier == garbageDetail.Description).FirstOrDefault();
                    DescriptionId = DescriptionList.Where(x => x.Identifier == garbageDetail.CategoryId).FirstOrDefault();
                }
                // Clearing the flag re-enables distance-triggered rebuilds and normal defaulting.
                _isInitialised = false;
            }
        }
        #endregion
        #region Override
        /// <summary>
        /// Registers the field checks. Volume and description are always required; area, discharge
        /// type, distance and type are required only at sea; the voyage number is required only
        /// when `IsVoyIdApplicable` is set.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => DischargeVolume, () =>
             {
                 // Volume must be present and lie above 0 and at or below 999999.000; a value of 0
                 // fails the second check, and 1000000 fails the third.
                 if (DischargeVolume == null || DischargeVolume == null || DischargeVolume == null) { return "Required quantity cannot be blank."; }
                 else if (DischargeVolume <= 0) { return "Quantity required should be greater than zero."; }
                 else if (DischargeVolume > (decimal)999999.000) { return string.Format("Quantity required cannot be greater than {0}", "999999.000"); }
                 return null;
             });
            AddPropertyValidation(() => AreaId, () =>
            {
                if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea && AreaId == null)
                {
                    return "Area cannot be blank";
                }
                return null;
            });
            AddPropertyValidation(() => SelectedDischargeType, () =>
            {
                if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea && string.IsNullOrWhiteSpace(SelectedDischargeType))
                {
                    return "Discharge Type cannot be blank";
                }
                return null;
            });
            AddPropertyValidation(() => DistanceFromNearestLand, () =>
            {
                if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea && DistanceFromNearestLand == null)
                {
                    return "Distance from nearest land cannot be blank";
                }
                return null;
            });
            AddPropertyValidation(() => DescriptionId, () =>
            {
                if (DescriptionId == null)
                {
                    return "Description cannot be blank";
                }
                return null;
            });
            AddPropertyValidation(() => TypeId, () =>
            {
                if (WasteDischarge != null && WasteDischarge.IsDischargeAtSea && TypeId == null)
                {
                    return "Type cannot be blank";
                }
                return null;
            });
            AddPropertyValidation(() => VoyId, () =>
            {
                if (IsVoyIdApplicable && string.IsNullOrWhiteSpace(VoyId))
                {
                    return "Voyage number cannot be blank";
                }
                return null;
            });
        }

        /// <summary>
        /// Releases the child view model, the loaded and lookup lists and the selected lookups
        /// before the base cleanup. Dirty flags on list items are cleared before the lists are
        /// emptied.
        /// </summary>
        public override void Cleanup()
        {
            if (WasteDischarge != null) { WasteDischarge.Cleanup(); WasteDischarge = null; }
            if (GarbageDescriptionList != null) { GarbageDescriptionList.Clear(); GarbageDescriptionList = null; }
            if (AreaList != null) { AreaList.ForEach(x => x.ClearIsDirty()); AreaList.Clear(); AreaList = null; }
            if (TypeList != null) { TypeList.ForEach(x => x.ClearIsDirty()); TypeList.Clear(); TypeList = null; }
            if (DescriptionList != null) { DescriptionList.ForEach(x => x.ClearIsDirty()); DescriptionList.Clear(); DescriptionList = null; }
            if (AreaId != null) { AreaId.Cleanup(); AreaId = null; }
            if (TypeId != null) { TypeId.Cleanup(); TypeId = null; }
            if (DescriptionId != null) { DescriptionId.Cleanup(); DescriptionId = null; }
            
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Backs the child waste discharge view model. `InitialisedWasteDischarge` writes a newly
        /// created detail here when the record has none.
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get { return Entity != null ? Entity.WasteDischargeDetail : default(WasteDischargeDetail); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WasteDischargeDetail);
                }
            }
        }

        public string VoyId
        {
            get { return Entity != null ? Entity.VoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyId);
                }
            }
        }

        /// <summary>
        /// Set from the chosen description in `SetRegionDetails`. `GetCategoryList` reads it to
        /// reselect a stored category and to recognise at-sea records that have no `EgdId`.
        /// </summary>
        public string CategoryId
        {
            get { return Entity != null ? Entity.CategoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CategoryId);
                }
            }
        }
    }
}
