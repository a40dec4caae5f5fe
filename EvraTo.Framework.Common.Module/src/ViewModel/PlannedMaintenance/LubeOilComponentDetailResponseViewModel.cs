/*
 * Exposes each field of a LubeOilComponentDetailResponse entity as a bindable property of a view
 * model built on BaseEntityWrapper. Every getter reads through to the wrapped Entity, and every
 * setter runs the same sequence: a Changing hook, a compare, a write to the entity,
 * AddConditionalIsDirty, a Changed hook, and then a property-changed notification. The entity
 * itself holds all the state, so the view model stores no copy of any value. The constructors
 * either wrap a given entity or create a new one, and both call OnCreated and then OnInitialised
 * after the base constructor has run.
 */
#region Using Directives

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;

#endregion



namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
	/// <summary>The ViewModel class for LubeOilComponentDetailResponse.</summary>
	public partial class LubeOilComponentDetailResponseViewModel : BaseEntityWrapper<LubeOilComponentDetailResponse>
	{
		/// <summary>Gets or sets PtrId.</summary>
		public string PtrId {
			get
			{
				// When no entity is wrapped, the getter returns null instead of throwing, and
				// every other property getter here does the same.
				return Entity != null ? Entity.PtrId : default(string);
			}
			set
			{
				// With no entity, the whole setter is skipped: the value is dropped, nothing is
				// marked dirty and no notification is raised.
				if(Entity != null)
				{
					// The hook receives the value by ref, so a partial implementation can change
					// it before the comparison and the write below. If no implementation exists,
					// the language removes the call.
					OnptrIdChanging(ref value);
					// The compare uses object.Equals, so null against null counts as equal.
					// Setting the same value again leaves the entity untouched and does not call
					// AddConditionalIsDirty.
					if(!object.Equals(Entity.PtrId, value))
					{
						Entity.PtrId = value;
						AddConditionalIsDirty();
						OnptrIdChanged();
					}
					// The notification is raised whenever an entity is present, even when the
					// value was equal and nothing was written.
					RaisePropertyChanged(() => PtrId);
				}
			}
		}
		/// <summary>
		/// These partial hooks are declared without bodies here, so each pair is optional per
		/// property. Changing runs before the compare, and Changed runs only after a real write.
		/// </summary>
		partial void OnptrIdChanging(ref string value);
		partial void OnptrIdChanged();


		/// <summary>Gets or sets PgrId.</summary>
		public string PgrId {
			get
			{
				return Entity != null ? Entity.PgrId : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OnpgrIdChanging(ref value);
					if(!object.Equals(Entity.PgrId, value))
					{
						Entity.PgrId = value;
						AddConditionalIsDirty();
						OnpgrIdChanged();
					}
					RaisePropertyChanged(() => PgrId);
				}
			}
		}
		partial void OnpgrIdChanging(ref string value);
		partial void OnpgrIdChanged();


		/// <summary>Gets or sets SystemArea.</summary>
		public string SystemArea {
			get
			{
				return Entity != null ? Entity.SystemArea : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OnsystemAreaChanging(ref value);
					if(!object.Equals(Entity.SystemArea, value))
					{
						Entity.SystemArea = value;
						AddConditionalIsDirty();
						OnsystemAreaChanged();
					}
					RaisePropertyChanged(() => SystemArea);
				}
			}
		}
		partial void OnsystemAreaChanging(ref string value);
		partial void OnsystemAreaChanged();


		/// <summary>Gets or sets ComponentName.</summary>
		public string ComponentName {
			get
			{
				return Entity != null ? Entity.ComponentName : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OncomponentNameChanging(ref value);
					if(!object.Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value;
						AddConditionalIsDirty();
						OncomponentNameChanged();
					}
					RaisePropertyChanged(() => ComponentName);
				}
			}
		}
		partial void OncomponentNameChanging(ref string value);
		partial void OncomponentNameChanged();


		/// <summary>Gets or sets PptId.</summary>
		public string PptId {
			get
			{
				return Entity != null ? Entity.PptId : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OnPptIdChanging(ref value);
					if(!object.Equals(Entity.PptId, value))
					{
						Entity.PptId = value;
						AddConditionalIsDirty();
						OnPptIdChanged();
					}
					RaisePropertyChanged(() => PptId);
				}
			}
		}
		partial void OnPptIdChanging(ref string value);
		partial void OnPptIdChanged();


		/// <summary>Gets or sets Model.</summary>
		public string Model {
			get
			{
				return Entity != null ? Entity.Model : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OnmodelChanging(ref value);
					if(!object.Equals(Entity.Model, value))
					{
						Entity.Model = value;
						AddConditionalIsDirty();
						OnmodelChanged();
					}
					RaisePropertyChanged(() => Model);
				}
			}
		}
		partial void OnmodelChanging(ref string value);
		partial void OnmodelChanged();


		/// <summary>Gets or sets ManufacturerId.</summary>
		public string ManufacturerId {
			get
			{
				return Entity != null ? Entity.ManufacturerId : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OnManufacturerIdChanging(ref value);
					if(!object.Equals(Entity.ManufacturerId, value))
					{
						Entity.ManufacturerId = value;
						AddConditionalIsDirty();
						OnManufacturerIdChanged();
					}
					RaisePropertyChanged(() => ManufacturerId);
				}
			}
		}
		partial void OnManufacturerIdChanging(ref string value);
		partial void OnManufacturerIdChanged();


		/// <summary>Gets or sets Maker.</summary>
		public string Maker {
			get
			{
				return Entity != null ? Entity.Maker : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OnmakerChanging(ref value);
					if(!object.Equals(Entity.Maker, value))
					{
						Entity.Maker = value;
						AddConditionalIsDirty();
						OnmakerChanged();
					}
					RaisePropertyChanged(() => Maker);
				}
			}
		}
		partial void OnmakerChanging(ref string value);
		partial void OnmakerChanged();


		/// <summary>Gets or sets EdtId.</summary>
		public string EdtId {
			get
			{
				return Entity != null ? Entity.EdtId : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OnEdtIdChanging(ref value);
					if(!object.Equals(Entity.EdtId, value))
					{
						Entity.EdtId = value;
						AddConditionalIsDirty();
						OnEdtIdChanged();
					}
					RaisePropertyChanged(() => EdtId);
				}
			}
		}
		partial void OnEdtIdChanging(ref string value);
		partial void OnEdtIdChanged();


		/// <summary>Gets or sets Designer.</summary>
		public string Designer {
			get
			{
				return Entity != null ? Entity.Designer : default(string);
			}
			set
			{
				if(Entity != null)
				{
					OnDesignerChanging(ref value);
					if(!object.Equals(Entity.Designer, value))
					{
						Entity.Designer = value;
						AddConditionalIsDirty();
						OnDesignerChanged();
					}
					RaisePropertyChanged(() => Designer);
				}
			}
		}
		partial void OnDesignerChanging(ref string value);
		partial void OnDesignerChanged();


		/// <summary>Gets or sets SystemOilCapacity.</summary>
		public decimal? SystemOilCapacity {
			get
			{
				return Entity != null ? Entity.SystemOilCapacity : default(decimal?);
			}
			set
			{
				if(Entity != null)
				{
					OnsystemOilCapacityChanging(ref value);
					// Both nullable decimals are boxed and compared as decimal values, where scale
					// does not matter. For example, if 1.0 is stored and 1.00 is set, they count
					// as equal, so the stored 1.0 keeps its scale and nothing is marked dirty.
					if(!object.Equals(Entity.SystemOilCapacity, value))
					{
						Entity.SystemOilCapacity = value;
						AddConditionalIsDirty();
						OnsystemOilCapacityChanged();
					}
					RaisePropertyChanged(() => SystemOilCapacity);
				}
			}
		}
		partial void OnsystemOilCapacityChanging(ref decimal? value);
		partial void OnsystemOilCapacityChanged();


		/// <summary>Gets or sets MappedGradesCount.</summary>
		public int? MappedGradesCount {
			get
			{
				return Entity != null ? Entity.MappedGradesCount : default(int?);
			}
			set
			{
				if(Entity != null)
				{
					OnmappedGradesCountChanging(ref value);
					// The compare boxes both int? values, so null and 0 count as different.
					// Changing null to 0 writes the entity and calls AddConditionalIsDirty.
					if(!object.Equals(Entity.MappedGradesCount, value))
					{
						Entity.MappedGradesCount = value;
						AddConditionalIsDirty();
						OnmappedGradesCountChanged();
					}
					RaisePropertyChanged(() => MappedGradesCount);
				}
			}
		}
		partial void OnmappedGradesCountChanging(ref int? value);
		partial void OnmappedGradesCountChanged();



		/// <summary>
		/// To get reset values, this builds a second view model around a newly constructed
		/// LubeOilComponentDetailResponse. It then copies that view model's values into this one,
		/// passing along the current StartMarkingDirty flag.
		/// </summary>
		protected override void RevertChanges()
		{
			// The constructor used here is the one that creates its own entity, so the copied
			// values are whatever a new entity starts with.
			var originalViewModel = new LubeOilComponentDetailResponseViewModel(Context, StartMarkingDirty);
			CopyValuesFrom(originalViewModel);
			ClearIsDirty();	// else object will be dirty if we reset the property values, this cannot be done using readonly
		}


        /// <summary>
        /// This overload always passes true for isStartMarkingDirty.
        /// </summary>
        public LubeOilComponentDetailResponseViewModel(LubeOilComponentDetailResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// This wraps the caller's entity and passes false as the third base argument. The
        /// constructor that creates its own entity passes true there instead.
        /// </summary>
        public LubeOilComponentDetailResponseViewModel(LubeOilComponentDetailResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// A new, empty LubeOilComponentDetailResponse is created inline, and the view model owns
        /// it through the base class. RevertChanges relies on this overload.
        /// </summary>
        public LubeOilComponentDetailResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty) :
			base(new LubeOilComponentDetailResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}


		/// <summary>
		/// The switch has no cases, so every validation layer passes through without any check
		/// being run.
		/// </summary>
		protected override void ValidateInternal(ValidationLayer validationLayer)
		{
			switch(validationLayer)
			{
				//	no validation, but maintained 'switch' for clean/easier maintenance
			}
		}
	}
}
