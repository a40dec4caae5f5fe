/*
 * Drives the add/edit dialog for one HOB report master rule. Initialise always creates a blank
 * rule. When RefreshAsync gets a string id, it loads that rule and swaps it in instead.
 * RefreshAsync then records the clean starting state and subscribes to the rule's property
 * changes, so every edit re-evaluates whether Save is enabled. Save validates the rule, trims its
 * text fields and sends it to the crewing data service. On success it shows a message, broadcasts
 * the saved id on a messenger token and closes the dialog.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class AddEditHOBManageRulesDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// The rule being edited. It is replaced in RefreshAsync when an existing rule loads, so
        /// anything holding the old instance goes stale.
        /// </summary>
        private HobReportMasterRuleDetailsViewModel _manageRules;
        #endregion

        #region Properties

        public HobReportMasterRuleDetailsViewModel ManageRules
        {
            get { return _manageRules; }
            set { Set(() => ManageRules, ref _manageRules, value); }
        }

        #endregion

        #region Commands
        private RelayCommand _saveCommand;

        /// <summary>
        /// Created lazily, so after Cleanup sets the backing field to null the next read builds a
        /// new command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The base constructor receives "Add Rule"; RefreshAsync changes Title only when editing
        /// an existing rule.
        /// </summary>
        public AddEditHOBManageRulesDialogViewModel() : base("Add Rule", "", null)
        {
        }
        #endregion

        #region Functions
        protected override void Initialise()
        {
            // A blank rule is set up before RefreshAsync runs, so ManageRules is non-null even
            // when no id is passed or the load fails.
            ManageRules = new HobReportMasterRuleDetailsViewModel(new HobReportMasterRuleDetails(), NavigationContext);
            ManageRules.IsActive = true;

        }
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter means add mode. A non-string parameter still takes this branch,
            // with a null id.
            if (parameter != null)
            {
                var hmrId = parameter as string;

                Title = "Edit Rule";
                AddIsBusy();
                // Replaces the current cancellation token so this request has its own token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                HobReportMasterRuleDetails manageRule = null;
                try
                {
                    manageRule = await VMService.DataService.CrewingDataserviceAPI.GetHobReportMasterRuleDetailsById(hmrId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // If the load was cancelled or returned null, the blank rule from Initialise stays
                // in place and the dialog works as an add.
                if (manageRule != null)
                {
                    ManageRules = new HobReportMasterRuleDetailsViewModel(manageRule, NavigationContext);
                }
            }
            // Marks the start state before subscribing, so the load itself does not count as an
            // edit. CanSave reads the navigation context's dirty flag.
            ManageRules.SetStartMarkDirty();
            ManageRules.PropertyChanged += ManageRules_PropertyChanged;
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Save is enabled only while the navigation context reports unsaved changes.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            // Nothing is trimmed or sent unless the rule's own validation passes.
            if (ManageRules.Validate())
            {
                TrimInput();
                await SaveAfterConfirmation();
            }

        }

        private void TrimInput()
        {
            if (ManageRules != null)
            {
                ManageRules.HMRName = ManageRules.HMRName.Trim();
                ManageRules.HMRShortCode = ManageRules.HMRShortCode.Trim();
                // The description is trimmed only when it has visible text. A blank or null value
                // is left as is.
                if (!string.IsNullOrWhiteSpace(ManageRules.HMRDescriprion))
                {
                    ManageRules.HMRDescriprion =ManageRules.HMRDescriprion.Trim();
                }
            }
        }
        private async Task SaveAfterConfirmation()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The response starts as an empty object. If the call is cancelled, this default is
            // what the success check below sees.
            var response = new UpdateResponse<HobReportMasterRuleDetails>();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.SaveHobReportMasterRule(ManageRules.Entity, token);
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();

            if (response != null && response.OperationSuccess)
            {
                // Picks the message from the rule's id: a rule loaded for edit carries an HMRId
                // and gets "Rule updated", a new blank rule gets "Rule added".
                if (!string.IsNullOrWhiteSpace(ManageRules.HMRId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Rule updated successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Rule added successfully.");
                }

                // Listeners registered under this token receive the saved rule's id.
                Messenger.Default.Send(response.Result.HMRId, "HOBRulesSaveDetailsToken");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Rules.");
            }
        }

        /// <summary>
        /// Any property change on the rule re-queries SaveCommand.CanExecute.
        /// </summary>
        private void ManageRules_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }
        
        public override void Cleanup()
        {
            if (ManageRules != null)
            {
                // Unsubscribes before cleaning up the rule, so its teardown cannot call back into
                // this dialog.
                ManageRules.PropertyChanged -= ManageRules_PropertyChanged;
                ManageRules.Cleanup();
                ManageRules = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
