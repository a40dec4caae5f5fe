/*
 * Exposes a component mapped to equipment to a WPF view. Eight string properties write through to
 * the wrapped entity: they read null while no entity is wrapped and ignore writes then. Three
 * flags are held in fields on the view model and notify through MvvmLight's Set. The constructors
 * either wrap a supplied MappedComponentDetail or create a new one, and pass it to
 * BaseEntityWrapper together with the isStartMarkingDirty choice. Cleanup detaches ExternalChanges
 * before the base teardown runs.
 */
using System;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.Navigation;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a component mapped to equipment. Selection, deletion and enabled state are view-only
    /// and never mark the entity dirty; only the entity-backed properties do.
    /// </summary>
    public partial class MappedComponentDetailViewModel : BaseEntityWrapper<MappedComponentDetail>
    {

        #region *** Entity Properties ***

        /// <summary>
        /// Reads null while no entity is wrapped, so a bound field shows empty instead of failing;
        /// the other seven string properties behave the same way.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return Entity == null ? default(string) : Entity.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    // String != compares contents, not references, so assigning an equal string
                    // held in another instance is no change. Null and "" do differ, so replacing
                    // null with "" marks the wrapper dirty.
                    if (Entity.ComponentId != value)
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every set while an entity is wrapped, even when the value is
                    // unchanged, so a bound control re-reads the stored value.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ComponentName != value)
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string SystemArea
        {
            get
            {
                return Entity == null ? default(string) : Entity.SystemArea;
            }
            set
            {
                if (Entity != null)
                {
                    // Only SystemArea is compared and stored here; this setter leaves SystemAreaId
                    // untouched, so callers keep the two in step themselves.
                    if (Entity.SystemArea != value)
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        public string Position
        {
            get
            {
                return Entity == null ? default(string) : Entity.Position;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Position != value)
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string ModelType
        {
            get
            {
                return Entity == null ? default(string) : Entity.ModelType;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ModelType != value)
                    {
                        Entity.ModelType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModelType);
                }
            }
        }

        public string Designer
        {
            get
            {
                return Entity == null ? default(string) : Entity.Designer;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Designer != value)
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public string Maker
        {
            get
            {
                return Entity == null ? default(string) : Entity.Maker;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Maker != value)
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    // Kept apart from SystemArea in the same way; changing the id does not update
                    // the display text.
                    if (Entity.SystemAreaId != value)
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        #endregion
        #region *** View Model Properties ***

        public bool IsSelected
        {
            set
            {
                // Set returns true only when the value changed, so reassigning the same value runs
                // no callback.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Runs after Set has already stored the value and raised PropertyChanged, so
                    // the callback sees the new selection.
                    OnIsSelectedChanged();
                }
            }

            get => _isSelected;
        }

        public bool IsDeleted
        {
            // Unlike the entity-backed setters above, Set raises PropertyChanged only when the
            // flag actually changes; reassigning the same value is silent.
            set => Set(() => IsDeleted, ref _isDeleted, value);
            get => _isDeleted;
        }

        /// <summary>
        /// Starts true, so components can be selected until a caller disables them.
        /// </summary>
        private bool _isEnabled = true;

        public bool IsEnabled
        {
            // Notifies only on a real change, like IsDeleted; nothing in this setter changes
            // IsSelected.
            set => Set(() => IsEnabled, ref _isEnabled, value);
            get => _isEnabled;
        }

        #endregion

        #region *** Constructors ***

        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public MappedComponentDetailViewModel(MappedComponentDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// For a supplied entity the third base argument is false; the constructor that creates a
        /// new entity passes true.
        /// </summary>
        public MappedComponentDetailViewModel(MappedComponentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public MappedComponentDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// For example, new MappedComponentDetailViewModel(context) lands here with true, builds an
        /// empty MappedComponentDetail and hands it to the base.
        /// </summary>
        public MappedComponentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MappedComponentDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only on this path, where the entity is newly built, and always before
            // OnInitialised.
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region *** On Events ***

        private void OnCreated()
        {

        }

        private void OnInitialised()
        {
           
        }

        #region *** Private Methods (Events) ***

        #endregion

        #endregion

        #region *** OnChanged Methods ***

        /// <summary>
        /// No initialisation hook runs here. Only field initialisers apply, so IsEnabled is still
        /// true.
        /// </summary>
        public MappedComponentDetailViewModel()
        {
        }

        public override void Cleanup()
        {
            // Cleared before base.Cleanup so no handler runs during teardown, and this object no
            // longer holds the delegate's subscriber.
            ExternalChanges = null;
            base.Cleanup();
        }

        #endregion


    }
}
