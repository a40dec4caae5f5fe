/*
 * Presents one response record as bindable properties over the wrapped entity: id, update date and
 * type, invoice number and date, and posting and customer/supplier entity and account codes. The
 * only constructor builds a new MtsInterfaceAuditResponse and hands it to the base wrapper with
 * the navigation context and the isStartMarkingDirty flag. It then calls OnInitialised, which
 * reads UpdateDate back through its property to seed a private date-only value. Setters share one
 * pattern: no entity means no write and no notification, and a differing value is stored and
 * flagged through AddConditionalIsDirty. A change notification then follows.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MtsInterfaceAuditResponseViewModel : BaseEntityWrapper<MtsInterfaceAuditResponse>
	{
        /// <summary>
        /// Holds UpdateDate cut to midnight and is set only during construction. It stays null when
        /// UpdateDate is null at that moment, and it is not refreshed when UpdateDate is set later.
        /// </summary>
        private System.DateTime? _updateDateFilter;

        public string ID
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.ID;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                // ID is compared as a string, ordinal and case sensitive, so a change in letter
                // case alone counts as an edit.
                if (!object.Equals(this.Entity.ID, value))
                {
                    this.Entity.ID = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.ID);
            }
        }
        public System.DateTime? UpdateDate
        {
            get
            {
                return this.Entity == null ? default(System.DateTime?) : this.Entity.UpdateDate;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                // Nullable DateTime equality compares ticks, so a value that differs from the
                // stored one only in its time of day still replaces it and marks dirty.
                if (!object.Equals(this.Entity.UpdateDate, value))
                {
                    this.Entity.UpdateDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.UpdateDate);
            }
        }
        public string InvoiceNo
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.InvoiceNo;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.InvoiceNo, value))
                {
                    this.Entity.InvoiceNo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.InvoiceNo);
            }
        }
        public string UpdateType
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.UpdateType;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.UpdateType, value))
                {
                    this.Entity.UpdateType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.UpdateType);
            }
        }
        public System.DateTime? InvoiceDate
        {
            get
            {
                return this.Entity == null ? default(System.DateTime?) : this.Entity.InvoiceDate;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.InvoiceDate, value))
                {
                    this.Entity.InvoiceDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.InvoiceDate);
            }
        }
        public string PostingEntity
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PostingEntity;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.PostingEntity, value))
                {
                    this.Entity.PostingEntity = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.PostingEntity);
            }
        }
        public string PostingAccount
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PostingAccount;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.PostingAccount, value))
                {
                    this.Entity.PostingAccount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.PostingAccount);
            }
        }
        public string CusSuppEntity
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.CusSuppEntity;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.CusSuppEntity, value))
                {
                    this.Entity.CusSuppEntity = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CusSuppEntity);
            }
        }
        public string CusSuppAccount
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.CusSuppAccount;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.CusSuppAccount, value))
                {
                    this.Entity.CusSuppAccount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CusSuppAccount);
            }
        }

        /// <summary>
        /// The entity is created here rather than passed in, so each instance starts with its own
        /// new record. isStartMarkingDirty is forwarded unchanged, while the other two flags are
        /// fixed at true.
        /// </summary>
        public MtsInterfaceAuditResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MtsInterfaceAuditResponse(), context, true, isStartMarkingDirty, true)
        {
            // This must run after the base constructor, which C# guarantees here, because
            // OnInitialised reads UpdateDate through Entity.
            OnInitialised();
        }

        private void OnInitialised()
        {
            // With no entity attached the getter also yields null, so this guard covers both a
            // missing entity and a missing date.
            if (this.UpdateDate != null)
            {
                // Date keeps the day and drops the time, so an update at 14:30 is stored as 00:00
                // of the same day.
                this._updateDateFilter = this.UpdateDate.Value.Date;
            }
        }
    }
}
