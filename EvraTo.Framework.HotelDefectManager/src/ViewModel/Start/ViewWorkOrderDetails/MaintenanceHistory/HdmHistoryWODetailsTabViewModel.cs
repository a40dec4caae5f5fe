/*
 * Turns one completed hotel defect work order record into bindable summary state. The runtime
 * constructor reads the record once and copies its parts, ranks and symptoms into change-notifying
 * properties; nothing in this class changes them afterwards. The parameterless constructor fills
 * sample values, but only inside the designer. The collections and the detail view model created
 * here are released in Cleanup, which also sets their properties back to null.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Enumerations;
#endregion using directives

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Summary tab: shows the completed work order record, the parts used, the man hours per rank
    /// and the symptoms.
    /// </summary>
    public class HdmHistoryWODetailsTabViewModel : TabItemViewModel
    {
        #region Inherides
        #endregion Inherides

        #region Member Variables
        #endregion Member Variables

        #region Constructors
        /// <summary>
        /// changeTabOnDirty is passed straight to the base. The symptom text and total hours are
        /// computed here once, so later edits to the record do not change them.
        /// </summary>
        public HdmHistoryWODetailsTabViewModel(INavigationContext context, bool changeTabOnDirty,HDMReportWorkOrder workOrderHistoryDetails) 
            : base(context, "SUMMARY", changeTabOnDirty, true)
        {
            // A null record leaves every property unset, so the view shows an empty summary.
            if (workOrderHistoryDetails != null)
            {
                // The detail view model is built even when the record's lists are null, so the
                // record's own fields still show without any parts or ranks.
                WorkOrderDetail = new HDMReportWorkOrderViewModel(workOrderHistoryDetails, NavigationContext, false);
                // Each list is checked on its own. A null parts list leaves PartsUsed null, while
                // the ranks below can still load.
                if (workOrderHistoryDetails.PartsUsed != null)
                {
                    PartsUsed = new SpecialisedObservableCollection<HotelDefectComponentSpares>(NavigationContext, workOrderHistoryDetails.PartsUsed);
                }
                if (workOrderHistoryDetails.WorkOrderRanks != null)
                {
                    // TotalManHours is set only inside this branch. A null rank list therefore
                    // leaves it null, whereas an empty list gives 0.
                    RankDetails = new SpecialisedObservableCollection<HDMReportWorkOrderRank>(NavigationContext, workOrderHistoryDetails.WorkOrderRanks);
                    // Sums the nullable man hours; Sum skips nulls, e.g. 2, null and 3.5 give 5.5,
                    // and an empty rank list gives 0.
                    TotalManHours = workOrderHistoryDetails.WorkOrderRanks.Sum(x => x.ManHours);
                }
                // With no symptoms, SymptomsObserved stays null and ShowOtherSymptom stays false.
                if (workOrderHistoryDetails.WorkOrderSymptoms!=null && workOrderHistoryDetails.WorkOrderSymptoms.Any())
                {
                    // Joins the descriptions in list order, e.g. "Leak, Noise".
                    SymptomsObserved = string.Join(", ", workOrderHistoryDetails.WorkOrderSymptoms.Select(x => x.SymptomDescription));
                    // A symptom counts as Other when its PwsId equals the key value of
                    // WorkOrderSymptom.Other, whatever its description says.
                    ShowOtherSymptom = workOrderHistoryDetails.WorkOrderSymptoms.Any(x=>x.PwsId == EnumsHelper.GetKeyValue(WorkOrderSymptom.Other));
                    if (ShowOtherSymptom)
                    {
                        // Only the first "Other" symptom's comment is shown. FirstOrDefault cannot
                        // be null here because ShowOtherSymptom has already confirmed that a match
                        // exists.
                        OtherSymptoms = workOrderHistoryDetails.WorkOrderSymptoms.Where(x => x.PwsId == EnumsHelper.GetKeyValue(WorkOrderSymptom.Other)).FirstOrDefault().Comment;
                    }
                }
            }
        }

        /// <summary>
        /// Designer constructor; outside design mode it leaves every property empty.
        /// </summary>
        public HdmHistoryWODetailsTabViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", true)
        {
            if (IsInDesignMode)
            {
                GetDummyDetails();
            }
        }

        #endregion Constructors

        #region Base Properties

        /// <summary>
        /// Holds the parts used on the job. It is filled once from the record and released in
        /// Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectComponentSpares> _partsUsed;
        public SpecialisedObservableCollection<HotelDefectComponentSpares> PartsUsed
        {
            get
            {
                return _partsUsed;
            }
            set
            {
                Set(() => PartsUsed, ref _partsUsed, value);
            }
        }

        private SpecialisedObservableCollection<HDMReportWorkOrderRank> _rankDetails;
        public SpecialisedObservableCollection<HDMReportWorkOrderRank> RankDetails
        {
            get
            {
                return _rankDetails;
            }
            set
            {
                Set(() => RankDetails, ref _rankDetails, value);
            }
        }

        /// <summary>
        /// Null means the record had no rank list. The value is 0 when the list is empty or every
        /// rank's hours are null, e.g. two ranks with null hours give 0, not null.
        /// </summary>
        private decimal? _totalManHours;
        public decimal? TotalManHours
        {
            get { return _totalManHours; }
            set
            {
                Set(() => TotalManHours, ref _totalManHours, value);
            }
        }

        private string _symptomsObserved;
        public string SymptomsObserved
        {
            get { return _symptomsObserved; }
            set
            {
                Set(() => SymptomsObserved, ref _symptomsObserved, value);
            }
        }

        /// <summary>
        /// True only when at least one symptom carries the Other id. OtherSymptoms is filled only
        /// in that case, so otherwise it stays null.
        /// </summary>
        private bool _showOtherSymptom;
        public bool ShowOtherSymptom
        {
            get { return _showOtherSymptom; }
            set
            {
                Set(() => ShowOtherSymptom, ref _showOtherSymptom, value);
            }
        }

        private string _otherSymptoms;
        public string OtherSymptoms
        {
            get { return _otherSymptoms; }
            set
            {
                Set(() => OtherSymptoms, ref _otherSymptoms, value);
            }
        }

        private HDMReportWorkOrderViewModel _workOrderDetail;
        public HDMReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }

        #endregion Base Base Properties

        #region RelayCommands
        #endregion RelayCommands

        #region Base Methods
        #endregion Base Methods

        #region Methods
        /// <summary>
        /// Only WorkOrderDetail is set here. Although the sample record carries one part and one
        /// rank, PartsUsed, RankDetails, TotalManHours and the symptom properties stay empty in the
        /// designer, because the copying logic lives in the runtime constructor.
        /// </summary>
        private void GetDummyDetails()
        {
            int man = 10;
            INavigationContext context = Framework.Common.Services.Default.NavigationContext.DesignContext();
            // This call uses the two-argument view model constructor, while the runtime
            // constructor passes an extra false argument.
            WorkOrderDetail = new HDMReportWorkOrderViewModel(new HDMReportWorkOrder
            {
                WorkDoneDate = DateTime.Now,
                Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                AfterCondition = "Excellent",
                BeforeCondition = "Good",
                Reason = "Dry Dock",
                CommentForReason = "Dry dock.",
                WorkOrderRanks = new List<HDMReportWorkOrderRank>
                    {
                       new HDMReportWorkOrderRank
                       {
                           RankDescription="1st Engineer",
                           RankShortCode="1st Engineer",
                           ManHours=man
                       }
                    },
                PartsUsed = new List<HotelDefectComponentSpares>
                    {
                       new HotelDefectComponentSpares
                       {
                           VesselInventoryName="Balancing Cylinder",
                           MakerReferenceNumber="42",
                           DrawingPosition="9900",
                           RemainingOnBoard=4,
                           Location="Location1",
                           ReorderQuantity=1,
                           QuantityUsed=1,
                           Condition="New"
                       }
                    }
            }, context);
            
        }
        #endregion

        #region ICleanable
        /// <summary>
        /// The symptom strings and total hours hold no resources, so only the collections and the
        /// detail view model are cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its property is set to null, so the setter raises a
            // change with nothing left holding resources. Base cleanup runs last, after every
            // child has been released.
            if (WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }
            if (PartsUsed != null)
            {
                PartsUsed.Cleanup();
                PartsUsed = null;
            }
            if (RankDetails != null)
            {
                RankDetails.Cleanup();
                RankDetails = null;
            }

            base.Cleanup();
        }
        #endregion ICleanable
    }
}
