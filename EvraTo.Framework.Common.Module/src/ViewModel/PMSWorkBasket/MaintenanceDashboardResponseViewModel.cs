/*
 * Wraps one maintenance dashboard row for a vessel as a bindable view model. Entity-backed
 * properties read and write the wrapped MaintenanceDashboardResponse, while local fields hold
 * view-only state. At construction, OnInitialised derives the age text, a shared parameter
 * dictionary and a set of LandingPageDetails tiles from the entity's counts. Each tile calls back
 * through ActionMethod to the owner-supplied ActionCommandMethod. It also builds job-type,
 * reported-job and job-division chart data and, for mother or daughter crafts, a craft header.
 * Commands fetch senior officers or navigate elsewhere, and Cleanup releases tiles, collections
 * and callbacks before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    /// <summary>
    /// Defines the <see cref="MaintenanceDashboardResponseViewModel" />.
    /// </summary>
    public partial class MaintenanceDashboardResponseViewModel : BaseEntityWrapper<MaintenanceDashboardResponse>
    {


        #region Fields

        /// <summary>
        /// Defines the ActionCommandMethod.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// The showReschedule ArrowFlag.
        /// </summary>
        private bool _showRescheduleArrowFlag;

        /// <summary>
        /// Defines the _isChecked.
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// Defines the isWOSelected.
        /// </summary>
        private bool _isWOSelected;

        /// <summary>
        /// The VesselAge.
        /// </summary>
        private int _vesselAge;

        /// <summary>
        /// The IsActionsOpen.
        /// </summary>
        private bool _isActionsOpen;

        /// <summary>
        /// The Vessel Master Name.
        /// </summary>
        private string _vesselMasterName;

        /// <summary>
        /// The Chief Engg Name.
        /// </summary>
        private string _chiefEnggName;

        /// <summary>
        /// The Paramters.
        /// </summary>
        private Dictionary<string, object> _paramters;

        /// <summary>
        /// The _lastUpdatedDays.
        /// </summary>
        private int _lastUpdatedDays;

        /// <summary>
        /// The _jobTypeValues.
        /// </summary>
        private double[] _jobTypeValues;

        /// <summary>
        /// The _jobTypesList.
        /// </summary>
        private SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel> _jobTypesList;

        /// <summary>
        /// The _selectedJobTypeList.
        /// </summary>
        private SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel> _selectedJobTypeList;

        /// <summary>
        /// The _isJobTypeVisible.
        /// </summary>
        private bool _isJobTypeVisible;

        /// <summary>
        /// The _reportedJobs.
        /// </summary>
        private SpecialisedObservableCollection<ReportedJobsViewModel> _reportedJobs;

        /// <summary>
        /// The _jobDivision.
        /// </summary>
        private List<int?> _jobDivision;

        /// <summary>
        /// The _jobDivisionList.
        /// </summary>
        private List<int?> _jobDivisionList;

        /// <summary>
        /// The _isJobDivisionVisble.
        /// </summary>
        private bool _isJobDivisionVisble;

        /// <summary>
        /// The showAwaitingApproval ArrowFlag.
        /// </summary>
        private bool _showAwaitingApprovalArrowFlag;

        /// <summary>
        /// The showParts BelowFlag.
        /// </summary>
        private bool _showPartsBelowFlag;

        /// <summary>
        /// The showOpenOrdersFlag.
        /// </summary>
        private bool _showOpenOrdersFlag;

        /// <summary>
        /// The vesselSentinelValue.
        /// </summary>
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;

        /// <summary>
        /// Defines the hasOtherRatings.
        /// </summary>
        private bool _hasOtherRatings;

        /// <summary>
        /// Defines the vesselAgeText.
        /// </summary>
        private string _vesselAgeText;

        /// <summary>
        /// The craftDetails.
        /// </summary>
        private VesselHeaderCraftDetailsResponseViewModel _craftDetails;

        /// <summary>
        /// The showDue OverdueWorkOrderFlag.
        /// </summary>
        private bool _showDueOverdueWorkOrderFlag;

        /// <summary>
        /// The isSelected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// The vesselMasterCommand.
        /// </summary>
        private RelayCommand _vesselMasterCommand;

        /// <summary>
        /// The _viewVOIDetailsCommand.
        /// </summary>
        private RelayCommand _viewVOIDetailsCommand;

        /// <summary>
        /// The _navigateVoyageReportingCommand.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;
        /// <summary>
        /// Backing fields for the dashboard tiles. OnInitialised fills them once, and each tile it
        /// builds keeps a count or constant, a PlannedMaintenanceType, a reference to the shared
        /// Paramters dictionary and ActionMethod as its click handler. They are written through
        /// their properties, so each assignment raises a change notification.
        /// </summary>
        private LandingPageDetails _due;
        private LandingPageDetails _overdue;
        private LandingPageDetails _officeApproval;
        private LandingPageDetails _vesselApproval;
        private LandingPageDetails _counterJobReschedule;
        private LandingPageDetails _calendarJobReschedule;
        private LandingPageDetails _technicalPartsBelowMinimum;
        private LandingPageDetails _operationalPartsBelowMinimum;
        private LandingPageDetails _beingProcessed;
        private LandingPageDetails _ordered;
        private LandingPageDetails _deliveryOnTheWay;
        /// <summary>
        /// Two overdue tiles sit side by side here. The Overdue tile and the OverduePeriod tile
        /// read different entity counts, which are paired in OnInitialised.
        /// </summary>
        private LandingPageDetails _overduePeriod;
        private LandingPageDetails _totalReliabilityIndicator;
        private LandingPageDetails _belowPercent;
        private LandingPageDetails _fromPercent;
        private LandingPageDetails _rangeJobsReportPerformance;
        /// <summary>
        /// The daughter tiles and the six critical and non-critical tiles below are built whatever
        /// IsMother and IsDaugher say. They read non-nullable counts, so without an entity they
        /// hold 0 rather than null.
        /// </summary>
        private LandingPageDetails _daughterDue;
        private LandingPageDetails _daughterOverdue;
        private LandingPageDetails _daughterPriorOverdue;
        private LandingPageDetails _criticalWorkOrderCurrentMonthOverdue;
        private LandingPageDetails _criticalWorkOrderPriorMonthOverdue;
        private LandingPageDetails _criticalWorkOrderDue;
        private LandingPageDetails _nonCriticalWorkOrderCurrentMonthOverdue;
        private LandingPageDetails _nonCriticalWorkOrderPriorMonthOverdue;
        private LandingPageDetails _nonCriticalWorkOrderDue;
        private LandingPageDetails _notOrderedSpares;
        private LandingPageDetails _jobType;
        #endregion

        #region Properties
        ///<summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            // Reads through to the wrapped entity. With no entity the null-conditional yields null
            // instead of throwing, so a binding simply shows nothing.
            get { return this.Entity?.VesselId; }
            // Every entity-backed setter in this class follows this shape. Without an entity the
            // assigned value is dropped silently, nothing is stored and no notification is raised.
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares by value: string content for strings and the boxed
                    // value for value types. Assigning an id equal to the current one therefore
                    // skips the dirty marking.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        // Reached only on a real change, so reassigning an equal value never calls
                        // AddConditionalIsDirty.
                        this.AddConditionalIsDirty();
                    }
                    // The notification sits outside the inner if. It is raised whenever an entity
                    // exists, even when the value did not change and the dirty step was skipped.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselName.
        /// </summary>
        public string VesselName
        {
            // VesselName is also copied into Paramters, into each job-type row and into the
            // IsChecked message. Those are copies taken at the time, so a rename through this
            // setter changes only the entity and this property.
            get { return this.Entity?.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselDescription.
        /// </summary>
        public string VesselDescription
        {
            get { return this.Entity?.VesselDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselDescription, value))
                    {
                        this.Entity.VesselDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselBuiltDate.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get { return this.Entity?.VesselBuiltDate; }
            set
            {
                if (this.Entity != null)
                {
                    // For a nullable date the comparison also covers null. Null against null
                    // counts as equal, and null against a date counts as a change. Two values with
                    // the same ticks but different DateTimeKind compare as equal, because DateTime
                    // equality looks only at ticks.
                    if (!object.Equals(this.Entity.VesselBuiltDate, value))
                    {
                        this.Entity.VesselBuiltDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsNextPositionAvailable.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            // Without an entity the flag reads false, which makes VesselPosition report
            // NotReporting.
            get { return this.Entity != null ? this.Entity.IsNextPositionAvailable : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsNextPositionAvailable, value))
                    {
                        this.Entity.IsNextPositionAvailable = value;
                        this.AddConditionalIsDirty();
                    }
                    // Only this property's own name is raised here. VesselPosition is computed
                    // from this flag, and this setter raises no separate notification for it.
                    this.RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VoiRatingValue.
        /// </summary>
        public int? VoiRatingValue
        {
            // A missing rating and a missing entity both read as null, so a binding cannot tell
            // the two apart.
            get { return this.Entity?.VoiRatingValue; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoiRatingValue, value))
                    {
                        this.Entity.VoiRatingValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoiRatingValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VoiRatingColor.
        /// </summary>
        public string VoiRatingColor
        {
            get { return this.Entity?.VoiRatingColor; }
            set
            {
                if (this.Entity != null)
                {
                    // String comparison through object.Equals is ordinal and case-sensitive.
                    // Changing "Red" to "red" counts as a change and marks the row dirty.
                    if (!object.Equals(this.Entity.VoiRatingColor, value))
                    {
                        this.Entity.VoiRatingColor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoiRatingColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VoiRatingId.
        /// </summary>
        public string VoiRatingId
        {
            get { return this.Entity?.VoiRatingId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoiRatingId, value))
                    {
                        this.Entity.VoiRatingId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoiRatingId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VoiRatingImpact.
        /// </summary>
        public string VoiRatingImpact
        {
            get { return this.Entity?.VoiRatingImpact; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoiRatingImpact, value))
                    {
                        this.Entity.VoiRatingImpact = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoiRatingImpact);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RightShipValue.
        /// </summary>
        public decimal? RightShipValue
        {
            get { return this.Entity?.RightShipValue; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimals compare by numeric value and ignore scale. Setting 1.00m over
                    // a stored 1.0m counts as equal, so nothing is marked dirty, though the
                    // notification is still raised.
                    if (!object.Equals(this.Entity.RightShipValue, value))
                    {
                        this.Entity.RightShipValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RightShipValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the GHGRating.
        /// </summary>
        public string GHGRating
        {
            // OnInitialised reads this value once to set HasOtherRatings. A later assignment here
            // changes the rating but leaves HasOtherRatings as it was computed at construction.
            get { return this.Entity?.GHGRating; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GHGRating, value))
                    {
                        this.Entity.GHGRating = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GHGRating);
                }
            }
        }

        /// <summary>
        /// Gets or sets the GHGRatingBackgroundColor.
        /// </summary>
        public string GHGRatingBackgroundColor
        {
            get { return this.Entity?.GHGRatingBackgroundColor; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GHGRatingBackgroundColor, value))
                    {
                        this.Entity.GHGRatingBackgroundColor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GHGRatingBackgroundColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the GHGRatingFontColor.
        /// </summary>
        public string GHGRatingFontColor
        {
            get { return this.Entity?.GHGRatingFontColor; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GHGRatingFontColor, value))
                    {
                        this.Entity.GHGRatingFontColor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GHGRatingFontColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CIIRatingValue.
        /// </summary>
        public decimal? CIIRatingValue
        {
            get { return this.Entity?.CIIRatingValue; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CIIRatingValue, value))
                    {
                        this.Entity.CIIRatingValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CIIRatingValue);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the CIIRatingGrade.
        /// </summary>
        public string CIIRatingGrade
        {
            get { return this.Entity?.CIIRatingGrade; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CIIRatingGrade, value))
                    {
                        this.Entity.CIIRatingGrade = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CIIRatingGrade);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CIIRatingColor.
        /// </summary>
        public string CIIRatingColor
        {
            get { return this.Entity?.CIIRatingColor; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CIIRatingColor, value))
                    {
                        this.Entity.CIIRatingColor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CIIRatingColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CIIAttainedValue.
        /// </summary>
        public decimal? CIIAttainedValue
        {
            get { return this.Entity?.CIIAttainedValue; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CIIAttainedValue, value))
                    {
                        this.Entity.CIIAttainedValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CIIAttainedValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PLK_ID_RecordType.
        /// </summary>
        public string PLK_ID_RecordType
        {
            get { return this.Entity?.PLK_ID_RecordType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PLK_ID_RecordType, value))
                    {
                        this.Entity.PLK_ID_RecordType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PLK_ID_RecordType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DueCount.
        /// </summary>
        public int? DueCount
        {
            // Null and 0 are distinct states on this property. Only the tile conversion and the
            // JobDivision visibility check in OnInitialised collapse null into 0.
            get { return this.Entity?.DueCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueCount, value))
                    {
                        this.Entity.DueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OverdueCount.
        /// </summary>
        public int? OverdueCount
        {
            // This count feeds the OverduePeriod tile and the third slot of JobDivision.
            get { return this.Entity?.OverdueCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OverdueCount, value))
                    {
                        this.Entity.OverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PeriodOverdueCount.
        /// </summary>
        public int? PeriodOverdueCount
        {
            // This count feeds the Overdue tile and the second slot of JobDivision.
            get { return this.Entity?.PeriodOverdueCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PeriodOverdueCount, value))
                    {
                        this.Entity.PeriodOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PeriodOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the WOOfficeApprovalCount.
        /// </summary>
        public int? WOOfficeApprovalCount
        {
            get { return this.Entity?.WOOfficeApprovalCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WOOfficeApprovalCount, value))
                    {
                        this.Entity.WOOfficeApprovalCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WOOfficeApprovalCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the WOVesselApprovalCount.
        /// </summary>
        public int? WOVesselApprovalCount
        {
            get { return this.Entity?.WOVesselApprovalCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WOVesselApprovalCount, value))
                    {
                        this.Entity.WOVesselApprovalCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WOVesselApprovalCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CalendarJobsRescheduleCount.
        /// </summary>
        public int? CalendarJobsRescheduleCount
        {
            get { return this.Entity?.CalendarJobsRescheduleCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CalendarJobsRescheduleCount, value))
                    {
                        this.Entity.CalendarJobsRescheduleCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CalendarJobsRescheduleCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CounterJobsRescheduleCount.
        /// </summary>
        public int? CounterJobsRescheduleCount
        {
            get { return this.Entity?.CounterJobsRescheduleCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CounterJobsRescheduleCount, value))
                    {
                        this.Entity.CounterJobsRescheduleCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CounterJobsRescheduleCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CounterLastUpdatedDate.
        /// </summary>
        public DateTime? CounterLastUpdatedDate
        {
            get { return this.Entity?.CounterLastUpdatedDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CounterLastUpdatedDate, value))
                    {
                        this.Entity.CounterLastUpdatedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CounterLastUpdatedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TechMinCount.
        /// </summary>
        public int? TechMinCount
        {
            get { return this.Entity?.TechMinCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TechMinCount, value))
                    {
                        this.Entity.TechMinCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TechMinCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OprMinCount.
        /// </summary>
        public int? OprMinCount
        {
            get { return this.Entity?.OprMinCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OprMinCount, value))
                    {
                        this.Entity.OprMinCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OprMinCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the BeingProcessedCount.
        /// </summary>
        public int? BeingProcessedCount
        {
            get { return this.Entity?.BeingProcessedCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BeingProcessedCount, value))
                    {
                        this.Entity.BeingProcessedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BeingProcessedCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OrderedCount.
        /// </summary>
        public int? OrderedCount
        {
            get { return this.Entity?.OrderedCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderedCount, value))
                    {
                        this.Entity.OrderedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderedCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DeliveryOnTheWayCount.
        /// </summary>
        public int? DeliveryOnTheWayCount
        {
            get { return this.Entity?.DeliveryOnTheWayCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeliveryOnTheWayCount, value))
                    {
                        this.Entity.DeliveryOnTheWayCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeliveryOnTheWayCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PendingComponentRequestCount.
        /// </summary>
        public int? PendingComponentRequestCount
        {
            get { return this.Entity?.PendingComponentRequestCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PendingComponentRequestCount, value))
                    {
                        this.Entity.PendingComponentRequestCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PendingComponentRequestCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PendingJobRequestCount.
        /// </summary>
        public int? PendingJobRequestCount
        {
            get { return this.Entity?.PendingJobRequestCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PendingJobRequestCount, value))
                    {
                        this.Entity.PendingJobRequestCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PendingJobRequestCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsInNonTradingPeriod.
        /// </summary>
        public bool IsInNonTradingPeriod
        {
            // As with the other bool pass-throughs, a missing entity reads as false. A binding
            // sees no difference between a row outside the period and no row at all.
            get { return this.Entity != null ? this.Entity.IsInNonTradingPeriod : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsInNonTradingPeriod, value))
                    {
                        this.Entity.IsInNonTradingPeriod = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsInNonTradingPeriod);
                }
            }
        }
        


        /// <summary>
        /// Gets or sets the RangeJobsRescheduleCount.
        /// </summary>
        public int? RangeJobsRescheduleCount
        {
            get { return this.Entity?.RangeJobsRescheduleCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RangeJobsRescheduleCount, value))
                    {
                        this.Entity.RangeJobsRescheduleCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RangeJobsRescheduleCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the AssignedToName.
        /// </summary>
        public string AssignedToName
        {
            // After construction, changing this name does not rename the mother vessel shown in
            // CraftDetails. For a daughter, OnInitialised copied the value into a separate
            // response object.
            get { return this.Entity?.AssignedToName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AssignedToName, value))
                    {
                        this.Entity.AssignedToName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AssignedToName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the AssignedToId.
        /// </summary>
        public string AssignedToId
        {
            get { return this.Entity?.AssignedToId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AssignedToId, value))
                    {
                        this.Entity.AssignedToId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AssignedToId);
                }
            }
        }


        /// <summary>
        /// Gets or sets the DaughterCount.
        /// </summary>
        public int? DaughterCount
        {
            get { return this.Entity?.DaughterCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DaughterCount, value))
                    {
                        this.Entity.DaughterCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DaughterCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsDaugher.
        /// </summary>
        public bool IsDaugher
        {
            // This flag, IsMother and IsDaughterCraftApplicable together choose the craft-header
            // branch in OnInitialised. When both flags are true, the mother branch wins because it
            // is tested first.
            get { return this.Entity != null ? this.Entity.IsDaugher : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDaugher, value))
                    {
                        this.Entity.IsDaugher = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDaugher);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsMother.
        /// </summary>
        public bool IsMother
        {
            get { return this.Entity != null ? this.Entity.IsMother : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMother, value))
                    {
                        this.Entity.IsMother = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMother);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DaughterDueCount.
        /// </summary>
        public int DaughterDueCount
        {
            // This count is non-nullable, so the getter falls back to 0 without an entity.
            // OnInitialised can then hand it to its tile with no conversion.
            get { return this.Entity != null ? this.Entity.DaughterDueCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    // For a boxed int, 0 equals 0. Writing a zero count over a zero count skips
                    // the dirty step but still raises the notification.
                    if (!object.Equals(this.Entity.DaughterDueCount, value))
                    {
                        this.Entity.DaughterDueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DaughterDueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DaughterODCurrentMonthCount.
        /// </summary>
        public int DaughterODCurrentMonthCount
        {
            get { return this.Entity != null ? this.Entity.DaughterODCurrentMonthCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DaughterODCurrentMonthCount, value))
                    {
                        this.Entity.DaughterODCurrentMonthCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DaughterODCurrentMonthCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DaughterOverdueCount.
        /// </summary>
        public int DaughterOverdueCount
        {
            get { return this.Entity != null ? this.Entity.DaughterOverdueCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DaughterOverdueCount, value))
                    {
                        this.Entity.DaughterOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DaughterOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CriticalWorkOrderPriorMonthOverdueCount.
        /// </summary>
        public int CriticalWorkOrderPriorMonthOverdueCount
        {
            // A non-nullable count has no "unknown" state. A missing entity and a real zero both
            // read 0 here.
            get { return this.Entity != null ? this.Entity.CriticalWorkOrderPriorMonthOverdueCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CriticalWorkOrderPriorMonthOverdueCount, value))
                    {
                        this.Entity.CriticalWorkOrderPriorMonthOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CriticalWorkOrderPriorMonthOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CriticalWorkOrderCurrentMonthOverdueCount.
        /// </summary>
        public int CriticalWorkOrderCurrentMonthOverdueCount
        {
            get { return this.Entity != null ? this.Entity.CriticalWorkOrderCurrentMonthOverdueCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CriticalWorkOrderCurrentMonthOverdueCount, value))
                    {
                        this.Entity.CriticalWorkOrderCurrentMonthOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CriticalWorkOrderCurrentMonthOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CriticalWorkOrderDueCount.
        /// </summary>
        public int CriticalWorkOrderDueCount
        {
            get { return this.Entity != null ? this.Entity.CriticalWorkOrderDueCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CriticalWorkOrderDueCount, value))
                    {
                        this.Entity.CriticalWorkOrderDueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CriticalWorkOrderDueCount);
                }
            }
        }
 
        /// <summary>
        /// Gets or sets the NonCriticalWorkOrderPriorMonthOverdueCount.
        /// </summary>
        public int NonCriticalWorkOrderPriorMonthOverdueCount
        {
            get { return this.Entity != null ? this.Entity.NonCriticalWorkOrderPriorMonthOverdueCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCriticalWorkOrderPriorMonthOverdueCount, value))
                    {
                        this.Entity.NonCriticalWorkOrderPriorMonthOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NonCriticalWorkOrderPriorMonthOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NonCriticalWorkOrderCurrentMonthOverdueCount.
        /// </summary>
        public int NonCriticalWorkOrderCurrentMonthOverdueCount
        {
            get { return this.Entity != null ? this.Entity.NonCriticalWorkOrderCurrentMonthOverdueCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCriticalWorkOrderCurrentMonthOverdueCount, value))
                    {
                        this.Entity.NonCriticalWorkOrderCurrentMonthOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NonCriticalWorkOrderCurrentMonthOverdueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NonCriticalWorkOrderDueCount.
        /// </summary>
        public int NonCriticalWorkOrderDueCount
        {
            get { return this.Entity != null ? this.Entity.NonCriticalWorkOrderDueCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonCriticalWorkOrderDueCount, value))
                    {
                        this.Entity.NonCriticalWorkOrderDueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NonCriticalWorkOrderDueCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NotOrderedSparesCount.
        /// </summary>
        public int NotOrderedSparesCount
        {
            get { return this.Entity != null ? this.Entity.NotOrderedSparesCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NotOrderedSparesCount, value))
                    {
                        this.Entity.NotOrderedSparesCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NotOrderedSparesCount);
                }
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, each tile property stores its object in a local
        /// field and never touches the dirty state. It raises a notification on every assignment,
        /// even when the same instance or null is assigned again.
        /// </summary>
        public LandingPageDetails Due
        {
            get
            {
                return _due;
            }
            set
            {
                _due = value;
                RaisePropertyChanged(() => Due);
            }
        }

        public LandingPageDetails Overdue
        {
            get
            {
                return _overdue;
            }
            set
            {
                _overdue = value;
                RaisePropertyChanged(() => Overdue);
            }
        }

        public LandingPageDetails OfficeApproval
        {
            get
            {
                return _officeApproval;
            }
            set
            {
                _officeApproval = value;
                RaisePropertyChanged(() => OfficeApproval);
            }
        }

        public LandingPageDetails VesselApproval
        {
            get
            {
                return _vesselApproval;
            }
            set
            {
                _vesselApproval = value;
                RaisePropertyChanged(() => VesselApproval);
            }
        }

        public LandingPageDetails CounterJobReschedule
        {
            get
            {
                return _counterJobReschedule;
            }
            set
            {
                _counterJobReschedule = value;
                RaisePropertyChanged(() => CounterJobReschedule);
            }
        }

        public LandingPageDetails CalendarJobReschedule
        {
            get
            {
                return _calendarJobReschedule;
            }
            set
            {
                _calendarJobReschedule = value;
                RaisePropertyChanged(() => CalendarJobReschedule);
            }
        }

        public LandingPageDetails TechnicalPartsBelowMinimum
        {
            get
            {
                return _technicalPartsBelowMinimum;
            }
            set
            {
                _technicalPartsBelowMinimum = value;
                RaisePropertyChanged(() => TechnicalPartsBelowMinimum);
            }
        }

        public LandingPageDetails OperationalPartsBelowMinimum
        {
            get
            {
                return _operationalPartsBelowMinimum;
            }
            set
            {
                _operationalPartsBelowMinimum = value;
                RaisePropertyChanged(() => OperationalPartsBelowMinimum);
            }
        }

        public LandingPageDetails BeingProcessed
        {
            get
            {
                return _beingProcessed;
            }
            set
            {
                _beingProcessed = value;
                RaisePropertyChanged(() => BeingProcessed);
            }
        }

        public LandingPageDetails Ordered
        {
            get
            {
                return _ordered;
            }
            set
            {
                _ordered = value;
                RaisePropertyChanged(() => Ordered);
            }
        }

        public LandingPageDetails DeliveryOnTheWay
        {
            get
            {
                return _deliveryOnTheWay;
            }
            set
            {
                _deliveryOnTheWay = value;
                RaisePropertyChanged(() => DeliveryOnTheWay);
            }
        }

        public LandingPageDetails OverduePeriod
        {
            get
            {
                return _overduePeriod;
            }
            set
            {
                _overduePeriod = value;
                RaisePropertyChanged(() => OverduePeriod);
            }
        }

        public LandingPageDetails TotalReliabilityIndicator
        {
            get
            {
                return _totalReliabilityIndicator;
            }
            set
            {
                _totalReliabilityIndicator = value;
                RaisePropertyChanged(() => TotalReliabilityIndicator);
            }
        }

        public LandingPageDetails BelowPercent
        {
            get
            {
                return _belowPercent;
            }
            set
            {
                _belowPercent = value;
                RaisePropertyChanged(() => BelowPercent);
            }
        }

        public LandingPageDetails FromPercent
        {
            get
            {
                return _fromPercent;
            }
            set
            {
                _fromPercent = value;
                RaisePropertyChanged(() => FromPercent);
            }
        }

        public LandingPageDetails RangeJobsReportPerformance
        {
            get
            {
                return _rangeJobsReportPerformance;
            }
            set
            {
                _rangeJobsReportPerformance = value;
                RaisePropertyChanged(() => RangeJobsReportPerformance);
            }
        }

        public LandingPageDetails DaughterDue
        {
            get
            {
                return _daughterDue;
            }
            set
            {
                _daughterDue = value;
                RaisePropertyChanged(() => DaughterDue);
            }
        }

        public LandingPageDetails DaughterOverdue
        {
            get
            {
                return _daughterOverdue;
            }
            set
            {
                _daughterOverdue = value;
                RaisePropertyChanged(() => DaughterOverdue);
            }
        }

        public LandingPageDetails DaughterPriorOverdue
        {
            get
            {
                return _daughterPriorOverdue;
            }
            set
            {
                _daughterPriorOverdue = value;
                RaisePropertyChanged(() => DaughterPriorOverdue);
            }
        }

        public LandingPageDetails CriticalWorkOrderCurrentMonthOverdue
        {
            get
            {
                return _criticalWorkOrderCurrentMonthOverdue;
            }
            set
            {
                _criticalWorkOrderCurrentMonthOverdue = value;
                RaisePropertyChanged(() => CriticalWorkOrderCurrentMonthOverdue);
            }
        }

        public LandingPageDetails CriticalWorkOrderPriorMonthOverdue
        {
            get
            {
                return _criticalWorkOrderPriorMonthOverdue;
            }
            set
            {
                _criticalWorkOrderPriorMonthOverdue = value;
                RaisePropertyChanged(() => CriticalWorkOrderPriorMonthOverdue);
            }
        }

        public LandingPageDetails CriticalWorkOrderDue
        {
            get
            {
                return _criticalWorkOrderDue;
            }
            set
            {
                _criticalWorkOrderDue = value;
                RaisePropertyChanged(() => CriticalWorkOrderDue);
            }
        }

        public LandingPageDetails NonCriticalWorkOrderCurrentMonthOverdue
        {
            get
            {
                return _nonCriticalWorkOrderCurrentMonthOverdue;
            }
            set
            {
                _nonCriticalWorkOrderCurrentMonthOverdue = value;
                RaisePropertyChanged(() => NonCriticalWorkOrderCurrentMonthOverdue);
            }
        }

        public LandingPageDetails NonCriticalWorkOrderPriorMonthOverdue
        {
            get
            {
                return _nonCriticalWorkOrderPriorMonthOverdue;
            }
            set
            {
                _nonCriticalWorkOrderPriorMonthOverdue = value;
                RaisePropertyChanged(() => NonCriticalWorkOrderPriorMonthOverdue);
            }
        }

        public LandingPageDetails NonCriticalWorkOrderDue
        {
            get
            {
                return _nonCriticalWorkOrderDue;
            }
            set
            {
                _nonCriticalWorkOrderDue = value;
                RaisePropertyChanged(() => NonCriticalWorkOrderDue);
            }
        }

        public LandingPageDetails NotOrderedSpares
        {
            get
            {
                return _notOrderedSpares;
            }
            set
            {
                _notOrderedSpares = value;
                RaisePropertyChanged(() => NotOrderedSpares);
            }
        }

        public LandingPageDetails JobType
        {
            get
            {
                return _jobType;
            }
            set
            {
                _jobType = value;
                RaisePropertyChanged(() => JobType);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// This constructor starts from a new MaintenanceDashboardResponse. OnInitialised therefore
        /// sees that object's defaults: nullable counts convert to 0, and VesselId and VesselName
        /// enter Paramters with whatever the new entity holds.
        /// </summary>
        public MaintenanceDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MaintenanceDashboardResponse(), context, true, isStartMarkingDirty, true)
        {
            // The base constructor has already run at this point, as C# guarantees. That order
            // matters because every getter OnInitialised uses reads Entity.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given dashboard row.
        /// </summary>
        public MaintenanceDashboardResponseViewModel(MaintenanceDashboardResponse entity, INavigationContext context) : base(entity, context, false, true, true)
        {
            // Here OnInitialised reads the supplied row, so the tiles, age text, LastUpdatedDays,
            // chart data and detail collections reflect its values at this moment.
            // Entity.JobTypeDetail is read without a null check on Entity, so a usable entity is
            // expected here.
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// The OnInitialised.
        /// </summary>
        private void OnInitialised()
        {
            // Runs in the constructor on a freshly created, empty entity, so VesselBuiltDate and
            // every count read below hold the entity's defaults at this point. Any value assigned
            // afterwards through the setters does not flow back into the age text or the tile
            // values built here.
            VesselAge = EvraTo.Framework.Common.Module.Model.SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // The unit is singular for 0 and 1 and plural only above 1. For example, 0 gives "0
            // yr", 1 gives "1 yr" and 5 gives "5 yrs". The text is written to the backing field
            // directly because VesselAgeText has no setter, so the change notification is raised
            // by hand on the next line.
            _vesselAgeText = VesselAge.ToString() + " " + ((VesselAge > 1) ? "yrs" : "yr");
            RaisePropertyChanged(() => VesselAgeText);
            // Reuses an existing dictionary if one is present. Add throws on a duplicate key, so
            // these three adds assume the dictionary does not already hold them.
            if (Paramters == null)
            {
                // A dictionary created here goes through the Paramters setter, which raises a
                // change notification for it.
                Paramters = new Dictionary<string, object>();
            }
            // One dictionary instance is shared by every tile built below, so a change to it is
            // seen by all of them. Cleanup clears this same shared instance.
            Paramters.Add("VesselId", VesselId);
            // The id and name are copied into the dictionary now. A later change to VesselId or
            // VesselName through the setters does not reach the values stored here or the tiles
            // that share them.
            Paramters.Add("VesselName", VesselName);
            // IsVesselClickedKey is stored as true for every tile built from this view model. A
            // reader of ParametersData must use these three keys exactly as spelled.
            Paramters.Add("IsVesselClickedKey", true);

            // Each tile carries its count, its PlannedMaintenanceType and the shared parameters. A
            // click on a tile goes through ActionMethod to ActionCommandMethod. Convert.ToInt32 on
            // a null int? returns 0, so a missing count shows as 0.
            Due = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(DueCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.Due,
                ParametersData = Paramters
            };

            // The Overdue tile shows PeriodOverdueCount, while OverduePeriod further down shows
            // OverdueCount. Keep the two pairings as written when editing.
            Overdue = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(PeriodOverdueCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.Overdue,
                ParametersData = Paramters
            };

            // ValueData is fixed when the tile is created. Changing WOOfficeApprovalCount later
            // updates the entity but not this tile's number.
            OfficeApproval = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(WOOfficeApprovalCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OfficeApproval,
                ParametersData = Paramters
            };

            // The two approval tiles carry different PlannedMaintenanceType values, so one
            // ActionCommandMethod can tell them apart from details.Type.
            VesselApproval = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(WOVesselApprovalCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.VesselApproval,
                ParametersData = Paramters
            };

            // The reschedule tiles carry only a count. LastUpdatedDays, derived below from
            // CounterLastUpdatedDate, stays on this view model and is not placed on any tile.
            CounterJobReschedule = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(CounterJobsRescheduleCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CounterJobReschedule,
                ParametersData = Paramters
            };

            CalendarJobReschedule = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(CalendarJobsRescheduleCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CalendarJobReschedule,
                ParametersData = Paramters
            };

            // new LandingPageDetails() with a following initializer is equivalent to the form
            // without parentheses, so the mix of styles in this method makes no difference.
            TechnicalPartsBelowMinimum = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(TechMinCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.TechnicalPartsBelowMinimum,
                ParametersData = Paramters
            };

            OperationalPartsBelowMinimum = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OprMinCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OperationalPartsBelowMinimum,
                ParametersData = Paramters
            };

            // Convert.ToInt32 on an int? cannot overflow, because the source already fits in an
            // int. Its only effect here is turning null into 0. For example, a BeingProcessedCount
            // of null shows 0, and 7 shows 7.
            BeingProcessed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(BeingProcessedCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.BeingProcessed,
                ParametersData = Paramters
            };

            Ordered = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OrderedCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.Ordered,
                ParametersData = Paramters
            };

            // DeliveryOnTheWay, Ordered and BeingProcessed are three independent tiles. Nothing
            // here sums them or checks them against each other.
            DeliveryOnTheWay = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(DeliveryOnTheWayCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DeliveryOnTheWay,
                ParametersData = Paramters
            };

            OverduePeriod = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OverdueCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OverduePeriod,
                ParametersData = Paramters
            };

            // These three tiles use fixed values rather than values from the entity.
            TotalReliabilityIndicator = new LandingPageDetails()
            {
                ValueData = 120,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.TotalReliabilityIndicator,
                ParametersData = Paramters
            };

            // Whatever the entity holds, the owner's handler receives 10 and 15 in
            // details.ValueData for these two tiles, and 120 for TotalReliabilityIndicator.
            BelowPercent = new LandingPageDetails()
            {
                ValueData = 10,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.BelowPercent,
                ParametersData = Paramters
            };

            FromPercent = new LandingPageDetails()
            {
                ValueData = 15,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.FromPercent,
                ParametersData = Paramters
            };

            // This tile carries RangeJobsRescheduleCount but uses the ReportPerformance type.
            RangeJobsReportPerformance = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(RangeJobsRescheduleCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.ReportPerformance,
                ParametersData = Paramters
            };


            // The daughter and critical or non-critical counts are non-nullable ints, so they are
            // used directly without conversion.
            DaughterDue = new LandingPageDetails()
            {
                ValueData = DaughterDueCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterDue,
                ParametersData = Paramters
            };

            DaughterOverdue = new LandingPageDetails()
            {
                ValueData = DaughterOverdueCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterOverdue,
                ParametersData = Paramters
            };

            // DaughterPriorOverdue is filled from DaughterODCurrentMonthCount.
            DaughterPriorOverdue = new LandingPageDetails()
            {
                ValueData = DaughterODCurrentMonthCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterPriorOverdue,
                ParametersData = Paramters
            };

            // The critical and non-critical tiles come in two sets of three: current-month
            // overdue, prior-month overdue and due. Each has its own type, so a single handler can
            // route all six.
            CriticalWorkOrderCurrentMonthOverdue = new LandingPageDetails()
            {
                ValueData = CriticalWorkOrderCurrentMonthOverdueCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalWorkOrderCurrentMonthOverdue,
                ParametersData = Paramters
            };

            CriticalWorkOrderPriorMonthOverdue = new LandingPageDetails()
            {
                ValueData = CriticalWorkOrderPriorMonthOverdueCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalWorkOrderPriorMonthOverdue,
                ParametersData = Paramters
            };
            
            CriticalWorkOrderDue = new LandingPageDetails()
            {
                ValueData = CriticalWorkOrderDueCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalWorkOrderDue,
                ParametersData = Paramters
            };
 
            NonCriticalWorkOrderCurrentMonthOverdue = new LandingPageDetails()
            {
                ValueData = NonCriticalWorkOrderCurrentMonthOverdueCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalWorkOrderCurrentMonthOverdue,
                ParametersData = Paramters
            };

            NonCriticalWorkOrderPriorMonthOverdue = new LandingPageDetails()
            {
                ValueData = NonCriticalWorkOrderPriorMonthOverdueCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalWorkOrderPriorMonthOverdue,
                ParametersData = Paramters
            };

            NonCriticalWorkOrderDue = new LandingPageDetails()
            {
                ValueData = NonCriticalWorkOrderDueCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalWorkOrderDue,
                ParametersData = Paramters
            };
            // Like every other tile, NotOrderedSpares gets the same Paramters instance and the
            // same ActionMethod delegate.
            NotOrderedSpares = new LandingPageDetails()
            {
                ValueData = NotOrderedSparesCount,
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NotOrderedSpares,
                ParametersData = Paramters
            };

            // HasValue guards the Value read below, which would throw InvalidOperationException on
            // a null date. A date in the future gives a negative count: an update dated tomorrow
            // yields -1.
            if (CounterLastUpdatedDate.HasValue)
            {
                // Whole days between today and the counter update, comparing dates only so the
                // time of day never adds a partial day. For example, an update at 23:00 yesterday
                // gives 1, not 0. The value stays 0 when no update date is known.
                LastUpdatedDays = Convert.ToInt32((DateTime.Now.Date - CounterLastUpdatedDate.Value.Date).TotalDays);
            }

            // The job-type and reported-job collections are built only when detail rows exist, and
            // only when a collection is not already set. Otherwise they stay null, and Cleanup
            // checks for null before using them.
            if (Entity.JobTypeDetail != null && Entity.JobTypeDetail.Any())
            {
                // An existing list is kept as it is. The job-type view models are created only
                // when no list is present, and that also decides whether the visibility flag and
                // selection are set.
                if (JobTypesList == null)
                {
                    // Each job-type row receives VesselName and the ActionMethod callback, so a
                    // click on a job type reaches ActionCommandMethod the same way a tile click
                    // does. ToList creates all the row view models here, once.
                    JobTypesList = new SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel>(NavigationContext, Entity.JobTypeDetail.Select(x => new WorkOrderJobTypeDetailViewModel(x, NavigationContext, VesselName) { ActionCommandMethod = ActionMethod }).ToList());
                    // This flag is true only when every job type has a count of 0, meaning the
                    // flag marks an all-empty chart rather than a chart with data.
                    IsJobTypeVisible = Entity.JobTypeDetail.All(x => x.Count == 0) ? true : false;
                    // A single placeholder entry with Value 1 is used as the selected item.
                    SelectedJobTypeList = new SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel>() { new WorkOrderJobTypeDetailViewModel { Value = 1 } };
                }
            }

            // An empty or null ReportedJobsDetail leaves ReportedJobs unset, which a binding sees
            // as null rather than as an empty collection.
            if (Entity.ReportedJobsDetail != null && Entity.ReportedJobsDetail.Any())
            {
                if (ReportedJobs == null)
                {
                    // Unlike the job-type rows, this Select is passed without ToList. The
                    // ReportedJobsViewModel instances are created when the collection enumerates
                    // the sequence.
                    ReportedJobs = new SpecialisedObservableCollection<ReportedJobsViewModel>(NavigationContext, Entity.ReportedJobsDetail.Select(x => new ReportedJobsViewModel(x, NavigationContext)));
                }
            }

            // In the next line a null count among these three is read as 0, as for the tiles
            // above.
            JobDivision = new List<int?>() { DueCount, PeriodOverdueCount, OverdueCount };
            // This flag is true only when Due, PeriodOverdue and Overdue are all 0.
            IsJobDivisionVisible = JobDivision.All(x => x.GetValueOrDefault() == 0) ? true : false;
            // JobDivisionList holds the single value 1, whatever the counts are. This mirrors the
            // single placeholder with Value 1 used for SelectedJobTypeList.
            JobDivisionList = new List<int?>() { 1 };

            // Other ratings are shown only when a GHG rating is present. The result is set on the
            // backing field because HasOtherRatings is read-only, and the change is raised by
            // hand.
            _hasOtherRatings = string.IsNullOrWhiteSpace(GHGRating) ? false : true;
            RaisePropertyChanged(() => this.HasOtherRatings);

            // The mother and daughter header is built only when daughter crafts apply to this row.
            // A mother loads its crafts from the service, while a daughter shows its assigned
            // mother from the entity's own fields without a call.
            if (IsDaughterCraftApplicable && (IsMother || IsDaugher))
            {
                // IsMother is tested first, so a row flagged as both mother and daughter takes the
                // service-call branch and never builds the header from AssignedToId.
                if (IsMother)
                {
                    // This is fire-and-forget because the constructor cannot await. CraftDetails
                    // is set later when the call completes. Exceptions other than cancellation are
                    // not observed here.
                    _ = this.GetVesselHeaderCraftDetails();
                }
                else if (IsDaugher)
                {
                    // For a daughter craft, AssignedToId and AssignedToName are used as the mother
                    // vessel's identity.
                    VesselHeaderCraftDetailsResponse craftHeaderDetailsResponse = new VesselHeaderCraftDetailsResponse() { MotherVessel = new CraftHeaderDetailsResponse() { VesselId = AssignedToId, VesselName = AssignedToName } };
                    // NavigateSelectedCraft is the click callback, so choosing the mother vessel
                    // in this header opens that vessel's work basket for the current month.
                    this.CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(craftHeaderDetailsResponse, this.NavigationContext, this.NavigateSelectedCraft, true);
                }
            }
        }
        #region Property

        /// <summary>
        /// Gets or sets a value indicating whether ShowRescheduleArrowFlag.
        /// </summary>
        public bool ShowRescheduleArrowFlag
        {
            get
            {
                return this._showRescheduleArrowFlag;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the new
                // value differs. Assigning the same flag again does nothing.
                Set(() => this.ShowRescheduleArrowFlag, ref this._showRescheduleArrowFlag, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsChecked.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                // The message is sent only when the value actually changes to true. Unchecking
                // sends nothing, and setting the same value again does not resend.
                if (Set(() => this.IsChecked, ref this._isChecked, value))
                {
                    if (value)
                    {
                        Dictionary<string, object> keyValues = new Dictionary<string, object>
                        {
                            { "VesselId", this.VesselId },
                            { "VesselName", this.VesselName }
                        };
                        // A new dictionary is built for each send, separate from Paramters.
                        // Receivers registered for this token get only VesselId and VesselName as
                        // they stand at the moment of checking.
                        Messenger.Default.Send(keyValues, CommonModuleConstants.SelectedVesselToken);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsWOSelected.
        /// </summary>
        public bool IsWOSelected
        {
            get
            {
                return this._isWOSelected;
            }
            set
            {
                this.Set(() => this.IsWOSelected, ref this._isWOSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets the VesselAge.
        /// </summary>
        public int VesselAge
        {
            get
            {
                return this._vesselAge;
            }
            set
            {
                // VesselAge is set once in OnInitialised. A later assignment raises VesselAge's
                // own notification but does not rebuild VesselAgeText, which is only written in
                // OnInitialised.
                this.Set(() => this.VesselAge, ref this._vesselAge, value);
            }
        }

        /// <summary>
        /// Gets the VesselPosition.
        /// </summary>
        public KPI VesselPosition
        {
            // The position indicator has only two states: NoChange when a next position is
            // available, and NotReporting otherwise.
            get => IsNextPositionAvailable ? KPI.NoChange : KPI.NotReporting;
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsActionsOpen.
        /// </summary>
        public bool IsActionsOpen
        {
            get
            {
                return this._isActionsOpen;
            }
            set
            {
                this.Set(() => this.IsActionsOpen, ref this._isActionsOpen, value);
            }
        }

        /// <summary>
        /// Gets or sets the VesselMasterName.
        /// </summary>
        public string VesselMasterName
        {
            get
            {
                return this._vesselMasterName;
            }
            set
            {
                this.Set(() => this.VesselMasterName, ref this._vesselMasterName, value);
            }
        }

        /// <summary>
        /// Gets or sets the ChiefEnggName.
        /// </summary>
        public string ChiefEnggName
        {
            get
            {
                return this._chiefEnggName;
            }
            set
            {
                this.Set(() => this.ChiefEnggName, ref this._chiefEnggName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Paramters.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get
            {
                return this._paramters;
            }
            set
            {
                // The tiles keep references to the dictionary they were given in OnInitialised.
                // Assigning a new dictionary here does not reach them.
                this.Set(() => this.Paramters, ref this._paramters, value);
            }
        }

        /// <summary>
        /// Gets or sets the LastUpdatedDays.
        /// </summary>
        public int LastUpdatedDays
        {
            get
            {
                return this._lastUpdatedDays;
            }
            set
            {
                this.Set(() => this.LastUpdatedDays, ref this._lastUpdatedDays, value);
            }
        }

        /// <summary>
        /// Gets or sets the JobTypeValues.
        /// </summary>
        public double[] JobTypeValues
        {
            get
            {
                return this._jobTypeValues;
            }
            set
            {
                this.Set(() => this.JobTypeValues, ref this._jobTypeValues, value);
            }
        }

        /// <summary>
        /// Gets or sets the JobTypesList.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel> JobTypesList
        {
            get
            {
                return this._jobTypesList;
            }
            set
            {
                // Cleanup releases whichever list is held when it runs. A list replaced earlier
                // through this setter is not cleaned up by this class.
                this.Set(() => this.JobTypesList, ref this._jobTypesList, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedJobTypeList.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel> SelectedJobTypeList
        {
            get
            {
                return this._selectedJobTypeList;
            }
            set
            {
                // This collection is built with the parameterless constructor and no
                // NavigationContext, unlike JobTypesList.
                this.Set(() => this.SelectedJobTypeList, ref this._selectedJobTypeList, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsJobTypeVisible.
        /// </summary>
        public bool IsJobTypeVisible
        {
            get
            {
                return this._isJobTypeVisible;
            }
            set
            {
                this.Set(() => this.IsJobTypeVisible, ref this._isJobTypeVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the ReportedJobs.
        /// </summary>
        public SpecialisedObservableCollection<ReportedJobsViewModel> ReportedJobs
        {
            get
            {
                return this._reportedJobs;
            }
            set
            {
                this.Set(() => this.ReportedJobs, ref this._reportedJobs, value);
            }
        }

        /// <summary>
        /// Gets or sets the JobDivision.
        /// </summary>
        public List<int?> JobDivision
        {
            get
            {
                return this._jobDivision;
            }
            set
            {
                // The three slots come in a fixed order: DueCount, PeriodOverdueCount,
                // OverdueCount. Entries may be null, and the visibility check reads null as 0. For
                // example, null, 0, 0 counts as all zero.
                this.Set(() => this.JobDivision, ref this._jobDivision, value);
            }
        }

        /// <summary>
        /// Gets or sets the JobDivisionList.
        /// </summary>
        public List<int?> JobDivisionList
        {
            get
            {
                return this._jobDivisionList;
            }
            set
            {
                this.Set(() => this.JobDivisionList, ref this._jobDivisionList, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsJobDivisionVisible.
        /// </summary>
        public bool IsJobDivisionVisible
        {
            get
            {
                return this._isJobDivisionVisble;
            }
            set
            {
                this.Set(() => this.IsJobDivisionVisible, ref this._isJobDivisionVisble, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowAwaitingApprovalArrowFlag.
        /// </summary>
        public bool ShowAwaitingApprovalArrowFlag
        {
            get
            {
                return this._showAwaitingApprovalArrowFlag;
            }
            set
            {
                Set(() => this.ShowAwaitingApprovalArrowFlag, ref this._showAwaitingApprovalArrowFlag, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowPartsBelowFlag.
        /// </summary>
        public bool ShowPartsBelowFlag
        {
            get
            {
                return this._showPartsBelowFlag;
            }
            set
            {
                Set(() => this.ShowPartsBelowFlag, ref this._showPartsBelowFlag, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowOpenOrdersFlag.
        /// </summary>
        public bool ShowOpenOrdersFlag
        {
            get
            {
                return this._showOpenOrdersFlag;
            }
            set
            {
                Set(() => this.ShowOpenOrdersFlag, ref this._showOpenOrdersFlag, value);
            }
        }

        /// <summary>
        /// Gets or sets the VesselSentinelValue.
        /// </summary>
        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get
            {
                return this._vesselSentinelValue;
            }
            set
            {
                // Nothing in OnInitialised fills this value. Cleanup releases whatever instance is
                // present at that time.
                Set(() => this.VesselSentinelValue, ref this._vesselSentinelValue, value);
            }
        }
        /// <summary>
        /// Gets a value indicating whether HasOtherRatings.
        /// </summary>
        public bool HasOtherRatings
        {
            get
            {
                // Only OnInitialised writes the backing field, so the value reflects GHGRating as
                // it was at construction. A blank or whitespace-only rating gives false.
                return this._hasOtherRatings;
            }
        }

        /// <summary>
        /// Gets the VesselAgeText.
        /// </summary>
        public string VesselAgeText
        {
            get
            {
                return this._vesselAgeText;
            }
        }

        /// <summary>
        /// Gets or sets the CraftDetails.
        /// </summary>
        public VesselHeaderCraftDetailsResponseViewModel CraftDetails
        {
            get
            {
                return this._craftDetails;
            }
            set
            {
                // CraftDetails can be assigned after construction, when the asynchronous craft
                // lookup completes. It is set to a header, or to null when the reply names no
                // mother and no daughters.
                Set(() => this.CraftDetails, ref this._craftDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowDueOverdueWorkOrderFlag.
        /// </summary>
        public bool ShowDueOverdueWorkOrderFlag
        {
            get
            {
                return this._showDueOverdueWorkOrderFlag;
            }
            set
            {
                Set(() => this.ShowDueOverdueWorkOrderFlag, ref this._showDueOverdueWorkOrderFlag, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsSelected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                Set(() => this.IsSelected, ref this._isSelected, value);
            }
        }

        /// <summary>
        /// Gets the VesselMasterCommand.
        /// </summary>
        public RelayCommand VesselMasterCommand => this._vesselMasterCommand ?? (this._vesselMasterCommand = new RelayCommand(this.GetVesselMaster));

        /// <summary>
        /// Gets the ViewVOIDetailsCommand.
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand => this._viewVOIDetailsCommand ?? (this._viewVOIDetailsCommand = new RelayCommand(this.ViewVOIDetails));

        /// <summary>
        /// Gets the NavigateVoyageReportingCommand.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand => this._navigateVoyageReportingCommand ?? (this._navigateVoyageReportingCommand = new RelayCommand(this.NavigateVoyageReport));

        /// <summary>
        /// The GetVesselMaster.
        /// </summary>
        private async void GetVesselMaster()
        {
            // AddIsBusy is paired with the RemoveIsBusy call in the finally block below, so the
            // busy call is undone whether the request completes, returns nothing or is cancelled.
            this.AddIsBusy();
            // Releasing the previous token before creating a new one cancels a lookup that is
            // still running, so only the latest request updates the names.
            this.ReleaseCurrentCancelationToken();
            // The new token is created after the old one is released. This call owns the current
            // token until GetVesselMaster or GetVesselHeaderCraftDetails replaces it.
            var cancelToken = this.CreateCurrentCancelationToken();
            // Declared outside the try so the result stays in scope after the finally block, where
            // the names are set.
            List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    // Nothing is requested when VesselId is blank, so both names are cleared
                    // below.
                    seniorOfficer = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(this.VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                // The busy flag is always removed, even when the call is cancelled or fails.
                this.RemoveIsBusy();
            }

            // An empty result, a null result or a cancelled request all clear both names. A rank
            // with no matching officer leaves that one name null.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Rank is matched against the key value of OnBoardCrewRank.Master. When several
                // officers hold that rank, FirstOrDefault takes the first in the order the service
                // returned.
                this.VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                this.ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                this.VesselMasterName = null;
                this.ChiefEnggName = null;
            }


        }

        /// <summary>
        /// The ActionMethod.
        /// </summary>
        /// <param name="details">The details<see cref="LandingPageDetails"/>.</param>
        public void ActionMethod(LandingPageDetails details)
        {
            // Tile clicks do nothing until the owner assigns ActionCommandMethod, and again after
            // Cleanup sets it to null.
            if (ActionCommandMethod != null)
                ActionCommandMethod(details);
        }

        /// <summary>
        /// The ViewVOIDetails.
        /// </summary>
        private void ViewVOIDetails()
        {
            // Only VesselId is passed. The dialog receives no other value from this row, so it has
            // to look up everything else itself.
            CommonViewNavigationParameter parameter = new CommonViewNavigationParameter()
            {
                VesselId = this.VesselId
            };

            // The navigation uses this view model's NavigationContext together with the parameter
            // built above.
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, parameter);
        }

        /// <summary>
        /// The NavigateVoyageReport.
        /// </summary>
        private void NavigateVoyageReport()
        {
            // The voyage list opens filtered from one month before now to one month after now.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter
            {
                VesselId = VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new VesselPreview()
                {
                    Id = VesselId,
                    Name = VesselName,
                    VesselBuiltDate = VesselBuiltDate
                }
            });
        }

        #region Craft

        /// <summary>
        /// The GetVesselHeaderCraftDetails.
        /// </summary>
        private async System.Threading.Tasks.Task GetVesselHeaderCraftDetails()
        {
            // This shares the current cancellation token with GetVesselMaster, so starting either
            // one cancels any pending call of the other.
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();

            // This value stays null when VesselId is blank or the request is cancelled. Either
            // way, the code below takes the branch that sets CraftDetails to null.
            VesselHeaderCraftDetailsResponse vesselCraftResponse = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    // The lookup is keyed only by VesselId. The reply may describe a mother
                    // vessel, its daughter vessels, or both, and the check below accepts any of
                    // these.
                    vesselCraftResponse = await this.VMService.DataService.SSMarineDaughterCraftAPI.GetVesselHeaderCraftDetails(this.VesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }

            // The craft header is shown only when the response names a mother vessel or at least
            // one daughter. Otherwise it is cleared.
            if (vesselCraftResponse != null && (vesselCraftResponse.MotherVessel != null || (vesselCraftResponse.DaughterVessels != null && vesselCraftResponse.DaughterVessels.Any())))
            {
                // Passing NavigateSelectedCraft lets any craft shown in the header, mother or
                // daughter, open its own work basket.
                this.CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse, this.NavigationContext, NavigateSelectedCraft, true);
            }
            else
            {
                // Setting null through the property raises the change, so a header that was shown
                // before disappears.
                this.CraftDetails = null;
            }
        }

        /// <summary>
        /// The NavigateSelectedCraft.
        /// </summary>
        /// <param name="selectedCraft">The selectedCraft<see cref="CraftHeaderDetailsResponseViewModel"/>.</param>
        private void NavigateSelectedCraft(CraftHeaderDetailsResponseViewModel selectedCraft)
        {
            // A null selection does nothing, and no navigation takes place.
            if (selectedCraft != null)
            {
                // DateTime.Now is read once, so the year and month used below cannot come from two
                // different reads at a month boundary.
                var date = DateTime.Now;
                // This covers the whole current calendar month. For example, on 14 March the range
                // runs from 1 March to 31 March. The end date is at midnight, not at the end of
                // that day.
                var firstDayOfMonth = new DateTime(date.Year, date.Month, 1);
                // Adding a month to the first day and stepping back one day gives the last day of
                // any month. For example, in a leap-year February it yields the 29th, and in April
                // the 30th.
                var toDate = firstDayOfMonth.AddMonths(1).AddDays(-1);
                // The selected craft's id and name identify both the menu item and the request for
                // the work basket.
                UserMenuItem userMenuItem = new UserMenuItem
                {
                    Identifier = selectedCraft.VesselId,
                    DisplayText = selectedCraft.VesselName
                };
                WorkBasketDetailRequest workbasketRequest = new WorkBasketDetailRequest()
                {
                    ToDate = toDate,
                    FromDate = firstDayOfMonth,
                    VesselId = selectedCraft.VesselId,
                };
                // The work basket opens for the craft that was clicked, not for this row's
                // VesselId.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(userMenuItem, workbasketRequest, null, true, false);
            }
        }


        #endregion Craft

        #endregion Property Method

        #region Cleanup
        /// <summary>
        /// The Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is dropped. Sentinel and craft details
            // are reached through their fields so that no change notification is raised.
            if (_vesselMasterCommand != null)
            {
                // The command is dropped without any call on it. Because the property creates a
                // command lazily with ??, a read of VesselMasterCommand after Cleanup would build
                // a new one.
                _vesselMasterCommand = null;
            }

            if (this.TechnicalPartsBelowMinimum != null)
            {
                TechnicalPartsBelowMinimum.Cleanup();
                // Assigning null through the tile property raises a change notification for each
                // tile as it is released.
                TechnicalPartsBelowMinimum = null;
            }
            if (this.OperationalPartsBelowMinimum != null)
            {
                OperationalPartsBelowMinimum.Cleanup();
                OperationalPartsBelowMinimum = null;
            }
            if (this.Due != null)
            {
                Due.Cleanup();
                Due = null;
            }
            if (this.Overdue != null)
            {
                Overdue.Cleanup();
                Overdue = null;
            }
            if (this.OverduePeriod != null)
            {
                OverduePeriod.Cleanup();
                OverduePeriod = null;
            }
            if (this.OfficeApproval != null)
            {
                OfficeApproval.Cleanup();
                OfficeApproval = null;
            }
            if (this.VesselApproval != null)
            {
                VesselApproval.Cleanup();
                VesselApproval = null;
            }
            if (this.JobTypesList != null)
            {
                // Cleanup is called on the collection as a whole here, not on each job-type row
                // one by one.
                JobTypesList.Cleanup();
                JobTypesList = null;
            }
            if (this.SelectedJobTypeList != null)
            {
                SelectedJobTypeList.Cleanup();
                SelectedJobTypeList = null;
            }
            if (this.CounterJobReschedule != null)
            {
                CounterJobReschedule.Cleanup();
                CounterJobReschedule = null;
            }
            if (this.CalendarJobReschedule != null)
            {
                CalendarJobReschedule.Cleanup();
                CalendarJobReschedule = null;
            }
            if (this.ReportedJobs != null)
            {
                ReportedJobs.Cleanup();
                ReportedJobs = null;
            }
            if (this.JobDivision != null)
            {
                // Plain lists have no Cleanup, so they are emptied with Clear before the reference
                // is dropped. The property setter then raises the change to null.
                JobDivision.Clear();
                JobDivision = null;
            }
            if (this.JobDivisionList != null)
            {
                JobDivisionList.Clear();
                JobDivisionList = null;
            }
            if (this.BeingProcessed != null)
            {
                BeingProcessed.Cleanup();
                BeingProcessed = null;
            }
            if (this.Ordered != null)
            {
                Ordered.Cleanup();
                Ordered = null;
            }
            if (this.DeliveryOnTheWay != null)
            {
                DeliveryOnTheWay.Cleanup();
                DeliveryOnTheWay = null;
            }
            // This clears the dictionary shared by every tile, so it runs after all the tiles that
            // hold it.
            if (this.Paramters != null)
            {
                this.Paramters.Clear();
                // Clear empties the dictionary instance that the tiles built in OnInitialised also
                // reference. Any tile still alive then sees an empty ParametersData.
                this.Paramters = null;
            }
            if (this.TotalReliabilityIndicator != null)
            {
                TotalReliabilityIndicator.Cleanup();
                TotalReliabilityIndicator = null;
            }

            if (this.BelowPercent != null)
            {
                BelowPercent.Cleanup();
                BelowPercent = null;
            }
            if (this.FromPercent != null)
            {
                FromPercent.Cleanup();
                FromPercent = null;
            }
            if (this.RangeJobsReportPerformance != null)
            {
                RangeJobsReportPerformance.Cleanup();
                RangeJobsReportPerformance = null;
            }
            if (this._vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }
            if (this._craftDetails != null)
            {
                this._craftDetails.Cleanup();
                this._craftDetails = null;
            }
            // The daughter, critical and non-critical tiles are released the same way whether or
            // not the row is a mother or daughter craft, because OnInitialised builds them
            // unconditionally.
            if (this.DaughterDue != null)
            {
                DaughterDue.Cleanup();
                DaughterDue = null;
            }
            if (this.DaughterOverdue != null)
            {
                DaughterOverdue.Cleanup();
                DaughterOverdue = null;
            }
            if (this.DaughterPriorOverdue != null)
            {
                DaughterPriorOverdue.Cleanup();
                DaughterPriorOverdue = null;
            }
            if (this.CriticalWorkOrderPriorMonthOverdue != null)
            {
                CriticalWorkOrderPriorMonthOverdue.Cleanup();
                CriticalWorkOrderPriorMonthOverdue = null;
            }
            if (this.CriticalWorkOrderCurrentMonthOverdue != null)
            {
                CriticalWorkOrderCurrentMonthOverdue.Cleanup();
                CriticalWorkOrderCurrentMonthOverdue = null;
            }
            if (this.CriticalWorkOrderDue != null)
            {
                CriticalWorkOrderDue.Cleanup();
                CriticalWorkOrderDue = null;
            }
            if (this.NonCriticalWorkOrderPriorMonthOverdue != null)
            {
                NonCriticalWorkOrderPriorMonthOverdue.Cleanup();
                NonCriticalWorkOrderPriorMonthOverdue = null;
            }
            if (this.NonCriticalWorkOrderCurrentMonthOverdue != null)
            {
                NonCriticalWorkOrderCurrentMonthOverdue.Cleanup();
                NonCriticalWorkOrderCurrentMonthOverdue = null;
            }
            if (this.NonCriticalWorkOrderDue != null)
            {
                NonCriticalWorkOrderDue.Cleanup();
                NonCriticalWorkOrderDue = null;
            }
            if (this.NotOrderedSpares != null)
            {
                NotOrderedSpares.Cleanup();
                NotOrderedSpares = null;
            }
            ActionCommandMethod = null;
            // Nulling the lazy command fields means a later read of ViewVOIDetailsCommand or
            // NavigateVoyageReportingCommand builds a new RelayCommand.
            _viewVOIDetailsCommand = null;
            _navigateVoyageReportingCommand = null;
            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
