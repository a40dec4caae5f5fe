/*
 * Exposes three string fields of a wrapped AcccompanyAuxSearchRequest as bindable properties.
 * Getters return null when no entity is wrapped. Setters write through to the entity and flag the
 * wrapper dirty only when the value actually changes.
 */
#region Namespace
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Public Class
    public class AcccompanyAuxSearchRequestViewModel : BaseEntityWrapper<AcccompanyAuxSearchRequest>
    {
        #region Property

        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                // Without an entity, the assigned value is dropped and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals tolerates nulls, so assigning null over null counts as no
                    // change and leaves the dirty state untouched.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality check, so even an unchanged assignment
                    // notifies listeners.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        // As with CoyId, an unchanged value skips the dirty flag but still
                        // notifies.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string AccountDescription
        {
            get { return Entity != null ? Entity.AccountDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        // A change from null to an empty string is not equal under object.Equals,
                        // so it marks the wrapper dirty.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }


        #endregion
    }
    #endregion
}
