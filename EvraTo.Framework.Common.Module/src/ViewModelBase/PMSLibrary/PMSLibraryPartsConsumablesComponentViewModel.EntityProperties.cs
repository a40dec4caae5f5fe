/*
 * Presents a parts or consumables component entity to the UI as a bindable, dirty-tracked view
 * model. VaiId, VivId, PtrId and Deleted read from and write to the wrapped Entity. Their getters
 * fall back to the type default when Entity is null, and their setters do nothing in that case.
 * The other properties live only on the view model through Set, so changing them never touches
 * Entity or calls AddConditionalIsDirty. Selection changes are passed on through
 * RaiseSelectionChanged.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    using System;
    using GalaSoft.MvvmLight.CommandWpf;

    using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    using EvraTo.Contracts.Custom.SpareMaintainer;

    public partial class PMSLibraryPartsConsumablesComponentViewModel : BaseEntityWrapper<PMSLibraryPartsConsumablesComponent>
    {
        #region Methods

        /// <summary>
        /// Called only by the constructor that builds a new entity, and before OnInitialised, so
        /// creation-time setup is in place before initialisation runs.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Runs after base construction in both entity-taking and new-entity constructors, but not
        /// from the parameterless one.
        /// </summary>
        private void OnInitialised()
        {
        }

        #endregion
        #region Fields
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty defaulted to true.
        /// </summary>
        public PMSLibraryPartsConsumablesComponentViewModel(PMSLibraryPartsConsumablesComponent entity, INavigationContext context)
            :this(entity, context, true)
        {
        }

        /// <summary>
        /// For an existing entity the base gets false as its third argument, while the new-entity
        /// path passes true.
        /// </summary>
        public PMSLibraryPartsConsumablesComponentViewModel(PMSLibraryPartsConsumablesComponent entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PMSLibraryPartsConsumablesComponentViewModel(INavigationContext context)
            :this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh PMSLibraryPartsConsumablesComponent for the base to wrap, then runs
        /// OnCreated followed by OnInitialised.
        /// </summary>
        public PMSLibraryPartsConsumablesComponentViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PMSLibraryPartsConsumablesComponent(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Calls neither hook. If the parameterless base leaves Entity null, the entity-backed
        /// getters return null or false and their setters are ignored.
        /// </summary>
        public PMSLibraryPartsConsumablesComponentViewModel()
            :base()
        {
        }
        #endregion

        #region Events

        /// <summary>
        /// Each Changing hook gets the incoming value by ref, so it can replace the value before it
        /// is compared with the entity's current one.
        /// </summary>
        private void OnVaiIdChanging(ref string value)
        {
        }
        private void OnVaiIdChanged()
        {
        }
        private void OnVivIdChanging(ref string value)
        {
        }
        private void OnVivIdChanged()
        {
        }
        private void OnPtrIdChanging(ref string value)
        {
        }
        private void OnPtrIdChanged()
        {
        }
        private void OnNumberFittedChanging(ref int? value)
        {
        }
        private void OnNumberFittedChanged()
        {
        }
        private void OnDeletedChanging(ref bool value)
        {
        }
        private void OnDeletedChanged()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Trace: with Entity.VaiId "A", setting "B" writes it, marks dirty and runs
        /// OnVaiIdChanged; setting "A" again skips all three but still raises PropertyChanged.
        /// </summary>
        public string VaiId
        {
            get
            {
                return this.Entity == null ? default(System.String) : this.Entity.VaiId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook runs before the equality check, so a value it rewrites is what gets
                    // compared and stored.
                    this.OnVaiIdChanging(ref value);
                    if (!object.Equals(this.Entity.VaiId, value))
                    {
                        this.Entity.VaiId = value;
                        this.AddConditionalIsDirty();
                        this.OnVaiIdChanged();
                    }
                    // Raised whether or not the value changed, so bindings refresh even after a
                    // no-op assignment.
                    this.RaisePropertyChanged(()=>this.VaiId);
                }
            }
        }

        public string VivId
        {
            get
            {
                return this.Entity == null ? default(System.String) : this.Entity.VivId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVivIdChanging(ref value);
                    if (!object.Equals(this.Entity.VivId, value))
                    {
                        this.Entity.VivId = value;
                        this.AddConditionalIsDirty();
                        this.OnVivIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.VivId);
                }
            }
        }

        public string PtrId
        {
            get
            {
                return this.Entity == null ? default(System.String) : this.Entity.PtrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPtrIdChanging(ref value);
                    if (!object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                        this.OnPtrIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.PtrId);
                }
            }
        }

        /// <summary>
        /// object.Equals compares the boxed bools by value, so assigning false over false leaves
        /// the dirty state alone.
        /// </summary>
        public bool Deleted
        {
            get
            {
                return this.Entity == null ? default(System.Boolean) : this.Entity.Deleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDeletedChanging(ref value);
                    if (!object.Equals(this.Entity.Deleted, value))
                    {
                        this.Entity.Deleted = value;
                        this.AddConditionalIsDirty();
                        this.OnDeletedChanged();
                    }
                    this.RaisePropertyChanged(()=>this.Deleted);
                }
            }
        }

        /// <summary>
        /// Display-only value kept in a view model field; it is not saved to Entity and does not
        /// make the wrapper dirty.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
            set
            {
                Set(() => this.ComponentName, ref _componentName, value);
            }
        }

        public string MakerName
        {
            get
            {
                return _makerName;
            }
            set
            {
                Set(() => this.MakerName, ref _makerName, value);
            }
        }

        public string ModelType
        {
            get
            {
                return _modelType;
            }
            set
            {
                Set(() => this.ModelType, ref _modelType, value);
            }
        }

        public string SystemAreaName
        {
            get
            {
                return _systemAreaName;
            }
            set
            {
                Set(() => this.SystemAreaName, ref _systemAreaName, value);
            }
        }

        /// <summary>
        /// Starts as true, so a component can be selected until something clears this flag.
        /// </summary>
        private bool _isComponentSelectable = true;
        public bool IsComponentSelectable
        {
            get
            {
                return _isComponentSelectable;
            }
            set
            {
                Set(() => this.IsComponentSelectable, ref _isComponentSelectable, value);
            }
        }

        /// <summary>
        /// Selection state held on the view model only, not on the entity.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // RaiseSelectionChanged fires only when Set reports a real change, so setting true
                // twice notifies once.
                if (Set(() => this.IsSelected, ref _isSelected, value))
                {
                    RaiseSelectionChanged();
                }
            }
        }

        #endregion
        #region Methods
        #endregion
    }
}
