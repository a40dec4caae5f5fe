/*
 * Lists vessels mapped for CII correction in a scrolling collection and opens the correction setup
 * dialog to add, edit or view one. GetItems fetches pages through the marine maintainer API using
 * the externally set Request. It copies the scroll request's page number into Request and returns
 * an empty result when Request is null, the load is cancelled or no rows come back. The Add, Edit
 * and View commands are built lazily, and their availability comes from CanAddEditCII and
 * SelectedItem. Each selection change re-evaluates the commands that already exist. Cleanup drops
 * Request and the commands, so later loads come back empty until Request is set again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer
{
    public partial class CIICorrectionDetailCollection : BaseScrollCollection<MappedCIIVesselsResponseViewModel>
    {
        #region Property Declarations

        /// <summary>
        /// Read by CanAdd and CanEdit; CanView ignores it.
        /// </summary>
        private bool _canAddEditCII;

        private EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer.MappedCIIVesselsRequest _request;
        #endregion Property Declarations

        #region Commands
        private RelayCommand _addCommand;

        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(ExecuteAdd, CanAdd));
            }
        }

        /// <summary>
        /// Add needs no selection, only the CanAddEditCII flag.
        /// </summary>
        private bool CanAdd()
        {
            return CanAddEditCII;
        }

        /// <summary>
        /// Executes Add
        /// </summary>
        private void ExecuteAdd()
        {
            // Add opens the setup dialog with no vessel chosen, ready for a new correction setup.
            MarineMaintenanceParameter param = new MarineMaintenanceParameter()
            {
                IsInViewMode = false
            };
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditCIICorrectionSetupDialogView(NavigationContext, param);
        }

        /// <summary>
        /// Executes Edit
        /// </summary>
        private void ExecuteEdit()
        {
            // Edit opens the setup dialog for the selected vessel in editable mode.
            MarineMaintenanceParameter param = new MarineMaintenanceParameter()
            {
                VesselId = SelectedItem == null ? null : SelectedItem.VesId,
                VesselName = SelectedItem == null ? null : SelectedItem.VesName,
                IsEdit = true,
                IsInViewMode = false
            };
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditCIICorrectionSetupDialogView(NavigationContext, param);
        }

        private RelayCommand _editCommand;

        private bool CanEdit()
        {
            // Edit needs both a selected vessel and CanAddEditCII.
            return SelectedItem != null && CanAddEditCII;
        }

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(ExecuteEdit, CanEdit));
            }
        }

        /// <summary>
        /// Executes View
        /// </summary>
        private void ExecuteView()
        {
            // Opens the same dialog as Edit, but with IsInViewMode true and IsEdit left at its
            // default. A null selection would send null vessel fields, though CanView requires a
            // selection.
            MarineMaintenanceParameter param = new MarineMaintenanceParameter()
            {
                VesselId = SelectedItem == null ? null : SelectedItem.VesId,
                VesselName = SelectedItem == null ? null : SelectedItem.VesName,
                IsInViewMode = true
            };
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditCIICorrectionSetupDialogView(NavigationContext, param);
        }

        private RelayCommand _viewCommand;

        private bool CanView()
        {
            // Requires only a selection, so View stays available when CanAddEditCII is false.
            return SelectedItem != null;
        }

        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(ExecuteView, CanView));
            }
        }

        protected override async Task<ScrollResult<List<MappedCIIVesselsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null unless the service call completes, which sends a missing Request and a
            // cancelled call to the empty result below.
            EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer.MappedCIIVesselsResponse>> pagedResponse = null;

            if (Request != null)
            {
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // released even on cancellation or a failing call. Exceptions other than
                // cancellation still propagate to the caller.
                AddIsBusy();
                try
                {
                    Request.PageNumber = request.PageNumber;
                    // The page size is fixed at 400 whatever size the scroll request asked for;
                    // for example, a request for page 2 of size 50 is sent as page 2 of size 400.
                    Request.PageSize = 400;
                    Request.PageRequest = request;
                    // Cancellation through the token surfaces as OperationCanceledException, which
                    // is swallowed below so a cancelled load simply yields no items.
                    pagedResponse = await VMService.DataService.SSMarineMaintainerAPI.GetCIIMappedVesselsPaged(Request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // An empty result list is treated like no response and gives the empty scroll result
            // rather than a zero-item page.
            if (pagedResponse != null && pagedResponse.Result != null && pagedResponse.Result.Any())
            {
                List<MappedCIIVesselsResponseViewModel> data = pagedResponse.Result.Select(x => new MappedCIIVesselsResponseViewModel(x, NavigationContext)).ToList();
                // The paging figures come from the server's response, not from the request that
                // was sent.
                return new ScrollResult<List<MappedCIIVesselsResponseViewModel>>(data, pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize, pagedResponse.PageNumber);
            }
            return ScrollResult<List<MappedCIIVesselsResponseViewModel>>.EmptyResult();
        }
        #endregion Commands

        #region Others
        private Action _onSelectedItemChanged;

        /// <summary>
        /// Edit and View depend on SelectedItem, so every selection change re-evaluates the
        /// commands after the optional callback runs.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (_onSelectedItemChanged != null)
            {
                _onSelectedItemChanged();
            }
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // Only commands already created are notified; checking the backing fields avoids
            // building a command through its getter just to raise an event.
            if (_addCommand != null)
            {
                this.AddCommand.RaiseCanExecuteChanged();
            }
            if (_editCommand != null)
            {
                this.EditCommand.RaiseCanExecuteChanged();
            }

            if (_viewCommand != null)
            {
                this.ViewCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            // With Request cleared, any later GetItems call returns the empty result. Clearing the
            // command fields means the getters build new commands if accessed again.
            _onSelectedItemChanged = null;
            Request = null;
            _addCommand = null;
            _editCommand = null;
            _viewCommand = null;
            base.Cleanup();
        }
        #endregion Others

        public bool CanAddEditCII
        {
            get { return _canAddEditCII; }
            set
            {
                // Change notification is raised even when the value is unchanged.
                _canAddEditCII = value;
                RaisePropertyChanged(() => CanAddEditCII);
            }
        }

        public EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer.MappedCIIVesselsRequest Request
        {
            get { return _request; }
            // GetItems changes PageNumber, PageSize and PageRequest on this same object during
            // every load.
            set
            {
                _request = value;
                RaisePropertyChanged(() => Request);
            }
        }
    }
}
