/*
 * Runs a dialog that adds a new letter template type or edits an existing one. RefreshAsync first
 * loads the scanned document groups for the category list. When it is handed a dictionary with a
 * type id, it fetches that type and wraps it in a detail view model; otherwise it wraps a blank
 * one. Each change on the detail re-queries the save command, which is enabled only while the
 * navigation context is dirty. A successful save shows an alert, passes the saved id to the
 * opener's callback and closes the dialog, and Cleanup detaches the handler before releasing the
 * detail.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.LetterTemplateMaintainer
{
    public class AddEditLetterTemplateTypeDialogViewModel : BaseNavigationViewModel
    {
        #region Privates
        /// <summary>
        /// Callback from the opener that receives the saved type's FttId. It stays null when
        /// RefreshAsync gets no dictionary, and then a save only alerts and closes.
        /// </summary>
        Action<string> _onSaveExecuted;
        List<CrewScannedGroup> _documentCategoryList;

        CrewFormTemplateTypeDetailViewModel _typeGroupDetail;
        RelayCommand _saveCommand;
        #endregion

        #region Bindings
        public List<CrewScannedGroup> DocumentCategoryList
        {
            get
            {
                return _documentCategoryList;
            }
            set
            {
                Set(() => DocumentCategoryList, ref _documentCategoryList, value);
            }
        }

        public CrewFormTemplateTypeDetailViewModel TypeGroupDetail
        {
            get
            {
                return _typeGroupDetail;
            }
            set
            {
                Set(() => TypeGroupDetail, ref _typeGroupDetail, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // The command is built on first read, so RaiseCommandChanges always finds one.
                // CanSave is asked again each time RaiseCanExecuteChanged fires.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        public AddEditLetterTemplateTypeDialogViewModel() : base("Add Template Type", string.Empty, default(BaseIconViewModel)) { }

        #region Override functions
        public async override Task RefreshAsync(object parameter)
        {
            await FetchScannedGroupsAsync(GetCurrentCancellationToken());

            string fttId = null;
            CrewFormTemplateTypeDetail data = null;

            // The dictionary must hold both "FttId" and "OnSaveExecuted": the indexer throws on a
            // missing key and ToString throws on a null id. Any other parameter type leaves the
            // dialog in add mode with no callback.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;

                if(param != null)
                {
                    fttId = param["FttId"].ToString();
                    _onSaveExecuted = (Action<string>)param["OnSaveExecuted"];
                }                
            }

            // A blank or whitespace id keeps add mode. Only a real id switches the title and loads
            // existing data.
            if (!string.IsNullOrWhiteSpace(fttId))
            {
                Title = "Edit Template Type";
                AddIsBusy();

                try
                {
                    // A cancelled fetch leaves data null, so the dialog falls through to a blank
                    // detail as if adding.
                    data = await VMService.DataService.SSCrewingAPI.GetFormTemplateTypeDetail(fttId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (data != null)
            {
                TypeGroupDetail = new CrewFormTemplateTypeDetailViewModel(data, NavigationContext, false);
            }
            else
            {
                TypeGroupDetail = new CrewFormTemplateTypeDetailViewModel(NavigationContext, false);
            }

            // Each property change on the detail re-queries CanSave through RaiseCommandChanges.
            // The subscription is made after the detail is assigned, so the new instance is the
            // one watched.
            TypeGroupDetail.PropertyChanged += TemplateType_PropertyChanged;
            TypeGroupDetail.SetStartMarkDirty();
        }

        public override void RaiseCommandChanges()
        {
            if(null != SaveCommand)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The handler ignores which property changed; any change re-queries every command.
        /// </summary>
        private void TemplateType_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region Command functions
        private bool CanSave()
        {
            // The detail view model was built with this same NavigationContext, and its dirty flag
            // is what gates saving.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            // When validation fails, nothing is sent and the dialog stays open.
            if (TypeGroupDetail.Validate())
            {
                await SaveTemplateTypeAsync();
            }
        }

        private async Task SaveTemplateTypeAsync()
        {
            UpdateResponse<CrewFormTemplateTypeDetail> response = new UpdateResponse<CrewFormTemplateTypeDetail>();

            AddIsBusy();
            try
            {
                // A cancellation keeps the freshly built response, while any other exception nulls
                // it, so that failure shows the error alert.
                response = await VMService.DataService.SSCrewingAPI.SaveFormTemplateTypeDetail(TypeGroupDetail.Entity, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            catch (Exception) { response = null; }
            finally { RemoveIsBusy(); }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Template Type saved successfully.");

                // The callback runs before the dialog closes, and only when the server returned a
                // result to take the FttId from.
                if(_onSaveExecuted != null && response.Result != null)
                {
                    _onSaveExecuted(response.Result.FttId);
                }
                
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Template Type.");
            }
        }
        #endregion

        #region Private Functions
        private async Task FetchScannedGroupsAsync(System.Threading.CancellationToken cancellationToken)
        {
            List<CrewScannedGroup> docList = null;

            AddIsBusy();
            try
            {
                docList = await VMService.DataService.CrewingDataserviceAPI.GetCrewDocumentScannedGroups(null, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled fetch keeps the previous list rather than clearing it.
            if (docList != null && docList.Any())
            {
                DocumentCategoryList = docList;
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The handler is removed before the detail's own cleanup, so a late change on it
            // cannot call back into this dialog.
            if (TypeGroupDetail != null)
            {
                TypeGroupDetail.PropertyChanged -= TemplateType_PropertyChanged;
                TypeGroupDetail.Cleanup();
                TypeGroupDetail = null;
            }

            if (DocumentCategoryList != null)
            {
                DocumentCategoryList.Clear();
                DocumentCategoryList = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
