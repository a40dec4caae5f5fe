/*
 * Keeps a paged list of question-library entries: each page is fetched from the maintainer data
 * service using the criteria in QuestionRequest, wrapped in response view models, and any entry
 * whose id is in the mapped-id list given at construction is disabled. Search, view, add, edit and
 * delete commands open add/edit screens, choosing the alert maintainer view when the source id
 * matches the Alert source type key. Add, edit and delete ask the module service for a permission
 * on every check, and view, edit and delete also need a selected item. A bool message sent on the
 * default messenger with this collection's ID clears the dirty flags and can trigger a reload.
 * Cleanup drops the request, menu, callback and commands before the base cleanup runs.
 */
#region namespaces

using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    public partial class QuestionLibraryScrollCollection : BaseScrollCollection<QuestionLibraryResponseViewModel>
    {
        #region Action

        /// <summary>
        /// Called by RaiseOnQuestionSelected whenever a row built in GetItems reports selection;
        /// the tab view model sets it to the parent's command-refresh callback.
        /// </summary>
        public Action OnQuestionSelected;
        #endregion

        #region Variables

        /// <summary>
        /// Starts false, so search stays disabled until a criteria property changes; once
        /// RaiseSearchCommandChanges sets it, nothing in this class sets it back.
        /// </summary>
        private bool _isSearchEnabled = false;
        /// <summary>
        /// Ids of questions already mapped to the caller; matching rows are still listed but
        /// disabled. When null or empty, no row is disabled.
        /// </summary>
        private List<string> _mappedQuestionIds;

        #endregion

        #region Properties

        /// <summary>
        /// Criteria whose Entity is sent to the data service in GetItems; created in the main
        /// constructor and null after Cleanup, in which case GetItems fetches nothing.
        /// </summary>
        public QuestionLibraryRequestViewModel QuestionRequest
        {
            get
            {
                return _questionRequest;
            }
            private set
            {
                _questionRequest = value;
            }
        }

        private QuestionLibraryRequestViewModel _questionRequest;


        /// <summary>
        /// Built on first access, so each menu item binds to the command instance made by that
        /// command's own lazy getter.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu ?? (_contextMenu = InitialiseContextMenu());
            }
        }
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// Vlk Id of the source
        /// </summary>
        public string VlkIdSource
        {
            get
            {
                return _vlkIdSource;
            }
            set
            {
                _vlkIdSource = value;
            }
        }
        /// <summary>
        /// Compared with the Alert source type key in ViewQuestion, Add and Edit to decide which
        /// add/edit screen opens.
        /// </summary>
        private string _vlkIdSource;



        #region Commands

        /// <summary>
        /// Can-execute reads _isSearchEnabled, so this command stays disabled until the request
        /// raises PropertyChanged.
        /// </summary>
        public RelayCommand SearchQuestionCommand
        {
            get
            {
                return _searchQuestionCommand ?? (_searchQuestionCommand = new RelayCommand(SearchQuestion, CanSearchQuestion));
            }
        }
        private RelayCommand _searchQuestionCommand;

        public RelayCommand ViewQuestionCommand
        {
            get
            {
                return _viewQuestionCommand ?? (_viewQuestionCommand = new RelayCommand(ViewQuestion, CanViewQuestion));
            }
        }
        private RelayCommand _viewQuestionCommand;


        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }
        private RelayCommand _addCommand;

        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }
        private RelayCommand _deleteCommand;

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }
        private RelayCommand _editCommand;

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Messages are received only when sent with this collection's ID as the token; true
        /// reloads the list, while false only clears the dirty flags. Subscribing to the request's
        /// PropertyChanged links criteria edits to the search command's enabled state.
        /// </summary>
        public QuestionLibraryScrollCollection(INavigationContext navigationContext, List<string> mappedQuestionIds) : base(navigationContext, false)
        {
            Messenger.Default.Register<bool>(this, ID, RefreshListing);

            _mappedQuestionIds = mappedQuestionIds;

            QuestionRequest = new QuestionLibraryRequestViewModel(this.NavigationContext, false);
            QuestionRequest.PropertyChanged += RaiseSearchCommandChanges;
        }

        /// <summary>
        /// Design-time constructor: adds four sample rows only when the designer is running;
        /// otherwise the collection stays empty and has no request object.
        /// </summary>
        public QuestionLibraryScrollCollection() : base(DefaultNavigationContext.DesignContext(), false)
        {
            if (this.IsInDesignMode)
            {
                QuestionLibraryResponse q1 = new QuestionLibraryResponse()
                {
                    Description = "When was the last Cylinder oil scrap analysis done? And sight evidence of report in the file.",
                    TypeDescription = "Date",
                    NumberOfTemplatesMapped = 3
                };

                QuestionLibraryResponse q2 = new QuestionLibraryResponse()
                {
                    Description = "When was the last lube oil sample landed for Main engine Sump? Landing report to be sighted",
                    TypeDescription = "Date",
                    NumberOfTemplatesMapped = 2
                };

                QuestionLibraryResponse q3 = new QuestionLibraryResponse()
                {
                    Description = "Record of Alarms tested?",
                    TypeDescription = "Yes/No",
                    NumberOfTemplatesMapped = 1
                };

                QuestionLibraryResponse q4 = new QuestionLibraryResponse()
                {
                    Description = "Perform main engine performance and record the data",
                    TypeDescription = "Scale",
                    NumberOfTemplatesMapped = 3
                };

                INavigationContext designContext = DefaultNavigationContext.DesignContext();
                
                this.AddRange(new List<QuestionLibraryResponseViewModel>(){
                    new QuestionLibraryResponseViewModel(q1,designContext),
                    new QuestionLibraryResponseViewModel(q2,designContext),
                    new QuestionLibraryResponseViewModel(q3,designContext),
                    new QuestionLibraryResponseViewModel(q4,designContext),
                });              
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Any earlier in-flight fetch is released and a new token is created before the service
        /// call, so a later page or search replaces the earlier one; the service receives the token
        /// created here. A cancelled call is swallowed and ends in the empty result.
        /// </summary>
        protected override async Task<ScrollResult<List<QuestionLibraryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token){
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();

            EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.Maintainer.QuestionLibraryResponse>> questions = null;
            try
            {
                // Without criteria, nothing is fetched and questions stays null, which falls
                // through to the empty result.
                if (this.QuestionRequest != null && this.QuestionRequest.Entity != null)
                {
                    questions = await base.VMService.DataService.MaintainerService.GetQuestionLibrary(QuestionRequest.Entity, request, cancelToken);
                }                
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs whether the call completes, is cancelled or throws, so the AddIsBusy above
                // is always balanced.
                this.RemoveIsBusy();                
            }

            // A null response, a null Result and zero rows all return EmptyResult rather than a
            // page.
            if (questions != null && questions.Result != null && questions.Result.Any())
            {
                // Each row's OnSelected is set to RaiseOnQuestionSelected, so a selection in the
                // list reaches OnQuestionSelected.
                List<QuestionLibraryResponseViewModel> data = questions.Result.Select(x => new QuestionLibraryResponseViewModel(x, this.NavigationContext, false)
                {
                    OnSelected = new Action(RaiseOnQuestionSelected)
                }).ToList();

                // For example, with mapped ids {"A","C"} and a page holding A, B and C, rows A and
                // C get IsEnabled false and B stays enabled; all three are still returned.
                if (_mappedQuestionIds != null && _mappedQuestionIds.Any() && data != null)
                {
                    IEnumerable<QuestionLibraryResponseViewModel> mappedQuestions = data.Where(x => _mappedQuestionIds.Contains(x.QudId));
                    if (mappedQuestions != null && mappedQuestions.Any())
                    {
                        mappedQuestions.ToList().ForEach(x =>
                        {
                            x.IsEnabled = false;
                        });
                    }
                }

                // Paging figures are copied from the service response, so the base collection's
                // paging follows what the server reported.
                return new ScrollResult<List<QuestionLibraryResponseViewModel>>(data, questions.TotalPages, questions.TotalRecords, questions.PageSize, questions.PageNumber);
            }

            return ScrollResult<List<QuestionLibraryResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Clears the dirty flag on both the collection and its navigation context before any
        /// reload, whether or not a refresh is requested.
        /// </summary>
        private void RefreshListing(bool refresh)
        {
            this.ClearIsDirty();

            if (this.NavigationContext != null)
                this.NavigationContext.ClearIsDirty();

            if (refresh)
                this.Refresh();
        }

        /// <summary>
        /// Handler for a row's DeleteExecuted; it reloads only when the event carries true.
        /// </summary>
        private void SelectedItem_DeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
                RefreshListing(eventArgs.Data);
        }

        #region Commands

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
            // Any property change on the request, whichever property it is, enables the search.
            _isSearchEnabled = true;
            RaiseCommandChanges();
        }

        private bool CanSearchQuestion()
        {
            return _isSearchEnabled;
        }

        private bool CanViewQuestion()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Navigates to view question library
        /// </summary>
        private void ViewQuestion()
        {
            // QuestionId is null when no row is selected; the command's CanViewQuestion normally
            // prevents reaching here in that state.
            InspectionMaintainerNavigationParameter parameter = new InspectionMaintainerNavigationParameter()
            {
                ParentId = this.ID,
                QuestionId = this.SelectedItem != null ? this.SelectedItem.QudId : null,
                IsViewMode = true,
                VlkIdSource = _vlkIdSource
            };

            // The alert maintainer view is chosen only when the source id equals the Alert source
            // type key; a null, blank or different id opens the standard question view. Add and
            // Edit use the same test.
            if (!string.IsNullOrWhiteSpace(_vlkIdSource) && _vlkIdSource == EnumsHelper.GetKeyValue(QuestionnaireLibrarySourceType.Alert))
            {
                base.VMService.ModuleNavigationService.Common.NavigateAddEditAlertMaintainerQuestionView(this.NavigationContext, parameter);
            }
            else
            {
                base.VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(this.NavigationContext, parameter);
            }
        }

        private bool CanAdd()
        {
            // The permission is looked up on every call, and the command calls this whenever
            // RaiseCanExecuteChanged fires.
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityContext = base.VMService.ModuleService.GetSecurityKey("MarineMaintenance", "DA3AA8B0-9B65-4BAA-915A-E45EDCE1469B");
            return securityContext.Permission;
        }

        /// <summary>
        /// Navigates to Add Question Library
        /// </summary>
        public void Add()
        {
            // Add is public, so it re-checks the permission; a direct call without permission does
            // nothing.
            if(CanAdd() == true)
            {
                // No QuestionId is set, so the target screen opens without an existing question.
                InspectionMaintainerNavigationParameter parameter = new InspectionMaintainerNavigationParameter()
                {
                    ParentId = this.ID,
                    VlkIdSource = _vlkIdSource
                };

                if (!string.IsNullOrWhiteSpace(_vlkIdSource) && _vlkIdSource == EnumsHelper.GetKeyValue(QuestionnaireLibrarySourceType.Alert))
                {
                    base.VMService.ModuleNavigationService.Common.NavigateAddEditAlertMaintainerQuestionView(this.NavigationContext, parameter);
                }
                else
                {
                    base.VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(this.NavigationContext, parameter);
                }
            }            
        }

        private bool CanEdit()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityContext = base.VMService.ModuleService.GetSecurityKey("MarineMaintenance", "6BD029A3-496F-4C18-9EA7-649C1BF4DD0D");
            // Edit needs both the permission and a selected row; either one missing disables the
            // command and the context-menu item.
            return securityContext.Permission && this.SelectedItem != null;
        }

        private void Edit()
        {
            if (CanEdit() == true)
            {
                InspectionMaintainerNavigationParameter parameter = new InspectionMaintainerNavigationParameter()
                {
                    ParentId = this.ID,
                    QuestionId = this.SelectedItem != null ? this.SelectedItem.QudId : null,
                    VlkIdSource = _vlkIdSource
                };

                if(!string.IsNullOrWhiteSpace(_vlkIdSource) && _vlkIdSource == EnumsHelper.GetKeyValue(QuestionnaireLibrarySourceType.Alert))
                {
                    base.VMService.ModuleNavigationService.Common.NavigateAddEditAlertMaintainerQuestionView(this.NavigationContext, parameter);
                }
                else
                {
                    base.VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(this.NavigationContext, parameter);
                }                
            }
        }

        private bool CanDelete()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityContext = base.VMService.ModuleService.GetSecurityKey("MarineMaintenance", "F6078CCF-1F18-4075-B7ED-6F96A082A5ED");
            return securityContext.Permission && this.SelectedItem != null;
        }

        private async void Delete()
        {
            // Repeats the permission and selection check, so the delete does not run if the
            // command is executed after the state has changed.
            if (CanDelete() == true)
            {
                this.AddIsBusy();
                // Busy is cleared in finally so a failed delete does not leave the indicator on.
                try
                {
                    await ExecuteDelete(SelectedItem);
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Subscribes RefreshListing to the selected row's DeleteExecuted before calling its
        /// Delete, so a true result reloads the list; Refresh then runs again after busy is
        /// released.
        /// </summary>
        private async Task ExecuteDelete(QuestionLibraryResponseViewModel item)
        {
            SelectedItem.DeleteExecuted += SelectedItem_DeleteExecuted;

            this.AddIsBusy();
            try
            {
                await SelectedItem.Delete();
            }
            finally
            {
                this.RemoveIsBusy();
            }
            Refresh();
        }

        #endregion

        /// <summary>
        /// Add, delete and edit are notified only if their backing field exists, so no command is
        /// created just to raise the event; the search and view getters create their commands on
        /// demand.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SearchQuestionCommand != null)
            {
                SearchQuestionCommand.RaiseCanExecuteChanged();
            }

            if(ViewQuestionCommand != null)
            {
                ViewQuestionCommand.RaiseCanExecuteChanged();
            }

            if (_addCommand != null)
                AddCommand.RaiseCanExecuteChanged();

            if (_deleteCommand != null)
                DeleteCommand.RaiseCanExecuteChanged();

            if (_editCommand != null)
                EditCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The items reuse the command properties, so Edit, View and Delete are enabled and
        /// disabled along with CanEdit, CanViewQuestion and CanDelete.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "Edit",
                    Command = this.EditCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15
                },
                new MenuItem()
                {
                    Label = "View",
                    Command = this.ViewQuestionCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                },
                new MenuItem()
                {
                    Label = "Delete",
                    Command = this.DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                }
            };
        }

        /// <summary>
        /// The null check means a row selection has no effect once Cleanup has cleared
        /// OnQuestionSelected or when no handler was set.
        /// </summary>
        private void RaiseOnQuestionSelected()
        {
            if(OnQuestionSelected != null)
            {
                OnQuestionSelected();
            }
        }

        #endregion

        /// <summary>
        /// The request is cleaned up before it is dropped, and the menu list is cleared. Nulling
        /// the command fields means a later read of a command property would create a new command.
        /// Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if(_questionRequest != null)
            {
                _questionRequest.Cleanup();
                _questionRequest = null;
            }

            if(_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            OnQuestionSelected = null;

            _searchQuestionCommand = null;
            _viewQuestionCommand = null;
            _addCommand = null;
            _editCommand = null;
            _deleteCommand = null;

            base.Cleanup();
        }
    }
}
