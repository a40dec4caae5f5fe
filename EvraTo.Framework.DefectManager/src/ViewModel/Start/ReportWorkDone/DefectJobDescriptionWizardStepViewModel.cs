/*
 * Runs the "Description And Details" step of a report-work-done wizard, reading and writing a
 * DefectReportWorkOrderViewModel shared with the other steps through SharedData. The constructor
 * stores the header, component, defect and attribute-filter data. It also fills the rank-hour
 * list, taking rows from the defect's staff details when SharedData has no DrwId and from the
 * entity's StaffRank rows otherwise, and hooks SharedData.ValueChanged so that staff edits
 * recompute the hour totals. Selecting the step loads the condition, symptom and off-hire-type
 * lookups in parallel, and ticking a symptom wrapper rebuilds SelectedSymptoms and shows or hides
 * the free-text other-symptoms field. CanGoNext and Validate decide whether the step may be left.
 * GoNext then copies the chosen lookups, symptom rows and staff ranks back into SharedData and its
 * Entity before calling the base.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

#endregion

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// Defect Job Description Wizard Step View Model
    /// </summary>
    public class DefectJobDescriptionWizardStepViewModel : WizardStepViewModel<DefectReportWorkOrderViewModel>
    {
        #region Private Members

        /// <summary>
        /// Copied from SharedData.VesselId in the constructor whenever shared data is present.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Constructor argument kept for NavigateComponentDetail, which passes it to the
        /// planned-maintenance navigation.
        /// </summary>
        private UserMenuItem _selectedVessel;

        private bool _isApprovalDetailsVisible;

        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails;

        /// <summary>
        /// Sum of ship staff hours. The constructor seeds it from rows with a blank ShoreStaffRank,
        /// RaiseValuesChanged recomputes it from non-deleted ShipStaff rows, and GoNext copies it
        /// into SharedData.
        /// </summary>
        private float? _totalShipStaffHour;

        /// <summary>
        /// Sum of shore staff hours. The constructor seeds it from rows with a blank ShipStaffRank,
        /// RaiseValuesChanged recomputes it from non-deleted ShoreStaff rows, and GoNext copies it
        /// into SharedData.
        /// </summary>
        private float? _totalShoreStaffHour;

        /// <summary>
        /// Read directly by the private validators and through IsEdit by the remove command. When
        /// true, the symptom, condition and running-hours checks are skipped and symptom removal is
        /// disabled.
        /// </summary>
        private bool _isEdit;

        private bool _showOtherSymptoms;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private string _systemAreaPath;

        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// Raw symptom lookup from the service. It stays null until GetWorkOrderSymptoms completes.
        /// GetDropDownValues reloads only while both this and _conditionsList are null.
        /// </summary>
        private List<Lookup> _symptomsList;

        private List<Lookup> _conditionsList;

        private Lookup _selectedConditionBefore;

        private Lookup _selectedConditionAfter;

        /// <summary>
        /// One wrapper per symptom lookup, each carrying an IsSelected flag and an OnSelected
        /// callback wired to SetNumberOfSymptomsSelected.
        /// </summary>
        private SpecialisedObservableCollection<SymptomsWrapper<Lookup>> _symptoms;

        private string _otherSymptoms;

        /// <summary>
        /// Lookup items of the ticked wrappers, in wrapper order. In edit mode it is seeded from
        /// the entity's saved symptoms, using PwsId as Identifier so they match the wrapper
        /// lookups.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _selectedSymptoms;

        private DefectDetail _defectDetails;

        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Filter entries whose LookupCode equals the PropulsionAvailability description. GoNext
        /// uses them to turn SharedData.ImpactId into an AttributeName through DalId.
        /// </summary>
        private List<DefectWorkOrderAttribute> _impactList;

        /// <summary>
        /// Filter entries whose LookupCode equals the OffHirePeriod description. GoNext uses them
        /// to turn SharedData.OffHirePeriodId into an AttributeName through DalId.
        /// </summary>
        private List<DefectWorkOrderAttribute> _offHirePeriodList;

        /// <summary>
        /// Loaded when the step is selected. GoNext uses it to turn SharedData.PlkIdOffHireType
        /// into the off-hire type description by matching Identifier.
        /// </summary>
        private List<Lookup> _offHireTypeList;

        private RelayCommand<string> _removeSymptomCommand;

        private RelayCommand _navigateComponentDetailCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether [Approval details visible]
        /// </summary>
        public bool IsApprovalDetailsVisible
        {
            get { return _isApprovalDetailsVisible; }
            set
            {
                this.Set(() => IsApprovalDetailsVisible, ref _isApprovalDetailsVisible, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the defect COC details
        /// </summary>
        public UpdateDefectCOCDetailsResponseViewModel DefectCOCDetails
        {
            get { return _defectCOCDetails; }
            set
            {
                this.Set(() => DefectCOCDetails, ref _defectCOCDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the total ship staff hour.
        /// </summary>
        public float? TotalShipStaffHour
        {
            get { return _totalShipStaffHour; }
            set
            {
                this.Set(() => TotalShipStaffHour, ref _totalShipStaffHour, value);
            }
        }

        /// <summary>
        /// Gets or sets the total shore staff hour.
        /// </summary>
        public float? TotalShoreStaffHour
        {
            get { return _totalShoreStaffHour; }
            set
            {
                this.Set(() => TotalShoreStaffHour, ref _totalShoreStaffHour, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Reporting work done is added or being edited.
        /// </summary>
        public bool IsEdit
        {
            get { return _isEdit; }
            set { this.Set(() => IsEdit, ref _isEdit, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether there is any additional symptoms to consider
        /// </summary>
        public bool ShowOtherSymptoms
        {
            get { return _showOtherSymptoms; }
            set { this.Set(() => ShowOtherSymptoms, ref _showOtherSymptoms, value); }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { this.Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the SystemAreaPath.
        /// </summary>
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { this.Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        /// <summary>
        /// Gets or sets the ComponentDetails.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { this.Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// Gets or sets the symptoms list.
        /// </summary>
        /// <value>
        /// The  symptoms list.
        /// </value>
        public List<Lookup> SymptomsList
        {
            get { return _symptomsList; }
            set { this.Set(() => SymptomsList, ref _symptomsList, value); }
        }

        /// <summary>
        /// Gets or sets the conditions list.
        /// </summary>
        /// <value>
        /// The  conditions list.
        /// </value>
        public List<Lookup> ConditionsList
        {
            get { return _conditionsList; }
            set { this.Set(() => ConditionsList, ref _conditionsList, value); }
        }

        /// <summary>
        /// Gets or sets the selected condition before.
        /// </summary>
        /// <value>
        /// The selected condition before.
        /// </value>
        public Lookup SelectedConditionBefore
        {
            get { return _selectedConditionBefore; }
            set { this.Set(() => SelectedConditionBefore, ref _selectedConditionBefore, value); }
        }

        /// <summary>
        /// Gets or sets the selected condition after.
        /// </summary>
        /// <value>
        /// The selected condition after.
        /// </value>
        public Lookup SelectedConditionAfter
        {
            get { return _selectedConditionAfter; }
            set { this.Set(() => SelectedConditionAfter, ref _selectedConditionAfter, value); }
        }

        /// <summary>
        /// Gets or sets the suggestion symptoms.
        /// </summary>
        /// <value>
        /// The symptoms.
        /// </value>
        public SpecialisedObservableCollection<SymptomsWrapper<Lookup>> Symptoms
        {
            get { return _symptoms; }
            set { this.Set(() => Symptoms, ref _symptoms, value); }
        }

        /// <summary>
        /// Gets or sets the other symptoms.
        /// </summary>
        /// <value>
        /// The other symptoms.
        /// </value>
        public string OtherSymptoms
        {
            get { return _otherSymptoms; }
            set
            {
                // Set returns true only when the text actually changes, and only then are command
                // states re-raised. CanGoNext requires non-blank text while ShowOtherSymptoms is
                // on, so each edit must let the Next button re-evaluate.
                if (this.Set(() => OtherSymptoms, ref _otherSymptoms, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected symptoms.
        /// </summary>
        /// <value>
        /// The selected symptoms.
        /// </value>
        public SpecialisedObservableCollection<Lookup> SelectedSymptoms
        {
            get { return _selectedSymptoms; }
            set { this.Set(() => SelectedSymptoms, ref _selectedSymptoms, value); }
        }

        /// <summary>
        /// Gets or sets the defect details.
        /// </summary>
        /// <value>
        /// The defect  details.
        /// </value>
        public DefectDetail DefectDetails
        {
            get { return _defectDetails; }
            set { this.Set(() => DefectDetails, ref _defectDetails, value); }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { this.Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Gets or sets the impact list.
        /// </summary>
        public List<DefectWorkOrderAttribute> ImpactList
        {
            get { return _impactList; }
            set { this.Set(() => ImpactList, ref _impactList, value); }
        }

        /// <summary>
        /// Gets or sets the off hire periods list.
        /// </summary>
        public List<DefectWorkOrderAttribute> OffHirePeriodList
        {
            get { return _offHirePeriodList; }
            set { this.Set(() => OffHirePeriodList, ref _offHirePeriodList, value); }
        }

        /// <summary>
        /// Gets or sets the off hire types list.
        /// </summary>
        public List<Lookup> OffHireTypeList
        {
            get { return _offHireTypeList; }
            set { this.Set(() => OffHireTypeList, ref _offHireTypeList, value); }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets the command for Removing Symptom
        /// </summary>
        public RelayCommand<string> RemoveSymptomCommand
        {
            get
            {
                // Created on first access and cached. Cleanup nulls the field, so a later access
                // builds a new command. CanRemoveSelectedSymptom disables removal in edit mode.
                return _removeSymptomCommand ??
                       (_removeSymptomCommand = new RelayCommand<string>(RemoveSelectedSymptom, CanRemoveSelectedSymptom));
            }
        }

        /// <summary>
        /// Gets the command for navigating to the component detail
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created on first access with no can-execute predicate, so it stays enabled
                // whenever it is bound.
                return _navigateComponentDetailCommand ??
                       (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectJobDescriptionWizardStepViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="raiseCommandChangesAction">The action to be executed when Raise Command Changes is called</param>
        /// <param name="sharedObject">The Shared Object</param>
        /// <param name="vesselHeaderDetail">The vessel header detail.</param>
        /// <param name="systemAreaPath">The system area path.</param>
        /// <param name="componentDetails">The component details.</param>
        /// <param name="defectDetails">The defect details.</param>
        /// <param name="documents">The documents</param>
        /// <param name="isEdit">if set to <c>true</c> [is edit].</param>
        /// <param name="filters">The filters</param>
        public DefectJobDescriptionWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction,
            DefectReportWorkOrderViewModel sharedObject,
            VesselHeaderDetailViewModel vesselHeaderDetail,
            string systemAreaPath,
            ComponentSearchResponseViewModel componentDetails,
            DefectDetail defectDetails,
            DocumentDetailCollectionViewModel documents,
            bool isEdit, UserMenuItem selectedVessel, List<DefectWorkOrderAttribute> filters,
            UpdateDefectCOCDetailsResponseViewModel defectCOCDetails = null, bool isApprovalDetailsVisible = false)
            : base(context, "Description And Details", raiseCommandChangesAction, sharedObject, 3)
        {
            // Assigned through the property setters rather than the fields so that bindings
            // receive change notifications during construction.
            VesselHeaderDetail = vesselHeaderDetail;
            SystemAreaPath = systemAreaPath;
            ComponentDetails = componentDetails;
            DefectDetails = defectDetails;
            DefectCOCDetails = defectCOCDetails;
            IsApprovalDetailsVisible = isApprovalDetailsVisible;
            // When filters is null or empty, ImpactList and OffHirePeriodList stay null, and
            // GoNext then skips mapping the impact and off-hire period names.
            if (filters != null && filters.Any())
            {
                // Each list keeps only the filter entries whose LookupCode equals the description
                // of the matching DefectAttribute. If no entry matches, the list is left null
                // rather than empty. For example, filters holding two propulsion entries and one
                // off-hire period entry give an ImpactList of two and an OffHirePeriodList of one.
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.PropulsionAvailability).ToString())))
                {
                    ImpactList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.PropulsionAvailability).ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.OffHirePeriod).ToString())))
                {
                    OffHirePeriodList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.OffHirePeriod).ToString())).ToList();
                }
            }
            _selectedVessel = selectedVessel;
            if (SharedData != null)
            {
                SharedData.CreateRWDValidation();
                // IsShoreStaff becomes true only when the header's StaffType is exactly "Shore
                // Staff", compared case-sensitively. A blank or different value, or null
                // DefectDetails, sets it to false.
                if (DefectDetails != null && !string.IsNullOrWhiteSpace(DefectDetails.HeaderDetail.StaffType) && DefectDetails.HeaderDetail.StaffType.Equals("Shore Staff"))
                {
                    SharedData.IsShoreStaff = true;
                }
                else
                {
                    SharedData.IsShoreStaff = false;
                }
            }
            IsEdit = isEdit;
            if (SharedData != null)
            {
                _vesselId = SharedData.VesselId;
                // Registers RaiseValuesChanged so that any value change SharedData reports
                // recomputes the hour totals and item counts, then refreshes command states.
                SharedData.ValueChanged = RaiseValuesChanged;
                // Makes sure the rank-hour list exists and is empty, calling CleanupItems on its
                // row view models before clearing, so that building the step again does not stack
                // rows on top of earlier ones.
                if (SharedData.RankHourList == null)
                {
                    SharedData.RankHourList = new SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel>(NavigationContext);
                }
                SharedData.RankHourList.CleanupItems();
                SharedData.RankHourList.Clear();
                // With no DrwId, rank rows come from the defect's staff details. With a DrwId,
                // they come from the entity's StaffRank list. In both cases SetRankHours runs
                // after the rows are added.
                if (string.IsNullOrWhiteSpace(SharedData.DrwId))
                {
                    if (DefectDetails != null && DefectDetails.StaffDetail != null && DefectDetails.StaffDetail.Any())
                    {
                        if (SharedData.RankHourList == null)
                        {
                            SharedData.RankHourList = new SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel>(NavigationContext);
                        }
                        SharedData.RankHourList.CleanupItems();
                        SharedData.RankHourList.Clear();
                        SharedData.RankHourList.AddRange(DefectDetails.StaffDetail.Select(x => new DefectReportWorkOrderRankViewModel(x, NavigationContext)));
                        SharedData.SetRankHours();
                        // A row counts as ship staff when its ShoreStaffRank is blank, and as
                        // shore staff when its ShipStaffRank is blank. For example, an Engineer
                        // ship row of 2 hours and an Electrician shore row of 5 hours give totals
                        // of 2 and 5. A row with both ranks blank is counted in both totals.
                        TotalShipStaffHour =
                            DefectDetails.StaffDetail.Where(y => string.IsNullOrWhiteSpace(y.ShoreStaffRank)).Sum(x => x.Hours);
                        TotalShoreStaffHour =
                            DefectDetails.StaffDetail.Where(y => string.IsNullOrWhiteSpace(y.ShipStaffRank)).Sum(x => x.Hours);
                    }
                }
                else
                {
                    if (SharedData.Entity.StaffRank != null && SharedData.Entity.StaffRank.Any())
                    {
                        SharedData.RankHourList.AddRange(SharedData.Entity.StaffRank.Select(x => new DefectReportWorkOrderRankViewModel(x, NavigationContext)));
                        SharedData.SetRankHours();
                        TotalShipStaffHour =
                            SharedData.Entity.StaffRank.Where(y => string.IsNullOrWhiteSpace(y.ShoreStaffRank)).Sum(x => x.Hours);
                        TotalShoreStaffHour =
                            SharedData.Entity.StaffRank.Where(y => string.IsNullOrWhiteSpace(y.ShipStaffRank)).Sum(x => x.Hours);
                    }
                }
            }
            Items = documents;
            // Saved symptom rows become Lookup items whose Identifier is PwsId. This is the key
            // GetWorkOrderSymptoms and GoNext use to match them against wrappers and entity rows.
            // With no saved symptoms, an empty collection is created so
            // SetNumberOfSymptomsSelected always has a target.
            if (SharedData != null && SharedData.Entity != null && SharedData.Entity.Symptoms != null && SharedData.Entity.Symptoms.Any())
            {
                var existingSymptoms = new List<Lookup>();
                SharedData.Entity.Symptoms.ForEach(x => existingSymptoms.Add(new Lookup
                {
                    Description = x.SymptomDescription,
                    Identifier = x.PwsId
                }));
                SelectedSymptoms = new SpecialisedObservableCollection<Lookup>(NavigationContext, existingSymptoms);
            }
            else
            {
                SelectedSymptoms = new SpecialisedObservableCollection<Lookup>(context);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectJobDescriptionWizardStepViewModel"/> class.
        /// </summary>
        public DefectJobDescriptionWizardStepViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "Description And Details", null, null, 3)
        {
            // Sample data is built only in design mode. At run time this constructor passes a null
            // shared object and callback to the base and sets nothing else. The sample holds one
            // 2-hour ship staff row and one 5-hour shore staff row.
            if (IsInDesignMode)
            {
                Items = new DocumentDetailCollectionViewModel();
                SharedData = new DefectReportWorkOrderViewModel(new DefectReportWorkOrder(), NavigationContext)
                {
                    ConditionAfterId = "Test",
                    ConditionBeforeId = "Test",
                    OffHireReason = "Test the reason for hire..Test the reason for hire..Test the reason for hire..Test the reason for hire..Test the reason for hire..",
                    ReportWorkDoneDate = DateTime.Now,
                    IsShoreStaff = false,
                    IsRegulatoryAuthority = true,
                    DispensationInPlace = false,
                    IsOffHireRequired = false,
                    IsJSARequired = true,
                    ShipStaff = new DefectRankHourCollectionViewModel(NavigationContext, null, null, false, true)
                    {
                        new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank(), NavigationContext)
                        {
                            Hours = 2,
                            ShipStaffRank = "Engineer"
                        }
                    },
                    ShoreStaff = new DefectRankHourCollectionViewModel(NavigationContext, null, null, true, false)
                    {
                        new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank(), NavigationContext)
                        {
                            Hours = 5,
                            ShoreStaffRank = "Electrician"
                        }
                    },
                };
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the dirty flag on each non-null child collection and on every item inside it,
        /// then on SharedData's staff and attachment collections, and finally on the step itself
        /// through the base. ToList gives a List so that ForEach can be used on the items.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.ClearIsDirty();
            }
            if (ComponentDetails != null)
            {
                ComponentDetails.ClearIsDirty();
            }
            if (Symptoms != null)
            {
                Symptoms.ClearIsDirty();
                if (Symptoms.Any())
                {
                    Symptoms.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
            if (SelectedSymptoms != null)
            {
                SelectedSymptoms.ClearIsDirty();
            }
            if (Items != null)
            {
                Items.ClearIsDirty();
                if (Items.Any())
                {
                    Items.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
            if (SharedData != null)
            {
                if (SharedData.ShipStaff != null)
                {
                    SharedData.ShipStaff.ClearIsDirty();
                    if (SharedData.ShipStaff.Any())
                    {
                        SharedData.ShipStaff.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
                if (SharedData.ShoreStaff != null)
                {
                    SharedData.ShoreStaff.ClearIsDirty();
                    if (SharedData.ShoreStaff.Any())
                    {
                        SharedData.ShoreStaff.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
                if (SharedData.ShoreStaff != null)
                {
                    SharedData.ShoreStaff.ClearIsDirty();
                    if (SharedData.ShoreStaff.Any())
                    {
                        SharedData.ShoreStaff.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
                if (SharedData.Attachments != null)
                {
                    SharedData.Attachments.ClearIsDirty();
                    if (SharedData.Attachments.Any())
                    {
                        SharedData.Attachments.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
            }
            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Starts loading the lookups and returns at once. The lists and symptom wrappers fill in
        /// later through their property setters.
        /// </summary>
        protected override void OnSelected()
        {
            var handle = GetDropDownValues();
        }

        /// <summary>
        /// Returns true when SharedData is null. Otherwise the step needs a work-done date and a
        /// non-blank remark. If off-hire is required, it also needs a positive ActualTime,
        /// OffHireHours or OffHireMins plus an off-hire type. If JSA is required it needs a JjdId,
        /// and if MOC is required a ModId. ValidateSymptomsAndConditions must pass as well. For
        /// example, off-hire with 0 hours, 30 minutes and a type set passes the off-hire clause.
        /// </summary>
        public override bool CanGoNext()
        {
            var result = true;
            if (SharedData != null)
            {
                result = result && SharedData.ReportWorkDoneDate.HasValue && !string.IsNullOrWhiteSpace(SharedData.Remark) &&
                    (!SharedData.IsOffHireRequired ||
                     (SharedData.IsOffHireRequired && ((SharedData.ActualTime.GetValueOrDefault() > 0 ||
                                                        SharedData.OffHireHours.GetValueOrDefault() > 0 || SharedData.OffHireMins.GetValueOrDefault() > 0) &&
                                                       !string.IsNullOrWhiteSpace(SharedData.PlkIdOffHireType)))) &&
                     (!SharedData.IsJSARequired ||
                     (SharedData.IsJSARequired && (!string.IsNullOrWhiteSpace(SharedData.JjdId)))) &&
                (!SharedData.IsMOCRequired ||
                     (SharedData.IsMOCRequired && (!string.IsNullOrWhiteSpace(SharedData.ModId)))) && ValidateSymptomsAndConditions();
                // Once the Others symptom is ticked, free text is mandatory.
                // SetNumberOfSymptomsSelected keeps ShowOtherSymptoms in step with that selection.
                if (ShowOtherSymptoms)
                {
                    result = result && !string.IsNullOrWhiteSpace(OtherSymptoms);
                }
            }

            return result;
        }

        /// <summary>
        /// The non-short-circuit &amp;= runs both checks, so both warning dialogs can appear in one
        /// attempt before the base validation is combined with the result.
        /// </summary>
        public override bool Validate()
        {
            var result = ValidateComments();
            result &= ValidateRunningHours();
            return base.Validate() && result;
        }

        public override void GoNext()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                // Value throws when ReportWorkDoneDate is empty. CanGoNext requires it to have a
                // value before Next is allowed.
                SharedData.WorkDoneDate = SharedData.ReportWorkDoneDate.Value;
                SharedData.IsOffHire = SharedData.IsOffHireRequired;
                // Each id is mapped to a display name only when the id is non-blank and its lookup
                // list has entries. Otherwise the previous name on SharedData is left as it was.
                if (!string.IsNullOrWhiteSpace(SharedData.ImpactId) && ImpactList != null &&
                    ImpactList.Any())
                {
                    SharedData.Impact =
                        ImpactList.FirstOrDefault(x => x.DalId == SharedData.ImpactId).AttributeName;
                }
                if (!string.IsNullOrWhiteSpace(SharedData.OffHirePeriodId) && OffHirePeriodList != null &&
                    OffHirePeriodList.Any())
                {
                    SharedData.OffHirePeriod =
                        OffHirePeriodList.FirstOrDefault(x => x.DalId == SharedData.OffHirePeriodId).AttributeName;
                }
                if (!string.IsNullOrWhiteSpace(SharedData.PlkIdOffHireType) && OffHireTypeList != null && OffHireTypeList.Any())
                {
                    SharedData.OffHireType = OffHireTypeList.FirstOrDefault(x => x.Identifier == SharedData.PlkIdOffHireType).Description;
                }
                if (SelectedConditionBefore != null)
                {
                    SharedData.ConditionBefore = SelectedConditionBefore.Description;
                }
                if (SelectedConditionAfter != null)
                {
                    SharedData.ConditionAfter = SelectedConditionAfter.Description;
                }

                // Rebuilds the symptom text as descriptions joined by commas in SelectedSymptoms
                // order. For example, the selections A then B give "A,B". With nothing selected,
                // it stays null.
                SharedData.Symptoms = null;
                if (SelectedSymptoms != null && SelectedSymptoms.Any())
                {
                    SelectedSymptoms.ToList()
                        .ForEach(
                            x =>
                                SharedData.Symptoms =
                                    string.IsNullOrWhiteSpace(SharedData.Symptoms)
                                        ? x.Description
                                        : SharedData.Symptoms + "," + x.Description);
                }
                // The free text is copied even when Others is not ticked.
                // SetNumberOfSymptomsSelected sets it to null whenever Others is deselected.
                SharedData.OtherSymptoms = null;
                SharedData.OtherSymptoms = OtherSymptoms;
                // Merges the selection into the entity rows. A newly selected symptom gets a new
                // row tied to DrwId. A symptom that already has a row has that row marked not
                // deleted. Only the Others symptom carries the free-text comment.
                if (SelectedSymptoms != null && SelectedSymptoms.Any())
                {
                    if (SharedData.Entity.Symptoms != null && SharedData.Entity.Symptoms.Any())
                    {
                        foreach (var symptom in SelectedSymptoms)
                        {
                            if (!SharedData.Entity.Symptoms.Any(x => x.PwsId.Equals(symptom.Identifier)))
                            {
                                var drSymptom = new DefectReportWorkOrderSymptom
                                {
                                    DrwId = SharedData.DrwId,
                                    PwsId = symptom.Identifier,
                                    SymptomDescription = symptom.Description,
                                    SymptomComment =
                                       symptom.Identifier ==
                                       EnumsHelper.GetKeyValue(WorkOrderSymptom.Others)
                                           ? OtherSymptoms
                                           : null
                                };

                                SharedData.Entity.Symptoms.Add(drSymptom);
                            }
                            else
                            {
                                var existingSymptom = SharedData.Entity.Symptoms.First(x => x.PwsId.Equals(symptom.Identifier));
                                existingSymptom.IsDeleted = false;
                                if (symptom.Identifier == EnumsHelper.GetKeyValue(WorkOrderSymptom.Others))
                                {
                                    existingSymptom.SymptomComment = OtherSymptoms;
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the entity has no symptom rows, a fresh list is built with one row
                        // per selected symptom.
                        SharedData.Entity.Symptoms = new List<DefectReportWorkOrderSymptom>();
                        SelectedSymptoms.ToList().ForEach(x => SharedData.Entity.Symptoms.Add(new DefectReportWorkOrderSymptom
                        {
                            DrwId = SharedData.DrwId,
                            PwsId = x.Identifier,
                            SymptomDescription = x.Description,
                            SymptomComment =
                                x.Identifier == EnumsHelper.GetKeyValue(WorkOrderSymptom.Others)
                                    ? OtherSymptoms
                                    : null
                        }));
                    }
                }

                // Rows are soft-deleted, not removed. Entity rows missing from the selection are
                // flagged IsDeleted, and all rows are flagged when nothing is selected. A row
                // flagged here and ticked again later is restored by the merge above on the next
                // GoNext.
                if (SharedData.Entity.Symptoms != null && SharedData.Entity.Symptoms.Any())
                {
                    if (SelectedSymptoms != null && SelectedSymptoms.Any())
                    {
                        foreach (var symptom in SharedData.Entity.Symptoms)
                        {
                            if (!SelectedSymptoms.Any(x => x.Identifier.Equals(symptom.PwsId)))
                            {
                                symptom.IsDeleted = true;
                            }
                        }
                    }
                    else
                    {
                        SharedData.Entity.Symptoms.ForEach(x => x.IsDeleted = true);
                    }
                }
                // StaffRank is cleared and rebuilt on every GoNext from the current ship and shore
                // collections, so repeated Next clicks do not duplicate rows.
                if (SharedData.Entity.StaffRank == null)
                {
                    SharedData.Entity.StaffRank = new List<DefectReportWorkOrderRank>();
                }
                SharedData.Entity.StaffRank.Clear();
                if (SharedData.ShipStaff != null && SharedData.ShipStaff.Any())
                {
                    // Only rows that need persisting are sent. A row with a DrrId is sent only if
                    // deleted, and a row without a DrrId only if not deleted. For example, an
                    // existing deleted row and a new kept row are sent, while an existing kept row
                    // and a new row removed again are not.
                    SharedData.Entity.StaffRank.AddRange(
                    SharedData.ShipStaff.Where(y => (!string.IsNullOrWhiteSpace(y.DrrId) && y.IsDeleted) || (string.IsNullOrWhiteSpace(y.DrrId) && !y.IsDeleted))
                        .Select(x => x.Entity)
                        .ToList());
                    // The hour total is copied only when the collection has rows, so an empty
                    // collection leaves the previous SharedData total in place.
                    SharedData.TotalShipStaffHour = TotalShipStaffHour;
                }
                if (SharedData.ShoreStaff != null && SharedData.ShoreStaff.Any())
                {
                    SharedData.Entity.StaffRank.AddRange(
                   SharedData.ShoreStaff.Where(y => (!string.IsNullOrWhiteSpace(y.DrrId) && y.IsDeleted) || (string.IsNullOrWhiteSpace(y.DrrId) && !y.IsDeleted))
                       .Select(x => x.Entity)
                       .ToList());
                    SharedData.TotalShoreStaffHour = TotalShoreStaffHour;
                }
            }
            // The base runs last so that it sees SharedData and Entity already updated by this
            // step.
            base.GoNext();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// In edit mode this always passes. Otherwise both conditions must be chosen and at least
        /// one symptom wrapper ticked. It checks the wrappers, not SelectedSymptoms.
        /// </summary>
        private bool ValidateSymptomsAndConditions()
        {
            var result = true;
            if (!_isEdit)
            {
                result = SelectedConditionAfter != null &&
                         SelectedConditionBefore != null && Symptoms != null && Symptoms.Any(symptom => symptom.IsSelected);
            }
            return result;
        }

        /// <summary>
        /// In edit mode this passes. Otherwise ShipStaff needs at least one row, and the Hours
        /// summed over every row, with no IsDeleted filter, must be above zero. Shore staff hours
        /// are not counted. A failure raises a warning dialog.
        /// </summary>
        private bool ValidateRunningHours()
        {
            var result = true;
            if (!_isEdit)
            {
                result = (SharedData != null && SharedData.ShipStaff != null && SharedData.ShipStaff.Any())
                         && SharedData.ShipStaff.Sum(x => x.Hours) > 0;
            }
            if (!result)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Total man hours cannot be zero.");
            }
            return result;
        }

        /// <summary>
        /// A blank remark passes here because CanGoNext already requires one. A remark shorter than
        /// 4 characters after trimming fails with a warning. For example, "ab " trims to "ab",
        /// which is 2 characters, and is rejected.
        /// </summary>
        private bool ValidateComments()
        {
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.Remark) && SharedData.Remark.Trim().Length < 4)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Remarks and findings should be of atleast 4 characters.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Totals and item counts count only non-deleted rows. For example, rows of 2 hours, 3
        /// hours (deleted) and 1 hour give a total of 3 and a count of 2. An empty collection
        /// leaves its previous total unchanged. Command states are re-raised in every case so that
        /// Next re-evaluates.
        /// </summary>
        private void RaiseValuesChanged()
        {
            if (SharedData != null)
            {
                if (SharedData.ShipStaff != null && SharedData.ShipStaff.Any())
                {
                    TotalShipStaffHour = SharedData.ShipStaff.Where(y => !y.IsDeleted).Sum(x => x.Hours);
                    SharedData.ShipStaff.TotalItemCount = SharedData.ShipStaff.Where(x => !x.IsDeleted).Count();
                }
                if (SharedData.ShoreStaff != null && SharedData.ShoreStaff.Any())
                {
                    TotalShoreStaffHour = SharedData.ShoreStaff.Where(y => !y.IsDeleted).Sum(x => x.Hours);
                    SharedData.ShoreStaff.TotalItemCount = SharedData.ShoreStaff.Where(x => !x.IsDeleted).Count();
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Ignores the symptom id, so removal is enabled for every symptom outside edit mode and
        /// disabled for all of them in edit mode.
        /// </summary>
        private bool CanRemoveSelectedSymptom(string symptomId)
        {
            return !IsEdit;
        }

        /// <summary>
        /// Unticks the wrapper whose lookup Identifier matches symptomId. Each wrapper was built
        /// with SetNumberOfSymptomsSelected as its OnSelected callback.
        /// </summary>
        private void RemoveSelectedSymptom(string symptomId)
        {
            if (Symptoms != null)
            {
                var symptom =
                    Symptoms.Where(x => x.Symptom != null && x.Symptom.Identifier == symptomId).FirstOrDefault();
                symptom.IsSelected = false;
            }
        }


        /// <summary>
        /// Loads only while both the symptom and condition lists are null, so selecting the step
        /// again after a load does not fetch again. The previous cancellation token is released and
        /// one new token is shared by all three requests.
        /// </summary>
        private async Task GetDropDownValues()
        {
            if (SymptomsList == null && ConditionsList == null)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(GetWorkOrderConditions(token), GetWorkOrderSymptoms(token), GetOffHireTypeList(token));
            }
        }

        /// <summary>
        /// Adds to the busy count around the request and removes it in finally. A cancelled request
        /// leaves OffHireTypeList unchanged.
        /// </summary>
        private async Task GetOffHireTypeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                OffHireTypeList = await VMService.DataService.VesselServiceCoreAPI.GetPosAttributeLookup(new List<PosAttributeLookupCode>() { PosAttributeLookupCode.OffHireType }, token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Unlike the other two loaders, this one does not change the busy state. A cancelled
        /// request leaves ConditionsList unchanged.
        /// </summary>
        private async Task GetWorkOrderConditions(CancellationToken token)
        {
            try
            {
                ConditionsList =
                    await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderConditions(token);

            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
        }

        /// <summary>
        /// After the request the busy count is removed, and any loaded lookups replace Symptoms
        /// with new unticked wrappers. Any earlier selection on the old wrappers is therefore
        /// discarded before the edit-mode reselection below.
        /// </summary>
        private async Task GetWorkOrderSymptoms(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                SymptomsList =
                    await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderSymptoms(token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (SymptomsList != null)
            {
                Symptoms = new SpecialisedObservableCollection<SymptomsWrapper<Lookup>>(NavigationContext, SymptomsList.Select(
                    x => new SymptomsWrapper<Lookup>
                    {
                        IsSelected = false,
                        Symptom = x,
                        OnSelected = SetNumberOfSymptomsSelected
                    }));
            }
            // In edit mode, each saved symptom ticks the wrapper with the same Identifier as its
            // PwsId. A saved Others row also turns on the free-text field and restores its stored
            // comment.
            if (IsEdit && SharedData != null && SharedData.Entity != null && SharedData.Entity.Symptoms != null && SharedData.Entity.Symptoms.Any())
            {
                foreach (var symptom in SharedData.Entity.Symptoms)
                {
                    Symptoms.Where(x => x.Symptom.Identifier == symptom.PwsId).FirstOrDefault().IsSelected = true;
                    if (symptom.PwsId == EnumsHelper.GetKeyValue(WorkOrderSymptom.Others))
                    {
                        ShowOtherSymptoms = true;
                        OtherSymptoms = symptom.SymptomComment;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the count, shows the free-text field only while Others is ticked, and clears the
        /// text otherwise. It then rebuilds SelectedSymptoms from the ticked wrappers and recounts.
        /// For example, three wrappers with two ticked, one of them Others, give ShowOtherSymptoms
        /// true and a SelectedItemCount of 2.
        /// </summary>
        private void SetNumberOfSymptomsSelected()
        {
            if (Symptoms != null)
            {
                Symptoms.SelectedItemCount = 0;
                if (Symptoms.Any(x => x.IsSelected && x.Symptom.Identifier == EnumsHelper.GetKeyValue(WorkOrderSymptom.Others)))
                {
                    ShowOtherSymptoms = true;
                }
                else
                {
                    ShowOtherSymptoms = false;
                    OtherSymptoms = null;
                }

                if (SelectedSymptoms != null)
                {
                    SelectedSymptoms.Clear();
                    SelectedSymptoms.AddRange(Symptoms.Where(x => x.IsSelected).Select(x => x.Symptom));
                }
                Symptoms.SelectedItemCount =
                    Symptoms.Where(x => x.IsSelected).Count();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Opens the component editor for the defect's component, using this view model's ID, the
        /// header's PtrId, PgrId and ParentComponentId, and the vessel passed to the constructor.
        /// </summary>
        private void NavigateComponentDetail()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID,
                DefectDetails.HeaderDetail.PtrId,
                DefectDetails.HeaderDetail.PgrId,
                DefectDetails.HeaderDetail.ParentComponentId,
                _selectedVessel, null, true, false, false, null, false);
        }

        #endregion
        /// <summary>
        /// Child view models get their own Cleanup before being dropped, lists are cleared before
        /// being nulled, and both command fields are nulled so later accesses build new commands.
        /// The header detail and off-hire type list are released through their fields, so no
        /// property change is raised for them. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedConditionAfter != null)
            {
                SelectedConditionAfter = null;
            }
            if (SelectedConditionBefore != null)
            {
                SelectedConditionBefore = null;
            }
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (_removeSymptomCommand != null)
            {
                _removeSymptomCommand = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }
            if (SymptomsList != null)
            {
                SymptomsList.Clear();
                SymptomsList = null;
            }
            if (ConditionsList != null)
            {
                ConditionsList.Clear();
                ConditionsList = null;
            }
            if (Symptoms != null)
            {
                Symptoms.Cleanup();
                Symptoms = null;
            }
            if (SelectedSymptoms != null)
            {
                SelectedSymptoms.Cleanup();
                SelectedSymptoms = null;
            }
            if (DefectDetails != null)
            {
                DefectDetails = null;
            }
            if (ImpactList != null)
            {
                ImpactList.Clear();
                ImpactList = null;
            }
            if (OffHirePeriodList != null)
            {
                OffHirePeriodList.Clear();
                OffHirePeriodList = null;
            }
            if (_offHireTypeList != null)
            {
                _offHireTypeList.Clear();
                _offHireTypeList = null;
            }
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
    }
}
