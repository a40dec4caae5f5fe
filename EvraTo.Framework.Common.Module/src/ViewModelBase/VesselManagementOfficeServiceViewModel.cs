/*
 * Wraps one VesselManagementOfficeService entity for editing. Entity-backed properties write
 * straight through to the entity, mark the model dirty only on a real change, and raise
 * PropertyChanged. Validation rules check the company and the valid-from and valid-to dates. The
 * dates are checked against each other, against a window built from the management, procurement
 * and estimated dates the owner supplies, and against the history list for overlaps. The owner
 * hooks in through public delegate fields: a duplicate check, a callback after a company change,
 * and a valid-to change notice. Every constructor runs OnInitialised after the base constructor,
 * which builds the company lookup and then registers the rules; Cleanup releases the delegates,
 * the lookup and the history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementOfficeServiceViewModel : BaseEntityWrapper<VesselManagementOfficeService>
    {
        /// <summary>
        /// Invoked by OnValidToDateChanged only when the ValidToDate setter stores a value that
        /// differs from the entity's current one; setting the same value again does not raise it.
        /// </summary>
        public Action OnValidToDateChange;
        /// <summary>
        /// Supplied by the owner; Cleanup sets it to null so the owner's handler is released with
        /// this view model.
        /// </summary>
        public Action RaiseSelectionChange;

        #region Props

        /// <summary>
        /// Periods that ValidateServiceDates compares a service against; when it is null or empty,
        /// the overlap check always passes.
        /// </summary>
        private List<VesselManagementOfficeHistoryResponse> _historyList;

        private bool _isSelected;

        /// <summary>
        /// Duplicate check supplied by the owner. CompanyLookupSelectionChanged calls it with this
        /// view model after assigning the new company; a true result means the service and company
        /// combination already exists, and the selection is then reverted.
        /// </summary>
        public Func<VesselManagementOfficeServiceViewModel, bool> OnChangeCheckServiceValue;
        /// <summary>
        /// Called with this view model after each lookup selection change that is not rejected as a
        /// duplicate, including a change that clears the company.
        /// </summary>
        public Action<VesselManagementOfficeServiceViewModel> OnTechOfficeRemove;

        #region #CompanyLookup[CompanyLookupControlViewModel]

        /// <summary>
        /// Created in OnInitialised with CompanyLookupSelectionChanged as its callback; Cleanup
        /// cleans it up and drops it.
        /// </summary>
        private CompanyLookupControlViewModel _companyLookup;

        #endregion #LocationLookup[CompanyLookupControlViewModel]

        /// <summary>
        /// The same pattern holds for every entity-backed property below. With no Entity the setter
        /// does nothing. Dirty marking happens only when the value actually differs, but
        /// PropertyChanged is raised on every set, so bindings and validation still refresh when
        /// the same value is written.
        /// </summary>
        public int? Sequence
        {
            get {  return Entity?.Sequence; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(this.Entity.Sequence, value))
                    {
                        Entity.Sequence = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Sequence);
                }
            }
        }
        public DateTime? ValidFromDate
        {
            get { return Entity?.ValidFromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(this.Entity.ValidFromDate, value))
                    {
                        Entity.ValidFromDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValidFromDate);
                }
            }
        }
        /// <summary>
        /// Unlike the other setters, a real change here also notifies the OnValidToDateChange owner
        /// through OnValidToDateChanged, before PropertyChanged is raised.
        /// </summary>
        public DateTime? ValidToDate
        {
            get { return Entity?.ValidToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(this.Entity.ValidToDate, value))
                    {
                        Entity.ValidToDate = value;
                        base.AddConditionalIsDirty();
                        OnValidToDateChanged();
                    }
                    RaisePropertyChanged(() => ValidToDate);
                }
            }
        }

        /// <summary>
        /// Backs IsValidateValidTodate; while it is true, ValidateValidToDate rejects an empty
        /// valid-to date.
        /// </summary>
        private bool _isValidateValidToDate;

        /// <summary>
        /// Bounds set by the owner rather than stored on the entity, so changing them marks nothing
        /// dirty. GetMinDateToValidate and GetMaxDateToValidate choose among them by the name lists
        /// on the entity.
        /// </summary>
        private DateTime? _managementStartDate;
        private DateTime? _managementEndDate;
        private DateTime? _procurementStartDate;
        private DateTime? _procurementEndDate;
        private DateTime? _estimatedManagementStartDate;
        private DateTime? _estimatedManagementEndDate;
        #endregion Props

        #region Events

        /// <summary>
        /// Drops each delegate so this view model no longer keeps the owner's handlers. It then
        /// cleans up the company lookup, empties and drops the history list, and calls the base
        /// cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseSelectionChange != null)
            {
                RaiseSelectionChange = null;
            }
            if (OnChangeCheckServiceValue != null)
            {
                OnChangeCheckServiceValue = null;
            }
            if (OnTechOfficeRemove != null)
            {
                OnTechOfficeRemove = null;
            }
            if (OnValidToDateChange != null)
            {
                OnValidToDateChange = null;
            }
            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }
            if (_historyList != null)
            {
                _historyList.Clear();
                _historyList = null;
            }
            base.Cleanup();
        }

        #endregion

        #region Methods

        #region Event[Initialisation]

        /// <summary>
        /// The lookup offers only Customer and VesselUser companies and starts from the current
        /// ServiceCompany, so an existing entity shows its company. The rules are registered after
        /// the lookup exists.
        /// </summary>
        private void OnInitialised()
        {
            CompanyLookupParameters parameters = new CompanyLookupParameters()
            {
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Customer, CompanyTypeEnum.VesselUser },
                SelectedItem = this.ServiceCompany,
                IsFullTextSearch = true
            };
            this.CompanyLookup = new CompanyLookupControlViewModel(this.NavigationContext, parameters, this.CompanyLookupSelectionChanged, false);

            CreateValidationRules();
        }
        #endregion Event[Initialisation]

        /// <summary>
        /// Does nothing when no owner has subscribed.
        /// </summary>
        private void OnValidToDateChanged()
        {
            if (OnValidToDateChange != null)
            {
                OnValidToDateChange.Invoke();
            }
        }

        /// <summary>
        /// Each rule returns an error message, or an empty string when the value is valid. The
        /// company rule fails only when no company is assigned.
        /// </summary>
        private void CreateValidationRules()
        {
            base.AddPropertyValidation(() => ServiceCompany, () => ServiceCompany == null ? "Company cannot be blank." : string.Empty);
            base.AddPropertyValidation(() => ValidFromDate, () => ValidateValidFromDate());
            base.AddPropertyValidation(() => ValidToDate, () => ValidateValidToDate());
        }

        /// <summary>
        /// Returns the first failure, checked in this order: blank date, a date not before valid-to
        /// (compared by calendar day, so the same day on both fails), a date outside the min/max
        /// window, and an overlap with history.
        /// </summary>
        private string ValidateValidFromDate()
        {
            if (ValidFromDate == null)
            {
                return "Valid from date cannot be blank.";
            }
            else if (ValidToDate != null && ValidFromDate.Value.Date >= ValidToDate.Value.Date)
            {
                return "Valid from date cannot be greater than or equal to valid to date.";
            }

            // When both bounds are known, one "between" message covers either side. When only one
            // is known, the matching one-sided message applies. For example, with both bounds set,
            // a from date one day before the min gives the "between" message showing both bounds
            // as dd MMM yyyy.
            var minDate = GetMinDateToValidate();
            var maxDate = GetMaxDateToValidate();
            if (minDate != null && maxDate != null && (ValidFromDate.Value.Date < minDate.Value.Date || ValidFromDate > maxDate.Value.Date))
            {
                return string.Format("Valid from date should be between {0:dd MMM yyyy} and {1:dd MMM yyyy}.", minDate.Value.Date, maxDate.Value.Date);
            }
            else
            {
                if (minDate != null && ValidFromDate.Value.Date < minDate.Value.Date)
                {
                    return string.Format("Valid from date cannot be less than {0:dd MMM yyyy}.", minDate.Value);
                }
                else if (maxDate != null && ValidFromDate > maxDate.Value.Date)
                {
                    return string.Format("Valid from date cannot be greater than {0:dd MMM yyyy}.", maxDate.Value);
                }
            }

            // An empty valid-to is passed as DateTime.MaxValue, so an open-ended service is
            // checked as running forever.
            return ValidFromDate == null ? string.Empty : ValidateServiceDates(ValidFromDate.Value, ValidToDate ?? DateTime.MaxValue);
        }

        /// <summary>
        /// Public so the owner can reuse the overlap test. Inside, the parameters shadow the
        /// ValidFromDate and ValidToDate properties. It returns on the first overlapping history
        /// entry. Entries without PreviousValidFrom are skipped, and a missing PreviousValidTo is
        /// treated as open-ended.
        /// </summary>
        public String ValidateServiceDates(DateTime ValidFromDate, DateTime ValidToDate)
        {
            if (_historyList == null || !_historyList.Any())
            {
                return string.Empty;
            }
            foreach (var livehistory in _historyList)
            {
                if (livehistory.PreviousValidFrom == null)
                {
                    continue;
                }
                
                DateTime existstartDate = livehistory.PreviousValidFrom.Value;
                DateTime existEndchDate = livehistory.PreviousValidTo ?? DateTime.MaxValue;
                
                // The comparison uses full DateTime values and includes both ends. A service
                // ending on the same instant that a history period starts therefore overlaps,
                // while one ending a day earlier does not.
                if (IsOverlapping(ValidFromDate, ValidToDate, existstartDate, existEndchDate))
                {
                    return "Overlaps with historic service.";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Two periods overlap when each starts no later than the other ends; the end days count as part of
        /// their periods.
        /// </summary>
        private static bool IsOverlapping(DateTime startDate, DateTime endDate, DateTime otherStartDate, DateTime otherEndDate)
        {
            return startDate <= otherEndDate && otherStartDate <= endDate;
        }

        /// <summary>
        /// Mirrors ValidateValidFromDate for the end of the period. An empty valid-to is accepted
        /// unless IsValidateValidTodate is set.
        /// </summary>
        private string ValidateValidToDate()
        {
            if (IsValidateValidTodate && ValidToDate == null)
            {
                return "Valid To date cannot be blank.";
            }
            if (ValidToDate != null && ValidFromDate != null && ValidToDate.Value.Date <= ValidFromDate.Value.Date)
            {
                return "Valid to date cannot be less than or equal to valid from date.";
            }

            var minDate = GetMinDateToValidate();
            var maxDate = GetMaxDateToValidate();
            // With ValidToDate null, the lifted < and > comparisons are false, so an empty
            // valid-to always passes the window checks.
            if (minDate != null && maxDate != null && (ValidToDate < minDate.Value.Date || ValidToDate > maxDate.Value.Date))
            {
                return string.Format("Valid to date should be between {0:dd MMM yyyy} and {1:dd MMM yyyy}.", minDate.Value.Date, maxDate.Value.Date);
            }
            else
            {
                if (minDate != null && ValidToDate < minDate.Value.Date)
                {
                    return string.Format("Valid to date cannot be less than {0:dd MMM yyyy}.", minDate.Value);
                }
                else if (maxDate != null && ValidToDate > maxDate.Value.Date)
                {
                    return string.Format("Valid to date cannot be greater than {0:dd MMM yyyy}.", maxDate.Value);
                }
            }

            // This runs the same overlap check as the from-date rule, so an overlap shows an error
            // on both date fields.
            return ValidFromDate == null ? string.Empty : ValidateServiceDates(ValidFromDate.Value, ValidToDate ?? DateTime.MaxValue);

        }

        /// <summary>
        /// The names in the entity's MinDateValidateFrom choose which start dates bound the window.
        /// Three names, two names, or one name each select the matching branch, and several names
        /// are combined through SharedFunctions.MinDate. For example, "ProcurementStartDate" plus
        /// "ManagementStartDate" gives MinDate(ManagementStartDate, ProcurementStartDate). It
        /// returns null when there is no entity, when the list is null or empty, or when the list
        /// holds none of the three names.
        /// </summary>
        private DateTime? GetMinDateToValidate()
        {
            DateTime? minDate = null;
            if (Entity != null && Entity.MinDateValidateFrom != null && Entity.MinDateValidateFrom.Any())
            {
                if (Entity.MinDateValidateFrom.Contains("ProcurementStartDate") && Entity.MinDateValidateFrom.Contains("ManagementStartDate") && Entity.MinDateValidateFrom.Contains("EstManagementStartDate"))
                {
                    minDate = SharedFunctions.MinDate(EstimatedManagementStartDate, ManagementStartDate, ProcurementStartDate);
                }
                else if (Entity.MinDateValidateFrom.Contains("ProcurementStartDate") && Entity.MinDateValidateFrom.Contains("ManagementStartDate"))
                {
                    minDate = SharedFunctions.MinDate(ManagementStartDate, ProcurementStartDate);
                }
                else if (Entity.MinDateValidateFrom.Contains("ProcurementStartDate") && Entity.MinDateValidateFrom.Contains("EstManagementStartDate"))
                {
                    minDate = SharedFunctions.MinDate(EstimatedManagementStartDate, ProcurementStartDate);
                }
                else if (Entity.MinDateValidateFrom.Contains("EstManagementStartDate") && Entity.MinDateValidateFrom.Contains("ManagementStartDate"))
                {
                    minDate = SharedFunctions.MinDate(EstimatedManagementStartDate, ManagementStartDate);
                }
                else if (Entity.MinDateValidateFrom.Contains("ProcurementStartDate"))
                {
                    minDate = ProcurementStartDate;
                }
                else if (Entity.MinDateValidateFrom.Contains("ManagementStartDate"))
                {
                    minDate = ManagementStartDate;
                }
                else if (Entity.MinDateValidateFrom.Contains("EstManagementStartDate"))
                {
                    minDate = EstimatedManagementStartDate;
                }
            }
            return minDate;
        }
        /// <summary>
        /// Same selection as GetMinDateToValidate, applied to the end dates named in
        /// MaxDateValidateTo and combined through SharedFunctions.MaxDate. Other names in the list
        /// are ignored.
        /// </summary>
        private DateTime? GetMaxDateToValidate()
        {
            DateTime? maxDate = null;            
            if (Entity != null && Entity.MaxDateValidateTo != null && Entity.MaxDateValidateTo.Any())
            {
                if (Entity.MaxDateValidateTo.Contains("ProcurementEndDate") && Entity.MaxDateValidateTo.Contains("ManagementEndDate") && Entity.MaxDateValidateTo.Contains("EstManagementEndDate"))
                {
                    maxDate = SharedFunctions.MaxDate(EstimatedManagementEndDate, ManagementEndDate, ProcurementEndDate);
                }
                else if (Entity.MaxDateValidateTo.Contains("ProcurementEndDate") && Entity.MaxDateValidateTo.Contains("ManagementEndDate"))
                {
                    maxDate = SharedFunctions.MaxDate(ManagementEndDate, ProcurementEndDate);
                }
                else if (Entity.MaxDateValidateTo.Contains("ProcurementEndDate") && Entity.MaxDateValidateTo.Contains("EstManagementEndDate"))
                {
                    maxDate = SharedFunctions.MaxDate(EstimatedManagementEndDate, ProcurementEndDate);
                }
                else if (Entity.MaxDateValidateTo.Contains("EstManagementEndDate") && Entity.MaxDateValidateTo.Contains("ManagementEndDate"))
                {
                    maxDate = SharedFunctions.MaxDate(EstimatedManagementEndDate, ManagementEndDate);
                }
                else if (Entity.MaxDateValidateTo.Contains("ProcurementEndDate"))
                {
                    maxDate = ProcurementEndDate;
                }
                else if (Entity.MaxDateValidateTo.Contains("ManagementEndDate"))
                {
                    maxDate = ManagementEndDate;
                }
                else if (Entity.MaxDateValidateTo.Contains("EstManagementEndDate"))
                {
                    maxDate = EstimatedManagementEndDate;
                }
            }
            return maxDate;
        }

        /// <summary>
        /// The company is assigned before the duplicate check because the OnChangeCheckServiceValue
        /// callback reads it from this view model. On a duplicate, the user is alerted, the lookup
        /// selection and the company are cleared, and the early return skips OnTechOfficeRemove and
        /// RaiseCommandChanges.
        /// </summary>
        private void CompanyLookupSelectionChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                this.ServiceCompany = selectedItem.Entity;

                if (OnChangeCheckServiceValue != null)
                {
                    bool result = OnChangeCheckServiceValue.Invoke(this);

                    if (result == true)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Error, "Service and company combination is already exists.");
                        CompanyLookup.SelectedItem = null;
                        this.ServiceCompany = null;
                        return;
                    }
                }
            }
            else
            {
                // A cleared lookup or an item without an entity leaves the service with no
                // company, which the company rule then reports as blank.
                this.ServiceCompany = null;
            }
            if (this.OnTechOfficeRemove != null)
            {
                OnTechOfficeRemove(this);
            }
            RaiseCommandChanges();
        }

        #endregion Methods

        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                _companyLookup = value;
                RaisePropertyChanged(() => CompanyLookup);
            }
        }

        public DateTime? ManagementStartDate
        {
            get { return _managementStartDate; }
            set
            {
                _managementStartDate = value;
                RaisePropertyChanged(() => ManagementStartDate);
            }
        }

        public DateTime? ManagementEndDate
        {
            get { return _managementEndDate; }
            set
            {
                _managementEndDate = value;
                RaisePropertyChanged(() => ManagementEndDate);
            }
        }

        public DateTime? ProcurementStartDate
        {
            get { return _procurementStartDate; }
            set
            {
                _procurementStartDate = value;
                RaisePropertyChanged(() => ProcurementStartDate);
            }
        }

        public DateTime? ProcurementEndDate
        {
            get { return _procurementEndDate; }
            set
            {
                _procurementEndDate = value;
                RaisePropertyChanged(() => ProcurementEndDate);
            }
        }

        public DateTime? EstimatedManagementStartDate
        {
            get { return _estimatedManagementStartDate; }
            set
            {
                _estimatedManagementStartDate = value;
                RaisePropertyChanged(() => EstimatedManagementStartDate);
            }
        }

        public DateTime? EstimatedManagementEndDate
        {
            get { return _estimatedManagementEndDate; }
            set
            {
                _estimatedManagementEndDate = value;
                RaisePropertyChanged(() => EstimatedManagementEndDate);
            }
        }

        /// <summary>
        /// MvvmLight's Set raises PropertyChanged only when the value differs. The same holds for
        /// IsServiceDateReadOnly, IsMappedServiceEdit and HistoryList.
        /// </summary>
        public bool IsValidateValidTodate
        {
            get { return _isValidateValidToDate; }
            set { Set(() => IsValidateValidTodate, ref _isValidateValidToDate, value); }
        }

        /// <summary>
        /// The change test uses object.Equals, so whether a new CompanySearchResponse counts as a
        /// change depends on how that type defines equality.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse ServiceCompany
        {
            get { return Entity != null ? Entity.ServiceCompany : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceCompany, value))
                    {
                        Entity.ServiceCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceCompany);
                }
            }
        }

        private bool _isServiceDateReadOnly;
        private bool _isMappedServiceEdit;

        /// <summary>
        /// Same write-through pattern as Sequence: with no Entity the setter does nothing, dirty
        /// marking needs a real change, and PropertyChanged is raised on every set.
        /// </summary>
        public string OfficeTypeId
        {
            get { return Entity != null ? Entity.OfficeTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeTypeId, value))
                    {
                        Entity.OfficeTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficeTypeId);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public string OfficeServiceId
        {
            get { return Entity != null ? Entity.OfficeServiceId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeServiceId, value))
                    {
                        Entity.OfficeServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficeServiceId);
                }
            }
        }

        public string OfficeType
        {
            get { return Entity != null ? Entity.OfficeType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeType, value))
                    {
                        Entity.OfficeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficeType);
                }
            }
        }

        public bool IsPrimary
        {
            get { return Entity != null ? Entity.IsPrimary : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPrimary, value))
                    {
                        Entity.IsPrimary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPrimary);
                }
            }
        }

        public string VesselManagementId
        {
            get { return Entity != null ? Entity.VesselManagementId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselManagementId);
                }
            }
        }

        /// <summary>
        /// View-state flags that are not stored on the entity, so setting them never marks the
        /// model dirty.
        /// </summary>
        public bool IsServiceDateReadOnly
        {
            get { return _isServiceDateReadOnly; }
            set { Set(() => IsServiceDateReadOnly, ref _isServiceDateReadOnly, value); }
        }

        public bool IsMappedServiceEdit
        {
            get { return _isMappedServiceEdit; }
            set { Set(() => IsMappedServiceEdit, ref _isMappedServiceEdit, value); }
        }

        /// <summary>
        /// Replacing the list changes what ValidateServiceDates compares against from the next
        /// validation onward; Cleanup clears the list it holds.
        /// </summary>
        public List<EvraTo.Framework.Common.Model.Marine.VesselManagementOfficeHistoryResponse> HistoryList
        {
            get { return _historyList; }
            set { Set(() => HistoryList, ref _historyList, value); }
        }


        /// <summary>
        /// Wraps an existing entity and starts dirty marking by default; the three-argument
        /// overload lets the caller choose.
        /// </summary>
        public VesselManagementOfficeServiceViewModel(VesselManagementOfficeService entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the constructors that create a new entity
        /// pass true.
        /// </summary>
        public VesselManagementOfficeServiceViewModel(VesselManagementOfficeService entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so the lookup can preselect
            // ServiceCompany.
            OnInitialised();
        }

        public VesselManagementOfficeServiceViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates and wraps a fresh VesselManagementOfficeService, so the entity-backed properties
        /// work from the start.
        /// </summary>
        public VesselManagementOfficeServiceViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementOfficeService(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
