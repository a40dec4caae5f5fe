/*
 * Wraps a vessel voyage request DTO and exposes its selected date with dirty tracking and change
 * notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselVoyageRequestViewModel : BaseEntityWrapper<VesselVoyageRequest>
    {
        public DateTime SelectedDate
        {
            // Without an entity the getter yields default(DateTime), and the setter ignores the
            // value and raises no notification.
            get => Entity?.SelectedDate ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Entity.SelectedDate.Equals(value))
                    {
                        Entity.SelectedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SelectedDate);
                }
            }
        }
    }
}
