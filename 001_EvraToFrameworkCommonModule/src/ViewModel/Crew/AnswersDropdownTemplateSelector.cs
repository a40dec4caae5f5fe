using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class AnswersDropdownTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A direct cast. Any item that is not a
            // CrewAppraisalQuestionAnswerDetailsResponseViewModel throws InvalidCastException. A
            // null item throws NullReferenceException on the next line.
            var answer = (CrewAppraisalQuestionAnswerDetailsResponseViewModel)item;
            if (answer.IsAllowMultiple)
            {
                return MultiSelectDropdownTemplate;
            }
            else
            {
                return SingleSelectDropdownTemplate;
            }
        }
    }
}
