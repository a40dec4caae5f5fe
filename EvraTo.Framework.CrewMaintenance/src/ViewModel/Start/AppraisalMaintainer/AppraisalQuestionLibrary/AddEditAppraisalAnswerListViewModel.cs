/*
 * Loads, edits and saves one appraisal answer list, made of a header view model plus an editable
 * collection of its values. RefreshAsync reads the parent id and list id from the navigation
 * parameter. It then fetches the color lookup before the list itself, because the value collection
 * is built with that lookup. A blank list id gives an empty list for adding. The save command
 * validates, copies the value entities into the header entity and asks the header to save; the
 * header's SaveExecuted event then clears dirty flags, notifies the parent by token and closes the
 * view.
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
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    public class AddEditAppraisalAnswerListViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Used as the Messenger token that tells the opening view a save succeeded; set from the
        /// navigation parameter.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Null or blank means add mode; otherwise it is the id of the list loaded for editing.
        /// </summary>
        private string _listId;

        private AppraisalAnswerListLibraryViewModel _appraisalAnswerListDetail;
        private AppraisalAnswerListEditableCollection _answerListValues;
        /// <summary>
        /// Filled by GetColorList and handed to the value collection's constructor, so it must be
        /// loaded before that collection is built.
        /// </summary>
        private List<Lookup> _colorList;
        private RelayCommand _saveUserDefinedListCommand;
        #endregion Fields

        #region Properties
        public AppraisalAnswerListLibraryViewModel AppraisalAnswerListDetail
        {
            get { return _appraisalAnswerListDetail; }
            set { Set(() => AppraisalAnswerListDetail, ref _appraisalAnswerListDetail, value); }
        }

        public AppraisalAnswerListEditableCollection AnswerListValues
        {
            get { return _answerListValues; }
            set { Set(() => AnswerListValues, ref _answerListValues, value); }
        }

        public List<Lookup> ColorList
        {
            get { return _colorList; }
            set { Set(() => ColorList, ref _colorList, value); }
        }

        public RelayCommand SaveUserDefinedListCommand
        {
            // Created on first access; its CanExecute result is re-read only when
            // RaiseCommandChanges is called.
            get { return _saveUserDefinedListCommand ?? (_saveUserDefinedListCommand = new RelayCommand(SaveUserDefinedList, CanSaveUserDefinedList)); }
        }
        #endregion Properties

        #region Constructors
        public AddEditAppraisalAnswerListViewModel() : base("Add User Defined List", "Add User Defined List", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion Constructors

        #region Commmands & Command Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters come first because GetViewData reads _listId to choose between add and
            // edit.
            ExtractParameters(parameter);

            await GetViewData();
        }

        /// <summary>
        /// Called on header property changes and through the value collection's ExternalChanges
        /// hook, so the save button follows edits in either part.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveUserDefinedListCommand != null)
            {
                SaveUserDefinedListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clears this view's dirty flag, its navigation context and each dirty ancestor context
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

        public override bool Validate()
        {
            bool isValid = true;

            isValid = AppraisalAnswerListDetail != null && AppraisalAnswerListDetail.Validate();

            // A list whose values are all inactive fails here, e.g. three values with IsActive
            // false; the alert is shown and per-item validation is skipped.
            if (AnswerListValues == null || !AnswerListValues.Any(x => x.IsActive))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "List should have atleast one value.");
                isValid = false;
            }
            else
            {
                // x.Validate() comes first so every value is validated even after one fails; with
                // the operands swapped, the first false would short-circuit the remaining checks.
                AnswerListValues.ToList().ForEach(x => { isValid = x.Validate() && isValid; });
            }

            return isValid;
        }

        private void ExtractParameters(object navparameter)
        {
            // Any other parameter type leaves the ids and the title unchanged.
            var navigationParameter = navparameter as Dictionary<string, object>;

            if (navigationParameter != null)
            {
                // The dictionary must hold both keys, since the indexer throws
                // KeyNotFoundException when one is missing.
                _parentId = navigationParameter["ParentId"] as string;
                _listId = navigationParameter["AnswerListId"] as string;
                // For example, an AnswerListId of null or "  " gives the add title, and "42" gives
                // the edit title.
                Title = string.IsNullOrWhiteSpace(_listId) ? "Add User Defined List" : "Edit User Defined List";
            }
        }

        private async Task GetViewData()
        {
            // Busy is removed in finally, so it is cleared even if a fetch throws something other
            // than cancellation.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Sequential on purpose: the color list must be in place before
                // GetUserDefinedListDetails passes it to the collection.
                await GetColorList(cancelToken);
                await GetUserDefinedListDetails(cancelToken);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetUserDefinedListDetails(CancellationToken cancelToken)
        {
            AppraisalAnswerListLibrary dataObject = null;

            try
            {
                // No fetch happens in add mode, and a cancelled fetch also leaves dataObject null,
                // so both cases fall back to a new, empty list.
                if (!string.IsNullOrWhiteSpace(_listId))
                    dataObject = await VMService.DataService.MaintainerService.GetAppraisalAnswerListLibraryForEdit(_listId, cancelToken);
            }
            catch (OperationCanceledException)
            { }

            if (dataObject != null)
            {
                AppraisalAnswerListDetail = new AppraisalAnswerListLibraryViewModel(dataObject, NavigationContext);
                AnswerListValues = new AppraisalAnswerListEditableCollection(NavigationContext, dataObject.AnswerListValues, _colorList);
                AnswerListValues.Refresh();
            }
            else
            {
                AppraisalAnswerListDetail = new AppraisalAnswerListLibraryViewModel(NavigationContext);
                AnswerListValues = new AppraisalAnswerListEditableCollection(NavigationContext, null, _colorList);
            }

            // The handlers are attached to each newly built header, and Cleanup removes them.
            AppraisalAnswerListDetail.PropertyChanged += UserDefinedListDetail_PropertyChanged;
            AppraisalAnswerListDetail.SaveExecuted += UserDefinedListDetail_SaveExecuted;
            // Lets edits inside the value collection refresh the save command's CanExecute.
            AnswerListValues.ExternalChanges = RaiseCommandChanges;
        }

        private void UserDefinedListDetail_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void UserDefinedListDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Only a true result clears the dirty flags, so a failed save can be made again.
            if (eventArgs != null && eventArgs.Data && AnswerListValues != null && AnswerListValues.Any())
            {
                AnswerListValues.ClearIsDirty();
                AnswerListValues.ToList().ForEach(x => x.ClearIsDirty());
            }

            if (eventArgs != null && eventArgs.Data)
            {
                // _parentId serves as the Messenger token, so only recipients registered with that
                // token receive the true flag.
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
        }

        private async Task GetColorList(CancellationToken cancelToken)
        {
            try
            {
                // On cancellation ColorList keeps its previous value, which is null on a first
                // load.
                ColorList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp((VesselAttributeLookup.VesselStatus), cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private bool CanSaveUserDefinedList()
        {
            // A clean header with one dirty value still enables saving, and so does a dirty header
            // with no dirty values.
            return (AppraisalAnswerListDetail != null && AppraisalAnswerListDetail.IsDirty) || (AnswerListValues != null && AnswerListValues.Any(x => x.IsDirty));
        }

        private void SaveUserDefinedList()
        {
            // When validation fails, nothing is saved and the dirty state is kept.
            if (Validate())
            {
                if (AnswerListValues != null && AnswerListValues.Any())
                {
                    // The header entity carries the values into the save, with its list replaced
                    // by the current value entities in collection order.
                    AppraisalAnswerListDetail.Entity.AnswerListValues = AnswerListValues.Select(x => x.Entity).ToList();
                }

                // The outcome comes back through the header's SaveExecuted event, handled by
                // UserDefinedListDetail_SaveExecuted.
                SaveUserDefinedListAsync();
            }
        }

        private async Task SaveUserDefinedListAsync()
        {

            AddIsBusy();
            try
            {
                await AppraisalAnswerListDetail.Save();

            }

            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion Commmands & Command Methods

        #region Methods
        /// <summary>
        /// Walks up the parent chain clearing each dirty context; the recursion stops at the first
        /// context that is null or not dirty.
        /// </summary>
        private void ClearParentNavigationContextDirty(INavigationContext navigationContext)
        {
            while (navigationContext != null && navigationContext.IsDirty)
            {
                navigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(navigationContext.ParentNavigationContext);
            }
        }

        public override void Cleanup()
        {
            if(_appraisalAnswerListDetail != null)
            {
                // Handlers are removed before the header is cleaned up, so the header no longer
                // holds a reference back to this view model.
                _appraisalAnswerListDetail.PropertyChanged -= UserDefinedListDetail_PropertyChanged;
                _appraisalAnswerListDetail.SaveExecuted -= UserDefinedListDetail_SaveExecuted;
                _appraisalAnswerListDetail.Cleanup();
                _appraisalAnswerListDetail = null;
            }

            if (_colorList != null)
            {
                _colorList.Clear();
                _colorList = null;
            }

            _saveUserDefinedListCommand = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}
