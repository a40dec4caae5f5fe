/*
 * Provides the attachments tab of a safety analysis detail view, typed on
 * TorvalixJobDetailResponseViewModel; it adds no state or behaviour, and both constructors only
 * pass the label "ATTACHMENTS" and the flags true and false to the base tab.
 */
#region using

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

#endregion

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails
{
    public class TorvalixSafetyAnalysisAttachmentsTabViewModel : TabItemViewModel<TorvalixJobDetailResponseViewModel>
    {
        public TorvalixSafetyAnalysisAttachmentsTabViewModel(INavigationContext context) : base(context, "ATTACHMENTS", true, false)
        {
        }

        public TorvalixSafetyAnalysisAttachmentsTabViewModel() : base(NavigationContext.DesignContext(), "ATTACHMENTS", true, false)
        {
            if (IsInDesignMode)
            {
            }
        }
    }
}
