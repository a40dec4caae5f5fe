/*
 * Wraps a FurtherControlMeasures entity so that bindable view-model properties read and write its
 * fields directly. Getters fall back to null, 0 or false when no entity is present. Setters pass
 * the incoming value through an OnXChanging hook, write it only when it differs from the stored
 * value, mark the wrapper dirty, call OnXChanged, and then raise a change notification whenever an
 * entity exists. Caller-supplied and newly created entities take separate constructor paths, and a
 * parameterless constructor runs no hooks.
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
	public  partial class FurtherControlMeasuresViewModel : BaseEntityWrapper<FurtherControlMeasures> {

		#region Properties
		/// <summary>
		/// As in every property here, a setter call made while Entity is null is silently ignored
		/// and raises no notification.
		/// </summary>
		public string RfcId {
			get {
				return Entity!=null ? this.Entity.RfcId :null ;
			}
			set {
 				if(Entity!=null){
					OnRfcIdChanging(ref value);
					if(!Object.Equals(this.Entity.RfcId, value)){
						this.Entity.RfcId= value;
						this.AddConditionalIsDirty();
						OnRfcIdChanged();
					}
					RaisePropertyChanged(() => RfcId);
				}
			}
		}

		public string VesId {
			get {
				return Entity!=null ? this.Entity.VesId :null ;
			}
			set {
 				if(Entity!=null){
					OnVesIdChanging(ref value);
					if(!Object.Equals(this.Entity.VesId, value)){
						this.Entity.VesId= value;
						this.AddConditionalIsDirty();
						OnVesIdChanged();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}

		public string PrzId {
			get {
				return Entity!=null ? this.Entity.PrzId :null ;
			}
			set {
 				if(Entity!=null){
					OnPrzIdChanging(ref value);
					if(!Object.Equals(this.Entity.PrzId, value)){
						this.Entity.PrzId= value;
						this.AddConditionalIsDirty();
						OnPrzIdChanged();
					}
					RaisePropertyChanged(() => PrzId);
				}
			}
		}

		/// <summary>
		/// Returns 0 when there is no entity, so a reader cannot tell a missing entity from a
		/// stored zero.
		/// </summary>
		public int RfcNumber {
			get {
				return Entity!=null ? this.Entity.RfcNumber :0 ;
			}
			set {
 				if(Entity!=null){
					OnRfcNumberChanging(ref value);
					// Object.Equals boxes both ints and compares their values, so writing 5 over 5
					// skips the write, the dirty mark and OnRfcNumberChanged.
					if(!Object.Equals(this.Entity.RfcNumber, value)){
						this.Entity.RfcNumber= value;
						this.AddConditionalIsDirty();
						OnRfcNumberChanged();
					}
					// Raised even when the value was unchanged, as long as an entity exists.
					RaisePropertyChanged(() => RfcNumber);
				}
			}
		}

		public string FurtherRisk {
			get {
				return Entity!=null ? this.Entity.FurtherRisk :null ;
			}
			set {
 				if(Entity!=null){
					OnFurtherRiskChanging(ref value);
					if(!Object.Equals(this.Entity.FurtherRisk, value)){
						this.Entity.FurtherRisk= value;
						this.AddConditionalIsDirty();
						OnFurtherRiskChanged();
					}
					RaisePropertyChanged(() => FurtherRisk);
				}
			}
		}

		public string UpdatedSite {
			get {
				return Entity!=null ? this.Entity.UpdatedSite :null ;
			}
			set {
 				if(Entity!=null){
					OnUpdatedSiteChanging(ref value);
					if(!Object.Equals(this.Entity.UpdatedSite, value)){
						this.Entity.UpdatedSite= value;
						this.AddConditionalIsDirty();
						OnUpdatedSiteChanged();
					}
					RaisePropertyChanged(() => UpdatedSite);
				}
			}
		}

		/// <summary>
		/// Reads false when there is no entity.
		/// </summary>
		public bool IsDeleted {
			get {
				return Entity!=null ? this.Entity.IsDeleted :false ;
			}
			set {
 				if(Entity!=null){
					OnIsDeletedChanging(ref value);
					// The two bools are compared by value, so setting true over true neither marks
					// the wrapper dirty nor calls OnIsDeletedChanged.
					if(!Object.Equals(this.Entity.IsDeleted, value)){
						this.Entity.IsDeleted= value;
						this.AddConditionalIsDirty();
						OnIsDeletedChanged();
					}
					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}

		/// <summary>
		/// The last property in the region uses the same sequence as the others: hook, compare,
		/// write, dirty mark, changed hook, notification.
		/// </summary>
		public string UpdatedBy {
			get {
				return Entity!=null ? this.Entity.UpdatedBy :null ;
			}
			set {
 				if(Entity!=null){
					OnUpdatedByChanging(ref value);
					if(!Object.Equals(this.Entity.UpdatedBy, value)){
						this.Entity.UpdatedBy= value;
						this.AddConditionalIsDirty();
						OnUpdatedByChanged();
					}
					RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Chains to the three-argument overload with isStartMarkingDirty set to true.
		/// </summary>
		public FurtherControlMeasuresViewModel(FurtherControlMeasures entity, INavigationContext context) : this( entity,context, true ) { 
		}

		/// <summary>
		/// The third base argument is false here, where the entity comes from the caller; the
		/// create route passes true.
		/// </summary>
		public FurtherControlMeasuresViewModel(FurtherControlMeasures entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true){
			OnInitialised();
		}

		public FurtherControlMeasuresViewModel(INavigationContext context) : this(context, true){
		} 

		/// <summary>
		/// Creates its own empty FurtherControlMeasures, so OnCreated runs here, before
		/// OnInitialised.
		/// </summary>
		public FurtherControlMeasuresViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new FurtherControlMeasures(), context, true, isStartMarkingDirty, true){
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Passes no entity or context to a base constructor and calls neither OnCreated nor
		/// OnInitialised.
		/// </summary>
		public FurtherControlMeasuresViewModel(){
		}

		#endregion


		#region Partial Methods

		/// <summary>
		/// All hooks in this region are private and have empty bodies, so setters and constructors
		/// currently behave as if the calls were not there.
		/// </summary>
		private void OnCreated() { }
		private void OnInitialised() { }

		private void OnRfcIdChanging(ref string value) { }
		private void OnRfcIdChanged() { }
		private void OnVesIdChanging(ref string value) { }
		private void OnVesIdChanged() { }
		private void OnPrzIdChanging(ref string value) { }
		private void OnPrzIdChanged() { }
		/// <summary>
		/// Taking the value by ref lets a body here alter the number before the setter compares and
		/// stores it.
		/// </summary>
		private void OnRfcNumberChanging(ref int value) { }
		private void OnRfcNumberChanged() { }
		private void OnFurtherRiskChanging(ref string value) { }
		private void OnFurtherRiskChanged() { }
		private void OnActionDateChanging(ref DateTime? value) { }
		private void OnActionDateChanged() { }
		private void OnReviewDateChanging(ref DateTime? value) { }
		private void OnReviewDateChanged() { }
		private void OnUpdatedSiteChanging(ref string value) { }
		private void OnUpdatedSiteChanged() { }
		/// <summary>
		/// Taking the value by ref lets a body here override the requested flag before the
		/// comparison in the IsDeleted setter.
		/// </summary>
		private void OnIsDeletedChanging(ref bool value) { }
		private void OnIsDeletedChanged() { }
		private void OnUpdatedByChanging(ref string value) { }
		private void OnUpdatedByChanged() { }
		
		#endregion
	}
}
