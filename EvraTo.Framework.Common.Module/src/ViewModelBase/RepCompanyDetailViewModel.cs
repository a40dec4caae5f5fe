/*
 * Wraps a replication company detail entity for binding, and can also act as a tree node whose
 * Items holds child view models of the same type. Each string property reads and writes straight
 * through to the wrapped entity. A write calls AddConditionalIsDirty only when the value actually
 * changes, and raises a change notification on every write while an entity is present. Items and
 * IsMainNode live on the view model itself rather than on the entity.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RepCompanyDetailViewModel : BaseEntityWrapper<RepCompanyDetail>
    {
        /// <summary>
        /// Child nodes; null unless set by the items constructor or the setter, and released in
        /// Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<RepCompanyDetailViewModel> _items = null;
        private bool _isMainNode = false;

        public string CompanyId
        {
            get { return Entity?.CompanyId; }
            set
            {
                // With no entity the write is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // Static Equals handles null on either side and compares strings by value, so
                    // writing "X" over "X" skips AddConditionalIsDirty but still notifies below.
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public string Address
        {
            get { return Entity?.Address; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Address);
                }
            }
        }

        public string Country
        {
            get { return Entity?.Country; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Country);
                }
            }
        }

        /// <summary>
        /// Tears down the child collection before the base cleanup; clearing Items goes through its
        /// setter, so a change notification is raised for it as well.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            base.Cleanup();
        }

        public SpecialisedObservableCollection<RepCompanyDetailViewModel> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Plain field flag, not stored on the entity and not passed to AddConditionalIsDirty,
        /// unlike the entity-backed properties.
        /// </summary>
        public bool IsMainNode
        {
            get { return _isMainNode; }
            set
            {
                _isMainNode = value;
                RaisePropertyChanged(() => IsMainNode);
            }
        }

        #region Constructors

        public RepCompanyDetailViewModel(RepCompanyDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Existing entity: passes false as the third base argument, where the context-only
        /// constructors pass true along with a fresh entity.
        /// </summary>
        public RepCompanyDetailViewModel(RepCompanyDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a node with children: the given view models are wrapped in a new collection bound
        /// to the same context.
        /// </summary>
        public RepCompanyDetailViewModel(RepCompanyDetail entity, INavigationContext context, IEnumerable<RepCompanyDetailViewModel> items)
            : this(entity, context, true)
        {
            Items = new SpecialisedObservableCollection<RepCompanyDetailViewModel>(context, items);
        }

        public RepCompanyDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a new empty RepCompanyDetail, so the property accessors have an entity to read
        /// and write.
        /// </summary>
        public RepCompanyDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RepCompanyDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base; while Entity is unset, reads return null and writes are
        /// ignored by the null checks.
        /// </summary>
        public RepCompanyDetailViewModel()
        {
        }

        #endregion
    }
}
