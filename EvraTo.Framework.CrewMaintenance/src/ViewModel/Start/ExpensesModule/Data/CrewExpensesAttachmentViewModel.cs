/*
 * A collection of DummySectionsQuestionsViewModel items whose constructor creates one such item in
 * a local variable.
 */
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    public class CrewExpensesAttachmentViewModel : SpecialisedObservableCollection<DummySectionsQuestionsViewModel>
    {
        public CrewExpensesAttachmentViewModel()
        {
            DummySectionsQuestionsViewModel bb = new DummySectionsQuestionsViewModel();
        }

    }
}
