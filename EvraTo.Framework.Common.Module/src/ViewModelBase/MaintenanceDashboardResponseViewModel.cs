/*
 * Holds one vessel's planned-maintenance dashboard figures for binding. The count and date
 * properties read and write the wrapped MaintenanceDashboardResponse. OnInitialised takes a
 * snapshot of those counts and turns it into LandingPageDetails tiles. All the tiles share one
 * parameter dictionary, and each routes its command through ActionMethod to the owner-supplied
 * ActionCommandMethod. The same pass derives vessel age, days since the counter update, the
 * job-type and reported-job collections, and the job-division flag. VesselMasterCommand fetches
 * the senior officers' names on demand. Cleanup tears down tiles and collections before the base
 * cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MaintenanceDashboardResponseViewModel : BaseEntityWrapper<MaintenanceDashboardResponse>
    {
        /// <summary>
        /// One LandingPageDetails per dashboard figure, sixteen in all. OnInitialised creates each
        /// of them whatever the entity holds.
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
        private LandingPageDetails _overduePeriod;
        private LandingPageDetails _totalReliabilityIndicator;
        private LandingPageDetails _belowPercent;
        private LandingPageDetails _fromPercent;
        private LandingPageDetails _rangeJobsReportPerformance;
        /// <summary>
        /// This is a public field, not a property, so assigning it raises no change notification.
        /// The owner sets it to receive every tile and job-type command that ActionMethod forwards.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        private bool _showRescheduleArrowFlag;
        private bool _isChecked;
        private bool _isWOSelected;
        /// <summary>
        /// Stored through VesselAge and set in OnInitialised from VesselBuiltDate.
        /// </summary>
        private int _vesselAge;
        private bool _isActionsOpen;
        private string _vesselMasterName;
        private string _chiefEnggName;
        private Dictionary<string, object> _paramters;
        /// <summary>
        /// Whole days since CounterLastUpdatedDate. It stays 0 on a fresh instance when that date
        /// is null.
        /// </summary>
        private int _lastUpdatedDays;
        private double[] _jobTypeValues;
        private SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel> _jobTypesList;
        private SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel> _selectedJobTypeList;
        private bool _isJobTypeVisible;
        private SpecialisedObservableCollection<ReportedJobsViewModel> _reportedJobs;
        /// <summary>
        /// Rebuilt on each OnInitialised run from DueCount, PeriodOverdueCount and OverdueCount, in
        /// that order.
        /// </summary>
        private List<int?> _jobDivision;
        private List<int?> _jobDivisionList;
        private bool _isJobDivisionVisble;
        private bool _showAwaitingApprovalArrowFlag;
        private bool _showPartsBelowFlag;
        private bool _showOpenOrdersFlag;
        private bool _isSelected;

        /// <summary>
        /// Only OnInitialised reads this, to compute VesselAge, so setting a new date afterwards
        /// leaves VesselAge as it was.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get { return Entity?.VesselBuiltDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// Like the other counts, this value is copied into its tile only when OnInitialised runs.
        /// A later set updates the entity and this property but not Due.ValueData.
        /// </summary>
        public int? DueCount
        {
            // Entity?.DueCount returns null both when there is no entity and when the count itself
            // is null, so callers cannot tell the two apart.
            get { return Entity?.DueCount; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both nullable ints and compares them by value. Null
                    // against null, or 5 against 5, counts as unchanged and leaves the dirty state
                    // alone.
                    if (!Object.Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueCount);
                }
            }
        }

        /// <summary>
        /// Feeds the OverduePeriod tile and the third slot of JobDivision, not the Overdue tile.
        /// </summary>
        public int? OverdueCount
        {
            get { return Entity?.OverdueCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OverdueCount, value))
                    {
                        Entity.OverdueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverdueCount);
                }
            }
        }

        /// <summary>
        /// Feeds the Overdue tile and the second slot of JobDivision.
        /// </summary>
        public int? PeriodOverdueCount
        {
            get { return Entity?.PeriodOverdueCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PeriodOverdueCount, value))
                    {
                        Entity.PeriodOverdueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PeriodOverdueCount);
                }
            }
        }

        /// <summary>
        /// The two approval counts feed the OfficeApproval and VesselApproval tiles respectively.
        /// </summary>
        public int? WOOfficeApprovalCount
        {
            get { return Entity?.WOOfficeApprovalCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WOOfficeApprovalCount, value))
                    {
                        Entity.WOOfficeApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOOfficeApprovalCount);
                }
            }
        }

        public int? WOVesselApprovalCount
        {
            get { return Entity?.WOVesselApprovalCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WOVesselApprovalCount, value))
                    {
                        Entity.WOVesselApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOVesselApprovalCount);
                }
            }
        }

        /// <summary>
        /// Feeds CalendarJobReschedule. CounterJobsRescheduleCount below feeds
        /// CounterJobReschedule, and neither count enters JobDivision.
        /// </summary>
        public int? CalendarJobsRescheduleCount
        {
            get { return Entity?.CalendarJobsRescheduleCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CalendarJobsRescheduleCount, value))
                    {
                        Entity.CalendarJobsRescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalendarJobsRescheduleCount);
                }
            }
        }

        public int? CounterJobsRescheduleCount
        {
            get { return Entity?.CounterJobsRescheduleCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CounterJobsRescheduleCount, value))
                    {
                        Entity.CounterJobsRescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CounterJobsRescheduleCount);
                }
            }
        }

        /// <summary>
        /// Read once in OnInitialised to set LastUpdatedDays, with the time part dropped on both
        /// sides. Setting it later does not recompute the days.
        /// </summary>
        public DateTime? CounterLastUpdatedDate
        {
            get { return Entity?.CounterLastUpdatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CounterLastUpdatedDate, value))
                    {
                        Entity.CounterLastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CounterLastUpdatedDate);
                }
            }
        }

        /// <summary>
        /// TechMinCount and OprMinCount feed the technical and operational parts-below-minimum
        /// tiles.
        /// </summary>
        public int? TechMinCount
        {
            get { return Entity?.TechMinCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechMinCount, value))
                    {
                        Entity.TechMinCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechMinCount);
                }
            }
        }

        public int? OprMinCount
        {
            get { return Entity?.OprMinCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OprMinCount, value))
                    {
                        Entity.OprMinCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OprMinCount);
                }
            }
        }

        /// <summary>
        /// This count and the next two feed the BeingProcessed, Ordered and DeliveryOnTheWay tiles.
        /// </summary>
        public int? BeingProcessedCount
        {
            get { return Entity?.BeingProcessedCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BeingProcessedCount, value))
                    {
                        Entity.BeingProcessedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeingProcessedCount);
                }
            }
        }
        public int? OrderedCount
        {
            get { return Entity?.OrderedCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderedCount, value))
                    {
                        Entity.OrderedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedCount);
                }
            }
        }

        public int? DeliveryOnTheWayCount
        {
            get { return Entity?.DeliveryOnTheWayCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeliveryOnTheWayCount, value))
                    {
                        Entity.DeliveryOnTheWayCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryOnTheWayCount);
                }
            }
        }

        /// <summary>
        /// OnInitialised does not turn this count or PendingJobRequestCount into tiles. They are
        /// reached only through these properties.
        /// </summary>
        public int? PendingComponentRequestCount
        {
            get { return Entity?.PendingComponentRequestCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PendingComponentRequestCount, value))
                    {
                        Entity.PendingComponentRequestCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingComponentRequestCount);
                }
            }
        }

        public int? PendingJobRequestCount
        {
            get { return Entity?.PendingJobRequestCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PendingJobRequestCount, value))
                    {
                        Entity.PendingJobRequestCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingJobRequestCount);
                }
            }
        }

        /// <summary>
        /// Feeds RangeJobsReportPerformance, whose tile type is ReportPerformance.
        /// </summary>
        public int? RangeJobsRescheduleCount
        {
            get { return Entity?.RangeJobsRescheduleCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RangeJobsRescheduleCount, value))
                    {
                        Entity.RangeJobsRescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RangeJobsRescheduleCount);
                }
            }
        }

        /// <summary>
        /// The rating values are pass-through only; nothing in OnInitialised reads them.
        /// </summary>
        public int? VoiRatingValue
        {
            get { return Entity?.VoiRatingValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }

        public decimal? RightShipValue
        {
            // RightShipValue and the two CII values are decimal?, so Object.Equals compares them
            // by value after boxing. For example, 1.0m and 1.00m count as equal and do not mark
            // the record dirty.
            get { return Entity?.RightShipValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RightShipValue, value))
                    {
                        Entity.RightShipValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RightShipValue);
                }
            }
        }

        public decimal? CIIRatingValue
        {
            get { return Entity?.CIIRatingValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CIIRatingValue, value))
                    {
                        Entity.CIIRatingValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CIIRatingValue);
                }
            }
        }

        public decimal? CIIAttainedValue
        {
            get { return Entity?.CIIAttainedValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CIIAttainedValue, value))
                    {
                        Entity.CIIAttainedValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CIIAttainedValue);
                }
            }
        }

        /// <summary>
        /// Runs once the entity is in place. Paramters.Add throws if a key is already present, so
        /// this expects a fresh or empty dictionary; a second run on the same instance would fail
        /// at the first Add.
        /// </summary>
        private void OnInitialised()
        {
            // A null VesselBuiltDate is passed on as is to CalculateVesselAge. The result goes
            // through the VesselAge setter, which always notifies.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // Cleanup sets Paramters to null, so a run after cleanup starts with a new dictionary
            // here.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // Every LandingPageDetails built below gets this same dictionary instance as
            // ParametersData, not a copy. A change to it shows through every entry, and clearing
            // it in Cleanup empties it for all of them.
            Paramters.Add("VesselId", VesselId);
            // The vessel name is copied now, as the id was just above. Later changes to VesselId
            // or VesselName do not reach the dictionary.
            Paramters.Add("VesselName", VesselName);
            // The flag is stored boxed as object, so a reader must cast it back to bool.
            Paramters.Add("IsVesselClickedKey", true);

            // Convert.ToInt32 of a null int? gives 0, so a missing count shows as 0 instead of
            // failing. The same holds for every entry below.
            Due = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(DueCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.Due, ParametersData = Paramters
            };

            // Overdue takes PeriodOverdueCount, while OverduePeriod further down takes
            // OverdueCount. Keep the pairings as written when editing either entry.
            Overdue = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(PeriodOverdueCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.Overdue, ParametersData = Paramters
            };

            // CommandData holds this instance's ActionMethod. Whatever a tile invokes therefore
            // reaches the ActionCommandMethod set at that time, not the one set at construction.
            OfficeApproval = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(WOOfficeApprovalCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.OfficeApproval, ParametersData = Paramters
            };

            // A null count still yields a tile, so after OnInitialised no tile property is null,
            // whatever the entity holds.
            VesselApproval = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(WOVesselApprovalCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.VesselApproval, ParametersData = Paramters
            };

            // Counter and calendar reschedules are kept as two tiles with their own counts and
            // Type values.
            CounterJobReschedule = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(CounterJobsRescheduleCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.CounterJobReschedule, ParametersData = Paramters
            };

            CalendarJobReschedule = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(CalendarJobsRescheduleCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.CalendarJobReschedule, ParametersData = Paramters
            };

            // The technical and operational parts tiles are built midway here but are the first
            // tiles released in Cleanup. Build order and release order are independent.
            TechnicalPartsBelowMinimum = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(TechMinCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.TechnicalPartsBelowMinimum, ParametersData = Paramters
            };

            OperationalPartsBelowMinimum = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OprMinCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.OperationalPartsBelowMinimum, ParametersData = Paramters
            };

            // BeingProcessed, Ordered and DeliveryOnTheWay take the counts of the same names, in
            // the order those counts are declared above.
            BeingProcessed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(BeingProcessedCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.BeingProcessed, ParametersData = Paramters
            };

            Ordered = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OrderedCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.Ordered, ParametersData = Paramters
            };

            DeliveryOnTheWay = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(DeliveryOnTheWayCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DeliveryOnTheWay, ParametersData = Paramters
            };

            // Uses OverdueCount, which also fills the last JobDivision slot below.
            OverduePeriod = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OverdueCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.OverduePeriod, ParametersData = Paramters
            };

            // This entry and the two after it hold fixed values (120, 10, 15). They do not come
            // from the entity.
            TotalReliabilityIndicator = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(120),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.TotalReliabilityIndicator, ParametersData = Paramters
            };

            // The literal 10 is assigned directly. Convert.ToInt32(120) above gives a plain int as
            // well, so both forms produce the same kind of value.
            BelowPercent = new LandingPageDetails
            {
                ValueData = 10,
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.BelowPercent, ParametersData = Paramters
            };

            FromPercent = new LandingPageDetails
            {
                ValueData = 15,
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.FromPercent, ParametersData = Paramters
            };

            // The last tile built. It takes RangeJobsRescheduleCount but carries Type
            // ReportPerformance.
            RangeJobsReportPerformance = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(RangeJobsRescheduleCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.ReportPerformance, ParametersData = Paramters
            };

            // Whole calendar days between today and the counter's last update, with time of day
            // ignored. Example: updated on the 3rd at 23:00 and viewed on the 5th at 01:00 gives
            // 2. A date in the future gives a negative number. With no date the value is left as
            // it was.
            if (CounterLastUpdatedDate.HasValue)
            {
                // Local time is used on both sides, so the result depends on the machine's clock
                // and time zone.
                LastUpdatedDays = Convert.ToInt32((DateTime.Now.Date - CounterLastUpdatedDate.Value.Date).TotalDays);
            }

            // A null or empty job-type list leaves JobTypesList untouched, so it may stay null.
            if (Entity.JobTypeDetail != null && Entity.JobTypeDetail.Any())
            {
                // Built only when still null. A later run keeps the existing list even if the
                // entity's details changed.
                if (JobTypesList == null)
                {
                    // Each job-type item routes its clicks through ActionMethod, so they reach the
                    // same ActionCommandMethod handler as the tile's own entries.
                    JobTypesList = new SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel>(NavigationContext,
                        Entity.JobTypeDetail.Select(x => new WorkOrderJobTypeDetailViewModel(x, NavigationContext, VesselName)
                        {
                            ActionCommandMethod = ActionMethod
                        }).ToList());
                    // True only when every job type has a count of 0. The list is non-empty here,
                    // so All does not return true for an empty sequence at this point.
                    IsJobTypeVisible = Entity?.JobTypeDetail.All(x => x.Count == 0) == true ? true : false;
                    // A single placeholder item with Value 1 acts as the initial selection.
                    SelectedJobTypeList = new SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel>
                    {
                        new WorkOrderJobTypeDetailViewModel
                        {
                            Value = 1
                        }
                    };
                }
            }
            // Same rule as the job types: built only from non-empty details, and only once.
            if (Entity.ReportedJobsDetail != null && Entity.ReportedJobsDetail.Any())
            {
                if (ReportedJobs == null)
                {
                    // Each reported-job detail is wrapped with the same NavigationContext. Unlike
                    // the job types, these items get no ActionCommandMethod here, so their clicks
                    // do not pass through ActionMethod.
                    ReportedJobs = new SpecialisedObservableCollection<ReportedJobsViewModel>(NavigationContext,
                Entity.ReportedJobsDetail.Select(x => new ReportedJobsViewModel(x, NavigationContext)));
                }
            }

            // Rebuilt on every run. A null count is read as 0, so the flag below is true when all
            // three are null or zero.
            JobDivision = new List<int?>();
            // Null counts are kept as null entries rather than dropped. For example, DueCount 4,
            // PeriodOverdueCount null and OverdueCount 2 give the list [4, null, 2].
            JobDivision.Add(DueCount);
            JobDivision.Add(PeriodOverdueCount);
            JobDivision.Add(OverdueCount);
            // Example: counts null, 0, 0 give true, while null, 0, 3 give false.
            // IsJobDivisionVisible is entity-backed, so this assignment writes Entity and calls
            // AddConditionalIsDirty when the result differs from what the entity held.
            IsJobDivisionVisible = JobDivision.All(x => x.GetValueOrDefault() == 0) == true ? true : false;
            // A one-item list holding 1, used as a fixed companion to JobDivision.
            JobDivisionList = new List<int?> { 1 };
        }

        #region VesselMasterCommand

        /// <summary>
        /// Created on the first read of VesselMasterCommand and dropped in Cleanup.
        /// </summary>
        private RelayCommand _vesselMasterCommand;

        public RelayCommand VesselMasterCommand
        {
            get
            {
                // RelayCommand is given no CanExecute delegate, so it always reports executable
                // and a bound button stays enabled even while a fetch runs.
                return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }

        /// <summary>
        /// Fills in the master's and chief engineer's names for this vessel. It is async void, so
        /// callers cannot await it. Any exception other than cancellation leaves the method after
        /// RemoveIsBusy has run.
        /// </summary>
        private async void GetVesselMaster()
        {
            // Busy is raised before the blank-id check, and the finally below lowers it on every
            // path through the try.
            AddIsBusy();
            // The current token is released before a new one is made, so each call works with its
            // own token.
            ReleaseCurrentCancelationToken();
            // The token is passed to the service call. An OperationCanceledException raised
            // through it is swallowed below.
            var cancelToken = CreateCurrentCancelationToken();
            // Starts null, so a skipped or cancelled call falls through to the else branch below.
            List<EvraTo.DataServices.Shared.Contracts.Vessel.OnboardSeniorOfficer> seniorOfficer = null;

            try
            {
                // A blank VesselId skips the service call. seniorOfficer then stays null and both
                // names are cleared below.
                if (!String.IsNullOrWhiteSpace(VesselId))
                {
                    // VesselId is read from the entity at call time, not from the copy in
                    // Paramters, so an id changed after initialisation is the one used here.
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Kept in finally so the busy count is released whether the call succeeds, is
                // cancelled or throws.
                RemoveIsBusy();
            }

            // An empty list is treated like null and clears both names. A list holding only
            // officers of other ranks also sets both names to null, through FirstOrDefault.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Takes the first officer whose Rank matches. If none matches, FirstOrDefault
                // gives null. If several match, list order decides which one is used.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                // The same lookup for the chief engineer. The two names are filled independently,
                // so one can be null while the other is set.
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                // Reached when VesselId is blank, the call was cancelled, or it returned nothing.
                // Names from an earlier fetch are cleared here.
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }

        #endregion

        /// <summary>
        /// This is the single hand-off from every LandingPageDetails entry to the owner. When no
        /// handler is set, the click is dropped.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // The field is read at call time, so a handler assigned after the tiles were built
            // still receives their commands.
            if (ActionCommandMethod != null)
            {
                // The handler runs synchronously on the caller's thread. An exception it throws
                // propagates to whatever invoked the tile's command.
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Releases child entries and collections and nulls them, so a repeated call skips what is
        /// already gone. The handler is detached last, before base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // The command is only dropped, so a later read of VesselMasterCommand creates a new
            // one.
            if (_vesselMasterCommand != null)
            {
                _vesselMasterCommand = null;
            }
            // Each tile is cleaned before its property is set to null. The setter still raises a
            // change for the null, so bindings see the removal.
            if (TechnicalPartsBelowMinimum != null)
            {
                TechnicalPartsBelowMinimum.Cleanup();
                TechnicalPartsBelowMinimum = null;
            }
            if (OperationalPartsBelowMinimum != null)
            {
                OperationalPartsBelowMinimum.Cleanup();
                OperationalPartsBelowMinimum = null;
            }
            if (Due != null)
            {
                Due.Cleanup();
                Due = null;
            }
            if (Overdue != null)
            {
                Overdue.Cleanup();
                Overdue = null;
            }
            if (OfficeApproval != null)
            {
                OfficeApproval.Cleanup();
                OfficeApproval = null;
            }
            if (VesselApproval != null)
            {
                VesselApproval.Cleanup();
                VesselApproval = null;
            }
            // JobTypesList is built only while null, so nulling it lets a later OnInitialised run
            // build it again from the entity.
            if (JobTypesList != null)
            {
                JobTypesList.Cleanup();
                JobTypesList = null;
            }
            if (SelectedJobTypeList != null)
            {
                SelectedJobTypeList.Cleanup();
                SelectedJobTypeList = null;
            }
            if (CounterJobReschedule != null)
            {
                CounterJobReschedule.Cleanup();
                CounterJobReschedule = null;
            }
            if (CalendarJobReschedule != null)
            {
                CalendarJobReschedule.Cleanup();
                CalendarJobReschedule = null;
            }
            // ReportedJobs is likewise built only while null, so nulling it lets a later run
            // rebuild it from the entity.
            if (ReportedJobs != null)
            {
                ReportedJobs.Cleanup();
                ReportedJobs = null;
            }
            // Plain lists have no Cleanup, so they are cleared and then nulled.
            if (JobDivision != null)
            {
                JobDivision.Clear();
                JobDivision = null;
            }
            if (JobDivisionList != null)
            {
                JobDivisionList.Clear();
                JobDivisionList = null;
            }
            if (BeingProcessed != null)
            {
                BeingProcessed.Cleanup();
                BeingProcessed = null;
            }
            if (Ordered != null)
            {
                Ordered.Cleanup();
                Ordered = null;
            }
            if (DeliveryOnTheWay != null)
            {
                DeliveryOnTheWay.Cleanup();
                DeliveryOnTheWay = null;
            }
            // This dictionary is shared by all entries, so it is cleared only once here. Some
            // entries (Overdue period, report performance) are cleaned after this point and no
            // longer see the parameters.
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            if (TotalReliabilityIndicator != null)
            {
                TotalReliabilityIndicator.Cleanup();
                TotalReliabilityIndicator = null;
            }
            if (BelowPercent != null)
            {
                BelowPercent.Cleanup();
                BelowPercent = null;
            }
            if (FromPercent != null)
            {
                FromPercent.Cleanup();
                FromPercent = null;
            }
            if (RangeJobsReportPerformance != null)
            {
                RangeJobsReportPerformance.Cleanup();
                RangeJobsReportPerformance = null;
            }
            // Detaching the owner's handler means any click that arrives after cleanup goes
            // nowhere.
            ActionCommandMethod = null;
            base.Cleanup();
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no equality check. It notifies on
        /// every assignment and never marks the record dirty; the other field-backed properties
        /// below behave the same way.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// Filled only by GetVesselMaster. It is null until the command runs, and after a fetch
        /// that finds no master.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        /// <summary>
        /// Null until GetVesselMaster finds a chief engineer rank in the returned list.
        /// </summary>
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Replacing the dictionary here does not reach the tiles. Each tile keeps the reference it
        /// was given in OnInitialised.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        /// <summary>
        /// Only OnInitialised writes this here. Nothing recomputes it as the days pass.
        /// </summary>
        public int LastUpdatedDays
        {
            get { return _lastUpdatedDays; }
            set
            {
                _lastUpdatedDays = value;
                RaisePropertyChanged(() => LastUpdatedDays);
            }
        }

        /// <summary>
        /// Null until OnInitialised finds job-type details, and null again after Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel> JobTypesList
        {
            get { return _jobTypesList; }
            set
            {
                _jobTypesList = value;
                RaisePropertyChanged(() => JobTypesList);
            }
        }

        /// <summary>
        /// Starts with the single placeholder built in OnInitialised. It is a separate collection
        /// from JobTypesList, so the placeholder is not one of the listed job types.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderJobTypeDetailViewModel> SelectedJobTypeList
        {
            get { return _selectedJobTypeList; }
            set
            {
                _selectedJobTypeList = value;
                RaisePropertyChanged(() => SelectedJobTypeList);
            }
        }

        /// <summary>
        /// Field-backed, unlike IsJobDivisionVisible, so it is not saved on the entity. It stays
        /// false when the entity has no job-type details.
        /// </summary>
        public bool IsJobTypeVisible
        {
            get { return _isJobTypeVisible; }
            set
            {
                _isJobTypeVisible = value;
                RaisePropertyChanged(() => IsJobTypeVisible);
            }
        }

        /// <summary>
        /// Null when the entity has no reported-job details.
        /// </summary>
        public SpecialisedObservableCollection<ReportedJobsViewModel> ReportedJobs
        {
            get { return _reportedJobs; }
            set
            {
                _reportedJobs = value;
                RaisePropertyChanged(() => ReportedJobs);
            }
        }

        /// <summary>
        /// Holds three entries after OnInitialised, any of which may be null, and is null after
        /// Cleanup.
        /// </summary>
        public List<int?> JobDivision
        {
            get { return _jobDivision; }
            set
            {
                _jobDivision = value;
                RaisePropertyChanged(() => JobDivision);
            }
        }

        /// <summary>
        /// Always holds the single value 1 after OnInitialised; it does not follow the counts in
        /// JobDivision.
        /// </summary>
        public List<int?> JobDivisionList
        {
            get { return _jobDivisionList; }
            set
            {
                _jobDivisionList = value;
                RaisePropertyChanged(() => JobDivisionList);
            }
        }
        /// <summary>
        /// OnInitialised reads this for the shared dictionary, and GetVesselMaster reads it on each
        /// fetch. A blank id makes GetVesselMaster skip the service call.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Also passed to each WorkOrderJobTypeDetailViewModel when JobTypesList is built, so a
        /// later rename does not reach those items.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Tile properties are plain field wrappers. Assigning one notifies even when the same
        /// instance is assigned again, and touches neither Entity nor the dirty state.
        /// </summary>
        public LandingPageDetails Due
        {
            get { return _due; }
            set
            {
                _due = value;
                RaisePropertyChanged(() => Due);
            }
        }

        public LandingPageDetails Overdue
        {
            get { return _overdue; }
            set
            {
                _overdue = value;
                RaisePropertyChanged(() => Overdue);
            }
        }

        public LandingPageDetails OfficeApproval
        {
            get { return _officeApproval; }
            set
            {
                _officeApproval = value;
                RaisePropertyChanged(() => OfficeApproval);
            }
        }

        public LandingPageDetails VesselApproval
        {
            get { return _vesselApproval; }
            set
            {
                _vesselApproval = value;
                RaisePropertyChanged(() => VesselApproval);
            }
        }

        public LandingPageDetails CounterJobReschedule
        {
            get { return _counterJobReschedule; }
            set
            {
                _counterJobReschedule = value;
                RaisePropertyChanged(() => CounterJobReschedule);
            }
        }

        public LandingPageDetails CalendarJobReschedule
        {
            get { return _calendarJobReschedule; }
            set
            {
                _calendarJobReschedule = value;
                RaisePropertyChanged(() => CalendarJobReschedule);
            }
        }

        public LandingPageDetails TechnicalPartsBelowMinimum
        {
            get { return _technicalPartsBelowMinimum; }
            set
            {
                _technicalPartsBelowMinimum = value;
                RaisePropertyChanged(() => TechnicalPartsBelowMinimum);
            }
        }

        public LandingPageDetails OperationalPartsBelowMinimum
        {
            get { return _operationalPartsBelowMinimum; }
            set
            {
                _operationalPartsBelowMinimum = value;
                RaisePropertyChanged(() => OperationalPartsBelowMinimum);
            }
        }

        public LandingPageDetails BeingProcessed
        {
            get { return _beingProcessed; }
            set
            {
                _beingProcessed = value;
                RaisePropertyChanged(() => BeingProcessed);
            }
        }

        public LandingPageDetails Ordered
        {
            get { return _ordered; }
            set
            {
                _ordered = value;
                RaisePropertyChanged(() => Ordered);
            }
        }

        public LandingPageDetails DeliveryOnTheWay
        {
            get { return _deliveryOnTheWay; }
            set
            {
                _deliveryOnTheWay = value;
                RaisePropertyChanged(() => DeliveryOnTheWay);
            }
        }

        public LandingPageDetails OverduePeriod
        {
            get { return _overduePeriod; }
            set
            {
                _overduePeriod = value;
                RaisePropertyChanged(() => OverduePeriod);
            }
        }

        public LandingPageDetails TotalReliabilityIndicator
        {
            get { return _totalReliabilityIndicator; }
            set
            {
                _totalReliabilityIndicator = value;
                RaisePropertyChanged(() => TotalReliabilityIndicator);
            }
        }

        public LandingPageDetails BelowPercent
        {
            get { return _belowPercent; }
            set
            {
                _belowPercent = value;
                RaisePropertyChanged(() => BelowPercent);
            }
        }

        public LandingPageDetails FromPercent
        {
            get { return _fromPercent; }
            set
            {
                _fromPercent = value;
                RaisePropertyChanged(() => FromPercent);
            }
        }

        public LandingPageDetails RangeJobsReportPerformance
        {
            get { return _rangeJobsReportPerformance; }
            set
            {
                _rangeJobsReportPerformance = value;
                RaisePropertyChanged(() => RangeJobsReportPerformance);
            }
        }

        /// <summary>
        /// Stored on the entity, so the value computed in OnInitialised is saved with the record
        /// and its change can mark the record dirty.
        /// </summary>
        public bool IsJobDivisionVisible
        {
            get { return Entity != null ? Entity.IsJobDivisionVisible : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsJobDivisionVisible, value))
                    {
                        Entity.IsJobDivisionVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsJobDivisionVisible);
                }
            }
        }
    }
}
