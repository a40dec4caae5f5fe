using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Constants;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Validations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Proxy;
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
    public class LocationGroupTreeViewModel : BaseEntityWrapper<LocationGroupTree>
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

        private bool _isExpanded;

        public bool IsExpanded
        {
            set => Set(() => IsExpanded, ref _isExpanded, value);
            get => _isExpanded;
        }

        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _childLocationGroup;

        public SpecialisedObservableCollection<LocationGroupTreeViewModel> ChildLocationGroup
        {
            set => Set(() => ChildLocationGroup, ref _childLocationGroup, value);
            get => _childLocationGroup;
        }

        private bool _isLocation;
        public bool IsLocation
        {
            set => Set(() => IsLocation, ref _isLocation, value);
            get => _isLocation;
        }

        private bool _isLocationGroup;
        public bool IsLocationGroup
        {
            set => Set(() => IsLocationGroup, ref _isLocationGroup, value);
            get => _isLocationGroup;
        }

        private bool _isTopLevelLocationGroup;
        public bool IsTopLevelLocationGroup
        {
            set => Set(() => IsTopLevelLocationGroup, ref _isTopLevelLocationGroup, value);
            get => _isTopLevelLocationGroup;
        }

        #endregion

        #region *** Constructors ***

        public LocationGroupTreeViewModel(LocationGroupTree entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public LocationGroupTreeViewModel(LocationGroupTree entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public LocationGroupTreeViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public LocationGroupTreeViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LocationGroupTree(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region *** On Events ***

        private void OnInitialised()
        {
            // If SubGroups is null, ChildLocationGroup stays null rather than empty, so bindings
            // and Cleanup must allow null.
            if (Entity != null && Entity.SubGroups != null)
            {
                // This is recursive: each child constructor runs its own OnInitialised, so the
                // whole SubGroups tree is wrapped here. Children always use the two-argument
                // constructor, so they start marking dirty even when this node was built with
                // isStartMarkingDirty false.
                ChildLocationGroup = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(Entity.SubGroups.Select(x => new LocationGroupTreeViewModel(x, NavigationContext)).ToList());
            }
           
            SetLocationType();

        }

        /// <summary>
        /// The branches are exclusive, so at most one flag becomes true. With all ids blank and any
        /// other description, none is set. This method only ever sets flags and never clears them.
        /// </summary>
        void SetLocationType ()
        {
            // && binds tighter than ||, so a group whose description equals "UNMAPPED LOCATIONS"
            // exactly (case-sensitive) is top-level whatever its ids. Otherwise a top-level group
            // needs a PigId with no parent and no PltId.
            if(!string.IsNullOrWhiteSpace(PigId) && string.IsNullOrWhiteSpace(PigParentId) && string.IsNullOrWhiteSpace(PltId) || GroupDescription == "UNMAPPED LOCATIONS")
            {
                IsTopLevelLocationGroup = true;
            }
            else if (!string.IsNullOrWhiteSpace(PigParentId) && string.IsNullOrWhiteSpace(PltId))
            {
                // Example: PigParentId set and PltId blank gives a subgroup. Any non-blank PltId
                // makes the node a location, even when group ids are also present.
                IsLocationGroup = true;
            }
            else if (!string.IsNullOrWhiteSpace(PltId))
            {
                IsLocation = true;
            }
        }


        public override void Cleanup()
        {
            // Children are cleaned up before the reference is dropped and before base.Cleanup.
            // Assigning null also raises PropertyChanged for ChildLocationGroup.
            if (ChildLocationGroup != null )
            {
                ChildLocationGroup.Cleanup();
                ChildLocationGroup = null;
            }
            

            base.Cleanup();
        }

        #endregion


        /// <summary>
        /// Builds no children and sets no node-type flags.
        /// </summary>
        public LocationGroupTreeViewModel()
        {
        }


    }
}
