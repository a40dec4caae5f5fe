/*
 * Runs a dialog that checks a selected crew member's PIN or password before opening the toolbox
 * talk acknowledgement view. RefreshAsync reads the navigation parameter, which sets the vessel
 * id, the selected crew and the header text, and then loads the vessel header for that vessel.
 * VerifyPinCommand copies the text from the PasswordBox into LoginPin and starts authentication
 * against the work planning API. On success it shows an alert, opens the acknowledgement dialog in
 * the parent navigation context with the same crew and vessel, and closes this dialog.
 */
using System;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Events;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class JSAAcknowledgeToolBoxTalkLoginDialogViewModel : BaseNavigationViewModel
    {

        #region Fields
        private string _parentId;
        string _vesselId;
        private AcknowledgeCrewDetailRequest _selectedCrew;
        private string _loginPin;
        private string _headerText;
        /// <summary>
        /// IsPin is not read by any method here; only IsPassword decides whether the entered text
        /// is sent as a PIN or as a password.
        /// </summary>
        private bool _isPin = true;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isPassword = false;
        #endregion

        #region Public Properties
        public string LoginPin
        {
            get
            {
                return _loginPin;
            }
            set
            {
                // Set returns true only when the value actually changes, so command state is
                // re-evaluated only on a real change.
                if (Set(() => LoginPin, ref _loginPin, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// There is no setter: ExtractParamters writes the backing field and raises the change
        /// notification itself.
        /// </summary>
        public string HeaderText
        {
            get
            {
                return _headerText;
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public bool IsPin
        {
            get { return _isPin; }
            set
            {
                Set(() => IsPin, ref _isPin, value);
            }
        }

        public bool IsPassword
        {
            get
            {
                return _isPassword;
            }
            set
            {
                Set(() => IsPassword, ref _isPassword, value);
            }
        }


        #endregion

        #region Commands

        RelayCommand<PasswordBox> _verifyPinCommand;
        public RelayCommand<PasswordBox> VerifyPinCommand
        {
            get
            {
                // The command is created on first access and cached until Cleanup clears the
                // field.
                return _verifyPinCommand ?? (_verifyPinCommand = new RelayCommand<PasswordBox>(VerifyPin));
            }
        }


        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public JSAAcknowledgeToolBoxTalkLoginDialogViewModel() : base("Acknowledge Crew Details", "Acknowledge Crew Details")
        {
            // At design time an empty header view model gives the designer something to bind to;
            // at runtime GetVesselHeaderDetail creates it.
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }

        #endregion

        #region Public Methods
        public async override Task RefreshAsync(object parameter)
        {
            // This must run first, because the header load below reads the _vesselId that it sets.
            ExtractParamters(parameter);
            await GetVesselHeaderDetail();
        }

        private async Task GetVesselHeaderDetail()
        {
            // Later refreshes reuse the existing header view model and only update its vessel id
            // before reloading.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private void ExtractParamters(object parameter)
        {
            JSANavigationParameter param = parameter as JSANavigationParameter;
            // A parameter of any other type leaves all previously extracted fields unchanged.
            if (param != null)
            {
                _parentId = param.ParentId;
                _vesselId = param.vesselId;
                // The as-cast yields null for any other crew type, so the header text is not
                // rebuilt and authentication is later skipped.
                _selectedCrew = param.SelectedCrew as AcknowledgeCrewDetailRequest;

                if (_selectedCrew != null)
                {
                    // Blank parts are dropped but the separators stay on the later parts. For
                    // example, last "L", first "F" and rank "R" give "L, F, R"; a blank last name
                    // gives ", F, R"; all blank gives an empty header.
                    string crewName = (!string.IsNullOrWhiteSpace(_selectedCrew.CrewLastName) ? _selectedCrew.CrewLastName : string.Empty) +
                        (!string.IsNullOrWhiteSpace(_selectedCrew.CrewFirstName) ? ", " + _selectedCrew.CrewFirstName : string.Empty);
                    string crewRank = !string.IsNullOrWhiteSpace(_selectedCrew.CrewRank) ? ", " + _selectedCrew.CrewRank : string.Empty;

                    _headerText = crewName + crewRank;
                    RaisePropertyChanged(() => HeaderText);
                }
            }

        }
        private void VerifyPin(PasswordBox password)
        {
            // Empty or whitespace input only shows an error alert; LoginPin keeps its previous
            // value.
            if (password != null && !string.IsNullOrWhiteSpace(password.Password))
            {
                LoginPin = password.Password;
                // The task is not awaited, so the command returns at once while authentication
                // continues in the background.
                var task = AuthenticateCrewLoginPinAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Enter Pin or Password to continue");
            }
        }

        private async Task AuthenticateCrewLoginPinAsync()
        {
            // Authentication needs a PIN, a crew and at least one of the two crew ids; otherwise
            // the method returns without any message.
            if (!string.IsNullOrWhiteSpace(LoginPin) && _selectedCrew != null &&
                (!string.IsNullOrWhiteSpace(_selectedCrew.CrewId) || !string.IsNullOrWhiteSpace(_selectedCrew.CrewIdTp)))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                bool result = false;
                // This is paired with RemoveIsBusy in the finally block, so the busy state is
                // cleared even when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    // Blank ids are sent as null, and the entered text goes into exactly one
                    // field. For example, with IsPassword false, "1234" becomes Pin "1234" and
                    // Password null.
                    AuthenticateCrewLoginPinRequest request = new AuthenticateCrewLoginPinRequest
                    {
                        CrewId = !string.IsNullOrWhiteSpace(_selectedCrew.CrewId) ? _selectedCrew.CrewId : null,
                        CrewTempId = !string.IsNullOrWhiteSpace(_selectedCrew.CrewIdTp) ? _selectedCrew.CrewIdTp : null,
                        IsPassword = IsPassword,
                        Pin = IsPassword ? null : LoginPin,
                        Password = IsPassword ? LoginPin : null,
                        VesId = _vesselId
                    };

                    // A cancellation is swallowed and leaves result false, so no alert, navigation
                    // or close follows.
                    result = await VMService.DataService.SSWorkPlanningAPI.
                        AuthenticateCrewLoginPin(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A false result shows nothing here and leaves the dialog open for another
                // attempt.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, IsPassword ? "Password verified successfully." : "PIN verified successfully.");
                    if (_selectedCrew != null)
                    {
                        // The next view gets this dialog's ID as its ParentId, not the _parentId
                        // received in the parameter.
                        JSANavigationParameter param = new JSANavigationParameter
                        {
                            SelectedCrew = _selectedCrew,
                            ParentId = ID,
                            vesselId = _vesselId
                        };
                        // Navigation uses the parent context, so the acknowledgement view is
                        // opened from the same level that opened this dialog.
                        VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToAcknowledgeToolBoxTalkDialogView(NavigationContext.ParentNavigationContext, param);
                    }
                    CloseAfterSave();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Cleanup cleans up and releases the header view model and drops the crew and command
        /// references; a later access to VerifyPinCommand would build a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_selectedCrew != null)
            {
                _selectedCrew = null;
            }
            _verifyPinCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
