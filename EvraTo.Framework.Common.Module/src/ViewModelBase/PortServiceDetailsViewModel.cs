/*
 * Wraps a PortServiceDetails entity for data binding and exposes a tree of child wrappers. Five
 * string properties read through to the entity and write back to it, marking the wrapper dirty on
 * a real change and raising change notification. AddChildServices builds the child wrappers from
 * plain entities and shares this wrapper's navigation context with them. Cleanup walks that tree
 * depth-first before base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Contracts.Custom.PortPlanning;
    using EvraTo.Framework.Common.ViewModel;

    public partial class PortServiceDetailsViewModel : BaseEntityWrapper<PortServiceDetails>
    {
        #region Public Properties

        /// <summary>
        /// All five properties follow the same pattern. With no entity, the getter yields null and
        /// the setter does nothing. Static Equals handles null on either side and compares strings
        /// ordinally. Only a differing value marks the wrapper dirty, but notification is raised on
        /// every set while an entity exists. For example, writing "A" over "A" notifies listeners
        /// without marking the wrapper dirty.
        /// </summary>
        public string PortId
        {
            get
            {
                return this.Entity != null ? this.Entity.PortId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PortId, value))
                    {
                        this.Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string ServiceName
        {
            get
            {
                return this.Entity != null ? this.Entity.ServiceName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ServiceName, value))
                    {
                        this.Entity.ServiceName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceName);
                }
            }
        }

        public string PstId
        {
            get
            {
                return this.Entity != null ? this.Entity.PstId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PstId, value))
                    {
                        this.Entity.PstId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PstId);
                }
            }
        }

        /// <summary>
        /// The parent identifiers are stored as given; nothing here keeps them in step with the
        /// wrapper whose ChildServices holds this one.
        /// </summary>
        public string ParentPstId
        {
            get
            {
                return this.Entity != null ? this.Entity.ParentPstId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ParentPstId, value))
                    {
                        this.Entity.ParentPstId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentPstId);
                }
            }
        }

        public string ParentServiceName
        {
            get
            {
                return this.Entity != null ? this.Entity.ParentServiceName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ParentServiceName, value))
                    {
                        this.Entity.ParentServiceName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentServiceName);
                }
            }
        }
        /// <summary>
        /// Backing field for ChildServices. It stays null until children are added or assigned, and
        /// Cleanup resets it to null.
        /// </summary>
        private SpecialisedObservableCollection<PortServiceDetailsViewModel> _childServices;

        #endregion

        #region Public Methods

        /// <summary>
        /// A null or empty list leaves any current children in place; a non-empty list replaces
        /// them completely.
        /// </summary>
        public void AddChildServices(List<PortServiceDetails> childServices)
        {
            // Any() makes an empty list behave like null. Passing an empty list therefore keeps
            // existing children instead of clearing them.
            if (childServices != null && childServices.Any())
            {
                // Each child becomes its own wrapper sharing this navigation context, so children
                // can hold children of their own. The replaced collection is not cleaned up here.
                ChildServices =
                    new SpecialisedObservableCollection<PortServiceDetailsViewModel>(this.NavigationContext,
                        childServices.Select(
                            child => new PortServiceDetailsViewModel(child, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Cleanup cascades: the child collection is cleaned up before this wrapper's base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            // The null check lets Cleanup run on a wrapper that never had children, or run a
            // second time, without failing.
            if (_childServices != null)
            {
                _childServices.Cleanup();
                // Assigning the field rather than the property avoids raising change notification
                // while the wrapper is being torn down.
                _childServices = null;
            }

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// The setter neither compares nor cleans up the previous collection. It raises
        /// notification on every assignment, including null.
        /// </summary>
        public SpecialisedObservableCollection<PortServiceDetailsViewModel> ChildServices
        {
            get { return _childServices; }
            set
            {
                _childServices = value;
                RaisePropertyChanged(() => ChildServices);
            }
        }

        /// <summary>
        /// The context given here is reused for every child wrapper that AddChildServices creates.
        /// </summary>
        public PortServiceDetailsViewModel(PortServiceDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
