/*
 * Wraps a DrillCampaignMaintainer entity for a WPF edit form that handles both regular drills and
 * campaigns; IsCampaign tells them apart by the category key. Each entity-backed setter writes
 * through to Entity, and only on a real change does it mark the entity dirty and run a change
 * hook. Those hooks cascade: a new group clears the sub category, a standing drill clears its
 * interval fields, and a due date change recomputes the overdue flag and the interval description.
 * Validate combines the registered field rules with callbacks supplied by the view before
 * ExecuteSave sends the entity to the data service. Cleanup detaches the label, validation and
 * category delegates the view attached.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;
using JobIntervalType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignMaintainerViewModel : BaseEntityWrapper<DrillCampaignMaintainer>
    {
        /// <summary>
        /// The subscriber maps a category key to the display word used by GroupLabel, the vessel
        /// mapping warning and the two labels UpdateLabel builds. With several subscribers, C#
        /// returns the result of the last one invoked.
        /// </summary>
        public event Func<string, string> GroupLabelRequested;

        /// <summary>
        /// Raised by OnDclIdGroupChanged only after the group has really changed, and only after
        /// TypeId has already been cleared.
        /// </summary>
        public event EventHandler CategoryChanged;

        //// Callback to request validation from the view
        public Func<bool, bool> ValidateDrillCampaign;

        //// Callback to request validation of selected mapping list from the view
        public Func<bool, bool> ValidateVesselMapping;

        /// <summary>
        /// Invoked by OnDueDateChanged after every real DueDate change. It runs after the overdue
        /// flag is updated and before the interval description is rebuilt.
        /// </summary>
        public Action OnDueDateChange;

        //// Indicates if the drill campaign should be enable to edit the vessel mapping
        private bool _isActivateMode;

        //// Indicates if there is a vessel type/vessel mapping
        private bool _isMappingNotEmpty;

        //// Interval Description
        private string _intervalDescription;

        //// Interval Type
        private Lookup _selectedIntervalType;

        //// Label for Responsibility
        private string _responsibilityLabel;

        //// Label for Extraordinary Drill
        private string _standingDrillLabel;

        /// <summary>
        /// Set only from OnDueDateChanged, and only for a campaign that has a due date. In every
        /// other case it keeps its last value.
        /// </summary>
        private bool _isCampaignOverdue;

        //// Indicates whether the drill campaign due date is mandatory
        private bool _isDueDateMandatory;

        //// whether interval type is week
        private bool _isWeekSelected;

        //// Selected day for week interval
        private DayOfWeek? _selectedDay;

        /// <summary>
        /// Gets a value indicating whether this instance is campaign.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is campaign; otherwise, <c>false</c>.
        /// </value>
        public bool IsCampaign => !string.IsNullOrWhiteSpace(DclIdCategory) && Equals(DclIdCategory, EnumsHelper.GetKeyValue(DrillCampaignCategory.CAMPAIGN));

        /// <summary>
        /// Gets the group label.
        /// </summary>
        /// <value>
        /// The group label.
        /// </value>
        public string GroupLabel => GroupLabelRequested?.Invoke(DclIdCategory);

        /// <summary>
        /// Gives an empty string rather than null when there is no reference number, so bound text
        /// never shows a null.
        /// </summary>
        public string DcdrefNoFormatted => DcdrefNo != null ? DcdrefNo.ToString() : string.Empty;
        /// <summary>
        /// Recomputed and cached in _isWeekSelected on every read. It is true only when the
        /// selected lookup's Identifier equals the Week key. Nothing in this class raises a change
        /// notification for it.
        /// </summary>
        public bool IsWeekSelected => _isWeekSelected = _selectedIntervalType != null && _selectedIntervalType.Identifier.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week));

        /// <summary>
        /// Passes the entity and a true flag to the drill campaign service and returns the
        /// service's response unchanged; the base class decides when this runs.
        /// </summary>
        protected override async Task<UpdateResponse<DrillCampaignMaintainer>> ExecuteSave(DrillCampaignMaintainer entity, CancellationToken token)
        {
            return await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.AddEditDrillCampaignMaintainer(entity, true, token);
        }

        /// <summary>
        /// Produces the save verdict in two stages: field rules plus the view's form check, then
        /// the vessel mapping check when the record is being activated or is already active.
        /// </summary>
        public override bool Validate()
        {
            // The result of base.Validate() is handed to the view callback, which returns the
            // final verdict. With no callback attached the result is false regardless of the field
            // rules, so the view must set ValidateDrillCampaign before any save can pass.
            var isValid = ValidateDrillCampaign != null && ValidateDrillCampaign(base.Validate());

            // Mapping is checked in activate mode or when the status already equals the Activated
            // key, and only if the view supplied the callback.
            if ((IsActivateMode || StatusId == EnumsHelper.GetKeyValue(DrillCampaignStatus.Activated)) && ValidateVesselMapping != null)
            {
                // The callback receives the verdict so far. A false return forces the overall
                // result to false and shows a warning even when every other check passed.
                if (!ValidateVesselMapping(isValid))
                {
                    isValid = false;
                    // The message embeds GroupLabel; for example, a label of "Drill" gives "Map
                    // Drill to atleast one vessel or vessel type.".
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Map {0} to atleast one vessel or vessel type.", GroupLabel));                 
                }
                   
            }

            return isValid;
        }

        /// <summary>
        /// Builds the schedule sentence shown to the user from SelectedIntervalType,
        /// DcdIntervalValue, DueDate and DayOfInterval. Any combination it does not recognise sets
        /// the description to null.
        /// </summary>
        private void GetIntervalDescription(string day = null)
        {
            if (SelectedIntervalType != null && !string.IsNullOrWhiteSpace(SelectedIntervalType.Identifier))
            {
                // The month case needs a nonzero interval value and takes the day of month from
                // DueDate. A missing due date falls back to DateTime's default, whose day is 1, so
                // it reads "1st".
                if (SelectedIntervalType.Identifier.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month)) &&
                    DcdIntervalValue.GetValueOrDefault() != 0)
                {
                    // Example: a due date on the 22nd, interval 3 and long description "Month"
                    // give "Occurs on the 22nd of every 3 months.". With interval 1 the count is
                    // left out and the sentence ends in "month." rather than "months.".
                    IntervalDescription = string.Format("Occurs on the {0} of every {1} {2}",
                        GetOrdinalSuffix(DueDate.GetValueOrDefault().Date.Day),
                        DcdIntervalValue.GetValueOrDefault() != 1 ? DcdIntervalValue.GetValueOrDefault().ToString() : null,
                        SelectedIntervalType.LongDescription.ToLower()) + (DcdIntervalValue.GetValueOrDefault() == 1 ? "." : "s.");
                }
                else if (SelectedIntervalType.Identifier.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week)) &&
                    DayOfInterval.HasValue)
                {
                    // DayOfInterval is read as a .NET DayOfWeek number, where Sunday is 0. A value
                    // of 3 with long description "Week" gives "Occurs every Wednesday of the
                    // week.".
                    IntervalDescription = string.Format("Occurs every {0} of the {1}.", ((DayOfWeek)DayOfInterval.Value).ToString(), SelectedIntervalType.LongDescription.ToLower());
                }
                else
                {
                    // Reached for a week type with no stored day, a month type with zero or no
                    // interval value, and any other interval type.
                    IntervalDescription = null;
                }
            }
            else
            {
                IntervalDescription = null;
            }
        }

        /// <summary>
        /// Returns the day number with its English ordinal suffix attached, not the suffix alone.
        /// Days outside 1 to 31 give null.
        /// </summary>
        private string GetOrdinalSuffix(int day)
        {
            if (day <= 0 || day > 31)
            {
                return null;
            }

            // Within 1 to 31, day % 100 is the day itself, so this catches 11, 12 and 13. These
            // take "th" despite ending in 1, 2 or 3.
            if (day % 100 >= 11 && day % 100 <= 13)
            {
                return day + "th";
            }

            // The remaining days follow their last digit: 1 gives "1st", 22 gives "22nd", 23 gives
            // "23rd" and 30 gives "30th".
            switch (day % 10)
            {
                case 1:
                    return day + "st";
                case 2:
                    return day + "nd";
                case 3:
                    return day + "rd";
                default:
                    return day + "th";
            }
        }

        /// <summary>
        /// Registers one rule per property. Each lambda returns an error message, or null when
        /// valid, and reads the current state, so IsCampaign and IsStanding switch rules on and
        /// off. Reference number and responsibility apply only to drills, the campaign reference
        /// only to campaigns, and the sub category only once a group is chosen. Due date is
        /// required for campaigns and for drills whose date the office sets. Interval type is
        /// required on non-standing drills, and also whenever a nonzero interval value exists, even
        /// on a campaign.
        /// </summary>
        private void CreateValidations()
        {
            //// Validation - DRC Reference No.
            AddPropertyValidation(() => DcdrefNo, () => !IsCampaign && DcdrefNo == null ? "Reference number cannot be blank."
                : !IsCampaign && DcdrefNo == 0 ? "Reference number cannot be 0." : null);

            //// Validation - DRC Title
            AddPropertyValidation(() => DcdTitle, () => string.IsNullOrWhiteSpace(DcdTitle) ? "Title cannot be blank." : null);

            //// Validation - DRC Category
            AddPropertyValidation(() => DclIdGroup, () => string.IsNullOrWhiteSpace(DclIdGroup) ? "Category cannot be blank." : null);

            //// Validation - DRC Topic
            AddPropertyValidation(() => TypeId, () => string.IsNullOrWhiteSpace(DclIdGroup) == false && string.IsNullOrWhiteSpace(TypeId) ? "Sub Category cannot be blank." : null);

            //// Validation - DRC Responsibility
            AddPropertyValidation(() => RnkIdResponsibility, () => !IsCampaign && string.IsNullOrWhiteSpace(RnkIdResponsibility) ? "Responsibility cannot be blank." : null);

            //// Validation - DRC Description
            AddPropertyValidation(() => DcdDescription, () => IsDescriptionBlank() == true ? "Description cannot be blank."
           : null);

            //// Validation - DRC Purpose
            AddPropertyValidation(() => Purpose, () => string.IsNullOrWhiteSpace(Purpose) ? "Purpose cannot be blank." : null);

            //// Validation - DRC Due Date
            AddPropertyValidation(() => DueDate, () => DueDate == null && IsCampaign || (IsDueDateSetByOffice && !IsCampaign && DueDate == null) ? "Due date cannot be blank." : null);

            //// Validation - DRC Campaign Ref No.
            AddPropertyValidation(() => DcdCampaignRefNo, () => IsCampaign && string.IsNullOrWhiteSpace(DcdCampaignRefNo) ? "Reference number cannot be blank." : null);

            //// Validation - DRC Interval Value
            AddPropertyValidation(() => DcdIntervalValue, () =>
            {
                // Campaigns, and drills marked standing, pass the interval value rule whatever the
                // value is.
                if (!IsCampaign)
                {
                    // IsStanding is nullable, so a null flag counts as not standing and the value
                    // is still required.
                    if (IsStanding != true && DcdIntervalValue == null)
                    {
                        return "Interval value cannot be blank";
                    }

                    if (IsStanding != true && DcdIntervalValue != null)
                    {
                        // Zero is rejected separately from blank so the user sees which problem
                        // applies.
                        if (DcdIntervalValue.Value == 0)
                        {
                            return "Interval value cannot be zero";
                        }

                        // Hours and weeks are capped at 999, as is every other interval type by
                        // the check after these two.
                        if (!string.IsNullOrWhiteSpace(PjiIdIntervaltype) &&
                            Equals(PjiIdIntervaltype, EnumsHelper.GetKeyValue(JobIntervalType.Hours)) && DcdIntervalValue.Value > 999)
                        {
                            return string.Format("Interval value cannot be greater than {0}", 999);
                        }

                        if (!string.IsNullOrWhiteSpace(PjiIdIntervaltype) &&
                            Equals(PjiIdIntervaltype, EnumsHelper.GetKeyValue(JobIntervalType.Weeks)) && DcdIntervalValue.Value > 999)
                        {
                            return string.Format("Interval value cannot be greater than {0}", 999);
                        }

                        // For example, 1000 fails with "Interval value cannot be greater than 999"
                        // and 999 passes; negative values are not rejected by this rule.
                        if (DcdIntervalValue.Value > 999)
                        {
                            return string.Format("Interval value cannot be greater than {0}", 999);
                        }
                    }
                }

                return null;
            });

            AddPropertyValidation(() => SelectedDay, () =>
            {
                // A weekly interval on a non-standing drill needs a chosen day. The rule reads
                // SelectedDay, not the stored DayOfInterval.
                if (!IsCampaign
                && IsStanding != true
                && !string.IsNullOrWhiteSpace(PjiIdIntervaltype)
                && Equals(PjiIdIntervaltype, EnumsHelper.GetKeyValue(JobIntervalType.Weeks))
                && !SelectedDay.HasValue)
                {
                    return string.Format("{0} cannot be blank.", "Day of Interval");
                }
                return null;
            });


            //// Validation - DRC Interval Type
            AddPropertyValidation(() => PjiIdIntervaltype, () => IsStanding != true && string.IsNullOrWhiteSpace(PjiIdIntervaltype) && !IsCampaign
            || (DcdIntervalValue.GetValueOrDefault() != 0 && string.IsNullOrWhiteSpace(PjiIdIntervaltype)) ? "Interval type cannot be blank." : null);
        }

        /// <summary>
        /// The description holds HTML from a rich-text editor. It is imported with Telerik's HTML
        /// provider and exported as plain text, so markup with no visible text, such as an empty
        /// paragraph, counts as blank.
        /// </summary>
        private bool IsDescriptionBlank()
        {
            // Null, empty or whitespace-only input returns early without parsing.
            if (string.IsNullOrWhiteSpace(DcdDescription))
            {
                return true;
            }
            ITextBasedDocumentFormatProvider formatProvider = new TxtFormatProvider();
            HtmlFormatProvider htmlProvider = new HtmlFormatProvider();
            string plainText = formatProvider.Export(htmlProvider.Import(DcdDescription));

            return string.IsNullOrWhiteSpace(plainText);
        }

        /// <summary>
        /// Copies the chosen day into DayOfInterval as its DayOfWeek number, for example Friday
        /// becomes 5, then rebuilds the interval description. The SelectedDay setter does not call
        /// this by itself.
        /// </summary>
        private void OnSelectedDayChanged()
        {
            DayOfInterval = _selectedDay.HasValue ? (int?)_selectedDay.Value : null;
            GetIntervalDescription(_selectedDay.HasValue ? _selectedDay.ToString() : null);

        }
        /// <summary>
        /// Switching to the Week identifier restores SelectedDay from the stored DayOfInterval. Any
        /// other identifier, including null or blank, clears both the selected day and the stored
        /// day.
        /// </summary>
        private void OnSelectedIntervalTypeChanged(string identifier)
        {
            if (!string.IsNullOrWhiteSpace(identifier) && identifier.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week)))
            {
                SetSelectedDay();
            }
            else
            {
                SelectedDay = null;
                DayOfInterval = null;
            }
        }

        private void SetSelectedDay()
        {
            // The reverse of OnSelectedDayChanged: a stored 5 gives DayOfWeek.Friday, and no
            // stored value gives null.
            SelectedDay = DayOfInterval.HasValue ? (DayOfWeek?)DayOfInterval.Value : null;

        }

        /// <summary>
        /// Updates the label.
        /// </summary>
        public void UpdateLabel()
        {
            // Both labels read GroupLabel when this runs and do not follow later category changes,
            // so this must be called again to refresh them. A null label leaves "running a " with
            // nothing after it.
            ResponsibilityLabel = string.Format("Responsibility for \r\nrunning a {0}", GroupLabel?.ToLower());
            StandingDrillLabel = string.Format("Extraordinary {0} (No Interval)", GroupLabel);
        }

        /// <summary>
        /// Removes every subscriber from GroupLabelRequested, ValidateDrillCampaign,
        /// ValidateVesselMapping and CategoryChanged and sets each to null, so those delegates no
        /// longer keep view objects reachable. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (GroupLabelRequested != null)
            {
                // GetInvocationList returns a snapshot array, so removing handlers from the
                // delegate while looping over it is allowed.
                foreach (Func<string, string> func in GroupLabelRequested.GetInvocationList())
                {
                    this.GroupLabelRequested -= func;
                }
                this.GroupLabelRequested = null;
            }

            if (ValidateDrillCampaign != null)
            {
                foreach (Func<bool, bool> func in ValidateDrillCampaign.GetInvocationList())
                {
                    this.ValidateDrillCampaign -= func;
                }
                this.ValidateDrillCampaign = null;
            }

            if (ValidateVesselMapping != null)
            {
                foreach (Func<bool, bool> func in ValidateVesselMapping.GetInvocationList())
                {
                    this.ValidateVesselMapping -= func;
                }
                this.ValidateVesselMapping = null;
            }

            if (CategoryChanged != null)
            {
                foreach (EventHandler eventHandler in CategoryChanged.GetInvocationList())
                {
                    this.CategoryChanged -= eventHandler;
                }
                this.CategoryChanged = null;
            }

            base.Cleanup();
        }

        #region Properties

        /// <summary>
        /// Gets the DCD identifier.
        /// </summary>
        /// <value>
        /// The DCD identifier.
        /// </value>
        public string DcdId
        {
            get
            {
                // Returns null when no entity is loaded.
                return Entity?.DcdId;
            }

            // This is the pattern every entity-backed property follows. A write with no Entity is
            // ignored. The dirty mark and any change hook run only when the value differs. The
            // change notification is raised whenever an Entity exists, even for an equal value.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DcdId, value))
                    {
                        Entity.DcdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DcdId);
                }
            }
        }

        /// <summary>
        /// Gets the category identifier.
        /// </summary>
        /// <value>
        /// The category identifier.
        /// </value>
        public string DclIdCategory
        {
            get
            {
                return Entity?.DclIdCategory;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DclIdCategory, value))
                    {
                        Entity.DclIdCategory = value;
                        AddConditionalIsDirty();
                        // The hook re-announces IsCampaign, which switches many validation rules
                        // and the due date handling.
                        OnDclIdCategoryChanged();
                    }

                    RaisePropertyChanged(() => DclIdCategory);
                }
            }
        }

        /// <summary>
        /// Gets the group identifier.
        /// </summary>
        /// <value>
        /// The group identifier.
        /// </value>
        public string DclIdGroup
        {
            get
            {
                return Entity?.DclIdGroup;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DclIdGroup, value))
                    {
                        Entity.DclIdGroup = value;
                        AddConditionalIsDirty();
                        // The hook runs after the new group is stored. It clears the sub category
                        // and then raises CategoryChanged.
                        OnDclIdGroupChanged();
                    }

                    RaisePropertyChanged(() => DclIdGroup);
                }
            }
        }

        /// <summary>
        /// Gets the DCD reference no.
        /// </summary>
        /// <value>
        /// The DCD reference no.
        /// </value>
        public int? DcdrefNo
        {
            get
            {
                return Entity?.DcdrefNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DcdrefNo, value))
                    {
                        Entity.DcdrefNo = value;
                        AddConditionalIsDirty();
                        // Calls the partial hook declared near the end of this class, only after a
                        // real change of reference number.
                        OnDcdrefNoChanged();
                    }

                    RaisePropertyChanged(() => DcdrefNo);
                }
            }
        }

        /// <summary>
        /// Gets the DCD campaign reference no.
        /// </summary>
        /// <value>
        /// The DCD campaign reference no.
        /// </value>
        public string DcdCampaignRefNo
        {
            get
            {
                return Entity?.DcdCampaignRefNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DcdCampaignRefNo, value))
                    {
                        Entity.DcdCampaignRefNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DcdCampaignRefNo);
                }
            }
        }

        /// <summary>
        /// Gets the DCD title.
        /// </summary>
        /// <value>
        /// The DCD title.
        /// </value>
        public string DcdTitle
        {
            get
            {
                return Entity?.DcdTitle;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DcdTitle, value))
                    {
                        Entity.DcdTitle = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DcdTitle);
                }
            }
        }

        /// <summary>
        /// Gets the DCD description.
        /// </summary>
        /// <value>
        /// The DCD description.
        /// </value>
        public string DcdDescription
        {
            get
            {
                return Entity?.DcdDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DcdDescription, value))
                    {
                        Entity.DcdDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DcdDescription);
                }
            }
        }

        /// <summary>
        /// Gets the DCD interval value.
        /// </summary>
        /// <value>
        /// The DCD interval value.
        /// </value>
        public int? DcdIntervalValue
        {
            get
            {
                return Entity?.DcdIntervalValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DcdIntervalValue, value))
                    {
                        Entity.DcdIntervalValue = value;
                        AddConditionalIsDirty();
                        // Calls the partial hook declared near the end of this class, only after a
                        // real change of interval value.
                        OnDcdIntervalValueChanged();
                    }

                    RaisePropertyChanged(() => DcdIntervalValue);
                }
            }
        }

        /// <summary>
        /// Gets the PJI identifier intervaltype.
        /// </summary>
        /// <value>
        /// The PJI identifier intervaltype.
        /// </value>
        public string PjiIdIntervaltype
        {
            get
            {
                return Entity?.PjiIdIntervaltype;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjiIdIntervaltype, value))
                    {
                        Entity.PjiIdIntervaltype = value;
                        AddConditionalIsDirty();
                        // The hook re-announces DcdIntervalValue, because that value's rule reads
                        // the interval type.
                        OnPjiIdIntervaltypeChanged();
                    }

                    RaisePropertyChanged(() => PjiIdIntervaltype);
                }
            }
        }

        /// <summary>
        /// Gets the RNK identifier responsibility.
        /// </summary>
        /// <value>
        /// The RNK identifier responsibility.
        /// </value>
        public string RnkIdResponsibility
        {
            get
            {
                return Entity?.RnkIdResponsibility;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkIdResponsibility, value))
                    {
                        Entity.RnkIdResponsibility = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkIdResponsibility);
                }
            }
        }

        /// <summary>
        /// Gets the name of the rank.
        /// </summary>
        /// <value>
        /// The name of the rank.
        /// </value>
        public string RankName
        {
            get
            {
                return Entity?.RankName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankName);
                }
            }
        }

        /// <summary>
        /// Gets the rank short code.
        /// </summary>
        /// <value>
        /// The rank short code.
        /// </value>
        public string RankShortCode
        {
            get
            {
                return Entity?.RankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is critical.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is critical; otherwise, <c>false</c>.
        /// </value>
        public bool? IsCritical
        {
            get
            {
                return Entity?.IsCritical;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is standing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is standing; otherwise, <c>false</c>.
        /// </value>
        public bool? IsStanding
        {
            get
            {
                return Entity?.IsStanding;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsStanding, value))
                    {
                        Entity.IsStanding = value;
                        AddConditionalIsDirty();
                        // Setting the flag to true clears the interval value, type and schedule
                        // basis. Setting it to false or null leaves them as they are.
                        OnIsStandingChanged();
                    }

                    RaisePropertyChanged(() => IsStanding);
                }
            }
        }

        /// <summary>
        /// Gets the due date.
        /// </summary>
        /// <value>
        /// The due date.
        /// </value>
        public DateTime? DueDate
        {
            get
            {
                return Entity?.DueDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        // The hook refreshes the campaign overdue flag, notifies the view callback
                        // and rebuilds the interval description, in that order.
                        OnDueDateChanged();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is default.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is default; otherwise, <c>false</c>.
        /// </value>
        public bool? IsDefault
        {
            get
            {
                return Entity?.IsDefault;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                        // Any real change, including a change back to false or null, empties the
                        // entity's vessel mapping list.
                        OnIsDefaultChanged();
                    }

                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }

        /// <summary>
        /// Gets the status identifier.
        /// </summary>
        /// <value>
        /// The status identifier.
        /// </value>
        public string StatusId
        {
            get
            {
                return Entity?.StatusId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// Gets the type identifier.
        /// </summary>
        /// <value>
        /// The type identifier.
        /// </value>
        public string TypeId
        {
            get
            {
                return Entity?.TypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        /// <value>
        /// The name of the category.
        /// </value>
        public string CategoryName
        {
            get
            {
                return Entity?.CategoryName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }

        /// <summary>
        /// Gets the name of the group.
        /// </summary>
        /// <value>
        /// The name of the group.
        /// </value>
        public string GroupName
        {
            get
            {
                return Entity?.GroupName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GroupName, value))
                    {
                        Entity.GroupName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GroupName);
                }
            }
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>
        /// The name of the type.
        /// </value>
        public string TypeName
        {
            get
            {
                return Entity?.TypeName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeName, value))
                    {
                        Entity.TypeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TypeName);
                }
            }
        }

        /// <summary>
        /// Gets the type of the interval.
        /// </summary>
        /// <value>
        /// The type of the interval.
        /// </value>
        public string IntervalType
        {
            get
            {
                return Entity?.IntervalType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        /// <summary>
        /// Gets the purpose.
        /// </summary>
        /// <value>
        /// The purpose.
        /// </value>
        public string Purpose
        {
            get
            {
                return Entity?.Purpose;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Purpose, value))
                    {
                        Entity.Purpose = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Purpose);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is due date set by office.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is due date set by office; otherwise, <c>false</c>.
        /// </value>
        public bool IsDueDateSetByOffice
        {
            get
            {
                // Reports false when no entity is loaded, so the due date rule treats a missing
                // entity as not set by the office.
                return Entity?.IsDueDateSetByOffice ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDueDateSetByOffice, value))
                    {
                        Entity.IsDueDateSetByOffice = value;
                        AddConditionalIsDirty();
                        // On drills the hook switches IsDueDateMandatory, and it clears DueDate
                        // when the flag is turned off.
                        OnIsDueDateSetByOfficeChanged();
                    }

                    RaisePropertyChanged(() => IsDueDateSetByOffice);
                }
            }
        }

        /// <summary>
        /// Gets the DCD identifier schedule based on.
        /// </summary>
        /// <value>
        /// The DCD identifier schedule based on.
        /// </value>
        public string DclIdScheduleBasedOn
        {
            get
            {
                return Entity?.DclIdScheduleBasedOn;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DclIdScheduleBasedOn, value))
                    {
                        Entity.DclIdScheduleBasedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DclIdScheduleBasedOn);
                }
            }
        }

        /// <summary>
        /// Gets the day of interval.
        /// </summary>
        /// <value>
        /// The day of interval.
        /// </value>
        public int? DayOfInterval
        {
            get
            {
                return Entity?.DayOfInterval;
            }

            set
            {
                if (Entity != null)
                {
                    // Storing a day here does not rebuild IntervalDescription; that happens
                    // through OnSelectedDayChanged or a due date change.
                    if (!Equals(Entity.DayOfInterval, value))
                    {
                        Entity.DayOfInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DayOfInterval);
                }
            }
        }
        #endregion

        private void OnDclIdCategoryChanged()
        {
            // Only the computed IsCampaign is re-announced. GroupLabel and the labels from
            // UpdateLabel are not refreshed here.
            this.RaisePropertyChanged(() => IsCampaign);
        }

        private void OnDclIdGroupChanged()
        {
            // Going through the TypeId setter marks the entity dirty and notifies the view, so the
            // sub category shown is emptied along with the stored one.
            TypeId = null;
            if (CategoryChanged != null)
            {
                // Listeners run after TypeId is already null, so they see an empty sub category
                // when they react to the new group.
                CategoryChanged(this, EventArgs.Empty);
            }
        }

        private void OnPjiIdIntervaltypeChanged()
        {
            // The interval value's rule reads PjiIdIntervaltype, so announcing DcdIntervalValue
            // again lets the bound field pick up the new result.
            this.RaisePropertyChanged(() => DcdIntervalValue);
        }

        private void OnIsStandingChanged()
        {
            // Each assignment goes through its own setter. Clearing the value also runs
            // OnDcdIntervalValueChanged, and clearing the type runs OnPjiIdIntervaltypeChanged.
            if (IsStanding == true)
            {
                DcdIntervalValue = null;
                PjiIdIntervaltype = null;
                DclIdScheduleBasedOn = null;
            }
        }

        private void OnDueDateChanged()
        {
            if (IsCampaign && DueDate.HasValue)
            {
                // Compares against today's local date: a due date of yesterday is overdue, while
                // today or later is not.
                IsCampaignOverdue = DueDate.HasValue ? DueDate.GetValueOrDefault() < DateTime.Now.Date : false;
            }

            OnDueDateChange?.Invoke();
            // Rebuilt here because the month description takes its day number from DueDate.
            GetIntervalDescription();
        }

        private void OnIsDefaultChanged()
        {
            // The list is cleared in place only when it exists and has items; a null list is left
            // null.
            if (Entity != null && Entity.VesselMappingList != null && Entity.VesselMappingList.Any())
            {
                Entity.VesselMappingList.Clear();
            }
        }

        private void OnIsDueDateSetByOfficeChanged()
        {
            // Campaigns are unaffected, since their due date rule requires a date regardless of
            // this flag.
            if (!IsCampaign)
            {
                if (!IsDueDateSetByOffice)
                {
                    // Clearing DueDate goes through its setter, so OnDueDateChanged runs again:
                    // the view callback fires and the description is rebuilt.
                    DueDate = null;
                    IsDueDateMandatory = false;
                }
                else
                {
                    IsDueDateMandatory = true;
                }
            }
        }
        /// <summary>
        /// Partial hooks invoked by the DcdrefNo and DcdIntervalValue setters after their stored
        /// value actually changes.
        /// </summary>
        partial void OnDcdrefNoChanged();
        partial void OnDcdIntervalValueChanged();

        /// <summary>
        /// Unlike the entity-backed properties, these view-state properties never touch Entity or
        /// the dirty mark. They raise a change notification even when the value is unchanged.
        /// </summary>
        public bool IsActivateMode
        {
            get { return _isActivateMode; }
            set
            {
                // Validate reads this flag to decide whether the vessel mapping must be checked.
                _isActivateMode = value;
                RaisePropertyChanged(() => IsActivateMode);
            }
        }

        public string IntervalDescription
        {
            get { return _intervalDescription; }
            set
            {
                _intervalDescription = value;
                RaisePropertyChanged(() => IntervalDescription);
            }
        }

        /// <summary>
        /// The setter only stores and notifies; it neither rebuilds IntervalDescription nor syncs
        /// SelectedDay. IsWeekSelected and GetIntervalDescription read the backing field.
        /// </summary>
        public Lookup SelectedIntervalType
        {
            get { return _selectedIntervalType; }
            set
            {
                _selectedIntervalType = value;
                RaisePropertyChanged(() => SelectedIntervalType);
            }
        }

        public string ResponsibilityLabel
        {
            get { return _responsibilityLabel; }
            set
            {
                _responsibilityLabel = value;
                RaisePropertyChanged(() => ResponsibilityLabel);
            }
        }

        public string StandingDrillLabel
        {
            get { return _standingDrillLabel; }
            set
            {
                _standingDrillLabel = value;
                RaisePropertyChanged(() => StandingDrillLabel);
            }
        }

        /// <summary>
        /// Updated only by OnDueDateChanged, so it stays false until a campaign's due date is set
        /// through DueDate.
        /// </summary>
        public bool IsCampaignOverdue
        {
            get { return _isCampaignOverdue; }
            set
            {
                _isCampaignOverdue = value;
                RaisePropertyChanged(() => IsCampaignOverdue);
            }
        }

        /// <summary>
        /// Set by OnIsDueDateSetByOfficeChanged for drills: true when the office sets the date,
        /// false when that flag is turned off.
        /// </summary>
        public bool IsDueDateMandatory
        {
            get { return _isDueDateMandatory; }
            set
            {
                _isDueDateMandatory = value;
                RaisePropertyChanged(() => IsDueDateMandatory);
            }
        }

        /// <summary>
        /// Stores the day only. OnSelectedDayChanged is what copies it into the entity's
        /// DayOfInterval and refreshes the description.
        /// </summary>
        public DayOfWeek? SelectedDay
        {
            get { return _selectedDay; }
            set
            {
                _selectedDay = value;
                RaisePropertyChanged(() => SelectedDay);
            }
        }
    }
}
