using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper over the settings record. Every property reads through to the record, writes only
    /// when the value differs, and then raises a notification for itself.
    /// </summary>
    public class SettingsEntityViewModel : BaseEntityWrapper<SettingsEntity>
    {
        public string B2BUrl
        { 
            get => this.Entity?.B2BUrl;
            set
            {
                // Without a record the value is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // Null and an empty string are different, so clearing a field that held null
                    // marks the settings changed.
                    if (!Equals(this.Entity.B2BUrl, value))
                    {
                       // The record is written before the notification, so handlers that read
                       // B2BUrl during PropertyChanged see the new text.
                       this.Entity.B2BUrl = value;
                       this.AddConditionalIsDirty();
                    }
                    // MVVM Light turns this lambda into the property name, so renaming the wrapper
                    // property keeps the notification in step. The lambda must name this wrapper's
                    // property, not the record's.
                    this.RaisePropertyChanged(() => this.B2BUrl);                   
                }
            }
        }

        public decimal? StgAccrualLimit
        { 
            // Returns null both when the record holds null and when no record is attached. The two
            // cannot be told apart here.
            get => this.Entity?.StgAccrualLimit;
            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimals compare by value, not by scale. Going from 100.0 to 100.00
                    // counts as equal, so the record keeps 100.0 and is not marked changed.
                    if (!Equals(this.Entity.StgAccrualLimit, value))
                    {
                       this.Entity.StgAccrualLimit = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgAccrualLimit);                   
                }
            }
        }

        public System.DateTime? StgApprovalDate
        { 
            get => this.Entity?.StgApprovalDate;
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. The same moment
                    // re-entered as Utc instead of Local does not mark the record changed.
                    if (!Equals(this.Entity.StgApprovalDate, value))
                    {
                       this.Entity.StgApprovalDate = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgApprovalDate);                   
                }
            }
        }

        public decimal StgAuthCost
        { 
            // Reads 0 without a record, the same as a stored zero.
            get => this.Entity?.StgAuthCost ?? default;
            set
            {
                if (this.Entity != null)
                {
                    // The property is non-nullable, so a binding can only pass it a number and
                    // null never reaches this setter.
                    if (!Equals(this.Entity.StgAuthCost, value))
                    {
                       this.Entity.StgAuthCost = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgAuthCost);                   
                }
            }
        }

        public string StgChartCode
        { 
            get => this.Entity?.StgChartCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgChartCode, value))
                    {
                       this.Entity.StgChartCode = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgChartCode);                   
                }
            }
        }

        public byte StgEvolveSupp
        { 
            // Reads 0 without a record. The byte type limits stored values to 0 through 255.
            get => this.Entity?.StgEvolveSupp ?? default;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgEvolveSupp, value))
                    {
                       this.Entity.StgEvolveSupp = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgEvolveSupp);                   
                }
            }
        }

        public int? StgExactEquipment
        { 
            // StgExactEquipment and StgExactPart are independent nullable integers. Each setter
            // changes and reports only its own field.
            get => this.Entity?.StgExactEquipment;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgExactEquipment, value))
                    {
                       this.Entity.StgExactEquipment = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgExactEquipment);                   
                }
            }
        }

        public int? StgExactPart
        { 
            get => this.Entity?.StgExactPart;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgExactPart, value))
                    {
                       this.Entity.StgExactPart = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgExactPart);                   
                }
            }
        }

        public string StgFaxPrefix
        { 
            get => this.Entity?.StgFaxPrefix;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgFaxPrefix, value))
                    {
                       this.Entity.StgFaxPrefix = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgFaxPrefix);                   
                }
            }
        }

        public string StgFreightCode
        { 
            get => this.Entity?.StgFreightCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgFreightCode, value))
                    {
                       this.Entity.StgFreightCode = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgFreightCode);                   
                }
            }
        }

        public decimal? StgFreightLimit
        { 
            get => this.Entity?.StgFreightLimit;
            set
            {
                if (this.Entity != null)
                {
                    // Null to 0 counts as a change, but 0 to 0.00 does not.
                    if (!Equals(this.Entity.StgFreightLimit, value))
                    {
                       this.Entity.StgFreightLimit = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgFreightLimit);                   
                }
            }
        }

        public bool? StgGraphicalcomms
        { 
            // Has three states: true, false and null. It also reads null when no record is
            // attached.
            get => this.Entity?.StgGraphicalcomms;
            set
            {
                if (this.Entity != null)
                {
                    // Null to false counts as a change, so touching a three-state check box once
                    // marks the record changed.
                    if (!Equals(this.Entity.StgGraphicalcomms, value))
                    {
                       this.Entity.StgGraphicalcomms = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgGraphicalcomms);                   
                }
            }
        }

        public System.DateTime? StgIamapprovalDate
        { 
            get => this.Entity?.StgIamapprovalDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgIamapprovalDate, value))
                    {
                       this.Entity.StgIamapprovalDate = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgIamapprovalDate);                   
                }
            }
        }

        public string StgId
        { 
            get => this.Entity?.StgId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgId, value))
                    {
                       this.Entity.StgId = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgId);                   
                }
            }
        }

        /// <summary>
        /// Any int is accepted, including negatives and zero. No range is enforced here.
        /// </summary>
        public int? StgInvoiceHigh
        { 
            get => this.Entity?.StgInvoiceHigh;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgInvoiceHigh, value))
                    {
                       this.Entity.StgInvoiceHigh = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgInvoiceHigh);                   
                }
            }
        }

        public System.DateTime? StgIssueDate
        { 
            get => this.Entity?.StgIssueDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgIssueDate, value))
                    {
                       this.Entity.StgIssueDate = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgIssueDate);                   
                }
            }
        }

        public decimal? StgMincost
        { 
            get => this.Entity?.StgMincost;
            set
            {
                if (this.Entity != null)
                {
                    // As with the other decimals, a change in scale alone is not a change in
                    // value.
                    if (!Equals(this.Entity.StgMincost, value))
                    {
                       this.Entity.StgMincost = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgMincost);                   
                }
            }
        }

        /// <summary>
        /// StgNoInvoiceDays is a nullable int with no range check, so null, 0 and negative values
        /// are all stored as given.
        /// </summary>
        public int? StgNoInvoiceDays
        { 
            get => this.Entity?.StgNoInvoiceDays;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgNoInvoiceDays, value))
                    {
                       this.Entity.StgNoInvoiceDays = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgNoInvoiceDays);                   
                }
            }
        }

        public int? StgNoPricePo
        { 
            get => this.Entity?.StgNoPricePo;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgNoPricePo, value))
                    {
                       this.Entity.StgNoPricePo = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgNoPricePo);                   
                }
            }
        }

        public int? StgOrdInvBal
        { 
            get => this.Entity?.StgOrdInvBal;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgOrdInvBal, value))
                    {
                       this.Entity.StgOrdInvBal = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgOrdInvBal);                   
                }
            }
        }

        public string StgPriceCompare
        { 
            get => this.Entity?.StgPriceCompare;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgPriceCompare, value))
                    {
                       this.Entity.StgPriceCompare = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgPriceCompare);                   
                }
            }
        }

        public string StgSafetyCodeServicing
        { 
            get => this.Entity?.StgSafetyCodeServicing;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgSafetyCodeServicing, value))
                    {
                       this.Entity.StgSafetyCodeServicing = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgSafetyCodeServicing);                   
                }
            }
        }

        public string StgSafetyCodeStores
        { 
            get => this.Entity?.StgSafetyCodeStores;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgSafetyCodeStores, value))
                    {
                       this.Entity.StgSafetyCodeStores = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgSafetyCodeStores);                   
                }
            }
        }

        public string StgSatPrefix
        { 
            get => this.Entity?.StgSatPrefix;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgSatPrefix, value))
                    {
                       this.Entity.StgSatPrefix = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgSatPrefix);                   
                }
            }
        }

        public string StgTelexPrefix
        { 
            get => this.Entity?.StgTelexPrefix;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgTelexPrefix, value))
                    {
                       this.Entity.StgTelexPrefix = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgTelexPrefix);                   
                }
            }
        }

        public string StgUpdatedBy
        { 
            get => this.Entity?.StgUpdatedBy;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgUpdatedBy, value))
                    {
                       this.Entity.StgUpdatedBy = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgUpdatedBy);                   
                }
            }
        }

        public System.DateTime StgUpdatedOn
        { 
            // Without a record this reads DateTime.MinValue (1 January 0001), not null.
            get => this.Entity?.StgUpdatedOn ?? default;
            set
            {
                if (this.Entity != null)
                {
                    // Compared by ticks only, so setting the same instant with a different Kind
                    // leaves the record untouched.
                    if (!Equals(this.Entity.StgUpdatedOn, value))
                    {
                       this.Entity.StgUpdatedOn = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgUpdatedOn);                   
                }
            }
        }

        /// <summary>
        /// The three VAT codes are separate strings with no check between them, so the same code
        /// may sit in more than one.
        /// </summary>
        public string StgVatcode
        { 
            get => this.Entity?.StgVatcode;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgVatcode, value))
                    {
                       this.Entity.StgVatcode = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgVatcode);                   
                }
            }
        }

        public string StgVatcode2
        { 
            get => this.Entity?.StgVatcode2;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgVatcode2, value))
                    {
                       this.Entity.StgVatcode2 = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgVatcode2);                   
                }
            }
        }

        public string StgVatcode3
        { 
            get => this.Entity?.StgVatcode3;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgVatcode3, value))
                    {
                       this.Entity.StgVatcode3 = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgVatcode3);                   
                }
            }
        }

        public System.DateTime? StgVatdate
        { 
            get => this.Entity?.StgVatdate;
            set
            {
                if (this.Entity != null)
                {
                    // Uses the same tick-only comparison as the other dates.
                    if (!Equals(this.Entity.StgVatdate, value))
                    {
                       this.Entity.StgVatdate = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgVatdate);                   
                }
            }
        }

        public bool ByPassAutoAuditing
        { 
            // Reads false without a record, the same as a stored false.
            get => this.Entity?.ByPassAutoAuditing ?? default;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ByPassAutoAuditing, value))
                    {
                       this.Entity.ByPassAutoAuditing = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ByPassAutoAuditing);                   
                }
            }
        }

        #region Constructors
        public SettingsEntityViewModel(SettingsEntity entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing record is passed with false as the base's third argument. The overloads that
        /// create a new SettingsEntity pass true.
        /// </summary>
        public SettingsEntityViewModel(SettingsEntity entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SettingsEntityViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// The new record starts with whatever values SettingsEntity gives it.
        /// </summary>
        public SettingsEntityViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SettingsEntity(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No record is supplied here. If the base holds none, reads return null or default and
        /// writes are ignored.
        /// </summary>
        public SettingsEntityViewModel()
        {
        }
        #endregion
    }
}
