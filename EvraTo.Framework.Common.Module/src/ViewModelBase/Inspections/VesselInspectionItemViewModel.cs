using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Inspections;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.HotelDefectManager;
using static EvraTo.Framework.Common.Controls.VrfImageEditor;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Inspections
{
    /// <summary>
    /// View model for the Inspection item.
    /// </summary>
    public partial class VesselInspectionItemViewModel : VesselInspectionMenuItemViewModel
    {
        #region Public Actions
        /// <summary>
        /// Gets or sets the action to perform when the selected craft is changed.
        /// </summary>
        public Action<CraftHeaderDetailsResponseViewModel> OnSelectedCraftChanged;
        #endregion

        #region Private members

        /// <summary>
        /// Field receiving the defect linked status.
        /// </summary>
        private bool _isDefectLinked;

        /// <summary>
        /// Field holding the action code.
        /// </summary>
        private string _actionCode;

        /// <summary>
        /// Field holding the inspections filter
        /// </summary>
        private InspectionsFilter _filter;

        /// <summary>
        /// Field to hold the type of inspection.
        /// </summary>
        private InspectionTypes _inspectionType;

        /// <summary>
        /// Field to hold the report view model linked to the current item.
        /// </summary>
        private MenuItem _reports;

        /// <summary>
        /// Filed to hold the PriorityFilter.
        /// </summary>
        private string _priorityFilter;

        /// <summary>
        /// Field holding the header statistic request.
        /// </summary>
        private InspectionManagerDashboardRequest _headerStatisticRequest;

        /// <summary>
        /// Gets or sets the inspection IsClose 
        /// </summary>
        private bool _isClosed;

        /// <summary>
        /// Field holding the list of required document types.
        /// </summary>
        private SpecialisedObservableCollection<string> _requiredDocumentTypeList;

        /// <summary>
        /// Field to hold the flag for finding tab in the inspection/audit details page.
        /// </summary>
        private bool? _isFindingTabSelected;

        /// <summary>
        /// Field holding the selected finding id.
        /// </summary>
        private string _selectedFindingId;

        private string _nextDueDateLabel;

        private bool _isHidden;

        private string _screeningStatusId;

        private string _screeningStatus;

        private string _screeningStatusDescription;

        private string _screeningCompany;

        private DateTime? _screeningDate;

        private bool _isVisibleScreeningStatus;

        private bool _showScreeningCompany;

        private bool _ShowOMSDetails;

        private bool _vesselMappingEnabled;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselInspectionItemViewModel"/> class
        /// without entity (the side list's item type).
        /// </summary>
        public VesselInspectionItemViewModel()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselInspectionItemViewModel"/> class.
        /// </summary>
        /// <param name="entity">The inspection item entity to link.</param>
        /// <param name="navigationContext">The navigation context.</param>
        public VesselInspectionItemViewModel(VesselInspectionMenuItem entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
            // Check whether in design mode.
            if (IsInDesignMode)
            {
                // Build Design time data.
                Entity.CompanyName = "Northwind Marine Services";
                Entity.InspectionId = "PHOA00002062";
                Entity.InspectionTypeName = "Vessel Inspection Report";
                Entity.InspectionDate = new DateTime(2014, 11, 7);
                Entity.Location = "Inchon, South Korea";
  
                InspectionType = InspectionTypes.VesselInspectionReport;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselInspectionItemViewModel"/> class.
        /// </summary>
        /// <param name="entity">The inspection item entity to link.</param>
        /// <param name="inspectionFilter">The current inspection filter.</param>
        /// <param name="navigationContext">The navigation context required to initialise.</param>
        public VesselInspectionItemViewModel(VesselInspectionMenuItem entity, InspectionsFilter? inspectionFilter, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
			if (entity.InspectionStatus != null && entity.InspectionStatus.Count > 0)
			{
				// With no filter or the All filter, the tile shows the highest-priority status;
				// otherwise it shows the status that matches the active filter.
				var priorityFilter = (inspectionFilter == null || inspectionFilter == InspectionsFilter.All) ? GetPriorityFilter(entity.InspectionStatus) : entity.InspectionStatus.Where(x => x == inspectionFilter).FirstOrDefault();
				// If the filter is not in the status list, FirstOrDefault returns the enum's
				// default value, so the name comes from that default member.
				var filterName = Enum.GetName(typeof(InspectionsFilter), priorityFilter);
				
				// Inserts a space at each lower-to-upper case boundary, so
				// "VesselInspectionReport" becomes "Vessel Inspection Report".
				PriorityFilter = Regex.Replace(filterName, "[a-z][A-Z]", m => m.Value[0] + " " + m.Value[1]);
			}
			// IsClosed is only ever set to true here; an entity with no close date leaves it at
			// its default.
			if (entity.DateClosed.HasValue)
                IsClosed = true;

            // Drives the linked-defect indicator; it is true only when at least one defect is
            // linked.
            IsDefectLinked = Entity != null && Entity.LinkedDefectCount > 0;

            if (!string.IsNullOrWhiteSpace(entity.RequiredDocumentTypes))
            {
                // The comma list is split without trimming, so any spaces around the commas stay
                // in the entries.
                RequiredDocumentTypeList = new SpecialisedObservableCollection<string>(NavigationContext, entity.RequiredDocumentTypes.Split(','));
            }

            // Screening fields are copied only when a status id is present, so partial screening
            // data without an id is not shown.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ScreeningStatusId))
            {
                ScreeningStatusId = Entity.ScreeningStatusId;
                ScreeningStatus = Entity.ScreeningStatus;
                ScreeningCompany = Entity.ScreeningCompanyName;
                ScreeningDate = Entity.ScreeningDate;
            }
            // This must run after the entity is set, because the label is read from the entity's
            // date-type detail.
            SetNextDueDateLabel();
            GetReports();
        }


        /// <summary>
        /// Creates the reports menu of this item, replacing the one it had; it is cleaned up with the item.
        /// </summary>
        private void GetReports()
        {
            _reports?.Cleanup();
            _reports = new MenuItem();
        }

        /// <summary>
        /// GetPriorityFilter
        /// </summary>
        /// <param name="filters">filters</param>
        /// <returns>InspectionsFilter</returns>
        private InspectionsFilter GetPriorityFilter(List<InspectionsFilter> filters)
        {
            // Priority order is Overdue, Closed, Due, Outstanding; a list with none of these falls
            // back to Due.
            if (filters.Contains(InspectionsFilter.Overdue))
                return InspectionsFilter.Overdue;
            else if (filters.Contains(InspectionsFilter.Closed))
                return InspectionsFilter.Closed;
            else if (filters.Contains(InspectionsFilter.Due))
                return InspectionsFilter.Due;
            else if (filters.Contains(InspectionsFilter.Outstanding))
                return InspectionsFilter.Outstanding;
            else
                return InspectionsFilter.Due;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Copies the server's post-save values back into the wrapped entity and raises a change
        /// notice for each, so the bindings refresh without rebuilding the item.
        /// </summary>
        public void SetEntityDetails(VesselInspectionMenuItem entityAfterSave)
        {
            Entity.Status = entityAfterSave.Status;
            RaisePropertyChanged(() => Status);
            Entity.Total = entityAfterSave.Total;
            RaisePropertyChanged(() => Total);
            Entity.Cleared = entityAfterSave.Cleared;
            RaisePropertyChanged(() => Cleared);
            Entity.Outstanding = entityAfterSave.Outstanding;
            RaisePropertyChanged(() => Outstanding);
            Entity.Overdue = entityAfterSave.Overdue;
            RaisePropertyChanged(() => Overdue);
            Entity.DateClosed = entityAfterSave.DateClosed;
            RaisePropertyChanged(() => DateClosed);
            Entity.NextDueDate = entityAfterSave.NextDueDate;
            RaisePropertyChanged(() => NextDueDate);
            Entity.InspectionDate = entityAfterSave.InspectionDate;
            RaisePropertyChanged(() => InspectionDate);
            Entity.IsRootAndDirectClauseMandatory = entityAfterSave.IsRootAndDirectClauseMandatory;
            RaisePropertyChanged(() => IsRootAndDirectClauseMandatory);
            Entity.IsInspectionOverdue = entityAfterSave.IsInspectionOverdue;
            RaisePropertyChanged(() => IsInspectionOverdue);
            Entity.CompanyId = entityAfterSave.CompanyId;
            RaisePropertyChanged(() => CompanyId);
            Entity.CompanyName = entityAfterSave.CompanyName;
            RaisePropertyChanged(() => CompanyName);
            // The entity field ScreeningCompanyName is exposed on this view model as
            // ScreeningCompany, so the notice uses that name.
            Entity.ScreeningCompanyName = entityAfterSave.ScreeningCompanyName;
            RaisePropertyChanged(() => ScreeningCompany);
            Entity.ScreeningStatus = entityAfterSave.ScreeningStatus;
            RaisePropertyChanged(() => ScreeningStatus);
            Entity.ScreeningStatusId = entityAfterSave.ScreeningStatusId;
            RaisePropertyChanged(() => ScreeningStatusId);
            Entity.ScreeningDate = entityAfterSave.ScreeningDate;
            RaisePropertyChanged(() => ScreeningDate);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Set NextDueDate Label based on 'InspectionRequiredDateTypeDetail' field
        /// </summary>
        private void SetNextDueDateLabel()
        {
            // The detail is JSON; a custom side-list label replaces the default "Next Due" only
            // when it is non-blank.
            if (!string.IsNullOrWhiteSpace(InspectionRequiredDateTypeDetail))
            {
                InspectionRequiredDateTypeAttributes ssmRequiedDatTypes = JsonConvert.DeserializeObject<InspectionRequiredDateTypeAttributes>(InspectionRequiredDateTypeDetail);
                // A JSON "null" deserialises to null, and in that case the label keeps its
                // previous value.
                if (ssmRequiedDatTypes != null)
                {
                    NextDueDateLabel = !string.IsNullOrWhiteSpace(ssmRequiedDatTypes.SideListDateLabel) ? ssmRequiedDatTypes.SideListDateLabel : "Next Due";
                }
            }
            else
            {
                NextDueDateLabel = "Next Due";
            }
        }

        #endregion

        #region ICleanup

        /// <summary>
        /// Overridden cleanup method.
        /// </summary>
        public override void Cleanup()
        {
            // Check for null.
            if (_reports != null)
            {
                // Cleans up the reports menu and drops the reference, so a second Cleanup call
                // does nothing.
                _reports.Cleanup();
                _reports = null;
            }

            // Call the base clean up.
            base.Cleanup();
        }
        #endregion


        public bool IsDefectLinked
        {
            get { return _isDefectLinked; }
            set
            {
                _isDefectLinked = value;
                RaisePropertyChanged(() => IsDefectLinked);
            }
        }

        /// <summary>
        /// Gets or sets whether vessel mapping is enabled for the row's inspection.
        /// </summary>
        public bool VesselMappingEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the findings tab opens when the item is shown; null leaves the tab
        /// as it is.
        /// </summary>
        public bool? IsFindingTabSelected { get; set; }

        /// <summary>
        /// Gets or sets the finding to select once the findings tab has loaded.
        /// </summary>
        public string SelectedFindingId { get; set; }

        /// <summary>
        /// Gets or sets whether the manage-actions dialog opens for the selected finding.
        /// </summary>
        public bool IsManageActionsSelected { get; set; }

        public InspectionTypes InspectionType
        {
            get { return _inspectionType; }
            set
            {
                _inspectionType = value;
                RaisePropertyChanged(() => InspectionType);
            }
        }

        public string PriorityFilter
        {
            get { return _priorityFilter; }
            set
            {
                _priorityFilter = value;
                RaisePropertyChanged(() => PriorityFilter);
            }
        }

        public bool IsClosed
        {
            get { return _isClosed; }
            set
            {
                _isClosed = value;
                RaisePropertyChanged(() => IsClosed);
            }
        }

        public SpecialisedObservableCollection<string> RequiredDocumentTypeList
        {
            get { return _requiredDocumentTypeList; }
            set
            {
                _requiredDocumentTypeList = value;
                RaisePropertyChanged(() => RequiredDocumentTypeList);
            }
        }

        public string NextDueDateLabel
        {
            get { return _nextDueDateLabel; }
            set
            {
                _nextDueDateLabel = value;
                RaisePropertyChanged(() => NextDueDateLabel);
            }
        }

        public string ScreeningStatusId
        {
            get { return _screeningStatusId; }
            set
            {
                _screeningStatusId = value;
                RaisePropertyChanged(() => ScreeningStatusId);
            }
        }

        public string ScreeningStatus
        {
            get { return _screeningStatus; }
            set
            {
                _screeningStatus = value;
                RaisePropertyChanged(() => ScreeningStatus);
            }
        }

        public string ScreeningCompany
        {
            get { return _screeningCompany; }
            set
            {
                _screeningCompany = value;
                RaisePropertyChanged(() => ScreeningCompany);
            }
        }

        public DateTime? ScreeningDate
        {
            get { return _screeningDate; }
            set
            {
                _screeningDate = value;
                RaisePropertyChanged(() => ScreeningDate);
            }
        }

        public bool IsHidden
        {
            get { return _isHidden; }
            set
            {
                _isHidden = value;
                RaisePropertyChanged(() => IsHidden);
            }
        }

        public string ScreeningStatusDescription
        {
            get { return _screeningStatusDescription; }
            set
            {
                _screeningStatusDescription = value;
                RaisePropertyChanged(() => ScreeningStatusDescription);
            }
        }

        public bool IsVisibleScreeningStatus
        {
            get { return _isVisibleScreeningStatus; }
            set
            {
                _isVisibleScreeningStatus = value;
                RaisePropertyChanged(() => IsVisibleScreeningStatus);
            }
        }

        public bool ShowScreeningCompany
        {
            get { return _showScreeningCompany; }
            set
            {
                _showScreeningCompany = value;
                RaisePropertyChanged(() => ShowScreeningCompany);
            }
        }

        public bool ShowOMSDetails
        {
            get { return _ShowOMSDetails; }
            set
            {
                _ShowOMSDetails = value;
                RaisePropertyChanged(() => ShowOMSDetails);
            }
        }

    }
}
