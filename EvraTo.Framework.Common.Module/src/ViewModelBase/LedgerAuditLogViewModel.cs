/*
 * Wraps a LedgerAuditLog entity with two bindable timestamps that read and write Entity directly.
 * They follow the same pattern as the other wrappers in this folder: ignore the value without an
 * Entity, mark dirty on change, and always notify.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LedgerAuditLogViewModel : BaseEntityWrapper<LedgerAuditLog>
    {
        #region Properties
        public DateTime UpdatedOn
        {
            // DateTime is a struct, so with no Entity the getter falls back to new DateTime(),
            // which equals DateTime.MinValue, not null.
            get { return (this.Entity != null) ? this.Entity.UpdatedOn : new DateTime(); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public DateTime UpdatedOnUTC
        {
            get { return (this.Entity != null) ? this.Entity.UpdatedOnUTC : new DateTime(); }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality ignores Kind, so storing a Utc value over a Local one with
                    // the same ticks is treated as unchanged and not written.
                    if (!object.Equals(this.Entity.UpdatedOnUTC, value))
                    {
                        this.Entity.UpdatedOnUTC = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOnUTC);
                }
            }
        }
        #endregion
    }
}
