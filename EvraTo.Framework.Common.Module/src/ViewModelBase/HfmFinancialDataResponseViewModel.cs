/*
 * Presents one HfmFinancialDataResponse row as bindable properties: an identifier, reporting keys,
 * account and partner codes, two custom fields, an amount and an added timestamp. Each getter
 * reads from the wrapped Entity and returns the type default while Entity is null, and each setter
 * discards the value in that case. When object.Equals sees a write as different, the entity is
 * updated and AddConditionalIsDirty is called; PropertyChanged is raised on every set that finds
 * an entity. No property validates or converts its input, so the text fields hold whatever the
 * caller passes.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HfmFinancialDataResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.HfmFinancialDataResponse>
    {
        #region public Property
        /// <summary>
        /// Null and a number both pass through unchanged, but the getter also returns null when
        /// Entity is missing, so null alone does not show that the record lacks an Id.
        /// </summary>
        public int? Id
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Id : default(int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Id, value))
                    {
                        this.Entity.Id = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the equality check skipped the write, so each assignment
                    // with an entity produces exactly one notification.
                    this.RaisePropertyChanged(() => this.Id);
                }
            }
        }
        /// <summary>
        /// Kept as text rather than a number, so no range or format is enforced here.
        /// </summary>
        public string Year
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Year : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Year, value))
                    {
                        this.Entity.Year = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Year);
                }
            }
        }
        /// <summary>
        /// Compared ordinally, so "1" and "01" differ, and switching between them marks the record
        /// dirty.
        /// </summary>
        public string Period
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Period : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Period, value))
                    {
                        this.Entity.Period = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Period);
                }
            }
        }
        /// <summary>
        /// Any string is accepted; nothing here checks it against a fixed set of values.
        /// </summary>
        public string Scenario
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Scenario : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Scenario, value))
                    {
                        this.Entity.Scenario = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Scenario);
                }
            }
        }
        /// <summary>
        /// An empty string and null are different values, so clearing a field to empty counts as a
        /// change.
        /// </summary>
        public string CoyId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.CoyId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        public string AccountCode
        {
            get
            {
                return (this.Entity != null) ? this.Entity.AccountCode : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }
        /// <summary>
        /// Case matters in the comparison: changing "abc" to "ABC" triggers AddConditionalIsDirty.
        /// </summary>
        public string IPcPartner
        {
            get
            {
                return (this.Entity != null) ? this.Entity.IPcPartner : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IPcPartner, value))
                    {
                        this.Entity.IPcPartner = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IPcPartner);
                }
            }
        }
        /// <summary>
        /// Custom1 and Custom3 are passed straight through; nothing in this class reads or
        /// interprets them.
        /// </summary>
        public string Custom1
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Custom1 : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Custom1, value))
                    {
                        this.Entity.Custom1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Custom1);
                }
            }
        }
        public string Custom3
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Custom3 : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Custom3, value))
                    {
                        this.Entity.Custom3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Custom3);
                }
            }
        }
        /// <summary>
        /// Decimal equality ignores scale, so replacing 1.0 with 1.00 is no change: the entity
        /// keeps 1.0, AddConditionalIsDirty is skipped, PropertyChanged still fires, and the view
        /// reads back 1.0.
        /// </summary>
        public decimal? Value
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Value : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Value, value))
                    {
                        this.Entity.Value = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs just in Kind is treated
        /// as unchanged and is not written.
        /// </summary>
        public DateTime? DateAdded
        {
            get
            {
                return (this.Entity != null) ? this.Entity.DateAdded : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DateAdded, value))
                    {
                        this.Entity.DateAdded = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateAdded);
                }
            }
        }
        #endregion
    }
}
