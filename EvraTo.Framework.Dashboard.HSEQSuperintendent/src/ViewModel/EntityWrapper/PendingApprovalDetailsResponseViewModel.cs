/*
 * Wraps a PendingApprovalDetailsResponse entity for binding: most properties read and write
 * straight through to the wrapped Entity, while SerialNumber, CrewFullName and DaysForegroundColor
 * live only in this wrapper. Every proxy setter ignores the write when Entity is null, calls
 * AddConditionalIsDirty only when the value actually changes, and raises a change notification
 * whenever Entity is present, even for an equal value. The constructors that take or create an
 * entity call OnInitialised after the base constructor, which derives CrewFullName from the
 * surname and forename and picks a KPI color from PlannedToJoinInDays. These derived values are
 * computed only there; the proxy setters do not recompute them.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

// ReSharper disable once CheckNamespace
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.EntityWrapper;

public class PendingApprovalDetailsResponseViewModel
        : BaseEntityWrapper<PendingApprovalDetailsResponse>
{
    #region Backing fields

    /// <summary>
    /// These three fields are wrapper state, not entity data: their setters use the base Set helper
    /// and never write to Entity.
    /// </summary>
    private int _serialNumber;
    private string _crewFullName;
    private KPI _daysForegroundColor;
	#endregion

	#region public properties

	public int SerialNumber 
	{
		get { return _serialNumber; }
		// The lambda tells the base Set helper which property changed.
		set { base.Set(() => SerialNumber, ref _serialNumber, value); }
	}
	public string CrewFullName 
	{
		get { return _crewFullName; }
		set { base.Set(() => CrewFullName, ref _crewFullName, value); }
	}
    /// <summary>
    /// Holds KPI.Default or KPI.Delayed as chosen in OnInitialised; nothing else in this class
    /// assigns it.
    /// </summary>
    public KPI DaysForegroundColor 
    {
        get { return _daysForegroundColor; }
        set { base.Set(() => DaysForegroundColor, ref _daysForegroundColor, value); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Formats as "Surname, Forename": a surname "S" and forename "F" give "S, F". A null, empty or
    /// whitespace surname yields an empty string even when a forename exists, and this also covers
    /// a null Entity, whose CrewSurName reads as null. A surname with a null forename gives "S, "
    /// because string concatenation treats null as empty.
    /// </summary>
    private void SetCrewFullName()
    {
        CrewFullName = string.IsNullOrWhiteSpace(CrewSurName)
                               ? string.Empty
                               : CrewSurName + ", " + CrewForeName;
    }

	#endregion

	#region Entity proxy properties

	/// <summary>
	/// Pattern shared by every proxy property below: the getter returns the entity value, or the
	/// type's default when Entity is null; the setter does nothing without an Entity, compares with
	/// object.Equals so null values compare without throwing, writes and calls
	/// AddConditionalIsDirty only on a real change, then raises the change notification.
	/// </summary>
	public string ServiceId
	{
		get { return Entity != null ? Entity.ServiceId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.ServiceId, value))
				{
					Entity.ServiceId = value;
					AddConditionalIsDirty();
				}
				// Raised outside the equality check, so assigning the same value still notifies
				// bindings but never marks the wrapper dirty.
				RaisePropertyChanged(() => ServiceId);
			}
		}
	}

	public string CrewId
	{
		get { return Entity != null ? Entity.CrewId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewId, value))
				{
					Entity.CrewId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewId);
			}
		}
	}

	public string CrewForeName
	{
		get { return Entity != null ? Entity.CrewForeName : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewForeName, value))
				{
					Entity.CrewForeName = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewForeName);
			}
		}
	}

	/// <summary>
	/// CrewSurName and CrewForeName feed CrewFullName only in OnInitialised; setting either
	/// afterwards leaves CrewFullName unchanged.
	/// </summary>
	public string CrewSurName
	{
		get { return Entity != null ? Entity.CrewSurName : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewSurName, value))
				{
					Entity.CrewSurName = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewSurName);
			}
		}
	}

	public DateTime? CrewPlannedOn
	{
		// Nullable value-type properties use Entity?., so a missing entity reads as null rather
		// than a default date or number.
		get { return Entity?.CrewPlannedOn; }
		set
		{
			if (Entity != null)
			{
				// object.Equals compares the boxed values: two nulls are equal, while a null
				// against a date is unequal, so clearing a date counts as a change and marks the
				// wrapper dirty.
				if (!object.Equals(Entity.CrewPlannedOn, value))
				{
					Entity.CrewPlannedOn = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewPlannedOn);
			}
		}
	}

	public int? ElapsedHoursToApprove
	{
		get { return Entity?.ElapsedHoursToApprove; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.ElapsedHoursToApprove, value))
				{
					Entity.ElapsedHoursToApprove = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => ElapsedHoursToApprove);
			}
		}
	}

	public string PersonalCompanyNumber
	{
		get { return Entity != null ? Entity.PersonalCompanyNumber : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.PersonalCompanyNumber, value))
				{
					Entity.PersonalCompanyNumber = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => PersonalCompanyNumber);
			}
		}
	}

	public string NationalityId
	{
		get { return Entity != null ? Entity.NationalityId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.NationalityId, value))
				{
					Entity.NationalityId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => NationalityId);
			}
		}
	}

	public string NationalityDesc
	{
		get { return Entity != null ? Entity.NationalityDesc : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.NationalityDesc, value))
				{
					Entity.NationalityDesc = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => NationalityDesc);
			}
		}
	}

	public string VesselId
	{
		get { return Entity != null ? Entity.VesselId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.VesselId, value))
				{
					Entity.VesselId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => VesselId);
			}
		}
	}

	public string VesselName
	{
		get { return Entity != null ? Entity.VesselName : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.VesselName, value))
				{
					Entity.VesselName = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => VesselName);
			}
		}
	}

	public string RankId
	{
		get { return Entity != null ? Entity.RankId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.RankId, value))
				{
					Entity.RankId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RankId);
			}
		}
	}

	public string RankShortCode
	{
		get { return Entity != null ? Entity.RankShortCode : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.RankShortCode, value))
				{
					Entity.RankShortCode = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RankShortCode);
			}
		}
	}

	public string RankDescription
	{
		get { return Entity != null ? Entity.RankDescription : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.RankDescription, value))
				{
					Entity.RankDescription = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RankDescription);
			}
		}
	}

	public string RankCategoryDesc
	{
		get { return Entity != null ? Entity.RankCategoryDesc : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.RankCategoryDesc, value))
				{
					Entity.RankCategoryDesc = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RankCategoryDesc);
			}
		}
	}

	public DateTime? PlannedToJoinOn
	{
		get { return Entity?.PlannedToJoinOn; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.PlannedToJoinOn, value))
				{
					Entity.PlannedToJoinOn = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => PlannedToJoinOn);
			}
		}
	}

	/// <summary>
	/// Read once by OnInitialised to choose DaysForegroundColor; later assignments here do not
	/// change the color.
	/// </summary>
	public int? PlannedToJoinInDays
	{
		get { return Entity?.PlannedToJoinInDays; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.PlannedToJoinInDays, value))
				{
					Entity.PlannedToJoinInDays = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => PlannedToJoinInDays);
			}
		}
	}

	public string CrewPlannedBy
	{
		get { return Entity != null ? Entity.CrewPlannedBy : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewPlannedBy, value))
				{
					Entity.CrewPlannedBy = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewPlannedBy);
			}
		}
	}

	public int? CrewServiceMemoCount
	{
		get { return Entity?.CrewServiceMemoCount; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewServiceMemoCount, value))
				{
					Entity.CrewServiceMemoCount = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewServiceMemoCount);
			}
		}
	}

	public string CrewServiceLastMemoDesc
	{
		get { return Entity != null ? Entity.CrewServiceLastMemoDesc : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewServiceLastMemoDesc, value))
				{
					Entity.CrewServiceLastMemoDesc = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewServiceLastMemoDesc);
			}
		}
	}

	public string BerthId
	{
		get { return Entity != null ? Entity.BerthId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.BerthId, value))
				{
					Entity.BerthId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => BerthId);
			}
		}
	}

	public string CrewMobilisationCellId
	{
		get { return Entity != null ? Entity.CrewMobilisationCellId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewMobilisationCellId, value))
				{
					Entity.CrewMobilisationCellId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewMobilisationCellId);
			}
		}
	}

	/// <summary>
	/// Three states for bindings: null when there is no Entity or the entity holds no value,
	/// otherwise true or false.
	/// </summary>
	public bool? IsNANProcessRequired
	{
		get { return Entity?.IsNANProcessRequired; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.IsNANProcessRequired, value))
				{
					Entity.IsNANProcessRequired = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => IsNANProcessRequired);
			}
		}
	}

	public int? WageScaleRequiredType
	{
		get { return Entity?.WageScaleRequiredType; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.WageScaleRequiredType, value))
				{
					Entity.WageScaleRequiredType = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => WageScaleRequiredType);
			}
		}
	}

	public bool? IsWageScaleSettingRequired
	{
		get { return Entity?.IsWageScaleSettingRequired; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.IsWageScaleSettingRequired, value))
				{
					Entity.IsWageScaleSettingRequired = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => IsWageScaleSettingRequired);
			}
		}
	}

	public int? ContractDays
	{
		get { return Entity?.ContractDays; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.ContractDays, value))
				{
					Entity.ContractDays = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => ContractDays);
			}
		}
	}

	public string ContractLengthUnits
	{
		get { return Entity != null ? Entity.ContractLengthUnits : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.ContractLengthUnits, value))
				{
					Entity.ContractLengthUnits = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => ContractLengthUnits);
			}
		}
	}

	public string CrewWagesContractId
	{
		get { return Entity != null ? Entity.CrewWagesContractId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewWagesContractId, value))
				{
					Entity.CrewWagesContractId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewWagesContractId);
			}
		}
	}

	public string CrewContractDetailId
	{
		get { return Entity != null ? Entity.CrewContractDetailId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewContractDetailId, value))
				{
					Entity.CrewContractDetailId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewContractDetailId);
			}
		}
	}

	public string CrewPersonalRankId
	{
		get { return Entity != null ? Entity.CrewPersonalRankId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewPersonalRankId, value))
				{
					Entity.CrewPersonalRankId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewPersonalRankId);
			}
		}
	}

	public DateTime? ServiceEndDate
	{
		get { return Entity?.ServiceEndDate; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.ServiceEndDate, value))
				{
					Entity.ServiceEndDate = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => ServiceEndDate);
			}
		}
	}

	public bool IsBerthExpired
	{
		// Unlike the nullable flags, this is a plain bool, so a missing Entity reads as false
		// rather than null.
		get { return Entity != null ? Entity.IsBerthExpired : false; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.IsBerthExpired, value))
				{
					Entity.IsBerthExpired = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => IsBerthExpired);
			}
		}
	}

	public string RequirementId
	{
		get { return Entity != null ? Entity.RequirementId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.RequirementId, value))
				{
					Entity.RequirementId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RequirementId);
			}
		}
	}

	public string LOIStatus
	{
		get { return Entity != null ? Entity.LOIStatus : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.LOIStatus, value))
				{
					Entity.LOIStatus = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => LOIStatus);
			}
		}
	}

	public string CrewPlanningStatusId
	{
		get { return Entity != null ? Entity.CrewPlanningStatusId : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewPlanningStatusId, value))
				{
					Entity.CrewPlanningStatusId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewPlanningStatusId);
			}
		}
	}

	public string CrewPlanningStatusCode
	{
		get { return Entity != null ? Entity.CrewPlanningStatusCode : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewPlanningStatusCode, value))
				{
					Entity.CrewPlanningStatusCode = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewPlanningStatusCode);
			}
		}
	}

	public string CrewPlanningStatusDesc
	{
		get { return Entity != null ? Entity.CrewPlanningStatusDesc : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewPlanningStatusDesc, value))
				{
					Entity.CrewPlanningStatusDesc = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewPlanningStatusDesc);
			}
		}
	}

	public string CrewPlanningStatusColor
	{
		get { return Entity != null ? Entity.CrewPlanningStatusColor : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CrewPlanningStatusColor, value))
				{
					Entity.CrewPlanningStatusColor = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CrewPlanningStatusColor);
			}
		}
	}

	public string StatusNotes
	{
		get { return Entity != null ? Entity.StatusNotes : default; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.StatusNotes, value))
				{
					Entity.StatusNotes = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => StatusNotes);
			}
		}
	}

	/// <summary>
	/// CanApproveCrew and CanDisputeCrew are nullable, so a view sees null, not false, when no
	/// Entity is wrapped.
	/// </summary>
	public bool? CanApproveCrew
	{
		get { return Entity?.CanApproveCrew; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CanApproveCrew, value))
				{
					Entity.CanApproveCrew = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CanApproveCrew);
			}
		}
	}

	public bool? CanDisputeCrew
	{
		get { return Entity?.CanDisputeCrew; }
		set
		{
			if (Entity != null)
			{
				if (!object.Equals(Entity.CanDisputeCrew, value))
				{
					Entity.CanDisputeCrew = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CanDisputeCrew);
			}
		}
	}
	#endregion

	#region Constructor

	/// <summary>
	/// Defaults isStartMarkingDirty to true and forwards to the overload below.
	/// </summary>
	public PendingApprovalDetailsResponseViewModel(PendingApprovalDetailsResponse entity, INavigationContext context) : this(entity, context, true)
    { }

	/// <summary>
	/// A supplied entity is passed with false as the third base argument, whereas the context-only
	/// overload passes true with a new entity. OnInitialised must run after the base constructor,
	/// because it reads CrewSurName, CrewForeName and PlannedToJoinInDays through Entity.
	/// </summary>
	public PendingApprovalDetailsResponseViewModel(PendingApprovalDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
		: base(entity, context, false, isStartMarkingDirty, true)
    {
		OnInitialised();
    }

    /// <summary>
    /// Defaults isStartMarkingDirty to true and forwards to the overload that creates its own
    /// entity.
    /// </summary>
    public PendingApprovalDetailsResponseViewModel(INavigationContext context) : this(context, true) { }

    /// <summary>
    /// Wraps a newly constructed PendingApprovalDetailsResponse, so OnInitialised derives its
    /// values from whatever that new object holds.
    /// </summary>
    public PendingApprovalDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
        : base(new PendingApprovalDetailsResponse(), context, true, isStartMarkingDirty, true)
    {
		OnInitialised();
    }

    /// <summary>
    /// Runs only the base parameterless constructor and skips OnInitialised, so CrewFullName stays
    /// null and DaysForegroundColor keeps default(KPI) until someone sets them.
    /// </summary>
    public PendingApprovalDetailsResponseViewModel()
    { }

    /// <summary>
    /// Called from both initialising constructors; SetCrewFullName assigns through the CrewFullName
    /// setter, so bindings are notified of the derived name.
    /// </summary>
    private void OnInitialised()
    {
        SetCrewFullName();
        // The pattern "is null or >= 0" treats a missing value, 0 and positive counts alike: null,
        // 0 or 5 select KPI.Default, and only a negative count such as -3 selects KPI.Delayed.
        DaysForegroundColor = PlannedToJoinInDays is null or >= 0 ? KPI.Default : KPI.Delayed;
    }

	#endregion
}
