/*
 * Defines a tab view model titled "QUESTIONNAIRE". One constructor takes a navigation context for
 * runtime use. The parameterless one builds on the design context with an empty title. Refresh
 * passes its parameter straight to the base class.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Questionnaire
{
    public class QuestionnaireTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel
    {
        public QuestionnaireTabViewModel(INavigationContext context) : base(context, "QUESTIONNAIRE")
        {

        }

        public QuestionnaireTabViewModel() : base(NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
            }
        }

        public override void Refresh(object parameter)
        {

            base.Refresh(parameter);
        }
    }
}
