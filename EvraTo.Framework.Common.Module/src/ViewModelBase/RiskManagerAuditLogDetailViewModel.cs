/*
 * Presents an audit log entry's local and UTC log dates as the first two searchable table columns,
 * both formatted dd-MMM-yyyy, with setters that write through to the entity and call
 * AddConditionalIsDirty on a change.
 */
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RiskManagerAuditLogDetailViewModel : BaseEntityWrapper<RiskManagerAuditLogDetail>
    {
        #region Public Properties

        [TableColumnDisplay(ColumnOrder = 1, IsDateTime = true, InitialWidth = 100, AddSearchFilter = true, DisplayFormat = "dd-MMM-yyyy")]
        public DateTime LogDateLocal
        {
            get
            {
                // LogDateLocal is not nullable, so a missing entity reads as DateTime.MinValue.
                return this.Entity?.LogDateLocal ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!this.Entity.LogDateLocal.Equals(value))
                    {
                        this.Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        [TableColumnDisplay(ColumnOrder = 2, IsDateTime = true, InitialWidth = 100, AddSearchFilter = true, DisplayFormat = "dd-MMM-yyyy")]
        public DateTime? LogDateUTC
        {
            get
            {
                // Yields null both with no entity and with an unset UTC date, unlike the local
                // date, which falls back to DateTime.MinValue.
                return this.Entity?.LogDateUTC ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // Equal nullable dates, including null against null, skip
                    // AddConditionalIsDirty but still raise notification.
                    if (!this.Entity.LogDateUTC.Equals(value))
                    {
                        this.Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        #endregion
    }
}
