/*
 * A view model where a crew member acknowledges a work item. RefreshAsync reads the crew entry,
 * vessel id, parent id and the plan and estimated completion dates from a PMSNavigationParameter,
 * registers the validation rules, then loads the vessel header. The crew member must verify a PIN
 * or password against the work planning API before SaveCommand can run, because IsVerified gates
 * it. Three yes/no pairs feed nullable answers that validation requires to be set. Save copies the
 * answers onto the crew object and sends it through the default Messenger, keyed by the parent id,
 * then closes the view.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class AcknowledgeCrewDetailsViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Token used when Save sends the crew object, so only recipients registered under this id
        /// receive it.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Obtained with an `as` cast from the navigation parameter, so it is the caller's own
        /// object; SetEntityProperties writes the answers onto this same instance.
        /// </summary>
        private AcknowledgeCrewDetailRequest _selectedCrew;
        private string _loginPin;
        private bool _isVerified;
        private string _headerText;
        /// <summary>
        /// A null answer means unanswered, and the rules in CreateValidations reject it; the Yes/No
        /// flags below are the only setters that change these in this class.
        /// </summary>
        private bool? _isMeetingAttended;
        private bool? _isInstructionUnderstood;
        private bool? _isSatisfied;
        /// <summary>
        /// Each Yes/No pair drives one nullable answer above.
        /// </summary>
        private bool _isMeetingAttendedYes;
        private bool _isMeetingAttendedNo;
        private bool _isInstructionUnderstoodYes;
        private bool _isInstructionUnderstoodNo;
        private bool _isSatisfiedYes;
        private bool _isSatisfiedNo;
        private string _comments;
        private DateTime? _planDate;
        private DateTime? _estimatedCompletionDate;
        private DateTime? _acknowledgementDate;
        #endregion

        #region Properities

        public string LoginPin
        {
            get { return _loginPin; }
            set
            {
                // Set returns true only on a real change, so command CanExecute states are
                // re-evaluated only when the entered text differs.
                if (Set(() => LoginPin, ref _loginPin, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Read-only; only AuthenticateCrewLoginPinAsync changes it, and CanSave returns it, so
        /// Save stays disabled until verification succeeds.
        /// </summary>
        public bool IsVerified
        {
            get { return _isVerified; }
        }

        /// <summary>
        /// for crew name and rank
        /// </summary>
        public string HeaderText
        {
            get { return _headerText; }
        }

        /// <summary>
        /// IsMeetingAttended
        /// </summary>
        public bool? IsMeetingAttended
        {
            get { return _isMeetingAttended; }
            set
            {
                if (Set(() => IsMeetingAttended, ref _isMeetingAttended, value))
                {
                    // Marks the form dirty only when the answer actually changes, because Set
                    // returns false for an equal value.
                    AddIsDirty();
                }
            }
        }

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
        public bool IsMeetingAttendedNo
        {
            get { return _isMeetingAttendedNo; }
            set
            {
                if (Set(() => IsMeetingAttendedNo, ref _isMeetingAttendedNo, value))
                {
                    IsMeetingAttended = !value;
                }
            }
        }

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
        public bool IsInstructionUnderstoodNo
        {
            get { return _isInstructionUnderstoodNo; }
            set
            {
                if (Set(() => IsInstructionUnderstoodNo, ref _isInstructionUnderstoodNo, value))
                {
                    IsInstructionUnderstood = !value;
                }
            }
        }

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
        public bool IsSatisfiedNo
        {
            get { return _isSatisfiedNo; }
            set
            {
                if (Set(() => IsSatisfiedNo, ref _isSatisfiedNo, value))
                {
                    IsSatisfied = !value;
                }
            }
        }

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
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Not read anywhere in this class; IsPassword alone decides how the entered text is sent.
        /// </summary>
        private bool _isPin = true;
        public bool IsPin
        {
            get { return _isPin; }
            set { Set(() => IsPin, ref _isPin, value); }
        }

        /// <summary>
        /// When true, the entered text goes into the request's Password field and the password
        /// success message is shown; otherwise it goes into Pin.
        /// </summary>
        private bool _isPassword;
        public bool IsPassword
        {
            get { return _isPassword; }
            set { Set(() => IsPassword, ref _isPassword, value); }
        }


        /// <summary>
        ///  Plan date
        /// </summary>
        public DateTime? PlanDate
        {
            get { return _planDate; }
            set { Set(() => PlanDate, ref _planDate, value); }
        }

        /// <summary>
        /// Estimated Completion Date
        /// </summary>
        public DateTime? EstimatedCompletionDate
        {
            get { return _estimatedCompletionDate; }
            set { Set(() => EstimatedCompletionDate, ref _estimatedCompletionDate, value); }
        }

        /// <summary>
        /// AcknowledgementDate
        /// </summary>
        public DateTime? AcknowledgementDate
        {
            get { return _acknowledgementDate; }
            set { Set(() => AcknowledgementDate, ref _acknowledgementDate, value); }
        }
        #endregion

        #region Commands

        private RelayCommand<PasswordBox> _verifyPinCommand;
        public RelayCommand<PasswordBox> VerifyPinCommand
        {
            // Created lazily on first access and cleared in Cleanup; CanVerifyPin returns true, so
            // verification can always be attempted.
            get { return _verifyPinCommand ?? (_verifyPinCommand = new RelayCommand<PasswordBox>(VerifyPin, CanVerifyPin)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave ties this command's enabled state to IsVerified, so RaiseCommandChanges
                // must run after verification changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }


        #endregion



        #region Constructor
        public AcknowledgeCrewDetailsViewModel()
            : base(Strings.AcknowledgeCrewDetails, Strings.AcknowledgeCrewDetails)
        {
            // The designer gets an empty vessel header so bindings have an object to show.
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Order matters: parameters must be extracted first because GetVesselHeaderDetail reads
        /// _vesselId, and the rules must exist before Save calls Validate.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParamters(parameter);
            CreateValidations();
            await GetVesselHeaderDetail();
        }

        public override void RaiseCommandChanges()
        {
            // Null checks are needed because the commands are created only when first read and are
            // cleared in Cleanup.
            if (_verifyPinCommand != null)
                _verifyPinCommand.RaiseCanExecuteChanged();

            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private async Task GetVesselHeaderDetail()
        {
            // Reuses an existing header view model across refreshes and only replaces its vessel
            // id before reloading.
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private void CreateValidations()
        {
            // Each rule returns an empty string when valid and a resource message otherwise.
            AddPropertyValidation(() => IsInstructionUnderstood, () =>
            {
                if (IsInstructionUnderstood == null)
                {
                    return Strings.ValidateInstructionUnderstandingOrWhenSelectOption;
                }

                return string.Empty;
            });

            AddPropertyValidation(() => IsMeetingAttended, () =>
            {
                if (IsMeetingAttended == null)
                {
                    return Strings.ValidatePleaseSelectWhetherMeetingAttendedOrNot;
                }

                return string.Empty;
            });

            AddPropertyValidation(() => IsSatisfied, () =>
            {
                if (IsSatisfied == null)
                {
                    return Strings.ValidatePleaseSelectWhetherSatisfiedOrNot;
                }

                return string.Empty;
            });

            // Dates are compared by .Date, so the time of day is ignored. For example, with a plan
            // date of the 10th and an estimated completion of the 12th, an acknowledgement on the
            // 9th gets the plan-date message, the 13th gets the estimated-date message, and the
            // 10th at any hour passes. A missing plan or completion date skips that bound.
            AddPropertyValidation(() => AcknowledgementDate, () =>
            {
                if (AcknowledgementDate == null)
                {
                    return Strings.ValidateAcknowledgementMandatory;
                }

                else if (AcknowledgementDate != null && PlanDate != null && AcknowledgementDate.Value.Date < PlanDate.Value.Date)
                {
                    return Strings.ValidationAcknowledgmentPlanDate;
                }

                else if (AcknowledgementDate != null && EstimatedCompletionDate != null && AcknowledgementDate.Value.Date > EstimatedCompletionDate.Value.Date)
                {
                    return Strings.ValidationAcknowledgmentEstimatedDate;
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// Any parameter that is not a PMSNavigationParameter leaves every field unchanged.
        /// </summary>
        private void ExtractParamters(object parameter)
        {
            PMSNavigationParameter navRequest = parameter as PMSNavigationParameter;
            if (navRequest != null)
            {
                _parentId = navRequest.ParentId;
                _vesselId = navRequest.VesselId;
                _selectedCrew = navRequest.SelectedCrew as AcknowledgeCrewDetailRequest;
                // Backing fields are written directly, so change notification is raised by hand on
                // the next lines.
                _planDate = navRequest.COWPlanDate;
                _estimatedCompletionDate = navRequest.COWEstCompletionDate;
                this.RaisePropertyChanged(() => PlanDate);
                this.RaisePropertyChanged(() => EstimatedCompletionDate);

                if (_selectedCrew != null)
                {
                    // Joins only the non-blank parts, each after the first prefixed by ", ": last
                    // "L", first "F", rank "R" gives "L, F, R"; a blank last name gives ", F, R".
                    string name = (!string.IsNullOrWhiteSpace(_selectedCrew.CrewLastName) ? _selectedCrew.CrewLastName : string.Empty) +
                        (!string.IsNullOrWhiteSpace(_selectedCrew.CrewFirstName) ? ", " + _selectedCrew.CrewFirstName : string.Empty);
                    string rank = !string.IsNullOrWhiteSpace(_selectedCrew.CrewRank) ? ", " + _selectedCrew.CrewRank : string.Empty;
                    _headerText = name + rank;
                    this.RaisePropertyChanged(() => HeaderText);

                    // Preloads any acknowledgement date already stored on the crew entry so the
                    // date rules check it immediately.
                    _acknowledgementDate = _selectedCrew.AcknowledgedOn;
                    this.RaisePropertyChanged(() => AcknowledgementDate);
                }
            }
        }

        private bool CanVerifyPin(PasswordBox verifyText)
        {
            return true;
        }

        /// <summary>
        /// verify the pin
        /// </summary>
        private void VerifyPin(PasswordBox password)
        {
            if (password != null && !string.IsNullOrWhiteSpace(password.Password))
            {
                LoginPin = password.Password;
                _ = AuthenticateCrewLoginPinAsync();
            }
            else
            {
                _ = VMService.DialogService.AlertOnUI(MessageType.Fail, Strings.EnterPinOrPasswordMessage);
            }
        }

        /// <summary>
        /// Does nothing, with no message, unless there is text plus a crew entry with either a crew
        /// id or a temporary id. The previous token is released before a new one is taken, so a
        /// newer attempt supersedes a pending one.
        /// </summary>
        private async Task AuthenticateCrewLoginPinAsync()
        {
            if (!string.IsNullOrWhiteSpace(LoginPin) && _selectedCrew != null &&
                (!string.IsNullOrWhiteSpace(_selectedCrew.CrewId) || !string.IsNullOrWhiteSpace(_selectedCrew.CrewIdTp)))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                bool result = false;

                AddIsBusy();
                try
                {
                    AuthenticateCrewLoginPinRequest request = new AuthenticateCrewLoginPinRequest()
                    {
                        CrewId = !string.IsNullOrWhiteSpace(_selectedCrew.CrewId) ? _selectedCrew.CrewId : null,
                        CrewTempId = !string.IsNullOrWhiteSpace(_selectedCrew.CrewIdTp) ? _selectedCrew.CrewIdTp : null,
                        IsPassword = IsPassword,
                        Pin = IsPassword ? null : LoginPin,
                        Password = IsPassword ? LoginPin : null,
                        VesId = _vesselId,
                    };
                    result = await VMService.DataService.SSWorkPlanningAPI.AuthenticateCrewLoginPin(request, token);

                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled call leaves result false, so it is treated like a rejected PIN and
                // clears any earlier verification; failure shows no message.
                if (result)
                {
                    VMService.DialogService.Alert(IsPassword ? Strings.PasswordVerifiedSuccessfullyMessage : Strings.PinVerifiedSuccessfullyMessage);
                    _isVerified = true;
                    this.RaisePropertyChanged(() => IsVerified);
                    RaiseCommandChanges();
                }
                else
                {
                    _isVerified = false;
                    this.RaisePropertyChanged(() => IsVerified);
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Unanswered questions are stored as false and blank comments as null, although Save only
        /// reaches here after validation has required all three answers.
        /// </summary>
        private void SetEntityProperties()
        {
            if (_selectedCrew != null)
            {

                _selectedCrew.IsMeetingAttended = IsMeetingAttended != null ? IsMeetingAttended : false;
                _selectedCrew.IsInstructionUnderstood = IsInstructionUnderstood != null ? IsInstructionUnderstood : false;
                _selectedCrew.IsSatisfiedWithPrecautions = IsSatisfied != null ? IsSatisfied : false;
                _selectedCrew.ToolboxComments = !string.IsNullOrWhiteSpace(Comments) ? Comments : null;
                _selectedCrew.IsVerified = _isVerified;
                _selectedCrew.AcknowledgedOn = AcknowledgementDate;
            }
        }

        private bool CanSave()
        {
            return IsVerified;
        }

        /// <summary>
        /// Nothing is sent or closed when a rule fails. The Messenger send uses _parentId as its
        /// token, so only recipients registered under that id get the updated crew object.
        /// </summary>
        private void Save()
        {
            if(this.Validate())
            {
                SetEntityProperties();
                Messenger.Default.Send(_selectedCrew, _parentId);
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            // Cleans up the header view model and drops the commands so they are rebuilt lazily if
            // read again; the base cleanup runs last.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            _verifyPinCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
