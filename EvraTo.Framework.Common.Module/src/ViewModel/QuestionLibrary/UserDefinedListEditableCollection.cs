/*
 * Holds the editable answer values of one user-defined list: it wraps response records in view
 * models, keeps a count of values not flagged deleted, and answers each value's duplicate checks
 * for name, sequence and color against its siblings. Values arrive through
 * SetUserDefinedListValues (run by RefreshItems), the wrapping constructor or Create, and each
 * path hooks the same four handlers; Cleanup unhooks them from the values still held. Any property
 * change on a value, and each newly created value, is passed to the owner through the
 * ExternalChanges callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    public partial class UserDefinedListEditableCollection : BaseEditableCollection<UserDefinedListLibraryResponseViewModel>
    {
        /// <summary>
        /// Callback the owner sets to hear of any edit; it is invoked with no arguments and cleared
        /// in Cleanup.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Source records given at construction, read each time SetUserDefinedListValues runs.
        /// </summary>
        private List<UserDefinedListLibraryResponse> _userDefinedListValues;
        /// <summary>
        /// Color lookups, matched by Identifier against each loaded value's ColorId.
        /// </summary>
        private List<Lookup> _colorList;
        /// <summary>
        /// Cached count of values not flagged deleted, recomputed by UpdateListValuesCount.
        /// </summary>
        private int _listValuesCount;
        /// <summary>
        /// Copied into each value Create makes, so a change through SetParentCaptureRiskRating
        /// affects only values created afterwards.
        /// </summary>
        private bool _isParentCaptureRating;
        private string _vlkIdSource;
        public int ListValuesCount
        {
            get
            {
                return _listValuesCount;
            }
        }
        /// <summary>
        /// No values are loaded here; they appear only once RefreshItems or
        /// SetUserDefinedListValues runs.
        /// </summary>
        public UserDefinedListEditableCollection(Services.INavigationContext navigationContext, List<UserDefinedListLibraryResponse> userDefinedListValues, List<Lookup> colorList,
            string vlkIdSource) : base(navigationContext)
        {
            _userDefinedListValues = userDefinedListValues;
            _colorList = colorList;
            _vlkIdSource = vlkIdSource;
        }
        /// <summary>
        /// An empty list of values, for a new list.
        /// </summary>
        public UserDefinedListEditableCollection(Services.INavigationContext navigationContext) : this(navigationContext, null, null, null)
        {
        }

        /// <summary>
        /// A list of values already wrapped; the collection takes the values' navigation context and hooks
        /// the same handlers as loaded values get.
        /// </summary>
        public UserDefinedListEditableCollection(IEnumerable<UserDefinedListLibraryResponseViewModel> listValues) : base(null)
        {
            // A null sequence gives an empty collection whose count is zero.
            var values = listValues != null ? listValues.ToList() : new List<UserDefinedListLibraryResponseViewModel>();
            // The first value that has a navigation context supplies the collection's; with no
            // such value it stays null.
            NavigationContext = values.Select(x => x.NavigationContext).FirstOrDefault(x => x != null);
            AddRange(values);
            values.ForEach(x =>
            {
                x.PropertyChanged += OnPropertyChanged;
                x.CheckForDuplicateColor += OnCheckForDuplicateColor;
                x.CheckForDuplicateListSequence += OnCheckForDuplicateListSequence;
                x.CheckForDuplicateName += OnCheckForDuplicateListValue;
            });
            UpdateListValuesCount();
        }

        public UserDefinedListEditableCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        protected override void ExecuteDelete()
        {
            // A value with a non-blank QalId is only flagged deleted and stays in the collection,
            // hidden from the count and the duplicate checks; one without it is removed outright.
            if (!string.IsNullOrWhiteSpace(SelectedItem.QalId))
            {
                SelectedItem.IsDeleted = true;
            }
            else
            {
                Remove(SelectedItem);
            }
            UpdateListValuesCount();
        }
        public override Task RefreshItems(CancellationToken token)
        {
            // Loads synchronously and returns an already completed task whose result is null.
            SetUserDefinedListValues();
            return Task.FromResult((UserDefinedListLibraryResponseViewModel)null);
        }
        public override object Create()
        {
            // A new value is a child list value that takes the current parent risk-rating flag and
            // source id.
            UserDefinedListLibraryResponseViewModel viewModel = new UserDefinedListLibraryResponseViewModel(NavigationContext)
            {
                IsChildListValue = true,
                IsParentCaptureRiskRating = _isParentCaptureRating,
                VlkIdSource = _vlkIdSource
            };
            viewModel.PropertyChanged += OnPropertyChanged;
            viewModel.CheckForDuplicateColor += OnCheckForDuplicateColor;
            viewModel.CheckForDuplicateListSequence += OnCheckForDuplicateListSequence;
            viewModel.CheckForDuplicateName += OnCheckForDuplicateListValue;
            // The owner is told of the new value as soon as it is created.
            RaiseExternalChanges();
            return viewModel;
        }
        protected override bool ValidateItem(UserDefinedListLibraryResponseViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }
        protected override void Cancel(UserDefinedListLibraryResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // A cancelled value that is not in the collection is cleaned up; one already held
            // keeps its state.
            if (item != null && !Contains(item))
            {
                item.Cleanup();
            }
        }
        private void UpdateListValuesCount()
        {
            // With three values, one of them flagged deleted, the count is 2; null Items gives 0.
            _listValuesCount = Items != null ? Items.Count(x => !x.IsDeleted) : 0;
            RaisePropertyChanged(() => ListValuesCount);
        }
        public void SetUserDefinedListValues()
        {
            // With no records nothing is added, but the count is still recomputed.
            if (_userDefinedListValues != null && _userDefinedListValues.Any())
            {
                AddRange(_userDefinedListValues.Select(x => new UserDefinedListLibraryResponseViewModel(x, NavigationContext)));

                if (Items != null && Items.Any())
                {
                    // Walks every value now held, not only those just added, giving each the
                    // source id and the four handlers.
                    Items.ToList().ForEach(x =>
                    {
                        x.VlkIdSource = _vlkIdSource;
                        x.PropertyChanged += OnPropertyChanged;
                        x.CheckForDuplicateColor += OnCheckForDuplicateColor;
                        x.CheckForDuplicateListSequence += OnCheckForDuplicateListSequence;
                        x.CheckForDuplicateName += OnCheckForDuplicateListValue;

                        // Set Color Value
                        if (_colorList != null && _colorList.Any() && !string.IsNullOrWhiteSpace(x.ColorId))
                        {
                            // A ColorId with no matching Identifier leaves SelectedColor null; a
                            // blank ColorId leaves it as it was.
                            x.SelectedColor = _colorList.FirstOrDefault(y => y.Identifier == x.ColorId);
                        }
                    });
                }
            }
            UpdateListValuesCount();
        }
        private bool OnCheckForDuplicateListValue(UserDefinedListLibraryResponseViewModel entity)
        {
            // A name counts as a duplicate only when another undeleted value with a different ID
            // has the same name under case-sensitive string equality; a null or deleted entity is
            // never a duplicate.
            return entity != null && !entity.IsDeleted && this.Any() && this.Any(x => !x.IsDeleted && !Equals(x.ID, entity.ID) &&
            x.ListName == entity.ListName);
        }
        private bool OnCheckForDuplicateListSequence(UserDefinedListLibraryResponseViewModel entity)
        {
            // With sequences 1, 2 and 2, each of the two 2s reports a duplicate until one of them
            // is flagged deleted.
            return entity != null && !entity.IsDeleted && this.Any() && this.Any(x => !x.IsDeleted && !Equals(x.ID, entity.ID) && x.Sequence == entity.Sequence);
        }
        private bool OnCheckForDuplicateColor(UserDefinedListLibraryResponseViewModel entity)
        {
            // A blank color on either side never clashes, so several values may leave their color
            // unset.
            return entity != null && !entity.IsDeleted && this.Any() && this.Any(x => !x.IsDeleted && !Equals(x.ID, entity.ID) && !string.IsNullOrWhiteSpace(x.ColorId) && !string.IsNullOrWhiteSpace(entity.ColorId)
                 && x.ColorId == entity.ColorId);
        }
        /// <summary>
        /// A change of any value is a change of the list; a value marked deleted also changes the
        /// visible count.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == nameof(UserDefinedListLibraryResponseViewModel.IsDeleted))
            {
                UpdateListValuesCount();
            }
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        public void SetParentCaptureRiskRating(bool? isCapture)
        {
            // A null argument counts as false.
            _isParentCaptureRating = isCapture.HasValue && isCapture.Value;
        }
        public override void Cleanup()
        {
            // Every value still in the collection, including ones flagged deleted, is unhooked
            // before the base cleanup.
            this.ToList().ForEach(entity =>
            {
                entity.PropertyChanged -= OnPropertyChanged;
                entity.CheckForDuplicateColor -= OnCheckForDuplicateColor;
                entity.CheckForDuplicateListSequence -= OnCheckForDuplicateListSequence;
                entity.CheckForDuplicateName -= OnCheckForDuplicateListValue;
            });

            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }

            base.Cleanup();
        }

        public string VlkIdSource
        {
            get { return _vlkIdSource; }
            set
            {
                _vlkIdSource = value;
                // Values already loaded keep their id; a new id reaches values from Create and
                // those touched by a later SetUserDefinedListValues.
                RaisePropertyChanged(() => VlkIdSource);
            }
        }
    }
}
