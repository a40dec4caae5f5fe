/*
 * Wraps an AccountMasterReposonse entity for binding, exposing each of its fields as a property
 * that reads from Entity and writes back into it. Every property follows one pattern: the getter
 * falls back to null, zero or the type's default when no entity is attached, and the setter then
 * does nothing at all. When an entity is present, the setter writes the value and calls
 * AddConditionalIsDirty only if Object.Equals finds it different, then raises change notification
 * for that property either way. Entity must be assigned before edits can be kept, because values
 * set earlier are dropped silently.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccountMasterReposonseViewModel : BaseEntityWrapper<AccountMasterReposonse>
    {

        /// <summary>
        /// There is no backing field: the value is whatever Entity.AccountCode currently holds,
        /// read and written directly.
        /// </summary>
        public string AccountCode
        {
            // Returns null instead of dereferencing a null Entity.
            get { return Entity == null ? null : Entity.AccountCode; }
            set
            {
                // Without an entity the assignment is discarded: nothing is stored, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // Object.Equals on strings compares ordinally and case-sensitively, so
                    // changing "abc" to "ABC" counts as a change, while null against null counts
                    // as equal.
                    if (!Object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        // Dirty marking happens only inside this branch, so reassigning the
                        // current value leaves the dirty state untouched.
                        this.AddConditionalIsDirty();
                    }

                    // Raised after the write and outside the equality check, so listeners are
                    // notified even when the value did not change, as long as an entity exists.
                    this.RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }

        public string Description
        {
            get { return Entity == null ? null : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public ChartDetailAccountType? ChartDetailAccType
        {
            // The conditional's type is the nullable enum, so default here is null rather than the
            // enum's zero member.
            get { return Entity == null ? default : Entity.ChartDetailAccType; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both nullable values: null against null is equal, and
                    // null against any member is a change that marks dirty.
                    if (!Object.Equals(Entity.ChartDetailAccType, value))
                    {
                        Entity.ChartDetailAccType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartDetailAccType);
                }
            }
        }

        public AccountType? PostingSummaryType
        {
            get { return Entity == null ? default : Entity.PostingSummaryType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PostingSummaryType, value))
                    {
                        Entity.PostingSummaryType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PostingSummaryType);
                }
            }
        }

        public AccountUsedBy? AccUsedBy
        {
            get { return Entity == null ? default : Entity.AccUsedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccUsedBy, value))
                    {
                        Entity.AccUsedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccUsedBy);
                }
            }
        }

        public int VesselTypeCount
        {
            // Returns 0 when no entity is attached, so callers cannot tell an empty wrapper from
            // an entity whose count is really 0.
            get { return Entity == null ? 0 : Entity.VesselTypeCount; }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value, so setting 3 over 3 skips the
                    // dirty call but still notifies.
                    if (!Object.Equals(Entity.VesselTypeCount, value))
                    {
                        Entity.VesselTypeCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselTypeCount);
                }
            }
        }

        public ChartDetailCurrencyType? CurrencyType
        {
            get { return Entity == null ? default : Entity.CurrencyType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrencyType, value))
                    {
                        Entity.CurrencyType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyType);
                }
            }
        }

        public string Currency
        {
            get { return Entity == null ? null : Entity.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        public string VesselReportedAs
        {
            get { return Entity == null ? null : Entity.VesselReportedAs; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselReportedAs, value))
                    {
                        Entity.VesselReportedAs = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselReportedAs);
                }
            }
        }

        public string EntityReportedAs
        {
            get { return Entity == null ? null : Entity.EntityReportedAs; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EntityReportedAs, value))
                    {
                        Entity.EntityReportedAs = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EntityReportedAs);
                }
            }
        }

        public int? OperationChartCount
        {
            // Unlike VesselTypeCount, this nullable count yields null with no entity, which keeps
            // absence distinct from 0.
            get { return Entity == null ? default : Entity.OperationChartCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OperationChartCount, value))
                    {
                        Entity.OperationChartCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OperationChartCount);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get { return Entity == null ? default : Entity.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in Kind
                    // is treated as unchanged and does not mark the entity dirty.
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public string UpdatedBy
        {
            get { return Entity == null ? null : Entity.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        public int Attribute
        {
            // Returns 0 with no entity; the int is passed through as is, with no interpretation in
            // this class.
            get { return Entity == null ? 0 : Entity.Attribute; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Attribute);
                }
            }
        }

    }
}
