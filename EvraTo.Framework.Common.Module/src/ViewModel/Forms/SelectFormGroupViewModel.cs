/*
 * Offers every FormGroupTable value as a choice and saves the chosen one as a new form group,
 * together with a form id and a grouping id. The ids come from the constructor or from the FormId
 * and GroupingId properties. Choosing a group sets a flag, and Save checks it before building a
 * FormGroupLight and passing it to GeneratedFormsHelper.SaveFormGroup. The user sees the outcome
 * through the dialog service, and the view closes only when the save reports affected records.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    /// <summary>
    /// Assigns a form, within a grouping, to one of the FormGroupTable enum values and saves the
    /// result as a form group.
    /// </summary>
    public class SelectFormGroupViewModel : BaseNavigationViewModel
    {
        private string _formId;
        private string _groupingId;
        private List<FormGroupTable> _formGroups;
        /// <summary>
        /// Starts at the enum's default value, so it cannot show whether a choice was made;
        /// _isFormGroupSelected records that instead.
        /// </summary>
        private FormGroupTable _SelectedFormGroup;
        private bool _isFormGroupSelected;
        private RelayCommand _saveCommand;
       
        #region Public Properties

        public List<FormGroupTable> FormGroups
        {
            get
            {
                return _formGroups;
            }
            set
            {
                Set(() => FormGroups, ref _formGroups, value);
            }
        }
        public FormGroupTable SelectedFormGroup
        {
            get
            {
                return _SelectedFormGroup;
            }
            set
            {
                // The flag is raised on every assignment, even one that repeats the current value,
                // and nothing in this class clears it.
                _isFormGroupSelected = true;
                Set(() => SelectedFormGroup, ref _SelectedFormGroup, value);
            }
        }
      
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
        /// Sets no ids and subscribes no handler, so FormGroups stays null and a Save from this
        /// instance returns at once.
        /// </summary>
        public SelectFormGroupViewModel() : base("Select Form Group", "Select Form Group", new ResourceIcon("PurchasingGeometry"))
        {
           
        }
        public SelectFormGroupViewModel(string formId, string groupingId, EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base("Select Form Group", "Select Form Group", navigationContext, new ResourceIcon("PurchasingGeometry"))
        {
            _formId = formId;
            _groupingId = groupingId;
            // Each property change now re-queries CanSave through this handler.
            this.PropertyChanged += SelectFormsViewModel_PropertyChanged;
            // Every FormGroupTable value is offered as a choice.
            PopulateFormGroups();
        }
        
        #endregion

        #region Base Overrides

        private void SelectFormsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelectedFormGroup):
                  
                    break;
            }
            // Runs for every property name, not only for SelectedFormGroup, so any change,
            // including FormId or GroupingId, re-evaluates the command.
            SaveCommand.RaiseCanExecuteChanged();
        }

        private void PopulateFormGroups()
        {
            // Enum.GetValues returns the members sorted by their underlying values, so the list
            // keeps that order rather than declaration order.
            FormGroups = Enum.GetValues(typeof(FormGroupTable)).Cast<FormGroupTable>().ToList();
        }
        /// <summary>
        /// Save stays enabled all the time, and Save itself returns early when no group is
        /// selected.
        /// </summary>
        private bool CanSave()
        {
            return true;
        }
        private async void Save()
        {
            if (!_isFormGroupSelected)
                return;
            try
            {
                // GroupTableId holds the key value mapped from the selected enum member, not the
                // member's name.
                FormGroupLight newGroup = new FormGroupLight() { FormId = _formId, GroupingId = _groupingId, GroupTableId = EnumsHelper.GetKeyValue(SelectedFormGroup) };
                var saved = await GeneratedFormsHelper.SaveFormGroup(newGroup);
                // Only a positive affected-record count is treated as success, and the dialog
                // closes only in that case.
                if (saved.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Form group saved successfully.");
                    Close();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Form group save fialed.");
                }
            }
            catch (Exception ex)
            {
                // Any exception from building or saving the group is only logged here, so the user
                // gets no alert and the view stays open.
                VMService.LoggerService.Error("An error occurred saving the new form group.", ex.Message, ex, false, "");
            }
        }
        public override void Cleanup()
        {
            // The handler is detached before base.Cleanup so that no later property change reaches
            // SaveCommand.
            _saveCommand = null;
            PropertyChanged -= SelectFormsViewModel_PropertyChanged;
            base.Cleanup();
        }
        #endregion

        public string FormId
        {
            get { return _formId; }
            set
            {
                // The setters store and notify without comparing, so even assigning the same id
                // raises PropertyChanged and, through the handler, re-evaluates SaveCommand.
                _formId = value;
                RaisePropertyChanged(() => FormId);
            }
        }

        public string GroupingId
        {
            get { return _groupingId; }
            set
            {
                _groupingId = value;
                RaisePropertyChanged(() => GroupingId);
            }
        }
    }

}
