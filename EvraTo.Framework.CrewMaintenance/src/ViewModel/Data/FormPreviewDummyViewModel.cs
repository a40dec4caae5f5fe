/*
 * Holds one collapsible preview section of a form: a header, its description, an expansion flag,
 * and the section's questions. The questions are kept both as raw DummySectionsQuestions entities
 * and as a SectionQuestionCollectionViewModel. Cleanup releases the collection view model first,
 * then cleans up each raw entity, empties the list and drops both references before running the
 * base cleanup.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class FormPreviewDummyViewModel : BaseViewModel
    {
        #region Constructor
        public FormPreviewDummyViewModel()
        {
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Raw entities. Cleanup calls Cleanup on each one without a null check, so the list must
        /// not contain null entries.
        /// </summary>
        private List<DummySectionsQuestions> _dummyQuestionList;
        private SectionQuestionCollectionViewModel _dummyQuestionCollection;
        private string _header;
        private string _headerDescription;
        private bool _isExpanded;
        #endregion

        #region Public Properties

        public List<DummySectionsQuestions> DummyQuestionList
        {
            get { return _dummyQuestionList; }
            set { Set(() => DummyQuestionList, ref _dummyQuestionList, value); }
        }
        public SectionQuestionCollectionViewModel DummyQuestionCollection
        {
            get { return _dummyQuestionCollection; }
            set { Set(() => DummyQuestionCollection, ref _dummyQuestionCollection, value); }
        }
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }
        public string HeaderDescription
        {
            get { return _headerDescription; }
            set { Set(() => HeaderDescription, ref _headerDescription, value); }
        }
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_dummyQuestionCollection != null)
            {
                _dummyQuestionCollection.Cleanup();
                _dummyQuestionCollection = null;
            }
            if (_dummyQuestionList != null)
            {
                if (_dummyQuestionList.Any())
                {
                    _dummyQuestionList.ForEach(item => item.Cleanup());
                }
                // Clearing before dropping the reference also empties the list for any other
                // object that holds the same instance.
                _dummyQuestionList.Clear();
                _dummyQuestionList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
