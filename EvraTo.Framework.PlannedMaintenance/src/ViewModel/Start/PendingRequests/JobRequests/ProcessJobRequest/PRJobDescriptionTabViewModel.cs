/*
 * Tab view model titled "JOB DESCRIPTION" that lets a reviewer approve or reject a suggested job
 * description change held on a shared PMSRequestViewModel. At construction it hooks the shared
 * object's callbacks, builds the approve/reject radio model from the status already stored on the
 * edit request, and works out whether a description change exists and whether editing is allowed.
 * It then registers validation. Changes from the shared object or the radio buttons go through
 * MakeTabDirty, which marks the tab dirty, notifies the owner through ExternalChanges and
 * re-raises DescriptionApproval. SetSave writes the chosen status back to the entity before
 * saving.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests.ProcessJobRequest
{
    public class PRJobDescriptionTabViewModel : TabItemViewModel
    {

        #region Public Events

        /// <summary>
        /// Set by the owning view model; it is invoked whenever this tab becomes dirty and cleared
        /// in Cleanup.
        /// </summary>
        public Action ExternalChanges;

        #endregion

        #region Local Properties

        /// <summary>
        /// Set only in OnSelected; Validate counts a tab that has been shown at least once as
        /// checked.
        /// </summary>
        bool _hasOpenedOnce;
        bool _isInHistoryMode;
        bool _isInViewMode;
        bool _canEditDescription;

        PMSRequestViewModel _sharedObject;
        ApprovedJobDetailsButtonsViewModel _descriptionApproval;

        #endregion

        #region Public Properties

        public bool IsInHistoryMode
        {
            get => _isInHistoryMode;

            set
            {
                Set(() => IsInHistoryMode, ref _isInHistoryMode, value);
            }
        }

        public bool IsInViewMode
        {
            get => _isInViewMode;
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        public bool CanEditDescription
        {
            get => _canEditDescription;

            set => Set(() => CanEditDescription, ref _canEditDescription, value);
        }

        public PMSRequestViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        public ApprovedJobDetailsButtonsViewModel DescriptionApproval
        {
            get => _descriptionApproval;
            set => Set(() => DescriptionApproval, ref _descriptionApproval, value);
        }

        /// <summary>
        /// This property has no setter, so CheckCanUpdateDescription raises its change notification
        /// by hand after recomputing the field.
        /// </summary>
        bool _canUpdateDescription;
        public bool CanUpdateDescription => _canUpdateDescription;

        #endregion

        #region Constructors

        public PRJobDescriptionTabViewModel(INavigationContext context, bool isInViewMode, bool isInHistoryMode, PMSRequestViewModel sharedObject) : base(context, "JOB DESCRIPTION")
        {
            IsInViewMode = isInViewMode;
            IsInHistoryMode = isInHistoryMode;
            SharedObject = sharedObject;
            // The mode flags and SharedObject must be assigned first, because the checks in
            // OnInitialised read them.
            OnInitialised();
        }

        public PRJobDescriptionTabViewModel() : base(NavigationContext.DesignContext(), "JOB DESCRIPTION", false)
        {
        }

        #endregion

        #region Refresh

        public override bool Validate()
        {
            // If the tab was never opened, it is still valid when the old and new descriptions
            // match. Example: never opened and the descriptions differ gives a warning.
            IsTabValid = _hasOpenedOnce;

            if(!_hasOpenedOnce)
            {
                IsTabValid = SharedObject.HasSameJobDescription;
            }

            if(!IsTabValid)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please check job description tab before saving.");
            }

            // This check runs on its own, so one call can show both warnings.
            if (SharedObject != null && !SharedObject.CheckIfNewJobDescriptionIsValid())
            {
                IsTabValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Suggested job description cannot be blank.");
            }

            return base.Validate() && IsTabValid;
        }

        protected override void OnSelected()
        {
            _hasOpenedOnce = true;
            base.OnSelected();
        }

        private void CheckCanUpdateDescription()
        {
            if (SharedObject == null)
            {
                return;
            }

            // Example: old "Grease bearings" and new "Grease bearings weekly" gives true;
            // identical texts give false. Equals is ordinal and case-sensitive, so a change of
            // case alone counts as a change.
            if (!string.IsNullOrWhiteSpace(SharedObject.OldJobDescription) && !string.IsNullOrWhiteSpace(SharedObject.NewJobDescription))
            {
                _canUpdateDescription = !SharedObject.OldJobDescription.Equals(SharedObject.NewJobDescription);
            }
            else
            {
                // When exactly one side is blank (description added or removed), the result is
                // true; when both are blank, it is false.
                _canUpdateDescription = (string.IsNullOrWhiteSpace(SharedObject.OldJobDescription) && !string.IsNullOrWhiteSpace(SharedObject.NewJobDescription)) ||
                    (!string.IsNullOrWhiteSpace(SharedObject.OldJobDescription) && string.IsNullOrWhiteSpace(SharedObject.NewJobDescription));
            }

            // History mode turns off any update, whatever the texts are.
            _canUpdateDescription = _canUpdateDescription && !_isInHistoryMode;

            RaisePropertyChanged(() => CanUpdateDescription);
        }

        #endregion

        #region Local methods

        private void OnInitialised()
        {
            SubscribeActions();
            // The status is null when any link in the chain is missing, and a null or blank status
            // leaves both radio options unchecked.
            DescriptionApproval = CreateRadioButtonValues(SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.EditRequest != null ? SharedObject.Entity.EditRequest.JobDescriptionChangedStatus : null);
            CheckCanUpdateDescription();
            CheckCanEditDescription();
            AddDescriptionValidation();
        }

        private void AddDescriptionValidation()
        {
            // The error shows only while a change is pending and no approve/reject status is
            // chosen; an empty string means the property is valid.
            AddPropertyValidation(() => DescriptionApproval, () =>  CanUpdateDescription && DescriptionApproval != null && string.IsNullOrWhiteSpace(DescriptionApproval.Status) ? ValidatationMsg("Description") : string.Empty);
        }

        private string ValidatationMsg(string msg)
        {
            return string.Format("Please select the {0} is approved or rejected", msg);
        }

        private void SubscribeActions()
        {
            if (SharedObject != null)
            {
                // Assigning these callbacks replaces any handlers already on the shared object, so
                // only this tab receives them.
                SharedObject.ExternalChanges = MakeTabDirty;
                SharedObject.NewJobDescriptionChanged = OnNewJobDescriptionChanged;
            }
        }

        private void OnNewJobDescriptionChanged()
        {
            // The value is recomputed before the dirty notifications, so anything they trigger
            // sees the current CanUpdateDescription.
            CheckCanUpdateDescription();
            MakeTabDirty();
        }

        private void MakeTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
            // Raising DescriptionApproval makes bindings and validation on that property read it
            // again.
            RaisePropertyChanged(() => DescriptionApproval);
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private ApprovedJobDetailsButtonsViewModel CreateRadioButtonValues(string status)
        {
            // The approved and rejected flags come from comparing the status with the enum key
            // values, and each radio change leads into MakeTabDirty.
            return new ApprovedJobDetailsButtonsViewModel(NavigationContext, CheckApprovedStatus(status), CheckRejectedStatus(status), string.IsNullOrWhiteSpace(status))
            {
                OnRadioButtonChanged = MakeTabDirty,
            };
        }

        private bool CheckApprovedStatus(string status)
        {
            return status == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved);
        }

        private bool CheckRejectedStatus(string status)
        {
            return status == EnumsHelper.GetKeyValue(PMSRequestStatus.Rejected);
        }

        /// <summary>
        /// This must run before the entity is saved, or the reviewer's choice is not stored. It
        /// writes null when there is no approval model.
        /// </summary>
        public void SetSave()
        {
            if (_sharedObject != null && _sharedObject.Entity != null && _sharedObject.Entity.EditRequest != null)
            {
                _sharedObject.Entity.EditRequest.JobDescriptionChangedStatus = _descriptionApproval != null ? _descriptionApproval.Status : null;
            }
        }

        private void CheckCanEditDescription()
        {
            // Editing is allowed only when the tab is in neither view mode nor history mode.
            _canEditDescription = !_isInViewMode && !_isInHistoryMode;
            RaisePropertyChanged(() => CanUpdateDescription);
        }

        #endregion

        #region CleanUp

        public override void Cleanup()
        {
            if (_sharedObject != null)
            {
                // The shared request model is cleaned up here as well, so it should not be used
                // after this tab is cleaned up.
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_descriptionApproval != null)
            {
                _descriptionApproval.Cleanup();
                _descriptionApproval = null;
            }

            ExternalChanges = null;
            base.Cleanup();
        }

        #endregion
    }
}
