/*
 * Holds the CompanyDetails passed in as the navigation parameter for binding, and cleans it up
 * when the view is torn down.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InvEmailCompanyViewModel : BaseNavigationViewModel
    {
        private CompanyDetails _companyDetail;
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not CompanyDetails sets the property to null. A null
                // parameter keeps the earlier details.
                this.CompanyDetail = parameter as CompanyDetails;
            }
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (this.CompanyDetail != null)
            {
                // Cleaned up before being released, since this view model holds it.
                this.CompanyDetail.Cleanup();
                this.CompanyDetail = null;
            }

            base.Cleanup();
        }

        public CompanyDetails CompanyDetail
        {
            get { return _companyDetail; }
            set
            {
                _companyDetail = value;
                RaisePropertyChanged(() => CompanyDetail);
            }
        }
    }
}
