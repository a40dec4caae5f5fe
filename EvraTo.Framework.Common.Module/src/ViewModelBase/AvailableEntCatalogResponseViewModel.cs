/*
 * Wraps an entity catalogue entry for binding and editing, and loads the suppliers mapped to it by
 * EchId. Entity parameters delegate to the wrapped response and write back and mark dirty only
 * when the value actually changes. GetSupplierListCommand runs GetSupplierListAsync, which fetches
 * on every execution and replaces SupplierList with the new result. Cleanup releases the list and
 * the cached command before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityCatalogue;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AvailableEntCatalogResponseViewModel : BaseEntityWrapper<AvailableEntCatalogResponse>
    {
        #region Private Variables

        /// <summary>
        /// Owned by this wrapper; replaced on each load and cleaned up in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<EntCatalogueSupplierDetailsViewModel> _supplierList;

        #endregion

        #region Parameters

        #region Entity Parameters

        /// <summary>
        /// Gets or sets EchId.
        /// </summary>
        public string EchId
        {
            // EchId is the key sent to the supplier lookup, so changing it affects only the next
            // load; the current SupplierList is kept.
            get => Entity?.EchId;
            set
            {
                // With no entity the setter stores nothing and raises no notification.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EchId, value))
                    {
                        Entity.EchId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EchId);
                }
            }
        }

        /// <summary>
        /// Gets or sets CatalogName.
        /// </summary>
        public string CatalogName
        {
            get => Entity?.CatalogName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogName, value))
                    {
                        Entity.CatalogName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CatalogName);
                }
            }
        }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                if (Entity != null)
                {
                    // Two null dates compare equal; otherwise dates match on ticks and Kind is
                    // ignored.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public DateTime? ToDate
        {
            get => Entity?.ToDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets CatalogURL.
        /// </summary>
        public string CatalogURL
        {
            get => Entity?.CatalogURL;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogURL, value))
                    {
                        Entity.CatalogURL = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CatalogURL);
                }
            }
        }

        #endregion

        #endregion

        #region Commands
        private RelayCommand _getSupplierListCommand;
        public RelayCommand GetSupplierListCommand
        {
            get
            {
                // Created on first access and cached until Cleanup clears it.
                return _getSupplierListCommand ?? (_getSupplierListCommand = new RelayCommand(async () => await GetSupplierListAsync()));
            }
        }

        async Task GetSupplierListAsync()
        {
            // Takes the current cancellation token as it stands; no new token is created for this
            // load.
            var token = GetCurrentCancellationToken();
            List<EntCatalogueSupplierDetails> catalogsSuppliers = null;
            AddIsBusy();

            try
            {
                // Only cancellation is swallowed; any other exception lowers the busy count and is
                // rethrown, skipping the assignments below.
                catalogsSuppliers = await VMService.DataService.PurchasingDataserviceAPI.GetEntityCatalogueMappedSuppliers(EchId, token);
            }
            catch (OperationCanceledException) { }
            catch
            {
                RemoveIsBusy();
                throw;
            }

            // A cancelled load leaves catalogsSuppliers null, so it falls through to the
            // empty-list branch and still replaces SupplierList.
            if (catalogsSuppliers != null && catalogsSuppliers.Any())
            {
                // Each supplier record gets its own view model that shares this wrapper's
                // navigation context.
                SupplierList = new SpecialisedObservableCollection<EntCatalogueSupplierDetailsViewModel>(catalogsSuppliers.Select(x => new EntCatalogueSupplierDetailsViewModel(x, NavigationContext)).ToList());
            }
            else
            {
                // An empty collection rather than null, so bindings always receive a list after a
                // completed or cancelled load.
                SupplierList = new SpecialisedObservableCollection<EntCatalogueSupplierDetailsViewModel>();
            }
            // On a completed load, the busy count is lowered only after SupplierList has been assigned.
            RemoveIsBusy();
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the supplier view models, then the cached command, and calls the base cleanup
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (_supplierList != null)
            {
                _supplierList.Cleanup();
                _supplierList = null;
            }

            _getSupplierListCommand = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Notifies on every assignment with no equality check.
        /// </summary>
        public SpecialisedObservableCollection<EntCatalogueSupplierDetailsViewModel> SupplierList
        {
            get { return _supplierList; }
            set
            {
                _supplierList = value;
                RaisePropertyChanged(() => SupplierList);
            }
        }
    }
}
