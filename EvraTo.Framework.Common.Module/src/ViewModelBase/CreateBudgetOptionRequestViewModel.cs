/*
 * Wraps a CreateBudgetOptionRequest so a form can bind to it. Almost every property reads from and
 * writes to the wrapped Entity, and a write that changes a value calls AddConditionalIsDirty
 * before raising a change notification. Four setters also run follow-up logic on a real change:
 * the chart of accounts, wage group and clone budget year setters call delegate fields that
 * outside code assigns, and the start date setter recomputes the end date. A few values (the
 * operational flag, selected projection year, budget-from year, management type id and period)
 * live only in this view model and feed the validation rules registered in OnInitialised, which
 * the constructor runs once; Cleanup drops the delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


    
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public partial class CreateBudgetOptionRequestViewModel : BaseEntityWrapper<CreateBudgetOptionRequest>
    {
        /// <summary>
        /// Kept on the view model, not the request. When true, the wage group, wages and month
        /// rules stop requiring a value, and the period and clone-year rules start requiring one.
        /// </summary>
        private bool _fromOperationalBudgets;
        #region Event
        /// <summary>
        /// These are public delegate fields rather than events, so assigning one replaces any
        /// earlier handler. Cleanup sets all four to null. The ChartOfAccountId, WageGroupId and
        /// CloneBudgetYear setters reach the other three through the null-checked invokers near the
        /// end of the class.
        /// </summary>
        public Action OnNationlitiesChanged;
        /// <summary>
        /// Called through OnCloneBudgetYearChanged, only when CloneBudgetYear is set to a value
        /// different from the stored one.
        /// </summary>
        public Action OnCloneBudgetYearChange;
        /// <summary>
        /// Called through OnChartOfAccountIdChanged after a new ChartOfAccountId has been written.
        /// </summary>
        public Action OnChartOfAccountsChanged;
        /// <summary>
        /// Called through OnWageGroupIdChanged after a new WageGroupId has been written.
        /// </summary>
        public Action OnWagesGroupChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Every Entity-backed property follows this pattern. With no Entity, the getter yields
        /// null (or the type's default) and the setter does nothing, not even notify. With an
        /// Entity, a differing value is written and passed to AddConditionalIsDirty, and the change
        /// notification is raised on every set.
        /// </summary>
        public string BidRequestId
        {
            get { return Entity?.BidRequestId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidRequestId, value))
                    {
                        Entity.BidRequestId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised outside the inequality check, so assigning the same value again still
                    // notifies bindings but skips the dirty call.
                    RaisePropertyChanged(() => BidRequestId);
                }
            }
        }

        public string BudgetName
        {
            get { return Entity?.BudgetName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetName, value))
                    {
                        Entity.BudgetName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetName);
                }
            }
        }

        /// <summary>
        /// Unlike ChartOfAccount below, which is only stored, a change to this id also invokes
        /// OnChartOfAccountsChanged; validation requires it to be non-blank for every action.
        /// </summary>
        public string ChartOfAccountId
        {
            get { return Entity?.ChartOfAccountId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartOfAccountId, value))
                    {
                        Entity.ChartOfAccountId = value;
                        AddConditionalIsDirty();
                        // Runs after the write and the dirty call, so a handler reading
                        // ChartOfAccountId already sees the new value; this property's own change
                        // notification is raised only after the handler returns.
                        OnChartOfAccountIdChanged();
                    }

                    RaisePropertyChanged(() => ChartOfAccountId);
                }
            }
        }

        public string ChartOfAccount
        {
            get { return Entity?.ChartOfAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartOfAccount, value))
                    {
                        Entity.ChartOfAccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartOfAccount);
                }
            }
        }

        /// <summary>
        /// Plain bool on the request. The ?? false fallback makes it read false when there is no
        /// Entity, whereas the nullable bool properties further down read null in that case.
        /// </summary>
        public bool InternationalTransportFederationOptionId
        {
            get { return Entity?.InternationalTransportFederationOptionId ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InternationalTransportFederationOptionId, value))
                    {
                        Entity.InternationalTransportFederationOptionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InternationalTransportFederationOptionId);
                }
            }
        }

        public bool CollectiveBargainingAggrementId
        {
            get { return Entity?.CollectiveBargainingAggrementId ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CollectiveBargainingAggrementId, value))
                    {
                        Entity.CollectiveBargainingAggrementId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CollectiveBargainingAggrementId);
                }
            }
        }

        /// <summary>
        /// Year number stored on the request. OnInitialised copies it once into
        /// SelectedProjectionYear as 1 January of that year; later edits to SelectedProjectionYear
        /// do not write back here.
        /// </summary>
        public int? ProjectionYear
        {
            get { return Entity?.ProjectionYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectionYear, value))
                    {
                        Entity.ProjectionYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectionYear);
                }
            }
        }

        public string BudgetOptionStatusId
        {
            get { return Entity?.BudgetOptionStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionStatusId, value))
                    {
                        Entity.BudgetOptionStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetOptionStatusId);
                }
            }
        }

        public string BudgetTypeId
        {
            get { return Entity?.BudgetTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetTypeId, value))
                    {
                        Entity.BudgetTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetTypeId);
                }
            }
        }

        public string CurrencyId
        {
            get { return Entity?.CurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public string WagesId
        {
            get { return Entity?.WagesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WagesId, value))
                    {
                        Entity.WagesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WagesId);
                }
            }
        }

        public string BudgetOptionNotes
        {
            get { return Entity?.BudgetOptionNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionNotes, value))
                    {
                        Entity.BudgetOptionNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetOptionNotes);
                }
            }
        }

        /// <summary>
        /// Equals on the nullable decimals treats null and null as unchanged, and compares by value
        /// regardless of scale, so replacing 8 with 8.0 is not a change and is not marked dirty.
        /// </summary>
        public decimal? GuaranteedRatingHours
        {
            get { return Entity?.GuaranteedRatingHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GuaranteedRatingHours, value))
                    {
                        Entity.GuaranteedRatingHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GuaranteedRatingHours);
                }
            }
        }

        public decimal? AdditionalCateringHours
        {
            get { return Entity?.AdditionalCateringHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdditionalCateringHours, value))
                    {
                        Entity.AdditionalCateringHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdditionalCateringHours);
                }
            }
        }

        public decimal? AdditionalRatingHours
        {
            get { return Entity?.AdditionalRatingHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdditionalRatingHours, value))
                    {
                        Entity.AdditionalRatingHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdditionalRatingHours);
                }
            }
        }

        public decimal? OverlapOfficer
        {
            get { return Entity?.OverlapOfficer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverlapOfficer, value))
                    {
                        Entity.OverlapOfficer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OverlapOfficer);
                }
            }
        }

        public decimal? OverlapRating
        {
            get { return Entity?.OverlapRating; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverlapRating, value))
                    {
                        Entity.OverlapRating = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OverlapRating);
                }
            }
        }
        public string BudgetOptionId
        {
            get { return Entity?.BudgetOptionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }

        /// <summary>
        /// Enum held on the request. It is separate from the string BudgetManagementTypeId at the
        /// end of the class, which is what validation checks; neither setter updates the other.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.ManagementType BudgetManagementType
        {
            // A conditional is used instead of ?. because the enum is not nullable; with no Entity
            // this returns the enum's default value.
            get { return (Entity != null ? Entity.BudgetManagementType : default); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetManagementType, value))
                    {
                        Entity.BudgetManagementType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetManagementType);
                }
            }
        }
        public string WageGroupId
        {
            get { return Entity?.WageGroupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageGroupId, value))
                    {
                        Entity.WageGroupId = value;
                        AddConditionalIsDirty();
                        // Fires only on a real change. WageGroupId is validated as required unless
                        // FromOperationalBudgets is true.
                        OnWageGroupIdChanged();
                    }

                    RaisePropertyChanged(() => WageGroupId);
                }
            }
        }

        /// <summary>
        /// Reads 0 when there is no Entity.
        /// </summary>
        public int budgetSerialNumber
        {
            get { return (Entity != null ? Entity.budgetSerialNumber : default); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.budgetSerialNumber, value))
                    {
                        Entity.budgetSerialNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => budgetSerialNumber);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this against the exact strings "Update" and "New". It runs once
        /// from the constructor, so setting Action afterwards does not re-run that branch.
        /// </summary>
        public string Action
        {
            get { return Entity?.Action; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Action);
                }
            }
        }

        /// <summary>
        /// Nullable bool properties such as this one read null, not false, when there is no Entity.
        /// </summary>
        public bool? BidCba
        {
            get { return Entity?.BidCba; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidCba, value))
                    {
                        Entity.BidCba = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BidCba);
                }
            }
        }

        public bool? IsDeleted
        {
            get { return Entity?.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public bool? IsFIAssumptionDataCopied
        {
            get { return Entity?.IsFIAssumptionDataCopied; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFIAssumptionDataCopied, value))
                    {
                        Entity.IsFIAssumptionDataCopied = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsFIAssumptionDataCopied);
                }
            }
        }

        public bool? IsCrewComplementChanged
        {
            get { return Entity?.IsCrewComplementChanged; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewComplementChanged, value))
                    {
                        Entity.IsCrewComplementChanged = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCrewComplementChanged);
                }
            }
        }

        public string CollectiveBargainingAggrementTypeId
        {
            get { return Entity?.CollectiveBargainingAggrementTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CollectiveBargainingAggrementTypeId, value))
                    {
                        Entity.CollectiveBargainingAggrementTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CollectiveBargainingAggrementTypeId);
                }
            }
        }

        public string CollectiveBargainingAggrementTypeDescription
        {
            get { return Entity?.CollectiveBargainingAggrementTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CollectiveBargainingAggrementTypeDescription, value))
                    {
                        Entity.CollectiveBargainingAggrementTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CollectiveBargainingAggrementTypeDescription);
                }
            }
        }

        public string CloneBudgetOptionId
        {
            get { return Entity?.CloneBudgetOptionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloneBudgetOptionId, value))
                    {
                        Entity.CloneBudgetOptionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CloneBudgetOptionId);
                }
            }
        }

        /// <summary>
        /// Non-nullable on this side: a missing Entity reads as false, and values written go
        /// through the same change check as the other flags.
        /// </summary>
        public bool IsCopyAssumptionData
        {
            get { return Entity?.IsCopyAssumptionData ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCopyAssumptionData, value))
                    {
                        Entity.IsCopyAssumptionData = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCopyAssumptionData);                  
                }
            }
        }

        public bool IsCopyTechnicalBudget
        {
            get { return Entity?.IsCopyTechnicalBudget ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCopyTechnicalBudget, value))
                    {
                        Entity.IsCopyTechnicalBudget = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCopyTechnicalBudget);
                }
            }
        }
        public string BudgetOptionNumber
        {
            get { return Entity?.BudgetOptionNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionNumber, value))
                    {
                        Entity.BudgetOptionNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetOptionNumber);
                }
            }
        }

        public int? BudgetSpecificationType
        {
            get { return Entity?.BudgetSpecificationType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetSpecificationType, value))
                    {
                        Entity.BudgetSpecificationType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetSpecificationType);
                }
            }
        }

        /// <summary>
        /// Nullable enum; assigning null over a stored value counts as a change and is marked dirty
        /// like any other edit.
        /// </summary>
        public BudgetCopyOption? CopyDataOption
        {
            get { return Entity?.CopyDataOption; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CopyDataOption, value))
                    {
                        Entity.CopyDataOption = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CopyDataOption);
                }
            }
        }

        /// <summary>
        /// Gates most of the rules in CreateValidationRules. When it is null, the budget name,
        /// projection year, month, start date, end date and management type rules all return no
        /// error. ProjectionYearUpdate switches on the name and projection-year checks and switches
        /// off the date, month and management type checks.
        /// </summary>
        public BudgetActionType? ActionType
        {
            get { return Entity?.ActionType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionType, value))
                    {
                        Entity.ActionType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActionType);
                }
            }
        }

        /// <summary>
        /// Assigning a different details object goes through the change check. Edits made to
        /// members of the object already held do not pass through this setter, so they neither
        /// notify nor mark dirty here.
        /// </summary>
        public CreateBudgetVesselDetails BudgetVesselDetails
        {
            get { return Entity?.BudgetVesselDetails; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetVesselDetails, value))
                    {
                        Entity.BudgetVesselDetails = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetVesselDetails);
                }
            }
        }

        /// <summary>
        /// SetDefaultValues puts the current year here for a new option. No rule checks it; the
        /// clone-year rule compares CloneBudgetYear against StartDate instead.
        /// </summary>
        public int BudgetYear
        {
            get { return (Entity != null ? Entity.BudgetYear : default); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }

        public string TradingAreaId
        {
            get { return Entity?.TradingAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TradingAreaId, value))
                    {
                        Entity.TradingAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TradingAreaId);
                }
            }
        }

        /// <summary>
        /// The month rule treats 0 as blank, and 0 is also what this reads when there is no Entity.
        /// </summary>
        public int BudgetMonth
        {
            get { return (Entity != null ? Entity.BudgetMonth : default); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetMonth, value))
                    {
                        Entity.BudgetMonth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetMonth);
                }
            }
        }

        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        // Recomputes EndDate right after the new start is stored. For example,
                        // setting StartDate to 2024-03-01 sets EndDate to 2025-02-28, overwriting
                        // any end date entered earlier. EndDate's setter notifies before
                        // StartDate's own notification is raised.
                        OnStartDateChanged();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Can be set directly to any value; the EndDate rule then rejects anything other than one
        /// year minus one day after StartDate.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string CtsXML
        {
            get { return Entity?.CtsXML; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtsXML, value))
                    {
                        Entity.CtsXML = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CtsXML);
                }
            }
        }

        public string DistributionListXML
        {
            get { return Entity?.DistributionListXML; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistributionListXML, value))
                    {
                        Entity.DistributionListXML = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DistributionListXML);
                }
            }
        }

        public string ChartMasterHeaderId
        {
            get { return Entity?.ChartMasterHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartMasterHeaderId, value))
                    {
                        Entity.ChartMasterHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartMasterHeaderId);
                }
            }
        }

        public string BudgetUnit
        {
            get { return Entity?.BudgetUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetUnit, value))
                    {
                        Entity.BudgetUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetUnit);
                }
            }
        }

        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Validation uses only the Year part, which must match StartDate's year whenever both are
        /// set.
        /// </summary>
        public DateTime? CloneBudgetYear
        {
            get { return Entity?.CloneBudgetYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloneBudgetYear, value))
                    {
                        Entity.CloneBudgetYear = value;
                        AddConditionalIsDirty();
                        OnCloneBudgetYearChanged();
                    }

                    RaisePropertyChanged(() => CloneBudgetYear);
                }
            }
        }

        public string UserId
        {
            get { return Entity?.UserId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        /// <summary>
        /// Write-only, so bindings cannot read the value back. The notification uses nameof rather
        /// than the expression form used by the other properties.
        /// </summary>
        public BudgetBidRequestType BudgetBidRequestType
        {
            set
            {
             if (Entity != null)
                {
                    if (!Equals(Entity.BudgetBidRequestType, value))
                    {
                        Entity.BudgetBidRequestType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(nameof(BudgetBidRequestType));
                }
            }
        }

        /// <summary>
        /// Plain view-model flag: changing it is not marked dirty, and it notifies even when the
        /// value is unchanged.
        /// </summary>
        public bool FromOperationalBudgets
        {
            get
            {
                return _fromOperationalBudgets;
            }
            set
            {
                _fromOperationalBudgets = value;
                RaisePropertyChanged(() => FromOperationalBudgets);
            }
        }

        #endregion

        #region Private Methods      
        #region Repeat Final Nationality
        /// <summary>
        /// Together with _budgetFromYear, _budgetManagementTypeId and _period, this backs the
        /// properties at the end of the class. Those values stay on the view model and are never
        /// written to Entity.
        /// </summary>
        private DateTime? _selectedProjectionYear;

        private string _optionNumber;
        private int? _budgetFromYear;
        private string _ratingNationalityId;
        private string _officerNationalityId;

        private string _selectedCopyDataOption;
        private bool _isCopyFromTechnicalEnable;
        private string _budgetManagementTypeId;
        private int? _period;
        #endregion
        /// <summary>
        /// Registers one delegate per property; each returns an error message, or null when valid.
        /// The delegates read current property values each time they run, so their results follow
        /// later changes to ActionType, FromOperationalBudgets or the dates without re-registering.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => WageGroupId,
                delegate ()
                {
                    // Required only when the option is not from operational budgets; a
                    // whitespace-only id counts as blank.
                    if (string.IsNullOrWhiteSpace(WageGroupId) && !FromOperationalBudgets)
                    {
                        return "Wage group cannot be blank.";
                    }

                    return null;
                });

            AddPropertyValidation(() => CollectiveBargainingAggrementTypeId,
                delegate ()
                {
                    // Checked whatever ActionType and FromOperationalBudgets are.
                    if (string.IsNullOrWhiteSpace(CollectiveBargainingAggrementTypeId))
                    {
                        return "Collective Bargaining Agreement cannot be blank.";
                    }

                    return null;
                });

            AddPropertyValidation(() => BudgetTypeId,
                delegate ()
                {
                    if (string.IsNullOrWhiteSpace(BudgetTypeId))
                    {
                        return "Budget type cannot be blank.";
                    }

                    return null;
                });

            AddPropertyValidation(() => WagesId,
                delegate ()
                {
                    if (string.IsNullOrWhiteSpace(WagesId) && !FromOperationalBudgets)                  
                    {
                        return "Wages cannot be blank.";
                    }

                    return null;
                });

            AddPropertyValidation(() => BudgetName,
              delegate ()
              {
                  // Only for ProjectionYearUpdate; for any other action, or none, an empty name
                  // passes.
                  if (ActionType.HasValue && ActionType.Value.Equals(BudgetActionType.ProjectionYearUpdate))
                  {
                      if (string.IsNullOrWhiteSpace(BudgetName))
                      {
                          return "Budget Name cannot be blank.";
                      }
                  }

                  return null;
              });

            AddPropertyValidation(() => ChartOfAccountId,
                delegate ()
                {
                    if (string.IsNullOrWhiteSpace(ChartOfAccountId))
                    {
                        return "Chart Of Account cannot be blank.";
                    }

                    return null;
                });

            AddPropertyValidation(() => SelectedProjectionYear,
                delegate ()
                {
                    if (ActionType.HasValue && ActionType.Value.Equals(BudgetActionType.ProjectionYearUpdate))
                    {
                        // Compares only the year and rejects equal years as well. With
                        // BudgetFromYear 2024, a selection of 2024-01-01 fails and 2025-01-01
                        // passes. If BudgetFromYear is null the lifted <= comparison is false, so
                        // there is no error; an unset SelectedProjectionYear also passes.
                        if (SelectedProjectionYear.HasValue && SelectedProjectionYear.Value.Year <= BudgetFromYear)
                        {
                            return "Projection Year cannot be less than budget from year.";
                        }
                    }

                    return null;
                });

            AddPropertyValidation(() => BudgetMonth,
                delegate ()
                {
                    // Needs an ActionType other than ProjectionYearUpdate and a non-operational
                    // option; a null ActionType skips the check.
                    if (ActionType.HasValue && !ActionType.Value.Equals(BudgetActionType.ProjectionYearUpdate) && !FromOperationalBudgets)
                    {
                        if (BudgetMonth == 0)
                        {
                            return "Number of Month cannot be blank";
                        }
                    }

                    return null;
                });

           
            AddPropertyValidation(() => Period,
                delegate ()
                {
                    // Only for operational budgets, where null and 0 both count as missing; for
                    // other options Period is never checked.
                    if ((!Period.HasValue || (Period.HasValue && Period.Value == 0)) && FromOperationalBudgets)
                    {
                        return "Period is missing.";
                    }

                    return null;
                });

            AddPropertyValidation(() => CloneBudgetYear,
                delegate ()
                {                  
                    // The first branch makes a clone year mandatory for operational options. The
                    // second applies to every option once both dates exist: with a start of
                    // 2024-01-01, a clone date of 2025-06-01 fails, while any date in 2024 passes.
                    if (!CloneBudgetYear.HasValue && FromOperationalBudgets)
                    {
                        return "Budget Year is missing.";
                    }
                    else if (CloneBudgetYear.HasValue && StartDate.HasValue && CloneBudgetYear.Value.Year != StartDate.Value.Year)
                    {
                        return "Budget Year should be same as Start Date.";
                    }
                  

                    return null;
                });
            AddPropertyValidation(() => StartDate,
                delegate ()
                {
                    // Skipped for ProjectionYearUpdate and when ActionType is null.
                    if (ActionType.HasValue && !ActionType.Value.Equals(BudgetActionType.ProjectionYearUpdate))
                    {
                        if (!StartDate.HasValue)
                        {
                            return "Start date is mandatory.";
                        }
                        else
                        {
                            // Compares calendar dates only, ignoring time of day. An equal start
                            // and end passes here but is rejected by the EndDate rule.
                            if (StartDate.HasValue && EndDate.HasValue && EndDate.Value.Date < StartDate.Value.Date)
                            {
                                return "Start date cannot be greater than end date.";
                            }
                        }
                    }

                    return null;
                });

            AddPropertyValidation(() => EndDate,
                delegate ()
                {
                    if (ActionType.HasValue && !ActionType.Value.Equals(BudgetActionType.ProjectionYearUpdate))
                    {
                        if (!EndDate.HasValue)
                        {
                            return "End date cannot be blank.";
                        }
                        else
                        {
                            // These checks run in order and the first failure wins: start after
                            // end, then same day, then more than 365 days, then the exact one-year
                            // span.
                            if (StartDate.HasValue && EndDate.HasValue && StartDate.Value.Date > EndDate.Value.Date)
                            {
                                return "End date cannot be less than start date.";
                            }

                            if (StartDate.HasValue && EndDate.HasValue && StartDate.Value.Date == EndDate.Value.Date)
                            {
                                return "Start date and End date cannot be same.";
                            }

                            // Compares full DateTime values including time of day, unlike the
                            // date-only checks around it.
                            if (StartDate.HasValue && EndDate.HasValue && EndDate.Value > StartDate.Value.AddDays(365))
                            {
                                return "Start date should be in the range of 1 year from the end date.";
                            }

                            // The deciding check: the end must fall exactly on the day before the
                            // start's anniversary. Start 2024-01-01 needs end 2024-12-31, and
                            // start 2024-03-01 needs 2025-02-28. An end of 2024-12-30 fails here
                            // even though it passed the 365-day check. Both HasValue tests have
                            // already passed, so GetValueOrDefault returns the real dates.
                            if ((StartDate.HasValue && EndDate.HasValue) && (StartDate.GetValueOrDefault().AddYears(1).AddDays(-1).Date != EndDate.GetValueOrDefault().Date))
                            {
                                return "Start date should be in the range of 1 year from the end date.";
                            }
                        }
                    }

                    return null;
                });

            AddPropertyValidation(() => BudgetManagementTypeId,
                delegate ()
                {
                    // Checks the view-model string BudgetManagementTypeId, not the enum
                    // BudgetManagementType stored on the request.
                    if (ActionType.HasValue && !ActionType.Value.Equals(BudgetActionType.ProjectionYearUpdate))
                    {
                        if (string.IsNullOrWhiteSpace(BudgetManagementTypeId))
                        {
                            return "Management type cannot be blank.";
                        }
                    }

                    return null;
                });
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Clears the four callbacks so this view model stops calling whoever assigned them, then
        /// lets the base class finish. After this, a change to chart of accounts, wage group or
        /// clone year simply skips the callback, because each invoker checks for null.
        /// </summary>
        public override void Cleanup()
        {
            OnNationlitiesChanged = null;
            OnCloneBudgetYearChange = null;
            OnChartOfAccountsChanged = null;
            OnWagesGroupChanged = null;

            base.Cleanup();
        }
        #endregion

        #region constructor

        /// <summary>
        /// Hands a new, empty CreateBudgetOptionRequest to the base together with the context and
        /// flags, then initialises. The boolean arguments are interpreted by BaseEntityWrapper.
        /// </summary>
        public CreateBudgetOptionRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CreateBudgetOptionRequest(), context, true, isStartMarkingDirty, true)
        {
           OnInitialised();
        }

        /// <summary>
        /// A new budget option is for the current year: it starts on 1 January, and the end date
        /// follows from the start date.
        /// </summary>
        private void SetDefaultValues()
        {
            // Goes through the public setters, so each default passes through the same change
            // check and AddConditionalIsDirty call as a user edit. Setting StartDate also sets
            // EndDate: in 2025 this yields 2025-01-01 to 2025-12-31.
            BudgetYear = DateTime.Today.Year;
            StartDate = new DateTime(DateTime.Today.Year, 1, 1);
        }

        /// <summary>
        /// Order matters here: defaults first, then rule registration, then the projection year
        /// copy, then the Action-specific flag.
        /// </summary>
        private void OnInitialised()
        {
            // A blank id is taken to mean a new option; when an id is already set, the entity's
            // own dates are left as they are.
            if (string.IsNullOrWhiteSpace(BudgetOptionId))
            {
                SetDefaultValues();
            }

            CreateValidationRules();

            if (ProjectionYear.HasValue)
            {
                // A stored ProjectionYear of 2026 becomes 2026-01-01, the shape the
                // projection-year rule reads through .Year.
                SelectedProjectionYear = new DateTime(ProjectionYear.Value, 1, 1); ;
            }

            if (Action == "Update")
            {
            }

            // Exact, case-sensitive match. Any other Action, including null, leaves
            // IsFIAssumptionDataCopied unchanged.
            if (Action == "New")
            {
                IsFIAssumptionDataCopied = true;
            }
        }
        #endregion
        #region Event Invokers

        /// <summary>
        /// Called from the ChartOfAccountId setter after the write. When nobody has assigned the
        /// callback, or after Cleanup, nothing happens.
        /// </summary>
        private void OnChartOfAccountIdChanged()
        {
            // scenario where initial data is being loaded
            if (OnChartOfAccountsChanged != null)
            {
                OnChartOfAccountsChanged();
            }
        }

        /// <summary>
        /// Same null-checked pattern, driven by the WageGroupId setter.
        /// </summary>
        private void OnWageGroupIdChanged()
        {
            // scenario where initial data is being loaded
            if (OnWagesGroupChanged != null)
            {
                OnWagesGroupChanged();
            }
        }

        private void OnStartDateChanged()
        {
            // Clearing the start date leaves EndDate as it was.
            if (StartDate.HasValue)
            {
                // One year minus one day is at most 365 days and always equals the exact span the
                // EndDate rule demands. So right after this call, that rule's span checks pass, as
                // long as EndDate is not edited separately.
                EndDate = StartDate.Value.AddYears(1).AddDays(-1);
            }
        }

        /// <summary>
        /// Same null-checked pattern, driven by the CloneBudgetYear setter.
        /// </summary>
        private void OnCloneBudgetYearChanged()
        {
            // scenario where initial data is being loaded
            if (OnCloneBudgetYearChange != null)
            {
                OnCloneBudgetYearChange();
            }
        }
        #endregion

        /// <summary>
        /// View model only: changing it does not update ProjectionYear on the request and is not
        /// marked dirty.
        /// </summary>
        public DateTime? SelectedProjectionYear
        {
            get { return _selectedProjectionYear; }
            set
            {
                _selectedProjectionYear = value;
                RaisePropertyChanged(() => SelectedProjectionYear);
            }
        }

        /// <summary>
        /// Lower bound for the projection-year rule; while it is null, that rule never fails.
        /// </summary>
        public int? BudgetFromYear
        {
            get { return _budgetFromYear; }
            set
            {
                _budgetFromYear = value;
                RaisePropertyChanged(() => BudgetFromYear);
            }
        }

        /// <summary>
        /// The string the management type rule checks; it is kept apart from the request's
        /// BudgetManagementType enum.
        /// </summary>
        public string BudgetManagementTypeId
        {
            get { return _budgetManagementTypeId; }
            set
            {
                _budgetManagementTypeId = value;
                RaisePropertyChanged(() => BudgetManagementTypeId);
            }
        }

        /// <summary>
        /// Required, non-zero, only when FromOperationalBudgets is true; otherwise any value,
        /// including null, passes.
        /// </summary>
        public int? Period
        {
            get { return _period; }
            set
            {
                _period = value;
                RaisePropertyChanged(() => Period);
            }
        }
    }
}
