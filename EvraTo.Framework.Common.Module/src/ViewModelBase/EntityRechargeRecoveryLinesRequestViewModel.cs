/*
 * Binds the three identifier fields of a recharge recovery lines request to the wrapped Entity: a
 * supplier company and two recharge company values. Each property reads with a null fallback and
 * writes only to an existing entity, flagging dirtiness on change and raising a notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public class EntityRechargeRecoveryLinesRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.EntityRechargeRecoveryLinesRequest>
   {
        #region Entity properties mapping
        public string SupplierCoy
        {
            get
            {
                return Entity !=null ? Entity.SupplierCoy : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // Object.Equals on strings compares content, so assigning an equal but
                    // separately built string is not a change.
                    if (!Object.Equals(Entity.SupplierCoy, value))
                        {
                        Entity.SupplierCoy = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised after any assignment to an existing entity,
                    // changed or not.
                    RaisePropertyChanged(() => SupplierCoy);
                }
            }

        }

        public string RechargeCompanyId
        {
            get
            {
                return Entity !=null ? Entity.RechargeCompanyId : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // RechargeCompanyId and RechargeCoyId are stored separately; setting one does
                    // not update or check the other.
                    if (!Object.Equals(Entity.RechargeCompanyId, value))
                        {
                        Entity.RechargeCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeCompanyId);
                }
            }

        }

        public string RechargeCoyId
        {
            get
            {
                return Entity !=null ? Entity.RechargeCoyId : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RechargeCoyId, value))
                        {
                        Entity.RechargeCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeCoyId);
                }
            }

        }

        #endregion


   }
}
