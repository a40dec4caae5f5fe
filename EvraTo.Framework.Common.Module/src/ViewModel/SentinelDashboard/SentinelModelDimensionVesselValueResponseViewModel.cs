/*
 * Wraps one vessel row of a dashboard model-dimension response as a bindable view model. Each
 * pass-through property reads from and writes to the wrapped entity, marks the wrapper dirty on a
 * real change and raises change notification. The constructor then runs OnInitialised once, which
 * turns the raw colour strings, change status, biggest-movers text and lowest-value fields into
 * derived read-only values. The derived values are separate fields, and the setters here do not
 * recompute them.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
	public  partial class SentinelModelDimensionVesselValueResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse> {
 
		/// <summary>
		/// The properties from here down to LowestValueColor share one pattern. A null entity reads
		/// as the type's default and makes the setter do nothing. Otherwise the Changing hook may
		/// rewrite the incoming value, and only a value that differs reaches the entity, the dirty
		/// tracking and the Changed hook.
		/// </summary>
		public  string OfficeId { 
			get {
				// Without an entity, the getter returns null rather than throwing.
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.OfficeId:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					// The value is passed by ref, so the hook can replace it before the equality
					// test and the write below.
					OnOfficeIdChanging(ref value);
					// object.Equals treats two nulls as equal. Assigning the value already held
					// therefore skips the write, the dirty marking and OnOfficeIdChanged.
					if(!object.Equals(base.Entity.OfficeId,value)){
						base.Entity.OfficeId = value;
						// This runs only after a real change, so re-binding identical values does
						// not mark the wrapper dirty.
						base.AddConditionalIsDirty();
						 OnOfficeIdChanged();
					}
					// This sits outside the equality check, so the notification fires on every set
					// while an entity exists, even when nothing changed.
					this.RaisePropertyChanged(()=>this.OfficeId);
				}
			}
		}
 
		public  string OfficeName { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.OfficeName:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnOfficeNameChanging(ref value);
					if(!object.Equals(base.Entity.OfficeName,value)){
						base.Entity.OfficeName = value;
						base.AddConditionalIsDirty();
						 OnOfficeNameChanged();
					}
					this.RaisePropertyChanged(()=>this.OfficeName);
				}
			}
		}
 
		public  string VesselId { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.VesselId:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnVesselIdChanging(ref value);
					if(!object.Equals(base.Entity.VesselId,value)){
						base.Entity.VesselId = value;
						base.AddConditionalIsDirty();
						 OnVesselIdChanged();
					}
					this.RaisePropertyChanged(()=>this.VesselId);
				}
			}
		}
 
		public  string VesselName { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.VesselName:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnVesselNameChanging(ref value);
					if(!object.Equals(base.Entity.VesselName,value)){
						base.Entity.VesselName = value;
						base.AddConditionalIsDirty();
						 OnVesselNameChanged();
					}
					this.RaisePropertyChanged(()=>this.VesselName);
				}
			}
		}
 
		/// <summary>
		/// object.Equals on boxed decimals compares numeric value, not scale. Setting 1.00 over a
		/// stored 1.0 counts as unchanged and leaves the entity and dirty state untouched.
		/// </summary>
		public  global::System.Nullable<System.Decimal> ModelDimensionValue { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.ModelDimensionValue:default(global::System.Nullable<System.Decimal>);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnModelDimensionValueChanging(ref value);
					if(!object.Equals(base.Entity.ModelDimensionValue,value)){
						base.Entity.ModelDimensionValue = value;
						base.AddConditionalIsDirty();
						 OnModelDimensionValueChanged();
					}
					this.RaisePropertyChanged(()=>this.ModelDimensionValue);
				}
			}
		}
 
		/// <summary>
		/// OnInitialised maps this string to ModelDimensionValueColorKPI. Setting it later does not
		/// update that KPI.
		/// </summary>
		public  string ModelDimensionValueColor { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.ModelDimensionValueColor:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnModelDimensionValueColorChanging(ref value);
					if(!object.Equals(base.Entity.ModelDimensionValueColor,value)){
						base.Entity.ModelDimensionValueColor = value;
						base.AddConditionalIsDirty();
						 OnModelDimensionValueColorChanged();
					}
					this.RaisePropertyChanged(()=>this.ModelDimensionValueColor);
				}
			}
		}
 
		/// <summary>
		/// OnInitialised compares this against the NoChange, Up and Down members of the status
		/// enumeration. A null value leaves all three movement flags false.
		/// </summary>
		public  global::System.Nullable<System.Int32> ModelDimensionValueChangeStatus { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.ModelDimensionValueChangeStatus:default(global::System.Nullable<System.Int32>);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnModelDimensionValueChangeStatusChanging(ref value);
					if(!object.Equals(base.Entity.ModelDimensionValueChangeStatus,value)){
						base.Entity.ModelDimensionValueChangeStatus = value;
						base.AddConditionalIsDirty();
						 OnModelDimensionValueChangeStatusChanged();
					}
					this.RaisePropertyChanged(()=>this.ModelDimensionValueChangeStatus);
				}
			}
		}
 
		/// <summary>
		/// The raw text behind BiggestMoversNumericValue. "-" means no number, and any other
		/// content is parsed as a decimal during initialisation.
		/// </summary>
		public  string BiggestMoversValue { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.BiggestMoversValue:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnBiggestMoversValueChanging(ref value);
					if(!object.Equals(base.Entity.BiggestMoversValue,value)){
						base.Entity.BiggestMoversValue = value;
						base.AddConditionalIsDirty();
						 OnBiggestMoversValueChanged();
					}
					this.RaisePropertyChanged(()=>this.BiggestMoversValue);
				}
			}
		}
 
		/// <summary>
		/// Being a non-nullable bool, this reads as false when there is no entity.
		/// </summary>
		public  bool HasActiveOverride { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.HasActiveOverride:default(global::System.Boolean);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnHasActiveOverrideChanging(ref value);
					if(!object.Equals(base.Entity.HasActiveOverride,value)){
						base.Entity.HasActiveOverride = value;
						base.AddConditionalIsDirty();
						 OnHasActiveOverrideChanged();
					}
					this.RaisePropertyChanged(()=>this.HasActiveOverride);
				}
			}
		}
 
		public  global::System.Nullable<System.Decimal> VesselModelCombinedValue { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.VesselModelCombinedValue:default(global::System.Nullable<System.Decimal>);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnVesselModelCombinedValueChanging(ref value);
					if(!object.Equals(base.Entity.VesselModelCombinedValue,value)){
						base.Entity.VesselModelCombinedValue = value;
						base.AddConditionalIsDirty();
						 OnVesselModelCombinedValueChanged();
					}
					this.RaisePropertyChanged(()=>this.VesselModelCombinedValue);
				}
			}
		}
 
		public  string VesselModelCombinedColor { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.VesselModelCombinedColor:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnVesselModelCombinedColorChanging(ref value);
					if(!object.Equals(base.Entity.VesselModelCombinedColor,value)){
						base.Entity.VesselModelCombinedColor = value;
						base.AddConditionalIsDirty();
						 OnVesselModelCombinedColorChanged();
					}
					this.RaisePropertyChanged(()=>this.VesselModelCombinedColor);
				}
			}
		}
 
		/// <summary>
		/// Appended after the formatted LowestValue to build LowestScoreCategories.
		/// </summary>
		public  string LowestValueCategoryNames { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.LowestValueCategoryNames:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnLowestValueCategoryNamesChanging(ref value);
					if(!object.Equals(base.Entity.LowestValueCategoryNames,value)){
						base.Entity.LowestValueCategoryNames = value;
						base.AddConditionalIsDirty();
						 OnLowestValueCategoryNamesChanged();
					}
					this.RaisePropertyChanged(()=>this.LowestValueCategoryNames);
				}
			}
		}
 
		public  global::System.Nullable<System.Decimal> LowestValue { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.LowestValue:default(global::System.Nullable<System.Decimal>);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnLowestValueChanging(ref value);
					if(!object.Equals(base.Entity.LowestValue,value)){
						base.Entity.LowestValue = value;
						base.AddConditionalIsDirty();
						 OnLowestValueChanged();
					}
					this.RaisePropertyChanged(()=>this.LowestValue);
				}
			}
		}
 
		/// <summary>
		/// Mapped to LowestCategoryScoreColorKPI by SetLowestCategoryScoreColorKPI.
		/// </summary>
		public  string LowestValueColor { 
			get {
				return base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)? base.Entity.LowestValueColor:default(global::System.String);
			}
			set {
				if(base.Entity != default(global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse)){
					OnLowestValueColorChanging(ref value);
					if(!object.Equals(base.Entity.LowestValueColor,value)){
						base.Entity.LowestValueColor = value;
						base.AddConditionalIsDirty();
						 OnLowestValueColorChanged();
					}
					this.RaisePropertyChanged(()=>this.LowestValueColor);
				}
			}
		}
 
		/// <summary>
		/// The fields from here down hold values derived from the entity, set only inside
		/// OnInitialised and its two helpers. Most are exposed read-only.
		/// </summary>
		private KPI _modelDimensionValueColorKPI; 
		public  KPI ModelDimensionValueColorKPI {
			get { return _modelDimensionValueColorKPI; }
		} 
		/// <summary>
		/// Among this flag and the next two, at most one is set true by OnInitialised, matching the
		/// change status.
		/// </summary>
		private bool _isValueUnchanged; 
		public  bool IsValueUnchanged {
			get { return _isValueUnchanged; }
		} 
		private bool _hasValueMovedUp; 
		public  bool HasValueMovedUp {
			get { return _hasValueMovedUp; }
		} 
		private bool _hasValueMovedDown; 
		public  bool HasValueMovedDown {
			get { return _hasValueMovedDown; }
		} 
		private string _changeInLast7DaysText; 
		public  string ChangeInLast7DaysText {
			get { return _changeInLast7DaysText; }
		} 
		/// <summary>
		/// Unlike the other derived values, this one has a public setter that goes through Set. A
		/// caller can override the parsed number after construction.
		/// </summary>
		private decimal? _biggestMoversNumericValue; 
		public  decimal? BiggestMoversNumericValue {
			get { return _biggestMoversNumericValue; }
			set { this.Set(() => this.BiggestMoversNumericValue, ref this._biggestMoversNumericValue, value); }
		} 
		private KPI _vesselModelCombinedColorKPI; 
		public  KPI VesselModelCombinedColorKPI {
			get { return _vesselModelCombinedColorKPI; }
		} 
		private KPI _lowestCategoryScoreColorKPI; 
		public  KPI LowestCategoryScoreColorKPI {
			get { return _lowestCategoryScoreColorKPI; }
		} 
		private string _lowestScoreCategories; 
		public  string LowestScoreCategories {
			get { return _lowestScoreCategories; }
		} 
		 
		/// <summary>
		/// The wrapper always starts from a freshly created entity. OnInitialised runs after
		/// OnCreated, so the derived values reflect whatever state the entity holds once OnCreated
		/// returns.
		/// </summary>
		public SentinelModelDimensionVesselValueResponseViewModel(global::EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty):base(new global::EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelModelDimensionVesselValueResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		  /// <summary>
		  /// Computes every derived value from the current entity and raises a notification for
		  /// each one it assigns. It is called only from the constructor, so later property sets
		  /// leave these values as they were.
		  /// </summary>
		  private void OnInitialised()
		{
			// An empty or whitespace-only colour counts as NoData before any comparison is made.
			if (string.IsNullOrWhiteSpace(this.ModelDimensionValueColor))
			{
				this._modelDimensionValueColorKPI = KPI.NoData;
			}
			else
			{
				// The comparisons use string ==, which is ordinal and case-sensitive. A colour
				// that differs from the enumeration key only in case falls through to NoData.
				if (this.ModelDimensionValueColor == SentinelDashboardColor.Green.GetKeyValue())
				{
					this._modelDimensionValueColorKPI = KPI.Achieved;
				}
				else if (this.ModelDimensionValueColor == SentinelDashboardColor.Yellow.GetKeyValue())
				{
					this._modelDimensionValueColorKPI = KPI.PartlyAchieved;
				}
				else if (this.ModelDimensionValueColor == SentinelDashboardColor.Red.GetKeyValue())
				{
					this._modelDimensionValueColorKPI = KPI.NotAchieved;
				}
				else
				{
					this._modelDimensionValueColorKPI = KPI.NoData;
				}
			}
			RaisePropertyChanged(() => this.ModelDimensionValueColorKPI);

			// With no status, this block is skipped entirely. The flags keep their false defaults,
			// ChangeInLast7DaysText stays null and no notifications are raised for them.
			if (this.ModelDimensionValueChangeStatus.HasValue)
			{
				switch (this.ModelDimensionValueChangeStatus)
				{
					// Each matched case sets only its own flag. The other two stay false because
					// this method runs once on a fresh instance.
					case (int)SentinelDashboardModelDeimensionValueChangedStatus.NoChange:
						this._isValueUnchanged = true;
						RaisePropertyChanged(() => IsValueUnchanged);
						this._changeInLast7DaysText = "Not Changed";
						RaisePropertyChanged(() => this.ChangeInLast7DaysText);
						break;
					case (int)SentinelDashboardModelDeimensionValueChangedStatus.Up:
						this._hasValueMovedUp = true;
						RaisePropertyChanged(() => HasValueMovedUp);
						this._changeInLast7DaysText = "Increased";
						RaisePropertyChanged(() => this.ChangeInLast7DaysText);
						break;
					case (int)SentinelDashboardModelDeimensionValueChangedStatus.Down:
						this._hasValueMovedDown = true;
						RaisePropertyChanged(() => HasValueMovedDown);
						this._changeInLast7DaysText = "Decreased";
						RaisePropertyChanged(() => this.ChangeInLast7DaysText);
						break;
					// A status that matches none of the three known values clears all flags and
					// the text explicitly, so the view shows no movement indicator.
					default:
						this._isValueUnchanged = false;
						RaisePropertyChanged(() => IsValueUnchanged);
						this._hasValueMovedUp = false;
						RaisePropertyChanged(() => HasValueMovedUp);
						this._hasValueMovedDown = false;
						RaisePropertyChanged(() => HasValueMovedDown);
						this._changeInLast7DaysText = null;
						RaisePropertyChanged(() => this.ChangeInLast7DaysText);
						break;
				}
			}

			// A single dash marks a row with no biggest-movers figure, which becomes a null number
			// instead of being parsed.
			if (this.BiggestMoversValue == "-")
			{
				this._biggestMoversNumericValue = null;
			}
			else
			{
				// Parsing uses the current culture. For example, "12.5" becomes 12.5 under a
				// culture whose decimal separator is a dot, and a null string yields 0. Text that
				// is not numeric throws FormatException out of the constructor.
				this._biggestMoversNumericValue = Convert.ToDecimal(this.BiggestMoversValue);
			}
			RaisePropertyChanged(() => this.BiggestMoversNumericValue);

			// A missing lowest value shows as "-", and the category names are not shown.
			if (!this.LowestValue.HasValue)
			{
				this._lowestScoreCategories = "-";
			}
			else
			{
				// The custom format keeps one decimal place. A LowestValue of 3.46 with names
				// "Safety" gives "3.5 - Safety", and null names leave a trailing "3.5 - ".
				this._lowestScoreCategories = string.Format("{0:0.0}", this.LowestValue) + " - " + this.LowestValueCategoryNames;
			}

			RaisePropertyChanged(() => this.LowestScoreCategories);

			// The two remaining colour mappings run last. They read only their own colour
			// properties, so their order relative to the steps above does not matter.
			SetVesselModelCombinedColorKPI();
			SetLowestCategoryScoreColorKPI();
		}
		/// <summary>
		/// Applies the same colour-to-KPI mapping as the start of OnInitialised, but reads
		/// VesselModelCombinedColor and writes VesselModelCombinedColorKPI. For example, a value
		/// equal to the Yellow key gives PartlyAchieved.
		/// </summary>
		private void SetVesselModelCombinedColorKPI()
		{
			if (string.IsNullOrWhiteSpace(this.VesselModelCombinedColor))
			{
				this._vesselModelCombinedColorKPI = KPI.NoData;
			}
			else
			{
				if (this.VesselModelCombinedColor == SentinelDashboardColor.Green.GetKeyValue())
				{
					this._vesselModelCombinedColorKPI = KPI.Achieved;
				}
				else if (this.VesselModelCombinedColor == SentinelDashboardColor.Yellow.GetKeyValue())
				{
					this._vesselModelCombinedColorKPI = KPI.PartlyAchieved;
				}
				else if (this.VesselModelCombinedColor == SentinelDashboardColor.Red.GetKeyValue())
				{
					this._vesselModelCombinedColorKPI = KPI.NotAchieved;
				}
				else
				{
					this._vesselModelCombinedColorKPI = KPI.NoData;
				}
			}
			RaisePropertyChanged(() => this.VesselModelCombinedColorKPI);
		}
		/// <summary>
		/// Applies the same colour-to-KPI mapping to LowestValueColor. A blank or unrecognised
		/// colour gives NoData, and the notification is raised in every case.
		/// </summary>
		private void SetLowestCategoryScoreColorKPI()
		{
			if (string.IsNullOrWhiteSpace(this.LowestValueColor))
			{
				this._lowestCategoryScoreColorKPI = KPI.NoData;
			}
			else
			{
				if (this.LowestValueColor == SentinelDashboardColor.Green.GetKeyValue())
				{
					this._lowestCategoryScoreColorKPI = KPI.Achieved;
				}
				else if (this.LowestValueColor == SentinelDashboardColor.Yellow.GetKeyValue())
				{
					this._lowestCategoryScoreColorKPI = KPI.PartlyAchieved;
				}
				else if (this.LowestValueColor == SentinelDashboardColor.Red.GetKeyValue())
				{
					this._lowestCategoryScoreColorKPI = KPI.NotAchieved;
				}
				else
				{
					this._lowestCategoryScoreColorKPI = KPI.NoData;
				}
			}
			RaisePropertyChanged(() => this.LowestCategoryScoreColorKPI);
		}
          /// <summary>
          /// Per-property hook pairs. Changing receives the incoming value by ref before
          /// comparison, and Changed runs only after the entity was actually updated. A partial
          /// method with no body in any part of the class does nothing when called.
          /// </summary>
          partial void OnOfficeIdChanging(ref string value);
          partial void OnOfficeIdChanged();
          partial void OnOfficeNameChanging(ref string value);
          partial void OnOfficeNameChanged();
          partial void OnVesselIdChanging(ref string value);
          partial void OnVesselIdChanged();
          partial void OnVesselNameChanging(ref string value);
          partial void OnVesselNameChanged();
          partial void OnModelDimensionValueChanging(ref global::System.Nullable<System.Decimal> value);
          partial void OnModelDimensionValueChanged();
          partial void OnModelDimensionValueColorChanging(ref string value);
          partial void OnModelDimensionValueColorChanged();
          partial void OnModelDimensionValueChangeStatusChanging(ref global::System.Nullable<System.Int32> value);
          partial void OnModelDimensionValueChangeStatusChanged();
          partial void OnBiggestMoversValueChanging(ref string value);
          partial void OnBiggestMoversValueChanged();
          partial void OnHasActiveOverrideChanging(ref bool value);
          partial void OnHasActiveOverrideChanged();
          partial void OnVesselModelCombinedValueChanging(ref global::System.Nullable<System.Decimal> value);
          partial void OnVesselModelCombinedValueChanged();
          partial void OnVesselModelCombinedColorChanging(ref string value);
          partial void OnVesselModelCombinedColorChanged();
          partial void OnLowestValueCategoryNamesChanging(ref string value);
          partial void OnLowestValueCategoryNamesChanged();
          partial void OnLowestValueChanging(ref global::System.Nullable<System.Decimal> value);
          partial void OnLowestValueChanged();
          partial void OnLowestValueColorChanging(ref string value);
          partial void OnLowestValueColorChanged();
      }
}
