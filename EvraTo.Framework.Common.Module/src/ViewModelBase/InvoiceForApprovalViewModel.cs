/*
 * Exposes an InvoiceForApproval entity to data binding through one property per entity field, plus
 * a selection flag kept in the view model. Each getter reads Entity on every call and falls back
 * to null, zero, false or DateTime.MinValue when no entity is attached. Each setter does nothing
 * without an entity. Otherwise it writes the entity only when object.Equals finds a different
 * value, calls AddConditionalIsDirty after that write, and raises a change notification for the
 * property in either case. One constructor creates a fresh entity and lets the caller choose
 * isStartMarkingDirty; the other wraps a given entity and keeps a selection callback. Both
 * constructors run OnInitialised after the base constructor.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InvoiceForApprovalViewModel : BaseEntityWrapper<InvoiceForApproval>
    {
        /// <summary>
        /// Selection state lives in the view model, not in the wrapped InvoiceForApproval, so
        /// selecting a row never changes the entity's data.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Only the constructor that takes an existing entity assigns this, so a view model built
        /// with the other constructor keeps it null. SelectInvoiceWithoutUpdate never invokes it.
        /// </summary>
        private Action _onSelectionChanged;
        /// <summary>
        /// The getter reads the entity on every call, so a value written to
        /// Entity.InvoiceVoucherNumber by other code appears on the next read, but this view model
        /// raises no notification for that write.
        /// </summary>
        public string InvoiceVoucherNumber
        {
            // With no entity the result is null, the same value an entity with no voucher number
            // gives, so null alone does not show whether an entity is attached.
            get => Entity?.InvoiceVoucherNumber;
            set
            {
                // A setter on a view model with no entity is a silent no-op: nothing is stored,
                // nothing is marked dirty and no change notification is raised.
                if (Entity != null)
                {
                    // Equals compares the boxed values, so assigning the same value again leaves
                    // the dirty state alone. For strings this is ordinal content equality, so null
                    // and an empty string count as different and mark the record dirty.
                    if (!Equals(Entity.InvoiceVoucherNumber, value))
                    {
                        // The entity is written before AddConditionalIsDirty runs, so anything
                        // that method reads from Entity already sees the new value.
                        Entity.InvoiceVoucherNumber = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value did not change, so the
                    // binding always re-reads the property after an assignment.
                    RaisePropertyChanged(() => InvoiceVoucherNumber);
                }
            }
        }

        /// <summary>
        /// AccountingCompanyId and AccountingCompanyName are stored separately; setting one leaves
        /// the other unchanged, so callers must keep the pair consistent themselves.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    // The lambda names the property by symbol instead of by string, so renaming
                    // the property keeps the notification name in step at compile time.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// VesselName and InvoiceVessel are separate entity fields, and neither setter copies its
        /// value into the other.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Null means no limit value is held. Equals(null, 0m) is false, so moving from null to 0
        /// is treated as a change and marks the record dirty.
        /// </summary>
        public decimal? WelnerenAuthLevel1
        {
            // Entity?. lifts the read to decimal?, so with no entity the getter returns null
            // rather than 0.
            get => Entity?.WelnerenAuthLevel1;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so replacing 100.0 with 100.00 is not a
                    // change and does not mark the record dirty, even though the stored scale
                    // stays the old one.
                    if (!Equals(Entity.WelnerenAuthLevel1, value))
                    {
                        Entity.WelnerenAuthLevel1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthLevel1);
                }
            }
        }

        /// <summary>
        /// No setter compares the three authorisation levels with each other, so a Level2 below
        /// Level1 is stored as given.
        /// </summary>
        public decimal? WelnerenAuthLevel2
        {
            get => Entity?.WelnerenAuthLevel2;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WelnerenAuthLevel2, value))
                    {
                        Entity.WelnerenAuthLevel2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthLevel2);
                }
            }
        }

        /// <summary>
        /// Level3 is independent in the same way; assigning it neither reads nor changes Level1 or
        /// Level2.
        /// </summary>
        public decimal? WelnerenAuthLevel3
        {
            get => Entity?.WelnerenAuthLevel3;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WelnerenAuthLevel3, value))
                    {
                        Entity.WelnerenAuthLevel3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthLevel3);
                }
            }
        }

        /// <summary>
        /// The setter stores the limit without comparing it to InvoiceAmount or any other amount on
        /// the invoice.
        /// </summary>
        public decimal? WelnerenAuthOfficeLimit
        {
            get => Entity?.WelnerenAuthOfficeLimit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WelnerenAuthOfficeLimit, value))
                    {
                        Entity.WelnerenAuthOfficeLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthOfficeLimit);
                }
            }
        }

        /// <summary>
        /// The vessel limit is independent of the office limit; setting one does not recompute or
        /// check the other.
        /// </summary>
        public decimal? WelnerenAuthVesselLimit
        {
            get => Entity?.WelnerenAuthVesselLimit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WelnerenAuthVesselLimit, value))
                    {
                        Entity.WelnerenAuthVesselLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthVesselLimit);
                }
            }
        }

        /// <summary>
        /// SupplierName is not derived from SupplierId; the two are set and compared separately.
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
        /// The identifier is compared as text, so "0042" and "42" are different values and
        /// switching between them marks the record dirty.
        /// </summary>
        public string SupplierId
        {
            get => Entity?.SupplierId;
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

        /// <summary>
        /// The text is stored exactly as given, with no trimming, so "abc" and "abc " compare as
        /// different and the second assignment marks the record dirty.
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

        /// <summary>
        /// InvoiceNumber is a separate field from InvoiceVoucherNumber; neither setter reads or
        /// updates the other.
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

        public DateTime InvoiceDueDate
        {
            // With no entity this yields default(DateTime), which is DateTime.MinValue
            // (0001-01-01), the same fallback InvoiceDate spells out.
            get => Entity?.InvoiceDueDate ?? default;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so assigning the
                    // same instant with a different Kind counts as unchanged, the entity keeps its
                    // old Kind, and the record is not marked dirty.
                    if (!Equals(Entity.InvoiceDueDate, value))
                    {
                        Entity.InvoiceDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDueDate);
                }
            }
        }

        /// <summary>
        /// The value is a string, so "100" and "0100" differ, and nothing here checks that it is
        /// numeric.
        /// </summary>
        public string MaxAccountNumber
        {
            get => Entity?.MaxAccountNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxAccountNumber, value))
                    {
                        Entity.MaxAccountNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxAccountNumber);
                }
            }
        }

        public int DetailsCount
        {
            // With no entity the count reads as 0, which bindings cannot tell apart from an
            // invoice that really has no details.
            get => Entity?.DetailsCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Reassigning the current count, such as 3 over 3, skips the write and the
                    // dirty call but still raises the notification.
                    if (!Equals(Entity.DetailsCount, value))
                    {
                        Entity.DetailsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DetailsCount);
                }
            }
        }

        /// <summary>
        /// Ordinal string comparison is case-sensitive, so replacing "usd" with "USD" counts as a
        /// change and marks the record dirty.
        /// </summary>
        public string InvoiceCurrency
        {
            get => Entity?.InvoiceCurrency;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceCurrency);
                }
            }
        }

        /// <summary>
        /// InvoiceAmount, InvoiceAmountUSD and InvoiceAmountGrpCurr are independent fields; setting
        /// one does not recompute the others from any rate.
        /// </summary>
        public decimal InvoiceAmount
        {
            // With no entity the amount reads as 0, the same as a genuine zero-value invoice, so a
            // zero here does not prove an entity is loaded.
            get => Entity?.InvoiceAmount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceAmount, value))
                    {
                        Entity.InvoiceAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceAmount);
                }
            }
        }

        /// <summary>
        /// The int literal 0 widens to decimal, so with no entity the getter returns 0m.
        /// </summary>
        public decimal InvoiceAmountUSD
        {
            get => Entity?.InvoiceAmountUSD ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceAmountUSD, value))
                    {
                        Entity.InvoiceAmountUSD = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceAmountUSD);
                }
            }
        }

        /// <summary>
        /// DepartmentName and DepartmentId are stored separately; changing the id does not change
        /// the name shown.
        /// </summary>
        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public InvoiceApprovalStatus ApprovalStatus
        {
            // With no entity this returns the enum's zero value, whether or not
            // InvoiceApprovalStatus names a member for it.
            get => Entity?.ApprovalStatus ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Boxed enum equality checks type and underlying value, and the setter has no
                    // range check, so a cast value such as (InvoiceApprovalStatus)99 is stored and
                    // compared like a named member.
                    if (!Equals(Entity.ApprovalStatus, value))
                    {
                        Entity.ApprovalStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApprovalStatus);
                }
            }
        }

        /// <summary>
        /// InvoiceSource is a plain string compared ordinally; no list of allowed values is checked
        /// here.
        /// </summary>
        public string InvoiceSource
        {
            get => Entity?.InvoiceSource;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceSource, value))
                    {
                        Entity.InvoiceSource = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceSource);
                }
            }
        }

        /// <summary>
        /// InvoiceHeaderId is not compared with ParentInvoiceHeaderId, so both may hold the same
        /// text.
        /// </summary>
        public string InvoiceHeaderId
        {
            get => Entity?.InvoiceHeaderId;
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

        public string InvoiceVessel
        {
            get => Entity?.InvoiceVessel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceVessel, value))
                    {
                        Entity.InvoiceVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceVessel);
                }
            }
        }

        /// <summary>
        /// Setting a parent id does not change IsParent or IsLevel0GroupInvoice; those flags are
        /// assigned on their own.
        /// </summary>
        public string ParentInvoiceHeaderId
        {
            get => Entity?.ParentInvoiceHeaderId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentInvoiceHeaderId, value))
                    {
                        Entity.ParentInvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentInvoiceHeaderId);
                }
            }
        }

        /// <summary>
        /// InvoiceHeaderStatus, ApprovalStatus and InvoiceApprovalStatusCode are three separate
        /// fields; assigning the enum leaves the status code string as it was.
        /// </summary>
        public InvoiceStatus InvoiceHeaderStatus
        {
            // Same fallback rule as ApprovalStatus: the zero value of InvoiceStatus when no entity
            // is attached.
            get => Entity?.InvoiceHeaderStatus ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceHeaderStatus, value))
                    {
                        Entity.InvoiceHeaderStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceHeaderStatus);
                }
            }
        }

        /// <summary>
        /// The code is kept as a string and is not derived from ApprovalStatus, so the two can
        /// disagree unless both are set.
        /// </summary>
        public string InvoiceApprovalStatusCode
        {
            get => Entity?.InvoiceApprovalStatusCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceApprovalStatusCode, value))
                    {
                        Entity.InvoiceApprovalStatusCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceApprovalStatusCode);
                }
            }
        }

        /// <summary>
        /// Neither date setter compares InvoiceDate with InvoiceDueDate, so a due date earlier than
        /// the invoice date is accepted.
        /// </summary>
        public DateTime InvoiceDate
        {
            // DateTime.MinValue is the fallback when no entity is attached, so a date of
            // 0001-01-01 in the view means no entity rather than a real invoice date.
            get => Entity?.InvoiceDate ?? DateTime.MinValue;
            set
            {
                if (Entity != null)
                {
                    // The same tick-only comparison applies: a value that differs only in Kind
                    // does not reach the entity.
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
        /// With no entity the value reads as 0, which cannot be told apart from an entity whose
        /// Attribute is 0.
        /// </summary>
        public int Attribute
        {
            get => Entity?.Attribute ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Attribute);
                }
            }
        }

        /// <summary>
        /// DocumentId is compared ordinally, so null, an empty string and whitespace are three
        /// different values.
        /// </summary>
        public string DocumentId
        {
            get => Entity?.DocumentId;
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
        /// JournalType and JournalTypeShortDescription are independent; changing the type does not
        /// refresh the description.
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
        /// The description is stored as given, so it can describe a journal type other than the
        /// current JournalType value.
        /// </summary>
        public string JournalTypeShortDescription
        {
            get => Entity?.JournalTypeShortDescription;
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

        public int? InvoiceAuthorisationLevel
        {
            // Null and 0 are different values, so moving between them marks the record dirty.
            get => Entity?.InvoiceAuthorisationLevel;
            set
            {
                if (Entity != null)
                {
                    // Both sides box to null when they are null, so assigning null over null
                    // counts as unchanged and is not written.
                    if (!Equals(Entity.InvoiceAuthorisationLevel, value))
                    {
                        Entity.InvoiceAuthorisationLevel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceAuthorisationLevel);
                }
            }
        }

        /// <summary>
        /// MatchingInvoiceId is not checked against InvoiceHeaderId or any other id here; any
        /// string, including null, is accepted.
        /// </summary>
        public string MatchingInvoiceId
        {
            get => Entity?.MatchingInvoiceId;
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
        /// The company name is stored as given and is not looked up from AccountingCompanyId.
        /// </summary>
        public string AccountingCompanyName
        {
            get => Entity?.AccountingCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }

        /// <summary>
        /// Order is a string, so "10" and "010" are different values and switching between them
        /// marks the record dirty.
        /// </summary>
        public string Order
        {
            get => Entity?.Order;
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
        /// RollbackReason is written only through this setter and nothing here clears it when the
        /// status changes.
        /// </summary>
        public string RollbackReason
        {
            get => Entity?.RollbackReason;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RollbackReason, value))
                    {
                        Entity.RollbackReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RollbackReason);
                }
            }
        }

        public bool IsCreditNoteHasMapping
        {
            // With no entity the flag reads as false, which cannot be told apart from an explicit
            // false on the entity.
            get => Entity?.IsCreditNoteHasMapping ?? false;
            set
            {
                if (Entity != null)
                {
                    // Boxed bool equality means assigning false over false skips the write, while
                    // the notification still fires.
                    if (!Equals(Entity.IsCreditNoteHasMapping, value))
                    {
                        Entity.IsCreditNoteHasMapping = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCreditNoteHasMapping);
                }
            }
        }

        /// <summary>
        /// InhOrigin is compared as an ordinal string like the other text fields; case differences
        /// count as changes.
        /// </summary>
        public string InhOrigin
        {
            get => Entity?.InhOrigin;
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
        /// AstId is kept as text and compared ordinally; no format is checked.
        /// </summary>
        public string AstId
        {
            get => Entity?.AstId;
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
        /// With no entity the flag reads as false, the same as an entity where the flag is false.
        /// </summary>
        public bool InhStartedAsCommitment
        {
            get => Entity?.InhStartedAsCommitment ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhStartedAsCommitment, value))
                    {
                        Entity.InhStartedAsCommitment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhStartedAsCommitment);
                }
            }
        }

        /// <summary>
        /// VoyageNumber is a string, so leading zeros are significant and "07" differs from "7".
        /// </summary>
        public string VoyageNumber
        {
            get => Entity?.VoyageNumber;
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
        /// PortNumber and PortName are stored separately, and setting the number does not update
        /// the name.
        /// </summary>
        public string PortNumber
        {
            get => Entity?.PortNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortNumber, value))
                    {
                        Entity.PortNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortNumber);
                }
            }
        }

        /// <summary>
        /// PortName is stored as given with no trimming or case change.
        /// </summary>
        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        /// <summary>
        /// DepartmentId changes do not touch DepartmentName, so the pair must be set together to
        /// stay consistent.
        /// </summary>
        public string DepartmentId
        {
            get => Entity?.DepartmentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        /// <summary>
        /// The sub-type is a free string compared ordinally; an unknown value is stored without
        /// complaint.
        /// </summary>
        public string AccountsSourceSubType
        {
            get => Entity?.AccountsSourceSubType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountsSourceSubType, value))
                    {
                        Entity.AccountsSourceSubType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountsSourceSubType);
                }
            }
        }

        public DateTime? CreatedOn
        {
            // Null is passed through unchanged, both when no entity is attached and when the
            // entity has no creation date.
            get => Entity?.CreatedOn;
            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime boxes to either null or a DateTime, so null over null is
                    // unchanged, and two non-null values follow the tick-only rule that ignores
                    // Kind.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        /// <summary>
        /// IsParent is not derived from ParentInvoiceHeaderId or from any child data; it holds
        /// whatever was last assigned.
        /// </summary>
        public bool IsParent
        {
            get => Entity?.IsParent ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsParent, value))
                    {
                        Entity.IsParent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsParent);
                }
            }
        }

        /// <summary>
        /// IsLevel0GroupInvoice is independent of IsParent; both flags can be true or false in any
        /// combination.
        /// </summary>
        public bool IsLevel0GroupInvoice
        {
            get => Entity?.IsLevel0GroupInvoice ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLevel0GroupInvoice, value))
                    {
                        Entity.IsLevel0GroupInvoice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLevel0GroupInvoice);
                }
            }
        }

        /// <summary>
        /// Three states are kept: null is distinct from false, and moving between them marks the
        /// record dirty.
        /// </summary>
        public bool? IsOpexNonPO
        {
            // Entity?. on a bool? keeps the type, so with no entity the getter returns null, the
            // same as an entity whose flag is null.
            get => Entity?.IsOpexNonPO;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOpexNonPO, value))
                    {
                        Entity.IsOpexNonPO = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOpexNonPO);
                }
            }
        }

        /// <summary>
        /// Cmt_Id is compared ordinally as text, so case and whitespace differences mark the record
        /// dirty.
        /// </summary>
        public string Cmt_Id
        {
            get => Entity?.Cmt_Id;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cmt_Id, value))
                    {
                        Entity.Cmt_Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Cmt_Id);
                }
            }
        }

        /// <summary>
        /// EttId follows the same text comparison; null and an empty string count as different
        /// values.
        /// </summary>
        public string EttId
        {
            get => Entity?.EttId;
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
        /// With no entity the group-currency amount reads as 0m, indistinguishable from a real
        /// zero.
        /// </summary>
        public decimal InvoiceAmountGrpCurr
        {
            get => Entity?.InvoiceAmountGrpCurr ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceAmountGrpCurr, value))
                    {
                        Entity.InvoiceAmountGrpCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceAmountGrpCurr);
                }
            }
        }

        /// <summary>
        /// PtaId is the last wrapped field; like the others it is written only when the new value
        /// differs by ordinal comparison.
        /// </summary>
        public string PtaId
        {
            get => Entity?.PtaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtaId, value))
                    {
                        Entity.PtaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtaId);
                }
            }
        }

        /// <summary>
        /// Always starts from a new, empty InvoiceForApproval, so every getter returns its type's
        /// default or the fallback given below until values are assigned.
        /// </summary>
        public InvoiceForApprovalViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InvoiceForApproval(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the entity and context, so
            // initialisation code can read Entity and its properties.
            OnInitialised();          
        }

        /// <summary>
        /// Wraps a loaded invoice; the callback is kept for the row's selection changes.
        /// </summary>
        public InvoiceForApprovalViewModel(InvoiceForApproval entity, INavigationContext context, Action onSelectionChanged)
            : base(entity, context, false, true, true)
        {
            // The callback is stored before OnInitialised runs, so it is already in place if
            // initialisation code reads the field.
            _onSelectionChanged = onSelectionChanged;
            // OnInitialised runs last in both constructors, after the base constructor has
            // attached the entity and context.
            OnInitialised();
        }

        /// <summary>
        /// Writes the selection flag straight into the backing field instead of going through the
        /// IsSelected property, so the entity is not touched, AddConditionalIsDirty is not called
        /// and _onSelectionChanged is not invoked here. The change notification is still raised so
        /// that bound check boxes or grid rows show the new state.
        /// </summary>
        public void SelectInvoiceWithoutUpdate(bool value)
        {
            // There is no equality check, so assigning the current value still raises the
            // notification below.
            _isSelected = value;
            // The notification names IsSelected, so bindings re-read that property, which reflects
            // the field just written.
            RaisePropertyChanged(() => IsSelected);
        }
    }
}
