/*
 * Tab that shows the answer list library through a collection view model bound to the tab's
 * navigation context. Each Refresh builds a fresh collection and tells it to load, and Cleanup
 * releases that collection before the base tab cleanup.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    public class AppraisalAnswerListLibraryTabViewModel : TabItemViewModel
    {
        #region Fields
        private AppraisalAnswerListLibraryCollection _appraisalAnswerListLibrary;
        #endregion Fields

        #region Properties
        public AppraisalAnswerListLibraryCollection AppraisalAnswerListLibrary
        {
            get { return _appraisalAnswerListLibrary; }
            set { this.Set(() => AppraisalAnswerListLibrary, ref _appraisalAnswerListLibrary, value); }
        }
        #endregion Properties

        #region Constructors
        public AppraisalAnswerListLibraryTabViewModel(INavigationContext navigationContext) : base(navigationContext, "ANSWER LIST LIBRARY", true, true) { }

        /// <summary>
        /// Design-time constructor that uses a design navigation context and, only in design mode,
        /// creates an empty collection for the designer to bind to.
        /// </summary>
        public AppraisalAnswerListLibraryTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "ANSWER LIST LIBRARY", true, true)
        {
            if (IsInDesignMode)
            {
                AppraisalAnswerListLibrary = new AppraisalAnswerListLibraryCollection();
            }
        }
        #endregion Constructors

        #region Commmands & Command Methods
        public override void Refresh(object parameter)
        {
           // The parameter is ignored, and every refresh replaces any earlier collection with a
           // new one.
           AppraisalAnswerListLibrary = new AppraisalAnswerListLibraryCollection(NavigationContext);
           AppraisalAnswerListLibrary.Refresh();
        }
        #endregion Commmands & Command Methods

        #region Methods

        public override void Cleanup()
        {
            // The collection is null before the first refresh or after a cleanup, hence the check.
            if(_appraisalAnswerListLibrary != null)
            {
                _appraisalAnswerListLibrary.Cleanup();
                _appraisalAnswerListLibrary = null;
            }
            base.Cleanup();
        }

        #endregion Methods
    }
}
