/*
 * Presents one transaction detail record to bound screens as a flat set of properties that all
 * read from and write to the single Entity held by the base wrapper. The wrapper keeps no values
 * of its own, so the entity is the only state that every getter and setter shares, and an accepted
 * edit is written to it at once. Each setter runs the same steps in the same order: compare the
 * incoming value with the stored one using Object.Equals, write it and call AddConditionalIsDirty
 * only when they differ, then raise the change notification whenever an entity exists. No property
 * reads or updates another, and no setter validates, converts, rounds or cascades. The
 * constructors only hand the entity, the navigation context and their flags to the base class.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// GeneralLedgerTransactionDetail wrapper for entity
    /// </summary>
    public class GeneralLedgerTransactionDetailViewModel : BaseEntityWrapper<GeneralLedgerTransactionDetail>
    {
        /// <summary>
        /// This constructor passes nothing to the base, so until an Entity is present every getter
        /// returns its type's default and every setter drops its value.
        /// </summary>
        public GeneralLedgerTransactionDetailViewModel()
        {
        }

        /// <summary>
        /// Forwards the entity and the context unchanged; any remaining base parameters take
        /// whatever defaults the base declares.
        /// </summary>
        public GeneralLedgerTransactionDetailViewModel(GeneralLedgerTransactionDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Forwards a fixed false as the third base argument and the caller's isStartMarkingDirty
        /// as the fourth; this class gives neither a meaning of its own and only passes them on.
        /// </summary>
        public GeneralLedgerTransactionDetailViewModel(GeneralLedgerTransactionDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #region Properties
        /// <summary>
        /// Every property in this class follows the same pattern. The getter reads through to the
        /// wrapped entity, and the setter writes back to it. With no entity, the getter returns the
        /// type's default and the setter does nothing, not even raise a change notification.
        /// </summary>
        public Nullable<byte> GltOpen
        {
            get
            {
                // A null Entity yields null here rather than throwing. Bound controls can
                // therefore render the row before the entity is assigned.
                return Entity == null ? null : Entity.GltOpen;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both nullable bytes and compares their values. Two nulls
                    // count as equal, and null against 0 counts as different. Re-assigning the
                    // same value does not mark the record dirty.
                    if (!Object.Equals(Entity.GltOpen, value))
                    {
                        // The entity is written before AddConditionalIsDirty runs, so anything
                        // that hook reads back from Entity already holds the new value rather than
                        // the old one.
                        Entity.GltOpen = value;
                        // This runs only when the stored value actually changes. That keeps a grid
                        // refresh that re-pushes unchanged values from flagging the record as
                        // edited.
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value did not change. A control
                    // that coerced or reformatted its input still gets re-synchronised with the
                    // stored value.
                    RaisePropertyChanged(() => GltOpen);
                }
            }
        }
        /// <summary>
        /// DocumentCount is a non-nullable int. With no entity, the screen sees 0, which looks the
        /// same as a real count of zero.
        /// </summary>
        public Int32 DocumentCount
        {
            get
            {
                // Here default(int) is 0.
                return Entity == null ? default(int) : Entity.DocumentCount;
            }
            set
            {
                if (Entity != null)
                {
                    // Comparing two boxed ints with Object.Equals compares their values, so
                    // setting 3 over 3 does not mark the record dirty.
                    if (!Object.Equals(Entity.DocumentCount, value))
                    {
                        // Any Int32 is accepted, negatives included; no range check is made here,
                        // so -1 is written to the entity just like 3.
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                    }

                    // The property is named through a lambda rather than a string, so the name is
                    // checked at compile time and follows the property if it is renamed.
                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }
        public String InvoiceDocumentId
        {
            get
            {
                // A missing entity and a stored null both read as null, so a caller cannot tell
                // the two apart from this getter alone.
                return Entity == null ? default(String) : Entity.InvoiceDocumentId;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by content, not by reference, so an equal string built
                    // elsewhere does not mark the record dirty. An empty string and null are
                    // different values, so clearing a text box from null to an empty string does
                    // mark it dirty.
                    if (!Object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        // The assignment runs only on a difference, so an equal string leaves the
                        // entity's existing string instance in place instead of swapping in the
                        // new one.
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDocumentId);
                }
            }
        }
        public String InvoiceEttId
        {
            get
            {
                return Entity == null ? default(String) : Entity.InvoiceEttId;
            }
            set
            {
                if (Entity != null)
                {
                    // String equality through Object.Equals is ordinal and case-sensitive.
                    // Changing "ab" to "AB" therefore counts as a change, is written, and reaches
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.InvoiceEttId, value))
                    {
                        Entity.InvoiceEttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceEttId);
                }
            }
        }
        public String CostCentre
        {
            get
            {
                return Entity == null ? default(String) : Entity.CostCentre;
            }
            set
            {
                if (Entity != null)
                {
                    // No trimming or case folding happens before the comparison or the write, so
                    // the value arrives on the entity exactly as the binding supplied it.
                    if (!Object.Equals(Entity.CostCentre, value))
                    {
                        Entity.CostCentre = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CostCentre);
                }
            }
        }
        /// <summary>
        /// No length check is made here; a string of any length, or null, is compared and written
        /// the same way.
        /// </summary>
        public String GltText
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltText;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltText, value))
                    {
                        Entity.GltText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltText);
                }
            }
        }
        /// <summary>
        /// GltVoucher is stored as text with no format check, and setting it changes no other field
        /// on the record.
        /// </summary>
        public String GltVoucher
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltVoucher;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltVoucher, value))
                    {
                        Entity.GltVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltVoucher);
                }
            }
        }
        public String GltPayrunno
        {
            get
            {
                // No parsing into a number takes place: "012" is stored as typed and compares
                // unequal to "12", so switching between them marks the record.
                return Entity == null ? default(String) : Entity.GltPayrunno;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltPayrunno, value))
                    {
                        Entity.GltPayrunno = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltPayrunno);
                }
            }
        }
        /// <summary>
        /// Nullable DateTime values compare by their full value including the time part. Picking
        /// the same calendar day with a different time counts as a change.
        /// </summary>
        public Nullable<DateTime> GltDateTran
        {
            get
            {
                // A null date from the entity passes through as null; the getter never substitutes
                // the current date or any other fallback.
                return Entity == null ? null : Entity.GltDateTran;
            }
            set
            {
                if (Entity != null)
                {
                    // A Nullable<DateTime> holding a value boxes as a plain DateTime, so this
                    // compares DateTime with DateTime; with exactly one side null the result is
                    // simply unequal.
                    if (!Object.Equals(Entity.GltDateTran, value))
                    {
                        Entity.GltDateTran = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltDateTran);
                }
            }
        }
        /// <summary>
        /// CoyId and the Company object are set separately. Changing the code leaves Company
        /// holding whatever it held before, and only CoyId is notified.
        /// </summary>
        public String CoyId
        {
            get
            {
                return Entity == null ? default(String) : Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        /// <summary>
        /// Setting this code leaves the JournalType object as it was, so after an edit the two may
        /// disagree until the caller sets both.
        /// </summary>
        public String JrnType
        {
            get
            {
                return Entity == null ? default(String) : Entity.JrnType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JrnType, value))
                    {
                        Entity.JrnType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JrnType);
                }
            }
        }
        /// <summary>
        /// For reference types such as JournalTypeDetail, Object.Equals calls the type's own
        /// Equals. That stays reference equality unless the type overrides it. A different instance
        /// holding the same data would then still mark the record dirty.
        /// </summary>
        public JournalTypeDetail JournalType
        {
            get
            {
                // The getter hands out whatever object the entity returns. Edits made to that
                // object's own members do not pass through this setter, so they call neither
                // AddConditionalIsDirty nor the notification here.
                return Entity == null ? null : Entity.JournalType;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning the JournalType object does not touch JrnType through this
                    // wrapper. The two are set independently here, and no notification is raised
                    // for the other.
                    if (!Object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        /// <summary>
        /// Stored as given; nothing here checks it against AccId or any other field on the record.
        /// </summary>
        public String GltContra
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltContra;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltContra, value))
                    {
                        Entity.GltContra = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltContra);
                }
            }
        }
        /// <summary>
        /// No lookup or validation of the value happens here; AccId is written as received and only
        /// its own name is notified.
        /// </summary>
        public String AccId
        {
            get
            {
                return Entity == null ? default(String) : Entity.AccId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccId);
                }
            }
        }
        public Nullable<DateTime> GltDateEntered
        {
            get
            {
                return Entity == null ? null : Entity.GltDateEntered;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A value that matches the
                    // stored one in ticks but differs in Kind, Utc against Local, counts as
                    // unchanged and is not written, so the entity keeps its old Kind.
                    if (!Object.Equals(Entity.GltDateEntered, value))
                    {
                        Entity.GltDateEntered = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltDateEntered);
                }
            }
        }
        /// <summary>
        /// The created-by user object and the GltCreatedBy string are exposed as separate
        /// properties. Changing one raises no notification for the other.
        /// </summary>
        public UserDetail UserDetailGltransactionCreatedBy
        {
            get
            {
                return Entity == null ? null : Entity.UserDetailGltransactionCreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning null clears the object on the entity. Object.Equals treats null
                    // against a set user as unequal, so clearing it is written and passed to the
                    // hook.
                    if (!Object.Equals(Entity.UserDetailGltransactionCreatedBy, value))
                    {
                        Entity.UserDetailGltransactionCreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserDetailGltransactionCreatedBy);
                }
            }
        }
        /// <summary>
        /// Follows the same reference comparison as the created-by user. Setting the very same
        /// instance again skips the write and only raises the notification.
        /// </summary>
        public UserDetail UserDetailGLTransactionUpdatedBy
        {
            get
            {
                return Entity == null ? null : Entity.UserDetailGLTransactionUpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserDetailGLTransactionUpdatedBy, value))
                    {
                        Entity.UserDetailGLTransactionUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserDetailGLTransactionUpdatedBy);
                }
            }
        }
        /// <summary>
        /// CurId is stored as given; setting it does not touch GltOrigCurr or any of the amount
        /// properties.
        /// </summary>
        public String CurId
        {
            get
            {
                return Entity == null ? default(String) : Entity.CurId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        /// <summary>
        /// The amount properties are nullable decimals. Null and 0m are distinct, so clearing an
        /// amount and entering zero are both changes. The comparison is by value, so 10.0m and
        /// 10.00m count as equal and do not mark the record dirty, even though the stored scale
        /// changes.
        /// </summary>
        public Nullable<decimal> GltAmountOrig
        {
            get
            {
                return Entity == null ? null : Entity.GltAmountOrig;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAmountOrig, value))
                    {
                        Entity.GltAmountOrig = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAmountOrig);
                }
            }
        }
        /// <summary>
        /// Setting one amount does not recalculate or notify any of the other currency amounts.
        /// Each is written to the record on its own.
        /// </summary>
        public Nullable<decimal> GltAmountBase
        {
            get
            {
                return Entity == null ? null : Entity.GltAmountBase;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAmountBase, value))
                    {
                        Entity.GltAmountBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAmountBase);
                }
            }
        }
        /// <summary>
        /// No rounding is applied: 12.345m is written with all three decimals, whatever the other
        /// amounts hold.
        /// </summary>
        public Nullable<decimal> GltAmountBaseEuro
        {
            get
            {
                return Entity == null ? null : Entity.GltAmountBaseEuro;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAmountBaseEuro, value))
                    {
                        Entity.GltAmountBaseEuro = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAmountBaseEuro);
                }
            }
        }
        /// <summary>
        /// Negative amounts pass through as they are; the sign is neither checked nor changed here.
        /// </summary>
        public Nullable<decimal> GltAmountBaseUsd
        {
            get
            {
                return Entity == null ? null : Entity.GltAmountBaseUsd;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAmountBaseUsd, value))
                    {
                        Entity.GltAmountBaseUsd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAmountBaseUsd);
                }
            }
        }
        public Nullable<decimal> GltAmountLocal
        {
            get
            {
                // Assigning null writes null rather than 0m, so code reading this value has to
                // treat a missing amount apart from a zero one.
                return Entity == null ? null : Entity.GltAmountLocal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAmountLocal, value))
                    {
                        Entity.GltAmountLocal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAmountLocal);
                }
            }
        }
        /// <summary>
        /// Surrounding spaces are kept and count in the comparison, so " R1" and "R1" are different
        /// values and replacing one with the other marks the record.
        /// </summary>
        public String GltRef
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltRef;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltRef, value))
                    {
                        Entity.GltRef = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltRef);
                }
            }
        }
        /// <summary>
        /// GltOrder is a string, unlike the decimal GltSortOrder. The two are separate properties,
        /// and setting one leaves the other alone.
        /// </summary>
        public String GltOrder
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltOrder;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltOrder, value))
                    {
                        Entity.GltOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltOrder);
                }
            }
        }
        /// <summary>
        /// Company is compared with Object.Equals. A different AccountCompanyDetail instance counts
        /// as a change unless that type overrides Equals.
        /// </summary>
        public AccountCompanyDetail Company
        {
            get
            {
                return Entity == null ? null : Entity.Company;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Company);
                }
            }
        }
        /// <summary>
        /// Held as a string, so leading zeros survive and "007" and "7" compare as different
        /// values.
        /// </summary>
        public String GltPayNoteNum
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltPayNoteNum;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltPayNoteNum, value))
                    {
                        Entity.GltPayNoteNum = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltPayNoteNum);
                }
            }
        }
        public Nullable<DateTime> GltDateCleared
        {
            get
            {
                return Entity == null ? null : Entity.GltDateCleared;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltDateCleared, value))
                    {
                        Entity.GltDateCleared = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltDateCleared);
                }
            }
        }
        /// <summary>
        /// The identifier goes through the same compare, write, hook and notify steps as every
        /// other field, with no extra guard of its own.
        /// </summary>
        public String GltId
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltId);
                }
            }
        }
        /// <summary>
        /// Setting this string leaves PaymentType unchanged, so the entity can hold a code and an
        /// object that disagree until the caller sets both.
        /// </summary>
        public String GltPayType
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltPayType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltPayType, value))
                    {
                        Entity.GltPayType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltPayType);
                }
            }
        }
        /// <summary>
        /// Unrelated to PaymentType and GltPayType in this wrapper; none of the three setters reads
        /// or writes the others.
        /// </summary>
        public String GltPaymethod
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltPaymethod;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltPaymethod, value))
                    {
                        Entity.GltPaymethod = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltPaymethod);
                }
            }
        }
        /// <summary>
        /// Held as a string, not a number, so no conversion happens and "5" and "5.0" are different
        /// values that would mark the record.
        /// </summary>
        public String GltExcptCost
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltExcptCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltExcptCost, value))
                    {
                        Entity.GltExcptCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltExcptCost);
                }
            }
        }
        /// <summary>
        /// PaymentType and GltPayType are exposed separately. Assigning one through this wrapper
        /// does not update or notify the other.
        /// </summary>
        public PaymentTypeDetail PaymentType
        {
            get
            {
                return Entity == null ? null : Entity.PaymentType;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning null is allowed. Null compared with a stored object is unequal, so
                    // clearing it is written and passed to AddConditionalIsDirty.
                    if (!Object.Equals(Entity.PaymentType, value))
                    {
                        Entity.PaymentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PaymentType);
                }
            }
        }
        /// <summary>
        /// GltVessel and GltAuxVessel are separate fields on the entity; writing one never copies
        /// into the other.
        /// </summary>
        public String GltVessel
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltVessel, value))
                    {
                        Entity.GltVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltVessel);
                }
            }
        }
        /// <summary>
        /// Each of the GltAux properties writes only its own field and raises only its own name;
        /// they share no logic beyond the common pattern.
        /// </summary>
        public String GltAuxGen1
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltAuxGen1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAuxGen1, value))
                    {
                        Entity.GltAuxGen1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAuxGen1);
                }
            }
        }
        /// <summary>
        /// The notification carries the exact name GltAuxgen2, with a lower-case g, unlike
        /// GltAuxGen1. A listener that filters on the property name has to use this spelling.
        /// </summary>
        public String GltAuxgen2
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltAuxgen2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAuxgen2, value))
                    {
                        Entity.GltAuxgen2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAuxgen2);
                }
            }
        }
        public String GltAuxgen3
        {
            get
            {
                // Uses the same lower-case spelling as GltAuxgen2, and bindings and name filters
                // have to match it.
                return Entity == null ? default(String) : Entity.GltAuxgen3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAuxgen3, value))
                    {
                        Entity.GltAuxgen3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAuxgen3);
                }
            }
        }
        public String GltAuxVessel
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltAuxVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltAuxVessel, value))
                    {
                        Entity.GltAuxVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAuxVessel);
                }
            }
        }
        public String GltClaims
        {
            get
            {
                // Null is accepted like any other string. Null against a stored value is unequal,
                // so it is written and marks the record.
                return Entity == null ? default(String) : Entity.GltClaims;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltClaims, value))
                    {
                        Entity.GltClaims = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltClaims);
                }
            }
        }
        public String GltHfmc1
        {
            get
            {
                // Writes only its own field and raises only its own name; GltHfmc1 and GltHfmc3
                // never update each other.
                return Entity == null ? default(String) : Entity.GltHfmc1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltHfmc1, value))
                    {
                        Entity.GltHfmc1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltHfmc1);
                }
            }
        }
        public String GltHfmc3
        {
            get
            {
                return Entity == null ? default(String) : Entity.GltHfmc3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltHfmc3, value))
                    {
                        Entity.GltHfmc3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltHfmc3);
                }
            }
        }
        public String GltSeasonal
        {
            get
            {
                // Stored as given with no list of allowed values checked here; any string, empty
                // or null, is written when it differs.
                return Entity == null ? default(String) : Entity.GltSeasonal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltSeasonal, value))
                    {
                        Entity.GltSeasonal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltSeasonal);
                }
            }
        }
        public String GltNationality
        {
            get
            {
                // Compared ordinally, so differences in case alone are enough to count as a change
                // and reach AddConditionalIsDirty.
                return Entity == null ? default(String) : Entity.GltNationality;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltNationality, value))
                    {
                        Entity.GltNationality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltNationality);
                }
            }
        }
        public String GltRank
        {
            get
            {
                // Independent of every other field; setting it triggers no recalculation and
                // raises no notification for any other property.
                return Entity == null ? default(String) : Entity.GltRank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltRank, value))
                    {
                        Entity.GltRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltRank);
                }
            }
        }
        public String AuoShortCode
        {
            get
            {
                // Compared ordinally and case-sensitively like every string here, so "x1" to "X1"
                // is a change.
                return Entity == null ? default(String) : Entity.AuoShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuoShortCode, value))
                    {
                        Entity.AuoShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuoShortCode);
                }
            }
        }
        public String GltCreatedBy
        {
            get
            {
                // The creator string is written through this wrapper in the same way as every
                // other field: compare, write, call the hook, then notify.
                return Entity == null ? default(String) : Entity.GltCreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltCreatedBy, value))
                    {
                        Entity.GltCreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltCreatedBy);
                }
            }
        }
        /// <summary>
        /// GltUpdatedOn is non-nullable. With no entity, the getter returns DateTime.MinValue
        /// (00:00 on 1 January 0001), which a bound date control will display as is.
        /// </summary>
        public DateTime GltUpdatedOn
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.GltUpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime values are compared by ticks, so any difference even below a second
                    // marks the record dirty.
                    if (!Object.Equals(Entity.GltUpdatedOn, value))
                    {
                        // Because the type is non-nullable, this setter cannot clear the date; the
                        // smallest value it can take is DateTime.MinValue.
                        Entity.GltUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltUpdatedOn);
                }
            }
        }
        public String GltUpdatedBy
        {
            get
            {
                // Nothing in this wrapper fills GltUpdatedBy or GltUpdatedOn when another property
                // changes; each is written only through its own setter.
                return Entity == null ? default(String) : Entity.GltUpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltUpdatedBy, value))
                    {
                        Entity.GltUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltUpdatedBy);
                }
            }
        }
        /// <summary>
        /// GltPayRun is a nullable int and is separate from the string GltPayrunno. Null and 0 are
        /// distinct values.
        /// </summary>
        public Nullable<Int32> GltPayRun
        {
            get
            {
                return Entity == null ? null : Entity.GltPayRun;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltPayRun, value))
                    {
                        // Any Int32 is accepted here, with no lower bound, so 0 and negative
                        // values reach the entity unchecked.
                        Entity.GltPayRun = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltPayRun);
                }
            }
        }
        public String GltOrigCurr
        {
            get
            {
                // Independent of CurId; the wrapper never fills one from the other, so they can
                // hold different values.
                return Entity == null ? default(String) : Entity.GltOrigCurr;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltOrigCurr, value))
                    {
                        Entity.GltOrigCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltOrigCurr);
                }
            }
        }
        public String GltStatus
        {
            get
            {
                // Changing the status triggers no other change in this wrapper; only GltStatus is
                // written and notified.
                return Entity == null ? default(String) : Entity.GltStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltStatus, value))
                    {
                        Entity.GltStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltStatus);
                }
            }
        }
        /// <summary>
        /// GltSortOrder is a nullable decimal. As with the amounts, 1.0m and 1.00m compare equal,
        /// so no dirty flag is set.
        /// </summary>
        public Nullable<decimal> GltSortOrder
        {
            get
            {
                return Entity == null ? null : Entity.GltSortOrder;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltSortOrder, value))
                    {
                        // Only this record's value changes. No other row is renumbered, and no
                        // notification goes out for any property except GltSortOrder.
                        Entity.GltSortOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltSortOrder);
                }
            }
        }
        public String GltVoyCode
        {
            get
            {
                // Returns null both for a missing entity and for a stored null, like every string
                // getter in this class.
                return Entity == null ? default(String) : Entity.GltVoyCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GltVoyCode, value))
                    {
                        Entity.GltVoyCode = value;
                        AddConditionalIsDirty();
                    }

                    // As in every property here, the notification is the last step, so a handler
                    // reading GltVoyCode sees either the value just written or the one that was
                    // kept because it was equal.
                    RaisePropertyChanged(() => GltVoyCode);
                }
            }
        }
        #endregion
    }
}
