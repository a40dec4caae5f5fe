/*
 * Exposes the audit log entry's local and UTC dates as bindable properties over the wrapped
 * entity.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.JSALibrary;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.JSALibrary
{
    public partial class JsaLibraryMaintainerAuditLogResponseViewModel: EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<JsaLibraryMaintainerAuditLogResponse>
    {
        #region Base Property Overrides

        /// <summary>
        /// Without an entity, the getter gives null and the setter does nothing. The changing hook
        /// gets the value by reference and may alter it before the comparison. Only a real change
        /// writes the entity, marks the wrapper dirty and calls the changed hook, but the property
        /// notification is raised either way.
        /// </summary>
        public DateTime? LogDateLocal
        {
            get { return this.Entity == null ? null : this.Entity.LogDateLocal; }
            set
            {
                if (this.Entity != null)
                {
                    OnLogDateLocalChanging(ref value);
                    if (!Object.Equals(this.Entity.LogDateLocal, value))
                    {
                        this.Entity.LogDateLocal = value;
                        this.AddConditionalIsDirty();
                        OnLogDateLocalChanged();
                    }
                    this.RaisePropertyChanged(() => this.LogDateLocal);
                }
            }
        }

        /// <summary>
        /// Follows the same steps as LogDateLocal, applied to the UTC time.
        /// </summary>
        public DateTime? LogDateUTC
        {
            get { return this.Entity == null ? null : this.Entity.LogDateUTC; }
            set
            {
                if (this.Entity != null)
                {
                    OnLogDateUTCChanging(ref value);
                    if (!Object.Equals(this.Entity.LogDateUTC, value))
                    {
                        this.Entity.LogDateUTC = value;
                        this.AddConditionalIsDirty();
                        OnLogDateUTCChanged();
                    }
                    this.RaisePropertyChanged(() => this.LogDateUTC);
                }
            }
        }
        #endregion
    }
}
