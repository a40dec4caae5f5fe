/*
 * Drives a dialog that creates a new vessel sales template or edits an existing one, and saves it
 * through the accounts service. Refresh reads a parameter dictionary that may hold a
 * "ParentRefresh" callback and a "Selected" template. A selected template with an ID puts the
 * dialog in edit mode on a fresh copy of its fields; otherwise an empty template is built. Every
 * change on the template re-evaluates the save command, which is enabled only while the navigation
 * context is dirty. Saving sends the fields to the service, treats a null reply as success and any
 * other reply as the error text, then clears dirty state, calls the parent callback and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoiceTemplate
{
    public class AddEditVesselSalesTemplateViewModel : BaseNavigationViewModel
    {
        #region Constructor
        public AddEditVesselSalesTemplateViewModel() : base("Add Vessel Sales Template", "Add Vessel Sales Template")
        {

        }
        #endregion

        #region Fields
        /// <summary>
        /// Working copy bound to the form; in edit mode it is a new instance filled from the
        /// selected one, so the caller's object is not the one edited.
        /// </summary>
        private SalesInvoiceTemplateDataViewModel _templateData;
        /// <summary>
        /// Callback passed under "ParentRefresh", invoked after a successful save and before the
        /// dialog closes.
        /// </summary>
        private Action refreshParent;

        private bool _isEdit;

        #endregion
        #region Properties
        public SalesInvoiceTemplateDataViewModel TemplateData
        {
            get { return _templateData; }
            set
            {
                Set(() => TemplateData, ref _templateData, value);
                RaisePropertyChanged(nameof(TemplateData));
            }
        }

        public bool IsEdit
        {
            get { return _isEdit; }
            set { Set(() => IsEdit, ref _isEdit, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Built lazily on first access; Cleanup nulls the field, so a later access creates a
            // new command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveTemplateInv, CanSaveTemplateInv)); }
        }
        #endregion

        #region Methods

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                SalesInvoiceTemplateDataViewModel data = null;
                var parameterDictionary = parameter as Dictionary<string, object>;

                if (parameterDictionary.ContainsKey("ParentRefresh"))
                {
                    refreshParent = (Action)parameterDictionary["ParentRefresh"];
                }

                if (parameterDictionary.ContainsKey("Selected"))
                {

                    data = parameterDictionary["Selected"] as SalesInvoiceTemplateDataViewModel;
                }

                // Only a selection with a VTD_ID counts as existing; one whose VTD_ID is null
                // falls through to the new-template path.
                if (data != null && data.VTD_ID != null)
                {
                    Title = "Edit Vessel Sales Template";
                    TemplateData = new SalesInvoiceTemplateDataViewModel(new SalesInvoiceTemplateData(), NavigationContext)
                    {
                        VTD_ID = (data.VTD_ID),
                        VtdTemplateName = data.VtdTemplateName,
                        IsDeleted = data.IsDeleted,
                    };
                    IsEdit = true;
                }
                // A TemplateData built by an earlier Refresh is kept rather than replaced.
                if (TemplateData == null)
                {
                    TemplateData = new SalesInvoiceTemplateDataViewModel(new SalesInvoiceTemplateData(), NavigationContext);
                }

                TemplateData.SetStartMarkDirty();

            }
            // Each property change on the template re-queries CanSaveTemplateInv, which is how the
            // save button follows the dirty state.
            TemplateData.PropertyChanged += TemplateData_PropertyChanged;
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null) _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        private void TemplateData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// A null NavigationContext keeps saving disabled.
        /// </summary>
        private bool CanSaveTemplateInv()
        {
            return NavigationContext!=null && NavigationContext.IsDirty;
        }

        private async void SaveTemplateInv()
        {
            // If the template fails its own validation, nothing is sent and no alert is shown
            // here.
            if (TemplateData != null && TemplateData.Validate())
            {
                string res = string.Empty;
                // Only VTD_ID, IsDeleted and VtdTemplateName are copied into the request, so no
                // other field reaches the service.
                var req = new SalesInvoiceTemplateData();
                req.VTD_ID = TemplateData.VTD_ID;
                req.IsDeleted = TemplateData.IsDeleted;
                req.VtdTemplateName = TemplateData.VtdTemplateName;


                // Releases the token of any earlier save before creating a new one, so each call
                // runs with its own token.
                ReleaseCurrentCancelationToken();
                var Canceltoken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    res = await VMService.DataService.AccountsServiceCoreAPI.SaveAddEditSalesTemplateDetails(req, Canceltoken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs whether the call completes, is cancelled or throws, so the busy count
                    // always drops back.
                    RemoveIsBusy();
                }

				// The reply is an error message, with null meaning success; after a cancellation
				// res is still string.Empty, so the failure branch runs with empty text.
				if (res == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Template Saved Sucussfully.", TemplateData.VtdTemplateName));

                    // Both the view's and the template's dirty markers are cleared before the
                    // parent callback and close.
                    ClearIsDirty();
                    TemplateData.ClearIsDirty();

                    if (refreshParent != null)
                    {
                        refreshParent();
                    }
                    this.CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failed, res);
                }

                // Runs after either outcome; after success the cleared dirty state disables the
                // save command.
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Clears the template's dirty marker and drops the cached command before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (TemplateData != null)
            {
                TemplateData.ClearIsDirty();
            }

            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
