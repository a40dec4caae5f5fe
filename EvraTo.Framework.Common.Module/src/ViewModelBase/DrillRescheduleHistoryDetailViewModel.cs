/*
 * Wraps one drill reschedule history detail for binding. It exposes the two ids, three due dates,
 * requester and approver names, roles and comments, and a status short code and description. Reads
 * go through to the wrapped Entity and return null when there is none. Writes are dropped without
 * an entity; otherwise they mark the wrapper dirty only on a real change and always raise change
 * notification. GetStatusColor derives a KPI colour from the status description text rather than
 * from the short code.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DrillRescheduleHistoryDetailViewModel : BaseEntityWrapper<DrillRescheduleHistoryDetail>
    {
        /// <summary>
        /// Holds a KPI status colour kept on the wrapper, apart from the entity and therefore
        /// outside dirty tracking.
        /// </summary>
        private KPI _statusColour;

        /// <summary>
        /// Maps the description to a colour: text equal to the pending description gives orange,
        /// text equal to the reject description gives grey.
        /// </summary>
        private KPI GetStatusColor()
        {
            // The blank check short-circuits, so a null or whitespace description skips both
            // comparisons; each comparison is a case-sensitive string match against the
            // description EnumsHelper returns for that enum member.
            if (!string.IsNullOrWhiteSpace(StatusDescription) && Equals(StatusDescription, EnumsHelper.GetDescription(DrillRescheduleStatus.Pending)))
                return KPI.Orange;
            else if (!string.IsNullOrWhiteSpace(StatusDescription) && Equals(StatusDescription, EnumsHelper.GetDescription(DrillRescheduleStatus.Reject)))
                return KPI.Grey;
                        
            // Fallback for every other description, including approved and any text that differs
            // from the enum description only in case or spacing.
            return KPI.None;
        }

        #region Properties

        public string VdrId
        {
            get { return Entity?.VdrId; }
            set
            {
                if (Entity != null)
                {
                    // Equals here resolves to the static object.Equals every class inherits, the
                    // same comparison the other setters spell out as object.Equals.
                    if (!Equals(Entity.VdrId, value))
                    {
                        Entity.VdrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VdrId);
                }
            }
        }

        public string VdcId
        {
            get { return Entity?.VdcId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VdcId, value))
                    {
                        Entity.VdcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VdcId);
                }
            }
        }

        /// <summary>
        /// The three due dates are nullable; null equals null under object.Equals, so clearing an
        /// already empty date does not dirty the record.
        /// </summary>
        public DateTime? PreviousDueDate
        {
            get { return Entity?.PreviousDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousDueDate, value))
                    {
                        Entity.PreviousDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousDueDate);
                }
            }
        }

        public DateTime? RequestedDueDate
        {
            get { return Entity?.RequestedDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        public DateTime? NewDueDate
        {
            get { return Entity?.NewDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewDueDate, value))
                    {
                        Entity.NewDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }

        /// <summary>
        /// Requester and approver fields are stored as given with no checks; an empty string is not
        /// null, so replacing null with an empty string marks the record dirty.
        /// </summary>
        public string RequesterName
        {
            get { return Entity?.RequesterName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequesterName, value))
                    {
                        Entity.RequesterName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequesterName);
                }
            }
        }

        public string RequesterRole
        {
            get { return Entity?.RequesterRole; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequesterRole, value))
                    {
                        Entity.RequesterRole = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequesterRole);
                }
            }
        }

        public string RequesterComment
        {
            get { return Entity?.RequesterComment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequesterComment, value))
                    {
                        Entity.RequesterComment = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequesterComment);
                }
            }
        }

        public string ApproverName
        {
            get { return Entity?.ApproverName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverName, value))
                    {
                        Entity.ApproverName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverName);
                }
            }
        }

        public string ApproverRole
        {
            get { return Entity?.ApproverRole; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverRole, value))
                    {
                        Entity.ApproverRole = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRole);
                }
            }
        }

        public string ApproverComment
        {
            get { return Entity?.ApproverComment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverComment, value))
                    {
                        Entity.ApproverComment = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverComment);
                }
            }
        }

        /// <summary>
        /// GetStatusColor ignores the short code, so changing only this field leaves the derived
        /// colour as it was.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity?.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        /// <summary>
        /// This setter raises only its own notification; a colour derived from the description must
        /// be recomputed by calling GetStatusColor again.
        /// </summary>
        public string StatusDescription
        {
            get { return Entity?.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        #endregion //Properties

    }
}
