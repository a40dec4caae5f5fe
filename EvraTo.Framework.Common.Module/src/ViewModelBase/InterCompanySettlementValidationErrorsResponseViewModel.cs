/*
 * Exposes the request id, company fields and error text of an
 * InterCompanySettlementValidationErrorsResponse as bindable properties. Each setter compares with
 * Object.Equals, writes the entity and calls AddConditionalIsDirty only on a difference. It then
 * raises PropertyChanged for its own name.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one InterCompanySettlementValidationErrorsResponse row. All properties are plain
    /// write-through values, with null-entity reads returning null.
    /// </summary>
    public class InterCompanySettlementValidationErrorsResponseViewModel : BaseEntityWrapper<InterCompanySettlementValidationErrorsResponse>
    {
        #region Public Properties	
        public String SettlementRequestId
        {
            get
            {
                // With no entity this returns null, the same as an entity with no request id.
                return Entity == null ? default(String) : Entity.SettlementRequestId;
            }
            set
            {
                // With no entity, the assignment is dropped silently and no PropertyChanged is
                // raised.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SettlementRequestId, value))
                    {
                        Entity.SettlementRequestId = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda gives RaisePropertyChanged the property name through an
                    // expression, so a rename keeps the notified name in step.
                    RaisePropertyChanged(() => SettlementRequestId);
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
                    // Example: CoyId holds "A" and "a" is assigned. The strings differ by case, so
                    // "a" is written and AddConditionalIsDirty is called.
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// CompanyId and CoyId are separate fields. Setting one never updates the other.
        /// </summary>
        public String CompanyId
        {
            get
            {
                return Entity == null ? default(String) : Entity.CompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public String CompanyName
        {
            get
            {
                return Entity == null ? default(String) : Entity.CompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    // CompanyName is stored on its own. Changing CompanyId or CoyId does not look
                    // it up or change it.
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public String Errors
        {
            get
            {
                // The stored text is returned unchanged. Nothing here splits it into separate
                // messages.
                return Entity == null ? default(String) : Entity.Errors;
            }
            set
            {
                if (Entity != null)
                {
                    // Errors is held as a single string. A change of letter case or whitespace
                    // alone counts as a change and calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.Errors, value))
                    {
                        Entity.Errors = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Errors);
                }
            }
        }

        #endregion
    }
}
