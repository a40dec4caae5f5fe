/*
 * Nationality page of the SIRE inspection analysis, created through ViewModelSource; every other
 * member comes from SIREInspBaseViewModel for that page.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis {
    [POCOViewModel]
    public class SIREInspAnalysisNatViewModel : SIREInspBaseViewModel {
        public static new SIREInspAnalysisNatViewModel Create() {
            return ViewModelSource.Create(() => new SIREInspAnalysisNatViewModel());
        }

        public SIREInspAnalysisNatViewModel() : base(SireAnalysisPage.Nationality) {
        }
    }
}
