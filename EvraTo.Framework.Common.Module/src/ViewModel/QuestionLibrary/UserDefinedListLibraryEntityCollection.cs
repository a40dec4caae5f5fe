/*
 * Loads the user-defined answer lists for one source key, filtered by an active choice, and opens
 * the matching editor view for add and edit. The constructor registers with the default messenger
 * under this collection's ID and fills the filter choices. Refresh builds a request from the
 * selected filter, awaits the maintainer data service and wraps each response with the source key.
 * A bool sent to the ID token reaches RefreshListing, which clears dirty state and may reload.
 * Deleting subscribes to the selected item's DeleteExecuted, so a successful delete takes the same
 * route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    public partial class UserDefinedListLibraryEntityCollection : BaseEntityCollection<UserDefinedListLibraryResponseViewModel>
    {
        /// <summary>
        /// Source key sent with every request, copied to each loaded row and passed on navigation;
        /// it also decides which editor view opens.
        /// </summary>
        private string _vlkIdSource;
        /// <summary>
        /// Filter choices, one per Criticality value, built in GetActiveFlagList.
        /// </summary>
        private SpecialisedObservableCollection<Criticality> _activeList;
        /// <summary>
        /// Current filter choice, read by Refresh and CanSearchList; when null, Refresh asks for
        /// all lists.
        /// </summary>
        private Criticality? _selectedActiveFlag;
        public UserDefinedListLibraryEntityCollection(Services.INavigationContext navigationContext, string vlkIdSource) :
            base(navigationContext)
        {
            // Registered for editing/new after close and refresh the list.
            _vlkIdSource = vlkIdSource;
            // The messenger token is this collection's ID, so the add/edit view is expected to
            // send to it with the same ParentId passed on navigation.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register(this, ID, new System.Action<bool>(RefreshListing));
            // Runs in the constructor, so the default filter is already chosen before the first
            // Refresh.
            GetActiveFlagList();
        }
        public UserDefinedListLibraryEntityCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Services.INavigationContext designContext = Services.Default.NavigationContext.DesignContext();
                // Two fixed sample rows for the designer only; at run time the collection starts
                // empty until Refresh loads it.
                this.AddRange(new List<UserDefinedListLibraryResponseViewModel>()
                {
                     new UserDefinedListLibraryResponseViewModel(new UserDefinedListLibraryResponse()
                     {
                         Description = "List of grading scales.",
                         ListName = "Grading Scale List"
                     }, designContext),
                      new UserDefinedListLibraryResponseViewModel(new UserDefinedListLibraryResponse()
                     {
                         Description = "Yes/No/NA",
                         ListName = "Yes/No"
                     }, designContext)
                });
            }
        }
        protected async override Task Refresh(CancellationToken token)
        {
            // Busy is removed in the finally block, so a failed or cancelled load still clears the
            // busy state.
            AddIsBusy();
            UserDefinedListLibraryRequest request = new UserDefinedListLibraryRequest() { VlkIdSource = _vlkIdSource };
            // Maps the filter key to the request: -1 asks for all lists, 1 for inactive only, any
            // other key for active only. With no selection all lists are requested.
            if(SelectedActiveFlag!= null && SelectedActiveFlag.HasValue)
            {
                // The enum's key is turned into a number before the comparisons below; for
                // example, a value whose key is 1 yields GetActiveList false.
                int key = Convert.ToInt16(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(SelectedActiveFlag.Value));
                if(key == -1)
                {
                    request.GetActiveList = null;
                }
                else if(key == 1)
                {
                    request.GetActiveList = false;
                }
                else
                {
                    request.GetActiveList = true; 
                }
            }
            else
            {
                request.GetActiveList = null;
            }
            List<UserDefinedListLibraryResponse> userDefinedList = null;
            // A cancelled call is swallowed and leaves userDefinedList null, so nothing is added;
            // any other exception propagates once busy is cleared.
            try
            {
                if (request != null)
                {
                    userDefinedList =
                        await VMService.DataService.MaintainerService.GetUserDefinedListLibrary(request, token);
                }
            }
            catch (System.OperationCanceledException) { } finally
            {
                RemoveIsBusy();
            }
            // Results are appended, so the collection is assumed to be cleared before this runs.
            if (userDefinedList != null && userDefinedList.Any())
            {
                // Each response is wrapped with this collection's navigation context and the
                // current source key.
                AddRange(userDefinedList.Select(x => new UserDefinedListLibraryResponseViewModel(x, NavigationContext)
                {
                    VlkIdSource = _vlkIdSource
                }));
            }
        }
        protected override void ExecuteAdd()
        {
            // ParentId is this collection's ID, the same token the constructor registered
            // RefreshListing under.
            InspectionMaintainerNavigationParameter parameter = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
                VlkIdSource = _vlkIdSource
            };

            // Alert lists open a separate editor; any other or empty source uses the standard one.
            if (!string.IsNullOrWhiteSpace(_vlkIdSource) &&
                _vlkIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(QuestionnaireLibrarySourceType.Alerts))
            {
                VMService.ModuleNavigationService.Common.NavigateAddEditAlertMaintainerUserDefinedListView(NavigationContext, parameter);
            }
            else
            {
                VMService.ModuleNavigationService.Common.NavigateAddEditUserDefinedListView(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// The list id is taken from SelectedItem, not from item; with no selection
        /// UserDefinedListId is null.
        /// </summary>
        protected override void ExecuteEdit(UserDefinedListLibraryResponseViewModel item)
        {
            InspectionMaintainerNavigationParameter parameter = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
                UserDefinedListId = SelectedItem?.QalId,
                VlkIdSource = _vlkIdSource
            };

            // Same editor choice as ExecuteAdd: the alerts key opens the alert editor, anything
            // else the standard one.
            if (!string.IsNullOrWhiteSpace(_vlkIdSource) && 
                _vlkIdSource == EnumsHelper.GetKeyValue(QuestionnaireLibrarySourceType.Alerts))
            {
                VMService.ModuleNavigationService.Common.NavigateAddEditAlertMaintainerUserDefinedListView(NavigationContext, parameter);
            }
            else
            {
                VMService.ModuleNavigationService.Common.NavigateAddEditUserDefinedListView(NavigationContext, parameter);
            }
        }
        protected async override Task ExecuteDelete(UserDefinedListLibraryResponseViewModel item)
        {
            // Subscribed before deleting so a successful delete clears dirty flags and reloads
            // through RefreshListing.
            SelectedItem.DeleteExecuted += SelectedItem_DeleteExecuted;
            AddIsBusy();
            try
            {
                // Awaited inside try so busy is cleared even when the delete throws.
                await SelectedItem.Delete();
            }
            finally
            {
                RemoveIsBusy();
            }
            // Reached only when the delete did not throw, and then runs whatever its result; a
            // successful delete also reloads through RefreshListing.
            Refresh();
        }
        protected override bool CanDelete()
        {
            // Only inactive lists may be deleted.
            return SelectedItem != null && !SelectedItem.IsActive;
        }
        /// <summary>
        /// Target of the messenger registration; the flag decides whether a reload follows the
        /// clearing of dirty state.
        /// </summary>
        void RefreshListing(bool refresh)
        {
            // Clears dirty state here and on the navigation contexts so returning from the editor
            // raises no unsaved-changes prompt.
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // Dereferences NavigationContext even if the check above found it null.
            if (NavigationContext.ParentNavigationContext != null)
            {
                NavigationContext.ParentNavigationContext.ClearIsDirty();
            }
            if (refresh)
            {
                Refresh();
            }
        }
        private void SelectedItem_DeleteExecuted(object sender, Events.EventArgs<bool> eventArgs)
        {
            // Only a successful delete triggers a reload.
            if (eventArgs != null && eventArgs.Data)
            {
                RefreshListing(eventArgs.Data);
            }
        }
        private void GetActiveFlagList()
        {
            // Every Criticality value becomes a filter choice; the first declared value is the
            // default.
            ActiveList = new SpecialisedObservableCollection<Criticality>(System.Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            if (ActiveList != null && ActiveList.Any())
            {
                // Runs only when the enum has values, so the default filter is the first declared
                // one.
                SelectedActiveFlag = ActiveList.FirstOrDefault();
            }
        }
        public SpecialisedObservableCollection<Criticality> ActiveList
        {
            get
            {
                return _activeList;
            }
            set
            {
                _activeList = value;
            }
        }
        /// <summary>
        /// The setter stores the value without raising PropertyChanged.
        /// </summary>
        public Criticality? SelectedActiveFlag
        {
            get
            {
                return _selectedActiveFlag;
            }
            set
            {
                _selectedActiveFlag = value;
            }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get
            {
                // Built on first access and reused; after Cleanup sets the field to null, the next
                // access builds a new command.
                return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SearchList, CanSearchList));
            }
        }
        /// <summary>
        /// Reloads the lists with the chosen active filter.
        /// </summary>
        private void SearchList()
        {
            Refresh();
        }

        private bool CanSearchList()
        {
            // Searching needs a filter choice; SearchList is not shown here.
            return SelectedActiveFlag.HasValue;
        }
        /// <summary>
        /// Releases the filter list and clears the selection and command, then runs the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_activeList != null)
            {
                _activeList.Cleanup();
                _activeList = null;
            }
            if (_selectedActiveFlag != null && _selectedActiveFlag.HasValue)
            {
                _selectedActiveFlag = null;
            }
            _searchCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// A new key is used by later requests and navigation, while rows already loaded keep the
        /// key they were given.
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
