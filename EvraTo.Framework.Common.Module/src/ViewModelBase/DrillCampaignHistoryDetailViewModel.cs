/*
 * Wraps one DrillCampaignHistoryDetail record for a bindable view. Each pass-through property
 * reads from the held entity and writes back to it, marks the wrapper dirty on a real change, and
 * raises a change notice. The constructors hand the entity to BaseEntityWrapper and then run
 * OnInitialised, which works out the overdue flag and status colour once and registers the
 * validation rules. ExecuteSave sends the entity to the drill and campaign service's
 * ReportDrillCampaign, and the success messages are built from the category name. Two commands,
 * created on first use, open the drill history dialog for the same vessel and ids, and they differ
 * only in the category they pass. Changes of FromDate and CompletedDate call partial hooks
 * declared at the end of the class.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Images;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignHistoryDetailViewModel : BaseEntityWrapper<DrillCampaignHistoryDetail>
    {
        #region Fields
        /// <summary>
        /// Public delegate field, so callers can assign or replace it directly.
        /// </summary>
        public Action<DrillCampaignHistoryDetailViewModel> OnSelectionChanged;
        private DrillCampaignCategory? _category;
        private bool _isSelected;
        private bool _isSelectionEnabled;
        private bool _isDeleted;
        /// <summary>
        /// Backing field for StatusColor. It holds the KPI default until OnInitialised sets Green
        /// or other code assigns it.
        /// </summary>
        private KPI _statusColor;
        /// <summary>
        /// Backing field for IsOverDue. It stays false unless OnInitialised finds a due date before
        /// today or the public setter is used.
        /// </summary>
        private bool _isOverDue;

        /// <summary>
        /// Stays null until ShowDrillDetailsCommand is first read. The getter then stores the
        /// command here so every later read returns the same instance.
        /// </summary>
        private RelayCommand _showDrillDetailsCommand;
        /// <summary>
        /// Filled the same way by ShowTestDetailsCommand on its first read.
        /// </summary>
        private RelayCommand _showTestDetailsCommand;
        #endregion


        #region Properties
        /// <summary>
        /// Plain pass-through to the entity. The setter pattern described below applies to it
        /// unchanged.
        /// </summary>
        public string VdhId
        {
            get
            {
                // With no Entity the getter returns the type's default instead of throwing.
                return Entity == null ? default(string) : this.Entity.VdhId;
            }
            // Every setter follows the same pattern. With no Entity the assignment is ignored. The
            // dirty flag is added only on a real change, but the change notice is raised even when
            // the value is unchanged.
            set
            {
                if (Entity != null)
                {
                    // For strings, object.Equals does an ordinal, case-sensitive comparison.
                    // Changing "abc" to "ABC" therefore counts as a change and marks the wrapper
                    // dirty. Changing null to an empty string also counts as a change.
                    if (!object.Equals(Entity.VdhId, value))
                    {
                        this.Entity.VdhId = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notice sits inside the Entity check. A wrapper with no entity raises
                    // nothing, so bound controls keep showing the default.
                    this.RaisePropertyChanged(() => this.VdhId);
                }
            }
        }

        public string VdcId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.VdcId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdcId, value))
                    {
                        this.Entity.VdcId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VdcId);
                }
            }
        }

        /// <summary>
        /// DateTime? values are compared by their boxed values, and DateTime equality looks only at
        /// ticks. Two values that differ only in DateTimeKind count as equal, so neither the dirty
        /// flag nor the hook fires.
        /// </summary>
        public DateTime? CompletedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.CompletedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedDate, value))
                    {
                        // The entity is updated and the dirty flag added before the hook runs, so
                        // OnCompletedDateChanged already sees the new date. The change notice
                        // comes after the hook.
                        this.Entity.CompletedDate = value;
                        this.AddConditionalIsDirty();

                        // Runs only when the value actually changes. Assigning the same completion
                        // date again does not trigger the follow-up work.
                        OnCompletedDateChanged();
                    }

                    // Only CompletedDate is raised here. TotalHours and the completion-date rule
                    // change only if the hook, or other code, updates them.
                    this.RaisePropertyChanged(() => this.CompletedDate);
                }
            }
        }

        public string Remarks
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        this.Entity.Remarks = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        /// <summary>
        /// Used once, in OnInitialised, to work out IsOverDue. A later change here updates the
        /// entity and raises DueDate only.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.DueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        /// <summary>
        /// Boxed int? values compare by value. Going from null to 0 is a change, while assigning 3
        /// over 3 adds no dirty flag.
        /// </summary>
        public int? IntervalValue
        {
            get
            {
                return Entity == null ? default(int?) : this.Entity.IntervalValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        this.Entity.IntervalValue = value;
                        this.AddConditionalIsDirty();
                    }

                    // IntervalTypeAndValue depends on this value, but only IntervalValue is
                    // raised. A bound combined label stays stale until IntervalTypeAndValue is
                    // raised by name.
                    this.RaisePropertyChanged(() => this.IntervalValue);
                }
            }
        }

        public string IntervalType
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.IntervalType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalType, value))
                    {
                        this.Entity.IntervalType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IntervalType);
                }
            }
        }

        /// <summary>
        /// The second input to IntervalTypeAndValue. As with IntervalValue, this setter raises no
        /// notice for the combined text.
        /// </summary>
        public string IntervalTypeShortCode
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.IntervalTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeShortCode, value))
                    {
                        this.Entity.IntervalTypeShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IntervalTypeShortCode);
                }
            }
        }

        public string Title
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.Title;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Title);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string ResponsibilityDesc
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.ResponsibilityDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibilityDesc, value))
                    {
                        this.Entity.ResponsibilityDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponsibilityDesc);
                }
            }
        }

        /// <summary>
        /// The bool is boxed for the comparison, and equal values compare as equal, so assigning
        /// the current value adds no dirty flag.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        public string GroupName
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.GroupName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupName, value))
                    {
                        this.Entity.GroupName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GroupName);
                }
            }
        }

        public string GroupId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.GroupId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupId, value))
                    {
                        this.Entity.GroupId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GroupId);
                }
            }
        }

        public bool HasAttachedment
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.HasAttachedment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasAttachedment, value))
                    {
                        this.Entity.HasAttachedment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HasAttachedment);
                }
            }
        }

        public string IntervalTypeCode
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.IntervalTypeCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeCode, value))
                    {
                        this.Entity.IntervalTypeCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IntervalTypeCode);
                }
            }
        }

        /// <summary>
        /// The DclIdResult rule compares this value with the Test key. The setter raises only
        /// CategoryId, so nothing here prompts the result rule to run again.
        /// </summary>
        public string CategoryId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.CategoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        this.Entity.CategoryId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CategoryId);
                }
            }
        }

        public string CategoryName
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.CategoryName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        public string TypeName
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.TypeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeName, value))
                    {
                        this.Entity.TypeName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TypeName);
                }
            }
        }

        public string Purpose
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.Purpose;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Purpose, value))
                    {
                        this.Entity.Purpose = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Purpose);
                }
            }
        }

        public bool IsReportDoneCompleted
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsReportDoneCompleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReportDoneCompleted, value))
                    {
                        this.Entity.IsReportDoneCompleted = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsReportDoneCompleted);
                }
            }
        }

        public string RefrenceNumber
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.RefrenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RefrenceNumber, value))
                    {
                        this.Entity.RefrenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RefrenceNumber);
                }
            }
        }

        /// <summary>
        /// A non-blank StatusId at construction time decides both IsOverDue and StatusColor. A
        /// blank or missing one leaves IsOverDue false and the colour at its default.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string StatusShortCode
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        this.Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        public string SubCategory
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.SubCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubCategory, value))
                    {
                        this.Entity.SubCategory = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SubCategory);
                }
            }
        }

        public string VmaId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.VmaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        this.Entity.VmaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmaId);
                }
            }
        }

        public string PtrId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        public string DclIdResult
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.DclIdResult;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DclIdResult, value))
                    {
                        this.Entity.DclIdResult = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DclIdResult);
                }
            }
        }

        public string Result
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.Result;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Result, value))
                    {
                        this.Entity.Result = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Result);
                }
            }
        }

        public string ReportedBy
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.ReportedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportedBy, value))
                    {
                        this.Entity.ReportedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportedBy);
                }
            }
        }

        public string DcdId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.DcdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DcdId, value))
                    {
                        this.Entity.DcdId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DcdId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// FromDate follows the same order as CompletedDate: the entity is written and marked
        /// dirty, then the hook runs, then the notice is raised.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.FromDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();

                        // As with CompletedDate, the follow-up runs only on a real change of the
                        // start date.
                        OnFromDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        /// <summary>
        /// Unlike FromDate, this setter has no hook. CalculateTotalHours also reads FromDate and
        /// CompletedDate, not ToDate, so ToDate plays no part in the stored total.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.ToDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// Decimal equality compares numeric value and ignores scale, so replacing 8.0 with 8.00 is
        /// not a change and adds no dirty flag. The completion-date rule reads this stored value.
        /// </summary>
        public decimal? TotalHours
        {
            get
            {
                return Entity == null ? default(decimal?) : this.Entity.TotalHours;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalHours, value))
                    {
                        this.Entity.TotalHours = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalHours);
                }
            }
        }

        /// <summary>
        /// A three-state value. Null, false and true are all distinct, so moving from null to false
        /// marks the wrapper dirty.
        /// </summary>
        public bool? ConsiderPreviousDay
        {
            get
            {
                return Entity == null ? default(bool?) : this.Entity.ConsiderPreviousDay;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConsiderPreviousDay, value))
                    {
                        this.Entity.ConsiderPreviousDay = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ConsiderPreviousDay);
                }
            }
        }

        /// <summary>
        /// Kept apart from FromDate. This setter calls no hook, and neither CalculateTotalHours nor
        /// the validation rules read it.
        /// </summary>
        public DateTime? DrillFromDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.DrillFromDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrillFromDate, value))
                    {
                        this.Entity.DrillFromDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DrillFromDate);
                }
            }
        }

        public string DclIdScheduleBasedOn
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.DclIdScheduleBasedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DclIdScheduleBasedOn, value))
                    {
                        this.Entity.DclIdScheduleBasedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DclIdScheduleBasedOn);
                }
            }
        }
        #endregion


        #region Contructors

        /// <summary>
        /// Passes true for isStartMarkingDirty, so callers using this form get the same behaviour
        /// as passing true to the next constructor.
        /// </summary>
        public DrillCampaignHistoryDetailViewModel(DrillCampaignHistoryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity.
        /// </summary>
        public DrillCampaignHistoryDetailViewModel(DrillCampaignHistoryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so the getters read real
            // values here. With a null entity every getter gives its default, IsOverDue stays
            // false and StatusColor is left unset.
            OnInitialised();
        }

        /// <summary>
        /// Always starts from a new, empty DrillCampaignHistoryDetail. Every getter then returns
        /// the entity's defaults until values are assigned.
        /// </summary>
        public DrillCampaignHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DrillCampaignHistoryDetail(), context, true, isStartMarkingDirty, true)
        {
            // The third base argument is true here and false when an existing entity is wrapped.
            // Otherwise both paths run the same OnInitialised.
            OnInitialised();
        }
        /// <summary>
        /// Runs once, from the constructor, against the entity held at that moment. IsOverDue and
        /// StatusColor are not worked out again when StatusId or DueDate change later.
        /// </summary>
        private void OnInitialised()
        {
            // The ternary applies to the whole && chain. The record is overdue only when it has a
            // status other than Deleted and a due date before today's midnight. A due date of
            // today counts as on time, and a missing status or due date gives false.
            IsOverDue = !string.IsNullOrWhiteSpace(StatusId) && StatusId != EnumsHelper.GetKeyValue(DrillCampaignStatus.Deleted) && DueDate.HasValue ? this.DueDate.Value < DateTime.Now.Date : false;

            // Registers the property rules once per instance. A second call would register them
            // again.
            this.AddValidations();

            // Green is set only when a status is present. With no status, StatusColor keeps its
            // default.
            if (!string.IsNullOrWhiteSpace(StatusId))
            {
                // The StatusColor setter raises its notice on every assignment, even during
                // construction, before any binding exists.
                this.StatusColor = KPI.Green;
            }
        }

        #endregion

        /// <summary>
        /// A null IntervalValue becomes an empty string. For example, 3 and "M" give "3 M", while
        /// null and "M" give " M".
        /// </summary>
        public string IntervalTypeAndValue
        {
            // IntervalTypeShortCode is joined as it stands. For example, 3 with a null short code
            // gives "3 " with a trailing space, and an entity with neither value gives a single
            // space.
            get
            {
                // The text is built on each read, and no change notice is raised for it. Bindings
                // refresh only when this property is raised by name.
                return this.IntervalValue.ToString() + " " + this.IntervalTypeShortCode;
            }
        }

        #region Commands

        /// <summary>
        /// The command is created on first use and reused afterwards.
        /// </summary>
        public RelayCommand ShowDrillDetailsCommand
        {
            get
            {
                // RelayCommand built from an action alone has no can-execute check, so the command
                // is always enabled.
                return _showDrillDetailsCommand ?? (_showDrillDetailsCommand = new RelayCommand(ShowDrillCampaignDetail));
            }
        }

        public RelayCommand ShowTestDetailsCommand
        {
            get
            {
                // Same creation-on-first-read pattern as the drill command, bound to
                // ShowTestDetail.
                return _showTestDetailsCommand ?? (_showTestDetailsCommand = new RelayCommand(ShowTestDetail));
            }
        }
        #endregion

        #region Execute
        /// <summary>
        /// Saving reports the record through the drill and campaign service. The true flag is
        /// passed on every save.
        /// </summary>
        protected override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<DrillCampaignHistoryDetail>> ExecuteSave(DrillCampaignHistoryDetail entity,
            CancellationToken token)
        {
            // Works on the entity handed in by the base class and passes the caller's token
            // through. The service's task is returned directly without awaiting, so its outcome
            // reaches the base class unchanged.
            return VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.ReportDrillCampaign(entity, true, token);

        }

        /// <summary>
        /// New records and updates show the same message, built from the category name. A null
        /// CategoryName leaves only the fixed text.
        /// </summary>
        protected override string GetSuccessCreateMessage(DrillCampaignHistoryDetail entity)
        {
            // CategoryName is inserted as it stands. For example, a category named "Fire" gives
            // "Fire reported sucessfully.".
            return string.Format("{0} reported sucessfully.", entity.CategoryName);
        }

        protected override string GetSuccessSaveMessage(DrillCampaignHistoryDetail entity)
        {
            // Builds exactly the same text as the create message, so a user cannot tell a new
            // record from an update by the message.
            return string.Format("{0} reported sucessfully.", entity.CategoryName);
        }
        #endregion

        #region CustomMethods

        /// <summary>
        /// Clears the total first, so a value from an earlier pair of dates is dropped as soon as
        /// either date is missing. The 24-hour rule on CompletedDate then passes, because it only
        /// checks a total that has a value.
        /// </summary>
        private void CalculateTotalHours()
        {
            // The total goes through the TotalHours setter. Clearing it and then storing the same
            // total again counts as two changes, so the wrapper is marked dirty even when the
            // final total equals the old one. With no entity, both assignments are ignored.
            this.TotalHours = null;

            // Both dates are needed. A start date with no completion date, or the reverse, leaves
            // the total at null.
            if (this.FromDate.HasValue && this.CompletedDate.HasValue)
            {
                // Both dates go through WorkAndRestDateCalculator before the difference is taken.
                // The stored total is therefore the calculator's result, not a plain CompletedDate
                // minus FromDate.
                DateTime eDate = WorkAndRestDateCalculator.GetCompletedDate(this.CompletedDate.Value);
                DateTime sDate = WorkAndRestDateCalculator.GetStartDate(this.FromDate.Value);
                // The result is stored through the setter, which raises TotalHours. The
                // completion-date rule reads this stored value instead of computing the difference
                // itself.
                this.TotalHours = WorkAndRestDateCalculator.GetTotalHours(sDate, eDate);
            }
        }

        #endregion  

        #region Validation
        /// <summary>
        /// Each call pairs a property, named by its expression, with a function that returns an
        /// error text, or null or an empty string when the value passes. OnInitialised calls this
        /// method.
        /// </summary>
        private void AddValidations()
        {
            // A remark that is only whitespace counts as blank.
            AddPropertyValidation(() => this.Remarks, () =>
            {
                if (string.IsNullOrWhiteSpace(this.Remarks))
                {
                    // Example: a Remarks value of "   " fails with this text. Any non-blank remark
                    // returns null.
                    return "Remark cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => this.DclIdResult, () =>
            {
                // A result is required only when the category is Test. A blank or other CategoryId
                // never fails this check.
                if (!string.IsNullOrWhiteSpace(this.CategoryId) && this.CategoryId == EnumsHelper.GetKeyValue(DrillCampaignCategory.Test) && string.IsNullOrWhiteSpace(this.DclIdResult))
                {
                    // Example: with CategoryId equal to the Test key and DclIdResult null or
                    // blank, this text is returned. With a Campaign key the same empty result
                    // passes.
                    return "Result cannot be blank.";
                }

                return null;
            });

            // Unlike the other rules, this one returns string.Empty rather than null when the
            // start date is present.
            AddPropertyValidation(() => this.FromDate, () => !this.FromDate.HasValue ? "Start Date cannot be blank." : string.Empty);

            // The checks run in order and only the first failure is reported: blank date, then
            // completion before start, then a span of more than 24 hours.
            AddPropertyValidation(() => this.CompletedDate, () =>
            {
                if (!this.CompletedDate.HasValue)
                {
                    // Checked first, so a missing completion date reports only this message even
                    // when the start date is missing too.
                    return "Completion date cannot be blank.";
                }
                else if (this.CompletedDate.HasValue && this.FromDate.HasValue && this.CompletedDate.Value < this.FromDate.Value)
                {
                    // Example: start 08:00 and completion 07:00 on the same day fails here. If
                    // either date is missing, the comparison is skipped.
                    return "Completion date cannot be less than start date.";
                }
                else if (this.TotalHours.HasValue && this.TotalHours.Value > 24)
                {
                    // TotalHours is not recomputed here, so the check reflects the total last
                    // stored. For example, 24 passes and 24.5 fails, and a null total passes.
                    return "Completion Date cannot be more than 24 hours apart from Start Date."; 
                }

                return null;
            });
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Opens the history dialog for the same vessel and ids. The category passed in
        /// SharedObject is the Campaign description.
        /// </summary>
        private void ShowDrillCampaignDetail()
        {
            // A new parameter is built on each run from the current VdcId, VdhId and VesselId.
            // SharedObject is a fresh, empty DrillCampaignHistoryDetail with only CategoryName
            // filled, not this wrapper's entity.
            VMService.ModuleNavigationService.DrillsAndCampaigns.NavigateDrillHistoryDialog(NavigationContext, new DrillsAndCampaignsParameter()
            {
                VdcId = this.VdcId,
                VdhId = this.VdhId,
                VesselId = this.VesselId,
                SharedObject = new DrillCampaignHistoryDetail()
                {
                    CategoryName = EnumsHelper.GetDescription(DrillCampaignCategory.Campaign)
                }
            });
        }

        /// <summary>
        /// Opens the same dialog as above. The only difference is that SharedObject carries the
        /// Test category description.
        /// </summary>
        private void ShowTestDetail()
        {
            // GetDescription supplies the category's description text for the dialog, while the
            // validation rule compares CategoryId against GetKeyValue. The two helpers give
            // different kinds of value for the same enum member.
            VMService.ModuleNavigationService.DrillsAndCampaigns.NavigateDrillHistoryDialog(NavigationContext, new DrillsAndCampaignsParameter()
            {
                VdcId = this.VdcId,
                VdhId = this.VdhId,
                VesselId = this.VesselId,
                SharedObject = new DrillCampaignHistoryDetail()
                {
                    CategoryName = EnumsHelper.GetDescription(DrillCampaignCategory.Test)
                }
            });
        }
        #endregion
        /// <summary>
        /// Called from the CompletedDate setter after a real change. If no part of the class gives
        /// it a body, the call has no effect.
        /// </summary>
        partial void OnCompletedDateChanged();
        /// <summary>
        /// Called from the FromDate setter after a real change. Like the hook above, it does
        /// nothing unless another part of the class implements it.
        /// </summary>
        partial void OnFromDateChanged();

        /// <summary>
        /// Not stored on the entity, so it is neither saved nor marked dirty.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                // Raised on every assignment, even when the colour is unchanged, unlike IsDeleted
                // and IsSelectionEnabled, which go through Set.
                RaisePropertyChanged(() => StatusColor);
            }
        }

        /// <summary>
        /// The public setter lets other code replace the value worked out in OnInitialised. Nothing
        /// in this class recalculates it afterwards.
        /// </summary>
        public bool IsOverDue
        {
            get { return _isOverDue; }
            set
            {
                _isOverDue = value;
                // Raised unconditionally, so assigning false over false still notifies bindings.
                RaisePropertyChanged(() => IsOverDue);
            }
        }

        /// <summary>
        /// Gets or sets whether the item is marked for removal from the list it is mapped in.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            // Set writes the field and raises the notice only when the value differs, so repeated
            // identical assignments raise nothing. Its bool result is ignored.
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }

        /// <summary>
        /// Gets or sets whether the item can be selected; an item already mapped cannot be picked again.
        /// </summary>
        public bool IsSelectionEnabled
        {
            get { return _isSelectionEnabled; }
            // Same Set pattern: the notice is raised only on a real change. The flag lives on the
            // wrapper, not the entity, so it adds no dirty mark.
            set { Set(() => IsSelectionEnabled, ref _isSelectionEnabled, value); }
        }
    }
}
