/*
 * Presents one crew centralised request summary record to a view. Every entity property forwards
 * to the wrapped CrewCentralisedRequestSummaryDetail. Its getter returns null, zero or false when
 * there is no entity. Its setter writes the value, marks the wrapper dirty only when the value
 * differs, and raises a change notice. A few read-only properties at the top derive display values
 * from these fields: a combined crew name, flags for negative remaining days, completed status and
 * a missing assignee, an urgency caption and a KPI colour for the PCN. These derived values are
 * computed on every read rather than stored.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructor, so instances are built through the base class's parameterless
    /// constructor, and the entity is supplied through the base wrapper.
    /// </summary>
    public class CrewCentralisedRequestSummaryDetailViewModel : BaseEntityWrapper<CrewCentralisedRequestSummaryDetail>
    {
        public string CrewFullName
        {
            get
            {
                // Joins the first and last name with a bare comma and no space, and a null part
                // becomes empty text: "First" and "Last" give "First,Last", and two nulls give
                // ",".
                return $"{CrwFirstName},{CrwLastName}";
            }
        }

        public bool IsRemainingDaysNegative
        {
            get
            {
                // RemainingDays is text, so negativity is judged by a minus sign anywhere in it:
                // "-3" gives true, while "4", an empty string and null give false.
                return !string.IsNullOrEmpty(RemainingDays) &&  RemainingDays.Contains("-");
            }
        }

        public bool IsStatusCompleted
        {
            get
            {
                // Compares the status text with the enum descriptions of Cancelled and Closed
                // using ordinal, case-sensitive string equality, so any other status text, or the
                // same text cased differently, yields false.
                return StatusDesc == CrewCentralisedRequestStatus.Cancelled.GetDescription()
                    || StatusDesc == CrewCentralisedRequestStatus.Closed.GetDescription();
            }
        }

        /// <summary>
        /// A whitespace-only name counts as no assignee, so "  " gives true, just as null and empty
        /// do.
        /// </summary>
        public bool IsAssigneeNull => string.IsNullOrWhiteSpace(AssignedToName);

        /// <summary>
        /// GetValueOrDefault treats a null IsCrqUrgent as not urgent. Urgent with reason "Medical"
        /// gives "Yes - Medical", urgent with a null reason gives "Yes - ", and anything else gives
        /// null.
        /// </summary>
        public string UrgentRequestReasonDescription => IsCrqUrgent.GetValueOrDefault() ? $"Yes - {CrqUrgentReasonDesc}" : null;
        
        public KPI CrewPCNColor
        {
            get
            {
                // Uses IsNullOrEmpty rather than a whitespace check, so a PCN of " " still counts
                // as present and yields Complete; only null or empty text yields Alert.
                return string.IsNullOrEmpty(CrwPcn) ? KPI.Alert : KPI.Complete;
            }
        }

        #region entity properties

        public string CrqId
        {
            get
            {
                // With no entity, every string property reads as null, so the derived properties
                // above fall back to their null cases, for example Alert for the PCN colour and
                // true for IsAssigneeNull.
                return Entity != null ? Entity.CrqId : null;
            }
            set
            {
                // A write made while no entity is attached is dropped without any notice, so it
                // cannot be recovered later.
                if (Entity != null)
                {
                    // object.Equals compares by value and treats two nulls as equal, so writing
                    // back the same value does not mark the wrapper dirty.
                    if (!Equals(Entity.CrqId, value))
                    {
                        Entity.CrqId = value;
                        AddConditionalIsDirty();
                    }

                    // The expression form lets the base class take the property name from the
                    // lambda, so a rename cannot leave a stale name string behind. It is raised
                    // even when the value was unchanged.
                    RaisePropertyChanged(() => CrqId);
                }
            }
        }

        public string CrwId
        {
            get
            {
                return Entity != null ? Entity.CrwId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        /// <summary>
        /// CrewPCNColor reads this value on each access to choose between Alert and Complete.
        /// </summary>
        public string CrwPcn
        {
            get
            {
                return Entity != null ? Entity.CrwPcn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwPcn, value))
                    {
                        Entity.CrwPcn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwPcn);
                }
            }
        }

        /// <summary>
        /// Supplies the text before the comma in CrewFullName.
        /// </summary>
        public string CrwFirstName
        {
            get
            {
                return Entity != null ? Entity.CrwFirstName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwFirstName, value))
                    {
                        Entity.CrwFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwFirstName);
                }
            }
        }

        /// <summary>
        /// Supplies the text after the comma in CrewFullName.
        /// </summary>
        public string CrwLastName
        {
            get
            {
                return Entity != null ? Entity.CrwLastName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwLastName, value))
                    {
                        Entity.CrwLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwLastName);
                }
            }
        }

        public string SetId
        {
            get
            {
                return Entity != null ? Entity.SetId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string CrqTypeDesc
        {
            get
            {
                return Entity != null ? Entity.CrqTypeDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrqTypeDesc, value))
                    {
                        Entity.CrqTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrqTypeDesc);
                }
            }
        }

        /// <summary>
        /// IsStatusCompleted compares this description text, not StatusShortCode, against the
        /// Cancelled and Closed descriptions, so its exact wording decides that flag.
        /// </summary>
        public string StatusDesc
        {
            get
            {
                return Entity != null ? Entity.StatusDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDesc, value))
                    {
                        Entity.StatusDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDesc);
                }
            }
        }

        /// <summary>
        /// Neither this nor StatusColorCode is read by any derived property here; both are passed
        /// through to the view as stored.
        /// </summary>
        public string StatusShortCode
        {
            get
            {
                return Entity != null ? Entity.StatusShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusColorCode
        {
            get
            {
                return Entity != null ? Entity.StatusColorCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusColorCode, value))
                    {
                        Entity.StatusColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusColorCode);
                }
            }
        }

        public string RequestedByUsrName
        {
            get
            {
                return Entity != null ? Entity.RequestedByUsrName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedByUsrName, value))
                    {
                        Entity.RequestedByUsrName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedByUsrName);
                }
            }
        }

        public System.DateTime? RequestedOn
        {
            get
            {
                // default(DateTime?) is null, so a missing entity reads as no date rather than a
                // minimum date.
                return Entity != null ? Entity.RequestedOn : default(System.DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // Both nullables are boxed before comparison: null to null counts as no
                    // change, while null to a date, or one date to a different one, counts as a
                    // change and marks the wrapper dirty.
                    if (!Equals(Entity.RequestedOn, value))
                    {
                        Entity.RequestedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }

        public System.DateTime? DueDate
        {
            get
            {
                return Entity != null ? Entity.DueDate : default(System.DateTime?);
            }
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

        public System.DateTime? DeliveryDate
        {
            get
            {
                return Entity != null ? Entity.DeliveryDate : default(System.DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryDate, value))
                    {
                        Entity.DeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }

        public string QueueName
        {
            get
            {
                return Entity != null ? Entity.QueueName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QueueName, value))
                    {
                        Entity.QueueName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QueueName);
                }
            }
        }

        public string DocumentName
        {
            get
            {
                return Entity != null ? Entity.DocumentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentName);
                }
            }
        }

        public System.DateTime? SignedOn
        {
            get
            {
                return Entity != null ? Entity.SignedOn : default(System.DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignedOn, value))
                    {
                        Entity.SignedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignedOn);
                }
            }
        }

        public System.DateTime? SignedOff
        {
            get
            {
                return Entity != null ? Entity.SignedOff : default(System.DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignedOff, value))
                    {
                        Entity.SignedOff = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignedOff);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselFlag
        {
            get
            {
                return Entity != null ? Entity.VesselFlag : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselFlag, value))
                    {
                        Entity.VesselFlag = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselFlag);
                }
            }
        }

        public string VesselFlagDesc
        {
            get
            {
                return Entity != null ? Entity.VesselFlagDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselFlagDesc, value))
                    {
                        Entity.VesselFlagDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselFlagDesc);
                }
            }
        }

        /// <summary>
        /// The checklist status description, short code and colour follow the same pattern as the
        /// request status fields above, but no derived property reads them.
        /// </summary>
        public string ChecklistStatusDesc
        {
            get
            {
                return Entity != null ? Entity.ChecklistStatusDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChecklistStatusDesc, value))
                    {
                        Entity.ChecklistStatusDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChecklistStatusDesc);
                }
            }
        }

        public string ChecklistStatusShortCode
        {
            get
            {
                return Entity != null ? Entity.ChecklistStatusShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChecklistStatusShortCode, value))
                    {
                        Entity.ChecklistStatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChecklistStatusShortCode);
                }
            }
        }

        public string ChecklistStatusColorCode
        {
            get
            {
                return Entity != null ? Entity.ChecklistStatusColorCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChecklistStatusColorCode, value))
                    {
                        Entity.ChecklistStatusColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChecklistStatusColorCode);
                }
            }
        }

        public string LineupName
        {
            get
            {
                return Entity != null ? Entity.LineupName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineupName);
                }
            }
        }

        public System.DateTime? UpdatedOn
        {
            get
            {
                return Entity != null ? Entity.UpdatedOn : default(System.DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string UpdatedByName
        {
            get
            {
                return Entity != null ? Entity.UpdatedByName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedByName, value))
                    {
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedByName);
                }
            }
        }

        public string RequirementDesc
        {
            get
            {
                return Entity != null ? Entity.RequirementDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequirementDesc, value))
                    {
                        Entity.RequirementDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequirementDesc);
                }
            }
        }

        /// <summary>
        /// Kept as text like RemainingDays; nothing in this class parses or checks it.
        /// </summary>
        public string ElapsedDays
        {
            get
            {
                return Entity != null ? Entity.ElapsedDays : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ElapsedDays, value))
                    {
                        Entity.ElapsedDays = value;
                        AddConditionalIsDirty();
                    }

                    // The line break inside the lambda changes nothing; the notice still names
                    // ElapsedDays.
                    RaisePropertyChanged(()
	=> ElapsedDays);
                }
            }
        }

        /// <summary>
        /// IsRemainingDaysNegative inspects this string for a minus sign, so the text format
        /// supplied here decides that flag.
        /// </summary>
        public string RemainingDays
        {
            get
            {
                return Entity != null ? Entity.RemainingDays : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemainingDays, value))
                    {
                        Entity.RemainingDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RemainingDays);
                }
            }
        }

        /// <summary>
        /// IsAssigneeNull applies a whitespace check to this name.
        /// </summary>
        public string AssignedToName
        {
            get
            {
                return Entity != null ? Entity.AssignedToName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssignedToName, value))
                    {
                        Entity.AssignedToName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssignedToName);
                }
            }
        }

        public int AttachmentCount
        {
            get
            {
                // A missing entity reads as 0, the same as a real count of zero, so the two cases
                // cannot be told apart through this property.
                return Entity != null ? Entity.AttachmentCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value, so writing 3 over 3 is no change
                    // and does not mark the wrapper dirty.
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public int MemoCount
        {
            get
            {
                // Like AttachmentCount, a missing entity and a real zero look the same here.
                return Entity != null ? Entity.MemoCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MemoCount, value))
                    {
                        Entity.MemoCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MemoCount);
                }
            }
        }


        public string LastMemoDesc
        {
            get
            {
                return Entity != null ? Entity.LastMemoDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastMemoDesc, value))
                    {
                        Entity.LastMemoDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastMemoDesc);
                }
            }
        }

        public bool IsCrewLock
        {
            get
            {
                // Reads false with no entity, which looks the same as an entity whose flag is
                // false.
                return Entity != null ? Entity.IsCrewLock : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewLock, value))
                    {
                        Entity.IsCrewLock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCrewLock);
                }
            }
        }
        /// <summary>
        /// Holds three states: null, false and true. Moving from null to false marks the wrapper
        /// dirty, even though UrgentRequestReasonDescription treats both as not urgent.
        /// </summary>
        public bool? IsCrqUrgent
        {
            get
            {
                return Entity != null ? Entity.IsCrqUrgent : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrqUrgent, value))
                    {
                        Entity.IsCrqUrgent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCrqUrgent);
                }
            }
        }

        /// <summary>
        /// Only the reason description, not this id, appears in UrgentRequestReasonDescription.
        /// </summary>
        public string CrqUrgentReasonId
        {
            get
            {
                return Entity != null ? Entity.CrqUrgentReasonId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrqUrgentReasonId, value))
                    {
                        Entity.CrqUrgentReasonId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()  => CrqUrgentReasonId);
                }
            }
        }

        /// <summary>
        /// Supplies the text after "Yes - " in UrgentRequestReasonDescription, and is ignored there
        /// unless IsCrqUrgent is true.
        /// </summary>
        public string CrqUrgentReasonDesc
        {
            get
            {
                return Entity != null ? Entity.CrqUrgentReasonDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrqUrgentReasonDesc, value))
                    {
                        Entity.CrqUrgentReasonDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()  => CrqUrgentReasonDesc);
                }
            }
        }

        #endregion
    }
}
