/*
 * View model for a dialog that adds a new relief rule template or edits an existing one.
 * Initialise creates an empty active template; RefreshAsync, when given a
 * CrewMaintainerTemplateResponseViewModel, switches the title to edit mode and loads that
 * template's details by id, replacing the empty one when the load returns data. RefreshAsync then
 * hooks the current template's property changes so the save command is re-evaluated, and calls
 * SetStartMarkDirty on it. Saving is enabled only while the shared NavigationContext is dirty, is
 * delegated to the template's own Save, and closes the dialog when the template reports success
 * through SaveExecuted.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Notification;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ReliefRules {
    internal class AddEditReliefRuleDialogViewModel : BaseNavigationViewModel {
        #region Private Members

        private CrewReliefRuleTemplateResponseViewModel _reliefRuleTemplate;
        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        public CrewReliefRuleTemplateResponseViewModel ReliefRuleTemplate {
            get {
                return _reliefRuleTemplate;
            }
            set {
                Set(() => ReliefRuleTemplate, ref _reliefRuleTemplate, value);
            }
        }

        #endregion

        #region Command

        public RelayCommand SaveCommand {
            get {
                // Built on first access; Cleanup sets the field to null, so a later access builds
                // a new command, and RaiseCommandChanges skips the call while the field is null.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor always starts with the add title; RefreshAsync changes Title when it is
        /// given a template to edit.
        /// </summary>
        public AddEditReliefRuleDialogViewModel() : base("Add Relief Rule", "Add Relief Rule", null) {
            if (IsInDesignMode) {
                ReliefRuleTemplate = new CrewReliefRuleTemplateResponseViewModel();
                ReliefRuleTemplate.TemplateName = "Test Template Name";
                ReliefRuleTemplate.TemplateDesc = "Test Template Description";
                ReliefRuleTemplate.TemplateIsActive = true;
            }
        }

        #endregion

        #region Method
        private bool CanSave() {
            // The template is built with the same NavigationContext, so its edits drive IsDirty
            // here; the button only updates when RaiseCommandChanges runs, which the template's
            // PropertyChanged handler triggers.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        private void Save() {
            // The relay command calls a synchronous method, so the task is started and not
            // awaited; the outcome is handled through SaveExecuted rather than through the
            // returned task.
            Task saveTask = SaveAsync();
        }

        private async Task SaveAsync() {
            // Removed before it is added, so repeated saves keep one handler. The dialog closes
            // only when the save reports success.
            ReliefRuleTemplate.SaveExecuted -= OnReliefRuleSaveExecuted;
            ReliefRuleTemplate.SaveExecuted += OnReliefRuleSaveExecuted;

            await ReliefRuleTemplate.Save();


        }
        private void OnReliefRuleSaveExecuted(object sender, EventArgs<bool> e) {
            if (e.Data) {
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Replaces the current cancellation token before the request and wraps the request in
        /// AddIsBusy and RemoveIsBusy; exceptions other than cancellation propagate to RefreshAsync
        /// after the finally block runs.
        /// </summary>
        private async Task GetCombinedExperienceTemplate(string templateId) {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            CrewReliefRuleTemplateResponse response = null;
            AddIsBusy();

            try {
                response = await VMService.DataService.CrewingDataserviceAPI.GetReliefRuleTemplateDetails(templateId, token);
            } catch (OperationCanceledException) {
            } finally {
                // Runs after a cancelled or failed request too, so the busy counter stays balanced.
                RemoveIsBusy();
            }

            // On cancellation, response stays null and the template set up by Initialise is kept.
            if (response != null) {
                // The loaded template gets the same NavigationContext, so dirty tracking and
                // CanSave keep working after the swap.
                ReliefRuleTemplate = new CrewReliefRuleTemplateResponseViewModel(response, NavigationContext, false);
            }
        }
        protected override void Initialise() {
            // New templates start active; the template exists before base.Initialise runs.
            ReliefRuleTemplate = new CrewReliefRuleTemplateResponseViewModel(NavigationContext, false);
            ReliefRuleTemplate.TemplateIsActive = true;

            base.Initialise();

        }

        private void ReliefRuleTemplate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the template re-checks whether saving is allowed.
            RaiseCommandChanges();
        }

        public override async Task RefreshAsync(object parameter) {
            // Edit mode needs this exact type; null or any other parameter leaves the dialog in
            // add mode with the template from Initialise.
            CrewMaintainerTemplateResponseViewModel tempCrewMaintainerTemplate = parameter as CrewMaintainerTemplateResponseViewModel;
            if (tempCrewMaintainerTemplate != null) {
                Title = "Edit Relief Rule";
                await GetCombinedExperienceTemplate(tempCrewMaintainerTemplate.TemplateId);
            }
            if (ReliefRuleTemplate != null) {
                // Hooked only after the load finishes, so the handler is attached to whichever
                // template is current at that point, and SetStartMarkDirty is called on that same
                // template.
                ReliefRuleTemplate.PropertyChanged += ReliefRuleTemplate_PropertyChanged;
                ReliefRuleTemplate.SetStartMarkDirty();
            }
        }

        public override void RaiseCommandChanges() {
            _saveCommand?.RaiseCanExecuteChanged();
        }

        public override void Cleanup() {
            // The handler is removed before the template is cleaned up and released, so no later
            // change on it calls back into this dialog.
            _saveCommand = null;
            if (ReliefRuleTemplate != null) {
                ReliefRuleTemplate.PropertyChanged -= ReliefRuleTemplate_PropertyChanged;
                ReliefRuleTemplate.Cleanup();
                ReliefRuleTemplate = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
