/*
 * Exposes one approval summary row, held as an InvoiceSummaryForApproval entity, to data binding
 * through BaseEntityWrapper. Each stored property reads straight from Entity and writes back to
 * it, and falls back to null or 0 while Entity is null. A setter marks the wrapper dirty only when
 * the stored value actually changes, but raises the property-changed notification whenever an
 * entity is present. CodedAcountCount is the one value computed here: it subtracts two of the
 * stored counts from InvoiceCount.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Binds the wrapper to InvoiceSummaryForApproval as its entity type, so the inherited Entity
    /// member exposes that contract's fields to the properties below.
    /// </summary>
    public class InvoiceSummaryForApprovalViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.InvoiceSummaryForApproval>
    {
        /// <summary>
        /// This is the only constructor. It always takes an existing entity and hands the base the
        /// fixed flags false, true, true, so callers cannot choose other values for those arguments
        /// here. The entity argument is not checked for null in this class, and a null one leaves
        /// every getter below on its fallback value.
        /// </summary>
        public InvoiceSummaryForApprovalViewModel(InvoiceSummaryForApproval entity, INavigationContext context) : base(entity, context, false, true, true) { }

        #region Properties declaration
        /// <summary>
        /// The AccountingCompanyId property. 
        /// </summary>
        /// <value>Primary column of type : System.String. Maximum length: 20</value>
        public string AccountingCompanyId { 
            // Returns null rather than throwing when no entity is wrapped, so bindings can read
            // this before an entity exists.
            get { return (this.Entity == null ? null : this.Entity.AccountingCompanyId); } 
            set {
                // With no entity, the assigned value is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // object.Equals compares the two strings by content, so assigning an equal
                    // string does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        // Dirty marking happens only on a real change, so assigning the current
                        // value again leaves the wrapper's dirty state as it was.
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when the value did not change, so listeners are notified
                    // on every assignment made while an entity is present.
                    RaisePropertyChanged(()=>this.AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// The VesselId property. 
        /// </summary>
        /// <value>Primary column of type : System.String. Maximum length: 20</value>
        public string VesselId { 
            // Each remaining stored property repeats the pattern of AccountingCompanyId: it reads
            // through with a null or 0 fallback, marks dirty only on a change, and notifies on
            // every set while an entity is present.
            get { return (this.Entity == null ? null : this.Entity.VesselId); } 
            set {
                if (this.Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing only the
                    // letter case counts as a change and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.VesselId);
                }
            }
        }
        /// <summary>
        /// The VesselName property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 50</value>
        public string VesselName { 
            get { return (this.Entity == null ? null : this.Entity.VesselName); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        // A null value and an empty string are not equal under object.Equals, so
                        // switching between them is treated as a change.
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.VesselName);
                }
            }
        }
        /// <summary>
        /// The FleetId property. 
        /// </summary>
        /// <value>Primary column of type : System.String. Maximum length: 20</value>
        public string FleetId { 
            get { return (this.Entity == null ? null : this.Entity.FleetId); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FleetId, value))
                    {
                        this.Entity.FleetId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.FleetId);
                }
            }
        }
        /// <summary>
        /// The FleetName property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 100</value>
        public string FleetName { 
            get { return (this.Entity == null ? null : this.Entity.FleetName); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FleetName, value))
                    {
                        this.Entity.FleetName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.FleetName);
                }
            }
        }
        /// <summary>
        /// The InvoiceCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int InvoiceCount { 
            // Value-type counts fall back to default(int), which is 0, while no entity is wrapped.
            get { return (this.Entity == null ? default(int) : this.Entity.InvoiceCount); } 
            set {
                if (this.Entity != null)
                {
                    // For int, object.Equals boxes both sides and compares the numbers, so writing
                    // 5 over 5 skips the dirty mark but still sends the notification below.
                    if (!object.Equals(this.Entity.InvoiceCount, value))
                    {
                        this.Entity.InvoiceCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.InvoiceCount);
                }
            }
        }
        /// <summary>
        /// The NonCodedAcountCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int NonCodedAcountCount { 
            get { return (this.Entity == null ? default(int) : this.Entity.NonCodedAcountCount); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCodedAcountCount, value))
                    {
                        // Writing here changes what CodedAcountCount returns on its next read, yet
                        // only NonCodedAcountCount is notified.
                        this.Entity.NonCodedAcountCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.NonCodedAcountCount);
                }
            }
        }
        /// <summary>
        /// The DisputeInvoiceCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int DisputeInvoiceCount { 
            get { return (this.Entity == null ? default(int) : this.Entity.DisputeInvoiceCount); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DisputeInvoiceCount, value))
                    {
                        this.Entity.DisputeInvoiceCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.DisputeInvoiceCount);
                }
            }
        }
        /// <summary>
        /// The ThreeMonthsOlderInvoiceCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int ThreeMonthsOlderInvoiceCount
        {
            get { return (this.Entity == null ? default(int) : this.Entity.ThreeMonthsOlderInvoiceCount); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ThreeMonthsOlderInvoiceCount, value))
                    {
                        this.Entity.ThreeMonthsOlderInvoiceCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ThreeMonthsOlderInvoiceCount);
                }
            }
        }
        /// <summary>
        /// The AccountingCompanyName property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 50</value>
        public string AccountingCompanyName { 
            get { return (this.Entity == null ? null : this.Entity.AccountingCompanyName); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyName, value))
                    {
                        this.Entity.AccountingCompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.AccountingCompanyName);
                }
            }
        }
        /// <summary>
        /// The GroupCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int GroupCount { 
            // GroupCount, like the other counts, accepts any int including negatives; this wrapper
            // does no range check.
            get { return (this.Entity == null ? default(int) : this.Entity.GroupCount); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GroupCount, value))
                    {
                        this.Entity.GroupCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.GroupCount);
                }
            }
        }
        /// <summary>
        /// The DraftCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int DraftCount { 
            get { return (this.Entity == null ? default(int) : this.Entity.DraftCount); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DraftCount, value))
                    {
                        this.Entity.DraftCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.DraftCount);
                }
            }
        }
        /// <summary>
        /// The CommitmentCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int CommitmentCount { 
            get { return (this.Entity == null ? default(int) : this.Entity.CommitmentCount); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CommitmentCount, value))
                    {
                        this.Entity.CommitmentCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.CommitmentCount);
                }
            }
        }
        /// <summary>
        /// The AdvancesCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int AdvancesCount { 
            get { return (this.Entity == null ? default(int) : this.Entity.AdvancesCount); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AdvancesCount, value))
                    {
                        this.Entity.AdvancesCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.AdvancesCount);
                }
            }
        }
        /// <summary>
        /// The AgentInvoiceCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int AgentInvoiceCount { 
            get { return (this.Entity == null ? default(int) : this.Entity.AgentInvoiceCount); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentInvoiceCount, value))
                    {
                        this.Entity.AgentInvoiceCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.AgentInvoiceCount);
                }
            }
        }
        /// <summary>
        /// The ComparatorCount property. 
        /// </summary>
        /// <value>Primary column of type : System.Int32</value>
        public int ComparatorCount { 
            get { return (this.Entity == null ? default(int) : this.Entity.ComparatorCount); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComparatorCount, value))
                    {
                        this.Entity.ComparatorCount = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification comes after the entity write, so a listener that re-reads
                    // ComparatorCount in its handler gets the new value.
                    RaisePropertyChanged(()=>this.ComparatorCount);
                }
            }
        }
        #endregion
        #region Custom Properties

        /// <summary>
        /// This is a derived, read-only count with no backing entity field. It is recomputed from
        /// three stored counts on every read, and none of the setters in this class raises a
        /// notification under this name.
        /// </summary>
        public int CodedAcountCount
        {
            get {
                // Subtracts the non-coded and disputed counts from the total. For example,
                // InvoiceCount 10, NonCodedAcountCount 3 and DisputeInvoiceCount 2 give 10 - 3 - 2
                // = 5. Nothing clamps the result, so counts of 4, 3 and 2 give -1. With no entity
                // all three read 0 and the result is 0. The arithmetic is unchecked by default, so
                // extreme values wrap around rather than throw unless checked arithmetic is
                // enabled.
                return this.InvoiceCount - this.NonCodedAcountCount - this.DisputeInvoiceCount; 
            }
        }
        #endregion
    }
}
