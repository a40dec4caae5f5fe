/*
 * Wraps an EntityCostApprovalDetailsResult record in a bindable view-model, where each property
 * reads from and writes to the wrapped Entity, so the record is the only store of the data. Every
 * setter runs the same steps: do nothing while Entity is null, compare the new value with the
 * stored one through object.Equals, write it and call AddConditionalIsDirty only when they differ,
 * then raise a change notification for that property either way. The three constructors differ in
 * where the record comes from and whether a selection callback is kept. The one that takes a
 * callback also derives ApprovalStatus from InvoiceApprovalDescription. SelectInvoiceWithoutUpdate
 * writes the selection field directly and notifies IsSelected.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Properties;
    using EvraTo.Contracts.Custom.Accounts;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;
    using EvraTo.DataServices.Shared;

    public partial class EntityCostApprovalDetailsResultViewModel : BaseEntityWrapper<EntityCostApprovalDetailsResult>
    {
        /// <summary>
        /// Selection flag written directly by SelectInvoiceWithoutUpdate, which then raises the
        /// IsSelected notification so bound views read it again.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Assigned only by the constructor that takes onSelectionChanged; the other two
        /// constructors leave it null.
        /// </summary>
        private Action _onSelectionChanged;

        /// <summary>
        /// Model for the string properties that follow: the getter yields null when no Entity is
        /// wrapped, and in that case the setter drops the value without raising any notification.
        /// </summary>
        public string InvoiceVoucherNumber
        {
            get { return Entity?.InvoiceVoucherNumber; }
            set
            {
                // Because of this guard, a binding that writes before a record is attached loses
                // the value instead of throwing a NullReferenceException.
                if (Entity is not null)
                {
                    // For strings, Equals(object, object) is an ordinal, case-sensitive comparison
                    // that treats null and empty as different. Changing "ab" to "AB", or null to
                    // "", counts as an edit and reaches AddConditionalIsDirty.
                    if (!Equals(Entity.InvoiceVoucherNumber, value))
                    {
                        Entity.InvoiceVoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so writing an identical value
                    // still makes bound controls refresh; only the write and the dirty marking are
                    // skipped.
                    RaisePropertyChanged(() => InvoiceVoucherNumber);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity is not null)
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

        public string SupplierName
        {
            get { return Entity?.SupplierName; }
            set
            {
                if (Entity is not null)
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
        /// SupplierId and SupplierName are set independently; neither setter reads or updates the
        /// other, so keeping them consistent is up to the caller.
        /// </summary>
        public string SupplierId
        {
            get { return Entity?.SupplierId; }
            set
            {
                if (Entity is not null)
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

        public string InvoiceText
        {
            get { return Entity?.InvoiceText; }
            set
            {
                if (Entity is not null)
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

        public string InvoiceNumber
        {
            get { return Entity?.InvoiceNumber; }
            set
            {
                if (Entity is not null)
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
        /// Nullable date: the getter returns null both when Entity is missing and when the record
        /// has no date, so a binding sees the two cases the same way.
        /// </summary>
        public DateTime? InvoiceDueDate
        {
            get { return Entity?.InvoiceDueDate; }
            set
            {
                if (Entity is not null)
                {
                    // Both sides are boxed before comparison, so null against null is equal and
                    // leaves the record untouched. DateTime values compare by ticks only, so a
                    // value that differs only in Kind counts as unchanged and is not written.
                    if (!Equals(Entity.InvoiceDueDate, value))
                    {
                        Entity.InvoiceDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDueDate);
                }
            }
        }

        public string MaxAccountNumber
        {
            get { return Entity?.MaxAccountNumber; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Unlike the nullable members, this count falls back to 0 when no Entity is wrapped, so
        /// reading 0 does not prove the record itself holds 0.
        /// </summary>
        public int DetailsCount
        {
            get { return Entity?.DetailsCount ?? 0; }
            set
            {
                if (Entity is not null)
                {
                    // Both ints are boxed and Equals compares their values, so writing 3 over 3
                    // leaves the record unchanged but still raises the notification below.
                    if (!Equals(Entity.DetailsCount, value))
                    {
                        Entity.DetailsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetailsCount);
                }
            }
        }

        public string InvoiceCurrency
        {
            get { return Entity?.InvoiceCurrency; }
            set
            {
                if (Entity is not null)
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
        /// Reads as 0 when no Entity is present, which looks the same as a real zero amount.
        /// </summary>
        public decimal InvoiceAmount
        {
            get { return Entity?.InvoiceAmount ?? 0; }
            set
            {
                if (Entity is not null)
                {
                    // Boxed decimals compare by numeric value, not scale. 10.5m and 10.50m are
                    // equal, so switching between them neither rewrites the record nor marks it
                    // dirty, and the stored scale stays as it was.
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
        /// Neither this setter nor the InvoiceAmount or InvoiceCurrency setter touches the others,
        /// so when one of them changes, this USD figure is not recalculated.
        /// </summary>
        public decimal InvoiceAmountUSD
        {
            get { return Entity?.InvoiceAmountUSD ?? 0; }
            set
            {
                if (Entity is not null)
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

        public string DepartmentName
        {
            get { return Entity?.DepartmentName; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Without an Entity the getter returns default(InvoiceApprovalStatus), the member whose
        /// underlying value is 0, not null.
        /// </summary>
        public InvoiceApprovalStatus ApprovalStatus
        {
            get { return (Entity?.ApprovalStatus) ?? 0; }
            set
            {
                if (Entity is not null)
                {
                    // Boxed enum values are equal only when their type and underlying number both
                    // match, so assigning the same status again only raises the notification.
                    if (!Equals(Entity.ApprovalStatus, value))
                    {
                        Entity.ApprovalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalStatus);
                }
            }
        }

        public string InvoiceSource
        {
            get { return Entity?.InvoiceSource; }
            set
            {
                if (Entity is not null)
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
        /// Stored as a plain string; the setter does not check it against ParentInvoiceHeaderId or
        /// MatchingInvoiceId.
        /// </summary>
        public string InvoiceHeaderId
        {
            get { return Entity?.InvoiceHeaderId; }
            set
            {
                if (Entity is not null)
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
            get { return Entity?.InvoiceVessel; }
            set
            {
                if (Entity is not null)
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
        /// Independent of InvoiceHeaderId: any id, including this record's own header id, is stored
        /// without checks.
        /// </summary>
        public string ParentInvoiceHeaderId
        {
            get { return Entity?.ParentInvoiceHeaderId; }
            set
            {
                if (Entity is not null)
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
        /// Falls back to default(InvoiceStatus) in the same way as ApprovalStatus. The two statuses
        /// are stored separately, and neither setter updates the other.
        /// </summary>
        public InvoiceStatus InvoiceHeaderStatus
        {
            get { return (Entity?.InvoiceHeaderStatus) ?? 0; }
            set
            {
                if (Entity is not null)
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
        /// Plain string stored alongside ApprovalStatus. The callback-taking constructor parses
        /// InvoiceApprovalDescription, not this code, to derive the status.
        /// </summary>
        public string InvoiceApprovalStatusCode
        {
            get { return Entity?.InvoiceApprovalStatusCode; }
            set
            {
                if (Entity is not null)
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
        /// Follows the same nullable-date rules as InvoiceDueDate; the two dates are not checked
        /// against each other here.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return Entity?.InvoiceDate; }
            set
            {
                if (Entity is not null)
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
        /// Falls back to 0 when no Entity is wrapped, like DetailsCount.
        /// </summary>
        public int Attribute
        {
            get { return Entity?.Attribute ?? 0; }
            set
            {
                if (Entity is not null)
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

        public string DocumentId
        {
            get { return Entity?.DocumentId; }
            set
            {
                if (Entity is not null)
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

        public string JournalType
        {
            get { return Entity?.JournalType; }
            set
            {
                if (Entity is not null)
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
        /// Stored independently of JournalType; changing the type does not refresh this
        /// description, and changing the description does not change the type.
        /// </summary>
        public string JournalTypeShortDescription
        {
            get { return Entity?.JournalTypeShortDescription; }
            set
            {
                if (Entity is not null)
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
        /// Nullable int, so a missing Entity and an unset level both read as null.
        /// </summary>
        public int? InvoiceAuthorisationLevel
        {
            get { return Entity?.InvoiceAuthorisationLevel; }
            set
            {
                if (Entity is not null)
                {
                    // Boxing a null int? gives a null reference, so clearing a level that is
                    // already null counts as no change, while writing 0 over null counts as a
                    // change and marks the record dirty.
                    if (!Equals(Entity.InvoiceAuthorisationLevel, value))
                    {
                        Entity.InvoiceAuthorisationLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceAuthorisationLevel);
                }
            }
        }

        public string MatchingInvoiceId
        {
            get { return Entity?.MatchingInvoiceId; }
            set
            {
                if (Entity is not null)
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

        public string AccountingCompanyName
        {
            get { return Entity?.AccountingCompanyName; }
            set
            {
                if (Entity is not null)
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
        /// String-typed even though the name suggests a sequence, so equality is textual: "01" and
        /// "1" are different values and switching between them marks the record dirty.
        /// </summary>
        public string Order
        {
            get { return Entity?.Order; }
            set
            {
                if (Entity is not null)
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

        public string RollbackReason
        {
            get { return Entity?.RollbackReason; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Non-nullable flag that reads as false when no Entity is wrapped, so a binding cannot
        /// tell "no record" apart from "false".
        /// </summary>
        public bool IsCreditNoteHasMapping
        {
            get { return Entity?.IsCreditNoteHasMapping ?? false; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.IsCreditNoteHasMapping, value))
                    {
                        Entity.IsCreditNoteHasMapping = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCreditNoteHasMapping);
                }
            }
        }

        public string InhOrigin
        {
            get { return Entity?.InhOrigin; }
            set
            {
                if (Entity is not null)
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

        public string AstId
        {
            get { return Entity?.AstId; }
            set
            {
                if (Entity is not null)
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
        /// Same false fallback as IsCreditNoteHasMapping when Entity is missing.
        /// </summary>
        public bool InhStartedAsCommitment
        {
            get { return Entity?.InhStartedAsCommitment ?? false; }
            set
            {
                if (Entity is not null)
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

        public string VoyageNumber
        {
            get { return Entity?.VoyageNumber; }
            set
            {
                if (Entity is not null)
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

        public string PortNumber
        {
            get { return Entity?.PortNumber; }
            set
            {
                if (Entity is not null)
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

        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity is not null)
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

        public string DepartmentId
        {
            get { return Entity?.DepartmentId; }
            set
            {
                if (Entity is not null)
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

        public string AccountsSourceSubType
        {
            get { return Entity?.AccountsSourceSubType; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Editable like any other member: assigning a different timestamp marks the record dirty
        /// just as a change to a business field would.
        /// </summary>
        public DateTime? CreatedOn
        {
            get { return Entity?.CreatedOn; }
            set
            {
                if (Entity is not null)
                {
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
        /// The callback-taking constructor converts this text into ApprovalStatus. Writing it later
        /// through this setter does not run that conversion again, so the description and the
        /// status can drift apart after construction.
        /// </summary>
        public string InvoiceApprovalDescription
        {
            get { return Entity?.InvoiceApprovalDescription; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.InvoiceApprovalDescription, value))
                    {
                        Entity.InvoiceApprovalDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceApprovalDescription);
                }
            }
        }

        /// <summary>
        /// Held separately from InvoiceAuthorisationLevel; neither setter reads or writes the
        /// other, so any comparison between the two happens elsewhere.
        /// </summary>
        public int? AuthLevelRequired
        {
            get { return Entity?.AuthLevelRequired; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AuthLevelRequired, value))
                    {
                        Entity.AuthLevelRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuthLevelRequired);
                }
            }
        }

        /// <summary>
        /// Three-state flag with no false fallback, unlike IsCreditNoteHasMapping: null means
        /// either that there is no Entity or that the record has no value.
        /// </summary>
        public bool? IsInvoiceLineConsumingRecovery
        {
            get { return Entity?.IsInvoiceLineConsumingRecovery; }
            set
            {
                if (Entity is not null)
                {
                    // null, true and false are three distinct values here, so going from null to
                    // false is a change and marks the record dirty.
                    if (!Equals(Entity.IsInvoiceLineConsumingRecovery, value))
                    {
                        Entity.IsInvoiceLineConsumingRecovery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInvoiceLineConsumingRecovery);
                }
            }
        }

        /// <summary>
        /// Behaves the same three-state way as IsInvoiceLineConsumingRecovery.
        /// </summary>
        public bool? IsSeafarerRecoveryLinkedAndNotConsumed
        {
            get { return Entity?.IsSeafarerRecoveryLinkedAndNotConsumed; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.IsSeafarerRecoveryLinkedAndNotConsumed, value))
                    {
                        Entity.IsSeafarerRecoveryLinkedAndNotConsumed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSeafarerRecoveryLinkedAndNotConsumed);
                }
            }
        }

        public string DocumentEttId
        {
            get { return Entity?.DocumentEttId; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }

        public string ProjectCode
        {
            get { return Entity?.ProjectCode; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Stored apart from ProjectCode. Neither setter looks up or refreshes the other, so a new
        /// code keeps its old description until this is set too.
        /// </summary>
        public string ProjectCodeDesc
        {
            get { return Entity?.ProjectCodeDesc; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ProjectCodeDesc, value))
                    {
                        Entity.ProjectCodeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectCodeDesc);
                }
            }
        }

        /// <summary>
        /// Builds a view-model around a new, empty EntityCostApprovalDetailsResult and passes true
        /// as the base's third argument, where the entity-taking constructors pass false.
        /// OnInitialised is called only after the base constructor has finished.
        /// </summary>
        public EntityCostApprovalDetailsResultViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityCostApprovalDetailsResult(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a record supplied by the caller, passes false as the base's third argument, and
        /// forwards isStartMarkingDirty unchanged before calling OnInitialised.
        /// </summary>
        public EntityCostApprovalDetailsResultViewModel(EntityCostApprovalDetailsResult entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the entity-taking constructor with isStartMarkingDirty set to false, so
        /// OnInitialised has already run by the time the status parsing below starts.
        /// </summary>
        public EntityCostApprovalDetailsResultViewModel(EntityCostApprovalDetailsResult entity, INavigationContext context,
         Action onSelectionChanged)
         : this(entity, context, false)
        {
            // Blank or whitespace descriptions skip parsing and leave ApprovalStatus as the record
            // already holds it. Otherwise the helper's result goes to Enum.Parse, which throws,
            // failing construction, if that result is neither a member name nor a numeric string.
            // The assignment goes through the ApprovalStatus setter: a different value calls
            // AddConditionalIsDirty and notifies, while an equal one only notifies.
            if (!string.IsNullOrWhiteSpace(InvoiceApprovalDescription))
                ApprovalStatus =
                    (InvoiceApprovalStatus)Enum.Parse(typeof(InvoiceApprovalStatus), EnumsHelper.GetEnumItemFromDescription(typeof(InvoiceApprovalStatus), InvoiceApprovalDescription));

            // Assigned after the status is set, so the callback is not yet stored while the
            // ApprovalStatus setter above runs.
            _onSelectionChanged = onSelectionChanged;
        }

        /// <summary>
        /// Changes the selection state for display: it writes the field and notifies IsSelected,
        /// and does not itself invoke _onSelectionChanged.
        /// </summary>
        public void SelectInvoiceWithoutUpdate(bool value)
        {
            // There is no equality check here, unlike in the data setters. The notification is
            // raised even when the value matches the current flag, and AddConditionalIsDirty is
            // not called, so this path never changes dirty state.
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }
    }
}
