/*
 * Holds a request record's fields: invoice number, posting and customer/supplier entity and
 * account codes, and a From–To invoice date range. Properties pass through to the wrapped entity
 * in the usual way, returning null without an entity and marking dirty only on real changes. The
 * parameterless constructor registers validation rules for the two dates through
 * AddPropertyValidation, each keyed by the property expression it guards. The rules report a
 * message when either end of the range is missing or when the range runs backwards.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MtsInterfaceAuditRequestViewModel : BaseEntityWrapper<MtsInterfaceAuditRequest>
	{
        /// <summary>
        /// The rules are registered once per instance. Because the lambdas read through the
        /// properties rather than a captured value, they evaluate whatever entity is attached when
        /// they run.
        /// </summary>
        public MtsInterfaceAuditRequestViewModel()
        {
            AddValidationRules();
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

                // As in the other setters, the notification is raised after the equality check,
                // even when the invoice number was unchanged.
                RaisePropertyChanged(() => this.InvoiceNo);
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
        public System.DateTime? InvFromDate
        {
            get
            {
                return this.Entity == null ? default(System.DateTime?) : this.Entity.InvFromDate;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                // Changing the From date can make the To rule fail or pass, since that rule reads
                // InvFromDate, even though only the From rule is keyed to this property.
                if (!object.Equals(this.Entity.InvFromDate, value))
                {
                    this.Entity.InvFromDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.InvFromDate);
            }
        }
        public System.DateTime? InvToDate
        {
            get
            {
                return this.Entity == null ? default(System.DateTime?) : this.Entity.InvToDate;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.InvToDate, value))
                {
                    this.Entity.InvToDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.InvToDate);
            }
        }

        /// <summary>
        /// Registers one rule per date. Each rule returns an empty string when valid and a message
        /// otherwise. The constructor calls this method.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => this.InvFromDate, () =>
            {
                // With no entity attached the getter returns null, so this rule also reports the
                // date as missing.
                if (this.InvFromDate == null)
                    return "From date is missing.";

                return string.Empty;
            });

            AddPropertyValidation(() => this.InvToDate, () =>
            {
                // This check must come first, because it guarantees InvToDate has a value before
                // .Value is read in the ordering test below.
                if (this.InvToDate == null)
                    return "To date is missing.";

                // Only the day parts are compared, so a From time of 18:00 and a To time of 09:00
                // on the same day pass. A null From skips the comparison and is left to the From
                // rule's own message.
                if (this.InvFromDate != null && this.InvFromDate.Value.Date > this.InvToDate.Value.Date)
                    return "To date should be greater than or equal to From date";

                return string.Empty;
            });
        }
    }
}
