/*
 * Wraps a Sentinel model dimension as a bindable tree node. Entity-backed properties read and
 * write through to SentinelModelDimensionResponse, while ChildModelDimensions, IsExpanded and
 * ParentModelDimension are view-side state held in fields. OnInitialised wraps each child entity
 * through the entity-taking constructor, which runs OnInitialised again for that child, so a whole
 * entity tree is wrapped recursively at construction. Each child receives its parent link after
 * its own construction finishes. Cleanup clears both links before the base cleanup runs.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
	public partial class SentinelModelDimensionResponseViewModel : BaseEntityWrapper<SentinelModelDimensionResponse>
	{
		#region Members

		/// <summary>
		/// Only the constructor that takes a context and a flag calls this hook; the entity-taking
		/// constructors skip it.
		/// </summary>
		partial void OnCreated();
		/// <summary>
		/// Not null after construction, because OnInitialised assigns either a filled or an empty
		/// collection.
		/// </summary>
		private SpecialisedObservableCollection<SentinelModelDimensionResponseViewModel> _childModelDimensions;
		private bool _isExpanded;
		/// <summary>
		/// Back-reference to the node whose OnInitialised created this one; it stays null for a
		/// root.
		/// </summary>
		private SentinelModelDimensionResponseViewModel _parentModelDimension;

		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Wraps a new entity, so OnInitialised here yields an empty child collection unless that
		/// fresh entity already holds children.
		/// </summary>
		public SentinelModelDimensionResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new SentinelModelDimensionResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the ModelDimensionId property.
        /// </summary>
		/// <value>The ModelDimensionId.</value>
		public string ModelDimensionId
        {
			get
            {
                return Entity == null ? null : Entity.ModelDimensionId;
            }
			set
            {				
				if (Entity != null)
                {
					OnModelDimensionIdChanging(ref value);
                    if (!Equals(Entity.ModelDimensionId, value))
                    {
						Entity.ModelDimensionId = value;
						AddConditionalIsDirty();
						OnModelDimensionIdChanged();
                    }
                    RaisePropertyChanged(() => ModelDimensionId);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the ModelDimensionName property.
        /// </summary>
		/// <value>The ModelDimensionName.</value>
		public string ModelDimensionName
        {
			get
            {
                return Entity == null ? null : Entity.ModelDimensionName;
            }
			set
            {				
				if (Entity != null)
                {
					OnModelDimensionNameChanging(ref value);
                    if (!Equals(Entity.ModelDimensionName, value))
                    {
						Entity.ModelDimensionName = value;
						AddConditionalIsDirty();
						OnModelDimensionNameChanged();
                    }
                    RaisePropertyChanged(() => ModelDimensionName);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the ModelDimensionLevel property.
        /// </summary>
		/// <value>The ModelDimensionLevel.</value>
		public int? ModelDimensionLevel
        {
			get
            {
                // Although the property is int?, a missing entity reads as 0 rather than null,
                // while a present entity with no level still reads as null.
                return Entity == null ? 0 : Entity.ModelDimensionLevel;
            }
			set
            {				
				if (Entity != null)
                {
					OnModelDimensionLevelChanging(ref value);
                    if (!Equals(Entity.ModelDimensionLevel, value))
                    {
						Entity.ModelDimensionLevel = value;
						AddConditionalIsDirty();
						OnModelDimensionLevelChanged();
                    }
                    RaisePropertyChanged(() => ModelDimensionLevel);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the ModelDimensionParent property.
        /// </summary>
		/// <value>The ModelDimensionParent.</value>
		public string ModelDimensionParent
        {
			get
            {
                return Entity == null ? null : Entity.ModelDimensionParent;
            }
			set
            {				
				if (Entity != null)
                {
					OnModelDimensionParentChanging(ref value);
                    if (!Equals(Entity.ModelDimensionParent, value))
                    {
						Entity.ModelDimensionParent = value;
						AddConditionalIsDirty();
						OnModelDimensionParentChanged();
                    }
                    RaisePropertyChanged(() => ModelDimensionParent);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the ModelType property.
        /// </summary>
		/// <value>The ModelType.</value>
		public string ModelType
        {
			get
            {
                return Entity == null ? null : Entity.ModelType;
            }
			set
            {				
				if (Entity != null)
                {
					OnModelTypeChanging(ref value);
                    if (!Equals(Entity.ModelType, value))
                    {
						Entity.ModelType = value;
						AddConditionalIsDirty();
						OnModelTypeChanged();
                    }
                    RaisePropertyChanged(() => ModelType);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the ModelTypeValue property.
        /// </summary>
		/// <value>The ModelTypeValue.</value>
		public int? ModelTypeValue
        {
			get
            {
                // Behaves like ModelDimensionLevel: 0 with no entity, otherwise the entity's
                // value, which may be null.
                return Entity == null ? 0 : Entity.ModelTypeValue;
            }
			set
            {				
				if (Entity != null)
                {
					OnModelTypeValueChanging(ref value);
                    if (!Equals(Entity.ModelTypeValue, value))
                    {
						Entity.ModelTypeValue = value;
						AddConditionalIsDirty();
						OnModelTypeValueChanged();
                    }
                    RaisePropertyChanged(() => ModelTypeValue);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the IsOverride property.
        /// </summary>
		/// <value>The IsOverride.</value>
		public bool IsOverride
        {
			get
            {
                return Entity == null ? false : Entity.IsOverride;
            }
			set
            {				
				if (Entity != null)
                {
					OnIsOverrideChanging(ref value);
                    if (!Equals(Entity.IsOverride, value))
                    {
						Entity.IsOverride = value;
						AddConditionalIsDirty();
						OnIsOverrideChanged();
                    }
                    RaisePropertyChanged(() => IsOverride);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the ChildModelDimensions property.
        /// </summary>
		/// <value>The ChildModelDimensions.</value>
		public SpecialisedObservableCollection<SentinelModelDimensionResponseViewModel> ChildModelDimensions
        {
            get { return _childModelDimensions; }
            set { Set(() => ChildModelDimensions, ref _childModelDimensions, value); }
        }

		/// <summary>
		/// Gets or sets the IsExpanded property.
        /// </summary>
		/// <value>The IsExpanded.</value>
		public bool IsExpanded
        {
            get { return _isExpanded; }
            // Pure view state that is not stored on the entity; Set raises PropertyChanged only
            // when the value actually changes.
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

		/// <summary>
		/// Gets or sets the ParentModelDimension property.
        /// </summary>
		/// <value>The ParentModelDimension.</value>
		public SentinelModelDimensionResponseViewModel ParentModelDimension
        {
            get { return _parentModelDimension; }
            // The parent's object initializer assigns this after the node's constructor has
            // finished, so the parent is still null while this node's own OnInitialised runs.
            set { Set(() => ParentModelDimension, ref _parentModelDimension, value); }
        }

		#endregion

		#region Methods

		private void OnInitialised()
        {
			// Entity is dereferenced here without a guard. Example: a root entity with two
			// children, each holding one child, yields five view models; each grandchild's
			// ParentModelDimension is its child wrapper, and both children point to the root.
			if (Entity.ChildModelDimensions != null && Entity.ChildModelDimensions.Any())
            {
				// Each child goes through the two-argument constructor, which passes
				// isStartMarkingDirty as true whatever this node was given, and wraps that child's
				// own children before ParentModelDimension is set.
				ChildModelDimensions = new SpecialisedObservableCollection<SentinelModelDimensionResponseViewModel>(NavigationContext, Entity.ChildModelDimensions.Select(x => new SentinelModelDimensionResponseViewModel(x, NavigationContext)
				{
					ParentModelDimension = this
				}));
			}
            else
            {
				// Leaf nodes still get an empty collection, so bindings never see null.
				ChildModelDimensions = new SpecialisedObservableCollection<SentinelModelDimensionResponseViewModel>(NavigationContext);
			}
		}

		#endregion

		/// <summary>
		/// Both links are cleared by writing the fields directly, so no PropertyChanged is raised
		/// for them before the base cleanup runs.
		/// </summary>
		public override void Cleanup()
        {
			if (_childModelDimensions != null)
            {
				_childModelDimensions = null;
            }

			if (_parentModelDimension != null)
            {
				_parentModelDimension = null;
            }

			base.Cleanup();
        }
		/// <summary>
		/// The Changing hooks receive values by ref; any hook without an implementation makes its
		/// call in the setter a no-op.
		/// </summary>
		partial void OnModelDimensionIdChanging(ref string value);
		partial void OnModelDimensionIdChanged();
		partial void OnModelDimensionNameChanging(ref string value);
		partial void OnModelDimensionNameChanged();
		partial void OnModelDimensionLevelChanging(ref int? value);
		partial void OnModelDimensionLevelChanged();
		partial void OnModelDimensionParentChanging(ref string value);
		partial void OnModelDimensionParentChanged();
		partial void OnModelTypeChanging(ref string value);
		partial void OnModelTypeChanged();
		partial void OnModelTypeValueChanging(ref int? value);
		partial void OnModelTypeValueChanged();
		partial void OnIsOverrideChanging(ref bool value);
		partial void OnIsOverrideChanged();

		/// <summary>
		/// Convenience overload that wraps an existing entity with isStartMarkingDirty set to true;
		/// OnInitialised uses it for every child.
		/// </summary>
		public SentinelModelDimensionResponseViewModel(SentinelModelDimensionResponse entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Wraps the given entity, passing false as the base's third argument where the new-entity
		/// constructor passes true, and runs OnInitialised but not OnCreated.
		/// </summary>
		public SentinelModelDimensionResponseViewModel(SentinelModelDimensionResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Chains to the context-and-flag constructor with true, so it creates a new entity and
		/// runs both OnCreated and OnInitialised.
		/// </summary>
		public SentinelModelDimensionResponseViewModel(INavigationContext context) : this(context, true)
		{
		}
	}
}
