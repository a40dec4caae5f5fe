/*
 * Exposes fields of the wrapped CrewListDetail entity as bindable properties; each one reads from
 * and writes straight through to Entity, and no copy of any value is held in the view model. Every
 * getter returns the type's default (null, 0 or false) when Entity is null, and every setter then
 * does nothing at all. When Entity is present, a setter stores the value and calls
 * AddConditionalIsDirty only if the static Equals finds it different, but raises the property
 * change notification on every write. Entity therefore has to be assigned before any write here
 * can take effect; earlier writes are lost.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewListDetailViewModel : BaseEntityWrapper<CrewListDetail>, IDragData
    {
        #region Properties


        /// <summary>
        /// Nullable getters use the conditional form so a missing Entity yields null. With Entity
        /// null the view reads null, and with Entity present but AvailableFrom unset it also reads
        /// null, so the two cases look the same to a binding.
        /// </summary>
        public DateTime? AvailableFrom
        {
            get { return Entity == null ? default(DateTime?) : Entity.AvailableFrom; }
            set
            {
                // A write made while Entity is null is dropped silently and raises no
                // notification, so a bound view keeps whatever it last displayed and the value is
                // not kept anywhere for later.
                if (Entity != null)
                {
                    // Equals here is the static object comparison: two nulls are equal, one null
                    // against a value is a change, and otherwise the boxed values compare by
                    // value. DateTime equality compares ticks only, so two dates with the same
                    // tick value but a different Kind count as equal and the write is skipped.
                    if (!Equals(Entity.AvailableFrom, value))
                    {
                        // The assignment and the dirty call sit inside the same guard, so writing
                        // back the value already stored leaves the entity and its dirty state
                        // untouched.
                        Entity.AvailableFrom = value; AddConditionalIsDirty();
                    }
                    // The notification is raised outside the change check, so even an unchanged
                    // write refreshes bindings; anything listening for this property must cope
                    // with repeated events that carry the same value.
                    RaisePropertyChanged(() => AvailableFrom);
                }
            }
        }


        /// <summary>
        /// Tracing a write of 3 while SlotNumber already holds 3: Equals(3, 3) is true, so there is
        /// no assignment and no AddConditionalIsDirty, yet the notification still fires. Writing
        /// null over 3 is a change, because a null compared with a boxed 3 is not equal.
        /// </summary>
        public Int32? SlotNumber
        {
            get { return Entity == null ? default(Int32?) : Entity.SlotNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlotNumber, value))
                    {
                        Entity.SlotNumber = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotNumber);
                }
            }
        }


        /// <summary>
        /// Non-nullable getters combine ?. with ?? so a null Entity reads as 0. A count of 0 in the
        /// view therefore cannot tell a missing entity from an entity whose count really is zero.
        /// </summary>
        public Int32 RecruitmentIdCount
        {
            get { return Entity?.RecruitmentIdCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentIdCount, value))
                    {
                        Entity.RecruitmentIdCount = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentIdCount);
                }
            }
        }


        /// <summary>
        /// Strings compare by content and case: changing "abc" to "ABC" counts as a change and
        /// calls AddConditionalIsDirty, while a different string object with the same characters
        /// does not. Null and the empty string are also treated as different values.
        /// </summary>
        public string CrewWagesContractId
        {
            get { return Entity?.CrewWagesContractId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewWagesContractId, value))
                    {
                        Entity.CrewWagesContractId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewWagesContractId);
                }
            }
        }


        /// <summary>
        /// No range is enforced on this integer; any value the view or a caller writes, negative
        /// ones included, is stored as long as it differs from the current one.
        /// </summary>
        public Int32? WageScaleRequiredType
        {
            get { return Entity == null ? default(Int32?) : Entity.WageScaleRequiredType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageScaleRequiredType, value))
                    {
                        Entity.WageScaleRequiredType = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleRequiredType);
                }
            }
        }


        /// <summary>
        /// This flag has three states: true, false and null. Moving from null to false is a change
        /// under Equals, so it is stored and calls AddConditionalIsDirty even though both are "not
        /// true".
        /// </summary>
        public Boolean? IsWageScaleSettingRequired
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsWageScaleSettingRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsWageScaleSettingRequired, value))
                    {
                        Entity.IsWageScaleSettingRequired = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWageScaleSettingRequired);
                }
            }
        }


        /// <summary>
        /// Unlike the nullable flags, this one reads false when Entity is null, so no third state
        /// is available to a binding.
        /// </summary>
        public Boolean IsOnboardCrewTPA
        {
            get { return Entity?.IsOnboardCrewTPA ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnboardCrewTPA, value))
                    {
                        Entity.IsOnboardCrewTPA = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnboardCrewTPA);
                }
            }
        }


        /// <summary>
        /// The TPA flags are stored independently: setting one neither changes nor notifies the
        /// others, so any rule tying them together must be kept by the caller.
        /// </summary>
        public Boolean IsCrewEmpTypeTPA
        {
            get { return Entity?.IsCrewEmpTypeTPA ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewEmpTypeTPA, value))
                    {
                        Entity.IsCrewEmpTypeTPA = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewEmpTypeTPA);
                }
            }
        }


        /// <summary>
        /// Writing true over a stored true only re-raises the notification; writing false over true
        /// stores it and calls AddConditionalIsDirty once.
        /// </summary>
        public Boolean IsRelieverTPA
        {
            get { return Entity?.IsRelieverTPA ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRelieverTPA, value))
                    {
                        Entity.IsRelieverTPA = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverTPA);
                }
            }
        }


        /// <summary>
        /// The getter cannot throw on a missing entity, since ?. and ?? turn that case into false.
        /// </summary>
        public Boolean IsUserTPA
        {
            get { return Entity?.IsUserTPA ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUserTPA, value))
                    {
                        Entity.IsUserTPA = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserTPA);
                }
            }
        }


        /// <summary>
        /// MobilisationCellId and MobilisationCellDesc are separate fields; changing the id leaves
        /// the description as it was and raises no notification for it, so callers set both to keep
        /// them in step.
        /// </summary>
        public string MobilisationCellId
        {
            get { return Entity?.MobilisationCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilisationCellId, value))
                    {
                        Entity.MobilisationCellId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCellId);
                }
            }
        }


        /// <summary>
        /// Reads null when Entity is null, like every string property in this region.
        /// </summary>
        public string MobilisationCellDesc
        {
            get { return Entity?.MobilisationCellDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilisationCellDesc, value))
                    {
                        Entity.MobilisationCellDesc = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCellDesc);
                }
            }
        }


        /// <summary>
        /// TPAOfficeId and TPAOffice are not linked: writing one does not look up, clear or notify
        /// the other.
        /// </summary>
        public string TPAOfficeId
        {
            get { return Entity?.TPAOfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TPAOfficeId, value))
                    {
                        Entity.TPAOfficeId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TPAOfficeId);
                }
            }
        }


        /// <summary>
        /// Any text, including null, is stored as given when it differs; nothing here checks it
        /// against TPAOfficeId.
        /// </summary>
        public string TPAOffice
        {
            get { return Entity?.TPAOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TPAOffice, value))
                    {
                        Entity.TPAOffice = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TPAOffice);
                }
            }
        }


        /// <summary>
        /// SfcOfficeId and SfcOffice follow the same unlinked pairing as the TPA office values
        /// above.
        /// </summary>
        public string SfcOfficeId
        {
            get { return Entity?.SfcOfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SfcOfficeId, value))
                    {
                        Entity.SfcOfficeId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfcOfficeId);
                }
            }
        }


        /// <summary>
        /// Only SfcOffice is notified when this changes; bindings on SfcOfficeId are not refreshed
        /// by it.
        /// </summary>
        public string SfcOffice
        {
            get { return Entity?.SfcOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SfcOffice, value))
                    {
                        Entity.SfcOffice = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfcOffice);
                }
            }
        }

        /// <summary>
        /// Non-nullable like the other TPA flags, so a null Entity reads as false and writes are
        /// ignored.
        /// </summary>
        public bool IsBerthPlanTPA
        {
            get { return Entity?.IsBerthPlanTPA ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBerthPlanTPA, value))
                    {
                        Entity.IsBerthPlanTPA = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBerthPlanTPA);
                }
            }
        }


        /// <summary>
        /// Colour values are plain strings and are not parsed or validated here; whatever text is
        /// written, including null, is stored and handed back to the view.
        /// </summary>
        public String BackgroundColor
        {
            get { return Entity?.BackgroundColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BackgroundColor, value))
                    {
                        Entity.BackgroundColor = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BackgroundColor);
                }
            }
        }


        /// <summary>
        /// Same handling as BackgroundColor; a change to one colour raises notification for that
        /// colour only.
        /// </summary>
        public String ForegroundColor
        {
            get { return Entity?.ForegroundColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ForegroundColor, value))
                    {
                        Entity.ForegroundColor = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForegroundColor);
                }
            }
        }


        /// <summary>
        /// Changing "Red" to "red" counts as a change, because string equality here is
        /// case-sensitive.
        /// </summary>
        public String BorderColor
        {
            get { return Entity?.BorderColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BorderColor, value))
                    {
                        Entity.BorderColor = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BorderColor);
                }
            }
        }



        /// <summary>
        /// Nullable so that a null Entity and an unset value both read as null; moving from null to
        /// false still marks a change.
        /// </summary>
        public Boolean? IsNANProcessRequired
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsNANProcessRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNANProcessRequired, value))
                    {
                        Entity.IsNANProcessRequired = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNANProcessRequired);
                }
            }
        }


        /// <summary>
        /// IsRestrictNAN and IsNANProcessRequired are independent; nothing here stops, for example,
        /// IsRestrictNAN true while IsNANProcessRequired is null.
        /// </summary>
        public Boolean? IsRestrictNAN
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsRestrictNAN; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRestrictNAN, value))
                    {
                        Entity.IsRestrictNAN = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRestrictNAN);
                }
            }
        }


        /// <summary>
        /// Stored as given with no format check; null and "" are distinct values under Equals.
        /// </summary>
        public String DocumentId
        {
            get { return Entity?.DocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }


        /// <summary>
        /// No relation between AgreedPolicyCount and TotalPolicyCount is enforced: agreed 5 with
        /// total 3 is accepted, and changing one does not notify the other.
        /// </summary>
        public Int32 AgreedPolicyCount
        {
            get { return Entity?.AgreedPolicyCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgreedPolicyCount, value))
                    {
                        Entity.AgreedPolicyCount = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgreedPolicyCount);
                }
            }
        }


        /// <summary>
        /// Reads 0 with no Entity; writing 0 over an existing 0 only re-raises the notification.
        /// </summary>
        public Int32 TotalPolicyCount
        {
            get { return Entity?.TotalPolicyCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalPolicyCount, value))
                    {
                        Entity.TotalPolicyCount = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPolicyCount);
                }
            }
        }


        /// <summary>
        /// RelieverStartDate and RelieverEndDate are not checked against each other, so an end
        /// before the start is stored without complaint.
        /// </summary>
        public DateTime? RelieverStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.RelieverStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverStartDate, value))
                    {
                        Entity.RelieverStartDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverStartDate);
                }
            }
        }


        /// <summary>
        /// Each date setter notifies only its own property, so anything derived from the span must
        /// listen to both.
        /// </summary>
        public DateTime? RelieverEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.RelieverEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverEndDate, value))
                    {
                        Entity.RelieverEndDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverEndDate);
                }
            }
        }


        /// <summary>
        /// Reads 0 when Entity is null; a negative value is stored like any other since no range
        /// check is made here.
        /// </summary>
        public Int32 USAVisaCount
        {
            get { return Entity?.USAVisaCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.USAVisaCount, value))
                    {
                        Entity.USAVisaCount = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => USAVisaCount);
                }
            }
        }


        /// <summary>
        /// Independent of USAVisaCount; updating one count leaves the other and its bindings alone.
        /// </summary>
        public Int32 SchengenVisaCount
        {
            get { return Entity?.SchengenVisaCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SchengenVisaCount, value))
                    {
                        Entity.SchengenVisaCount = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SchengenVisaCount);
                }
            }
        }

        /// <summary>
        /// Even this flag goes through the change check, so switching it from false to true calls
        /// AddConditionalIsDirty like any data field would.
        /// </summary>
        public bool IsRefreshFromGanttView
        {
            get { return Entity?.IsRefreshFromGanttView ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRefreshFromGanttView, value))
                    {
                        Entity.IsRefreshFromGanttView = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRefreshFromGanttView);
                }
            }
        }

       
        /// <summary>
        /// Follows the same pattern; a null Entity reads as false and a write then has no effect.
        /// </summary>
        public bool IsPlannedRecordFromEndorsedCandidates
        {
            get { return Entity?.IsPlannedRecordFromEndorsedCandidates ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPlannedRecordFromEndorsedCandidates, value))
                    {
                        Entity.IsPlannedRecordFromEndorsedCandidates = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPlannedRecordFromEndorsedCandidates);
                }
            }
        }


        /// <summary>
        /// Free text is stored exactly as written, with no trimming or length limit here, so adding
        /// a trailing space counts as a change.
        /// </summary>
        public string RequirementCancelNotes
        {
            get { return Entity?.RequirementCancelNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequirementCancelNotes, value))
                    {
                        Entity.RequirementCancelNotes = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequirementCancelNotes);
                }
            }
        }


        /// <summary>
        /// Nullable flag: null, false and true are three different values, and any move between
        /// them is stored and notified.
        /// </summary>
        public Boolean? IsOnboardCrewTpacrew
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsOnboardCrewTpacrew; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnboardCrewTpacrew, value))
                    {
                        Entity.IsOnboardCrewTpacrew = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnboardCrewTpacrew);
                }
            }
        }


        /// <summary>
        /// Independent of IsOnboardCrewTpacrew; setting one does not update or notify the other.
        /// </summary>
        public Boolean? IsRelieverCrewTpacrew
        {
            get { return Entity == null ? default(Boolean?) : Entity.IsRelieverCrewTpacrew; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRelieverCrewTpacrew, value))
                    {
                        Entity.IsRelieverCrewTpacrew = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverCrewTpacrew);
                }
            }
        }


        /// <summary>
        /// Stored as given; not tied to IsOnboardCrewTpacrew, so the name can be set while that
        /// flag is null or false.
        /// </summary>
        public String OnboardCrewTpaname
        {
            get { return Entity?.OnboardCrewTpaname; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnboardCrewTpaname, value))
                    {
                        Entity.OnboardCrewTpaname = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardCrewTpaname);
                }
            }
        }


        /// <summary>
        /// Same unlinked handling as OnboardCrewTpaname, for the reliever side.
        /// </summary>
        public String RelieverTpaname
        {
            get { return Entity?.RelieverTpaname; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverTpaname, value))
                    {
                        Entity.RelieverTpaname = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTpaname);
                }
            }
        }


        /// <summary>
        /// int? and Int32? are the same type; null reads the same whether Entity is missing or the
        /// sub-status is unset.
        /// </summary>
        public int? RequirementSubStatus
        {
            get { return Entity == null ? default(int?) : Entity.RequirementSubStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequirementSubStatus, value))
                    {
                        Entity.RequirementSubStatus = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequirementSubStatus);
                }
            }
        }


        /// <summary>
        /// This count is nullable while the other counts here are not, so its getter returns null
        /// rather than 0 when Entity is missing.
        /// </summary>
        public Int32? CrewLineupDocCount
        {
            get { return Entity == null ? default(Int32?) : Entity.CrewLineupDocCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLineupDocCount, value))
                    {
                        Entity.CrewLineupDocCount = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLineupDocCount);
                }
            }
        }


        /// <summary>
        /// No ordering against AvailableFrom or the reliever dates is checked here; each date is
        /// stored on its own.
        /// </summary>
        public DateTime? PlannedStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.PlannedStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedStartDate, value))
                    {
                        Entity.PlannedStartDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedStartDate);
                }
            }
        }


        /// <summary>
        /// Reads 0 when Entity is null; writing 0 then is ignored with no notification, because the
        /// whole setter is skipped.
        /// </summary>
        public Int32 NumberOfRecordsPlanned
        {
            get { return Entity?.NumberOfRecordsPlanned ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfRecordsPlanned, value))
                    {
                        Entity.NumberOfRecordsPlanned = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfRecordsPlanned);
                }
            }
        }






        /// <summary>
        /// The reliever wage scale values (assigned flag, description, rank, seniority year) are
        /// separate fields; setting this flag to false does not clear or notify the others.
        /// </summary>
        public bool IsRelieverWageScaleAssigned
        {
            get { return Entity?.IsRelieverWageScaleAssigned ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRelieverWageScaleAssigned, value))
                    {
                        Entity.IsRelieverWageScaleAssigned = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverWageScaleAssigned);
                }
            }
        }


        /// <summary>
        /// Description text is stored as given and is not derived from the rank or seniority year.
        /// </summary>
        public string RelieverWageScaleDescription
        {
            get { return Entity?.RelieverWageScaleDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverWageScaleDescription, value))
                    {
                        Entity.RelieverWageScaleDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverWageScaleDescription);
                }
            }
        }


        /// <summary>
        /// Kept as a string, so "2" and "02" are different values and switching between them marks
        /// a change.
        /// </summary>
        public string RelieverPayScaleRank
        {
            get { return Entity?.RelieverPayScaleRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverPayScaleRank, value))
                    {
                        Entity.RelieverPayScaleRank = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverPayScaleRank);
                }
            }
        }


        /// <summary>
        /// Nullable year with no range check; writing 0 over null is a change and calls
        /// AddConditionalIsDirty.
        /// </summary>
        public Int32? RelieverWageScaleSeniorityYear
        {
            get { return Entity == null ? default(Int32?) : Entity.RelieverWageScaleSeniorityYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverWageScaleSeniorityYear, value))
                    {
                        Entity.RelieverWageScaleSeniorityYear = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverWageScaleSeniorityYear);
                }
            }
        }


        /// <summary>
        /// CrewOwnerPoolId and RelieverOwnerPoolId are separate; nothing here requires them to
        /// match or differ.
        /// </summary>
        public string CrewOwnerPoolId
        {
            get { return Entity?.CrewOwnerPoolId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewOwnerPoolId, value))
                    {
                        Entity.CrewOwnerPoolId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOwnerPoolId);
                }
            }
        }


        /// <summary>
        /// Changing the reliever pool id notifies only this property.
        /// </summary>
        public string RelieverOwnerPoolId
        {
            get { return Entity?.RelieverOwnerPoolId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverOwnerPoolId, value))
                    {
                        Entity.RelieverOwnerPoolId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverOwnerPoolId);
                }
            }
        }

        /// <summary>
        /// Reads false when Entity is null, so a binding cannot tell a missing entity from a
        /// contract that is not permanent.
        /// </summary>
        public bool IsOnBoardPermanentContract
        {
            get { return Entity?.IsOnBoardPermanentContract ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnBoardPermanentContract, value))
                    {
                        Entity.IsOnBoardPermanentContract = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnBoardPermanentContract);
                }
            }
        }

        /// <summary>
        /// Independent of IsOnBoardPermanentContract; both can be true or false together.
        /// </summary>
        public bool IsRelieverPermanentContract
        {
            get { return Entity?.IsRelieverPermanentContract ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRelieverPermanentContract, value))
                    {
                        Entity.IsRelieverPermanentContract = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverPermanentContract);
                }
            }
        }

        /// <summary>
        /// JsaJobDetailId and JsaJobDetailName are separate fields; setting the id neither looks up
        /// nor clears the name.
        /// </summary>
        public string JsaJobDetailId
        {
            get { return Entity?.JsaJobDetailId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaJobDetailId, value))
                    {
                        Entity.JsaJobDetailId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaJobDetailId);
                }
            }
        }
        /// <summary>
        /// Only JsaJobDetailName is notified on change; bindings on the id are not refreshed by it.
        /// </summary>
        public string JsaJobDetailName
        {
            get { return Entity?.JsaJobDetailName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaJobDetailName, value))
                    {
                        Entity.JsaJobDetailName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaJobDetailName);
                }
            }
        }
        /// <summary>
        /// TORVALIXStatusId, TORVALIXStatusDescription and TorvalixStatusShortCode are three
        /// separate entity fields despite their different casing; each setter updates and notifies
        /// only its own one.
        /// </summary>
        public string TORVALIXStatusId
        {
            get { return Entity?.TORVALIXStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TORVALIXStatusId, value))
                    {
                        Entity.TORVALIXStatusId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TORVALIXStatusId);
                }
            }
        }
        /// <summary>
        /// Stored as given, so a description can fall out of step with TORVALIXStatusId unless the
        /// caller sets both.
        /// </summary>
        public string TORVALIXStatusDescription
        {
            get { return Entity?.TORVALIXStatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TORVALIXStatusDescription, value))
                    {
                        Entity.TORVALIXStatusDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TORVALIXStatusDescription);
                }
            }
        }
        /// <summary>
        /// Note the casing differs from the two properties above; bindings must use this exact
        /// name, since the notification is raised for TorvalixStatusShortCode.
        /// </summary>
        public string TorvalixStatusShortCode
        {
            get { return Entity?.TorvalixStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TorvalixStatusShortCode, value))
                    {
                        Entity.TorvalixStatusShortCode = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixStatusShortCode);
                }
            }
        }
        #endregion


     

    }
}
