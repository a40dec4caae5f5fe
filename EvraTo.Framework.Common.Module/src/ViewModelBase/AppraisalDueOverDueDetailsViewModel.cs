/*
 * Wraps an AppraisalDueOverDueDetails entity so that its crew, vessel, type, status and lock
 * values can be bound, read and changed through properties. Each wrapped property reads straight
 * from the entity. On set, it writes to the entity and calls AddConditionalIsDirty only when the
 * new value differs. A setter raises a change notification whenever an entity is present, even if
 * the value was unchanged, and does nothing at all when there is no entity. CrewFullName is built
 * from the two name properties on every read and has no setter.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using System;

using System.Linq.Expressions;
using System.Reflection;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no fields; every value except the computed CrewFullName is read from and written to
    /// the entity given to the constructor.
    /// </summary>
    public class AppraisalDueOverDueDetailsViewModel : BaseEntityWrapper<AppraisalDueOverDueDetails>
    {
        #region New Instance Properties

        public string CrewFullName
        {
            get
            {
                // The last name comes first, joined by one space, and a null part becomes empty: a
                // null last name with first name "Ana" gives " Ana", and both null give a single
                // space.
                return string.Format("{0} {1}", CrewLastName ?? String.Empty, CrewFirstName ?? String.Empty);
            }
        }
        #endregion

        #region Wrapper properties

        public DateTime? ReportedDate
        {
            // The null-conditional read returns null instead of throwing when no entity is
            // attached.
            get { return this.Entity?.ReportedDate; }
            set
            {
                // Without an entity the assignment is dropped: nothing is stored,
                // AddConditionalIsDirty is not called and no notification is raised.
                if (this.Entity != null)
                {
                    // Object.Equals on boxed nullable dates treats two nulls as equal and a null
                    // against a date as different, and otherwise compares the DateTime values, so
                    // assigning the same date skips both the write and the dirty call.
                    if (!Object.Equals(this.Entity.ReportedDate, value))
                    {
                        this.Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                    }
                    // This call sits outside the inequality check, so the notification fires for
                    // an unchanged value too.
                    RaisePropertyChanged(() => this.ReportedDate);
                }
            }
        }

        public string CrewFirstName
        {
            get { return this.Entity?.CrewFirstName; }
            set
            {
                if (this.Entity != null)
                {
                    // For strings this comparison is ordinal and case-sensitive, and null differs
                    // from empty, so changing "abc" to "ABC" or null to "" counts as a change and
                    // reaches AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get { return this.Entity?.CrewLastName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        public string CrewRank
        {
            get { return this.Entity?.CrewRank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewRank, value))
                    {
                        this.Entity.CrewRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewRank);
                }
            }
        }

        public string VesselName
        {
            get { return this.Entity?.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string Type
        {
            get { return this.Entity?.Type; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Type);
                }
            }
        }

        public string AppraisalStatus
        {
            get { return this.Entity?.AppraisalStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AppraisalStatus, value))
                    {
                        this.Entity.AppraisalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AppraisalStatus);
                }
            }
        }

        public bool? IsCrewLock
        {
            get { return this.Entity?.IsCrewLock; }
            set
            {
                if (this.Entity != null)
                {
                    // Null, false and true are three distinct values here, so going from null to
                    // false is treated as a change.
                    if (!Object.Equals(this.Entity.IsCrewLock, value))
                    {
                        this.Entity.IsCrewLock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewLock);
                }
            }
        }

        public string CrewId
        {
            get { return this.Entity?.CrewId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        #endregion

        /// <summary>
        /// isStartMarkingDirty is passed on as the base constructor's fourth argument; the other
        /// three arguments are fixed.
        /// </summary>
        public AppraisalDueOverDueDetailsViewModel(AppraisalDueOverDueDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
