/*
 * Wraps one CrewTimesheetTrackerDetails entity so bindings can reach its fields. It holds no field
 * values of its own and reads and writes everything through the Entity that BaseEntityWrapper
 * keeps. Both constructors end by calling OnInitialised, which reads TimesheetStatusId, the
 * thirty-one Day values and CrewPayrollStatus once to set IsApproved, TotalOnboardDays and the
 * payroll colour and short code. Each setter compares the stored and incoming values with
 * object.Equals, writes and calls AddConditionalIsDirty only when they differ, then raises
 * PropertyChanged. CreateValidations tests the Day properties for blanks and uses FromDate to
 * decide which of Day29 to Day31 apply.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives
    using System;
    using System.Runtime.CompilerServices;

    using CommonServiceLocator;

    using EvraTo.Contracts.Custom.ZENNOZA;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    #endregion

    /// <summary>
    /// Represents an adapter for CrewTimesheetTrackerDetails
    /// </summary>
    public partial class CrewTimesheetTrackerDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.ZENNOZA.CrewTimesheetTrackerDetails>
    {


        #region Constructor

        /// <summary>
        /// Used when an entity already exists, so its current values decide the derived state. A
        /// TimesheetStatusId equal to the Approved key makes IsAdditionalColumnsEditable false from
        /// the start, while any other status, including null, leaves it true.
        /// </summary>
        public CrewTimesheetTrackerDetailsViewModel(CrewTimesheetTrackerDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // This must come after the base constructor has attached the entity, because every
            // value OnInitialised reads goes through Entity. The second constructor makes the same
            // call against a new, empty entity.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewTimesheetTrackerDetailsViewModel"/> class.
        /// </summary>
        public CrewTimesheetTrackerDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTimesheetTrackerDetails(), context, true,isStartMarkingDirty,true)
        {
            // Runs against the freshly created, empty entity, so the approval flag, the onboard
            // total and the payroll colour all reflect blank values at this point. They are not
            // recalculated here when an entity is loaded later.
            OnInitialised();
        }

        #endregion


		#region Public Properties

        /// <summary>
        /// Every property in this file follows the same pattern. A read on a missing entity returns
        /// the type's default. A write on a missing entity is dropped without any change
        /// notification. A write of an equal value still raises PropertyChanged, but does not mark
        /// the row dirty.
        /// </summary>
        public string PtsId
        {
            // A null Entity gives null here rather than throwing, so bindings can read the row
            // before an entity is attached.
            get { return Entity == null ? default(System.String) : Entity.PtsId; }
			// The incoming value is stored exactly as given, including null or an empty string. No
			// trimming, length or format check is applied, so any such rule belongs in validation.
			set
			{
				if (Entity != null)
				{
					// object.Equals treats two nulls as equal and compares strings by value, so
					// re-entering the same text does not dirty the row.
					if (!object.Equals(Entity.PtsId,value))
					{
						// This class has no backing field, so the entity's property is the only
						// storage. Code that reads Entity directly sees the edit at once, and
						// every getter returns whatever the current Entity holds.
						Entity.PtsId = value;
						// This runs after the assignment, so the entity already holds the new
						// value when AddConditionalIsDirty is called. A write that is skipped as
						// equal never reaches it.
						AddConditionalIsDirty();
					}
					// This is raised even when nothing changed, so bound controls refresh after a
					// rejected or repeated edit.
					RaisePropertyChanged(() => PtsId);
				}
			}
        }

        public string PpcId
        {
            get { return Entity == null ? default(System.String) : Entity.PpcId; }
			set
			{
				if (Entity != null)
				{
					// object.Equals is used rather than == so one comparison shape serves the
					// string, nullable date, decimal, bool and enum properties alike, and it copes
					// with null on either side.
					if (!object.Equals(Entity.PpcId,value))
					{
						Entity.PpcId = value;
						AddConditionalIsDirty();
					}
					// Raised after the assignment, so a handler that reads PpcId from inside
					// PropertyChanged already sees the new value.
					RaisePropertyChanged(() => PpcId);
				}
			}
        }

        /// <summary>
        /// The upper-case ID in PtkID differs from the Id spelling used by the other identifiers,
        /// so bindings and the notification expression must use this exact name.
        /// </summary>
        public string PtkID
        {
            get { return Entity == null ? default(System.String) : Entity.PtkID; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PtkID,value))
					{
						Entity.PtkID = value;
						AddConditionalIsDirty();
					}
					// The expression form names the property through code rather than a string, so
					// renaming PtkID keeps the notification in step.
					RaisePropertyChanged(() => PtkID);
				}
			}
        }

        public string CrwId
        {
            get { return Entity == null ? default(System.String) : Entity.CrwId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrwId,value))
					{
						Entity.CrwId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrwId);
				}
			}
        }

        public string SetId
        {
            get { return Entity == null ? default(System.String) : Entity.SetId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SetId,value))
					{
						Entity.SetId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SetId);
				}
			}
        }

        /// <summary>
        /// Only the rank identifier is written. RankShortCode and RankDescription are separate
        /// entity fields and keep their old text until they are set themselves, so a rank change
        /// that should show new text needs all three writes.
        /// </summary>
        public string RnkId
        {
            get { return Entity == null ? default(System.String) : Entity.RnkId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RnkId,value))
					{
						Entity.RnkId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RnkId);
				}
			}
        }

        public string RankShortCode
        {
            get { return Entity == null ? default(System.String) : Entity.RankShortCode; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RankShortCode,value))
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
            get { return Entity == null ? default(System.String) : Entity.RankDescription; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RankDescription,value))
					{
						Entity.RankDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RankDescription);
				}
			}
        }

        /// <summary>
        /// Same split as the rank fields: NatDescription is not refreshed when NatId changes.
        /// </summary>
        public string NatId
        {
            get { return Entity == null ? default(System.String) : Entity.NatId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.NatId,value))
					{
						Entity.NatId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NatId);
				}
			}
        }

        public string NatDescription
        {
            get { return Entity == null ? default(System.String) : Entity.NatDescription; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.NatDescription,value))
					{
						Entity.NatDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NatDescription);
				}
			}
        }

        /// <summary>
        /// For Nullable&lt;DateTime&gt;, object.Equals compares the boxed values. Null against null
        /// counts as unchanged, and null against a date counts as a change.
        /// </summary>
        public System.Nullable<DateTime> ActingDate
        {
            // default(Nullable<DateTime>) is null rather than DateTime.MinValue, so a missing
            // entity shows an empty date instead of year 1.
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.ActingDate; }
			set
			{
				if (Entity != null)
				{
					// Setting the same date twice leaves the dirty state untouched.
					if (!object.Equals(Entity.ActingDate,value))
					{
						Entity.ActingDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActingDate);
				}
			}
        }

        public System.Nullable<DateTime> StationArrivedDate
        {
            // Boxed DateTime values compare by ticks only. Two dates with equal ticks but a
            // different Kind, such as a local and an unspecified value, count as unchanged and do
            // not dirty the row.
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.StationArrivedDate; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.StationArrivedDate,value))
					{
						Entity.StationArrivedDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StationArrivedDate);
				}
			}
        }

        /// <summary>
        /// OnInitialised compares this against the Approved key to decide whether the row is
        /// read-only. Changing it later does not recompute IsApproved in the code shown.
        /// </summary>
        public string TimesheetStatusId
        {
            get { return Entity == null ? default(System.String) : Entity.TimesheetStatusId; }
			set
			{
				if (Entity != null)
				{
					// String equality here is ordinal. An id that differs only in letter case
					// counts as a change, and it also fails the Approved comparison in
					// OnInitialised.
					if (!object.Equals(Entity.TimesheetStatusId,value))
					{
						Entity.TimesheetStatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TimesheetStatusId);
				}
			}
        }

        public string TimesheetStatusDescription
        {
            // Stored separately from TimesheetStatusId. Writing one leaves the other as it was, so
            // the two can disagree if only one is set.
            get { return Entity == null ? default(System.String) : Entity.TimesheetStatusDescription; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TimesheetStatusDescription,value))
					{
						Entity.TimesheetStatusDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TimesheetStatusDescription);
				}
			}
        }

        /// <summary>
        /// Separate from CrewPayrollStatusShortCode, which is derived from the payroll status
        /// instead of being stored on the entity.
        /// </summary>
        public string TimesheetStatusShortCode
        {
            get { return Entity == null ? default(System.String) : Entity.TimesheetStatusShortCode; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TimesheetStatusShortCode,value))
					{
						Entity.TimesheetStatusShortCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TimesheetStatusShortCode);
				}
			}
        }

        /// <summary>
        /// Day values are nullable decimals. Null means the day is blank, which CreateValidations
        /// rejects, while 0 is a valid entry. OnInitialised counts null as 0 in the total.
        /// </summary>
        public System.Nullable<decimal> Day1
        {
            // A missing entity and a blank day both come back as null, so a caller cannot tell the
            // two apart from this value alone.
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day1; }
			set
			{
				if (Entity != null)
				{
					// The boxed decimal comparison is by value, so 1 and 1.0 count as the same
					// value and do not dirty the row.
					if (!object.Equals(Entity.Day1,value))
					{
						Entity.Day1 = value;
						// The dirty mark only happens on a real change. TotalOnboardDays is not
						// updated by this setter.
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day1);
				}
			}
        }

        /// <summary>
        /// Day2 to Day31 repeat Day1's getter and setter exactly, so a change to one day's
        /// behaviour has to be copied to all thirty-one. Only Day29 to Day31 differ, and only in
        /// how CreateValidations treats them for the month of FromDate.
        /// </summary>
        public System.Nullable<decimal> Day2
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day2; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day2,value))
					{
						Entity.Day2 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day2);
				}
			}
        }

        public System.Nullable<decimal> Day3
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day3; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day3,value))
					{
						Entity.Day3 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day3);
				}
			}
        }

        public System.Nullable<decimal> Day4
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day4; }
			set
			{
				if (Entity != null)
				{
					// No range or rounding check is made here. Values such as 0.5, 2 or a negative
					// number are stored as given and counted by OnInitialised at face value.
					if (!object.Equals(Entity.Day4,value))
					{
						Entity.Day4 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day4);
				}
			}
        }

        public System.Nullable<decimal> Day5
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day5; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day5,value))
					{
						Entity.Day5 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day5);
				}
			}
        }

        public System.Nullable<decimal> Day6
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day6; }
			set
			{
				if (Entity != null)
				{
					// Null against 0 counts as a change. Clearing a zero entry to blank therefore
					// dirties the row, and the blank check registered by CreateValidations then
					// returns its message for this day.
					if (!object.Equals(Entity.Day6,value))
					{
						Entity.Day6 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day6);
				}
			}
        }

        public System.Nullable<decimal> Day7
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day7; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day7,value))
					{
						Entity.Day7 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day7);
				}
			}
        }

        public System.Nullable<decimal> Day8
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day8; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day8,value))
					{
						Entity.Day8 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day8);
				}
			}
        }

        public System.Nullable<decimal> Day9
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day9; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day9,value))
					{
						Entity.Day9 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day9);
				}
			}
        }

        public System.Nullable<decimal> Day10
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day10; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day10,value))
					{
						Entity.Day10 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day10);
				}
			}
        }

        public System.Nullable<decimal> Day11
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day11; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day11,value))
					{
						Entity.Day11 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day11);
				}
			}
        }

        public System.Nullable<decimal> Day12
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day12; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day12,value))
					{
						Entity.Day12 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day12);
				}
			}
        }

        public System.Nullable<decimal> Day13
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day13; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day13,value))
					{
						Entity.Day13 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day13);
				}
			}
        }

        public System.Nullable<decimal> Day14
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day14; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day14,value))
					{
						Entity.Day14 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day14);
				}
			}
        }

        public System.Nullable<decimal> Day15
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day15; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day15,value))
					{
						Entity.Day15 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day15);
				}
			}
        }

        public System.Nullable<decimal> Day16
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day16; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day16,value))
					{
						Entity.Day16 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day16);
				}
			}
        }

        public System.Nullable<decimal> Day17
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day17; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day17,value))
					{
						Entity.Day17 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day17);
				}
			}
        }

        public System.Nullable<decimal> Day18
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day18; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day18,value))
					{
						Entity.Day18 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day18);
				}
			}
        }

        public System.Nullable<decimal> Day19
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day19; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day19,value))
					{
						Entity.Day19 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day19);
				}
			}
        }

        public System.Nullable<decimal> Day20
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day20; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day20,value))
					{
						Entity.Day20 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day20);
				}
			}
        }

        public System.Nullable<decimal> Day21
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day21; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day21,value))
					{
						Entity.Day21 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day21);
				}
			}
        }

        public System.Nullable<decimal> Day22
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day22; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day22,value))
					{
						Entity.Day22 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day22);
				}
			}
        }

        public System.Nullable<decimal> Day23
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day23; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day23,value))
					{
						Entity.Day23 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day23);
				}
			}
        }

        public System.Nullable<decimal> Day24
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day24; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day24,value))
					{
						Entity.Day24 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day24);
				}
			}
        }

        public System.Nullable<decimal> Day25
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day25; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day25,value))
					{
						Entity.Day25 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day25);
				}
			}
        }

        public System.Nullable<decimal> Day26
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day26; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day26,value))
					{
						Entity.Day26 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day26);
				}
			}
        }

        public System.Nullable<decimal> Day27
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day27; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day27,value))
					{
						Entity.Day27 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day27);
				}
			}
        }

        public System.Nullable<decimal> Day28
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day28; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day28,value))
					{
						Entity.Day28 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day28);
				}
			}
        }

        /// <summary>
        /// Whether Day29 is required depends on FromDate: it is skipped only in February of a
        /// non-leap year.
        /// </summary>
        public System.Nullable<decimal> Day29
        {
            // OnInitialised adds Day29 whatever the month. For a FromDate in February 2023, a
            // Day29 of 1 passes validation unchecked yet still raises TotalOnboardDays by 1.
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day29; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day29,value))
					{
						Entity.Day29 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day29);
				}
			}
        }

        /// <summary>
        /// Not required for any February, because only Day29 is added in the leap-year branch.
        /// </summary>
        public System.Nullable<decimal> Day30
        {
            // For any February, Day30 has no blank check, but a value left in it is still summed
            // into TotalOnboardDays. For example, 28 filled days of 1 plus Day30 = 1 totals 29.
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day30; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day30,value))
					{
						Entity.Day30 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day30);
				}
			}
        }

        /// <summary>
        /// Required only when FromDate's month has 31 days.
        /// </summary>
        public System.Nullable<decimal> Day31
        {
            // For a 30-day month such as June, Day31 is neither required nor left out of the
            // total, so keeping it empty is up to the caller.
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Day31; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Day31,value))
					{
						Entity.Day31 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Day31);
				}
			}
        }

        /// <summary>
        /// The audit fields go through the same setter pattern. Writing a new UpdatedBy or
        /// UpdatedOn value marks the row dirty just like an edited day, and rewriting the same
        /// value does not.
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity == null ? default(System.String) : Entity.UpdatedBy; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UpdatedBy,value))
					{
						Entity.UpdatedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedBy);
				}
			}
        }

        public System.Nullable<DateTime> UpdatedOn
        {
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.UpdatedOn; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UpdatedOn,value))
					{
						Entity.UpdatedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedOn);
				}
			}
        }

        /// <summary>
        /// The name parts are stored separately and nothing here joins them, so a full-name display
        /// must combine CrewForeName, CrewMiddleName and CrewSurName itself.
        /// </summary>
        public string CrewForeName
        {
            get { return Entity == null ? default(System.String) : Entity.CrewForeName; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewForeName,value))
					{
						Entity.CrewForeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewForeName);
				}
			}
        }

        public string CrewSurName
        {
            get { return Entity == null ? default(System.String) : Entity.CrewSurName; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewSurName,value))
					{
						Entity.CrewSurName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewSurName);
				}
			}
        }

        public string CrewMiddleName
        {
            get { return Entity == null ? default(System.String) : Entity.CrewMiddleName; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewMiddleName,value))
					{
						Entity.CrewMiddleName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewMiddleName);
				}
			}
        }

        public string CrewPCN
        {
            get { return Entity == null ? default(System.String) : Entity.CrewPCN; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewPCN,value))
					{
						Entity.CrewPCN = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewPCN);
				}
			}
        }

        /// <summary>
        /// Writes only the identifier. DepartmentName and DepartmentShortCode are not looked up or
        /// cleared when it changes.
        /// </summary>
        public string DepartmentId
        {
            get { return Entity == null ? default(System.String) : Entity.DepartmentId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DepartmentId,value))
					{
						Entity.DepartmentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DepartmentId);
				}
			}
        }

        public string DepartmentName
        {
            get { return Entity == null ? default(System.String) : Entity.DepartmentName; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DepartmentName,value))
					{
						Entity.DepartmentName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DepartmentName);
				}
			}
        }

        public string DepartmentShortCode
        {
            get { return Entity == null ? default(System.String) : Entity.DepartmentShortCode; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DepartmentShortCode,value))
					{
						Entity.DepartmentShortCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DepartmentShortCode);
				}
			}
        }

        /// <summary>
        /// No ordering check ties SignOnDate to SignOffDate in this class. Each setter accepts any
        /// date, including a sign-on later than the sign-off.
        /// </summary>
        public System.Nullable<DateTime> SignOnDate
        {
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.SignOnDate; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SignOnDate,value))
					{
						Entity.SignOnDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SignOnDate);
				}
			}
        }

        public System.Nullable<DateTime> SignOffDate
        {
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.SignOffDate; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SignOffDate,value))
					{
						Entity.SignOffDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SignOffDate);
				}
			}
        }

        /// <summary>
        /// Station is free text compared as an ordinal string, so a change in letter case or
        /// spacing alone marks the row dirty.
        /// </summary>
        public string Station
        {
            get { return Entity == null ? default(System.String) : Entity.Station; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Station,value))
					{
						Entity.Station = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Station);
				}
			}
        }

        /// <summary>
        /// A non-nullable bool, so a missing entity reads as false rather than null.
        /// </summary>
        public bool IsCancelled
        {
            get { return Entity == null ? default(System.Boolean) : Entity.IsCancelled; }
			set
			{
				if (Entity != null)
				{
					// With a non-nullable bool the values differ only on a flip. Setting true and
					// then false calls AddConditionalIsDirty once for each write.
					if (!object.Equals(Entity.IsCancelled,value))
					{
						Entity.IsCancelled = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCancelled);
				}
			}
        }

        /// <summary>
        /// Null means no validation error is recorded for this row.
        /// </summary>
        public System.Nullable<EvraTo.DataServices.Shared.Enumerations.GrossPayroll.TimesheetValidations> CrewTimesheetValidationError
        {
            // A missing entity reads as null, the same value as a row that has no recorded error.
            get { return Entity == null ? default(System.Nullable<EvraTo.DataServices.Shared.Enumerations.GrossPayroll.TimesheetValidations>) : Entity.CrewTimesheetValidationError; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewTimesheetValidationError,value))
					{
						Entity.CrewTimesheetValidationError = value;
						AddConditionalIsDirty();
					}
					// Raised even when the same error is reassigned, so an error marker bound to
					// this property is asked to read it again.
					RaisePropertyChanged(() => CrewTimesheetValidationError);
				}
			}
        }

        /// <summary>
        /// Written on its own. PayName is not derived from PayId here, so both must be set for the
        /// pair to match.
        /// </summary>
        public string PayId
        {
            get { return Entity == null ? default(System.String) : Entity.PayId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PayId,value))
					{
						Entity.PayId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PayId);
				}
			}
        }

        public string PayName
        {
            get { return Entity == null ? default(System.String) : Entity.PayName; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PayName,value))
					{
						Entity.PayName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PayName);
				}
			}
        }

        /// <summary>
        /// Tri-state: null is kept distinct from false, and object.Equals treats null to false as a
        /// change.
        /// </summary>
        public System.Nullable<bool> IsLeaver
        {
            // A missing entity also gives null, so that case reads as the third state rather than
            // as false.
            get { return Entity == null ? default(System.Nullable<bool>) : Entity.IsLeaver; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsLeaver,value))
					{
						Entity.IsLeaver = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsLeaver);
				}
			}
        }

        /// <summary>
        /// FDS and LDS are independent nullable dates with no check between them in this class.
        /// </summary>
        public System.Nullable<DateTime> FDS
        {
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.FDS; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.FDS,value))
					{
						Entity.FDS = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FDS);
				}
			}
        }

        public System.Nullable<DateTime> LDS
        {
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.LDS; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.LDS,value))
					{
						Entity.LDS = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LDS);
				}
			}
        }

        /// <summary>
        /// Null and an empty string are different values to object.Equals, so replacing a null
        /// comment with an empty one dirties the row even though nothing visible changed.
        /// </summary>
        public string Comments
        {
            get { return Entity == null ? default(System.String) : Entity.Comments; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Comments,value))
					{
						Entity.Comments = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Comments);
				}
			}
        }

        /// <summary>
        /// Drives the colour and short code in OnInitialised. A null value, or any status not
        /// listed there, falls to the red default.
        /// </summary>
        public System.Nullable<EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus> CrewPayrollStatus
        {
            // OnInitialised switches on this value during construction. On a blank entity it is
            // null, which lands in the default branch: red is set and the short code stays at its
            // initial null.
            get { return Entity == null ? default(System.Nullable<EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus>) : Entity.CrewPayrollStatus; }
			set
			{
				if (Entity != null)
				{
					// Enum values compare by underlying value once boxed, so reassigning the same
					// status does not dirty the row.
					if (!object.Equals(Entity.CrewPayrollStatus,value))
					{
						// Only the entity changes here. CrewPayrollStatusShortCode still shows the
						// code chosen at construction, for example OP after a move from
						// OpenPayroll to SubmittedPayroll, because OnInitialised runs only from
						// the constructors.
						Entity.CrewPayrollStatus = value;
						AddConditionalIsDirty();
					}
					// Raising this does not recompute CrewPayrollStatusColour or
					// CrewPayrollStatusShortCode. They are set only at initialisation.
					RaisePropertyChanged(() => CrewPayrollStatus);
				}
			}
        }

		#endregion
    }
}
