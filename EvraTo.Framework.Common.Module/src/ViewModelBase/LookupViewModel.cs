/*
 * Wraps a Lookup entity so a view can bind to its codes, descriptions, sort order and
 * accessibility, with changes written back to Entity and marked dirty. Each constructor ends by
 * computing IsLookupEnabled from the entity's IsAccessible flag and a module security key
 * permission. A caller can also supply an action, which OnIsSelectedChanged invokes with this
 * wrapper.
 */
#region Generated Code
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LookupViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>, IDragData
    {
        #region public properties
        /// <summary>
        /// Set only by the constructor that takes selectedAction. Every other constructor leaves it
        /// null.
        /// </summary>
        private Action<LookupViewModel> _selectedAction;
        private Boolean _isSelected;
        private Boolean _isLookupEnabled;

        /// <summary>
        /// Every entity-backed property follows the same pattern. With no Entity a read returns the
        /// default and a write has no effect. Dirty is marked only on a real change, while
        /// PropertyChanged fires on every set once an Entity exists.
        /// </summary>
        public string Identifier
        {
            get { return Entity != null ? Entity.Identifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Identifier); 
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description); 
                }
            }
        }

        public string LongDescription
        {
            get { return Entity != null ? Entity.LongDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LongDescription); 
                }
            }
        }

        public string LookupCode
        {
            get { return Entity != null ? Entity.LookupCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LookupCode); 
                }
            }
        }

        /// <summary>
        /// Object.Equals compares boxed decimals by value, so 1.0 and 1.00 count as equal and leave
        /// the wrapper clean.
        /// </summary>
        public decimal SortOrder
        {
            get { return Entity != null ? Entity.SortOrder : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SortOrder); 
                }
            }
        }

        /// <summary>
        /// Feeds IsLookupEnabled only during construction. Changing it afterwards does not
        /// recompute IsLookupEnabled.
        /// </summary>
        public bool IsAccessible
        {
            get { return Entity != null ? Entity.IsAccessible : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAccessible, value))
                    {
                        Entity.IsAccessible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAccessible); 
                }
            }
        }

        public string ShortCode
        {
            get { return Entity != null ? Entity.ShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShortCode); 
                }
            }
        }

        public string Hint
        {
            get { return Entity != null ? Entity.Hint : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Hint, value))
                    {
                        Entity.Hint = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hint); 
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// A lookup built from its own properties (fixed entries, design-time data).
        /// </summary>
        public LookupViewModel()
            : base(new EvraTo.DataServices.Shared.Contracts.Common.Lookup(), null, true, true, true)
        {
            OnInitialised();
        }

        public LookupViewModel(EvraTo.DataServices.Shared.Contracts.Common.Lookup entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new entity and passes true as the third base argument, unlike the constructors
        /// that take an entity.
        /// </summary>
        public LookupViewModel(INavigationContext context, Boolean isStartMarkingDirty = true)
            : base(new EvraTo.DataServices.Shared.Contracts.Common.Lookup(), context, true, isStartMarkingDirty, true)
        {
           OnInitialised();
        }

        /// <summary>
        /// The lookup is enabled when it is not accessible, or when it is accessible and permitted.
        /// With IsAccessible false, the &amp;&amp; short-circuits so GetSecurityKey is never
        /// called, and the || yields true. With IsAccessible true, the result is the key's
        /// Permission: true enables and false disables. Entity is read directly, so every
        /// constructor must supply a non-null entity.
        /// </summary>
        private void OnInitialised()
        {
            IsLookupEnabled = (true == Entity.IsAccessible && true == this.VMService.ModuleService.GetSecurityKey("Vessel", "395FA9B4-197E-4A96-812C-01A375FAADE8").Permission) || false == Entity.IsAccessible;
        }
        /// <summary>
        /// Chains to the two-argument constructor, which has already run OnInitialised, and runs it
        /// again after storing the callback. The permission is therefore looked up twice for
        /// accessible entries.
        /// </summary>
        public LookupViewModel(EvraTo.DataServices.Shared.Contracts.Common.Lookup entity, INavigationContext context, Action<LookupViewModel> selectedAction)
            : this(entity, context)
        {
            _selectedAction = selectedAction;
            OnInitialised();
        }

        /// <summary>
        /// Does nothing when no callback was supplied.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (null != _selectedAction)
            {
                _selectedAction(this);
            }
        }

        #endregion

        /// <summary>
        /// Stored on this wrapper rather than in Entity, so setting it never marks the wrapper
        /// dirty.
        /// </summary>
        public Boolean IsLookupEnabled
        {
            get { return _isLookupEnabled; }
            set
            {
                _isLookupEnabled = value;
                RaisePropertyChanged(() => IsLookupEnabled);
            }
        }

        /// <summary>
        /// Works like the two-argument constructor but passes the caller's isStartMarkingDirty to
        /// the base in place of true.
        /// </summary>
        public LookupViewModel(EvraTo.DataServices.Shared.Contracts.Common.Lookup entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
           OnInitialised();
        }
    }
}

#endregion
