/*
 * Drives an add-or-edit dialog for one procurement type detail. RefreshAsync reads a dictionary
 * parameter holding "TypeId" and "Action". A non-blank id loads the existing type from the
 * purchasing data service; a blank id creates a new active detail that is dirty from the start.
 * Edits raise PropertyChanged on the detail, which re-evaluates SaveCommand, enabled only while
 * the detail is dirty. Saving validates the detail, sends it to the service, clears the dirty
 * state, passes the saved entity to the stored callback and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.AddEditType
{
    public class AddEditTypeViewModel : BaseNavigationViewModel
    {
        #region Local Variables

        /// <summary>
        /// Taken from the "Action" entry of the refresh parameter and invoked with the saved entity
        /// after a successful save.
        /// </summary>
        private Action<PTOMTypeDetail> _refreshTypeList;
        private PTOMTypeDetailViewModel _typeDetail;

        #endregion Local Variables

        #region Properties

        public PTOMTypeDetailViewModel TypeDetail
        {
            get { return _typeDetail; }
            set { Set(() => TypeDetail, ref _typeDetail, value); }
        }

        #endregion Properties

        #region Comamnd

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created once on first access, with CanSaveType deciding whether it is enabled.
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(SaveType, CanSaveType));
            }
        }

        private void SaveType()
        {
            // The returned task is discarded, so SaveTypeDetail catches cancellation itself and
            // reports its outcome through dialogs.
            _ = SaveTypeDetail();
        }

        private async Task SaveTypeDetail()
        {
            // Nothing is sent unless a detail with an entity exists and Validate passes; a failed
            // validation just returns here.
            if (TypeDetail != null && TypeDetail.Entity != null && TypeDetail.Validate())
            {
                // Stays empty when the call is cancelled, so the success branch below is skipped.
                string result = "";
                this.AddIsBusy();
                try
                {
                    result = await this.VMService.DataService.PurchasingDataserviceAPI
                        .SaveTOMTypeDetail(TypeDetail.Entity, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally { this.RemoveIsBusy(); }
                // A non-blank result counts as success and carries the id of the saved type.
                if (!string.IsNullOrWhiteSpace(result))
                {
                    // Only a new type with a blank id takes the returned id; an edited type keeps
                    // its existing one.
                    if (string.IsNullOrWhiteSpace(TypeDetail.Entity.TypeId))
                    {
                        TypeDetail.Entity.TypeId = result;
                    }
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Type saved successfully.");
                    // Both dirty flags are cleared before the callback and the close, which turns
                    // CanSaveType false.
                    TypeDetail.ClearIsDirty();
                    this.ClearIsDirty();
                    _refreshTypeList?.Invoke(TypeDetail.Entity);
                    this.CloseAfterSave();
                }
            }
        }
        private bool CanSaveType()
        {
            return TypeDetail != null && TypeDetail.IsDirty;
        }

        #endregion Command

        #region Contructor

        public AddEditTypeViewModel()
            : base("", "", null)
        {
            if (this.IsInDesignMode)
            {
                TypeDetail.TypeName = "Edit Mode";
            }
        }

        #region Inherited methods
        /// <summary>
        /// Clears the dirty state of the detail and of this view when the dialog closes.
        /// </summary>
        private void AddEditTypeViewModel_Closed(object sender, EventArgs e)
        {
            TypeDetail.ClearIsDirty();
            this.ClearIsDirty();
        }
        private void TypeDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion InheritedMethods
        #endregion Contructor

        #region Methods Inherited

        /// <summary>
        /// Closing is refused while a load or save has the view marked busy.
        /// </summary>
        public override bool CanClose()
        {
            return !this.IsBusy;
        }
        public async override Task RefreshAsync(object parameter)
        {
            // The parameter must be a dictionary with both "TypeId" and "Action" keys, or the
            // lookups below throw.
            var dict = parameter as Dictionary<string, object>;
            var TypeId = dict["TypeId"] as string;
            _refreshTypeList = (Action<PTOMTypeDetail>)dict["Action"];
            if (!string.IsNullOrWhiteSpace(TypeId))
            {
                PTOMTypeDetail result = null;
                this.AddIsBusy();
                // Releases the previous cancellation token before a new one is created for this
                // load.
                this.ReleaseCurrentCancelationToken();
                try
                {
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.GetTOMTypeDetailById(TypeId,
                        this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                this.RemoveIsBusy();
                if (result != null)
                {
                    // Edit mode passes true as the last argument, while the add branch below
                    // passes false.
                    TypeDetail = new PTOMTypeDetailViewModel(result, this.NavigationContext, true);
                }
                else
                {
                    // A cancelled or empty lookup also ends up here and reports that no details
                    // were found.
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                    // Nothing to edit, so the editor closes without going on.
                    Close();
                    return;
                }
                result = null;
            }
            else
            {
                TypeDetail = new PTOMTypeDetailViewModel(this.NavigationContext, false);
                TypeDetail.IsActive = true;
                // A new type is marked dirty at once, so SaveCommand is enabled before any edits
                // are made.
                TypeDetail.SetStartMarkDirty();
            }
            // Any property change on the detail re-evaluates SaveCommand through
            // RaiseCommandChanges.
            TypeDetail.PropertyChanged += TypeDetail_PropertyChanged;
            this.Title = !string.IsNullOrWhiteSpace(TypeId) ? "Edit Type" : "Add Type";
            this.Description = !string.IsNullOrWhiteSpace(TypeId) ? "Edit type" : "Add type";
            // Subscribed on each refresh and removed again in Cleanup.
            this.Closed += AddEditTypeViewModel_Closed;
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field, not the property, so the command is not created just to raise a
            // change.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A change in this view's dirty state also re-evaluates SaveCommand.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Drops the command and callback, cleans up and releases the detail, and unsubscribes the
        /// Closed handler before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_refreshTypeList != null)
            {
                _refreshTypeList = null;
            }
            if (TypeDetail != null)
            {
                TypeDetail.Cleanup();
                TypeDetail = null;
            }
            base.Closed -= AddEditTypeViewModel_Closed;
            base.Cleanup();
        }

        #endregion MethodsInherited
    }
}
