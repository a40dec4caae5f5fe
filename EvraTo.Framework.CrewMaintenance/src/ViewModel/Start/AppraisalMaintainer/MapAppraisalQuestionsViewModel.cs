/*
 * Loads the question-library entries for an appraisal form, wraps each one in a row view model,
 * and lets the user tick further questions to map onto the form. RefreshAsync must run first:
 * ExtractParameters copies the parent id, the already-mapped ids and the AfmId from the start
 * parameter, and then GetQuestionLibraryToMapAppraisalForm fetches and builds the rows. Rows
 * already on the form are ticked and disabled. A header "select all" flag is kept in step with the
 * rows in both directions, through QuestionSelected and OnAllSelectionChanged. MapQuestion sends
 * the chosen entities through the default messenger, keyed by the parent id, and closes the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Models;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class MapAppraisalQuestionsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Used as the messenger token in MapQuestion, so only recipients registered with this
        /// token receive the mapped list.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Ids of questions already on the form; matching rows are ticked and disabled after
        /// loading.
        /// </summary>
        private List<string> _mappedQuestionIds;
        private string _afmId;
        private CrewMaintenanceStartParameter _param;
        private string _formName;
        private string _version;
        private SpecialisedObservableCollection<QuestionLibraryToMapAppraisalFormViewModel> _questionDetailList;
        /// <summary>
        /// QuestionSelected writes this field directly rather than through the setter, so
        /// recomputing the header state never pushes a value back onto the rows.
        /// </summary>
        private bool _isAllSelected;
        private bool _isAllEnabled;

        private RelayCommand _mapQuestionCommand;

        public string FormName
        {
            get { return _formName; }
            set { Set(() => FormName, ref _formName, value); }
        }

        public string Version
        {
            get { return _version; }
            set { Set(() => Version, ref _version, value); }
        }

        public SpecialisedObservableCollection<QuestionLibraryToMapAppraisalFormViewModel> QuestionDetailList
        {
            get { return _questionDetailList; }
            set { Set(() => QuestionDetailList, ref _questionDetailList, value); }
        }

        /// <summary>
        /// Assigning through the property copies the new value onto every enabled row; disabled
        /// rows, which are the already-mapped ones, keep their state.
        /// </summary>
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                Set(() => IsAllSelected, ref _isAllSelected, value);
                OnAllSelectionChanged();
            }
        }

        public bool IsAllEnabled
        {
            get { return _isAllEnabled; }
            set { Set(() => IsAllEnabled, ref _isAllEnabled, value); }
        }

        /// <summary>
        /// Built lazily on first access; Cleanup drops it, so a later access creates a fresh
        /// command.
        /// </summary>
        public RelayCommand MapQuestionCommand
        {
            get
            {
                return _mapQuestionCommand ?? (_mapQuestionCommand =
                           new RelayCommand(MapQuestion, CanMapQuestion));
            }
        }

        #region Constructors

        public MapAppraisalQuestionsViewModel() : base("Map Questions", "Map Questions")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// A parameter of another type sets _param to null and skips the load; a null parameter
        /// leaves the fields from any earlier call in place.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            if (_param != null)
            {
                await GetQuestionLibraryToMapAppraisalForm();
            }
        }

        /// <summary>
        /// The command is lazy, so there is nothing to notify until something has read
        /// MapQuestionCommand.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapQuestionCommand != null)
            {
                _mapQuestionCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Methods

        private void ExtractParameters(object parameter)
        {
            if (parameter != null)
            {
                _param = parameter as CrewMaintenanceStartParameter;
                if (_param != null)
                {
                    _parentId = _param.ParentId;
                    _mappedQuestionIds = _param.QuestionIds;
                    FormName = _param.AppraisalTitle;
                    Version = _param.Version;
                    _afmId = _param.AfmId;

                }
            }
        }

        /// <summary>
        /// The list is null until the first load; after that, at least one row must report IsDirty.
        /// </summary>
        private bool CanMapQuestion()
        {
            return QuestionDetailList != null && QuestionDetailList.Any(x => x.IsDirty);
        }

        private void MapQuestion()
        {
            if (CanMapQuestion())
            {
                // Only rows that are both dirty and ticked are sent. For example, a row ticked and
                // then unticked may still be dirty but is left out, so the list sent can be empty
                // even though the command was enabled.
                var responses = QuestionDetailList.ToList().Where(y => y.IsDirty && y.IsSelected).Select(x => x.Entity).ToList();
                Messenger.Default.Send(responses, _parentId);

                CloseAfterSave();
            }
        }

        private async Task GetQuestionLibraryToMapAppraisalForm()
        {
            // The previous request's token is released before a new one is made for this load.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            List<QuestionLibraryToMapAppraisalForm> response = null;

            AddIsBusy();

            try
            {
                var request = new AppraisalQuestionLibraryRequest()
                {
                    AfmId = _afmId
                };

                // On cancellation, response stays null and the code below builds an empty list.
                response = await VMService.DataService.MaintainerService.GetQuestionLibraryToMapAppraisalForm(request, token);
            }
            catch (OperationCanceledException)
            {
                // We just exit, no need to do anything.
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                QuestionDetailList =
                    new SpecialisedObservableCollection<QuestionLibraryToMapAppraisalFormViewModel>(NavigationContext, response.Select(x =>
                        new QuestionLibraryToMapAppraisalFormViewModel(x, NavigationContext)));

                // Example: mapped ids {"A","C"} with rows A, B and C leaves A and C ticked and
                // locked, and B free.
                if (_mappedQuestionIds != null && _mappedQuestionIds.Any())
                {
                    QuestionDetailList.ToList().ForEach(x =>
                    {
                        if (_mappedQuestionIds.Contains(x.AqlId))
                        {
                            x.IsSelected = true;
                            x.IsEnabled = false;
                        }
                    });
                }

                // The selection callback is attached only after the pre-selection loop has set
                // IsSelected on the mapped rows.
                QuestionDetailList.ToList().ForEach(x =>
                {
                    x.SetStartMarkDirty();
                    x.OnQuestionSelectionChanged = QuestionSelected;
                });
            }
            else
            {
                QuestionDetailList = new SpecialisedObservableCollection<QuestionLibraryToMapAppraisalFormViewModel>(NavigationContext);
            }

            // False when every row is already ticked or disabled, for example when all the
            // questions are already mapped, or when the list is empty.
            IsAllEnabled = QuestionDetailList != null && QuestionDetailList.Any(x => !x.IsSelected && x.IsEnabled);

            QuestionDetailList.OnSelectedItemChanged += x => RaiseCommandChanges();
            // Called with null once to set the header from the freshly built rows.
            QuestionSelected(null);
        }

        private void QuestionSelected(QuestionLibraryToMapAppraisalFormViewModel obj)
        {
            // Ticked when the list is non-empty and no enabled row is still unticked. For example,
            // A (disabled, ticked) and B (enabled, ticked) gives true; adding an unticked enabled
            // C gives false.
            if (QuestionDetailList != null && QuestionDetailList.Any() && !QuestionDetailList.Any(x => x.IsEnabled && !x.IsSelected))
            {
                _isAllSelected = true;
                RaisePropertyChanged(() => IsAllSelected);
            }
            else
            {
                _isAllSelected = false;
                RaisePropertyChanged(() => IsAllSelected);
            }

            RaiseCommandChanges();
        }

        private void OnAllSelectionChanged()
        {
            var isSelectAll = _isAllSelected;

            // The selection is captured once and applied only to enabled rows.
            if (QuestionDetailList != null && QuestionDetailList.Any(x => x.IsEnabled))
            {
                QuestionDetailList.Where(x => x.IsEnabled).ToList().ForEach(y => y.IsSelected = isSelectAll);

            }
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// The command is dropped so it is rebuilt if the view model is reused.
        /// </summary>
        public override void Cleanup()
        {
            _mapQuestionCommand = null;
            base.Cleanup();
        }
    }
}
