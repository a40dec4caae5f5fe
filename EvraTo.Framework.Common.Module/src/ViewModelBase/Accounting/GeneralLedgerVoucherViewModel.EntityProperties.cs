/*
 * Exposes the header fields of one general ledger voucher to bound views, along with the
 * constructors that decide which voucher is wrapped. Each accessor takes the same path. The getter
 * reads through Entity with a null-conditional. The setter checks Entity, compares the old and new
 * values with object.Equals, and on a difference stores the value and calls AddConditionalIsDirty.
 * It then raises PropertyChanged through a lambda that names the property. Status, declared in the
 * other part of this partial class, follows the same steps.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Wraps a general ledger voucher header for binding. Every property reads and writes straight
    /// through to the entity.
    /// </summary>
    public partial class GeneralLedgerVoucherViewModel : BaseEntityWrapper<GeneralLedgerVoucher>
    {
        /// <summary>
        /// With no entity, reads give null or the defaults shown below, and writes are ignored
        /// without notification. Otherwise a write marks the voucher dirty only when the value
        /// differs, yet always raises the change notification.
        /// </summary>
        public string AccountingCompanyId
        {

            // Entity?.AccountingCompanyId gives null both when there is no voucher and when the
            // field itself is null, so a reader cannot tell those two cases apart.
            get
            {
                return Entity?.AccountingCompanyId;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals treats null and null as equal, so clearing an id that is
                    // already empty neither stores anything nor calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        // The field is assigned before AddConditionalIsDirty runs, so the new
                        // value is already in the voucher when the dirty step is taken.
                        AddConditionalIsDirty();
                    }

                    // The lambda refers to the property itself rather than a name in a string, so
                    // a misspelt property name does not compile.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string ChartHeaderId
        {

            get
            {
                return Entity?.ChartHeaderId;
            }

            set
            {
                if (Entity != null)
                {
                    // Example: writing "A" over a stored "A" skips the store and the dirty call
                    // but still reaches RaisePropertyChanged, while writing "B" over "A" does all
                    // three.
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }
        public string VoucherNumber
        {

            get
            {
                return Entity?.VoucherNumber;
            }

            set
            {
                if (Entity != null)
                {
                    // Strings compare ordinally. A number differing only in letter case counts as
                    // a change, and so does an empty string replacing null.
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }
        public string PayrunNumber
        {

            get
            {
                return Entity?.PayrunNumber;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayrunNumber, value))
                    {
                        Entity.PayrunNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayrunNumber);
                }
            }
        }

        /// <summary>
        /// With no entity the flags read false, the same as a real false. A view cannot tell a
        /// missing voucher from an unset flag.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // Entity?.IsOpen has type bool?, and ?? false turns the null from an absent
                // voucher into false.
                return Entity?.IsOpen ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which compares their values, so
                    // writing true over true is not a change.
                    if (!object.Equals(Entity.IsOpen, value))
                    {
                        Entity.IsOpen = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOpen);
                }
            }
        }
        public JournalType VoucherType
        {
            get
            {
                // With no entity this reads default(JournalType), the value with underlying zero,
                // whether or not a member is declared for it.
                return Entity?.VoucherType ?? default(JournalType);
            }

            set
            {
                if (Entity != null)
                {
                    // Boxed enum values compare by type and underlying value, so setting the
                    // JournalType already stored is not a change and leaves the dirty state alone.
                    if (!object.Equals(Entity.VoucherType, value))
                    {
                        Entity.VoucherType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoucherType);
                }
            }
        }
        public string RejectionReason
        {

            get
            {
                return Entity?.RejectionReason;
            }

            set
            {
                if (Entity != null)
                {
                    // An empty reason written over null counts as a change, so it stores the empty
                    // string and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.RejectionReason, value))
                    {
                        Entity.RejectionReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RejectionReason);
                }
            }
        }
        public string UserIDForImport
        {

            get
            {
                return Entity?.UserIDForImport;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserIDForImport, value))
                    {
                        // Nothing checks the content of the value. Any string, empty included, is
                        // stored exactly as given.
                        Entity.UserIDForImport = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserIDForImport);
                }
            }
        }
        public bool IsFirstApproval
        {
            get
            {
                return Entity?.IsFirstApproval ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    // Setting this flag changes no other flag and no Status. Each setter in this
                    // class writes only its own field.
                    if (!object.Equals(Entity.IsFirstApproval, value))
                    {
                        Entity.IsFirstApproval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsFirstApproval);
                }
            }
        }
        /// <summary>
        /// This message goes through the same path as user edits. Setting a different message also
        /// marks the voucher dirty.
        /// </summary>
        public string ValidationMessage
        {

            get
            {
                return Entity?.ValidationMessage;
            }

            set
            {
                if (Entity != null)
                {
                    // A null message and an empty one differ here, so switching between them marks
                    // the voucher dirty.
                    if (!object.Equals(Entity.ValidationMessage, value))
                    {
                        Entity.ValidationMessage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValidationMessage);
                }
            }
        }
        public string CopiedFromVoucher
        {

            get
            {
                return Entity?.CopiedFromVoucher;
            }

            set
            {
                if (Entity != null)
                {
                    // The value is kept as a plain string. It is not compared against
                    // VoucherNumber or looked up against any other voucher here.
                    if (!object.Equals(Entity.CopiedFromVoucher, value))
                    {
                        Entity.CopiedFromVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CopiedFromVoucher);
                }
            }
        }
        public bool IsPrepaymentVoucher
        {
            get
            {
                return Entity?.IsPrepaymentVoucher ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    // Turning this flag on does not fill PrepaymentAccId. The two are set through
                    // separate properties.
                    if (!object.Equals(Entity.IsPrepaymentVoucher, value))
                    {
                        Entity.IsPrepaymentVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPrepaymentVoucher);
                }
            }
        }
        public bool IsSuspenseRecoveryVoucher
        {
            get
            {
                return Entity?.IsSuspenseRecoveryVoucher ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSuspenseRecoveryVoucher, value))
                    {
                        Entity.IsSuspenseRecoveryVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSuspenseRecoveryVoucher);
                }
            }
        }
        /// <summary>
        /// This flag and IsSuspenseRecoveryVoucher have independent setters, so as far as this
        /// class goes both can be true at once.
        /// </summary>
        public bool IsReverseSuspenseRecoveryVoucher
        {
            get
            {
                return Entity?.IsReverseSuspenseRecoveryVoucher ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReverseSuspenseRecoveryVoucher, value))
                    {
                        Entity.IsReverseSuspenseRecoveryVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsReverseSuspenseRecoveryVoucher);
                }
            }
        }
        public string CoyIdInterVessel
        {

            get
            {
                return Entity?.CoyIdInterVessel;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyIdInterVessel, value))
                    {
                        Entity.CoyIdInterVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyIdInterVessel);
                }
            }
        }
        public bool IsChildVoucher
        {
            get
            {
                return Entity?.IsChildVoucher ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsChildVoucher, value))
                    {
                        Entity.IsChildVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsChildVoucher);
                }
            }
        }
        public string WELNERENVesselName
        {

            get
            {
                return Entity?.WELNERENVesselName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WELNERENVesselName, value))
                    {
                        Entity.WELNERENVesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WELNERENVesselName);
                }
            }
        }
        public string VesselId
        {

            get
            {
                return Entity?.VesselId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        // VesselId and WELNERENVesselName are stored separately, so changing the
                        // id leaves the name as it was.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string PrepaymentAccId
        {

            get
            {
                return Entity?.PrepaymentAccId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrepaymentAccId, value))
                    {
                        Entity.PrepaymentAccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrepaymentAccId);
                }
            }
        }

        public string MapGLtId
        {

            get
            {
                return Entity?.MapGLtId;
            }

            set
            {
                if (Entity != null)
                {
                    // Example: with "X" stored, writing null stores null and calls
                    // AddConditionalIsDirty once. A second null write only raises the
                    // notification.
                    if (!object.Equals(Entity.MapGLtId, value))
                    {
                        Entity.MapGLtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MapGLtId);
                }
            }
        }

        /// <summary>
        /// Without the boolean, the wrapper starts marking dirty at once. The boolean overloads let
        /// a caller defer that.
        /// </summary>
        public GeneralLedgerVoucherViewModel(GeneralLedgerVoucher entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false in the third base slot and true in the last. The named base calls of
        /// CrewInvoiceSearchResponseViewModel label those slots isNew and
        /// validateOnPropertyChanged.
        /// </summary>
        public GeneralLedgerVoucherViewModel(GeneralLedgerVoucher entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Chains to the next overload with true, and that overload builds a new
        /// GeneralLedgerVoucher to wrap.
        /// </summary>
        public GeneralLedgerVoucherViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Only here is the third base argument true, where the wrapper creates its own empty
        /// voucher.
        /// </summary>
        public GeneralLedgerVoucherViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GeneralLedgerVoucher(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Passes no entity or context to the base class.
        /// </summary>
        public GeneralLedgerVoucherViewModel() : base() { }

    }
}
