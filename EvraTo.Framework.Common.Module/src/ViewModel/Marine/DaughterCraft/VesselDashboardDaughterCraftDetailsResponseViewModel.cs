/*
 * Wraps one daughter-craft row of a vessel dashboard response and exposes its names and counts as
 * bindable properties, together with dashboard tiles and commands that open other modules filtered
 * to that craft. Each scalar property reads and writes straight through to the wrapped entity, so
 * with no entity, reads return defaults and writes do nothing. OnInitialised, which the
 * constructor runs, turns the current counts into ten LandingPageDetails tiles whose command is
 * ActionMethod. A tile click comes back to ActionMethod, which picks a branch by the tile's Type
 * and builds a planned-maintenance, defect, certificate or inspection filter. Simpler commands
 * open the same modules with lighter filters, and four of the five private Navigate methods
 * identify the craft through SetSelectedVessel.
 */
using System;
using Telerik.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
   public partial class VesselDashboardDaughterCraftDetailsResponseViewModel : BaseEntityWrapper<VesselDashboardDaughterCraftDetailsResponse>
    {
        /// <summary>
        /// Backing fields for the ten dashboard tiles. They stay null until OnInitialised assigns
        /// them, which the constructor does, and each later OnInitialised call replaces them with
        /// new objects.
        /// </summary>
        private LandingPageDetails _pmsDue;
        private LandingPageDetails _pmsOverdue;
        private LandingPageDetails _pmsOverduePrior;
        private LandingPageDetails _defectOpen;
        private LandingPageDetails _defectOverdue;
        private LandingPageDetails _inspectionOutstanding;
        private LandingPageDetails _inspectionOverdue;
        private LandingPageDetails _certificateMandatory;
        private LandingPageDetails _certificateNonMandatory;
        private LandingPageDetails _certificateStopSailing;

        /// <summary>
        /// Reads through to Entity and returns null when there is no entity. Without an entity the
        /// setter is ignored and raises no notification. Otherwise the entity and dirty tracking
        /// are touched only when the value really differs, but the change notification fires on
        /// every assignment, so bindings refresh even for an equal value. Every navigation filter
        /// in this class is built from this id.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselId; 
            }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality test, so a value replaced here through ref is the
                    // one that gets compared and stored.
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // Sits outside the inequality check, so assigning the same id still notifies
                    // listeners.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as VesselId. The name becomes the display text of the menu
        /// item sent with each navigation, and is copied into the certificate tiles' parameters.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselName; 
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern; none of the tile or navigation code here reads this value.
        /// </summary>
        public string AssignedToId
        {
            get
            {
                return Entity == null ? default(string) : Entity.AssignedToId; 
            }
            set
            {
                if (Entity != null)
                {
                    OnAssignedToIdChanging(ref value);
                    if (!Equals(Entity.AssignedToId, value))
                    {
                        Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                        OnAssignedToIdChanged();
                    }
                    RaisePropertyChanged(() => AssignedToId);
                }
            }
        }

        /// <summary>
        /// Count for the current-month overdue work-order tile. Without an entity the getter
        /// returns 0, so a tile built then holds 0.
        /// </summary>
        public int WOCurrentMonthOverdueCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.WOCurrentMonthOverdueCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnWOCurrentMonthOverdueCountChanging(ref value);
                    // Static object.Equals boxes both ints and compares their values, so assigning
                    // the same number is not treated as a change and leaves dirty state alone.
                    if (!Equals(Entity.WOCurrentMonthOverdueCount, value))
                    {
                        Entity.WOCurrentMonthOverdueCount = value;
                        AddConditionalIsDirty();
                        OnWOCurrentMonthOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => WOCurrentMonthOverdueCount);
                }
            }
        }

        /// <summary>
        /// Count for the prior-months overdue work-order tile, which ActionMethod routes to the
        /// work basket with ShowPreviousMonthsOverdue.
        /// </summary>
        public int WOPriorOverdueCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.WOPriorOverdueCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnWOPriorOverdueCountChanging(ref value);
                    if (!Equals(Entity.WOPriorOverdueCount, value))
                    {
                        Entity.WOPriorOverdueCount = value;
                        AddConditionalIsDirty();
                        OnWOPriorOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => WOPriorOverdueCount);
                }
            }
        }

        /// <summary>
        /// Count for the due work-order tile; same null-entity and equality behaviour as the other
        /// counts.
        /// </summary>
        public int WODueCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.WODueCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnWODueCountChanging(ref value);
                    if (!Equals(Entity.WODueCount, value))
                    {
                        Entity.WODueCount = value;
                        AddConditionalIsDirty();
                        OnWODueCountChanged();
                    }
                    RaisePropertyChanged(() => WODueCount);
                }
            }
        }

        /// <summary>
        /// Count for the overdue-defect tile; the matching ActionMethod branch sets IsOverdue on
        /// the defect filter.
        /// </summary>
        public int DefectOverdueCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.DefectOverdueCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectOverdueCountChanging(ref value);
                    if (!Equals(Entity.DefectOverdueCount, value))
                    {
                        Entity.DefectOverdueCount = value;
                        AddConditionalIsDirty();
                        OnDefectOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => DefectOverdueCount);
                }
            }
        }

        /// <summary>
        /// Count for the open-defect tile; the matching ActionMethod branch filters by the five
        /// open-like statuses only.
        /// </summary>
        public int DefectOpenCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.DefectOpenCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectOpenCountChanging(ref value);
                    if (!Equals(Entity.DefectOpenCount, value))
                    {
                        Entity.DefectOpenCount = value;
                        AddConditionalIsDirty();
                        OnDefectOpenCountChanged();
                    }
                    RaisePropertyChanged(() => DefectOpenCount);
                }
            }
        }

        /// <summary>
        /// Count for the mandatory overdue certificate tile.
        /// </summary>
        public int CertificateMandatoryODCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.CertificateMandatoryODCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnCertificateMandatoryODCountChanging(ref value);
                    if (!Equals(Entity.CertificateMandatoryODCount, value))
                    {
                        Entity.CertificateMandatoryODCount = value;
                        AddConditionalIsDirty();
                        OnCertificateMandatoryODCountChanged();
                    }
                    RaisePropertyChanged(() => CertificateMandatoryODCount);
                }
            }
        }

        /// <summary>
        /// Count for the non-mandatory overdue certificate tile.
        /// </summary>
        public int CertificateNonMandatoryODCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.CertificateNonMandatoryODCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnCertificateNonMandatoryODCountChanging(ref value);
                    if (!Equals(Entity.CertificateNonMandatoryODCount, value))
                    {
                        Entity.CertificateNonMandatoryODCount = value;
                        AddConditionalIsDirty();
                        OnCertificateNonMandatoryODCountChanged();
                    }
                    RaisePropertyChanged(() => CertificateNonMandatoryODCount);
                }
            }
        }

        /// <summary>
        /// Count for the stop-sailing overdue certificate tile.
        /// </summary>
        public int CertificateStopSailingODCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.CertificateStopSailingODCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnCertificateStopSailingODCountChanging(ref value);
                    if (!Equals(Entity.CertificateStopSailingODCount, value))
                    {
                        Entity.CertificateStopSailingODCount = value;
                        AddConditionalIsDirty();
                        OnCertificateStopSailingODCountChanged();
                    }
                    RaisePropertyChanged(() => CertificateStopSailingODCount);
                }
            }
        }

        /// <summary>
        /// Count for the outstanding inspection-finding tile.
        /// </summary>
        public int InspectionFindingOutstandingCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.InspectionFindingOutstandingCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionFindingOutstandingCountChanging(ref value);
                    if (!Equals(Entity.InspectionFindingOutstandingCount, value))
                    {
                        Entity.InspectionFindingOutstandingCount = value;
                        AddConditionalIsDirty();
                        OnInspectionFindingOutstandingCountChanged();
                    }
                    RaisePropertyChanged(() => InspectionFindingOutstandingCount);
                }
            }
        }

        /// <summary>
        /// Count for the overdue inspection-finding tile.
        /// </summary>
        public int InspectionFindingOverdueCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.InspectionFindingOverdueCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionFindingOverdueCountChanging(ref value);
                    if (!Equals(Entity.InspectionFindingOverdueCount, value))
                    {
                        Entity.InspectionFindingOverdueCount = value;
                        AddConditionalIsDirty();
                        OnInspectionFindingOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => InspectionFindingOverdueCount);
                }
            }
        }

        /// <summary>
        /// Nullable total: without an entity the getter yields null rather than 0, and
        /// object.Equals treats two nulls as equal, so assigning null over null is no change. No
        /// tile is built from this value.
        /// </summary>
        public int? TotalOverDueCount
        {
            get
            {
                return Entity == null ? default(int?) : Entity.TotalOverDueCount; 
            }
            set
            {
                if (Entity != null)
                {
                    OnTotalOverDueCountChanging(ref value);
                    if (!Equals(Entity.TotalOverDueCount, value))
                    {
                        Entity.TotalOverDueCount = value;
                        AddConditionalIsDirty();
                        OnTotalOverDueCountChanged();
                    }
                    RaisePropertyChanged(() => TotalOverDueCount);
                }
            }
        }

        #region Commands
        /// <summary>
        /// Each command is created on first read and cached, so every binding gets the same
        /// instance. None is given a CanExecute predicate, so RelayCommand reports them as always
        /// executable.
        /// </summary>
        private RelayCommand _navigateToDaughterVesselCommand;
        public RelayCommand NavigateToDaughterVesselCommand
        {
            get { return _navigateToDaughterVesselCommand ?? (_navigateToDaughterVesselCommand = new RelayCommand(NavigateToDaughterVessel)); }
        }


        private RelayCommand _navigateToPMSCommand;
        public RelayCommand NavigateToPMSCommand
        {
            get { return _navigateToPMSCommand ?? (_navigateToPMSCommand = new RelayCommand(NavigateToPMS)); }
        }

        private RelayCommand _navigateToDefectsCommand;
        public RelayCommand NavigateToDefectsCommand
        {
            get { return _navigateToDefectsCommand ?? (_navigateToDefectsCommand = new RelayCommand(NavigateToDefects)); }
        }

        private RelayCommand _navigateToInspectionCommand;
        public RelayCommand NavigateToInspectionCommand
        {
            get { return _navigateToInspectionCommand ?? (_navigateToInspectionCommand = new RelayCommand(NavigateToInspection)); }
        }

        private RelayCommand _navigateToCertificateCommand;
        public RelayCommand NavigateToCertificateCommand
        {
            get { return _navigateToCertificateCommand ?? (_navigateToCertificateCommand = new RelayCommand(NavigateToCertificate)); }
        }

        #endregion
        /// <summary>
        /// Wraps a freshly created entity, so the counts read by OnInitialised here come from that
        /// new object, not from server data. OnCreated runs before OnInitialised, so anything it
        /// prepares exists before the tiles are built.
        /// </summary>
        public VesselDashboardDaughterCraftDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselDashboardDaughterCraftDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Builds a new vessel menu item on each call from the current VesselId and VesselName, so
        /// each navigation sees the latest values instead of a cached item.
        /// </summary>
        private UserMenuItem SetSelectedVessel()
        {
            var selectedVessel = new UserMenuItem
            {
                Identifier = VesselId,
                DisplayText = VesselName,
                UserMenuItemType = UserMenuItemType.Vessel
            };
            return selectedVessel ?? null;
        }

        /// <summary>
        /// Opens the planned-maintenance work basket for this craft with no detail filter. The tile
        /// path in ActionMethod passes a month range and a status list instead.
        /// </summary>
        private void NavigateToPMS()
        {
            UserMenuItem selectedItem = SetSelectedVessel();
            if (selectedItem != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(selectedItem, null, null, true, false);
            }
        }



        /// <summary>
        /// Opens the defect manager for this craft, limited to the current calendar month.
        /// </summary>
        private void NavigateToDefects()
        {
            UserMenuItem selectedItem = SetSelectedVessel();

            // Get the current date
            DateTime currentDate = DateTime.Now;

            // Get the first day of the current month
            DateTime fromDate = new DateTime(currentDate.Year, currentDate.Month, 1);

            // Get the last day of the current month
            DateTime toDate = fromDate.AddMonths(1).AddDays(-1);

            // toDate has a midnight time, so it names the last day of the month rather than its
            // final instant. For example, on day 17 of a 31-day month the range is day 1 to day
            // 31. The request is built before the null check on the menu item.
            DefectWorkBasketResquest defectWorkBasketResquest = new DefectWorkBasketResquest
            {
                VesselId = VesselId,
                FromDate = fromDate,
                ToDate = toDate
            };
            if (selectedItem != null)
            {
                VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(selectedItem, defectWorkBasketResquest, null, true, false, false);
            }
        }

        /// <summary>
        /// Opens existing inspections for this craft over the last three months, up to today.
        /// </summary>
        private void NavigateToInspection()
        {
            UserMenuItem selectedItem = SetSelectedVessel();
            if (selectedItem != null)
            {
                DateTime currentDate = DateTime.Now;
                // Drops the time of day so the range starts at midnight. AddMonths(-3) then clamps
                // to a valid day, so day 31 becomes day 30 when the month three back has 30 days.
                currentDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 0, 0, 0);

                // The end of the range is DateTime.Now.Date, today at midnight. The fifth argument
                // is null here, while the tile branches in ActionMethod pass an InspectionsFilter
                // value in that slot.
                VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(
                    currentDate.AddMonths(-3), DateTime.Now.Date, VesselId, string.Empty, null, selectedItem, "", ""));
            }
        }

        /// <summary>
        /// Opens the vessel certificate list marked as coming from the vessel dashboard, setting
        /// only the vessel on Filter. Unlike ActionMethod, it does not create a CertificateFilter.
        /// </summary>
        private void NavigateToCertificate()
        {
            CertificatesStartParameter certificatesStartParameter = new CertificatesStartParameter();
            certificatesStartParameter.Filter.UserMenuItem = SetSelectedVessel();
            certificatesStartParameter.IsFromVesselDashboard = true;
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(certificatesStartParameter);
        }

        /// <summary>
        /// Tile click handler, stored as CommandData on every tile. It first builds the month
        /// range, the work-basket and defect filters and the certificate start parameter, then uses
        /// the tile's Type to choose one to fill in and navigate with. A null tile or a null Type
        /// does nothing. A Type matching no branch still writes the vessel into ParametersData but
        /// navigates nowhere.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (details != null && details.Type != null)
            {
                UserMenuItem selectedItem = SetSelectedVessel();

                // Calculate the current month's start and end dates
                DateTime currentDate = DateTime.Now;
                // Month range shared by the work-basket and defect filters. On day 17 of a 30-day
                // month it runs from day 1 to day 30, both at midnight.
                DateTime fromDate = new DateTime(currentDate.Year, currentDate.Month, 1);
                DateTime toDate = fromDate.AddMonths(1).AddDays(-1);
                WorkBasketDetailRequest workBasketFilter = new WorkBasketDetailRequest
                {
                    ToDate = toDate,
                    FromDate = fromDate,
                    VesselId = VesselId
                };
                //Calculate for defect
                DefectWorkBasketResquest storedDefectListFilter = new DefectWorkBasketResquest
                {
                    FromDate = fromDate,
                    ToDate = toDate,
                    VesselId = VesselId
                };

                CertificatesStartParameter certificatesStartParameter = new CertificatesStartParameter();
                certificatesStartParameter.Filter.UserMenuItem = selectedItem;
                certificatesStartParameter.IsFromVesselDashboard = true;
                // The three certificate tiles share one dictionary built in OnInitialised, so this
                // write updates all three. It also replaces the values captured when the tiles
                // were built with the current ones.
                if (details.ParametersData != null)
                {
                    details.ParametersData["VesselId"] = VesselId;
                    details.ParametersData["VesselName"] = VesselName;
                }
                // A CertificateFilter is created only when the new start parameter has none. This
                // lets the certificate branches below set its fields directly, and it carries the
                // same vessel menu item.
                if (certificatesStartParameter.CertificateFilter == null)
                {
                    certificatesStartParameter.CertificateFilter = new CertificatePreviewFilter()
                    {
                        IsCertificatesChanged = false,
                        MenuItem = selectedItem,
                    };
                }

                // Start of the inspection range: three months before now, keeping the time of day.
                // The inspection branches end at currentDate, which is also now, whereas
                // NavigateToInspection uses midnight-based dates.
                DateTime OverdueFromDate = currentDate.AddMonths(-3);

                // The three work-order branches differ only in which Show flag they set: due,
                // current-month overdue or prior-months overdue. Each uses the same four job
                // statuses and the current-month dates already on workBasketFilter.
                if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterWODue))
                {
                    workBasketFilter.ShowDue = true;
                    workBasketFilter.Criticality = -1;
                    workBasketFilter.WorkOrderStatusIds = new List<string>()
                        {
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.HasProblem),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.PartiallyCompleted),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.OnHold),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.NewHasProblem),
                        };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(selectedItem, workBasketFilter, null, false, false);
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterWOOverdue))
                {
                    workBasketFilter.ShowCurrentMonthOverdue = true;
                    workBasketFilter.Criticality = -1;
                    workBasketFilter.WorkOrderStatusIds = new List<string>()
                        {
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.HasProblem),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.PartiallyCompleted),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.OnHold),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.NewHasProblem),
                        };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(selectedItem, workBasketFilter, null, false, false);
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterWOOverduePrior))
                {
                    workBasketFilter.ShowPreviousMonthsOverdue = true;
                    workBasketFilter.Criticality = -1;
                    workBasketFilter.WorkOrderStatusIds = new List<string>()
                        {
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.HasProblem),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.PartiallyCompleted),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.OnHold),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobStatus.NewHasProblem),
                        };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(selectedItem, workBasketFilter, null, false, false);
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterDefectOpen))
                {
                    // Open defects: both the due and overdue flags are cleared, so the list is
                    // narrowed only by status and the current-month dates.
                    storedDefectListFilter.IsDue = false;
                    storedDefectListFilter.IsOverdue = false;

                    var open = new List<string>
                    {
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.InProgress),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.NotWorking),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Reopened),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.AwaitingAction)

                    };
                    // Status gets a new list rather than being appended to, so the filter holds
                    // exactly these five statuses.
                    storedDefectListFilter.Status = new List<string>();
                    storedDefectListFilter.Status.AddRange(open);
                    VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(selectedItem, storedDefectListFilter, null, true, false, false);
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterDefectOverdue))
                {
                    // Overdue defects use the same five statuses as open ones; the only difference
                    // is IsOverdue set to true.
                    storedDefectListFilter.IsOverdue = true;
                    storedDefectListFilter.IsDue = false;

                    var overdue = new List<string>
                    {
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.InProgress),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.NotWorking),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Reopened),
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DefectWorkOrderStatus.AwaitingAction)

                    };
                    storedDefectListFilter.Status = new List<string>();
                    storedDefectListFilter.Status.AddRange(overdue);

                    VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(selectedItem, storedDefectListFilter, null, true, false, false);
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterCertificateMandatory))
                {
                    // Mandatory overdue certificates with impact None, active and not deleted. The
                    // Overdue range type is set on both the filter and the start parameter.
                    certificatesStartParameter.CertificateFilter.IsMandatory = true;
                    certificatesStartParameter.CertificateFilter.RangeType = CertificateRangeType.Overdue;
                    certificatesStartParameter.CertificateFilter.CertificateImpactId = EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateImpact.None;
                    certificatesStartParameter.CertificateFilter.IsCertificateActive = true;
                    certificatesStartParameter.CertificateFilter.IsDeleted = false;
                    certificatesStartParameter.CertificateFilter.CertificateType = EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateType.Certificate;
                    certificatesStartParameter.CertificateRangeTypes = CertificateRangeType.Overdue;
                    VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(certificatesStartParameter);
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterCertificateNonMandatory))
                {
                    // Identical to the mandatory branch except that IsMandatory is false.
                    certificatesStartParameter.CertificateFilter.IsMandatory = false;
                    certificatesStartParameter.CertificateFilter.RangeType = CertificateRangeType.Overdue;
                    certificatesStartParameter.CertificateFilter.CertificateImpactId = EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateImpact.None;
                    certificatesStartParameter.CertificateFilter.IsCertificateActive = true;
                    certificatesStartParameter.CertificateFilter.IsDeleted = false;
                    certificatesStartParameter.CertificateFilter.CertificateType = EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateType.Certificate;
                    certificatesStartParameter.CertificateRangeTypes = CertificateRangeType.Overdue;
                    VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(certificatesStartParameter);
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterCertificateStopSailing))
                {
                    // Stop-sailing certificates: IsMandatory is null so both mandatory and
                    // non-mandatory certificates qualify, and the impact is StopSailing.
                    // CertificateRangeTypes on the start parameter keeps its initial value; only
                    // the filter's RangeType is set to Overdue.
                    certificatesStartParameter.CertificateFilter.IsMandatory = null;
                    certificatesStartParameter.CertificateFilter.RangeType = CertificateRangeType.Overdue;
                    certificatesStartParameter.CertificateFilter.CertificateImpactId = EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateImpact.StopSailing;
                    certificatesStartParameter.CertificateFilter.IsCertificateActive = true;
                    certificatesStartParameter.CertificateFilter.CertificateType = EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateType.Certificate;
                    certificatesStartParameter.CertificateFilter.IsDeleted = false;

                    VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(certificatesStartParameter);
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterInspectionOutstanding))
                {
                    // Outstanding findings, including overdue ones, from three months ago to now.
                    // The view-model name string is passed as given, and IsFromVesselDashBoard
                    // marks the dashboard as the source.
                    VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(OverdueFromDate, currentDate, VesselId,null,
                        InspectionsFilter.OutStandingFindingsWithOverdue, selectedItem, "FindingsTabViewModel", "")
                    { IsFromVesselDashBoard = true
                    });
                }
                else if (details.Type.Equals(Enumerations.PlannedMaintenanceType.DaughterInspectionOverdue))
                {
                    // Same as the outstanding branch except for the OverdueWOOnly filter.
                    VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(OverdueFromDate, currentDate, VesselId, null,
                        InspectionsFilter.OverdueWOOnly, selectedItem, "FindingsTabViewModel", "")
                    {
                        IsFromVesselDashBoard = true
                    });
                }
            }
        }

        /// <summary>
        /// Rebuilds all ten tiles from the entity's current counts. Each tile stores ActionMethod
        /// as its command and its own Type, so a click routes back with the tile as argument and
        /// the Type selects the branch. The count setters never touch the tiles, so calling this
        /// public method again is how the tiles pick up changed counts; each replacement raises a
        /// change notification.
        /// </summary>
        public void OnInitialised()
        {
            // One dictionary shared by the three certificate tiles. It holds VesselId and
            // VesselName as they are at this moment, and ActionMethod overwrites them on click.
            // Dictionary.Add throws on a duplicate key, so each key must be added once.
            Dictionary<string, Object> certificateParameters = new Dictionary<string, Object>();
            certificateParameters.Add("VesselId", VesselId);
            certificateParameters.Add("VesselName", VesselName);
            certificateParameters.Add("IsVesselClickedKey", true);

            // ValueData is a snapshot: a WODueCount of 4 gives a tile holding 4 until
            // OnInitialised runs again.
            PMSDue = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(WODueCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterWODue
            };
            PMSOverdue = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(WOCurrentMonthOverdueCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterWOOverdue
            };

            PMSOverduePrior = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(WOPriorOverdueCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterWOOverduePrior
            };

            DefectOpen = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DefectOpenCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterDefectOpen
            };
            DefectOverdue = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DefectOverdueCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterDefectOverdue
            };
            InspectionOutstanding = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(InspectionFindingOutstandingCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterInspectionOutstanding
            };
            InspectionOverdue = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(InspectionFindingOverdueCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterInspectionOverdue
            };
            // Only the three certificate tiles are given ParametersData, and all three receive the
            // same dictionary instance.
            CertificateMandatory = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(CertificateMandatoryODCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterCertificateMandatory,
                ParametersData = certificateParameters
            };
            CertificateNonMandatory = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(CertificateNonMandatoryODCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterCertificateNonMandatory,
                ParametersData = certificateParameters
            };
            // Assigned last, so once this notification fires, all ten tiles have been rebuilt.
            CertificateStopSailing = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(CertificateStopSailingODCount),
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.DaughterCertificateStopSailing,
                ParametersData = certificateParameters
            };
        }

        /// <summary>
        /// Opens the vessel overview for this craft. A null, empty or whitespace VesselId, which
        /// includes the no-entity case, makes it do nothing.
        /// </summary>
        private void NavigateToDaughterVessel()
        {
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                VMService.ModuleNavigationService.Home.NavigateVesselOverview(VesselId);
            }
        }

        /// <summary>
        /// Optional hooks around each property write: a Changing hook can replace the incoming
        /// value by ref before it is compared, and a Changed hook runs only after a real change. A
        /// partial method with no implementing declaration is removed together with its calls, so
        /// unimplemented hooks cost nothing.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnWOCurrentMonthOverdueCountChanging(ref int value);
        partial void OnWOCurrentMonthOverdueCountChanged();
        partial void OnWOPriorOverdueCountChanging(ref int value);
        partial void OnWOPriorOverdueCountChanged();
        partial void OnWODueCountChanging(ref int value);
        partial void OnWODueCountChanged();
        partial void OnDefectOverdueCountChanging(ref int value);
        partial void OnDefectOverdueCountChanged();
        partial void OnDefectOpenCountChanging(ref int value);
        partial void OnDefectOpenCountChanged();
        partial void OnCertificateMandatoryODCountChanging(ref int value);
        partial void OnCertificateMandatoryODCountChanged();
        partial void OnCertificateNonMandatoryODCountChanging(ref int value);
        partial void OnCertificateNonMandatoryODCountChanged();
        partial void OnCertificateStopSailingODCountChanging(ref int value);
        partial void OnCertificateStopSailingODCountChanged();
        partial void OnInspectionFindingOutstandingCountChanging(ref int value);
        partial void OnInspectionFindingOutstandingCountChanged();
        partial void OnInspectionFindingOverdueCountChanging(ref int value);
        partial void OnInspectionFindingOverdueCountChanged();
        /// <summary>
        /// This hook takes int? so it can see or set null for the nullable total.
        /// </summary>
        partial void OnTotalOverDueCountChanging(ref int? value);
        partial void OnTotalOverDueCountChanged();

        /// <summary>
        /// Tile properties have no equality check. Every assignment, even of the same instance or
        /// null, raises a change notification.
        /// </summary>
        public LandingPageDetails PMSDue
        {
            get { return _pmsDue; }
            set
            {
                _pmsDue = value;
                RaisePropertyChanged(() => PMSDue);
            }
        }

        public LandingPageDetails PMSOverdue
        {
            get { return _pmsOverdue; }
            set
            {
                _pmsOverdue = value;
                RaisePropertyChanged(() => PMSOverdue);
            }
        }

        public LandingPageDetails PMSOverduePrior
        {
            get { return _pmsOverduePrior; }
            set
            {
                _pmsOverduePrior = value;
                RaisePropertyChanged(() => PMSOverduePrior);
            }
        }

        public LandingPageDetails DefectOpen
        {
            get { return _defectOpen; }
            set
            {
                _defectOpen = value;
                RaisePropertyChanged(() => DefectOpen);
            }
        }

        /// <summary>
        /// Bound to the overdue-defect tile, which ActionMethod answers with the IsOverdue defect
        /// filter.
        /// </summary>
        public LandingPageDetails DefectOverdue
        {
            get { return _defectOverdue; }
            set
            {
                _defectOverdue = value;
                RaisePropertyChanged(() => DefectOverdue);
            }
        }

        public LandingPageDetails InspectionOutstanding
        {
            get { return _inspectionOutstanding; }
            set
            {
                _inspectionOutstanding = value;
                RaisePropertyChanged(() => InspectionOutstanding);
            }
        }

        public LandingPageDetails InspectionOverdue
        {
            get { return _inspectionOverdue; }
            set
            {
                _inspectionOverdue = value;
                RaisePropertyChanged(() => InspectionOverdue);
            }
        }

        /// <summary>
        /// Its ParametersData dictionary is the same object as those of the non-mandatory and
        /// stop-sailing tiles.
        /// </summary>
        public LandingPageDetails CertificateMandatory
        {
            get { return _certificateMandatory; }
            set
            {
                _certificateMandatory = value;
                RaisePropertyChanged(() => CertificateMandatory);
            }
        }

        public LandingPageDetails CertificateNonMandatory
        {
            get { return _certificateNonMandatory; }
            set
            {
                _certificateNonMandatory = value;
                RaisePropertyChanged(() => CertificateNonMandatory);
            }
        }

        /// <summary>
        /// Bound to the stop-sailing tile, the only certificate tile whose filter leaves
        /// IsMandatory null.
        /// </summary>
        public LandingPageDetails CertificateStopSailing
        {
            get { return _certificateStopSailing; }
            set
            {
                _certificateStopSailing = value;
                RaisePropertyChanged(() => CertificateStopSailing);
            }
        }
    }
}
