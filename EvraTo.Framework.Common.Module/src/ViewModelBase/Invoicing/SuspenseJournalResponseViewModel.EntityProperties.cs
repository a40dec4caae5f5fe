/*
 * Exposes a suspense journal row's string fields as bindable properties over a wrapped
 * SuspenseJournalResponse. Getters read through a null-conditional access, and setters write back
 * only while an entity exists. Each setter compares with Object.Equals, writes and marks dirty
 * only on a real change, and raises PropertyChanged for its own name alone, so no property
 * refreshes another. The constructors reach the base either with a caller's entity or with a newly
 * created empty response, apart from a parameterless one that passes nothing.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    /// <summary>
    /// One suspense journal row. JournalType and Status hold stored codes; JournalTypeDesc and
    /// StatusDesc turn them into enum descriptions for display.
    /// </summary>
    public partial class SuspenseJournalResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.SuspenseJournalResponse>
    {
       public string CoyId
        {
            get
            {
                // Returns null both when no entity is wrapped and when the entity's CoyId is
                // itself null.
                return Entity?.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    // Setter pattern as elsewhere: no Entity means no change and no notification;
                    // dirty only on a real change, PropertyChanged on every assignment.
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

       public string JournalType
        {
            get
            {
                // The stored code is returned exactly as held on the entity, with no translation.
                return Entity?.JournalType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    // Changing the code raises no notification for JournalTypeDesc, so a bound
                    // description refreshes only when the binding reads it again.
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

       public string CreatedBy
        {
            get
            {
                // CreatedBy and UserRole are ordinary writable fields here; the setters accept any
                // string, including null.
                return Entity?.CreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

       public string UserRole
        {
            get
            {
                return Entity?.UserRole;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }

       public string Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: Status "A1" replaced by "A1" writes nothing and leaves the dirty
                    // state alone, while "A1" to "a1" is a change because Object.Equals compares
                    // strings case-sensitively.
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    // As with JournalType, StatusDesc gets no notification when Status changes.
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        
       /// <summary>
       /// VoucherNo and InvoiceVoucherNo are separate entity fields; setting one leaves the other
       /// untouched and unnotified.
       /// </summary>
       public string VoucherNo
        {
            get
            {
                return Entity?.VoucherNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VoucherNo, value))
                    {
                        Entity.VoucherNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNo);
                }
            }
        }

       public string InvoiceNo
        {
            get
            {
                return Entity?.InvoiceNo;
            }
            set
            {
                if (Entity != null)
                {
                    // Clearing from null to "" counts as a change and marks dirty, since
                    // Object.Equals treats null and "" as different.
                    if (!Object.Equals(Entity.InvoiceNo, value))
                    {
                        Entity.InvoiceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNo);
                }
            }
        }

       public string InvoiceVoucherNo
        {
            get
            {
                return Entity?.InvoiceVoucherNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceVoucherNo, value))
                    {
                        Entity.InvoiceVoucherNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceVoucherNo);
                }
            }
        }

       public string JournalAction
        {
            get
            {
                return Entity?.JournalAction;
            }
            set
            {
                if (Entity != null)
                {
                    // No check ties JournalAction to JournalType or Status; any string is accepted
                    // and written on change.
                    if (!Object.Equals(Entity.JournalAction, value))
                    {
                        Entity.JournalAction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalAction);
                }
            }
        }
        #region [ Constructor ]

        /// <summary>
        /// An existing entity passes false as the third base argument; the context-only chain
        /// builds a new entity and passes true. No validation rules are registered in this class.
        /// </summary>
        public SuspenseJournalResponseViewModel(EvraTo.Framework.Common.Model.Finance.SuspenseJournalResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
            { }

        /// <summary>
        /// isStartMarkingDirty reaches the base unchanged; the two-argument overload fixes it at
        /// true.
        /// </summary>
        public SuspenseJournalResponseViewModel(EvraTo.Framework.Common.Model.Finance.SuspenseJournalResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates with true, matching the default of the entity overloads.
        /// </summary>
        public SuspenseJournalResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
            {  }

        /// <summary>
        /// Each instance gets its own new empty response, so rows built this way share no entity.
        /// </summary>
        public SuspenseJournalResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Finance.SuspenseJournalResponse(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// No entity or context goes to the base. If Entity stays unset, getters return null and
        /// setters drop their values.
        /// </summary>
        public SuspenseJournalResponseViewModel()
            : base()
        { }

        #endregion
    }
}
