/*
 * Wraps a company-to-marketplace-supplier mapping entity for binding, exposing its fields as
 * change-notifying properties and loading the linked company's details on demand. Each entity
 * setter writes to the wrapped entity only when one is present, marks the wrapper dirty only when
 * the value actually differs, and raises property change either way. GetCompanyDetailCommand
 * starts the load: it skips blank company ids, cleans up any previous detail view model, fetches
 * the company under a fresh cancellation token while the busy counter is raised, and replaces
 * CompanyDetail with the loaded data or a blank detail. Cleanup releases the detail and the cached
 * command before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.MarketPlace
{
    public class CompanyMarketplaceSupplierMappingViewModel : BaseEntityWrapper<CompanyMarketplaceSupplierMapping>
    {
        #region Fields
        /// <summary>
        /// Detail view model for the company named by CmpId; it is replaced on each load and
        /// cleaned up both before replacement and in Cleanup.
        /// </summary>
        private CompanyEntityDetailsViewModel _companyDetail;
        private RelayCommand _getCompanyDetailCommand;
        #endregion Fields

        #region Properties

        public CompanyEntityDetailsViewModel CompanyDetail
        {
            get
            {
                return _companyDetail;
            }
            set
            {
                Set(() => this.CompanyDetail, ref _companyDetail, value);
            }
        }

        public RelayCommand GetCompanyDetailCommand
        {
            get
            {
                // Created lazily and cached, so bindings see the same command instance until
                // Cleanup clears the field.
                return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand(GetCompanyDetail));
            }
        }

        private async void GetCompanyDetail()
        {
            // A blank or whitespace company id means there is nothing to look up, so CompanyDetail
            // keeps whatever it held before.
            if (string.IsNullOrWhiteSpace(CmpId))
            {
                return;
            }

            // The command returns at the first await and the detail is filled in later; a failure
            // is raised to the application's error handling.
            await GetCompanyDetailAsync();
        }

        private async Task GetCompanyDetailAsync()
        {
            // The old detail is cleaned up and cleared first, so its resources are released even
            // if the new load fails, and the view shows nothing while loading.
            if (CompanyDetail != null)
            {
                CompanyDetail.Cleanup();
                CompanyDetail = null;
            }

            CompanyEntityDetails companyDetail = null;
            AddIsBusy();
            // The previous token is released before a new one is created, so each load runs under
            // its own token.
            ReleaseCurrentCancelationToken();

            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                companyDetail = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(this.CmpId, cancelToken);
            }
            catch (OperationCanceledException)// Throw in case of Parent User Control Changed
            {
            }
            catch (Exception)
            {
                // On any other error the view still gets a blank detail before the exception is
                // rethrown, so CompanyDetail is not left null after a failure.
                CompanyDetail = new CompanyEntityDetailsViewModel(NavigationContext); // Assigned a Blank Company ID.
                throw;
            }
            finally
            {
                // Runs on success, cancellation and error alike, so every AddIsBusy above is
                // matched by exactly one RemoveIsBusy.
                RemoveIsBusy();
            }


            // Reached after success or cancellation; a cancelled or empty lookup leaves
            // companyDetail null and falls through to the blank detail.
            if (companyDetail != null)
            {
                CompanyDetail = new CompanyEntityDetailsViewModel(companyDetail, NavigationContext);
            }
            else
            {
                CompanyDetail = new CompanyEntityDetailsViewModel(NavigationContext); // Assigned a Blank Company ID.
            }

        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// The backing field is written directly rather than through CompanyDetail, so no change
        /// notification is raised while tearing down; the detail is cleaned up before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_companyDetail != null)
            {
                _companyDetail.Cleanup();
                _companyDetail = null;
            }

            // Clearing the cached command means a later read of GetCompanyDetailCommand builds a
            // fresh one.
            _getCompanyDetailCommand = null;


            base.Cleanup();
        }
        #endregion Methods

        #region ENTITY PROPERTIES
        public string CamId
        {
            // Yields null when no entity is wrapped.
            get { return Entity?.CamId; }
            set
            {
                // With no entity the value is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // Equal values skip the dirty flag but still raise PropertyChanged; for
                    // example, setting the same id again notifies bindings without marking the
                    // wrapper changed.
                    if (!Object.Equals(Entity.CamId, value))
                    {
                        Entity.CamId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CamId);
                }
            }
        }


        public string CmpId
        {
            get { return Entity?.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CmpId, value))
                    {
                        // Changing the id does not reload CompanyDetail by itself; the command has
                        // to be run again.
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }


        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }


        public string MarketplaceMerchantId
        {
            get { return Entity?.MarketplaceMerchantId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MarketplaceMerchantId, value))
                    {
                        Entity.MarketplaceMerchantId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MarketplaceMerchantId);
                }
            }
        }


        public bool IsDeleted
        {
            // Reads false when no entity is wrapped.
            get { return Entity != null && Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }


        public string UpdatedBy
        {
            get { return Entity?.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }


        public DateTime UpdatedOn
        {
            // Reads default(DateTime), which is DateTime.MinValue, when no entity is wrapped.
            get { return Entity != null ? Entity.UpdatedOn : default; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both DateTime values and compares them by value, so
                    // assigning an identical timestamp does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        #endregion ENTITY PROPERTIES
    }
}
