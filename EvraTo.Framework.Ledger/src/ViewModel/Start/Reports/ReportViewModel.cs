/*
 * Holds one untyped report object for a navigation view and raises change notification through Set
 * whenever ReportData is replaced. Both constructors build the base with an empty first argument
 * and a null third.
 */
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Reports
{
    public class ReportViewModel : BaseNavigationViewModel 
    {
        private object _reportData;
        public object ReportData
        {
            get { return _reportData; }
            set { Set(() => ReportData, ref _reportData, value); }

        }

        public ReportViewModel(AcccompanyEntity accoutingCompanyDetails, INavigationContext navigationContext, string title) :
            base("", title, null)
        {

        }

        public ReportViewModel() :
            base("", "", null)
        {

        }
    }
}
