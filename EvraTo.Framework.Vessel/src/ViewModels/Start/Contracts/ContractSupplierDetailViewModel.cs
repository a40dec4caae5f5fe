/*
 * Loads the company details for a contract's supplier and exposes them as a child view model.
 * Refresh fetches the company only when the detail is visible and the entry has a non-blank CmpId.
 * Otherwise it installs an empty placeholder. The busy counter is raised before the fetch and
 * lowered either after it or before a failure is rethrown. Cleanup releases the child and drops it
 * before calling the base.
 */
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Contracts
{
    public class ContractSupplierDetailViewModel : BaseDetailsViewModel<ContractSupplierTypeResponseViewModel>
    {
        #region [Properties]

        private CompanyEntityDetailsViewModel _companyDetail;
        public CompanyEntityDetailsViewModel CompanyDetail
        {
            get { return _companyDetail; }
            set { Set(() => CompanyDetail, ref _companyDetail, value); }
        }

        #endregion [Properties]

        public ContractSupplierDetailViewModel(INavigationContext context, bool isDetailVisible = false, bool isVesselTechnical = false) : base(context, "Show Supplier Details", "Hide Supplier Details")
        {
            // With isDetailVisible false, Refresh never fetches and only shows an empty
            // placeholder.
            IsVisible = isDetailVisible;
            IsVesselTechnical = isVesselTechnical;
        }

        /// <summary>
        /// Gets whether the details belong to the vessel's technical contracts.
        /// </summary>
        public bool IsVesselTechnical { get; private set; }

        protected override void Reset()
        {
            if (CompanyDetail != null)
            {
                CompanyDetail.Cleanup();
            }
        }

        protected override async Task Refresh(ContractSupplierTypeResponseViewModel entity, CancellationToken token)
        {
            // All four checks must pass. For example, a CmpId of "  " counts as blank and leads to
            // the placeholder branch.
            if (IsVisible && entity != null && entity.Entity != null && !string.IsNullOrWhiteSpace(entity.Entity.CmpId))
            {
                AddIsBusy();

                CompanyEntityDetails companyDetail = null;
                try
                {
                    // A cancelled fetch is swallowed, so companyDetail stays null and that null is
                    // still wrapped in a new child below.
                    companyDetail = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(entity.Entity.CmpId, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                catch
                {
                    // Lowering the count before rethrowing keeps a failed fetch from leaving the
                    // view marked busy.
                    RemoveIsBusy();
                    throw;
                }

                CompanyDetail = new CompanyEntityDetailsViewModel(companyDetail, NavigationContext);

                RemoveIsBusy();
            }
            else
            {
                // Replacing the child here keeps a previous entity's company from staying on
                // screen.
                CompanyDetail = new CompanyEntityDetailsViewModel(new CompanyEntityDetails(), NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (CompanyDetail != null)
            {
                CompanyDetail.Cleanup();
                // After the child is set to null, a later Reset or Cleanup skips it.
                CompanyDetail = null;
            }

            base.Cleanup();
        }
    }
}
