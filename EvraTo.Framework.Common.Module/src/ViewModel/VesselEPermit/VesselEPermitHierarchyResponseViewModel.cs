/*
 * Wraps a VesselEPermitHierarchyResponse entity as a node in a tree of view models. Proxy
 * properties read from and write to the wrapped entity, and they mark it dirty only when a value
 * really changes. IsTopNode, Children, IsNodeExpanded, IsChecked and IsEnabled are view-only state
 * held on the view model itself. Nodes nest through Children, so a hierarchy is built by assigning
 * collections of child view models. A checked-state change reaches whoever assigned
 * IsCheckedChanged, and Cleanup releases the child collection and that delegate before the base
 * cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.VesselEPermit
{
    public partial class VesselEPermitHierarchyResponseViewModel : BaseEntityWrapper<VesselEPermitHierarchyResponse>
    {
        /// <summary>
        /// Passes only the entity and context to the base and, unlike the three-argument
        /// constructor, does not call OnInitialised, so any setup placed there is skipped for nodes
        /// built this way.
        /// </summary>
        public VesselEPermitHierarchyResponseViewModel(VesselEPermitHierarchyResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Constructors

        /// <summary>
        /// Constructor, use for non-new entities (entities that already exist)
        /// </summary>
        /// <param name="entity">Entity to be wrapped by this ViewModel</param>
        /// <param name="context">Instance of NavigationContext passed around during navigation.</param>
        /// <param name="isStartMarkingDirty">
        /// Flag, use to indicate whether the entity should be marked as Dirty (not IsSaved) on creation.
        /// If overriding this constructor, you should control the behaviour with a similarly named argument,
        /// defaulting to false.
        /// </param>
        public VesselEPermitHierarchyResponseViewModel(VesselEPermitHierarchyResponse entity,
                                         INavigationContext context,
                                         bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base has wrapped the existing entity; the new-entity constructor
            // below calls OnCreated first, which this path skips.
            this.OnInitialised();
        }

        /// <summary>
        /// Constructor, use for new entities (entities that are created by specifying a ViewModel Type name)
        /// </summary>
        /// <param name="context">Instance of NavigationContext passed around during navigation.</param>
        /// <param name="isStartMarkingDirty">
        /// Flag, use to indicate whether the entity should be marked as Dirty (not IsSaved) on creation.
        /// </param>
        public VesselEPermitHierarchyResponseViewModel(INavigationContext context,
                                         bool isStartMarkingDirty)
            : base(new VesselEPermitHierarchyResponse(), context, true, isStartMarkingDirty, true)
        {
            // Order matters here: OnCreated runs for the freshly made entity before the
            // OnInitialised step shared with the existing-entity constructor.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Recommended destructor in all ViewModelBase derivatives to be called by any action that destroys
        /// an instance of a ViewModel. It ensures that memory consumption is kept to a minimum, as well as
        /// removing dangling event subscriptions.
        /// </summary>
        public override void Cleanup()
        {
            
            // Children stays null until assigned, so the guard avoids a null dereference, and the
            // collection's own Cleanup runs before the reference is dropped.
            if (_children != null)
            {
                _children.Cleanup();
                _children = null;
            }

            //class action subscriptions
            this.IsCheckedChanged = null;

            // Base cleanup runs last, after this node's children and delegate have been released.
            base.Cleanup();
        }
        #endregion

        #region Action delegate objects

        /// <summary>
        /// A single public delegate, not an event, so assigning it replaces any earlier handler;
        /// the IsChecked setter calls it only after an actual change, and Cleanup sets it to null.
        /// </summary>
        public Action IsCheckedChanged;

        #endregion
        #region Slaved properties
        
		/// <summary>
		/// View-only flag with no entity field behind it, so setting it never calls
		/// AddConditionalIsDirty.
		/// </summary>
		private bool _isTopNode;
		public bool IsTopNode
		{
			get { return _isTopNode; }
			set
			{
				this.Set(() => this.IsTopNode, ref this._isTopNode, value);
			}	
		}

        /// <summary>
        /// Child nodes of this node; the same view model type can nest to any depth.
        /// </summary>
        private SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel> _children;
        public SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel> Children
		{
			get { return _children; }
			set
			{
				this.Set(() => this.Children, ref this._children, value);
			}	
		}

        private bool _isNodeExpanded;
        public bool IsNodeExpanded
        {
            get { return _isNodeExpanded; }
            set
            {
                this.Set(() => this.IsNodeExpanded, ref this._isNodeExpanded, value);
            }
        }

        #endregion
        #region Proxy properties
        
        /// <summary>
        /// Proxy pattern used by every entity property here. When Entity is null, the getter
        /// returns null and the setter does nothing, not even raise a notification. Otherwise the
        /// Changing hook may rewrite the value through ref, and the entity is written and marked
        /// dirty only if the result differs. RaisePropertyChanged fires either way. Example:
        /// setting EpmId to the value it already holds leaves the dirty state alone but still
        /// notifies.
        /// </summary>
        public string  EpmId
		{
		   get { return this.Entity == null?null:this.Entity.EpmId; }
		   set
		   {
			   if(this.Entity != null) {
				   this.OnEpmIdChanging(ref value);
					if (!object.Equals(this.Entity.EpmId, value)) {
						this.Entity.EpmId = value;
						this.AddConditionalIsDirty();
						this.OnEpmIdChanged();
                    }
			   this.RaisePropertyChanged(() => this.EpmId);
			   }
		   }
		}
	
        public string  EpmName
		{
		   get { return this.Entity == null?null:this.Entity.EpmName; }
		   set
		   {
			   if(this.Entity != null) {
				   this.OnEpmNameChanging(ref value);
					if (!object.Equals(this.Entity.EpmName, value)) {
						this.Entity.EpmName = value;
						this.AddConditionalIsDirty();
						this.OnEpmNameChanged();
                    }
			   this.RaisePropertyChanged(() => this.EpmName);
			   }
		   }
		}
	
        public string  EpmDescription
		{
		   get { return this.Entity == null?null:this.Entity.EpmDescription; }
		   set
		   {
			   if(this.Entity != null) {
				   this.OnEpmDescriptionChanging(ref value);
					if (!object.Equals(this.Entity.EpmDescription, value)) {
						this.Entity.EpmDescription = value;
						this.AddConditionalIsDirty();
						this.OnEpmDescriptionChanged();
                    }
			   this.RaisePropertyChanged(() => this.EpmDescription);
			   }
		   }
		}
	
        public string  EpmParentId
		{
		   get { return this.Entity == null?null:this.Entity.EpmParentId; }
		   set
		   {
			   if(this.Entity != null) {
				   this.OnEpmParentIdChanging(ref value);
					if (!object.Equals(this.Entity.EpmParentId, value)) {
						this.Entity.EpmParentId = value;
						this.AddConditionalIsDirty();
						this.OnEpmParentIdChanged();
                    }
			   this.RaisePropertyChanged(() => this.EpmParentId);
			   }
		   }
		}
	
        public string  EpmParentName
		{
		   get { return this.Entity == null?null:this.Entity.EpmParentName; }
		   set
		   {
			   if(this.Entity != null) {
				   this.OnEpmParentNameChanging(ref value);
					if (!object.Equals(this.Entity.EpmParentName, value)) {
						this.Entity.EpmParentName = value;
						this.AddConditionalIsDirty();
						this.OnEpmParentNameChanged();
                    }
			   this.RaisePropertyChanged(() => this.EpmParentName);
			   }
		   }
		}
	
        public string  VesselId
		{
		   get { return this.Entity == null?null:this.Entity.VesselId; }
		   set
		   {
			   if(this.Entity != null) {
				   this.OnVesselIdChanging(ref value);
					if (!object.Equals(this.Entity.VesselId, value)) {
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
						this.OnVesselIdChanged();
                    }
			   this.RaisePropertyChanged(() => this.VesselId);
			   }
		   }
		}

        /// <summary>
        /// Same pattern for an int: the getter yields 0 when Entity is null, and object.Equals
        /// compares the boxed values, so an equal count skips the write and the dirty mark.
        /// </summary>
        public int MappedFormsCount
        {
            get { return this.Entity == null ? default(int) : this.Entity.MappedFormsCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMappedFormsCountChanging(ref value);
                    if (!object.Equals(this.Entity.MappedFormsCount, value))
                    {
                        this.Entity.MappedFormsCount = value;
                        this.AddConditionalIsDirty();
                        this.OnMappedFormsCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.MappedFormsCount);
                }
            }
        }
        #endregion

        #region State properties
        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Set's bool result gates the callback, so assigning the current value again does
                // not call IsCheckedChanged; the null check covers a node with no handler
                // assigned.
                if (this.Set(() => this.IsChecked, ref this._isChecked, value))
                {
                    if (this.IsCheckedChanged != null) {
                        this.IsCheckedChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Starts true, so a node is enabled until something sets it false; like the other state
        /// properties, it never touches the entity.
        /// </summary>
        private bool _isEnabled= true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                this.Set(() => this.IsEnabled, ref this._isEnabled, value);
            }
        }

        #endregion
        /// <summary>
        /// Under C# partial method rules, a hook with no implementing declaration is dropped
        /// together with every call to it; the Changing hooks take the value by ref so an
        /// implementation can replace it before the equality check.
        /// </summary>
        partial void OnEpmIdChanging(ref string value);
        partial void OnEpmIdChanged();
        partial void OnEpmNameChanging(ref string value);
        partial void OnEpmNameChanged();
        partial void OnEpmDescriptionChanging(ref string value);
        partial void OnEpmDescriptionChanged();
        partial void OnEpmParentIdChanging(ref string value);
        partial void OnEpmParentIdChanged();
        partial void OnEpmParentNameChanging(ref string value);
        partial void OnEpmParentNameChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnMappedFormsCountChanging(ref int value);
        partial void OnMappedFormsCountChanged();
    }
}
