/*
 * Wraps a RescheduleWODetailForApproval entity as bindable properties, so a view can read and edit
 * a reschedule request for a work order. Each property reads from and writes to the wrapped
 * Entity. A setter only writes to the Entity and marks it dirty when the new value differs, but it
 * raises a change notification on every assignment. When no Entity is set, getters return null and
 * setters do nothing. OnInitialised sets the review caption for jobs that are pending approval.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Linq.Expressions;
    using System.Windows;
    using Telerik.Windows.Controls;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.DataServices.Shared.ViewModel;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    public partial class RescheduleWODetailForApprovalViewModel : BaseEntityWrapper<RescheduleWODetailForApproval>
    {
        private string _reviewType;

        /// <summary>
        /// While Entity is null, reads give null and assignments are dropped without raising
        /// PropertyChanged.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return Entity?.DueDate;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so null to null counts as
                    // unchanged and does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings are notified on every
                    // assignment while an Entity exists.
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public DateTime? NewDueDate
        {
            get
            {
                return Entity?.NewDueDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewDueDate, value))
                    {
                        Entity.NewDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }
        /// <summary>
        /// Same pattern as DueDate, so assigning the current count leaves the dirty state
        /// untouched.
        /// </summary>
        public int? RescheduleCount
        {
            get
            {
                return Entity?.RescheduleCount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }
        public decimal? RescheduleRequestSortIndex
        {
            get
            {
                return Entity?.RescheduleRequestSortIndex;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleRequestSortIndex, value))
                    {
                        Entity.RescheduleRequestSortIndex = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduleRequestSortIndex);
                }
            }
        }
        /// <summary>
        /// Same pattern as the other properties. Assigning null to an Entity that holds a value
        /// counts as a change and marks it dirty.
        /// </summary>
        public int? FrequencyValue
        {
            get
            {
                return Entity?.FrequencyValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyValue, value))
                    {
                        Entity.FrequencyValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FrequencyValue);
                }
            }
        }

        /// <summary>
        /// Sets ReviewType only when the job is pending approval. Any other status leaves
        /// ReviewType as it was.
        /// </summary>
        private void OnInitialised()
        {
            // JobStatusId is compared with the key value that EnumsHelper gives for
            // JobStatus.PendingApproval, not with the enum member itself.
            if (JobStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingApproval))
            {
                ReviewType = "Approve Reschedule Work Order";
            }
        }
    }
}
