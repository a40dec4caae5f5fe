/*
 * Wraps a merge requisition request, exposing its destination order and notes as bindable
 * properties that read from and write to the wrapped Entity. A value is stored and
 * AddConditionalIsDirty is called only on a real change, and the notification is raised on every
 * set while an entity is present.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MergeRequisitionRequestViewModel : BaseEntityWrapper<MergeRequisitionRequest>
    {
        public PurchaseOrderIdentifier DestinationOrder
        {
            get { return Entity != null ? Entity.DestinationOrder : null; }
            set
            {
                if (Entity != null)
                {
                    // DestinationOrder is compared with Object.Equals, so whether a separate
                    // PurchaseOrderIdentifier with the same contents counts as a change depends on
                    // that type's Equals.
                    if (!Object.Equals(Entity.DestinationOrder, value))
                    {
                        Entity.DestinationOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DestinationOrder);
                }
            }
        }

        public String OrderNotes
        {
            get { return Entity != null ? Entity.OrderNotes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNotes, value))
                    {
                        Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNotes);
                }
            }
        }
    }
}
