/*
 * Backs the job description tab, which marks itself dirty whenever the shared request reports a
 * change or a new suggested description. On validation it blocks saving, with a warning, unless
 * the tab has been opened or the shared object reports an unchanged description. It also blocks
 * saving, with a second warning, if the suggested description is blank. SetSave records whether
 * the description differs from the old one.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    using System;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;

    public class EPRJobDescriptionTabViewModel : TabItemViewModel
    {
        #region Fields

        public Action ExternalChanges;

        /// <summary>
        /// Set on the first selection of the tab and never reset afterwards.
        /// </summary>
        private bool _hasOpenedOnce;
        private PMSRequestViewModel _sharedObject;

        #endregion
        #region Parameters

        public PMSRequestViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }

            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        #endregion

        public EPRJobDescriptionTabViewModel(INavigationContext navigationContext, PMSRequestViewModel sharedObject)
            : base(navigationContext, "JOB DESCRIPTION", true, false)
        {
            this.SharedObject = sharedObject;
            OnInitialised();
        }

        /// <summary>
        /// Opening the tab once is enough; otherwise validity depends on HasSameJobDescription. For
        /// example, if the tab was never opened and the descriptions differ, the tab is invalid and
        /// the warning is shown. A blank suggested description fails either way.
        /// </summary>
        public override bool Validate()
        {
            this.IsTabValid = _hasOpenedOnce;
            if (!_hasOpenedOnce)
            {
                this.IsTabValid = this.SharedObject.HasSameJobDescription;
            }

            if (!this.IsTabValid)
            {
                VMService.DialogService.AlertOnUI(messagePrompt: "Please check job description tab before saving.", type: MessageType.Warning);
            }

            if (_sharedObject != null  && !_sharedObject.CheckIfNewJobDescriptionIsValid())
            {
                this.IsTabValid = false;
                VMService.DialogService.AlertOnUI(messagePrompt: "Suggested job description cannot be blank.", type: MessageType.Warning);
            }

            // base.Validate runs first, so its rules are checked even when this tab is already
            // invalid.
            return base.Validate() && this.IsTabValid;
        }

        protected override void OnSelected()
        {
            _hasOpenedOnce = true;
            base.OnSelected();
        }

        private void OnInitialised()
        {
            SubscribeActions();
        }

        private void SubscribeActions()
        {
            if (SharedObject != null)
            {
                // Both callbacks are replaced, so any handler set earlier on the shared object no
                // longer receives these notifications.
                SharedObject.ExternalChanges = MakeTabDirty;
                SharedObject.NewJobDescriptionChanged = MakeTabDirty;
            }
        }

        private void MakeTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public void SetSave()
        {
            if (_sharedObject != null && _sharedObject.Entity != null && _sharedObject.Entity.EditRequest != null)
            {
                // Marks Edited when the != comparison finds the old and new descriptions
                // different, and null otherwise; nothing is written when the shared entity or its
                // EditRequest is missing.
                _sharedObject.Entity.EditRequest.JobDescriptionChangedStatus = _sharedObject.Entity.OldJobDescription != _sharedObject.Entity.NewJobDescription ? PMSRequestStatus.Edited.GetKeyValue() : null;
            }
        }

        public override void Cleanup()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }

            base.Cleanup();
        }
    }
}
