/*
 * Binds the current due date and completion date of an inspection finding's defect detail to the
 * wrapped entity, marking it dirty only when a stored date actually changes.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public partial class InspectionFindingsDefectDetailViewModel : BaseEntityWrapper<InspectionFindingsDefectDetail>
    {
        public DateTime? CurrentDueDate
        {
            get { return Entity == null ? new DateTime?() : Entity.CurrentDueDate; }
            set
            {
                if (Entity != null)
                {
                    // A null entity makes both the get and the set inert: reads give null, and
                    // writes are discarded without a notification.
                    if (!Equals(Entity.CurrentDueDate, value))
                    {
                        Entity.CurrentDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentDueDate);
                }
            }
        }
        public DateTime? Datecompleted
        {
            get { return Entity == null ? new DateTime?() : Entity.Datecompleted; }
            set
            {
                if (Entity != null)
                {
                    // Setting the same completion date twice raises the notification twice but
                    // marks the wrapper dirty only once.
                    if (!Equals(Entity.Datecompleted, value))
                    {
                        Entity.Datecompleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Datecompleted);
                }
            }
        }
    }
}
