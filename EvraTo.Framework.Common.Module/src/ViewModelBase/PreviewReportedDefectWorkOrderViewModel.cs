/*
 * Wraps a PreviewReportedDefectWorkOrder entity so that its two nullable dates can be bound and
 * edited. Each setter writes through to the entity and calls AddConditionalIsDirty only when the
 * value actually differs, but it raises a change notice on every assignment.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using Contracts.Custom.DefectManager;
    using EvraTo.Framework.Common.ViewModel;

    public partial class PreviewReportedDefectWorkOrderViewModel : BaseEntityWrapper<PreviewReportedDefectWorkOrder>
    {
        public DateTime? CompletedOn
        {
            get { return Entity?.CompletedOn; }
            set
            {
                // With no wrapped entity the assignment is dropped silently and no change notice
                // is raised, and the getter returns null.
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletedOn, value))
                    {
                        Entity.CompletedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedOn);
                }
            }
        }

        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
    }
}
