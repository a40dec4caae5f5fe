/*
 * Wraps a LubeOilComponentGradeDetail entity for binding and editing. Seven entity fields are
 * exposed through setters that run a changing hook, write and mark dirty only on a real change,
 * run a changed hook and then raise a notification. The entity's mapped consumables can be turned
 * into a collection of GradeConsumableDetailViewModel wrappers plus a count, both kept in
 * view-model fields rather than on the entity. The constructors pass false as the third base
 * argument for a supplied entity and true when they create a new empty one. Cleanup releases the
 * consumables collection before handing over to the base cleanup.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;

namespace EvraTo.Framework.Common.Module.ViewModel.LubeOil
{
	public partial class LubeOilComponentGradeDetailViewModel : BaseEntityWrapper<LubeOilComponentGradeDetail>
	{
		#region Public Properties
        public  System.String GrdId
        {
            // Yields null with no entity, the same as a cleared id.
            get => this.Entity != null ? this.Entity.GrdId : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    OngrdIdChanging(ref value);
                    if (!object.Equals(this.Entity.GrdId, value))
                    {
                        this.Entity.GrdId = value;
                    	this.AddConditionalIsDirty();
                        OngrdIdChanged();
                    }
					this.RaisePropertyChanged(() => this.GrdId);
                }
            }
        }
        /// <summary>
        /// Nullable, so a cleared id is stored as null rather than 0; object.Equals treats two
        /// nulls as equal.
        /// </summary>
        public  System.Nullable<System.Int32> ObrandId
        {
            // With no entity this is null rather than 0, so callers must treat null as "no brand"
            // and not as an id.
            get => this.Entity != null ? this.Entity.ObrandId : default(System.Nullable<System.Int32>);
            set
            {
                if (this.Entity != null)
                {
                    OnobrandIdChanging(ref value);
                    // The boxed values compare by content, so an entity holding 5 that is set to 5
                    // again is neither written nor marked dirty.
                    if (!object.Equals(this.Entity.ObrandId, value))
                    {
                        this.Entity.ObrandId = value;
                    	this.AddConditionalIsDirty();
                        OnobrandIdChanged();
                    }
					this.RaisePropertyChanged(() => this.ObrandId);
                }
            }
        }
        public  System.Nullable<System.Int32> OilGradeId
        {
            get => this.Entity != null ? this.Entity.OilGradeId : default(System.Nullable<System.Int32>);
            set
            {
                if (this.Entity != null)
                {
                    // Same steps as ObrandId; a hook that changes the nullable value changes both
                    // the comparison and the stored id.
                    OnoilGradeIdChanging(ref value);
                    if (!object.Equals(this.Entity.OilGradeId, value))
                    {
                        this.Entity.OilGradeId = value;
                    	this.AddConditionalIsDirty();
                        OnoilGradeIdChanged();
                    }
					this.RaisePropertyChanged(() => this.OilGradeId);
                }
            }
        }
        public  System.String OilManufacturer
        {
            get => this.Entity != null ? this.Entity.OilManufacturer : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    OnoilManufacturerChanging(ref value);
                    if (!object.Equals(this.Entity.OilManufacturer, value))
                    {
                        this.Entity.OilManufacturer = value;
                    	this.AddConditionalIsDirty();
                        OnoilManufacturerChanged();
                    }
					this.RaisePropertyChanged(() => this.OilManufacturer);
                }
            }
        }
        public  System.String Grade
        {
            get => this.Entity != null ? this.Entity.Grade : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    // A changing hook that rewrites value, for example by trimming it, decides
                    // whether this counts as a change.
                    OngradeChanging(ref value);
                    if (!object.Equals(this.Entity.Grade, value))
                    {
                        this.Entity.Grade = value;
                    	this.AddConditionalIsDirty();
                        OngradeChanged();
                    }
					this.RaisePropertyChanged(() => this.Grade);
                }
            }
        }
        public  System.String OilBrand
        {
            get => this.Entity != null ? this.Entity.OilBrand : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    OnoilBrandChanging(ref value);
                    if (!object.Equals(this.Entity.OilBrand, value))
                    {
                        this.Entity.OilBrand = value;
                    	this.AddConditionalIsDirty();
                        OnoilBrandChanged();
                    }
					this.RaisePropertyChanged(() => this.OilBrand);
                }
            }
        }
        public  System.String LubeOilCategory
        {
            get => this.Entity != null ? this.Entity.LubeOilCategory : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    // The hook names here start with a capital letter, unlike the other
                    // properties, so a hook implementation must match this exact spelling.
                    OnLubeOilCategoryChanging(ref value);
                    if (!object.Equals(this.Entity.LubeOilCategory, value))
                    {
                        this.Entity.LubeOilCategory = value;
                    	this.AddConditionalIsDirty();
                        OnLubeOilCategoryChanged();
                    }
					this.RaisePropertyChanged(() => this.LubeOilCategory);
                }
            }
        }
        /// <summary>
        /// Null until the consumables are mapped, so bindings and Cleanup must allow for a missing
        /// collection.
        /// </summary>
        private 	EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<GradeConsumableDetailViewModel> _mappedConsumablesCollection;
		public 		EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<GradeConsumableDetailViewModel> MappedConsumablesCollection
		{
			get { return _mappedConsumablesCollection; }
			// Replacing the whole collection goes through base.Set so bindings are told about the
			// new instance; changes inside the collection are not routed through this setter.
			set { base.Set<EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<GradeConsumableDetailViewModel>>(()=>this.MappedConsumablesCollection, ref _mappedConsumablesCollection, value); }
		}



	    /// <summary>
	    /// Set only when consumables exist; an empty mapping leaves the count at its previous value
	    /// rather than 0.
	    /// </summary>
	    private        int    _mappedGradesCount;
		public        int    MappedGradesCount
        {
            get { return _mappedGradesCount; }
            // Only the setter notifies, so changing the collection's items later does not update
            // this count.
            set { base.Set<int>(() => this.MappedGradesCount, ref _mappedGradesCount, value); }
        }

		#endregion
	    #region Constructors
        /// <summary>
        /// Defaults to starting dirty tracking at once for a supplied entity.
        /// </summary>
        public LubeOilComponentGradeDetailViewModel(Common.Model.Marine.PMSInventory.LubeOilComponentGradeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false where the new-entity constructor passes true, so a supplied entity and a
        /// freshly created one are set up differently by the base.
        /// </summary>
        public LubeOilComponentGradeDetailViewModel(Common.Model.Marine.PMSInventory.LubeOilComponentGradeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnCreated();
            this.OnInitialised();
        }

		/// <summary>
		/// Creates its own empty entity, so MappedConsumables on it holds whatever the entity's
		/// constructor gives it.
		/// </summary>
		public LubeOilComponentGradeDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new Common.Model.Marine.PMSInventory.LubeOilComponentGradeDetail(), context, true, isStartMarkingDirty)	
		{
	        OnCreated();
			this.OnInitialised();
		}
		#endregion
		#region [Methods]

		private void SetMappedConsumablesList()
		{
			// With no mapped consumables, the collection and count keep their earlier values
			// rather than being emptied.
			if (Entity != null && Entity.MappedConsumables != null && Entity.MappedConsumables.Any())
			{
				// Each consumable is wrapped with this view model's NavigationContext through the
				// two-argument constructor, so the wrappers skip OnCreated and OnInitialised.
				MappedConsumablesCollection = new SpecialisedObservableCollection<GradeConsumableDetailViewModel>(Entity.MappedConsumables.Select(x => new GradeConsumableDetailViewModel(x, NavigationContext)));
				// Counts the source entries, so it equals the number of wrappers just built, for
				// example 4 consumables give 4.
				MappedGradesCount = Entity.MappedConsumables.Count();
			}
		}

		#endregion

		#region [Cleanup]
	    public override void Cleanup()
		{
			// Cleanup goes through the property setter, so setting it to null raises a property
			// change during teardown.
			if(this.MappedConsumablesCollection != null)
			{
				// The collection is cleaned while still referenced, so its items are released
				// before the field is cleared.
				this.MappedConsumablesCollection.Cleanup();
				this.MappedConsumablesCollection = null;
			}
			// Base cleanup runs last, after this class has released what it owns.
			base.Cleanup();
		}
		#endregion
		/// <summary>
		/// Each property has a changing and a changed hook. A hook with no body in any part of the
		/// class is removed together with its calls.
		/// </summary>
		partial void OngrdIdChanging(ref System.String value);
		partial void OngrdIdChanged();
		partial void OnobrandIdChanging(ref System.Nullable<System.Int32> value);
		partial void OnobrandIdChanged();
		partial void OnoilGradeIdChanging(ref System.Nullable<System.Int32> value);
		partial void OnoilGradeIdChanged();
		partial void OnoilManufacturerChanging(ref System.String value);
		partial void OnoilManufacturerChanged();
		partial void OngradeChanging(ref System.String value);
		partial void OngradeChanged();
		partial void OnoilBrandChanging(ref System.String value);
		partial void OnoilBrandChanged();
		partial void OnLubeOilCategoryChanging(ref System.String value);
		partial void OnLubeOilCategoryChanged();
	}
}
