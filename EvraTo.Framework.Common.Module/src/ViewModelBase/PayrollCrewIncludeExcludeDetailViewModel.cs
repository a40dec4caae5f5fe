/*
 * Wraps one payroll crew include/exclude detail record for data binding. Most properties forward
 * reads and writes to the wrapped entity and mark it dirty only when a value really changes. Both
 * constructors call OnInitialised, which builds a display name from the name parts and then uses
 * SetCrewStatus to turn the stored CrewStatus key into a description, a colour and a short code.
 * Two commands act on the row's data: one opens the vessel crew list, and the other opens the
 * earnings dialog with a dictionary built from a row. Programmatic selection goes through
 * UpdateIsSelectedInternally, which the entity's IsPaidUpToDateNull flag can block.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayrollCrewIncludeExcludeDetailViewModel : BaseEntityWrapper<PayrollCrewIncludeExcludeDetail>, IDragData
    {
        #region Constructor

        #endregion

        /// <summary>
        /// All wrapped-entity properties follow one pattern: a null Entity makes the getter return
        /// null or false and the setter do nothing, and only a real change marks the record dirty.
        /// </summary>
        public string PpcId
        {
            get => Entity?.PpcId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }

                    // PropertyChanged is raised even when the value is unchanged, so bindings
                    // refresh on every assignment while the dirty flag stays untouched.
                    RaisePropertyChanged(()=> PpcId);
                }
            }
        }

        /// <summary>
        /// CrewFullName is built from this and the other name parts only in OnInitialised, so
        /// changing a name part through its setter later does not rebuild the full name.
        /// </summary>
        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> CrewLastName);
                }
            }
        }

        public string NatId
        {
            get => Entity?.NatId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> NatId);
                }
            }
        }

        /// <summary>
        /// SetCrewStatus reads this key only when the view model is constructed. Assigning a new
        /// status here does not refresh StatusDescription, StatusColour or StatusShortCode.
        /// </summary>
        public string CrewStatus
        {
            get => Entity?.CrewStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> CrewStatus);
                }
            }
        }

        /// <summary>
        /// This flag is kept on the entity and only passed through here; nothing else in this class
        /// reads it.
        /// </summary>
        public bool IsLeaver
        {
            // Reads as false when no entity is wrapped, so an empty row never shows as a leaver.
            get => Entity != null && Entity.IsLeaver;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLeaver, value))
                    {
                        Entity.IsLeaver = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> IsLeaver);
                }
            }
        }

        /// <summary>
        /// The getter and setter work like IsLeaver's, and nothing else in this class reads this
        /// flag either.
        /// </summary>
        public bool IsExcluded
        {
            // Reads as false when no entity is wrapped, so an empty row never shows as excluded.
            get => Entity != null && Entity.IsExcluded;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsExcluded, value))
                    {
                        Entity.IsExcluded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> IsExcluded);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> RankShortCode);
                }
            }
        }

        /// <summary>
        /// NavigateToCrewContract sends this value to the earnings dialog under CrewId.
        /// </summary>
        public string CrwId
        {
            get => Entity?.CrwId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> CrwId);
                }
            }
        }

        public string SetId
        {
            get => Entity?.SetId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> SetId);
                }
            }
        }

        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName= value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> DepartmentName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get => Entity?.DepartmentShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode= value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> DepartmentShortCode);
                }
            }
        }

        public string StsId
        {
            get => Entity?.StsId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> StsId);
                }
            }
        }

        /// <summary>
        /// OpenCrewList needs both VesselId and VesselName to be non-empty, and
        /// NavigateToCrewContract passes both on to the dialog.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> VesselId);
                }
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName= value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> VesselName);
                }
            }
        }

        public string CrewStatusDescription
        {
            get => Entity?.CrewStatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatusDescription, value))
                    {
                        Entity.CrewStatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> CrewStatusDescription);
                }
            }
        }

        /// <summary>
        /// NavigateToCrewContract passes this id to the dialog as ContractId.
        /// </summary>
        public string CcdId
        {
            get => Entity?.CcdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcdId, value))
                    {
                        Entity.CcdId= value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> CcdId);
                }
            }
        }

        /// <summary>
        /// The unchanged check uses Equals on nullable DateTime, which compares ticks only. Two
        /// values with the same ticks but a different DateTimeKind therefore count as equal and
        /// leave the record clean.
        /// </summary>
        public DateTime? SetStartDate
        {
            get => Entity?.SetStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetStartDate, value))
                    {
                        Entity.SetStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> SetStartDate);
                }
            }
        }

        public DateTime? SetEndDate
        {
            get => Entity?.SetEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetEndDate, value))
                    {
                        Entity.SetEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> SetEndDate);
                }
            }
        }

        /// <summary>
        /// Equals on boxed nullable decimals compares value and scale as decimal equality, so 1.0
        /// and 1.00 count as equal and do not mark the record dirty.
        /// </summary>
        public decimal? PpiValue
        {
            get => Entity?.PpiValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PpiValue, value))
                    {
                        Entity.PpiValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> PpiValue);
                }
            }
        }

        /// <summary>
        /// This stored date is separate from IsPaidUpToDateNull, and setting it does not update
        /// that flag, so the flag that gates UpdateIsSelectedInternally can disagree with this
        /// value.
        /// </summary>
        public DateTime? SetPaidUpToDate
        {
            get => Entity?.SetPaidUpToDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetPaidUpToDate, value))
                    {
                        Entity.SetPaidUpToDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> SetPaidUpToDate);
                }
            }
        }

        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> RankId);
                }
            }
        }

        #region Overrides

        /// <summary>
        /// Builds the display name as "Last, First Middle". With last "Lee", first "Ana" and middle
        /// "Jo" it gives "Lee, Ana Jo"; with no first name it gives "Lee, Jo"; with no last name
        /// the comma is dropped.
        /// </summary>
        private void OnInitialised()
        {
            // A null CrewMiddleName concatenates as an empty string, so "Lee, Ana " keeps a
            // trailing space when the middle name is missing.
            CrewFullName = (string.IsNullOrWhiteSpace(CrewLastName)? "" : CrewLastName + ", ") + 
                           (!string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " + CrewMiddleName : CrewMiddleName);

            // Runs after the name is built; the status label depends on CrewStatus already being
            // loaded into the entity.
            SetCrewStatus();
        }
        #endregion

        #region Events

        /// <summary>
        /// The command is created on first read and then reused. It has no CanExecute predicate, so
        /// it is always enabled, and OpenCrewList checks its own preconditions.
        /// </summary>
        public RelayCommand OpenCrewListCommand => _openCrewListCommand ?? (_openCrewListCommand = new RelayCommand(OpenCrewList));
        private RelayCommand _openCrewListCommand;

        /// <summary>
        /// The row to act on arrives as the command parameter, which lets one bound command serve a
        /// row other than the one that created it.
        /// </summary>
        public RelayCommand<PayrollCrewIncludeExcludeDetailViewModel> NavigateToCrewContractCommand => _navigateToCrewContractCommand ??
            (_navigateToCrewContractCommand = new RelayCommand<PayrollCrewIncludeExcludeDetailViewModel>(NavigateToCrewContract));
        private RelayCommand<PayrollCrewIncludeExcludeDetailViewModel> _navigateToCrewContractCommand;
        /// <summary>
        /// Maps the stored CrewStatus key to a description, colour and short code. A blank status
        /// leaves all three at their previous values, and a key matching none of the branches sets
        /// only the description.
        /// </summary>
        private void SetCrewStatus()
        {
            // A null, empty or whitespace-only status skips the whole block, so the colour and
            // short code keep their defaults from construction.
            if (!string.IsNullOrWhiteSpace(CrewStatus))
            {
                // Converts the stored key to an enum member name, parses it, then reads its
                // description. Enum.Parse throws if the key resolves to no PayrollStatus member,
                // so an unknown status code stops initialisation here.
                StatusDescription =
                    EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus),
                        EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewStatus)));

                // Each branch compares the enum's key value with CrewStatus using an exact,
                // case-sensitive string match.
                if (EnumsHelper.GetKeyValue(PayrollStatus.OnVacation).Equals(CrewStatus))
                {
                    // Each branch sets the colour and short code together, so the two always come
                    // from the same matched status.
                    StatusColour = KPI.Yellow;
                    StatusShortCode = "AA";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.OnBoard).Equals(CrewStatus))
                {
                    StatusColour = KPI.Grey;
                    StatusShortCode = "OP";
                    // Only OnBoard, OffSignerManuallyUpdated and AbsentBySchedule set
                    // IsCrewEnabled. No branch sets it back to false, so calling this again after
                    // a status change never disables it.
                    IsCrewEnabled = true;
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingPaymentApprovals).Equals(CrewStatus))
                {
                    StatusColour = KPI.Orange;
                    StatusShortCode = "PC";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingPayment).Equals(CrewStatus))
                {
                    StatusColour = KPI.Exceptional;
                    StatusShortCode = "PP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PaymentGenerated).Equals(CrewStatus))
                {
                    StatusColour = KPI.Faded;
                    StatusShortCode = "PG";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.NoOterRewards).Equals(CrewStatus))
                {
                    StatusColour = KPI.Boost;
                    StatusShortCode = "PS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.OffSignerManuallyUpdated).Equals(CrewStatus))
                {
                    StatusColour = KPI.RedMajor;
                    StatusShortCode = "SM";
                    IsCrewEnabled = true;
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.VesselExcluded).Equals(CrewStatus))
                {
                    StatusColour = KPI.Mild;
                    StatusShortCode = "VE";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.AbsentBySchedule).Equals(CrewStatus))
                {
                    StatusColour = KPI.Metric;
                    StatusShortCode = "AS";
                    IsCrewEnabled = true;
                }
            }
        }

        /// <summary>
        /// Does nothing unless both vessel id and name are present; the access check comes only
        /// after that, so a missing vessel shows no warning.
        /// </summary>
        private void OpenCrewList()
        {
            // IsNullOrEmpty is used here instead of IsNullOrWhiteSpace, so a vessel name of only
            // spaces passes this check.
            if (!string.IsNullOrEmpty(VesselId) && !string.IsNullOrEmpty(VesselName))
            {
                if (HasCrewListAccess)
                {
                    // The vessel id and name from this row are passed as they are, together with a
                    // literal false third argument.
                    VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName, false);
                }
                else
                {
                    // The warning appears only when vessel data is present and HasCrewListAccess
                    // is false, and access starts as false unless the owner sets it.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "You do not have access to crew list.");
                }
            }
        }

        /// <summary>
        /// Opens the earnings dialog for the row passed as the command parameter, not for this
        /// instance; a null parameter throws on the first field read.
        /// </summary>
        private void NavigateToCrewContract(PayrollCrewIncludeExcludeDetailViewModel crewRow)
        {
            // The vessel values come from crewRow, but the period start date comes from this
            // instance. When the parameter is a different row, the dialog gets one row's vessel
            // with another row's pay period.
            var data = new Dictionary<string, object>
            {
                {"VesselId",crewRow.VesselId },
                {"VesselName",crewRow.VesselName },
                {"PayRollPeriodStartDate", PayPeriodStartDate},
            };

            // IsContractTypePermanent is always true here, whatever the row holds. The other
            // fields are copied one by one from crewRow, and CrwId and CcdId are renamed to CrewId
            // and ContractId.
            var dataRefine = new CrewEarningDeductionSummaryResponse
            {
                RankDescription = crewRow.RankDescription,
                RankShortCode = crewRow.RankShortCode,
                DepartmentShortCode = crewRow.DepartmentShortCode,
                CrewId = crewRow.CrwId,
                CrewLastName = crewRow.CrewLastName,
                CrewFirstName = crewRow.CrewFirstName,
                SetId = crewRow.SetId,
                ContractId = crewRow.CcdId,
                RankId = crewRow.RankId,
                IsContractTypePermanent = true
            };

            // Added after construction under the key "CrewDetail", which the receiving dialog
            // reads alongside the vessel keys.
            data.Add("CrewDetail", dataRefine);

            // This instance's NavigationContext is passed on, not crewRow's, so the dialog opens
            // in the context of the view model that owns the command.
            VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView(NavigationContext, data);
        }

        /// <summary>
        /// Public delegate field left for the owner to assign; it is null until the owner sets it.
        /// </summary>
        public Action OnSelectedItemsChanged;

        private bool _isSelected;
        /// <summary>
        /// These fields hold display values that are computed in OnInitialised and SetCrewStatus or
        /// set by the owner. They are not stored on the entity, so their setters never mark the
        /// record dirty.
        /// </summary>
        private string _crewFullName;
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;
        /// <summary>
        /// This field starts false, so OpenCrewList shows the no-access warning until the owner
        /// sets HasCrewListAccess to true.
        /// </summary>
        private bool _hasCrewListAccess;

        /// <summary>
        /// Used for programmatic selection changes; they apply only while IsPaidUpToDateNull holds,
        /// so rows that already have a paid-up date keep their selection.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            // When IsPaidUpToDateNull is false, which includes the case where no entity is
            // wrapped, the call is ignored without any notification.
            if (IsPaidUpToDateNull)
            {
                IsSelected = value;
                // Raised explicitly on top of whatever the IsSelected setter raises, so bindings
                // refresh even when the value is unchanged.
                RaisePropertyChanged(nameof(IsSelected));
            }
        }
        #endregion

        /// <summary>
        /// The setter raises PropertyChanged on every assignment with no equality check. It does
        /// not touch the dirty flag because the name is derived and not kept on the entity.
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
        /// This keeps its default value until SetCrewStatus matches one of its branches. A blank or
        /// unmatched status never assigns it.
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
        /// This flag is read only by OpenCrewList, and every assignment raises PropertyChanged even
        /// when the value is unchanged.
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
        /// SetCrewStatus writes this during construction. If the entity held false and the status
        /// is OnBoard, OffSignerManuallyUpdated or AbsentBySchedule, the flip goes through
        /// AddConditionalIsDirty before any user edit.
        /// </summary>
        public bool IsCrewEnabled
        {
            get { return Entity != null ? Entity.IsCrewEnabled : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewEnabled, value))
                    {
                        Entity.IsCrewEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewEnabled);
                }
            }
        }

        /// <summary>
        /// This flag gates UpdateIsSelectedInternally. It reads as false when no entity is wrapped,
        /// so programmatic selection is then ignored.
        /// </summary>
        public bool IsPaidUpToDateNull
        {
            get { return Entity != null ? Entity.IsPaidUpToDateNull : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPaidUpToDateNull, value))
                    {
                        Entity.IsPaidUpToDateNull = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPaidUpToDateNull);
                }
            }
        }
        /// <summary>
        /// With no entity this returns default(DateTime), which is DateTime.MinValue. That value,
        /// not null, would reach the earnings dialog as PayRollPeriodStartDate.
        /// </summary>
        public DateTime PayPeriodStartDate
        {
            get { return Entity == null ? default(DateTime) : Entity.PayPeriodStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayPeriodStartDate, value))
                    {
                        Entity.PayPeriodStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayPeriodStartDate);
                }
            }
        }

        /// <summary>
        /// When no entity is wrapped, every getter OnInitialised reads returns null. CrewFullName
        /// then becomes "" + null, which is an empty string, and SetCrewStatus leaves the status
        /// fields unset.
        /// </summary>
        public PayrollCrewIncludeExcludeDetailViewModel(PayrollCrewIncludeExcludeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// This overload differs only by passing isNew to the base constructor, and it runs the
        /// same name and status initialisation.
        /// </summary>
        public PayrollCrewIncludeExcludeDetailViewModel(PayrollCrewIncludeExcludeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
