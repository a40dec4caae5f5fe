/*
 * Exposes the fields of an AgentAdvanceDetails entity as bindable properties that read from and
 * write straight through to the Entity held by BaseEntityWrapper. Every property works the same
 * way. The getter returns null while no entity is set, and the setter then does nothing at all.
 * When an entity is present, the setter compares the old and new values with object.Equals. It
 * writes the value and calls AddConditionalIsDirty only if they differ, then calls
 * RaisePropertyChanged in either case. No property reads or updates another, so related fields
 * such as currencies, rates and amounts are kept consistent only by whoever sets them.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own; every value lives on the wrapped entity, so replacing Entity
    /// changes what all properties report at once.
    /// </summary>
    public class AgentAdvanceDetailsViewModel : BaseEntityWrapper<AgentAdvanceDetails>
    {
        public string AccountingCompanyId
        {
            // The null-conditional read yields null instead of throwing, so a binding can evaluate
            // this before an entity is assigned.
            get => Entity?.AccountingCompanyId;
            set
            {
                // With no entity the assignment is dropped: nothing is stored, nothing is marked
                // dirty and no change is announced, so the getter keeps returning null.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and compares strings by
                    // ordinal value, so "abc" replacing "ABC" counts as a change, while assigning
                    // the same text again does not.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        // Reached only after the entity field has actually changed, so reassigning
                        // an identical value leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // Sits outside the inequality check, so a notification fires for every
                    // assignment on a present entity, including unchanged ones. The property is
                    // passed as an expression, so a refactoring rename also updates this argument.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Separate from BankCurrency and CurId; setting one never touches the others or raises
        /// their notifications.
        /// </summary>
        public string CoyCurr
        {
            get => Entity?.CoyCurr;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyCurr, value))
                    {
                        Entity.CoyCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyCurr);
                }
            }
        }
        /// <summary>
        /// Stored exactly as given, with no trimming or case change, so "A1 " followed by "A1" is a
        /// change and marks the entity dirty.
        /// </summary>
        public string AccountCode
        {
            get => Entity?.AccountCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }
        /// <summary>
        /// Changing the description leaves AccountCode untouched, and the reverse is also true.
        /// </summary>
        public string AccountDesc
        {
            get => Entity?.AccountDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountDesc, value))
                    {
                        Entity.AccountDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDesc);
                }
            }
        }
        /// <summary>
        /// Setting a currency does not recompute or clear BankCurrencyRate.
        /// </summary>
        public string BankCurrency
        {
            get => Entity?.BankCurrency;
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
        public DateTime? TransactionDate
        {
            get => Entity?.TransactionDate;
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime? values compare as null-equals-null, or otherwise by
                    // DateTime.Equals, which looks only at ticks. The same instant with a
                    // different DateTimeKind is therefore not a change, and the old Kind stays
                    // stored.
                    if (!Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }
        /// <summary>
        /// No format or uniqueness check is made here, so any string, including a repeated one, is
        /// accepted.
        /// </summary>
        public string VoucherNo
        {
            get => Entity?.VoucherNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherNo, value))
                    {
                        Entity.VoucherNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNo);
                }
            }
        }
        /// <summary>
        /// Held as a plain string, so any text is accepted.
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
        /// Null is an ordinary value. Null over text is a change and marks the entity dirty, while
        /// null over null is not.
        /// </summary>
        public string Ref
        {
            get => Entity?.Ref;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Ref, value))
                    {
                        Entity.Ref = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ref);
                }
            }
        }
        /// <summary>
        /// Raises only its own notification; nothing here announces changes to other properties
        /// when this one is set.
        /// </summary>
        public string Contra
        {
            get => Entity?.Contra;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Contra, value))
                    {
                        Entity.Contra = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Contra);
                }
            }
        }
        /// <summary>
        /// With no entity this reads null, not an empty string.
        /// </summary>
        public string Voyage
        {
            get => Entity?.Voyage;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Voyage, value))
                    {
                        Entity.Voyage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Voyage);
                }
            }
        }
        /// <summary>
        /// Text is stored unchanged, including leading or trailing spaces.
        /// </summary>
        public string TransactionText
        {
            get => Entity?.TransactionText;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionText, value))
                    {
                        Entity.TransactionText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionText);
                }
            }
        }
        public decimal? OriginalAmount
        {
            get => Entity?.OriginalAmount;
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare numerically. Replacing 10.0m with 10.00m is therefore
                    // not a change: the old 10.0m stays stored and nothing is marked dirty, though
                    // a notification still fires.
                    if (!Equals(Entity.OriginalAmount, value))
                    {
                        Entity.OriginalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalAmount);
                }
            }
        }
        /// <summary>
        /// Changing the currency does not convert or clear any amount.
        /// </summary>
        public string CurId
        {
            get => Entity?.CurId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        /// <summary>
        /// Not derived from OriginalAmount and a rate here; each amount is set on its own, so the
        /// values can disagree.
        /// </summary>
        public decimal? BaseAmount
        {
            get => Entity?.BaseAmount;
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
        public decimal? AmountLocal
        {
            get => Entity?.AmountLocal;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AmountLocal, value))
                    {
                        Entity.AmountLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountLocal);
                }
            }
        }
        /// <summary>
        /// Writes a different entity field from OriginalAmount, so the two can hold different
        /// values.
        /// </summary>
        public decimal? AmountOriginal
        {
            get => Entity?.AmountOriginal;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AmountOriginal, value))
                    {
                        Entity.AmountOriginal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountOriginal);
                }
            }
        }
        /// <summary>
        /// No lookup or validation of the port value is done here.
        /// </summary>
        public string Port
        {
            get => Entity?.Port;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Port, value))
                    {
                        Entity.Port = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Port);
                }
            }
        }
        /// <summary>
        /// CmpId and CmpName are set separately, so changing one leaves the other as it was.
        /// </summary>
        public string CmpId
        {
            get => Entity?.CmpId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }
        public string CmpName
        {
            get => Entity?.CmpName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }
        public decimal? CoyCurrencyRate
        {
            get => Entity?.CoyCurrencyRate;
            set
            {
                if (Entity != null)
                {
                    // Null and zero are both accepted, but they compare unequal. Replacing null
                    // with 0 is therefore a change and marks the entity dirty.
                    if (!Equals(Entity.CoyCurrencyRate, value))
                    {
                        Entity.CoyCurrencyRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyCurrencyRate);
                }
            }
        }
        public decimal? BankCurrencyRate
        {
            get => Entity?.BankCurrencyRate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankCurrencyRate, value))
                    {
                        Entity.BankCurrencyRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankCurrencyRate);
                }
            }
        }
        /// <summary>
        /// No range check is made, so a zero or negative rate is stored as given.
        /// </summary>
        public decimal? AgentCurrencyRate
        {
            get => Entity?.AgentCurrencyRate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgentCurrencyRate, value))
                    {
                        Entity.AgentCurrencyRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgentCurrencyRate);
                }
            }
        }
    }
}
