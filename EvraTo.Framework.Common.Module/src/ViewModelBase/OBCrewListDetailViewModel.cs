/*
 * Wraps one OBCrewListDetail record so that a row of an onboard crew list can be bound, edited,
 * validated and navigated from. Almost every public property reads and writes straight through to
 * the wrapped Entity. A setter marks the wrapper dirty only when the value really changes and then
 * raises a change notification; a few setters also run handlers that adjust related fields or
 * invoke the public Action callbacks. The constructor derives display and state flags once from
 * the entity: full names, days left, the planning status code and colour, and the sync and sign-on
 * flags. Callers pick a rule set by calling CreateAddCrewValidations or
 * CreateValidationForSyncCrew, and the two relay commands route to crew summary or onboard crewing
 * screens depending on vessel view and a security permission.
 */
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class OBCrewListDetailViewModel : BaseEntityWrapper<OBCrewListDetail>
	{

		#region Property Changed Events

		/// <summary>
		/// On Checked changed event
		/// </summary>
		public Action OnIncludeImoChecked;

		/// <summary>
		/// On Supply Type change event
		/// </summary>
		public Action OnSupplyTypeChange;

		/// <summary>
		/// On property changed action.
		/// </summary>
		public new Action SelectionChanged;

		/// <summary>
		/// On Is ACCESS TO SHIPSURE changed
		/// </summary>
		public Action OnAccessToShipsureChanged;

		/// <summary>
		/// On Value updated action.
		/// </summary>
		public Action OnValueUpdated;

		#endregion


		#region Full Properties

		/// <summary>
		/// Gets or sets the Set id.
		/// </summary>
		public string SetId
		{
			// When no entity is wrapped, this getter and every other entity-backed getter return
			// null or the type's default, so bindings show empty values instead of throwing.
			get { return (Entity != null) ? Entity.SetId : null; }
			// Every entity-backed setter follows this shape: write only when the value differs,
			// record dirtiness only for a real change, and raise the notification in both cases
			// while an entity exists.
			set
			{
				// With no entity the assignment is dropped silently: there is no write, no dirty
				// mark and no notification.
				if (Entity != null)
				{
					// object.Equals treats two nulls as equal and compares strings by content, so
					// assigning the same id again, or null over null, leaves the entity untouched
					// and the wrapper clean.
					if (!object.Equals(Entity.SetId, value))
					{
						Entity.SetId = value;
						// AddConditionalIsDirty comes from the base wrapper and is reached only
						// after the entity value has actually changed.
						AddConditionalIsDirty();
					}

					// Raised even when the value was unchanged, so listeners hear about every
					// assignment while an entity exists, not only about real changes.
					RaisePropertyChanged(() => SetId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Rank id.
		/// </summary>
		public string RankId
		{
			get { return (Entity != null) ? Entity.RankId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RankId, value))
					{
						Entity.RankId = value;
						AddConditionalIsDirty();
						// The partial OnRankIdChanged hook runs only after a real change and after
						// the dirty mark. The RankId notification follows it, so any properties
						// the hook changes are notified before RankId is.
						OnRankIdChanged();
					}
					RaisePropertyChanged(() => RankId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Rank.
		/// </summary>
		public string Rank
		{
			get { return (Entity != null) ? Entity.Rank : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Rank, value))
					{
						Entity.Rank = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Rank);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Rank description.
		/// </summary>
		public string RankDescription
		{
			get { return (Entity != null) ? Entity.RankDescription : null; }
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

		/// <summary>
		/// Gets or sets the Crew id.
		/// </summary>
		public string CrewId
		{
			get { return (Entity != null) ? Entity.CrewId : null; }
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

		/// <summary>
		/// Gets or sets the Safe Manning.
		/// </summary>
		public bool SafeManning
		{
			get { return (Entity != null) ? Entity.SafeManning : default(bool); }
			set
			{
				if (Entity != null)
				{
					// For this bool both operands are boxed and compared by value, so assigning
					// true over true counts as no change.
					if (!object.Equals(Entity.SafeManning, value))
					{
						Entity.SafeManning = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SafeManning);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Department short name.
		/// </summary>
		public string DepartmentShortName
		{
			get { return (Entity != null) ? Entity.DepartmentShortName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DepartmentShortName, value))
					{
						Entity.DepartmentShortName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DepartmentShortName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Department name.
		/// </summary>
		public string DepartmentName
		{
			get { return (Entity != null) ? Entity.DepartmentName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DepartmentName, value))
					{
						Entity.DepartmentName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DepartmentName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Nationality.
		/// </summary>
		public string Nationality
		{
			get { return (Entity != null) ? Entity.Nationality : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Nationality, value))
					{
						Entity.Nationality = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Nationality);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Crew first name.
		/// </summary>
		public string CrewFirstName
		{
			get { return (Entity != null) ? Entity.CrewFirstName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewFirstName, value))
					{
						Entity.CrewFirstName = value;
						AddConditionalIsDirty();
						// The partial OnCrewFirstNameChanged hook runs only on a real change.
						// CrewFullName is rebuilt only by SetRelieverAndCrewFullName, and this
						// setter does not call that method.
						OnCrewFirstNameChanged();
					}

					RaisePropertyChanged(() => CrewFirstName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Crew middle name.
		/// </summary>
		public string CrewMiddleName
		{
			get { return (Entity != null) ? Entity.CrewMiddleName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewMiddleName, value))
					{
						Entity.CrewMiddleName = value;
						AddConditionalIsDirty();
						OnCrewMiddleNameChanged();
					}

					RaisePropertyChanged(() => CrewMiddleName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Crew last name.
		/// </summary>
		public string CrewLastName
		{
			get { return (Entity != null) ? Entity.CrewLastName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewLastName, value))
					{
						Entity.CrewLastName = value;
						AddConditionalIsDirty();
						// As with the other crew name parts, this setter does not rebuild
						// CrewFullName. The partial hook runs before the CrewLastName notification
						// is raised.
						OnCrewLastNameChanged();
					}

					RaisePropertyChanged(() => CrewLastName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Cabin name.
		/// </summary>
		public string CabinName
		{
			get { return (Entity != null) ? Entity.CabinName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CabinName, value))
					{
						Entity.CabinName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CabinName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Crew sign on.
		/// </summary>
		public DateTime? CrewSignOn
		{
			get { return (Entity != null) ? Entity.CrewSignOn : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					// An empty nullable date boxes to null, so clearing an already empty date is
					// no change. Two set dates compare by their full date and time, so moving only
					// the time of day still counts as a change.
					if (!object.Equals(Entity.CrewSignOn, value))
					{
						// CrewSignOn is read by both validation sets and by the two navigation
						// methods, which treat a present sign-on date as enough reason to
						// navigate.
						Entity.CrewSignOn = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewSignOn);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Crew due relief.
		/// </summary>
		public DateTime? CrewDueRelief
		{
			get { return (Entity != null) ? Entity.CrewDueRelief : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					// DaysLeft is derived from this date only in OnInitialised, so changing the
					// date here does not refresh DaysLeft.
					if (!object.Equals(Entity.CrewDueRelief, value))
					{
						Entity.CrewDueRelief = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewDueRelief);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Crew status.
		/// </summary>
		public CrewStatus? CrewStatus
		{
			// With no entity this returns null, not an enum member.
			get { return (Entity != null) ? Entity.CrewStatus : default(CrewStatus?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewStatus, value))
					{
						// IsOverLap reads CrewStatus but has no notification of its own, so
						// bindings to IsOverLap are not told when this value changes.
						Entity.CrewStatus = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewStatus);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Reliever id.
		/// </summary>
		public string RelieverId
		{
			get { return (Entity != null) ? Entity.RelieverId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RelieverId, value))
					{
						Entity.RelieverId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RelieverId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Reliever first name.
		/// </summary>
		public string RelieverFirstName
		{
			get { return (Entity != null) ? Entity.RelieverFirstName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RelieverFirstName, value))
					{
						Entity.RelieverFirstName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RelieverFirstName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Reliever middle name.
		/// </summary>
		public string RelieverMiddleName
		{
			get { return (Entity != null) ? Entity.RelieverMiddleName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RelieverMiddleName, value))
					{
						Entity.RelieverMiddleName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RelieverMiddleName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Reliever last name.
		/// </summary>
		public string RelieverLastName
		{
			get { return (Entity != null) ? Entity.RelieverLastName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RelieverLastName, value))
					{
						// RelieverFullName is built from this and the other reliever name parts
						// only in SetRelieverAndCrewFullName, which no reliever setter calls.
						Entity.RelieverLastName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RelieverLastName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Notes.
		/// </summary>
		public string Notes
		{
			get { return (Entity != null) ? Entity.Notes : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Notes, value))
					{
						Entity.Notes = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Notes);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Extension.
		/// </summary>
		public int? Extension
		{
			get { return (Entity != null) ? Entity.Extension : default(int?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Extension, value))
					{
						// ContractExtension is composed from Extension and ExtensionUnit on every
						// read, but this setter does not notify it. A bound ContractExtension
						// refreshes only when something else raises its notification.
						Entity.Extension = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Extension);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Extension unit.
		/// </summary>
		public string ExtensionUnit
		{
			get { return (Entity != null) ? Entity.ExtensionUnit : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ExtensionUnit, value))
					{
						Entity.ExtensionUnit = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ExtensionUnit);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Overlap days.
		/// </summary>
		public int? OverLapDays
		{
			get { return (Entity != null) ? Entity.OverLapDays : default(int?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OverLapDays, value))
					{
						Entity.OverLapDays = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => OverLapDays);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Contract length.
		/// </summary>
		public int? ContractLength
		{
			get { return (Entity != null) ? Entity.ContractLength : default(int?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ContractLength, value))
					{
						Entity.ContractLength = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ContractLength);
				}
			}
		}


		/// <summary>
		/// Gets or sets the Contract length description.
		/// </summary>
		public string ContractLengthDescription
		{
			get { return (Entity != null) ? Entity.ContractLengthDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ContractLengthDescription, value))
					{
						Entity.ContractLengthDescription = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ContractLengthDescription);
				}
			}
		}

		/// <summary>
		/// Gets or sets the SVL id.
		/// </summary>
		public string SvlId
		{
			get { return (Entity != null) ? Entity.SvlId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SvlId, value))
					{
						Entity.SvlId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SvlId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Status id.
		/// </summary>
		public string StatusId
		{
			get { return (Entity != null) ? Entity.StatusId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => StatusId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Rank sequence number.
		/// </summary>
		public int RankSequenceNumber
		{
			// RankSequenceNumber is a value type, so it reads as 0 when no entity is wrapped.
			get { return (Entity != null) ? Entity.RankSequenceNumber : default(int); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RankSequenceNumber, value))
					{
						Entity.RankSequenceNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RankSequenceNumber);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Planning status id.
		/// </summary>
		public string PlanningStatusId
		{
			get { return (Entity != null) ? Entity.PlanningStatusId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PlanningStatusId, value))
					{
						// The short code, colour and description derived from this id are set only
						// by SetStatusShortCode, which this setter does not call.
						Entity.PlanningStatusId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PlanningStatusId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Service active status id.
		/// </summary>
		public int ServiceActiveStatusId
		{
			get { return (Entity != null) ? Entity.ServiceActiveStatusId : default(int); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ServiceActiveStatusId, value))
					{
						Entity.ServiceActiveStatusId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ServiceActiveStatusId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Line up.
		/// </summary>
		public string LineUp
		{
			get { return (Entity != null) ? Entity.LineUp : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.LineUp, value))
					{
						Entity.LineUp = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => LineUp);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Crew personal rank id.
		/// </summary>
		public string CrewPersonalRankId
		{
			get { return (Entity != null) ? Entity.CrewPersonalRankId : null; }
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

		/// <summary>
		/// Gets or sets the Berth count.
		/// </summary>
		public int BerthCount
		{
			get { return (Entity != null) ? Entity.BerthCount : default(int); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.BerthCount, value))
					{
						Entity.BerthCount = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => BerthCount);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Crw id tp.
		/// </summary>
		public string CrwIdTp
		{
			get { return (Entity != null) ? Entity.CrwIdTp : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrwIdTp, value))
					{
						Entity.CrwIdTp = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrwIdTp);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Last login in seafarer portal.
		/// </summary>
		public DateTime? LastLoginInSeafarerPortal
		{
			get { return (Entity != null) ? Entity.LastLoginInSeafarerPortal : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.LastLoginInSeafarerPortal, value))
					{
						Entity.LastLoginInSeafarerPortal = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => LastLoginInSeafarerPortal);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Cmp id.
		/// </summary>
		public string CmpId
		{
			get { return (Entity != null) ? Entity.CmpId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CmpId, value))
					{
						Entity.CmpId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CmpId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Company name.
		/// </summary>
		public string CompanyName
		{
			get { return (Entity != null) ? Entity.CompanyName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CompanyName, value))
					{
						Entity.CompanyName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CompanyName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Is active in work and rest.
		/// </summary>
		public bool IsActiveInWorkAndRest
		{
			// OnDepIdChanged may clear this flag, and the sync-crew sign-off rule skips its
			// future-date check while the flag is true.
			get { return (Entity != null) ? Entity.IsActiveInWorkAndRest : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsActiveInWorkAndRest, value))
					{
						Entity.IsActiveInWorkAndRest = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsActiveInWorkAndRest);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Vessel id.
		/// </summary>
		public string VesselId
		{
			get { return (Entity != null) ? Entity.VesselId : null; }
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

		/// <summary>
		/// Gets or sets the Port id.
		/// </summary>
		public string PortId
		{
			get { return (Entity != null) ? Entity.PortId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PortId, value))
					{
						Entity.PortId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PortId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Pcn number.
		/// </summary>
		public string PcnNumber
		{
			get { return (Entity != null) ? Entity.PcnNumber : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PcnNumber, value))
					{
						Entity.PcnNumber = value;
						AddConditionalIsDirty();
						// The partial OnPcnNumberChanged hook runs after a real change.
						// IsMatchingIds compares PcnNumber with UserPcn, is computed only in
						// OnInitialised, and is not refreshed by this setter.
						OnPcnNumberChanged();
					}

					RaisePropertyChanged(() => PcnNumber);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Gender.
		/// </summary>
		public string Gender
		{
			get { return (Entity != null) ? Entity.Gender : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Gender, value))
					{
						Entity.Gender = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Gender);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Date of birth.
		/// </summary>
		public DateTime? DateOfBirth
		{
			get { return (Entity != null) ? Entity.DateOfBirth : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DateOfBirth, value))
					{
						Entity.DateOfBirth = value;
						AddConditionalIsDirty();
						// The partial hook runs only on a real change. The date-of-birth
						// validation rule checks only that a date is present and imposes no range.
						OnDateOfBirthChanged();
					}

					RaisePropertyChanged(() => DateOfBirth);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Seamans book number.
		/// </summary>
		public string SeamansBookNumber
		{
			get { return (Entity != null) ? Entity.SeamansBookNumber : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SeamansBookNumber, value))
					{
						Entity.SeamansBookNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SeamansBookNumber);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Agency name.
		/// </summary>
		public string AgencyName
		{
			get { return (Entity != null) ? Entity.AgencyName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.AgencyName, value))
					{
						Entity.AgencyName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AgencyName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Rank short code.
		/// </summary>
		public string RankShortCode
		{
			get { return (Entity != null) ? Entity.RankShortCode : null; }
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

		/// <summary>
		/// Gets or sets the Dep id.
		/// </summary>
		public string DepId
		{
			get { return (Entity != null) ? Entity.DepId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DepId, value))
					{
						Entity.DepId = value;
						AddConditionalIsDirty();
						// OnDepIdChanged may switch IsActiveInWorkAndRest off through that
						// property's own setter. That change is marked and notified before the
						// DepId notification is raised.
						OnDepIdChanged();
					}

					RaisePropertyChanged(() => DepId);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Usr id.
		/// </summary>
		public string UsrId
		{
			get { return (Entity != null) ? Entity.UsrId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UsrId, value))
					{
						Entity.UsrId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => UsrId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Is active.
		/// </summary>
		public bool IsActive
		{
			get { return (Entity != null) ? Entity.IsActive : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsActive, value))
					{
						// IsCrewSignOn, IsCrewSignedOff, DaysLeft and the IMO inclusion default
						// are derived from IsActive only in OnInitialised, so changing IsActive
						// later leaves them as they were.
						Entity.IsActive = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsActive);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Place of birth.
		/// </summary>
		public string PlaceOfBirth
		{
			get { return (Entity != null) ? Entity.PlaceOfBirth : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PlaceOfBirth, value))
					{
						Entity.PlaceOfBirth = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PlaceOfBirth);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Supply type.
		/// </summary>
		public string OblIdSupplyType
		{
			get { return (Entity != null) ? Entity.OblIdSupplyType : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OblIdSupplyType, value))
					{
						Entity.OblIdSupplyType = value;
						AddConditionalIsDirty();
						// OnOblIdSupplyTypeChanged recomputes IsAgencyNameMandatory, clears
						// AgencyName and raises OnSupplyTypeChange before the OblIdSupplyType
						// notification. Handlers therefore already see the new value on the
						// entity.
						OnOblIdSupplyTypeChanged();
					}
					RaisePropertyChanged(() => OblIdSupplyType);
				}

			}
		}

		/// <summary>
		/// Gets or sets the IsAccessToShipsure.
		/// </summary>
		public bool IsAccessToShipsure
		{
			get { return (Entity != null) ? Entity.IsAccessToShipsure : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsAccessToShipsure, value))
					{
						Entity.IsAccessToShipsure = value;
						AddConditionalIsDirty();
						// OnAccessToShipsureChanged fires only on a real change of this flag, not
						// on every assignment.
						OnIsAccessToShipsureChanged();
					}

					RaisePropertyChanged(() => IsAccessToShipsure);
				}
			}
		}

		/// <summary>
		/// Gets or sets the IsIncludeInIMOCrewList.
		/// </summary>
		public bool IsIncludeInIMOCrewList
		{
			get { return (Entity != null) ? Entity.IsIncludeInIMOCrewList : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsIncludeInIMOCrewList, value))
					{
						Entity.IsIncludeInIMOCrewList = value;
						AddConditionalIsDirty();
						// The OnIncludeImoChecked callback fires for both checking and unchecking,
						// and only when the value really changes.
						OnIsIncludeInIMOCrewListChanged();
					}

					RaisePropertyChanged(() => IsIncludeInIMOCrewList);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Supply type name.
		/// </summary>
		public string SupplyType
		{
			get { return (Entity != null) ? Entity.SupplyType : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SupplyType, value))
					{
						Entity.SupplyType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SupplyType);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Current Appraisal Status.
		/// </summary>
		public string CurrentAppraisalStatus
		{
			get { return (Entity != null) ? Entity.CurrentAppraisalStatus : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CurrentAppraisalStatus, value))
					{
						Entity.CurrentAppraisalStatus = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CurrentAppraisalStatus);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Current Appraisal Date.
		/// </summary>
		public DateTime? CurrentAppraisalDate
		{
			get { return (Entity != null) ? Entity.CurrentAppraisalDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CurrentAppraisalDate, value))
					{
						Entity.CurrentAppraisalDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CurrentAppraisalDate);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Document Type.
		/// </summary>
		public string DocumentType
		{
			get { return (Entity != null) ? Entity.DocumentType : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DocumentType, value))
					{
						Entity.DocumentType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DocumentType);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Country Name.
		/// </summary>
		public string CountryName
		{
			get { return (Entity != null) ? Entity.CountryName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CountryName, value))
					{
						Entity.CountryName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CountryName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Sign off port id.
		/// </summary>
		public string SignOffPortId
		{
			get { return (Entity != null) ? Entity.SignOffPortId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SignOffPortId, value))
					{
						Entity.SignOffPortId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SignOffPortId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Sign on port.
		/// </summary>
		public string SignOnPort
		{
			get { return (Entity != null) ? Entity.SignOnPort : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SignOnPort, value))
					{
						Entity.SignOnPort = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SignOnPort);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Sign off port.
		/// </summary>
		public string SignOffPort
		{
			get { return (Entity != null) ? Entity.SignOffPort : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SignOffPort, value))
					{
						Entity.SignOffPort = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SignOffPort);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Current appraisal status id.
		/// </summary>
		public string CurrentAppraisalStatusId
		{
			get { return (Entity != null) ? Entity.CurrentAppraisalStatusId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CurrentAppraisalStatusId, value))
					{
						Entity.CurrentAppraisalStatusId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CurrentAppraisalStatusId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Shipsure last login.
		/// </summary>
		public DateTime? ShipsureLastLogin
		{
			get { return (Entity != null) ? Entity.ShipsureLastLogin : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ShipsureLastLogin, value))
					{
						Entity.ShipsureLastLogin = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ShipsureLastLogin);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Role identifier.
		/// </summary>
		public string RoleIdentifier
		{
			get { return (Entity != null) ? Entity.RoleIdentifier : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RoleIdentifier, value))
					{
						Entity.RoleIdentifier = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RoleIdentifier);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Email address.
		/// </summary>
		public string EmailAddress
		{
			get { return (Entity != null) ? Entity.EmailAddress : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.EmailAddress, value))
					{
						Entity.EmailAddress = value;
						AddConditionalIsDirty();
						// The partial hook also runs when OnIsEmailUseForLoginChanged assigns the
						// address, because that handler goes through this setter.
						OnEmailAddressChanged();
					}

					RaisePropertyChanged(() => EmailAddress);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Shipsure role.
		/// </summary>
		public string ShipsureRole
		{
			get { return (Entity != null) ? Entity.ShipsureRole : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ShipsureRole, value))
					{
						Entity.ShipsureRole = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ShipsureRole);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Wrk id.
		/// </summary>
		public string WrkId
		{
			get { return (Entity != null) ? Entity.WrkId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.WrkId, value))
					{
						Entity.WrkId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => WrkId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Office sign on date.
		/// </summary>
		public DateTime? OfficeSignOnDate
		{
			get { return (Entity != null) ? Entity.OfficeSignOnDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OfficeSignOnDate, value))
					{
						Entity.OfficeSignOnDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => OfficeSignOnDate);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Office sign off date.
		/// </summary>
		public DateTime? OfficeSignOffDate
		{
			get { return (Entity != null) ? Entity.OfficeSignOffDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OfficeSignOffDate, value))
					{
						Entity.OfficeSignOffDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => OfficeSignOffDate);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Is email use for login.
		/// </summary>
		public bool IsEmailUseForLogin
		{
			get { return (Entity != null) ? Entity.IsEmailUseForLogin : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsEmailUseForLogin, value))
					{
						Entity.IsEmailUseForLogin = value;
						AddConditionalIsDirty();
						// OnIsEmailUseForLoginChanged may assign EmailAddress and always updates
						// IsEmailAddressReadonly. Both changes are notified before the
						// IsEmailUseForLogin notification.
						OnIsEmailUseForLoginChanged();
					}

					RaisePropertyChanged(() => IsEmailUseForLogin);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Personal email address.
		/// </summary>
		public string PersonalEmailAddress
		{
			get { return (Entity != null) ? Entity.PersonalEmailAddress : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PersonalEmailAddress, value))
					{
						Entity.PersonalEmailAddress = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PersonalEmailAddress);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Job code.
		/// </summary>
		public string JobCode
		{
			get { return (Entity != null) ? Entity.JobCode : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.JobCode, value))
					{
						Entity.JobCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => JobCode);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Cost center.
		/// </summary>
		public string CostCenter
		{
			get { return (Entity != null) ? Entity.CostCenter : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CostCenter, value))
					{
						Entity.CostCenter = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CostCenter);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Team name.
		/// </summary>
		public string TeamName
		{
			get { return (Entity != null) ? Entity.TeamName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TeamName, value))
					{
						Entity.TeamName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TeamName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Sign off reason.
		/// </summary>
		public string SignOffReason
		{
			get { return (Entity != null) ? Entity.SignOffReason : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SignOffReason, value))
					{
						Entity.SignOffReason = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SignOffReason);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Is crew structure applicable.
		/// </summary>
		public bool IsCrewStructureApplicable
		{
			get { return (Entity != null) ? Entity.IsCrewStructureApplicable : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsCrewStructureApplicable, value))
					{
						Entity.IsCrewStructureApplicable = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsCrewStructureApplicable);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Team id.
		/// </summary>
		public string TeamId
		{
			get { return (Entity != null) ? Entity.TeamId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TeamId, value))
					{
						Entity.TeamId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TeamId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the User id.
		/// </summary>
		public string UserId
		{
			get { return (Entity != null) ? Entity.UserId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UserId, value))
					{
						Entity.UserId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => UserId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Is on board crew rank temporary.
		/// </summary>
		public bool IsOnBoardCrewRankTemporary
		{
			get { return (Entity != null) ? Entity.IsOnBoardCrewRankTemporary : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsOnBoardCrewRankTemporary, value))
					{
						Entity.IsOnBoardCrewRankTemporary = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsOnBoardCrewRankTemporary);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Global id.
		/// </summary>
		public string GlobalId
		{
			get { return (Entity != null) ? Entity.GlobalId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.GlobalId, value))
					{
						Entity.GlobalId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => GlobalId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the User pcn.
		/// </summary>
		public string UserPcn
		{
			get { return (Entity != null) ? Entity.UserPcn : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UserPcn, value))
					{
						Entity.UserPcn = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => UserPcn);
				}
			}
		}

		#endregion

		#region Private backing property

		/// <summary>
		/// Remembered email address, captured from the entity in OnInitialised.
		/// OnIsEmailUseForLoginChanged reads and updates it to restore the address when login by
		/// email is switched back on.
		/// </summary>
		private string _priviousEmailAddress;
		/// <summary>
		/// These fields hold state that lives only in the view model and is never written to the
		/// wrapped OBCrewListDetail, so changing them never marks the wrapper dirty.
		/// </summary>
		private string _numberControlLabel;
		private bool _isViewMode;
		private bool _isDocDetailsToValidate;
		private bool _isDueDateToValidate;
		private bool _dueDateValidateOnCurrentDate;
		private bool _isCrewSelected;
		private string _certificateNumber;
		private DateTime? _crwissueDate;
		private DateTime? _issueDate;
		private string _certNumber;
		private string _planningStatusShortCode;
		private string _planningStatusDescription;
		private KPI _planningStatusColour;
		private string _crewFullName;
		private string _relieverFullName;
		private int? _daysLeft;
		private bool _isdocDetailMandatory;
		private KPI _daysLeftForeground;
		private int _serialNumber;
		private bool _isCrewValid;
		private bool _isUnsycnCrewMember;
		private bool _isUnsyncFromManage;
		private bool _isAgencyNamemandatory;
		private bool _isChecked;
		private bool _isCheckBoxEnable;
		private string _nationalityDescription;
		private string _supplyTypeDescription;
		private string _documentTypeDesc;
		private bool _isNewCrew;
		/// <summary>
		/// Nested document view models; when set, Cleanup cleans them up and then drops the
		/// references.
		/// </summary>
		private UnsyncCrewDocumentDetailViewModel _passportDetail;
		private UnsyncCrewDocumentDetailViewModel _sribDetail;
		private bool _isNoAccessLabelInvisible;
		private bool _isCrewSignedOff;
		private bool _isEmailAddressReadonly;
		private bool _isAgencyNameMandatory;
		private string _pcnNumberLabel;
		private bool _isCrewSignOn;
		private bool _isMatchingIds;

		/// <summary>
		/// Email expression
		/// </summary>
		private readonly Regex _emailRegex = new Regex(@"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\Z", RegexOptions.IgnoreCase);

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="context">Instance to context object.</param>
		/// <param name="isStartMarkingDirty">Indicates whether isMarking dirty.</param>
		public OBCrewListDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
			base(new OBCrewListDetail(), context, true, isStartMarkingDirty, true)
		{
			// Runs after the base constructor has stored the new OBCrewListDetail, so every value
			// read comes from that fresh entity. The public Action fields cannot be assigned yet,
			// so any callback raised during initialisation reaches no handler.
			OnInitialised();
		}
		/// <summary>
		/// Method to Initialise
		/// </summary>
		private void OnInitialised()
		{
			//Set IsCrewSignOn
			IsCrewSignOn = !string.IsNullOrWhiteSpace(CrewId) && !string.IsNullOrWhiteSpace(CrwIdTp) &&
				   !string.IsNullOrWhiteSpace(SetId) && !IsActive;
			//Set Reliever Full name and Crew Full Name
			SetRelieverAndCrewFullName();

			// Counts whole calendar days from today to the due-relief date, using CrewDueRelief as
			// it stands before the office-date fallback below. An inactive row or a missing date
			// gives null. Example: today the 10th and relief on the 15th gives 5; relief on the
			// 8th gives -2.
			DaysLeft = !IsActive ? default(int?) :
				(!CrewDueRelief.HasValue ? default(int?) : (CrewDueRelief.Value.Date - DateTime.Today.Date).Days);
			// Fills the planning status short code, colour and description from PlanningStatusId.
			// A null or unrecognised id leaves them at their field defaults.
			SetStatusShortCode();
			// Every row starts out marked valid.
			IsCrewValid = true;
			// A row is an unsynced crew member when it has no SvlId but does have a CrwIdTp.
			// GetCrewPersonalDetails uses this flag to send the row to the edit screen instead of
			// the summary or details screens.
			IsUnsycnCrewMember = string.IsNullOrWhiteSpace(SvlId) && !string.IsNullOrWhiteSpace(CrwIdTp);
			// True when both CrwIdTp and CrewId are filled, whatever SvlId holds.
			IsUnsyncFromManage = !string.IsNullOrWhiteSpace(CrwIdTp) && !string.IsNullOrWhiteSpace(CrewId);
			// Signed off means the row is inactive yet carries at least one crew identifier. An
			// inactive row with neither CrwIdTp nor CrewId does not count as signed off.
			IsCrewSignedOff = !IsActive && (!string.IsNullOrWhiteSpace(CrwIdTp) || !string.IsNullOrWhiteSpace(CrewId));
			// Active rows with both an SvlId and a CrewId are forced into the IMO crew list. Rows
			// failing the test keep whatever the entity holds.
			if (!string.IsNullOrWhiteSpace(SvlId) && !string.IsNullOrWhiteSpace(CrewId) && IsActive)
			{
				// Assigned through the property, so a change from false is passed to
				// AddConditionalIsDirty like any edit.
				IsIncludeInIMOCrewList = true;
			}
			// Seeds the remembered address before any toggle of IsEmailUseForLogin, so the first
			// switch back on can restore the address loaded with the entity.
			_priviousEmailAddress = Entity != null ? Entity.EmailAddress : null;
			// The no-access label is hidden only for rows that have neither a CrewId nor a
			// CrwIdTp.
			IsNoAccessLabelInvisible = string.IsNullOrWhiteSpace(CrewId) && string.IsNullOrWhiteSpace(CrwIdTp);
			// Office dates are used as a fallback only when both crew dates are missing. If either
			// one is set, both crew dates are kept as they are.
			if (Entity != null && !Entity.CrewSignOn.HasValue && !Entity.CrewDueRelief.HasValue)
			{
				// Written to the entity directly rather than through the properties, so the
				// fallback causes no dirty mark and no change notification.
				Entity.CrewSignOn = Entity.OfficeSignOnDate;
				Entity.CrewDueRelief = Entity.OfficeSignOffDate;
			}
			// True when a PcnNumber exists and UserPcn is blank or different. Example: PcnNumber
			// A1 with UserPcn A1 gives false; UserPcn A2 or an empty UserPcn gives true; a blank
			// PcnNumber always gives false.
			IsMatchingIds = !string.IsNullOrWhiteSpace(Entity.PcnNumber) && (string.IsNullOrWhiteSpace(Entity.UserPcn) || Entity.UserPcn != Entity.PcnNumber);
		}
		/// <summary>
		/// Method for DepId changed
		/// </summary>
		private void OnDepIdChanged()
		{
			// When the department changes to SUPERN while the row is active in work and rest, that
			// flag is cleared. Moving away from SUPERN later does not set it back.
			if (IsActiveInWorkAndRest && !string.IsNullOrWhiteSpace(DepId) &&
				DepId == "SUPERN")
			{
				// Goes through the property setter, so the change is marked dirty and notified
				// like a user edit.
				IsActiveInWorkAndRest = false;
			}
		}

		/// <summary>
		/// Method for Supply Type value changed
		/// </summary>
		private void OnOblIdSupplyTypeChanged()
		{
			//Set flag for agency name
			IsAgencyNameMandatory = !IsViewMode && !string.IsNullOrWhiteSpace(OblIdSupplyType) && OblIdSupplyType == COBSupplyTypeEnum.RidingSquad.GetKeyValue();
			//Clear Agency name
			AgencyName = null;
			//Raise Event
			if (OnSupplyTypeChange != null)
			{
				// Raised after IsAgencyNameMandatory and AgencyName have been updated.
				// OnSupplyTypeChange is a public Action field, so any holder can replace the whole
				// handler instead of adding to it.
				OnSupplyTypeChange.Invoke();
			}
		}

		/// <summary>
		/// On IsAccessToShipsure change set event
		/// </summary>
		private void OnIsAccessToShipsureChanged()
		{
			if (OnAccessToShipsureChanged != null)
			{
				// Invoked only when a handler has been assigned; the null check keeps a row with
				// no listener from throwing.
				OnAccessToShipsureChanged.Invoke();
			}
		}

		/// <summary>
		/// On IsIncludeInIMOCrewList change set event
		/// </summary>
		private void OnIsIncludeInIMOCrewListChanged()
		{
			if (OnIncludeImoChecked != null)
			{
				// Raised from the IsIncludeInIMOCrewList setter after the entity value has changed
				// and been marked dirty.
				OnIncludeImoChecked.Invoke();
			}
		}

		/// <summary>
		/// On IsEmailUseForLogin change set the email address
		/// </summary>
		private void OnIsEmailUseForLoginChanged()
		{
			// Switching login by email on tries three things in order. It first restores the
			// remembered address. Failing that, a row with SetId and CrewId but no current address
			// gets PersonalEmailAddress. Otherwise the current address becomes the remembered one.
			if (IsEmailUseForLogin)
			{
				if (!string.IsNullOrWhiteSpace(_priviousEmailAddress))
				{
					// Restores the address remembered from the entity or from an earlier toggle,
					// replacing any address typed in the meantime.
					EmailAddress = _priviousEmailAddress;
				}
				else
				{
					if (!string.IsNullOrWhiteSpace(SetId) && !string.IsNullOrWhiteSpace(CrewId) && string.IsNullOrWhiteSpace(EmailAddress))
					{
						EmailAddress = PersonalEmailAddress;
					}
					else
					{
						// There is nothing to restore or copy, so the current address, possibly
						// blank, becomes the remembered value.
						_priviousEmailAddress = EmailAddress;
					}
				}
			}
			else
			{
				// Switching off always clears the login address. For an existing crew the
				// remembered value survives, so switching on again restores it.
				EmailAddress = null;
				if (IsNewCrew)
				{
					// For a new crew the memory is dropped too, so a later switch on has nothing
					// to restore and falls through to the other branches.
					_priviousEmailAddress = null;
				}
			}
			// In edit mode the address is read-only while login by email is off; in view mode this
			// flag stays false. It is recomputed only here, not when IsViewMode changes.
			IsEmailAddressReadonly = !IsViewMode && !IsEmailUseForLogin;
		}
		#endregion

		#region Additional Properties

		/// <summary>
		/// Property to show contract extension
		/// </summary>
		public string ContractExtension => Entity != null ? Entity.Extension.GetValueOrDefault().ToString() + " " + ExtensionUnit : null;


		/// <summary>
		/// Property to show whether the crew is in overlap
		/// </summary>
		public bool IsOverLap
		{
			get
			{
				if (Entity != null)
				{
					// A null CrewStatus falls back to the enum's default value before the
					// comparison. A missing entity gives false.
					return Entity.CrewStatus.GetValueOrDefault() == EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus.Overlap;
				}
				return false;
			}
		}

		#endregion

		#region Relay Commands

		/// <summary>
		/// Gets or sets the navigate crew profile command.
		/// </summary>
		public RelayCommand<object> NavigateCrewDetailsCommand => _navigateCrewDetailsCommand ??
		(_navigateCrewDetailsCommand = new RelayCommand<object>(GetCrewDetails));

		/// <summary>
		/// _navigate crew details command.
		/// </summary>
		private RelayCommand<object> _navigateCrewDetailsCommand;

		/// <summary>
		/// Gets or sets the navigate crew profile command.
		/// </summary>
		public RelayCommand NavigateCrewPersonalDetailsCommand => _navigateCrewPersonalDetailsCommand ??
		(_navigateCrewPersonalDetailsCommand = new RelayCommand(GetCrewPersonalDetails));

		/// <summary>
		/// _navigate crew personal details command.
		/// </summary>
		private RelayCommand _navigateCrewPersonalDetailsCommand;
		#endregion

		#region Additional Methods

		/// <summary>
		/// Sets the supply type from the global settings
		/// </summary>
		private void GetSolmeLixName()
		{
			// Takes CrewSupplyType from the global settings when it is set. Otherwise SupplyType
			// is assigned its own value, which the setter treats as no change apart from raising
			// the notification.
			SupplyType = (VMService.ModuleService.GlobalSettings != null &&
						  !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.CrewSupplyType)) ?
				VMService.ModuleService.GlobalSettings.CrewSupplyType : SupplyType;
		}

		/// <summary>
		/// Method to Set the Planning short code for list page
		/// </summary>
		public void SetStatusShortCode()
		{
			// A null id leaves the short code, colour and description unchanged. Each branch
			// compares the id by string equality with one planning status key, and an id that
			// matches none also leaves all three unchanged.
			if (PlanningStatusId != null)
			{
				if (PlanningStatusId == CrewPlanningStatus.OffWork.GetKeyValue())
				{
					// The short code comes from the enum member's description and the description
					// from its name. The Overlap branch at the end reverses this.
					PlanningStatusShortCode = CrewPlanningStatus.OffWork.GetDescription();
					PlanningStatusColour = KPI.Red;
					PlanningStatusDescription = CrewPlanningStatus.OffWork.ToString();
				}
				else if (PlanningStatusId == CrewPlanningStatus.DueRelief.GetKeyValue())
				{
					PlanningStatusShortCode = CrewPlanningStatus.DueRelief.GetDescription();
					PlanningStatusColour = KPI.Green;
					PlanningStatusDescription = CrewPlanningStatus.DueRelief.ToString();
				}
				else if (PlanningStatusId == CrewPlanningStatus.OnBoard.GetKeyValue())
				{
					PlanningStatusShortCode = CrewPlanningStatus.OnBoard.GetDescription();
					PlanningStatusColour = KPI.Neutral;
					PlanningStatusDescription = CrewPlanningStatus.OnBoard.ToString();
				}
				else if (PlanningStatusId == CrewPlanningStatus.ReliefDue.GetKeyValue())
				{
					PlanningStatusShortCode = CrewPlanningStatus.ReliefDue.GetDescription();
					// ReliefDue and HomeLi share Amber, so the colour alone does not tell them
					// apart; the short code does.
					PlanningStatusColour = KPI.Amber;
					PlanningStatusDescription = CrewPlanningStatus.ReliefDue.ToString();
				}
				else if (PlanningStatusId == CrewPlanningStatus.CheckedOut.GetKeyValue())
				{
					PlanningStatusShortCode = CrewPlanningStatus.CheckedOut.GetDescription();
					// CheckedOut and Overlap share Crimson.
					PlanningStatusColour = KPI.Crimson;
					PlanningStatusDescription = CrewPlanningStatus.CheckedOut.ToString();
				}
				else if (PlanningStatusId == CrewPlanningStatus.PlanningConfirmed.GetKeyValue())
				{
					PlanningStatusShortCode = CrewPlanningStatus.PlanningConfirmed.GetDescription();
					PlanningStatusColour = KPI.Turquoise;
					PlanningStatusDescription = CrewPlanningStatus.PlanningConfirmed.ToString();
				}
				else if (PlanningStatusId == CrewPlanningStatus.PlanningNotConfirmed.GetKeyValue())
				{
					PlanningStatusShortCode = CrewPlanningStatus.PlanningNotConfirmed.GetDescription();
					PlanningStatusColour = KPI.Orange;
					PlanningStatusDescription = CrewPlanningStatus.PlanningNotConfirmed.ToString();
				}
				else if (PlanningStatusId == CrewPlanningStatus.OutNS.GetKeyValue())
				{
					PlanningStatusShortCode = CrewPlanningStatus.OutNS.GetDescription();
					PlanningStatusColour = KPI.PowderBlue;
					PlanningStatusDescription = CrewPlanningStatus.OutNS.ToString(); ;
				}
				else if (PlanningStatusId == CrewPlanningStatus.HomeLi.GetKeyValue())
				{
					PlanningStatusShortCode = CrewPlanningStatus.HomeLi.GetDescription();
					PlanningStatusColour = KPI.Amber;
					PlanningStatusDescription = CrewPlanningStatus.HomeLi.ToString(); ;
				}
				else if (PlanningStatusId.Equals(EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus.Overlap.GetKeyValue()))
				{
					// The Overlap key comes from the crew status enum, not the planning status
					// enum. Here the short code is the key itself and the description is the enum
					// description.
					PlanningStatusShortCode = EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus.Overlap.GetKeyValue();
					PlanningStatusColour = KPI.Crimson;
					PlanningStatusDescription = EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus.Overlap.GetDescription();
				}
			}
		}

		/// <summary>
		/// Method to Set the Reliever & crew Full name
		/// </summary>
		public void SetRelieverAndCrewFullName()
		{
			// Builds "Last, First Middle". Without a last name the comma part is dropped, and
			// without a first name the middle name stands alone. Example: last L, first F, middle
			// M gives "L, F M". First F alone gives "F " with a trailing space, because
			// concatenating null adds nothing.
			RelieverFullName = (string.IsNullOrWhiteSpace(RelieverLastName) ?
				(!string.IsNullOrWhiteSpace(RelieverFirstName) ? RelieverFirstName + " " + RelieverMiddleName
																			   : RelieverMiddleName) :
				(RelieverLastName + ", " + (!string.IsNullOrWhiteSpace(RelieverFirstName)
					? RelieverFirstName + " " + RelieverMiddleName : RelieverMiddleName)));

			// The crew's own name follows the same rule. No name setter calls this method, so
			// CrewFullName changes only when the method is called.
			CrewFullName = (string.IsNullOrWhiteSpace(CrewLastName) ?
				(!string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " + CrewMiddleName : CrewMiddleName) :
				(CrewLastName + ", " + (!string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " + CrewMiddleName
						 : CrewMiddleName)));
		}

		/// <summary>
		/// Method to navigate to the crew details
		/// </summary>
		/// <param name="crewId">Crew Id</param>
		private void GetCrewDetails(object crewId)
		{
			// Proceeds when a sign-on date exists or the command parameter is a non-empty string.
			// A non-string parameter becomes null through the as cast, so it counts only when a
			// sign-on date is present.
			if (CrewSignOn.HasValue || !string.IsNullOrWhiteSpace(crewId as string))
			{
				// Outside vessel view, and with the OnboardCrewing security key granting
				// permission, navigation goes to the crew summary. Otherwise it goes to the
				// onboard crewing crew details screen.
				if (!IsVesselView && VMService.ModuleService.GetSecurityKey("OnboardCrewing",
					"ED2A34EC-4298-415C-9259-716ECAE562C3").Permission)
				{
					// The summary model takes its crew id from the command parameter and its names
					// from the reliever fields. The navigation call receives this row's own
					// CrewId.
					CrewWorkingListViewModel crewModel = new CrewWorkingListViewModel(NavigationContext, false)
					{
						CrewId = crewId as string,
						CrewForeName = RelieverFirstName,
						CrewSurName = RelieverLastName,
					};
					VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewModel, CrewId);
				}
				else
				{
					// A missing sign-on or sign-off date is passed as default(DateTime), not null,
					// together with the set, vessel and SvlId of this row.
					VMService.ModuleNavigationService.OnboardCrewing.CrewDetailsNavigation(new OnboardCrewingStartParameter
					{
						SetId = SetId,
						VesselId = VesselId,
						CrewId = crewId as string,
						SignOnDate = CrewSignOn != null ? CrewSignOn.Value : default,
						SignedOffDate = CrewDueRelief != null && CrewDueRelief.HasValue ? CrewDueRelief.Value
														   : default,
						SvlId = SvlId
					});
				}

			}
		}

		/// <summary>
		/// Method to show personal details
		/// </summary>
		private void GetCrewPersonalDetails()
		{
			// Unsynced crew members always go to the edit screen, opened with IsInEditMode false,
			// regardless of vessel view or permission. CrwIdTp and IsCrewStructureApplicable
			// travel with the request.
			if (IsUnsycnCrewMember)
			{
				VMService.ModuleNavigationService.OnboardCrewing.EditCrewNavigation(NavigationContext,
					new OnboardCrewingStartParameter
					{
						VesselId = VesselId,
						CrewId = CrewId,
						CrewIdTp = CrwIdTp,
						IsUnsyncCrew = IsUnsycnCrewMember,
						IsInEditMode = false,
						IsCrewStructureApplicable = IsCrewStructureApplicable
					});
			}
			else
			{
				// Uses the same permission rule as GetCrewDetails, but the summary model carries
				// this row's own CrewId and crew names.
				if (!IsVesselView && VMService.ModuleService.GetSecurityKey("OnboardCrewing",
					"ED2A34EC-4298-415C-9259-716ECAE562C3").Permission)
				{
					CrewWorkingListViewModel crewModel = new CrewWorkingListViewModel(NavigationContext, false)
					{
						CrewId = CrewId,
						CrewForeName = CrewFirstName,
						CrewSurName = CrewLastName
					};
					VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewModel, CrewId);
				}
				else
				{
					// In vessel view or without permission, navigation happens only when there is
					// a sign-on date or a CrewId. Otherwise the command does nothing.
					if (CrewSignOn.HasValue || !string.IsNullOrWhiteSpace(CrewId))
					{
						VMService.ModuleNavigationService.OnboardCrewing.CrewDetailsNavigation(new OnboardCrewingStartParameter
						{
							SetId = SetId,
							VesselId = VesselId,
							CrewId = CrewId,
							SignOnDate = CrewSignOn != null ? CrewSignOn.Value : default,
							SignedOffDate = CrewDueRelief != null && CrewDueRelief.HasValue ? CrewDueRelief.Value
															   : default,
							SvlId = SvlId
						});
					}
				}
			}
		}

		/// <summary>
		/// On value updated, raise event.
		/// </summary>
		private void RaiseOnValueUpdated()
		{
			if (OnValueUpdated != null)
			{
				// A null-checked invoke, so a row with no listener simply does nothing.
				OnValueUpdated.Invoke();
			}
		}

		#endregion

		#region Validations framework methods

		/// <summary>
		/// Perform validation
		/// </summary>
		public void CreateAddCrewValidations()
		{
			// Each rule is a lambda that reads current state whenever the base validation runs it,
			// and returns a message or an empty string for valid. With IsViewMode on, every blank
			// check in this set passes.
			AddPropertyValidation(() => CrewFirstName, () =>
			{
				return (!IsViewMode && string.IsNullOrWhiteSpace(CrewFirstName)) ? "First name cannot be blank." : string.Empty;
			});
			AddPropertyValidation(() => OblIdSupplyType, () =>
			{
				return (!IsViewMode && string.IsNullOrWhiteSpace(OblIdSupplyType)) ? "Person type cannot be blank." : string.Empty;
			});
			// Company name is required only when IsAgencyNameMandatory is set.
			// OnOblIdSupplyTypeChanged sets that flag for the riding squad supply type outside
			// view mode.
			AddPropertyValidation(() => AgencyName, () =>
			{
				return (!IsViewMode && IsAgencyNameMandatory && string.IsNullOrWhiteSpace(AgencyName)) ? "Company name cannot be blank." : string.Empty;
			});
			AddPropertyValidation(() => CrewLastName, () =>
			{
				return (!IsViewMode && string.IsNullOrWhiteSpace(CrewLastName)) ? "Last name cannot be blank." : string.Empty;
			});
			AddPropertyValidation(() => Gender, () =>
			{
				return (!IsViewMode && string.IsNullOrWhiteSpace(Gender)) ? "Gender cannot be blank." : string.Empty;
			});
			AddPropertyValidation(() => DateOfBirth, () =>
			{
				return (!IsViewMode && !DateOfBirth.HasValue) ? "Date of birth cannot be blank." : string.Empty;
			});
			AddPropertyValidation(() => Nationality, () =>
			{
				return (!IsViewMode && string.IsNullOrWhiteSpace(Nationality)) ? "Nationality cannot be blank." : string.Empty;
			});
			AddPropertyValidation(() => RankId, () =>
			{
				// A blank RankId fails only outside view mode, like the other required fields in
				// this set.
				return (!IsViewMode && string.IsNullOrWhiteSpace(RankId)) ?
				"Please enter rank; this field cannot be left blank." : string.Empty;
			});
			AddPropertyValidation(() => CrewSignOn, () =>
			{
				// A missing date fails only outside view mode, but the future-date check applies
				// in every mode. Example: today the 10th and sign-on on the 11th gives the
				// future-date message; any time on the 10th passes, because only dates are
				// compared.
				return (!IsViewMode && !CrewSignOn.HasValue) ? "Sign on date cannot be blank." : (CrewSignOn.HasValue && CrewSignOn.Value.Date > DateTime.Today.Date) ?
				"Sign on date cannot be greater than today's date." : string.Empty;
			});
			AddPropertyValidation(() => EmailAddress, () =>
			{
				// A blank address is an error only when it is used for login. Any non-blank
				// address must match _emailRegex, which ignores case and is anchored only at the
				// end by \Z.
				return (IsEmailUseForLogin && string.IsNullOrWhiteSpace(EmailAddress)) ? "Email address cannot be blank." :
				(!string.IsNullOrWhiteSpace(EmailAddress) && !_emailRegex.IsMatch(EmailAddress)) ? "Enter valid email id." : string.Empty;
			});
			AddPropertyValidation(() => CrewDueRelief, () =>
			{
				// The checks run in order and the first failure wins: a missing date when
				// IsDueDateToValidate, then sign-on later than sign-off, then a future date when
				// DueDateValidateOnCurrentDate. The ordering check compares full date and time, so
				// sign-on at 14:00 and sign-off at 09:00 on the same day fails.
				return (IsDueDateToValidate && !CrewDueRelief.HasValue) ? "Sign off date cannot be blank." : 
				(CrewDueRelief.HasValue && CrewSignOn.HasValue && CrewSignOn.Value > CrewDueRelief.Value) ?
				"Sign off date cannot be less than sign on date." :
				DueDateValidateOnCurrentDate && (CrewDueRelief.HasValue && CrewDueRelief.Value.Date > DateTime.Today) ?
				"Sign off date cannot be greater than today's date." : string.Empty;
			});
		}

		/// <summary>
		/// Method to show hide due date and email validation
		/// </summary>
		public void CreateValidationForSyncCrew()
		{
			AddPropertyValidation(() => CrewDueRelief, () =>
			{
				// The sync-crew version always requires a sign-off date and skips the future-date
				// check for rows active in work and rest. Example: with
				// DueDateValidateOnCurrentDate on and relief tomorrow, the row gets the error when
				// IsActiveInWorkAndRest is false and none when it is true.
				return (!CrewDueRelief.HasValue) ? "Sign off date cannot be blank." :
		(CrewDueRelief.HasValue && CrewSignOn.HasValue && CrewSignOn.Value > CrewDueRelief.Value) ?
		"Sign off date cannot be less than sign on date." :
		DueDateValidateOnCurrentDate && (CrewDueRelief.HasValue && !IsActiveInWorkAndRest &&
			CrewDueRelief.Value.Date > DateTime.Today) ?
		"Sign off date cannot be greater than today's date." : string.Empty;
			});
			AddPropertyValidation(() => EmailAddress, () =>
			{
				// The same email rule as in CreateAddCrewValidations: required only for login, and
				// otherwise checked against _emailRegex only when non-blank.
				return (IsEmailUseForLogin && string.IsNullOrWhiteSpace(EmailAddress)) ? "Email address cannot be blank." :
				(!string.IsNullOrWhiteSpace(EmailAddress) && !_emailRegex.IsMatch(EmailAddress)) ? "Enter valid email id." : string.Empty;
			});
		}

		#endregion

		#region Cleanup

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public override void Cleanup()
		{
			if (_navigateCrewDetailsCommand != null)
			{
				// Drops the lazily built crew details command, so a later read of
				// NavigateCrewDetailsCommand would build a new one.
				_navigateCrewDetailsCommand = null;
			}

			if (SelectionChanged != null)
			{
				// SelectionChanged hides a base member with new, so this clears only the field
				// declared in this class.
				SelectionChanged = null;
			}

			if (_passportDetail != null)
			{
				// The nested view model is cleaned up before the reference is dropped, so it can
				// release its own handlers first.
				_passportDetail.Cleanup();
				_passportDetail = null;
			}

			if (_sribDetail != null)
			{
				_sribDetail.Cleanup();
				_sribDetail = null;
			}

			if (OnValueUpdated != null)
			{
				// Clearing the callback stops RaiseOnValueUpdated from reaching a handler after
				// cleanup.
				OnValueUpdated = null;
			}

			// Base cleanup runs last, after this class has released its own references.
			base.Cleanup();
		}

		#endregion

		/// <summary>
		/// Partial hooks that the matching setters call only after a real change. Under C# rules a
		/// partial method with no implementing declaration is removed along with its calls, so
		/// these cost nothing unless implemented.
		/// </summary>
		partial void OnRankIdChanged();
		partial void OnCrewFirstNameChanged();
		partial void OnCrewMiddleNameChanged();
		partial void OnCrewLastNameChanged();
		partial void OnPcnNumberChanged();
		partial void OnDateOfBirthChanged();
		partial void OnEmailAddressChanged();

        /// <summary>
        /// This and the following flags are not stored on the entity. They raise a notification on
        /// every assignment, even for the same value, and never mark the wrapper dirty.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                // IsViewMode is read by the validation rules and by the supply-type and email
                // handlers. Setting it does not recompute IsAgencyNameMandatory or
                // IsEmailAddressReadonly.
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        public bool IsDueDateToValidate
        {
            get { return _isDueDateToValidate; }
            set
            {
                // Read only by the sign-off rule in CreateAddCrewValidations, where it makes a
                // missing sign-off date an error.
                _isDueDateToValidate = value;
                RaisePropertyChanged(() => IsDueDateToValidate);
            }
        }

        public bool DueDateValidateOnCurrentDate
        {
            get { return _dueDateValidateOnCurrentDate; }
            set
            {
                // Turns on the future-date check for the sign-off date in both validation sets.
                _dueDateValidateOnCurrentDate = value;
                RaisePropertyChanged(() => DueDateValidateOnCurrentDate);
            }
        }

        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                // Set together with PlanningStatusDescription and PlanningStatusColour by
                // SetStatusShortCode.
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        public KPI PlanningStatusColour
        {
            get { return _planningStatusColour; }
            set
            {
                _planningStatusColour = value;
                RaisePropertyChanged(() => PlanningStatusColour);
            }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                // Set by SetRelieverAndCrewFullName in the "Last, First Middle" form.
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        public string RelieverFullName
        {
            get { return _relieverFullName; }
            set
            {
                _relieverFullName = value;
                RaisePropertyChanged(() => RelieverFullName);
            }
        }

        public int? DaysLeft
        {
            get { return _daysLeft; }
            set
            {
                // Set once in OnInitialised; it is negative when the relief date has already
                // passed and null for inactive rows.
                _daysLeft = value;
                RaisePropertyChanged(() => DaysLeft);
            }
        }

        public bool IsCrewValid
        {
            get { return _isCrewValid; }
            set
            {
                _isCrewValid = value;
                RaisePropertyChanged(() => IsCrewValid);
            }
        }

        public bool IsUnsycnCrewMember
        {
            get { return _isUnsycnCrewMember; }
            set
            {
                // GetCrewPersonalDetails reads this to choose the edit screen over the summary and
                // details screens.
                _isUnsycnCrewMember = value;
                RaisePropertyChanged(() => IsUnsycnCrewMember);
            }
        }

        public bool IsUnsyncFromManage
        {
            get { return _isUnsyncFromManage; }
            set
            {
                _isUnsyncFromManage = value;
                RaisePropertyChanged(() => IsUnsyncFromManage);
            }
        }

        public bool IsNewCrew
        {
            get { return _isNewCrew; }
            set
            {
                // Read by OnIsEmailUseForLoginChanged: for a new crew, switching login by email
                // off also drops the remembered address.
                _isNewCrew = value;
                RaisePropertyChanged(() => IsNewCrew);
            }
        }

        public bool IsNoAccessLabelInvisible
        {
            get { return _isNoAccessLabelInvisible; }
            set
            {
                _isNoAccessLabelInvisible = value;
                RaisePropertyChanged(() => IsNoAccessLabelInvisible);
            }
        }

        public bool IsCrewSignedOff
        {
            get { return _isCrewSignedOff; }
            set
            {
                _isCrewSignedOff = value;
                RaisePropertyChanged(() => IsCrewSignedOff);
            }
        }

        public bool IsAgencyNameMandatory
        {
            get { return _isAgencyNameMandatory; }
            set
            {
                // Recomputed on each real supply type change and read by the company name
                // validation rule.
                _isAgencyNameMandatory = value;
                RaisePropertyChanged(() => IsAgencyNameMandatory);
            }
        }

        public bool IsEmailAddressReadonly
        {
            get { return _isEmailAddressReadonly; }
            set
            {
                // Recomputed only when IsEmailUseForLogin really changes.
                _isEmailAddressReadonly = value;
                RaisePropertyChanged(() => IsEmailAddressReadonly);
            }
        }

        public bool IsCrewSignOn
        {
            get { return _isCrewSignOn; }
            set
            {
                // Computed once in OnInitialised: true when CrewId, CrwIdTp and SetId are all
                // filled and the row is inactive.
                _isCrewSignOn = value;
                RaisePropertyChanged(() => IsCrewSignOn);
            }
        }

        public bool IsMatchingIds
        {
            get { return _isMatchingIds; }
            set
            {
                // Computed once in OnInitialised from PcnNumber and UserPcn and not refreshed when
                // either changes.
                _isMatchingIds = value;
                RaisePropertyChanged(() => IsMatchingIds);
            }
        }
	}
}
