/*
 * Binds the optional from-date of a historical inspection report request, reading and writing it
 * straight through to the wrapped entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public partial class HistoricalInspectionReportRequestViewModel : BaseEntityWrapper<HistoricalInspectionReportRequest>
    {
        public DateTime? FromDate
        {
            get { return Entity == null ? new DateTime?() : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty. The notification still fires
                    // when an equal value is assigned, and with no entity the write is ignored
                    // entirely.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
    }
}
