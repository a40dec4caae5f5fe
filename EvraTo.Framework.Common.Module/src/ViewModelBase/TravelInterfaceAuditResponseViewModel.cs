/*
 * Wraps a TravelInterfaceAuditResponse for binding through eleven properties that read and write
 * the inherited Entity. A setter stores a value and calls AddConditionalIsDirty only when
 * object.Equals reports a change, then raises a change notification. The only constructor always
 * builds its own new TravelInterfaceAuditResponse instead of taking one from the caller. It then
 * runs OnInitialised, which copies the day part of UpdateDate into the private _updateDateFilter
 * field. Because that copy is taken once at construction, later changes to UpdateDate do not alter
 * _updateDateFilter.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TravelInterfaceAuditResponseViewModel : BaseEntityWrapper<TravelInterfaceAuditResponse>
    {
        /// <summary>
        /// Holds only the calendar day of UpdateDate as seen at construction, and stays null when
        /// UpdateDate had no value then; only OnInitialised writes it.
        /// </summary>
        private DateTime? _updateDateFilter = null;
        /// <summary>
        /// Like every property here, the setter does nothing when there is no entity, and with an
        /// entity it notifies even when the value is unchanged.
        /// </summary>
        public string ID
        {
            get { return Entity == null ? null : Entity.ID; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ID, value))
                    {
                        Entity.ID = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ID);
                }
            }
        }

        public string CoyId
        {
            get { return Entity == null ? null : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string CmpId
        {
            get { return Entity == null ? null : Entity.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public string CmpName
        {
            get { return Entity == null ? null : Entity.CmpName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        public string Voucher
        {
            get { return Entity == null ? null : Entity.Voucher; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Voucher);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity == null ? null : Entity.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs only in DateTimeKind is
        /// not written and does not mark the wrapper dirty. Setting this after construction leaves
        /// _updateDateFilter as it was.
        /// </summary>
        public DateTime? UpdateDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.UpdateDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdateDate, value))
                    {
                        Entity.UpdateDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdateDate);
                }
            }
        }

        /// <summary>
        /// Stored exactly as assigned, time included; unlike UpdateDate, nothing else in this
        /// wrapper reads it.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public string InvoiceNo
        {
            get { return Entity == null ? null : Entity.InvoiceNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceNo, value))
                    {
                        Entity.InvoiceNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNo);
                }
            }
        }

        public string UpdateType
        {
            get { return Entity == null ? null : Entity.UpdateType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdateType, value))
                    {
                        Entity.UpdateType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdateType);
                }
            }
        }

        public string Reason
        {
            get { return Entity == null ? null : Entity.Reason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        #region Constructor and Methods
        /// <summary>
        /// Passes a newly created entity to the base, with fixed true flags on either side of
        /// isStartMarkingDirty; the meaning of those flags is set in BaseEntityWrapper.
        /// OnInitialised must run after the base constructor, because it reads UpdateDate through
        /// Entity.
        /// </summary>
        public TravelInterfaceAuditResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new TravelInterfaceAuditResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Keeps only the date part, so an UpdateDate at 15:45 gives midnight of the same day. When
        /// UpdateDate is null, including when no Entity is available, the field keeps its null
        /// initial value.
        /// </summary>
        private void OnInitialised()
        {
            if (UpdateDate.HasValue)
            {
                _updateDateFilter = UpdateDate.Value.Date;
            }
        }
        #endregion
    }
}
