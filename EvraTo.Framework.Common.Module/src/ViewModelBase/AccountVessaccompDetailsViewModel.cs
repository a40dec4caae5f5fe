/*
 * Wraps an AccountVessaccompDetails entity so its identifiers, names and date ranges can be bound
 * and edited through change-notifying properties. Each property reads from Entity, returning null
 * or default when none is attached, and writes back only while an entity exists. A write that
 * Object.Equals finds different from the stored value also calls AddConditionalIsDirty, and change
 * notification is raised after every accepted write, changed or not. The start and end dates are
 * independent properties, so nothing here keeps a start before its end or keeps the pairs
 * consistent.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using GalaSoft.MvvmLight;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own: Entity from BaseEntityWrapper is the only storage, so it must be
    /// set before any property assignment takes effect.
    /// </summary>
    public class AccountVessaccompDetailsViewModel : BaseEntityWrapper<AccountVessaccompDetails>
    {

        public string VesId
        {
            // Returns null when Entity is null; the setter below ignores assignments in that case.
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so a value that differs
                    // only in case or trailing spaces marks the entity dirty.
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Notification follows the write, so handlers that read VesId see the new
                    // value.
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity == null ? null : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public DateTime? VccRunMgmtStart
        {
            // The null branch works because the property is DateTime?, so it converts to an empty
            // nullable date.
            get { return Entity == null ? null : Entity.VccRunMgmtStart; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so replacing a local time
                    // with the same ticks marked as UTC is not treated as a change.
                    if (!Object.Equals(Entity.VccRunMgmtStart, value))
                    {
                        Entity.VccRunMgmtStart = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccRunMgmtStart);
                }
            }
        }

        public DateTime? VccRunMgmtEnd
        {
            get { return Entity == null ? null : Entity.VccRunMgmtEnd; }
            set
            {
                if (Entity != null)
                {
                    // Clearing the date to null when it held a value is a change and marks dirty;
                    // null over null is not.
                    if (!Object.Equals(Entity.VccRunMgmtEnd, value))
                    {
                        Entity.VccRunMgmtEnd = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccRunMgmtEnd);
                }
            }
        }

        /// <summary>
        /// The short code is stored exactly as given; no trimming, length or case handling happens
        /// before the comparison.
        /// </summary>
        public string VccShortCode
        {
            get { return Entity == null ? null : Entity.VccShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccShortCode, value))
                    {
                        Entity.VccShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccShortCode);
                }
            }
        }

        /// <summary>
        /// The winter season and budget dates are four separate properties; setting one raises
        /// notification only for itself, not for its paired start or end.
        /// </summary>
        public DateTime? VccWinterSeasonStart
        {
            get { return Entity == null ? null : Entity.VccWinterSeasonStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccWinterSeasonStart, value))
                    {
                        Entity.VccWinterSeasonStart = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccWinterSeasonStart);
                }
            }
        }

        public DateTime? VccWinterSeasonEnd
        {
            get { return Entity == null ? null : Entity.VccWinterSeasonEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccWinterSeasonEnd, value))
                    {
                        Entity.VccWinterSeasonEnd = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccWinterSeasonEnd);
                }
            }
        }

        public DateTime? VccWinterBudgetStart
        {
            get { return Entity == null ? null : Entity.VccWinterBudgetStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccWinterBudgetStart, value))
                    {
                        Entity.VccWinterBudgetStart = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccWinterBudgetStart);
                }
            }
        }

        public DateTime? VccWinterBudgetEnd
        {
            get { return Entity == null ? null : Entity.VccWinterBudgetEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccWinterBudgetEnd, value))
                    {
                        Entity.VccWinterBudgetEnd = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccWinterBudgetEnd);
                }
            }
        }

        /// <summary>
        /// The summer dates follow the same pattern as the winter ones, each compared and notified
        /// on its own.
        /// </summary>
        public DateTime? VccSummerSeasonStart
        {
            get { return Entity == null ? null : Entity.VccSummerSeasonStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccSummerSeasonStart, value))
                    {
                        Entity.VccSummerSeasonStart = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccSummerSeasonStart);
                }
            }
        }

        public DateTime? VccSummerSeasonEnd
        {
            get { return Entity == null ? null : Entity.VccSummerSeasonEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccSummerSeasonEnd, value))
                    {
                        Entity.VccSummerSeasonEnd = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccSummerSeasonEnd);
                }
            }
        }

        public DateTime? VccSummerBudgetStart
        {
            get { return Entity == null ? null : Entity.VccSummerBudgetStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccSummerBudgetStart, value))
                    {
                        Entity.VccSummerBudgetStart = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccSummerBudgetStart);
                }
            }
        }

        public DateTime? VccSummerBudgetEnd
        {
            get { return Entity == null ? null : Entity.VccSummerBudgetEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccSummerBudgetEnd, value))
                    {
                        Entity.VccSummerBudgetEnd = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccSummerBudgetEnd);
                }
            }
        }

        public DateTime VccUpdatedOn
        {
            // Unlike the other dates this one is non-nullable, so with no entity the getter
            // returns DateTime.MinValue rather than null.
            get { return Entity == null ? default : Entity.VccUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed non-null DateTime values here, so the check reduces to
                    // a tick comparison.
                    if (!Object.Equals(Entity.VccUpdatedOn, value))
                    {
                        Entity.VccUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Setting this does not update VccUpdatedOn; each of these fields changes only when it is
        /// assigned directly.
        /// </summary>
        public string VccUpdatedBy
        {
            get { return Entity == null ? null : Entity.VccUpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccUpdatedBy, value))
                    {
                        Entity.VccUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccUpdatedBy);
                }
            }
        }

        /// <summary>
        /// VccCmpid is a separate property from CoyId, stored in its own entity field; writing one
        /// does not touch the other.
        /// </summary>
        public string VccCmpid
        {
            get { return Entity == null ? null : Entity.VccCmpid; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccCmpid, value))
                    {
                        Entity.VccCmpid = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccCmpid);
                }
            }
        }

        /// <summary>
        /// VccMgmtEnd and VccMgmtStart are distinct from VccRunMgmtEnd and VccRunMgmtStart and are
        /// stored in different entity fields.
        /// </summary>
        public DateTime? VccMgmtEnd
        {
            get { return Entity == null ? null : Entity.VccMgmtEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccMgmtEnd, value))
                    {
                        Entity.VccMgmtEnd = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccMgmtEnd);
                }
            }
        }

        public DateTime? VccMgmtStart
        {
            get { return Entity == null ? null : Entity.VccMgmtStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccMgmtStart, value))
                    {
                        Entity.VccMgmtStart = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccMgmtStart);
                }
            }
        }

        /// <summary>
        /// Passed to and from the entity without transformation; null is a valid stored value.
        /// </summary>
        public string VccVesName
        {
            get { return Entity == null ? null : Entity.VccVesName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccVesName, value))
                    {
                        Entity.VccVesName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccVesName);
                }
            }
        }

        /// <summary>
        /// Same rules as the other strings: an ordinal comparison decides dirtiness, and
        /// notification follows any accepted write.
        /// </summary>
        public string VccVcode
        {
            get { return Entity == null ? null : Entity.VccVcode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VccVcode, value))
                    {
                        Entity.VccVcode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VccVcode);
                }
            }
        }

    }
}
