/*
 * Wraps an invoice group audit log entity. It exposes the local and UTC log timestamps as
 * editable, notifying properties, and derives display strings holding only the date part of each.
 * The setters change the entity and the formatted getters read it back, so the display follows
 * every assignment.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Framework.Common.Model.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class EntityHOBInvoiceGroupAuditLogsDetailViewModel : BaseEntityWrapper<EntityHOBInvoiceGroupAuditLogsDetail>
    {
        #region Public Properties
        public DateTime LogDateLocal
        {
            get { return Entity == null ? default(DateTime) : Entity.LogDateLocal; }
            // Without an entity the assignment is dropped. Otherwise the dirty flag is set only on
            // a real change, and the property-changed event is raised every time.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        public DateTime? LogDateUTC
        {
            get { return Entity == null ? default(DateTime?) : Entity.LogDateUTC; }
            // A null UTC value is stored like any other. Moving between null and a date counts as
            // a change.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        public string FormattedUTCDate
        {
            // It gives the UTC date as a two-digit day, the current culture's abbreviated month
            // and a four-digit year. It is null when there is no entity or no UTC value.
            get
            {
                if (Entity != null && Entity.LogDateUTC.HasValue && Entity.LogDateUTC.HasValue)
                {
                    return Entity.LogDateUTC.Value.ToString("dd MMM yyyy");
                }
                else
                {
                    return default(string);
                }
            }
        }

        public string FormattedLocalDate
        {
            // It uses the same pattern for the local date and returns null only when there is no
            // entity, since this timestamp is non-nullable.
            get
            {
                if (Entity != null && Entity.LogDateLocal != null && Entity.LogDateLocal != null)
                {
                    return Entity.LogDateLocal.ToString("dd MMM yyyy");
                }
                else
                {
                    return default(string);
                }
            }
        }

        #endregion

    }
}
