/*
 * Wraps a GarbageDischargeDetail for editing. EgdId, EntId, CategoryDescription and BerthName
 * write through to Entity and call AddConditionalIsDirty on a real change. The lookup lists,
 * selections and flags live only in wrapper fields, assigned through Set. AreaId and TypeId run
 * OnAreaIdChanged and OnTypeIdChanged only when Set returns true, so choosing the same item again
 * does not rebuild the dependent lists. Every constructor ends in OnInitialised, after the entity
 * and, on the copy path, _isCopy are in place.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GarbageDischargeDetailViewModel
    {
        #region Constructor
        /// <summary>
        /// Defaults isStartMarkingDirty to true for a new blank record.
        /// </summary>
        public GarbageDischargeDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new garbage discharge with a new waste discharge parent.
        /// </summary>
        public GarbageDischargeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GarbageDischargeDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so the new entity is already attached when
            // initialisation starts.
            OnInitialised();
        }

        /// <summary>
        /// An existing record that is neither a copy nor new: passes isCopy false and isNew false
        /// to the main constructor.
        /// </summary>
        public GarbageDischargeDetailViewModel(GarbageDischargeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : this(false, entity, context, isStartMarkingDirty, false)
        {
        }

        /// <summary>
        /// A copied entry keeps its stored selections but is saved as a new record.
        /// </summary>
        public GarbageDischargeDetailViewModel(bool isCopy, GarbageDischargeDetail entity, INavigationContext context, bool isStartMarkingDirty, bool isNew)
            : base(entity, context, isNew, isStartMarkingDirty, true)
        {
            // Assigned before OnInitialised, so anything that reads _isCopy during initialisation
            // sees the right value. isNew fills the same base argument that the blank-record
            // constructor sets to true.
            _isCopy = isCopy;
            OnInitialised();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Kept in a wrapper field, so assigning it neither writes to Entity nor calls
        /// AddConditionalIsDirty.
        /// </summary>
        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set { Set(() => WasteDischarge, ref _wasteDischarge, value); }
        }

        public List<GarbageDescriptionDetail> GarbageDescriptionList
        {
            get { return _garbageDescriptionList; }
            set { Set(() => GarbageDescriptionList, ref _garbageDescriptionList, value); }
        }

        /// <summary>
        /// A separate reference from GarbageDescriptionList, so setting one does not touch the
        /// other.
        /// </summary>
        public List<GarbageDescriptionDetail> GarbageDescriptionFilteredList
        {
            get { return _garbageDescriptionFilteredList; }
            set { Set(() => GarbageDescriptionFilteredList, ref _garbageDescriptionFilteredList, value); }
        }

        public List<CategoriesDetail> CategoryList
        {
            get { return _categoryList; }
            set { Set(() => CategoryList, ref _categoryList, value); }
        }

        /// <summary>
        /// Lists are replaced as whole references. Adding or removing items inside a list raises
        /// nothing from this property.
        /// </summary>
        public List<LookupViewModel> AreaList
        {
            get { return _areaList; }
            set { Set(() => AreaList, ref _areaList, value); }
        }

        public List<LookupViewModel> TypeList
        {
            get { return _typeList; }
            set { Set(() => TypeList, ref _typeList, value); }
        }

        public List<LookupViewModel> DescriptionList
        {
            get { return _descriptionList; }
            set { Set(() => DescriptionList, ref _descriptionList, value); }
        }

        /// <summary>
        /// Choosing an area rebuilds the type list for it.
        /// </summary>
        public LookupViewModel AreaId
        {
            get { return _areaId; }
            set
            {
                // Set's return value decides whether the type list is rebuilt, so assigning the
                // same LookupViewModel again skips OnAreaIdChanged.
                if (Set(() => AreaId, ref _areaId, value))
                {
                    OnAreaIdChanged();
                }
            }
        }

        /// <summary>
        /// Choosing a type rebuilds the category list for the area and type.
        /// </summary>
        public LookupViewModel TypeId
        {
            get { return _typeId; }
            set
            {
                // The category list is rebuilt only when Set returns true, so choosing the same
                // type twice does nothing more.
                if (Set(() => TypeId, ref _typeId, value))
                {
                    OnTypeIdChanged();
                }
            }
        }

        /// <summary>
        /// Has no follow-up hook: choosing a description only stores it and notifies through Set.
        /// </summary>
        public LookupViewModel DescriptionId
        {
            get { return _descriptionId; }
            set { Set(() => DescriptionId, ref _descriptionId, value); }
        }

        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> DischargeTypes
        {
            get { return _dischargeTypes; }
            set { Set(() => DischargeTypes, ref _dischargeTypes, value); }
        }

        /// <summary>
        /// A plain string kept apart from the DischargeTypes lookup list. Nothing here checks that
        /// it matches an entry.
        /// </summary>
        public string SelectedDischargeType
        {
            get { return _selectedDischargeType; }
            set { Set(() => SelectedDischargeType, ref _selectedDischargeType, value); }
        }

        /// <summary>
        /// These flags are wrapper-only state. Setting them changes no entity field and does not
        /// call AddConditionalIsDirty.
        /// </summary>
        public bool IsDischargeTypeEnable
        {
            get { return _isDischargeTypeEnable; }
            set { Set(() => IsDischargeTypeEnable, ref _isDischargeTypeEnable, value); }
        }

        public bool IsDistanceNotValid
        {
            get { return _isDistanceNotValid; }
            set { Set(() => IsDistanceNotValid, ref _isDistanceNotValid, value); }
        }

        public bool IgnoreDistanceFilter
        {
            get { return _ignoreDistanceFilter; }
            set { Set(() => IgnoreDistanceFilter, ref _ignoreDistanceFilter, value); }
        }

        public bool IsVoyIdApplicable
        {
            get { return _isVoyIdApplicable; }
            set { Set(() => IsVoyIdApplicable, ref _isVoyIdApplicable, value); }
        }

        public bool IsOldRecord
        {
            get { return _isOldRecord; }
            set { Set(() => IsOldRecord, ref _isOldRecord, value); }
        }

        public string EgdId
        {
            // default(string) is null, so these properties read null while no entity is attached.
            get { return Entity != null ? Entity.EgdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EgdId, value))
                    {
                        Entity.EgdId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so a binding that pushed the same text
                    // still re-reads it.
                    RaisePropertyChanged(() => this.EgdId);
                }
            }
        }

        public string EntId
        {
            get { return Entity != null ? Entity.EntId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntId, value))
                    {
                        Entity.EntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EntId);
                }
            }
        }

        public string CategoryDescription
        {
            get { return Entity != null ? Entity.CategoryDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    // String equality here is case-sensitive, so setting "ab" over "AB" stores it
                    // and marks the change.
                    if (!object.Equals(Entity.CategoryDescription, value))
                    {
                        Entity.CategoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CategoryDescription);
                }
            }
        }

        /// <summary>
        /// Stored as given: setting null over a stored name writes null and calls
        /// AddConditionalIsDirty.
        /// </summary>
        public string BerthName
        {
            get { return Entity != null ? Entity.BerthName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthName, value))
                    {
                        Entity.BerthName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BerthName);
                }
            }
        }
        #endregion
    }
}
