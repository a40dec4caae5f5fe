/*
 * Wraps a voyage navigation parameter record, exposing its start and end dates as bindable
 * properties that write through to the wrapped entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageNavigationParameterResponseViewModel : BaseEntityWrapper<VoyageNavigationParameterResponse>
    {
        #region Grid Properties

        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                // A null Entity makes the write a no-op with no notification. Otherwise only an
                // actual change marks the wrapper dirty, while PropertyChanged is raised on every
                // write.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            // Reads null when no entity is wrapped.
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        #endregion Grid Properties
    }
}
