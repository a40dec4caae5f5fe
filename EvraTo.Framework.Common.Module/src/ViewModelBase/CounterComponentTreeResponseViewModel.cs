/*
 * Models one node of a counter component tree whose children are fetched lazily. Both constructors
 * run OnInitialised, which sets IsComponent when ComponentId has text and installs an empty child
 * collection. RefreshVesselComponents queries VesselPMSService once per node, replaces that
 * collection with wrappers around the returned components, and sets IsLoaded to false when the
 * node turns out to have no children. Cleanup tears down the child collection, and through it
 * every child wrapper, before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CounterComponentTreeResponseViewModel : BaseEntityWrapper<CounterComponentTreeResponse>
    {
        #region Fields

        /// <summary>
        /// Set before the first fetch starts and never reset here, so the service is asked at most
        /// once per node, even when that fetch is cancelled or returns nothing.
        /// </summary>
        private Boolean _isChildLoaded = false;
        /// <summary>
        /// Replaced as a whole when children arrive rather than filled in place, so views depend on
        /// the ChildCategoryComponent change notification to pick up the new list.
        /// </summary>
        private SpecialisedObservableCollection<CounterComponentTreeResponseViewModel> _childCategoryComponent;
        private Boolean _isComponent = false;
        /// <summary>
        /// Starts true so an unfetched node can be treated as having children;
        /// RefreshVesselComponents lowers it once the child list proves empty.
        /// </summary>
        private Boolean _isLoaded = true;
        /// <summary>
        /// True only while RefreshVesselComponents is running; the finally block clears it.
        /// </summary>
        private Boolean _isLoadedOndemand = false;

        private string _parentComponentId;

        #endregion

        #region Public Properties



        public String ComponentRunTimeId
        {
            get
            {
                return Entity != null ? Entity.ComponentRunTimeId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentRunTimeId, value))
                    {
                        Entity.ComponentRunTimeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentRunTimeId);
                }
            }
        }
        /// <summary>
        /// ComponentId is read by OnInitialised only at construction, so setting it later does not
        /// update IsComponent.
        /// </summary>
        public String ComponentId
        {
            get
            {
                return Entity != null ? Entity.ComponentId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public String IntervalTypeId
        {
            get
            {
                return Entity != null ? Entity.IntervalTypeId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }
        public String Name
        {
            get
            {
                return Entity != null ? Entity.Name : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        public String ParentComponentRunTimeId
        {
            get
            {
                return Entity != null ? Entity.ParentComponentRunTimeId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentComponentRunTimeId, value))
                    {
                        Entity.ParentComponentRunTimeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentRunTimeId);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// OnInitialised runs after the base constructor, so ComponentId can already be read from
        /// the supplied entity.
        /// </summary>
        public CounterComponentTreeResponseViewModel(CounterComponentTreeResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a newly constructed response instead of a fetched one; isStartMarkingDirty
        /// is passed through to the base unchanged.
        /// </summary>
        public CounterComponentTreeResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new CounterComponentTreeResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Private Methods

        private void OnInitialised()
        {
            // Initialise various child properties/collections.

            if (!String.IsNullOrWhiteSpace(ComponentId))
                IsComponent = true;

            // Note- Following 'SpecialisedObservableCollection' instance requires a call to it's 'Cleanup()' method and setting the property to null - inside the 'Cleanup()' method of current object.

            ChildCategoryComponent = new SpecialisedObservableCollection<CounterComponentTreeResponseViewModel>();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Sets IsLoaded true, fetches children on the first call only, then derives IsLoaded from
        /// the child count. A first call returning three components yields three child wrappers and
        /// leaves IsLoaded true. An empty or cancelled result keeps the empty collection from
        /// OnInitialised and sets IsLoaded false. Later calls skip the fetch and only re-check the
        /// existing collection.
        /// </summary>
        public async Task RefreshVesselComponents(SearchCounterRequest requestParameters, CancellationToken token)
        {
            // Each AddIsBusy is matched by the RemoveIsBusy in the finally block, so an exception
            // does not leave the node busy.
            AddIsBusy();
            try
            {
            IsLoaded = true;
            IsLoadedOndemand = true;

            if (!_isChildLoaded)
            {
                _isChildLoaded = true;
                // The current cancellation token is released and replaced before the service call,
                // which receives the new one.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                List<CounterComponentTreeResponse> components = null;

                try
                {
                    components =
                        await VMService.DataService.VesselPMSService.GetCounterComponentTree(requestParameters, cancelToken);
                }
                catch(OperationCanceledException)
                {

                }
                
                // Each child is built with the entity constructor, so it runs its own
                // OnInitialised and gets its own empty child collection, ready for its own
                // on-demand load.
                if (components != null && components.Any())
                    ChildCategoryComponent = new SpecialisedObservableCollection<CounterComponentTreeResponseViewModel>(NavigationContext, components.Select(component => new CounterComponentTreeResponseViewModel(component, NavigationContext)));
            }

            // The null check is needed because Cleanup sets the collection to null.
            if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
                IsLoaded = false;

            }
            finally
            {
            IsLoadedOndemand = false;

            RemoveIsBusy();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Items are cleaned up before Clear, since afterwards the collection no longer holds them;
        /// the collection is then cleaned up and released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (ChildCategoryComponent != null)
            {
                ChildCategoryComponent.CleanupItems();
                ChildCategoryComponent.Clear();
                ChildCategoryComponent.Cleanup();
                ChildCategoryComponent = null;
            }
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Unlike the entity-backed properties, these view-state properties never call
        /// AddConditionalIsDirty and raise a notification on every assignment.
        /// </summary>
        public SpecialisedObservableCollection<CounterComponentTreeResponseViewModel> ChildCategoryComponent
        {
            get { return _childCategoryComponent; }
            set
            {
                _childCategoryComponent = value;
                RaisePropertyChanged(() => ChildCategoryComponent);
            }
        }

        public Boolean IsComponent
        {
            get { return _isComponent; }
            set
            {
                _isComponent = value;
                RaisePropertyChanged(() => IsComponent);
            }
        }

        public Boolean IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(() => IsLoaded);
            }
        }

        public Boolean IsLoadedOndemand
        {
            get { return _isLoadedOndemand; }
            set
            {
                _isLoadedOndemand = value;
                RaisePropertyChanged(() => IsLoadedOndemand);
            }
        }
    }
}
