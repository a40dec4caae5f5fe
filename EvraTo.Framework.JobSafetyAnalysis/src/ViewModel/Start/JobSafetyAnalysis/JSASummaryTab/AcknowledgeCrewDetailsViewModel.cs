/*
 * Backs a dialog where a crew member acknowledges a job safety analysis. RefreshAsync reads the
 * navigation parameter to get the parent id, the vessel id and the crew record. It then builds the
 * header text, registers validation rules and loads the vessel header. VerifyPinCommand checks a
 * PIN or password through the work planning API and sets IsVerified, which SaveCommand needs
 * before it can run. Save validates the answers, copies them onto SelectedCrew, sends that object
 * through the Messenger using the parent id as token, and closes. Each of the three questions is
 * bound through a Yes/No pair of plain booleans that writes one nullable answer, and that answer
 * marks the view model dirty.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class AcknowledgeCrewDetailsViewModel : BaseNavigationViewModel
    {
        #region Parameters
        /// <summary>
        /// Taken from the navigation parameter and used as the Messenger token in Save, so only
        /// recipients registered under this id receive the acknowledged crew record.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Feeds both the vessel header lookup and the VesId of the authentication request.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Holds whatever was typed, PIN or password alike; IsPassword decides which request field
        /// it fills.
        /// </summary>
        private string _loginPin; 
        /// <summary>
        /// Written only by AuthenticateCrewLoginPinAsync and exposed read-only; it gates CanSave
        /// and is copied to SelectedCrew.IsVerified on save.
        /// </summary>
        private bool _isVerified;
        private string _headerText;
        #endregion

        #region Properties

        private bool _isPin = true;

        public string LoginPin
        {
            get
            {
                return _loginPin;
            }
            set
            {
                // Set returns true only when the value actually changes, and only then are the
                // commands asked to re-evaluate CanExecute.
                if (Set(() => LoginPin, ref _loginPin, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsVerified
        {
            get
            {
                return _isVerified;
            }
        }

        public string HeaderText
        {
            get
            {
                return _headerText;
            }
        }

        private bool? _isMeetingAttended;
        /// <summary>
        /// Null means the question is still unanswered, and the validation rule rejects null; any
        /// real change flags the view model dirty.
        /// </summary>
        public bool? IsMeetingAttended
        {
            get { return _isMeetingAttended; }
            set
            {
                if (Set(() => IsMeetingAttended, ref _isMeetingAttended, value))
                {
                    AddIsDirty();
                }
            }
        }

        private bool? _isInstructionUnderstood;
        public bool? IsInstructionUnderstood
        {
            get { return _isInstructionUnderstood; }
            set
            {
                if (Set(() => IsInstructionUnderstood, ref _isInstructionUnderstood, value))
                {
                    AddIsDirty();
                }
            }
        }

        private bool? _isSatisfied;
        public bool? IsSatisfied
        {
            get { return _isSatisfied; }
            set
            {
                if (Set(() => IsSatisfied, ref _isSatisfied, value))
                {
                    AddIsDirty();
                }
            }
        }

        private bool _isMeetingAttendedYes;
        /// <summary>
        /// A Yes/No pair drives one nullable answer: Yes passes its value through, so Yes=true
        /// gives true and Yes=false gives false.
        /// </summary>
        public bool IsMeetingAttendedYes
        {
            get { return _isMeetingAttendedYes; }
            set
            {
                if (Set(() => IsMeetingAttendedYes, ref _isMeetingAttendedYes, value))
                {
                    IsMeetingAttended = value;
                }
            }
        }

        private bool _isMeetingAttendedNo;
        /// <summary>
        /// No inverts its value, so No=true gives false and No=false gives true; whichever setter
        /// of the pair runs last decides the answer.
        /// </summary>
        public bool IsMeetingAttendedNo
        {
            get { return _isMeetingAttendedNo; }
            set
            {
                if (Set(() => IsMeetingAttendedNo, ref _isMeetingAttendedNo, value))
                {
                    IsMeetingAttended = (!value);
                }
            }
        }

        private bool _isInstructionUnderstoodYes;
        public bool IsInstructionUnderstoodYes
        {
            get { return _isInstructionUnderstoodYes; }
            set
            {
                if (Set(() => IsInstructionUnderstoodYes, ref _isInstructionUnderstoodYes, value))
                {
                    IsInstructionUnderstood = value;
                }
            }
        }

        private bool _isInstructionUnderstoodNo;
        public bool IsInstructionUnderstoodNo
        {
            get { return _isInstructionUnderstoodNo; }
            set
            {
                if (Set(() => IsInstructionUnderstoodNo, ref _isInstructionUnderstoodNo, value))
                {
                    IsInstructionUnderstood = (!value);
                }
            }
        }

        private bool _isSatisfiedYes;
        public bool IsSatisfiedYes
        {
            get { return _isSatisfiedYes; }
            set
            {
                if (Set(() => IsSatisfiedYes, ref _isSatisfiedYes, value))
                {
                    IsSatisfied = value;
                }
            }
        }

        private bool _isSatisfiedNo;
        public bool IsSatisfiedNo
        {
            get { return _isSatisfiedNo; }
            set
            {
                if (Set(() => IsSatisfiedNo, ref _isSatisfiedNo, value))
                {
                    IsSatisfied = (!value);
                }
            }
        }

        /// <summary>
        /// Whitespace-only text is stored as null on the crew record when saving.
        /// </summary>
        private string _comments;
        public string Comments
        {
            get { return _comments; }
            set
            {
                if (Set(() => Comments, ref _comments, value))
                {
                    AddIsDirty();
                }
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public bool IsPin
        {
            get 
            {
                return _isPin; 
            }
            set 
            {
                Set(() => IsPin, ref _isPin, value);
            }
        }

        private bool _isPassword;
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

        private AcknowledgeCrewDetailRequest _selectedCrew;
        public AcknowledgeCrewDetailRequest SelectedCrew
        {
            get
            {
                return _selectedCrew;
            }
            set
            {
                Set(() => SelectedCrew, ref _selectedCrew, value);
            }
        }

        /// <summary>
        /// Validated against the crew's ProposedStartDate and EstimatedEndDate when the form is
        /// validated.
        /// </summary>
        private DateTime? _acknowledgedOnDate;
        public DateTime? AcknowledgedOnDate
        {
            get
            {
                return _acknowledgedOnDate;
            }
            set
            {
                Set(() => AcknowledgedOnDate, ref _acknowledgedOnDate, value);
            }
        }

        /// <summary>
        /// Computed in ExtractParamters as the earlier of the estimated end date and the current
        /// time.
        /// </summary>
        private DateTime? _selectableEndDate;
        public DateTime? SelectableEndDate
        {
            get
            {
                return _selectableEndDate;
            }
            set
            {
                Set(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }
        #endregion

        #region Commands
        private RelayCommand<PasswordBox> _verifyPinCommand;
        /// <summary>
        /// Created lazily on first read, which is why RaiseCommandChanges null-checks the backing
        /// fields before raising.
        /// </summary>
        public RelayCommand<PasswordBox> VerifyPinCommand
        {
            get
            {
                return _verifyPinCommand
                    ?? (_verifyPinCommand = new RelayCommand<PasswordBox>(VerifyPin, CanVerifyPin));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructors & Destructor
        /// <summary>
        /// At design time only an empty header model is created; at run time GetVesselHeaderDetail
        /// builds it with the navigation context.
        /// </summary>
        public AcknowledgeCrewDetailsViewModel()
            : base("Acknowledge Crew Details", "Acknowledge Crew Details")
        {
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }
        #endregion
        
        #region Public Methods
        /// <summary>
        /// Order matters: extraction supplies _vesselId, which the header load uses, and
        /// SelectedCrew, which the date rule reads when it is evaluated.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {   
            ExtractParamters(parameter);
            CreateValidations();
            await GetVesselHeaderDetail();
        }

        public override void RaiseCommandChanges()
        {
            if (_verifyPinCommand != null)
            {
                _verifyPinCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// The header model is created once, with NavigationContext and this view model's ID, and
        /// later refreshes reuse it after updating its VesselId.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => IsInstructionUnderstood, () =>
            {
                if (!IsInstructionUnderstood.HasValue)
                {
                    return "Please select whether work instruction understood or not.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => IsMeetingAttended, () =>
            {
                if (!IsMeetingAttended.HasValue)
                {
                    return "Please select whether meeting attended or not.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => IsSatisfied, () =>
            {
                if (!IsSatisfied.HasValue)
                {
                    return "Please select whether satisfied with precautions or not.";
                }

                return string.Empty;
            });

            // The date must fall between the crew's proposed start and estimated end. For example,
            // a date two days after the estimated end passes the first two checks and returns the
            // "greater than" message. The rule reads SelectedCrew, so it relies on the navigation
            // parameter having supplied one.
            AddPropertyValidation(() => AcknowledgedOnDate, () =>
            {
                if (!AcknowledgedOnDate.HasValue)
                {
                    return "Acknowledged date cannot be empty.";
                }
                if (AcknowledgedOnDate < SelectedCrew.ProposedStartDate)
                {
                    return string.Format("Acknowledged date cannot lesser than {0}.", SelectedCrew.ProposedStartDate);
                }
                if (AcknowledgedOnDate > SelectedCrew.EstimatedEndDate)
                {
                    return string.Format("Acknowledged date cannot greater than {0}.", SelectedCrew.EstimatedEndDate);
                }
                return null;
            });
        }

        private void ExtractParamters(object parameter)
        {
            // A null parameter or one of any other type leaves every field unchanged.
            JSANavigationParameter jSANavigationParameter = parameter as JSANavigationParameter;

            if (jSANavigationParameter != null)
            {
                _parentId = jSANavigationParameter.ParentId;
                _vesselId = jSANavigationParameter.vesselId;
                SelectedCrew = jSANavigationParameter.SelectedCrew as AcknowledgeCrewDetailRequest;
                if (SelectedCrew != null)
                {
                    // For example, if the estimated end is next week, the selectable end becomes
                    // now; if it ended yesterday, it stays yesterday.
                    SelectableEndDate = SelectedCrew.EstimatedEndDate > DateTime.Now ? DateTime.Now : SelectedCrew.EstimatedEndDate;
                    // Builds "Last, First, Rank": last "A", first "B" and rank "C" give "A, B, C",
                    // while a blank last name gives ", B, C".
                    string name = (!string.IsNullOrWhiteSpace(SelectedCrew.CrewLastName) ? SelectedCrew.CrewLastName : string.Empty)
                        + (!string.IsNullOrWhiteSpace(SelectedCrew.CrewFirstName) ? ", " + SelectedCrew.CrewFirstName : string.Empty);
                    string rank = (!string.IsNullOrWhiteSpace(SelectedCrew.CrewRank) ? ", " + SelectedCrew.CrewRank : string.Empty);
                    _headerText = name + rank;
                    // HeaderText has no setter, so the change notification is raised by hand after
                    // writing the field.
                    RaisePropertyChanged(() => HeaderText);
                }
            }
        }

        private bool CanVerifyPin(PasswordBox verifyText)
        {
            return true;
        }

        private void VerifyPin(PasswordBox password)
        {
            // The command parameter is the PasswordBox itself, so the typed secret is read here
            // rather than through a binding.
            if (password != null && !string.IsNullOrWhiteSpace(password.Password))
            {
                LoginPin = password.Password;
                // The task is not awaited, so VerifyPin returns at once and the outcome shows up
                // later through IsVerified and the alert.
                Task authenticateTask = AuthenticateCrewLoginPinAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Enter Pin or Password to continue");
            }
        }

        private async Task AuthenticateCrewLoginPinAsync()
        {
            // The call needs a non-blank PIN, a crew record, and either CrewId or CrewIdTp; if any
            // is missing nothing happens and IsVerified keeps its previous value.
            if (!string.IsNullOrWhiteSpace(LoginPin) && SelectedCrew != null && (!string.IsNullOrWhiteSpace(SelectedCrew.CrewId) || !string.IsNullOrWhiteSpace(SelectedCrew.CrewIdTp)))
            {
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = GetCurrentCancellationToken();
                // Starting at false means a cancellation, caught and ignored below, counts as a
                // failed verification.
                bool result = false;
                AddIsBusy();
                try
                {
                    // Exactly one of Pin and Password is sent, chosen by IsPassword, and blank ids
                    // are sent as null rather than empty strings.
                    AuthenticateCrewLoginPinRequest request = new AuthenticateCrewLoginPinRequest
                    {
                        CrewId = !string.IsNullOrWhiteSpace(SelectedCrew.CrewId) ? SelectedCrew.CrewId : null,
                        CrewTempId = !string.IsNullOrWhiteSpace(SelectedCrew.CrewIdTp) ? SelectedCrew.CrewIdTp : null,
                        IsPassword = IsPassword,
                        Pin = IsPassword ? null : LoginPin,
                        Password = IsPassword ? LoginPin : null,
                        VesId = _vesselId
                    };

                    result = await VMService.DataService.SSWorkPlanningAPI.AuthenticateCrewLoginPin(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Busy is cleared in finally, so it is released even when the call is
                    // cancelled or throws.
                    RemoveIsBusy();
                }

                // A failure also resets the flag, so a wrong PIN entered after a successful one
                // disables Save again.
                if (result)
                {
                    VMService.DialogService.Alert(IsPassword ? "Password verified successfully." : "PIN verified successfully.");
                    _isVerified = true;
                    RaisePropertyChanged(() => IsVerified);
                    RaiseCommandChanges();
                }
                else
                {
                    _isVerified = false;
                    RaisePropertyChanged(() => IsVerified);
                    RaiseCommandChanges();
                }
            }
        }

        private void SetEntityProperties()
        {
            if (SelectedCrew != null)
            {
                // Unanswered questions become false here, but Save calls this only after Validate
                // succeeds, and validation rejects null answers.
                SelectedCrew.IsMeetingAttended = IsMeetingAttended.HasValue ? IsMeetingAttended.Value : false;
                SelectedCrew.IsInstructionUnderstood = IsInstructionUnderstood.HasValue ? IsInstructionUnderstood.Value : false;
                SelectedCrew.IsSatisfiedWithPrecautions = IsSatisfied.HasValue ? IsSatisfied.Value : false;
                SelectedCrew.ToolboxComments = !string.IsNullOrWhiteSpace(Comments) ? Comments : null;
                SelectedCrew.AcknowledgedOn = AcknowledgedOnDate;
                SelectedCrew.IsVerified = _isVerified;
            }
        }

        private bool CanSave()
        {
            // Save stays disabled until a PIN or password check has succeeded; RaiseCommandChanges
            // after each check updates this.
            return IsVerified;
        }

        private void Save()
        {
            // When validation fails nothing is copied or sent, and the dialog stays open.
            if (Validate())
            {
                SetEntityProperties();
                // The crew object itself is sent, changed in place by SetEntityProperties, to
                // recipients registered for _parentId.
                Messenger.Default.Send(SelectedCrew, _parentId);
                CloseAfterSave();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans up the header model and drops the references; the commands are nulled so a later
        /// read would recreate them lazily.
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
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
