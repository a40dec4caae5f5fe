/*
 * Shows the company details of a communication's provider in a panel that can be shown or hidden.
 * The base class hands in the current communication, and Refresh looks up the company by the
 * ComProvider code, or installs an empty company view model when there is no provider, so the
 * panel is cleared. Reset and Cleanup both dispose the current company view model.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Communications
{
    public class CommunicationProviderDetailViewModel : BaseDetailsViewModel<VesselCommunicationDetailsViewModel>
    {
        #region Members

        private CompanyEntityDetailsViewModel _companyDetail;

        #endregion

        #region Properties

        public CompanyEntityDetailsViewModel CompanyDetail
        {
            get { return _companyDetail; }
            set { Set(() => CompanyDetail, ref _companyDetail, value); }
        }

        #endregion

        /// <summary>
        /// The two strings are the menu labels the base uses for showing and hiding the panel, and
        /// isDetailVisible sets the starting state.
        /// </summary>
        public CommunicationProviderDetailViewModel(INavigationContext context, bool isDetailVisible) : base(context, "Show Provider Details", "Hide Provider Details")
        {
            IsVisible = isDetailVisible;
        }

        protected override void Reset()
        {
            if (CompanyDetail != null)
            {
                CompanyDetail.Cleanup();
                CompanyDetail = null;
            }
        }

        protected override async Task Refresh(VesselCommunicationDetailsViewModel entity, CancellationToken token)
        {
            // A null, empty or whitespace-only provider code skips the service call entirely.
            if (entity != null && entity.ComProvider != null && !string.IsNullOrWhiteSpace(entity.ComProvider))
            {
                AddIsBusy();

                CompanyEntityDetails companyDetail = null;

                try
                {
                    companyDetail = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(entity.ComProvider, token);
                }
                catch (System.OperationCanceledException) { }
                finally
                {
                    // Busy is lowered in finally, so a cancelled or failing lookup never leaves
                    // the panel stuck as busy.
                    RemoveIsBusy();
                }

                // After a cancellation companyDetail is still null, and the view model is built
                // around that null.
                CompanyDetail = new CompanyEntityDetailsViewModel(companyDetail, NavigationContext);
            }
            else
            {
                CompanyDetail = new CompanyEntityDetailsViewModel(); // for resetting
            }
        }

        public override void Cleanup()
        {
            if (CompanyDetail != null)
            {
                CompanyDetail.Cleanup();
                CompanyDetail = null;
            }

            base.Cleanup();
        }
    }
}
