/*
 * Wraps a bank statement audit log entity for binding. It exposes the local and UTC log timestamps
 * as editable properties and adds display-only strings for both dates. Each setter writes through
 * to the wrapped entity and raises a change notification. The formatted properties read the entity
 * directly, so they reflect whatever the setters last stored.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class BankStatementAuditLogsDetailsViewModel : BaseEntityWrapper<BankStatementAuditLogsDetails>
    {
        #region Public Properties
        public DateTime LogDateLocal
        {
            get { return Entity == null ? default(DateTime) : Entity.LogDateLocal; }
            // When there is no entity, the assignment is dropped silently and no notification is
            // raised. AddConditionalIsDirty runs only when the value really differs under
            // object.Equals, but the property-changed event fires on every assignment, including
            // an unchanged one.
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
            // The setter follows the same rules as the local date setter, except that null is a
            // valid value here and is compared by object.Equals like any other.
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
            // The result is the UTC date only, as a two-digit day, the current culture's
            // abbreviated month name and a four-digit year. It returns null when there is no
            // entity or the UTC date is unset.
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
            // The local date uses the same day, abbreviated month and year pattern. It yields null
            // only when there is no entity, because LogDateLocal is non-nullable.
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
