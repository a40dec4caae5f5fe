/*
 * Exposes a wrapped VesselCertificateFilter's FromDate as a bindable property that writes through
 * to the entity and marks it dirty.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselCertificateFilterViewModel : BaseEntityWrapper<VesselCertificateFilter>
    {
        #region Behaviours

        #endregion
        #region Auto Properties
        public DateTime FromDate
        {
            // Reads fall back to DateTime.MinValue when no entity is wrapped.
            get => Entity?.FromDate ?? DateTime.MinValue;
            set
            {
                // With no entity, the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // Only a real change calls AddConditionalIsDirty; assigning an equal date
                    // still raises the notification below.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        #endregion
    }
}
