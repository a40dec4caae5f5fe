/*
 * Exposes the management start date of a wrapped UnassignedVesselResponse as a bindable property.
 * It reads null without an entity and marks the wrapper dirty only when the date really changes.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UnassignedVesselResponseViewModel : BaseEntityWrapper<UnassignedVesselResponse>
    {
        public DateTime? ManagementStartDate
        {
            get => Entity?.ManagementStartDate;
            set
            {
                if (Entity != null)
                {
                    // Equal dates are skipped, so rebinding the same value does not flag the row
                    // as edited.
                    if (!Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }
    }
}
