/*
 * Wraps an available catalogue entry for binding and editing, and loads the suppliers mapped to
 * that catalogue on request. Entity properties delegate to the wrapped response and write back and
 * mark dirty only on a real change. The mapping lists and flags are held on the wrapper itself and
 * never mark it dirty. GetSupplierListCommand calls GetSupplierList, which fills SupplierList once
 * per wrapper for the catalogue's CatId under the shared cancellation token and busy counter.
 * Cleanup releases the supplier list and the cached command before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AvailableCatalogResponseViewModel : BaseEntityWrapper<AvailableCatalogResponse>
    {
        /// <summary>
        /// Forwards the caller's isStartMarkingDirty value to the base with two fixed flags: false
        /// before it and true after it.
        /// </summary>
        public AvailableCatalogResponseViewModel(AvailableCatalogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a wrapper with no entity passed in; while no entity is present, the entity
        /// getters return null, false or no value and their setters do nothing.
        /// </summary>
        public AvailableCatalogResponseViewModel()
        {
        }

        public AvailableCatalogResponseViewModel(AvailableCatalogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Private Variables

        private SpecialisedObservableCollection<CatalogSupplierDetailsViewModel> _supplierList;
        private List<string> _mappedComponents;
        private List<string> _systemAreas;
        private bool _areComponentMapped;
        private bool _areSystemAreasMapped;
        private bool _isBelvitoCatalog;
        #endregion

        #region Properties

        #region Entity Properties

        /// <summary>
        /// Gets or sets the names of the components the catalogue is mapped to.
        /// </summary>
        public List<string> MappedComponents
        {
            get { return _mappedComponents; }
            // MvvmLight's Set stores and notifies only when the new value differs under the
            // default comparer, which for a list means a different instance; changing the list's
            // contents raises nothing.
            set { Set(() => MappedComponents, ref _mappedComponents, value); }
        }

        /// <summary>
        /// Gets or sets the names of the system areas the catalogue is mapped to.
        /// </summary>
        public List<string> SystemAreas
        {
            get { return _systemAreas; }
            // Like MappedComponents, this is held on the wrapper rather than the entity, so
            // assigning it never marks the wrapper dirty.
            set { Set(() => SystemAreas, ref _systemAreas, value); }
        }

        /// <summary>
        /// Gets or sets CatId.
        /// </summary>
        public string CatId
        {
            get => Entity?.CatId;
            set
            {
                if (Entity != null)
                {
                    // Only a value that differs from the stored one is written and marks the
                    // wrapper dirty; the notification below is raised whenever an entity is
                    // present.
                    if (!object.Equals(Entity.CatId, value))
                    {
                        Entity.CatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CatId);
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
        /// Gets or sets ComponentName.
        /// </summary>
        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets SystemAreaName.
        /// </summary>
        public string SystemAreaName
        {
            get => Entity?.SystemAreaName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsContracted.
        /// </summary>
        public bool IsContracted
        {
            // Reads as false when no entity is wrapped.
            get => Entity?.IsContracted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContracted, value))
                    {
                        Entity.IsContracted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsContracted);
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
                    // Nullable dates compare equal when both are null or when their ticks match,
                    // whatever their Kind.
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


        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets GoToMarketPlace.
        /// </summary>
        public bool? GoToMarketPlace
        {
            // A three-state value: null, false and true are all distinct, so moving from null to
            // false counts as a change.
            get => Entity?.GoToMarketPlace;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GoToMarketPlace, value))
                    {
                        Entity.GoToMarketPlace = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GoToMarketPlace);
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
                // The async lambda becomes an async void delegate, so an exception rethrown by
                // GetSupplierList is raised on the calling synchronisation context rather than
                // returned to the command's caller.
                return _getSupplierListCommand ?? (_getSupplierListCommand = new RelayCommand(async () => await GetSupplierList()));
            }
        }

        async Task GetSupplierList()
        {
            // The load runs at most once while SupplierList is set; a second execution during or
            // after a load does nothing.
            if (SupplierList == null)
            {
                // Assigned before the request is awaited, so bindings get an empty list straight
                // away and the guard above already blocks repeat executions.
                SupplierList = new SpecialisedObservableCollection<CatalogSupplierDetailsViewModel>();

                List<CatalogSupplierDetails> CatalogsSuppliers = null;
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // ExcludeExpiredSuppliers is false, so the request does not filter out expired
                    // suppliers.
                    CatalogsSuppliers = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogueMappedSuppliers(
                                                              new GetCatalogueMappedSuppliersRequest() { CatalogueId = CatId, ExcludeExpiredSuppliers = false },
                                                              cancelToken);
                }
                catch (OperationCanceledException) { }
                catch (Exception)
                {
                    // A failed load clears SupplierList so a later execution can request it again.
                    SupplierList = null;
                    throw;
                }
                finally
                {
                    // Only cancellation is swallowed; the busy count is released whatever the
                    // outcome of the call.
                    RemoveIsBusy();
                }

                // A cancelled or empty result leaves the empty SupplierList in place, and because
                // it is no longer null the load is not retried.
                if (CatalogsSuppliers != null && CatalogsSuppliers.Any())
                {
                    // Each supplier record is wrapped in its own view model that shares this
                    // wrapper's navigation context, and all of them are added in one AddRange
                    // call.
                    SupplierList.AddRange(CatalogsSuppliers.Select(x => new CatalogSupplierDetailsViewModel(x, NavigationContext)).ToList());
                }
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the supplier view models first, then the cached command, and calls the base
        /// cleanup last.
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
        /// The setter notifies on every assignment without an equality check, and assigning null
        /// reopens GetSupplierList's guard.
        /// </summary>
        public SpecialisedObservableCollection<CatalogSupplierDetailsViewModel> SupplierList
        {
            get { return _supplierList; }
            set
            {
                _supplierList = value;
                RaisePropertyChanged(() => SupplierList);
            }
        }

        /// <summary>
        /// A plain flag on the wrapper, not stored on the entity; it notifies on every assignment.
        /// </summary>
        public bool IsBelvitoCatalog
        {
            get { return _isBelvitoCatalog; }
            set
            {
                _isBelvitoCatalog = value;
                RaisePropertyChanged(() => IsBelvitoCatalog);
            }
        }


        private bool _areComponentMappedValue;

        public bool AreComponentMapped
        {
            get { return _areComponentMappedValue; }
            // Set notifies only when the value changes; this flag lives on the wrapper and does
            // not mark it dirty.
            set { Set(() => AreComponentMapped, ref _areComponentMappedValue, value); }
        }

        private bool _areSystemAreasMappedValue;

        public bool AreSystemAreasMapped
        {
            get { return _areSystemAreasMappedValue; }
            // Same as AreComponentMapped: stored on the wrapper and notified only on change.
            set { Set(() => AreSystemAreasMapped, ref _areSystemAreasMappedValue, value); }
        }

    }
}
