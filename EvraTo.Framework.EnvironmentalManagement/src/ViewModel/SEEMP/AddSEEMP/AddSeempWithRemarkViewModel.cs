/*
 * A dialog that creates a SEEMP without voyage data and requires a free-text reason. Refresh
 * copies the vessel and parent ids from the SeempNavParameter, and the period comes from that
 * parameter's FromDate and ToDate. Once Reason is edited, CreateCommand validates and sends a
 * SeempDetailRequest to SaveSeempWithoutVoyageDetails. On success it opens the add/approve view
 * with the reason as its comment and closes; any other outcome shows an error alert.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP
{
    public class AddSeempWithRemarkViewModel : BaseNavigationViewModel
    {
        #region Properties

        #region Members
        /// <summary>
        /// Kept whole because GetRequest reads its FromDate and ToDate.
        /// </summary>
        private SeempNavParameter _parameters = null;

        private string _vesselId = null;
        private string _parentId = null;
        /// <summary>
        /// Sent as the request Remarks and passed on as Comments after a successful save.
        /// </summary>
        private string _reason = null;

        #endregion Members

        #region Command Binders

        private RelayCommand _createCommand = null;

        #endregion Command Binder

        #region Data Binders

        public string Reason
        {
            get => _reason;
            set
            {
                if (Set(() => Reason, ref _reason, value))
                {
                    OnReasonChanged();
                }
            }
        }

        #endregion Data Binders

        #region Command Accessors

        public RelayCommand CreateCommand => _createCommand ?? (_createCommand = new RelayCommand(Create, CanCreate));

        #endregion Command Accessors

        #endregion Properties

        public AddSeempWithRemarkViewModel() : base("Create SEEMP", "Create SEEMP Dialog", null)
        {
            // Registered in the constructor, so they exist before Refresh or any edit.
            CreateValidations();

            if (IsInDesignMode)
            {
                Reason = "Dont need voyage details to create a SEEMP.";
            }
        }

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (_createCommand != null)
            {
                CreateCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void CreateValidations()
        {
            // Blank or whitespace fails; a valid reason yields an empty string rather than null.
            AddPropertyValidation(() => Reason, () => string.IsNullOrWhiteSpace(Reason) ? "Reason cannot be blank." : string.Empty);
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the previous values in place.
            if (parameter is SeempNavParameter)
            {
                _parameters = parameter as SeempNavParameter;

                if (_parameters != null)
                {
                    _vesselId = _parameters.VesselId;
                    _parentId = _parameters.ParentId;
                }
            }
        }

        private void OnReasonChanged()
        {
            // Each real change marks the view dirty and refreshes CreateCommand, which is enabled
            // by IsDirty alone. Clearing the text leaves it enabled, and validation then rejects
            // the blank reason.
            AddIsDirty();
            RaiseCommandChanges();
        }

        private bool CanCreate()
        {
            return IsDirty;
        }

        private void Create()
        {
            if (this.Validate())
            {
                var task = CreateAsync();
            }
        }

        private async System.Threading.Tasks.Task CreateAsync()
        {
            // Busy is raised before the token and request are built, and released in finally even
            // on cancellation.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            SeempDetailRequest request = GetRequest();
            SeempVoyageMissingRecord result = null;

            try
            {
                // A missing vessel id, parameter or either date gives a null request, so no call
                // is made and the error alert is shown.
                if (request != null)
                {
                    result = await VMService.DataService.VesselSEEMPService.SaveSeempWithoutVoyageDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call also leaves result null and shows the error alert.
            if (result != null && result.Status)
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddApproveSEEMPNavigationView(
                    new SeempNavParameter()
                    {
                        VesselId = _vesselId,
                        SphId = result.SphId,
                        CanEditView = true,
                        HasVoyageData = false,
                        HasComments = true,
                        Comments = _reason
                    });

                // The view closes only on success; on failure it stays open so the reason can be
                // submitted again.
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "SEEMP could not be created.");
            }
        }

        private SeempDetailRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && _parameters != null && _parameters.FromDate.HasValue && _parameters.ToDate.HasValue)
            {
                return new SeempDetailRequest()
                {
                    VesselId = _vesselId,
                    Remarks = _reason,
                    FromDate = _parameters.FromDate.Value,
                    ToDate = _parameters.ToDate.Value
                };
            }

            return null;
        }

        public override void Cleanup()
        {
            _createCommand = null;
            base.Cleanup();
        }
    }
}
