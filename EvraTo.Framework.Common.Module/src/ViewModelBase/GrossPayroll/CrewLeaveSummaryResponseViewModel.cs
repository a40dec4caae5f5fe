/*
 * Presents one crew member's leave summary to a bindable view by wrapping a
 * CrewLeaveSummaryResponse entity. Each stored property reads through to the wrapped Entity and
 * yields null, or 0 for the balance, when none is wrapped. The setters share one pattern: with no
 * entity they do nothing; otherwise a changed value is written and AddConditionalIsDirty is
 * called, and the change notification is raised whether or not the value changed. CrewFullName and
 * IsLeaveActive are computed on each read from the stored properties.
 */
using System;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class CrewLeaveSummaryResponseViewModel : BaseEntityWrapper<CrewLeaveSummaryResponse>
    {
        public string CrewFullName 
        {
            // Joins names with a single space only when a first name exists. For example, "Ann"
            // and "Lee" give "Ann Lee", only "Lee" gives "Lee", and with both blank the result is
            // an empty string.
            get { return (!string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " : string.Empty) + (!string.IsNullOrWhiteSpace(CrewLastName) ? CrewLastName : string.Empty); }
        } 

        public bool IsLeaveActive
        {
            // A leave counts as active only when its type is exactly 2; a null type is inactive.
            get { return LeaveType.HasValue && LeaveType.Value == 2; }
        }

        public int? LeaveType
        {
            get { return Entity?.LeaveType; }
            set
            {
                // Without a wrapped entity the assignment is dropped and no notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so null against null, or 3
                    // against 3, counts as equal and skips the write and the dirty call.
                    if (!object.Equals(Entity.LeaveType, value))
                    {
                        Entity.LeaveType = value;
                        AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so assigning the same value still
                    // notifies listeners.
                    RaisePropertyChanged(() => LeaveType);
                }
            }
        }

        public DateTime? LeaveStartDate
        {
            get { return Entity?.LeaveStartDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks, so the same day with a different time of
                    // day counts as a change.
                    if (!object.Equals(Entity.LeaveStartDate, value))
                    {
                        Entity.LeaveStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeaveStartDate);
                }
            }
        }

        public decimal CurrentBalance
        {
            // Non-nullable, so with no entity wrapped the balance reads as 0 rather than null.
            get { return Entity != null ? Entity.CurrentBalance : 0; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so setting 5.00 over a stored 5.0 counts as
                    // unchanged: the stored 5.0 is kept and no dirty call is made.
                    if (!object.Equals(Entity.CurrentBalance, value))
                    {
                        Entity.CurrentBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentBalance);
                }
            }
        }

        public string CrewFirstName
        {
            get
            {
                // default(string) is null, so with no entity the name reads as null, which
                // CrewFullName treats as blank.
                return (Entity == null) ? default(string) : Entity.CrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewFirstName, value)))
                    {
                        Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.CrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewLastName, value)))
                    {
                        Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        public string CrwId
        {
            get { return Entity == null ? default(string) : Entity.CrwId; }
            set
            {
                if (Entity != null)
                {
                    // Unqualified Equals resolves to the static object.Equals, which compares
                    // strings ordinally and case-sensitively, so "A1" over "a1" counts as a
                    // change.
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        /// <summary>
        /// Entity, context and isNew are passed unchanged to the base constructor, which holds all
        /// wrapping state.
        /// </summary>
        public CrewLeaveSummaryResponseViewModel(CrewLeaveSummaryResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
