/*
 * Lists question-library entries and routes add, edit, view and delete actions. Add, edit and view
 * navigate to the question add/edit view with this collection's ID as ParentId. The main
 * constructor registers with the Messenger under that same ID, so a bool sent there clears dirty
 * state and, on true, reloads the list. Search criteria live in a request view model whose
 * property changes enable the search command. Add, edit and delete are gated by module security
 * keys, and edit and delete also need the base checks; a delete subscribes to the selected item's
 * DeleteExecuted and calls Refresh when it completes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    public partial class QuestionLibraryEntityCollection : BaseEntityCollection<QuestionLibraryResponseViewModel>
    {
        #region Member Variables

        /// <summary>
        /// False until the search criteria first change; nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool _isSearchEnabled;
        /// <summary>
        /// Search criteria; each of its property changes runs RaiseSearchCommandChanges.
        /// </summary>
        private QuestionLibraryRequestViewModel _questionRequest;

        private RelayCommand _searchQuestionCommand;
        private RelayCommand _viewQuestionCommand;

        #endregion

        #region Properties

        public QuestionLibraryRequestViewModel QuestionRequest
        {
            get { return _questionRequest; }
            private set { _questionRequest = value; }
        }

        #endregion

        #region Commands

        public RelayCommand SearchQuestionCommand => _searchQuestionCommand
           ?? (_searchQuestionCommand = new RelayCommand(SearchQuestion, CanSearchQuestion));

        public RelayCommand ViewQuestionCommand => _viewQuestionCommand
           ?? (_viewQuestionCommand = new RelayCommand(ViewQuestion, CanViewQuestion));

        #endregion

        #region Constructor

        public QuestionLibraryEntityCollection(INavigationContext navigationContext) : base(navigationContext)
        {
            // The ID token ties this listing to child screens opened with ParentId = ID.
            Messenger.Default.Register<bool>(this, ID, RefreshListing);

            QuestionRequest = new QuestionLibraryRequestViewModel(NavigationContext);
            // Subscribed here so that any criteria edit enables the search command.
            QuestionRequest.PropertyChanged += RaiseSearchCommandChanges;
        }

        /// <summary>
        /// Designer-only constructor: it uses a design navigation context and adds sample rows only
        /// in design mode, with no Messenger registration or request view model.
        /// </summary>
        public QuestionLibraryEntityCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {

            if (IsInDesignMode)
            {
                var dummyNavigationContext = Common.Services.Default.NavigationContext.DesignContext();
                this.AddRange(new List<QuestionLibraryResponseViewModel>() {
                new QuestionLibraryResponseViewModel( new QuestionLibraryResponse() { Description = "When was the last Cylinder oil scrap analysis done? And sight evidence of report in the file.", TypeDescription = "Date", NumberOfTemplatesMapped = 3 },dummyNavigationContext),
                new QuestionLibraryResponseViewModel( new QuestionLibraryResponse() { Description = "When was the last lube oil sample landed for Main engine Sump? Landing report to be sighted", TypeDescription = "Date", NumberOfTemplatesMapped = 2 },dummyNavigationContext),
                new QuestionLibraryResponseViewModel( new QuestionLibraryResponse() { Description = "Record of Alarms tested?", TypeDescription = "Yes/No", NumberOfTemplatesMapped = 1 },dummyNavigationContext),
                new QuestionLibraryResponseViewModel( new QuestionLibraryResponse() { Description = "Perform main engine performance and record the data", TypeDescription = "Scale", NumberOfTemplatesMapped = 3 },dummyNavigationContext),
            });
            }
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// The busy flag wraps the load, a cancellation is swallowed, and rows are appended only
        /// when a non-empty result exists.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<QuestionLibraryResponse> questions = null;

            try
            {
                if (QuestionRequest != null && QuestionRequest.Entity != null)
                {
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (questions != null && questions.Any())
            {
                // Each response is wrapped in a view model that shares this collection's
                // navigation context.
                AddRange(questions.Select(x => new QuestionLibraryResponseViewModel(x, NavigationContext)));
            }
        }

        protected override bool CanAdd()
        {
            // Permission comes from the module's security key alone, with no base check.
            return VMService.ModuleService.GetSecurityKey("MarineMaintenance", "DA3AA8B0-9B65-4BAA-915A-E45EDCE1469B").Permission;
        }

        protected override void ExecuteAdd()
        {
            // Only ParentId is set, so the add/edit view receives no question id.
            var inspectionNavParam = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID
            };

            VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(NavigationContext, inspectionNavParam);
        }

        protected override bool CanEdit()
        {
            // Needs both the security permission and base.CanEdit.
            return VMService.ModuleService.GetSecurityKey("MarineMaintenance", "6BD029A3-496F-4C18-9EA7-649C1BF4DD0D").Permission && base.CanEdit();
        }



        protected override void ExecuteEdit(QuestionLibraryResponseViewModel item)
        {
            var inspectionNavParam = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
                QuestionId = SelectedItem != null ? SelectedItem.QudId : null
            };

            VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(NavigationContext, inspectionNavParam);
        }

        protected override bool CanDelete()
        {
            return VMService.ModuleService.GetSecurityKey("MarineMaintenance", "F6078CCF-1F18-4075-B7ED-6F96A082A5ED").Permission && base.CanDelete();
        }

        protected override async Task ExecuteDelete(QuestionLibraryResponseViewModel item)
        {
            // Attached just before Delete, so the item's outcome reaches
            // SelectedItem_DeleteExecuted.
            SelectedItem.DeleteExecuted += SelectedItem_DeleteExecuted;

            AddIsBusy();

            try
            {
                await SelectedItem.Delete();
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the busy flag is removed, whatever the delete result.
            Refresh();
        }

        /// <summary>
        /// Search and view commands are refreshed first, then the base commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (SearchQuestionCommand != null)
            {
                SearchQuestionCommand.RaiseCanExecuteChanged();
            }

            if (ViewQuestionCommand != null)
            {
                ViewQuestionCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Edit and Delete reuse the base commands; View uses ViewQuestionCommand.
            return new List<MenuItem>()
            {
                new MenuItem() { Label="Edit", Command=EditCommand, Icon=new ResourceIcon("EditGeometry"),EllipseSize=15 },
                new MenuItem() { Label="View", Command=ViewQuestionCommand, Icon=new ResourceIcon("ViewGeometry") },
                new MenuItem() { Label="Delete", Command=DeleteCommand, Icon=new ResourceIcon("DeleteGeometry"), EllipseSize=16 }
            };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reached through the Messenger and after a successful delete; dirty flags are always
        /// cleared, and a reload follows only when refresh is true.
        /// </summary>
        private void RefreshListing(bool refresh)
        {
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (refresh)
            {
                Refresh();
            }
        }

        private void SelectedItem_DeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Only a delete reported as successful clears dirty state and reloads.
            if (eventArgs != null && eventArgs.Data)
            {
                RefreshListing(eventArgs.Data);
            }
        }

        /// <summary>
        /// Runs the search with the current criteria.
        /// </summary>
        private void SearchQuestion()
        {
            Refresh();
        }

        /// <summary>
        /// A change of the search criteria enables the search.
        /// </summary>
        private void RaiseSearchCommandChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any criteria property change enables search and re-evaluates every command.
            _isSearchEnabled = true;
            RaiseCommandChanges();
        }

        private bool CanSearchQuestion()
        {
            return _isSearchEnabled;
        }

        private bool CanViewQuestion()
        {
            // View needs a selected row.
            return SelectedItem != null;
        }

        private void ViewQuestion()
        {
            var inspectionNavParam = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
                QuestionId = SelectedItem != null ? SelectedItem.QudId : null,
                IsViewMode = true
            };

            VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(NavigationContext, inspectionNavParam);
        }
        #endregion

        /// <summary>
        /// The request view model is cleaned up and the cached commands are dropped before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_questionRequest != null)
            {
                _questionRequest.Cleanup();
                _questionRequest = null;
            }

            _searchQuestionCommand = null;
            _viewQuestionCommand = null;

            base.Cleanup();
        }
    }
}
