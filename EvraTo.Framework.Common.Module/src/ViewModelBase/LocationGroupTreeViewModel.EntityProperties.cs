/*
 * Exposes one location tree node's entity fields for binding and adds view-only tree state:
 * whether it is expanded, its child nodes and three node-kind flags. The entity-backed properties
 * read from Entity and write through to it: with no Entity, reads return null and writes are
 * dropped, a changed value marks the wrapper dirty, and notification is raised on every set. The
 * view-only properties keep their values in fields of this class and notify through Set. Every
 * constructor that takes a context hands an entity to the base and then calls OnInitialised, so it
 * runs with Entity already in place.
 */
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.Navigation;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// One node of the location tree: a top-level group, a subgroup or a location. Which kind it is
    /// gets decided once by SetLocationType.
    /// </summary>
    public partial class LocationGroupTreeViewModel : BaseEntityWrapper<LocationGroupTree>
    {
        #region *** Entity Properties ***

        public string PigId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PigId;
            }
            set
            {
                if (Entity != null)
                {
                    // String != compares text by value, so writing the same id again leaves the
                    // wrapper clean, while an empty string written over null counts as a change
                    // and marks it dirty.
                    if (Entity.PigId != value)
                    {
                        Entity.PigId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PigId);
                }
            }
        }

        public string GroupDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.GroupDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.GroupDescription != value)
                    {
                        Entity.GroupDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GroupDescription);
                }
            }
        }

        public string PigParentId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PigParentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.PigParentId != value)
                    {
                        Entity.PigParentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PigParentId);
                }
            }
        }

        public string PltId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PltId;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.PltId != value)
                    {
                        Entity.PltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PltId);
                }
            }
        }

        public string LocationName
        {
            get
            {
                return Entity == null ? default(string) : Entity.LocationName;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.LocationName != value)
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationName);
                }
            }
        }

        #endregion
        #region *** View Model Properties ***

        /// <summary>
        /// Kept in a field rather than in Entity, so expanding or collapsing a node never calls
        /// AddConditionalIsDirty and is not carried in the entity.
        /// </summary>
        public bool IsExpanded
        {
            set => Set(() => IsExpanded, ref _isExpanded, value);
            get => _isExpanded;
        }

        /// <summary>
        /// Setting this replaces the whole collection and notifies once; adding or removing items
        /// in the current collection does not pass through this setter.
        /// </summary>
        public SpecialisedObservableCollection<LocationGroupTreeViewModel> ChildLocationGroup
        {
            set => Set(() => ChildLocationGroup, ref _childLocationGroup, value);
            get => _childLocationGroup;
        }
        /// <summary>
        /// IsLocation, IsLocationGroup and IsTopLevelLocationGroup are separate fields, and none of
        /// these setters clears the other two when one of them is set.
        /// </summary>
        public bool IsLocation
        {
            set => Set(() => IsLocation, ref _isLocation, value);
            get => _isLocation;
        }
        public bool IsLocationGroup
        {
            set => Set(() => IsLocationGroup, ref _isLocationGroup, value);
            get => _isLocationGroup;
        }
        public bool IsTopLevelLocationGroup
        {
            set => Set(() => IsTopLevelLocationGroup, ref _isTopLevelLocationGroup, value);
            get => _isTopLevelLocationGroup;
        }

        #endregion

        #region *** Constructors ***

        /// <summary>
        /// Defaults isStartMarkingDirty to true and forwards to the three-argument constructor.
        /// </summary>
        public LocationGroupTreeViewModel(LocationGroupTree entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity, where the created-entity
        /// constructor passes true; both pass true as the fifth. OnInitialised runs only after the
        /// base constructor has returned.
        /// </summary>
        public LocationGroupTreeViewModel(LocationGroupTree entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public LocationGroupTreeViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new empty LocationGroupTree, so the entity setters have an Entity to write to
        /// from the start.
        /// </summary>
        public LocationGroupTreeViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LocationGroupTree(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion
        #region *** On Events ***

        #endregion


        /// <summary>
        /// Builds no children and sets no node-type flags.
        /// </summary>
        public LocationGroupTreeViewModel()
        {
        }


    }
}
