/*
 * Exposes the nullable start and end dates of a wrapped vessel management entity for data binding.
 * Each setter does nothing while no entity is wrapped. Otherwise it writes the value and marks the
 * wrapper dirty only when the value differs, and it raises a change notification either way.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Finance
{
    public class VesselManagementEntityViewModel : BaseEntityWrapper<VesselManagementDetailsResponse>
    {
        #region Properties

        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the value changed, so listeners hear about every
                    // assignment made while an entity is wrapped.
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }

        #endregion
    }
}
