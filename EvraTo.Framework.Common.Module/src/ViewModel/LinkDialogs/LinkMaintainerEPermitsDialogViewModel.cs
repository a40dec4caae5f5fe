/*
 * Backs a dialog for choosing maintainer e-permits to link. RefreshAsync reads a callback and the
 * already-linked ids from the navigation parameter, then awaits GetMaintainerEPermitListAsync.
 * SetPermitsEnability marks entries whose EpmId is already linked as selected and disabled, so
 * CanAddEPermit and AddEPermit ignore them. AddEPermit hands only the newly chosen entities to the
 * callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkMaintainerEPermitsDialogViewModel : BaseNavigationViewModel
    {
        #region Private Properties

        /// <summary>
        /// Stays null unless the parameter is a MarineMaintenanceParameter; AddEPermit then calls
        /// CloseAfterSave without handing anything back.
        /// </summary>
        private Action<List<EPermitMaintainerResponse>> AddEPermitItemsAction;
        /// <summary>
        /// Matched against each EpmId by exact, case-sensitive string comparison.
        /// </summary>
        private List<string> _linkedEPermitIds;

        #endregion

        #region Public Properties

        private SpecialisedObservableCollection<EPermitMaintainerResponseViewModel> _maintainerEPermits;
        public SpecialisedObservableCollection<EPermitMaintainerResponseViewModel> MaintainerEPermits
        {
            get => _maintainerEPermits;
            set => Set(() => MaintainerEPermits, ref _maintainerEPermits, value);
        }

        private RelayCommand _addEPermitCommand;
        /// <summary>
        /// Created on first access; its enabled state is re-evaluated only when RaiseCommandChanges
        /// runs.
        /// </summary>
        public RelayCommand AddEPermitCommand => _addEPermitCommand ?? (_addEPermitCommand = new RelayCommand(AddEPermit, CanAddEPermit));

        #endregion

        #region Inherited Methods

        public async override Task RefreshAsync(object parameter)
        {
            // Runs first so the callback and linked ids are in place before the list is fetched.
            ExtractParameters(parameter);
            await GetMaintainerEPermitListAsync();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the backing field so the command is not created just to raise a change.
            if (_addEPermitCommand != null)
                AddEPermitCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        private void ExtractParameters(object parameter)
        {
            // For any other parameter type, both fields keep their earlier values.
            if (parameter is Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter)
            {
                var extractedParam = parameter as Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter;
                if (extractedParam != null)
                {
                    AddEPermitItemsAction = extractedParam.AddLinkedEPermitItemAction;
                    _linkedEPermitIds = extractedParam.ExistingIds;
                }
            }
        }

        private void SetPermitsEnability()
        {
            // With no linked ids, every entry keeps its current selection and enabled state.
            if (MaintainerEPermits != null && MaintainerEPermits.Any() && _linkedEPermitIds != null && _linkedEPermitIds.Any())
            {
                MaintainerEPermits.ToList().ForEach(y =>
                {
                    // With linked ids ["A","B"], an entry with EpmId "A" becomes selected and
                    // disabled; a blank EpmId never matches.
                    if (!string.IsNullOrWhiteSpace(y.EpmId) && _linkedEPermitIds.Contains(y.EpmId))
                    {
                        y.IsEnable = false;
                        y.IsSelected = true;
                    }
                });
            }
        }

        private bool CanAddEPermit()
        {
            // Already-linked entries are selected but disabled, so they alone do not enable the
            // command.
            return _maintainerEPermits != null && _maintainerEPermits.Any(type => type.IsSelected && type.IsEnable);
        }

        private void AddEPermit()
        {
            var linkedEPermits = _maintainerEPermits.Where(type => type.IsSelected && type.IsEnable).Select(y => y.Entity).ToList();
            if (linkedEPermits != null && linkedEPermits.Any())
            {
                if (AddEPermitItemsAction != null)
                {
                    AddEPermitItemsAction(linkedEPermits);
                }
                // Runs only when at least one new entry was selected, even if no callback was
                // supplied.
                CloseAfterSave();
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_maintainerEPermits != null)
            {
                _maintainerEPermits.Cleanup();
                // Clearing the field makes CanAddEPermit return false afterwards.
                _maintainerEPermits = null;
            }

            _addEPermitCommand = null;
            AddEPermitItemsAction = null;
            base.Cleanup();
        }

        #endregion
    }
}
