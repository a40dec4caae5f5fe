/*
 * Exposes the fields of a wrapped TravelInterfaceSetting entity as bindable properties, so a view
 * can read and edit them through this view model. Reads go straight to the Entity supplied by the
 * BaseEntityWrapper base and fall back to null or false when no entity is set. Writes follow one
 * repeated pattern: ignore the write when Entity is null, otherwise store the value and call
 * AddConditionalIsDirty only when it differs from the stored value, then call RaisePropertyChanged
 * for that property. The wrapped entity holds all the state, and this class keeps no copies, so a
 * value read back is whatever the entity holds at that moment.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no fields of its own. Entity comes from BaseEntityWrapper and must be assigned
    /// before any setter here has an effect, because each setter returns without storing or
    /// notifying while Entity is null.
    /// </summary>
    public class TravelInterfaceSettingViewModel: BaseEntityWrapper<TravelInterfaceSetting>
    {
        /// <summary>
        /// Wraps Entity.Currency. With no entity the getter yields null, which a binding cannot
        /// tell apart from an entity whose Currency really is null.
        /// </summary>
        public string Currency
        { 
            // The conditional expression is equivalent to Entity?.Currency, which the nullable int
            // properties below use.
            get => Entity != null ? Entity.Currency : null; 
            set 
            {
                // The null check comes first so that neither the comparison nor the assignment
                // dereferences a missing entity. A value set while Entity is null is discarded and
                // no change notification is raised, so the view keeps showing what it last read.
                if (Entity != null)
                {
                    // object.Equals defers to string equality, which is ordinal and
                    // case-sensitive. Changing "eur" to "EUR" counts as a change, while assigning
                    // "EUR" over "EUR" skips both the store and AddConditionalIsDirty.
                    if (!object.Equals(Entity.Currency, value))
                    {
                        // The assignment happens before AddConditionalIsDirty, so that call runs
                        // with the new value already on the entity.
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality branch, so bound controls are notified even when
                    // the value was unchanged. The expression form names the property being
                    // raised.
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// Non-nullable bool: the getter returns false when there is no entity, so reading false
        /// does not prove that an entity exists.
        /// </summary>
        public bool IsTravelCompany
        { 
            get => Entity != null ? Entity.IsTravelCompany : false; 
            set 
            {
                if (Entity != null)
                {
                    // Both arguments are boxed bools, and object.Equals compares them by value.
                    // Setting true over true is treated as no change and does not call
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.IsTravelCompany, value))
                    {
                        Entity.IsTravelCompany = value;
                        AddConditionalIsDirty();
                    }
                    // As with the string properties, notification follows even a repeated value,
                    // for example a checkbox set to its current state.
                    RaisePropertyChanged(() => IsTravelCompany);
                }
            }
        }

        /// <summary>
        /// For the string comparison, empty string and null are different values: replacing null
        /// with "" stores "" and calls AddConditionalIsDirty.
        /// </summary>
        public string PurchInvHdrCoyId
        { 
            get => Entity != null ? Entity.PurchInvHdrCoyId : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchInvHdrCoyId, value))
                    {
                        Entity.PurchInvHdrCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchInvHdrCoyId);
                }
            }
        }

        /// <summary>
        /// Nullable int read with the null-conditional operator, so a missing entity and a stored
        /// null both read as null.
        /// </summary>
        public int? PurchInvHdrStatus
        { 
            get => Entity?.PurchInvHdrStatus; 
            set 
            {
                if (Entity != null)
                {
                    // An int? with no value boxes to a null reference, and object.Equals(null,
                    // null) is true, so setting null over null only raises the notification.
                    // Setting 0 over null counts as a change, because a boxed 0 is not equal to
                    // null.
                    if (!object.Equals(Entity.PurchInvHdrStatus, value))
                    {
                        Entity.PurchInvHdrStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchInvHdrStatus);
                }
            }
        }

        /// <summary>
        /// Stored verbatim: the setter neither trims nor validates the text before placing it on
        /// the entity.
        /// </summary>
        public string PurchInvHdrOrigin
        { 
            get => Entity != null ? Entity.PurchInvHdrOrigin : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchInvHdrOrigin, value))
                    {
                        Entity.PurchInvHdrOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchInvHdrOrigin);
                }
            }
        }
        /// <summary>
        /// This value and SalesInvHdrCmpId are stored in separate entity fields. Neither setter
        /// reads or updates the other.
        /// </summary>
        public string SalesInvHdrCoyId
        { 
            get => Entity != null  ? Entity.SalesInvHdrCoyId : null; 
            set 
            {
                if (Entity != null)
                {
                    // Uses the same ordinal comparison as the other string setters, so "A1" and
                    // "a1" differ and the second assignment calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.SalesInvHdrCoyId, value))
                    {
                        Entity.SalesInvHdrCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesInvHdrCoyId);
                }
            }
        }

        /// <summary>
        /// Accepts any int, negative ones included, or null. The setter does no range check before
        /// storing.
        /// </summary>
        public int? SalesInvHdrStatus
        { 
            get => Entity?.SalesInvHdrStatus; 
            set 
            {
                if (Entity != null)
                {
                    // Comparing 2 with 2 boxes both operands and finds them equal, so
                    // AddConditionalIsDirty is skipped. Comparing 2 with 3 stores 3.
                    if (!object.Equals(Entity.SalesInvHdrStatus, value))
                    {
                        Entity.SalesInvHdrStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesInvHdrStatus);
                }
            }
        }

        /// <summary>
        /// The getter returns null when Entity is unset, the same result as an entity with no
        /// stored value.
        /// </summary>
        public string SalesInvHdrCmpId
        { 
            get => Entity != null ? Entity.SalesInvHdrCmpId : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SalesInvHdrCmpId, value))
                    {
                        Entity.SalesInvHdrCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesInvHdrCmpId);
                }
            }
        }

        /// <summary>
        /// Whitespace is significant: " X" and "X" differ under the ordinal comparison, so leading
        /// or trailing spaces typed in a view are stored and count as a change.
        /// </summary>
        public string SalesInvHdrOrigin
        { 
            get => Entity != null  ? Entity.SalesInvHdrOrigin : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SalesInvHdrOrigin, value))
                    {
                        Entity.SalesInvHdrOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesInvHdrOrigin);
                }
            }
        }

        /// <summary>
        /// The account text is stored exactly as entered, and nothing here checks it against other
        /// account properties such as TravelSuspenseAcc or TravelExpenseAcc.
        /// </summary>
        public string TravelCommissionAcc
        { 
            get => Entity != null ? Entity.TravelCommissionAcc : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelCommissionAcc, value))
                    {
                        Entity.TravelCommissionAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCommissionAcc);
                }
            }
        }

        /// <summary>
        /// Like the other string properties, a write while Entity is null is dropped silently, with
        /// no exception and no notification.
        /// </summary>
        public string TravelSuspenseAcc
        { 
            get => Entity != null  ? Entity.TravelSuspenseAcc : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelSuspenseAcc, value))
                    {
                        Entity.TravelSuspenseAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelSuspenseAcc);
                }
            }
        }

        /// <summary>
        /// Reads go straight to the entity, so if other code changes Entity.TravelExpenseAcc
        /// directly, the new value shows here on the next read, but no notification is raised for
        /// it.
        /// </summary>
        public string TravelExpenseAcc
        { 
            get => Entity != null ? Entity.TravelExpenseAcc : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelExpenseAcc, value))
                    {
                        Entity.TravelExpenseAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelExpenseAcc);
                }
            }
        }

        /// <summary>
        /// Set independently of TravelInvoiceTo, and neither setter reads the other. The view model
        /// therefore accepts a From value above the To value, for example From 500 with To 100.
        /// </summary>
        public int? TravelInvoiceFrom
        { 
            get => Entity?.TravelInvoiceFrom; 
            set 
            {
                if (Entity != null)
                {
                    // Changing 100 to null stores null and calls AddConditionalIsDirty, because a
                    // boxed 100 is not equal to a null reference.
                    if (!object.Equals(Entity.TravelInvoiceFrom, value))
                    {
                        Entity.TravelInvoiceFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelInvoiceFrom);
                }
            }
        }

        /// <summary>
        /// Paired by name with TravelInvoiceFrom, but each notification names only its own
        /// property, so a view depending on both values sees two separate change events.
        /// </summary>
        public int? TravelInvoiceTo
        { 
            get => Entity?.TravelInvoiceTo; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelInvoiceTo, value))
                    {
                        Entity.TravelInvoiceTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelInvoiceTo);
                }
            }
        }

        /// <summary>
        /// Same independent storage as the invoice pair: TravelCreditFrom and TravelCreditTo are
        /// compared only against their own stored values.
        /// </summary>
        public int? TravelCreditFrom
        { 
            get => Entity?.TravelCreditFrom; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelCreditFrom, value))
                    {
                        Entity.TravelCreditFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCreditFrom);
                }
            }
        }

        /// <summary>
        /// Setting TravelCreditTo to null leaves TravelCreditFrom untouched; the two clear
        /// separately.
        /// </summary>
        public int? TravelCreditTo
        { 
            get => Entity?.TravelCreditTo; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelCreditTo, value))
                    {
                        Entity.TravelCreditTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCreditTo);
                }
            }
        }

        /// <summary>
        /// Stored on the entity independently of the purchase and sales header properties above,
        /// with no value copied between them.
        /// </summary>
        public string RechargeInvHdrCoyId
        { 
            get => Entity != null  ? Entity.RechargeInvHdrCoyId : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RechargeInvHdrCoyId, value))
                    {
                        Entity.RechargeInvHdrCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeInvHdrCoyId);
                }
            }
        }

        /// <summary>
        /// The getter needs an entity, and a null Entity yields null here.
        /// </summary>
        public string RechargeInvHdrCmpId
        { 
            get => Entity != null ? Entity.RechargeInvHdrCmpId : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RechargeInvHdrCmpId, value))
                    {
                        Entity.RechargeInvHdrCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeInvHdrCmpId);
                }
            }
        }

        /// <summary>
        /// Nullable like the other status properties; a write of 0 over 0 only raises the
        /// notification.
        /// </summary>
        public int? RechargeInvHdrStatus
        { 
            get => Entity?.RechargeInvHdrStatus; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RechargeInvHdrStatus, value))
                    {
                        Entity.RechargeInvHdrStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeInvHdrStatus);
                }
            }
        }

        /// <summary>
        /// The equality check keeps repeated identical writes, such as a binding pushing the same
        /// text on focus loss, from calling AddConditionalIsDirty.
        /// </summary>
        public string RechargeInvHdrOrigin
        { 
            get => Entity != null  ? Entity.RechargeInvHdrOrigin : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RechargeInvHdrOrigin, value))
                    {
                        Entity.RechargeInvHdrOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeInvHdrOrigin);
                }
            }
        }

        /// <summary>
        /// Stored verbatim, with case and whitespace kept as given.
        /// </summary>
        public string RechargeInvHdrSource
        { 
            get => Entity != null ? Entity.RechargeInvHdrSource : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RechargeInvHdrSource, value))
                    {
                        Entity.RechargeInvHdrSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeInvHdrSource);
                }
            }
        }

        /// <summary>
        /// An int?, not a date type, so the setter stores the number as given: 30 stays 30 and null
        /// stays null.
        /// </summary>
        public int? TravelDueDate
        { 
            get => Entity?.TravelDueDate; 
            set 
            {
                if (Entity != null)
                {
                    // Comparing a stored 30 with a new 30 boxes both operands and finds them
                    // equal, so only RaisePropertyChanged runs.
                    if (!object.Equals(Entity.TravelDueDate, value))
                    {
                        Entity.TravelDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDueDate);
                }
            }
        }

        /// <summary>
        /// Like the other account-code strings, nothing here checks the format of the text.
        /// </summary>
        public string RechargeDefaultAccId
        { 
            get => Entity != null  ? Entity.RechargeDefaultAccId : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RechargeDefaultAccId, value))
                    {
                        Entity.RechargeDefaultAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeDefaultAccId);
                }
            }
        }

        /// <summary>
        /// Uses the same store-compare-notify pattern as the other string properties; the name is
        /// used as it stands.
        /// </summary>
        public string HFMValidCheckAuxAcc
        { 
            get => Entity != null ? Entity.HFMValidCheckAuxAcc : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HFMValidCheckAuxAcc, value))
                    {
                        Entity.HFMValidCheckAuxAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HFMValidCheckAuxAcc);
                }
            }
        }

        /// <summary>
        /// Held separately from RechargeVATAccount, and neither setter reads or updates the other.
        /// </summary>
        public string VatDefaultAccId
        { 
            get => Entity != null  ? Entity.VatDefaultAccId : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VatDefaultAccId, value))
                    {
                        Entity.VatDefaultAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VatDefaultAccId);
                }
            }
        }

        /// <summary>
        /// Null, empty and non-empty values all pass through; only an exact ordinal match with the
        /// stored value counts as unchanged.
        /// </summary>
        public string Aux7Default
        { 
            get => Entity != null ? Entity.Aux7Default : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux7Default, value))
                    {
                        Entity.Aux7Default = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux7Default);
                }
            }
        }

        /// <summary>
        /// Each prefix and its numbered value are separate properties. Setting Aux8Prefix1 does not
        /// change or notify Aux8PrefixValue1, so a view editing a pair causes two independent
        /// notifications.
        /// </summary>
        public string Aux8Prefix1
        { 
            get => Entity != null  ? Entity.Aux8Prefix1 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux8Prefix1, value))
                    {
                        Entity.Aux8Prefix1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux8Prefix1);
                }
            }
        }

        /// <summary>
        /// Stored without reference to Aux8Prefix1, so one can be set while the other stays null.
        /// </summary>
        public string Aux8PrefixValue1
        { 
            get => Entity != null ? Entity.Aux8PrefixValue1 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux8PrefixValue1, value))
                    {
                        Entity.Aux8PrefixValue1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux8PrefixValue1);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Aux8Prefix1, stored in its own entity field.
        /// </summary>
        public string Aux8Prefix2
        { 
            get => Entity != null  ? Entity.Aux8Prefix2 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux8Prefix2, value))
                    {
                        Entity.Aux8Prefix2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux8Prefix2);
                }
            }
        }

        /// <summary>
        /// Independent of Aux8Prefix2, and a change here calls AddConditionalIsDirty only when the
        /// text differs.
        /// </summary>
        public string Aux8PrefixValue2
        { 
            get => Entity != null ? Entity.Aux8PrefixValue2 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux8PrefixValue2, value))
                    {
                        Entity.Aux8PrefixValue2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux8PrefixValue2);
                }
            }
        }

        /// <summary>
        /// Third prefix slot, handled exactly as the first two.
        /// </summary>
        public string Aux8Prefix3
        { 
            get => Entity != null  ? Entity.Aux8Prefix3 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux8Prefix3, value))
                    {
                        Entity.Aux8Prefix3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux8Prefix3);
                }
            }
        }

        /// <summary>
        /// Paired by name only with Aux8Prefix3; nothing here checks that both are set together.
        /// </summary>
        public string Aux8PrefixValue3
        { 
            get => Entity != null ? Entity.Aux8PrefixValue3 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux8PrefixValue3, value))
                    {
                        Entity.Aux8PrefixValue3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux8PrefixValue3);
                }
            }
        }

        /// <summary>
        /// Plain text on the entity. The setter does no file-system access and does not check that
        /// the folder exists.
        /// </summary>
        public string PDFFolder
        { 
            get => Entity != null  ? Entity.PDFFolder : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PDFFolder, value))
                    {
                        Entity.PDFFolder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PDFFolder);
                }
            }
        }

        /// <summary>
        /// Stored as typed, with no address format check in the setter.
        /// </summary>
        public string Email
        { 
            get => Entity != null ? Entity.Email : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }

        /// <summary>
        /// Changing this only updates the entity and raises the notification. The setter opens no
        /// connection and does not check that the server is reachable.
        /// </summary>
        public string DbServer
        { 
            get => Entity != null  ? Entity.DbServer : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DbServer, value))
                    {
                        Entity.DbServer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DbServer);
                }
            }
        }

        /// <summary>
        /// Compared ordinally, so a name that differs from the stored one only in letter case still
        /// counts as a change.
        /// </summary>
        public string DbName
        { 
            get => Entity != null ? Entity.DbName : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DbName, value))
                    {
                        Entity.DbName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DbName);
                }
            }
        }

        /// <summary>
        /// This value and AccountSubStringG are stored in separate fields and are compared only
        /// with their own previous values.
        /// </summary>
        public string AccountSubStringV
        { 
            get => Entity != null  ? Entity.AccountSubStringV : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountSubStringV, value))
                    {
                        Entity.AccountSubStringV = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountSubStringV);
                }
            }
        }

        /// <summary>
        /// No length or content rules apply; any string, including null, is accepted while an
        /// entity is present.
        /// </summary>
        public string AccountSubStringG
        { 
            get => Entity != null ? Entity.AccountSubStringG : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountSubStringG, value))
                    {
                        Entity.AccountSubStringG = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountSubStringG);
                }
            }
        }

        /// <summary>
        /// Held separately from VatDefaultAccId, as noted there.
        /// </summary>
        public string RechargeVATAccount
        { 
            get => Entity != null  ? Entity.RechargeVATAccount : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RechargeVATAccount, value))
                    {
                        Entity.RechargeVATAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeVATAccount);
                }
            }
        }

        /// <summary>
        /// The two InvoiceDetailAccountToCheck properties hold one value each; the setter does not
        /// merge or deduplicate them, so both may hold the same code.
        /// </summary>
        public string InvoiceDetailAccountToCheck1
        { 
            get => Entity != null ? Entity.InvoiceDetailAccountToCheck1 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDetailAccountToCheck1, value))
                    {
                        Entity.InvoiceDetailAccountToCheck1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDetailAccountToCheck1);
                }
            }
        }

        /// <summary>
        /// Storing the same text as InvoiceDetailAccountToCheck1 is allowed, because the comparison
        /// is only against this property's own stored value.
        /// </summary>
        public string InvoiceDetailAccountToCheck2
        { 
            get => Entity != null  ? Entity.InvoiceDetailAccountToCheck2 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDetailAccountToCheck2, value))
                    {
                        Entity.InvoiceDetailAccountToCheck2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDetailAccountToCheck2);
                }
            }
        }

        /// <summary>
        /// The numbered special account codes are stored independently, with no check between them.
        /// </summary>
        public string SpecialAccountCode1
        { 
            get => Entity != null ? Entity.SpecialAccountCode1 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpecialAccountCode1, value))
                    {
                        Entity.SpecialAccountCode1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpecialAccountCode1);
                }
            }
        }

        /// <summary>
        /// With no entity the getter yields null and the setter discards the value.
        /// </summary>
        public string SpecialAccountCode2
        { 
            get => Entity != null  ? Entity.SpecialAccountCode2 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpecialAccountCode2, value))
                    {
                        Entity.SpecialAccountCode2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpecialAccountCode2);
                }
            }
        }

        /// <summary>
        /// Stored as given; the ordinal comparison treats a case-only difference as a change.
        /// </summary>
        public string HFMC1NA
        { 
            get => Entity != null ? Entity.HFMC1NA : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HFMC1NA, value))
                    {
                        Entity.HFMC1NA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HFMC1NA);
                }
            }
        }

        /// <summary>
        /// Stored verbatim; nothing here applies this text to any other value.
        /// </summary>
        public string InhTravelRefSubstringC
        { 
            get => Entity != null  ? Entity.InhTravelRefSubstringC : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhTravelRefSubstringC, value))
                    {
                        Entity.InhTravelRefSubstringC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhTravelRefSubstringC);
                }
            }
        }

        /// <summary>
        /// Same store-compare-notify pattern as the surrounding string properties.
        /// </summary>
        public string InhAptypeE
        { 
            get => Entity != null ? Entity.InhAptypeE : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhAptypeE, value))
                    {
                        Entity.InhAptypeE = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhAptypeE);
                }
            }
        }

        /// <summary>
        /// A null Entity makes both the getter and the setter inert.
        /// </summary>
        public string InhOriginL
        { 
            get => Entity != null  ? Entity.InhOriginL : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhOriginL, value))
                    {
                        Entity.InhOriginL = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhOriginL);
                }
            }
        }

        /// <summary>
        /// Kept as free text with no length limit in the setter; surrounding whitespace is
        /// preserved.
        /// </summary>
        public string VATLineDesc
        { 
            get => Entity != null ? Entity.VATLineDesc : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VATLineDesc, value))
                    {
                        Entity.VATLineDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VATLineDesc);
                }
            }
        }

        /// <summary>
        /// This value and SplitAccountCode2 are stored independently of the SplitRevenue flag, so
        /// they can hold values while SplitRevenue is false.
        /// </summary>
        public string SplitAccountCode1
        { 
            get => Entity != null  ? Entity.SplitAccountCode1 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SplitAccountCode1, value))
                    {
                        Entity.SplitAccountCode1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SplitAccountCode1);
                }
            }
        }

        /// <summary>
        /// Nothing here checks that this differs from SplitAccountCode1.
        /// </summary>
        public string SplitAccountCode2
        { 
            get => Entity != null ? Entity.SplitAccountCode2 : null; 
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SplitAccountCode2, value))
                    {
                        Entity.SplitAccountCode2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SplitAccountCode2);
                }
            }
        }

        /// <summary>
        /// Non-nullable bool: the getter yields false when there is no entity, the same as an
        /// entity with the flag cleared.
        /// </summary>
        public bool SplitRevenue
        { 
            get => Entity != null  ? Entity.SplitRevenue : false; 
            set 
            {
                if (Entity != null)
                {
                    // Toggling true, false, true on a loaded entity calls AddConditionalIsDirty on
                    // each of the three writes, because each write differs from the value just
                    // stored. A repeated false only raises the notification.
                    if (!object.Equals(Entity.SplitRevenue, value))
                    {
                        Entity.SplitRevenue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SplitRevenue);
                }
            }
        }
    }
}
