/*
 * Exposes the local and UTC log times of an audit log entry for binding; each reads through to the
 * entity and writes back with a dirty mark only on change.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAuditLogDetailViewModel : BaseEntityWrapper<VesselAuditLogDetail>
    {
        public DateTime LogDateLocal
        {
            // With no entity the value is DateTime's default, midnight of year one, not an empty
            // value.
            get { return this.Entity == null ? new DateTime() : this.Entity.LogDateLocal; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in Kind
                    // counts as unchanged and is not written.
                    if (!object.Equals(this.Entity.LogDateLocal, value))
                    {
                        this.Entity.LogDateLocal = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LogDateLocal);
                }
            }
        }

        public DateTime LogDateUTC
        {
            get { return this.Entity == null ? new DateTime() : this.Entity.LogDateUTC; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LogDateUTC, value))
                    {
                        this.Entity.LogDateUTC = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LogDateUTC);
                }
            }
        }
    }
}
