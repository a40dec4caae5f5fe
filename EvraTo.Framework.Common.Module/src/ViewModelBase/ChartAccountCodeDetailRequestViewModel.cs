/*
 * Wraps a ChartAccountCodeDetailRequest so its ChartHeaderId, ChdPosting and AccountingCompanyId
 * can be bound and edited. Each getter returns null when no entity is wrapped; each setter writes
 * only a changed value, calls AddConditionalIsDirty, then raises that property's change
 * notification, and does nothing while Entity is null.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ChartAccountCodeDetailRequestViewModel : BaseEntityWrapper<ChartAccountCodeDetailRequest>
    {
        /// <summary>
        /// Updates the ChartHeaderId field value in Entity
        /// </summary>
        public string ChartHeaderId
        {
            get
            {
                return Entity == null ? null : Entity.ChartHeaderId;
            }
            set
            {
                // With no entity attached, an assignment is neither stored nor announced, so
                // values set before the entity exists are lost.
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        /// <summary>
        /// Updates the ChdPosting field value in Entity
        /// </summary>
        public string ChdPosting
        {
            get
            {
                return Entity == null ? null : Entity.ChdPosting;
            }
            set
            {
                if (Entity != null)
                {
                    // ChdPosting and ChartHeaderId are stored independently; changing the header
                    // does not reset the posting value.
                    if (!Equals(Entity.ChdPosting, value))
                    {
                        Entity.ChdPosting = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChdPosting);
                }
            }
        }

        /// <summary>
        /// Updates the AccountingCompanyId field value in Entity
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity == null ? null : Entity.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        // Only AccountingCompanyId is notified here; the other two properties keep
                        // their values and raise nothing.
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
    }
}
