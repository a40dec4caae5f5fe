/*
 * Wraps an OperatingChartAccountDetails entity so that its five text columns can be bound in a
 * view. Every read and write passes straight through to the entity rather than to fields of this
 * class. A setter writes and calls AddConditionalIsDirty only when the new string differs by
 * Object.Equals, then raises a change notification. With no entity attached, reads give null and
 * writes are ignored.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents the OperatingChartAccountDetails entity class.
    /// </summary>
    public class OperatingChartAccountDetailsViewModel : BaseEntityWrapper<OperatingChartAccountDetails>
    {
        #region EVRATO generated
        /// <summary>This property represents the AccountId property for OperatingChartAccountDetails</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string AccountId
        {
            get
            {
                // Null here means either a null column or no entity at all.
                return this.Entity != null ? this.Entity.AccountId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so "1000 " with a trailing
                    // space differs from "1000" and counts as an edit.
                    if (!Object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised after the write and even for an unchanged value, but never while
                    // Entity is null.
                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        } 

        /// <summary>This property represents the AccountDescription property for OperatingChartAccountDetails</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string AccountDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountDescription, value))
                    {
                        this.Entity.AccountDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountDescription);
                }
            }
        } 

        /// <summary>This property represents the Posting property for OperatingChartAccountDetails</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Posting
        {
            get
            {
                return this.Entity != null ? this.Entity.Posting : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Posting is stored as free text; no check limits it to particular values.
                    if (!Object.Equals(this.Entity.Posting, value))
                    {
                        this.Entity.Posting = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Posting);
                }
            }
        } 

        /// <summary>This property represents the CmhAccountId property for OperatingChartAccountDetails</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string CmhAccountId
        {
            get
            {
                // CmhAccountId and AccountId are separate columns. Changing one never updates the
                // other, and nothing here keeps them in agreement.
                return this.Entity != null ? this.Entity.CmhAccountId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CmhAccountId, value))
                    {
                        this.Entity.CmhAccountId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmhAccountId);
                }
            }
        } 

        /// <summary>This property represents the CmhAccountDescription property for OperatingChartAccountDetails</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string CmhAccountDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.CmhAccountDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Null and "" differ under Object.Equals, so replacing a stored null with an
                    // empty description marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.CmhAccountDescription, value))
                    {
                        this.Entity.CmhAccountDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    // Sent after the entity holds the new value, so handlers that read
                    // CmhAccountDescription see it.
                    this.RaisePropertyChanged(() => this.CmhAccountDescription);
                }
            }
        }

        #endregion EVRATO generated
    }
}
