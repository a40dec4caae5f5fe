/*
 * Wraps a VesselSupplierDetails entity for binding, exposing its supplier, count and location
 * fields and loading the supplier's company details on demand. Each entity-backed property reads
 * through to the entity, writes only when an entity is present, flags the wrapper dirty only on a
 * real change and raises change notification after any write attempt. GetCompanyDetailCommand
 * starts an asynchronous fetch that raises the busy count, replaces the current cancellation
 * token, stores the result in Company and lowers the count again. Cleanup releases the order list
 * and drops the callback, company and command, and only then hands over to the base cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselSupplierDetailsViewModel : BaseEntityWrapper<VesselSupplierDetails>
    {
        private Action _onNavigationChanged;
        private CompanyEntityDetails _company;
        private SpecialisedObservableCollection<WarehouseOrderDetailsViewModel>
            _selectedSupplierOrderList;
        private GalaSoft.MvvmLight.Command.RelayCommand<string> _getCompanyDetailCommand;

        /// <summary>
        /// With no entity the getter yields null and the setter does nothing, not even raising a
        /// notification. When the new value equals the stored one, dirtiness is left alone but
        /// PropertyChanged still fires, so bindings re-read it.
        /// </summary>
        public string SupplierId
        {
            get => Entity?.SupplierId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }

        public string SupplierName
        {
            get => Entity?.SupplierName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no entity, because the nullable result of Entity?.OXOrderCount
        /// falls back to default(int).
        /// </summary>
        public int OXOrderCount
        {
            get => Entity?.OXOrderCount ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OXOrderCount, value))
                    {
                        Entity.OXOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OXOrderCount);
                }
            }
        }

        public string CountryCode
        {
            get => Entity?.CountryCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }

        public string TownName
        {
            get => Entity?.TownName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TownName, value))
                    {
                        Entity.TownName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TownName);
                }
            }
        }

        private void GetCompanyDetail(string companyId)
        {
            // The returned task is discarded so the command returns at once; the result reaches
            // the view later through the Company setter.
            _ = GetCompanyDetailId(companyId);
        }

        private async Task GetCompanyDetailId(string companyId)
        {
            AddIsBusy();

            try
            {
                // The current token is released and a new one created before the request, and only
                // the new token is passed to the service.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                // Company is assigned only when the request completes; a cancelled request throws
                // before this assignment, so the previous company stays in place.
                Company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId,
                    cancelToken);
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                // Runs after success, cancellation and failure alike, so the busy count stays
                // balanced.
                RemoveIsBusy();
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand<string> GetCompanyDetailCommand
        {
            get
            {
                // Created on first read and cached; because Cleanup clears the field, a read after
                // Cleanup builds a fresh command.
                return _getCompanyDetailCommand ??= new GalaSoft.MvvmLight.Command.RelayCommand<string>(GetCompanyDetail);
            }
        }

        public override void Cleanup()
        {
            // The order list is cleaned before being nulled, and its setter raises PropertyChanged
            // so bound views let go of it.
            if (SelectedSupplierOrderList != null)
            {
                SelectedSupplierOrderList.Cleanup();
                SelectedSupplierOrderList = null;
            }

            if (_onNavigationChanged != null)
            {
                _onNavigationChanged = null;
            }

            if (Company != null)
            {
                Company = null;
            }

            if (_getCompanyDetailCommand != null)
            {
                _getCompanyDetailCommand = null;
            }

            // Base cleanup runs last, after this class has released everything it holds.
            base.Cleanup();
        }

        public CompanyEntityDetails Company
        {
            get { return _company; }
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }

        public SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> SelectedSupplierOrderList
        {
            get { return _selectedSupplierOrderList; }
            set
            {
                _selectedSupplierOrderList = value;
                RaisePropertyChanged(() => SelectedSupplierOrderList);
            }
        }
    }
}
