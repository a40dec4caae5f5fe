/*
 * Turns a defect work order's summary entity into display properties for the summary tab. The
 * constructor reads the entity once. It copies the action-taken list, joins symptom descriptions
 * with commas and picks the first non-blank symptom comment. It splits staff into shore entries
 * (blank RnkId) and ship entries (non-blank RnkId), each with an hour total. It wraps parts used
 * in an editable collection whose items call OnMarkOrderChanged. That handler recomputes
 * IsMarkForOrderAny, validates marked parts and then calls the owner's callback. The commands are
 * created on first get. They navigate to management-of-change details or reschedule history, or
 * flip two selection flags. Cleanup releases the owned objects, the commands and the callback.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.Collections.Generic;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    ///<summary>
    ///  Used for the Summary sub tab of a defect report
    ///</summary>

    public class DefectReportDetailsSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// The owner's callback, run at the end of every OnMarkOrderChanged; Cleanup sets it to
        /// null.
        /// </summary>
        private Action _onMarkOrderChange;
        /// <summary>
        /// Given to each part view model as its VesselId and sent as the vessel entries when
        /// navigating to management of change.
        /// </summary>
        private string _vesselId;

        #region Public Methods

        #region Constructor

        /// <summary>
        /// If the summary or its Entity is null, only the ids, the currency and the callback are
        /// set, and every display property, DamageFormLabel included, keeps its default.
        /// </summary>
        public DefectReportDetailsSubTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty,
            DefectReportWorkOrderSummaryViewModel defectReportWorkOrderSummary, string vesselId, Action onMarkOrderChange, string currencyId)
            : base(navigtionContext, "SUMMARY", canChangeTabOnDirty, true)
        {
            _vesselId = vesselId;
            VesselCurrency = currencyId;
            _onMarkOrderChange = onMarkOrderChange;
            this.DefectReportWorkOrderSummary = defectReportWorkOrderSummary;
            if (DefectReportWorkOrderSummary != null && DefectReportWorkOrderSummary.Entity != null)
            {
                //Get all action taken
                if (DefectReportWorkOrderSummary.Entity.ActionTaken != null && DefectReportWorkOrderSummary.Entity.ActionTaken.Any())
                {
                    // The list object is shared with the entity rather than copied, so the Clear
                    // in Cleanup empties the entity's list as well.
                    this.ActionTaken = DefectReportWorkOrderSummary.Entity.ActionTaken;
                }
                //Get all Summary symptoms
                if (DefectReportWorkOrderSummary.Entity.Symptoms != null && DefectReportWorkOrderSummary.Entity.Symptoms.Any())
                {
                    // Descriptions are joined with a bare comma, so "Noise" and "Leak" become
                    // "Noise,Leak".
                    this.Symptoms = String.Join(",", DefectReportWorkOrderSummary.Entity.Symptoms.Select(x => x.SymptomDescription));
                    // Only the first symptom with a non-blank comment is shown; comments on later
                    // symptoms are ignored.
                    DefectReportWorkOrderSymptom symptom = DefectReportWorkOrderSummary.Entity.Symptoms.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.SymptomComment));
                    if (symptom != null)
                    {
                        this.OtherSymptoms = symptom.SymptomComment;
                    }
                }
                //Get shore and ship staff
                if (DefectReportWorkOrderSummary.Entity.StaffRank != null && DefectReportWorkOrderSummary.Entity.StaffRank.Any(x => string.IsNullOrWhiteSpace(x.RnkId)))//Shore Staff
                {
                    ShoreStaff = DefectReportWorkOrderSummary.Entity.StaffRank.Where(x => string.IsNullOrWhiteSpace(x.RnkId)).ToList();
                    IsShoreStaff = true;
                    // The hours of the shore entries are totalled, so entries with 2 and 3.5 hours
                    // give 5.5.
                    TotalShoreStaffHour = ShoreStaff.Sum(y => y.Hours);
                }
                    // This check is independent of the shore check, so an entity with both kinds
                    // of rank fills both lists; with no ship entries, ShipStaff and its total stay
                    // null.
                    if (DefectReportWorkOrderSummary.Entity.StaffRank != null && DefectReportWorkOrderSummary.Entity.StaffRank.Any(x => !string.IsNullOrWhiteSpace(x.RnkId))) //Ship Staff
                {
                    ShipStaff = DefectReportWorkOrderSummary.Entity.StaffRank.Where(x => !string.IsNullOrWhiteSpace(x.RnkId)).ToList();
                    TotalShipStaffHour = ShipStaff.Sum(y => y.Hours);
                }
                //Parts use
                if (DefectReportWorkOrderSummary.Entity.PartsUsed != null && DefectReportWorkOrderSummary.Entity.PartsUsed.Any())
                {
                    // Each part view model gets this vessel id and OnMarkOrderChanged as its
                    // reorder action, so marking a part for reorder feeds back into this tab.
                    PartsUsed = new DefectReportWOPartsEditableCollection(this.NavigationContext,
                        (from x in DefectReportWorkOrderSummary.Entity.PartsUsed
                         select new DefectReportWorkOrderPartsUsedViewModel(x, NavigationContext, true, true)
                         {
                             VesselId = _vesselId,
                             OnReorderAction = OnMarkOrderChanged

                         }).ToList());
                    // The spares total is computed once the collection holds every part.
                    PartsUsed.CalculateTotalSparesCost();
                }

                //Damage Form 
                if (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName))
                    this.DamageFormLabel = VMService.ModuleService.GlobalSettings.DefectFormName;
                else
                    this.DamageFormLabel = Constant.Tec01;
            }
        }

        public DefectReportDetailsSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", true)
        {
        }

        #endregion Constructor

        #region Internal Methods

        private RelayCommand<ManagementOfChangeLookup> _navigateManagementOfChangeDetailsCommand;

        public RelayCommand<ManagementOfChangeLookup> NavigateManagementOfChangeDetailsCommand
        {
            get
            {
                return _navigateManagementOfChangeDetailsCommand
                       ?? (_navigateManagementOfChangeDetailsCommand = new RelayCommand<ManagementOfChangeLookup>(NavigateManagementOfChangeDetails));
            }
        }

        /// <summary>
        /// Navigates to management of change for the given lookup; a null detail throws when ModId
        /// is read.
        /// </summary>
        private void NavigateManagementOfChangeDetails(ManagementOfChangeLookup detail)
        {
            Dictionary<string, object> MOCModuleParameters = new Dictionary<string, object>();
            MOCModuleParameters.Add("VesselId", this._vesselId);
            MOCModuleParameters.Add("VesselName", this._vesselId);
            MOCModuleParameters.Add("IsVesselClickedKey", true);
            MOCModuleParameters.Add("IsFromVesselDashboard", true);
            MOCModuleParameters.Add("ModId", detail.ModId);
            // Passes the key values of seven statuses, from draft through follow-up, as the status
            // filter for the target module.
            MOCModuleParameters.Add("MocStatusIds",
                new List<string>() {
                    MOCStatus.Draft.GetKeyValue(),
                    MOCStatus.SubmittedForApproval.GetKeyValue(),
                    MOCStatus.AwaitingApproval.GetKeyValue(),
                    MOCStatus.Approved.GetKeyValue(),
                    MOCStatus.Rejected.GetKeyValue(),
                    MOCStatus.Recheck.GetKeyValue(),
                    MOCStatus.Followup.GetKeyValue()});
            VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(MOCModuleParameters);
        }

        private RelayCommand _rescheduleWorkOrderCommand;
        public RelayCommand RescheduleWorkOrderCommand
        {
            get
            {
                return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(RescheduleWork));
            }
        }
        private void RescheduleWork()
        {
            // Needs DefectReportWorkOrderSummary, which Cleanup sets to null, and passes its DwoId
            // to the reschedule history navigation.
            VMService.ModuleNavigationService.DefectManager.NavigateDefectRescheduleHistory(this.NavigationContext, this.DefectReportWorkOrderSummary.DwoId);
        }
        private RelayCommand _sparePartsSelectCommand;
        public RelayCommand SparePartsSelectCommand
        {
            get
            {
                return _sparePartsSelectCommand ?? (_sparePartsSelectCommand = new RelayCommand(SelectSpareParts));
            }
        }
        private void SelectSpareParts()
        {
            // Selecting spare parts clears IsActionTakenSelected, and UnSelectSpareParts sets it
            // back, so the two commands keep it the inverse of the spare-parts selection.
            IsActionTakenSelected = false;
        }
        private RelayCommand _sparePartsUnSelectCommand;
        public RelayCommand SparePartsUnSelectCommand
        {
            get
            {
                return _sparePartsUnSelectCommand ?? (_sparePartsUnSelectCommand = new RelayCommand(UnSelectSpareParts));
            }
        }
        private void UnSelectSpareParts()
        {
            IsActionTakenSelected = true;
        }

        private RelayCommand _detailsSelectCommand;
        public RelayCommand DetailsSelectCommand
        {
            get
            {
                return _detailsSelectCommand ?? (_detailsSelectCommand = new RelayCommand(DetailsSelect));
            }
        }
        private void DetailsSelect()
        {
            // DetailsSelect clears IsRanksHoursSelected and DetailsUnSelect sets it, the same
            // inverse pattern as the spare-parts commands.
            IsRanksHoursSelected = false;
        }
        private RelayCommand _detailsUnSelectCommand;
        public RelayCommand DetailsUnSelectCommand
        {
            get
            {
                return _detailsUnSelectCommand ?? (_detailsUnSelectCommand = new RelayCommand(DetailsUnSelect));
            }
        }
        private void DetailsUnSelect()
        {
            IsRanksHoursSelected = true;
        }

        /// <summary>
        /// Runs after any part's reorder mark changes. It updates local state first and only then
        /// calls the owner's callback, so the owner sees the new IsMarkForOrderAny.
        /// </summary>
        private void OnMarkOrderChanged()
        {
            if (PartsUsed != null)
            {
                // Recomputed over the whole collection each time rather than tracked per change,
                // so unmarking the last marked part sets it back to false.
                IsMarkForOrderAny = PartsUsed
                    .Any(x => x.IsMarkedForReorder);

                // Only parts currently marked for reorder are validated; unmarked parts are left
                // as they are.
                PartsUsed
                    .Where(x => x.IsMarkedForReorder)
                    .ToList()
                    .ForEach(x => x.Validate());
            }
            if (_onMarkOrderChange != null)
                _onMarkOrderChange();
        }
        #endregion Internal Methods

        /// <summary>
        /// Child view models are cleaned up before being nulled, and the base cleanup runs last.
        /// Commands are nulled, so any later get builds new ones.
        /// </summary>
        public override void Cleanup()
        {
            if (DefectReportWorkOrderSummary != null)
            {
                DefectReportWorkOrderSummary.Cleanup();
                DefectReportWorkOrderSummary = null;
            }
            if (ActionTaken != null)
            {
                ActionTaken.Clear();
                ActionTaken = null;
            }
            if (ShoreStaff != null)
            {
                ShoreStaff.Clear();
                ShoreStaff = null;
            }
            if (ShipStaff != null)
            {
                ShipStaff.Clear();
                ShipStaff = null;
            }
            if (PartsUsed != null)
            {
                PartsUsed.Cleanup();
                PartsUsed = null;
            }
            _rescheduleWorkOrderCommand = null;
            _sparePartsSelectCommand = null;
            _sparePartsUnSelectCommand = null;
            _detailsSelectCommand = null;
            _detailsUnSelectCommand = null;
            _onMarkOrderChange = null;

            base.Cleanup();
        }
        #endregion Public Methods

        #region Public Properties

        #region Defect Report WorkOrder Summary

        private DefectReportWorkOrderSummaryViewModel _defectReportWorkOrderSummary;
        public DefectReportWorkOrderSummaryViewModel DefectReportWorkOrderSummary
        {
            get { return _defectReportWorkOrderSummary; }
            set { Set(() => DefectReportWorkOrderSummary, ref _defectReportWorkOrderSummary, value); }
        }

        //Basic summary of Summary
        private List<DefectActionTaken> _actionTaken;
        /// <summary>
        /// Set only when the entity has at least one action taken; otherwise it stays null.
        /// </summary>
        public List<DefectActionTaken> ActionTaken
        {
            get { return _actionTaken; }
            set { Set(() => ActionTaken, ref _actionTaken, value); }
        }

        private string _symptoms;
        public string Symptoms
        {
            get { return _symptoms; }
            set { Set(() => Symptoms, ref _symptoms, value); }
        }

        private string _otherSymptoms;
        public string OtherSymptoms
        {
            get { return _otherSymptoms; }
            set { Set(() => OtherSymptoms, ref _otherSymptoms, value); }
        }

        /// <summary>
        /// Stays null unless shore staff exist, so a bound view can tell "no shore staff" apart
        /// from a total of zero.
        /// </summary>
        private float? _totalShoreStaffHour;
        public float? TotalShoreStaffHour
        {
            get { return _totalShoreStaffHour; }
            set { Set(() => TotalShoreStaffHour, ref _totalShoreStaffHour, value); }
        }

        private float? _totalShipStaffHour;
        public float? TotalShipStaffHour
        {
            get { return _totalShipStaffHour; }
            set { Set(() => TotalShipStaffHour, ref _totalShipStaffHour, value); }
        }

        private List<DefectReportWorkOrderRank> _shoreStaff;
        public List<DefectReportWorkOrderRank> ShoreStaff
        {
            get { return _shoreStaff; }
            set { Set(() => ShoreStaff, ref _shoreStaff, value); }
        }

        private List<DefectReportWorkOrderRank> _shipStaff;
        public List<DefectReportWorkOrderRank> ShipStaff
        {
            get { return _shipStaff; }
            set { Set(() => ShipStaff, ref _shipStaff, value); }
        }

        /// <summary>
        /// True only when the constructor found at least one shore staff entry; it is never reset
        /// to false here.
        /// </summary>
        private bool _isShoreStaff;
        public bool IsShoreStaff
        {
            get { return _isShoreStaff; }
            set { Set(() => IsShoreStaff, ref _isShoreStaff, value); }
        }

        private string _staffType;
        public string StaffType
        {
            get { return _staffType; }
            set { Set(() => StaffType, ref _staffType, value); }
        }

        /// <summary>
        /// Built only when the entity lists parts; it stays null otherwise, and OnMarkOrderChanged
        /// then skips straight to the owner's callback.
        /// </summary>
        private DefectReportWOPartsEditableCollection _partsUsed;
        public DefectReportWOPartsEditableCollection PartsUsed
        {
            get { return _partsUsed; }
            set { Set(() => PartsUsed, ref _partsUsed, value); }
        }

        /// <summary>
        /// Starts true and is flipped only by the spare-parts select and unselect commands.
        /// </summary>
        private bool _isActionTakenSelected = true;
        public bool IsActionTakenSelected
        {
            get { return _isActionTakenSelected; }
            set { Set(() => IsActionTakenSelected, ref _isActionTakenSelected, value); }
        }

        private string _damageFormLabel;
        public string DamageFormLabel
        {
            get { return _damageFormLabel; }
            set { Set(() => DamageFormLabel, ref _damageFormLabel, value); }
        }

        /// <summary>
        /// Starts false and is flipped only by the details select and unselect commands.
        /// </summary>
        private bool _isRanksHoursSelected;
        public bool IsRanksHoursSelected
        {
            get { return _isRanksHoursSelected; }
            set { Set(() => IsRanksHoursSelected, ref _isRanksHoursSelected, value); }
        }

        /// <summary>
        /// Kept current by OnMarkOrderChanged; it stays false until the first reorder change.
        /// </summary>
        private bool _isMarkForOrderAny;
        public bool IsMarkForOrderAny
        {
            get { return _isMarkForOrderAny; }
            set { Set(() => IsMarkForOrderAny, ref _isMarkForOrderAny, value); }
        }

        /// <summary>
        /// Holds the currencyId passed to the constructor; no other code in this class assigns it.
        /// </summary>
        private string _vesselCurrency;
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }

        #endregion Defect Report WorkOrder Summary
        #endregion Public Properties


    }
}
