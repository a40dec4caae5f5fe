/*
 * Backs a screen that creates or edits a user-defined list and its values. RefreshAsync reads the
 * parent and list ids from an InspectionMaintainerNavigationParameter, loads the colour lookup,
 * and then takes one of two paths. With no list id it builds an empty detail with a default id and
 * a new value collection. Otherwise it fetches the detail and its values from the vessel service.
 * The save command is enabled while the detail or any value is dirty; saving validates, copies the
 * value entities onto the detail entity and calls the detail's Save, whose SaveExecuted callback
 * clears dirty state, messages the parent and closes the screen. Changes to the detail's
 * capture-risk-rating flag are pushed down to every value.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    public class AddEditUserDefinedListViewModel : BaseNavigationViewModel
    {
        #region Member Variables

        /// <summary>
        /// Used as the Messenger token when a successful save tells the calling screen to refresh.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Empty or whitespace means add mode; it is set to null when the requested list cannot be
        /// loaded.
        /// </summary>
        private string _listId;
        /// <summary>
        /// Source lookup id; in add mode a null value is filled from the vessel service default.
        /// </summary>
        private string _vlkIdSource;
        private UserDefinedListLibraryResponseViewModel _userDefinedListDetail;
        private UserDefinedListEditableCollection _listValues;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _colorList;
        /// <summary>
        /// Created lazily by SaveUserDefinedListCommand and dropped in Cleanup, so the next access
        /// builds a new command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _saveUserDefinedListCommand;

        #endregion
        #region Properties

        public UserDefinedListLibraryResponseViewModel UserDefinedListDetail
        {
            get
            { return _userDefinedListDetail; }
            set
            { Set(() => UserDefinedListDetail, ref _userDefinedListDetail, value); }
        }
        public UserDefinedListEditableCollection ListValues
        {
            get
            { return _listValues; }
            set
            { Set(() => ListValues, ref _listValues, value); }
        }
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> ColorList
        {
            get
            { return _colorList; }
            set
            { Set(() => ColorList, ref _colorList, value); }
        }
        /// <summary>
        /// Can-execute is only re-read when RaiseCommandChanges calls RaiseCanExecuteChanged.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SaveUserDefinedListCommand => _saveUserDefinedListCommand
            ?? (_saveUserDefinedListCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveUserDefinedList, CanSaveUserDefinedList));
        #endregion
        #region Constructor

        /// <summary>
        /// The title starts in add form; ExtractParameters switches it to edit when a list id is
        /// supplied.
        /// </summary>
        public AddEditUserDefinedListViewModel() : base("Add User Defined List", "Add User Defined List")
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Abstract Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters must be read first because GetUserDefinedListDetails branches on _listId.
            ExtractParameters(parameter);

            await GetViewData();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveUserDefinedListCommand != null)
            {
                SaveUserDefinedListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clears dirty flags on this view, its navigation context and each dirty ancestor context
        /// before the base close runs.
        /// </summary>
        public override void Close()
        {
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(NavigationContext.ParentNavigationContext);
            }

            base.Close();
        }

        /// <summary>
        /// Every value not marked deleted is validated even after one fails, so each invalid row gets
        /// its own error state; the isValid flag is placed second so the call is never short-circuited.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            // A missing detail makes the form invalid, but the value rows are still checked below.
            isValid = UserDefinedListDetail != null && UserDefinedListDetail.Validate();

            // Only rows not flagged deleted count, so a list whose values are all deleted is
            // rejected with a warning.
            if (ListValues == null || !ListValues.Any(x => !x.IsDeleted))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, $"List should have atleast one value.");
                isValid = false;
            }
            else
            {
                ListValues.Where(x => !x.IsDeleted).ToList().ForEach(x =>
                {
                    isValid = x.Validate() && isValid;
                });
            }

            return isValid;
        }
        #endregion

        #region Methods

        private void ExtractParameters(object parameter)
        {
            // A null or differently typed parameter leaves the previous ids and title unchanged.
            InspectionMaintainerNavigationParameter navigationParameter = parameter as InspectionMaintainerNavigationParameter;

            if (navigationParameter != null)
            {
                _parentId = navigationParameter.ParentId;
                _listId = navigationParameter.UserDefinedListId;
                Title = string.IsNullOrWhiteSpace(_listId) ? "Add User Defined List" : "Edit User Defined List";
                _vlkIdSource = navigationParameter.VlkIdSource;
            }
        }
        private async Task GetViewData()
        {
            AddIsBusy();

            // The previous token is released before a new one is created and passed to both loads.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The colour list loads first; a cancellation there is swallowed inside
                // GetColorList, so the detail load still runs.
                await GetColorList(cancelToken);
                await GetUserDefinedListDetails(cancelToken);
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task GetUserDefinedListDetails(System.Threading.CancellationToken cancelToken)
        {

            // Detaches the handlers from the previous detail and cleans it up, so a repeated
            // refresh does not leave the old instance subscribed.
            if (UserDefinedListDetail != null)
            {
                UserDefinedListDetail.PropertyChanged -= UserDefinedListDetail_PropertyChanged;
                UserDefinedListDetail.SaveExecuted -= UserDefinedListDetail_SaveExecuted;
                UserDefinedListDetail.Cleanup();
                UserDefinedListDetail = null;
            }

            if (string.IsNullOrWhiteSpace(_listId))
            {
                ListValues = new UserDefinedListEditableCollection(NavigationContext);
                // A source passed in the navigation parameter is kept; the default is fetched only
                // when none was given.
                _vlkIdSource = _vlkIdSource ?? await VMService.DataService.VesselServiceCoreAPI.GetDefaultVESAttributeVlkId(VesselAttributeLookup.DefaultUserDefinedListSource, cancelToken);
                UserDefinedListDetail = new UserDefinedListLibraryResponseViewModel(UserDefinedListLibraryResponseViewModel.DEFAULT_USER_DEFINED_LIST_ID, NavigationContext, UserDefinedListDetail_SaveExecuted);
                UserDefinedListDetail.PropertyChanged += UserDefinedListDetail_PropertyChanged;
            }
            else
            {
                // Guid.Parse throws a FormatException if _listId is not a GUID string.
                UserDefinedListDetail = await VMService.DataService.VesselServiceCoreAPI.GetQuestionUserListDetails(Guid.Parse(_listId), NavigationContext, UserDefinedListDetail_SaveExecuted, cancelToken);

                if (UserDefinedListDetail != null)
                {
                    // Values are fetched by the loaded detail's QalId, passed through its string
                    // form, rather than by _listId.
                    ListValues = await VMService.DataService.VesselServiceCoreAPI.GetUserListValues(Guid.Parse(UserDefinedListDetail.QalId.ToString()), NavigationContext, cancelToken);
                    // Aligns the loaded values with the detail's flag once; later flag changes
                    // arrive through UserDefinedListDetail_PropertyChanged.
                    SetListValuesRiskRatings();
                    UserDefinedListDetail.PropertyChanged += UserDefinedListDetail_PropertyChanged;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, $"List with id '{_listId}' is already deleted or does not exists. Feature will be disabled.");
                    // With the id cleared, the next refresh takes the add branch.
                    _listId = null;
                }
            }
        }

        /// <summary>
        /// Pushes the detail's capture-risk-rating flag to the collection and to each value; a
        /// false or null flag sets IsParentCaptureRiskRating to false and clears every RiskRating.
        /// </summary>
        private void SetListValuesRiskRatings()
        {
            if (UserDefinedListDetail != null && ListValues != null)
            {
                ListValues.SetParentCaptureRiskRating(UserDefinedListDetail.IsCaptureRiskRating);
                if (ListValues.Any())
                {
                    ListValues.ToList().ForEach(x => x.IsParentCaptureRiskRating = UserDefinedListDetail.IsCaptureRiskRating ?? false);
                    if (!(UserDefinedListDetail.IsCaptureRiskRating ?? false))
                    {
                        ListValues.ToList().ForEach(x => x.RiskRating = null);
                    }
                }
            }
        }

        private void UserDefinedListDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the capture-risk-rating property is handled; other detail changes are ignored
            // here.
            if (e.PropertyName == UserDefinedListLibraryResponseViewModel.IS_CAPTURE_RISK_RATING_PROPERTY)
            {
                if (ListValues != null && ListValues.Any())
                {
                    ListValues.SetParentCaptureRiskRating(UserDefinedListDetail.IsCaptureRiskRating);
                    if (ListValues.Any())
                    {
                        ListValues.ToList().ForEach(x => x.IsParentCaptureRiskRating = UserDefinedListDetail.IsCaptureRiskRating ?? false);
                        // Negating a bool? gives null for null, so with ?? true the cases go: true
                        // → false (ratings kept), false → true (cleared), null → true (cleared).
                        if (!UserDefinedListDetail.IsCaptureRiskRating ?? true)
                        {
                            ListValues.ToList().ForEach(x => x.RiskRating = null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only a true result clears the dirty flags, closes the screen and tells the parent to
        /// refresh.
        /// </summary>
        private void UserDefinedListDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Dirty flags are cleared only after a successful save of a list with at least one
            // value.
            if (eventArgs != null && eventArgs.Data && ListValues != null && ListValues.Any())
            {
                ListValues.ClearIsDirty();
                ListValues.ToList().ForEach(x =>
                {
                    x.ClearIsDirty();
                });
            }

            if (eventArgs != null && eventArgs.Data)
            {
                // Only a recipient registered with _parentId as its token receives this refresh
                // request.
                Messenger.Default.Send<bool>(true, _parentId);
                CloseAfterSave();
            }
        }

        private async Task GetColorList(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                // If the load is cancelled, ColorList keeps its previous value.
                ColorList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.UserListColorScheme, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private bool CanSaveUserDefinedList()
        {
            // Enabled when the detail or any value row, deleted ones included, is dirty; false
            // when both are null.
            return (UserDefinedListDetail?.IsDirty ?? false) || (ListValues != null && ListValues.Any(x => x.IsDirty));
        }

        private void SaveUserDefinedList()
        {
            // Nothing is saved when Validate returns false.
            if (Validate())
            {
                if (ListValues != null && ListValues.Any())
                {
                    // Every value, including those marked deleted, is copied onto the detail
                    // entity; with no values the entity's list is left as it was.
                    UserDefinedListDetail.Entity.ListValues = ListValues.Select(x => x.Entity).ToList();
                }

                // Started without awaiting because the command action is synchronous; the outcome
                // arrives through UserDefinedListDetail_SaveExecuted.
                _ = SaveUserDefinedListAsync();

            }
        }

        private async Task SaveUserDefinedListAsync()
        {
            // The busy flag wraps the save and is removed in finally even if Save throws.
            AddIsBusy();

            try
            {
                await UserDefinedListDetail.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        
        // clear dirty flag of the parent navigation context recursively...
        private void ClearParentNavigationContextDirty(INavigationContext navigationContext)
        {
            // Climbs the parent chain, clearing each dirty context; the climb stops at the first
            // null or already clean context.
            while (navigationContext != null && navigationContext.IsDirty)
            {
                navigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(navigationContext.ParentNavigationContext);
            }

        }

        /// <summary>
        /// Handlers are detached before the detail is cleaned up, the colour list is emptied and
        /// dropped, and the cached command is cleared before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_userDefinedListDetail != null)
            {
                _userDefinedListDetail.PropertyChanged -= UserDefinedListDetail_PropertyChanged;
                _userDefinedListDetail.SaveExecuted -= UserDefinedListDetail_SaveExecuted;
                _userDefinedListDetail.Cleanup();
                _userDefinedListDetail = null;
            }
            if (_colorList != null)
            {
                _colorList.Clear();
                _colorList = null;
            }
            _saveUserDefinedListCommand = null;
            base.Cleanup();
        }
        #endregion
        }
}
