/*
 * Wraps a HobReportsVesselDetailsResponse entity so a view can bind to one vessel's row of a HOB
 * report. Every property reads through to the entity and writes back only when an entity is
 * present. A write marks the wrapper dirty only when the value really changes, but it raises
 * change notification whenever an entity exists. A derived KPI flags when the onboard crew count
 * is above the budgeted count. A lazily created command fetches the vessel's management summary
 * from the data service, keeps the entries that start within the report's date range, and
 * publishes them as ManagmentDetail. Cleanup releases the command and that collection before
 * handing over to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper
{
    /// <summary>
    /// Binding wrapper around one HobReportsVesselDetailsResponse; the base class supplies Entity,
    /// the dirty tracking, busy counting, cancellation tokens and the navigation context used
    /// below.
    /// </summary>
    public class HobReportsVesselDetailsResponseViewModel : BaseEntityWrapper<HobReportsVesselDetailsResponse>
    {
        #region public Property  
        public string HrpId
        {
            get
            {
                // Returns null when no entity is attached, as happens after the parameterless
                // constructor; every other getter follows the same rule.
                return Entity?.HrpId;
            }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised;
                // every setter in this region behaves this way.
                if (Entity != null)
                {
                    // Object.Equals decides whether the value changed, so assigning an equal value
                    // raises notification but leaves the dirty state alone; null to null also
                    // counts as no change.
                    if (!Object.Equals(Entity.HrpId, value)) { Entity.HrpId = value; AddConditionalIsDirty(); }
                    // Raised even when the value is unchanged, so bound controls refresh on every
                    // assignment.
                    RaisePropertyChanged(() => HrpId);
                }
            }
        }
        public string ReportName
        {
            get
            {
                return Entity?.ReportName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportName, value)) { Entity.ReportName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ReportName);
                }
            }
        }
        public string HobReportStatus
        {
            get
            {
                return Entity?.HobReportStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HobReportStatus, value)) { Entity.HobReportStatus = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => HobReportStatus);
                }
            }
        }
        public string HobGroupId
        {
            get
            {
                return Entity?.HobGroupId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HobGroupId, value)) { Entity.HobGroupId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => HobGroupId);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public Int32? OnboardCrewCount
        {
            get
            {
                return Entity?.OnboardCrewCount;
            }
            set
            {
                if (Entity != null)
                {
                    // For Int32? the values are boxed before comparison, so 5 against 5 is equal
                    // and null against null is equal, while null against 0 counts as a change and
                    // marks the wrapper dirty.
                    if (!Object.Equals(Entity.OnboardCrewCount, value)) { Entity.OnboardCrewCount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OnboardCrewCount);
                }
            }
        }
        public Int32? ConfirmedCrewCount
        {
            get
            {
                return Entity?.ConfirmedCrewCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ConfirmedCrewCount, value)) { Entity.ConfirmedCrewCount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ConfirmedCrewCount);
                }
            }
        }
        public Int32? ExcludedCrewCount
        {
            get
            {
                return Entity?.ExcludedCrewCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExcludedCrewCount, value)) { Entity.ExcludedCrewCount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ExcludedCrewCount);
                }
            }
        }
        public string ResponsiblePerson
        {
            get
            {
                return Entity?.ResponsiblePerson;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsiblePerson, value)) { Entity.ResponsiblePerson = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ResponsiblePerson);
                }
            }
        }
        public DateTime? ConfirmedOn
        {
            get
            {
                return Entity?.ConfirmedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // A DateTime? counts as changed whenever Object.Equals reports the two values
                    // as unequal; assigning the same nullable value again leaves the dirty state
                    // alone.
                    if (!Object.Equals(Entity.ConfirmedOn, value)) { Entity.ConfirmedOn = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ConfirmedOn);
                }
            }
        }
        public string ConfirmedBy
        {
            get
            {
                return Entity?.ConfirmedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ConfirmedBy, value)) { Entity.ConfirmedBy = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ConfirmedBy);
                }
            }
        }
        public DateTime? HobReportStartDate
        {
            get
            {
                return Entity?.HobReportStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HobReportStartDate, value)) { Entity.HobReportStartDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => HobReportStartDate);
                }
            }
        }
        public DateTime? HobReportEndDate
        {
            get
            {
                return Entity?.HobReportEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HobReportEndDate, value)) { Entity.HobReportEndDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => HobReportEndDate);
                }
            }
        }
        public string VesselReportStatusId
        {
            get
            {
                return Entity?.VesselReportStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselReportStatusId, value)) { Entity.VesselReportStatusId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselReportStatusId);
                }
            }
        }
        public string VesselReportStatus
        {
            get
            {
                return Entity?.VesselReportStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselReportStatus, value)) { Entity.VesselReportStatus = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselReportStatus);
                }
            }
        }
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity?.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedOn, value)) { Entity.UpdatedOn = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        public DateTime? ReportGenerated
        {
            get
            {
                return Entity?.ReportGenerated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportGenerated, value)) { Entity.ReportGenerated = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ReportGenerated);
                }
            }
        }
        public string HvsId
        {
            get
            {
                return Entity?.HvsId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HvsId, value)) { Entity.HvsId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => HvsId);
                }
            }
        }
        public string VesselInvoiceTypeId
        {
            get
            {
                return Entity?.VesselInvoiceTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselInvoiceTypeId, value)) { Entity.VesselInvoiceTypeId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselInvoiceTypeId);
                }
            }
        }
        public string VesselInvoiceType
        {
            get
            {
                return Entity?.VesselInvoiceType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselInvoiceType, value)) { Entity.VesselInvoiceType = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselInvoiceType);
                }
            }
        }
        public Int32? VesselBudgetCount
        {
            get
            {
                return Entity?.VesselBudgetCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselBudgetCount, value)) { Entity.VesselBudgetCount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselBudgetCount);
                }
            }
        }
        public string VesselInvoiceStatus
        {
            get
            {
                return Entity?.VesselInvoiceStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselInvoiceStatus, value)) { Entity.VesselInvoiceStatus = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselInvoiceStatus);
                }
            }
        }
        public string VesselInvoiceStatusId
        {
            get
            {
                return Entity?.VesselInvoiceStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselInvoiceStatusId, value)) { Entity.VesselInvoiceStatusId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselInvoiceStatusId);
                }
            }
        }
        public string InvoicingCompanyId
        {
            get
            {
                return Entity?.InvoicingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicingCompanyId, value)) { Entity.InvoicingCompanyId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => InvoicingCompanyId);
                }
            }
        }
        public string InvoicingCompany
        {
            get
            {
                return Entity?.InvoicingCompany;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicingCompany, value)) { Entity.InvoicingCompany = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => InvoicingCompany);
                }
            }
        }
        public String WelnerenId
        {
            get
            {
                return Entity?.WelnerenId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WelnerenId, value)) { Entity.WelnerenId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => WelnerenId);
                }
            }
        }
        public bool IsInBetweenManagmentAvailable
        {
            get
            {
                // The ?? false gives bindings a plain false when no entity is attached, where the
                // other properties would yield null.
                return Entity?.IsInBetweenManagmentAvailable ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsInBetweenManagmentAvailable, value)) { Entity.IsInBetweenManagmentAvailable = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IsInBetweenManagmentAvailable);
                }
            }
        }

        /// <summary>
        /// Red means the onboard crew count exceeds the budgeted count, otherwise WHITE. The
        /// comparison uses lifted nullable semantics, so if either count is null the result is
        /// false and WHITE is returned. Examples: budget 20 and onboard 22 gives Red, 22 and 22
        /// gives WHITE, and budget null gives WHITE.
        /// </summary>
        public KPI OnBordTextColer
        {
            // Computed on each read from the current counts; no value is stored.
            get { return VesselBudgetCount < OnboardCrewCount ? KPI.Red : KPI.WHITE; }
        }

        #endregion Property

        #region ctor  

        /// <summary>
        /// Convenience overload that starts with isStartMarkingDirty set to true.
        /// </summary>
        public HobReportsVesselDetailsResponseViewModel(HobReportsVesselDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Wraps an existing entity; the third base argument is false here, while the overload that
        /// creates a new entity passes true.
        /// </summary>
        public HobReportsVesselDetailsResponseViewModel(HobReportsVesselDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Convenience overload for a new, empty entity that also starts with isStartMarkingDirty
        /// set to true.
        /// </summary>
        public HobReportsVesselDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Builds a fresh HobReportsVesselDetailsResponse, so Entity is non-null and the setters
        /// take effect immediately.
        /// </summary>
        public HobReportsVesselDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HobReportsVesselDetailsResponse(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// No entity is supplied here, so until the base class provides one, getters return null,
        /// false or WHITE and setters do nothing.
        /// </summary>
        public HobReportsVesselDetailsResponseViewModel()
        : base()
        { }

        #endregion ctor

        #region begionAdditionalCode
        /// <summary>
        /// Backing field for the command, created on first read and reset to null by Cleanup.
        /// </summary>
        RelayCommand _managmentSummaryDetailCommand;
        public RelayCommand ManagmentSummaryDetailCommand
        {
            // The same RelayCommand instance is returned on every read until Cleanup clears the
            // field; the next read after that builds a new one.
            get { return _managmentSummaryDetailCommand ?? (_managmentSummaryDetailCommand = new RelayCommand(GetManagmentSummaryDetail)); }
        }
        /// <summary>
        /// Backing field for the filtered management history; it is replaced with a new collection
        /// on each successful load rather than cleared.
        /// </summary>
        SpecialisedObservableCollection<VesselManagementTypeDetailViewModel> _managmentDetail;
        public SpecialisedObservableCollection<VesselManagementTypeDetailViewModel> ManagmentDetail
        {
            get { return _managmentDetail; }
            // Set raises change notification only when a different collection instance is
            // assigned.
            set { Set(() => ManagmentDetail, ref _managmentDetail, value); }
        }
        /// <summary>
        /// Command handler that loads the vessel's management history for the report period.
        /// Nothing happens when VesselId is null, empty or whitespace.
        /// </summary>
        async void GetManagmentSummaryDetail()
        {
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // Increments the busy counter; the finally block below always pairs it with
                // RemoveIsBusy, even when the call throws or is cancelled.
                AddIsBusy();
                List<DataServices.Shared.Contracts.Vessel.VesselManagementTypeDetail> managementHistory = null;
                try
                {
                    // The base class's current cancellation token is passed so the request can be
                    // cancelled.
                    managementHistory = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementSummary(VesselId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A null or empty result also leaves the previous ManagmentDetail untouched, so
                // stale entries from an earlier load remain visible.
                if (managementHistory != null && managementHistory.Any())
                {
                    // Keeps only entries whose ManagementStartDate lies inside the inclusive range
                    // from HobReportStartDate to HobReportEndDate. For a report covering days 1 to
                    // 30, an entry starting on day 30 is kept and one starting on day 31 is
                    // removed. If either report date is null, the lifted comparisons are false and
                    // every entry is dropped.
                    managementHistory.RemoveAll(x => !(x.ManagementStartDate >= HobReportStartDate && x.ManagementStartDate <= HobReportEndDate));
                    // A new collection is assigned even when the filter removed everything, so a
                    // non-empty fetch with no entries in range leaves ManagmentDetail empty rather
                    // than unchanged.
                    ManagmentDetail = new SpecialisedObservableCollection<VesselManagementTypeDetailViewModel>();
                    // Each remaining entry is wrapped in its own view model that shares this
                    // wrapper's NavigationContext.
                    ManagmentDetail.AddRange(managementHistory.Select(x => new VesselManagementTypeDetailViewModel(x, NavigationContext)).ToList());
                }
            }
        }

        #region dispose
        /// <summary>
        /// Tears down the objects this class created before calling base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the cached command means a later read of ManagmentSummaryDetailCommand
            // builds a fresh one.
            _managmentSummaryDetailCommand = null;
            if (ManagmentDetail != null)
            {
                // The collection cleans itself up first and is then detached through the property
                // setter, which raises change notification.
                ManagmentDetail.Cleanup();
                ManagmentDetail = null;
            }
            // Called last, after the objects this class created have been released.
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
