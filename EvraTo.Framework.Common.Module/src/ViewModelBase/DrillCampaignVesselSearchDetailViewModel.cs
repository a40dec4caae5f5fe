/*
 * Wraps one drill campaign search result so a view can bind to it, and most of its properties pass
 * straight through to the wrapped entity. The constructor runs OnInitialised once. That step
 * computes the overdue and deactivation flags from the loaded values, parses the stored status key
 * into StatusEnum and cuts the due and last-done dates to their date part. A change of StatusEnum
 * then drives three methods that recompute the status colour, short code and description together
 * from the status and IsDeleted. These derived values live in the wrapper's own fields, not on the
 * entity, while the two interval text properties are rebuilt on every read.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignVesselSearchDetailViewModel : BaseEntityWrapper<DrillCampaignVesselSearchDetail>
    {
        /// <summary>
        /// These backing fields hold values computed on the wrapper itself. Their properties store
        /// into them through Set rather than into Entity, so the entity never carries them.
        /// </summary>
        bool _isOverDue;
        /// <summary>
        /// Starts as null, and that starting value decides whether the status update methods ever
        /// run, because StatusEnum calls them only when Set reports that the value changed.
        /// </summary>
        DrillCampaignStatus? _statusEnum;
        /// <summary>
        /// Holds the KPI default until UpdateStatusColor first runs.
        /// </summary>
        KPI _statusColor;
        String _statusShortCode;
        String _statusDescription;
        bool _isDeactivatedByOffice;
        bool _isCategoryDeactivated;
        /// <summary>
        /// OnInitialised does not touch this field; it changes only through the IsAlreadyLinked
        /// setter.
        /// </summary>
        bool _isAlreadyLinked;
        /// <summary>
        /// Builds the long interval text on each read from IntervalValue and IntervalTypeCodeDesc.
        /// The setters of those two properties notify only their own names, so a view bound to this
        /// text refreshes only when something else raises a notification for it.
        /// </summary>
        public string IntervalToolTip
        {
            get
            {
                // A null interval counts as zero, so both null and 0 show "No Interval". The later
                // null return is never reached, because the two branches cover every value.
                if (this.IntervalValue.GetValueOrDefault() == 0)
                {
                    // Both interval text properties return this same placeholder, so a view cannot
                    // tell a null interval from a zero one.
                    return "No Interval";
                }
                else if (this.IntervalValue.GetValueOrDefault() != 0)
                {
                    // The unit is made plural by adding "s" only when the value is more than one.
                    // For example, 1 with description "Month" gives "1 Month", and 3 gives "3
                    // Months". A negative value stays singular.
                    return this.IntervalValue.ToString() + " " + (IntervalValue > 1 ? this.IntervalTypeCodeDesc + "s" : this.IntervalTypeCodeDesc);
                }
                return null;
            }
        }
        /// <summary>
        /// Gives the short interval text, reading IntervalTypeShortCode where IntervalToolTip reads
        /// IntervalTypeCodeDesc. Like the tooltip, it has no backing field and is recomputed on
        /// every read.
        /// </summary>
        public string NoIntervalText
        {
            get
            {
                // Uses the same null-as-zero test as IntervalToolTip, so both properties agree on
                // when the placeholder appears. A value of -2 with short code "W" gives "-2 W".
                if (this.IntervalValue.GetValueOrDefault() == 0)
                {
                    return "No Interval";
                }
                else if (this.IntervalValue.GetValueOrDefault() != 0)
                {
                    // Short form for display, for example 3 with short code "M" gives "3 M". No
                    // plural is added here.
                    return this.IntervalValue.ToString() + " " + this.IntervalTypeShortCode;
                }
                return null;
            }
        }
        /// <summary>
        /// Turns a stored key into an enum member. EnumsHelper maps the key to a member name, and
        /// Enum.Parse then reads that name. An unknown key or a null name makes the parse throw
        /// rather than return a default.
        /// </summary>
        T GetEnum<T>(string id) where T : struct, IConvertible
        {
            // Enum.Parse returns a boxed value, and the cast unboxes it to T. typeof(T) is passed
            // to both the helper and the parse, so the key is looked up and read against the same
            // enum.
            return (T)Enum.Parse(typeof(T), EnumsHelper.GetEnumItemFromKeyValue(typeof(T), id));
        }

        /// <summary>
        /// Rescheduled is always a warning, whatever the IsDeleted value. Active, Completed and
        /// Inactive show success unless the row is deleted. A null or unlisted status shows as
        /// deactivated.
        /// </summary>
        void UpdateStatusColor(DrillCampaignStatus? staus)
        {
            // A null status would also fall through to the default case of the switch, so both
            // paths end with Deactivated. The outer check only makes that case explicit.
            if (staus != null)
            {
                switch (staus)
                {
                    case DrillCampaignStatus.Active:
                        // For example, Active with IsDeleted false gives Success, and with
                        // IsDeleted true gives Deactivated. This matches the "D" code and
                        // "Deleted" text set for the same case in the other two methods.
                        this.StatusColor = this.IsDeleted ? KPI.Deactivated : KPI.Success;
                        break;
                    case DrillCampaignStatus.Rescheduled:
                        // Rescheduled ignores IsDeleted in all three update methods, so a deleted
                        // rescheduled row still shows Warning, "RS" and the rescheduled
                        // description.
                        this.StatusColor = KPI.Warning;
                        break;
                    case DrillCampaignStatus.Completed:
                        this.StatusColor = this.IsDeleted ? KPI.Deactivated : KPI.Success;
                        break;
                    case DrillCampaignStatus.Inactive:
                        this.StatusColor = this.IsDeleted ? KPI.Deactivated : KPI.Success;
                        break;
                    default:
                        // Any DrillCampaignStatus member not listed above lands here.
                        this.StatusColor = KPI.Deactivated;
                        break;
                }
            }
            else
            {
                this.StatusColor = KPI.Deactivated;
            }
        }
        /// <summary>
        /// Deletion overrides the code with "D" for Active, Completed and Inactive, but not for
        /// Rescheduled. A null or unlisted status clears the code.
        /// </summary>
        void UpdateStatusShortCode(DrillCampaignStatus? staus)
        {
            // As in UpdateStatusColor, a null status and an unlisted member reach the same result,
            // here a null code.
            if (staus != null)
            {
                switch (staus)
                {
                    case DrillCampaignStatus.Active:
                        this.StatusShortCode = this.IsDeleted ? "D" : "A";
                        break;
                    case DrillCampaignStatus.Rescheduled:
                        this.StatusShortCode = "RS";
                        break;
                    case DrillCampaignStatus.Completed:
                        // Completed gives "CP" and Inactive gives "IP". Deletion collapses both of
                        // them, and Active, into the single code "D", so the short code alone
                        // cannot tell which status a deleted row had.
                        this.StatusShortCode = this.IsDeleted ? "D" : "CP";
                        break;
                    case DrillCampaignStatus.Inactive:
                        this.StatusShortCode = this.IsDeleted ? "D" : "IP";
                        break;
                    default:
                        this.StatusShortCode = null;
                        break;
                }
            }
            else
            {
                this.StatusShortCode = null;
            }
        }
        /// <summary>
        /// Follows the same deletion rule as the short code, so the colour, code and description
        /// stay consistent for each status. A null or unlisted status clears the text.
        /// </summary>
        void UpdateStatusDescription(DrillCampaignStatus? staus)
        {
            // The StatusEnum setter calls this method after UpdateStatusColor and
            // UpdateStatusShortCode, and each of the three reads IsDeleted at the moment of its
            // call.
            if (staus != null)
            {
                switch (staus)
                {
                    case DrillCampaignStatus.Active:
                        // The descriptions come from the enum's GetDescription, while the deleted
                        // text is a fixed literal.
                        this.StatusDescription = this.IsDeleted ? "Deleted" : DrillCampaignStatus.Active.GetDescription();
                        break;
                    case DrillCampaignStatus.Rescheduled:
                        // There is no "Deleted" override here, which matches the Rescheduled cases
                        // of the other two methods.
                        this.StatusDescription = DrillCampaignStatus.Rescheduled.GetDescription();
                        break;
                    case DrillCampaignStatus.Completed:
                        this.StatusDescription = this.IsDeleted ? "Deleted" : DrillCampaignStatus.Completed.GetDescription();
                        break;
                    case DrillCampaignStatus.Inactive:
                        this.StatusDescription = this.IsDeleted ? "Deleted" : DrillCampaignStatus.Inactive.GetDescription();
                        break;
                    default: this.StatusDescription = null;
                        break;
                }
            }
            else
            {
                this.StatusDescription = null;
            }
        }
        /// <summary>
        /// Every property below follows one pattern. With no Entity, the getter returns the type
        /// default and the setter does nothing. The row is marked dirty only when the value really
        /// changes, but the change notification is raised on every assignment, even with an equal
        /// value.
        /// </summary>
        public String VdcId
        {
            get { return this.Entity == null ? default(String) : this.Entity.VdcId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VdcId, value))
                    {
                        this.Entity.VdcId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VdcId);
                }
            }
        }
        /// <summary>
        /// Object.Equals boxes both nullable values, and two nulls compare equal. Clearing an
        /// already empty Category therefore neither writes the entity nor marks the row dirty,
        /// though it still raises the notification.
        /// </summary>
        public DrillCampaignCategory? Category
        {
            get { return this.Entity == null ? default(DrillCampaignCategory?) : this.Entity.Category; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Category, value))
                    {
                        this.Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Category);
                }
            }
        }
        public String GroupName
        {
            get { return this.Entity == null ? default(String) : this.Entity.GroupName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.GroupName, value))
                    {
                        this.Entity.GroupName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GroupName);
                }
            }
        }
        public String GroupId
        {
            get { return this.Entity == null ? default(String) : this.Entity.GroupId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.GroupId, value))
                    {
                        this.Entity.GroupId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GroupId);
                }
            }
        }

        public String Title
        {
            get { return this.Entity == null ? default(String) : this.Entity.Title; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Title);
                }
            }
        }

        public String RefNo
        {
            get { return this.Entity == null ? default(String) : this.Entity.RefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RefNo, value))
                    {
                        this.Entity.RefNo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RefNo);
                }
            }
        }
        /// <summary>
        /// IntervalToolTip and NoIntervalText both read this value, but setting it notifies only
        /// IntervalValue.
        /// </summary>
        public Int32? IntervalValue
        {
            get { return this.Entity == null ? default(Int32?) : this.Entity.IntervalValue; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IntervalValue, value))
                    {
                        this.Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalValue);
                }
            }
        }

        /// <summary>
        /// Neither interval text property reads IntervalType, because they use IntervalTypeCodeDesc
        /// and IntervalTypeShortCode instead. Changing only this value leaves both texts as they
        /// were.
        /// </summary>
        public String IntervalType
        {
            get { return this.Entity == null ? default(String) : this.Entity.IntervalType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IntervalType, value))
                    {
                        this.Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalType);
                }
            }
        }
        /// <summary>
        /// NoIntervalText places this code after the number, with one space between them.
        /// </summary>
        public String IntervalTypeShortCode
        {
            get { return this.Entity == null ? default(String) : this.Entity.IntervalTypeShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IntervalTypeShortCode, value))
                    {
                        this.Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalTypeShortCode);
                }
            }
        }
        public String Responsibility
        {
            get { return this.Entity == null ? default(String) : this.Entity.Responsibility; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Responsibility, value))
                    {
                        this.Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Responsibility);
                }
            }
        }
        /// <summary>
        /// CurrentdueDate is the date the overdue check compares with today.
        /// </summary>
        public DateTime? CurrentdueDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.CurrentdueDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CurrentdueDate, value))
                    {
                        // A value assigned here keeps its time part, because only OnInitialised
                        // cuts dates to midnight and it runs once, in the constructor.
                        this.Entity.CurrentdueDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurrentdueDate);
                }
            }
        }
        /// <summary>
        /// Unlike CurrentdueDate and LastDoneDate, this date is never cut by OnInitialised, so it
        /// keeps whatever time part the entity was loaded with.
        /// </summary>
        public DateTime? DueDateBeforeResc
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.DueDateBeforeResc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DueDateBeforeResc, value))
                    {
                        this.Entity.DueDateBeforeResc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DueDateBeforeResc);
                }
            }
        }
        /// <summary>
        /// Cut to its date part at construction. It plays no part in the overdue check.
        /// </summary>
        public DateTime? LastDoneDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.LastDoneDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LastDoneDate, value))
                    {
                        this.Entity.LastDoneDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastDoneDate);
                }
            }
        }
        public String ResponsibilityShortCode
        {
            get { return this.Entity == null ? default(String) : this.Entity.ResponsibilityShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponsibilityShortCode, value))
                    {
                        this.Entity.ResponsibilityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibilityShortCode);
                }
            }
        }
        /// <summary>
        /// Object.Equals boxes the two Booleans and compares their values, so assigning false over
        /// false leaves the dirty state alone.
        /// </summary>
        public Boolean IsStanding
        {
            get { return this.Entity == null ? default(Boolean) : this.Entity.IsStanding; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsStanding, value))
                    {
                        this.Entity.IsStanding = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsStanding);
                }
            }
        }
        public string VdcDescription
        {
            get { return this.Entity == null ? default(String) : this.Entity.VdcDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VdcDescription, value))
                    {
                        this.Entity.VdcDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VdcDescription);
                }
            }
        }
        /// <summary>
        /// Status holds the stored key text that OnInitialised parses into StatusEnum and compares
        /// with the completed key. Assigning it later does not update StatusEnum or IsOverDue.
        /// </summary>
        public String Status
        {
            get { return this.Entity == null ? default(String) : this.Entity.Status; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }
        public Boolean IsCritical
        {
            get { return this.Entity == null ? default(Boolean) : this.Entity.IsCritical; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }
        /// <summary>
        /// Like DueDateBeforeResc, this date and ReqRescheduledDate keep their loaded time part,
        /// because OnInitialised does not touch them.
        /// </summary>
        public DateTime? RescheduledDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.RescheduledDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RescheduledDate, value))
                    {
                        this.Entity.RescheduledDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RescheduledDate);
                }
            }
        }
        public DateTime? ReqRescheduledDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.ReqRescheduledDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ReqRescheduledDate, value))
                    {
                        this.Entity.ReqRescheduledDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReqRescheduledDate);
                }
            }
        }
        public String DcdId
        {
            get { return this.Entity == null ? default(String) : this.Entity.DcdId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DcdId, value))
                    {
                        this.Entity.DcdId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DcdId);
                }
            }
        }
        public String Remark
        {
            get { return this.Entity == null ? default(String) : this.Entity.Remark; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Remark, value))
                    {
                        this.Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Remark);
                }
            }
        }
        /// <summary>
        /// IntervalToolTip uses this text as it is for an interval of 1 and adds "s" to it for any
        /// interval above 1.
        /// </summary>
        public String IntervalTypeCodeDesc
        {
            get { return this.Entity == null ? default(String) : this.Entity.IntervalTypeCodeDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IntervalTypeCodeDesc, value))
                    {
                        this.Entity.IntervalTypeCodeDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalTypeCodeDesc);
                }
            }
        }
        public String TypeName
        {
            get { return this.Entity == null ? default(String) : this.Entity.TypeName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TypeName, value))
                    {
                        this.Entity.TypeName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TypeName);
                }
            }
        }
        public String CategoryName
        {
            get { return this.Entity == null ? default(String) : this.Entity.CategoryName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }
        public String Reason
        {
            get { return this.Entity == null ? default(String) : this.Entity.Reason; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Reason, value))
                    {
                        this.Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Reason);
                }
            }
        }
        /// <summary>
        /// IsDeleted drives the status colour, code and description. Changing it does not re-run
        /// the Update methods here, so those values stay as they were last computed.
        /// </summary>
        public Boolean IsDeleted
        {
            get { return this.Entity == null ? default(Boolean) : this.Entity.IsDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        public String ReasonToDelete
        {
            get { return this.Entity == null ? default(String) : this.Entity.ReasonToDelete; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ReasonToDelete, value))
                    {
                        this.Entity.ReasonToDelete = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReasonToDelete);
                }
            }
        }
        /// <summary>
        /// CategoryDeleted, GroupDeleted and TypeDeleted together feed IsCategoryDeactivated in
        /// OnInitialised.
        /// </summary>
        public Boolean CategoryDeleted
        {
            get { return this.Entity == null ? default(Boolean) : this.Entity.CategoryDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CategoryDeleted, value))
                    {
                        this.Entity.CategoryDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CategoryDeleted);
                }
            }
        }
        public Boolean GroupDeleted
        {
            get { return this.Entity == null ? default(Boolean) : this.Entity.GroupDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.GroupDeleted, value))
                    {
                        this.Entity.GroupDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GroupDeleted);
                }
            }
        }
        /// <summary>
        /// Changing any of the three category-side flags after construction does not recompute
        /// IsCategoryDeactivated, because only OnInitialised derives it.
        /// </summary>
        public Boolean TypeDeleted
        {
            get { return this.Entity == null ? default(Boolean) : this.Entity.TypeDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TypeDeleted, value))
                    {
                        this.Entity.TypeDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TypeDeleted);
                }
            }
        }
        /// <summary>
        /// MappingDeleted and DcdDeleted feed IsDeactivatedByOffice in OnInitialised, which takes
        /// priority over the category flag.
        /// </summary>
        public Boolean MappingDeleted
        {
            get { return this.Entity == null ? default(Boolean) : this.Entity.MappingDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.MappingDeleted, value))
                    {
                        this.Entity.MappingDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MappingDeleted);
                }
            }
        }
        /// <summary>
        /// In the same way, IsDeactivatedByOffice is computed only in OnInitialised, so setting
        /// this value later leaves that flag unchanged.
        /// </summary>
        public Boolean DcdDeleted
        {
            get { return this.Entity == null ? default(Boolean) : this.Entity.DcdDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DcdDeleted, value))
                    {
                        this.Entity.DcdDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DcdDeleted);
                }
            }
        }
        /// <summary>
        /// Derives the state shown in the grid from the entity as loaded. It reads Entity without a
        /// null check, so it requires an entity to be present.
        /// </summary>
        void OnInitialised()
        {
            // Overdue needs a non-blank status other than the completed key and a due date
            // strictly before today's date. A drill due today is not overdue, and one with no due
            // date never is. This runs before the dates below are cut to midnight, so the due
            // date's time part does not affect the result, because it is compared with
            // DateTime.Now.Date.
            this.IsOverDue = !String.IsNullOrWhiteSpace(this.Status) && this.Status != DrillCampaignStatus.Completed.GetKeyValue() && this.CurrentdueDate.HasValue && this.CurrentdueDate.Value < DateTime.Now.Date;
            // The status enum is parsed only for rows that are not new, so a new row keeps a null
            // StatusEnum even if Status holds text.
            if (!this.IsNew)
            {
                // A blank Status skips parsing. StatusEnum then stays null, and the status colour,
                // code and description keep their field defaults.
                if (!String.IsNullOrWhiteSpace(this.Status))
                {
                    // GetEnum throws if Status holds a key that EnumsHelper cannot map to a
                    // DrillCampaignStatus member.
                    this.StatusEnum = this.GetEnum<DrillCampaignStatus>(this.Status);
                }

            }
            // The two flags exclude each other. A deleted Dcd record or mapping wins, and the
            // category flag is set only when neither of those is deleted. Neither flag is ever set
            // back to false here.
            if (DcdDeleted || MappingDeleted)
            {
                // For example, DcdDeleted true together with CategoryDeleted true gives
                // IsDeactivatedByOffice true. IsCategoryDeactivated stays at false, its starting
                // value, since this method runs once for each new wrapper.
                IsDeactivatedByOffice = true;
            }
            else if (GroupDeleted || CategoryDeleted || TypeDeleted)
            {
                IsCategoryDeactivated = true;
            }
            // The due and last-done dates keep only their date part. They are written to Entity
            // directly rather than through the property setters, so this normalisation does not
            // mark the row dirty and raises no change notification.
            Entity.CurrentdueDate = Entity.CurrentdueDate?.Date;
            // Null dates stay null through the ?. operator. A due date of 14:30 becomes 00:00 of
            // the same day.
            Entity.LastDoneDate = Entity.LastDoneDate?.Date;


        }

        public bool IsCategoryDeactivated
        {
            get { return _isCategoryDeactivated; }
            set { Set(() => IsCategoryDeactivated, ref _isCategoryDeactivated, value); }
        }

        public bool IsDeactivatedByOffice
        {
            get { return _isDeactivatedByOffice; }
            set { Set(() => IsDeactivatedByOffice, ref _isDeactivatedByOffice, value); }
        }

        /// <summary>
        /// Computed once in OnInitialised against the date at construction time, so a wrapper kept
        /// past midnight does not turn overdue by itself.
        /// </summary>
        public bool IsOverDue
        {
            get { return _isOverDue; }
            set { Set(() => IsOverDue, ref _isOverDue, value); }
        }

        /// <summary>
        /// StatusColor, StatusShortCode and StatusDescription have public setters. A direct
        /// assignment to any of them lasts only until the next StatusEnum change, which overwrites
        /// all three.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set { Set(() => StatusColor, ref _statusColor, value); }
        }

        /// <summary>
        /// Holds a GetDescription result, the literal "Deleted", or null.
        /// </summary>
        public String StatusDescription
        {
            get { return _statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }

        /// <summary>
        /// Because _statusEnum starts null, assigning null to a fresh wrapper never triggers the
        /// update methods. The three status values are first filled when a non-null status arrives.
        /// Moving from a status back to null runs the methods with null, which gives Deactivated, a
        /// null code and a null description.
        /// </summary>
        public DrillCampaignStatus? StatusEnum
        {
            get { return _statusEnum; }
            set
            {
                // The update methods run only when Set reports a change. Assigning the same status
                // again, for example after IsDeleted changed, does not refresh the colour, code or
                // description.
                if (Set(() => StatusEnum, ref _statusEnum, value))
                {
                    UpdateStatusColor(value);
                    UpdateStatusShortCode(value);
                    UpdateStatusDescription(value);
                }
            }
        }

        /// <summary>
        /// Holds one of "A", "RS", "CP", "IP" or "D", or null, as chosen by UpdateStatusShortCode.
        /// </summary>
        public String StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }
        /// <summary>
        /// OnInitialised runs after the base constructor has finished, so the derived flags, the
        /// parsed status and the cut dates are set before the constructor returns. The literal
        /// false and true are passed to the base unchanged for every instance.
        /// </summary>
        public DrillCampaignVesselSearchDetailViewModel(DrillCampaignVesselSearchDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes true for isStartMarkingDirty and otherwise behaves the same as the three-argument
        /// constructor.
        /// </summary>
        public DrillCampaignVesselSearchDetailViewModel(DrillCampaignVesselSearchDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Unlike the Set-based properties above, this setter assigns the field and raises the
        /// notification on every call, even when the value is unchanged.
        /// </summary>
        public bool IsAlreadyLinked
        {
            get { return _isAlreadyLinked; }
            set
            {
                _isAlreadyLinked = value;
                RaisePropertyChanged(() => IsAlreadyLinked);
            }
        }
    }
}
