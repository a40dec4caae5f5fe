/*
 * Wraps an accounts-payable invoice contract entity so a view can bind to it. Almost every member
 * is a proxy property that reads and writes the same-named field on Entity, calls
 * AddConditionalIsDirty only when the stored value really changes, and then raises
 * PropertyChanged. One lazily built command opens the invoice's voucher in the journal ledger
 * through VMService.ModuleNavigationService. Its enabled state depends only on
 * InvoiceStatusCodeId, and it is re-evaluated after every property notification. The command's
 * execute step also needs non-blank AccountingCompanyID and VoucherNumber values. The constructors
 * hand the entity and navigation context to BaseEntityWrapper; the only argument a caller chooses
 * is isStartMarkingDirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Models;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
/// <summary>
/// Each proxy property in this class follows one pattern. When Entity is null, the getter returns
/// the type's default value and the setter does nothing at all, not even raising a notification.
/// When Entity is set, the setter writes the value and marks the wrapper dirty only if the value
/// actually differs. It raises PropertyChanged on every set, even when the value is unchanged, so
/// bound views refresh anyway.
/// </summary>
public class AccountsPayableInvoiceViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Accounts.AccountsPayableInvoice>
{
        /// <summary>
        /// A placeholder invoice over a new entity.
        /// </summary>
        public AccountsPayableInvoiceViewModel()
        {
        }

        /// <summary>
        /// The third and fifth base arguments are fixed at false and true for every wrapper built
        /// here, so only isStartMarkingDirty varies between callers. The entity and context are
        /// passed through unchanged, and no check for null is made at this level.
        /// </summary>
        public AccountsPayableInvoiceViewModel(EvraTo.DataServices.Shared.Contracts.Accounts.AccountsPayableInvoice entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// This is the three-argument constructor with isStartMarkingDirty fixed to true. A caller
        /// that needs false has to call the three-argument form explicitly.
        /// </summary>
        public AccountsPayableInvoiceViewModel(EvraTo.DataServices.Shared.Contracts.Accounts.AccountsPayableInvoice entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// This stays null until DisplayVoucherCommand is first read. ShowVoucherDetail and
        /// CanShowVoucherDetail never touch it, so calling them directly works even if no command
        /// exists yet.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _displayVoucherCommand;

        /// <summary>
        /// The command is only built once a view or other code reads this property. A wrapper that
        /// is never bound to a voucher button therefore never subscribes its own PropertyChanged
        /// handler.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand DisplayVoucherCommand
        {
            get
            {
                // The command is created lazily on the first get and then cached, so every binding
                // shares one instance. This command comes from the GalaSoft.MvvmLight.Command
                // namespace, not the CommandWpf one imported above. Because of that, it does not
                // hook into WPF's CommandManager requery, so RaiseCanExecuteChanged is called on
                // this command whenever a property of this wrapper raises PropertyChanged.
                if (this._displayVoucherCommand == null)
                {
                    // Both delegates are instance method groups on this wrapper. Each call reads
                    // the proxy properties at that moment rather than values captured now, so a
                    // later status change is seen at the next CanExecute query.
                    this._displayVoucherCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.ShowVoucherDetail, this.CanShowVoucherDetail);
                    // The handler is added inside the null check, so repeated reads of the
                    // property do not stack handlers. It reacts to every property name, and the
                    // setters notify even for unchanged values. Loading, for example, ten fields
                    // therefore raises CanExecuteChanged ten times, even though only the status
                    // affects the answer. Notifications raised before this first read are not
                    // forwarded.
                    this.PropertyChanged += (sender, e) => this._displayVoucherCommand.RaiseCanExecuteChanged();
                }
                // Every read after the first returns the same cached instance, together with its
                // single subscription.
                return this._displayVoucherCommand;
            }
        }

        /// <summary>
        /// This is public, so code can call it directly and bypass CanShowVoucherDetail. A direct
        /// call opens the voucher whatever the invoice status is.
        /// </summary>
        public void ShowVoucherDetail()
        {
            // Navigation needs both the company and the voucher number. A null, empty or
            // whitespace-only value in either one makes this a silent no-op, even when the command
            // is enabled, because CanShowVoucherDetail checks only the status.
            if (!string.IsNullOrWhiteSpace(VoucherNumber) && !string.IsNullOrWhiteSpace(AccountingCompanyID))
            {
                // The third argument is passed as null. Only the company and the voucher number
                // identify the journal entries to open.
                VMService.ModuleNavigationService.Ledger.JournalLedgerNavigation(AccountingCompanyID, VoucherNumber, null);
            }
        }

        /// <summary>
        /// This returns false while the invoice is on hold, new, or on hold for payment, so the
        /// voucher's journal entries can only be opened after the invoice has moved past those
        /// statuses.
        /// </summary>
        private bool CanShowVoucherDetail()
        {
            // This list is built fresh on every call, and WPF may call the CanExecute delegate
            // often, for example whenever the command manager requeries. Any status added here
            // also disables the voucher command.
            List<string> statusList = new List<string>
            {
                InvoiceStatus.OnHold.GetKeyValue(),
                InvoiceStatus.New.GetKeyValue(),
                InvoiceStatus.OnHoldPayment.GetKeyValue()
            };

            // Only a status outside the list enables the command, so a null status counts as "not
            // excluded" and enables it, which includes the case where Entity is null. The statuses
            // are compared with ordinal, case-sensitive string equality against their
            // GetKeyValue() keys, so a differently cased code is not treated as excluded. The
            // ToList() call only copies the list before the search and does not change the result.
            return !statusList.ToList().Any(x => x.Equals(InvoiceStatusCodeId));
        }

        #region Autogenerated Proxy Properties

        /// <summary>
        /// This is one of the two inputs ShowVoucherDetail requires. Changing it triggers a
        /// CanExecuteChanged through the shared handler, but the enabled state stays the same
        /// because CanShowVoucherDetail reads only the status.
        /// </summary>
        public string AccountingCompanyID
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyID : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison uses object.Equals, so two nulls count as equal, and strings
                    // are compared by value with case sensitivity. Assigning the same text again
                    // therefore does not mark the wrapper dirty.
                    if (!Equals(Entity.AccountingCompanyID, value))
                    {
                        Entity.AccountingCompanyID = value;
                        // The dirty flag is added only after the entity has been written. If the
                        // order were reversed, anything that reads the entity while reacting to
                        // the dirty change would still see the old value.
                        AddConditionalIsDirty();
                    }
                    // This notification is raised outside the equality check, so it fires even
                    // when the value has not changed.
                    RaisePropertyChanged(() => AccountingCompanyID);
                }
            }
        }

        /// <summary>
        /// The title is stored separately from AccountingCompanyID. Setting one never updates the
        /// other, and each counts as its own dirty change.
        /// </summary>
        public string AccountingCompanyTitle
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyTitle : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyTitle, value))
                    {
                        Entity.AccountingCompanyTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyTitle);
                }
            }
        }

        /// <summary>
        /// A plain proxy with no other use in this class. Replacing a value with null counts as a
        /// change, because Equals treats null and a string as different.
        /// </summary>
        public string InvoiceHeaderId
        {
            get
            {
                return Entity != null ? Entity.InvoiceHeaderId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }

        /// <summary>
        /// This is the second input of ShowVoucherDetail. Under Equals, null and "" differ, so
        /// changing null to "" marks the wrapper dirty, even though both values make
        /// ShowVoucherDetail do nothing.
        /// </summary>
        public string VoucherNumber
        {
            get
            {
                return Entity != null ? Entity.VoucherNumber : null;
            }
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
        /// This is kept apart from VoucherNumber. Navigation from ShowVoucherDetail uses
        /// VoucherNumber only, so filling in this field alone does not let the voucher open.
        /// </summary>
        public string DLoyVoucherNumber
        {
            get
            {
                return Entity != null ? Entity.DLoyVoucherNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DLoyVoucherNumber, value))
                    {
                        Entity.DLoyVoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DLoyVoucherNumber);
                }
            }
        }

        /// <summary>
        /// The type code and its short description are separate entity fields. Changing JournalType
        /// leaves JournalTypeShortDescription as it was until that is set too.
        /// </summary>
        public string JournalType
        {
            get
            {
                return Entity != null ? Entity.JournalType : null;
            }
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
        /// Like the other text proxies, this compares case-sensitively. Changing only the letter
        /// case counts as a real change and marks the wrapper dirty.
        /// </summary>
        public string JournalTypeShortDescription
        {
            get
            {
                return Entity != null ? Entity.JournalTypeShortDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalTypeShortDescription, value))
                    {
                        Entity.JournalTypeShortDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalTypeShortDescription);
                }
            }
        }

        /// <summary>
        /// Origin and InhOrigin are independent fields. Neither setter reads or writes the other.
        /// </summary>
        public string Origin
        {
            get
            {
                return Entity != null ? Entity.Origin : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Origin, value))
                    {
                        Entity.Origin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Origin);
                }
            }
        }

        /// <summary>
        /// SupplierId and SupplierName are not kept in step. Assigning a new id leaves the old name
        /// on the entity until SupplierName is set as well.
        /// </summary>
        public string SupplierId
        {
            get
            {
                return Entity != null ? Entity.SupplierId : null;
            }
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

        public string SupplierName
        {
            get
            {
                return Entity != null ? Entity.SupplierName : null;
            }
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
        /// The enum is held by value. Assigning a number that is not a named member is stored
        /// as-is, because this setter does no range check.
        /// </summary>
        public CompanyTypePriorityEnum SupplierType
        {
            get
            {
                // When Entity is null, this returns the enum's zero value. That zero value may not
                // be one of its named members.
                return Entity != null ? Entity.SupplierType : default(CompanyTypePriorityEnum);
            }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both enum values and compares them by type and underlying
                    // number. Assigning the member already stored therefore neither writes to the
                    // entity nor marks it dirty, but it still notifies.
                    if (!Equals(Entity.SupplierType, value))
                    {
                        Entity.SupplierType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierType);
                }
            }
        }

        /// <summary>
        /// Unlike AccountNumberCount, this is nullable, so a missing entity reads as null rather
        /// than 0. Null and 0 are different values, so changing null to 0 marks the wrapper dirty.
        /// </summary>
        public int? CreditDays
        {
            get
            {
                return Entity != null ? Entity.CreditDays : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    // A null int? boxes to a null reference, so Equals sees two nulls as equal.
                    // Setting null over null is not a change.
                    if (!Equals(Entity.CreditDays, value))
                    {
                        Entity.CreditDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreditDays);
                }
            }
        }

        /// <summary>
        /// Invoice numbers are compared exactly as typed. For example, replacing "inv-1" with
        /// "INV-1" writes the new text and marks the wrapper dirty.
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                return Entity != null ? Entity.InvoiceNumber : null;
            }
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
        /// Nothing here derives the due date from InvoiceDate or CreditDays, or checks it against
        /// them. Each of the three is stored as given.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return Entity != null ? Entity.DueDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. Assigning the same
                    // instant with a different Kind is treated as unchanged, so the entity keeps
                    // the Kind it already had.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// The same tick-only comparison applies here. A change of Kind alone is not written.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get
            {
                return Entity != null ? Entity.InvoiceDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        /// <summary>
        /// The recorded date and PostedDate are independent. No order between them, or against
        /// InvoiceDate, is enforced by these setters.
        /// </summary>
        public DateTime? RecordedDate
        {
            get
            {
                return Entity != null ? Entity.RecordedDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecordedDate, value))
                    {
                        Entity.RecordedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordedDate);
                }
            }
        }

        public DateTime? PostedDate
        {
            get
            {
                return Entity != null ? Entity.PostedDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostedDate, value))
                    {
                        Entity.PostedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostedDate);
                }
            }
        }

        /// <summary>
        /// A free-text proxy. Nothing in this class fills it in automatically when other fields
        /// change.
        /// </summary>
        public string EnteredBy
        {
            get
            {
                return Entity != null ? Entity.EnteredBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnteredBy, value))
                    {
                        Entity.EnteredBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnteredBy);
                }
            }
        }

        /// <summary>
        /// Amount, FunctionalAmount and Rate are three separate stored values. None of these
        /// setters recomputes one from the others.
        /// </summary>
        public decimal Amount
        {
            get
            {
                // With no entity, this returns 0m. A bound view cannot tell that apart from a
                // genuine zero amount.
                return Entity != null ? Entity.Amount : default(decimal);
            }
            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores scale. For example, with 10.5m stored, assigning
                    // 10.50m compares equal, so nothing is written, the wrapper stays clean, and
                    // the entity keeps 10.5m.
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        /// <summary>
        /// CurrencyId, BankCurrency and FunctionalCurrency are each stored separately. Setting one
        /// does not affect the others.
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return Entity != null ? Entity.CurrencyId : null;
            }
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

        /// <summary>
        /// With Amount 100 and Rate 2, this still reads whatever value was last stored. It is only
        /// changed by being set directly.
        /// </summary>
        public decimal FunctionalAmount
        {
            get
            {
                return Entity != null ? Entity.FunctionalAmount : default(decimal);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalAmount);
                }
            }
        }

        /// <summary>
        /// A plain string proxy. Null, empty and whitespace are all distinct values under Equals.
        /// </summary>
        public string DocumentId
        {
            get
            {
                return Entity != null ? Entity.DocumentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }

        /// <summary>
        /// Null, false and true are three distinct states here. Changing null to false is a real
        /// change that marks the wrapper dirty.
        /// </summary>
        public bool? DisableInvoiceRollback
        {
            get
            {
                // The nullable flag returns null both when there is no entity and when the entity
                // holds no value.
                return Entity != null ? Entity.DisableInvoiceRollback : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisableInvoiceRollback, value))
                    {
                        Entity.DisableInvoiceRollback = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisableInvoiceRollback);
                }
            }
        }

        /// <summary>
        /// This is the only value CanShowVoucherDetail reads. For example, setting it to
        /// InvoiceStatus.New.GetKeyValue() disables the voucher command. Setting it to any other
        /// code, or to null, enables it again on the next requery.
        /// </summary>
        public string InvoiceStatusCodeId
        {
            get
            {
                return Entity != null ? Entity.InvoiceStatusCodeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Changing the status here raises PropertyChanged for the status only. The
                    // voucher command's enabled state is refreshed from that notification, see
                    // DisplayVoucherCommand.
                    if (!Equals(Entity.InvoiceStatusCodeId, value))
                    {
                        Entity.InvoiceStatusCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatusCodeId);
                }
            }
        }

        /// <summary>
        /// The description is not derived from InvoiceStatusCodeId, and it does not affect the
        /// voucher command. Setting only the description leaves the command's enabled state as it
        /// was.
        /// </summary>
        public string InvoiceStatusDescription
        {
            get
            {
                return Entity != null ? Entity.InvoiceStatusDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceStatusDescription, value))
                    {
                        Entity.InvoiceStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatusDescription);
                }
            }
        }

        /// <summary>
        /// A plain string proxy. Writes are dropped without notification when there is no entity.
        /// </summary>
        public string AstId
        {
            get
            {
                return Entity != null ? Entity.AstId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AstId, value))
                    {
                        Entity.AstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstId);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no link to the status. Clearing it to null counts as a change.
        /// </summary>
        public string DeferReason
        {
            get
            {
                return Entity != null ? Entity.DeferReason : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeferReason, value))
                    {
                        Entity.DeferReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeferReason);
                }
            }
        }

        /// <summary>
        /// A plain reference field. Nothing here checks that it names an existing invoice.
        /// </summary>
        public string MatchingInvoiceId
        {
            get
            {
                return Entity != null ? Entity.MatchingInvoiceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MatchingInvoiceId, value))
                    {
                        Entity.MatchingInvoiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MatchingInvoiceId);
                }
            }
        }

        /// <summary>
        /// The payment method and InvoicePaymentType are separate fields, and neither setter
        /// validates the other.
        /// </summary>
        public string InvoicePaymentMethod
        {
            get
            {
                return Entity != null ? Entity.InvoicePaymentMethod : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoicePaymentMethod, value))
                    {
                        Entity.InvoicePaymentMethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePaymentMethod);
                }
            }
        }

        /// <summary>
        /// A plain string proxy, compared case-sensitively before it is written.
        /// </summary>
        public string InvoicePaymentType
        {
            get
            {
                return Entity != null ? Entity.InvoicePaymentType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoicePaymentType, value))
                    {
                        Entity.InvoicePaymentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePaymentType);
                }
            }
        }

        /// <summary>
        /// Despite the name, this is a string and is compared as text. For example, "01" and "1"
        /// count as different values.
        /// </summary>
        public string Order
        {
            get
            {
                return Entity != null ? Entity.Order : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Order, value))
                    {
                        Entity.Order = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Order);
                }
            }
        }

        /// <summary>
        /// The count is not derived from AccountNumber. Both are stored as given, and a missing
        /// entity reads as 0.
        /// </summary>
        public int AccountNumberCount
        {
            get
            {
                return Entity != null ? Entity.AccountNumberCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountNumberCount, value))
                    {
                        Entity.AccountNumberCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumberCount);
                }
            }
        }

        /// <summary>
        /// A single string value. Setting it does not change AccountNumberCount.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return Entity != null ? Entity.AccountNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountNumber, value))
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }

        /// <summary>
        /// Independent of Origin. This setter reads and writes only its own field.
        /// </summary>
        public string InhOrigin
        {
            get
            {
                return Entity != null ? Entity.InhOrigin : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhOrigin, value))
                    {
                        Entity.InhOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhOrigin);
                }
            }
        }

        /// <summary>
        /// IsApplicableForDiscount is stored without reference to DiscountedPaymentAmount or
        /// DiscountedBankAmount. Setting those amounts does not change this flag.
        /// </summary>
        public bool IsApplicableForDiscount
        {
            get
            {
                // The non-nullable flag returns false when there is no entity. That is
                // indistinguishable from an invoice that is really not applicable.
                return Entity != null ? Entity.IsApplicableForDiscount : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // The two booleans are boxed and compared by value. Reassigning the current
                    // flag marks nothing dirty, but it still notifies and requeries the voucher
                    // command.
                    if (!Equals(Entity.IsApplicableForDiscount, value))
                    {
                        Entity.IsApplicableForDiscount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForDiscount);
                }
            }
        }

        /// <summary>
        /// A nullable date compared by ticks only. Setting null clears it and counts as a change
        /// when a date was stored.
        /// </summary>
        public DateTime? SelectedForPaymentDate
        {
            get
            {
                return Entity != null ? Entity.SelectedForPaymentDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SelectedForPaymentDate, value))
                    {
                        Entity.SelectedForPaymentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SelectedForPaymentDate);
                }
            }
        }

        /// <summary>
        /// A non-nullable amount, so a missing entity reads as 0m. Like Amount, a change of scale
        /// alone, such as 5m to 5.00m, is not written.
        /// </summary>
        public decimal DiscountedPaymentAmount
        {
            get
            {
                return Entity != null ? Entity.DiscountedPaymentAmount : default(decimal);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DiscountedPaymentAmount, value))
                    {
                        Entity.DiscountedPaymentAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DiscountedPaymentAmount);
                }
            }
        }

        /// <summary>
        /// Stored independently of BankAmount. Nothing here computes the discounted value.
        /// </summary>
        public decimal DiscountedBankAmount
        {
            get
            {
                return Entity != null ? Entity.DiscountedBankAmount : default(decimal);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DiscountedBankAmount, value))
                    {
                        Entity.DiscountedBankAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DiscountedBankAmount);
                }
            }
        }

        /// <summary>
        /// Being nullable, null and 0m are different here, so setting 0m over null marks the
        /// wrapper dirty. 0m and 0.00m still compare equal.
        /// </summary>
        public decimal? BankAmount
        {
            get
            {
                return Entity != null ? Entity.BankAmount : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankAmount, value))
                    {
                        Entity.BankAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAmount);
                }
            }
        }

        /// <summary>
        /// A plain string proxy with no link to CurrencyId or FunctionalCurrency.
        /// </summary>
        public string BankCurrency
        {
            get
            {
                return Entity != null ? Entity.BankCurrency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankCurrency, value))
                    {
                        Entity.BankCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankCurrency);
                }
            }
        }

        /// <summary>
        /// A plain string proxy. Its value is compared and stored as given.
        /// </summary>
        public string AirCoy
        {
            get
            {
                return Entity != null ? Entity.AirCoy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AirCoy, value))
                    {
                        Entity.AirCoy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirCoy);
                }
            }
        }

        /// <summary>
        /// A nullable date with the same tick-only comparison as the other date proxies.
        /// </summary>
        public DateTime? TravelDate
        {
            get
            {
                return Entity != null ? Entity.TravelDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelDate, value))
                    {
                        Entity.TravelDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDate);
                }
            }
        }

        /// <summary>
        /// Null and zero are distinct, while zeros that differ only in scale compare equal.
        /// </summary>
        public decimal? BSPAmount
        {
            get
            {
                return Entity != null ? Entity.BSPAmount : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BSPAmount, value))
                    {
                        Entity.BSPAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BSPAmount);
                }
            }
        }

        /// <summary>
        /// A plain string proxy with no relation to BSPAmount.
        /// </summary>
        public string BSPRef
        {
            get
            {
                return Entity != null ? Entity.BSPRef : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BSPRef, value))
                    {
                        Entity.BSPRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BSPRef);
                }
            }
        }

        /// <summary>
        /// Stored as given. A missing entity reads as null, and writes are dropped while there is
        /// none.
        /// </summary>
        public string VoyageNumber
        {
            get
            {
                return Entity != null ? Entity.VoyageNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoyageNumber, value))
                    {
                        Entity.VoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoyageNumber);
                }
            }
        }

        /// <summary>
        /// A plain string proxy, separate from InvoiceNumber.
        /// </summary>
        public string ProtasInvNum
        {
            get
            {
                return Entity != null ? Entity.ProtasInvNum : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProtasInvNum, value))
                    {
                        Entity.ProtasInvNum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProtasInvNum);
                }
            }
        }

        /// <summary>
        /// Separate from FunctionalAmount. Changing the currency does not rescale any stored
        /// amount.
        /// </summary>
        public string FunctionalCurrency
        {
            get
            {
                return Entity != null ? Entity.FunctionalCurrency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FunctionalCurrency, value))
                    {
                        Entity.FunctionalCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalCurrency);
                }
            }
        }

        /// <summary>
        /// The text is compared exactly, so adding or removing only whitespace still counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public string InvoiceText
        {
            get
            {
                return Entity != null ? Entity.InvoiceText : null;
            }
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

        /// <summary>
        /// A missing entity reads as 0m. Nothing in this class divides by or multiplies with the
        /// rate.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return Entity != null ? Entity.Rate : default(decimal);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rate, value))
                    {
                        Entity.Rate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rate);
                }
            }
        }

        /// <summary>
        /// A plain string proxy. Its name is used as it stands and nothing here interprets its
        /// value.
        /// </summary>
        public string GLT_ID
        {
            get
            {
                return Entity != null ? Entity.GLT_ID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GLT_ID, value))
                    {
                        Entity.GLT_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GLT_ID);
                }
            }
        }

        /// <summary>
        /// A plain string proxy, not linked to AccountNumber by any setter here.
        /// </summary>
        public string ACC_ID
        {
            get
            {
                return Entity != null ? Entity.ACC_ID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ACC_ID, value))
                    {
                        Entity.ACC_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ACC_ID);
                }
            }
        }

        /// <summary>
        /// A plain string proxy that follows the same compare, write, mark and notify order.
        /// </summary>
        public string CHD_Desc
        {
            get
            {
                return Entity != null ? Entity.CHD_Desc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CHD_Desc, value))
                    {
                        Entity.CHD_Desc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CHD_Desc);
                }
            }
        }

        /// <summary>
        /// Stored as given. Null and empty differ.
        /// </summary>
        public string SubPayGroup
        {
            get
            {
                return Entity != null ? Entity.SubPayGroup : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubPayGroup, value))
                    {
                        Entity.SubPayGroup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubPayGroup);
                }
            }
        }

        /// <summary>
        /// A nullable decimal. Null reads back both without an entity and when unset, and
        /// scale-only changes are not written.
        /// </summary>
        public decimal? ApPriority
        {
            get
            {
                return Entity != null ? Entity.ApPriority : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApPriority, value))
                    {
                        Entity.ApPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApPriority);
                }
            }
        }

        /// <summary>
        /// A plain string proxy. The setter does nothing while Entity is null.
        /// </summary>
        public string EttId
        {
            get
            {
                return Entity != null ? Entity.EttId : null;
            }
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
        /// Null, false and true are distinct states here. Changing null to false marks the wrapper
        /// dirty.
        /// </summary>
        public bool? IsProformaInv
        {
            get
            {
                // The same applies here. A null result may mean there is no entity, or an unset
                // flag.
                return Entity != null ? Entity.IsProformaInv : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsProformaInv, value))
                    {
                        Entity.IsProformaInv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProformaInv);
                }
            }
        }

        /// <summary>
        /// The last proxy, with the same pattern. Any set, including an unchanged one, still
        /// notifies and so requeries the voucher command.
        /// </summary>
        public string PayRunNo
        {
            get
            {
                return Entity != null ? Entity.PayRunNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayRunNo, value))
                    {
                        Entity.PayRunNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRunNo);
                }
            }
        }

        #endregion
    }
}
