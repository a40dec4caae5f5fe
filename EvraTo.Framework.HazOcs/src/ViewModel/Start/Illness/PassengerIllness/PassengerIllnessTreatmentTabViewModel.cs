/*
 * Drives the treatment tab of a passenger illness incident. It loads the passenger treatment
 * detail, builds a visit list and a port lookup from it, and exposes edit, save and cancel
 * commands. Refresh first tears down the previous child view models, resets to read-only and
 * narrows permissions. It then awaits the load and only afterwards builds the visit list and port
 * lookup, because both read the loaded detail. Picking a port writes it into the detail; saving
 * attaches only dirty visits, and a completed save or a cancel runs Refresh again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HazOcs.ViewModel.Start.Personnel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Illness.PassengerIllness
{
    public class PassengerIllnessTreatmentTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Set once by the constructor. CanEditReport only allows editing when it is true.
        /// </summary>
        private bool _isVesselInManagement;
        private PassengerTreatmentDetailViewModel _treatmentDetails;
        private VisitListCollectionViewModel _visitList;
        private bool _hasPermissions;
        private bool _isReadOnlyMode;
        /// <summary>
        /// Port picker for the disembarkation port. It is built from the loaded detail and writes
        /// the chosen port back through OnPortSelectedItemChanged.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;

        private RelayCommand _editReportCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion Fields

        #region Properties

        public PassengerTreatmentDetailViewModel TreatmentDetails
        {
            get => _treatmentDetails;
            set => Set(() => TreatmentDetails, ref _treatmentDetails, value);
        }

        public VisitListCollectionViewModel VisitList
        {
            get => _visitList;
            set => Set(() => VisitList, ref _visitList, value);
        }

        public bool HasPermissions
        {
            get => _hasPermissions;
            set => Set(() => HasPermissions, ref _hasPermissions, value);
        }

        public bool IsReadOnlyMode
        {
            get => _isReadOnlyMode;
            set => Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get => _portLookupControl;
            set => Set(() => PortLookupControl, ref _portLookupControl, value);
        }

        public RelayCommand EditReportCommand
        {
            get
            {
                return _editReportCommand ??
                    (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                    (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        #endregion Properties

        #region Constructors

        public PassengerIllnessTreatmentTabViewModel()
            : base(NavigationContext.DesignContext(), "TREATMENT", false)
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// HasPermissions starts from the Permission flag of the module security key.
        /// SetPermissions can only lower it.
        /// </summary>
        public PassengerIllnessTreatmentTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
            : base(navigationContext, "TREATMENT", isEditable: false, hasErrorChecking: false)
        {
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4")
                .Permission;

            _isVesselInManagement = isVesselInManagement;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The order matters: the old children are released first, and InitialiseVisitList and
        /// InitialisePortLookupControl run only after the awaited load, since both read
        /// TreatmentDetails. Raising command changes right after the cleanup lets bound buttons see
        /// that nothing is dirty.
        /// </summary>
        public async override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            //Clean Up objects
            CleanupTreatmentDetails();
            CleanupVisitList();
            // Leaves the field null, which lets InitialisePortLookupControl build a new control
            // later in this refresh.
            CleanupPortLookupControl();

            //Refresh Initial States
            IsReadOnlyMode = true;
            RaiseCommandChanges();

            SetPermissions();

            //Data operation
            await GetTreatmentDetails();

            InitialiseVisitList();
            InitialisePortLookupControl();
        }

        public override bool Validate()
        {
            var treatmentDetailIsValid = true;

            if (_treatmentDetails != null)
            {
                treatmentDetailIsValid = _treatmentDetails.Validate();
            }

            return base.Validate() && treatmentDetailIsValid;
        }

        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // The current value is ANDed in, so once a closed incident turns permission off,
                // later calls on this instance keep it off.
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        /// <summary>
        /// Uses the loaded visits when there is at least one. Otherwise it builds an empty list for
        /// the same incident, so VisitList is non-null after every refresh.
        /// </summary>
        private void InitialiseVisitList()
        {
            if (TreatmentDetails != null && TreatmentDetails.Entity != null && TreatmentDetails.Entity.Visits != null && TreatmentDetails.Entity.Visits.Any())
            {
                VisitList = new VisitListCollectionViewModel(TreatmentDetails.Entity.Visits, Parameter?.Identifier, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
            else
            {
                VisitList = new VisitListCollectionViewModel(Parameter?.Identifier, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
        }

        /// <summary>
        /// Unlike a plain load, this always leaves a TreatmentDetails: if nothing came back (no
        /// parameter, a blank id or a cancelled request), an empty detail bound to the navigation
        /// context is created instead.
        /// </summary>
        private async Task GetTreatmentDetails()
        {
            AddIsBusy();
            // Swaps in a fresh cancellation token before the request is made.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            PassengerTreatmentDetail treatmentDetails = null;

            try
            {
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Identifier))
                {
                    treatmentDetails = await VMService.DataService.VesselHazoccService.GetPassengerTreatmentDetail(Parameter.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing, this is a user operation
            }
            finally
            {
                RemoveIsBusy();
            }

            if (treatmentDetails != null)
            {
                TreatmentDetails = new PassengerTreatmentDetailViewModel(treatmentDetails, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
            else
            {
                TreatmentDetails = new PassengerTreatmentDetailViewModel(NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }

            // Each refresh subscribes the new detail. CleanupTreatmentDetails detaches the handler
            // from the old one, so each save triggers one Refresh.
            TreatmentDetails.SaveExecuted += SaveExecuted;
        }

        private void SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> e)
        {
            Refresh(Parameter);
        }

        private bool CanSave()
        {
            return (_treatmentDetails != null && _treatmentDetails.IsDirty) ||
                (_visitList != null && _visitList.Any(visit => visit.IsDirty));
        }

        /// <summary>
        /// Validate checks both the base tab and the treatment detail. If either fails, nothing is
        /// attached and no save starts.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                SetSave();
                var t = SaveAsync();
            }
        }

        private void InitialisePortLookupControl()
        {
            PortLookupWrapper portLookup = null;
            // A saved port is only pre-selected when its id is not blank; otherwise the lookup
            // starts with no selection.
            if (_treatmentDetails != null && !string.IsNullOrWhiteSpace(_treatmentDetails.DisembarkedPortId))
            {
                portLookup = new PortLookupWrapper(new DataServices.Shared.Contracts.Common.PortDetail
                {
                    PortIdentifier = _treatmentDetails.DisembarkedPortId,
                    PortName = _treatmentDetails.DisembarkedPortName,
                    CountryCode = _treatmentDetails.DisembarkedCountryCode
                });
            }

            // Only builds a control when none exists. Refresh and Cleanup clear the field first,
            // so each refresh gets a control for the new detail.
            if (_portLookupControl == null)
            {
                PortLookupControl = new PortLookupControlViewModel(NavigationContext, portLookup, Parameter?.VesselId, OnPortSelectedItemChanged);
            }
        }

        /// <summary>
        /// Copies the id, name and country code of the selected port into the detail. A null
        /// selection leaves the detail's port as it was, but the commands are still re-evaluated.
        /// </summary>
        private void OnPortSelectedItemChanged(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && _treatmentDetails != null)
            {
                TreatmentDetails.DisembarkedPortId = selectedItem.Entity.PortIdentifier;
                TreatmentDetails.DisembarkedPortName = selectedItem.Entity.PortName;
                TreatmentDetails.DisembarkedCountryCode = selectedItem.Entity.CountryCode;
            }

            RaiseCommandChanges();
        }

        private void SetSave()
        {
            if (_treatmentDetails != null && _treatmentDetails.Entity != null && _treatmentDetails.Entity.Visits != null)
            {
                _treatmentDetails.Entity.Visits.Clear();
            }

            // The detail's visit list is replaced with a new list, which SetSave then fills with
            // the entities of the dirty visits only. For example, four visits with two edited send
            // two.
            _treatmentDetails.Entity.Visits = new List<IncidentVisit>();

            if (_visitList != null && _visitList.Any(visit => visit.IsDirty))
            {
                _visitList.Where(visit => visit.IsDirty).ToList()
                    .ForEach(visit => _treatmentDetails.Entity.Visits.Add(visit.Entity));
            }
        }

        /// <summary>
        /// The busy counter is released in finally. A cancelled save is ignored; success is handled
        /// by the SaveExecuted handler, which refreshes the tab.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();

            try
            {
                if (_treatmentDetails != null)
                {
                    await _treatmentDetails.Save();
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing, this is a user operation
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same test as CanSave, so Cancel is available exactly when there are unsaved changes to
        /// discard.
        /// </summary>
        private bool CanCancel()
        {
            return (_treatmentDetails != null && _treatmentDetails.IsDirty) ||
                (_visitList != null && _visitList.Any(visit => visit.IsDirty));
        }

        private void Cancel()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Requires read-only mode, so the command only enters edit mode. Leaving it goes through
        /// Refresh.
        /// </summary>
        private bool CanEditReport()
        {
            return _isVesselInManagement && IsReadOnlyMode;
        }

        private void EditReport()
        {
            // Without permission the mode does not change, yet the visit list is still synced to
            // the current mode.
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }

            if (_visitList != null)
            {
                _visitList.IsReadOnlyMode = IsReadOnlyMode;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Checks the backing fields so that commands which were never read are not created just to
        /// raise their events.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (_editReportCommand != null)
            {
                EditReportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Releases the children through the same helpers Refresh uses, then drops the commands so
        /// any later read builds new ones.
        /// </summary>
        public override void Cleanup()
        {
            CleanupTreatmentDetails();
            CleanupVisitList();
            CleanupPortLookupControl();

            _editReportCommand = null;
            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }

        private void CleanupPortLookupControl()
        {
            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }
        }

        private void CleanupVisitList()
        {
            if (_visitList != null)
            {
                _visitList.Cleanup();
                _visitList = null;
            }
        }

        /// <summary>
        /// Detaches SaveExecuted before the detail is cleaned up, so a released detail cannot
        /// trigger a Refresh of this tab.
        /// </summary>
        private void CleanupTreatmentDetails()
        {
            if (_treatmentDetails != null)
            {
                _treatmentDetails.SaveExecuted -= SaveExecuted;
                _treatmentDetails.Cleanup();
                _treatmentDetails = null;
            }
        }

        #endregion Methods
    }
}
