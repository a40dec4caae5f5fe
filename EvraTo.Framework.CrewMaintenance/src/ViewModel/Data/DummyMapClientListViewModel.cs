/*
 * Wraps a DummyMapClientList entity so its three fields can be bound and edited with change
 * tracking. Each setter writes through to the entity, marks the wrapper dirty only when the value
 * really changes, and raises PropertyChanged in either case. A real change to IsChecked also calls
 * the IsCheckedChanged delegate, so an owner can react, for example by recounting checked rows.
 * Every getter and setter tolerates a null Entity: getters return a default and writes are
 * ignored.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyMapClientListViewModel : BaseEntityWrapper<DummyMapClientList>
    {
        #region ACTIONS
        /// <summary>
        /// This is a public delegate field rather than an event, so assigning it replaces any
        /// earlier handler; it is invoked only from the IsChecked setter, and only when the value
        /// actually changes.
        /// </summary>
        public System.Action IsCheckedChanged;
        #endregion

        #region PROPERTIES
        public UserMenuItem UserMenuEntity
        {
            get
            {
                return Entity != null ? Entity.UserMenuEntity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.UserMenuEntity, value))
                    {
                        Entity.UserMenuEntity = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserMenuEntity);
                }
            }
        }

        public string ClientName
        {
            get
            {
                return Entity != null ? Entity.ClientName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientName);
                }
            }
        }

        public bool IsChecked
        {
            get
            {
                return Entity != null ? Entity.IsChecked : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Comparing first keeps the dirty mark and IsCheckedChanged from firing when a
                    // binding writes back the same value; PropertyChanged is still raised below.
                    if (!System.Object.Equals(Entity.IsChecked, value))
                    {
                        Entity.IsChecked = value;
                        this.AddConditionalIsDirty();
                        this.OnIsCheckedChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsChecked);
                }
            }
        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Constructors that take an entity pass false as the third base argument, while those that
        /// create a fresh DummyMapClientList pass true; both shorthand forms default
        /// isStartMarkingDirty to true.
        /// </summary>
        public DummyMapClientListViewModel(DummyMapClientList entity, INavigationContext context) : this(entity, context, true) { }

        public DummyMapClientListViewModel(DummyMapClientList entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public DummyMapClientListViewModel(INavigationContext context) : this(context, true) { }

        public DummyMapClientListViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DummyMapClientList(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Leaves Entity to the base default; if it is null, getters return null or false and
        /// setters do nothing.
        /// </summary>
        public DummyMapClientListViewModel() { }
        #endregion

        #region HELPERS
        private void OnIsCheckedChanged()
        {
            if (IsCheckedChanged != null)
            {
                IsCheckedChanged();
            }
        }
        #endregion
    }
}
