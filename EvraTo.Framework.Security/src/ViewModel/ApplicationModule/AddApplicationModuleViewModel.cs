/*
 * Drives a dialog that either creates a new module or edits an existing one, chosen by the
 * identifier passed to Refresh. Refresh reads the navigation dictionary. In add mode it builds a
 * blank ModuleDetailsViewModel; in edit mode it starts GetData to load the module by identifier.
 * Either way it hooks the wrapper's PropertyChanged so SaveCommand's enabled state follows
 * IsDirty. Save validates and starts SaveModule, and a true result runs the opener's refresh
 * callback and closes the dialog. Cleanup drops the callback, the command and the wrapper
 * subscription.
 */
using EvraTo.Framework.Common.Extensions;
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.EntityWrapper;
using EvraTo.Framework.Resource;
using System.Threading;
using System.Collections.Generic;

namespace EvraTo.Framework.Security.ViewModel.ApplicationModule
{
    public class AddApplicationModuleViewModel : BaseNavigationViewModel
    {
        #region Class Variables

        /// <summary>
        /// Callback supplied by the opener under the "Action" key; it is invoked after a successful
        /// save so the opener can reload, and it is dropped in Cleanup.
        /// </summary>
        private Action _refreshParent;
        /// <summary>
        /// Empty or whitespace means add mode; any other value is the identifier fetched in edit
        /// mode.
        /// </summary>
        private string _selectedModuleIdentifier;
        private ModuleDetailsViewModel _module;
        private RelayCommand _saveCommand;

        #endregion Class Variables

        #region Properties

        public ModuleDetailsViewModel Module
        {
            get { return _module; }
            set { Set(() => Module, ref _module, value); }
        }

        #endregion Properties

        #region Commands

        public RelayCommand SaveCommand
        {
            // Created on first access; CanSave enables it only when a wrapper is loaded and
            // reports unsaved changes.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion Commands

        #region Constructor

        public AddApplicationModuleViewModel()
               : base(ResourceHelper.ReadResourceString("AddModuleTitle"), ResourceHelper.ReadResourceString("AddModuleDescription"))
        {
        }

        #endregion Constructor

        #region Methods

        private async Task GetData()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<ModuleDetails> result = null;
            // AddIsBusy and RemoveIsBusy both run only inside this branch, so add mode leaves the
            // busy count untouched.
            if (!string.IsNullOrWhiteSpace(_selectedModuleIdentifier))
            {
                AddIsBusy();
                try
                {
                    // A cancelled fetch is swallowed below and leaves result null, so Module keeps
                    // whatever value it had.
                    result = await VMService.DataService.SSSharedAPI.GetModules(new ModuleRequest() { ModuleIdentifier = _selectedModuleIdentifier }, token).WithCatchCancellation();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Only the first match is used when several modules come back; a null or empty result
            // leaves Module unchanged.
            if (result != null && result.Any())
            {
                Module = new ModuleDetailsViewModel(result.First(), NavigationContext);
                // Re-querying SaveCommand on every wrapper change is what turns Save on once a
                // field edit makes IsDirty true.
                Module.PropertyChanged += OnModulePropertyChanged;
            }
        }

        private void OnModulePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            return Module != null && Module.IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                // SaveModule is started and not awaited, so Save returns while the request runs
                // under the busy indicator.
                Task result = SaveModule();
            }
        }

        private async Task SaveModule()
        {
            // Stays false when the request is cancelled, so a cancelled save skips the success
            // path.
            bool result = false;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                result = await VMService.DataService.SSSharedAPI.SaveModule(Module.Entity, token).WithCatchCancellation();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // The success alert, parent refresh, dirty-clear and close run only when the save
            // succeeds.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Module saved successfully.");
                _refreshParent?.Invoke();
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The opener must pass a dictionary holding both "SelectedId" and "Action", as
                // ApplicationModuleCollectionViewModel.ExecuteEdit does; a missing key makes the
                // indexer throw KeyNotFoundException.
                Dictionary<string, object> value = parameter as Dictionary<string, object>;
                _selectedModuleIdentifier = value["SelectedId"].ToString();
                _refreshParent = (Action)value["Action"];
                if (!string.IsNullOrWhiteSpace(_selectedModuleIdentifier))
                {
                    // These literal titles replace the resource strings set by the constructor.
                    Title = "Edit Module";
                    Description = "Edit Module";
                }
                else
                {
                    Module = new ModuleDetailsViewModel(NavigationContext);
                    Module.PropertyChanged += OnModulePropertyChanged;
                    Title = "Add Module";
                    Description = "Add Module";
                }
                // Not awaited, so in edit mode the command refresh below runs before the module
                // has loaded.
                Task data = GetData();
                RaiseCommandChanges();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field rather than the property so raising changes never creates the
            // command as a side effect.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            return Module.Validate();
        }

        public override void Cleanup()
        {
            _refreshParent = null;
            _saveCommand = null;
            if (Module != null)
            {
                // Unsubscribing first stops the wrapper from calling back into this view model
                // once it is torn down.
                Module.PropertyChanged -= OnModulePropertyChanged;
                Module.Cleanup();
                Module = null;
            }
            base.Cleanup();
        }

        #endregion Methods
    }
}
