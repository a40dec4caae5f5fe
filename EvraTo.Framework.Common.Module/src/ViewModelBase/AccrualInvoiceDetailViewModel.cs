/*
 * Wraps an AccrualInvoiceDetail entity for binding and adds three read-only properties derived
 * from its text fields. Two of them parse AccountId as a comma-separated list, trimming each entry
 * and dropping repeats. One reports whether the exact code ZP is present, and the other rebuilds
 * the list with ZP moved to the front. The third only reports whether NonChartAccountIds holds any
 * non-blank text. The remaining properties pass straight through to the entity: they write only on
 * a real change, then call AddConditionalIsDirty and raise that property's own change
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Implements business presentation logic(ViewModel) for the entity <see cref="AccrualInvoiceDetailViewModel"/>    
    /// </summary>
    public class AccrualInvoiceDetailViewModel : BaseEntityWrapper<AccrualInvoiceDetail>
    {
        /// <summary>
        /// is account ids contain with zp
        /// </summary>
        public bool IsAccountIdsWithZpAccount
        {
            // Recomputed from AccountId on every read; nothing is cached.
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.AccountId))
                {
                    List<string> allAccountIds = Entity.AccountId.Split(',').Select(sValue => sValue.Trim()).ToList();

                    if (allAccountIds != null && allAccountIds.Any())
                    {
                        allAccountIds = allAccountIds.Distinct().ToList();
                        
                        // The comparison is exact and case-sensitive after trimming. "A, ZP ,B"
                        // splits into A, ZP and B and returns true, while "A, zp" returns false.
                        if (allAccountIds.Any(v=>v== "ZP"))
                        {
                            return true;
                        }
                    }
                }

                // A null entity, or an AccountId that is null, empty or whitespace-only, returns
                // false.
                return false;
            }
        }

        /// <summary>
        /// does nonchartaccountids exists
        /// </summary>
        public bool IsNonChartAccountIds
        {
            // True for any non-blank NonChartAccountIds text, even a lone comma. The value is not
            // split or checked any further.
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.NonChartAccountIds))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// account ids seperated by comma with zp first
        /// </summary>
        public string AccountIdsWithZpFirst
        {
            // Builds the result by putting ZP first when present, then appending every other
            // distinct entry with a trailing comma, and finally trimming commas from both ends.
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.AccountId))
                {
                    string resultValue = "";
                    // Entries are trimmed, but empty ones are kept, so "A,,B" produces a blank
                    // entry between A and B, and that blank survives into the result as "A,,B".
                    List<string> allAccountIds = Entity.AccountId.Split(',').Select(sValue => sValue.Trim()).ToList();

                    if (allAccountIds != null && allAccountIds.Any())
                    {
                        // Duplicates are removed using exact string matching, and the first
                        // occurrences keep their input order. For example, "B, ZP, A, B" becomes
                        // B, ZP, A.
                        allAccountIds = allAccountIds.Distinct().ToList();

                        if (allAccountIds.Any(v => v == "ZP"))
                        {
                            // ZP is written once at the front wherever it appeared in the input,
                            // and the loop below skips it so it is not repeated.
                            resultValue = "ZP,";
                        }

                        foreach (string item in allAccountIds)
                        {
                            if (item != "ZP")
                            {
                                resultValue = resultValue + item + ",";
                            }
                        }
                    }

                    // Removes the trailing separator left by the loop, along with any leading or
                    // trailing commas produced by blank entries. For "B, ZP, A, B" the text built
                    // so far is "ZP,B,A,", which becomes "ZP,B,A". For "A," the entries A and a
                    // blank give "A,,", which trims to "A".
                    resultValue = resultValue.Trim(',');

                    return resultValue;
                }

                // With no entity or a blank AccountId, the result is an empty string, not null.
                return "";
            }
        }

        #region Model wrapper
        /// <summary>
        /// Every wrapper property below follows this pattern. While Entity is null, the getter
        /// returns the type's default and the setter does nothing. Otherwise the value is written
        /// only if object.Equals reports a difference, followed by AddConditionalIsDirty. The
        /// change notification is raised either way.
        /// </summary>
        public string InvoiceHeaderId
        {
            get { return Entity == null ? default(string) : Entity.InvoiceHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }

        public string Voucher
        {
            get { return Entity == null ? default(string) : Entity.Voucher; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Voucher);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns 0. object.Equals compares the two ints by value, so
        /// assigning the current number again is not a change.
        /// </summary>
        public int Status
        {
            get { return Entity == null ? default(int) : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string CurrencyId
        {
            get { return Entity == null ? default(string) : Entity.CurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        /// <summary>
        /// default(DateTime) is DateTime.MinValue. Equality compares ticks only, so the same
        /// instant with a different DateTimeKind is not treated as a change.
        /// </summary>
        public DateTime SupplierInvoiceDate
        {
            get { return Entity == null ? default(DateTime) : Entity.SupplierInvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierInvoiceDate, value))
                    {
                        Entity.SupplierInvoiceDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierInvoiceDate);
                }
            }
        }

        /// <summary>
        /// Decimal equality compares numeric value and ignores scale. Assigning 1.00 over a stored
        /// 1.0 is therefore treated as unchanged: the entity keeps 1.0 and AddConditionalIsDirty is
        /// not called, although the notification is still raised.
        /// </summary>
        public decimal OriginalAmount
        {
            get { return Entity == null ? default(decimal) : Entity.OriginalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OriginalAmount, value))
                    {
                        Entity.OriginalAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalAmount);
                }
            }
        }

        public decimal BaseAmount
        {
            get { return Entity == null ? default(decimal) : Entity.BaseAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }

        public string InvoiceHeaderAstId
        {
            get { return Entity == null ? default(string) : Entity.InvoiceHeaderAstId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderAstId, value))
                    {
                        Entity.InvoiceHeaderAstId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceHeaderAstId);
                }
            }
        }

        public string Supplier
        {
            get { return Entity == null ? default(string) : Entity.Supplier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Supplier, value))
                    {
                        Entity.Supplier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Supplier);
                }
            }
        }

        public string AstOrigin
        {
            get { return Entity == null ? default(string) : Entity.AstOrigin; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AstOrigin, value))
                    {
                        Entity.AstOrigin = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AstOrigin);
                }
            }
        }

        public string Type
        {
            get { return Entity == null ? default(string) : Entity.Type; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Nullable, so null, zero and other values are all distinct. Moving from null to 0 counts
        /// as a change.
        /// </summary>
        public int? AstAccType
        {
            get { return Entity == null ? default(int?) : Entity.AstAccType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AstAccType, value))
                    {
                        Entity.AstAccType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AstAccType);
                }
            }
        }

        public string UserDisplayName
        {
            get { return Entity == null ? default(string) : Entity.UserDisplayName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }
        public string StatusCodeDescription
        {
            get { return Entity == null ? default(string) : Entity.StatusCodeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusCodeDescription, value))
                    {
                        Entity.StatusCodeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusCodeDescription);
                }
            }
        }

        /// <summary>
        /// Assigning this changes what IsAccountIdsWithZpAccount and AccountIdsWithZpFirst return,
        /// but only AccountId's own change notification is raised here.
        /// </summary>
        public string AccountId
        {
            get { return Entity == null ? default(string) : Entity.AccountId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public string AstSubType
        {
            get { return Entity == null ? default(string) : Entity.AstSubType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AstSubType, value))
                    {
                        Entity.AstSubType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AstSubType);
                }
            }
        }

        /// <summary>
        /// Assigning this changes what IsNonChartAccountIds returns, but only NonChartAccountIds
        /// raises a notification.
        /// </summary>
        public string NonChartAccountIds
        {
            get { return Entity == null ? default(string) : Entity.NonChartAccountIds; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NonChartAccountIds, value))
                    {
                        Entity.NonChartAccountIds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NonChartAccountIds);
                }
            }
        }
        public string CoyId
        {
            get { return Entity == null ? default(string) : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        #endregion
    }
}
