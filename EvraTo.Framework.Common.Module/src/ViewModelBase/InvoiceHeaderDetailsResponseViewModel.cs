/*
 * Exposes an invoice header response object to bindable UI code through one property per field.
 * Each getter reads the wrapped Entity with null-safe access, so a wrapper without an entity
 * yields null, or 0 for the status. Each setter writes only when an Entity is present. It calls
 * AddConditionalIsDirty only when the value actually differs. It then raises a change notification
 * for that property, whether or not the value changed. Entity and the two helper methods come from
 * BaseEntityWrapper, so any new field should repeat this same getter and setter pattern.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The wrapper keeps no state of its own; every property reads and writes straight through to
    /// the wrapped entity.
    /// </summary>
    public class InvoiceHeaderDetailsResponseViewModel : BaseEntityWrapper<InvoiceHeaderDetailsResponse>
    {
        #region Property Definations
        public string VoucherNumber 
        {
            // This returns null rather than throwing when no entity has been assigned.
            get => Entity?.VoucherNumber;
            set
            {
                // With no entity, the assigned value is silently dropped and no notification is
                // raised, so bound controls keep showing null.
                if (Entity != null)
                {
                    // Equals(object, object) compares strings ordinally and case-sensitively, so
                    // changing "abc" to "ABC" counts as a change and calls AddConditionalIsDirty.
                    if (!Equals(Entity.VoucherNumber, value)) 
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even for an unchanged value, so rebinding the same text still
                    // refreshes listeners without marking the wrapper dirty.
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }

        public string CompanyId 
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value)) 
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CompanyName 
        {
            get => Entity?.CompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value)) 
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public string InvoiceOrigin 
        {
            get => Entity?.InvoiceOrigin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceOrigin, value)) 
                    {
                        Entity.InvoiceOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceOrigin);
                }
            }
        }

        public int InvoiceStatus 
        {
            // A missing entity reads as 0 here, so a status of 0 cannot be told apart from "no
            // entity".
            get => Entity?.InvoiceStatus ?? 0;
            set
            {
                if (Entity != null)
                {
                    // The int is boxed for the comparison; assigning the current status again, for
                    // example 2 over 2, skips the dirty call.
                    if (!Equals(Entity.InvoiceStatus, value)) 
                    {
                        Entity.InvoiceStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatus);
                }
            }
        }

        public DateTime? InvoiceDate 
        {
            get => Entity?.InvoiceDate;
            set
            {
                if (Entity != null)
                {
                    // Two nulls compare equal, so clearing an already empty date neither stores
                    // nor marks dirty, but the notification still fires.
                    if (!Equals(Entity.InvoiceDate, value)) 
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public DateTime? InvoicePaymentDate 
        {
            get => Entity?.InvoicePaymentDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoicePaymentDate, value)) 
                    {
                        Entity.InvoicePaymentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePaymentDate);
                }
            }
        }

        public string CurrencyId 
        {
            get => Entity?.CurrencyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value)) 
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public decimal? InvoiceTotalAmount 
        {
            get => Entity?.InvoiceTotalAmount;
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, so assigning 1.00m over a stored
                    // 1.0m is treated as no change and the stored scale stays 1.0m.
                    if (!Equals(Entity.InvoiceTotalAmount, value)) 
                    {
                        Entity.InvoiceTotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceTotalAmount);
                }
            }
        }

        public decimal? InvoiceFunctionalTotalAmount 
        {
            get => Entity?.InvoiceFunctionalTotalAmount;
            set
            {
                if (Entity != null)
                {
                    // The functional amount is compared and stored on its own; nothing here
                    // recomputes it from InvoiceTotalAmount or CurrencyId.
                    if (!Equals(Entity.InvoiceFunctionalTotalAmount, value)) 
                    {
                        Entity.InvoiceFunctionalTotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceFunctionalTotalAmount);
                }
            }
        }

        public string InvoiceSourceId 
        {
            get => Entity?.InvoiceSourceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceSourceId, value)) 
                    {
                        Entity.InvoiceSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceSourceId);
                }
            }
        }


        #endregion

        #region Methods
        #endregion
    }
}
