/*
 * Presents an OverallPayrollAllotmentCount entity to bindings as seven integer counts. Each
 * property reads from and writes to the entity directly, so the entity holds the only copy of the
 * values. A write is dropped while no entity is attached. Otherwise a value that differs is stored
 * and AddConditionalIsDirty is called, and property-changed is raised for that property whether or
 * not the value changed. The constructor only passes the entity, navigation context and isNew flag
 * to the base wrapper, and it registers no validation.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    /// <summary>
    /// Dashboard totals for allotments, invoices and bank files. Each property reads 0 until an
    /// entity is attached.
    /// </summary>
    public class OverallPayrollAllotmentCountViewModel : BaseEntityWrapper<OverallPayrollAllotmentCount>
    {
        #region Public Properties

        /// <summary>
        /// The count setters use the same dirty tracking as editable fields, so loading new counts
        /// into a wrapper made to start marking dirty will flag it as changed.
        /// </summary>
        public int TotalAllotmentCount
        {
            // The 0 fallback looks the same as a real zero, so a view cannot tell a missing entity
            // from an empty total.
            get { return Entity != null ? Entity.TotalAllotmentCount : 0; }
            set
            {
                // With no entity the write is lost and no change event fires, so a bound field
                // keeps showing 0.
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so writing 5 over 5
                    // skips the dirty call but still reaches the change event.
                    if (!object.Equals(Entity.TotalAllotmentCount, value))
                    {
                        Entity.TotalAllotmentCount = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after the store, so a handler that reads the property back sees the
                    // new count.
                    RaisePropertyChanged(() => TotalAllotmentCount);
                }
            }
        }

        /// <summary>
        /// The pending, created and paid invoice counts are held separately; nothing here checks
        /// that they add up to any total.
        /// </summary>
        public int InvoicePendingCount
        {
            get { return Entity != null ? Entity.InvoicePendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoicePendingCount, value))
                    {
                        Entity.InvoicePendingCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoicePendingCount);
                }
            }
        }

        public int InvoiceCreatedCount
        {
            // Each invoice count is written on its own. Updating several raises one change event
            // per property, and the counts can disagree partway through.
            get { return Entity != null ? Entity.InvoiceCreatedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceCreatedCount, value))
                    {
                        Entity.InvoiceCreatedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceCreatedCount);
                }
            }
        }

        public int InvoicePaidCount
        {
            // Reading a count never touches the dirty state; only the setters call
            // AddConditionalIsDirty.
            get { return Entity != null ? Entity.InvoicePaidCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoicePaidCount, value))
                    {
                        Entity.InvoicePaidCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoicePaidCount);
                }
            }
        }

        /// <summary>
        /// TotalBankFileCount is stored as given and is not derived from the pending and generated
        /// counts.
        /// </summary>
        public int TotalBankFileCount
        {
            get { return Entity != null ? Entity.TotalBankFileCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalBankFileCount, value))
                    {
                        Entity.TotalBankFileCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalBankFileCount);
                }
            }
        }

        public int BankFilePendingCount
        {
            // The pending and generated bank file counts are not kept at or below
            // TotalBankFileCount; any pair of values is accepted.
            get { return Entity != null ? Entity.BankFilePendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankFilePendingCount, value))
                    {
                        Entity.BankFilePendingCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BankFilePendingCount);
                }
            }
        }

        public int BankFileGeneratedCount
        {
            get { return Entity != null ? Entity.BankFileGeneratedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankFileGeneratedCount, value))
                    {
                        Entity.BankFileGeneratedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BankFileGeneratedCount);
                }
            }
        }
        #endregion

        /// <summary>
        /// With no validation registered, any int is accepted by these setters, including negative
        /// counts.
        /// </summary>
        public OverallPayrollAllotmentCountViewModel(OverallPayrollAllotmentCount entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
