/*
 * Wraps a template summary so that its id and exclude-to date can be edited with dirty tracking
 * and change notification.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class TemplateSummaryResponseViewModel : BaseEntityWrapper<TemplateSummaryResponse>
    {
        public Int64 TemplateId
        {
            // Yields 0 while no entity is wrapped, and writes are then ignored.
            get { return Entity != null ? Entity.TemplateId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }

        public DateTime? ExcludeToDate
        {
            get { return Entity?.ExcludeToDate; }
            set
            {
                if (Entity != null)
                {
                    // OnExcludeToDateChanged runs only on an actual change, after the entity is
                    // updated and marked dirty, so it sees the new value. Writing the same date
                    // only raises the notification.
                    if (!Object.Equals(Entity.ExcludeToDate, value))
                    {
                        Entity.ExcludeToDate = value;
                        AddConditionalIsDirty();
                        OnExcludeToDateChanged();
                    }
                    RaisePropertyChanged(() => ExcludeToDate);
                }
            }
        }

    }
}
