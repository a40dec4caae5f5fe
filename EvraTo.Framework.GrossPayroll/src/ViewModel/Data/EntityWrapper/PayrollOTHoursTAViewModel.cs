/*
 * Wraps one PayrollOTHoursTA record for display and editing. Entity-backed properties read and
 * write the record and mark it dirty on real changes, while view-model-only properties hold values
 * derived from it or supplied by the caller. On construction OnInitialised derives the crew name,
 * the payroll status colour and code, the T&A overtime hours from minutes, and a warning list
 * comparing those hours with the payroll hours. It then decides whether the contract is permanent.
 * These values are computed once. NavigateToCrewContractCommand packages crew and vessel details
 * into parameters and opens the earnings and contributions dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper
{
    /// <summary>
    /// Provides a view model that is suitable for presenting <see cref="PayrollOTHoursTA"/> data and which also provides editing capability.
    /// </summary>
    public class PayrollOTHoursTAViewModel : BaseEntityWrapper<PayrollOTHoursTA>
    {
        #region Private variables
        /// <summary>
        /// Surname then forename, set once by SetCrewName.
        /// </summary>
        private string _crewName;
        /// <summary>
        /// Colour, short code and description are filled together by SetCrewPayrollStatus from
        /// PalIdStatus.
        /// </summary>
        private KPI _statusColour;
        private string _statusShortCode;
        private string _statusDescription;
        /// <summary>
        /// Hours derived from the entity's OtMinutesTA; kept only here, so changing it neither
        /// writes back nor marks the record dirty.
        /// </summary>
        private decimal? _otHoursTA;
        private bool _isOvertimeHoursMismatch;
        /// <summary>
        /// Messages built by SetWarningList; null for the parameterless constructor and after
        /// Cleanup.
        /// </summary>
        private List<string> _warningList;
        /// <summary>
        /// Result of CheckContractIsPermanent, forwarded as IsContractTypePermanent when
        /// navigating.
        /// </summary>
        private bool _isPermanentContract;
        /// <summary>
        /// Vessel id, vessel name, pay name and pay start date are not derived here; the caller
        /// must assign them before the navigation command runs, or their defaults (null strings,
        /// DateTime.MinValue) are sent.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        private string _payName;
        /// <summary>
        /// Set true by either warning in SetWarningList and never set back to false here.
        /// </summary>
        private bool _hasErrors;
        private DateTime _payStartDate;
        /// <summary>
        /// Created on first access of NavigateToCrewContractCommand and reused until Cleanup.
        /// </summary>
        RelayCommand _navigateToCrewContractCommand;
        #endregion

        #region EntityViewModel

        /// <summary>
        /// Sets and gets the PpcId property.
        /// </summary>
        [GPYROrder(20)]
        [Display(Name = GPYRStringResources.UIName_PpcId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonPpcId)]
        public String PpcId
        {
            get
            {
                // Like every entity-backed property here, a missing entity reads as the type
                // default and writes are ignored.
                return Entity != null ? Entity.PpcId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    // Only a changed value marks the record dirty; the notification fires on every
                    // write while an entity exists.
                    if (!Object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrwId property.
        /// </summary>
        [GPYROrder(40)]
        [Display(Name = GPYRStringResources.UIName_CrwId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonCrwId)]
        public String CrwId
        {
            get
            {
                return Entity != null ? Entity.CrwId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the SetId property.
        /// </summary>
        [GPYROrder(60)]
        [Display(Name = GPYRStringResources.UIName_SetId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonSetId)]
        [Required(ErrorMessageResourceType = typeof(GPYRValidationResources), ErrorMessageResourceName = GPYRValidationResources.Validation_Required)]
        [StringLength(12, ErrorMessageResourceType = typeof(GPYRValidationResources), ErrorMessageResourceName = GPYRValidationResources.Validation_MaxLength)]
        public String SetId
        {
            get
            {
                return Entity != null ? Entity.SetId : default(String);
            }
            set
            {
                // The setter stores any value; the Required and 12-character limits declared above
                // are not checked here.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrewSurname property.
        /// </summary>
        [GPYROrder(80)]
        [Display(Name = GPYRStringResources.UIName_CrewSurname, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonCrewSurname)]
        public String CrewSurname
        {
            get
            {
                return Entity != null ? Entity.CrewSurname : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrewForename property.
        /// </summary>
        [GPYROrder(100)]
        [Display(Name = GPYRStringResources.UIName_CrewForename, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonCrewForename)]
        public String CrewForename
        {
            get
            {
                return Entity != null ? Entity.CrewForename : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewForename, value))
                    {
                        Entity.CrewForename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForename);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrewPcn property.
        /// </summary>
        [GPYROrder(120)]
        [Display(Name = GPYRStringResources.UIName_CrewPcn, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonCrewPcn)]
        public String CrewPcn
        {
            get
            {
                return Entity != null ? Entity.CrewPcn : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewPcn, value))
                    {
                        Entity.CrewPcn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPcn);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RnkId property.
        /// </summary>
        [GPYROrder(140)]
        [Display(Name = GPYRStringResources.UIName_RnkId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonRnkId)]
        public String RnkId
        {
            get
            {
                return Entity != null ? Entity.RnkId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankShortCode property.
        /// </summary>
        [GPYROrder(160)]
        [Display(Name = GPYRStringResources.UIName_RankShortCode, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonRankShortCode)]
        public String RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankDescription property.
        /// </summary>
        [GPYROrder(180)]
        [Display(Name = GPYRStringResources.UIName_RankDescription, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonRankDescription)]
        public String RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the NatId property.
        /// </summary>
        [GPYROrder(200)]
        [Display(Name = GPYRStringResources.UIName_NatId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonNatId)]
        public String NatId
        {
            get
            {
                return Entity != null ? Entity.NatId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the NatDescription property.
        /// </summary>
        [GPYROrder(220)]
        [Display(Name = GPYRStringResources.UIName_NatDescription, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonNatDescription)]
        public String NatDescription
        {
            get
            {
                return Entity != null ? Entity.NatDescription : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NatDescription, value))
                    {
                        Entity.NatDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PalIdStatus property.
        /// </summary>
        [GPYROrder(240)]
        [Display(Name = GPYRStringResources.UIName_PalIdStatus, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonPalIdStatus)]
        public String PalIdStatus
        {
            get
            {
                // Key value that SetCrewPayrollStatus maps to a PayrollStatus; it is also sent as
                // CrewStatus when navigating.
                return Entity != null ? Entity.PalIdStatus : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PalIdStatus, value))
                    {
                        Entity.PalIdStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PalIdStatus);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PpiId property.
        /// </summary>
        [GPYROrder(260)]
        [Display(Name = GPYRStringResources.UIName_PpiId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonPpiId)]
        public String PpiId
        {
            get
            {
                return Entity != null ? Entity.PpiId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PpiId, value))
                    {
                        Entity.PpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpiId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the OtHoursGPY property.
        /// </summary>
        [GPYROrder(280)]
        [Display(Name = GPYRStringResources.UIName_OtHoursGPY, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_OtHoursGPY)]
        public Decimal? OtHoursGPY
        {
            get
            {
                // Payroll-side hours that SetWarningList compares, to two decimals, against
                // OtHoursTA.
                return Entity != null ? Entity.OtHoursGPY : default(Decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtHoursGPY, value))
                    {
                        Entity.OtHoursGPY = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtHoursGPY);
                }
            }
        }

        /// <summary>
        /// Sets and gets the OtMinutesTA property.
        /// </summary>
        [GPYROrder(300)]
        [Display(Name = GPYRStringResources.UIName_OtMinutesTA, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_OtMinutesTA)]
        public Int32? OtMinutesTA
        {
            get
            {
                // T&A overtime in minutes; OtHoursTA is derived from it only at construction, so
                // setting this later leaves OtHoursTA and the warnings unchanged.
                return Entity != null ? Entity.OtMinutesTA : default(Int32?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtMinutesTA, value))
                    {
                        Entity.OtMinutesTA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtMinutesTA);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AstsId property.
        /// </summary>
        [GPYROrder(320)]
        [Display(Name = GPYRStringResources.UIName_AstsId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonAstsId)]
        public String AstsId
        {
            get
            {
                return Entity != null ? Entity.AstsId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AstsId, value))
                    {
                        Entity.AstsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstsId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsSyncedInPayroll property.
        /// </summary>
        [GPYROrder(330)]
        [Display(Name = GPYRStringResources.UIName_IsSyncedInPayroll, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_PayrollOTHoursIsSyncedInPayroll)]
        public Boolean? IsSyncedInPayroll
        {
            get
            {
                return Entity != null ? Entity.IsSyncedInPayroll : default(Boolean?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsSyncedInPayroll, value))
                    {
                        Entity.IsSyncedInPayroll = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSyncedInPayroll);
                }
            }
        }

        /// <summary>
        /// Sets and gets the OvertimeRate property.
        /// </summary>
        [GPYROrder(340)]
        [Display(Name = GPYRStringResources.UIName_OvertimeRate, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonOvertimerate)]
        public Decimal? OvertimeRate
        {
            get
            {
                // A null or zero rate counts as missing in SetWarningList when a contract id is
                // present.
                return Entity != null ? Entity.OvertimeRate : default(Decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OvertimeRate, value))
                    {
                        Entity.OvertimeRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OvertimeRate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DepartmentName property.
        /// </summary>
        [GPYROrder(360)]
        [Display(Name = GPYRStringResources.UIName_DepartmentName, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonDepartmentName)]
        public String DepartmentName
        {
            get
            {
                return Entity != null ? Entity.DepartmentName : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DepartmentShortCode property.
        /// </summary>
        [GPYROrder(380)]
        [Display(Name = GPYRStringResources.UIName_DepartmentShortCode, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonDepartmentShortCode)]
        public String DepartmentShortCode
        {
            get
            {
                return Entity != null ? Entity.DepartmentShortCode : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CcdId property.
        /// </summary>
        [GPYROrder(400)]
        [Display(Name = GPYRStringResources.UIName_CcdId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonCcdId)]
        public String CcdId
        {
            get
            {
                // A non-blank contract id turns on the missing-rate check and is required for
                // IsPermanentContract.
                return Entity != null ? Entity.CcdId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CcdId, value))
                    {
                        Entity.CcdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcdId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PbsId property.
        /// </summary>
        [GPYROrder(420)]
        [Display(Name = GPYRStringResources.UIName_PbsId, GroupName = GPYRStringResources.UIGroup_PayrollOTHoursDetails, ResourceType = typeof(GPYRStringResources), ShortName = GPYRStringResources.UIShortName_CommonPbsId)]
        public String PbsId
        {
            get
            {
                // Compared against the Permanent key of PayBasisContractTypes in
                // CheckContractIsPermanent.
                return Entity != null ? Entity.PbsId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PbsId, value))
                    {
                        Entity.PbsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PbsId);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Sets and gets the CrewName property.
        /// </summary>
        public String CrewName { get { return _crewName; } set { Set(() => CrewName, ref _crewName, value); } }

        public KPI StatusColour { get { return _statusColour; } set { Set(() => StatusColour, ref _statusColour, value); } }

        /// <summary>
        /// Two-letter code picked per status in SetCrewPayrollStatus, such as OP for OverPayment.
        /// </summary>
        public String StatusShortCode { get { return _statusShortCode; } set { Set(() => StatusShortCode, ref _statusShortCode, value); } }

        public String StatusDescription { get { return _statusDescription; } set { Set(() => StatusDescription, ref _statusDescription, value); } }

        public decimal? OtHoursTA { get { return _otHoursTA; } set { Set(() => OtHoursTA, ref _otHoursTA, value); } }

        /// <summary>
        /// Sets and gets the IsOvertimeHoursMismatch property.
        /// </summary>
        public Boolean IsOvertimeHoursMismatch { get { return _isOvertimeHoursMismatch; } set { Set(() => IsOvertimeHoursMismatch, ref _isOvertimeHoursMismatch, value); } }

        /// <summary>
        /// Sets and gets the WarningList property.
        /// </summary>
        public List<string> WarningList { get { return _warningList; } set { Set(() => WarningList, ref _warningList, value); } }

        /// <summary>
        /// Sets and gets the IsPermanentContract property.
        /// </summary>
        public Boolean IsPermanentContract { get { return _isPermanentContract; } set { Set(() => IsPermanentContract, ref _isPermanentContract, value); } }

        /// <summary>
        /// Sets and gets the VesselId property.
        /// </summary>
        public String VesselId { get { return _vesselId; } set { Set(() => VesselId, ref _vesselId, value); } }

        /// <summary>
        /// Sets and gets the VesselName property.
        /// </summary>
        public String VesselName { get { return _vesselName; } set { Set(() => VesselName, ref _vesselName, value); } }

        /// <summary>
        /// Sets and gets the PayName property.
        /// </summary>
        public String PayName { get { return _payName; } set { Set(() => PayName, ref _payName, value); } }

        /// <summary>
        /// Sets and gets the HasErrors property.
        /// </summary>
        public Boolean HasErrors { get { return _hasErrors; } set { Set(() => HasErrors, ref _hasErrors, value); } }

        /// <summary>
        /// Sets and gets the PayStartDate property.
        /// </summary>
        public DateTime PayStartDate { get { return _payStartDate; } set { Set(() => PayStartDate, ref _payStartDate, value); } }

        #region PayrollOTHoursTA_Summary Command
        /// <summary>
        /// Sets and gets the NavigateToCrewContractCommand property.
        /// </summary>
        public RelayCommand NavigateToCrewContractCommand
        {
            // Lazily created and cached; after Cleanup the next access builds a fresh command
            // bound to the same method.
            get { return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand = new RelayCommand(NavigateToCrewContract)); }
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollOTHoursTAViewModel"/> class.
        /// </summary>
        public PayrollOTHoursTAViewModel(PayrollOTHoursTA entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollOTHoursTAViewModel"/> class.
        /// </summary>
        public PayrollOTHoursTAViewModel(PayrollOTHoursTA entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base stores the entity, since every derivation reads entity-backed
            // properties.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollOTHoursTAViewModel"/> class using default values.
        /// </summary>
        public PayrollOTHoursTAViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollOTHoursTAViewModel"/> class using default values.
        /// </summary>
        public PayrollOTHoursTAViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new PayrollOTHoursTA(), context, true, isStartMarkingDirty, true)
        {
            // On a new empty entity the derivations give an empty crew name, no status, null
            // OtHoursTA and an empty warning list. With both hour values null, both sides round to
            // zero and match, and with no contract id the rate check is skipped.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollOTHoursTAViewModel"/> class.
        /// Use this constructor for the parent view model that will maint collection of children view models.
        /// </summary>
        public PayrollOTHoursTAViewModel()
        {
        }

        /// <summary>
        /// Order matters: SetOtHoursTA must precede SetWarningList, which compares OtHoursTA with
        /// OtHoursGPY. The other steps read only entity-backed properties.
        /// </summary>
        private void OnInitialised()
        {
            SetCrewName();
            SetCrewPayrollStatus();
            SetOtHoursTA();
            SetWarningList();
            // Runs last; its result feeds only the navigation parameters, not the warnings.
            CheckContractIsPermanent();
        }

        /// <summary>
        /// Sets the crew name.
        /// </summary>
        private void SetCrewName()
        {
            // Surname first, blank parts dropped: surname X and forename Y give "X Y", and a blank
            // forename gives "X".
            CrewName = string.Join(" ", new List<string> { CrewSurname, CrewForename }.Where(name => !string.IsNullOrWhiteSpace(name)));
        }

        /// <summary>
        /// Sets the crew payroll status.
        /// </summary>
        private void SetCrewPayrollStatus()
        {
            // A blank status leaves colour, short code and description at their current values.
            if (!string.IsNullOrWhiteSpace(PalIdStatus))
            {
                // The stored key is first turned into an enum member name by EnumsHelper and then
                // parsed; Enum.Parse throws if that name matches no PayrollStatus member.
                var status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PalIdStatus));
                // The description is set for every parsed status, including ones the switch below
                // has no case for.
                StatusDescription = EnumsHelper.GetDescription(status);
                // Statuses without a case keep the previous colour and short code, which at
                // construction are the field defaults.
                switch (status)
                {
                    // Each case pairs a KPI colour with a two-letter code, for example
                    // SettlementDue gives KPIGood and SM.
                    case PayrollStatus.OverPayment:
                        StatusColour = KPI.KPIBad;
                        StatusShortCode = "OP";
                        break;
                    case PayrollStatus.SettlementDue:
                        StatusColour = KPI.KPIGood;
                        StatusShortCode = "SM";
                        break;
                    case PayrollStatus.VarianceApproved:
                        StatusColour = KPI.KPIWarning;
                        StatusShortCode = "VE";
                        break;
                    case PayrollStatus.PartialPayment:
                        StatusColour = KPI.KPIBence;
                        StatusShortCode = "PP";
                        break;
                    case PayrollStatus.PartialSettlement:
                        StatusColour = KPI.KPIBlue;
                        StatusShortCode = "PS";
                        break;
                    case PayrollStatus.AllignmentApproved:
                        StatusColour = KPI.KPINeutral;
                        StatusShortCode = "AA";
                        break;
                    case PayrollStatus.AllignmentSuggested:
                        StatusColour = KPI.KPIGrayed;
                        StatusShortCode = "AS";
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the overtime hours ta.
        /// </summary>
        private void SetOtHoursTA()
        {
            // Dividing by 60d keeps the fraction: 90 minutes give 1.5 hours, and 100 minutes give
            // about 1.6667 before the cast to decimal. With no minutes OtHoursTA is left as it
            // was, which is null at construction.
            if(OtMinutesTA.HasValue)
                OtHoursTA = OtMinutesTA == null ? null : (decimal)(OtMinutesTA.GetValueOrDefault() / 60d);
        }

        /// <summary>
        /// Sets the warning list.
        /// </summary>
        private void SetWarningList()
        {
            // A fresh list on each call, so messages do not pile up; HasErrors and
            // IsOvertimeHoursMismatch are not reset, though.
            WarningList = new List<string>();
            // GetValueOrDefault treats a null rate as zero, so a null or zero rate with a
            // non-blank contract id adds the missing-rate warning.
            if (OvertimeRate.GetValueOrDefault() == decimal.Zero && !string.IsNullOrWhiteSpace(CcdId))
            {
                HasErrors = true;
                WarningList.Add("Overtime rate missing in contract.");
            }
            // Both sides are rounded to two places with decimal.Round's default banker's rounding,
            // and a null side counts as zero. Example: payroll 1.67 against 100 T&A minutes
            // (1.6667 rounds to 1.67) match; payroll 1.5 with no T&A minutes (0) does not.
            if (decimal.Round(OtHoursGPY.GetValueOrDefault(), 2) != decimal.Round(OtHoursTA.GetValueOrDefault(), 2))
            {
                // Flags the hours mismatch specifically, on top of the general HasErrors flag.
                IsOvertimeHoursMismatch = true;
                HasErrors = true;
                WarningList.Add("The existing Payroll and incoming T&A OT hours do not match.");
            }
        }

        /// <summary>
        /// Checks the contract is permanent.
        /// </summary>
        private void CheckContractIsPermanent()
        {
            // Permanent only when contract id and pay basis are both non-blank and the pay basis
            // equals the Permanent key exactly, by an ordinal, case-sensitive comparison.
            IsPermanentContract = !string.IsNullOrWhiteSpace(CcdId) && !string.IsNullOrWhiteSpace(PbsId) && string.Equals(PbsId, EnumsHelper.GetKeyValue(PayBasisContractTypes.Permanent));
        }

        /// <summary>
        /// Navigates to the crew contract.
        /// </summary>
        private void NavigateToCrewContract()
        {
            // Without an entity the command does nothing.
            if (Entity != null)
            {
                // PayName travels under the PayRollPeriodDate key and PayStartDate under
                // PayRollPeriodStartDate. The caller-set vessel values go in as they stand, even
                // if never assigned.
                Dictionary<string, object> navParameters = new Dictionary<string, object>()
                {
                        { "VesselId", VesselId },
                        { "VesselName", VesselName },
                        { "PayRollPeriodDate", PayName },
                        { "PayRollPeriodStartDate", PayStartDate }
                };
                // Maps this row's fields onto the response type's differently named members: CrwId
                // to CrewId, CrewSurname to CrewLastName, CcdId to ContractId, RnkId to RankId and
                // PalIdStatus to CrewStatus.
                var crewDetail = new CrewEarningDeductionSummaryResponse()
                {
                    RankDescription = RankDescription,
                    DepartmentShortCode = DepartmentShortCode,
                    CrewId = CrwId,
                    CrewLastName = CrewSurname,
                    CrewFirstName = CrewForename,
                    SetId = SetId,
                    ContractId = CcdId,
                    RankId = RnkId,
                    CrewStatus = PalIdStatus,
                    IsContractTypePermanent = IsPermanentContract
                };
                // The crew detail object goes in under the CrewDetail key, alongside the vessel
                // and period values.
                navParameters.Add("CrewDetail", crewDetail);
                // navigate to crew earnning and contribution page
                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView(NavigationContext, navParameters);
            }
        }

        /// <summary>
        /// Releases the warnings and the cached command before the base cleanup; afterwards
        /// WarningList reads null and the command is rebuilt on next access.
        /// </summary>
        public override void Cleanup()
        {
            if (_warningList != null)
            {
                _warningList.Clear();
                _warningList = null;
            }
            _navigateToCrewContractCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
