/*
 * Wraps one MismatchedCrewDetails record for a payroll crew list, exposing its fields as bindable
 * properties and adding view-only state: the crew's full name, a payroll status label with colour
 * and two-letter code, a leaver flag and leaver messages. Both constructors call OnInitialised,
 * which derives the name, leaver flag and status once from the entity, so later edits to the
 * underlying fields do not refresh them. Three commands let the row open the earnings and
 * contributions dialog, open the vessel's crew list, or fetch the pay name for an offsigner, each
 * going through VMService. Entity-backed setters mark the wrapper dirty only on a real change,
 * while the plain view-only properties never do.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MismatchedCrewDetailsViewModel : BaseEntityWrapper<MismatchedCrewDetails>
    {
        #region Fields

        /// <summary>
        /// Nothing in this class assigns it, so it stays false until a caller sets
        /// HasCrewListAccess, and until then OpenCrewList shows the no-access alert.
        /// </summary>
        private bool _hasCrewListAccess;
        bool _isSelected;
        bool _isLeaverSelected;
        string _crewFullName;
        string _statusDescription;
        /// <summary>
        /// Together with _statusDescription and _statusShortCode, this is filled by SetCrewStatus;
        /// all three keep their defaults when PaymentStatusId is blank.
        /// </summary>
        KPI _statusColour;
        string _statusShortCode;
        string _errorMessage;
        string _errorBoldMessage;
        string _errorNoteMessage;
        /// <summary>
        /// Not taken from the entity; it is DateTime.MinValue until a caller sets PayStartDate, and
        /// NavigateToCrewContract sends that value as the payroll period start.
        /// </summary>
        DateTime _payStartDate;
        /// <summary>
        /// The three command fields are created on first access of their properties and then
        /// reused, so a bound control always gets the same command instance.
        /// </summary>
        GalaSoft.MvvmLight.Command.RelayCommand _payNameCommand;
        GalaSoft.MvvmLight.Command.RelayCommand<MismatchedCrewDetailsViewModel> _navigateToCrewContractCommand;
        GalaSoft.MvvmLight.Command.RelayCommand _openCrewListCommand;

        #endregion

        #region Properties
        /// <summary>
        /// Each entity-backed property follows one pattern: the getter returns the type's default
        /// when Entity is null, and in that case the setter discards the value and raises nothing.
        /// With an entity, object.Equals compares old and new values and handles nulls, so
        /// assigning the same CrewId twice marks the wrapper dirty only the first time, but change
        /// notification is raised on every assignment.
        /// </summary>
        public string CrewId
        {
            get
            {
                // The default here is null for the string and nullable date properties, false for
                // bool and 0 for int.
                return Entity != null ? Entity.CrewId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bindings refresh on any set
                    // while dirty tracking is untouched.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string ExcludedPpcId
        {
            get
            {
                return Entity != null ? Entity.ExcludedPpcId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExcludedPpcId, value))
                    {
                        Entity.ExcludedPpcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExcludedPpcId);
                }
            }
        }

        public string ServiceId
        {
            get
            {
                return Entity != null ? Entity.ServiceId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public bool IncludeCrew
        {
            get
            {
                return Entity != null ? Entity.IncludeCrew : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncludeCrew, value))
                    {
                        Entity.IncludeCrew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeCrew);


                }
            }
        }

        public bool CCD_IsLeaver
        {
            get
            {
                return Entity != null ? Entity.CCD_IsLeaver : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CCD_IsLeaver, value))
                    {
                        Entity.CCD_IsLeaver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CCD_IsLeaver);
                }
            }
        }

        /// <summary>
        /// Nullable dates compare by value through object.Equals, so null to null is no change
        /// while null to a date counts as one.
        /// </summary>
        public DateTime? ServiceStartDate
        {
            get
            {
                return Entity != null ? Entity.ServiceStartDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public string ContractId
        {
            get
            {
                return Entity != null ? Entity.ContractId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        public DateTime? ServiceEndDate
        {
            get
            {
                return Entity != null ? Entity.ServiceEndDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public string FirstName
        {
            get
            {
                return Entity != null ? Entity.FirstName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string LastName
        {
            get
            {
                return Entity != null ? Entity.LastName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string PaymentStatusId
        {
            get
            {
                return Entity != null ? Entity.PaymentStatusId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentStatusId, value))
                    {
                        Entity.PaymentStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentStatusId);
                }
            }
        }

        /// <summary>
        /// Three-state: UpdateIsSelectedInternally sets it to false for a selected leaver and to
        /// null in every other case, so true comes only from direct assignment.
        /// </summary>
        public bool? CancelCrewLeaver
        {
            get
            {
                return Entity != null ? Entity.CancelCrewLeaver : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CancelCrewLeaver, value))
                    {
                        Entity.CancelCrewLeaver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CancelCrewLeaver);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get
            {
                return Entity != null ? Entity.DepartmentShortCode : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public bool IsContractTypePermanent
        {
            get
            {
                return Entity != null ? Entity.IsContractTypePermanent : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContractTypePermanent, value))
                    {
                        Entity.IsContractTypePermanent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsContractTypePermanent);
                }
            }
        }

        /// <summary>
        /// The boxed integers compare by value, so setting the same number again does not mark the
        /// wrapper dirty.
        /// </summary>
        public int ServiceActiveStatusId
        {
            get
            {
                return Entity != null ? Entity.ServiceActiveStatusId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceActiveStatusId, value))
                    {
                        Entity.ServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceActiveStatusId);
                }
            }
        }

        public string MovementType
        {
            get
            {
                return Entity != null ? Entity.MovementType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementType, value))
                    {
                        Entity.MovementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementType);
                }
            }
        }

        public string MovementTypeDescription
        {
            get
            {
                return Entity != null ? Entity.MovementTypeDescription : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementTypeDescription, value))
                    {
                        Entity.MovementTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementTypeDescription);
                }
            }
        }

        public bool IsHavingBackdatePay
        {
            get
            {
                return Entity != null ? Entity.IsHavingBackdatePay : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHavingBackdatePay, value))
                    {
                        Entity.IsHavingBackdatePay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHavingBackdatePay);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps a record supplied by the caller and derives the display state from it straight
        /// away.
        /// </summary>
        public MismatchedCrewDetailsViewModel(MismatchedCrewDetails entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh MismatchedCrewDetails to wrap, so the setters have an entity to write to;
        /// isStartMarkingDirty is handed to the base class unchanged.
        /// </summary>
        public MismatchedCrewDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MismatchedCrewDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs once per construction; the values it derives are snapshots and are not kept in step
        /// with later property changes.
        /// </summary>
        private void OnInitialised()
        {
            // Copies the entity flag into a separate field; from here on IsLeaverSelected and
            // CCD_IsLeaver change independently.
            IsLeaverSelected = CCD_IsLeaver;

            // Whitespace-only names count as missing. LastName "Last" with FirstName "First" gives
            // "Last, First"; a blank last name gives just "First"; a blank first name gives "Last,
            // " with the separator kept; both blank give an empty string.
            CrewFullName = (!string.IsNullOrWhiteSpace(LastName) ? LastName + ", " : "") + (!string.IsNullOrWhiteSpace(FirstName) ? FirstName : "");

            SetCrewStatus();
        }


        public GalaSoft.MvvmLight.Command.RelayCommand PayNameCommand
        {
            get
            {
                // GetPayNameForOffsigner is async void, so executing this command returns before
                // the service call has finished.
                return _payNameCommand ?? (_payNameCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetPayNameForOffsigner));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand<MismatchedCrewDetailsViewModel> NavigateToCrewContractCommand
        {
            get
            {
                return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand = new GalaSoft.MvvmLight.Command.RelayCommand<MismatchedCrewDetailsViewModel>(NavigateToCrewContract));
            }
        }

        /// <summary>
        /// crewRow is the row passed as the command parameter, and all navigation values are read from
        /// it. The Entity check only looks at this instance.
        /// </summary>
        private void NavigateToCrewContract(MismatchedCrewDetailsViewModel crewRow)
        {
            if (Entity != null)
            {
                // The dialog receives its input as a string-keyed dictionary: vessel id and name,
                // PayStartDate boxed as a DateTime under the period key, and the CrewDetail object
                // added below.
                var crewDetailDataDict = new Dictionary<string, object>() {
                                                        {"VesselId", crewRow.VesselId},
                                                        {"VesselName", crewRow.VesselName},
                                                        {"PayRollPeriodStartDate", crewRow.PayStartDate}                                                        
                                                        } ;

                // Copies the row into a summary response; the row's ServiceId becomes SetId, and
                // LastName and FirstName become CrewLastName and CrewFirstName.
                var crewDetail = new CrewEarningDeductionSummaryResponse()
                {
                    RankDescription = crewRow.RankDescription,
                    DepartmentShortCode = crewRow.DepartmentShortCode,
                    CrewId = crewRow.CrewId,
                    CrewLastName = crewRow.LastName,
                    CrewFirstName = crewRow.FirstName,
                    SetId = crewRow.ServiceId,
                    ContractId = crewRow.ContractId,
                    RankId = crewRow.RankId,
                    IsContractTypePermanent = crewRow.IsContractTypePermanent
                };

                crewDetailDataDict.Add("CrewDetail", crewDetail);

                // Navigation uses this instance's NavigationContext even though the data comes
                // from crewRow.
                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView(NavigationContext, crewDetailDataDict);
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand OpenCrewListCommand
        {
            get
            {
                return _openCrewListCommand ?? (_openCrewListCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenCrewList));
            }
        }

        private void OpenCrewList()
        {
            // Both vessel values must be non-empty; otherwise the command does nothing and shows
            // no message.
            if (!string.IsNullOrEmpty(VesselId) && !string.IsNullOrEmpty(VesselName))
            {
                if (HasCrewListAccess)
                {
                    VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName, false);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "You do not have access to crew list.");
                }
            }
        }

        /// <summary>
        /// Fired only by RaiseIsSelectedChanged; UpdateIsSelectedInternally does not raise it.
        /// </summary>
        public event EventHandler IsSelectedChanged;
        private void RaiseIsSelectedChanged()
        {
            // The null check covers having no subscribers, where invoking the delegate would throw
            // NullReferenceException.
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Changes selection without a property setter: the backing field is written directly and
        /// IsSelectedChanged is not raised, so listeners of that event hear nothing from this path.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;

            // Selecting a leaver sets CancelCrewLeaver to false; anything else clears it to null.
            // For example, value true with CCD_IsLeaver true gives false, value true with
            // CCD_IsLeaver false gives null, and value false gives null either way.
            if (value && CCD_IsLeaver)
            {
                CancelCrewLeaver = false;
            }
            else
            {
                CancelCrewLeaver = null;
            }

            // Raised after CancelCrewLeaver is settled, so a binding reading both sees matching
            // values.
            RaisePropertyChanged(() => IsSelected);
        }

        private void SetCrewStatus()
        {
            // A null, empty or whitespace status leaves StatusDescription, StatusColour and
            // StatusShortCode untouched.
            if (!string.IsNullOrWhiteSpace(PaymentStatusId))
            {
                // The description is found in three steps: the stored key value is mapped to an
                // enum item name, Enum.Parse turns that name into a PayrollStatus, and
                // GetDescription returns its display text. Enum.Parse throws if the name it gets
                // is not a PayrollStatus member.
                StatusDescription = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<PayrollStatus>((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PaymentStatusId)));

                // Each branch compares the stored id with one status's key value, and the first
                // match sets both colour and two-letter code. A value matching none of the nine
                // listed statuses keeps the previous colour and code, which after construction are
                // the defaults.
                if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.PaymentApproved).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Blue;
                    StatusShortCode = "AA";
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.Pending).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Yellow;
                    StatusShortCode = "OP";
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.PaymentCompleted).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Purple;
                    StatusShortCode = "PC";
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.OffsignerNotYetPaid).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Lime;
                    StatusShortCode = "PP";
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.PaymentGenerated).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Navy;
                    StatusShortCode = "PG";
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.PaymentSubmitted).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Gold;
                    StatusShortCode = "PS";
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.SubmittedForResponse).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Orange;
                    StatusShortCode = "SM";
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.VerifiedByMaster).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Red;
                    StatusShortCode = "VE";
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<PayrollStatus>(PayrollStatus.ApprovedOnAnOtherDevice).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Aqua;
                    StatusShortCode = "AS";
                }
            }
        }

        /// <summary>
        /// Fills the three leaver message properties, looking up by this row's ContractId the
        /// payroll in which the crew was marked as leaver.
        /// </summary>
        private async void GetPayNameForOffsigner()
        {
            // Busy state is added before the call and removed in finally, so the indicator clears
            // after success, cancellation or an exception.
            AddIsBusy();
            try
            {
                // The token from GetCurrentCancellationToken lets the request be cancelled;
                // cancellation surfaces as OperationCanceledException, which is swallowed below
                // and leaves all three messages as they were.
                var payName = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayNameForOffsignedCrewByContractId(ContractId, GetCurrentCancellationToken());
                // An empty or whitespace pay name yields an empty bold message, but the
                // instruction text and note below are still set.
                ErrorBoldMessage = string.IsNullOrWhiteSpace(payName) ? "" : string.Format("This crew was marked as leaver in the '{0}' payroll and is not signed off yet in the system.", payName);
                ErrorMessage = "\ni) Kindly contact crew manager to sign off the crew.\n\nii) You can unmark the leaver checkbox which will allow you to add the crew in this month.\n\niii) If the crew is not actually signed off from the vessel then reset the crew in the above mentioned payroll month, process it again and then include him in the current payroll month.";
                ErrorNoteMessage = "You can do one of the following things to include the seafarers in payroll.";
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        /// <summary>
        /// The view-state properties from here on keep their own fields, raise change notification
        /// on every set without comparing values, and never touch the entity or the dirty state.
        /// </summary>
        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set
            {
                _hasCrewListAccess = value;
                RaisePropertyChanged(() => HasCrewListAccess);
            }
        }
        /// <summary>
        /// Starts as CCD_IsLeaver from OnInitialised; setting it later does not write back to the
        /// entity.
        /// </summary>
        public bool IsLeaverSelected
        {
            get { return _isLeaverSelected; }
            set
            {
                _isLeaverSelected = value;
                RaisePropertyChanged(() => IsLeaverSelected);
            }
        }

        /// <summary>
        /// Built once from the entity names in OnInitialised; editing FirstName or LastName
        /// afterwards does not rebuild it.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Only supplied from outside; NavigateToCrewContract forwards it as the payroll period
        /// start.
        /// </summary>
        public DateTime PayStartDate
        {
            get { return _payStartDate; }
            set
            {
                _payStartDate = value;
                RaisePropertyChanged(() => PayStartDate);
            }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        /// <summary>
        /// Only the nine statuses matched in SetCrewStatus assign a colour.
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                _statusColour = value;
                RaisePropertyChanged(() => StatusColour);
            }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        /// <summary>
        /// ErrorBoldMessage, ErrorMessage and ErrorNoteMessage are written together by
        /// GetPayNameForOffsigner and stay null until that command has run.
        /// </summary>
        public string ErrorBoldMessage
        {
            get { return _errorBoldMessage; }
            set
            {
                _errorBoldMessage = value;
                RaisePropertyChanged(() => ErrorBoldMessage);
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        public string ErrorNoteMessage
        {
            get { return _errorNoteMessage; }
            set
            {
                _errorNoteMessage = value;
                RaisePropertyChanged(() => ErrorNoteMessage);
            }
        }
    }
}
