/*
 * Wraps a FreightCargoDetail entity so that bindable view-model properties read and write its
 * fields directly. Each getter reads through to Entity and yields null when no entity is present.
 * Each setter first passes the incoming value to an OnXChanging hook that may replace it, then
 * writes the value only if it differs from the stored one, marks the wrapper dirty and calls
 * OnXChanged. The constructors either wrap a caller-supplied entity or create a new one; both
 * routes end in OnInitialised, and only the create route runs OnCreated first.
 */
using System;
using System.Reflection;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Services;
using System.Windows;
using Telerik.Windows.Controls;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase {
	public  partial class FreightCargoDetailViewModel : BaseEntityWrapper<FreightCargoDetail> {


		#region Properties
		/// <summary>
		/// With no entity the setter does nothing at all: the value is dropped and no change
		/// notification is raised.
		/// </summary>
		public string OfhId {
			get {
				return Entity!=null ? this.Entity.OfhId :null ;
			}
			set {
 				if(Entity!=null){
					OnOfhIdChanging(ref value);
					// Object.Equals compares the strings by value, so assigning the same text
					// again skips the write, the dirty mark and OnOfhIdChanged.
					if(!Object.Equals(this.Entity.OfhId, value)){
						this.Entity.OfhId= value;
						this.AddConditionalIsDirty();
						OnOfhIdChanged();
					}
					// Raised whenever an entity exists, even when nothing changed; setting "A"
					// over "A" still notifies bindings but leaves the dirty state untouched.
					RaisePropertyChanged(() => OfhId);
				}
			}
		}

		public string ComponentId {
			get {
				return Entity!=null ? this.Entity.ComponentId :null ;
			}
			set {
 				if(Entity!=null){
					OnComponentIdChanging(ref value);
					if(!Object.Equals(this.Entity.ComponentId, value)){
						this.Entity.ComponentId= value;
						this.AddConditionalIsDirty();
						OnComponentIdChanged();
					}
					RaisePropertyChanged(() => ComponentId);
				}
			}
		}

		public string SystemAreaId {
			get {
				return Entity!=null ? this.Entity.SystemAreaId :null ;
			}
			set {
 				if(Entity!=null){
					OnSystemAreaIdChanging(ref value);
					if(!Object.Equals(this.Entity.SystemAreaId, value)){
						this.Entity.SystemAreaId= value;
						this.AddConditionalIsDirty();
						OnSystemAreaIdChanged();
					}
					RaisePropertyChanged(() => SystemAreaId);
				}
			}
		}

		public string CoyId {
			get {
				return Entity!=null ? this.Entity.CoyId :null ;
			}
			set {
 				if(Entity!=null){
					OnCoyIdChanging(ref value);
					if(!Object.Equals(this.Entity.CoyId, value)){
						this.Entity.CoyId= value;
						this.AddConditionalIsDirty();
						OnCoyIdChanged();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}

		/// <summary>
		/// Follows the same order as the other setters: hook, compare, write, dirty mark, changed
		/// hook, then notification.
		/// </summary>
		public string OrderNumber {
			get {
				return Entity!=null ? this.Entity.OrderNumber :null ;
			}
			set {
 				if(Entity!=null){
					OnOrderNumberChanging(ref value);
					if(!Object.Equals(this.Entity.OrderNumber, value)){
						this.Entity.OrderNumber= value;
						this.AddConditionalIsDirty();
						OnOrderNumberChanged();
					}
					RaisePropertyChanged(() => OrderNumber);
				}
			}
		}

		public string OrderTitle {
			get {
				return Entity!=null ? this.Entity.OrderTitle :null ;
			}
			set {
 				if(Entity!=null){
					OnOrderTitleChanging(ref value);
					if(!Object.Equals(this.Entity.OrderTitle, value)){
						this.Entity.OrderTitle= value;
						this.AddConditionalIsDirty();
						OnOrderTitleChanged();
					}
					RaisePropertyChanged(() => OrderTitle);
				}
			}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Chains to the three-argument overload with isStartMarkingDirty set to true.
		/// </summary>
		public FreightCargoDetailViewModel(FreightCargoDetail entity, INavigationContext context) : this( entity,context, true ) { 
		}

		/// <summary>
		/// The third base argument is false here, where the entity comes from the caller; the
		/// create route below passes true.
		/// </summary>
		public FreightCargoDetailViewModel(FreightCargoDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true){
			OnInitialised();
		}

		public FreightCargoDetailViewModel(INavigationContext context) : this(context, true){
		} 

		/// <summary>
		/// Builds its own empty FreightCargoDetail, which is why only this path runs OnCreated, and
		/// it runs before OnInitialised.
		/// </summary>
		public FreightCargoDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new FreightCargoDetail(), context, true, isStartMarkingDirty, true){
			OnCreated();
			OnInitialised();
		}

		#endregion


		#region Partial Methods

		/// <summary>
		/// Every hook in this region has an empty body, so setters and constructors currently
		/// behave as if the calls were not there.
		/// </summary>
		public void OnCreated() { }
		public void OnInitialised() { }

		/// <summary>
		/// Taking the value by ref lets a body here change what the setter compares and stores.
		/// </summary>
		public void OnOfhIdChanging(ref string value) { }
		public void OnOfhIdChanged() { }
		public void OnComponentIdChanging(ref string value) { }
		public void OnComponentIdChanged() { }
		public void OnSystemAreaIdChanging(ref string value) { }
		public void OnSystemAreaIdChanged() { }
		public void OnCoyIdChanging(ref string value) { }
		public void OnCoyIdChanged() { }
		public void OnOrderNumberChanging(ref string value) { }
		public void OnOrderNumberChanged() { }
		public void OnOrderTitleChanging(ref string value) { }
		public void OnOrderTitleChanged() { }
		public void OnRequestedDateChanging(ref DateTime? value) { }
		public void OnRequestedDateChanged() { }
		public void OnOrderDateChanging(ref DateTime? value) { }
		public void OnOrderDateChanged() { }
		public void OnCBMChanging(ref decimal? value) { }
		public void OnCBMChanged() { }
		public void OnWeightChanging(ref decimal? value) { }
		public void OnWeightChanged() { }
		public void OnPiecesChanging(ref int? value) { }
		public void OnPiecesChanged() { }
		
		#endregion
	}
}
