/*
 * Lets the user move module lookups between an available list and a mapped list for one report,
 * then saves the mapped set. Initialise creates both lists and points each list's TransferMapping
 * at the other's UnmapSelectedItems. It also hooks both lists' selection changes to command
 * re-evaluation. Refresh reads the report id and name from a string dictionary and loads both
 * lists concurrently. Save sends every identifier in the mapped list; on success it alerts, clears
 * the dirty state and closes the dialog. Cleanup unhooks the handlers and releases the lists and
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.GeneralMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.MapModulesViewModels
{
    public class MapModuleDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set only by ExtractParameters; both load requests and the save request send it.
        /// </summary>
        private string _reportId;
        private string _reportName;
        private MappingCollectionViewModel _availableModulesList;
        private MappingCollectionViewModel _mappedModulesList;

        #endregion Fields

        #region Properties

        public string ReportName
        {
            get
            {
                return _reportName;
            }
            set
            {
                Set(() => ReportName, ref _reportName, value);
            }
        }
        public MappingCollectionViewModel AvailableModulesList
        {
            get
            {
                return _availableModulesList;
            }
            set
            {
                Set(() => AvailableModulesList, ref _availableModulesList, value);
            }
        }
        public MappingCollectionViewModel MappedModulesList
        {
            get
            {
                return _mappedModulesList;
            }
            set
            {
                Set(() => MappedModulesList, ref _mappedModulesList, value);
            }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Built lazily on first access. RaiseCommandChanges skips commands not yet built,
                // and Cleanup nulls the field so a later access builds a new one.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand<IEnumerable> _addModulesCommand;
        public RelayCommand<IEnumerable> AddModulesCommand
        {
            get
            {
                return _addModulesCommand ?? (_addModulesCommand = new RelayCommand<IEnumerable>(AddModules, CanAddModules));
            }
        }

        private RelayCommand<IEnumerable> _removeModulesCommand;
        public RelayCommand<IEnumerable> RemoveModulesCommand
        {
            get
            {
                return _removeModulesCommand ?? (_removeModulesCommand = new RelayCommand<IEnumerable>(RemoveModules, CanRemoveModules));
            }
        }

        #endregion Commands

        #region Constructors
        /// <summary>
        /// Only sets a sample report name for the designer. The lists are created in Initialise, so
        /// until then both list properties are null, and the command predicates check for that.
        /// </summary>
        public MapModuleDialogViewModel() : base("Map Modules", "Map Modules")
        {
            if (IsInDesignMode)
            {
                ReportName = "Demo Report";
            }
        }

        #endregion Constructors

        #region ViewModel/Loading/Unloading/Refresh
        protected override void Initialise()
        {
            AvailableModulesList = new MappingCollectionViewModel(NavigationContext);
            MappedModulesList = new MappingCollectionViewModel(NavigationContext);

            // The wiring is crosswise in both directions: the available list forwards to the
            // mapped list's UnmapSelectedItems, and the mapped list forwards to the available
            // list's.
            AvailableModulesList.TransferMapping += MappedModulesList.UnmapSelectedItems;
            MappedModulesList.TransferMapping += AvailableModulesList.UnmapSelectedItems;

            // CanAddModules and CanRemoveModules read the lists' SelectedItems, so a selection
            // change on either list re-evaluates all three commands.
            AvailableModulesList.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedModulesList.OnSelectedItemsChanged += RaiseCommandChanges;
        }

        protected override async void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            AddIsBusy();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            try
            {
                // Both requests run at once with one token, and each fills its own list. A
                // cancellation from either is swallowed so RemoveIsBusy below still runs and
                // balances AddIsBusy.
                await Task.WhenAll(GetAvailableModules(_reportId, cancelToken), GetMappedModules(_reportId, cancelToken));
            }
            catch (OperationCanceledException)
            { }

            RemoveIsBusy();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            if (_addModulesCommand != null)
                _addModulesCommand.RaiseCanExecuteChanged();
            if (_removeModulesCommand != null)
                _removeModulesCommand.RaiseCanExecuteChanged();
        }

        #endregion ViewModel/Loading/Unloading/Refresh

        #region Methods

        private void ExtractParameters(object parameter)
        {
            // The parameter must be a Dictionary<string, string> holding both "ReportId" and
            // "ReportName". Any other object makes the cast yield null and the indexer then
            // throws; a missing key throws KeyNotFoundException.
            var parameters = parameter as Dictionary<string, string>;
            _reportId = parameters["ReportId"];
            ReportName = parameters["ReportName"];
        }

        private async Task GetAvailableModules(string reportId, CancellationToken token)
        {
            List<Lookup> availableModules = await VMService.DataService.ReportMaintainerService.GetAvailableModuleForReport(new GetAvailableModuleForReportRequest
            {
                ReportId = reportId
            }, token);
            // A null or empty result leaves the list as it is. Results are appended to any items
            // already present.
            if (availableModules != null && availableModules.Any())
            {
                AvailableModulesList.AddRange(availableModules.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        private async Task GetMappedModules(string reportId, CancellationToken token)
        {
            List<Lookup> mappedModules = await VMService.DataService.ReportMaintainerService.GetMappedModuleForReport(new GetMappedModuleForReportRequest
            {
                ReportId = reportId
            }, token);
            if (mappedModules != null && mappedModules.Any())
            {
                MappedModulesList.AddRange(mappedModules.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        private void Save()
        {
            // The save task is started and not awaited, so the command returns at once.
            // SaveModulesForReport handles busy state, alerts and closing by itself.
            var t = SaveModulesForReport();
        }

        private bool CanSave()
        {
            // Save is enabled only while both lists exist and at least one of them reports
            // IsDirty.
            return AvailableModulesList != null && MappedModulesList != null && (MappedModulesList.IsDirty || AvailableModulesList.IsDirty);
        }

        private void AddModules(IEnumerable selectedModules)
        {
            // The command parameter is mapped into the mapped list. Commands are re-evaluated
            // afterwards because the lists' contents and dirty state may have changed.
            if (MappedModulesList != null)
                MappedModulesList.MapSelectedItems(selectedModules);
            RaiseCommandChanges();
        }
        private bool CanAddModules(IEnumerable selectedModules)
        {
            // The parameter is ignored: the command is enabled only when the available list has at
            // least one selected LookupViewModel.
            return AvailableModulesList != null && AvailableModulesList.SelectedItems != null && AvailableModulesList.SelectedItems.OfType<LookupViewModel>().Any();
        }

        private void RemoveModules(IEnumerable selectedModules)
        {
            // Moving items back is done by mapping them into the available list, the mirror of
            // AddModules.
            if (AvailableModulesList != null)
                AvailableModulesList.MapSelectedItems(selectedModules);
        }
        private bool CanRemoveModules(IEnumerable selectedModules)
        {
            return MappedModulesList != null && MappedModulesList.SelectedItems != null && MappedModulesList.SelectedItems.OfType<LookupViewModel>().Any();
        }

        private async Task SaveModulesForReport()
        {
            CancellationToken token = GetCurrentCancellationToken();
            // The request carries the full set of identifiers in the mapped list, not only the
            // changes, captured before the await.
            List<string> mappedModuleIds = MappedModulesList.Select(x =>x.Identifier).ToList();
            // This starts as true. A cancelled call returns early without taking either branch.
            bool isSuccessful = true;
            AddIsBusy();
            try
            {
                isSuccessful =
                        await VMService.DataService.ReportMaintainerService.MapModuleToReport(new MapModuleToReportRequest
                        {
                            ReportId = _reportId,
                            ModuleIds = mappedModuleIds
                        }, token);
            }
            catch (OperationCanceledException)
            {
                // Busy state is removed separately on the cancelled path and on the completed
                // path, since there is no finally block.
                RemoveIsBusy();
                return;
            }
            RemoveIsBusy();
            // On success the dirty state is cleared before CloseAfterSave. On false an error is
            // shown and the dialog stays open with its edits.
            if (isSuccessful)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Modules mapped successfully.");
                ClearIsDirty();
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to map module/s for selected report.");
            }

           
        }

        #region Cleanup

        public override void Cleanup()
        {
            if (AvailableModulesList != null)
            {
                // Handlers are removed using the same method groups that Initialise added.
                // Delegate removal matches by target and method, so the removal needs those same
                // groups. This happens before each list is cleaned up.
                AvailableModulesList.TransferMapping -= MappedModulesList.UnmapSelectedItems;
                AvailableModulesList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableModulesList.Cleanup();
            }
            if (MappedModulesList != null)
            {
                MappedModulesList.TransferMapping -= AvailableModulesList.UnmapSelectedItems;
                MappedModulesList.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedModulesList.Cleanup();
            }

            // With the lists and commands released, the command getters build fresh commands if
            // accessed again. The predicates' null checks cover the cleared lists.
            AvailableModulesList = null;
            MappedModulesList = null;
            _addModulesCommand = null;
            _removeModulesCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup

        #endregion Methods
    }
}
