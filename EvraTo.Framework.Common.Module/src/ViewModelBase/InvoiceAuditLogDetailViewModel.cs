/*
 * Wraps an InvoiceAuditLogDetail audit entry as bindable properties that read and write the entity
 * directly, marking it dirty only on a real change. Every constructor ends in OnInitialised, the
 * designer one through chaining. OnInitialised runs after the base class has stored the entity and
 * turns LogDateUTC and LogDate into the UTCDate and LocalDate strings using ApplicationDateFormat.
 * Those strings live in their own fields, so they are a snapshot taken at construction and are not
 * refreshed when the dates change later.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Resource.Helpers.Constants;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InvoiceAuditLogDetailViewModel : BaseEntityWrapper<InvoiceAuditLogDetail>
    {
        /// <summary>
        /// For the designer's sample rows: a new entry in the design context.
        /// </summary>
        public InvoiceAuditLogDetailViewModel()
            : this(new InvoiceAuditLogDetail(), Services.Default.NavigationContext.DesignContext(), false)
        {
        }

        /// <summary>
        /// Text of LogDateUTC's day, filled once by OnInitialised; stays null when that date is
        /// null.
        /// </summary>
        private string _utcDate;

        /// <summary>
        /// Same for LogDate, backing LocalDate.
        /// </summary>
        private string _localDate;

        /// <summary>
        /// Pass-through to the entity like the other entity-backed properties. With no entity, a
        /// read gives null and a set is ignored. An unchanged value skips the dirty mark, and the
        /// notification fires on every set while an entity is present.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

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
                    if (!Object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }

        public string Action
        {
            get
            {
                return Entity != null ? Entity.Action : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Action);
                }
            }
        }

        public string Event
        {
            get
            {
                return Entity != null ? Entity.Event : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Event);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity != null ? Entity.UpdatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public string UpdatorRole
        {
            get
            {
                return Entity != null ? Entity.UpdatorRole : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatorRole, value))
                    {
                        Entity.UpdatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatorRole);
                }
            }
        }

        /// <summary>
        /// The null-conditional read yields null both when no entity is wrapped and when the entity
        /// has no date.
        /// </summary>
        public DateTime? LogDate
        {
            get
            {
                return Entity?.LogDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogDate, value))
                    {
                        // Changing the date here leaves LocalDate as it was; only the constructors
                        // fill that string.
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDate);
                }
            }
        }

        public DateTime? LogDateUTC
        {
            get
            {
                return Entity?.LogDateUTC;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogDateUTC, value))
                    {
                        // Likewise UTCDate is not updated by this set.
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        public string UpdatedByUserId
        {
            get
            {
                return Entity != null ? Entity.UpdatedByUserId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedByUserId, value))
                    {
                        Entity.UpdatedByUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedByUserId);
                }
            }
        }

        /// <summary>
        /// Omitting context passes null to the base; dirty marking always starts for this overload.
        /// </summary>
        public InvoiceAuditLogDetailViewModel(InvoiceAuditLogDetail entity, INavigationContext context = null)
            : base(entity, context, false, true, true)
        {
            // Runs after the base constructor, so Entity is already set when the dates are read.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a fresh InvoiceAuditLogDetail and passes true as the base's third argument, unlike
        /// the constructors that take an existing entity.
        /// </summary>
        public InvoiceAuditLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InvoiceAuditLogDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Each date is formatted on its own, so one string can be filled while the other stays
        /// null.
        /// </summary>
        private void OnInitialised()
        {
            // Date drops the time of day, so a log time of 14:35 formats as midnight if
            // ApplicationDateFormat includes a time part; LogDateUTC is formatted as stored, with
            // no time-zone conversion.
            if (LogDateUTC.HasValue)
                UTCDate = LogDateUTC.Value.Date.ToString(ApplicationDateFormat);
            if (LogDate.HasValue)
                LocalDate = LogDate.Value.Date.ToString(ApplicationDateFormat);
        }

        /// <summary>
        /// Held only in the view model: setting it neither writes to the entity nor marks anything
        /// dirty, and it notifies on every set, even with the same text.
        /// </summary>
        public string LocalDate
        {
            get { return _localDate; }
            set
            {
                _localDate = value;
                RaisePropertyChanged(() => LocalDate);
            }
        }
        /// <summary>
        /// The designer constructor arrives here with isStartMarkingDirty false.
        /// </summary>
        public InvoiceAuditLogDetailViewModel(InvoiceAuditLogDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same storage rules as LocalDate, for the UTC date string.
        /// </summary>
        public string UTCDate
        {
            get { return _utcDate; }
            set
            {
                _utcDate = value;
                RaisePropertyChanged(() => UTCDate);
            }
        }
    }
}
