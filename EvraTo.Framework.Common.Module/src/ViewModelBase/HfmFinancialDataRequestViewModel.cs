/*
 * Wraps an HfmFinancialDataRequest so a view can bind to its date range, CoyId and AccountCode.
 * Every property forwards to Entity, reads the type default when none is wrapped and drops writes
 * then. A write calls AddConditionalIsDirty only on a real change and raises a notification
 * whenever an entity is attached.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HfmFinancialDataRequestViewModel: BaseEntityWrapper<HfmFinancialDataRequest>
    {
		#region Public Properties	

        /// <summary>
        /// Nothing here keeps FromDate at or before ToDate; each date is stored as given.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.FromDate;
            }
            set
            {
                if (Entity != null)
                {
                    // For nullable dates, null equals null and differs from any value: moving from
                    // null to a date calls AddConditionalIsDirty, while assigning that same date
                    // again only raises the notification.
                    if (!Object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ToDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public String CoyId
        {
            get
            {
                return Entity == null ? default(String) : Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively here, so a change of letter
                    // case alone counts as a change and calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public String AccountCode
        {
            get
            {
                return Entity == null ? default(String) : Entity.AccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }
		#endregion
    }
}
