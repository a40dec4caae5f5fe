/*
 * Backs a crew working-list popup where the user picks a list from a drop-down built from fixed
 * list kinds plus one entry per file in the operational working-list directory. The choice sets
 * four selection flags, and those flags steer which remove, clear and navigation paths run.
 * Operational lists are JSON files of user preference details edited directly on disk, recent
 * lists live in the local user preference store, and standard lists change through the crewing
 * data service. A child WorkingListViewModel loads the rows and reports counts back through a
 * callback and a refresh hook. WorkingListCount then gates the clear and navigate commands, and
 * each removal ends with a child refresh so rows and count agree again.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class WorkingListsViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only after the constructor finishes, so OnSelectedWorkingListTypeChanged skips
        /// WorkingList.Refresh while the instance is still being built.
        /// </summary>
        bool _isWorkingListInitialized;
        /// <summary>
        /// Turns the stored type id back into the enum; when no value comes out, as for recent or
        /// operational selections, UpdateWokringListCountAsync falls back to counting local
        /// preference objects.
        /// </summary>
        CrewWorkingListType? SelectedWokringListType => EnumsHelper.TryGetEnumById<CrewWorkingListType>(SelectedWorkingListTypeId);

        /// <summary>
        /// Two paths keep WorkingListCount current: the UpdateWorkingListCount callback handed to
        /// the child, and OnRefreshComplete, which copies the child's TotalRecords. Recent is the
        /// starting selection, and the first count load is started without awaiting, so the
        /// constructor returns before it completes.
        /// </summary>
        public WorkingListsViewModel(INavigationContext context)
            : base(context)
        {
            WorkingList = new WorkingListViewModel(NavigationContext, UpdateWorkingListCount);
            WorkingList.OnRefreshComplete = OnWorkingListRefreshed;
            IsRecentWorkingListSelected = true;
            var token = GetCurrentCancellationToken();
            var task = UpdateWokringListCountAsync(token);
            _isWorkingListInitialized = true;
        }

        /// <summary>
        /// Rebuilt on every ShowWorkingList, so files added to the operational directory since the
        /// last opening show up in the drop-down.
        /// </summary>
        private void LoadWorkingListDropDown()
        {
            // Fixed list kinds come first; each lookup carries the enum key as Identifier and the
            // description in both Description and LongDescription, and
            // OnSelectedWorkingListTypeChanged matches on LongDescription.
            List<Lookup> workingListTypeList =
            EnumsHelper.GetValues<ViewModel.Data.Enumerations.CrewingWorkingListType>()
                 .Select(x => new Lookup()
                 {
                     Identifier = EnumsHelper.GetKeyValue(x),
                     Description = EnumsHelper.GetDescription(x),
                     LongDescription = EnumsHelper.GetDescription(x)
                 }
                 ).ToList();

            var path = SharedFunctions.GetOperationalWorkingListDirectoryPath();
            if (!string.IsNullOrWhiteSpace(path))
            {
                // File lookups leave LongDescription unset, so they match none of the fixed kinds
                // and are classed as operational. For example, a file Rotation.json gives
                // Description "Rotation" and Identifier "Rotation.json", and later file access
                // rebuilds the path as directory plus "Rotation" plus ".json".
                var owlLookupList = Directory.GetFiles(path).Select(filePath => new FileInfo(filePath))
                    .Select(file => new
                                                                                                   EvraTo.DataServices.Shared.Contracts.Common
                                                                                                   .Lookup()
                    {
                        Description = Path.GetFileNameWithoutExtension(file.Name),
                        Identifier = file.Name
                    }).ToList();
                workingListTypeList.AddRange(owlLookupList);
                // IsAnyOWLTypeItemExists keeps its previous value when no directory path is
                // configured, because this block is skipped.
                IsAnyOWLTypeItemExists = owlLookupList != null && (owlLookupList.Any());
            }
            WorkingListTypes = workingListTypeList;
             
            // With a remembered selection, the matching Identifier is looked up again; if that
            // entry is no longer in the list, FirstOrDefault yields null and nothing is selected.
            if (_currentSelectedWorkingListType == null)
            {
                UserSelectedWorkingListType = WorkingListTypes.FirstOrDefault();
            }
            else
            {
                UserSelectedWorkingListType = WorkingListTypes.FirstOrDefault(x => x.Identifier == _currentSelectedWorkingListType.Identifier);
            }
        }

        /// <summary>
        /// Removal from an operational list needs both that an operational list is selected and
        /// that the Crew module security key grants permission; the property is re-raised after
        /// each selection change.
        /// </summary>
        public bool IsEnableRemoveForOWL => IsOperationalWorkingListSelected && VMService.ModuleService.GetSecurityKey("Crew", "9372DE8F-28C3-4CF8-B0AB-7CCBBE6DE582").Permission;

        #region Commands

        /// <summary>
        /// The command getters create their command on first read and reuse it; Cleanup nulls the
        /// backing fields, so a later read builds a fresh command.
        /// </summary>
        public RelayCommand<object> RemoveCrewCommand => _removeCrewCommand ?? (_removeCrewCommand = new RelayCommand<object>(RemoveCrewFromWorkingList, CanRemoveCrewFromWorkingList));

        public RelayCommand<object> ClearWorkingListCommand => _clearWorkingListCommand ?? (_clearWorkingListCommand = new RelayCommand<object>(ClearWorkingList, CanClearWorkingList));

        public RelayCommand CrewWorkingListCommand => _crewWorkingListCommand ?? (_crewWorkingListCommand = new RelayCommand(ExecuteCrewWorkingList, CanCrewWorkingList));

        public RelayCommand ShowWorkingListCommand => _showWorkingListCommand ?? (_showWorkingListCommand = new RelayCommand(ShowWorkingList));

        public RelayCommand ShowBiodataPageCommand => _showBiodataPageCommand ?? (_showBiodataPageCommand = new RelayCommand(ShowBioDataPage));

        #endregion

        #region ICommand Main Methods

        /// <summary>
        /// A cancelled service call is swallowed and leaves WorkingListCount at its previous value
        /// rather than zero.
        /// </summary>
        public async Task UpdateWokringListCountAsync(CancellationToken token)
        {
            CrewWorkingListType? selectedCrew = SelectedWokringListType;

            if (!selectedCrew.HasValue)
            {
                WorkingListCount = UserPreferenceFactory.CrewWorkingList.GetObjectsCount();
                return;
            }
            try
            {
                WorkingListCount = await VMService.DataService.CrewingDataserviceAPI.GetWorkingListCount(selectedCrew, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public bool CanRemoveCrewFromWorkingList(object obj)
        {
            // Single-row removal is offered only for standard lists, or for operational lists when
            // permission allows; recent and mobilisation rows cannot be removed one by one.
            return (obj is BaseScrollItem<CrewWorkingList>) && (IsStandardWorkingListSelected || IsEnableRemoveForOWL);
        }

        public bool CanClearWorkingList(object obj)
        {
            // The inner negation reduces to standard-or-recent. For example, with count 5 and
            // mobilisation selected, standard and recent are false and IsEnableRemoveForOWL is
            // false because operational is not selected, so clearing is disabled.
            return WorkingListCount != 0 && (!(!IsStandardWorkingListSelected && !IsRecentWorkingListSelected) || IsEnableRemoveForOWL);
        }

        public bool CanCrewWorkingList()
        {
            return WorkingListCount != 0;
        }

        /// <summary>
        /// Operational lists are edited in their JSON file, standard lists through the data
        /// service, and any other selection does nothing.
        /// </summary>
        public void RemoveCrewFromWorkingList(object obj)
        {
            if (IsOperationalWorkingListSelected == true && UserSelectedWorkingListType != null && obj is BaseScrollItem<CrewWorkingList>)
            {

                bool removed = false;
                BaseScrollItem<CrewWorkingList> selectedCrew = obj as BaseScrollItem<CrewWorkingList>;
                List<CrewWorkingListUserPreferenceDetail> data = null;
                var path = SharedFunctions.GetOperationalWorkingListDirectoryPath();
                // The file is found from the lookup's Description plus ".json", not from its
                // Identifier.
                var filepath = Path.Combine(path, UserSelectedWorkingListType.Description + ".json");
                if (File.Exists(filepath))
                {
                    var content = File.ReadAllText(filepath);
                    data = JsonConvert.DeserializeObject<List<CrewWorkingListUserPreferenceDetail>>(content);
                }
                
                // A missing file, an empty deserialisation or a crew id absent from the file ends
                // here without a write, an alert or a refresh.
                if (data != null && selectedCrew.Entity != null && data.Any(x=>x.CrewID == selectedCrew.Entity.CrewId) == true)
                {
                    // RemoveAll drops every entry with that CrewID, so duplicate entries for one
                    // crew member all go in a single removal.
                    data.RemoveAll(x => x.CrewID == selectedCrew.Entity.CrewId);
                    var workingListString = JsonConvert.SerializeObject(data);
                    try
                    {
                        File.WriteAllText(filepath, workingListString);
                        removed = true;
                    }
                    catch (Exception ex)
                    {
                        ServiceLocator.Current.GetInstance<ILoggerService>().Error("A problem occurred while removing crew from Working List.", ex.Message, ex, false, "");
                    }
                    if (removed)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Crew(s) removed from the Working List.");
                    }
                }
                // The child is refreshed only after a successful write, so its rows and count then
                // match the rewritten file.
                if (removed && WorkingList != null)
                {
                    WorkingList.Refresh();
                }
            }
            else if (IsStandardWorkingListSelected)
            {
                // Started without awaiting; the flag value false makes RemoveCrewAsync reopen and
                // refresh the list when it finishes.
                var task = RemoveCrewAsync(new List<BaseScrollItem<CrewWorkingList>> { (BaseScrollItem<CrewWorkingList>)obj }, false);
            }
        }

        public void ClearWorkingList(object obj)
        {
            // Clearing an operational list truncates its file to an empty string and keeps the
            // file, so it still appears in the drop-down.
            if (IsOperationalWorkingListSelected == true && UserSelectedWorkingListType != null)
            {
                bool cleared = false;
                var path = SharedFunctions.GetOperationalWorkingListDirectoryPath();
                var filepath = Path.Combine(path, UserSelectedWorkingListType.Description + ".json");
                if (File.Exists(filepath))
                {
                    try
                    {
                        File.WriteAllText(filepath, "");
                        cleared = true;
                    }
                    catch (Exception ex)
                    {
                        ServiceLocator.Current.GetInstance<ILoggerService>().Error("A problem occurred while removing crew from Working List.", ex.Message, ex, false, "");
                    }
                    if (cleared)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Crew(s) removed from the Working List.");
                    }
                }
                if (cleared && WorkingList != null)
                {
                    WorkingList.Refresh();
                }
            }
            else if (IsRecentWorkingListSelected)
            {
                //for recent remove directly.
                UserPreferenceFactory.CrewWorkingList.RemoveAllObjects();
                WorkingListCount = UserPreferenceFactory.CrewWorkingList.GetObjectsCount();
                IsWorkingListOpen = true;
                WorkingList.Refresh();

                VMService.DialogService.AlertOnUI(MessageType.Information, "Crew(s) removed from the Working List.");
            }
            else
            {
                // Other selections ask first; when CanClearWorkingList gates the command, this
                // branch serves standard lists.
                var parameters = new DialogParameters
                                     {
                                         Content = "Do you want remove all records from the Working List?",
                                         CancelButtonContent = "No",
                                         OkButtonContent = "Yes",
                                         Opened = () =>
                                         {
                                             // Keeps the popup open while the dialog shows, and
                                             // raises the change again in addition to the setter's
                                             // own notification.
                                             IsWorkingListOpen = true;
                                             RaisePropertyChanged(() => IsWorkingListOpen);
                                         },
                                         Closed = (returnValue) =>
                                         {
                                             if (object.Equals(returnValue, true))
                                             {
                                                 // Sends every row currently loaded in the child; if
                                                 // none are loaded, the empty list reaches
                                                 // RemoveCrewAsync, which passes null to the service.
                                                 var task = RemoveCrewAsync(WorkingList.ToList(), false);
                                             }
                                             else
                                             {
                                                 IsWorkingListOpen = true;
                                                 RaisePropertyChanged(() => IsWorkingListOpen);
                                                 WorkingList.Refresh();
                                             }
                                         }
                                     };
                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// When flag is true, the count is re-read from the service after a successful removal;
        /// when it is false, the popup is reopened and the child refreshed at the end instead.
        /// </summary>
        public async Task RemoveCrewAsync(List<BaseScrollItem<CrewWorkingList>> selectedCrews, bool flag)
        {
            // Busy state is added before the try and removed after both catches, so it is cleared
            // after a success, a cancellation or a logged failure alike.
            WorkingList.AddIsBusy();
            IsWorkingListButtonEnable = true;
            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var crewToDeleteFromWorkingList = new List<string>();
                // A null or empty selection is passed to the service as null rather than as an
                // empty list.
                if ((selectedCrews != null) && selectedCrews.Any())
                {
                    crewToDeleteFromWorkingList.AddRange(selectedCrews.Select(x => x.Entity.CrewWorkingListId).ToList());
                }
                else
                {
                    crewToDeleteFromWorkingList = null;
                }
                var data = await VMService.DataService.CrewingDataserviceAPI.RemoveCrewFromWorkingList(crewToDeleteFromWorkingList, flag, token);
                if (data)
                {
                    if (flag)
                    {
                        WorkingListCount = await VMService.DataService.CrewingDataserviceAPI.GetWorkingListCount(WorkingList.SelectedWorkingListType, token);
                    }
                    // The change message carries no entity, only the Deleted change type and the
                    // navigation context id, or an empty string when there is no context.
                    Messenger.Default.Send(new EntityChangedMessage<CrewWorkingList>(null, ChangeTypes.Deleted, NavigationContext != null ? NavigationContext.ID : string.Empty));
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Crew(s) removed from the Working List.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Error("A problem occurred while removing crew from Working List.", ex.Message, ex, false, "");
            }
            // The one-second wait runs after every outcome, before the button flag and busy state
            // are reset.
            await Task.Delay(1000);
            IsWorkingListButtonEnable = false;
            WorkingList.RemoveIsBusy();

            if (!flag)
            {
                IsWorkingListOpen = true;
                WorkingList.Refresh();
            }
        }

        /// <summary>
        /// Closes the popup before navigating; an operational file name is passed only while an
        /// operational list is selected, and SkipRefreshOnNavigation is set for the target page.
        /// </summary>
        private void ExecuteCrewWorkingList()
        {
            IsWorkingListOpen = false;
            RaisePropertyChanged(() => IsWorkingListOpen);
            VMService.ModuleNavigationService.Crew.CrewNavigateWorkingLists(new ModuleNavigation.Crew.CrewNavParam()
            {
                DefaultTypeSelectionOnLoad = SelectedWokringListType,
                OperationalWorkingListFileName = UserSelectedWorkingListType != null && IsOperationalWorkingListSelected ? UserSelectedWorkingListType.Description : null,
                SkipRefreshOnNavigation = true
            });
        }

        /// <summary>
        /// Clearing the child's selection before the drop-down reloads, then raising CanExecute,
        /// re-evaluates the remove command for the reopened popup.
        /// </summary>
        private void ShowWorkingList()
        {
            if (WorkingList != null && WorkingList.SelectedItem != null)
            {
                WorkingList.SelectedItem = null;
                RaiseCanExecute();
            }
            LoadWorkingListDropDown();
        }

        /// <summary>
        /// Needs WorkingList.SelectedItem to be set, because its CrewId is read without a check;
        /// DiscardPreviousSelection is passed to the target page.
        /// </summary>
        private void ShowBioDataPage()
        {
            IsWorkingListOpen = false;
            RaisePropertyChanged(() => IsWorkingListOpen);
            VMService.ModuleNavigationService.Crew.CrewNavigateWorkingLists(new ModuleNavigation.Crew.CrewNavParam()
            {
                CrewId = WorkingList.SelectedItem.Entity.CrewId,
                DefaultTypeSelectionOnLoad = SelectedWokringListType,
                OperationalWorkingListFileName = UserSelectedWorkingListType != null && IsOperationalWorkingListSelected ? UserSelectedWorkingListType.Description : null,
                DiscardPreviousSelection = true
            });
        }

        #endregion

        #region ICommand CanExecute & Execution

        /// <summary>
        /// Reading RemoveCrewCommand creates the command if needed; only that command is
        /// re-evaluated here, not clear or navigate.
        /// </summary>
        public void RaiseCanExecute()
        {
            if (RemoveCrewCommand != null)
            {
                RemoveCrewCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        private void OnWorkingListRefreshed()
        {
            // A missing TotalRecords counts as zero, which disables the clear and navigate
            // commands.
            WorkingListCount = WorkingList != null ? WorkingList.TotalRecords.GetValueOrDefault() : 0;
        }

        /// <summary>
        /// Works out which kind is selected by comparing LongDescription with each fixed kind's
        /// description; operational is whatever matches none of them, as with file entries.
        /// </summary>
        private void OnSelectedWorkingListTypeChanged()
        {
            if (UserSelectedWorkingListType != null)
            {
                IsRecentWorkingListSelected = UserSelectedWorkingListType.LongDescription == EnumsHelper.GetDescription(ViewModel.Data.Enumerations.CrewingWorkingListType.Recent);
                IsStandardWorkingListSelected = UserSelectedWorkingListType.LongDescription == EnumsHelper.GetDescription(ViewModel.Data.Enumerations.CrewingWorkingListType.Standard);
                IsMobilisationWorkingListSelected = UserSelectedWorkingListType.LongDescription == EnumsHelper.GetDescription(ViewModel.Data.Enumerations.CrewingWorkingListType.Mobilisation);
                IsOperationalWorkingListSelected = !IsRecentWorkingListSelected && !IsStandardWorkingListSelected && !IsMobilisationWorkingListSelected;

                // Only standard and mobilisation map to a service list type; recent and
                // operational leave it null.
                CrewWorkingListType? selectedCrew = default;
                if (IsStandardWorkingListSelected)
                {
                    selectedCrew = CrewWorkingListType.Standard;
                }
                else if (IsMobilisationWorkingListSelected)
                {
                    selectedCrew = CrewWorkingListType.Mobilisation;
                }

                if (WorkingList != null)
                {
                    WorkingList.SelectedWorkingListType = selectedCrew;
                    WorkingList.IsTypeOperationalWL = IsOperationalWorkingListSelected;
                    WorkingList.OperationalWLFileName = IsOperationalWorkingListSelected ? UserSelectedWorkingListType.Description : null;
                    // Writes the backing field directly, bypassing the SelectedWorkingListTypeId
                    // setter, so no change notification is raised for the id.
                    _selectedWorkingListTypeId = selectedCrew != null ? EnumsHelper.GetKeyValue(selectedCrew.Value) : null;

                    if (_isWorkingListInitialized)
                    {
                        WorkingList.Refresh();
                    }
                }
                RaisePropertyChanged(() => IsEnableRemoveForOWL);
            }
        }

        /// <summary>
        /// Cleans up and drops the child view model, clears both selections and nulls the command
        /// fields before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_workingList != null)
            {
                _workingList.Cleanup();
                _workingList = null;
            }
            UserSelectedWorkingListType = null;
            _currentSelectedWorkingListType = null;
            _removeCrewCommand = null;
            _clearWorkingListCommand = null;
            _crewWorkingListCommand = null;
            _showWorkingListCommand = null;
            _showBiodataPageCommand = null;
            base.Cleanup();
        }

        #region Fields

        /// <summary>
        /// Holds the key of the standard or mobilisation type, or null for recent and operational
        /// lists; SelectedWokringListType reads it.
        /// </summary>
        private string _selectedWorkingListTypeId;

        private List<Lookup> _workingListTypes;
        /// <summary>
        /// Remembered selection used by LoadWorkingListDropDown to reselect the same entry by
        /// Identifier after a rebuild.
        /// </summary>
        private Lookup _currentSelectedWorkingListType;
        private Lookup _userSelectedWorkingListType;
        private bool _isRecentWorkingListSelected;
        private bool _isStandardWorkingListSelected;
        private bool _isMobilisationWorkingListSelected;
        private bool _isOperationalWorkingListSelected;
        /// <summary>
        /// Child view model created in the constructor; Cleanup calls its Cleanup and releases it.
        /// </summary>
        private WorkingListViewModel _workingList;
        private bool _isWorkingListButtonEnable;
        private int _workingListCount;
        private bool _isWorkingListOpen;
        private List<CrewWorkingListUserPreferenceDetail> _recentList;
        private bool _isAnyOWLTypeItemExists;

        #endregion

        #region Private Commands

        private RelayCommand<object> _removeCrewCommand;

        private RelayCommand<object> _clearWorkingListCommand;

        private RelayCommand _crewWorkingListCommand;

        private RelayCommand _showWorkingListCommand;

        private RelayCommand _showBiodataPageCommand;

        #endregion

        public string SelectedWorkingListTypeId
        {
            get { return _selectedWorkingListTypeId; }
            set
            {
                _selectedWorkingListTypeId = value;
                RaisePropertyChanged(() => SelectedWorkingListTypeId);
            }
        }

        public List<Lookup> WorkingListTypes
        {
            get { return _workingListTypes; }
            set
            {
                _workingListTypes = value;
                RaisePropertyChanged(() => WorkingListTypes);
            }
        }

        /// <summary>
        /// Assigning a value here only raises the change notification; it does not itself run
        /// OnSelectedWorkingListTypeChanged.
        /// </summary>
        public Lookup UserSelectedWorkingListType
        {
            get { return _userSelectedWorkingListType; }
            set
            {
                _userSelectedWorkingListType = value;
                RaisePropertyChanged(() => UserSelectedWorkingListType);
            }
        }

        public bool IsRecentWorkingListSelected
        {
            get { return _isRecentWorkingListSelected; }
            set
            {
                _isRecentWorkingListSelected = value;
                RaisePropertyChanged(() => IsRecentWorkingListSelected);
            }
        }

        public bool IsStandardWorkingListSelected
        {
            get { return _isStandardWorkingListSelected; }
            set
            {
                _isStandardWorkingListSelected = value;
                RaisePropertyChanged(() => IsStandardWorkingListSelected);
            }
        }

        public bool IsMobilisationWorkingListSelected
        {
            get { return _isMobilisationWorkingListSelected; }
            set
            {
                _isMobilisationWorkingListSelected = value;
                RaisePropertyChanged(() => IsMobilisationWorkingListSelected);
            }
        }

        public bool IsOperationalWorkingListSelected
        {
            get { return _isOperationalWorkingListSelected; }
            set
            {
                _isOperationalWorkingListSelected = value;
                RaisePropertyChanged(() => IsOperationalWorkingListSelected);
            }
        }

        public WorkingListViewModel WorkingList
        {
            get { return _workingList; }
            set
            {
                _workingList = value;
                RaisePropertyChanged(() => WorkingList);
            }
        }

        public bool IsWorkingListButtonEnable
        {
            get { return _isWorkingListButtonEnable; }
            set
            {
                _isWorkingListButtonEnable = value;
                RaisePropertyChanged(() => IsWorkingListButtonEnable);
            }
        }

        /// <summary>
        /// The setter raises the property change on every assignment but does not call
        /// RaiseCanExecuteChanged on the clear or navigate commands that depend on a nonzero count.
        /// </summary>
        public int WorkingListCount
        {
            get { return _workingListCount; }
            set
            {
                _workingListCount = value;
                RaisePropertyChanged(() => WorkingListCount);
            }
        }

        public bool IsWorkingListOpen
        {
            get { return _isWorkingListOpen; }
            set
            {
                _isWorkingListOpen = value;
                RaisePropertyChanged(() => IsWorkingListOpen);
            }
        }

        public bool IsAnyOWLTypeItemExists
        {
            get { return _isAnyOWLTypeItemExists; }
            set
            {
                _isAnyOWLTypeItemExists = value;
                RaisePropertyChanged(() => IsAnyOWLTypeItemExists);
            }
        }

        /// <summary>
        /// The working list reports how many crew it found.
        /// </summary>
        private void UpdateWorkingListCount(int count)
        {
            // Handed to WorkingListViewModel in the constructor, so the count the child pushes
            // here overwrites any value set from TotalRecords or the service.
            WorkingListCount = count;
        }
    }
}
