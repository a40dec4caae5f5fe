/*
 * Wraps an Inspection entity for binding. Nearly every property reads and writes straight through
 * to the entity. When an entity is present, each setter calls AddConditionalIsDirty after a real
 * change and raises PropertyChanged. The constructor registers the confirm-time validation rules,
 * copies the originator check into IsCreatedByVessel, and then picks a default inspecting party
 * through the normal setters, which marks the wrapper dirty and runs that party's hook. EndDate
 * and the three inspected-by flags run a hook after a real change: EndDate calls the
 * OnEndDateChanges delegate, and each flag calls its own partial method. Three flags live in
 * private fields rather than the entity, and two of them, IsNextDueDateMandatory and
 * IsCompanyEnabled, switch parts of the rules on.
 */
using System;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionViewModel : BaseEntityWrapper<Inspection>
    {
        /// <summary>
        /// Public delegate fields, so assigning one replaces any earlier handler instead of adding
        /// to it.
        /// </summary>
        public Action OnInspectedByChanged;
        /// <summary>
        /// Invoked through OnEndDateChanged only after the EndDate setter has stored a different
        /// date. A null value means nobody is listening, and the call is skipped.
        /// </summary>
        public Action OnEndDateChanges;

        /// <summary>
        /// Set once in the constructor from VstOriginator. It is not written to the entity, so
        /// changing it never marks the wrapper dirty.
        /// </summary>
        bool _isCreatedByVessel;
        /// <summary>
        /// Starts false, so the NextVisit rule's blank check and its interval limit stay off until
        /// a caller sets IsNextDueDateMandatory to true.
        /// </summary>
        bool _isNextDueDateMandatory;
        /// <summary>
        /// Starts false, so the CompanyId rule accepts any value, null included, until
        /// IsCompanyEnabled is set to true.
        /// </summary>
        bool _isCompanyEnabled;

        /// <summary>
        /// Validations are registered before the default inspecting party is set in OnInitialised.
        /// Properties assigned during construction therefore already have their rules in place.
        /// </summary>
        public InspectionViewModel(Inspection entity, INavigationContext context, bool isStarMakingDirty, bool isFromSendToOffice)
            : base(entity, context, isStarMakingDirty, true)
        {
            // Registers one rule each for six properties: FromDate, EndDate, InspectorForename,
            // InspectorSurname, NextVisit and CompanyId.
            AddValidationsForConfirm();
            // Exact, case-sensitive comparison with "V". A null originator, or a null entity,
            // gives false.
            IsCreatedByVessel = this.VstOriginator == "V";

            // Runs last, after IsCreatedByVessel is set and every rule exists, so a party hook
            // fired by the default assignment already sees both.
            OnInitialised();
        }

        /// <summary>
        /// Each rule is a lambda that reads the live properties whenever it runs, not their values
        /// at registration. The EndDate rule, which reads FromDate, and the NextVisit rule, which
        /// reads FromDate, EndDate, the interval and IsNextDueDateMandatory, therefore follow later
        /// edits to those values. For example, FromDate 5 Mar 2024 with EndDate 4 Mar 2024 gives
        /// "Insp. end date cannot be less than from date.", and moving FromDate to 1 Mar 2024
        /// clears that message the next time the rule runs.
        /// </summary>
        private void AddValidationsForConfirm()
        {
            // An empty string means the value is accepted.
            AddPropertyValidation(() => FromDate, () => (!FromDate.HasValue ? "Insp. start date cannot be blank." : string.Empty));
            // Rules are checked in order and only the first failing message is shown: blank, then
            // before FromDate, then after today. The "before FromDate" check runs only when
            // FromDate is set. DateTime.Today is midnight, so an end date carrying a time later
            // than midnight today counts as greater than today.
            AddPropertyValidation(() => EndDate, () => (!EndDate.HasValue ? "Insp. end date cannot be blank." : FromDate.HasValue && EndDate < FromDate ? "Insp. end date cannot be less than from date." : EndDate > DateTime.Today ? "Insp. end date cannot be greater than today's date." : string.Empty));

            // IsNullOrWhiteSpace treats null, an empty string and a string of spaces alike. A
            // forename of three spaces still gets the blank message, even though the setter stored
            // it and marked the wrapper dirty.
            AddPropertyValidation(() => InspectorForename, () => (string.IsNullOrWhiteSpace(InspectorForename) ? "Inspector forename cannot be blank." : string.Empty));
            // Only the forename and surname carry rules. InspectorName, InspectorTitle and the
            // crew name properties can stay empty without any message.
            AddPropertyValidation(() => InspectorSurname, () => (string.IsNullOrWhiteSpace(InspectorSurname) ? "Inspector surname cannot be blank." : string.Empty));

            // Rules are checked in order and only the first failing message is returned; null
            // means the value is accepted. Comparisons with a blank NextVisit are false, so a
            // blank date fails only when IsNextDueDateMandatory is set. The upper limit applies
            // only when the date is mandatory, EndDate is set and InspectionTypeDefaultInterval is
            // positive. It is EndDate plus that many months. For example, EndDate 10 Mar 2024 with
            // an interval of 6 gives a limit of 10 Sep 2024, so 15 Sep 2024 is rejected. AddMonths
            // clamps to the month's last day, so 31 Jan 2024 plus 1 month gives 29 Feb 2024.
            AddPropertyValidation(() => NextVisit, () => (IsNextDueDateMandatory && !NextVisit.HasValue ? "Next due date cannot be blank." : FromDate.HasValue && NextVisit < FromDate ? "Next due date cannot be less than " + String.Format("{0:dd MMM yyyy}", FromDate.Value) + "." : EndDate.HasValue && NextVisit < EndDate ? "Next due date cannot be less than " + String.Format("{0:dd MMM yyyy}", EndDate.Value) + "." : IsNextDueDateMandatory && NextVisit.HasValue && InspectionTypeDefaultInterval.HasValue && InspectionTypeDefaultInterval > 0 && EndDate.HasValue && EndDate.Value.AddMonths(InspectionTypeDefaultInterval.Value) < NextVisit ? "Next due date cannot be grater than " + String.Format("{0:dd MMM yyyy}", EndDate.Value.AddMonths(InspectionTypeDefaultInterval.Value)) + "." : null));

            // The company is required only while IsCompanyEnabled is true. A whitespace-only id
            // counts as blank.
            AddPropertyValidation(() => CompanyId, () => (IsCompanyEnabled && string.IsNullOrWhiteSpace(CompanyId) ? "Company name cannot be blank" : string.Empty));

        }

        /// <summary>
        /// The null check keeps the call harmless when no handler is attached.
        /// </summary>
        private void RaiseAction()
        {
            // The field is read at call time, so the handler invoked is whichever one a caller or
            // Cleanup last left there.
            if (OnInspectedByChanged != null)
            {
                // Delegate calls run synchronously, so RaiseAction returns only after every
                // handler in the chain finishes. An exception thrown by a handler propagates to
                // the caller of RaiseAction.
                this.OnInspectedByChanged();
            }
        }
        /// <summary>
        /// Clearing the two callbacks drops the references they hold to subscribers, so later date
        /// or party changes notify nobody. This runs before base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks only skip a redundant write; assigning null to a field that is
            // already null has the same effect.
            if (OnInspectedByChanged != null)
                OnInspectedByChanged = null;
            if (OnEndDateChanges != null)
                OnEndDateChanges = null;

            // Runs after both callbacks are cleared, so the base cleanup starts with no subscriber
            // reachable through either field.
            base.Cleanup();
        }


        /// <summary>
        /// Holds no copy of its own: the getter reads Entity.ActivityType on every call. A value
        /// written directly on the entity shows up on the next read, but no PropertyChanged is
        /// raised for it.
        /// </summary>
        public string ActivityType
        {
            // The null test lets a wrapper with no entity still be read by bindings, yielding null
            // instead of throwing NullReferenceException.
            get { return Entity == null ? null : Entity.ActivityType; }
            // Each wrapped property follows the same pattern. With no entity the getter returns
            // null or the type default, and a set is ignored with no notification. When an entity
            // is present, only a real change writes through and calls AddConditionalIsDirty.
            // PropertyChanged is raised even when the value is unchanged.
            set
            {
                // With no entity the value is dropped, so a later read returns null rather than
                // the value just written.
                if (Entity != null)
                {
                    // object.Equals compares the values, so null against null counts as unchanged
                    // and does not mark the wrapper dirty.
                    if (!object.Equals(Entity.ActivityType, value))
                    {
                        Entity.ActivityType = value;
                        // Called only inside the changed branch, after the entity already holds
                        // the new value.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityType);
                }
            }
        }
        public string AppId
        {
            get { return Entity == null ? null : Entity.AppId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppId, value))
                    {
                        Entity.AppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppId);
                }
            }
        }
        /// <summary>
        /// CargoTypeDescription and CargoTypeId are set independently. Changing one never refreshes
        /// the other, so the two can disagree until both are assigned.
        /// </summary>
        public string CargoTypeDescription
        {
            get { return Entity == null ? null : Entity.CargoTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CargoTypeDescription, value))
                    {
                        Entity.CargoTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CargoTypeDescription);
                }
            }
        }
        public string CargoTypeId
        {
            get { return Entity == null ? null : Entity.CargoTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CargoTypeId, value))
                    {
                        Entity.CargoTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CargoTypeId);
                }
            }
        }
        /// <summary>
        /// object.Equals on strings compares ordinally and case-sensitively, and null differs from
        /// an empty string. Changing "ok" to "OK", or null to "", counts as a change and marks the
        /// wrapper dirty.
        /// </summary>
        public string Comments
        {
            get { return Entity == null ? null : Entity.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        /// <summary>
        /// The only id with a rule. While IsCompanyEnabled is true, a null or whitespace CompanyId
        /// fails. CompanyName has no rule of its own, so a filled name paired with an empty id
        /// still fails.
        /// </summary>
        public string CompanyId
        {
            get { return Entity == null ? null : Entity.CompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public string CompanyName
        {
            get { return Entity == null ? null : Entity.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// Nullable, so null, false and true are three distinct states. Moving from null to false
        /// boxes to different values under object.Equals, so it counts as a change and marks the
        /// wrapper dirty.
        /// </summary>
        public bool? ConcentratedInspectionCampaign
        {
            get { return Entity == null ? default(bool?) : Entity.ConcentratedInspectionCampaign; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConcentratedInspectionCampaign, value))
                    {
                        Entity.ConcentratedInspectionCampaign = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConcentratedInspectionCampaign);
                }
            }
        }
        public string CountryId
        {
            get { return Entity == null ? null : Entity.CountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
        public string CrewPersonalDetailCrwForeName
        {
            get { return Entity == null ? null : Entity.CrewPersonalDetailCrwForeName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalDetailCrwForeName, value))
                    {
                        Entity.CrewPersonalDetailCrwForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalDetailCrwForeName);
                }
            }
        }
        public string CrewPersonalDetailCrwMiddleNames
        {
            get { return Entity == null ? null : Entity.CrewPersonalDetailCrwMiddleNames; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalDetailCrwMiddleNames, value))
                    {
                        Entity.CrewPersonalDetailCrwMiddleNames = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalDetailCrwMiddleNames);
                }
            }
        }
        public string CrewPersonalDetailCrwSurname
        {
            get { return Entity == null ? null : Entity.CrewPersonalDetailCrwSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalDetailCrwSurname, value))
                    {
                        Entity.CrewPersonalDetailCrwSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalDetailCrwSurname);
                }
            }
        }
        public string CrewPersonalDetailsTempCrtForename
        {
            get { return Entity == null ? null : Entity.CrewPersonalDetailsTempCrtForename; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalDetailsTempCrtForename, value))
                    {
                        Entity.CrewPersonalDetailsTempCrtForename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalDetailsTempCrtForename);
                }
            }
        }
        public string CrewPersonalDetailsTempCrtMiddleNames
        {
            get { return Entity == null ? null : Entity.CrewPersonalDetailsTempCrtMiddleNames; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalDetailsTempCrtMiddleNames, value))
                    {
                        Entity.CrewPersonalDetailsTempCrtMiddleNames = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalDetailsTempCrtMiddleNames);
                }
            }
        }
        public string CrewPersonalDetailsTempCrtSurname
        {
            get { return Entity == null ? null : Entity.CrewPersonalDetailsTempCrtSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalDetailsTempCrtSurname, value))
                    {
                        Entity.CrewPersonalDetailsTempCrtSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalDetailsTempCrtSurname);
                }
            }
        }
        public string CrwIdInspector
        {
            get { return Entity == null ? null : Entity.CrwIdInspector; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwIdInspector, value))
                    {
                        Entity.CrwIdInspector = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwIdInspector);
                }
            }
        }
        public string CrwIdTpInspector
        {
            get { return Entity == null ? null : Entity.CrwIdTpInspector; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwIdTpInspector, value))
                    {
                        Entity.CrwIdTpInspector = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwIdTpInspector);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. A local and a UTC value with the
        /// same clock reading count as unchanged, and the setter neither updates the entity nor
        /// marks it dirty.
        /// </summary>
        public DateTime? DateClosed
        {
            get { return Entity == null ? default(DateTime?) : Entity.DateClosed; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateClosed, value))
                    {
                        Entity.DateClosed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateClosed);
                }
            }
        }
        /// <summary>
        /// float equality treats two NaN values as equal, so setting NaN over a stored NaN leaves
        /// the wrapper clean. 0.0 and -0.0 also compare equal.
        /// </summary>
        public float? DaysDetained
        {
            get { return Entity == null ? default(float?) : Entity.DaysDetained; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DaysDetained, value))
                    {
                        Entity.DaysDetained = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DaysDetained);
                }
            }
        }
        /// <summary>
        /// The department id and name are separate entity fields. Setting DepartmentId does not
        /// look up or change DepartmentName.
        /// </summary>
        public string DepartmentId
        {
            get { return Entity == null ? null : Entity.DepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        public string DepartmentName
        {
            get { return Entity == null ? null : Entity.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        /// <summary>
        /// EndDate is read by both the EndDate rule and the NextVisit rule, so a new end date can
        /// turn an accepted next due date into a rejected one. For example, NextVisit 1 Apr 2024
        /// passes against EndDate 20 Mar 2024, but fails with "Next due date cannot be less than 05
        /// Apr 2024." once EndDate becomes 5 Apr 2024.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change and after the entity is updated. Setting the
                        // same date again does not notify OnEndDateChanges.
                        OnEndDateChanged();

                    }
                    // Raised after OnEndDateChanged, so OnEndDateChanges handlers run before
                    // bindings are told about the new EndDate.
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        public string ExecutiveSummary
        {
            get { return Entity == null ? null : Entity.ExecutiveSummary; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExecutiveSummary, value))
                    {
                        Entity.ExecutiveSummary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExecutiveSummary);
                }
            }
        }
        /// <summary>
        /// Unlike EndDate, this setter runs no hook. OnEndDateChanges subscribers are not told when
        /// the start date moves, even though the EndDate and NextVisit rules both compare against
        /// it.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public string IalIdDetentionStatus
        {
            get { return Entity == null ? null : Entity.IalIdDetentionStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdDetentionStatus, value))
                    {
                        Entity.IalIdDetentionStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdDetentionStatus);
                }
            }
        }
        public string IalIdReportStatus
        {
            get { return Entity == null ? null : Entity.IalIdReportStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdReportStatus, value))
                    {
                        Entity.IalIdReportStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdReportStatus);
                }
            }
        }
        public string InspectionCategory
        {
            get { return Entity == null ? null : Entity.InspectionCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionCategory, value))
                    {
                        Entity.InspectionCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionCategory);
                }
            }
        }
        public string InspectionId
        {
            get { return Entity == null ? null : Entity.InspectionId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }
        public string InspectionTemplateName
        {
            get { return Entity == null ? null : Entity.InspectionTemplateName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionTemplateName, value))
                    {
                        Entity.InspectionTemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTemplateName);
                }
            }
        }
        /// <summary>
        /// decimal equality compares numeric value, not scale, so replacing 1.0 with 1.00 counts as
        /// unchanged and leaves the wrapper clean.
        /// </summary>
        public decimal? InspectionTemplateVersionNo
        {
            get { return Entity == null ? default(decimal?) : Entity.InspectionTemplateVersionNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionTemplateVersionNo, value))
                    {
                        Entity.InspectionTemplateVersionNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTemplateVersionNo);
                }
            }
        }
        public string InspectionType
        {
            get { return Entity == null ? null : Entity.InspectionType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }
        /// <summary>
        /// The NextVisit rule reads this as a count of months added to EndDate. Changing it here
        /// never touches NextVisit, so a stored next due date stays as it is even when a smaller
        /// interval now puts it past the limit.
        /// </summary>
        public int? InspectionTypeDefaultInterval
        {
            get { return Entity == null ? default(int?) : Entity.InspectionTypeDefaultInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionTypeDefaultInterval, value))
                    {
                        Entity.InspectionTypeDefaultInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeDefaultInterval);
                }
            }
        }
        public string InspectionTypeId
        {
            get { return Entity == null ? null : Entity.InspectionTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }
        public bool? InspectionTypeNextDueDateEditable
        {
            get { return Entity == null ? default(bool?) : Entity.InspectionTypeNextDueDateEditable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionTypeNextDueDateEditable, value))
                    {
                        Entity.InspectionTypeNextDueDateEditable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeNextDueDateEditable);
                }
            }
        }
        /// <summary>
        /// This entity flag and the IsNextDueDateMandatory field are separate values. Setting
        /// either setter does not change the other, and only IsNextDueDateMandatory is read by the
        /// NextVisit rule.
        /// </summary>
        public bool? InspectionTypeRequiredNextDueDate
        {
            get { return Entity == null ? default(bool?) : Entity.InspectionTypeRequiredNextDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionTypeRequiredNextDueDate, value))
                    {
                        Entity.InspectionTypeRequiredNextDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeRequiredNextDueDate);
                }
            }
        }
        public bool? InspectionTypeRequireDocument
        {
            get { return Entity == null ? default(bool?) : Entity.InspectionTypeRequireDocument; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionTypeRequireDocument, value))
                    {
                        Entity.InspectionTypeRequireDocument = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeRequireDocument);
                }
            }
        }
        /// <summary>
        /// The setter accepts any text, blank included. Only the forename rule reports a blank
        /// value; the setter does not reject it.
        /// </summary>
        public string InspectorForename
        {
            get { return Entity == null ? null : Entity.InspectorForename; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectorForename, value))
                    {
                        Entity.InspectorForename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectorForename);
                }
            }
        }
        /// <summary>
        /// Stored separately from InspectorForename and InspectorSurname. Setting those two does
        /// not rebuild this value, so all three can disagree.
        /// </summary>
        public string InspectorName
        {
            get { return Entity == null ? null : Entity.InspectorName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectorName, value))
                    {
                        Entity.InspectorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectorName);
                }
            }
        }
        public string InspectorSurname
        {
            get { return Entity == null ? null : Entity.InspectorSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectorSurname, value))
                    {
                        Entity.InspectorSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectorSurname);
                }
            }
        }
        public string InspectorTitle
        {
            get { return Entity == null ? null : Entity.InspectorTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectorTitle, value))
                    {
                        Entity.InspectorTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectorTitle);
                }
            }
        }
        /// <summary>
        /// Setting the flag only records it on the entity and marks the wrapper dirty.
        /// DeleteInspectionReason is a separate property that no rule here requires.
        /// </summary>
        public bool? IsDeleted
        {
            get { return Entity == null ? default(bool?) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public bool? IsInternalType
        {
            get { return Entity == null ? default(bool?) : Entity.IsInternalType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInternalType, value))
                    {
                        Entity.IsInternalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInternalType);
                }
            }
        }
        /// <summary>
        /// The setter runs no hook and checks nothing itself. Whether a date is accepted depends on
        /// the NextVisit rule, which also reads FromDate, EndDate, InspectionTypeDefaultInterval
        /// and IsNextDueDateMandatory.
        /// </summary>
        public DateTime? NextVisit
        {
            get { return Entity == null ? default(DateTime?) : Entity.NextVisit; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextVisit, value))
                    {
                        Entity.NextVisit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextVisit);
                }
            }
        }
        public bool? OfficeApprovalRequired
        {
            get { return Entity == null ? default(bool?) : Entity.OfficeApprovalRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeApprovalRequired, value))
                    {
                        Entity.OfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeApprovalRequired);
                }
            }
        }
        public string PlaId
        {
            get { return Entity == null ? null : Entity.PlaId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }
        public string PortId
        {
            get { return Entity == null ? null : Entity.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        /// <summary>
        /// PortId and PortName, like ToPortId and ToPortName, are independent entity fields.
        /// Changing an id does not update its name.
        /// </summary>
        public string PortName
        {
            get { return Entity == null ? null : Entity.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public float? Rating
        {
            get { return Entity == null ? default(float?) : Entity.Rating; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rating, value))
                    {
                        Entity.Rating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rating);
                }
            }
        }
        /// <summary>
        /// Holds a byte rather than a bool, and the setter applies no range check, so any value
        /// from 0 to 255 is stored as given.
        /// </summary>
        public byte? RefusalofAccessIssued
        {
            get { return Entity == null ? default(byte?) : Entity.RefusalofAccessIssued; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RefusalofAccessIssued, value))
                    {
                        Entity.RefusalofAccessIssued = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefusalofAccessIssued);
                }
            }
        }
        public DateTime? ReportIssued
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReportIssued; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportIssued, value))
                    {
                        Entity.ReportIssued = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportIssued);
                }
            }
        }
        public byte ReportRequired
        {
            // Non-nullable, so with no entity this reads as 0 rather than null.
            get { return Entity == null ? default(byte) : Entity.ReportRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportRequired, value))
                    {
                        Entity.ReportRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportRequired);
                }
            }
        }
        public string ReportStatusName
        {
            get { return Entity == null ? null : Entity.ReportStatusName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportStatusName, value))
                    {
                        Entity.ReportStatusName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportStatusName);
                }
            }
        }
        public string ReportStatusShortCode
        {
            get { return Entity == null ? null : Entity.ReportStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportStatusShortCode, value))
                    {
                        Entity.ReportStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportStatusShortCode);
                }
            }
        }
        /// <summary>
        /// RiskRating, RitIdRiskRating, RiskRatingAction, RiskRatingColor, RiskRatingCondition,
        /// RiskRatingDescription and RiskRatingValue are each written on their own. Setting one
        /// never recalculates or clears the others.
        /// </summary>
        public string RiskRating
        {
            get { return Entity == null ? null : Entity.RiskRating; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskRating, value))
                    {
                        Entity.RiskRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskRating);
                }
            }
        }
        public string RiskRatingAction
        {
            get { return Entity == null ? null : Entity.RiskRatingAction; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskRatingAction, value))
                    {
                        Entity.RiskRatingAction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskRatingAction);
                }
            }
        }
        public string RitIdRiskRating
        {
            get { return Entity == null ? null : Entity.RitIdRiskRating; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RitIdRiskRating, value))
                    {
                        Entity.RitIdRiskRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RitIdRiskRating);
                }
            }
        }
        public string ToPortId
        {
            get { return Entity == null ? null : Entity.ToPortId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortId, value))
                    {
                        Entity.ToPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortId);
                }
            }
        }
        public string ToPortName
        {
            get { return Entity == null ? null : Entity.ToPortName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortName, value))
                    {
                        Entity.ToPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortName);
                }
            }
        }
        public string TplId
        {
            get { return Entity == null ? null : Entity.TplId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TplId, value))
                    {
                        Entity.TplId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TplId);
                }
            }
        }
        public string UpdatedBy
        {
            get { return Entity == null ? null : Entity.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        public string UpdatedByUserName
        {
            get { return Entity == null ? null : Entity.UpdatedByUserName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedByUserName, value))
                    {
                        Entity.UpdatedByUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedByUserName);
                }
            }
        }
        public string UserDetailInspectorUsrDisplayName
        {
            get { return Entity == null ? null : Entity.UserDetailInspectorUsrDisplayName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserDetailInspectorUsrDisplayName, value))
                    {
                        Entity.UserDetailInspectorUsrDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDetailInspectorUsrDisplayName);
                }
            }
        }
        public string UserId
        {
            get { return Entity == null ? null : Entity.UserId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string UsrIdInspector
        {
            get { return Entity == null ? null : Entity.UsrIdInspector; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsrIdInspector, value))
                    {
                        Entity.UsrIdInspector = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsrIdInspector);
                }
            }
        }
        /// <summary>
        /// Like RefusalofAccessIssued, this is a nullable byte stored as given. Null and 0 are
        /// different values, so moving from null to 0 marks the wrapper dirty.
        /// </summary>
        public byte? VesselDetained
        {
            get { return Entity == null ? default(byte?) : Entity.VesselDetained; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselDetained, value))
                    {
                        Entity.VesselDetained = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselDetained);
                }
            }
        }
        /// <summary>
        /// VesselId and VesselName are separate entity fields. Setting the id does not refresh the
        /// name.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public int? VesselRating
        {
            get { return Entity == null ? default(int?) : Entity.VesselRating; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselRating, value))
                    {
                        Entity.VesselRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselRating);
                }
            }
        }
        public string VrpAbbr
        {
            get { return Entity == null ? null : Entity.VrpAbbr; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpAbbr, value))
                    {
                        Entity.VrpAbbr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpAbbr);
                }
            }
        }
        public int? VrpOther1
        {
            get { return Entity == null ? default(int?) : Entity.VrpOther1; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpOther1, value))
                    {
                        Entity.VrpOther1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther1);
                }
            }
        }
        public int? VrpOther2
        {
            get { return Entity == null ? default(int?) : Entity.VrpOther2; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpOther2, value))
                    {
                        Entity.VrpOther2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther2);
                }
            }
        }
        public string VrpOther3
        {
            get { return Entity == null ? null : Entity.VrpOther3; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpOther3, value))
                    {
                        Entity.VrpOther3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther3);
                }
            }
        }
        public int? VrpType2
        {
            get { return Entity == null ? default(int?) : Entity.VrpType2; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpType2, value))
                    {
                        Entity.VrpType2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpType2);
                }
            }
        }
        public string VrpType3
        {
            get { return Entity == null ? null : Entity.VrpType3; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpType3, value))
                    {
                        Entity.VrpType3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpType3);
                }
            }
        }
        /// <summary>
        /// Read once by the constructor to set IsCreatedByVessel. Setting it later updates only the
        /// entity, and IsCreatedByVessel keeps its constructor value.
        /// </summary>
        public string VstOriginator
        {
            get { return Entity == null ? null : Entity.VstOriginator; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VstOriginator, value))
                    {
                        Entity.VstOriginator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VstOriginator);
                }
            }
        }
        public string VstReportEditableBy
        {
            get { return Entity == null ? null : Entity.VstReportEditableBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VstReportEditableBy, value))
                    {
                        Entity.VstReportEditableBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VstReportEditableBy);
                }
            }
        }
        public int? VstVersionNo
        {
            get { return Entity == null ? default(int?) : Entity.VstVersionNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VstVersionNo, value))
                    {
                        Entity.VstVersionNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VstVersionNo);
                }
            }
        }
        /// <summary>
        /// Inside this class, Where names this string property. The System.Linq extension method of
        /// the same name is still reached only through an instance call such as items.Where(...).
        /// </summary>
        public string Where
        {
            get { return Entity == null ? null : Entity.Where; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Where, value))
                    {
                        Entity.Where = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Where);
                }
            }
        }
        public string StatusId
        {
            get { return Entity == null ? null : Entity.StatusId; }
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

        /// <summary>
        /// The three party setters do not clear one another, so two flags can both read true unless
        /// a hook or a caller resets the other.
        /// </summary>
        public bool IsInspectedByShipStaff
        {
            // Reads false when there is no entity, which OnInitialised treats the same as "not
            // chosen".
            get { return Entity == null ? default(bool) : Entity.IsInspectedByShipStaff; }
            set
            {
                if (Entity != null)
                {
                    // The changed hook runs only when the flag actually flips, after the entity is
                    // updated and the dirty state is recorded.
                    if (!object.Equals(Entity.IsInspectedByShipStaff, value))
                    {
                        Entity.IsInspectedByShipStaff = value;
                        AddConditionalIsDirty();
                        OnIsInspectedByShipStaffChanged();

                    }
                    // Raised after OnIsInspectedByShipStaffChanged, so the hook finishes before
                    // bindings hear about the change.
                    RaisePropertyChanged(() => IsInspectedByShipStaff);
                }
            }
        }

        public bool IsInspectedByOffice
        {
            get { return Entity == null ? default(bool) : Entity.IsInspectedByOffice; }
            set
            {
                if (Entity != null)
                {
                    // Same order as the other party flags: store the value, record dirty, then run
                    // the office hook.
                    if (!object.Equals(Entity.IsInspectedByOffice, value))
                    {
                        Entity.IsInspectedByOffice = value;
                        AddConditionalIsDirty();
                        OnIsInspectedByOfficeChanged();

                    }
                    RaisePropertyChanged(() => IsInspectedByOffice);
                }
            }
        }
        public bool IsInspectedByThirdParty
        {
            get { return Entity == null ? default(bool) : Entity.IsInspectedByThirdParty; }
            set
            {
                if (Entity != null)
                {
                    // Same order as the other party flags: store the value, record dirty, then run
                    // the third-party hook.
                    if (!object.Equals(Entity.IsInspectedByThirdParty, value))
                    {
                        Entity.IsInspectedByThirdParty = value;
                        AddConditionalIsDirty();
                        OnIsInspectedByThirdPartyChanged();

                    }
                    RaisePropertyChanged(() => IsInspectedByThirdParty);
                }
            }
        }


        /// <summary>
        /// Non-nullable, so with no entity this reads false, and a set is ignored with no
        /// notification.
        /// </summary>
        public bool IsCompleteReport
        {
            get { return Entity == null ? default(bool) : Entity.IsCompleteReport; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCompleteReport, value))
                    {
                        Entity.IsCompleteReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompleteReport);
                }
            }
        }

        public bool IsExecutionSummaryRequired
        {
            get { return Entity == null ? default(bool) : Entity.IsExecutionSummaryRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExecutionSummaryRequired, value))
                    {
                        Entity.IsExecutionSummaryRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExecutionSummaryRequired);
                }
            }
        }



        /// <summary>
        /// Held as plain text with no rule, so it may stay empty even when IsDeleted is true.
        /// </summary>
        public string DeleteInspectionReason
        {
            get { return Entity == null ? null : Entity.DeleteInspectionReason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeleteInspectionReason, value))
                    {
                        Entity.DeleteInspectionReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeleteInspectionReason);
                }
            }
        }

        public string RiskRatingColor
        {
            get { return Entity == null ? null : Entity.RiskRatingColor; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskRatingColor, value))
                    {
                        Entity.RiskRatingColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskRatingColor);
                }
            }
        }

        public bool IsRiskRatingApplicable
        {
            get { return Entity == null ? default(bool) : Entity.IsRiskRatingApplicable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRiskRatingApplicable, value))
                    {
                        Entity.IsRiskRatingApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRiskRatingApplicable);
                }
            }
        }



        public string RiskRatingCondition
        {
            get { return Entity == null ? null : Entity.RiskRatingCondition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskRatingCondition, value))
                    {
                        Entity.RiskRatingCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskRatingCondition);
                }
            }
        }

        public string RiskRatingDescription
        {
            get { return Entity == null ? null : Entity.RiskRatingDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskRatingDescription, value))
                    {
                        Entity.RiskRatingDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskRatingDescription);
                }
            }
        }

        /// <summary>
        /// Returns a plain null rather than default(decimal?), which is the same value for a
        /// nullable decimal.
        /// </summary>
        public decimal? RiskRatingValue
        {
            get { return Entity == null ? null : Entity.RiskRatingValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskRatingValue, value))
                    {
                        Entity.RiskRatingValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskRatingValue);
                }
            }
        }

        public string OverallSummary
        {
            get { return Entity == null ? null : Entity.OverallSummary; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverallSummary, value))
                    {
                        Entity.OverallSummary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverallSummary);
                }
            }
        }

        /// <summary>
        /// The ApplicableFor flags are separate from the IsInspectedBy flags. OnInitialised checks
        /// only the IsInspectedBy ones when choosing a default party.
        /// </summary>
        public bool ApplicableForOffice
        {
            get { return Entity == null ? default(bool) : Entity.ApplicableForOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForOffice, value))
                    {
                        Entity.ApplicableForOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForOffice);
                }
            }
        }

        public bool ApplicableForThirdParty
        {
            get { return Entity == null ? default(bool) : Entity.ApplicableForThirdParty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForThirdParty, value))
                    {
                        Entity.ApplicableForThirdParty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForThirdParty);
                }
            }
        }

        public bool ApplicableForShipStaff
        {
            get { return Entity == null ? default(bool) : Entity.ApplicableForShipStaff; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForShipStaff, value))
                    {
                        Entity.ApplicableForShipStaff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForShipStaff);
                }
            }
        }

        public string IalIdDefInterval
        {
            get { return Entity == null ? null : Entity.IalIdDefInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdDefInterval, value))
                    {
                        Entity.IalIdDefInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdDefInterval);
                }
            }
        }



        public string IalIdInitialInterval
        {
            get { return Entity == null ? null : Entity.IalIdInitialInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdInitialInterval, value))
                    {
                        Entity.IalIdInitialInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdInitialInterval);
                }
            }
        }
        /// <summary>
        /// Picks a default inspecting party only when none of the three flags is set, so a saved
        /// choice is never overwritten. Outside the vessel view the default is office, and in the
        /// vessel view it is ship staff. The value goes through the property setter, so it marks
        /// the wrapper dirty via AddConditionalIsDirty and runs the matching changed hook. With no
        /// entity, the setter ignores the value.
        /// </summary>
        private void OnInitialised()
        {
            // Worked cases: a new record in a non-vessel view with all three flags false gets
            // IsInspectedByOffice set to true. The same record in the vessel view gets
            // IsInspectedByShipStaff instead. A record loaded with IsInspectedByThirdParty true
            // matches neither branch and is left as it is.
            if (!IsVesselView && !IsInspectedByOffice && !IsInspectedByThirdParty && !IsInspectedByShipStaff)
            {
                // Runs during construction, so OnIsInspectedByOfficeChanged and PropertyChanged
                // both fire before the constructor returns, and the wrapper is already marked
                // through AddConditionalIsDirty.
                IsInspectedByOffice = true;
            }
            else if (IsVesselView && !IsInspectedByOffice && !IsInspectedByThirdParty && !IsInspectedByShipStaff)
            {
                // Same effect as the office branch, but it runs OnIsInspectedByShipStaffChanged
                // during construction.
                IsInspectedByShipStaff = true;
            }
        }

        /// <summary>
        /// Raised only from the EndDate setter when the value really changes. It runs after the
        /// entity holds the new date, so handlers read the updated EndDate.
        /// </summary>
        private void OnEndDateChanged()
        {
            // Invoked synchronously, so the EndDate setter continues to RaisePropertyChanged only
            // after every handler returns. An exception from a handler escapes the EndDate setter.
            if (OnEndDateChanges != null)
                this.OnEndDateChanges();
        }
        /// <summary>
        /// A partial method with no body anywhere is allowed, and calls to it then do nothing. The
        /// three party setters compile either way.
        /// </summary>
        partial void OnIsInspectedByShipStaffChanged();
        partial void OnIsInspectedByOfficeChanged();
        partial void OnIsInspectedByThirdPartyChanged();

        /// <summary>
        /// Plain field-backed flag. It is not written to the entity and is not dirty-tracked, and
        /// the setter raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool IsCreatedByVessel
        {
            get { return _isCreatedByVessel; }
            set
            {
                _isCreatedByVessel = value;
                RaisePropertyChanged(() => IsCreatedByVessel);
            }
        }

        /// <summary>
        /// Not written to the entity and not dirty-tracked, and every set raises PropertyChanged.
        /// It gates both the blank check and the interval limit in the NextVisit rule. With it off,
        /// any NextVisit on or after both FromDate and EndDate passes, and so does a blank one.
        /// </summary>
        public bool IsNextDueDateMandatory
        {
            get { return _isNextDueDateMandatory; }
            set
            {
                _isNextDueDateMandatory = value;
                RaisePropertyChanged(() => IsNextDueDateMandatory);
            }
        }

        /// <summary>
        /// The CompanyId rule reads this each time it runs. With it true, a CompanyId of null or
        /// spaces gives "Company name cannot be blank"; with it false, the same id is accepted.
        /// </summary>
        public bool IsCompanyEnabled
        {
            get { return _isCompanyEnabled; }
            set
            {
                _isCompanyEnabled = value;
                RaisePropertyChanged(() => IsCompanyEnabled);
            }
        }

    }
}
