/*
 * Exposes three fields of a wrapped accrual order detail request entity as bindable properties.
 * Each getter reads through to Entity and falls back to the type's default when there is no
 * entity. Each setter writes to Entity, calls AddConditionalIsDirty only on an actual change, then
 * raises a change notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public class EntityAccrualOrderDetailRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.EntityAccrualOrderDetailRequest>
   {
        #region Entity properties mapping
        public string AccountingCompanyId
        {
            get
            {
                // With no Entity, AccountingCompanyId reads as null, so bindings see an empty
                // value rather than an exception.
                return Entity !=null ? Entity.AccountingCompanyId : default(string);
            }
           set
           {
                // With no Entity the assignment is dropped entirely: nothing is stored, nothing is
                // flagged and no notification is raised.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                        {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners may get a
                    // notification without a dirty flag.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }

        }

        public System.DateTime? AccrualDate
        {
            get
            {
                return Entity !=null ? Entity.AccrualDate : default(System.DateTime?);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccrualDate, value))
                        {
                        Entity.AccrualDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccrualDate);
                }
            }

        }

        public bool IsReceivedStatus
        {
            get
            {
                return Entity !=null ? Entity.IsReceivedStatus : default(bool);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsReceivedStatus, value))
                        {
                        Entity.IsReceivedStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReceivedStatus);
                }
            }

        }

        #endregion


   }
}
