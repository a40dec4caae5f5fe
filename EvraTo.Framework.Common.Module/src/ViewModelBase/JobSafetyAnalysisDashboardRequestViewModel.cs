/*
 * Wraps a job safety analysis dashboard request so its menu Item can be bound. The setter writes
 * through to Entity and calls AddConditionalIsDirty only when object.Equals reports a difference,
 * and it notifies even when nothing changed. With no Entity it does nothing.
 */
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class JobSafetyAnalysisDashboardRequestViewModel : BaseEntityWrapper<JobSafetyAnalysisDashboardRequest>
    {
        public UserMenuItem Item
        {
            get => Entity?.Item;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Item, value))
                    {
                        Entity.Item = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Item);
                }
            }
        }
    }
}
