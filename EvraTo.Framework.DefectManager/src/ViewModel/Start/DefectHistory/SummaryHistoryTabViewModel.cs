/*
 * Shows the summary tab of a defect work order's history, reading its data from the shared summary
 * view model passed in. The main constructor loads the work order's attachments. It then splits
 * the entity's staff ranks into shore and ship groups with hour totals, flattens the symptoms into
 * display text and exposes the actions taken. A parameterless constructor fills sample data only
 * in design mode. The reschedule command navigates using the shared object's DwoId, and Cleanup
 * releases the lists, the shared object and the attachment collection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.DefectHistory
{
    public class SummaryHistoryTabViewModel : TabItemViewModel<DefectReportWorkOrderSummaryViewModel>
    {
        #region Fields
        private DefectReportWorkOrderSummaryViewModel _sharedObject;
        private string _damageFormLabel;
        /// <summary>
        /// Both totals stay null unless ranks of that group exist, since they are only assigned
        /// inside the matching branches of the constructor.
        /// </summary>
        private float? _totalShoreStaffHour;
        private float? _totalShipStaffHour;
        private List<DefectReportWorkOrderRank> _shoreStaff;
        private List<DefectReportWorkOrderRank> _shipStaff;
        /// <summary>
        /// Only ever set to true, when at least one shore rank exists; no code here resets it to
        /// false.
        /// </summary>
        private bool _isShoreStaff;
        private string _staffType;
        private DocumentDetailCollectionViewModel _items;
        private string _symptoms;
        private string _otherSymptoms;
        private List<DefectActionTaken> _actionList;
        private bool _isGuaranteeClaim;
        private RelayCommand _rescheduleWorkOrderCommand;
        #endregion Fields

        #region Property

        public DefectReportWorkOrderSummaryViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public string DamageFormLabel
        {
            get { return _damageFormLabel; }
            set { Set(() => DamageFormLabel, ref _damageFormLabel, value); }
        }

        public float? TotalShoreStaffHour
        {
            get { return _totalShoreStaffHour; }
            set { Set(() => TotalShoreStaffHour, ref _totalShoreStaffHour, value); }
        }

        public float? TotalShipStaffHour
        {
            get { return _totalShipStaffHour; }
            set { Set(() => TotalShipStaffHour, ref _totalShipStaffHour, value); }
        }

        public List<DefectReportWorkOrderRank> ShoreStaff
        {
            get { return _shoreStaff; }
            set { Set(() => ShoreStaff, ref _shoreStaff, value); }
        }

        public List<DefectReportWorkOrderRank> ShipStaff
        {
            get { return _shipStaff; }
            set { Set(() => ShipStaff, ref _shipStaff, value); }
        }

        public bool IsShoreStaff
        {
            get { return _isShoreStaff; }
            set { Set(() => IsShoreStaff, ref _isShoreStaff, value); }
        }

        public string StaffType
        {
            get { return _staffType; }
            set { Set(() => StaffType, ref _staffType, value); }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public string Symptoms
        {
            get { return _symptoms; }
            set { Set(() => Symptoms, ref _symptoms, value); }
        }

        public string OtherSymptoms
        {
            get { return _otherSymptoms; }
            set { Set(() => OtherSymptoms, ref _otherSymptoms, value); }
        }

        public List<DefectActionTaken> ActionList
        {
            get { return _actionList; }
            set { Set(() => ActionList, ref _actionList, value); }
        }

        public bool IsGuaranteeClaim
        {
            get
            { return _isGuaranteeClaim; }
            set
            { Set(() => IsGuaranteeClaim, ref _isGuaranteeClaim, value); }
        }

        /// <summary>
        /// Created on first read and cached in the field. Cleanup drops the field, so a later read
        /// would build a new command.
        /// </summary>
        public RelayCommand RescheduleWorkOrderCommand => _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(RescheduleWork));

        #endregion Property

        #region Constructors

        /// <summary>
        /// Attachments are fetched before the shared object is checked, so they load even when
        /// SharedObject or its Entity is null. In that case the staff, symptom and action
        /// properties keep their defaults.
        /// </summary>
        public SummaryHistoryTabViewModel(INavigationContext context, DefectReportWorkOrderSummaryViewModel sharedObject, string damageFormLabel,
            string staffType, string vesselId, string defectWorkOrderId, List<DefectDocument> documents, bool isGuaranteeClaim)
                : base(context, "SUMMARY", true, true)
        {
            SharedObject = sharedObject;
            DamageFormLabel = damageFormLabel;
            StaffType = staffType;
            GetAttachments(vesselId, defectWorkOrderId);
            IsGuaranteeClaim = isGuaranteeClaim;

            if (SharedObject != null && SharedObject.Entity != null)
            {
                // Ranks with a null, empty or whitespace RnkId count as shore staff, and all
                // others as ship staff. For example, ranks (RnkId null, 2 h), ("", 1.5 h) and
                // ("R1", 4 h) give two shore entries totalling 3.5 and one ship entry totalling 4.
                if (SharedObject.Entity.StaffRank != null &&
                    SharedObject.Entity.StaffRank.Any(x => string.IsNullOrWhiteSpace(x.RnkId)))
                {
                    ShoreStaff = SharedObject.Entity.StaffRank.Where(x => string.IsNullOrWhiteSpace(x.RnkId))
                                                              .ToList();

                    IsShoreStaff = true;
                    TotalShoreStaffHour = ShoreStaff.Sum(y => y.Hours);
                }

                if (SharedObject.Entity.StaffRank != null &&
                    SharedObject.Entity.StaffRank.Any(x => !string.IsNullOrWhiteSpace(x.RnkId)))
                {
                    ShipStaff = SharedObject.Entity.StaffRank.Where(x => !string.IsNullOrWhiteSpace(x.RnkId))
                                                                .ToList();
                    TotalShipStaffHour = ShipStaff.Sum(y => y.Hours);
                }

                // Symptom text is only built when at least one symptom exists; otherwise Symptoms
                // and OtherSymptoms stay null.
                if (SharedObject.Entity.Symptoms != null &&
                    SharedObject.Entity.Symptoms.Any())
                {
                    // Descriptions are joined with a bare comma, so "Leak" and "Noise" become
                    // "Leak,Noise".
                    Symptoms = string.Join(",", SharedObject.Entity.Symptoms.Select(x => x.SymptomDescription));

                    // check Is Other Symptoms comments are given
                    DefectReportWorkOrderSymptom other = SharedObject.Entity.Symptoms.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.SymptomComment));

                    // Only the first symptom with a non-blank comment supplies OtherSymptoms;
                    // comments on later symptoms are not shown.
                    if (other != null)
                    {
                        OtherSymptoms = other.SymptomComment;
                    }
                }

                // An empty ActionTaken list leaves ActionList null rather than empty.
                if (SharedObject.Entity.ActionTaken != null
                    && SharedObject.Entity.ActionTaken.Any())
                {
                    ActionList = SharedObject.Entity.ActionTaken;
                }
            }
        }

        /// <summary>
        /// Design-time constructor. Outside design mode it leaves every property at its default,
        /// including a null Items.
        /// </summary>
        public SummaryHistoryTabViewModel() : base(NavigationContext.DesignContext(), "SUMMARY", true)
        {
            if (IsInDesignMode)
            {
                SharedObject = new DefectReportWorkOrderSummaryViewModel(NavigationContext.DesignContext());
                SharedObject.IncludeInDamageForm = true;

                SharedObject.Remark = "Test remarks....Test remarks....Test remarks....Test remarks....Test remarks...." +
                    "Test remarks....Test remarks....Test remarks....Test remarks....Test remarks....Test remarks....Test remarks....";

                DamageFormLabel = "TEC01";

                Items = new DocumentDetailCollectionViewModel();

                ActionList = new List<DefectActionTaken>();
                ActionList.Add(new DefectActionTaken { Date = DateTime.Now.Date, ReportedBy = "John Sample", Action = "Test defect action 2" });
                ActionList.Add(new DefectActionTaken { Date = DateTime.Now.Date.AddDays(-7), ReportedBy = "Jane Example", Action = "Test defect action 1" });
                IsGuaranteeClaim = true;
            }
        }
        #endregion Constructors

        /// <summary>
        /// Builds the attachment collection only once, keyed by the work order id and vessel id
        /// under the DefectWorkOrder sub-module and the Attachments category. It refreshes the
        /// collection on every call.
        /// </summary>
        private void GetAttachments(string vesselId, string defectWorkOrderId)
        {
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters() { SourceId = defectWorkOrderId, VesselId = vesselId, DocumentSubModule = DataServices.Shared.Enumerations.Common.SubModule.DefectWorkOrder, Category = DataServices.Shared.Enumerations.Document.DocumentCategory.Attachments, EtxId = "GLAS00000092" });
            }
            Items.Refresh();
        }

        private void RescheduleWork()
        {
            // Reads DwoId from SharedObject, which Cleanup sets to null, so running the command
            // after cleanup throws.
            VMService.ModuleNavigationService.DefectManager.NavigateDefectRescheduleHistory(NavigationContext, SharedObject.DwoId);
        }

        public override void Cleanup()
        {
            if (ShoreStaff != null)
            {
                // These lists were built with ToList in the constructor, so clearing them leaves
                // the entity's StaffRank untouched.
                ShoreStaff.Clear();
                ShoreStaff = null;
            }

            if (ShipStaff != null)
            {
                ShipStaff.Clear();
                ShipStaff = null;
            }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            // Uses the backing field, so unlike the other releases here no property change
            // notification is raised for Items.
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (ActionList != null)
            {
                // ActionList is the same list object as the entity's ActionTaken, so this also
                // empties that list.
                ActionList.Clear();
                ActionList = null;
            }

            if (_rescheduleWorkOrderCommand != null)
            {
                _rescheduleWorkOrderCommand = null;
            }

            base.Cleanup();
        }
    }
}
