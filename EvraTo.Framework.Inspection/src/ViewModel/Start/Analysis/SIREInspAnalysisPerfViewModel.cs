/*
 * Performance page of the SIRE inspection analysis, created through ViewModelSource; every other
 * member comes from SIREInspBaseViewModel for that page.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis {
    [POCOViewModel]
    public class SIREInspAnalysisPerfViewModel : SIREInspBaseViewModel {
        public static new SIREInspAnalysisPerfViewModel Create() {
            return ViewModelSource.Create(() => new SIREInspAnalysisPerfViewModel());
        }

        public SIREInspAnalysisPerfViewModel() : base(SireAnalysisPage.Performance) {
        }
    }
}
