/*
 * Summary page view model that passes SireAnalysisPage.Summary to its base class and adds nothing
 * else. Create builds it through ViewModelSource, so DevExpress can supply the bindable POCO
 * subclass instead of the plain type.
 */
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.Dashboard;
using System.Timers;
using DevExpress.Mvvm.POCO;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    [DevExpress.Mvvm.DataAnnotations.POCOViewModel]
    public class SIREInspAnalysisSumViewModel : SIREInspBaseViewModel
    {
        public static SIREInspAnalysisSumViewModel Create()
        {
            return ViewModelSource.Create(() => new SIREInspAnalysisSumViewModel());
        }
        public SIREInspAnalysisSumViewModel() : base(SireAnalysisPage.Summary)
        {
        }        
    }
}
