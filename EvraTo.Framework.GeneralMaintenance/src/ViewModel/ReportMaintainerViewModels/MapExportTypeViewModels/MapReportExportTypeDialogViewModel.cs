/*
 * Runs a dialog that moves export types between an available list and a mapped list for one
 * report, then saves the mapped list. Initialise builds the two collection view models and
 * cross-wires them, so a TransferMapping raised by either one calls UnmapSelectedItems on the
 * other. RefreshAsync reads the report id and name from the navigation parameter, loads both lists
 * at the same time, and then listens for dirty changes. The add, remove and save commands are
 * enabled from the selection and dirty state, and RaiseCommandChanges re-evaluates them. Save
 * sends every mapped entity for the report and closes the dialog only if the save succeeds.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.MapExportTypeViewModels
{
    public class MapReportExportTypeDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Report id taken from the navigation parameter. It is sent with every load and save
        /// request and copied onto the mapped item view models.
        /// </summary>
        private string _reportId;

        private string _reportName;

        /// <summary>
        ///     Gets or sets the available export types.
        /// </summary>
        /// <value>
        ///     The available export types.
        /// </value>
        private ExportTypeMappingCollectionViewModel _availableExportTypes;

        /// <summary>
        ///     Gets or sets the mapped export types.
        /// </summary>
        /// <value>
        ///     The mapped export types.
        /// </value>
        private ExportTypeMappingCollectionViewModel _mappedExportTypes;

        private RelayCommand _saveCommand;

        /// <summary>
        ///     Gets the add export type command.
        /// </summary>
        /// <value>
        ///     The add export type command.
        /// </value>
        private RelayCommand<IEnumerable> _addExportTypeCommand;

        /// <summary>
        ///     Gets the remove export type command.
        /// </summary>
        /// <value>
        ///     The remove export type command.
        /// </value>
        private RelayCommand<IEnumerable> _removeExportyTypeCommand;

        #endregion Private Members

        #region Public Properties

        public string ReportName
        {
            get => _reportName;
            set => Set(() => ReportName, ref _reportName, value);
        }

        public ExportTypeMappingCollectionViewModel AvailableExportTypes
        {
            get => _availableExportTypes;
            set => Set(() => AvailableExportTypes, ref _availableExportTypes, value);
        }

        public ExportTypeMappingCollectionViewModel MappedExportTypes
        {
            get => _mappedExportTypes;
            set => Set(() => MappedExportTypes, ref _mappedExportTypes, value);
        }

        /// <summary>
        ///     Gets the save command.
        /// </summary>
        /// <value>
        ///     The save command.
        /// </value>
        public RelayCommand SaveCommand
            => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));


        /// <summary>
        ///     Gets the add export type command.
        /// </summary>
        /// <value>
        ///     The add export type command.
        /// </value>
        public RelayCommand<IEnumerable> AddExportTypeCommand
            => _addExportTypeCommand ?? (_addExportTypeCommand = new RelayCommand<IEnumerable>(AddExportType, CanAddExportType));

        /// <summary>
        ///     Gets the remove export type command.
        /// </summary>
        /// <value>
        ///     The remove export type command.
        /// </value>
        public RelayCommand<IEnumerable> RemoveExportTypeCommand =>
            _removeExportyTypeCommand ??
            (_removeExportyTypeCommand = new RelayCommand<IEnumerable>(RemoveExportType, CanRemoveExportType));

        #endregion Public Properties

        public MapReportExportTypeDialogViewModel() :
            base("Map Export Type", "Map Export Type")
        {
        }

        /// <summary>
        ///     Perform Viewmodel initialization actions
        /// </summary>
        protected override void Initialise()
        {
            // Both collections share this dialog's NavigationContext, which the item view models
            // created later also receive.
            AvailableExportTypes = new ExportTypeMappingCollectionViewModel(NavigationContext);
            MappedExportTypes = new ExportTypeMappingCollectionViewModel(NavigationContext);

            // When the available collection raises TransferMapping, the mapped collection's
            // UnmapSelectedItems gets the items; the next line wires the reverse direction.
            AvailableExportTypes.TransferMapping += MappedExportTypes.UnmapSelectedItems;
            MappedExportTypes.TransferMapping += AvailableExportTypes.UnmapSelectedItems;

            // A selection change in either list re-evaluates CanAddExportType and
            // CanRemoveExportType through RaiseCommandChanges.
            AvailableExportTypes.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedExportTypes.OnSelectedItemsChanged += RaiseCommandChanges;
        }

        /// <summary>
        ///     Runs when view model is navigated too
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // One token is fetched here and shared by both loads, so both observe the same
            // cancellation.
            var token = GetCurrentCancellationToken();

            // Must run before the loads start, because both read _reportId.
            ExtractParameters(parameter);

            // The two loads run concurrently. Each adds and removes its own busy marker, so the
            // view stays busy until both have finished.
            await Task.WhenAll(
                GetMappedExportTypesAsync(_reportId, token),
                GetAvailableExportTypesAsync(_reportId, token)
                );

            // Attached only after both loads complete. From then on every dirty change re-raises
            // command state, so SaveCommand follows NavigationContext.IsDirty.
            NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
        }

        private void NavigationContext_IsDirtyChanged(object sender, System.EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Null-conditional calls because each command is created only when its property is
            // first read; a command never read has no listeners to notify.
            _addExportTypeCommand?.RaiseCanExecuteChanged();
            _removeExportyTypeCommand?.RaiseCanExecuteChanged();
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // Expects a Dictionary<string, string> that holds the keys "ReportId" and
            // "ReportName". The indexer throws KeyNotFoundException when a key is absent.
            var param = parameter as Dictionary<string, string>;

            _reportId = param["ReportId"];
            ReportName = param["ReportName"];
        }

        #region GetData

        /// <summary>
        ///     Gets all export types asynchronous.
        /// </summary>
        private async Task GetAvailableExportTypesAsync(string reportId, CancellationToken token)
        {
            AddIsBusy();

            // Stays null if the call is cancelled, so the check below adds nothing in that case.
            List<ReportExportTypeFiles> availableExportTypes = null;

            // Cancellation is swallowed, and finally removes the busy marker whether the call
            // completes, is cancelled or throws. Any other exception propagates after the marker
            // is cleared.
            try
            {
                availableExportTypes = await VMService.DataService.ReportMaintainerService
                    .GetAvailableExportTypeForReport(
                        new GetAvailableExportTypeForReportRequest()
                        {
                            ReportId = reportId
                        }, token);
            }
            catch (System.OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null or empty result leaves the collection unchanged. Otherwise each entity is
            // wrapped in a ReportExportTypeFilesViewModel and added in one AddRange call.
            if (availableExportTypes != null && availableExportTypes.Any())
            {
                AvailableExportTypes.AddRange(availableExportTypes.Select(x =>
                    new ReportExportTypeFilesViewModel(x, NavigationContext)).ToList());
            }
        }

        private async Task GetMappedExportTypesAsync(string reportId, CancellationToken token)
        {
            AddIsBusy();

            List<ReportExportTypeFiles> mappedExportTypes = null;

            try
            {
                mappedExportTypes = await VMService.DataService.ReportMaintainerService.GetMappedExportTypesForReport(new GetMappedExportTypesForReportRequest()
                {
                    ReportId = reportId
                }, token);
            }
            catch (System.OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (mappedExportTypes != null && mappedExportTypes.Any())
            {
                // Only mapped items get ReportId at load time; available items receive it when
                // AddExportType moves them across.
                MappedExportTypes.AddRange(mappedExportTypes.Select(x =>
                     new ReportExportTypeFilesViewModel(x, NavigationContext)
                     { ReportId = _reportId }).ToList());
            }
        }

        #endregion GetData

        #region Commands

        /// <summary>
        /// The selected items go to the mapped collection's MapSelectedItems, and then every mapped
        /// item, not only the new ones, is stamped with the current report id.
        /// </summary>
        private void AddExportType(IEnumerable selectedReportTypes)
        {
            if (MappedExportTypes == null)
            {
                return;
            }

            MappedExportTypes.MapSelectedItems(selectedReportTypes);

            foreach (var exportType in MappedExportTypes)
            {
                exportType.ReportId = _reportId;
            }
        }

        /// <summary>
        /// The command parameter is ignored. The command is enabled when the available list has at
        /// least one selected ReportExportTypeFilesViewModel.
        /// </summary>
        private bool CanAddExportType(IEnumerable selectedReportTypes) =>
            AvailableExportTypes != null
               && AvailableExportTypes.SelectedItems != null
               && AvailableExportTypes.SelectedItems.OfType<ReportExportTypeFilesViewModel>().Any();

        /// <summary>
        /// Mirror of AddExportType, except that ReportId is not reset on the items moved back to
        /// the available list.
        /// </summary>
        private void RemoveExportType(IEnumerable selectedReportTypes)
        {
            if (AvailableExportTypes == null)
            {
                return;
            }

            AvailableExportTypes.MapSelectedItems(selectedReportTypes);
        }

        /// <summary>
        /// Like CanAddExportType, but it checks the mapped list's selection.
        /// </summary>
        private bool CanRemoveExportType(IEnumerable selectedReportTypes) =>
            MappedExportTypes != null
               && MappedExportTypes.SelectedItems != null
               && MappedExportTypes.SelectedItems.OfType<ReportExportTypeFilesViewModel>().Any();

        /// <summary>
        /// The returned task is discarded, so the command returns before the save finishes.
        /// </summary>
        private void Save()
        {
            var token = GetCurrentCancellationToken();
            _ = SaveAsync(token);
        }

        private async Task SaveAsync(CancellationToken token)
        {
            var isSuccess = false;
            // The list of mapped entities is built here, before the await, so items moved after
            // this point are not part of this request.
            var exportTypes = MappedExportTypes.Select(x => x.Entity).ToList();

            AddIsBusy();

            try
            {
                isSuccess = await VMService.DataService.ReportMaintainerService.SaveReportExportTypeFiles(new SaveReportExportTypeFilesRequest()
                {
                    ReportId = _reportId,
                    ExportTypeFiles = exportTypes
                }, token);
            }
            catch (System.OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A cancelled save leaves isSuccess false, so it is reported as a failure. The dialog
            // closes only after a successful save; on failure it stays open with its edits.
            if (isSuccess)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Export types saved successfully");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Export types save failed");
            }
        }

        /// <summary>
        /// Save is enabled when either collection is dirty or the shared navigation context is
        /// dirty, and only while both collections exist.
        /// </summary>
        private bool CanSave() => AvailableExportTypes != null && MappedExportTypes != null &&
            (MappedExportTypes.IsDirty || AvailableExportTypes.IsDirty || NavigationContext.IsDirty);

        #endregion Commands

        /// <summary>
        ///     Performs view model cleanup for disposable members.
        /// </summary>
        public override void Cleanup()
        {
            // Handlers attached in Initialise are detached before each collection's own Cleanup
            // runs. MappedExportTypes is still set at this point, so the method-group reference
            // can be formed.
            if (AvailableExportTypes != null)
            {
                AvailableExportTypes.TransferMapping -= MappedExportTypes.UnmapSelectedItems;
                AvailableExportTypes.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableExportTypes.Cleanup();
            }

            if (MappedExportTypes != null)
            {
                MappedExportTypes.TransferMapping -= MappedExportTypes.UnmapSelectedItems;
                MappedExportTypes.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedExportTypes.Cleanup();
            }

            // Nulled through the setters, so bindings get change notifications and the Can*
            // methods see null afterwards.
            AvailableExportTypes = null;
            MappedExportTypes = null;

            // Clearing the backing fields means the next read of each command property creates a
            // new RelayCommand.
            _addExportTypeCommand = null;
            _removeExportyTypeCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
