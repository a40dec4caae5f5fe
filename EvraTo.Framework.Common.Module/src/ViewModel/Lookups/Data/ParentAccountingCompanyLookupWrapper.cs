/*
 * Wraps a parent accounting company response for display and editing, exposing its id, its vessel
 * name and a combined label. Each setter writes through to the wrapped entity and raises a change
 * notice. AddConditionalIsDirty is called only when the value really differs. With no entity, the
 * setters do nothing and the getters return null.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class ParentAccountingCompanyLookupWrapper : BaseEntityWrapper<ParentAccountingCompanyResponse>
    {
        public ParentAccountingCompanyLookupWrapper(ParentAccountingCompanyResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Short form that passes true for isStartMarkingDirty.
        /// </summary>
        public ParentAccountingCompanyLookupWrapper(ParentAccountingCompanyResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public string AccountingCompanyId
        {
            get
            {
                return (Entity?.AccountingCompanyId );

            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles a null on either side and treats two nulls as equal.
                    // Setting null over null therefore does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, as long as an entity exists.
                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }

        }


        public string VesselName
        {
            get
            {
                return Entity?.VesselName ;

            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    // Same rule as AccountingCompanyId: dirty only on a real change, notice on
                    // every set while an entity exists.
                    RaisePropertyChanged(() => this.VesselName);
                }
            }

        }

        public string Display
        {
            get
            {
                // An id of A1 and a vessel name of Sea give "A1 - Sea". A blank id gives an empty
                // string whatever the name is, and an id with a null name gives "A1 - ".
                return Entity != null && !string.IsNullOrWhiteSpace(Entity.AccountingCompanyId) ? Entity.AccountingCompanyId + " - " + Entity.VesselName : "";
            }
        }
    }
}
