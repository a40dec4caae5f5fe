/*
 * Drives an add-or-edit form for a single control record. Refresh receives a dictionary holding
 * the selected control identifier and an after-save callback; an empty identifier means a new
 * control. GetData then loads the control (for edits only) and the module list, wraps them,
 * preselects the module that matches the control, and subscribes to control changes so the Save
 * command's enablement follows edits. Choosing a module copies its keys onto the control and marks
 * the form dirty. Save validates both the form and the control, then saves; on success it clears
 * dirty state, runs the callback and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.EntityWrapper;

namespace EvraTo.Framework.Security.ViewModel.Controls
{
    public class AddEditControlViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Callback taken from Refresh's "Action" entry and invoked only after a successful save;
        /// ControlCollectionViewModel passes its own reload here.
        /// </summary>
        Action RefreshAfterSave;
        /// <summary>
        /// Taken from Refresh's "SelectedId" entry; null, empty or whitespace means a new control,
        /// so GetData skips the fetch.
        /// </summary>
        string _selectedControlId;
        ControlDetailsViewModel _control;
        List<ModuleDetailsViewModel> _moduleList;
        ModuleDetailsViewModel _selectedModule;
        RelayCommand _saveCommand;

        #endregion Members

        #region Properties

        public ControlDetailsViewModel Control
        {
            get { return _control; }
            set { Set(() => Control, ref _control, value); }
        }

        public List<ModuleDetailsViewModel> ModuleList
        {
            get { return _moduleList; }
            set { Set(() => ModuleList, ref _moduleList, value); }
        }

        public ModuleDetailsViewModel SelectedModule
        {
            get { return _selectedModule; }
            set
            {
                // Set returns true only when the value really changes, so reselecting the same
                // module neither copies keys nor marks the form dirty.
                if (Set(() => SelectedModule, ref _selectedModule, value))
                {
                    if (Control != null && SelectedModule != null)
                    {
                        // Both module keys go onto the control so the saved entity carries the
                        // choice; this is skipped while the control is not loaded or the selection
                        // is cleared.
                        Control.ModuleId = SelectedModule.ModuleId;
                        Control.ModuleIdentifier = SelectedModule.ModuleIdentifier;
                    }
                    RaiseCommandChanges();
                    // This form-level dirty flag is one of the two flags CanSave accepts.
                    AddIsDirty();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Properties

        #region Constructor

        public AddEditControlViewModel()
            : base("", "")

        {
            #region Validation Rules

            AddValidationRules();

            #endregion Validation Rules
        }

        #endregion Constructor

        #region InitialiseViewModel

        private void AddValidationRules()
        {
            // The rule is keyed by the SelectedModule property name and yields an error message
            // while no module is chosen, null otherwise.
            ValidationRules.Add(
                    ObservableObject.GetPropertyName(() => SelectedModule),
                        () => { return SelectedModule == null ? "Module is mandatory." : null; });
        }

        async Task GetData()
        {
            // Replaces any earlier token with a fresh one for this load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<ModuleDetails> moduleList = null;
            ControlDetails result = null;

            AddIsBusy();

            try
            {
                // Only edits fetch a control; for a new one result stays null and a blank wrapper
                // is built below.
                if (!string.IsNullOrWhiteSpace(_selectedControlId))
                {
                    result = await VMService.DataService.SSSharedAPI.GetControlByIdentifier(new ControlsRequest() { ControlIdentifier = _selectedControlId }, token);
                }
                moduleList = await VMService.DataService.SSSharedAPI.GetModules(new ModuleRequest() { ModuleName = "" }, token);
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                // Other errors are shown to the user; after a cancellation or an error the method
                // still goes on with whatever was fetched.
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }

            if (moduleList != null)
            {
                ModuleList = moduleList.Select(x => new ModuleDetailsViewModel(x, NavigationContext)).ToList();
            }
            // Control is non-null from here on, which the next lines rely on when reading
            // Control.ModuleIdentifier.
            Control = result != null ? new ControlDetailsViewModel(result, NavigationContext) : new ControlDetailsViewModel(NavigationContext);

            _selectedModule = ModuleList?.Where(x => x.ModuleIdentifier == Control.ModuleIdentifier).FirstOrDefault();

            // Edits on the control re-evaluate SaveCommand through ControlPropertyChanged; Cleanup
            // removes this handler.
            Control.PropertyChanged += ControlPropertyChanged;

            RaisePropertyChanged(() => SelectedModule);

            RemoveIsBusy();

            RaiseCommandChanges();
        }
        #endregion InitialiseViewModel

        #region Command Methods
        bool CanSave()
        {
            // Example: a freshly loaded control with no edits and no module change gives false, so
            // Save stays disabled.
            return IsDirty || (Control != null && Control.IsDirty);
        }

        void Save()
        {
            if (Validate())
            {
                // The save task is started and discarded, so Save returns at once.
                _ = SaveControl();
            }
        }

        async Task SaveControl()
        {
            bool result = false;

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                result = await VMService.DataService.SSSharedAPI.SaveControl(Control.Entity, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Cancellation leaves result false, so nothing below runs and the form stays open and
            // dirty.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Control saved successfully.");
                ClearIsDirty();
                RefreshAfterSave?.Invoke();
                CloseAfterSave();
            }
        }

        #endregion Command Methods

        #region Logic

        private void ControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // Both validations run before they are combined, so the control's rules and the form's
            // rules are each evaluated even when one fails.
            var controlValidation = Control.Validate();
            var viewModelValidation = base.Validate();

            return controlValidation && viewModelValidation;
        }

        #endregion Logic

        #region Overrides

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Expects the keys "SelectedId" and "Action", as sent by
                // ControlCollectionViewModel.ExecuteEdit; a null parameter leaves the form
                // unchanged.
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                _selectedControlId = parameters["SelectedId"].ToString();
                RefreshAfterSave = (Action)parameters["Action"];
                if (!string.IsNullOrWhiteSpace(_selectedControlId))
                {
                    Title = "Edit Control";
                    Description = "Edit Control";
                }
                else
                {
                    Title = "Add Control";
                    Description = "Add Control";
                }

                _ = GetData();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Re-queries CanSave so bound buttons update, then lets the base refresh its own
            // commands.
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (SelectedModule != null)
            {
                SelectedModule.Cleanup();
                // The field is cleared directly so the setter's dirty marking and command updates
                // do not run during teardown.
                _selectedModule = null;
            }

            if (Control != null)
            {
                // The handler is detached before the control is cleaned up and dropped.
                Control.PropertyChanged -= ControlPropertyChanged;
                Control.Cleanup();
                Control = null;
            }

            if (ModuleList != null)
            {
                ModuleList.ForEach(x => x.Cleanup());
                ModuleList.Clear();
                ModuleList = null;
            }

            RefreshAfterSave = null;
            _saveCommand = null;

            base.Cleanup();
        }
        #endregion Overrides
    }
}
