/*
 * Runs the questions library screen: reads the navigation parameter, builds a question tab and a
 * user-defined list tab, and lets the user send selected questions back to the caller. MapQuestion
 * takes the selected and enabled rows of the question tab's list, sends them on the default
 * messenger using the parent id from the parameter as the token, and closes the screen.
 * RaiseCommandChanges is passed to the question tab as its selection callback, so the map command
 * re-evaluates whenever a question is selected.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Maintainer;
using System.Linq;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    public class QuestionLibraryViewModel : BaseNavigationViewModel
    {
        #region Commands

        public RelayCommand MapQuestionCommand
        {
            get
            {
                return _mapQuestionCommand ?? (_mapQuestionCommand = new RelayCommand(MapQuestion, CanMapQuestions));
            }
        }
        private RelayCommand _mapQuestionCommand;

        #endregion

        #region Properties

        public TabCollectionViewModel TabItems
        {
            get
            {
                return _tabItems;
            }
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }
        private TabCollectionViewModel _tabItems;

        /// <summary>
        /// ParentSource Id
        /// </summary>
        private string _parentId;

        public bool CanMapQuestion
        {
            get
            {
                return _canMapQuestion;
            }
            set
            {
                Set(() => CanMapQuestion, ref _canMapQuestion, value);
            }
        }
        private bool _canMapQuestion;


        /// <summary>
        /// ParentSource Vlk Id
        /// </summary>
        private string _vlkIdSource;

        /// <summary>
        /// IsMultiSelect
        /// </summary>
        private bool _isMultiSelect;

        private QuestionLibraryTabViewModel _questionLibraryTab;
        private List<string> _mappedQuestionIds;
        #endregion

        #region Constructor

        /// <summary>
        /// Design-time constructor only; the runtime tabs are built in Refresh.
        /// </summary>
        public QuestionLibraryViewModel() : base("Questions Library", "Questions Library", null)
        {
            if (this.IsInDesignMode)
            {
                this.TabItems = new TabCollectionViewModel(DefaultNavigationContext.DesignContext(), new TabItemViewModel[]
                {
                    new QuestionLibraryTabViewModel(),
                    new UserDefinedListLibraryTabViewModel()
                });
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Also runs as the question tab's selection callback; the map command is notified only if
        /// it has already been created.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapQuestionCommand != null)
                MapQuestionCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The tabs are built from what the parameter the library is opened with supplies.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The parameter must be read first, because the tab constructor copies the source id,
            // flags and mapped ids it produces.
            ExtractParameters(parameter);
            // A reference is kept so the map command can read this tab's list directly.
            _questionLibraryTab = new QuestionLibraryTabViewModel(NavigationContext, _vlkIdSource, CanMapQuestion, _isMultiSelect, RaiseCommandChanges, _mappedQuestionIds);
            this.TabItems = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
            {
                _questionLibraryTab,
                new UserDefinedListLibraryTabViewModel(NavigationContext, _vlkIdSource)
            });
        }

        private void ExtractParameters(object parameter)
        {
            // If the parameter is not a CommonViewNavigationParameter, the fields keep their
            // previous values (defaults on first open), and the tabs are built from those.
            CommonViewNavigationParameter commonParameter = parameter as CommonViewNavigationParameter;

            if (commonParameter != null)
            {
                _parentId = commonParameter.ParentId;
                _vlkIdSource = commonParameter.VlkIdSource;
                this.CanMapQuestion = commonParameter.CanMap;
                _isMultiSelect = commonParameter.IsMultiSelect;
                _mappedQuestionIds = commonParameter.MappedQuestionIds;
            }
        }

        #region Commands

        private bool CanMapQuestions()
        {
            // Enabled when the navigation context is dirty or any row is both selected and
            // enabled; already-mapped rows are disabled and never count. For example, a clean
            // context with one selected but disabled row leaves the command disabled.
            return (this.NavigationContext != null && this.NavigationContext.IsDirty) || (_questionLibraryTab != null && _questionLibraryTab.QuestionDetailList != null && _questionLibraryTab.QuestionDetailList.Any(x => x.IsSelected && x.IsEnabled));
        }

        private void MapQuestion()
        {
            // Only rows are checked here, so when the command is enabled by a dirty context alone,
            // nothing is sent and the screen stays open.
            if(_questionLibraryTab != null && _questionLibraryTab.QuestionDetailList != null && _questionLibraryTab.QuestionDetailList.Any(x => x.IsSelected && x.IsEnabled))
            {
                List<QuestionLibraryResponse> selectedQuestions = _questionLibraryTab.QuestionDetailList.Where(x => x.IsSelected && x.IsEnabled).Select(y => y.Entity).ToList();

                // Only receivers registered for List<QuestionLibraryResponse> with the same parent
                // id token get the selection.
                Messenger.Default.Send(selectedQuestions, _parentId);

                this.CloseAfterSave();
            }           
        }

        #endregion

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if(_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }

            // The question tab is one of the items in TabItems, so it is only dropped here.
            _questionLibraryTab = null;

            base.Cleanup();
        }

        #endregion
    }
}
