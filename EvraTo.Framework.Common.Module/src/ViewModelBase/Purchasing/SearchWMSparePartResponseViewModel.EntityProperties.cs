/*
 * Wraps a SearchWMSparePartResponse entity as a bindable view model. Each string property reads
 * through to the entity. On write, it copies the value into the entity, calls
 * AddConditionalIsDirty when the value differs, and raises a change notification. Remark also
 * calls RaiseRequestedQuantityChanged after a real change. The IsSelected and
 * IsAddToPurchaseBasket flags are held on the view model, not on the entity. The entity-taking and
 * context-only constructors forward to the base wrapper with validation on property change, then
 * run CreateValidations through OnInitialised.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class SearchWMSparePartResponseViewModel : BaseEntityWrapper<SearchWMSparePartResponse>
    {

        #region Events
        #endregion

        #region properties
        /// <summary>
        /// Every entity-backed property below follows one pattern. The getter yields null when
        /// Entity is null, and the setter drops the value in that case without raising any
        /// notification. With an entity present, the dirty mark is added only when Equals reports a
        /// difference: writing "A" over "A" skips AddConditionalIsDirty, but RaisePropertyChanged
        /// still fires.
        /// </summary>
        public string LocationId
        {
            get { return Entity?.LocationId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so bindings are refreshed
                    // on every write to a live entity.
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        public string LocationDesc
        {
            get { return Entity?.LocationDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationDesc, value))
                    {
                        Entity.LocationDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationDesc);
                }
            }
        }
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string PartId
        {
            get { return Entity?.PartId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }
        public string PartName
        {
            get { return Entity?.PartName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string MakersRefNo
        {
            get { return Entity?.MakersRefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakersRefNo, value))
                    {
                        Entity.MakersRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakersRefNo);
                }
            }
        }
        public string Unit
        {
            get { return Entity?.Unit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Unit, value))
                    {
                        Entity.Unit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Unit);
                }
            }
        }
        public string Remark
        {
            get { return Entity?.Remark; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                        // This runs after the entity already holds the new remark and the dirty
                        // mark has been added, so anything reacting to
                        // RaiseRequestedQuantityChanged sees the new value. It fires only on an
                        // actual change, unlike the RaisePropertyChanged below.
                        OnRemarkChanged();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        #endregion properties

        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty by default.
        /// </summary>
        public SearchWMSparePartResponseViewModel(SearchWMSparePartResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity is passed to the base with false as the third argument, whereas the
        /// overload that creates a new entity passes true; both turn on validation on property
        /// change.
        /// </summary>
        public SearchWMSparePartResponseViewModel(SearchWMSparePartResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // This runs after the base constructor, so validations are created once the entity is
            // already in place.
            OnInitialised();
        }

        public SearchWMSparePartResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh SearchWMSparePartResponse to wrap, so the property setters have an
        /// entity to write into instead of ignoring writes.
        /// </summary>
        public SearchWMSparePartResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchWMSparePartResponse(), context, true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This passes no entity or context and skips OnInitialised, so CreateValidations is not
        /// run from here. Whether Entity is set then depends on the base class's parameterless
        /// constructor.
        /// </summary>
        public SearchWMSparePartResponseViewModel()
        {
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Routes a requested-quantity change to the same RaiseRequestedQuantityChanged
        /// notification that Remark uses.
        /// </summary>
        private void OnRequestedOrderQtyChanged()
        {
            RaiseRequestedQuantityChanged();
        }

        private void OnRemarkChanged()
        {
            RaiseRequestedQuantityChanged();
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only when the stored value actually changed, so
                // OnIsSelectedChanged runs once per real toggle and not when the same value is
                // assigned again.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }
        public bool IsAddToPurchaseBasket
        {
            get { return _isAddToPurchaseBasket; }
            set
            {
                // This value is stored on the view model only, with no dirty mark and no follow-up
                // callback; the result of Set is not used.
                Set(() => IsAddToPurchaseBasket, ref _isAddToPurchaseBasket, value);
            }
        }

        #region Validations
        #endregion Validations
    }
}
