/*
 * Edits engine logbook parameter limits for one vessel, with each parameter's active flag, minimum
 * and maximum grouped into tabs. Refresh receives a dictionary holding the vessel id and a close
 * callback. It loads today's logbook tabs, drops the noon counter, remarks and tank tabs, builds a
 * parameter tab for each remaining one and selects the first. Each tab gets RaiseCommandChanges,
 * so edits inside it re-enable Save. Save collects only dirty rows from every tab and sends them
 * in one call. On success it clears dirty flags, closes and invokes the callback so the caller can
 * reload; Cancel confirms when there are unsaved edits, then clears the flags and closes.
 */
using System;
using System.Linq;
using System.Windows.Input;

using Telerik.Windows.Controls;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services.Default;
using System.Collections.Generic;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.ManageParameters
{
    public class ELBManageParametersViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Reset and refilled on each Refresh; every item is an
        /// EngineLogBookVesselParameterTabViewModel, which the casting loops in Save and Cancel
        /// rely on.
        /// </summary>
        private TabCollectionViewModel _vesselParameterTabItems = null;
        private string _vesselId = null;
        /// <summary>
        /// Supplied by the caller through the OnManageParameterClose entry; it runs only after a
        /// successful save and close.
        /// </summary>
        private Action _refreshDataOnManageParameterClose = null;

        #endregion

        #region Properties

        /// <summary>
        /// Tabs holding the vessel parameters
        /// </summary>
        public TabCollectionViewModel VesselParameterTabItems
        {
            get => _vesselParameterTabItems;
            private set => Set(nameof(VesselParameterTabItems), ref _vesselParameterTabItems, value);
        }

        /// <summary>
        /// Set once in Initialise from a module security key lookup.
        /// </summary>
        private bool _hasEditRights = false;

        public bool HasEditRights
        {
            get => _hasEditRights;
            set => Set(nameof(HasEditRights), ref _hasEditRights, value);
        }

        #endregion

        #region ICommand

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // CanSave enables Save only while the navigation context reports unsaved changes.
            get => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
        }

        #endregion

        #region Constructor

        public ELBManageParametersViewModel() : base("Manage Parameters", "Manage Parameters", null)
        {
            if (IsInDesignMode)
            {
                // Design-time sample with a single tab so the designer has something to render.
                VesselParameterTabItems = new TabCollectionViewModel(NavigationContext.DesignContext(), new TabItemViewModel[] { new EngineLogBookVesselParameterTabViewModel(NavigationContext.DesignContext(), null, null, "MainEngine", null) });
            }
        }
        #endregion

        #region Methods

        private void Cancel()
        {
            if (NavigationContext.IsDirty)
            {
                // The confirmation result arrives asynchronously in CancelConfirmed.
                VMService.DialogService.Confirm
                    ("Are you sure you want to cancel the current operation? Unsaved data will be lost."
                   , CancelConfirmed);
            }
            else
            {
                CancelConfirmed(true);
            }
        }

        // Callback for Cancel 
        private void CancelConfirmed(bool? Confirmed)
        {
            // Only an explicit true proceeds; false or null keeps the dialog open with its edits.
            if (Confirmed == true)
            {
                foreach (EngineLogBookVesselParameterTabViewModel itemTabs in VesselParameterTabItems)
                {
                    if (itemTabs != null && itemTabs.VesselParameters != null)
                    {
                        foreach (EngineLogBookVesselParameterViewModel itemDetails in itemTabs.VesselParameters.Where(x => x.IsDirty))
                        {
                            // Each edited row's dirty flag is cleared before closing, so the
                            // discarded edits are no longer marked as pending.
                            itemDetails.ClearIsDirty();
                        }
                    }
                }

                Close();
            }
        }

        /// <summary>
        /// async void because it is the command's handler; all failures are reported through
        /// dialogs, not exceptions.
        /// </summary>
        private async void Save()
        {
            List<EngineLogBookVesselParameterLight> vesselParametersToSave = new List<EngineLogBookVesselParameterLight>();
            foreach (EngineLogBookVesselParameterTabViewModel itemTabs in VesselParameterTabItems)
            {
                if (itemTabs != null && itemTabs.VesselParameters != null)
                {
                    // Rows that were not edited are never sent, so a save only touches changed
                    // parameters.
                    foreach (EngineLogBookVesselParameterViewModel itemDetails in itemTabs.VesselParameters.Where(x => x.IsDirty))
                    {
                        EngineLogBookVesselParameterLight vesselParameter = new EngineLogBookVesselParameterLight();
                        vesselParameter.IsActive = itemDetails.IsActive;
                        vesselParameter.MinimumValue = itemDetails.VesselParameterMinimumValue;
                        vesselParameter.MaximumValue = itemDetails.VesselParameterMaximumValue;
                        vesselParameter.VesselParameterId = itemDetails.VesselParameterId;
                        vesselParameter.MutId = itemDetails.MutId;

                        vesselParametersToSave.Add(vesselParameter);
                    }
                }
            }

            // Stays false if the call is cancelled, so a cancellation is reported as a failed save
            // and the dialog stays open.
            bool result = false;

            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.SaveELBVesselParameter(vesselParametersToSave, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }

            // On success every row in every parameter tab is cleared, not only the rows that were
            // sent.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Parameter(s) saved successfully.");

                //Reset Is Dirty
                VesselParameterTabItems
                    .Where(x => x is EngineLogBookVesselParameterTabViewModel && ((EngineLogBookVesselParameterTabViewModel)x).VesselParameters != null)
                    .ToList()
                    .ForEach(x => ((EngineLogBookVesselParameterTabViewModel)x).VesselParameters
                        .ToList().ForEach(y => y.ClearIsDirty()));
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Parameter save failed.");
            }
            // Busy state is only removed after the call completes or is cancelled; any other
            // exception from the call skips this line.
            RemoveIsBusy();

            // Closes only when the save succeeded, then lets the caller refresh its data.
            if (!result)
            {
                return;
            }
            // The caller's callback runs after Close so it reloads once this dialog is gone.
            Close();

            if (_refreshDataOnManageParameterClose != null)
            {
                _refreshDataOnManageParameterClose.Invoke();
            }
        }

        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Raising command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The getters create the commands lazily, so these checks always pass and the commands
            // get instantiated.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            // Base commands are raised after this view model's own commands.
            base.RaiseCommandChanges();
        }

        protected override void Initialise() {
            VesselParameterTabItems = new TabCollectionViewModel(NavigationContext);
            // Rights come from the permission flag of the returned key for the EngineLogBook
            // module.
            HasEditRights = this.VMService.ModuleService.GetSecurityKey("EngineLogBook", "3BCFB5E0-9AB3-49CC-8D53-5248152FA458").Permission;
        }

        #endregion

        #region IRefreshable

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        protected async override void Refresh(object parameter)
        {
            // Direct cast: the parameter must be null or a dictionary, and a non-null dictionary
            // must hold both VesselId and OnManageParameterClose.
            Dictionary<string, object> parameters = (Dictionary<string, object>)parameter;
            if (parameters != null)
            {
                _vesselId = (string)parameters["VesselId"];
                _refreshDataOnManageParameterClose = (Action)parameters["OnManageParameterClose"];
            }

            if (VesselParameterTabItems != null)
            {
                // Clears the previous vessel's tabs before loading, so a repeated refresh does not
                // duplicate them.
                VesselParameterTabItems.Reset();
            }

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                List<DataServices.Shared.Contracts.Vessel.EngineLogBookTab> tabs = null;
                try
                {
                    // The log date is today's date with its kind set to Unspecified.
                    tabs = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookTab(new Common.Model.EngineLogBook.EngineLogDetailsRequest() { VesselId = _vesselId, LogDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified) }, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();

                if (tabs != null)
                {
                    List<EngineLogBookVesselParameterTabViewModel> vesselParameterTab = new List<EngineLogBookVesselParameterTabViewModel>();
                    // Noon counters, remarks and tanks have no editable limits here, so those tab
                    // structures are left out.
                    tabs.Where(x => !x.TabStructureId.Equals(EnumsHelper.GetKeyValue(EngineLogBookTabStructure.NoonCounters))
                     && !x.TabStructureId.Equals(EnumsHelper.GetKeyValue(EngineLogBookTabStructure.Remarks))
                     && !x.TabStructureId.Equals(EnumsHelper.GetKeyValue(EngineLogBookTabStructure.Tanks)))
                     .ToList().ForEach(x =>
                        vesselParameterTab.Add(new EngineLogBookVesselParameterTabViewModel(NavigationContext, x.TabId, _vesselId, x.TabName, RaiseCommandChanges)));
                    VesselParameterTabItems.AddRange(vesselParameterTab);

                    var firstItem = VesselParameterTabItems.FirstOrDefault();
                    if (firstItem != null)
                    {
                        // Selects the first tab so the dialog opens on content rather than an
                        // empty selection.
                        firstItem.IsSelected = true;
                    }
                }

                // Runs even when loading was cancelled and no tabs were added, and forwards the
                // original parameter dictionary to the tabs.
                VesselParameterTabItems.Refresh(parameter);
            }
        }

        public override void Cleanup()
        {
            // Goes through the property setter, so nulling it also raises a change notification.
            if (VesselParameterTabItems != null)
            {
                VesselParameterTabItems.Cleanup();
                VesselParameterTabItems = null;
            }

            _refreshDataOnManageParameterClose = null;
            _saveCommand = null;
            _cancelCommand = null;

            // Base cleanup runs last, after the tabs, callback and commands are released.
            base.Cleanup();
        }

        #endregion
    }
}
