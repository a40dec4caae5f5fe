/*
 * Wraps a pending defect work order detail, exposing its completion, due and rescheduled dates and
 * its reschedule count as bindable properties that write through to the entity and report changes.
 * A read-only label picks the component name or, failing that, the hierarchy name.
 */
using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PendingDefectWorkOrderDetailViewModel : BaseEntityWrapper<PendingDefectWorkOrderDetail>
    {
        public DateTime? CompletedDate
        {
            get => Entity?.CompletedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompletedDate, value))
                    {
                        Entity.CompletedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletedDate);
                }
            }
        }

        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? RescheduledDate
        {
            get => Entity?.RescheduledDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduledDate, value))
                    {
                        Entity.RescheduledDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduledDate);
                }
            }
        }

        /// <summary>
        /// Setting RescheduledDate does not touch RescheduleCount; the two are assigned
        /// independently.
        /// </summary>
        public int? RescheduleCount
        {
            get => Entity?.RescheduleCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        public string HierarchyComponent
        {
            // Whitespace counts as missing: a ComponentName of "  " falls back to HierarchyName,
            // which is returned as is even if blank. Nothing in this file raises a change
            // notification for HierarchyComponent.
            get => string.IsNullOrWhiteSpace(ComponentName) ? HierarchyName : ComponentName;
        }
    }
}
