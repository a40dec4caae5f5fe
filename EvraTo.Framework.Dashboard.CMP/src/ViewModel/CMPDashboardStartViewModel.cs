/*
 * Navigation view model for the CMP dashboard start page, which owns one child
 * CMPDashboardViewModel. Each Refresh builds a new child and refreshes it with the same parameter
 * before the base refresh runs. Cleanup cleans up the current child and drops it, then runs base
 * cleanup.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Dashboard.CMP.ViewModel
{
    public class CMPDashboardStartViewModel : BaseNavigationViewModel
    {

        #region Public Properties

        private CMPDashboardViewModel _cmpDashboardDetails;
        public CMPDashboardViewModel CMPDashboardDetails
        {
            get { return _cmpDashboardDetails; }
            set
            {
                Set(() => CMPDashboardDetails, ref _cmpDashboardDetails, value);
            }
        }


        #endregion Public Properties

        public CMPDashboardStartViewModel() : base("CMP Dashboard", "CMP Dashboard", new ResourceIcon("CMPDashboardGeometry"))
        {


        }
        protected override void Refresh(object parameter)
        {
            // A new child is built on every refresh, so nothing carries over from the previous
            // load.
            CMPDashboardDetails = new CMPDashboardViewModel(NavigationContext);
            CMPDashboardDetails.Refresh(parameter);
            base.Refresh(parameter);
        }
        public override void Cleanup()
        {
        
            // The null check covers Cleanup before any Refresh has run, and a repeated Cleanup,
            // since the field is cleared afterwards; writing the field directly skips the property
            // setter.
            if (_cmpDashboardDetails != null)
            {
                _cmpDashboardDetails.Cleanup();
                _cmpDashboardDetails = null;

            }
           
            base.Cleanup();
        }
    }
}
