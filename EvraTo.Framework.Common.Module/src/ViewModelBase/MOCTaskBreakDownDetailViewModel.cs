/*
 * Wraps one MOCTaskBreakDownDetail entity for data binding in a view model that derives from
 * BaseEntityWrapper. Each wrapped property reads through to Entity and returns null, false or zero
 * when no entity is attached. Each setter writes to Entity only when the value differs, then calls
 * AddConditionalIsDirty and, for most properties, a matching On...Changed hook. Public delegate
 * fields let the owning screen supply date validators and callbacks. The rest of this partial
 * class holds plain backing fields for linked-item lists, selections, visibility flags, counts and
 * RelayCommand instances; the count and flag properties at the end simply store a value and raise
 * a notification.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls;

using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
    {
        #region Delegates

        /// <summary>
        /// This is a public field, not an event. An owner assigns it directly, and a second
        /// assignment replaces the first. It stays null until it is set, so invoking it while
        /// unassigned throws NullReferenceException. It takes a candidate date and returns a bool.
        /// </summary>
        public Func<DateTime, bool> ValidateEstimationDateWithProposedDate;

        /// <summary>
        /// This has the same signature as the validator above. The EstCompletionDateTime setter in
        /// this file does not call either validator, so assigning one does not by itself stop a
        /// date from being written to the entity.
        /// </summary>
        public Func<DateTime, bool> ValidateEstimationDateWithEndDate;

        /// <summary>
        /// This is a parameterless public Action field. It is null until an owner assigns it, and a
        /// later assignment overwrites any earlier one.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// This public parameterless callback carries no argument, so a handler cannot tell from
        /// the call which detail row raised it.
        /// </summary>
        public Action OnSelectionChanged;
        /// <summary>
        /// This private callback takes a view model of this same type, so whoever invokes it can
        /// pass along the specific row involved.
        /// </summary>
        private Action<MOCTaskBreakDownDetailViewModel> _selectionChangedAction;

        /// <summary>
        /// This is another assignable parameterless callback. Like the other delegate fields, it
        /// stays null until set.
        /// </summary>
        public Action RefreshTab;
        #endregion


        #region Properties

        #region Wrapped Properties

        /// <summary>
        /// The wrapped properties below share one shape. The getter reads Entity and yields null
        /// when there is none. The setter does nothing at all without an entity. With an entity, it
        /// compares the old and new values with object.Equals and writes, marks dirty and calls the
        /// hook only on a difference. It then raises PropertyChanged whether or not the value
        /// changed.
        /// </summary>
        public string MtdId
        {
            get
            {
                return Entity != null ? Entity.MtdId : null;
            }
            set
            {
                // With no entity attached, the assignment is dropped silently and no notification
                // is raised. The bound control therefore keeps whatever it displayed.
                if (Entity != null)
                {
                    // object.Equals on strings is ordinal and case-sensitive. Changing "abc" to
                    // "ABC" counts as a change. null and "" also differ, so clearing a bound text
                    // box to an empty string over a null value marks the row dirty.
                    if (!object.Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        // AddConditionalIsDirty runs after the entity field is written and before
                        // the hook. Anything the hook reads from Entity therefore already sees the
                        // new value.
                        AddConditionalIsDirty();
                        OnMtdIdChanged();
                    }
                    // This is raised even when the value was unchanged. Bindings re-read the
                    // property after every assignment, not only after real edits.
                    RaisePropertyChanged(() => MtdId);
                }
            }
        }

        public string ModId
        {
            get
            {
                return Entity != null ? Entity.ModId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                        OnModIdChanged();
                    }
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        /// <summary>
        /// This is a crew identifier, held separately from the crew name fields below. Setting it
        /// does not update CrewForeName or CrewLastName.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewForeName
        {
            get
            {
                return Entity != null ? Entity.CrewForeName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                        OnCrewForeNameChanged();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return Entity != null ? Entity.CrewLastName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                        OnCrewLastNameChanged();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// RankId and Rank are stored independently. Assigning one never changes the other, so a
        /// caller that changes the rank must set both to keep them consistent.
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string Rank
        {
            get
            {
                return Entity != null ? Entity.Rank : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                        OnRankChanged();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        /// <summary>
        /// This property has no change hook. A differing value is written and marked dirty, and
        /// PropertyChanged is raised, but no On...Changed method runs.
        /// </summary>
        public string StepDescription
        {
            get
            {
                return Entity != null ? Entity.StepDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StepDescription, value))
                    {
                        Entity.StepDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StepDescription);
                }
            }
        }

        /// <summary>
        /// This property follows the full pattern. It writes, calls AddConditionalIsDirty, then
        /// calls OnTaskDescriptionChanged, but only when the text actually differs.
        /// </summary>
        public string TaskDescription
        {
            get
            {
                return Entity != null ? Entity.TaskDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskDescription, value))
                    {
                        Entity.TaskDescription = value;
                        AddConditionalIsDirty();
                        OnTaskDescriptionChanged();
                    }
                    RaisePropertyChanged(() => TaskDescription);
                }
            }
        }

        /// <summary>
        /// Without an entity, the getter yields default(DateTime?), which is null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? EstCompletionDateTime
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.EstCompletionDateTime;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. Assigning the same
                    // tick count with Kind Utc over a Local value is treated as unchanged, so the
                    // entity keeps the old Kind and no dirty mark is added. Two nulls are equal,
                    // and null against any date is a change.
                    if (!object.Equals(Entity.EstCompletionDateTime, value))
                    {
                        Entity.EstCompletionDateTime = value;
                        AddConditionalIsDirty();
                        // The hook runs only for a real change. Re-selecting the same date in a
                        // picker skips it, while the notification below still fires.
                        OnEstCompletionDateTimeChanged();
                    }
                    RaisePropertyChanged(() => EstCompletionDateTime);
                }
            }
        }

        /// <summary>
        /// Without an entity, the getter reports false, which is the same as a row that is not
        /// deleted. Callers cannot tell "no entity" from "not deleted" through this property.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value. Setting true over true does
                    // nothing except raise the notification.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// This holds the MtdId of a parent row as a plain string. This setter does not check that
        /// the parent exists or differs from MtdId.
        /// </summary>
        public string MtdIdParent
        {
            get
            {
                return Entity != null ? Entity.MtdIdParent : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MtdIdParent, value))
                    {
                        Entity.MtdIdParent = value;
                        AddConditionalIsDirty();
                        OnMtdIdParentChanged();
                    }
                    RaisePropertyChanged(() => MtdIdParent);
                }
            }
        }

        /// <summary>
        /// TaskSequenceNumber is a string and TaskOrderSequence below is a decimal. The setters do
        /// not link the two, so changing one leaves the other as it was.
        /// </summary>
        public string TaskSequenceNumber
        {
            get
            {
                return Entity != null ? Entity.TaskSequenceNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskSequenceNumber, value))
                    {
                        Entity.TaskSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskSequenceNumber);
                }
            }
        }

        /// <summary>
        /// Without an entity, the getter yields null. This property has no change hook.
        /// </summary>
        public decimal? TaskOrderSequence
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.TaskOrderSequence;
            }
            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores scale, so 1.0 and 1.00 compare equal. Assigning
                    // 1.00 over 1.0 leaves the entity holding 1.0 and adds no dirty mark. 1.0 to
                    // 1.5 is a real change.
                    if (!object.Equals(Entity.TaskOrderSequence, value))
                    {
                        Entity.TaskOrderSequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskOrderSequence);
                }
            }
        }

        /// <summary>
        /// Like EstCompletionDateTime, a differing value triggers the hook, while an equal tick
        /// count with a different Kind is ignored.
        /// </summary>
        public DateTime? StartDateTime
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.StartDateTime;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDateTime, value))
                    {
                        Entity.StartDateTime = value;
                        AddConditionalIsDirty();
                        OnStartDateTimeChanged();
                    }
                    RaisePropertyChanged(() => StartDateTime);
                }
            }
        }

        /// <summary>
        /// StaffTypeId and StaffType each have their own hook. Setting the id does not set the
        /// description.
        /// </summary>
        public string StaffTypeId
        {
            get
            {
                return Entity != null ? Entity.StaffTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StaffTypeId, value))
                    {
                        Entity.StaffTypeId = value;
                        AddConditionalIsDirty();
                        OnStaffTypeIdChanged();
                    }
                    RaisePropertyChanged(() => StaffTypeId);
                }
            }
        }

        public string StaffType
        {
            get
            {
                return Entity != null ? Entity.StaffType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StaffType, value))
                    {
                        Entity.StaffType = value;
                        AddConditionalIsDirty();
                        OnStaffTypeChanged();
                    }
                    RaisePropertyChanged(() => StaffType);
                }
            }
        }

        /// <summary>
        /// TempCrewId is separate from CrewId. These setters do not copy values between the two, so
        /// both can hold values at once.
        /// </summary>
        public string TempCrewId
        {
            get
            {
                return Entity != null ? Entity.TempCrewId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TempCrewId, value))
                    {
                        Entity.TempCrewId = value;
                        AddConditionalIsDirty();
                        OnTempCrewIdChanged();
                    }
                    RaisePropertyChanged(() => TempCrewId);
                }
            }
        }

        /// <summary>
        /// Forename and Surname are distinct entity fields from CrewForeName and CrewLastName
        /// above. Writing one pair does not touch the other.
        /// </summary>
        public string Forename
        {
            get
            {
                return Entity != null ? Entity.Forename : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Forename, value))
                    {
                        Entity.Forename = value;
                        AddConditionalIsDirty();
                        OnForenameChanged();
                    }
                    RaisePropertyChanged(() => Forename);
                }
            }
        }

        public string Surname
        {
            get
            {
                return Entity != null ? Entity.Surname : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                        OnSurnameChanged();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }

        public string CompanyName
        {
            get
            {
                return Entity != null ? Entity.CompanyName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                        OnCompanyNameChanged();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public string ThirdPartyRankDescription
        {
            get
            {
                return Entity != null ? Entity.ThirdPartyRankDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThirdPartyRankDescription, value))
                    {
                        Entity.ThirdPartyRankDescription = value;
                        AddConditionalIsDirty();
                        OnThirdPartyRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyRankDescription);
                }
            }
        }

        /// <summary>
        /// Comment is a plain string on the entity. CommentDetail further down is a separate object
        /// of type MOCTaskBreakDownCommentHistory, and setting one does not change the other.
        /// </summary>
        public string Comment
        {
            get
            {
                return Entity != null ? Entity.Comment : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                        OnCommentChanged();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// VrtId and VrtDescription are stored separately, each with its own change hook. Keeping
        /// them in step is up to the caller.
        /// </summary>
        public string VrtId
        {
            get
            {
                return Entity != null ? Entity.VrtId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrtId, value))
                    {
                        Entity.VrtId = value;
                        AddConditionalIsDirty();
                        OnVrtIdChanged();
                    }
                    RaisePropertyChanged(() => VrtId);
                }
            }
        }

        public string VrtDescription
        {
            get
            {
                return Entity != null ? Entity.VrtDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrtDescription, value))
                    {
                        Entity.VrtDescription = value;
                        AddConditionalIsDirty();
                        OnVrtDescriptionChanged();
                    }
                    RaisePropertyChanged(() => VrtDescription);
                }
            }
        }

        /// <summary>
        /// This has no change hook. Replacing the Guid with an equal value does nothing but notify,
        /// and null to null is also treated as unchanged.
        /// </summary>
        public Guid? RowIdentifier
        {
            get
            {
                return Entity == null ? default(Guid?) : Entity.RowIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }

        /// <summary>
        /// For this reference type, object.Equals uses the type's own Equals override if it has
        /// one, and reference identity otherwise. Assigning the same instance back only raises the
        /// notification.
        /// </summary>
        public MOCTaskBreakDownCommentHistory CommentDetail
        {
            get
            {
                return Entity != null ? Entity.CommentDetail : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CommentDetail, value))
                    {
                        Entity.CommentDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CommentDetail);
                }
            }
        }

        /// <summary>
        /// Without an entity, this reads 0. Setting a count goes through the same dirty marking as
        /// an editable field, so a count update alone can flag the row as changed.
        /// </summary>
        public int AttachmentCount
        {
            get
            {
                return Entity != null ? Entity.AttachmentCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        /// <summary>
        /// ClearedActionsCount and ActionsCount are independent integers. Nothing here checks that
        /// the cleared count stays at or below the total.
        /// </summary>
        public int ClearedActionsCount
        {
            get
            {
                return Entity != null ? Entity.ClearedActionsCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClearedActionsCount, value))
                    {
                        Entity.ClearedActionsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClearedActionsCount);
                }
            }
        }

        public int ActionsCount
        {
            get
            {
                return Entity != null ? Entity.ActionsCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionsCount, value))
                    {
                        Entity.ActionsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionsCount);
                }
            }
        }

        public string UserIdResponsibility
        {
            get
            {
                return Entity != null ? Entity.UserIdResponsibility : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserIdResponsibility, value))
                    {
                        Entity.UserIdResponsibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserIdResponsibility);
                }
            }
        }

        /// <summary>
        /// The boolean availability and link flags that follow all read false when no entity is
        /// attached. None of them has a change hook.
        /// </summary>
        public bool PermitsAvailable
        {
            get
            {
                return Entity != null ? Entity.PermitsAvailable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PermitsAvailable, value))
                    {
                        Entity.PermitsAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PermitsAvailable);
                }
            }
        }

        public bool LinkedWorkOrder
        {
            get
            {
                return Entity != null ? Entity.LinkedWorkOrder : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedWorkOrder, value))
                    {
                        Entity.LinkedWorkOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedWorkOrder);
                }
            }
        }

        public bool LinkedJSA
        {
            get
            {
                return Entity != null ? Entity.LinkedJSA : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedJSA, value))
                    {
                        Entity.LinkedJSA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedJSA);
                }
            }
        }

        public bool LinkedRequisition
        {
            get
            {
                return Entity != null ? Entity.LinkedRequisition : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedRequisition, value))
                    {
                        Entity.LinkedRequisition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedRequisition);
                }
            }
        }

        public bool LinkedDefect
        {
            get
            {
                return Entity != null ? Entity.LinkedDefect : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedDefect, value))
                    {
                        Entity.LinkedDefect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedDefect);
                }
            }
        }

        public bool ActionsAvailable
        {
            get
            {
                return Entity != null ? Entity.ActionsAvailable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionsAvailable, value))
                    {
                        Entity.ActionsAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionsAvailable);
                }
            }
        }

        /// <summary>
        /// StatusId and Status are stored separately with no hook. Assigning the id leaves the
        /// status text unchanged.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string Status
        {
            get
            {
                return Entity != null ? Entity.Status : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// CompletedOn, CompletionDescription and CompletedBy are independent fields. Setting one
        /// does not require or fill in the others.
        /// </summary>
        public DateTime? CompletedOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.CompletedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedOn, value))
                    {
                        Entity.CompletedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedOn);
                }
            }
        }

        public string CompletionDescription
        {
            get
            {
                return Entity != null ? Entity.CompletionDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletionDescription, value))
                    {
                        Entity.CompletionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletionDescription);
                }
            }
        }

        public string CompletedBy
        {
            get
            {
                return Entity != null ? Entity.CompletedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedBy, value))
                    {
                        Entity.CompletedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedBy);
                }
            }
        }

        public string EtdId
        {
            get
            {
                return Entity != null ? Entity.EtdId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EtdId, value))
                    {
                        Entity.EtdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EtdId);
                }
            }
        }

        public string EscalationReviewRemark
        {
            get
            {
                return Entity != null ? Entity.EscalationReviewRemark : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationReviewRemark, value))
                    {
                        Entity.EscalationReviewRemark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EscalationReviewRemark);
                }
            }
        }

        /// <summary>
        /// EscalationTaskStatusId and EscalationTaskStatus are kept separately, like StatusId and
        /// Status. Each setter writes only its own field.
        /// </summary>
        public string EscalationTaskStatusId
        {
            get
            {
                return Entity != null ? Entity.EscalationTaskStatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationTaskStatusId, value))
                    {
                        Entity.EscalationTaskStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EscalationTaskStatusId);
                }
            }
        }

        public string EscalationTaskStatus
        {
            get
            {
                return Entity != null ? Entity.EscalationTaskStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationTaskStatus, value))
                    {
                        Entity.EscalationTaskStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EscalationTaskStatus);
                }
            }
        }

        /// <summary>
        /// This is the last wrapped property. It follows the pattern without a change hook.
        /// </summary>
        public string MedId
        {
            get
            {
                return Entity != null ? Entity.MedId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedId, value))
                    {
                        Entity.MedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedId);
                }
            }
        }

        #endregion

        #region Custom Properties

        /// <summary>
        /// The fields from here on are view-only state held in this object, not on Entity. Setting
        /// them does not write the entity or, through the properties shown here, call
        /// AddConditionalIsDirty.
        /// </summary>
        private bool _isFromEscalate;

        private bool _isParent;

        private bool _isListServicesCalled;


        private bool _isTaskSelected;

        /// <summary>
        /// The selected crew is held wrapped in a BaseScrollItem around the search result view
        /// model, not as the bare response view model.
        /// </summary>
        private BaseScrollItem<OnboardCrewSearchResponseViewModel> _selectedCrew;
        /// <summary>
        /// These explicit false initialisers match the default for bool. They only make the
        /// starting state visible.
        /// </summary>
        private bool _isEscalated = false;
        private bool _isEscalationReviewed = false;
        private bool _isCompleted = false;

        /// <summary>
        /// This is a checklist collection held alongside the entity, not read from it.
        /// </summary>
        private CommonMOCCheckListEditableCollection _checkList;


        /// <summary>
        /// These four visibility flags are separate from the Linked... booleans on the entity.
        /// Nothing in this file derives one set from the other.
        /// </summary>
        private bool _isRequisitionVisible;
        private bool _isDefectManagerVisible;
        private bool _isWorkOrderVisible;
        private bool _isPermitsVisible;

        private string _vesselId;
        private string _vesselName;

        /// <summary>
        /// There is one observable collection per linked item kind: JSA, defect, requisition and
        /// work order.
        /// </summary>
        private SpecialisedObservableCollection<LinkedJsaDetailViewModel> _jsaList;
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _defectList;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _requisitionList;
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _workOrderList;

        private LinkedJsaDetailViewModel _selectedJSA;
        private LinkedWorkOrderDetailViewModel _selectedWorkOrder;
        private LinkedOrderRequisitionDetailViewModel _selectedRequisition;
        private LinkedDefectWorkOrderDetailViewModel _selectedDefect;

        private MOCPermitsCallout _permitsCallout;

        /// <summary>
        /// Paper permits and electronic permits are kept in separate collections with separate
        /// selections. PermitListCount and EPermitListCount below are counted apart as well.
        /// </summary>
        private SpecialisedObservableCollection<MOCTaskPermitViewModel> _taskPermits;
        private SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> _taskEPermits;

        private MOCTaskPermitViewModel _selectedPermit;
        private LinkedEPermitDetailResponseViewModel _selectedEPermit;

        /// <summary>
        /// This is a second set of collections for work orders, requisitions, JSAs and defects. It
        /// uses the same element types as the lists above but different fields.
        /// </summary>
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _workOrders;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _requisitions;
        private SpecialisedObservableCollection<LinkedJsaDetailViewModel> _linkedJobs;
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _linkedDefects;
        /// <summary>
        /// This lookup type is written with its full namespace in the declaration rather than
        /// through a using directive.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedRole;
        private bool _hasTaskDetails;

        /// <summary>
        /// This attachments collection is held here. AttachmentCount above is read from the entity,
        /// and nothing in this file ties the two together.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel _attachments;


        private int _sequenceNo;
        /// <summary>
        /// This field is public and not wrapped in a property. Writing it raises no change
        /// notification, and bindings will not see updates.
        /// </summary>
        public int _seqnumber;
        /// <summary>
        /// The collection holds view models of this same type, so one detail row can hold child
        /// rows and form a tree.
        /// </summary>
        private SpecialisedObservableCollection<MOCTaskBreakDownDetailViewModel> _childDetail;

        private bool _isSelected;

        /// <summary>
        /// These task state flags are plain fields. Their values are not computed from the entity
        /// dates or status in this file.
        /// </summary>
        private bool _isTaskOverdue;
        private bool _isPendingTask;
        private bool _isPendingTaskWithPermit;
        private bool _isPendingTaskWithRequisition;

        /// <summary>
        /// Neighbouring sequence numbers are nullable decimals. null means no value has been
        /// assigned.
        /// </summary>
        private decimal? _previousTaskSequenceNumber;
        private decimal? _nextTaskSequenceNumber;
        private EvraTo.Framework.Common.Model.KPI _manageActionColor;

        private bool _isJsaSpecificsVCalloutOpen;
        private bool _isRequisitionSpecificsVCalloutOpen;
        private bool _isDefectSpecificsVCalloutOpen;
        private bool _isVesselConfigEPermitChecked;

        /// <summary>
        /// These counts back the count properties at the end of the class and are stored apart from
        /// the collections they describe.
        /// </summary>
        private int _jsaListCount;
        private int _defectListCount;
        private int _workOrderListCount;
        private int _requisitionListCount;
        private int _permitListCount;
        private int _ePermitListCount;

        #endregion

        #region Commands

        /// <summary>
        /// These are MVVM Light RelayCommand instances held in fields. All of them are
        /// parameterless except the toggle command.
        /// </summary>
        private RelayCommand _viewCompletedTaskCommand;

        private RelayCommand _editPermitCommand;

        /// <summary>
        /// This command takes a TaskLinkType argument, so one command can serve several link kinds
        /// through its parameter.
        /// </summary>
        private RelayCommand<TaskLinkType> _toggleLinksCommand;
        private RelayCommand _linkCommand;
        private RelayCommand _unlinkCommand;

        private RelayCommand _openAttachmentsCommand;
        private RelayCommand _openPermitsCommand;
        private RelayCommand _openDefectManagerCommand;
        private RelayCommand _openRequisitionCommand;
        private RelayCommand _openJSACommand;
        private RelayCommand _openWorkOrderCommand;

        private RelayCommand _manageActionCommand;

        #endregion

        #endregion

        /// <summary>
        /// Unlike the wrapped properties, this setter has no equality check and no dirty marking.
        /// It always stores the value and raises PropertyChanged, even when the value is the same.
        /// </summary>
        public bool IsVesselConfigEPermitChecked
        {
            get { return _isVesselConfigEPermitChecked; }
            set
            {
                _isVesselConfigEPermitChecked = value;
                RaisePropertyChanged(() => IsVesselConfigEPermitChecked);
            }
        }

        /// <summary>
        /// The setter stores whatever it is given and does not read _jsaList. If a list of three
        /// items is cleared, this still reports 3 until it is assigned again.
        /// </summary>
        public int JsaListCount
        {
            get { return _jsaListCount; }
            set
            {
                _jsaListCount = value;
                RaisePropertyChanged(() => JsaListCount);
            }
        }

        /// <summary>
        /// This behaves the same as JsaListCount: the value is assigned, not counted. It is not
        /// checked against _defectList or _linkedDefects.
        /// </summary>
        public int DefectListCount
        {
            get { return _defectListCount; }
            set
            {
                _defectListCount = value;
                RaisePropertyChanged(() => DefectListCount);
            }
        }

        /// <summary>
        /// The work order count is assigned directly and raises a notification on every set. A
        /// negative value is stored as given.
        /// </summary>
        public int WorkOrderListCount
        {
            get { return _workOrderListCount; }
            set
            {
                _workOrderListCount = value;
                RaisePropertyChanged(() => WorkOrderListCount);
            }
        }

        /// <summary>
        /// The requisition count is kept apart from both requisition collections and changes only
        /// when this setter is called.
        /// </summary>
        public int RequisitionListCount
        {
            get { return _requisitionListCount; }
            set
            {
                _requisitionListCount = value;
                RaisePropertyChanged(() => RequisitionListCount);
            }
        }

        /// <summary>
        /// This counts the paper permit side. It is separate from EPermitListCount, so a total
        /// across both kinds needs the two values added together.
        /// </summary>
        public int PermitListCount
        {
            get { return _permitListCount; }
            set
            {
                _permitListCount = value;
                RaisePropertyChanged(() => PermitListCount);
            }
        }

        /// <summary>
        /// The electronic permit count is stored independently of _taskEPermits. Like the other
        /// count setters, it notifies even when the value is unchanged.
        /// </summary>
        public int EPermitListCount
        {
            get { return _ePermitListCount; }
            set
            {
                _ePermitListCount = value;
                RaisePropertyChanged(() => EPermitListCount);
            }
        }
    }
}
