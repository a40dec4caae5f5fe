/*
 * Presents a RechargeDetailsFromChartHeaderResponse through bindable properties for one chart
 * header and three parallel recharge groups. Each group (vessel, inter-company group and client)
 * carries the same four fields: an account id, an account name, a currency id and a nullable
 * ChartDetailCurrencyType. Every getter reads straight from the wrapped Entity and returns null
 * when none is held. Every setter writes through only when the value differs, calls
 * AddConditionalIsDirty after a real change, and raises a notification on each assignment. The
 * three constructors differ only in how they call the base constructor.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Because all values live on the Entity, replacing or editing the entity elsewhere changes
    /// what these properties report without any notification from this class.
    /// </summary>
    public class RechargeDetailsFromChartHeaderResponseViewModel : BaseEntityWrapper<RechargeDetailsFromChartHeaderResponse>
    {
        /// <summary>
        /// Passes false, true and true to the base; the constructor near the end of the class
        /// passes false and the caller's isStartMarkingDirty and leaves the fifth base argument
        /// out, so the two paths can set up the base differently.
        /// </summary>
        public RechargeDetailsFromChartHeaderResponseViewModel(RechargeDetailsFromChartHeaderResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        /// <summary>
        /// Gets or sets the ChartHeaderId
        /// </summary>
        public String ChartHeaderId
        {
            // A missing entity gives null, which bindings treat the same as an entity holding
            // null.
            get { return this.Entity != null ? this.Entity.ChartHeaderId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Ordinal string comparison: "ch1" and "CH1" are different ids, so changing
                    // case alone is written through and reaches AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.ChartHeaderId, value))
                    {
                        this.Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    // Notifies on every assignment, including a repeat of the current value.
                    RaisePropertyChanged(() => this.ChartHeaderId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartHeaderVesselRechargeAccountId
        /// </summary>
        public String ChartHeaderVesselRechargeAccountId
        {
            // First of the three groups; each group's four properties follow the same
            // read-through, compare, write and notify steps.
            get { return this.Entity != null ? this.Entity.ChartHeaderVesselRechargeAccountId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartHeaderVesselRechargeAccountId, value))
                    {
                        this.Entity.ChartHeaderVesselRechargeAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartHeaderVesselRechargeAccountId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartHeaderVesselRechargeAccountName
        /// </summary>
        public String ChartHeaderVesselRechargeAccountName
        {
            get { return this.Entity != null ? this.Entity.ChartHeaderVesselRechargeAccountName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartHeaderVesselRechargeAccountName, value))
                    {
                        this.Entity.ChartHeaderVesselRechargeAccountName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartHeaderVesselRechargeAccountName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartVesselRechargeCurrencyId
        /// </summary>
        public String ChartVesselRechargeCurrencyId
        {
            // The currency id is a separate string from the currency type below; setting one never
            // changes the other.
            get { return this.Entity != null ? this.Entity.ChartVesselRechargeCurrencyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartVesselRechargeCurrencyId, value))
                    {
                        this.Entity.ChartVesselRechargeCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartVesselRechargeCurrencyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartVesselRechargeCurrencyType
        /// </summary>
        public ChartDetailCurrencyType? ChartVesselRechargeCurrencyType
        {
            // Nullable, so a missing entity and an entity with no currency type both read as null.
            get { return this.Entity != null ? this.Entity.ChartVesselRechargeCurrencyType : default(ChartDetailCurrencyType?); }
            set
            {
                if (this.Entity != null)
                {
                    // Both values are boxed; two nullable enums compare equal when both are null
                    // or both hold the same member, so only a different member or a switch to or
                    // from null is written.
                    if (!Object.Equals(this.Entity.ChartVesselRechargeCurrencyType, value))
                    {
                        this.Entity.ChartVesselRechargeCurrencyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartVesselRechargeCurrencyType);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartHeaderInterCoGroupRechargeAccountId
        /// </summary>
        public String ChartHeaderInterCoGroupRechargeAccountId
        {
            // Second group; its setters touch only the inter-company fields, leaving the vessel
            // and client values untouched.
            get { return this.Entity != null ? this.Entity.ChartHeaderInterCoGroupRechargeAccountId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartHeaderInterCoGroupRechargeAccountId, value))
                    {
                        this.Entity.ChartHeaderInterCoGroupRechargeAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartHeaderInterCoGroupRechargeAccountId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartHeaderInterCoGroupRechargeAccountName
        /// </summary>
        public String ChartHeaderInterCoGroupRechargeAccountName
        {
            get { return this.Entity != null ? this.Entity.ChartHeaderInterCoGroupRechargeAccountName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartHeaderInterCoGroupRechargeAccountName, value))
                    {
                        this.Entity.ChartHeaderInterCoGroupRechargeAccountName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartHeaderInterCoGroupRechargeAccountName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartInterCoGroupRechargeCurrencyId
        /// </summary>
        public String ChartInterCoGroupRechargeCurrencyId
        {
            get { return this.Entity != null ? this.Entity.ChartInterCoGroupRechargeCurrencyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartInterCoGroupRechargeCurrencyId, value))
                    {
                        this.Entity.ChartInterCoGroupRechargeCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartInterCoGroupRechargeCurrencyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartInterCoGroupRechargeCurrencyType
        /// </summary>
        public ChartDetailCurrencyType? ChartInterCoGroupRechargeCurrencyType
        {
            // Reads null when no entity is held, as the other currency-type properties do.
            get { return this.Entity != null ? this.Entity.ChartInterCoGroupRechargeCurrencyType : default(ChartDetailCurrencyType?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartInterCoGroupRechargeCurrencyType, value))
                    {
                        this.Entity.ChartInterCoGroupRechargeCurrencyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartInterCoGroupRechargeCurrencyType);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartHeaderClientRechargeAccountId
        /// </summary>
        public String ChartHeaderClientRechargeAccountId
        {
            // Third group, with the same four-field layout as the vessel and inter-company groups.
            get { return this.Entity != null ? this.Entity.ChartHeaderClientRechargeAccountId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartHeaderClientRechargeAccountId, value))
                    {
                        this.Entity.ChartHeaderClientRechargeAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartHeaderClientRechargeAccountId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartHeaderClientRechargeAccountName
        /// </summary>
        public String ChartHeaderClientRechargeAccountName
        {
            get { return this.Entity != null ? this.Entity.ChartHeaderClientRechargeAccountName : null; }
            set
            {
                if (this.Entity != null)
                {
                    // An account name set to the same text again is not written back but still
                    // raises a notification.
                    if (!Object.Equals(this.Entity.ChartHeaderClientRechargeAccountName, value))
                    {
                        this.Entity.ChartHeaderClientRechargeAccountName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartHeaderClientRechargeAccountName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartClientRechargeCurrencyId
        /// </summary>
        public String ChartClientRechargeCurrencyId
        {
            get { return this.Entity != null ? this.Entity.ChartClientRechargeCurrencyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartClientRechargeCurrencyId, value))
                    {
                        this.Entity.ChartClientRechargeCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartClientRechargeCurrencyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChartClientRechargeCurrencyType
        /// </summary>
        public ChartDetailCurrencyType? ChartClientRechargeCurrencyType
        {
            // Setting this to null when the entity already holds null is not a change and skips
            // AddConditionalIsDirty.
            get { return this.Entity != null ? this.Entity.ChartClientRechargeCurrencyType : default(ChartDetailCurrencyType?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ChartClientRechargeCurrencyType, value))
                    {
                        this.Entity.ChartClientRechargeCurrencyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartClientRechargeCurrencyType);
                }
            }
        }
        /// <summary>
        /// Leaves Entity to the base default; every accessor above checks for null, so reads return
        /// null and writes are ignored until an entity is present.
        /// </summary>
        public RechargeDetailsFromChartHeaderResponseViewModel()
        {
        }

        /// <summary>
        /// Lets the caller choose isStartMarkingDirty while the third base argument stays false, as
        /// in the other constructor.
        /// </summary>
        public RechargeDetailsFromChartHeaderResponseViewModel(RechargeDetailsFromChartHeaderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

    }
}
