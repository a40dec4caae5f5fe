/*
 * Drives a dialog that lists a vessel's agreed standard scale templates and lets the user view,
 * add, edit, delete or activate one. RefreshAsync reads the vessel id from its parameter, then
 * loads the template list and the vessel header at the same time. Activate and delete first ask
 * the user to confirm, then call the vessel service for the selected template and reload the list
 * when a record changed. The list load, activate and delete each release and recreate the single
 * current cancellation token, so they share it. Add and edit navigate to a separate dialog and
 * pass this view model's ID as ParentId, and a bool message sent under that ID reloads the list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent
{
    public class AgreedStdScaleDialogViewModel : BaseNavigationViewModel
    {
        #region Fields        

        private string _parentId;
        /// <summary>
        /// Both loads depend on this id; when it is empty or whitespace the template list is not
        /// requested and ends up as an empty collection.
        /// </summary>
        private string _vesselId;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        SpecialisedObservableCollection<VesselInspectionTemplateResponseViewModel> _templateList;
        VesselInspectionTemplateResponseViewModel _selectedTemplate;
        RelayCommand _viewCommand;
        RelayCommand _addCommand;
        RelayCommand _editCommand;
        RelayCommand _deleteCommand;
        RelayCommand _copyCommand;
        RelayCommand _activateCommand;
        #endregion Fields

        #region Properties
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                this.Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }
        public SpecialisedObservableCollection<VesselInspectionTemplateResponseViewModel> TemplateList
        {
            get
            {
                return _templateList;
            }

            set
            {
                this.Set(() => this.TemplateList, ref this._templateList, value);
            }
        }
        public VesselInspectionTemplateResponseViewModel SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }

            set
            {
                // Set returns true only when the value actually changes, so command availability
                // is re-evaluated only on a new selection.
                if (this.Set(() => this.SelectedTemplate, ref this._selectedTemplate, value))
                {
                    this.OnSelectedTemplateChanged();
                }
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Each command is created on first read and cached in its field; RaiseCommandChanges and
        /// Cleanup work on the fields, so a command that is never read is never created.
        /// </summary>
        public RelayCommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView));
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
        public RelayCommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
        public RelayCommand CopyCommand => _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy));
        public RelayCommand ActivateCommand => _activateCommand ?? (_activateCommand = new RelayCommand(Activate, CanActivate));
        #endregion Commands

        #region Constructor / Finaliser

        public AgreedStdScaleDialogViewModel() : base("Agreed Std Scale", "Agreed Std Scale dialog")
        {
            // Listens for bool messages whose token is this instance's ID, the same value that Add
            // and Edit pass as ParentId to the add/edit dialog; it is unregistered in Cleanup.
            Messenger.Default.Register<bool>(this, ID, OnSaveExecuted);

            // Design-time sample row so the designer shows one template; at runtime the list stays
            // null until the first load completes.
            if (IsInDesignMode)
            {
                TemplateList = new SpecialisedObservableCollection<VesselInspectionTemplateResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                TemplateList.Add(new VesselInspectionTemplateResponseViewModel(new Contracts.Custom.InspectionComponent.VesselInspectionTemplateResponse
                {
                    EndDate = DateTime.Now.AddDays(20),
                    InspectionType = "Bunker Survey",
                    IsActive = false,
                    StartDate = DateTime.Now.AddMonths(-1),
                    TemplateName = "VIR Template",
                    VersionNumber = 1.00m,
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Parameters must be extracted first because both loads read _vesselId. The two loads run
        /// together, and only the template list load uses the new token.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetVesselInsepctionTemplateList(token), GetVesselHeaderDetail());
        }

        #endregion Constructor / Finaliser

        #region Methods

        /// <summary>
        /// Re-queries CanExecute for every command already created; it is called on each selection
        /// change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _viewCommand?.RaiseCanExecuteChanged();
            _addCommand?.RaiseCanExecuteChanged();
            _editCommand?.RaiseCanExecuteChanged();
            _deleteCommand?.RaiseCanExecuteChanged();
            _copyCommand?.RaiseCanExecuteChanged();
            _activateCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Creates the header view model once and reuses it on later refreshes, updating only its
        /// VesselId before reloading its detail.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Reloads the list whenever a bool message arrives under this ID, whatever the flag's
        /// value.
        /// </summary>
        private void OnSaveExecuted(bool shouldRefresh)
        {
            GetVesselInsepctionTemplateList();
        }

        /// <summary>
        /// Expects a dictionary holding both VesselId and ParentId; the indexer throws
        /// KeyNotFoundException if either key is missing, and Convert.ToString turns a null value
        /// into an empty string. A parameter that is not a dictionary leaves the previous ids
        /// unchanged.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var dictionary = parameter as Dictionary<string, object>;
                if (dictionary != null)
                {
                    _vesselId = Convert.ToString(dictionary["VesselId"]);
                    _parentId = Convert.ToString(dictionary["ParentId"]);
                }
            }
        }

        /// <summary>
        /// Fire-and-forget reload used after a save message, activation and deletion: it replaces
        /// the current token and discards the returned task.
        /// </summary>
        private void GetVesselInsepctionTemplateList()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var _ = this.GetVesselInsepctionTemplateList(token);
        }

        /// <summary>
        /// The busy count is raised before the call and lowered in finally. A cancellation is
        /// swallowed, which leaves result null.
        /// </summary>
        private async Task GetVesselInsepctionTemplateList(CancellationToken token)
        {
            AddIsBusy();
            List<Contracts.Custom.InspectionComponent.VesselInspectionTemplateResponse> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetVesselInsepctionTemplateList(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result, including one after cancellation or with no vessel id,
            // replaces the old rows with a new empty collection; in every case a new collection
            // instance is assigned.
            if (result != null && result.Any())
            {
                TemplateList = new SpecialisedObservableCollection<VesselInspectionTemplateResponseViewModel>(NavigationContext, result.Select(template => new VesselInspectionTemplateResponseViewModel(template, NavigationContext)));
            }
            else
            {
                TemplateList = new SpecialisedObservableCollection<VesselInspectionTemplateResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Requires a selected template that is not deleted, plus the permission from the module's
        /// security key.
        /// </summary>
        private bool CanCopy()
        {
            return _selectedTemplate != null
                && _selectedTemplate.IsDeleted == false
                && VMService.ModuleService.GetSecurityKey("Inspection", "C184129B-A6DC-4B67-B0BA-2AA7A9D561FD").Permission;
        }
        private void Copy()
        {

        }
        /// <summary>
        /// Activation needs a selection with a non-blank IssId that is neither active nor deleted,
        /// plus its security key permission, so an already active template cannot be activated
        /// again.
        /// </summary>
        private bool CanActivate()
        {
            return _selectedTemplate != null
                && !string.IsNullOrWhiteSpace(_selectedTemplate.IssId)
                && _selectedTemplate.IsActive == false                
                && _selectedTemplate.IsDeleted == false
                && VMService.ModuleService.GetSecurityKey("Inspection", "1E05A435-F6E5-4C9B-8C3F-43212F40177B").Permission;
        }
        private void Activate()
        {
            // The confirm callback receives an object; only a boxed true starts the activation,
            // and any other value, including null, does nothing.
            VMService.DialogService.Confirm("Are you sure want to activate the vessel agreed scale template?"
                  , (result) =>
                  {
                      if (result is bool && (bool)result)
                      {
                          var _ = this.ActivateVesselInspectionTemlate();
                      }
                  });
        }

        /// <summary>
        /// The selection is checked again because it may have changed between the confirmation and
        /// this call. The success alert and the reload happen only when the service reports at
        /// least one affected record; a null response or zero records gives no feedback.
        /// </summary>
        private async Task ActivateVesselInspectionTemlate()
        {
            UpdateResponse<bool> response = null;

            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (_selectedTemplate != null && !string.IsNullOrWhiteSpace(_selectedTemplate.IssId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.ActivateVesselInspectionTemplate(_selectedTemplate.IssId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Vessel agreed scale template activated successfully.");
                GetVesselInsepctionTemplateList();
            }
        }

        /// <summary>
        /// Uses the same conditions as CanActivate with its own security key, so active or deleted
        /// templates cannot be deleted.
        /// </summary>
        private bool CanDelete()
        {
            return _selectedTemplate != null
                && !string.IsNullOrWhiteSpace(_selectedTemplate.IssId)
                && _selectedTemplate.IsActive == false                
                && _selectedTemplate.IsDeleted == false
                && VMService.ModuleService.GetSecurityKey("Inspection", "1586159C-AB6B-4221-86B8-DCF7962F67BA").Permission;
        }
        private void Delete()
        {
            VMService.DialogService.Confirm("Are you sure want to delete the vessel agreed scale template?"
             , (result) =>
             {
                 if (result is bool && (bool)result)
                 {
                     var _ = this.DeleteVesselInspectionTemplate();
                 }
             });
        }
        /// <summary>
        /// Follows the same flow as activation: it shares the current token, swallows cancellation,
        /// and alerts and reloads only when at least one record was affected.
        /// </summary>
        private async Task DeleteVesselInspectionTemplate()
        {
            UpdateResponse<bool> response = null;

            ReleaseCurrentCancelationToken();

            var cancellationToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (_selectedTemplate != null && !string.IsNullOrWhiteSpace(_selectedTemplate.IssId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesselInspectionTemplate(_selectedTemplate.IssId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Vessel agreed scale template deleted successfully.");
                GetVesselInsepctionTemplateList();
            }

        }
        /// <summary>
        /// Editing is allowed for inactive templates and for active ones with no EndDate. For
        /// example, an active template with an EndDate set is locked, while an inactive one with an
        /// EndDate stays editable. It also needs a non-deleted selection with an IssId and the
        /// permission.
        /// </summary>
        private bool CanEdit()
        {
            return _selectedTemplate != null
                && (!_selectedTemplate.IsActive || (_selectedTemplate.IsActive && !_selectedTemplate.EndDate.HasValue))
                && _selectedTemplate.IsDeleted == false
                && !string.IsNullOrWhiteSpace(_selectedTemplate.IssId)
                && VMService.ModuleService.GetSecurityKey("Inspection", "ED1A0678-D35A-4BB0-AB9D-83986CBEFC79").Permission;
        }
        private void Edit()
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditAgreedStdScaleDialog(NavigationContext, GetAddEditDialogParameters(true));
        }
        /// <summary>
        /// Viewing needs only a selection, with no permission or state check.
        /// </summary>
        private bool CanView()
        {
            return _selectedTemplate != null;
        }
        private void View()
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditAgreedStdScaleDialog(NavigationContext, GetViewDialogParameters());
        }
        private bool CanAdd()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "9A36C76D-759F-4B64-9561-CFAE28623F0B").Permission;
        }
        private void Add()
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditAgreedStdScaleDialog(NavigationContext, GetAddEditDialogParameters(false));
        }
        /// <summary>
        /// In add mode, StandardId and TemplateId are null and IsActive is false, so the dialog
        /// starts blank. In edit mode these three values come from the selection.
        /// </summary>
        private Dictionary<string, object> GetAddEditDialogParameters(bool isEditMode)
        {
            return new Dictionary<string, object>()
            {
                { "VesselId", _vesselId},
                { "ParentId", ID},
                { "StandardId", isEditMode && _selectedTemplate != null ? _selectedTemplate.IssId : null},
                { "IsActive", isEditMode && _selectedTemplate != null ? _selectedTemplate.IsActive : false},
                { "TemplateId", isEditMode && _selectedTemplate != null ? _selectedTemplate.TplId : null}
            };
        }

        /// <summary>
        /// Adds IsInViewMode = true to the edit keys. This is reached only through ViewCommand,
        /// whose CanView requires a selection.
        /// </summary>
        private Dictionary<string, object> GetViewDialogParameters()
        {
            return new Dictionary<string, object>()
            {
                { "VesselId", _vesselId},
                { "ParentId", ID},
                { "StandardId", _selectedTemplate.IssId},
                { "IsInViewMode", true},
                { "IsActive", _selectedTemplate != null ? _selectedTemplate.IsActive : false},
                { "TemplateId", _selectedTemplate != null ? _selectedTemplate.TplId : null}
            };
        }

        private void OnSelectedTemplateChanged()
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Unregisters first so that no reload message arrives during teardown, then cleans up and
        /// drops the child view models. Nulling the command fields means a later read of a command
        /// property builds a fresh RelayCommand.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID, OnSaveExecuted);
            if (_templateList != null)
            {
                _templateList.Cleanup();
                _templateList = null;
            }

            if (_selectedTemplate != null)
            {
                _selectedTemplate.Cleanup();
                _selectedTemplate = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _viewCommand = null;
            _activateCommand = null;
            _addCommand = null;
            _editCommand = null;
            _deleteCommand = null;
            _copyCommand = null;

            base.Cleanup();
        }

        #endregion Methods
    }
}
