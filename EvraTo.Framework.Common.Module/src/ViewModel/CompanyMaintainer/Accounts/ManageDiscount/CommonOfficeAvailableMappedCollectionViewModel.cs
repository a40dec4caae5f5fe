/*
 * Splits the fetched offices into two lists: this collection holds the available (unmapped)
 * offices, and a nested instance of the same type, MappedOffices, holds the mapped ones.
 * RefreshCollection fetches the offices, creates MappedOffices if it does not exist yet, and fills
 * the two lists from the constructor's id list and all-offices flag. AddCommand moves the selected
 * available offices into MappedOffices, and DeleteCommand moves selected mapped offices back. Both
 * commands only become useful after RefreshCollection, because that is where MappedOffices is
 * created and where the selection callbacks of both lists are wired to re-query the commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts.ManageDiscount
{
    public partial class CommonOfficeAvailableMappedCollectionViewModel : SpecialisedObservableCollection<CompanySearchResponseViewModel>
    {
        /// <summary>
        /// Ids of offices that start in the mapped list; the constructor stores the caller's list
        /// object, so Cleanup clearing it also empties the caller's list.
        /// </summary>
        private List<string> _mappedOfficesIds;
        /// <summary>
        /// When true, every office is mapped and both Add and Delete stay disabled; AddItems can
        /// set it once no available office remains.
        /// </summary>
        private bool _isForAllOffices;
        private CommonOfficeAvailableMappedCollectionViewModel _mappedOffices;
        /// <summary>
        /// Caller-supplied callback run after each move so the owner can re-check its own commands.
        /// </summary>
        private Action _raiseCommandChanges;
        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand
                    ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }
        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand
                    ?? (_addCommand = new RelayCommand(AddItems, CanAdd));
            }
        }
        public CommonOfficeAvailableMappedCollectionViewModel(INavigationContext context, List<string> mappedOfficesIds, bool isForAllOffices, Action raiseCommandChanges) : base(context)
        {
            _isForAllOffices = isForAllOffices;
            _mappedOfficesIds = mappedOfficesIds;
            _raiseCommandChanges = raiseCommandChanges;
        }

        /// <summary>
        /// Each call makes a new cancellation token; a cancelled fetch leaves availableOffices
        /// null, so only the MappedOffices creation and callback wiring below still happen.
        /// </summary>
        public async Task RefreshCollection()
        {
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            List<CompanySearchResponse> availableOffices = null;
            try
            {
                availableOffices = await this.VMService.DataService.PurchasingDataserviceAPI.GetCreditDaysResponsibleOffices(token);
            }
            catch (OperationCanceledException)
            {
            }
            this.AddIsBusy();
            if (MappedOffices == null)
            {
                // The nested list gets no ids and false, and its callback is this instance's
                // RaiseCommandChanges, so changes made through it re-query this instance's Add and
                // Delete.
                this.MappedOffices = new CommonOfficeAvailableMappedCollectionViewModel(this.NavigationContext, null, false, RaiseCommandChanges);
            }
            if (availableOffices != null && availableOffices.Any())
            {
                if (this._isForAllOffices)
                {
                    // In all-offices mode every fetched office goes to the mapped list and none
                    // stays available.
                    this.MappedOffices.AddRange(availableOffices.Select(y => new CompanySearchResponseViewModel(y, this.NavigationContext)));
                }
                else
                {
                    if (_mappedOfficesIds != null && _mappedOfficesIds.Any())
                    {
                        this.MappedOffices.AddRange(availableOffices.Where(x => _mappedOfficesIds.Any(z => z == x.CompanyId)).Select(y => new CompanySearchResponseViewModel(y, this.NavigationContext)));
                        // This runs on every item in MappedOffices at this point, not only the
                        // ones just added.
                        this.MappedOffices.ToList().ForEach(x => x.SetStartMarkDirty());
                    }
                    // Must run after the mapped list is filled, since an office counts as
                    // available only if no mapped item has its CompanyId.
                    this.AddRange(availableOffices.Where(x => !MappedOffices.Any(z => z.CompanyId == x.CompanyId)).Select(y => new CompanySearchResponseViewModel(y, this.NavigationContext)));
                }
            }
            this.RemoveIsBusy();
            // A selection change in either list re-evaluates both commands.
            this.OnSelectedItemsChanged = RaiseCommandChanges;
            this.MappedOffices.OnSelectedItemsChanged = RaiseCommandChanges;
        }

        private bool CanAdd()
        {
            // Add needs at least one available office, at least one of them selected, and must not
            // be in all-offices mode.
            return Items != null && Items.Any() && SelectedItems != null && SelectedItems.Any() && !this._isForAllOffices;
        }

        private bool CanDelete()
        {
            // Delete mirrors CanAdd, but checks the mapped list and its selection.
            return MappedOffices != null && MappedOffices.Any() && MappedOffices.SelectedItems != null && MappedOffices.SelectedItems.Any() && !this._isForAllOffices;
        }

        private void Delete()
        {
            // The guard repeats the CanExecute check, because the command may run after state has
            // changed.
            if (this.CanDelete())
            {
                // Selected items are copied back to the available list before they are removed,
                // while MappedOffices.SelectedItems still names them.
                this.AddRange(MappedOffices.SelectedItems);
                this.AddIsDirty();
                MappedOffices.RemoveRange(MappedOffices.SelectedItems);

                if (_raiseCommandChanges != null)
                {
                    _raiseCommandChanges();
                }
            }
        }

        private void AddItems()
        {
            if (this.CanAdd())
            {
                this.MappedOffices.AddRange(SelectedItems);
                this.AddIsDirty();
                RemoveRange(SelectedItems);

                // Example: with three available offices all selected and added, Items becomes
                // empty, so the flag turns true and both commands disable.
                this._isForAllOffices = !this.Items.Any();

                if (_raiseCommandChanges != null)
                {
                    _raiseCommandChanges();
                }
            }
        }

        private void RaiseCommandChanges()
        {
            if (this.DeleteCommand != null)
            {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }
            if (this.AddCommand != null)
            {
                this.AddCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Releases the commands, the callback and the nested list before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _addCommand = null;
            _deleteCommand = null;
            _raiseCommandChanges = null;
            if (_mappedOffices != null)
            {
                _mappedOffices.Cleanup();
                _mappedOffices = null;
            }
            if (_mappedOfficesIds != null)
            {
                _mappedOfficesIds.Clear();
                _mappedOfficesIds = null;
            }
            base.Cleanup();
        }

        public CommonOfficeAvailableMappedCollectionViewModel MappedOffices
        {
            get { return _mappedOffices; }
            set
            {
                _mappedOffices = value;
                RaisePropertyChanged(() => MappedOffices);
            }
        }
    }
}
