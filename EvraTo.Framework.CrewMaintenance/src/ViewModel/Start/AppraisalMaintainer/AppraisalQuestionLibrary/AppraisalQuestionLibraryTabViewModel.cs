/*
 * Tab that shows the appraisal question library through a collection view model bound to the tab's
 * navigation context. Refresh replaces and reloads that collection, and Cleanup releases it before
 * the base cleanup.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    public class AppraisalQuestionLibraryTabViewModel : TabItemViewModel
    {
        #region Fields
        private AppraisalQuestionLibraryCollection _questionDetailList;
        #endregion Fields

        #region Properties
        public AppraisalQuestionLibraryCollection QuestionDetailList
        {
            get { return _questionDetailList; }
            set { this.Set(() => QuestionDetailList, ref _questionDetailList, value); }
        }
        #endregion Properties

        #region Constructors 
        public AppraisalQuestionLibraryTabViewModel(INavigationContext navigationContext) : base(navigationContext, "QUESTIONS LIBRARY", true, true) { }

        /// <summary>
        /// Design-time constructor with a design navigation context; it creates an empty collection
        /// only when running in design mode.
        /// </summary>
        public AppraisalQuestionLibraryTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "QUESTIONS LIBRARY", true, true)
        {
            if (IsInDesignMode)
            {
                QuestionDetailList = new AppraisalQuestionLibraryCollection();
            }
        }

        #endregion Constructors

        #region Methods

        public override void Refresh(object parameter)
        {
            // The parameter is ignored; each call drops the old collection reference and loads a
            // new collection.
            QuestionDetailList= new AppraisalQuestionLibraryCollection(NavigationContext);
            QuestionDetailList.Refresh();
        }

        public override void Cleanup()
        {
            // The collection is null until the first Refresh, so cleanup checks before releasing
            // it.
            if (_questionDetailList != null)
            {
                _questionDetailList.Cleanup();
                _questionDetailList = null;
            }

            base.Cleanup();
        }
        #endregion Methods

    }
}
