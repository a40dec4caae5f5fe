/*
 * Exposes each field of a wrapped invoice-header response entity as a bindable property that reads
 * from and writes straight through to the entity held by the base wrapper. Every getter falls back
 * to null or the type's default when no entity is present, and every setter does nothing in that
 * case. A setter that sees a different value writes it into the entity and calls
 * AddConditionalIsDirty; whether or not the value changed, it then raises a change notification
 * for that property. Six properties add a pair of partial hooks: a Changing hook that may rewrite
 * the incoming value before the comparison, and a Changed hook that runs only after a real change.
 * The constructor gives the base a freshly created entity and then calls OnCreated and
 * OnInitialised.
 */
#pragma warning disable 0169, 0649, 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.ComponentModel.Design.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Text;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Business ViewModel class for Business Entity - [InvoiceHeaderEditEntityResponse]
    /// Custom
    /// </summary>
    public partial class InvoiceHeaderEditEntityResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.InvoiceHeaderEditEntityResponse>
    {
        /// <summary>
        /// Public field rather than a property, so replacing it raises no change notification. The
        /// constructor does not create it, so it holds null until some caller assigns a builder,
        /// and code reading it before then needs a null check.
        /// </summary>
        public StringBuilder Errors;

        #region  App Developer defined Properties

        #region Start of - Properties
        /// <summary>
        /// Hooked property. The setter runs in this order: Changing hook, equality test, entity
        /// write, AddConditionalIsDirty, Changed hook, then notification. Keep that order when
        /// editing, so the Changed hook sees the stored value after AddConditionalIsDirty has run.
        /// </summary>
        public string CoyId
        {
            get
            {
                // With no entity attached, a binding reads null, so a view bound before an entity
                // exists shows an empty field instead of hitting a NullReferenceException.
                return this.Entity != null ? this.Entity.CoyId : null;
            }
            set
            {
                // Without an entity the assignment is dropped silently. No hook runs and no
                // notification fires, so a value typed into a bound control is lost.
                if (this.Entity != null)
                {
                    // The value goes by ref, so an implementation of this partial method can
                    // replace it, and the comparison and write below use the replaced value. For
                    // example, if it turned " A1 " into "A1" and the entity already holds "A1",
                    // nothing is written. With no implementation the language drops the call and
                    // the value passes through unchanged.
                    OnCoyIdChanging(ref value);
                    // object.Equals on two strings compares their characters ordinally. So "a" and
                    // "A" count as different, and switching between them writes the entity and
                    // marks it.
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        // Reached only when the value really differs, so reassigning the current
                        // value never calls AddConditionalIsDirty.
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new value, so a handler reading
                        // CoyId or this.Entity sees it. It is skipped for a same-value assignment.
                        OnCoyIdChanged();
                    }
                    // Sits outside the equality test, so the notification fires on every set while
                    // an entity exists, same-value sets included. A bound control therefore
                    // re-reads the property and can display a value that the Changing hook
                    // replaced.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Plain pass-through property with no hooks, so nothing can rewrite the incoming value. It
        /// is not looked up from CoyId; it changes only when assigned directly.
        /// </summary>
        public string CoyName
        {
            get
            {
                return this.Entity != null ? this.Entity.CoyName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // With no hook before it, the comparison uses the value exactly as the caller
                    // passed it.
                    if (!object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyName);

                }
            }
        }

        /// <summary>
        /// Same hooked sequence as CoyId, using its own OnCmpIdChanging and OnCmpIdChanged pair
        /// declared at the end of the class.
        /// </summary>
        public string CmpId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCmpIdChanging(ref value);
                    if (!object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        AddConditionalIsDirty();
                        OnCmpIdChanged();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// Set independently of CmpId; changing CmpId here does not refresh this name.
        /// </summary>
        public string CmpName
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpName, value))
                    {
                        this.Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpName);

                }
            }
        }

        public string InhVoucher
        {
            get
            {
                return this.Entity != null ? this.Entity.InhVoucher : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhVoucher, value))
                    {
                        this.Entity.InhVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhVoucher);

                }
            }
        }

        public string CmtId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmtId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmtId, value))
                    {
                        this.Entity.CmtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmtId);

                }
            }
        }

        public string ChhId
        {
            get
            {
                return this.Entity != null ? this.Entity.ChhId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChhId, value))
                    {
                        this.Entity.ChhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChhId);

                }
            }
        }

        public string CoyCurr
        {
            get
            {
                return this.Entity != null ? this.Entity.CoyCurr : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyCurr, value))
                    {
                        this.Entity.CoyCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyCurr);

                }
            }
        }

        public string CoyLocalCurr
        {
            get
            {
                return this.Entity != null ? this.Entity.CoyLocalCurr : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyLocalCurr, value))
                    {
                        this.Entity.CoyLocalCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyLocalCurr);

                }
            }
        }

        public string AccId
        {
            get
            {
                return this.Entity != null ? this.Entity.AccId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccId, value))
                    {
                        this.Entity.AccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccId);

                }
            }
        }

        /// <summary>
        /// Carried as a string, not a number, so "30" and "030" are different values here, and
        /// switching between them counts as a change.
        /// </summary>
        public string CopCreditDays
        {
            get
            {
                return this.Entity != null ? this.Entity.CopCreditDays : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CopCreditDays, value))
                    {
                        this.Entity.CopCreditDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CopCreditDays);

                }
            }
        }

        public string InhSupInv
        {
            get
            {
                return this.Entity != null ? this.Entity.InhSupInv : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhSupInv, value))
                    {
                        this.Entity.InhSupInv = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhSupInv);

                }
            }
        }

        /// <summary>
        /// Hooked nullable date. The getter yields null both when no entity exists and when the
        /// entity holds no date, so this value alone cannot tell those cases apart.
        /// </summary>
        public global::System.Nullable<System.DateTime> InhDateSupInv
        {
            get
            {
                return this.Entity != null ? this.Entity.InhDateSupInv : default(global::System.Nullable<System.DateTime>);
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may replace the date, including setting it to null, before it is
                    // compared.
                    OnInhDateSupInvChanging(ref value);
                    // Both sides are boxed. Two nulls are equal, and two DateTime values are equal
                    // when their ticks match, regardless of Kind. So assigning the same instant
                    // marked Utc over one marked Local writes nothing and does not call
                    // AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.InhDateSupInv, value))
                    {
                        this.Entity.InhDateSupInv = value;
                        AddConditionalIsDirty();
                        OnInhDateSupInvChanged();
                    }
                    RaisePropertyChanged(() => InhDateSupInv);
                }
            }
        }

        /// <summary>
        /// Same hooked pattern as InhDateSupInv. The two setters do not check the dates against
        /// each other, so a payment date earlier than the invoice date is stored unless one of the
        /// hooks rewrites it.
        /// </summary>
        public global::System.Nullable<System.DateTime> InhDateSupPay
        {
            get
            {
                return this.Entity != null ? this.Entity.InhDateSupPay : default(global::System.Nullable<System.DateTime>);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnInhDateSupPayChanging(ref value);
                    if (!object.Equals(this.Entity.InhDateSupPay, value))
                    {
                        this.Entity.InhDateSupPay = value;
                        AddConditionalIsDirty();
                        OnInhDateSupPayChanged();
                    }
                    RaisePropertyChanged(() => InhDateSupPay);
                }
            }
        }

        /// <summary>
        /// Unhooked date: every incoming value, null included, is stored as given once it differs.
        /// </summary>
        public global::System.Nullable<System.DateTime> InhDateRec
        {
            get
            {
                return this.Entity != null ? this.Entity.InhDateRec : default(global::System.Nullable<System.DateTime>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhDateRec, value))
                    {
                        this.Entity.InhDateRec = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhDateRec);

                }
            }
        }

        /// <summary>
        /// Hooked like CoyId. A CurId change does not touch CoyCurr, CoyLocalCurr or any total in
        /// this class unless an OnCurIdChanged implementation does so.
        /// </summary>
        public string CurId
        {
            get
            {
                return this.Entity != null ? this.Entity.CurId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCurIdChanging(ref value);
                    if (!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        AddConditionalIsDirty();
                        OnCurIdChanged();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        public string InhText
        {
            get
            {
                return this.Entity != null ? this.Entity.InhText : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhText, value))
                    {
                        this.Entity.InhText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhText);

                }
            }
        }

        /// <summary>
        /// Non-nullable short, so there is no null state to represent an unset status.
        /// </summary>
        public short InhStatus
        {
            get
            {
                // With no entity the getter returns 0, the same as a real status of 0. A status of
                // 0 alone therefore does not prove an entity is loaded.
                return this.Entity != null ? this.Entity.InhStatus : default(short);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed short values compare by value, so assigning 2 over 2 skips the write
                    // and AddConditionalIsDirty, and only the notification fires.
                    if (!object.Equals(this.Entity.InhStatus, value))
                    {
                        this.Entity.InhStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhStatus);

                }
            }
        }

        /// <summary>
        /// Hooked nullable decimal. The Changing hook receives the value by ref and can round it or
        /// clear it to null before the comparison.
        /// </summary>
        public global::System.Nullable<decimal> InhTotalCurr
        {
            get
            {
                return this.Entity != null ? this.Entity.InhTotalCurr : default(global::System.Nullable<decimal>);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnInhTotalCurrChanging(ref value);
                    // Decimal equality ignores scale. If the entity holds 10.5 and 10.50 is
                    // assigned, Equals returns true, nothing is written, and the stored value
                    // keeps one decimal place.
                    if (!object.Equals(this.Entity.InhTotalCurr, value))
                    {
                        this.Entity.InhTotalCurr = value;
                        AddConditionalIsDirty();
                        OnInhTotalCurrChanged();
                    }
                    RaisePropertyChanged(() => InhTotalCurr);
                }
            }
        }

        /// <summary>
        /// InhTotalBase, InhTotalUsd, InhTotalEuro and InhTotalLocal are independent unhooked
        /// fields. None is derived from InhTotalCurr here, so changing one total leaves the others
        /// as they were.
        /// </summary>
        public global::System.Nullable<decimal> InhTotalBase
        {
            get
            {
                return this.Entity != null ? this.Entity.InhTotalBase : default(global::System.Nullable<decimal>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhTotalBase, value))
                    {
                        this.Entity.InhTotalBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhTotalBase);

                }
            }
        }

        public global::System.Nullable<decimal> InhTotalUsd
        {
            get
            {
                return this.Entity != null ? this.Entity.InhTotalUsd : default(global::System.Nullable<decimal>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhTotalUsd, value))
                    {
                        this.Entity.InhTotalUsd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhTotalUsd);

                }
            }
        }

        public global::System.Nullable<decimal> InhTotalEuro
        {
            get
            {
                return this.Entity != null ? this.Entity.InhTotalEuro : default(global::System.Nullable<decimal>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhTotalEuro, value))
                    {
                        this.Entity.InhTotalEuro = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhTotalEuro);

                }
            }
        }

        public global::System.Nullable<decimal> InhTotalLocal
        {
            get
            {
                return this.Entity != null ? this.Entity.InhTotalLocal : default(global::System.Nullable<decimal>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhTotalLocal, value))
                    {
                        this.Entity.InhTotalLocal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhTotalLocal);

                }
            }
        }

        /// <summary>
        /// This identifier goes through the same setter path as every other field, so nothing in
        /// this class stops it from being changed after an entity is loaded.
        /// </summary>
        public string InhId
        {
            get
            {
                return this.Entity != null ? this.Entity.InhId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhId, value))
                    {
                        this.Entity.InhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhId);

                }
            }
        }

        public string InhIndid
        {
            get
            {
                return this.Entity != null ? this.Entity.InhIndid : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhIndid, value))
                    {
                        this.Entity.InhIndid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhIndid);

                }
            }
        }

        /// <summary>
        /// Nullable int, so null and 0 are distinct: moving from null to 0 counts as a change and
        /// calls AddConditionalIsDirty.
        /// </summary>
        public global::System.Nullable<int> Attribute
        {
            get
            {
                return this.Entity != null ? this.Entity.Attribute : default(global::System.Nullable<int>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Attribute, value))
                    {
                        this.Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Attribute);

                }
            }
        }

        public string DepId
        {
            get
            {
                return this.Entity != null ? this.Entity.DepId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepId, value))
                    {
                        this.Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);

                }
            }
        }

        /// <summary>
        /// Not derived from DepId; keeping the two consistent is up to whoever assigns them.
        /// </summary>
        public string DepName
        {
            get
            {
                return this.Entity != null ? this.Entity.DepName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepName, value))
                    {
                        this.Entity.DepName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepName);

                }
            }
        }

        public string InhJournalType
        {
            get
            {
                return this.Entity != null ? this.Entity.InhJournalType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhJournalType, value))
                    {
                        this.Entity.InhJournalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhJournalType);

                }
            }
        }

        public string InhVessel
        {
            get
            {
                return this.Entity != null ? this.Entity.InhVessel : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhVessel, value))
                    {
                        this.Entity.InhVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhVessel);

                }
            }
        }

        /// <summary>
        /// Three states: null, false and true each differ from the others, so clearing false to
        /// null is a change.
        /// </summary>
        public global::System.Nullable<bool> InhStartedAsCommitment
        {
            get
            {
                return this.Entity != null ? this.Entity.InhStartedAsCommitment : default(global::System.Nullable<bool>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhStartedAsCommitment, value))
                    {
                        this.Entity.InhStartedAsCommitment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhStartedAsCommitment);

                }
            }
        }

        public string AstId
        {
            get
            {
                return this.Entity != null ? this.Entity.AstId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AstId, value))
                    {
                        this.Entity.AstId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AstId);

                }
            }
        }

        public string PrtId
        {
            get
            {
                return this.Entity != null ? this.Entity.PrtId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PrtId, value))
                    {
                        this.Entity.PrtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrtId);

                }
            }
        }

        public string VoyId
        {
            get
            {
                return this.Entity != null ? this.Entity.VoyId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoyId, value))
                    {
                        this.Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoyId);

                }
            }
        }

        /// <summary>
        /// Not computed from the totals or from InhDiscountAmount; it holds whatever was last
        /// assigned or loaded into the entity.
        /// </summary>
        public global::System.Nullable<decimal> NetValue
        {
            get
            {
                return this.Entity != null ? this.Entity.NetValue : default(global::System.Nullable<decimal>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NetValue, value))
                    {
                        this.Entity.NetValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NetValue);

                }
            }
        }

        public string AtcCode
        {
            get
            {
                return this.Entity != null ? this.Entity.AtcCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AtcCode, value))
                    {
                        this.Entity.AtcCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AtcCode);

                }
            }
        }

        public string AtcId
        {
            get
            {
                return this.Entity != null ? this.Entity.AtcId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AtcId, value))
                    {
                        this.Entity.AtcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AtcId);

                }
            }
        }

        public string InhAgentaccount
        {
            get
            {
                return this.Entity != null ? this.Entity.InhAgentaccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhAgentaccount, value))
                    {
                        this.Entity.InhAgentaccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhAgentaccount);

                }
            }
        }

        /// <summary>
        /// No range check is applied, so any decimal, including a negative one, is stored as given
        /// once it differs from the current value.
        /// </summary>
        public global::System.Nullable<decimal> InhDiscountAmount
        {
            get
            {
                return this.Entity != null ? this.Entity.InhDiscountAmount : default(global::System.Nullable<decimal>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhDiscountAmount, value))
                    {
                        this.Entity.InhDiscountAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhDiscountAmount);

                }
            }
        }

        public string SupInvoicingMethodId
        {
            get
            {
                return this.Entity != null ? this.Entity.SupInvoicingMethodId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupInvoicingMethodId, value))
                    {
                        this.Entity.SupInvoicingMethodId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupInvoicingMethodId);

                }
            }
        }

        public string InvoiceDocEttId
        {
            get
            {
                return this.Entity != null ? this.Entity.InvoiceDocEttId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceDocEttId, value))
                    {
                        this.Entity.InvoiceDocEttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDocEttId);

                }
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros and any characters in the value are stored exactly as
        /// entered.
        /// </summary>
        public string InhKidNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.InhKidNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhKidNumber, value))
                    {
                        this.Entity.InhKidNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhKidNumber);

                }
            }
        }

        /// <summary>
        /// ProjectId and ProjectDesc are set separately. Changing the id does not refresh the
        /// description, so a caller that needs them to match must set both.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return this.Entity != null ? this.Entity.ProjectId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectId, value))
                    {
                        this.Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectId);

                }
            }
        }

        public string ProjectDesc
        {
            get
            {
                return this.Entity != null ? this.Entity.ProjectDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectDesc, value))
                    {
                        this.Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectDesc);

                }
            }
        }
        #endregion End of - Properties
        #endregion  App Developer defined Properties      

        /// <summary>
        /// isStartMarkingDirty is forwarded to the base unchanged, while the three literal true
        /// arguments are the same for every instance. Each instance starts with its own new entity,
        /// so every property reads whatever that entity's constructor leaves in it until values are
        /// assigned.
        /// </summary>
        public InvoiceHeaderEditEntityResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) :
            base(new EvraTo.Contracts.Custom.Accounts.InvoiceHeaderEditEntityResponse(),
                    context,
                    true,
                    isStartMarkingDirty,
                    true)
        {
            // Called after the base constructor has run with the new entity, and before
            // OnInitialised.
            OnCreated();
            // Runs last in construction, after OnCreated, so anything it depends on from OnCreated
            // is already in place.
            OnInitialised();
        }
        /// <summary>
        /// Partial declarations for the six hooked properties. None has a body here, so the
        /// setters' hook calls do nothing until another part of this partial class implements them.
        /// An implementation must match the exact signature, including ref on the Changing form.
        /// </summary>
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnCmpIdChanging(ref string value);
        partial void OnCmpIdChanged();
        /// <summary>
        /// Changing hooks for nullable types can set value to null, which the setter then compares
        /// and stores like any other value.
        /// </summary>
        partial void OnInhDateSupInvChanging(ref global::System.Nullable<System.DateTime> value);
        partial void OnInhDateSupInvChanged();
        partial void OnInhDateSupPayChanging(ref global::System.Nullable<System.DateTime> value);
        partial void OnInhDateSupPayChanged();
        partial void OnCurIdChanging(ref string value);
        partial void OnCurIdChanged();
        /// <summary>
        /// An OnInhTotalCurrChanged implementation that assigns InhTotalCurr again re-enters the
        /// setter. The recursion stops only when an assignment equals the stored value, because the
        /// equality test then skips the Changed call.
        /// </summary>
        partial void OnInhTotalCurrChanging(ref global::System.Nullable<decimal> value);
        partial void OnInhTotalCurrChanged();
    }
    #pragma warning restore 0169, 0649, 1591
}
