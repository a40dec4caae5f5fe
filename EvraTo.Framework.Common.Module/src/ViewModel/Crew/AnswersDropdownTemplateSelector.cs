using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class AnswersDropdownTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the template for an answer that allows several choices.
        /// </summary>
        public DataTemplate MultiSelectDropdownTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template for an answer that allows one choice.
        /// </summary>
        public DataTemplate SingleSelectDropdownTemplate { get; set; }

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
