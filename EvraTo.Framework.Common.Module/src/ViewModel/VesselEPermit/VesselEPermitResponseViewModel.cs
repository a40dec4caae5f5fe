/*
 * Wraps one VesselEPermitResponse record so a bound view can read and edit it through properties
 * that raise change notifications and track unsaved edits. Each property reads straight through to
 * Entity and writes back to it. With no Entity, reads give null or zero and writes are ignored. A
 * setter passes its value through a partial Changing hook, stores it only when it differs, marks
 * the record dirty, runs a partial Changed hook and then raises PropertyChanged. LinksCount is the
 * one value held in the view model itself. OnInitialised fills it from three of the link counts
 * when either constructor runs, and nothing else in this class sets it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselEPermit
{
    public partial class VesselEPermitResponseViewModel : BaseEntityWrapper<VesselEPermitResponse>
    {
        /// <summary>
        /// This field backs LinksCount. It holds a total derived from the linked counts and is not
        /// a field of the permit record.
        /// </summary>
        private int _linksCount;

        #region Properties

        /// <summary>
        /// EphId is a plain pass-through: the view model keeps no copy of it, so a read always
        /// shows what Entity holds at that moment.
        /// </summary>
        public string EphId
        {
            get
            {
                // With no Entity the null-conditional gives null, and a view cannot tell that
                // apart from an EphId that is itself null.
                return Entity?.EphId;
            }
            set
            {
                // With no Entity the setter does nothing at all, so the value is dropped and no
                // change notification is raised.
                if (Entity != null)
                {
                    // The partial Changing hook receives the value by ref and may replace it, and
                    // the equality check below compares the replaced value. Each setter in this
                    // class follows the same order: hook, compare, store, mark dirty, Changed
                    // hook, and then notify.
                    OnEphIdChanging(ref value);
                    // An unchanged value is neither stored nor marked dirty, and OnEphIdChanged
                    // does not run. This keeps a rebind that writes the same value from flagging
                    // the record as edited.
                    if (!Equals(Entity.EphId, value))
                    {
                        // Entity is the only place the value is stored, so the getter returns this
                        // write as soon as it is made.
                        Entity.EphId = value;
                        // This call happens once for each real change. The base class decides,
                        // from its own state, whether the edit is recorded.
                        AddConditionalIsDirty();
                        // The Changed hook runs after the store, so it reads the new value from
                        // Entity. It also runs before PropertyChanged, so anything it adjusts is
                        // already in place when listeners re-read.
                        OnEphIdChanged();
                    }
                    // PropertyChanged is raised even when the value is unchanged, so the bound
                    // view re-reads the property, for example after the Changing hook has altered
                    // the input.
                    RaisePropertyChanged(() => EphId);
                }
            }
        }

        /// <summary>
        /// EpmId works the same way as EphId, with its own pair of hooks.
        /// </summary>
        public string EpmId
        {
            get
            {
                return Entity?.EpmId;
            }
            set
            {
                // The null check comes before the hook, so OnEpmIdChanging never runs while there
                // is no Entity.
                if (Entity != null)
                {
                    OnEpmIdChanging(ref value);
                    // Equals on two strings compares them ordinally and case-sensitively. So "ab"
                    // to "AB" is a change, and so is null to "", even though both look blank in a
                    // view.
                    if (!Equals(Entity.EpmId, value))
                    {
                        Entity.EpmId = value;
                        AddConditionalIsDirty();
                        OnEpmIdChanged();
                    }
                    // The lambda names the property through an expression tree, so renaming EpmId
                    // carries into the notification and leaves no stale string behind.
                    RaisePropertyChanged(() => EpmId);
                }
            }
        }

        /// <summary>
        /// VesselId is stored as given. This class does not look it up or check it against any
        /// other field.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string FormName
        {
            get
            {
                return Entity?.FormName;
            }
            set
            {
                if (Entity != null)
                {
                    OnFormNameChanging(ref value);
                    if (!Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                        OnFormNameChanged();
                    }
                    RaisePropertyChanged(() => FormName);
                }
            }
        }

        /// <summary>
        /// Nothing in this class ties ReportDate to PermitFromDate or PermitToDate; each date is
        /// tested for change on its own.
        /// </summary>
        public DateTime? ReportDate
        {
            get
            {
                return Entity?.ReportDate;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook gets the nullable date by ref, so it can clear the date or alter
                    // its time part before the compare runs.
                    OnReportDateChanging(ref value);
                    // For a nullable date, Equals treats null and null as equal, and a date as
                    // equal only to the same date and time, down to the tick. Clearing a set date
                    // therefore counts as a change.
                    if (!Equals(Entity.ReportDate, value))
                    {
                        // DateTime equality compares ticks and ignores Kind. So replacing a local
                        // time with a UTC time of the same ticks is not a change, and the stored
                        // value keeps its old Kind.
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                        OnReportDateChanged();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        /// <summary>
        /// ReportedById and ReportedBy are separate fields, and setting one leaves the other as it
        /// was.
        /// </summary>
        public string ReportedById
        {
            get
            {
                return Entity?.ReportedById;
            }
            set
            {
                if (Entity != null)
                {
                    OnReportedByIdChanging(ref value);
                    if (!Equals(Entity.ReportedById, value))
                    {
                        Entity.ReportedById = value;
                        AddConditionalIsDirty();
                        OnReportedByIdChanged();
                    }
                    RaisePropertyChanged(() => ReportedById);
                }
            }
        }

        public string ReportedBy
        {
            get
            {
                return Entity?.ReportedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnReportedByChanging(ref value);
                    if (!Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                        OnReportedByChanged();
                    }
                    RaisePropertyChanged(() => ReportedBy);
                }
            }
        }

        /// <summary>
        /// WorkLocationId and WorkLocationName are likewise independent. Changing the id does not
        /// update or clear the name.
        /// </summary>
        public string WorkLocationId
        {
            get
            {
                return Entity?.WorkLocationId;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkLocationIdChanging(ref value);
                    if (!Equals(Entity.WorkLocationId, value))
                    {
                        Entity.WorkLocationId = value;
                        AddConditionalIsDirty();
                        OnWorkLocationIdChanged();
                    }
                    RaisePropertyChanged(() => WorkLocationId);
                }
            }
        }

        public string WorkLocationName
        {
            get
            {
                return Entity?.WorkLocationName;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkLocationNameChanging(ref value);
                    if (!Equals(Entity.WorkLocationName, value))
                    {
                        Entity.WorkLocationName = value;
                        AddConditionalIsDirty();
                        OnWorkLocationNameChanged();
                    }
                    RaisePropertyChanged(() => WorkLocationName);
                }
            }
        }

        /// <summary>
        /// PermitFromDate is accepted whatever PermitToDate holds, and the same is true the other
        /// way round. Neither setter reads the other date.
        /// </summary>
        public DateTime? PermitFromDate
        {
            get
            {
                return Entity?.PermitFromDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPermitFromDateChanging(ref value);
                    if (!Equals(Entity.PermitFromDate, value))
                    {
                        Entity.PermitFromDate = value;
                        AddConditionalIsDirty();
                        OnPermitFromDateChanged();
                    }
                    RaisePropertyChanged(() => PermitFromDate);
                }
            }
        }

        /// <summary>
        /// For example, setting PermitToDate to null while it holds a date stores the null, marks
        /// the record dirty and runs OnPermitToDateChanged.
        /// </summary>
        public DateTime? PermitToDate
        {
            get
            {
                return Entity?.PermitToDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPermitToDateChanging(ref value);
                    if (!Equals(Entity.PermitToDate, value))
                    {
                        Entity.PermitToDate = value;
                        AddConditionalIsDirty();
                        OnPermitToDateChanged();
                    }
                    RaisePropertyChanged(() => PermitToDate);
                }
            }
        }

        /// <summary>
        /// MlaIdStatus, StatusName and StatusColor are three separate strings. Changing MlaIdStatus
        /// does not refresh the name or the color.
        /// </summary>
        public string MlaIdStatus
        {
            get
            {
                return Entity?.MlaIdStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdStatusChanging(ref value);
                    if (!Equals(Entity.MlaIdStatus, value))
                    {
                        Entity.MlaIdStatus = value;
                        AddConditionalIsDirty();
                        OnMlaIdStatusChanged();
                    }
                    RaisePropertyChanged(() => MlaIdStatus);
                }
            }
        }

        public string StatusName
        {
            get
            {
                return Entity?.StatusName;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusNameChanging(ref value);
                    if (!Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                        OnStatusNameChanged();
                    }
                    RaisePropertyChanged(() => StatusName);
                }
            }
        }

        /// <summary>
        /// PermitNo is held as text, so under the ordinal compare "0012" and "12", or a value with
        /// a trailing space, count as different permit numbers.
        /// </summary>
        public string PermitNo
        {
            get
            {
                return Entity?.PermitNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnPermitNoChanging(ref value);
                    if (!Equals(Entity.PermitNo, value))
                    {
                        Entity.PermitNo = value;
                        AddConditionalIsDirty();
                        OnPermitNoChanged();
                    }
                    RaisePropertyChanged(() => PermitNo);
                }
            }
        }

        public List<string> MappedRoleIds
        {
            get
            {
                return Entity?.MappedRoleIds;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook takes the list reference by ref, so it can swap in another list or
                    // null before the reference compare.
                    OnMappedRoleIdsChanging(ref value);
                    // Equals here compares list references, not contents. Assigning a different
                    // list with the same role ids still marks the record dirty, while adding items
                    // to the current list in place never does.
                    if (!Equals(Entity.MappedRoleIds, value))
                    {
                        Entity.MappedRoleIds = value;
                        AddConditionalIsDirty();
                        OnMappedRoleIdsChanged();
                    }
                    RaisePropertyChanged(() => MappedRoleIds);
                }
            }
        }

        public string MlaIdNextStep
        {
            get
            {
                return Entity?.MlaIdNextStep;
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdNextStepChanging(ref value);
                    if (!Equals(Entity.MlaIdNextStep, value))
                    {
                        Entity.MlaIdNextStep = value;
                        AddConditionalIsDirty();
                        OnMlaIdNextStepChanged();
                    }
                    RaisePropertyChanged(() => MlaIdNextStep);
                }
            }
        }

        public string StatusColor
        {
            get
            {
                return Entity?.StatusColor;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusColorChanging(ref value);
                    if (!Equals(Entity.StatusColor, value))
                    {
                        Entity.StatusColor = value;
                        AddConditionalIsDirty();
                        OnStatusColorChanged();
                    }
                    RaisePropertyChanged(() => StatusColor);
                }
            }
        }

        public string VlkIdAttribute
        {
            get
            {
                return Entity?.VlkIdAttribute;
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdAttributeChanging(ref value);
                    if (!Equals(Entity.VlkIdAttribute, value))
                    {
                        Entity.VlkIdAttribute = value;
                        AddConditionalIsDirty();
                        OnVlkIdAttributeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdAttribute);
                }
            }
        }

        /// <summary>
        /// Version is an ordinary string here. The setter tests only equality, never whether one
        /// version is newer than another.
        /// </summary>
        public string Version
        {
            get
            {
                return Entity?.Version;
            }
            set
            {
                if (Entity != null)
                {
                    OnVersionChanging(ref value);
                    if (!Equals(Entity.Version, value))
                    {
                        Entity.Version = value;
                        AddConditionalIsDirty();
                        OnVersionChanged();
                    }
                    RaisePropertyChanged(() => Version);
                }
            }
        }

        /// <summary>
        /// JsaId has no link in this class to JsaRefNo, JsaStatusId or LinkedJSACount; each is set
        /// on its own.
        /// </summary>
        public string JsaId
        {
            get
            {
                return Entity?.JsaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnJsaIdChanging(ref value);
                    if (!Equals(Entity.JsaId, value))
                    {
                        Entity.JsaId = value;
                        AddConditionalIsDirty();
                        OnJsaIdChanged();
                    }
                    RaisePropertyChanged(() => JsaId);
                }
            }
        }

        public string JsaUpdatedSite
        {
            get
            {
                return Entity?.JsaUpdatedSite;
            }
            set
            {
                if (Entity != null)
                {
                    OnJsaUpdatedSiteChanging(ref value);
                    if (!Equals(Entity.JsaUpdatedSite, value))
                    {
                        Entity.JsaUpdatedSite = value;
                        AddConditionalIsDirty();
                        OnJsaUpdatedSiteChanged();
                    }
                    RaisePropertyChanged(() => JsaUpdatedSite);
                }
            }
        }

        /// <summary>
        /// JsaRefNo is the only nullable int here, so with no Entity it reads null, while the link
        /// counts read zero.
        /// </summary>
        public int? JsaRefNo
        {
            get
            {
                return Entity?.JsaRefNo;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook receives int? by ref, so it may clear the number to null or replace
                    // it before the compare.
                    OnJsaRefNoChanging(ref value);
                    // A null JsaRefNo and a number are never equal, so moving between null and any
                    // number, zero included, marks the record dirty.
                    if (!Equals(Entity.JsaRefNo, value))
                    {
                        Entity.JsaRefNo = value;
                        AddConditionalIsDirty();
                        OnJsaRefNoChanged();
                    }
                    RaisePropertyChanged(() => JsaRefNo);
                }
            }
        }

        public string WorkPlanningId
        {
            get
            {
                return Entity?.WorkPlanningId;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkPlanningIdChanging(ref value);
                    if (!Equals(Entity.WorkPlanningId, value))
                    {
                        Entity.WorkPlanningId = value;
                        AddConditionalIsDirty();
                        OnWorkPlanningIdChanged();
                    }
                    RaisePropertyChanged(() => WorkPlanningId);
                }
            }
        }

        /// <summary>
        /// WorkPlanningNumber is a string, so "007" and "7" are different values, and switching
        /// between them is a change.
        /// </summary>
        public string WorkPlanningNumber
        {
            get
            {
                return Entity?.WorkPlanningNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkPlanningNumberChanging(ref value);
                    if (!Equals(Entity.WorkPlanningNumber, value))
                    {
                        Entity.WorkPlanningNumber = value;
                        AddConditionalIsDirty();
                        OnWorkPlanningNumberChanged();
                    }
                    RaisePropertyChanged(() => WorkPlanningNumber);
                }
            }
        }

        public string WorkPlanningStatusId
        {
            get
            {
                return Entity?.WorkPlanningStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkPlanningStatusIdChanging(ref value);
                    // WorkPlanningStatusId, WorkPlanningStatusName and WorkPlanningStatusColor are
                    // stored separately, so setting the id leaves the name and color as they were.
                    if (!Equals(Entity.WorkPlanningStatusId, value))
                    {
                        Entity.WorkPlanningStatusId = value;
                        AddConditionalIsDirty();
                        OnWorkPlanningStatusIdChanged();
                    }
                    RaisePropertyChanged(() => WorkPlanningStatusId);
                }
            }
        }

        public string WorkPlanningStatusName
        {
            get
            {
                return Entity?.WorkPlanningStatusName;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkPlanningStatusNameChanging(ref value);
                    if (!Equals(Entity.WorkPlanningStatusName, value))
                    {
                        Entity.WorkPlanningStatusName = value;
                        AddConditionalIsDirty();
                        OnWorkPlanningStatusNameChanged();
                    }
                    RaisePropertyChanged(() => WorkPlanningStatusName);
                }
            }
        }

        public string WorkPlanningStatusColor
        {
            get
            {
                return Entity?.WorkPlanningStatusColor;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkPlanningStatusColorChanging(ref value);
                    if (!Equals(Entity.WorkPlanningStatusColor, value))
                    {
                        Entity.WorkPlanningStatusColor = value;
                        AddConditionalIsDirty();
                        OnWorkPlanningStatusColorChanged();
                    }
                    RaisePropertyChanged(() => WorkPlanningStatusColor);
                }
            }
        }

        public string JsaStatusId
        {
            get
            {
                return Entity?.JsaStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    OnJsaStatusIdChanging(ref value);
                    if (!Equals(Entity.JsaStatusId, value))
                    {
                        Entity.JsaStatusId = value;
                        AddConditionalIsDirty();
                        OnJsaStatusIdChanged();
                    }
                    RaisePropertyChanged(() => JsaStatusId);
                }
            }
        }

        public string JsaStatusName
        {
            get
            {
                return Entity?.JsaStatusName;
            }
            set
            {
                if (Entity != null)
                {
                    OnJsaStatusNameChanging(ref value);
                    if (!Equals(Entity.JsaStatusName, value))
                    {
                        Entity.JsaStatusName = value;
                        AddConditionalIsDirty();
                        OnJsaStatusNameChanged();
                    }
                    RaisePropertyChanged(() => JsaStatusName);
                }
            }
        }

        /// <summary>
        /// Unlike the string properties, this getter never returns null, which is why the int-typed
        /// counts can be summed without checks.
        /// </summary>
        public int LinkedWorkOrderCount
        {
            get
            {
                // When there is no Entity, this count reads as zero rather than null, which means
                // the counts can always be added together.
                return Entity?.LinkedWorkOrderCount ?? default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedWorkOrderCountChanging(ref value);
                    // The counts are plain ints compared by value, so setting the same number
                    // again marks nothing dirty.
                    if (!Equals(Entity.LinkedWorkOrderCount, value))
                    {
                        // Any int, negative values included, is stored as given. No range check
                        // runs before the store.
                        Entity.LinkedWorkOrderCount = value;
                        AddConditionalIsDirty();
                        OnLinkedWorkOrderCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedWorkOrderCount);
                }
            }
        }

        public int LinkedJSACount
        {
            get
            {
                // This count reads as zero when there is no Entity, the same as the other counts,
                // which keeps the LinksCount sum safe to compute.
                return Entity?.LinkedJSACount ?? default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedJSACountChanging(ref value);
                    // For example, with LinkedJSACount at 2, setting 3 runs the full path: store,
                    // dirty mark, OnLinkedJSACountChanged, and then PropertyChanged for
                    // LinkedJSACount only, not for LinksCount.
                    if (!Equals(Entity.LinkedJSACount, value))
                    {
                        Entity.LinkedJSACount = value;
                        AddConditionalIsDirty();
                        OnLinkedJSACountChanged();
                    }
                    RaisePropertyChanged(() => LinkedJSACount);
                }
            }
        }

        public int LinkedCowCount
        {
            get
            {
                // This count reads as zero when there is no Entity. It is one of the three terms
                // added into LinksCount.
                return Entity?.LinkedCowCount ?? default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // The Cow count follows the same compare-then-store path, and its notification
                    // names only LinkedCowCount.
                    OnLinkedCowCountChanging(ref value);
                    if (!Equals(Entity.LinkedCowCount, value))
                    {
                        Entity.LinkedCowCount = value;
                        AddConditionalIsDirty();
                        OnLinkedCowCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedCowCount);
                }
            }
        }

        public int LinkedAttachmentCount
        {
            get
            {
                // This count reads as zero when there is no Entity. Unlike the other three counts,
                // it is not included in LinksCount.
                return Entity?.LinkedAttachmentCount ?? default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Changing LinkedAttachmentCount goes through the same hooks and dirty marking
                    // as the other counts.
                    OnLinkedAttachmentCountChanging(ref value);
                    if (!Equals(Entity.LinkedAttachmentCount, value))
                    {
                        Entity.LinkedAttachmentCount = value;
                        AddConditionalIsDirty();
                        OnLinkedAttachmentCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedAttachmentCount);
                }
            }
        }

        /// <summary>
        /// SsmId accepts null like every string here, and a stored null then reads back just as a
        /// missing Entity would.
        /// </summary>
        public string SsmId
        {
            get
            {
                return Entity?.SsmId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSsmIdChanging(ref value);
                    if (!Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                        OnSsmIdChanged();
                    }
                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        /// <summary>
        /// This value is kept in the view model rather than on Entity, so setting it never marks
        /// the record dirty. Set raises PropertyChanged only when the new value differs from the
        /// old one.
        /// </summary>
        public int LinksCount
        {
            // The getter reads the view model's own field, so it still works when Entity is null.
            get { return _linksCount; }
            // Set takes the field by ref so it can compare, assign and notify in one call. The
            // expression supplies the property name, as in the entity setters.
            set { Set(() => LinksCount, ref _linksCount, value); }
        }

        #endregion

        /// <summary>
        /// The wrapper always starts on a new, empty VesselEPermitResponse, so every field reads
        /// its default here: null for strings, dates and JsaRefNo, and zero for the counts.
        /// isStartMarkingDirty is passed straight to the base class, which decides from it whether
        /// edits made during setup count as changes.
        /// </summary>
        public VesselEPermitResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselEPermitResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any setup it does to the entity is already
            // in place when LinksCount is computed.
            OnCreated();
            // On the new empty entity, and with no count changed by OnCreated, the sum is 0 + 0 +
            // 0. LinksCount therefore starts at 0, and Set raises no notification because the
            // field already holds 0.
            OnInitialised();
        }

        #region Methods

        /// <summary>
        /// LinksCount is derived from three of the entity's counts and is not stored on the entity
        /// itself.
        /// </summary>
        private void OnInitialised()
        {
            // Only the linked job safety analyses, work orders and Cow items are summed here;
            // LinkedAttachmentCount is left out of the total. The sum is taken once, at
            // construction, so later changes to any of the three counts do not update LinksCount
            // unless it is set again. For example, 2 analyses, 3 work orders and 1 Cow item give
            // 6.
            LinksCount = LinkedJSACount + LinkedWorkOrderCount + LinkedCowCount;
        }

        #endregion
        /// <summary>
        /// Each declaration here is a partial method with a void return and no body. Under C#
        /// rules, if the class has no implementing declaration, both the call and the evaluation of
        /// its arguments are dropped, so an unimplemented hook adds no cost to its setter.
        /// </summary>
        partial void OnEphIdChanging(ref string value);
        /// <summary>
        /// A Changed hook runs only after a real change has been stored, and never for a repeated
        /// value.
        /// </summary>
        partial void OnEphIdChanged();
        partial void OnEpmIdChanging(ref string value);
        partial void OnEpmIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnFormNameChanging(ref string value);
        partial void OnFormNameChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref, so a hook can clear a date as well as change it.
        /// </summary>
        partial void OnReportDateChanging(ref DateTime? value);
        partial void OnReportDateChanged();
        partial void OnReportedByIdChanging(ref string value);
        partial void OnReportedByIdChanged();
        partial void OnReportedByChanging(ref string value);
        partial void OnReportedByChanged();
        partial void OnWorkLocationIdChanging(ref string value);
        partial void OnWorkLocationIdChanged();
        partial void OnWorkLocationNameChanging(ref string value);
        partial void OnWorkLocationNameChanged();
        partial void OnPermitFromDateChanging(ref DateTime? value);
        partial void OnPermitFromDateChanged();
        partial void OnPermitToDateChanging(ref DateTime? value);
        partial void OnPermitToDateChanged();
        partial void OnMlaIdStatusChanging(ref string value);
        partial void OnMlaIdStatusChanged();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged();
        partial void OnPermitNoChanging(ref string value);
        partial void OnPermitNoChanged();
        /// <summary>
        /// Replacing the reference in this hook changes which list object is compared and stored.
        /// It does not alter the items of the list that was passed in.
        /// </summary>
        partial void OnMappedRoleIdsChanging(ref List<string> value);
        partial void OnMappedRoleIdsChanged();
        partial void OnMlaIdNextStepChanging(ref string value);
        partial void OnMlaIdNextStepChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnVlkIdAttributeChanging(ref string value);
        partial void OnVlkIdAttributeChanged();
        partial void OnVersionChanging(ref string value);
        partial void OnVersionChanged();
        partial void OnJsaIdChanging(ref string value);
        partial void OnJsaIdChanged();
        partial void OnJsaUpdatedSiteChanging(ref string value);
        partial void OnJsaUpdatedSiteChanged();
        /// <summary>
        /// The JsaRefNo hook works on int?, so null is a value it can both receive and return.
        /// </summary>
        partial void OnJsaRefNoChanging(ref int? value);
        partial void OnJsaRefNoChanged();
        partial void OnWorkPlanningIdChanging(ref string value);
        partial void OnWorkPlanningIdChanged();
        partial void OnWorkPlanningNumberChanging(ref string value);
        partial void OnWorkPlanningNumberChanged();
        partial void OnWorkPlanningStatusIdChanging(ref string value);
        partial void OnWorkPlanningStatusIdChanged();
        partial void OnWorkPlanningStatusNameChanging(ref string value);
        partial void OnWorkPlanningStatusNameChanged();
        partial void OnWorkPlanningStatusColorChanging(ref string value);
        partial void OnWorkPlanningStatusColorChanged();
        partial void OnJsaStatusIdChanging(ref string value);
        partial void OnJsaStatusIdChanged();
        partial void OnJsaStatusNameChanging(ref string value);
        partial void OnJsaStatusNameChanged();
        /// <summary>
        /// The count hooks take a plain int by ref, so they can change the number but cannot make
        /// it null.
        /// </summary>
        partial void OnLinkedWorkOrderCountChanging(ref int value);
        partial void OnLinkedWorkOrderCountChanged();
        partial void OnLinkedJSACountChanging(ref int value);
        partial void OnLinkedJSACountChanged();
        partial void OnLinkedCowCountChanging(ref int value);
        partial void OnLinkedCowCountChanged();
        partial void OnLinkedAttachmentCountChanging(ref int value);
        partial void OnLinkedAttachmentCountChanged();
        /// <summary>
        /// The SsmId hook pair closes the list. Every entity-backed property has exactly one
        /// Changing and one Changed declaration here, and LinksCount has none.
        /// </summary>
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();

        /// <summary>
        /// Wraps a record that already exists. It calls the two-argument base constructor, so the
        /// dirty-tracking settings are whatever that overload applies, and it does not call
        /// OnCreated.
        /// </summary>
        public VesselEPermitResponseViewModel(VesselEPermitResponse entity, INavigationContext context)
            : base(entity, context)
        {
            // LinksCount comes from the supplied record's counts. For example, 1 analysis, 4 work
            // orders, 0 Cow items and 7 attachments give 5. If Entity is null, each count reads
            // zero and the total is 0.
            OnInitialised();
        }
    }
}
