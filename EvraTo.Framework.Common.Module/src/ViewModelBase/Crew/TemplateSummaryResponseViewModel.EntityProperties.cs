/*
 * Wraps a crew TemplateSummaryResponse entity so its six fields can be bound as view-model
 * properties. Each getter reads through to Entity and falls back to the type default when no
 * entity is attached. Each setter writes only when Entity exists and the value differs, then calls
 * AddConditionalIsDirty. Two of the setters, IsAutoAssigned and IsPermanentExclude, also call a
 * private hook that forwards to an overridable Impl method. The constructors either wrap a
 * supplied entity or create a new empty one, and pass both to the base wrapper.
 */
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class TemplateSummaryResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.DataServiceContracts.Custom.Crew.TemplateSummaryResponse>
    {

        #region Configuration

        /// <summary>
        /// The getter returns null without an Entity. The setter compares with the static Equals,
        /// so setting the same text does not mark the view model dirty. The change notification is
        /// still raised whenever an Entity exists, even if nothing changed.
        /// </summary>
        public string TemplateName
        {
            get { return Entity == null ? default(string) : Entity.TemplateName; }
            // When Entity is null the assignment is dropped silently and no notification is
            // raised.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateName);
                }
            }
        }

        /// <summary>
        /// Setting true when the entity already holds true skips AddConditionalIsDirty but still
        /// raises PropertyChanged for IsCore.
        /// </summary>
        public bool IsCore
        {
            get { return Entity == null ? default(bool) : Entity.IsCore; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCore, value))
                    {
                        Entity.IsCore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCore);
                }
            }
        }

        public bool IsAutoAssigned
        {
            get { return Entity == null ? default(bool) : Entity.IsAutoAssigned; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAutoAssigned, value))
                    {
                        Entity.IsAutoAssigned = value;
                        AddConditionalIsDirty();
                        // The hook runs after the entity is updated and before the notification,
                        // so an override reads the new value.
                        OnIsAutoAssignedChanged();
                    }

                    RaisePropertyChanged(() => IsAutoAssigned);
                }
            }
        }

        public bool IsTemplateActive
        {
            get { return Entity == null ? default(bool) : Entity.IsTemplateActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTemplateActive, value))
                    {
                        Entity.IsTemplateActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsTemplateActive);
                }
            }
        }

        public bool IsPermanentExclude
        {
            get { return Entity == null ? default(bool) : Entity.IsPermanentExclude; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPermanentExclude, value))
                    {
                        Entity.IsPermanentExclude = value;
                        AddConditionalIsDirty();
                        // This is the same ordering as IsAutoAssigned: the entity is updated, the
                        // dirty mark is added, and then the override is called.
                        OnIsPermanentExcludeChanged();
                    }

                    RaisePropertyChanged(() => IsPermanentExclude);
                }
            }
        }

        public string ExcludeRemarks
        {
            get { return Entity == null ? default(string) : Entity.ExcludeRemarks; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExcludeRemarks, value))
                    {
                        Entity.ExcludeRemarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExcludeRemarks);
                }
            }
        }
        
        #endregion

        #region Construction
        /// <summary>
        /// This constructor passes true for isStartMarkingDirty.
        /// </summary>
        public TemplateSummaryResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.Crew.TemplateSummaryResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity goes to the base constructor with false as its third argument. The
        /// empty-entity constructor passes true in that position.
        /// </summary>
        public TemplateSummaryResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.Crew.TemplateSummaryResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public TemplateSummaryResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// This constructor creates a fresh, default-valued TemplateSummaryResponse, so the getters
        /// start with null strings and false flags.
        /// </summary>
        public TemplateSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.DataServiceContracts.Custom.Crew.TemplateSummaryResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public TemplateSummaryResponseViewModel()
        {
        }
        
        private void OnIsAutoAssignedChanged()
        {
            OnIsAutoAssignedChangedImpl();
        }
        private void OnIsPermanentExcludeChanged()
        {
            OnIsPermanentExcludeChangedImpl();
        }
        private void OnExcludeToDateChanged()
        {
            OnToDateChangedImpl();
        }
        /// <summary>
        /// These hooks are empty here. Derived view models override them to react to the flag
        /// changes.
        /// </summary>
        protected virtual void OnIsAutoAssignedChangedImpl()
        {
        }
        protected virtual void OnIsPermanentExcludeChangedImpl()
        {
        }
        protected virtual void OnToDateChangedImpl()
        {
        }

        #endregion
    }
}
