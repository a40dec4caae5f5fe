/*
 * Wraps a task breakdown hierarchy entry, the task's id, sequence text, name, parent id and
 * numeric order, so a view can bind to it. Each setter does nothing without an entity, writes the
 * value and marks the wrapper dirty only when the value changes, and always raises the change
 * notification.
 */
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeTaskBreakDownHierarchyResponseViewModel : BaseEntityWrapper<OfficeTaskBreakDownHierarchyResponse>
    {
        #region Properties

        public string MtdId
        {
            get => Entity?.MtdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MtdId);
                }
            }
        }

        public string SequenceNumber
        {
            get => Entity?.SequenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public string TaskName
        {
            get => Entity?.TaskName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskName, value))
                    {
                        Entity.TaskName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TaskName);
                }
            }
        }

        /// <summary>
        /// Links an entry to its parent task's MtdId and can be null or empty.
        /// </summary>
        public string MtdIdParent
        {
            get => Entity?.MtdIdParent;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtdIdParent, value))
                    {
                        Entity.MtdIdParent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MtdIdParent);
                }
            }
        }

        /// <summary>
        /// Nullable ordering value; Equals on the boxed decimals treats two nulls as equal, so
        /// setting null again does not mark the wrapper dirty.
        /// </summary>
        public decimal? OrderSequence
        {
            get => Entity?.OrderSequence;
            set
            {
                if (Entity != null)
                {
                    // The change check compares boxed values, so 1.0 and 1.00 count as equal and
                    // do not mark the wrapper dirty.
                    if (!Equals(Entity.OrderSequence, value))
                    {
                        Entity.OrderSequence = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderSequence);
                }
            }
        }

        #endregion


    }
}
