/*
 * Wraps a BudgetOptionGeneralDetail entity for data binding, exposing each of its fields as a
 * property that reads through to the entity and writes back only when the value differs. Every
 * setter follows one path: ignore the call if there is no entity, copy a changed value into the
 * entity and call AddConditionalIsDirty, then raise a change notification for the property. The
 * constructor that takes an existing entity can turn on date validation, which OnInitialised
 * registers for StartDate and EndDate. Those rules check that both dates are present and in order,
 * and that they are no more whole days apart than GetBudgetNumberOfDays allows for the current
 * BudgetMonth and BudgetYear.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Budget;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Keeps no copy of any field except the IsAddValidation flag; every property reads and writes
    /// the Entity held by BaseEntityWrapper, so a value set here is visible at once through that
    /// entity.
    /// </summary>
    public class BudgetOptionGeneralDetailViewModel : BaseEntityWrapper<BudgetOptionGeneralDetail>
    {
        /// <summary>
        /// Decides whether OnInitialised registers the StartDate and EndDate rules. It is read only
        /// there, during construction, so changing it later has no effect on validation.
        /// </summary>
        bool IsAddValidation;

        /// <summary>
        /// Wraps an existing entity. The flag must be stored before OnInitialised runs, because
        /// that call reads it to decide whether to add the date rules.
        /// </summary>
        public BudgetOptionGeneralDetailViewModel(BudgetOptionGeneralDetail entity, INavigationContext context, bool isStartMarkDirty, bool isAddValidation)
            : base(entity, context, false,isStartMarkDirty,false)
        {
            IsAddValidation = isAddValidation;
            // Runs after the base constructor and after the flag is set. If these two lines were
            // swapped, no validation would be registered even when isAddValidation is true.
            OnInitialised();
        }

        /// <summary>
        /// Returns the longest allowed budget period in days: the month count times 30, except that
        /// 12 months means a full calendar year of 365 or 366 days. For example, month 6 gives 180
        /// and month 3 gives 90, while month 12 gives 366 in a leap budgetYear and 365 otherwise. A
        /// fractional month is multiplied and then rounded, so 1.5 gives 45.
        /// </summary>
        private int GetBudgetNumberOfDays(decimal budgetMonth,int budgetYear)
        {
            // Starts at 365 so that a 12-month budget in a non-leap year keeps this value. Only
            // the leap-year branch and the non-12 branch overwrite it.
            decimal daysInMonth = 365;
            if (budgetMonth == 12)
            {
                // DateTime.IsLeapYear accepts only years 1 through 9999 and throws
                // ArgumentOutOfRangeException for any other year, so a 12-month budget needs
                // BudgetYear in that range. BudgetYear reads 0 when there is no entity.
                if (DateTime.IsLeapYear(budgetYear))
                    daysInMonth = 366;
            }
            else
                daysInMonth = budgetMonth * 30;

            // Convert.ToInt32 rounds a decimal to the nearest integer, with ties going to the even
            // number, so 0.35 months (10.5 days) becomes 10 and 0.45 months (13.5 days) becomes
            // 14. A month of 0, which is what a missing BudgetMonth turns into, yields 0 days.
            return Convert.ToInt32(daysInMonth);
        }

        /// <summary>
        /// Like every property below, the getter falls back to the type's default when there is no
        /// entity, and the setter drops the value without notice in that case.
        /// </summary>
        public string BudgetOptionId
        {
            get
            {
                return Entity == null ? null : Entity.BudgetOptionId;
            }

            set
            {
                // With no entity, nothing is written and no change notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares by value, so assigning the same string or the same
                    // nullable value again leaves the dirty state untouched. Null to null also
                    // counts as equal.
                    if (!object.Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        // Reached only on a real change, so a binding that writes back the current
                        // value does not trigger the dirty bookkeeping.
                        AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even when the value was unchanged, so
                    // bound controls refresh on every assignment.
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }
        /// <summary>
        /// Kept separate from BudgetOptionId; setting one never updates the other.
        /// </summary>
        public string BudgetOptionName
        {
            get
            {
                return Entity == null ? null : Entity.BudgetOptionName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetOptionName, value))
                    {
                        Entity.BudgetOptionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionName);
                }
            }
        }
        /// <summary>
        /// Nullable, unlike BudgetYear, so a missing entity and an unset year both read as null
        /// here. It takes no part in the date validation.
        /// </summary>
        public int? ProjectionYear
        {
            get
            {
                return Entity == null ? null : Entity.ProjectionYear;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectionYear, value))
                    {
                        Entity.ProjectionYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectionYear);
                }
            }
        }
        /// <summary>
        /// Identifier half of a pair with BudgetType. The two are written independently, so a
        /// caller that changes one must set the other as well.
        /// </summary>
        public string BudgetTypeId
        {
            get
            {
                return Entity == null ? null : Entity.BudgetTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetTypeId, value))
                    {
                        Entity.BudgetTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetTypeId);
                }
            }
        }
        /// <summary>
        /// String comparison in the setter is case-sensitive, so a change in letter case alone
        /// marks the entity dirty.
        /// </summary>
        public string BudgetType
        {
            get
            {
                return Entity == null ? null : Entity.BudgetType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetType, value))
                    {
                        Entity.BudgetType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetType);
                }
            }
        }
        /// <summary>
        /// Paired with ChartOfAccount in the same independent way; ChartOfAccount is not refreshed
        /// when this changes.
        /// </summary>
        public string ChartOfAccountId
        {
            get
            {
                return Entity == null ? null : Entity.ChartOfAccountId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartOfAccountId, value))
                    {
                        Entity.ChartOfAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartOfAccountId);
                }
            }
        }
        public string ChartOfAccount
        {
            get
            {
                return Entity == null ? null : Entity.ChartOfAccount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartOfAccount, value))
                    {
                        Entity.ChartOfAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartOfAccount);
                }
            }
        }
        /// <summary>
        /// A plain bool, so with no entity it reads false, which a binding cannot tell apart from a
        /// stored false.
        /// </summary>
        public bool IsCollectiveBargainingAggrement
        {
            get
            {
                return Entity == null ? false : Entity.IsCollectiveBargainingAggrement;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCollectiveBargainingAggrement, value))
                    {
                        Entity.IsCollectiveBargainingAggrement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCollectiveBargainingAggrement);
                }
            }
        }
        /// <summary>
        /// Not tied to IsCollectiveBargainingAggrement; as far as this class goes, both flags can
        /// be true at once.
        /// </summary>
        public bool IsInternationalTransportFederationOption
        {
            get
            {
                return Entity == null ? false : Entity.IsInternationalTransportFederationOption;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInternationalTransportFederationOption, value))
                    {
                        Entity.IsInternationalTransportFederationOption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInternationalTransportFederationOption);
                }
            }
        }
        /// <summary>
        /// Linked to WagesDescription by name only; neither setter touches the other.
        /// </summary>
        public string WagesId
        {
            get
            {
                return Entity == null ? null : Entity.WagesId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WagesId, value))
                    {
                        Entity.WagesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagesId);
                }
            }
        }
        /// <summary>
        /// Free text. An empty string and null are different values for the equality check, so
        /// switching between them marks the entity dirty.
        /// </summary>
        public string BudgetOptionNotes
        {
            get
            {
                return Entity == null ? null : Entity.BudgetOptionNotes;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetOptionNotes, value))
                    {
                        Entity.BudgetOptionNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionNotes);
                }
            }
        }
        /// <summary>
        /// Nullable decimal. object.Equals on boxed decimals compares numeric value, so 8 and 8.0
        /// count as the same and do not mark the entity dirty.
        /// </summary>
        public decimal? GuaranteedRatingHours
        {
            get
            {
                return Entity == null ? null : Entity.GuaranteedRatingHours;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GuaranteedRatingHours, value))
                    {
                        Entity.GuaranteedRatingHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GuaranteedRatingHours);
                }
            }
        }
        /// <summary>
        /// Stored as entered; no range or sign check is applied in this class.
        /// </summary>
        public decimal? AdditionalCateringHours
        {
            get
            {
                return Entity == null ? null : Entity.AdditionalCateringHours;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdditionalCateringHours, value))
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
            get
            {
                return Entity == null ? null : Entity.AdditionalRatingHours;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdditionalRatingHours, value))
                    {
                        Entity.AdditionalRatingHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdditionalRatingHours);
                }
            }
        }
        /// <summary>
        /// Like OverlapRating, it has no validation registered, so negative or fractional values
        /// pass straight to the entity.
        /// </summary>
        public decimal? OverlapOfficer
        {
            get
            {
                return Entity == null ? null : Entity.OverlapOfficer;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverlapOfficer, value))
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
            get
            {
                return Entity == null ? null : Entity.OverlapRating;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverlapRating, value))
                    {
                        Entity.OverlapRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapRating);
                }
            }
        }
        /// <summary>
        /// Identifier for WagesGroup; the two are set separately and never synchronised here.
        /// </summary>
        public string WagesGroupId
        {
            get
            {
                return Entity == null ? null : Entity.WagesGroupId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WagesGroupId, value))
                    {
                        Entity.WagesGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagesGroupId);
                }
            }
        }
        public string WagesGroup
        {
            get
            {
                return Entity == null ? null : Entity.WagesGroup;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WagesGroup, value))
                    {
                        Entity.WagesGroup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagesGroup);
                }
            }
        }
        /// <summary>
        /// Three-state: null, true or false. It also reads null when there is no entity.
        /// </summary>
        public bool? IsFixedOrNonFixedInvoice
        {
            get
            {
                return Entity == null ? null : Entity.IsFixedOrNonFixedInvoice;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFixedOrNonFixedInvoice, value))
                    {
                        Entity.IsFixedOrNonFixedInvoice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFixedOrNonFixedInvoice);
                }
            }
        }
        /// <summary>
        /// Set independently of IsCollectiveBargainingAggrement; this class does not clear it when
        /// that flag turns false.
        /// </summary>
        public string CollectiveBargainingAggrementTypeId
        {
            get
            {
                return Entity == null ? null : Entity.CollectiveBargainingAggrementTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CollectiveBargainingAggrementTypeId, value))
                    {
                        Entity.CollectiveBargainingAggrementTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CollectiveBargainingAggrementTypeId);
                }
            }
        }
        /// <summary>
        /// Description text for the type identifier above; the setter stores it without any lookup.
        /// </summary>
        public string CollectiveBargainingAggrementTypeDescription
        {
            get
            {
                return Entity == null ? null : Entity.CollectiveBargainingAggrementTypeDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CollectiveBargainingAggrementTypeDescription, value))
                    {
                        Entity.CollectiveBargainingAggrementTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CollectiveBargainingAggrementTypeDescription);
                }
            }
        }
        public string WagesDescription
        {
            get
            {
                return Entity == null ? null : Entity.WagesDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WagesDescription, value))
                    {
                        Entity.WagesDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagesDescription);
                }
            }
        }
        /// <summary>
        /// Only stored here; nothing in this class acts on the flag.
        /// </summary>
        public bool IsCopyAssumptionData
        {
            get
            {
                return Entity == null ? false : Entity.IsCopyAssumptionData;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCopyAssumptionData, value))
                    {
                        Entity.IsCopyAssumptionData = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCopyAssumptionData);
                }
            }
        }
        public string MainEngineMaker
        {
            get
            {
                return Entity == null ? null : Entity.MainEngineMaker;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MainEngineMaker, value))
                    {
                        Entity.MainEngineMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MainEngineMaker);
                }
            }
        }
        public string MainEngineModel
        {
            get
            {
                return Entity == null ? null : Entity.MainEngineModel;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MainEngineModel, value))
                    {
                        Entity.MainEngineModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MainEngineModel);
                }
            }
        }
        /// <summary>
        /// Numeric form of the rating. StrMainEngineMaximumContinuousRating is a separate field
        /// that is neither derived from this one nor kept in step with it.
        /// </summary>
        public decimal? MainEngineMaximumContinuousRating
        {
            get
            {
                return Entity == null ? null : Entity.MainEngineMaximumContinuousRating;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MainEngineMaximumContinuousRating, value))
                    {
                        Entity.MainEngineMaximumContinuousRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MainEngineMaximumContinuousRating);
                }
            }
        }
        /// <summary>
        /// Text form stored on its own. Writing it does not parse into the decimal property, and
        /// the decimal setter does not update it.
        /// </summary>
        public string StrMainEngineMaximumContinuousRating
        {
            get
            {
                return Entity == null ? null : Entity.StrMainEngineMaximumContinuousRating;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StrMainEngineMaximumContinuousRating, value))
                    {
                        Entity.StrMainEngineMaximumContinuousRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StrMainEngineMaximumContinuousRating);
                }
            }
        }
        public string AuxillaryEngineMaker
        {
            get
            {
                return Entity == null ? null : Entity.AuxillaryEngineMaker;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxillaryEngineMaker, value))
                    {
                        Entity.AuxillaryEngineMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxillaryEngineMaker);
                }
            }
        }
        public string AuxillaryEngineModel
        {
            get
            {
                return Entity == null ? null : Entity.AuxillaryEngineModel;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxillaryEngineModel, value))
                    {
                        Entity.AuxillaryEngineModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxillaryEngineModel);
                }
            }
        }
        /// <summary>
        /// Same split as the main engine rating: this decimal and
        /// StrAuxillaryEngineMaximumContinuousRating are independent fields.
        /// </summary>
        public decimal? AuxillaryEngineMaximumContinuousRating
        {
            get
            {
                return Entity == null ? null : Entity.AuxillaryEngineMaximumContinuousRating;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxillaryEngineMaximumContinuousRating, value))
                    {
                        Entity.AuxillaryEngineMaximumContinuousRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxillaryEngineMaximumContinuousRating);
                }
            }
        }
        public string StrAuxillaryEngineMaximumContinuousRating
        {
            get
            {
                return Entity == null ? null : Entity.StrAuxillaryEngineMaximumContinuousRating;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StrAuxillaryEngineMaximumContinuousRating, value))
                    {
                        Entity.StrAuxillaryEngineMaximumContinuousRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StrAuxillaryEngineMaximumContinuousRating);
                }
            }
        }
        public string BidRequestId
        {
            get
            {
                return Entity == null ? null : Entity.BidRequestId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BidRequestId, value))
                    {
                        Entity.BidRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestId);
                }
            }
        }
        /// <summary>
        /// Reads 0 when there is no entity. It feeds the leap-year test in GetBudgetNumberOfDays,
        /// which matters only when BudgetMonth is 12.
        /// </summary>
        public int BudgetYear
        {
            get
            {
                return Entity == null ? 0 : Entity.BudgetYear;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }
        /// <summary>
        /// Also defaults to 0 without an entity; it does not enter any calculation in this class.
        /// </summary>
        public int BudgetSpecification
        {
            get
            {
                return Entity == null ? 0 : Entity.BudgetSpecification;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetSpecification, value))
                    {
                        Entity.BudgetSpecification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSpecification);
                }
            }
        }
        public string TradingAreaId
        {
            get
            {
                return Entity == null ? null : Entity.TradingAreaId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TradingAreaId, value))
                    {
                        Entity.TradingAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TradingAreaId);
                }
            }
        }
        /// <summary>
        /// Sets the allowed budget length. The validators pass BudgetMonth.GetValueOrDefault(), so
        /// null becomes 0, which allows a gap of 0 days between the dates.
        /// </summary>
        public decimal? BudgetMonth
        {
            get
            {
                return Entity == null ? null : Entity.BudgetMonth;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetMonth, value))
                    {
                        Entity.BudgetMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetMonth);
                }
            }
        }
        /// <summary>
        /// Paired with VesselName by name only; the two are written independently.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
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
        public string CoyId
        {
            get
            {
                return Entity == null ? null : Entity.CoyId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        /// <summary>
        /// Validated only when IsAddValidation was true at construction. Its rule also reads
        /// EndDate, BudgetMonth and BudgetYear.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return Entity == null ? null : Entity.StartDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        /// <summary>
        /// Has the mirror of the StartDate rule, registered under the same condition.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return Entity == null ? null : Entity.EndDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        /// <summary>
        /// Not compared with StartDate or EndDate, and no rule is registered for it.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return Entity == null ? null : Entity.DueDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        /// <summary>
        /// Stored as given; it is not computed from other fields in this class.
        /// </summary>
        public decimal? BudgetTotalAmount
        {
            get
            {
                return Entity == null ? null : Entity.BudgetTotalAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetTotalAmount, value))
                    {
                        Entity.BudgetTotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetTotalAmount);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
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
        public string CurId
        {
            get
            {
                return Entity == null ? null : Entity.CurId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// Creates a fresh BudgetOptionGeneralDetail to wrap, passing true instead of false for the
        /// base constructor's first and third flags. IsAddValidation is never set on this path, so
        /// it stays false and OnInitialised adds no date rules.
        /// </summary>
        public BudgetOptionGeneralDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BudgetOptionGeneralDetail(), context, true,isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Registers validation rules with the base class. Each rule returns an empty string when
        /// the property is valid and a message otherwise. It is called once from each constructor,
        /// so the rules are added once per instance.
        /// </summary>
        private void OnInitialised()
        {
            if (IsAddValidation)
            {
                // The StartDate rule checks, in order, presence, then ordering against EndDate,
                // then the length of the period. The first failing check sets the message, and
                // later checks are not evaluated.
                AddPropertyValidation(() => StartDate,
                () =>
                {
                    string message = string.Empty;
                    // The message starts empty, which the rule returns when every check passes.
                    if (StartDate is null)
                        message = "Start date is missing.";
                    else if (EndDate != null && StartDate != null && StartDate > EndDate)
                        message = "Start date cannot be greater than end date.";
                    else if(EndDate != null)
                    {
                        // Both dates are non-null on this branch, so casting the nullable
                        // difference to TimeSpan does not throw. TimeSpan.Days counts only whole
                        // days, so a gap of 180 days and 23 hours has Days 180. With BudgetMonth 6
                        // the limit is 180: an end 180 days after the start passes, and 181 days
                        // fails.
                        if ((TimeSpan)(EndDate.Value - StartDate) is TimeSpan budgetPeriod && budgetPeriod.Days > GetBudgetNumberOfDays(BudgetMonth.GetValueOrDefault(),BudgetYear))
                        {
                            // The same text is attached to both StartDate and EndDate, so an
                            // overlong period shows on both fields.
                            message = "Start date should be in the range of 1 year from the end date.";
                        }
                    }
                    return message;
                });

                // Mirror image of the StartDate rule: presence of EndDate, then EndDate before
                // StartDate, then the same length check.
                AddPropertyValidation(() => EndDate,
                () =>
                {
                    string message = string.Empty;

                    // Equal start and end dates pass both ordering checks, because only strict
                    // less-than or greater-than is rejected. They give a period of 0 days, so even
                    // with a missing BudgetMonth (limit 0) they pass, since 0 is not greater than
                    // 0, while dates one day apart then fail.
                    if (EndDate is null)
                        message = "End date is missing.";
                    else if (StartDate != null && EndDate != null && EndDate < StartDate)
                        message = "End date cannot be less than start date. ";
                    else if (StartDate != null)
                    {
                        // Uses the same limit and the same comparison as the StartDate rule, so
                        // once both dates are set, the two properties agree on whether the period
                        // is too long.
                        if ((TimeSpan)(EndDate.Value - StartDate) is TimeSpan budgetPeriod && budgetPeriod.Days > GetBudgetNumberOfDays(BudgetMonth.GetValueOrDefault(), BudgetYear))
                        {
                            message = "Start date should be in the range of 1 year from the end date.";
                        }
                    }
                    // An empty string means EndDate passed every check.
                    return message;
                });
            }
        }
    }
}
