/*
 * Holds the bindable state of the details tab used when adding an inspection. Each property is a
 * field plus a getter and a setter that goes through MVVM Light's Set, which raises
 * PropertyChanged only when the value differs and returns true in that case. Several setters use
 * that result to keep related state consistent: they clear dependent selections, write through to
 * the entity, or rerun handlers such as OnShipStaffOrThirdPartyChecked. Others ignore the result,
 * so their follow-up logic runs on every assignment, even an unchanged one. Nothing else runs when
 * the plain flags change, so they only drive bindings.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Response;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public partial class AddInspectionDetailsTabViewModel : TabItemViewModel
    {

        #region class variables
        /// <summary>
        /// Backing fields for flags declared here; the others used below are declared elsewhere in
        /// the class and follow the same Set pattern.
        /// </summary>
        private bool _isVesselEnabled;
        private bool _isLocationRequired;
        private bool _isInternalInspectionChecked;
        private bool _isInspectionTypeSelectionEnable;
        private bool _isNewInspection;
        private bool _isQuestionsListSelected;

        #endregion
        #region Properties       
        public bool IsVesselEnabled
        {
            get { return _isVesselEnabled; }
            set { Set(() => IsVesselEnabled, ref _isVesselEnabled, value); }
        }
        public bool IsPortChecked
        {
            get { return _isPortChecked; }
            set
            {
                // Set returns true only on a real change, so switching the port flag either way
                // drops any chosen destination port. A port picked under the old choice does not
                // survive into the new one.
                if (Set(() => IsPortChecked, ref _isPortChecked, value))
                {
                    // The null check avoids raising a change notification for SelectedToPort when
                    // there is nothing to clear.
                    if (SelectedToPort != null)
                    {
                        SelectedToPort = null;
                    }

                }
            }
        }
        public bool IsAtSeaChecked
        {
            get { return _isAtSeaChecked; }
            set { Set(() => IsAtSeaChecked, ref _isAtSeaChecked, value); }
        }
        /// <summary>
        /// Each pair's bool Key decides IsInOperation when the pair is selected; the string Value
        /// carries no logic here.
        /// </summary>
        public List<KeyValuePair<bool, string>> Operations
        {
            get { return _operations; }
            set { Set(() => Operations, ref _operations, value); }
        }
        public KeyValuePair<bool, string> SelectedOperation
        {
            get { return _selectedOperation; }
            set
            {
                // The Set result is ignored, so the two steps below run on every assignment,
                // including the same pair again.
                Set(() => SelectedOperation, ref _selectedOperation, value);
                // Example: selecting a pair with Key false sets IsInOperation to false and nulls
                // SelectedActivity. A default KeyValuePair also has Key false and does the same.
                IsInOperation = value.Key;
                if (!IsInOperation) SelectedActivity = null;
            }
        }
        public bool IsInOperation
        {
            get { return _isInOperation; }
            set { Set(() => IsInOperation, ref _isInOperation, value); }
        }
        public List<PosActivityType> Activities
        {
            get { return _activities; }
            set { Set(() => Activities, ref _activities, value); }
        }
        public PosActivityType SelectedActivity
        {
            get { return _selectedActivity; }
            set { Set(() => SelectedActivity, ref _selectedActivity, value); }
        }
        public int? RatingValue
        {
            get { return _ratingValue; }
            set
            {
                // The label is not recomputed on the Set result, so assigning the same number
                // again still refreshes RatingLabel.
                Set(() => RatingValue, ref _ratingValue, value);
                // The label is looked up only when there is a rating and no template applies risk
                // rating, meaning no template is selected or the selected one has
                // IsTemplateRiskRatingApplicable false. Example: RatingValue 3 with no template
                // sets RatingLabel to _ratings[3].Value. A null rating, or a risk-rating template,
                // leaves the previous label as it was.
                if (_ratingValue != null && (SelectedTemplate == null || (SelectedTemplate != null && !SelectedTemplate.IsTemplateRiskRatingApplicable)))
                    RatingLabel = _ratings[_ratingValue.Value].Value;
            }
        }
        public bool IsRatingRequired
        {
            get { return _isRatingRequired; }
            set { Set(() => IsRatingRequired, ref _isRatingRequired, value); }
        }
        public string RatingLabel
        {
            get { return _ratingLabel; }
            set { Set(() => RatingLabel, ref _ratingLabel, value); }
        }
        public string RatingPopupLabel
        {
            get { return _ratingPopupLabel; }
            set { Set(() => RatingPopupLabel, ref _ratingPopupLabel, value); }
        }
        public bool IsVesselChecked
        {
            get { return _isVesselChecked; }
            set
            {
                // Ship-staff and third-party flags share one handler, and SelectedTemplate also
                // calls it, so changing any of the three reruns it.
                if (Set(() => IsVesselChecked, ref _isVesselChecked, value))
                {
                    OnShipStaffOrThirdPartyChecked();
                }
            }
        }
        public bool IsOfficeChecked
        {
            get { return _isOfficeChecked; }
            set
            {
                // Called only when the office flag actually changes, not on repeated assignment of
                // the same value.
                if (Set(() => IsOfficeChecked, ref _isOfficeChecked, value))
                {
                    OnIsOfficeCheckedChange();
                }
            }
        }
        public bool IsLocationRequired
        {
            get { return _isLocationRequired; }
            set { Set(() => IsLocationRequired, ref _isLocationRequired, value); }
        }
        public bool IsThirdPartyChecked
        {
            get { return _isThirdPartyChecked; }
            set
            {
                if (Set(() => IsThirdPartyChecked, ref _isThirdPartyChecked, value))
                {
                    OnShipStaffOrThirdPartyChecked();
                }
            }
        }
        public bool IsDepartMentMemberEnabled
        {
            get { return _isDepartMentMemberEnabled; }
            set { Set(() => IsDepartMentMemberEnabled, ref _isDepartMentMemberEnabled, value); }
        }
        public bool IsDepartMentEnabled
        {
            get { return _isDepartMentEnabled; }
            set { Set(() => IsDepartMentEnabled, ref _isDepartMentEnabled, value); }
        }
        /// <summary>
        /// Internal and external flags are independent here; setting one does not clear the other.
        /// </summary>
        public bool IsInternalInspectionChecked
        {
            get { return _isInternalInspectionChecked; }
            set { Set(() => IsInternalInspectionChecked, ref _isInternalInspectionChecked, value); }
        }
        public bool IsExternalInspectionChecked
        {
            get { return _isExternalInspectionChecked; }
            set { Set(() => IsExternalInspectionChecked, ref _isExternalInspectionChecked, value); }
        }
        public bool IsCompanyEnabled
        {
            get { return _isCompanyEnabled; }
            set { Set(() => IsCompanyEnabled, ref _isCompanyEnabled, value); }
        }
        public bool IsVesselRatingVisible
        {
            get { return _isVesselRatingVisible; }
            set { Set(() => IsVesselRatingVisible, ref _isVesselRatingVisible, value); }
        }
        public bool IsInspectionTypeSelectionEnable
        {
            get { return _isInspectionTypeSelectionEnable; }
            set { Set(() => IsInspectionTypeSelectionEnable, ref _isInspectionTypeSelectionEnable, value); }
        }
        public bool IsNextVisitDateMandatory
        {
            get { return _isNextVisitDateMandatory; }
            set { Set(() => IsNextVisitDateMandatory, ref _isNextVisitDateMandatory, value); }
        }
        public bool IsNextVisitDateReadonly
        {
            get { return _isNextVisitDateReadonly; }
            set { Set(() => IsNextVisitDateReadonly, ref _isNextVisitDateReadonly, value); }
        }
        public bool IsDueIntervalVisible
        {
            get { return _isDueIntervalVisible; }
            set { Set(() => IsDueIntervalVisible, ref _isDueIntervalVisible, value); }
        }
        public bool IsNextDueDateMessageVisible
        {
            get { return _isNextDueDateMessageVisible; }
            set { Set(() => IsNextDueDateMessageVisible, ref _isNextDueDateMessageVisible, value); }
        }
        public string NextDueDateMessage
        {
            get { return _nextDueDateMessage; }
            set { Set(() => NextDueDateMessage, ref _nextDueDateMessage, value); }
        }
        /// <summary>
        /// The three category flags notify bindings only; none of them resets the other two, and
        /// _inspectionCategory reads them in a fixed order.
        /// </summary>
        public bool IsInitialInspection
        {
            get { return _isInitialInspection; }
            set
            {
                Set(() => IsInitialInspection, ref _isInitialInspection, value);
            }
        }
        public bool IsDetailedInspection
        {
            get { return _isDetailedInspection; }
            set
            {
                Set(() => IsDetailedInspection, ref _isDetailedInspection, value);
            }
        }
        public bool IsExpandedInspection
        {
            get { return _isExpandedInspection; }
            set
            {
                Set(() => IsExpandedInspection, ref _isExpandedInspection, value);
            }
        }
        /// <summary>
        /// Maps the three category flags to a code and back. The getter checks initial, then
        /// detailed, then expanded, and returns the first match, or null when none is set.
        /// </summary>
        string _inspectionCategory
        {
            get
            {
                if (_isInitialInspection)
                    return "INI";
                else if (_isDetailedInspection)
                    return "DET";
                else if (_isExpandedInspection)
                    return "EXP";
                else
                    return null;
            }
            set
            {
                // Only the matching flag is set to true; the others are left unchanged, and null
                // or any other code does nothing. Example: with IsInitialInspection already true,
                // assigning "DET" sets IsDetailedInspection too, yet the getter still returns
                // "INI" because initial is checked first.
                switch (value)
                {
                    case "INI":
                        IsInitialInspection = true;
                        break;
                    case "DET":
                        IsDetailedInspection = true;
                        break;
                    case "EXP":
                        IsExpandedInspection = true;
                        break;
                }

            }
        }
        public bool IsConcentratedInspectionCampaign
        {
            get { return _isConcentratedInspectionCampaign; }
            set { Set(() => IsConcentratedInspectionCampaign, ref _isConcentratedInspectionCampaign, value); }
        }
        public bool IsRefusalofAccessIssued
        {
            get { return _isRefusalofAccessIssued; }
            set { Set(() => IsRefusalofAccessIssued, ref _isRefusalofAccessIssued, value); }
        }
        public KeyValuePair<string, bool> VesselDetained
        {
            get { return _vesselDetained; }
            set
            {
                // The detention fields are reset only when the detained answer actually changes to
                // a Value of false.
                if (Set(() => VesselDetained, ref _vesselDetained, value))
                {
                    if (VesselDetained.Value == false)
                    {
                        // The days value is reset to 0, not null, so DaysDetained holds 0 after
                        // the vessel is marked not detained.
                        DaysDetained = 0;
                        // Clearing the status through its property also writes null to
                        // _entity.IalIdDetentionStatus via that setter.
                        SelectedDetentionStatus = null;
                    }
                }
            }
        }
        /// <summary>
        /// Nullable, so it can be empty until a value is entered; the VesselDetained reset writes
        /// 0.
        /// </summary>
        public int? DaysDetained
        {
            get { return _daysDetained; }
            set
            {
                Set(() => DaysDetained, ref _daysDetained, value);                
            }
        }
        public bool IsDaysDetainedEnabled
        {
            get { return _isDaysDetainedEnabled; }
            set { Set(() => IsDaysDetainedEnabled, ref _isDaysDetainedEnabled, value); }
        }
        public List<InspectionMaintainerAttributeDetail> DetentionStatusList
        {
            get { return _detentionStatusList; }
            set { Set(() => DetentionStatusList, ref _detentionStatusList, value); }
        }
        public InspectionMaintainerAttributeDetail SelectedDetentionStatus
        {
            get { return _selectedDetentionStatus; }
            set
            {
                // The entity is kept in step with the selection at the moment it changes, with no
                // separate copy step; a null selection writes a null id.
                if (Set(() => SelectedDetentionStatus, ref _selectedDetentionStatus, value))
                {
                    _entity.IalIdDetentionStatus = (SelectedDetentionStatus != null ? SelectedDetentionStatus.IalId : null);
                }
            }
        }
        public List<Lookup> InspectionStatuses
        {
            get { return _inspectionStatuses; }
            set { Set(() => InspectionStatuses, ref _inspectionStatuses, value); }
        }
        public Lookup InspectionStatus
        {
            get { return _inspectionStatus; }
            set { Set(() => InspectionStatus, ref _inspectionStatus, value); }
        }
        public List<InspectionMaintainerAttributeDetail> CargoTypes
        {
            get { return _cargoTypes; }
            set { Set(() => CargoTypes, ref _cargoTypes, value); }
        }
        public InspectionMaintainerAttributeDetail CargoType
        {
            get { return _cargoType; }
            set { Set(() => CargoType, ref _cargoType, value); }
        }
        /// <summary>
        /// The collection is replaced as a whole; Set notifies only when a different instance is
        /// assigned.
        /// </summary>
        public ScheduleDetailsEditableCollection ScheduleList
        {
            get
            {
                return _scheduleList;
            }
            set
            {
                Set(() => ScheduleList, ref _scheduleList, value);
            }
        }
        public List<InspectionTemplateResponse> TemplateList
        {
            get { return _templateList; }
            set { Set(() => TemplateList, ref _templateList, value); }
        }
        public InspectionTemplateResponse SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                // The follow-up runs only when a different template is assigned; clearing the
                // template to null triggers nothing further.
                if (Set(() => SelectedTemplate, ref _selectedTemplate, value))
                {
                    if (SelectedTemplate != null)
                    {
                        // Rerun on a template change because its outcome can depend on the
                        // selected template as well as the ship-staff and third-party flags.
                        OnShipStaffOrThirdPartyChecked();
                        // ToDate becomes the client report issued date only for a risk-rating
                        // template when the date is still empty and ToDate is set. An existing
                        // issued date is never overwritten.
                        if (ClientReportIssuedDate == null && SelectedTemplate.IsTemplateRiskRatingApplicable && ToDate != null)
                        {
                            ClientReportIssuedDate = ToDate;
                        }
                    }
                }
            }
        }
        public bool IsTemplateListVisible
        {
            get { return _isTemplateListVisible; }
            set { Set(() => IsTemplateListVisible, ref _isTemplateListVisible, value); }
        }
        public bool IsEndDateMandatory
        {
            get { return _isEndDateMandatory; }
            set { Set(() => IsEndDateMandatory, ref _isEndDateMandatory, value); }
        }
        public bool IsTemplateListEnabled
        {
            get { return _isTemplateListEnabled; }
            set { Set(() => IsTemplateListEnabled, ref _isTemplateListEnabled, value); }
        }
        public OfficeReviewerEditableCollectionViewModel OfficeReviewerList
        {
            get { return _officeReviewerList; }
            set { Set(() => OfficeReviewerList, ref _officeReviewerList, value); }
        }
        public bool IsOfficeReviewerVisible
        {
            get { return _isOfficeReviewerVisible; }
            set { Set(() => IsOfficeReviewerVisible, ref _isOfficeReviewerVisible, value); }
        }
        /// <summary>
        /// Plain flag; this block gives it no side effects.
        /// </summary>
        public bool IsNewInspection
        {
            get { return _isNewInspection; }
            set { Set(() => IsNewInspection, ref _isNewInspection, value); }
        }
        /// <summary>
        /// Same notify-on-change pattern in expression-bodied form.
        /// </summary>
        public InspectionLiteViewModel Inspection { get => _inspection; set => Set(() => this.Inspection, ref _inspection, value); }
        /// <summary>
        /// The whole collection is replaced through Set; changes to its items are not covered by
        /// this property's notification.
        /// </summary>
        public SpecialisedObservableCollection<MarineQuestionAnswerDetailResponseViewModel> QuestionsList
        {
            get
            {
                return _questionsList;
            }
            set
            {
                Set(() => QuestionsList, ref _questionsList, value);
            }
        }

        public bool IsQuestionsListSelected
        {
            get { return _isQuestionsListSelected; }
            set { Set(() => IsQuestionsListSelected, ref _isQuestionsListSelected, value); }
        }
        public bool IsAnyQuestionMandatory
        {
            get { return _isAnyQuestionMandatory; }
            set { Set(() => IsAnyQuestionMandatory, ref _isAnyQuestionMandatory, value); }
        }
        /// <summary>
        /// Read-only: with no setter, this property never raises a change notification itself. A
        /// write to _isQuestionListVisible reaches bound controls only if a notification for
        /// IsQuestionListVisible is raised explicitly.
        /// </summary>
        public bool IsQuestionListVisible
        {
            get { return _isQuestionListVisible; }
        }
        public bool IsCrewDetailEnabled
        {
            get { return _isCrewDetailEnabled; }
            set { Set(() => IsCrewDetailEnabled, ref _isCrewDetailEnabled, value); }
        }
        public bool CrewNotFound
        {
            get { return _crewNotFound; }
            set
            {
                // ClearCrew runs whenever the flag changes in either direction. Toggling it on or
                // off discards the current crew selection.
                if (Set(() => CrewNotFound, ref _crewNotFound, value))
                {
                    ClearCrew();
                }
            }
        }
        /// <summary>
        /// Holds the crew lookup control's view model; replacing it notifies the bound lookup view.
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }
        /// <summary>
        /// Auto-property with no change notification, so bindings do not see later changes to it.
        /// </summary>
        public bool HasOverallSummary { get; set; }
        /// <summary>
        /// Keyed by string; nothing in these setters ties the selected
        /// InspectionRequiredDateTypeAttribute to an entry of this dictionary.
        /// </summary>
        public Dictionary<string, InspectionRequiredDateTypeAttributes> InspectionRequiredDateTypeAttributeList
        {
            get
            {
                return _inspectionRequiredDateTypeAttributeList;
            }
            set
            {
                Set(() => InspectionRequiredDateTypeAttributeList, ref _inspectionRequiredDateTypeAttributeList, value);
            }
        }
        public InspectionRequiredDateTypeAttributes InspectionRequiredDateTypeAttribute
        {
            get
            {
                return _inspectionRequiredDateTypeAttribute;
            }
            set
            {
                Set(() => InspectionRequiredDateTypeAttribute, ref _inspectionRequiredDateTypeAttribute, value);
            }
        }
        /// <summary>
        /// Plain flag; it carries no side effects in this block.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }
        public RelayCommand ReportingSelectCommand
        {
            get
            {
                // Created lazily on first read and cached, so every binding gets the same command
                // instance. With no can-execute delegate, MVVM Light treats it as always
                // executable.
                return _reportingSelectCommand ?? (_reportingSelectCommand = new RelayCommand(ReportingSelect));
            }
        }
        public RelayCommand ReportingUnSelectCommand
        {
            get
            {
                // Cached the same way as the select command; it runs ReportingUnSelect with no
                // parameter.
                return _reportingUnSelectCommand ?? (_reportingUnSelectCommand = new RelayCommand(ReportingUnSelect));
            }
        }
        #endregion
    }
}
