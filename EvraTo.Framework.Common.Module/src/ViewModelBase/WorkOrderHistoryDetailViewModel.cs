/*
 * Exposes a planned-maintenance work order history record to bindable UI code by wrapping a
 * WorkOrderHistoryDetail entity held by the base wrapper. Each property reads straight from the
 * wrapped entity and writes back to it, so the entity stays the only store of values. Setters do
 * nothing when no entity is present. Otherwise they write and call AddConditionalIsDirty only when
 * the new value differs, then raise a change notification named by a lambda expression.
 */
#region

using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WorkOrderHistoryDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<WorkOrderHistoryDetail>
    {
        public WorkOrderHistoryDetailViewModel()
        {
        }

        /// <summary>
        /// Hands the entity and navigation context to the base wrapper, which supplies the Entity
        /// these properties read and write.
        /// </summary>
        public WorkOrderHistoryDetailViewModel(WorkOrderHistoryDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Public Methods and Operators

        /// <summary>
        /// Change detection uses the static object.Equals, so it relies on whatever equality
        /// ReportWorkOrder defines, falling back to reference identity if it defines none.
        /// </summary>
        public ReportWorkOrder WorkOrderDetail
        {
            get
            {
                return Entity?.WorkOrderDetail;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderDetail, value))
                    {
                        Entity.WorkOrderDetail = value;
                        AddConditionalIsDirty();
                    }

                    // The notification fires even when the value was unchanged, so bindings
                    // refresh on every assignment. When Entity is null the assignment is dropped
                    // with no write and no notification.
                    RaisePropertyChanged(() => WorkOrderDetail);
                }
            }
        }

        public DateTime? RejectedOn
        {
            get
            {
                return Entity?.RejectedOn;
            }

            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed nullable DateTime, so values are compared, not boxes:
                    // two equal timestamps, or null with null, count as unchanged and leave the
                    // dirty call out.
                    if (!Equals(Entity.RejectedOn, value))
                    {
                        Entity.RejectedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RejectedOn);
                }
            }
        }

        public string RejectReportWorkDoneReason
        {
            get
            {
                return Entity?.RejectReportWorkDoneReason;
            }

            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so replacing "late" with
                    // "Late" counts as a change and triggers the dirty call.
                    if (!Equals(Entity.RejectReportWorkDoneReason, value))
                    {
                        Entity.RejectReportWorkDoneReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RejectReportWorkDoneReason);
                }
            }
        }

        public string RejectedByUser
        {
            get
            {
                return Entity?.RejectedByUser;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RejectedByUser, value))
                    {
                        Entity.RejectedByUser = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RejectedByUser);
                }
            }
        }

        public string RejectedByUserRole
        {
            get
            {
                return Entity?.RejectedByUserRole;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RejectedByUserRole, value))
                    {
                        Entity.RejectedByUserRole = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RejectedByUserRole);
                }
            }
        }

        public bool IsAcknowledged
        {
            get
            {
                // Falls back to false when no entity is wrapped, so this binding never sees null,
                // unlike the nullable and string properties.
                return Entity != null ? Entity.IsAcknowledged : false;
            }

            set
            {
                if (Entity != null)
                {
                    // The booleans are boxed and compared by value, so setting true over true
                    // skips the dirty call but still raises the notification.
                    if (!Equals(Entity.IsAcknowledged, value))
                    {
                        Entity.IsAcknowledged = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAcknowledged);
                }
            }
        }

        public DateTime? AcknowledgedOn
        {
            get
            {
                return Entity?.AcknowledgedOn;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgedOn, value))
                    {
                        Entity.AcknowledgedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgedOn);
                }
            }
        }

        public string AcknowledgedByUser
        {
            get
            {
                return Entity?.AcknowledgedByUser;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgedByUser, value))
                    {
                        Entity.AcknowledgedByUser = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgedByUser);
                }
            }
        }

        #endregion
    }
}
