/*
 * Holds editable number-and-description pairs for several categories (general, career, training,
 * action, master, seafarer, objective), plus course entry and selection, as a bindable view model.
 * Every setter goes through the inherited Set, which stores the value and raises a change
 * notification for that property. SelectedCourse is the one linked property. IsCourseFound is
 * computed from it and stores nothing, so the SelectedCourse setter raises IsCourseFound's
 * notification itself whenever the selection actually changes.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyCommentsViewModel : BaseViewModel
    {
        #region members

        private int _no;
        private string _description;
        private int _careerNo;
        private string _careerDescription;
        private int _trainingNo;
        private string _trainingDescription;
        private int _actionNo;
        private string _actionDescription;
        private int _masterNo;
        private string _masterDescription;
        private int _seafarerNo;
        private string _seafarerDesc;
        private int _objectiveNo;
        private string _objectiveDesc;
        private string _newCourse;
        private string _selectedCourse;
        private bool _isCourseFound;

        #endregion

        #region properties

        /// <summary>
        /// Each property here follows the same pattern: the getter returns the backing field, and
        /// the setter hands the new value to Set. Set decides whether anything changed and notifies
        /// bindings only in that case.
        /// </summary>
        public int No { get { return _no; } set { Set(() => No, ref _no, value); } }

        public string Description { get { return _description; } set { Set(() => Description, ref _description, value); } }

        public int CareerNo { get { return _careerNo; } set { Set(() => CareerNo, ref _careerNo, value); } }

        public string CareerDescription { get { return _careerDescription; } set { Set(() => CareerDescription, ref _careerDescription, value); } }

        public int TrainingNo { get { return _trainingNo; } set { Set(() => TrainingNo, ref _trainingNo, value); } }

        public string TrainingDescription { get { return _trainingDescription; } set { Set(() => TrainingDescription, ref _trainingDescription, value); } }

        public int ActionNo { get { return _actionNo; } set { Set(() => ActionNo, ref _actionNo, value); } }

        public string ActionDescription { get { return _actionDescription; } set { Set(() => ActionDescription, ref _actionDescription, value); } }

        public int MasterNo { get { return _masterNo; } set { Set(() => MasterNo, ref _masterNo, value); } }

        public string MasterDescription { get { return _masterDescription; } set { Set(() => MasterDescription, ref _masterDescription, value); } }

        public int SeafarerNo { get { return _seafarerNo; } set { Set(() => SeafarerNo, ref _seafarerNo, value); } }

        public string SeafarerDesc { get { return _seafarerDesc; } set { Set(() => SeafarerDesc, ref _seafarerDesc, value); } }

        public int ObjectiveNo { get { return _objectiveNo; } set { Set(() => ObjectiveNo, ref _objectiveNo, value); } }

        public string ObjectiveDesc { get { return _objectiveDesc; } set { Set(() => ObjectiveDesc, ref _objectiveDesc, value); } }

        public string NewCourse { get { return _newCourse; } set { Set(() => NewCourse, ref _newCourse, value); } }

        /// <summary>
        /// IsCourseFound is raised only when Set reports a change. Assigning the same course again
        /// notifies nothing, which matches the derived value, since it cannot differ.
        /// </summary>
        public string SelectedCourse { get { return _selectedCourse; } set { if (Set(() => SelectedCourse, ref _selectedCourse, value)) { RaisePropertyChanged(() => IsCourseFound); } } }

        /// <summary>
        /// This is false only for the exact text "Course Not Found". The comparison is ordinal and
        /// case-sensitive, so "course not found", an empty string or null all give true.
        /// </summary>
        public bool IsCourseFound { get { return SelectedCourse == "Course Not Found" ? false : true; } }

        #endregion
    }
}
