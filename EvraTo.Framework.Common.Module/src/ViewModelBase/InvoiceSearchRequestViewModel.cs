/*
 * Wraps an invoice search request entity so a bound view can edit its filter fields, and defines
 * checks on its date and amount ranges. Every property reads and writes straight through to the
 * wrapped Entity. While Entity is null, reads give null (or false for IsFetchAccounts) and writes
 * are dropped. A write that differs from the stored value updates the entity and calls
 * AddConditionalIsDirty, and any write made while an entity is present raises a change notice.
 * AddValidationRules must be called for the range checks to be registered, and each rule reads the
 * current values of both ends of its range.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Contracts.Custom;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Keeps no values of its own: each getter reads the InvoiceSearchRequest held as Entity at the
    /// moment of the call, so the view model reports whatever that entity currently contains.
    /// </summary>
    public class InvoiceSearchRequestViewModel : BaseEntityWrapper<InvoiceSearchRequest>
    {
        #region ChangeTracking properties
        /// <summary>
        /// Every property in this region follows the same pattern: null-safe read, guarded write,
        /// change check, dirty marking, then notification.
        /// </summary>
        public string VoucherNumber
        {
            get { return Entity?.VoucherNumber; }
            set
            {
                // Without an entity there is nowhere to store the value, so the write is silently
                // ignored and no change notice is raised either.
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value, so retyping identical
                    // text does not mark the request dirty. Null and an empty string count as
                    // different, so clearing a never-set field to an empty string does mark it.
                    if (!Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every write
                    // accepted while an entity exists.
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }
        public string SupplierReferenceNumber
        {
            get { return Entity?.SupplierReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierReferenceNumber, value))
                    {
                        Entity.SupplierReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierReferenceNumber);
                }
            }
        }
        public string InvoiceStatusCodeId
        {
            get { return Entity?.InvoiceStatusCodeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceStatusCodeId, value))
                    {
                        Entity.InvoiceStatusCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatusCodeId);
                }
            }
        }
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string SupplierId
        {
            get { return Entity?.SupplierId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string OrderNumber
        {
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }        
        /// <summary>
        /// Lower end of the invoice date range. The validation rules compare only its date part
        /// against SupplierInvoiceDateTo, and a blank value is reported as an error.
        /// </summary>
        public DateTime? SupplierInvoiceDateFrom
        {
            get { return Entity?.SupplierInvoiceDateFrom; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierInvoiceDateFrom, value))
                    {
                        Entity.SupplierInvoiceDateFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierInvoiceDateFrom);
                }
            }
        }
        /// <summary>
        /// Upper end of the invoice date range, required by its validation rule in the same way as
        /// the lower end.
        /// </summary>
        public DateTime? SupplierInvoiceDateTo
        {
            get { return Entity?.SupplierInvoiceDateTo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierInvoiceDateTo, value))
                    {
                        Entity.SupplierInvoiceDateTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierInvoiceDateTo);
                }
            }
        }
        /// <summary>
        /// A nullable enum. object.Equals boxes both sides, so writing null over null counts as no
        /// change and skips the dirty call.
        /// </summary>
        public UserMenuItemType? UserMenuItemType
        {
            get { return Entity?.UserMenuItemType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserMenuItemType, value))
                    {
                        Entity.UserMenuItemType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserMenuItemType);
                }
            }
        }
        public string OfficeIdentifier
        {
            get { return Entity?.OfficeIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeIdentifier, value))
                    {
                        Entity.OfficeIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeIdentifier);
                }
            }
        }
        /// <summary>
        /// The only non-nullable flag in this class: with no entity, the getter falls back to false
        /// through default(bool), which cannot be told apart from a stored false.
        /// </summary>
        public bool IsFetchAccounts
        {
            get { return Entity?.IsFetchAccounts ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFetchAccounts, value))
                    {
                        Entity.IsFetchAccounts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFetchAccounts);
                }
            }
        }
        /// <summary>
        /// Lower end of the amount range. Validation compares it with ToAmount only after rounding
        /// both to two decimals, and a null leaves the range unchecked.
        /// </summary>
        public double? FromAmount
        {
            get { return Entity?.FromAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromAmount, value))
                    {
                        Entity.FromAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromAmount);
                }
            }
        }
        /// <summary>
        /// Upper end of the amount range, optional like FromAmount.
        /// </summary>
        public double? ToAmount
        {
            get { return Entity?.ToAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToAmount, value))
                    {
                        Entity.ToAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToAmount);
                }
            }
        }
        public int? MenuItem
        {
            get { return Entity?.MenuItem; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MenuItem, value))
                    {
                        Entity.MenuItem = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MenuItem);
                }
            }
        }
        public string InputId
        {
            get { return Entity?.InputId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InputId, value))
                    {
                        Entity.InputId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InputId);
                }
            }
        }        
        public string PayMethod
        {
            get { return Entity?.PayMethod; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayMethod, value))
                    {
                        Entity.PayMethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayMethod);
                }
            }
        }
        /// <summary>
        /// Nullable, so null is a separate state from false. With no entity, the getter also
        /// returns null.
        /// </summary>
        public bool? IsProforma
        {
            get { return Entity?.IsProforma; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsProforma, value))
                    {
                        Entity.IsProforma = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProforma);
                }
            }
        }        
        public string OrderProjectNo
        {
            get { return Entity?.OrderProjectNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderProjectNo, value))
                    {
                        Entity.OrderProjectNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderProjectNo);
                }
            }
        }
        #endregion

        /// <summary>
        /// Registers four rules, one per range end, so an error can be attached to whichever field
        /// is bound. The two rules of each range test the same condition from opposite sides. Both
        /// dates are required, while the amounts are optional.
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => SupplierInvoiceDateTo, () =>
            {
                // A blank To date is always an error, checked before the ordering test. When both
                // dates are blank, this rule reports only its own blank message.
                if (!SupplierInvoiceDateTo.HasValue)
                {
                    return $"To date cannot be blank.";
                }
                else if (SupplierInvoiceDateFrom.HasValue && SupplierInvoiceDateTo.HasValue && SupplierInvoiceDateFrom.Value.Date > SupplierInvoiceDateTo.Value.Date)
                {
                    // Only the date parts are compared. From at 18:00 and To at 09:00 on the same
                    // day pass, while a From date one day after To fails.
                    return $"To date cannot be less than From date.";
                }

                // Returning null is how the rule signals that the property has no error.
                return null;
            });

            AddPropertyValidation(() => SupplierInvoiceDateFrom, () =>
            {
                if (!SupplierInvoiceDateFrom.HasValue)
                {
                    // Checked first, so a blank From produces only this message and never the
                    // ordering one.
                    return $"From date cannot be blank.";
                }
                else if (SupplierInvoiceDateFrom.HasValue && SupplierInvoiceDateTo.HasValue && SupplierInvoiceDateFrom.Value.Date > SupplierInvoiceDateTo.Value.Date)
                {
                    // Same comparison as the To-date rule, which lets the reversed-range error
                    // appear on the From field as well.
                    return $"From date cannot be greater than to date.";
                }

                return null;
            });

            AddPropertyValidation(() => ToAmount, () =>
            {
                // Math.Round with two digits uses banker's rounding by default. From 10.004 and To
                // 10.001 both become 10.00 and pass, but From 10.006 becomes 10.01, which exceeds
                // To at 10.00 and fails. If either amount is null, the rule passes.
                if (FromAmount.HasValue && ToAmount.HasValue && Math.Round(FromAmount.Value, 2) > Math.Round(ToAmount.Value, 2))
                {
                    return "To Amount cannot be lesser than From Amount.";
                }

                return null;
            });

            AddPropertyValidation(() => FromAmount, () =>
            {
                // The ToAmount test written from the other side, so a reversed amount range can
                // also be flagged on the From field. Equal rounded values pass.
                if (FromAmount.HasValue && ToAmount.HasValue && Math.Round(ToAmount.Value, 2) < Math.Round(FromAmount.Value, 2))
                {
                    return "From Amount cannot be greater than To Amount.";
                }

                return null;
            });
        }
    }
}
