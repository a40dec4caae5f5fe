/*
 * Loads one attribute group into an editable wrapper held in Request and runs the dialog's add or
 * edit save flow. Refresh wraps the incoming AttributeGroupDetail, sets the title or default
 * values, and subscribes to Request so that each property change re-evaluates the save command.
 * Saving first runs the wrapper's own validation and then asks the crewing API to validate the
 * name. Only after both pass does it call Request.Save. The dialog closes when SaveExecuted
 * reports success. Cleanup unsubscribes, clears Request and drops the command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer
{
    /// <summary>
    /// Class AddEditAttributeGroupViewModel.
    /// </summary>
    public class AddEditAttributeGroupViewModel : BaseNavigationViewModel
    {
        #region -- Variables --

        /// <summary>
        /// The request
        /// </summary>
        AttributeGroupDetailViewModel _request;
        #endregion

        #region -- Properties --
        /// <summary>
        /// Gets or sets the request.
        /// </summary>
        /// <value>The request.</value>
        public AttributeGroupDetailViewModel Request
        {
            get { return _request; }
            set { Set(() => Request, ref _request, value); }
        }
        #endregion

        #region -- Command --
        /// <summary>
        /// The save attribute group command
        /// </summary>
        RelayCommand _saveAttributeGroupCommand;
        /// <summary>
        /// The command is built lazily on first read, and its enabled state comes from
        /// CanSaveAttributeGroup. Cleanup nulls the field, so a later read builds a fresh command.
        /// </summary>
        public RelayCommand SaveAttributeGroupCommand { get { return _saveAttributeGroupCommand ?? (_saveAttributeGroupCommand = new RelayCommand(SaveAttributeGroup, CanSaveAttributeGroup)); } }
        #endregion

        public AddEditAttributeGroupViewModel()
            : base("Add Type", "Add Type")
        {
        }
        protected override void Refresh(object parameter)
        {
            // Request is replaced only when an AttributeGroupDetail is passed. Any other
            // parameter, including null, keeps the current Request.
            if (parameter != null && parameter is AttributeGroupDetail)
                Request = new AttributeGroupDetailViewModel
                    (parameter as AttributeGroupDetail, NavigationContext, false);

            // A blank AttributeGroupId marks a new group, which is defaulted to active. A
            // non-blank id marks an existing group, which gets the edit title instead.
            if (Request != null && !string.IsNullOrWhiteSpace(Request.AttributeGroupId))
                Title = "Edit Type";
            else if (Request != null && string.IsNullOrWhiteSpace(Request.AttributeGroupId))
                Request.IsActive = true;

            if (Request != null)
            {
                // Each change on the wrapper calls RaiseCommandChanges, so the save button
                // re-checks CanSaveAttributeGroup as the user edits.
                Request.PropertyChanged += OnRequestPropertyChanged;
                Request.SetStartMarkDirty();
            }
        }
        private void OnRequestPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        public override void RaiseCommandChanges()
        {
            // The field stays null until the view first reads SaveAttributeGroupCommand, so there
            // may be nothing to notify yet.
            if (_saveAttributeGroupCommand != null)
            {
                _saveAttributeGroupCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [can save attribute group].
        /// </summary>
        /// <returns>if the request contains changes</returns>
        private Boolean CanSaveAttributeGroup()
        {
            // Save stays disabled until the navigation context reports unsaved changes.
            return Request != null && NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Saves the attribute group.
        /// </summary>
        private async void SaveAttributeGroup()
        {
            // The local validation runs first. The API name check runs only when it passes, so
            // invalid input never reaches the server.
            bool isValid = Request.Validate();
            if (isValid)
                isValid = await CheckIsAttributeTypeValid();
            if (isValid)
            {
                // The dialog closes only when the save reports success. The handler is removed
                // before it is added, so repeated saves keep one handler.
                Request.SaveExecuted -= OnRequestSaveExecuted;
                Request.SaveExecuted += OnRequestSaveExecuted;
                await Request.Save();
            }

        }

        private void OnRequestSaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            // A failed save (Data false) leaves the dialog open for the user to retry.
            if (e.Data)
            {
                this.CloseAfterSave();
            }
        }
        private async Task<bool> CheckIsAttributeTypeValid()
        {
            ValidateAttributeRequest request = null;
            if (Request != null)
                request = new ValidateAttributeRequest()
                {
                    AttributeDescription = Request.AttributeGroupName,
                    AttributeId = Request.AttributeGroupId
                };
            // isValid stays false when Request is null or the API call is cancelled, and the error
            // alert below then shows as well.
            bool isValid = false;
            if (request != null)
            {
                AddIsBusy();
                try
                {
                    isValid = await VMService.DataService.SSCrewingAPI.ValidateAttributeGroup(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            if (!isValid)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Attribute type already exists");
            }
            return isValid;
        }
        public override void Cleanup()
        {
            if (Request != null)
            {
                Request.Cleanup();
                Request.PropertyChanged -= OnRequestPropertyChanged;

                // Request is cleared only after unsubscribing, so the handler is removed from the
                // same instance it was added to.
                Request = null;
            }
            // A later read of SaveAttributeGroupCommand builds a new command.
            _saveAttributeGroupCommand = null;
            base.Cleanup();
        }
    }
}
