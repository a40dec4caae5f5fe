/*
 * Backs the dialog that adds or edits a department. Refresh reads "departmentId" and "IsEdit" from
 * a dictionary parameter. When an id is given, it loads that department from the crewing data
 * service. It then builds a new DepartmentLightViewModel: in edit mode from the loaded data with
 * the short code locked, and in add mode from an empty, active entity with the short code
 * editable. Every property change on the details re-queries SaveCommand, which is enabled only
 * while the details are dirty. Save hands the work to the details' own Save and closes the dialog
 * when its SaveExecuted event reports success.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer
{
    public class AddEditDepartmentDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Replaced with a new instance on every Refresh, so handlers attached in Refresh belong to
        /// the instance current at that time.
        /// </summary>
        private DepartmentLightViewModel _departmentdetails;
        private string _departmentId;

        #endregion

        #region Public Properties
        /// <summary>
        /// False in edit mode and true in add mode, so a short code can only be typed when a
        /// department is being created.
        /// </summary>
        public bool IsShortCodeEnable
        {
            get { return _isShortCodeEnable; }
            set { Set(() => IsShortCodeEnable, ref _isShortCodeEnable, value); }
        }
        #endregion

        #region  Public Property Objects
        private RelayCommand _saveCommand;
        private bool _isShortCodeEnable;
        public DepartmentLightViewModel DepartmentDetails
        {
            get => _departmentdetails;
            set => Set(() => DepartmentDetails, ref _departmentdetails, value);
        }

        /// <summary>
        /// Its can-execute state is re-queried through RaiseCommandChanges, which runs on every
        /// property change of DepartmentDetails.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region  Constructors

        /// <summary>
        /// Starts with the add title and an empty details object; Refresh later replaces both
        /// according to the parameter.
        /// </summary>
        public AddEditDepartmentDialogViewModel()
              : base("Add Department", "Add Department", new ResourceIcon("RightGeometry"))
        {
            DepartmentDetails = new DepartmentLightViewModel();
            // These sample values are only shown in the designer.
            if (IsInDesignMode)
            {
                DepartmentDetails.DepartmentName = "Department1";
                DepartmentDetails.Sequence = 4000122;
                DepartmentDetails.ShortCode = "Dept 1";
                DepartmentDetails.IsValidSupernumerary = true;
                DepartmentDetails.IsValidSuperintendent = true;
                DepartmentDetails.PCNGroup = 10;

            }
        }
        #endregion


        /// <summary>
        /// The SaveExecuted handler is removed before it is added, so repeated saves keep one. The
        /// dialog closes only when the event reports success.
        /// </summary>
        private async void Save()
        {
            DepartmentDetails.SaveExecuted -= OnDepartmentSaveExecuted;
            DepartmentDetails.SaveExecuted += OnDepartmentSaveExecuted;

            // The outcome arrives through SaveExecuted, not through the awaited call, so closing
            // is decided in OnDepartmentSaveExecuted.
            await DepartmentDetails.Save();
        }

        private void OnDepartmentSaveExecuted(object sender, EventArgs<bool> e)
        {
            // A false result leaves the dialog open so the user can correct the input and save
            // again.
            if (e.Data)
            {
                CloseAfterSave();
            }
        }


        private bool CanSave()
        {
            // DepartmentDetails is null after Cleanup, which disables the command.
            return DepartmentDetails != null && DepartmentDetails.IsDirty;
        }
        private void DepartmentDetailsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Expects a dictionary holding "departmentId" (a string, or null for a new department) and
        /// "IsEdit" (a bool).
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            _departmentId = parameters["departmentId"] as string;
            var isEdit = parameters["IsEdit"] as bool?;

            // This empty entity is kept when no id is given or when the load is cancelled.
            var data = new DepartmentLight();

            // Cancels any earlier load still running before this one starts.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();

            if (_departmentId != null)
            {
                try
                {
                    data = await VMService.DataService.CrewingDataserviceAPI.GetDepartmentById(_departmentId, token);

                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {
                    // Any failure other than cancellation ends the refresh here and leaves the
                    // previous details and title in place; cancellation instead carries on with
                    // the empty entity.
                    RemoveIsBusy();
                    return;
                }

            }

            RemoveIsBusy();

            // A missing or non-bool "IsEdit" value gives null, which is treated as add mode.
            if (isEdit.HasValue && isEdit.Value)
            {
                DepartmentDetails = new DepartmentLightViewModel(data, NavigationContext);
                Title = "Edit Department";
                IsShortCodeEnable = false;
            }
            else
            {
                Title = "Add Department";
                DepartmentDetails = new DepartmentLightViewModel(new DepartmentLight(), NavigationContext);
                DepartmentDetails.IsActive = true;
                IsShortCodeEnable = true;
            }

            // This subscription is what lets edits in the details re-enable or disable
            // SaveCommand.
            DepartmentDetails.PropertyChanged += DepartmentDetailsPropertyChanged;


        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Drops the command and cleans up the details before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (DepartmentDetails != null)
            {
                DepartmentDetails.Cleanup();
                DepartmentDetails = null;
            }
            base.Cleanup();
        }
    }

}
