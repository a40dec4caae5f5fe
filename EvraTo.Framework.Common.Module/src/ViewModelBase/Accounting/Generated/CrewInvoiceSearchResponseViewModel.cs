/*
 * Exposes fields of a CrewInvoiceSearchResponse entity as bindable nullable properties. All six
 * follow one pattern: while Entity is null, reads return null and writes are dropped with no
 * notification. Otherwise a write stores the value and calls AddConditionalIsDirty only when it
 * differs from the stored one, and the property-changed event is raised either way.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting.Generated
{
    /// <summary>
    /// Defines the <see cref="CrewInvoiceSearchResponseViewModel" />
    /// </summary>
    public partial class CrewInvoiceSearchResponseViewModel : BaseEntityWrapper<CrewInvoiceSearchResponse>
    {
        /// <summary>
        /// Gets or sets the SupplierInvoiceDate
        /// </summary>
        public DateTime? SupplierInvoiceDate
        {
            // A missing Entity reads as null, so a bound view shows an empty value rather than
            // failing.
            get { return Entity == null ? default(DateTime?) : Entity.SupplierInvoiceDate; }
            set
            {
                // Writes made before an Entity is attached are lost and are not replayed later.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal, so setting null over
                    // null leaves the dirty state alone.
                    if (!Equals(Entity.SupplierInvoiceDate, value))
                    {
                        Entity.SupplierInvoiceDate = value;
                        // This runs only on a real change, so setting the same value again never
                        // calls it.
                        AddConditionalIsDirty();
                    }
                    // The event is raised even when the value is unchanged, so bound views refresh
                    // on every accepted write.
                    RaisePropertyChanged(() => SupplierInvoiceDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JournalType
        /// </summary>
        public JournalType? JournalType
        {
            get { return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType?) : Entity.JournalType; }
            set
            {
                if (Entity != null)
                {
                    // Nullable enums box to their enum value, so equal members compare equal and
                    // null differs from any member.
                    if (!Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LocalAmount
        /// </summary>
        public decimal? LocalAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.LocalAmount; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. Setting 1.00 over a stored 1.0 compares
                    // equal, so the stored 1.0 is kept and AddConditionalIsDirty is not called.
                    if (!Equals(Entity.LocalAmount, value))
                    {
                        Entity.LocalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocalAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the BaseAmount
        /// </summary>
        public decimal? BaseAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.BaseAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the BaseAmountInUSD
        /// </summary>
        public decimal? BaseAmountInUSD
        {
            get { return Entity == null ? default(decimal?) : Entity.BaseAmountInUSD; }
            set
            {
                if (Entity != null)
                {
                    // This uses the same scale-insensitive decimal comparison as LocalAmount.
                    if (!Equals(Entity.BaseAmountInUSD, value))
                    {
                        Entity.BaseAmountInUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseAmountInUSD);
                }
            }
        }

        /// <summary>
        /// Gets or sets the AmountInGrpCurr
        /// </summary>
        public decimal? AmountInGrpCurr
        {
            get { return Entity == null ? default(decimal?) : Entity.AmountInGrpCurr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AmountInGrpCurr, value))
                    {
                        Entity.AmountInGrpCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountInGrpCurr);
                }
            }
        }
    }
}
