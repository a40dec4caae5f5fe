/*
 * Builds a tab holding one question-library list from values given at construction: the source id,
 * the mapped question ids and a selection callback. Refresh creates a new
 * QuestionLibraryScrollCollection, gives the source id to both the collection and its request
 * criteria, and starts loading. The design-time constructor fills sample rows, and Cleanup tears
 * down the current list before the base cleanup.
 */
using System.Collections.Generic;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    public class QuestionLibraryTabViewModel : TabItemViewModel
    {
        public QuestionLibraryScrollCollection QuestionDetailList
        {
            get
            {
                return _questionDetailList;
            }
            set
            {
                Set(() => QuestionDetailList, ref _questionDetailList, value);
            }
        }
        private QuestionLibraryScrollCollection _questionDetailList;

        public bool IsMultiSelect
        {
            get
            {
                return _isMultiSelect;
            }
            set
            {
                Set(() => IsMultiSelect, ref _isMultiSelect, value);
            }
        }

        private bool _isMultiSelect;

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
        /// Comes from the parent view model and becomes the list's OnQuestionSelected, so selecting
        /// a question re-evaluates the parent's commands.
        /// </summary>
        public Action OnSelectedChanged;

        /// <summary>
        /// ParentSource Vlk Id
        /// </summary>
        private string _vlkIdSource;
        private List<string> _mappedQuestionIds;

        /// <summary>
        /// Only stores the values; the list does not exist until Refresh runs, so
        /// QuestionDetailList is null before the first refresh.
        /// </summary>
        public QuestionLibraryTabViewModel(INavigationContext navigationContext, string vlkIdSource, bool canMapQuestion, bool isMultiSelect, Action raiseCommandChanges, List<string> mappedQuestionIds) : base(navigationContext, "QUESTIONS LIBRARY", true, true)
        {
            _vlkIdSource = vlkIdSource;
            this.CanMapQuestion = canMapQuestion;
            this.IsMultiSelect = isMultiSelect;
            this.OnSelectedChanged = raiseCommandChanges;
            _mappedQuestionIds = mappedQuestionIds;
        }

        public QuestionLibraryTabViewModel() : base(DefaultNavigationContext.DesignContext(), "QUESTIONS LIBRARY", true, true)
        {
            if (this.IsInDesignMode)
            {
                this.QuestionDetailList = new QuestionLibraryScrollCollection();
            }
        }

        public override void Refresh(object parameter)
        {
            // Each refresh builds a new collection, so loaded pages and the current selection
            // start over.
            this.QuestionDetailList = new QuestionLibraryScrollCollection(this.NavigationContext, _mappedQuestionIds)
            {
                VlkIdSource = _vlkIdSource,
                OnQuestionSelected = OnSelectedChanged
            };

            if(this.QuestionDetailList !=null && this.QuestionDetailList.QuestionRequest != null)
            {
                // VlkSourceId on the request filters what the data service returns, while
                // VlkIdSource on the collection decides which edit screen opens.
                this.QuestionDetailList.QuestionRequest.VlkSourceId = _vlkIdSource;
            }

            this.QuestionDetailList.Refresh();
        }

        public override void Cleanup()
        {
            if(_questionDetailList != null)
            {
                _questionDetailList.Cleanup();
                _questionDetailList = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Changing this affects only the next Refresh, because the list copies the value when it
        /// is built.
        /// </summary>
        public string VlkIdSource
        {
            get { return _vlkIdSource; }
            set
            {
                _vlkIdSource = value;
                RaisePropertyChanged(() => VlkIdSource);
            }
        }
    }
}
