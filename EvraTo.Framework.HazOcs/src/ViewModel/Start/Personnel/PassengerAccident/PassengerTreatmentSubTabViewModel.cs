using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.PassengerAccident
{
    /// <summary>
    /// Represent a sub view model dedicated to treatment details.
    /// </summary>
    public class PassengerTreatmentSubTabViewModel :
        // Ancestor.
        TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Private fields

        /// <summary>
        /// Determines if the vessel is in maangement.
        /// </summary>
        private readonly bool _isVesselInManagement;

        /// <summary>
        /// Store the treatment details.
        /// </summary>
        private PassengerTreatmentDetailViewModel _treatmentDetails;

        /// <summary>
        /// Internal field.
        /// </summary>
        private VisitListCollectionViewModel _visitList;

        /// <summary>
        /// Determines if the user has permissions to edit data or not.
        /// </summary>
        private bool _hasPermissions;

        /// <summary>
        /// Determines if the view is in edit mode or not.
        /// </summary>
        private bool _isReadOnlyMode;

        /// <summary>
        /// Port lookup control view model.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;

        /// <summary>
        /// Backing field to store command.
        /// </summary>
        private RelayCommand _editReportCommand;

        /// <summary>
        /// Backing field to store command.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Backing field to store command.
        /// </summary>
        private RelayCommand _cancelCommand;

        #endregion

        #region Public properties

        /// <summary>
        /// Get or set the treatment detail.
        /// </summary>
        public PassengerTreatmentDetailViewModel TreatmentDetails
        {
            get
            {
                return _treatmentDetails;
            }
            set
            {
                Set(() => TreatmentDetails, ref _treatmentDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the visit lis.
        /// </summary>
        public VisitListCollectionViewModel VisitList
        {
            get
            {
                return _visitList;
            }

            set
            {
                Set(() => VisitList, ref _visitList, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the user has permissions to edit details or not.
        /// </summary>
        public bool HasPermissions
        {
            get
            {
                return _hasPermissions;
            }

            set
            {
                Set(() => HasPermissions, ref _hasPermissions, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the page is in read only mode or not.
        /// </summary>
        public bool IsReadOnlyMode
        {
            get
            {
                return _isReadOnlyMode;
            }

            set
            {
                Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
            }
        }

        /// <summary>
        /// Gets port lookup control view model.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get
            {
                return _portLookupControl;
            }

            set
            {
                Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }

        /// <summary>
        /// Gets the relay command dedicated to edit report.
        /// </summary>
        public RelayCommand EditReportCommand
        {
            get
            {
                return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
            }
        }

        /// <summary>
        /// Gets the relay command dedicated to save.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Gets the relay command dedicated to cancel.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Define a default constructor.
        /// </summary>
        public PassengerTreatmentSubTabViewModel() :
            base(NavigationContext.DesignContext(), "TREATMENT", false)
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// Define a default constructor.
        /// </summary>
        public PassengerTreatmentSubTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) :
            base(navigationContext, "TREATMENT", false, false)
        {
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isVesselInManagement = isVesselInManagement;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Force refresh.
        /// </summary>
        /// <param name="parameter">Parameter.</param>
        public override async void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // Cleanup previous.
            CleanupTreatmentDetails();
            CleanupVisitList();
            CleanupPortLookupControl();
            // Every refresh starts read-only, so an edit in progress is dropped and Edit must be
            // pressed again.
            IsReadOnlyMode = true;
            RaiseCommandChanges();

            // Must run before the load so that a closed incident removes edit rights for this
            // pass. It only ever clears the flag, and HasPermissions is never set back to true
            // here, so once an incident is seen as closed the tab stays without permission for the
            // life of this instance.
            SetPermissions();

            // The visit list and port lookup are built from TreatmentDetails, so they must wait
            // for this load to finish.
            await GetTreatmentDetails();
            InitialiseVisitList();
            InitialisePortLookupControl();
        }

        /// <summary>
        /// Validating the page.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            var visitListValidate = true;
            // With no treatment details only the base validation applies.
            if (_treatmentDetails != null)
            {
                visitListValidate = _treatmentDetails.Validate();
            }
            return base.Validate() && visitListValidate;
        }

        /// <summary>
        /// Set permissions.
        /// </summary>
        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        /// <summary>
        /// Initialise the visit list.
        /// </summary>
        private void InitialiseVisitList()
        {
            // Create visit list.
            if (TreatmentDetails != null && TreatmentDetails.Entity != null && TreatmentDetails.Entity.Visits != null && TreatmentDetails.Entity.Visits.Any())
            {
                // The incident identifier is passed so that visits can be tied to the incident; it
                // is null when no parameter is set.
                VisitList = new VisitListCollectionViewModel(TreatmentDetails.Entity.Visits, Parameter != null ? Parameter.Identifier : null, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
            else
            {
                // No stored visits, or an empty list, gives an empty list.
                VisitList = new VisitListCollectionViewModel(Parameter != null ? Parameter.Identifier : null, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
        }

        /// <summary>
        /// Get treatment details.
        /// </summary>
        /// <returns>A task to support non blocking code.</returns>
        private async Task GetTreatmentDetails()
        {
            AddIsBusy();
            // Cancels any load still running from an earlier refresh before a new token is made,
            // so an older response cannot overwrite a newer one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            PassengerTreatmentDetail treatmentDetails = null;
            try
            {
                if (Parameter != null &&
                    !string.IsNullOrWhiteSpace(Parameter.Identifier))
                {
                    treatmentDetails =
                        await VMService.DataService.VesselHazoccService.GetPassengerTreatmentDetail(Parameter.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Tell the busy indicator that it is free.
                RemoveIsBusy();
            }

            // Create vm.
            if (treatmentDetails != null)
            {
                // A view model is always assigned, so TreatmentDetails is never null after this
                // method completes.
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
            // Unhooked in CleanupTreatmentDetails, which must run before the view model is
            // replaced to avoid a double refresh after save.
            TreatmentDetails.SaveExecuted += SaveExecuted;
        }

        /// <summary>
        /// Called after save occurs on the treatment details.
        /// </summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The data of the event.</param>
        private void SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            // Reloads everything after a save, which also discards local edits and returns the tab
            // to read-only.
            Refresh(this.Parameter);
        }

        /// <summary>
        /// Determines if the save button should be enabled or not.
        /// </summary>
        /// <returns>True --> available.</returns>
        private bool CanSave()
        {
            // Save is enabled when the details or any visit have unsaved changes.
            return ((TreatmentDetails != null && TreatmentDetails.IsDirty)) || (_visitList != null && _visitList.Any(visit => visit.IsDirty));
        }

        /// <summary>
        /// Save treatment.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                // Copies the dirty visits into the entity first, so the save sends them with the
                // treatment details.
                SetSave();
                // Fire-and-forget: the save is not awaited, and completion is reported through
                // SaveExecuted.
                var async = SaveAsync();
            }
        }

        /// <summary>
        /// Initialise port lookup.
        /// </summary>
        private void InitialisePortLookupControl()
        {
            PortLookupWrapper selectedItem = null;
            // A port is preselected only when the details hold a non-blank port identifier;
            // otherwise the lookup starts empty.
            if (_treatmentDetails != null && !string.IsNullOrWhiteSpace(_treatmentDetails.DisembarkedPortId))
            {
                selectedItem =  new PortLookupWrapper(new PortDetail() { PortIdentifier =  _treatmentDetails.DisembarkedPortId, PortName = _treatmentDetails.DisembarkedPortName, CountryCode = _treatmentDetails.DisembarkedCountryCode });
            }

            // Create control.
            if (_portLookupControl == null)
            {
                // Created only when no control exists; Refresh clears it first, so each refresh
                // builds a new one with the current selection.
                PortLookupControl =
                    new PortLookupControlViewModel(NavigationContext, selectedItem, Parameter != null ? Parameter.VesselId : null, OnPortSelectedItemChanged);
            }
        }

        /// <summary>
        /// Called after the port lookup selected item chagned.
        /// </summary>
        /// <param name="selectedItem">The new selected item.</param>
        private void OnPortSelectedItemChanged(PortLookupWrapper selectedItem)
        {
            // Clearing the selection leaves the stored port values as they were.
            if (selectedItem != null && selectedItem.Entity != null && _treatmentDetails != null)
            {
                TreatmentDetails.DisembarkedPortId = selectedItem.Entity.PortIdentifier;
                TreatmentDetails.DisembarkedPortName = selectedItem.Entity.PortName;
                TreatmentDetails.DisembarkedCountryCode = selectedItem.Entity.CountryCode;
            }

            // Commands are re-evaluated even when nothing was copied.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Call this method to update the TreatmentDetails.Visits before save.
        /// </summary>
        private void SetSave()
        {
            if (_treatmentDetails != null && _treatmentDetails.Entity != null && _treatmentDetails.Entity.Visits != null)
            {
                _treatmentDetails.Entity.Visits.Clear();
            }
            // Dereferences _treatmentDetails without a null check, so SetSave relies on
            // TreatmentDetails having been created by GetTreatmentDetails.
            _treatmentDetails.Entity.Visits = new List<EvraTo.Contracts.DtoClasses.IncidentVisit>();
            if (_visitList != null && _visitList.Any(visit => visit.IsDirty))
            {
                // Only changed visits are sent, so unchanged visits are left out of the list
                // passed to save.
                _visitList.Where(visit => visit.IsDirty).ToList().ForEach(visit => _treatmentDetails.Entity.Visits.Add(visit.Entity));
            }
        }

        /// <summary>
        /// Save treatment.
        /// </summary>
        /// <returns>Save task.</returns>
        private async Task SaveAsync()
        {
            // Adding busy.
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
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Determines if the cancel button should be enabled or not.
        /// </summary>
        /// <returns>True --> available, false --> disabled.</returns>
        private bool CanCancel()
        {
            return ((TreatmentDetails != null && TreatmentDetails.IsDirty)) || (_visitList != null && _visitList.Any(visit => visit.IsDirty));
        }

        /// <summary>
        /// Cancel.
        /// </summary>
        private void Cancel()
        {
            // Reloading from the server is how pending changes are thrown away.
            Refresh(Parameter);
        }

        /// <summary>
        /// Determines if the action can be executed or not.
        /// </summary>
        /// <returns>True --> available.</returns>
        private bool CanEditReport()
        {
            // Edit is offered only for managed vessels and only while read-only, so it cannot
            // switch back out of edit mode.
            return _isVesselInManagement && IsReadOnlyMode;
        }

        /// <summary>
        /// Edit the report.
        /// </summary>
        private void EditReport()
        {
            // Without permission the mode stays as it is, but the visit list is still set to match
            // it.
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }
            if (_visitList != null)
            {
                _visitList.IsReadOnlyMode = IsReadOnlyMode;
            }
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Raise command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Commands are only refreshed once they have been created, so this does not force
            // creation of the lazy commands.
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

        #endregion

        #region Cleanup methods

        /// <summary>
        /// Call this method to cleanup object (ready for dispose).
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup current.
            CleanupTreatmentDetails();
            CleanupVisitList();
            CleanupPortLookupControl();
            // Cleared so the commands are created again if the view model is used after cleanup.
            _editReportCommand = null;
            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Cleanup the port lookup control.
        /// </summary>
        private void CleanupPortLookupControl()
        {
            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }
        }

        /// <summary>
        /// Cleanup the visit list.
        /// </summary>
        private void CleanupVisitList()
        {
            if (_visitList != null)
            {
                _visitList.Cleanup();
                _visitList = null;
            }
        }

        /// <summary>
        /// Called to clean up treatment details.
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

        #endregion
    }
}
