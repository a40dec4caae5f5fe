/*
 * Lists the ports mapped to one company and drives mapping and unmapping from that list. Refresh
 * loads the ports by CompanyId. Mapping opens a navigation dialog with RefreshParentAfterSave as
 * its callback. Unmapping asks for confirmation, then saves the ports that remain rather than the
 * ones removed: the listed items minus the selection. After the save it alerts, reloads and clears
 * dirty. Both commands are disabled when the read-only flag given to the constructor is set, and
 * unmapping also needs a selection.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CoveredPorts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.Model.Purchasing;

    public partial class CommonCoveredPortsCollectionViewModel : BaseEntityCollection<CompanyPortsViewModel>
    {
        /// <summary>
        /// Set only by the constructor, so the read-only state of both commands is fixed for this
        /// instance's lifetime.
        /// </summary>
        private bool _isInReadOnly;
        private string _companyId;
        
        private RelayCommand _mapPortsCommand;
        private RelayCommand _unMapPortsCommand;

        public RelayCommand MapPortsCommand
        {
            get
            {
                // Created once on first access, with CanMapPorts as its enable check.
                return _mapPortsCommand ?? (_mapPortsCommand = new RelayCommand(this.MapPorts, this.CanMapPorts));
            }
        }
        public RelayCommand UnMapPortsCommand
        {
            get
            {
                return _unMapPortsCommand ?? (_unMapPortsCommand = new RelayCommand(this.UnMapPorts, this.UnCanMapPorts));
            }
        }

        public CommonCoveredPortsCollectionViewModel(INavigationContext context, string companyId, bool isInReadOnly)
            : base(context)
        {
            this.CompanyId = companyId;         
            this._isInReadOnly = isInReadOnly;
        }

        private void MapPorts()
        {
            VMService.ModuleNavigationService.Common.CommonNavigationMapCompanyPorts(this.NavigationContext, this.CompanyId, this.RefreshParentAfterSave);
        }

        /// <summary>
        /// Reloads the covered ports once the map dialog has saved, as after an unmap.
        /// </summary>
        private void RefreshParentAfterSave()
        {
            this.Refresh();
            this.ClearIsDirty();
        }

        private bool CanMapPorts()
        {
            return !this._isInReadOnly;
        }
        private void UnMapPorts()
        {
            VMService.DialogService.Confirm("Are you sure you want to unmap selected ports(s)", this.UnMapCompanyPorts);
        }

        private void UnMapCompanyPorts(bool? confirmed)
        {
            // Only an explicit yes proceeds. A no or a dismissed dialog (null) does nothing.
            if (confirmed.HasValue == true && confirmed.Value == true)
            {
                List<CompanyPortsViewModel> presentPorts = new List<CompanyPortsViewModel>();

                if (this.SelectedItems != null && this.SelectedItems.Any())
                {
                    // The keep-list is every listed port that is not selected. For example, with
                    // items A, B and C and B selected, the keep-list is A and C.
                    presentPorts.AddRange(this.Items.Except(this.SelectedItems));
                }

                if (presentPorts.Any())
                {
                    // The ids come from each view model's Entity.PrtId.
                    var portIdsToKeep = presentPorts.Select(x =>x.Entity.PrtId).ToList();

                    this.SaveUnMapCompanyPorts(portIdsToKeep);
                }
                else
                {
                    // When every item is selected the keep-list is empty, and null is sent instead
                    // of an empty list.
                    this.SaveUnMapCompanyPorts(null);
                }
            }
        }

        private async Task SaveUnMapCompanyPorts(List<string> mapPorts)
        {
            bool result = false;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            // The token is read after the release, so this save uses whatever token is current
            // afterwards.
            var token = this.GetCurrentCancellationToken();
            try
            {
                SaveCompanyPortsRequest request = new SaveCompanyPortsRequest()
                {
                    CompanyId = this._companyId , PostIds = mapPorts
                };
                result = await VMService.DataService.PurchasingDataserviceAPI.SaveCompanyPorts(request, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // result stays false if the save is cancelled, so a cancelled save shows the error
            // alert.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Port(s) unmapped successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Could not unmap port(s).");
            }

            // Reloads from the service whatever the outcome, so the list matches what was stored.
            this.Refresh();
            this.ClearIsDirty();
        }

        private bool UnCanMapPorts()
        {
            // Unmap needs at least one selected port and an editable view.
            return this.SelectedItems != null && this.SelectedItems.Any() && !this._isInReadOnly;
        }

        protected override async Task Refresh(CancellationToken token)

        {
            this.AddIsBusy();
            try
            {
                var mappedPorts = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPorts(this.CompanyId, token);
                // A null or empty result adds nothing and only sets IsInitialLoad to false.
                if (mappedPorts != null && mappedPorts.Any())
                {
                    this.AddRange(mappedPorts.Select(company => new CompanyPortsViewModel(company, this.NavigationContext)).ToList());
                }
                else
                {
                    this.IsInitialLoad = false;
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                // Inside a finally block, so this runs whatever is thrown.
                this.RemoveIsBusy();
            }
        }

        protected override void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed, so this check always passes.
            // MapPortsCommand is not raised because its condition depends only on the fixed
            // read-only flag.
            if (UnMapPortsCommand != null)
            {
                UnMapPortsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Setting this only raises PropertyChanged. A reload needs a separate Refresh call, which
        /// the covered-ports tab makes.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }
    }
}
