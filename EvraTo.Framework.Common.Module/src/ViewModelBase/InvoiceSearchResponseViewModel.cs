/*
 * Exposes the fields of one invoice search result to a bound view by reading and writing through
 * to the InvoiceSearchResponse held as Entity by the base wrapper. The view model keeps no copy of
 * its own values, so an edit made here changes the wrapped entity itself, and every getter
 * reflects the entity at the moment it is read. Reference and nullable fields read as null without
 * an entity, while value-typed fields fall back to their type defaults. Proforma is the only
 * computed member and stores nothing; it turns IsProforma into a text label.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one InvoiceSearchResponse result row. Setters follow the same pattern: nothing happens
    /// while Entity is null, only a real change marks the record dirty, and PropertyChanged is
    /// raised whenever an entity exists.
    /// </summary>
    public class InvoiceSearchResponseViewModel : BaseEntityWrapper<InvoiceSearchResponse>
    {
        /// <summary>
        /// Hands the entity and navigation context to BaseEntityWrapper, which owns Entity, along
        /// with three fixed flags; no other state is set up here.
        /// </summary>
        public InvoiceSearchResponseViewModel(InvoiceSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        #region ChangeTracking properties
        public JournalType JournalType
        {
            // With no entity this reads the enum's default value, which a bound column shows like
            // a real journal type.
            get { return Entity?.JournalType ?? default(JournalType); }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) boxes both enum values and compares them by value, so
                    // assigning the current journal type leaves the dirty state untouched.
                    if (!Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        // Reached only after the entity already holds the new value.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so a binding that writes back the
                    // same value still gets a notification.
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        public string AccountingCompanyId
        {
            // Null-propagation returns null both when there is no entity and when the entity's own
            // value is null; callers cannot tell the two apart here.
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so replacing "abc01"
                    // with "ABC01" counts as a change and marks the record dirty, while null
                    // replacing null does not.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string InvoiceHeaderId
        {
            get { return Entity?.InvoiceHeaderId; }
            set
            {
                if (Entity != null)
                {
                    // Same compare-then-write order as the other setters; writing first would make
                    // the comparison always equal and the record would never turn dirty.
                    if (!Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }
        public string VoucherNumber
        {
            get { return Entity?.VoucherNumber; }
            set
            {
                if (Entity != null)
                {
                    // A change from null to an empty string counts as a real change here, because
                    // null and "" are not equal.
                    if (!Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }
        public DateTime SupplierInvoiceDate
        {
            // A missing entity reads as DateTime.MinValue, not as null, so a grid shows a date
            // instead of an empty cell.
            get { return Entity?.SupplierInvoiceDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so the same clock
                    // value tagged as Local instead of Utc is treated as unchanged and is not
                    // written.
                    if (!Equals(Entity.SupplierInvoiceDate, value))
                    {
                        Entity.SupplierInvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierInvoiceDate);
                }
            }
        }
        public string SupplierReference
        {
            get { return Entity?.SupplierReference; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierReference, value))
                    {
                        Entity.SupplierReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierReference);
                }
            }
        }
        public DateTime? InvoiceStatusUpdated
        {
            // Unlike SupplierInvoiceDate, this nullable value passes through without a default, so
            // a missing entity and a missing timestamp both read as null.
            get { return Entity?.InvoiceStatusUpdated; }
            set
            {
                if (Entity != null)
                {
                    // A null Nullable boxes to null, so clearing an already empty timestamp
                    // compares equal and does nothing beyond the notification.
                    if (!Equals(Entity.InvoiceStatusUpdated, value))
                    {
                        Entity.InvoiceStatusUpdated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatusUpdated);
                }
            }
        }
        public decimal LocalAmount
        {
            // Amounts read as zero when no entity is present, so an unloaded row looks like a
            // zero-value invoice.
            get { return Entity?.LocalAmount ?? default(decimal); }
            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores scale: replacing 10.5 with 10.50 compares equal, so
                    // the entity keeps 10.5 and nothing is marked dirty.
                    if (!Equals(Entity.LocalAmount, value))
                    {
                        Entity.LocalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocalAmount);
                }
            }
        }
        public decimal BaseAmount
        {
            get { return Entity?.BaseAmount ?? default(decimal); }
            set
            {
                if (Entity != null)
                {
                    // Written on its own; BaseAmountInUSD and AmountInGrpCurr are not recalculated
                    // when this changes.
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
        /// Carried as its own field from the entity; nothing here converts BaseAmount into it.
        /// </summary>
        public decimal BaseAmountInUSD
        {
            get { return Entity?.BaseAmountInUSD ?? default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BaseAmountInUSD, value))
                    {
                        Entity.BaseAmountInUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseAmountInUSD);
                }
            }
        }
        public string Currency
        {
            get { return Entity?.Currency; }
            set
            {
                if (Entity != null)
                {
                    // Currency codes are compared case-sensitively, so "usd" replacing "USD" is
                    // treated as an edit.
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        public string InvoiceStatusCodeName
        {
            get { return Entity?.InvoiceStatusCodeName; }
            set
            {
                if (Entity != null)
                {
                    // The status name is stored as plain text with no link to JournalType or
                    // InvoiceStatusUpdated; changing it does not touch the timestamp.
                    if (!Equals(Entity.InvoiceStatusCodeName, value))
                    {
                        Entity.InvoiceStatusCodeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatusCodeName);
                }
            }
        }

        public string InvoiceComparatorId
        {
            get { return Entity?.InvoiceComparatorId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceComparatorId, value))
                    {
                        Entity.InvoiceComparatorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceComparatorId);
                }
            }
        }

        public string InvoiceDocumentId
        {
            get { return Entity?.InvoiceDocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDocumentId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    // Vessel and supplier names are free text carried from the search result; no
                    // lookup happens when they are set.
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string SupplierName
        {
            get { return Entity?.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// Changing IsProforma raises a notification only for this property, not for the derived
        /// Proforma label.
        /// </summary>
        public bool? IsProforma
        {
            get { return Entity?.IsProforma; }
            set
            {
                if (Entity != null)
                {
                    // Boxing makes null and false unequal, so moving IsProforma from null to false
                    // marks the record dirty even though the Proforma label reads "No" both before
                    // and after.
                    if (!Equals(Entity.IsProforma, value))
                    {
                        Entity.IsProforma = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProforma);
                }
            }
        }
        /// <summary>
        /// Read-only Yes/No label from IsProforma: false or null give "No", true gives "Yes". With
        /// no entity at all the else branch gives "Yes".
        /// </summary>
        public string Proforma
        {
            get
            {
                // Trace: IsProforma true fails both tests and falls to "Yes"; false or null match
                // and return "No". The Entity check comes first so the property reads never throw
                // on a missing entity.
                if (Entity != null && (Entity.IsProforma == false || Entity.IsProforma == null))
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
        }
        public string EttId
        {
            get { return Entity?.EttId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        /// <summary>
        /// Like the other amounts, reads as zero when there is no entity.
        /// </summary>
        public decimal AmountInGrpCurr
        {
            // The group-currency amount is read from the entity as is; nothing here derives it
            // from LocalAmount or BaseAmount.
            get { return Entity?.AmountInGrpCurr ?? default(decimal); }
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
        public string OrderProjectDescription
        {
            get { return Entity?.OrderProjectDescription; }
            set
            {
                if (Entity != null)
                {
                    // As with every string setter here, whitespace counts, so adding a trailing
                    // space is a change that marks the record dirty.
                    if (!Equals(Entity.OrderProjectDescription, value))
                    {
                        Entity.OrderProjectDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderProjectDescription);
                }
            }
        }
        #endregion
    }
}
