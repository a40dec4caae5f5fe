/*
 * Presents one component search result as an editable, bindable row. Entity fields pass through
 * the setters in the first region, which update the wrapped SearchComponentsResponse and mark the
 * row dirty. Screen-only state is written through Set into the view model's own fields rather than
 * onto the entity: icon flags, messages, HDM details, hierarchy and alternative numbers. Every
 * constructor that supplies or creates an entity ends in one of two constructors that call
 * OnInitialised, and the overloads taking an Action store it only after that. Real changes to
 * ComponentId, ComponentName and ComponentCode also run private hooks, and the name hook forwards
 * to a virtual method that a derived row can override.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModel.PMSComponent;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one search row for display and editing. Writes go straight through to the wrapped
    /// SearchComponentsResponse. The icon flags and LandingFormMessage are worked out once, in
    /// OnInitialised, from the landing fields as they were at construction.
    /// </summary>
    public partial class SearchComponentsResponseViewModel : BaseEntityWrapper<SearchComponentsResponse>
    {
        #region NormalProperty
        /// <summary>
        /// Every property in this region follows the same setter rule. With no Entity the write is
        /// dropped and nothing is raised. An equal value neither marks the row dirty nor fires
        /// change hooks, but PropertyChanged is still raised. The entity is updated before the
        /// hooks run, so they read the new value.
        /// </summary>
        public String ComponentId
        {
            // The null-conditional read gives null with no entity, the same as an entity whose id
            // was never filled in, so this getter cannot tell the two cases apart.
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares strings by value. Setting "A1" over "A1" is no
                    // change, but setting "" over null is one and marks the row dirty.
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    // This is raised after OnComponentIdChanged, so a PropertyChanged listener
                    // already sees anything the hook altered.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public String ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        // This goes through the private OnComponentNameChanged, which only calls
                        // the virtual AfterComponentNameChanged. Overriding that virtual method is
                        // how a derived row reacts to a name edit.
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public String ComponentCode
        {
            get { return Entity?.ComponentCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                        // The setter itself does not write IsComponentCodeUpdated or
                        // OldComponentCode. Those keep their values unless OnComponentCodeChanged
                        // or another caller sets them.
                        OnComponentCodeChanged();
                    }
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }
        /// <summary>
        /// From Position onwards, no setter in this region calls a change hook. A real change only
        /// writes the entity, marks the row dirty and notifies.
        /// </summary>
        public String Position
        {
            get { return Entity?.Position; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        public String ComponentClassCode
        {
            get { return Entity?.ComponentClassCode; }
            set
            {
                if (Entity != null)
                {
                    // The value is stored exactly as given, with no trimming or case folding. "
                    // ABC" and "ABC" count as different, so swapping one for the other marks the
                    // row dirty.
                    if (!Object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }
        public String ComponentType
        {
            get { return Entity?.ComponentType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }
        public String Maker
        {
            get { return Entity?.Maker; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        public String SystemAreaId
        {
            get { return Entity?.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so a missing Entity reads as 0 rather than null.
        /// </summary>
        public Int32 TotalRecords
        {
            get { return Entity != null ? Entity.TotalRecords : 0; }
            set
            {
                if (Entity != null)
                {
                    // Both Int32 values are boxed and compared by value, so setting 25 when
                    // TotalRecords is already 25 leaves the dirty state untouched.
                    if (!Object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        /// <summary>
        /// Changing the parent id only writes this field. ComponentHierarchy is not rebuilt or
        /// cleared by this setter.
        /// </summary>
        public String ParentComponentId
        {
            get { return Entity?.ParentComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }
        public String Designer
        {
            get { return Entity?.Designer; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }
        public String SerialNumber
        {
            get { return Entity?.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        /// <summary>
        /// This setter writes only the single value on the entity. It does not update
        /// AlternativeNumberDetail or IsvisibleAlternativeNumber.
        /// </summary>
        public String AlternativeNumber
        {
            get { return Entity?.AlternativeNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }
        public String AlternateName
        {
            get { return Entity?.AlternateName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateName);
                }
            }

        }
        /// <summary>
        /// Maker and MakerId are separate fields and neither setter updates the other. A caller
        /// changing the maker has to set both if they should stay matched.
        /// </summary>
        public String MakerId
        {
            get { return Entity?.MakerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }
        public String LfdId
        {
            get { return Entity?.LfdId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LfdId);
                }
            }
        }
        /// <summary>
        /// LandingFormNumber, LandingPortName and LandingCountryName are the landing fields the
        /// icon flags and LandingFormMessage were derived from at construction.
        /// </summary>
        public String LandingFormNumber
        {
            get { return Entity?.LandingFormNumber; }
            set
            {
                if (Entity != null)
                {
                    // A later write here leaves ShowLandedIcon, ShowBasketIcon, ShowLandingIcon
                    // and LandingFormMessage unchanged, because no setter in this region
                    // recomputes them.
                    if (!Object.Equals(Entity.LandingFormNumber, value))
                    {
                        Entity.LandingFormNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormNumber);
                }
            }
        }
        public String LandingPortName
        {
            get { return Entity?.LandingPortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LandingPortName, value))
                    {
                        Entity.LandingPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingPortName);
                }
            }
        }
        public String LandingCountryName
        {
            get { return Entity?.LandingCountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LandingCountryName, value))
                    {
                        Entity.LandingCountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingCountryName);
                }
            }
        }
        /// <summary>
        /// Writing a new link id leaves HdmComponentDetails and ComponentHierarchy as they are.
        /// This setter only touches the entity field.
        /// </summary>
        public String LinkedHDMComponentId
        {
            get { return Entity?.LinkedHDMComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LinkedHDMComponentId, value))
                    {
                        Entity.LinkedHDMComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedHDMComponentId);
                }
            }
        }

        public String EquipmentCategoryName
        {
            get { return Entity?.EquipmentCategoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EquipmentCategoryName, value))
                    {
                        Entity.EquipmentCategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentCategoryName);
                }
            }
        }

        public String MlaIdConditionSource
        {
            get { return Entity?.MlaIdConditionSource; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MlaIdConditionSource, value))
                    {
                        Entity.MlaIdConditionSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdConditionSource);
                }
            }
        }
        /// <summary>
        /// This is stored and compared separately from MlaIdConditionSource above, and neither
        /// setter updates the other.
        /// </summary>
        public string ConditionSourceId
        {
            get { return Entity?.ConditionSourceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ConditionSourceId, value))
                    {
                        Entity.ConditionSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionSourceId);
                }
            }
        }
        public string PwcId
        {
            get { return Entity?.PwcId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PwcId, value))
                    {
                        Entity.PwcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwcId);
                }
            }
        }
        /// <summary>
        /// ConditionName lives on the entity, while LatestConditionName is a view-model field. This
        /// setter does not update LatestConditionName.
        /// </summary>
        public string ConditionName
        {
            get { return Entity?.ConditionName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ConditionName, value))
                    {
                        Entity.ConditionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionName);
                }
            }
        }
        public string AlternativePartType
        {
            get { return Entity?.AlternativePartType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternativePartType, value))
                    {
                        Entity.AlternativePartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativePartType);
                }
            }
        }
        public string AlternativePartNumberDescription
        {
            get { return Entity?.AlternativePartNumberDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternativePartNumberDescription, value))
                    {
                        Entity.AlternativePartNumberDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativePartNumberDescription);
                }
            }
        }

        #endregion NormalProperty
        #region ExtendedProperty
        /// <summary>
        /// The collection is held in the view model's own field, not on the entity. Replacing it
        /// neither calls AddConditionalIsDirty nor changes what the entity holds.
        /// </summary>
        public SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel> AlternativeNumberDetail
        {
            get { return _alternativeNumberDetail; }
            set { Set(() => AlternativeNumberDetail, ref _alternativeNumberDetail, value); }
        }

        #endregion
        #region UI Properties
        /// <summary>
        /// The lowercase v is part of the property name, so a binding path must spell it
        /// IsvisibleAlternativeNumber exactly to find it.
        /// </summary>
        public bool IsvisibleAlternativeNumber
        {
            get { return _isVisibleAlternativeNumber; }
            set { Set(() => IsvisibleAlternativeNumber, ref _isVisibleAlternativeNumber, value); }
        }
        /// <summary>
        /// ShowLandedIcon, ShowBasketIcon and ShowLandingIcon are independent booleans, and nothing
        /// in these setters keeps them exclusive. If only one icon should show, whoever sets one
        /// must also clear the others.
        /// </summary>
        public bool ShowLandedIcon
        {
            get { return _showLandedIcon; }
            set { Set(() => ShowLandedIcon, ref _showLandedIcon, value); }
        }
        public bool ShowBasketIcon
        {
            get { return _showBasketIcon; }
            set { Set(() => ShowBasketIcon, ref _showBasketIcon, value); }
        }
        public bool ShowLandingIcon
        {
            get { return _showLandingIcon; }
            set { Set(() => ShowLandingIcon, ref _showLandingIcon, value); }
        }
        public string LandingFormMessage
        {
            get { return _landingFormMessage; }
            set { Set(() => LandingFormMessage, ref _landingFormMessage, value); }
        }

        /// <summary>
        /// Plain auto-property with no change notification. It must be set before
        /// ViewHDMComponentDetailsCommand runs, or both HDM loads do nothing.
        /// </summary>
        public string VesselId { get; set; }
        /// <summary>
        /// This is held only in the view model, so assigning it writes nothing to the wrapped
        /// entity and does not mark the row dirty.
        /// </summary>
        public HDMComponentDetails HdmComponentDetails
        {
            get { return _hdmComponentDetails; }
            set { Set(() => HdmComponentDetails, ref _hdmComponentDetails, value); }
        }
        /// <summary>
        /// A plain List raises no collection change notices. A bound view sees added or removed
        /// items only when a whole new list is assigned here.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }
        public string LatestConditionName
        {
            get { return _latestConditionName; }
            set { Set(() => LatestConditionName, ref _latestConditionName, value); }
        }
        /// <summary>
        /// The ComponentCode setter above never sets this flag, so editing the code leaves it as it
        /// was unless a hook or another caller changes it.
        /// </summary>
        public bool IsComponentCodeUpdated
        {
            get { return _isComponentCodeUpdated; }
            set { Set(() => IsComponentCodeUpdated, ref _isComponentCodeUpdated, value); }
        }
        /// <summary>
        /// This is likewise not written by the ComponentCode setter. It holds whatever code was
        /// last assigned to it, not a running copy of ComponentCode.
        /// </summary>
        public string OldComponentCode
        {
            get { return _oldComponentCode; }
            set { Set(() => OldComponentCode, ref _oldComponentCode, value); }
        }

        #region commands
        #endregion

        #endregion
        #region Constructors

        /// <summary>
        /// This overload chains to the three-argument overload with isStartMarkingDirty set to
        /// true, and OnInitialised runs there exactly once.
        /// </summary>
        public SearchComponentsResponseViewModel(SearchComponentsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity. OnInitialised must run after the base constructor because it
        /// reads the entity through the properties.
        /// </summary>
        public SearchComponentsResponseViewModel(SearchComponentsResponse entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The base here gets false as its third argument, against true in the fresh-entity
            // overload below, and OnInitialised then reads the entity the base has just stored.
            OnInitialised();
        }

        /// <summary>
        /// This overload chains to the overload that creates a new SearchComponentsResponse, with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public SearchComponentsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a fresh, empty SearchComponentsResponse. Every flag computed in
        /// OnInitialised therefore comes out false, and the message stays null unless landing
        /// fields are present.
        /// </summary>
        public SearchComponentsResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new SearchComponentsResponse(), context, true, isStartMarkingDirty, true)
        {
            // This runs against the newly created entity, whose fields hold whatever the
            // SearchComponentsResponse constructor leaves in them.
            OnInitialised();
        }


        /// <summary>
        /// _changesAction is assigned only after the chained constructor, including OnInitialised,
        /// has finished.
        /// </summary>
        public SearchComponentsResponseViewModel(SearchComponentsResponse entity, INavigationContext context, Action changesAction, Boolean isStarmarkDirty)
            : this(entity, context, isStarmarkDirty)
        {
            // _changesAction is still null until this line. Any change hook fired while
            // OnInitialised ran would find no action to call.
            _changesAction = changesAction;
        }

        public SearchComponentsResponseViewModel(INavigationContext context, Action changesAction, Boolean isStartMarkDirty)
            : this(context, isStartMarkDirty)
        {
            // The order matches the overload above: the fresh entity is created and initialised
            // first, and the action is stored last.
            _changesAction = changesAction;
        }

        /// <summary>
        /// This call goes to (context, changesAction, true), then (context, true), then the base
        /// with a new entity. OnInitialised runs once along that chain, and the action is stored on
        /// the way back.
        /// </summary>
        public SearchComponentsResponseViewModel(INavigationContext context, Action changesAction)
            : this(context, changesAction, true)
        {
        }

        /// <summary>
        /// Runs no OnInitialised. The icon flags stay false, LandingFormMessage stays null and no
        /// ComponentCode baseline is captured.
        /// </summary>
        public SearchComponentsResponseViewModel()
        {
        }

        #endregion
        #region methods

        /// <summary>
        /// This is a private forwarder, and the virtual hook is empty in this class. Without an
        /// override, a name change only writes the entity, marks the row dirty and notifies.
        /// </summary>
        private void OnComponentNameChanged()
        {
            AfterComponentNameChanged();
        }

        private void ViewHDMComponentDetails()
        {
            // Starts the load without awaiting it, so the command returns at once.
            _ = GetHDMComponentDetailsAsync();
        }

        /// <summary>
        /// Hook for derived rows. It runs after _changesAction on every real ComponentId change.
        /// </summary>
        public virtual void AfterComponentIdChanged() { }
        /// <summary>
        /// Hook for derived rows, called on every real ComponentName change.
        /// </summary>
        public virtual void AfterComponentNameChanged() { }

        #endregion
    }
}
