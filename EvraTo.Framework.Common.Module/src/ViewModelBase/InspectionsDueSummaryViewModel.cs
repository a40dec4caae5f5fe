/*
 * Binds the optional last occurrence and the required next due date of a due-inspections summary
 * row to the wrapped entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public partial class InspectionsDueSummaryViewModel : BaseEntityWrapper<InspectionsDueSummary>
    {
        public DateTime? LastOccured
        {
            get { return Entity == null ? new DateTime?() : Entity.LastOccured; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastOccured, value))
                    {
                        Entity.LastOccured = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastOccured);
                }
            }
        }
        public DateTime NextDue
        {
            // NextDue is non-nullable, so without an entity it reads as DateTime.MinValue, and it
            // can never be cleared to null.
            get { return Entity == null ? new DateTime() : Entity.NextDue; }
            set
            {
                if (Entity != null)
                {
                    // A changed date marks the wrapper dirty, while an equal one only re-raises
                    // the notification. With no entity the write is ignored.
                    if (!Equals(Entity.NextDue, value))
                    {
                        Entity.NextDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextDue);
                }
            }
        }
    }
}
