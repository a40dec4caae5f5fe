/*
 * Wraps one budgeted crew berth record, a BudgetedCrewListDetail, as a bindable view model. Nearly
 * all public properties read from and write to the wrapped Entity, and derived display values,
 * validation rules and a document lookup command are built on top of it. At construction,
 * OnInitialised registers the validation rules and computes the nationality texts, the gender
 * tooltip and the lock visibility from the entity; none of the entity setters recomputes them
 * afterwards. Both validity dates are reduced to calendar days as they come in, and each effective
 * date change raises the other date and recomputes Duration. GetBerthMappedDocumentsCommand
 * fetches the berth's mapped documents from the crewing service by SvlId, and Cleanup drops the
 * cached lists, texts and command before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Crew;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows.Documents;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using Microsoft.Practices.Prism.Commands;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetedCrewListDetailViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Crew.BudgetedCrewListDetail>
    {
        private int _serialNumber;

        /// <summary>
        /// Set only by SetDuration, and only when both validity dates are present.
        /// </summary>
        private int? _duration;

        /// <summary>
        /// Visible by default. SetLockVisiblility can only switch it off.
        /// </summary>
        bool _isCrewOnboardLockVisible = true;

        /// <summary>
        /// Current selection in the rank picker. The rank validation rule is registered against
        /// this property so its error shows on the picker, and Cleanup calls Cleanup on whatever
        /// item it holds.
        /// </summary>
        BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse> _selectedRankItem;

        bool _isCrewMemberSelected;

        /// <summary>
        /// Earliest date offered for ValidTo. OnValidFromChanged copies ValidFrom into it each time
        /// ValidFrom effectively changes, so it is null until the first such change.
        /// </summary>
        private DateTime? _validToSelectableDateStart;

        /// <summary>
        /// Display text for the berth's nationality type. GetNationalityTypeDescription fills it
        /// and Cleanup sets it to null.
        /// </summary>
        private string _nationaityTypeBudgeted;

        /// <summary>
        /// Comma-separated nationality ids for multi-nationality or specific-nationality berths,
        /// and empty for any-nationality berths.
        /// </summary>
        private string _nationalitySubTypeBudgeted;

        bool _berthLock;

        List<string> _nationalitySubType;

        /// <summary>
        /// Starts null and stays null when RequiredGender holds a code other than blank, "M" or
        /// "F".
        /// </summary>
        string _genderToolTip;

        /// <summary>
        /// Local copy of IsRelieverNotRequired taken in OnInitialised. Its property setter does not
        /// write back to the entity.
        /// </summary>
        bool _relieverNotRequired;

        /// <summary>
        /// Local copy of IsExternalRecruitement. The plain property setter only stores it, while
        /// SetExternalRecruitement also pushes a changed value to the entity.
        /// </summary>
        private bool _externalRecruitement;

        private bool _isIntialLoad;

        /// <summary>
        /// Documents returned by the last successful lookup. Each successful service call replaces
        /// the whole list.
        /// </summary>
        private List<BerthDocumentDetails> _mappedDocumentsList;

        /// <summary>
        /// Backing field for GetBerthMappedDocumentsCommand, created on first read and set to null
        /// by Cleanup.
        /// </summary>
        private RelayCommand _getBerthMappedDocumentsCommand;

        /// <summary>
        /// String Id property of SvlId
        /// </summary>
        public string SvlId
        {
            get
            {
                // Across this class a blank SvlId means an unsaved record: the ValidTo rule then
                // forbids past end dates, and GetBerthMappedDocuments skips the service call. This
                // setter raises only SvlId and does not raise ValidTo.
                return Entity?.SvlId;
            }
            // The pattern used by every wrapped property: a set is ignored while Entity is null.
            // The row is marked dirty only when the value really differs, but the change is always
            // raised so bindings refresh.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        /// <summary>
        /// String Id property of VesselId
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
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

        /// <summary>
        /// String property of VesselName
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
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

        /// <summary>
        /// String Id property of RankId
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity?.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    // The rank rule in CreateValidations checks this value but is registered under
                    // SelectedRankItem, and this setter raises only RankId.
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// String property of RankDescription
        /// </summary>
        public string RankDescription
        {
            get
            {
                return Entity?.RankDescription;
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

        /// <summary>
        /// String property of DepartmentShortCode
        /// </summary>
        public string DepartmentShortCode
        {
            get
            {
                return Entity?.DepartmentShortCode;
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

        /// <summary>
        /// String Id property of BerthTypeId
        /// </summary>
        public string BerthTypeId
        {
            get
            {
                return Entity?.BerthTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    // A null or empty value here is what the BerthTypeId rule reports as "Berth
                    // type cannot be blank". A whitespace-only id passes, because that rule uses
                    // IsNullOrEmpty.
                    if (!object.Equals(Entity.BerthTypeId, value))
                    {
                        Entity.BerthTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthTypeId);
                }
            }
        }

        /// <summary>
        /// String property of BerthTypeShortCode
        /// </summary>
        public string BerthTypeShortCode
        {
            get
            {
                return Entity?.BerthTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthTypeShortCode, value))
                    {
                        Entity.BerthTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthTypeShortCode);
                }
            }
        }

        /// <summary>
        /// String property of BerthTypeDescription
        /// </summary>
        public string BerthTypeDescription
        {
            get
            {
                return Entity?.BerthTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthTypeDescription, value))
                    {
                        Entity.BerthTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthTypeDescription);
                }
            }
        }

        /// <summary>
        /// String Id property of NationalityId
        /// </summary>
        public string NationalityId
        {
            get
            {
                return Entity?.NationalityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        /// <summary>
        /// Bool property of SafeManning flag
        /// </summary>
        public bool SafeManning
        {
            get
            {
                // Bool wrappers report false when no entity is attached, the same value an unset
                // flag on a real entity would show.
                return Entity?.SafeManning ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SafeManning, value))
                    {
                        Entity.SafeManning = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafeManning);
                }
            }
        }

        /// <summary>
        /// Nullable<DateTime> property of ValidFrom
        /// </summary>
        public DateTime? ValidFrom
        {
            get
            {
                // When there is no entity, null is returned instead of the entity's value.
                return Entity == null ? null : Entity.ValidFrom;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is normalised before the equality check, so the comparison and the
                    // stored date both use the date-only form.
                    OnValidFromChanging(ref value);
                    if (!object.Equals(Entity.ValidFrom, value))
                    {
                        Entity.ValidFrom = value;
                        AddConditionalIsDirty();
                        // Runs only when the stored date really changed, and after it is written,
                        // so the handler's SetDuration and the ValidTo picker bound both read the
                        // new value.
                        OnValidFromChanged();
                    }
                    RaisePropertyChanged(() => ValidFrom);
                }
            }
        }

        /// <summary>
        /// Nullable<DateTime> property of ValidTo
        /// </summary>
        public DateTime? ValidTo
        {
            get
            {
                return Entity == null ? null : Entity.ValidTo;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is normalised before comparison, as for ValidFrom.
                    OnValidToChanging(ref value);
                    if (!object.Equals(Entity.ValidTo, value))
                    {
                        Entity.ValidTo = value;
                        AddConditionalIsDirty();
                        // Runs after the new end date is stored, so SetDuration in the handler
                        // sees the new ValidTo.
                        OnValidToChanged();
                    }
                    RaisePropertyChanged(() => ValidTo);
                }
            }
        }

        /// <summary>
        /// String property of CrewFirstName
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                // CrewFullName reads this value together with CrewLastName each time it is
                // accessed.
                return Entity?.CrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        /// <summary>
        /// String property of CrewLastName
        /// </summary>
        public string CrewLastName
        {
            get
            {
                return Entity?.CrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// String property of CrewMiddleName
        /// </summary>
        public string CrewMiddleName
        {
            get
            {
                return Entity?.CrewMiddleName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// String property of Notes
        /// </summary>
        public string Notes
        {
            get
            {
                return Entity?.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// String Id property of CrewId
        /// </summary>
        public string CrewId
        {
            get
            {
                // SetLockVisiblility reads a blank CrewId as no crew member assigned. For a TPA
                // user without an office-mismatch lock, that hides the onboard lock.
                return Entity?.CrewId;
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
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Bool property of IsPreviuoslyOnBoard
        /// </summary>
        public bool IsPreviuoslyOnBoard
        {
            get
            {
                return Entity?.IsPreviuoslyOnBoard ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPreviuoslyOnBoard, value))
                    {
                        Entity.IsPreviuoslyOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPreviuoslyOnBoard);
                }
            }
        }

        /// <summary>
        /// String property of Reason
        /// </summary>
        public string Reason
        {
            get
            {
                return Entity?.Reason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        /// <summary>
        /// Nullable<DateTime> property of EstimatedSignOn
        /// </summary>
        public DateTime? EstimatedSignOn
        {
            get
            {
                return Entity == null ? null : Entity.EstimatedSignOn;
            }
            set
            {
                if (Entity != null)
                {
                    // Unlike ValidFrom and ValidTo, this date is stored exactly as given, time and
                    // kind included, and no validation rule covers it.
                    if (!object.Equals(Entity.EstimatedSignOn, value))
                    {
                        Entity.EstimatedSignOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedSignOn);
                }
            }
        }

        /// <summary>
        /// Nullable<int> property of NoOfDueDays
        /// </summary>
        public int? NoOfDueDays
        {
            get
            {
                return Entity == null ? null : Entity.NoOfDueDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfDueDays, value))
                    {
                        Entity.NoOfDueDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfDueDays);
                }
            }
        }

        /// <summary>
        /// String property of PlanningHorizonLevel
        /// </summary>
        public string PlanningHorizonLevel
        {
            get
            {
                return Entity?.PlanningHorizonLevel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningHorizonLevel, value))
                    {
                        Entity.PlanningHorizonLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningHorizonLevel);
                }
            }
        }

        public int? RankExperience
        {
            get
            {
                // The experience requirements are nullable, so an unset requirement stays null
                // rather than 0, and the getter also returns null when there is no entity.
                return Entity == null ? null : Entity.RankExperience;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankExperience, value))
                    {
                        Entity.RankExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankExperience);
                }
            }
        }

        public int? VesselTypeExperience
        {
            get
            {
                return Entity == null ? null : Entity.VesselTypeExperience;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselTypeExperience, value))
                    {
                        Entity.VesselTypeExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeExperience);
                }
            }
        }

        public int? CompanyExperience
        {
            get
            {
                return Entity == null ? null : Entity.CompanyExperience;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyExperience, value))
                    {
                        Entity.CompanyExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyExperience);
                }
            }
        }

        public decimal? ManningFactor
        {
            get
            {
                return Entity == null ? null : Entity.ManningFactor;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the two boxed decimals with decimal equality, which
                    // ignores scale. Setting 1.00 over a stored 1.0 therefore counts as no change:
                    // the entity keeps 1.0 and the row is not marked dirty.
                    if (!object.Equals(Entity.ManningFactor, value))
                    {
                        Entity.ManningFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManningFactor);
                }
            }
        }

        public int? NationalityType
        {
            get
            {
                // GetNationalityTypeDescription compares this with the integer keys of
                // NationalityTypes. A null value matches none of them, so on a new instance the
                // type text stays null.
                return Entity == null ? null : Entity.NationalityType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityType, value))
                    {
                        Entity.NationalityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityType);
                }
            }
        }

        public string ContractLengthUnit
        {
            get
            {
                return Entity?.ContractLengthUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        /// <summary>
        /// ContractLength and ContractLengthUnit, like LeavePeriod and LeavePeriodUnit, are stored
        /// independently. Setting the number neither checks nor changes its unit.
        /// </summary>
        public int? ContractLength
        {
            get
            {
                return Entity == null ? null : Entity.ContractLength;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        public int? LeavePeriod
        {
            get
            {
                return Entity == null ? null : Entity.LeavePeriod;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LeavePeriod, value))
                    {
                        Entity.LeavePeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeavePeriod);
                }
            }
        }

        public string LeavePeriodUnit
        {
            get
            {
                return Entity?.LeavePeriodUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LeavePeriodUnit, value))
                    {
                        Entity.LeavePeriodUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeavePeriodUnit);
                }
            }
        }

        public int? ClientExperience
        {
            get
            {
                return Entity == null ? null : Entity.ClientExperience;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientExperience, value))
                    {
                        Entity.ClientExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientExperience);
                }
            }
        }

        public int? EngineExperience
        {
            get
            {
                return Entity == null ? null : Entity.EngineExperience;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EngineExperience, value))
                    {
                        Entity.EngineExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineExperience);
                }
            }
        }

        public int? VesselReqExperience
        {
            get
            {
                return Entity == null ? null : Entity.VesselReqExperience;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselReqExperience, value))
                    {
                        Entity.VesselReqExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselReqExperience);
                }
            }
        }

        public string RankCategoryDescription
        {
            get
            {
                return Entity?.RankCategoryDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankCategoryDescription, value))
                    {
                        Entity.RankCategoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryDescription);
                }
            }
        }

        public bool IsOptimisationEnabled
        {
            get
            {
                return Entity?.IsOptimisationEnabled ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOptimisationEnabled, value))
                    {
                        Entity.IsOptimisationEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOptimisationEnabled);
                }
            }
        }

        public int? ApprovalModeOptimiser
        {
            get
            {
                return Entity == null ? null : Entity.ApprovalModeOptimiser;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovalModeOptimiser, value))
                    {
                        Entity.ApprovalModeOptimiser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalModeOptimiser);
                }
            }
        }

        public bool IsRelieverNotRequired
        {
            get
            {
                // OnInitialised copies this into RelieverNotRequired. Setting this property later
                // does not update that copy.
                return Entity?.IsRelieverNotRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRelieverNotRequired, value))
                    {
                        Entity.IsRelieverNotRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverNotRequired);
                }
            }
        }

        public string RequiredGender
        {
            get
            {
                return Entity?.RequiredGender;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequiredGender, value))
                    {
                        // SetGenderToolTip, which OnInitialised calls, reads this value. This
                        // setter does not refresh GenderToolTip.
                        Entity.RequiredGender = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequiredGender);
                }
            }
        }

        public bool IsWageScaleSettingRequired
        {
            get
            {
                return Entity?.IsWageScaleSettingRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWageScaleSettingRequired, value))
                    {
                        Entity.IsWageScaleSettingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWageScaleSettingRequired);
                }
            }
        }

        public int? WageScaleRequiredType
        {
            get
            {
                return Entity == null ? null : Entity.WageScaleRequiredType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageScaleRequiredType, value))
                    {
                        Entity.WageScaleRequiredType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleRequiredType);
                }
            }
        }

        public bool IsCrewTPA
        {
            get
            {
                // SetLockVisiblility reads this flag together with IsUserTPA, CrewId and
                // CrewLockedDueToOfficeMismatch. This setter does not re-run that method, so
                // IsCrewOnboardLockVisible keeps its earlier value.
                return Entity?.IsCrewTPA ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewTPA, value))
                    {
                        Entity.IsCrewTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewTPA);
                }
            }
        }

        public bool IsUserTPA
        {
            get
            {
                // This user flag is the first TPA test in SetLockVisiblility. When it is false,
                // the lock is hidden unless the crew is locked for an office mismatch.
                return Entity?.IsUserTPA ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUserTPA, value))
                    {
                        Entity.IsUserTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserTPA);
                }
            }
        }

        public bool IsAttributesEnabled
        {
            get
            {
                return Entity?.IsAttributesEnabled ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAttributesEnabled, value))
                    {
                        Entity.IsAttributesEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAttributesEnabled);
                }
            }
        }

        public string RecruitmentRequired
        {
            get
            {
                return Entity?.RecruitmentRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecruitmentRequired, value))
                    {
                        Entity.RecruitmentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentRequired);
                }
            }
        }

        public bool IsRankUpdated
        {
            get
            {
                return Entity?.IsRankUpdated ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRankUpdated, value))
                    {
                        Entity.IsRankUpdated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRankUpdated);
                }
            }
        }

        public bool CanUserMarkRelieverNotRequired
        {
            get
            {
                return Entity?.CanUserMarkRelieverNotRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanUserMarkRelieverNotRequired, value))
                    {
                        Entity.CanUserMarkRelieverNotRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanUserMarkRelieverNotRequired);
                }
            }
        }

        public string CrewOwnerPoolId
        {
            get
            {
                return Entity?.CrewOwnerPoolId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewOwnerPoolId, value))
                    {
                        Entity.CrewOwnerPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOwnerPoolId);
                }
            }
        }

        public string JobCode
        {
            get
            {
                return Entity?.JobCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobCode, value))
                    {
                        Entity.JobCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobCode);
                }
            }
        }

        public string CostCentre
        {
            get
            {
                return Entity?.CostCentre;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostCentre, value))
                    {
                        Entity.CostCentre = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostCentre);
                }
            }
        }

        public string CostCentreId
        {
            get
            {
                // The cost centre id, code and description are separate wrappers, so setting the
                // id leaves CostCentre and CostCentreDesc as they were.
                return Entity?.CostCentreId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostCentreId, value))
                    {
                        Entity.CostCentreId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostCentreId);
                }
            }
        }

        public string CostCentreDesc
        {
            get
            {
                return Entity?.CostCentreDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostCentreDesc, value))
                    {
                        Entity.CostCentreDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostCentreDesc);
                }
            }
        }

        public bool IsServiceCCAndJCUpdateRequired
        {
            get
            {
                return Entity?.IsServiceCCAndJCUpdateRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsServiceCCAndJCUpdateRequired, value))
                    {
                        Entity.IsServiceCCAndJCUpdateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsServiceCCAndJCUpdateRequired);
                }
            }
        }

        public string OnboardCrewServiceId
        {
            get
            {
                return Entity?.OnboardCrewServiceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardCrewServiceId, value))
                    {
                        Entity.OnboardCrewServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardCrewServiceId);
                }
            }
        }

        public string RankDuty
        {
            get
            {
                return Entity?.RankDuty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDuty, value))
                    {
                        Entity.RankDuty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDuty);
                }
            }
        }

        public bool CcaIsOfficer
        {
            get
            {
                return Entity?.CcaIsOfficer ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CcaIsOfficer, value))
                    {
                        Entity.CcaIsOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcaIsOfficer);
                }
            }
        }

        public int RnkSequenceNumber
        {
            get
            {
                // Returns 0 when there is no entity.
                return Entity?.RnkSequenceNumber ?? default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkSequenceNumber, value))
                    {
                        Entity.RnkSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkSequenceNumber);
                }
            }
        }

        public DateTime SetStartDate
        {
            get
            {
                // Returns DateTime.MinValue when there is no entity.
                return Entity?.SetStartDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetStartDate, value))
                    {
                        Entity.SetStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetStartDate);
                }
            }
        }

        public bool IsDocumentExists
        {
            get
            {
                return Entity?.IsDocumentExists ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDocumentExists, value))
                    {
                        Entity.IsDocumentExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDocumentExists);
                }
            }
        }

        public string CrewManagementOffice
        {
            get
            {
                return Entity?.CrewManagementOffice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewManagementOffice, value))
                    {
                        Entity.CrewManagementOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewManagementOffice);
                }
            }
        }

        public string CrewTechnicalOffice
        {
            get
            {
                return Entity?.CrewTechnicalOffice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewTechnicalOffice, value))
                    {
                        Entity.CrewTechnicalOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTechnicalOffice);
                }
            }
        }

        public string CrewTPAOffice
        {
            get
            {
                return Entity?.CrewTPAOffice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewTPAOffice, value))
                    {
                        Entity.CrewTPAOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTPAOffice);
                }
            }
        }

        public bool IsCrewRestricted
        {
            get
            {
                return Entity?.IsCrewRestricted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewRestricted, value))
                    {
                        Entity.IsCrewRestricted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewRestricted);
                }
            }
        }

        public bool CrewLockedDueToOfficeMismatch
        {
            get
            {
                // When this is true, SetLockVisiblility leaves the lock visible whatever the TPA
                // flags say.
                return Entity?.CrewLockedDueToOfficeMismatch ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLockedDueToOfficeMismatch, value))
                    {
                        Entity.CrewLockedDueToOfficeMismatch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLockedDueToOfficeMismatch);
                }
            }
        }

        public bool ShowCrewPersonalRank
        {
            get
            {
                return Entity?.ShowCrewPersonalRank ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShowCrewPersonalRank, value))
                    {
                        Entity.ShowCrewPersonalRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShowCrewPersonalRank);
                }
            }
        }

        public bool IsExternalRecruitement
        {
            get
            {
                // OnInitialised seeds ExternalRecruitement from this value.
                // SetExternalRecruitement is the path that writes a changed local value back here.
                return Entity?.IsExternalRecruitement ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExternalRecruitement, value))
                    {
                        Entity.IsExternalRecruitement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExternalRecruitement);
                }
            }
        }

        /// <summary>
        /// Default constructor for item backed by domain entity, creates full object graph
        /// </summary>
        /// <param name="entity"></param>
        public BudgetedCrewListDetailViewModel(EvraTo.DataServices.Shared.Contracts.Crew.BudgetedCrewListDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Wraps an existing entity. The entity is not checked for null here, and every wrapped
            // property already tolerates a null Entity, with getters returning null, false or
            // default.
            OnInitialised();
        }

        /// <summary>
        /// Default constructor for fresh item, creates object graph
        /// </summary>
        public BudgetedCrewListDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.DataServices.Shared.Contracts.Crew.BudgetedCrewListDetail(), context, true, isStartMarkingDirty, true)
        {
            // Wraps a new, empty BudgetedCrewListDetail. Its SvlId is therefore blank, so the
            // record counts as unsaved for the ValidTo rule and the document lookup.
            OnInitialised();
        }

        /// <summary>
        /// Order matters. Validations are registered before the display values are derived from the
        /// entity. The local reliever and external-recruitment flags are then seeded from the
        /// entity values.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            // On a new entity with no matching NationalityType, this leaves NationaityTypeBudgeted
            // null and NationalitySubTypeBudgeted empty.
            GetNationalityTypeDescription();
            SetGenderToolTip();
            // Runs while _isCrewOnboardLockVisible still holds its default true. The method
            // depends on that, because it can only ever set the flag to false.
            SetLockVisiblility();
            // These assignments go through the plain setters. They raise change notices but write
            // nothing back to the entity and do not call AddConditionalIsDirty.
            RelieverNotRequired = IsRelieverNotRequired;
            ExternalRecruitement = IsExternalRecruitement;
        }

        /// <summary>
        /// Event raising before the ValidFrom property is changed
        /// </summary>
        /// <param name="value"></param>
        private void OnValidFromChanging(ref DateTime? value)
        {
            // The value is cut to midnight with an unspecified kind before it is compared with the
            // stored date. A picker value that differs only by time or kind therefore does not
            // mark the row dirty or trigger change handling.
            if (value != null)
            {
                // For example, an afternoon value picked in local time becomes midnight of the
                // same day with Unspecified kind. It then equals a stored date of that day, so the
                // setter sees no change.
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }
        /// <summary>
        /// Event raised after the ValidFrom property has changed
        /// </summary>
        private void OnValidFromChanged()
        {
            // ValidTo is raised again so its validation, which depends on ValidFrom, is re-run.
            RaisePropertyChanged(() => ValidTo);
            // Duration follows the new start date. For example, moving ValidFrom two days later
            // while ValidTo stays put lowers Duration by two.
            SetDuration();
            // ValidTo cannot be picked before the new ValidFrom. An equal date can still be
            // picked, and the ValidTo validation rejects it.
            ValidToSelectableDateStart = ValidFrom;
        }

        /// <summary>
        /// Event raising before the ValidTo property is changed
        /// </summary>
        /// <param name="value"></param>
        private void OnValidToChanging(ref DateTime? value)
        {
            // The value is reduced to a date the same way as ValidFrom, so both validity dates
            // compare as plain calendar days.
            if (value != null)
            {
                // Both validity dates are stored at midnight, so the date comparisons in the
                // validation rules and in SetDuration all work on whole days.
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }
        /// <summary>
        /// Event raised after the ValidTo property has changed
        /// </summary>
        private void OnValidToChanged()
        {
            // ValidFrom is raised so its "less than Valid To" check is re-evaluated against the
            // new end date.
            RaisePropertyChanged(() => ValidFrom);
            // Duration is recomputed from the new end date. Clearing ValidTo to null leaves the
            // last computed Duration in place.
            SetDuration();
        }

        /// <summary>
        /// Joins the first name and last name with ", " and skips blank parts, so "Anna" with no
        /// last name gives "Anna". The middle name is not included. No change notification is
        /// raised for this property when the name parts change.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                // For example, first name X and last name Y give "X, Y", and when both are blank
                // the result is an empty string, because joining no items returns empty.
                return string.Join(", ", (new List<string> { CrewFirstName, CrewLastName }).Where(x => !string.IsNullOrWhiteSpace(x)).ToList());
            }
        }

        public RelayCommand GetBerthMappedDocumentsCommand
        {
            get
            {
                // The command is created once on first use and reused after that, until Cleanup
                // drops it.
                return _getBerthMappedDocumentsCommand ?? (_getBerthMappedDocumentsCommand = new RelayCommand(GetBerthMappedDocuments));
            }
        }

        /// <summary>
        /// The entity flag is written only when the local value actually changes, so re-setting the
        /// same value does not mark the row dirty.
        /// </summary>
        private void SetExternalRecruitement(bool value)
        {
            // Set stores the value and reports whether it differed from the old one. Only then is
            // the entity flag written, so passing true while the local flag is already true leaves
            // IsExternalRecruitement untouched.
            if (Set(() => ExternalRecruitement, ref _externalRecruitement, value))
            {
                IsExternalRecruitement = value;
            }
        }

        /// <summary>
        /// Loads the documents mapped to this berth. The list is emptied first, so a berth with no
        /// SvlId (not yet saved) shows an empty list instead of another berth's documents.
        /// </summary>
        private async void GetBerthMappedDocuments()
        {
            // The current list is emptied in place, so anything holding a reference to it sees it
            // empty.
            if((MappedDocumentsList != null) && MappedDocumentsList.Any())
            {
                MappedDocumentsList.Clear();
            }
            // Every AddIsBusy is matched by the RemoveIsBusy in the finally block, so a failed or
            // cancelled call cannot leave the screen busy.
            AddIsBusy();
            // A cancellation raised through GetCurrentCancellationToken ends in the empty catch
            // below and leaves the list as it was emptied above. Other exceptions are not caught
            // here and leave the method after the finally block runs.
            try
            {
                // Only a saved berth has an SvlId to look documents up by.
                if(!string.IsNullOrWhiteSpace(SvlId))
                {
                    // The list is replaced by the service result, not merged into it.
                    MappedDocumentsList = await VMService.DataService.SSCrewingAPI.GetBerthMappedDocumentDetails(SvlId, GetCurrentCancellationToken());
                }
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Duration is the number of whole calendar days from ValidFrom to ValidTo. For example, 1
        /// March to 31 March gives 30. If either date is null, the previous Duration is kept rather
        /// than reset.
        /// </summary>
        public void SetDuration()
        {
            // If ValidFrom is entered first, this call does nothing, and on a fresh instance
            // Duration stays null until ValidTo is also set.
            if (ValidFrom != null && ValidTo != null)
            {
                // Only the date parts are used, so time of day cannot shift the count by one.
                Duration = (ValidTo.Value.Date - ValidFrom.Value.Date).Days;
            }
        }

        /// <summary>
        /// Each rule returns an empty string when the property is valid and an error message
        /// otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => BerthTypeId, () =>
            {
                string result = string.Empty;

                // An empty string or null fails this check, but a whitespace-only id passes it.
                if (string.IsNullOrEmpty(BerthTypeId))
                {
                    result = "Berth type cannot be blank";
                }

                return result;
            });

            // The rule is attached to SelectedRankItem so the error shows on the rank picker, but
            // it checks RankId on the entity.
            AddPropertyValidation(() => SelectedRankItem, () =>
            {
                string result = string.Empty;

                // The same style of check: an empty or null RankId fails, and a whitespace-only
                // RankId passes.
                if (string.IsNullOrEmpty(RankId))
                {
                    result = "Rank cannot be blank";
                }

                return result;
            });

            AddPropertyValidation(() => ValidFrom, () =>
            {
                string result = string.Empty;

                // The checks run in order and the first failure wins. With ValidFrom set to
                // tomorrow and ValidTo set earlier than that, only the future-date message is
                // shown.
                if (ValidFrom == null)
                {
                    result = "Valid From date cannot be blank";
                }
                else if (ValidFrom.Value.Date > DateTime.Today)
                {
                    // The check compares with the machine's local date, and a ValidFrom equal to
                    // today passes.
                    result = "Valid From date should be less than or equal to today";
                }
                else if (ValidFrom != null && ValidTo != null && ValidFrom.Value >= ValidTo.Value)
                {
                    // Equal dates fail, so the shortest valid range has ValidTo one day after
                    // ValidFrom, which gives a Duration of 1.
                    result = "Valid From date should be less than Valid To date";
                }

                return result;
            });

            AddPropertyValidation(() => ValidTo, () =>
            {
                string result = string.Empty;

                // A blank SvlId marks a record that has not been saved. Only new records are
                // barred from ending in the past, and today is still allowed. Saved records may
                // keep a past ValidTo.
                if (string.IsNullOrWhiteSpace(SvlId))
                {
                    // For a new record whose ValidTo is yesterday, this returns early, so the
                    // range message below is not reached even when the range is also reversed.
                    if (ValidTo != null && ValidTo.Value < DateTime.Today)
                    {
                        return "Valid To for new record cannot be in the past";
                    }
                }

                // This mirrors the ValidFrom rule, so both date fields show an error when the
                // range is empty or reversed.
                if (ValidFrom != null && ValidTo != null && ValidFrom.Value.Date >= ValidTo.Value.Date)
                {
                    // For example, when both dates fall on the same day this error is returned,
                    // and the ValidFrom rule reports the same pair with its own message.
                    return "Valid To date should be greater than Valid From date";
                }

                return result;
            });
        }

        /// <summary>
        /// Builds the nationality text shown for the budgeted berth from NationalityType and the
        /// berth's nationality mappings.
        /// </summary>
        private void GetNationalityTypeDescription()
        {
            // The subtype is cleared first so a stale list never stays visible. If NationalityType
            // matches none of the cases, the type text keeps its previous value.
            NationalitySubTypeBudgeted = string.Empty;
            // A null NationalityType fails every comparison here. The any-nationality case is
            // checked before the mapping list is looked at, so it needs no mappings.
            if (NationalityType == System.Convert.ToInt32(EnumsHelper.GetKeyValue<NationalityTypes>(NationalityTypes.AnyNationality)))
            {
                NationaityTypeBudgeted = EnumsHelper.GetDescription<NationalityTypes>(NationalityTypes.AnyNationality);
                NationalitySubTypeBudgeted = string.Empty;
            }
            else if (Entity != null && Entity.BerthNationalityMappingList != null && Entity.BerthNationalityMappingList.Any())
            {
                // Reached only when at least one mapping exists. A multi or specific type with no
                // mappings leaves the type text unchanged and the subtype empty.
                if (NationalityType == System.Convert.ToInt32(EnumsHelper.GetKeyValue<NationalityTypes>(NationalityTypes.MultiNationality)))
                {
                    NationaityTypeBudgeted = EnumsHelper.GetDescription<NationalityTypes>(NationalityTypes.MultiNationality);
                    // Aggregate would throw on an empty list, which the Any() check above rules
                    // out. The mapped ids are joined with ", ", so the ids A and B become "A, B".
                    NationalitySubTypeBudgeted = Entity.BerthNationalityMappingList.Select(x => x.NationalityId).Aggregate((s, x) => s + ", " + x);
                }
                else if (NationalityType == System.Convert.ToInt32(EnumsHelper.GetKeyValue<NationalityTypes>(NationalityTypes.SpecificNationality)))
                {
                    NationaityTypeBudgeted = EnumsHelper.GetDescription<NationalityTypes>(NationalityTypes.SpecificNationality);
                    // With a single mapping, Aggregate returns that id on its own with no
                    // separator, and with three mappings the result is "id1, id2, id3".
                    NationalitySubTypeBudgeted = Entity.BerthNationalityMappingList.Select(x => x.NationalityId).Aggregate((s, x) => s + ", " + x);
                }
            }
        }

        /// <summary>
        /// A blank RequiredGender means any gender. A non-blank code other than "M" or "F" leaves
        /// the tooltip unchanged.
        /// </summary>
        private void SetGenderToolTip()
        {
            if (!string.IsNullOrWhiteSpace(RequiredGender))
            {
                // The comparisons are exact and case-sensitive, so a lowercase "m" leaves the
                // tooltip as it was, which is null on a new instance.
                if (object.Equals(RequiredGender, "M"))
                {
                    GenderToolTip = "Male";
                }
                else if (object.Equals(RequiredGender, "F"))
                {
                    GenderToolTip = "Female";
                }
            }
            else
            {
                // A whitespace-only code is treated as blank too and gives "Any".
                GenderToolTip = "Any";
            }
        }

        /// <summary>
        /// The lock starts visible and this only ever hides it. It stays visible when the crew is
        /// locked for an office mismatch, or when a TPA user views a berth whose assigned crew
        /// member is not TPA crew. It is hidden when no crew is assigned or the user is not TPA.
        /// </summary>
        private void SetLockVisiblility()
        {
            // An office-mismatch lock wins over every TPA rule below, so the field default of true
            // is kept.
            if (CrewLockedDueToOfficeMismatch == false)
            {
                // Example: a TPA user, a crew member assigned, that crew member not TPA and no
                // office mismatch. Neither inner branch fires, so the lock stays visible.
                if (IsUserTPA == true)
                {
                    if (string.IsNullOrWhiteSpace(CrewId))
                    {
                        IsCrewOnboardLockVisible = false;
                    }
                    else
                    {
                        if (IsCrewTPA == true)
                        {
                            IsCrewOnboardLockVisible = false;
                        }
                    }
                }
                else
                {
                    // A non-TPA user without an office-mismatch lock gets the lock hidden, whether
                    // or not a crew member is assigned.
                    IsCrewOnboardLockVisible = false;
                }

            }
        }
        /// <summary>
        /// Releases the rank item, the lists, the cached texts and the command before the base
        /// class cleans up. The view model should not be used after this call.
        /// </summary>
        public override void Cleanup()
        {
            // The rank item is cleaned first, and base.Cleanup runs last, after every field of
            // this class has been released.
            _selectedRankItem?.Cleanup();
            if (_nationalitySubType != null)
            {
                _nationalitySubType.Clear();
                _nationalitySubType = null;
            }
            // The documents list is cleared and then set to null so the items it holds are
            // released.
            if (MappedDocumentsList!=null)
            {
                MappedDocumentsList.Clear();
                // Assigning null through the property also raises MappedDocumentsList, so bindings
                // see the list go away.
                MappedDocumentsList = null;
            }

            // These are cleared through their backing fields, so no change notices are raised for
            // them.
            _genderToolTip = null;
            _nationaityTypeBudgeted = null;
            _nationalitySubTypeBudgeted = null;
            // A later read of GetBerthMappedDocumentsCommand would create a new command, because
            // the getter rebuilds it whenever this field is null.
            _getBerthMappedDocumentsCommand = null;

            base.Cleanup();
        }

        public int? Duration
        {
            get { return _duration; }
            set
            {
                // There is no equality check, so every SetDuration call with both dates present
                // raises Duration even when the day count is unchanged.
                _duration = value;
                RaisePropertyChanged(() => Duration);
            }
        }

        public DateTime? ValidToSelectableDateStart
        {
            get { return _validToSelectableDateStart; }
            set
            {
                // OnValidFromChanged writes the new ValidFrom here, which is null when ValidFrom
                // has been cleared.
                _validToSelectableDateStart = value;
                RaisePropertyChanged(() => ValidToSelectableDateStart);
            }
        }

        public string NationaityTypeBudgeted
        {
            get { return _nationaityTypeBudgeted; }
            set
            {
                // Holds the NationalityTypes description returned by EnumsHelper, and stays null
                // on an instance whose type matched no case.
                _nationaityTypeBudgeted = value;
                RaisePropertyChanged(() => NationaityTypeBudgeted);
            }
        }

        public string NationalitySubTypeBudgeted
        {
            get { return _nationalitySubTypeBudgeted; }
            set
            {
                _nationalitySubTypeBudgeted = value;
                RaisePropertyChanged(() => NationalitySubTypeBudgeted);
            }
        }

        public bool ExternalRecruitement
        {
            get { return _externalRecruitement; }
            set
            {
                // This plain setter neither writes IsExternalRecruitement nor marks the row dirty.
                // SetExternalRecruitement does the write-back.
                _externalRecruitement = value;
                RaisePropertyChanged(() => ExternalRecruitement);
            }
        }

        public List<BerthDocumentDetails> MappedDocumentsList
        {
            get { return _mappedDocumentsList; }
            set
            {
                // Null is accepted here, as Cleanup assigns it, and GetBerthMappedDocuments checks
                // for null before it clears the list.
                _mappedDocumentsList = value;
                RaisePropertyChanged(() => MappedDocumentsList);
            }
        }
        public bool RelieverNotRequired
        {
            get { return _relieverNotRequired; }
            set
            {
                // After OnInitialised this value is detached from the entity, whose
                // IsRelieverNotRequired changes only through its own property.
                _relieverNotRequired = value;
                RaisePropertyChanged(() => RelieverNotRequired);
            }
        }

        public BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse> SelectedRankItem
        {
            get { return _selectedRankItem; }
            set
            {
                // The rank rule registered on this property checks RankId, so choosing an item
                // only clears the error once RankId has been set as well.
                _selectedRankItem = value;
                RaisePropertyChanged(() => SelectedRankItem);
            }
        }

        public string GenderToolTip
        {
            get { return _genderToolTip; }
            set
            {
                // SetGenderToolTip writes only "Male", "Female" or "Any" here.
                _genderToolTip = value;
                RaisePropertyChanged(() => GenderToolTip);
            }
        }

        public bool IsCrewOnboardLockVisible
        {
            get { return _isCrewOnboardLockVisible; }
            set
            {
                // In this class only SetLockVisiblility writes to this flag, and it only writes
                // false.
                _isCrewOnboardLockVisible = value;
                RaisePropertyChanged(() => IsCrewOnboardLockVisible);
            }
        }
    }
}
