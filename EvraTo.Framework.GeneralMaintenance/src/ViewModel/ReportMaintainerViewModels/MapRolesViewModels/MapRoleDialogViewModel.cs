/*
 * Lets the user move role lookups between an available list and a mapped list for one report, then
 * saves the mapped set. Initialise builds the two lists, points each list's TransferMapping at the
 * other's UnmapSelectedItems, and hooks selection changes to command re-evaluation. Refresh takes
 * the report id and name from a string dictionary and fills both lists from two concurrent
 * requests. Saving sends the identifiers of all mapped roles, and a successful result alerts,
 * clears dirty state and closes. Cleanup detaches the handlers and releases the lists and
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

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.MapRolesViewModels
{
    public class MapRoleDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Assigned in ExtractParameters and sent with both load requests and the save request.
        /// </summary>
        private string _reportId;
        private string _reportName;
        private MappingCollectionViewModel _availableRolesList;
        private MappingCollectionViewModel _mappedRolesList;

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
        public MappingCollectionViewModel AvailableRolesList
        {
            get
            {
                return _availableRolesList;
            }
            set
            {
                Set(() => AvailableRolesList, ref _availableRolesList, value);
            }
        }
        public MappingCollectionViewModel MappedRolesList
        {
            get
            {
                return _mappedRolesList;
            }
            set
            {
                Set(() => MappedRolesList, ref _mappedRolesList, value);
            }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. Cleanup nulls it, and RaiseCommandChanges only notifies
                // commands that exist.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand<IEnumerable> _addRolesCommand;
        public RelayCommand<IEnumerable> AddRolesCommand
        {
            get
            {
                return _addRolesCommand ?? (_addRolesCommand = new RelayCommand<IEnumerable>(AddRoles, CanAddRoles));
            }
        }

        private RelayCommand<IEnumerable> _removeRolesCommand;
        public RelayCommand<IEnumerable> RemoveRolesCommand
        {
            get
            {
                return _removeRolesCommand ?? (_removeRolesCommand = new RelayCommand<IEnumerable>(RemoveRoles, CanRemoveRoles));
            }
        }

        #endregion Commands

        #region Constructors
        /// <summary>
        /// In the designer only a sample report name is set. The role lists stay null until
        /// Initialise runs.
        /// </summary>
        public MapRoleDialogViewModel() : base("Map Roles", "Map Roles")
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
            AvailableRolesList = new MappingCollectionViewModel(NavigationContext);
            MappedRolesList = new MappingCollectionViewModel(NavigationContext);

            // Crosswise wiring: the available list's TransferMapping goes to the mapped list's
            // UnmapSelectedItems, and the mapped list's goes to the available list's.
            AvailableRolesList.TransferMapping += MappedRolesList.UnmapSelectedItems;
            MappedRolesList.TransferMapping += AvailableRolesList.UnmapSelectedItems;

            // The add and remove predicates depend on each list's SelectedItems, so selection
            // changes must re-raise CanExecute for all three commands.
            AvailableRolesList.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedRolesList.OnSelectedItemsChanged += RaiseCommandChanges;
        }

        protected override async void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            AddIsBusy();
            CancellationToken cancelToken = GetCurrentCancellationToken();

            try
            {
                // Both loads share one cancellation token and run together. Swallowing the
                // cancellation keeps the RemoveIsBusy call below reachable.
                await Task.WhenAll(GetAvailableRoles(_reportId, cancelToken), GetMappedRoles(_reportId, cancelToken));

            }
            catch (OperationCanceledException)
            { }

            RemoveIsBusy();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            if (_addRolesCommand != null)
                _addRolesCommand.RaiseCanExecuteChanged();
            if (_removeRolesCommand != null)
                _removeRolesCommand.RaiseCanExecuteChanged();
        }

        #endregion ViewModel/Loading/Unloading/Refresh

        #region Methods

        private void ExtractParameters(object parameter)
        {
            // Expects a Dictionary<string, string> with "ReportId" and "ReportName" keys. A
            // different type gives null from the cast, and a missing key throws
            // KeyNotFoundException.
            var parameters = parameter as Dictionary<string, string>;
            _reportId = parameters["ReportId"];
            ReportName = parameters["ReportName"];
        }

        private async Task GetAvailableRoles(string reportId, CancellationToken token)
        {
            List<Lookup> availableRoles = await VMService.DataService.ReportMaintainerService.GetAvailableRoleForReport(new GetAvailableRoleForReportRequest
            {
                ReportId = reportId
            }, token);
            // Nothing is added when the service returns null or an empty list. Otherwise the
            // wrapped lookups are appended to the list.
            if (availableRoles != null && availableRoles.Any())
            {
                AvailableRolesList.AddRange(availableRoles.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        private async Task GetMappedRoles(string reportId, CancellationToken token)
        {
            List<Lookup> mappedRoles = await VMService.DataService.ReportMaintainerService.GetMappedRoleForReport(new GetMappedRoleForReportRequest
            {
                ReportId = reportId
            }, token);
            if (mappedRoles != null && mappedRoles.Any())
            {
                MappedRolesList.AddRange(mappedRoles.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        private void Save()
        {
            // Not awaited: the command returns immediately while SaveRolesForReport runs on and
            // manages busy state, alerts and closing.
            var t = SaveRolesForReport();
        }

        private bool CanSave()
        {
            // Enabled only when both lists exist and either one is dirty.
            return AvailableRolesList != null && MappedRolesList != null && (MappedRolesList.IsDirty || AvailableRolesList.IsDirty);
        }

        private void AddRoles(IEnumerable selectedRoles)
        {
            // Maps the command parameter into the mapped list, then re-raises CanExecute since
            // contents and dirty state may have changed.
            if (MappedRolesList != null)
                MappedRolesList.MapSelectedItems(selectedRoles);
            RaiseCommandChanges();
        }
        private bool CanAddRoles(IEnumerable selectedRoles)
        {
            // Ignores its argument and checks the available list's own selection for at least one
            // LookupViewModel.
            return AvailableRolesList != null && AvailableRolesList.SelectedItems != null && AvailableRolesList.SelectedItems.OfType<LookupViewModel>().Any();
        }

        private void RemoveRoles(IEnumerable selectedRoles)
        {
            // Mirror of AddRoles: items return by being mapped into the available list.
            if (AvailableRolesList != null)
                AvailableRolesList.MapSelectedItems(selectedRoles);
        }
        private bool CanRemoveRoles(IEnumerable selectedRoles)
        {
            return MappedRolesList != null && MappedRolesList.SelectedItems != null && MappedRolesList.SelectedItems.OfType<LookupViewModel>().Any();
        }

        private async Task SaveRolesForReport()
        {
            CancellationToken token = GetCurrentCancellationToken();
            // Snapshot of every mapped role identifier, the full set rather than the changes,
            // taken before the await.
            List<string> mappedRoleIds = MappedRolesList.Select(x =>x.Identifier).ToList();
            // Overwritten by the service result before it is read. The cancelled path returns
            // before the check.
            bool isSuccessful = false;
            AddIsBusy();
            try
            {
                isSuccessful = await VMService.DataService.ReportMaintainerService.MapRolesToReport(new MapRolesToReportRequest
                {
                    ReportId = _reportId,
                    RoleIds = mappedRoleIds
                }, token);
            }
            catch (OperationCanceledException)
            {
                // The finally block still runs on this return, so busy state is removed on
                // cancellation too.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            // The confirmation, dirty reset and close run only when the call completed without
            // being cancelled and reported success. On failure the dialog stays open with its
            // edits, so the user can retry.
            if (isSuccessful)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Roles mapped successfully.");
                ClearIsDirty();
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to map role/s for selected report.");
            }
        }

        #region Cleanup

        public override void Cleanup()
        {
            if (AvailableRolesList != null)
            {
                // Each handler is detached with the method group Initialise attached, since
                // delegate removal matches target and method. This is done before the list's own
                // Cleanup.
                AvailableRolesList.TransferMapping -= MappedRolesList.UnmapSelectedItems;
                AvailableRolesList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableRolesList.Cleanup();
            }
            if (MappedRolesList != null)
            {
                MappedRolesList.TransferMapping -= AvailableRolesList.UnmapSelectedItems;
                MappedRolesList.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedRolesList.Cleanup();
            }

            // Nulling the lists and command fields lets the getters recreate commands on later
            // access. The predicates' null checks handle the cleared lists.
            AvailableRolesList = null;
            MappedRolesList = null;
            _addRolesCommand = null;
            _removeRolesCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup

        #endregion Methods
    }
}
