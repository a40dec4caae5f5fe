/*
 * Builds and initialises the service-record view model and reacts to edits of dates and status.
 * The two entity constructors call OnInitialised. It reads the payroll-edit permission, makes sure
 * the note and extension lists exist, loads Notes from the matching service note, registers
 * validation rules and finally snapshots status, sub-status and dates. The date setters go through
 * Changing hooks, which normalise the value, and Changed hooks. The Changed hooks enforce paid-up
 * payroll limits, store the date part, recompute sea days and copy dates into the wages fields for
 * onboard services. Status changes recompute IsOnboard.
 */
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Resource.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EnumMetadataCache = EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceDetailsEntityViewModel
    {
        #region Declaration
        /// <summary>
        /// Snapshot fields set at the end of OnInitialised. RollBackDetails, the payroll
        /// confirmation, the date hooks and the validation rules all compare current values against
        /// them.
        /// </summary>
        private string _previousStsId;
        private string _previousStxId;
        public DateTime? _setStartDateOnLoad;
        public DateTime? _setEndDateOnLoad;
        /// <summary>
        /// Read once from module security in OnInitialised. It selects the backdate-pay save path
        /// and lifts the paid-up date restrictions in the date hooks.
        /// </summary>
        private bool _canEditPayrollLinkServiceRecord;
        private string _notes;
        private bool _isEventExist;
        private bool _isOnboard;
        private bool _isActiveManagementType;
        /// <summary>
        /// Holds StsId when the record has service events and null otherwise; it is set once at
        /// initialisation.
        /// </summary>
        public string OldStatusId;
        private bool _isSaveAddAnother;
        private string _selectedVmoId;
        private string _jobCode;
        private string _sgtIdSignOn;
        private string _rankDtuty;
        private VesselCostCentreDetailsViewModel _selectedVesselCostCentre;
        /// <summary>
        /// Holds today's date until GetServiceExtensionDays runs. The start date rule uses it as
        /// the upper limit for active services that are not onboard.
        /// </summary>
        private DateTime _serviceExtensionDate = DateTime.Now.Date;
        /// <summary>
        /// Captured once when the instance is created and used as today's date by the date rules
        /// and the extension calculation.
        /// </summary>
        private DateTime _currentDate = DateTime.Now.Date;
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity. The base receives false here, where the other constructor
        /// passes true for a new entity.
        /// </summary>
        public CrewServiceDetailsEntityViewModel(CrewServiceDetailsEntity entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from an empty CrewServiceDetailsEntity.
        /// </summary>
        public CrewServiceDetailsEntityViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewServiceDetailsEntity(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation: no permission read, no validation rules and no snapshots.
        /// </summary>
        public CrewServiceDetailsEntityViewModel()
        {
        }
        #endregion
        #region Private Method

        /// <summary>
        /// The rollback snapshots are taken last, after Notes has been loaded, so they hold the
        /// values the record was opened with.
        /// </summary>
        private void OnInitialised()
        {
            // The permission flag comes from a fixed security key in the "Crew" module.
            _canEditPayrollLinkServiceRecord = VMService.ModuleService.GetSecurityKey("Crew", "5891A319-3B07-4DB9-89D6-963AE2DF1B0B").Permission;
            // Empty lists replace null so later code can enumerate and add to them without null
            // checks.
            if (this.Entity.CrewServiceNotes == null)
            {
                this.Entity.CrewServiceNotes = new List<CrewServiceNoteDetailsEntity>();
            }
            if (this.Entity.CrewServiceDetailExtensions == null)
            {
                this.Entity.CrewServiceDetailExtensions = new List<CrewServiceDetailExtensions>();
            }
            // For an InactiveforPayment service the pay-off reason note fills Notes; for every
            // other active status the broadcast note does. When the note exists, Notes and
            // InitialOnboardNotes both take its text. When it is missing, Notes falls back to
            // SetComment and InitialOnboardNotes stays null.
            if (this.Entity.SasId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(CrewServiceActiveStatus.InactiveforPayment))
            {
                if (this.Entity.CrewServiceNotes != null)
                {
                    CrewServiceNoteDetailsEntity serviceNotes = this.Entity.CrewServiceNotes.FirstOrDefault(x => x.SntType == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(ServiceNoteType.PayOffReason));
                    if (serviceNotes != null)
                    {
                        this.Notes = serviceNotes.SntText;
                        this.InitialOnboardNotes = serviceNotes.SntText;
                    }
                    else if (!string.IsNullOrEmpty(this.SetComment))
                    {
                        this.Notes = this.SetComment;
                    }
                }
            }
            else
            {
                if (this.Entity.CrewServiceNotes != null)
                {
                    CrewServiceNoteDetailsEntity serviceNotes = this.Entity.CrewServiceNotes.FirstOrDefault(x => x.SntType == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(ServiceNoteType.BroadCastNote));
                    if (serviceNotes != null)
                    {
                        this.Notes = serviceNotes.SntText;
                        this.InitialOnboardNotes = serviceNotes.SntText;
                    }
                    else if (!string.IsNullOrEmpty(this.SetComment))
                    {
                        // Notes receives SetComment while InitialOnboardNotes stays null, so
                        // UpdateServiceNotes later adds a broadcast note holding that text.
                        serviceNotes = new CrewServiceNoteDetailsEntity();
                        serviceNotes.SntCancelled = 0;
                        serviceNotes.SntType = EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(ServiceNoteType.BroadCastNote);
                        serviceNotes.SntText = this.SetComment;
                        this.Notes = this.SetComment;
                    }
                }
            }

            if (this.Entity.CrewServiceEvents != null && this.Entity.CrewServiceEvents.Any())
            {
                OldStatusId = StsId;
            }
            else
            {
                OldStatusId = null;
            }
            // Each rule reads the snapshot fields when it runs, not when it is registered, so
            // registering before the snapshots below still compares against them.
            CreateValidationRules();

            // Initialize rollback values
            _previousStsId = StsId;
            _previousStxId = StxId;
            _setStartDateOnLoad = SetStartDate;
            _setEndDateOnLoad = SetEndDate;
        }
        /// <summary>
        /// Raises a change for SetContractCompany, whose validation message depends on the contract
        /// type.
        /// </summary>
        private void OnSetContractTypeChanged()
        {
            this.RaisePropertyChanged(() => SetContractCompany);
        }

        /// <summary>
        /// Local or Utc values are cut to midnight and relabelled Unspecified, so a Local value at
        /// 14:30 becomes 00:00 of the same day. Unspecified values pass unchanged, time included.
        /// </summary>
        private void OnSetEndDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Kind != DateTimeKind.Unspecified)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Runs only when the stored end date actually changed. Without the payroll-edit
        /// permission, a paid permanent employee's end date is refused with an alert and reset to
        /// the load value. This happens when the new date falls on or before the paid-up date, or
        /// on any move once fully paid. Example: paid up to the 20th, end moved from the 25th to
        /// the 18th gives an alert and a revert.
        /// </summary>
        private void OnSetEndDateChanged()
        {
            // Payroll check
            bool showPayRunMsg = !string.IsNullOrWhiteSpace(PayId) && IsPermanentEmployee && SetEndDate != _setEndDateOnLoad;
            if (showPayRunMsg && !_canEditPayrollLinkServiceRecord && SetPaidUpToDate.HasValue && (SetEndDate <= SetPaidUpToDate.Value || SetPaidUpFully) && (SasId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(CrewServiceActiveStatus.NotInactiveforPayment) || SasId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(CrewServiceActiveStatus.Active))) 
            {
                string message = "This service record has already been processed and paid until {0}.\nYou cannot change \"{1}\" to be less than this date.";
                ShowValidationConfirmation(string.Format(message, SetPaidUpToDate.Value.Date.ToString(Constants.ApplicationDateFormat), "End Date"));
                // Resetting through the property re-enters this hook. There the value equals the
                // load value, so neither the alert nor the update block runs again.
                SetEndDate = _setEndDateOnLoad;
            }

            // Update the field if changed
            if (SetEndDate != _setEndDateOnLoad)
            {
                // Normalize dates to ignore time component
                if (this.Entity != null && SetEndDate.HasValue)
                {
                    // Writes the date part straight to the entity, bypassing the setter and its
                    // hooks.
                    this.Entity.SetEndDate = SetEndDate.Value.Date;
                    this.RaisePropertyChanged(() => SetEndDate);
                }
                UpdateDays();
                if (IsOnboard)
                { 
                    // Onboard services keep SetWagesEnd equal to the end date.
                    SetWagesEnd = SetEndDate;
                }
            }
        }
        /// <summary>
        /// Same normalisation as OnSetEndDateChanging, applied before the start date comparison.
        /// </summary>
        private void OnSetStartDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Kind != DateTimeKind.Unspecified)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Stricter than the end date check. When a paid-up date exists, any change of the start
        /// date is refused for Active or NotInactiveforPayment services unless the user holds the
        /// payroll-edit permission.
        /// </summary>
        private void OnSetStartDateChanged()
        {
            // Payroll check
            bool showPayRunMsg = !string.IsNullOrWhiteSpace(PayId) && IsPermanentEmployee && SetPaidUpToDate.HasValue && _setStartDateOnLoad != SetStartDate;
            if (showPayRunMsg && !_canEditPayrollLinkServiceRecord && (SasId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(CrewServiceActiveStatus.Active) || SasId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(CrewServiceActiveStatus.NotInactiveforPayment)))
            {
                string message = "The Service record has already been processed and paid until {0}.\nYou cannot change the \"{1}\" for this record.";
                string validationMessage = string.Format(message, SetPaidUpToDate.Value.Date.ToString(Constants.ApplicationDateFormat), "Start Date");
                ShowValidationConfirmation(validationMessage);
                // Reverting re-enters through the setter, which finds the load value and does
                // nothing further.
                SetStartDate = _setStartDateOnLoad;
            }

            // Update the field if changed
            if (_setStartDateOnLoad != SetStartDate)
            {
                // Normalize dates to ignore time component
                if (this.Entity != null && SetStartDate != null)
                {
                    this.Entity.SetStartDate = SetStartDate.Value.Date;
                    this.RaisePropertyChanged(() => SetStartDate);
                }
                UpdateDays();
                if (IsOnboard)
                {
                    // Onboard services keep SetWagesStart equal to the start date.
                    SetWagesStart = SetStartDate;
                }
            }
        }

        /// <summary>
        /// Null becomes empty, so StsId is never null after a write while an entity exists. The
        /// StsId rule still reports an empty value as blank.
        /// </summary>
        private void OnStsIdChanging(ref string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
        }

        /// <summary>
        /// IsOnboard is true only when StsId equals the cached key of CrewStatus.Onboard. Several
        /// rules, the wages copying and SetCrewServiceVesselDetails depend on it.
        /// </summary>
        private void OnStsIdChanged()
        {
            IsOnboard = (!string.IsNullOrWhiteSpace(StsId) && StsId.Equals(EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(CrewStatus.Onboard)));
        }

        #endregion

        /// <summary>
        /// Kept on the view model only; UpdateServiceNotes copies it into the entity's broadcast
        /// note.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                RaisePropertyChanged(() => Notes);
            }
        }

        public bool IsEventExist
        {
            get { return _isEventExist; }
            set
            {
                _isEventExist = value;
                RaisePropertyChanged(() => IsEventExist);
            }
        }

        /// <summary>
        /// Written by OnStsIdChanged whenever the status changes.
        /// </summary>
        public bool IsOnboard
        {
            get { return _isOnboard; }
            set
            {
                _isOnboard = value;
                RaisePropertyChanged(() => IsOnboard);
            }
        }

        /// <summary>
        /// Required by validation when IsOnboard is true.
        /// </summary>
        public string SelectedVmoId
        {
            get { return _selectedVmoId; }
            set
            {
                _selectedVmoId = value;
                RaisePropertyChanged(() => SelectedVmoId);
            }
        }

        public string JobCode
        {
            get { return _jobCode; }
            set
            {
                _jobCode = value;
                RaisePropertyChanged(() => JobCode);
            }
        }

        public string SgtIdSignOn
        {
            get { return _sgtIdSignOn; }
            set
            {
                _sgtIdSignOn = value;
                RaisePropertyChanged(() => SgtIdSignOn);
            }
        }

        /// <summary>
        /// Cleared by Cleanup before base cleanup runs.
        /// </summary>
        public VesselCostCentreDetailsViewModel SelectedVesselCostCentre
        {
            get { return _selectedVesselCostCentre; }
            set
            {
                _selectedVesselCostCentre = value;
                RaisePropertyChanged(() => SelectedVesselCostCentre);
            }
        }
    }
}
