/*
 * Exposes the fields of a wrapped ComponentScheduleTask as bindable properties that read from and
 * write straight through to the Entity held by BaseEntityWrapper. A set from a binding writes the
 * entity field, calls AddConditionalIsDirty when Object.Equals finds the value different, and then
 * raises PropertyChanged for that property. Three setters, those for ResponsibleRankId,
 * ResponsibleRank and ApproverRankId, also call a change hook between the dirty mark and the
 * notification. No setter writes any field but its own, so related ids, names and short codes stay
 * in step only when callers or hooks set each one. The two constructors that take a context chain
 * to overloads with an isStartMarkingDirty flag and pass true.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentScheduleTaskViewModel : BaseEntityWrapper<ComponentScheduleTask>
    {

        #region Properties

        #region ResponsibleDepartment (string)
        
        
        /// <summary>
        /// Every property here follows one pattern. The getter returns the type's default when no
        /// entity is wrapped, so bindings read null, false or a zero date instead of throwing. The
        /// setter does nothing at all without an entity, not even raise a change notification. With
        /// an entity, the record is marked dirty only when the value really differs, but the
        /// notification is raised either way.
        /// </summary>
        public string ResponsibleDepartment
        {
            // With no entity this returns null, which is the same value as an entity whose
            // department is null, so a bound view cannot tell a missing record from an empty
            // field.
            get { return (Entity != null) ? Entity.ResponsibleDepartment : default(String); }
            set 
            {
	            if (Entity != null)
	            {
					// Object.Equals compares strings by content and boxed values by value, and
					// treats two nulls as equal. Writing null over null therefore neither marks
					// the record dirty nor calls a hook.
					if( ! Object.Equals(Entity.ResponsibleDepartment, value) )
						{
							// The field is written before the dirty mark. If AddConditionalIsDirty
							// throws, the entity keeps the new value but no PropertyChanged is
							// raised, and bound controls keep showing the old value.
							Entity.ResponsibleDepartment = value;	
							AddConditionalIsDirty();
						}
						// This sits outside the change check, so it fires on every set while an
						// entity is wrapped. A control that re-enters an unchanged value is still
						// refreshed. Moving it inside the check would stop that refresh.
						RaisePropertyChanged(()=>ResponsibleDepartment);
				}
			}
        }

        #endregion

        #region ResponsibleRankId (string)

        /// <summary>
        /// ResponsibleRankId, ResponsibleRank and ResponsibleRankShortCode are three separate
        /// entity fields. This setter writes only the id, so the name and short code keep their old
        /// values unless the hook or the caller sets them as well.
        /// </summary>
        public string ResponsibleRankId
        {
            get { return (Entity != null) ? Entity.ResponsibleRankId : default(String); }
            set
            {
                if (Entity != null)
                {
                    // For example, setting "R1" over "R1" skips both the dirty mark and the hook.
                    // Setting "r1" over "R1" differs under the case-sensitive string comparison,
                    // so both run.
                    if (!Object.Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                        // This hook runs only on a real change. By then the entity already holds
                        // the new value and dirty has been marked, but listeners have not yet been
                        // notified. A handler that reads ResponsibleRankId sees the new value,
                        // while bound controls still show the old one until the notification
                        // below.
                        OnResponsibleRankIdChanged();
                    }
                    // Because the hook runs first, any property it sets through its own setter
                    // raises that notification before this one. Listeners therefore see those
                    // follow-on changes ahead of the ResponsibleRankId change.
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }
        #endregion

        #region ResponsibleRank (string)

        public string ResponsibleRank
        {
            // Each read goes to the entity and nothing is cached in the view model. A change made
            // directly on Entity shows on the next read, but bound controls only reread it when
            // some notification arrives.
            get { return (Entity != null) ? Entity.ResponsibleRank : default(String); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals does not treat null and an empty string as equal. If a bound
                    // text box turns a null rank into "" on edit, the record is marked dirty and
                    // OnResponsibleRankChanged runs, even though nothing visible changed.
                    if (!Object.Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddConditionalIsDirty();
                        // This follows the same ordering as ResponsibleRankId: entity updated,
                        // dirty marked, hook, then notification. A set with an unchanged value
                        // skips the hook.
                        OnResponsibleRankChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        #endregion

        #region ResponsibleRankShortCode (string)

        public string ResponsibleRankShortCode
        {
            // As with the other strings, a short code read before an entity is wrapped comes back
            // as null, not as an empty string.
            get { return (Entity != null) ? Entity.ResponsibleRankShortCode : default(String); }
            // Unlike ResponsibleRankId and ResponsibleRank, a change here calls no hook. Only the
            // dirty mark and the notification follow.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property through an expression rather than a string
                    // literal, so renaming the property keeps the notification name in step with
                    // it.
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        #endregion

        #region ApproverRankId (string)

        public string ApproverRankId
        {
            get { return (Entity != null) ? Entity.ApproverRankId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverRankId, value))
                    {
                        Entity.ApproverRankId = value;
                        AddConditionalIsDirty();
                        // This follows the same ordering as the responsible rank hooks. A set with
                        // an unchanged value calls no hook, even though the notification below
                        // still fires.
                        OnApproverRankIdChanged();
                    }
                    // If OnApproverRankIdChanged sets ApproverRank or ApproverRankShortCode
                    // through their setters, their notifications are raised before this one, in
                    // the order the hook sets them.
                    RaisePropertyChanged(() => ApproverRankId);
                }
            }
        }



        #endregion

        #region ApproverRank (string)

        public string ApproverRank
        {
            // Unlike ApproverRankId, a change here calls no hook. Nothing beyond the dirty mark
            // and the notification reacts to it.
            get { return (Entity != null) ? Entity.ApproverRank : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        #endregion

        #region ApproverRankShortCode (string)

        public string ApproverRankShortCode
        {
            // Reads null with no entity. Like ResponsibleRankShortCode, it is stored apart from
            // its id and is never derived from it here.
            get { return (Entity != null) ? Entity.ApproverRankShortCode : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverRankShortCode, value))
                    {
                        Entity.ApproverRankShortCode = value;
                        // This runs once for each real change. A binding that pushes every
                        // keystroke therefore calls it once per keystroke that alters the text,
                        // and not at all for a keystroke that leaves the text unchanged.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRankShortCode);
                }
            }
        }

        #endregion

        #region StaffTypeId (string)

        /// <summary>
        /// StaffTypeId and StaffType are independent fields. Setting the id here leaves StaffType
        /// as it was, so a view that shows the type name keeps the old text until StaffType is set
        /// too.
        /// </summary>
        public string StaffTypeId
        {
            get { return (Entity != null) ? Entity.StaffTypeId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StaffTypeId, value))
                    {
                        Entity.StaffTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StaffTypeId);
                }
            }
        }
        #endregion

        #region StaffType (string)

        public string StaffType
        {
            get { return (Entity != null) ? Entity.StaffType : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StaffType, value))
                    {
                        // For example, changing StaffType from "A" to "B" writes the entity, marks
                        // it dirty and notifies StaffType only. StaffTypeId raises no notification
                        // and keeps its value.
                        Entity.StaffType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StaffType);
                }
            }
        }

        #endregion
        #region LastCompleteDate (DateTime)
        #endregion
        #region LastRunningHours (int?)
        #endregion
        #region LastRevolution (int?)
        #endregion
        #region LastEvent (int?)

        #endregion

        #region ToleranceTypeId (string)

        public string ToleranceTypeId
        {
            get { return (Entity != null) ? Entity.ToleranceTypeId : default(String); }
            set
            {
                if (Entity != null)
                {
                    // No check ties this id to a known tolerance type. Any string, including null,
                    // an empty string or one with stray spaces, is compared and stored as given.
                    if (!Object.Equals(Entity.ToleranceTypeId, value))
                    {
                        Entity.ToleranceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToleranceTypeId);
                }
            }
        }
        #endregion

        #region ToleranceType (string)

        /// <summary>
        /// ToleranceType is set apart from ToleranceTypeId, and neither setter reads the other, so
        /// the two can disagree if only one is assigned.
        /// </summary>
        public string ToleranceType
        {
            get { return (Entity != null) ? Entity.ToleranceType : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToleranceType, value))
                    {
                        Entity.ToleranceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToleranceType);
                }
            }
        }

        #endregion
        #region ToleranceValue (int?)
        #endregion
        #region ToleranceToValue (int?)

        #endregion

        #region IsDeleted (bool)

        public bool IsDeleted
        {
            // With no entity this reads false, the same as a record that is not flagged, so a view
            // cannot tell an unwrapped view model from a live record.
            get { return (Entity != null) ? Entity.IsDeleted : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    // Setting this only flips the flag on the entity and marks it dirty. The
                    // entity stays wrapped, and the other setters do not check IsDeleted, so a
                    // flagged record can still be edited.
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion
        #region NextDueDate (DateTime)

        #endregion

        #region NextDueDateIntervalType (string)

        public  string NextDueDateIntervalType
        {
            // Reads null with no entity, so code that parses the interval type has to handle null
            // both for a missing entity and for an unset field.
            get { return (Entity != null) ? Entity.NextDueDateIntervalType : default(String); }
            set
            {
                if (Entity != null)
                {
                    // The setter accepts any string, including null and empty, and stores it as
                    // given. No interval value is checked here.
                    if (!Object.Equals(Entity.NextDueDateIntervalType, value))
                    {
                        Entity.NextDueDateIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextDueDateIntervalType);
                }
            }
        }
		#endregion

        #region SystemArea (string)

        public string SystemArea
        {
            // While Entity is null a two-way binding can still call this setter. The value is
            // dropped and no notification follows, so the control keeps showing what the user
            // typed while the getter still returns null. The two stay out of step until a later
            // notification makes the control reread.
            get { return (Entity != null) ? Entity.SystemArea : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        #endregion

        #region JobType (string)

        public string JobType
        {
            get { return (Entity != null) ? Entity.JobType : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        #endregion

        #region CbtId (string)

        public string CbtId
        {
            get { return (Entity != null) ? Entity.CbtId : default(String); }
            set
            {
                if (Entity != null)
                {
                    // Strings are not trimmed. " X" and "X" differ under Object.Equals, so a stray
                    // leading or trailing space counts as a change and is stored on the entity as
                    // typed.
                    if (!Object.Equals(Entity.CbtId, value))
                    {
                        Entity.CbtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CbtId);
                }
            }
        }
        #endregion

        #region VesId (string)

        public string VesId
        {
            get { return (Entity != null) ? Entity.VesId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        #endregion

        #region PjcId (string)

        public string PjcId
        {
            get { return (Entity != null) ? Entity.PjcId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjcId);
                }
            }
        }
        #endregion

        #region PjlId (string)

        public string PjlId
        {
            get { return (Entity != null) ? Entity.PjlId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjlId);
                }
            }
        }

        #endregion
        #region ReportFormRequired (bool?)

        #endregion

        #region ReportFormDataMigrationRequired (Boolean)


        public bool ReportFormDataMigrationRequired
        {
            get { return (Entity != null) ? Entity.ReportFormDataMigrationRequired : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both bools and compares them by value. Writing true over
                    // true is equal and skips the dirty mark, while writing false over true
                    // differs and marks the record dirty.
                    if (!Object.Equals(Entity.ReportFormDataMigrationRequired, value))
                    {
                        Entity.ReportFormDataMigrationRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportFormDataMigrationRequired);
                }
            }
        }
        #endregion

        #region JobDescription (JobDescription)

        public JobDescription JobDescription
        {
            // With no entity this returns null, so any binding into members of JobDescription
            // resolves to nothing instead of throwing.
            get { return (Entity != null) ? Entity.JobDescription : default(JobDescription); }
            set
            {
                if (Entity != null)
                {
                    // The comparison uses JobDescription's own Equals. If that type keeps
                    // reference equality, only assigning a different instance counts as a change.
                    // Editing fields of the same instance never passes through this setter, so it
                    // neither marks dirty nor raises this notification.
                    if (!Object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Reassigning the same instance after editing it passes the reference check
                    // inside Object.Equals, so the dirty mark is skipped. This notification is
                    // still raised, which makes bound controls reread the edited instance.
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        #endregion

        #region PttId (string)

        public string PttId
        {
            get { return (Entity != null) ? Entity.PttId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PttId, value))
                    {
                        Entity.PttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PttId);
                }
            }
        }
        #endregion

     
        #region ExtraInfo (ScheduleTaskExtraInfo)

        public ScheduleTaskExtraInfo ExtraInfo
        {
            get { return (Entity != null) ? Entity.ExtraInfo : default(ScheduleTaskExtraInfo); }
            set
            {
                if (Entity != null)
                {
                    // The same rule applies as for JobDescription. Only a value that
                    // ScheduleTaskExtraInfo's Equals treats as different marks the record dirty.
                    // Changes made inside the existing instance bypass this setter.
                    if (!Object.Equals(Entity.ExtraInfo, value))
                    {
                        // Object.Equals returns false whenever exactly one side is null. Setting
                        // ExtraInfo to null over an existing instance, or the reverse, therefore
                        // always counts as a change and marks the record dirty.
                        Entity.ExtraInfo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExtraInfo);
                }
            }
        }

        #endregion

        #region CBMType (string)

        public string CBMType
        {
            get { return (Entity != null) ? Entity.CBMType : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CBMType, value))
                    {
                        Entity.CBMType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CBMType);
                }
            }
        }
        #endregion


        #region IsCompletedOnce (bool)

        public bool IsCompletedOnce
        {
            // The setter allows true to go back to false. No rule here makes IsCompletedOnce
            // one-way once it has been set.
            get { return (Entity != null) ? Entity.IsCompletedOnce : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCompletedOnce, value))
                    {
                        Entity.IsCompletedOnce = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompletedOnce);
                }
            }
        }

        #endregion

        #region MlaIndicationTypeId (string)

        public string MlaIndicationTypeId
        {
            get { return (Entity != null) ? Entity.MlaIndicationTypeId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MlaIndicationTypeId, value))
                    {
                        Entity.MlaIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIndicationTypeId);
                }
            }
        }

        #endregion

        #region IsJobApproved (bool)

        public bool IsJobApproved
        {
            // Setting approval writes only this flag. The work order and reschedule status fields
            // are left untouched and raise no notification of their own.
            get { return (Entity != null) ? Entity.IsJobApproved : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsJobApproved, value))
                    {
                        Entity.IsJobApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsJobApproved);
                }
            }
        }

        #endregion

        #region JsaRequired (bool)

        public bool JsaRequired
        {
            // JsaRequired and JsaPermitRequired are stored separately. Clearing JsaRequired leaves
            // JsaPermitRequired true if it was true, and leaves MappedJsaId as it was.
            get { return (Entity != null) ? Entity.JsaRequired : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JsaRequired, value))
                    {
                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaRequired);
                }
            }
        }

        #endregion

        #region JsaPermitRequired (bool)

        public bool JsaPermitRequired
        {
            get { return (Entity != null) ? Entity.JsaPermitRequired : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JsaPermitRequired, value))
                    {
                        Entity.JsaPermitRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaPermitRequired);
                }
            }
        }

        #endregion

        #region MappedJsaId (string)

        public string MappedJsaId
        {
            get { return (Entity != null) ? Entity.MappedJsaId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MappedJsaId, value))
                    {
                        Entity.MappedJsaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedJsaId);
                }
            }
        }

        #endregion

        #region PwoId (string)

        public string PwoId
        {
            get { return (Entity != null) ? Entity.PwoId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }
        #endregion

        #region WorkOrderStatusId (string)

        /// <summary>
        /// WorkOrderStatusId, WorkOrderStatusShortCode and WorkOrderStatusDescription are three
        /// independent fields. Setting the id does not refresh the short code or the description,
        /// so each one must be set for the view to stay consistent.
        /// </summary>
        public string WorkOrderStatusId
        {
            get { return (Entity != null) ? Entity.WorkOrderStatusId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusId, value))
                    {
                        Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }
        #endregion

        #region WorkOrderStatusShortCode (string)

        public string WorkOrderStatusShortCode
        {
            get { return (Entity != null) ? Entity.WorkOrderStatusShortCode : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusShortCode, value))
                    {
                        Entity.WorkOrderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusShortCode);
                }
            }
        }
        #endregion

        #region WorkOrderStatusDescription (string)

        public string WorkOrderStatusDescription
        {
            get { return (Entity != null) ? Entity.WorkOrderStatusDescription : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusDescription, value))
                    {
                        Entity.WorkOrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusDescription);
                }
            }
        }
        #endregion

        #region RescheduleStatusId (string)

        /// <summary>
        /// The reschedule status id, short code and description follow the same split as the work
        /// order status. A change to one leaves the other two, and their notifications, alone.
        /// </summary>
        public string RescheduleStatusId
        {
            get { return (Entity != null) ? Entity.RescheduleStatusId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduleStatusId, value))
                    {
                        Entity.RescheduleStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleStatusId);
                }
            }
        }
        #endregion

        #region RescheduleStatusShortCode (string)

        public string RescheduleStatusShortCode
        {
            get { return (Entity != null) ? Entity.RescheduleStatusShortCode : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduleStatusShortCode, value))
                    {
                        Entity.RescheduleStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleStatusShortCode);
                }
            }
        }
        #endregion

        #region RescheduleStatusDescription (string)

        public string RescheduleStatusDescription
        {
            get { return (Entity != null) ? Entity.RescheduleStatusDescription : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduleStatusDescription, value))
                    {
                        Entity.RescheduleStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleStatusDescription);
                }
            }
        }

        #endregion
        #region FromRangeDueDate (DateTime?)
        #endregion

        #region ToolsAndJigsRequired (bool)

        public bool ToolsAndJigsRequired
        {
            get { return (Entity != null) ? Entity.ToolsAndJigsRequired : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToolsAndJigsRequired, value))
                    {
                        Entity.ToolsAndJigsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToolsAndJigsRequired);
                }
            }
        }

        #endregion

        #region CertificationAndTrainingRequired (bool)

        /// <summary>
        /// Like ToolsAndJigsRequired, this flag is stored on its own. Setting either one leaves the
        /// other unchanged and notifies only its own property.
        /// </summary>
        public bool CertificationAndTrainingRequired
        {
            get { return (Entity != null) ? Entity.CertificationAndTrainingRequired : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CertificationAndTrainingRequired, value))
                    {
                        Entity.CertificationAndTrainingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificationAndTrainingRequired);
                }
            }
        }

        #endregion
        #region GoThroughControlOfWork (bool?)

        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// This wraps an existing entity and passes true for isStartMarkingDirty.
        /// </summary>
        public ComponentScheduleTaskViewModel(ComponentScheduleTask entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// This creates a new entity and passes true for isStartMarkingDirty.
        /// </summary>
        public ComponentScheduleTaskViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// This constructor calls neither OnInitialised nor a base constructor that takes an
        /// entity. If Entity stays null, every getter returns its default and every setter is
        /// ignored without notification.
        /// </summary>
        public ComponentScheduleTaskViewModel()
        {

        }
        #endregion


    }
}
