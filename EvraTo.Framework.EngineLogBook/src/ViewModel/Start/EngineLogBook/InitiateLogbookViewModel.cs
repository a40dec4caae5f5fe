/*
 * Runs a dialog that records the date from which a vessel's engine logbook starts. Refresh takes
 * the vessel id and an after-save callback from a dictionary argument and registers the
 * required-date rule. Changing the date marks the view dirty, and that dirty state is what enables
 * Save. Save validates, sends one setup answer holding the date, and reports the outcome. On
 * success it clears the dirty flag, closes, and then runs the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    public class InitiateLogbookViewModel : BaseNavigationViewModel
    {
        private DateTime? _initiateDate;
        private Action _onSave;
        private RelayCommand _saveCommand;
        private string _vesselId;

        public  DateTime? InitiateDate
        {
            get => _initiateDate;
            set
            {
                // Only a real change marks the view dirty. The command refresh is needed because
                // CanSave reads IsDirty.
                if (Set(() => InitiateDate, ref _initiateDate, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Built lazily. CanExecute is re-queried through RaiseCommandChanges whenever the
                // date changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        
        public InitiateLogbookViewModel() : base("Initiate Logbook", "Initiate Logbook", null)
        {
        }

        protected override void Refresh(object parameter)
        {
            // If the parameter is not a dictionary, the vessel id and callback keep their earlier
            // values, which are null on first use. A missing key or a wrong value type throws.
            if (parameter is Dictionary<string, object> arguments)
            {
                _vesselId = (string)arguments["VesselId"];
                _onSave = (Action)arguments["OnSave"];
            }

            // The ContainsKey check inside makes repeated refreshes register the rule only once.
            AddValidationRules();
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        
        private bool CanSave()
        {
            // Enables Save on any edit. Whether a date is actually present is checked later by
            // Validate inside Save.
            return IsDirty;
        }

        private async void Save()
        {
            if (Validate())
            {
                var isLogbookSetupSaved = false;
                
                AddIsBusy();

                try
                {
                    // Sends a single setup entry keyed by the initiate-date setup. The answer is
                    // the nullable date's ToString, so it is formatted with the current culture.
                    var logbookVesselSetupResponse = new EngineLogBookVesselSetupResponse
                    {
                        VesselId = _vesselId,
                        EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.EngineLogBookInitiateDate),
                        SetupAnswer = this.InitiateDate.ToString()
                    };

                    isLogbookSetupSaved = await VMService.DataService.VesselServiceCoreAPI.SaveEngineLogBookSetup(new List<EngineLogBookVesselSetupResponse>() { logbookVesselSetupResponse }, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (isLogbookSetupSaved)
                {
                    // Value is read here in reliance on the validation rule that rejects an empty
                    // date.
                    VMService.DialogService.AlertOnUI(MessageType.Information, $"Logbook started successfully from {this.InitiateDate.Value.ToShortDateString()}.");

                    // Clear dirty flag to prevent discard changes dialog
                    this.ClearIsDirty();

                    Close();
                    
                    // Invoked after Close, so the owner reacts only once the dialog has already
                    // gone.
                    _onSave?.Invoke();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Logbook start failed.");
                }
            }
        }

        private void AddValidationRules()
        {
            var inititateDatePropertyName = ObservableObject.GetPropertyName(() => InitiateDate);
            if (!ValidationRules.ContainsKey(inititateDatePropertyName))
            {
                ValidationRules.Add(inititateDatePropertyName, () =>
                {
                    // Returning null means the date passes. Any non-null string is the error
                    // message shown for InitiateDate.
                    return !InitiateDate.HasValue ? "Start date is missing." : null;
                });
            }
        }

        public override void Cleanup()
        {
            // Drops the command and the owner callback so this view model no longer holds
            // references to them.
            _saveCommand = null;
            _onSave = null;

            base.Cleanup();
        }
    }
}
