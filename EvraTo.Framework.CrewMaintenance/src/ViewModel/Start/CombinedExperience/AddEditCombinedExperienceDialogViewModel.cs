/*
 * Backs a dialog that adds or edits a combined experience template. RefreshAsync chooses the mode
 * from its parameter: a CrewMaintainerTemplateResponseViewModel means edit, and the template is
 * loaded by its id; anything else means add, and the template created in Initialise is marked
 * active. It then subscribes to the template's property changes so the save command's enabled
 * state is re-evaluated, and sets the starting point for dirty tracking. Saving goes through the
 * template, and the dialog closes only when the template reports success through SaveExecuted.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CombinedExperience
{
    public class AddEditCombinedExperienceDialogViewModel : BaseNavigationViewModel
    {
        private CrewCombineExpTemplateResponseViewModel _combinedExperienceTemplate;
        private RelayCommand _saveCommand;

        public CrewCombineExpTemplateResponseViewModel CombinedExperienceTemplate
        {
            get => _combinedExperienceTemplate;
            set => Set(() => CombinedExperienceTemplate, ref _combinedExperienceTemplate, value);
        }

        /// <summary>
        /// Built lazily on first access; Cleanup clears the field, so a later access creates a new
        /// command.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ??= new RelayCommand(Save, CanSave);
        public AddEditCombinedExperienceDialogViewModel() : base("", "", null)
        {
        }
        private bool CanSave()
        {
            // Returns false when NavigationContext is null or not dirty, so Save stays disabled
            // until something is edited.
            return NavigationContext is { IsDirty: true };
        }
        private void Save()
        {
            // The task is discarded; the outcome comes back through the SaveExecuted event, not
            // through this call.
            _ = SaveAsync();
        }
        private async Task SaveAsync()
        {
            // Removed before it is added, so repeated saves keep one handler on the template.
            CombinedExperienceTemplate.SaveExecuted -= OnCombinedExperienceSaveExecuted;
            CombinedExperienceTemplate.SaveExecuted += OnCombinedExperienceSaveExecuted;

            await CombinedExperienceTemplate.Save();
        }
        private void OnCombinedExperienceSaveExecuted(object sender, EventArgs<bool> e)
        {
            // A false result leaves the dialog open.
            if (e.Data)
            {
                CloseAfterSave();
            }
        }
        private async Task GetCombinedExperienceTemplate(string templateId, CancellationToken token)
        {
            // Stays null when the request is cancelled, so the current template is kept.
            EvraTo.Contracts.Custom.Crew.CrewCombineExpTemplateResponse response = null;
            // The finally block always pairs this with RemoveIsBusy, even when the request throws.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetCombineExpTemplateDetails(templateId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // Replaces the instance created in Initialise; RefreshAsync subscribes to the new
                // instance after this returns.
                CombinedExperienceTemplate = new CrewCombineExpTemplateResponseViewModel(response, NavigationContext);
            }
        }
        private void CombinedExperienceMaintainerTemplate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        protected override void Initialise()
        {
            CombinedExperienceTemplate = new CrewCombineExpTemplateResponseViewModel(NavigationContext);
            base.Initialise();
        }
        public override async Task RefreshAsync(object parameter)
        {
            var tempCrewMaintainerTemplate = parameter as CrewMaintainerTemplateResponseViewModel;
            // Discards the token from any earlier refresh before creating the one for this load.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if (tempCrewMaintainerTemplate != null)
            {
                Title = "Edit Combined Experience Template";
                Description = "Edit Combined Experience Template";
                await GetCombinedExperienceTemplate(tempCrewMaintainerTemplate.TemplateId, token);
            }
            else
            {
                Title = "Add Combined Experience Template";
                Description = "Add Combined Experience Template";
                if (CombinedExperienceTemplate != null)
                {
                    CombinedExperienceTemplate.TemplateIsActive = true;
                }
            }
            if (CombinedExperienceTemplate != null)
            {
                CombinedExperienceTemplate.PropertyChanged += CombinedExperienceMaintainerTemplate_PropertyChanged;
                // Called after the load or the TemplateIsActive change, so those values are in
                // place before dirty tracking starts.
                CombinedExperienceTemplate.SetStartMarkDirty();
            }
        }
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
        }
        public override void Cleanup()
        {
            // Remove command
            _saveCommand = null;
            // Remove dependancies
            if (CombinedExperienceTemplate != null)
            {
                // Detached before the template is cleaned up and dropped, so no callback reaches
                // this dialog afterwards.
                CombinedExperienceTemplate.PropertyChanged -= CombinedExperienceMaintainerTemplate_PropertyChanged;
                CombinedExperienceTemplate.Cleanup();
                CombinedExperienceTemplate = null;
            }
            base.Cleanup();
        }
    }
}
