/*
 * Exposes the fields of an EntProjectNonPoInvoiceResponse as bindable properties that read and
 * write the wrapped Entity in place. Each setter follows the same order. It returns early in
 * effect when Entity is null, writes and calls AddConditionalIsDirty only when Equals reports a
 * difference, and then raises the notification for that property. Two constructors wrap a supplied
 * entity, two build a new empty one, and the parameterless one passes nothing to the base. The
 * two-argument forms chain with true for isStartMarkingDirty.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Wraps an EntProjectNonPoInvoiceResponse. Edits go straight into Entity and mark the wrapper
    /// dirty through AddConditionalIsDirty.
    /// </summary>
    public partial class EntProjectNonPoInvoiceResponseViewModel : BaseEntityWrapper<EntProjectNonPoInvoiceResponse>
    {

        #region Properties

        /// <summary>
        /// With no Entity a set is ignored. An unchanged value is not written and leaves the dirty
        /// state alone, but the change notification is still raised.
        /// </summary>
        public string CoyId
        {
            // The null-conditional read yields null when no entity is attached, so a binding gets
            // null rather than an exception.
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        // The write comes before AddConditionalIsDirty, so the dirty handling runs
                        // against an entity that already holds the new value.
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string CoyName
        {
            get => Entity?.CoyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyName);
                }
            }
        }

        /// <summary>
        /// Invoice numbers are compared character by character, so "INV-1" over "inv-1" is a
        /// change, while assigning the same text again only raises the notification.
        /// </summary>
        public string InvoiceNumber
        {
            get => Entity?.InvoiceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }

        /// <summary>
        /// Any string is accepted with no check against a currency list, and null may be stored.
        /// </summary>
        public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        public string VoucherNumber
        {
            get => Entity?.VoucherNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }

        /// <summary>
        /// Reads 0 when there is no entity, the same as a stored status of 0.
        /// </summary>
        public int InvStatus
        {
            get => Entity?.InvStatus ?? 0;
            set
            {
                if (Entity != null)
                {
                    // InvStatus is an int, so setting 3 over 3 changes nothing and only notifies,
                    // while setting 3 over the 0 of a new entity writes it and marks the wrapper
                    // dirty.
                    if (!Equals(Entity.InvStatus, value))
                    {
                        Entity.InvStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvStatus);
                }
            }
        }

        /// <summary>
        /// InvoiceStatusDesc is a separate field from InvStatus, and nothing here keeps the two in
        /// step, so setting one leaves the other as it was.
        /// </summary>
        public string InvoiceStatusDesc
        {
            get => Entity?.InvoiceStatusDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceStatusDesc, value))
                    {
                        Entity.InvoiceStatusDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceStatusDesc);
                }
            }
        }

        

        /// <summary>
        /// ProjectId, ProjectCode and ProjectDesc are independent. Setting one does not look up or
        /// update the other two.
        /// </summary>
        public string ProjectId
        {
            get => Entity?.ProjectId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        public string ProjectCode
        {
            get => Entity?.ProjectCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }

        public string ProjectDesc
        {
            get => Entity?.ProjectDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectDesc, value))
                    {
                        Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectDesc);
                }
            }
        }

        /// <summary>
        /// The supplier name is stored as given, with no trimming, so "Acme " and "Acme" count as
        /// different values.
        /// </summary>
        public string SupplierName
        {
            get => Entity?.SupplierName;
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
        /// JournalType is a free string with no validation here. Any value, including null or "",
        /// is written when it differs from the current one.
        /// </summary>
        public string JournalType
        {
            get => Entity?.JournalType;
            set
            {
                if (Entity != null)
                {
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
        /// Long text is compared in full on every assignment, so a one-character edit marks the
        /// wrapper dirty. Typing the old text back writes it, but nothing in this setter clears the
        /// dirty mark.
        /// </summary>
        public string InvoiceText
        {
            get => Entity?.InvoiceText;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceText, value))
                    {
                        Entity.InvoiceText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceText);
                }
            }
        }
            #endregion

        /// <summary>
        /// Marks dirty from the start.
        /// </summary>
        public EntProjectNonPoInvoiceResponseViewModel(EntProjectNonPoInvoiceResponse entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Only four arguments go to the base here, where the other wrappers in this folder pass a
        /// fifth argument of true.
        /// </summary>
        public EntProjectNonPoInvoiceResponseViewModel(EntProjectNonPoInvoiceResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty) { }

        /// <summary>
        /// Chains with true for isStartMarkingDirty to the constructor that hands the base a new
        /// empty EntProjectNonPoInvoiceResponse.
        /// </summary>
        public EntProjectNonPoInvoiceResponseViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Starts from a new empty EntProjectNonPoInvoiceResponse.
        /// </summary>
        public EntProjectNonPoInvoiceResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntProjectNonPoInvoiceResponse(), context, true, isStartMarkingDirty) { }

        /// <summary>
        /// View Model for Project Non PO Invoice blank constructor
        /// </summary>
        public EntProjectNonPoInvoiceResponseViewModel()
        {

        }
    }
}
