/*
 * Backs a screen that adds or edits a user-defined list: a header detail plus an editable
 * collection of values, each of which can have a colour and a risk rating. RefreshAsync reads the
 * navigation parameter and then loads the colour lookup before the list, because the detail and
 * each value view model are built with ColorList. The detail's capture-risk-rating flag is passed
 * on to every value, and their risk ratings are wiped when the flag is not true. Saving validates
 * the detail and the values that are not deleted, copies the value entities onto the detail entity
 * and saves through the detail. A successful SaveExecuted clears the values' dirty flags, messages
 * the parent and closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary.AlertMaintainerQuestionLibrary
{
    public partial class AddEditAlertMaintainerUserDefinedListViewModel : BaseNavigationViewModel
    {
        #region Private fields
        /// <summary>
        /// Messenger token; only listeners registered under this parent id receive the saved
        /// notification.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Empty or whitespace means a new list, and nothing is fetched.
        /// </summary>
        private string _listId;
        private string _vlkIdSource;
        private UserDefinedListLibraryResponseViewModel _userDefinedListDetail;
        /// <summary>
        /// Set only when a fetched list has values; loading a new list leaves it as it was.
        /// </summary>
        private UserDefinedListEditableCollection _listValues;
        /// <summary>
        /// Filled by GetColorList, passed into every list view model, and emptied in Cleanup.
        /// </summary>
        private List<Lookup> _colorList;
        private RelayCommand _saveUserDefinedListCommand;
        #endregion

        #region Public properties
        public UserDefinedListLibraryResponseViewModel UserDefinedListDetail { get { return _userDefinedListDetail; } set { Set(() => UserDefinedListDetail, ref _userDefinedListDetail, value); } }
        public UserDefinedListEditableCollection ListValues { get { return _listValues; } set { Set(() => ListValues, ref _listValues, value); } }
        public List<Lookup> ColorList { get { return _colorList; } set { Set(() => ColorList, ref _colorList, value); } }
        /// <summary>
        /// Gets the SaveUserDefinedListCommand which saves the user defined list.
        /// </summary>
        public RelayCommand SaveUserDefinedListCommand { get { return _saveUserDefinedListCommand ?? (_saveUserDefinedListCommand = new RelayCommand(SaveUserDefinedList, CanSaveUserDefinedList)); } }
        #endregion

        #region Constructor
        public AddEditAlertMaintainerUserDefinedListViewModel()
            : base("Add User Defined List", "Add User Defined List")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Public methods
        public async override Task RefreshAsync(object parameter)
        {
            // Must run first, because GetViewData reads _listId set here.
            ExtractParameters(parameter);
            await GetViewData();
        }
        /// <summary>
        /// Raises the can execute changed event to relevant commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveUserDefinedListCommand != null)
            {
                SaveUserDefinedListCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Closes the user defined list.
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
        /// Validates the user defined list values.
        /// </summary>
        /// <returns>Whether or not the validations was successful.</returns>
        public override bool Validate()
        {
            var isValid = true;

            // A null detail counts as invalid.
            isValid = UserDefinedListDetail != null && UserDefinedListDetail.Validate();

            // Fails when there are no values or when every value is marked deleted; for example,
            // two values that are both deleted trigger the warning.
            if (ListValues == null || !ListValues.Any(x => !x.IsDeleted))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "List should have atleast one value.");
                isValid = false;
            }
            else
            {
                // Validation is applied to every value not marked deleted; isValid is placed
                // last so each value is still validated and shows its own errors after the first
                // failure.
                ListValues.Where(x => !x.IsDeleted).ToList().ForEach(x => { isValid = x.Validate() && isValid; });
            }

            return isValid;
        }
        #endregion

        #region Private methods
        private void ExtractParameters(object parameter)
        {
            var param = parameter as InspectionMaintainerNavigationParameter;
            if (param != null)
            {
                _parentId = param.ParentId;
                _listId = param.UserDefinedListId;
                // For example, a null list id gives "Add User Defined List" and any other id gives
                // "Edit User Defined List".
                Title = string.IsNullOrWhiteSpace(_listId) ? "Add User Defined List" : "Edit User Defined List";

                _vlkIdSource = param.VlkIdSource;

            }
        }

        /// <summary>
        /// Gets the ViewData.
        /// </summary>
        private async Task GetViewData()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Awaited one after the other, unlike the question screen, because the list view
                // models are built with the ColorList loaded here.
                await GetColorList(cancelToken);
                await GetUserDefinedListDetails(cancelToken);
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Gets the UserDefinedListDetails based on given parameter.
        /// </summary>
        /// <param name="cancelToken">The cancellation token</param>
        private async Task GetUserDefinedListDetails(System.Threading.CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.Maintainer.UserDefinedListLibraryResponse userDefinedList = null;
            // On cancel the method returns at once, so no detail is created or hooked and the
            // earlier UserDefinedListDetail is kept, which is null on the first load.
            try
            {
                if (!string.IsNullOrWhiteSpace(_listId))
                {
                    userDefinedList = await VMService.DataService.MaintainerService.GetUserDefinedListById(_listId, cancelToken);
                }
            }
            catch (OperationCanceledException) { return; }

            if (userDefinedList != null)
            {
                userDefinedList.VlkIdSource = _vlkIdSource;
                UserDefinedListDetail = new UserDefinedListLibraryResponseViewModel(NavigationContext, userDefinedList, ColorList, isEditMode: true);
                if (userDefinedList.ListValues != null)
                {
                    // Each value is wrapped in edit mode with the same colour list, and then given
                    // the parent's risk-rating flag.
                    ListValues = new UserDefinedListEditableCollection(userDefinedList.ListValues.Select(x => new UserDefinedListLibraryResponseViewModel(NavigationContext, x, ColorList, isEditMode: true)));
                    SetListValuesRiskRatings();
                }

            }
            else
            {
                // A blank detail for add mode; ListValues is not set here.
                UserDefinedListDetail = new UserDefinedListLibraryResponseViewModel(NavigationContext, ColorList: ColorList);
            }
            // Sets the user defined list Detail values 
            UserDefinedListDetail.VlkIdSource = _vlkIdSource;
            UserDefinedListDetail.SaveExecuted += UserDefinedListDetail_SaveExecuted;
            UserDefinedListDetail.PropertyChanged += UserDefinedListDetail_PropertyChanged;
        }
        /// <summary>
        /// Sets the List values risk ratings.
        /// </summary>
        private void SetListValuesRiskRatings()
        {
            if (UserDefinedListDetail != null && ListValues != null)
            {
                // The collection gets the flag as it is, nullable. Each value then gets it as a
                // plain bool, where an unset flag counts as false.
                ListValues.SetParentCaptureRiskRating(UserDefinedListDetail.IsCaptureRiskRating);

                if (ListValues.Any())
                {
                    ListValues.ToList().ForEach(x => x.IsParentCaptureRiskRating = (UserDefinedListDetail.IsCaptureRiskRating.HasValue && UserDefinedListDetail.IsCaptureRiskRating.Value));

                    // True whenever the flag is null or false. For example, turning the flag off
                    // sets RiskRating to null on every value, including deleted ones.
                    if (!UserDefinedListDetail.IsCaptureRiskRating.HasValue || (UserDefinedListDetail.IsCaptureRiskRating.HasValue && !UserDefinedListDetail.IsCaptureRiskRating.Value))
                    {
                        ListValues.ToList().ForEach(x => x.RiskRating = null);
                    }
                }
            }
        }

        /// <summary>
        /// A change of the list's capture-risk-rating flag is passed on to its values.
        /// </summary>
        private void UserDefinedListDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the capture-risk-rating flag is acted on; this handler ignores other property
            // changes.
            if (e.PropertyName == UserDefinedListLibraryResponseViewModel.IS_CAPTURE_RISK_RATING_PROPERTY)
            {
                SetListValuesRiskRatings();
            }
        }

        private void UserDefinedListDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Dirty flags on the values are cleared only on a successful save, since
            // the values are saved as part of the detail entity.
            if (eventArgs != null && eventArgs.Data && ListValues != null && ListValues.Any())
            {
                // The collection and each value are both cleared, since CanSaveUserDefinedList
                // checks the values one by one.
                ListValues.ClearIsDirty();
                ListValues.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (eventArgs != null && eventArgs.Data)
            {
                // The parent is told only after a successful save, and then the screen closes.
                Messenger.Default.Send<bool>(true, _parentId);
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Gets the list of colors to populate into drop down.
        /// </summary>
        private async Task GetColorList(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                // If cancelled, ColorList keeps its earlier value, which is null on the first
                // load.
                ColorList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.QuestionLibraryListValueColor, cancelToken);
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Determines whether the user defined list can be saved.
        /// </summary>
        /// <returns>True if this instance can save; otherwise, false.</returns>
        private bool CanSaveUserDefinedList()
        {
            // Enabled when the detail is dirty or any value is dirty, including values marked
            // deleted.
            return (UserDefinedListDetail != null && UserDefinedListDetail.IsDirty) ||
                (ListValues != null && ListValues.Any(x => x.IsDirty));
        }
        /// <summary>
        /// Saves the user defined list.
        /// </summary>
        private void SaveUserDefinedList()
        {
            // Validate shows the empty-list warning and runs each value's own validation.
            if (Validate())
            {
                if (ListValues != null && ListValues.Any())
                {
                    // Every value entity is copied, including those marked deleted.
                    UserDefinedListDetail.Entity.ListValues = ListValues.Select(x => x.Entity).ToList();
                }
#pragma warning disable CS4014
                // Not awaited; the result comes back through UserDefinedListDetail_SaveExecuted.
                SaveUserDefinedListAsync();
            }
        }

        private async Task SaveUserDefinedListAsync()
        {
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

        /// <summary>
        /// Walks up the parent chain, clearing each dirty context, and stops at the first one that
        /// is null or not dirty.
        /// </summary>
        private void ClearParentNavigationContextDirty(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            while (navigationContext != null && navigationContext.IsDirty)
            {
                navigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(navigationContext.ParentNavigationContext);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_userDefinedListDetail != null)
            {
                // Unhooked before cleanup so the detail no longer calls back into this view model.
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
