/*
 * Drives a question picker: it loads the question library with already mapped questions kept out
 * of selection, lets the user tick questions, and sends the chosen question entities to recipients
 * registered under the parent id before closing. RefreshAsync must receive the navigation
 * parameter, since that parameter supplies the parent id and the mapped ids the list is built
 * with. Adding or viewing a question opens the add/edit question view with this view's ID as its
 * parent. This view listens for bool messages on that same ID to clear its dirty state and
 * optionally reload. Cleanup undoes the registration and releases the list, the selection and the
 * commands.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Resource.Maintainer.InspectionType;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionMaintainer
{
    public partial class MapQuestionViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Token used when sending the selected questions; it is set from the navigation parameter
        /// or through ParentId.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Ids handed to each new library list so that questions already mapped are excluded from
        /// selection.
        /// </summary>
        private List<string> _mappedQuestionIds;
        /// <summary>
        /// The search command can execute only while this is true.
        /// </summary>
        private bool _isSearchEnabled;

        private QuestionLibraryScrollCollection _questionDetailList;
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

        private QuestionLibraryResponseViewModel _selectedQuestion;
        public QuestionLibraryResponseViewModel SelectedQuestion
        {
            get
            {
                return _selectedQuestion;
            }
            set
            {
                // Command states are refreshed only when the selection actually changes, because
                // Set returns false for an equal value.
                if (Set(() => SelectedQuestion, ref _selectedQuestion, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Commands
        private RelayCommand _searchQuestionCommand;
        public RelayCommand SearchQuestionCommand
        {
            get
            {
                return _searchQuestionCommand ?? (_searchQuestionCommand = new RelayCommand(SearchQuestion, CanSearchQuestion));
            }
        }

        private RelayCommand _mapQuestionCommand;
        public RelayCommand MapQuestionCommand
        {
            get
            {
                return _mapQuestionCommand ?? (_mapQuestionCommand = new RelayCommand(MapQuestion, CanMapQuestion));
            }
        }

        private RelayCommand _addQuestionCommand;
        public RelayCommand AddQuestionCommand
        {
            get
            {
                return _addQuestionCommand ?? (_addQuestionCommand = new RelayCommand(AddQuestion));
            }
        }

        private RelayCommand _viewQuestionDetailCommand;
        public RelayCommand ViewQuestionDetailCommand
        {
            get
            {
                return _viewQuestionDetailCommand ?? (_viewQuestionDetailCommand = new RelayCommand(ViewQuestionDetails, CanViewQuestionDetails));
            }
        }
        #endregion

        public MapQuestionViewModel()
            : base("Map Question", "Map Question")
        {
            // Listens with this instance's ID as the token; AddQuestion and ViewQuestionDetails
            // pass the same ID as ParentId to the question view.
            Messenger.Default.Register<bool>(this, ID, RefreshListing);

            if (IsInDesignMode)
            {
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Parameters are read before loading because the new list is built with the mapped
            // ids; nothing is awaited, so the method completes synchronously.
            ExtractParameters(parameter);

            GetQuestionsLibrary();
        }

        public override void RaiseCommandChanges()
        {
            // Each getter creates its command on first use, so these checks always pass;
            // AddQuestionCommand has no CanExecute and is not refreshed here.
            if (SearchQuestionCommand != null)
            {
                SearchQuestionCommand.RaiseCanExecuteChanged();
            }

            if (MapQuestionCommand != null)
            {
                MapQuestionCommand.RaiseCanExecuteChanged();
            }

            if (ViewQuestionDetailCommand != null)
            {
                ViewQuestionDetailCommand.RaiseCanExecuteChanged();
            }
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type is ignored, and the previous parent and mapped ids
            // stay in place.
            var navParameter = parameter as InspectionMaintainerNavigationParameter;
            if (navParameter != null)
            {
                _parentId = navParameter.ParentId;
                _mappedQuestionIds = navParameter.MappedQuestionIds;
            }
        }

        /// <summary>
        /// Builds a fresh library list that keeps the already mapped questions out of selection
        /// and loads its first page; selecting rows re-evaluates this view's commands.
        /// </summary>
        private void GetQuestionsLibrary()
        {
            if (_questionDetailList != null)
            {
                // The previous list is cleaned up before it is replaced, so a search or a reload
                // does not leave the old list holding resources.
                _questionDetailList.Cleanup();
            }

            QuestionDetailList = new QuestionLibraryScrollCollection(NavigationContext, _mappedQuestionIds)
            {
                OnQuestionSelected = RaiseCommandChanges
            };
            QuestionDetailList.Refresh();
        }

        private void SearchQuestion()
        {
            GetQuestionsLibrary();
        }

        private bool CanSearchQuestion()
        {
            return _isSearchEnabled;
        }

        private bool CanMapQuestion()
        {
            // Any ticked row enables mapping, while MapQuestion sends only the ticked rows that
            // are also enabled.
            return QuestionDetailList != null && QuestionDetailList.Any(x => x.IsSelected);
        }

        private void MapQuestion()
        {
            // Rows that are ticked but disabled are left out; for example, three ticked rows with
            // one of them disabled send two entities.
            var selectedMappedQuestionIds = QuestionDetailList.Where(x => x.IsSelected && x.IsEnabled).Select(y => y.Entity).ToList();

            // Delivered to recipients registered for List<QuestionLibraryResponse> under the
            // parent id token.
            Messenger.Default.Send<List<QuestionLibraryResponse>>(selectedMappedQuestionIds, _parentId);

            CloseAfterSave();
        }

        private void AddQuestion()
        {
            InspectionMaintainerNavigationParameter navParameters = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
            };
            VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(NavigationContext, navParameters);
        }

        private bool CanViewQuestionDetails()
        {
            // Besides a current selection, exactly one ticked enabled row must exist, so viewing
            // is disabled when several rows are ticked.
            return SelectedQuestion != null && QuestionDetailList.Count(x => x.IsEnabled && x.IsSelected) == 1;
        }

        private void ViewQuestionDetails()
        {
            InspectionMaintainerNavigationParameter navParameters = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
                QuestionId = SelectedQuestion?.QudId,
                IsViewMode = true
            };
            VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(NavigationContext, navParameters);
        }

        private void RefreshListing(bool refresh)
        {
            // The dirty flags on this view and on its navigation context are cleared whether or
            // not the list is reloaded.
            this.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            if (refresh)
            {
                GetQuestionsLibrary();
            }
        }

        #region Cleanup
        public override void Cleanup()
        {
            // Unregisters with the same token and handler used in the constructor, so no further
            // refresh messages arrive.
            Messenger.Default.Unregister<bool>(this, ID, RefreshListing);
            if (_questionDetailList != null)
            {
                _questionDetailList.Cleanup();
                _questionDetailList = null;
            }

            if (_selectedQuestion != null)
            {
                _selectedQuestion.Cleanup();
                _selectedQuestion = null;
            }

            // With these fields cleared, a later access to a command property creates a new
            // command.
            _searchQuestionCommand = null;
            _mapQuestionCommand = null;
            _addQuestionCommand = null;
            _viewQuestionDetailCommand = null;

            base.Cleanup();
        }

        #endregion

        public string ParentId
        {
            get { return _parentId; }
            // Unlike ExtractParameters, which writes the field directly, this setter raises a
            // property change.
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }
    }
}
