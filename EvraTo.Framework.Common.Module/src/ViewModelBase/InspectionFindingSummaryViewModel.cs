/*
 * Binds four optional dates of an inspection finding summary to the wrapped entity for display and
 * editing: issued, due, cleared and inspection date. Every property follows the same pattern.
 * Reads fall back to null when no entity is wrapped, and writes are dropped in that case. A
 * differing value is stored and marks the wrapper dirty, and the change notification is raised for
 * any write that reaches an entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public partial class InspectionFindingSummaryViewModel : BaseEntityWrapper<InspectionFindingSummary>
    {
        public DateTime? DateCleared
        {
            get { return Entity == null ? new DateTime?() : Entity.DateCleared; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals boxes both nullable values, so null compared with null is
                    // equal and clearing an already empty date adds no dirty mark.
                    if (!Equals(Entity.DateCleared, value))
                    {
                        Entity.DateCleared = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateCleared);
                }
            }
        }
        public DateTime? DateIssued
        {
            get { return Entity == null ? new DateTime?() : Entity.DateIssued; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateIssued, value))
                    {
                        Entity.DateIssued = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateIssued);
                }
            }
        }
        public DateTime? DueDate
        {
            get { return Entity == null ? new DateTime?() : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    // No ordering between the issued, due and cleared dates is enforced here; each
                    // is stored as given.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public DateTime? InspectionDate
        {
            get { return Entity == null ? new DateTime?() : Entity.InspectionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionDate, value))
                    {
                        Entity.InspectionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionDate);
                }
            }
        }
    }
}
