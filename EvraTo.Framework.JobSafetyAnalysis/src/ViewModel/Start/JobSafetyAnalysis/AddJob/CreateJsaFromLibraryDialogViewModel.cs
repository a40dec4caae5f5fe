/*
 * Loads the JSA library jobs for a vessel into a selectable list and, once the user picks one,
 * opens the create-job wizard based on that library job. RefreshAsync captures the vessel id,
 * vessel name and incoming navigation parameter, then reloads the list under a new cancellation
 * token. Selection changes in the list re-evaluate CreateJobCommand. CreateJob builds a fresh
 * navigation parameter, forwards the caller's linkage fields only when the caller is the hazard
 * identification wizard, navigates, and then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// The create jsa from library dialog view model.
    /// </summary>
    public class CreateJsaFromLibraryDialogViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        #region private Properties

        /// <summary>
        /// The _vessel id.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The _vessel name.
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Incoming navigation parameter, kept so CreateJob can copy its parent, source and
        /// association fields into the wizard's parameter.
        /// </summary>
        private JSANavigationParameter _parameter;

        /// <summary>
        /// The _jsa library.
        /// </summary>
        private SpecialisedObservableCollection<JsaLibraryJobDetailResponseViewModel> _jsaLibrary;

        /// <summary>
        /// The _create job command.
        /// </summary>
        private RelayCommand _createJobCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the jsa library.
        /// </summary>
        public SpecialisedObservableCollection<JsaLibraryJobDetailResponseViewModel> JsaLibrary
        {
            get { return _jsaLibrary; }
            set { Set(() => JsaLibrary, ref _jsaLibrary, value); }
        }

        /// <summary>
        /// Gets the create job command.
        /// </summary>
        public RelayCommand CreateJobCommand
        {
            // Built on first access, with CanCreateJob as its enable rule; until then
            // RaiseCommandChanges has no command to notify.
            get { return _createJobCommand ?? (_createJobCommand = new RelayCommand(CreateJob, CanCreateJob)); }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateJsaFromLibraryDialogViewModel"/> class.
        /// </summary>
        public CreateJsaFromLibraryDialogViewModel() : base("Create JSA from Library", "Create JSA from Library", null)
        {
        }

        /// <summary>
        /// Refresh Method.
        /// </summary>
        /// <param name="parameter">parameter Value.</param>
        public async override Task RefreshAsync(object parameter)
        {
            // If the parameter is not a JSANavigationParameter, the earlier vessel id and name are
            // kept and the list reloads for them.
            if (parameter != null && parameter is JSANavigationParameter)
            {
                var param = parameter as JSANavigationParameter;
                if (param != null)
                {
                    _vesselId = param.vesselId;
                    _vesselName = param.vesselName;
                    _parameter = param;
                }
            }

            // The previous token is released before a new one is taken, so the load below runs
            // under a token of its own.
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            await GetJsaLibraryJobDetailsListAsync(token);
            // The reload cleared the list and its selection, so the command is re-evaluated and
            // normally ends up disabled.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (_createJobCommand != null)
            {
                _createJobCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetJsaLibraryJobDetailsListAsync(CancellationToken token)
        {
            // The first load creates the collection; later loads clear the existing instance, so
            // bindings keep the same object.
            if (JsaLibrary == null)
            {
                JsaLibrary = new SpecialisedObservableCollection<JsaLibraryJobDetailResponseViewModel>();
            }
            else
            {
                JsaLibrary.Clear();
            }

            List<JsaLibraryJobDetailResponse> response = null;

            var request = new JsaLibraryJobDetailRequest()
            {
                VesselId = this._vesselId
            };

            AddIsBusy();

            try
            {
                // A cancelled request leaves response null and the list empty; any other exception
                // propagates after the busy indicator is removed in the finally block.
                response = await this.VMService.DataService.VesselJSAService.GetJsaLibraryDetailsListForVesselJsa(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null or empty response leaves the list empty and attaches no selection handler.
            if (response != null && response.Any())
            {
                this.JsaLibrary.AddRange(response.Select(x => new JsaLibraryJobDetailResponseViewModel(x, NavigationContext)));
                // Each selection change in the list re-runs CanCreateJob through
                // RaiseCommandChanges.
                this.JsaLibrary.OnSelectedItemChanged += OnSelectedItemChange;
            }
        }

        private bool CanCreateJob()
        {
            // Enabled only when the list exists and has a selected item.
            return this.JsaLibrary != null && this.JsaLibrary.SelectedItem != null;
        }

        private void CreateJob()
        {
            // JobId is null and IsFromJsaLibrary is true, so the wizard starts a new job from the
            // library job whose id is taken from the current selection.
            var parameter = new JSANavigationParameter()
            {
                vesselId = this._vesselId,
                JobId = null,  //CreateJSA From Library
                vesselName = this._vesselName,
                IsInEditMode = false,
                JsaLibraryJobId = this.JsaLibrary != null && this.JsaLibrary.SelectedItem != null ? this.JsaLibrary.SelectedItem.JobId : null,
                IsFromJsaLibrary = true
            };

            // Linkage to a parent, a source and the module-association callbacks is carried over
            // only when the caller's source type equals the HazardIdentificationWizard key;
            // otherwise the wizard gets vessel and library data only.
            if (this._parameter != null
                && !string.IsNullOrWhiteSpace(this._parameter.SourceTypeId)
                && this._parameter.SourceTypeId == EnumsHelper.GetKeyValue<VesselModuleAssociationType>(VesselModuleAssociationType.HazardIdentificationWizard))
            {
                parameter.ParentId = this._parameter.ParentId;

                parameter.SourceId = this._parameter.SourceId;
                parameter.SourceTypeId = this._parameter.SourceTypeId;

                parameter.SaveModuleAssociation = this._parameter.SaveModuleAssociation;

                parameter.OnJsaCreatedOrLinked = this._parameter.OnJsaCreatedOrLinked;
                parameter.sharedObject = this._parameter.sharedObject;
                parameter.LinkedAdhocJobPermits = this._parameter.LinkedAdhocJobPermits;
            }

            // Navigation happens before Close so that the wizard opens with this dialog's
            // navigation context.
            this.VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(this.NavigationContext, parameter);
            Close();
        }

        private void OnSelectedItemChange(JsaLibraryJobDetailResponseViewModel obj)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// The list is cleaned up and dropped, and the command is cleared, so a later access to
        /// CreateJobCommand builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_jsaLibrary != null)
            {
                _jsaLibrary.Cleanup();
                _jsaLibrary = null;
            }

            _createJobCommand = null;
            base.Cleanup();
        }
    }
}
