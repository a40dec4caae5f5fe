/*
 * Wraps a port event ROB summary request and exposes its latest event date as a bindable nullable
 * property. Writes are ignored without an entity, an unchanged value skips the dirty marking, and
 * the change notification fires for every accepted write.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortEventRobSummaryRequestViewModel : BaseEntityWrapper<PortEventRobSummaryRequest>
    {
        public DateTime? LatestEventDate
        {
            get => Entity?.LatestEventDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatestEventDate, value))
                    {
                        Entity.LatestEventDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatestEventDate);
                }
            }
        }
    }
}
