/*
 * Wraps an authorised supplier record so a view can bind to and edit its fields, and loads the
 * supplier's company details on demand. Each entity property reads through to the wrapped entity
 * and, on a real change, writes back and marks the wrapper dirty. GetCompanyDetailCommand starts
 * GetCompanyDetailId, which fetches the company for CompanyId under the shared busy counter and
 * cancellation token and stores the result in Company. Cleanup releases the Company child and the
 * cached command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AuthorisedEntitySupplierViewModel : BaseEntityWrapper<AuthorisedEntitySupplier>
    {
        #region Private Variables
        /// <summary>
        /// Backing store for Company; this wrapper owns it and cleans it up in Cleanup.
        /// </summary>
        private CompanyEntityDetailsViewModel _company;
        #endregion

        #region Properties

        #region Entity Properties

        /// <summary>
        /// Gets or sets SupplierId.
        /// </summary>
        public string SupplierId
        {
            // Returns null when no entity is wrapped, so bindings show an empty value rather than
            // throwing.
            get => Entity?.SupplierId;
            set
            {
                // With no entity the setter is a no-op: nothing is stored and no change
                // notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by value with ordinal, case-sensitive rules,
                    // so "ab" to "AB" counts as a change, and null differs from an empty string.
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised whenever an entity exists, even when the value was unchanged and the
                    // dirty flag was not touched.
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }

        /// <summary>
        /// Gets or sets CompanyId.
        /// </summary>
        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets CurrencyId.
        /// </summary>
        public string CurrencyId
        {
            get => Entity?.CurrencyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets EsoExWorkDays.
        /// </summary>
        public int? EsoExWorkDays
        {
            get => Entity?.EsoExWorkDays;
            set
            {
                if (Entity != null)
                {
                    // Both nullable ints are boxed before comparison; two nulls compare equal,
                    // while null against 0 counts as a change.
                    if (!object.Equals(Entity.EsoExWorkDays, value))
                    {
                        Entity.EsoExWorkDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EsoExWorkDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets EsoTotalCost.
        /// </summary>
        public decimal? EsoTotalCost
        {
            get => Entity?.EsoTotalCost;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale: setting 2.00 over a stored 2.0 compares
                    // equal, so the entity keeps 2.0 and is not marked dirty.
                    if (!object.Equals(Entity.EsoTotalCost, value))
                    {
                        Entity.EsoTotalCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EsoTotalCost);
                }
            }
        }

        /// <summary>
        /// Gets or sets EsoFrieghtCost.
        /// </summary>
        public decimal? EsoFrieghtCost
        {
            get => Entity?.EsoFrieghtCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EsoFrieghtCost, value))
                    {
                        Entity.EsoFrieghtCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EsoFrieghtCost);
                }
            }
        }

        /// <summary>
        /// Gets or sets CompanyInfo.
        /// </summary>
        public EntitySupplierDeliveryDetails CompanyInfo
        {
            get => Entity?.CompanyInfo;
            set
            {
                if (Entity != null)
                {
                    // Compared through object.Equals, so unless the type overrides Equals, a
                    // different instance with identical contents is still written and marks the
                    // wrapper dirty.
                    if (!object.Equals(Entity.CompanyInfo, value))
                    {
                        Entity.CompanyInfo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyInfo);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsSupplierAuditCompleted.
        /// </summary>
        public bool IsSupplierAuditCompleted
        {
            // Reads as false when no entity is wrapped.
            get => Entity?.IsSupplierAuditCompleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSupplierAuditCompleted, value))
                    {
                        Entity.IsSupplierAuditCompleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSupplierAuditCompleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets SupplierAuditStartDate.
        /// </summary>
        public DateTime? SupplierAuditStartDate
        {
            get => Entity?.SupplierAuditStartDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs from the
                    // stored one only in its Kind is treated as unchanged and is not written.
                    if (!object.Equals(Entity.SupplierAuditStartDate, value))
                    {
                        Entity.SupplierAuditStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierAuditStartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets SupplierAuditEndDate.
        /// </summary>
        public DateTime? SupplierAuditEndDate
        {
            get => Entity?.SupplierAuditEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierAuditEndDate, value))
                    {
                        Entity.SupplierAuditEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierAuditEndDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets Notes.
        /// </summary>
        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        #endregion
        #endregion

        #region Commands

        private RelayCommand _getCompanyDetailCommand;
        public RelayCommand GetCompanyDetailCommand
        {
            get
            {
                // Created on first access and cached; Cleanup clears the cache, so a later access
                // builds a fresh command.
                return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand(GetCompanyDetail));
            }
        }

        /// <summary>
        /// Loads the supplier's company for its callout.
        /// </summary>
        private void GetCompanyDetail()
        {
            // The task is discarded, so the command returns at once and anything the load throws
            // is not observed here.
            _ = GetCompanyDetailId();
        }

        async Task GetCompanyDetailId()
        {

            // The load runs only when a company id is set and Company is still empty; every
            // completed attempt assigns Company, so later executions do nothing until Company is
            // cleared.
            if (!string.IsNullOrWhiteSpace(CompanyId) && Company == null)
            {
                EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails companyEntity = null;

                AddIsBusy();
                // Any earlier token is released before a new one is created for this request and
                // passed to the lookup.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    // Only cancellation is caught; any other exception skips the Company
                    // assignment, and the finally block still releases the busy count.
                    companyEntity = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(CompanyId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty lookup still produces an empty Company view model instead
                // of leaving Company null.
                if (companyEntity != null)
                {
                    Company = new CompanyEntityDetailsViewModel(companyEntity, NavigationContext);
                }
                else
                {
                    Company = new CompanyEntityDetailsViewModel(NavigationContext);
                }
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the Company child first, then drops the cached command, and calls the base
        /// cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_company != null)
            {
                _company.Cleanup();
                _company = null;
            }

            _getCompanyDetailCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Exposes the loaded company; the setter notifies on every assignment and, unlike the
        /// entity properties, never marks the wrapper dirty.
        /// </summary>
        public CompanyEntityDetailsViewModel Company
        {
            get { return _company; }
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }
    }
}
