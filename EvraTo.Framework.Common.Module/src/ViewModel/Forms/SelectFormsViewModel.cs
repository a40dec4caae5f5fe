/*
 * Lets the user pick one form from the full list and assign it to a parent entity. The constructor
 * takes the parent id, parent table and close callback from the parameters, then loads all forms
 * asynchronously into Forms. Any property change re-evaluates SaveCommand, so it is enabled only
 * while a form is selected. Save writes a new assignment and closes on success, and closing,
 * however it happens, runs the supplied callback through the Closed handler.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    public class SelectFormsViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        private string _parentId;
        private FormParentTable _parentTable;
        private Action _closeAction;
        private List<FormLight> _forms;
        private FormLight _SelectedForm;
        private bool _IsCustomColumnsVisible;
        private RelayCommand _saveCommand;
       
        #region Public Properties

        public List<FormLight> Forms
        {
            get
            {
                return _forms;
            }
            set
            {
                Set(() => Forms, ref _forms, value);
            }
        }
        public FormLight SelectedForm
        {
            get
            {
                return _SelectedForm;
            }
            set
            {
                Set(() => SelectedForm, ref _SelectedForm, value);
            }
        }
        public bool IsCustomColumnsVisible
        {
            get
            {
                return _IsCustomColumnsVisible;
            }
            set
            {
                Set(() => IsCustomColumnsVisible, ref _IsCustomColumnsVisible, value);
            }
        }
        /// <summary>
        /// Created on first access; Cleanup clears the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region CTORS

        /// <summary>
        /// Has no navigation context, parent or callback, and does not load the forms list.
        /// </summary>
        public SelectFormsViewModel() : base("Select Forms", "Select Forms", new ResourceIcon("PurchasingGeometry"))
        {
        }
        public SelectFormsViewModel(SelectFormViewModelParameters parameters, EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base("Select Forms", "Select Forms", navigationContext, new ResourceIcon("PurchasingGeometry"))
        {
            if (parameters != null)
            {
                _closeAction = parameters.CloseAction;
                _parentId = parameters.ParentId;
                _parentTable = parameters.ParentTable;
            }

            // A null id, whether from missing parameters or a null ParentId, alerts the user and
            // requests Close, yet the subscriptions and form loading below still run.
            if (_parentId == null)
            {
                VMService.DialogService.Alert("No parent identifier supplied, unable to associate form to a parent entity.");
                Close();
            }
            this.PropertyChanged += SelectFormsViewModel_PropertyChanged;
            Closed += SelectFormsViewModel_Closed;
            PopulateForms();
        }
        
        #endregion

        #region Base Overrides

        private void SelectFormsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelectedForm):
                  
                    break;
            }
            // Raised after every property change, not just SelectedForm, so the save button's
            // enabled state is re-checked each time.
            SaveCommand.RaiseCanExecuteChanged();
        }

        private void SelectFormsViewModel_Closed(object sender, EventArgs e)
        {
            if (_closeAction != null)
            {
                _closeAction();
            }
        }
        private async void PopulateForms()
        {
            // Started without awaiting from the constructor, so Forms stays null until the helper
            // returns.
            Forms = await GeneratedFormsHelper.GetAllForms();
        }
        private bool CanSave()
        {
            return SelectedForm != null;
        }
        private async void Save()
        {
            // Guards calls that bypass CanSave, such as executing the command directly.
            if (SelectedForm == null)
                return;
            try
            {
                // The parent table enum is stored as its key value, and the assignment date uses
                // local time.
                FormAssignmentResponse newAssignment = new FormAssignmentResponse() { AssignmentDate = DateTime.Now, FormId = SelectedForm.FormId, ParentId = _parentId, ParentTableId = EnumsHelper.GetKeyValue(_parentTable) };
                var saved = await GeneratedFormsHelper.SaveFormAssignment(newAssignment);
                // Only a positive RecordsAffected counts as success and closes the dialog, which
                // then runs the close callback; otherwise the dialog stays open for another
                // attempt.
                if (saved.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Form selection saved successfully.");
                    Close();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Form selection save fialed.");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so no alert is shown and the dialog stays open.
                VMService.LoggerService.Error("An error occurred saving the new template association.", ex.Message, ex, false, "");
            }
        }
        /// <summary>
        /// Unsubscribing both handlers stops a cleaned-up instance from reacting to property
        /// changes or running the close callback.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            PropertyChanged -= SelectFormsViewModel_PropertyChanged;
            Closed -= SelectFormsViewModel_Closed;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Changing this after construction alters the parent used by the next Save but does not
        /// reload Forms.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }
    }
}
