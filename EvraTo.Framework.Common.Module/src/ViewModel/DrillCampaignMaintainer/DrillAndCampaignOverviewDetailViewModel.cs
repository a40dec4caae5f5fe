/*
 * Wraps one vessel's drill-and-campaign overview record in a bindable view model. Pass-through
 * properties read from and write to the wrapped entity. OnInitialised runs once from the
 * constructor: it derives the vessel age, turns the entity's not-planned, due and overdue lists
 * into child row view models with pie-visibility flags, and computes the other-ratings flag. Every
 * child row reports its actions through ActionMethod, which forwards them to whatever handler the
 * owner has placed in ActionCommandMethod. Two lazily built commands open the operational-index
 * dialog or voyage reporting for this vessel, and Cleanup releases the collections, the callback
 * and the commands before the base cleanup runs.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.DrillCampaignMaintainer
{
/// <summary>
/// Provides a view model for the <see cref="DrillAndCampaignOverviewDetail" /> entity.
/// </summary>
public partial class DrillAndCampaignOverviewDetailViewModel : BaseEntityWrapper<DrillAndCampaignOverviewDetail>
{
	/// <summary>
	/// Handler supplied by the owner. Each child row created in OnInitialised reports its
	/// landing-page details through ActionMethod, which calls this only when it is non-null, so
	/// leaving it unset makes row actions do nothing.
	/// </summary>
	public Action<LandingPageDetails> ActionCommandMethod;
/// <summary>
/// Stays null when the entity's matching list is null or empty, so bindings and Cleanup must
/// tolerate null. The due and overdue collections below follow the same rule.
/// </summary>
private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _notPlannedDetail;
public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> NotPlannedDetail
{
	get
	{
		return _notPlannedDetail;
	}
	set
	{
		Set(() => NotPlannedDetail, ref _notPlannedDetail, value);
	}
}
private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _dueDetail;
public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> DueDetail
{
	get
	{
		return _dueDetail;
	}
	set
	{
		Set(() => DueDetail, ref _dueDetail, value);
	}
}
private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _overdueDetail;
public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> OverdueDetail
{
	get
	{
		return _overdueDetail;
	}
	set
	{
		Set(() => OverdueDetail, ref _overdueDetail, value);
	}
}
/// <summary>
/// Holds a single placeholder row with Value 1 once due details exist, and is null otherwise. The
/// overdue counterpart below follows the same rule.
/// </summary>
private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _selectedDueDetail;
public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> SelectedDueDetail
{
	get
	{
		return _selectedDueDetail;
	}
	set
	{
		Set(() => SelectedDueDetail, ref _selectedDueDetail, value);
	}
}
private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _selectedOverdueDetail;
public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> SelectedOverdueDetail
{
	get
	{
		return _selectedOverdueDetail;
	}
	set
	{
		Set(() => SelectedOverdueDetail, ref _selectedOverdueDetail, value);
	}
}
/// <summary>
/// True when at least one not-planned row has a nonzero NotPlannedCount. For example, counts 0, 0,
/// 3 give true and all zeros give false. It stays false when the list is null or empty, because
/// OnInitialised never assigns it in that case.
/// </summary>
private bool _isNotPlannedPieVisible;
public bool IsNotPlannedPieVisible
{
	get
	{
		return _isNotPlannedPieVisible;
	}
	set
	{
		Set(() => IsNotPlannedPieVisible, ref _isNotPlannedPieVisible, value);
	}
}
private bool _isDuePieVisible;
public bool IsDuePieVisible
{
	get
	{
		return _isDuePieVisible;
	}
	set
	{
		Set(() => IsDuePieVisible, ref _isDuePieVisible, value);
	}
}
private bool _isOverduePieVisible;
public bool IsOverduePieVisible
{
	get
	{
		return _isOverduePieVisible;
	}
	set
	{
		Set(() => IsOverduePieVisible, ref _isOverduePieVisible, value);
	}
}
/// <summary>
/// Computed once in OnInitialised from VesselBuiltDate. Changing VesselBuiltDate afterwards does
/// not recompute it here.
/// </summary>
private int _vesselAge;
public int VesselAge
{
	get
	{
		return _vesselAge;
	}
	set
	{
		Set(() => VesselAge, ref _vesselAge, value);
	}
}
/// <summary>
/// Evaluated on every read and has no backing field. True gives VesselRankUp and false gives
/// VesselRankDown. A null Entity also gives VesselRankDown, because IsNextPositionAvailable then
/// reads false.
/// </summary>
public KPI VesselPosition
{
	get
	{
		return (IsNextPositionAvailable ? KPI.VesselRankUp : KPI.VesselRankDown);
	}
}
private bool _isSelected;
public bool IsSelected
{
	get
	{
		return _isSelected;
	}
	set
	{
		Set(() => IsSelected, ref _isSelected, value);
	}
}
private VesselSentinelScoreResponseViewModel _vesselSentinelValue;
public VesselSentinelScoreResponseViewModel VesselSentinelValue
{
	get
	{
		return _vesselSentinelValue;
	}
	set
	{
		Set(() => VesselSentinelValue, ref _vesselSentinelValue, value);
	}
}
/// <summary>
/// Read-only and assigned only in OnInitialised, which raises the notification by hand because
/// there is no setter to call Set. Later edits to GHGRating or CIIRatingValue leave it unchanged.
/// </summary>
private bool _hasOtherRatings;
public bool HasOtherRatings
{
	get
	{
		return _hasOtherRatings;
	}
}

/// <summary>
/// Every entity-backed property below follows one pattern. With a null Entity the getter returns
/// null or the type's default, and the setter does nothing, not even raise a notification.
/// </summary>
public System.String VesselId
{
	get
	{
		return Entity != null
			? Entity.VesselId
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			// The Changing hook receives the value by reference and may replace it. The comparison
			// and the stored value both use whatever the hook leaves.
			OnVesselIdChanging(ref value);
			
			// object.Equals treats two nulls as equal and compares boxed values by value.
			// Re-setting the same value therefore skips both the dirty mark and the Changed hook.
			if (!object.Equals(Entity.VesselId, value))
			{
				Entity.VesselId = value;

				// The dirty request is made before the Changed hook runs, and only when the stored
				// value actually changed.
				AddConditionalIsDirty();
				OnVesselIdChanged();
			}
			// Raised even when the value did not change, so bindings still refresh after a
			// repeated set or after a hook has rewritten the value.
			RaisePropertyChanged(() => VesselId);
		}
	}
}
public System.String VesselName
{
	get
	{
		return Entity != null
			? Entity.VesselName
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnVesselNameChanging(ref value);
			
			if (!object.Equals(Entity.VesselName, value))
			{
				Entity.VesselName = value;

				AddConditionalIsDirty();
				OnVesselNameChanged();
			}
			RaisePropertyChanged(() => VesselName);
		}
	}
}
public System.String VesselDescription
{
	get
	{
		return Entity != null
			? Entity.VesselDescription
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnVesselDescriptionChanging(ref value);
			
			if (!object.Equals(Entity.VesselDescription, value))
			{
				Entity.VesselDescription = value;

				AddConditionalIsDirty();
				OnVesselDescriptionChanged();
			}
			RaisePropertyChanged(() => VesselDescription);
		}
	}
}
/// <summary>
/// Source for VesselAge, and passed to voyage reporting as the vessel's built date. A null value is
/// stored and passed on as null.
/// </summary>
public System.Nullable<System.DateTime> VesselBuiltDate
{
	get
	{
		return Entity != null
			? Entity.VesselBuiltDate
			: default(System.Nullable<System.DateTime>);
	}
	set
	{
		if (Entity != null)
		{
		
			OnVesselBuiltDateChanging(ref value);
			
			if (!object.Equals(Entity.VesselBuiltDate, value))
			{
				Entity.VesselBuiltDate = value;

				AddConditionalIsDirty();
				OnVesselBuiltDateChanged();
			}
			RaisePropertyChanged(() => VesselBuiltDate);
		}
	}
}
public System.Boolean IsNextPositionAvailable
{
	get
	{
		return Entity != null
			? Entity.IsNextPositionAvailable
			: false;
	}
	set
	{
		if (Entity != null)
		{
		
			OnIsNextPositionAvailableChanging(ref value);
			
			if (!object.Equals(Entity.IsNextPositionAvailable, value))
			{
				Entity.IsNextPositionAvailable = value;

				AddConditionalIsDirty();
				OnIsNextPositionAvailableChanged();
			}
			RaisePropertyChanged(() => IsNextPositionAvailable);
		}
	}
}
public System.Nullable<System.Int32> VoiRatingValue
{
	get
	{
		return Entity != null
			? Entity.VoiRatingValue
			: default(System.Nullable<System.Int32>);
	}
	set
	{
		if (Entity != null)
		{
		
			OnVoiRatingValueChanging(ref value);
			
			if (!object.Equals(Entity.VoiRatingValue, value))
			{
				Entity.VoiRatingValue = value;

				AddConditionalIsDirty();
				OnVoiRatingValueChanged();
			}
			RaisePropertyChanged(() => VoiRatingValue);
		}
	}
}
public System.String VoiRatingColor
{
	get
	{
		return Entity != null
			? Entity.VoiRatingColor
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnVoiRatingColorChanging(ref value);
			
			if (!object.Equals(Entity.VoiRatingColor, value))
			{
				Entity.VoiRatingColor = value;

				AddConditionalIsDirty();
				OnVoiRatingColorChanged();
			}
			RaisePropertyChanged(() => VoiRatingColor);
		}
	}
}
public System.String VoiRatingId
{
	get
	{
		return Entity != null
			? Entity.VoiRatingId
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnVoiRatingIdChanging(ref value);
			
			if (!object.Equals(Entity.VoiRatingId, value))
			{
				Entity.VoiRatingId = value;

				AddConditionalIsDirty();
				OnVoiRatingIdChanged();
			}
			RaisePropertyChanged(() => VoiRatingId);
		}
	}
}
public System.String VoiRatingImpact
{
	get
	{
		return Entity != null
			? Entity.VoiRatingImpact
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnVoiRatingImpactChanging(ref value);
			
			if (!object.Equals(Entity.VoiRatingImpact, value))
			{
				Entity.VoiRatingImpact = value;

				AddConditionalIsDirty();
				OnVoiRatingImpactChanged();
			}
			RaisePropertyChanged(() => VoiRatingImpact);
		}
	}
}
public System.Nullable<System.Decimal> RightShipValue
{
	get
	{
		return Entity != null
			? Entity.RightShipValue
			: default(System.Nullable<System.Decimal>);
	}
	set
	{
		if (Entity != null)
		{
		
			OnRightShipValueChanging(ref value);
			
			if (!object.Equals(Entity.RightShipValue, value))
			{
				Entity.RightShipValue = value;

				AddConditionalIsDirty();
				OnRightShipValueChanged();
			}
			RaisePropertyChanged(() => RightShipValue);
		}
	}
}
public System.String GHGRating
{
	get
	{
		return Entity != null
			? Entity.GHGRating
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnGHGRatingChanging(ref value);
			
			if (!object.Equals(Entity.GHGRating, value))
			{
				Entity.GHGRating = value;

				AddConditionalIsDirty();
				OnGHGRatingChanged();
			}
			RaisePropertyChanged(() => GHGRating);
		}
	}
}
public System.String GHGRatingBackgroundColor
{
	get
	{
		return Entity != null
			? Entity.GHGRatingBackgroundColor
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnGHGRatingBackgroundColorChanging(ref value);
			
			if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
			{
				Entity.GHGRatingBackgroundColor = value;

				AddConditionalIsDirty();
				OnGHGRatingBackgroundColorChanged();
			}
			RaisePropertyChanged(() => GHGRatingBackgroundColor);
		}
	}
}
public System.String GHGRatingFontColor
{
	get
	{
		return Entity != null
			? Entity.GHGRatingFontColor
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnGHGRatingFontColorChanging(ref value);
			
			if (!object.Equals(Entity.GHGRatingFontColor, value))
			{
				Entity.GHGRatingFontColor = value;

				AddConditionalIsDirty();
				OnGHGRatingFontColorChanged();
			}
			RaisePropertyChanged(() => GHGRatingFontColor);
		}
	}
}
public System.Nullable<System.Decimal> CIIRatingValue
{
	get
	{
		return Entity != null
			? Entity.CIIRatingValue
			: default(System.Nullable<System.Decimal>);
	}
	set
	{
		if (Entity != null)
		{
		
			OnCIIRatingValueChanging(ref value);
			
			if (!object.Equals(Entity.CIIRatingValue, value))
			{
				Entity.CIIRatingValue = value;

				AddConditionalIsDirty();
				OnCIIRatingValueChanged();
			}
			RaisePropertyChanged(() => CIIRatingValue);
		}
	}
}
public System.String CIIRatingGrade
{
	get
	{
		return Entity != null
			? Entity.CIIRatingGrade
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnCIIRatingGradeChanging(ref value);
			
			if (!object.Equals(Entity.CIIRatingGrade, value))
			{
				Entity.CIIRatingGrade = value;

				AddConditionalIsDirty();
				OnCIIRatingGradeChanged();
			}
			RaisePropertyChanged(() => CIIRatingGrade);
		}
	}
}
public System.String CIIRatingColor
{
	get
	{
		return Entity != null
			? Entity.CIIRatingColor
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnCIIRatingColorChanging(ref value);
			
			if (!object.Equals(Entity.CIIRatingColor, value))
			{
				Entity.CIIRatingColor = value;

				AddConditionalIsDirty();
				OnCIIRatingColorChanged();
			}
			RaisePropertyChanged(() => CIIRatingColor);
		}
	}
}
public System.Nullable<System.Decimal> CIIAttainedValue
{
	get
	{
		return Entity != null
			? Entity.CIIAttainedValue
			: default(System.Nullable<System.Decimal>);
	}
	set
	{
		if (Entity != null)
		{
		
			OnCIIAttainedValueChanging(ref value);
			
			if (!object.Equals(Entity.CIIAttainedValue, value))
			{
				Entity.CIIAttainedValue = value;

				AddConditionalIsDirty();
				OnCIIAttainedValueChanged();
			}
			RaisePropertyChanged(() => CIIAttainedValue);
		}
	}
}
public System.String PLK_ID_RecordType
{
	get
	{
		return Entity != null
			? Entity.PLK_ID_RecordType
			: null;
	}
	set
	{
		if (Entity != null)
		{
		
			OnPLK_ID_RecordTypeChanging(ref value);
			
			if (!object.Equals(Entity.PLK_ID_RecordType, value))
			{
				Entity.PLK_ID_RecordType = value;

				AddConditionalIsDirty();
				OnPLK_ID_RecordTypeChanged();
			}
			RaisePropertyChanged(() => PLK_ID_RecordType);
		}
	}
}
/// <summary>
/// Created on first read and reused after that. Cleanup drops it, so a later read would build a
/// fresh instance; the voyage-reporting command works the same way.
/// </summary>
private RelayCommand _viewVOIDetailsCommand;
public RelayCommand ViewVOIDetailsCommand
{
	get
	{
		return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(
			ViewVOIDetails));
	}
}
private RelayCommand _navigateVoyageReportingCommand;
public RelayCommand NavigateVoyageReportingCommand
{
	get
	{
		return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(
			NavigateVoyageReport));
	}
}
/// <summary>
/// Initializes a new instance of the <see cref="DrillAndCampaignOverviewDetailViewModel" /> class.
/// </summary>
/// <param name="context">The navigation context in which this view model is being used.</param>
public DrillAndCampaignOverviewDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
	: base(new DrillAndCampaignOverviewDetail(), context, true, isStartMarkingDirty, true)
{	
	OnCreated();
	// Runs after the base constructor has stored the new entity, so Entity is available to the
	// derived values computed here.
	OnInitialised();
}

private void OnInitialised()
{
	// Reads the wrapper property, which yields null when Entity is null. The age calculation
	// therefore runs even without an entity.
	VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);

	if (Entity != null)
	{
		// Each list is mapped only when it has at least one element. An empty list leaves the
		// collection, its pie flag and any selected collection at their defaults.
		if (Entity.NotPlannedDetail != null && Entity.NotPlannedDetail.Any())
		{
			// Each entity row is wrapped with the constant 2 and the landing type for its bucket.
			// Its ActionCommandMethod points at ActionMethod, so row actions reach this view
			// model's handler.
			NotPlannedDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel>(NavigationContext, Entity.NotPlannedDetail.Select(x => new DrillCampaignStatisticsResponseViewModel(NavigationContext, x, 2, DrillAndCampaignLandingType.NotPlannedType) { ActionCommandMethod = ActionMethod }));
			// All(count == 0) is true only when every row is zero, so the pie shows if any row has
			// a count. The same test runs on DueCount and OverdueCount below.
			IsNotPlannedPieVisible = Entity.NotPlannedDetail.All(x => x.NotPlannedCount == 0) ? false : true;
		}
		if (Entity.DueDetail != null && Entity.DueDetail.Any())
		{
			DueDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel>(NavigationContext, Entity.DueDetail.Select(x => new DrillCampaignStatisticsResponseViewModel(NavigationContext, x, 2, DrillAndCampaignLandingType.DueType) { ActionCommandMethod = ActionMethod }));
			IsDuePieVisible = Entity.DueDetail.All(x => x.DueCount == 0) ? false : true;
			// Unlike the not-planned bucket, the due and overdue buckets also get a one-item
			// selection list. Its single row has Value 1 and is built without a navigation
			// context.
			SelectedDueDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> { new DrillCampaignStatisticsResponseViewModel() { Value = 1 } };
		}
		if (Entity.OverdueDetail != null && Entity.OverdueDetail.Any())
		{
			OverdueDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel>(NavigationContext, Entity.OverdueDetail.Select(x => new DrillCampaignStatisticsResponseViewModel(NavigationContext, x, 2, DrillAndCampaignLandingType.OverdueType) { ActionCommandMethod = ActionMethod }));
			IsOverduePieVisible = Entity.OverdueDetail.All(x => x.OverdueCount == 0) ? false : true;
			SelectedOverdueDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> { new DrillCampaignStatisticsResponseViewModel() { Value = 1 } };
		}
	}
	
	// Either a non-blank GHG rating or any CII value, including zero, makes this true. For
	// example, CIIRatingValue 0 with no GHG rating gives true.
	_hasOtherRatings = !string.IsNullOrWhiteSpace(GHGRating) || CIIRatingValue.HasValue;
	RaisePropertyChanged(() => HasOtherRatings);

}

/// <summary>
/// Single callback shared by all child rows. It reads ActionCommandMethod at call time, so a
/// handler assigned after construction is still used, and a handler cleared by Cleanup stops
/// forwarding.
/// </summary>
private void ActionMethod(LandingPageDetails details)
{
	if (ActionCommandMethod != null)
	{
		ActionCommandMethod(details);
	}
}

/// <summary>
/// Passes only the vessel id. When Entity is null, the id read here is null and is passed along as
/// is.
/// </summary>
private void ViewVOIDetails()
{
	var parameter = new CommonViewNavigationParameter
	{
		VesselId = VesselId,
	};

	VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, parameter);
}

private void NavigateVoyageReport()
{
	// The filter window runs from one month before to one month after the current local time.
	// AddMonths clamps the day to the target month's length, so a 31st maps to the last day of a
	// shorter month. The preview carries the id, name and built date read from the wrapped entity.
	VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
	{
		VesselId = VesselId,
		FilterStartDate = DateTime.Now.AddMonths(-1),
		FilterEndDate = DateTime.Now.AddMonths(1),
		VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview { Id = VesselId, Name = VesselName, VesselBuiltDate = VesselBuiltDate }
	});
}

/// <summary>
/// Each owned collection and the sentinel value is cleaned up and its field nulled. The fields are
/// touched directly, so no change notifications fire. A second call finds nulls and skips them.
/// </summary>
public override void Cleanup()
{
	if (_notPlannedDetail != null)
	{
		_notPlannedDetail.Cleanup();
		_notPlannedDetail = null;
	}
	if (_dueDetail != null)
	{
		_dueDetail.Cleanup();
		_dueDetail = null;
	}
	if (_overdueDetail != null)
	{
		_overdueDetail.Cleanup();
		_overdueDetail = null;
	}
	if (_selectedDueDetail != null)
	{
		_selectedDueDetail.Cleanup();
		_selectedDueDetail = null;
	}
	if (_selectedOverdueDetail != null)
	{
		_selectedOverdueDetail.Cleanup();
		_selectedOverdueDetail = null;
	}
	if (_vesselSentinelValue != null)
	{
		_vesselSentinelValue.Cleanup();
		_vesselSentinelValue = null;
	}
	// Clearing the handler detaches the owner, so any row action that reaches ActionMethod
	// afterwards is ignored.
	ActionCommandMethod = null;
	_navigateVoyageReportingCommand = null;
	_viewVOIDetailsCommand = null;

	// Base cleanup runs last, after this class has released what it owns.
	base.Cleanup();
}
	/// <summary>
	/// Hooks called by the property setters. Each Changing hook runs before the comparison and
	/// receives the value by reference. Each Changed hook runs only after the entity has actually
	/// taken a new value.
	/// </summary>
	partial void OnVesselIdChanging(ref System.String value);
	partial void OnVesselIdChanged();
	partial void OnVesselNameChanging(ref System.String value);
	partial void OnVesselNameChanged();
	partial void OnVesselDescriptionChanging(ref System.String value);
	partial void OnVesselDescriptionChanged();
	partial void OnVesselBuiltDateChanging(ref System.Nullable<System.DateTime> value);
	partial void OnVesselBuiltDateChanged();
	partial void OnIsNextPositionAvailableChanging(ref System.Boolean value);
	partial void OnIsNextPositionAvailableChanged();
	partial void OnVoiRatingValueChanging(ref System.Nullable<System.Int32> value);
	partial void OnVoiRatingValueChanged();
	partial void OnVoiRatingColorChanging(ref System.String value);
	partial void OnVoiRatingColorChanged();
	partial void OnVoiRatingIdChanging(ref System.String value);
	partial void OnVoiRatingIdChanged();
	partial void OnVoiRatingImpactChanging(ref System.String value);
	partial void OnVoiRatingImpactChanged();
	partial void OnRightShipValueChanging(ref System.Nullable<System.Decimal> value);
	partial void OnRightShipValueChanged();
	partial void OnGHGRatingChanging(ref System.String value);
	partial void OnGHGRatingChanged();
	partial void OnGHGRatingBackgroundColorChanging(ref System.String value);
	partial void OnGHGRatingBackgroundColorChanged();
	partial void OnGHGRatingFontColorChanging(ref System.String value);
	partial void OnGHGRatingFontColorChanged();
	partial void OnCIIRatingValueChanging(ref System.Nullable<System.Decimal> value);
	partial void OnCIIRatingValueChanged();
	partial void OnCIIRatingGradeChanging(ref System.String value);
	partial void OnCIIRatingGradeChanged();
	partial void OnCIIRatingColorChanging(ref System.String value);
	partial void OnCIIRatingColorChanged();
	partial void OnCIIAttainedValueChanging(ref System.Nullable<System.Decimal> value);
	partial void OnCIIAttainedValueChanged();
	partial void OnPLK_ID_RecordTypeChanging(ref System.String value);
	partial void OnPLK_ID_RecordTypeChanged();
} // End of class
} // End of namespace
