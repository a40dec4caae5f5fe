/*
 * Wraps a CreateBudgetVesselDetails record for data binding, exposing each of its fields as a
 * property that reads through to the wrapped Entity and writes back only while an Entity is
 * present. Each setter stores the value and calls AddConditionalIsDirty only when object.Equals
 * reports a difference, but it raises property-changed whenever an Entity exists, even when the
 * value is unchanged. The VesselType and ChartOfAccount setters also invoke public callback
 * fields, so outside code can react to those two selections. Validation rules built with
 * AddPropertyValidation return a message for required fields that are blank or out of range.
 * SelectedTradingArea is held on the view model itself rather than on the Entity, and Cleanup
 * drops the callbacks and that selection before handing off to the base.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CreateBudgetVesselDetailsViewModel : BaseEntityWrapper<CreateBudgetVesselDetails>
    {

        /// <summary>
        /// Invoked through OnChartOfAccountChanged only when the ChartOfAccount setter stores a
        /// different value. Because it is a plain delegate field, assigning with = replaces any
        /// earlier handler, while += chains handlers. Cleanup sets it back to null.
        /// </summary>
        public Action vesselChartOfAccountChanged;
        /// <summary>
        /// Same pattern for VesselType: the handler runs after the new type is written to the
        /// Entity and AddConditionalIsDirty is called, but before the VesselType property-changed
        /// notification goes out.
        /// </summary>
        public Action vesselTypeChange;

        /// <summary>
        /// Registers one rule per required field. Each rule returns a message when the value fails
        /// and null when it passes, so null means valid. The blank checks are not uniform:
        /// IsNullOrWhiteSpace rejects "   ", IsNullOrEmpty lets "   " through, and the plain null
        /// test on TradingAreaId lets "" through.
        /// </summary>
        private void AddValidations()
        {
            this.AddPropertyValidation<string>(() => this.VesselName, () =>
            {
                // A name made only of spaces, such as "  ", counts as blank here and produces the
                // message.
                if (string.IsNullOrWhiteSpace(this.VesselName))
                {
                    return "Please enter the vessel name; this field cannot be left blank.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<string>(() => this.CoyId, () =>
            {
                // IsNullOrEmpty rejects null and "", but a value of " " passes this rule.
                if (string.IsNullOrEmpty(this.CoyId))
                {
                    return "Coy id cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<string>(() => this.IMONumber, () =>
            {
                // As with CoyId, only null or "" fail; a whitespace-only IMO value passes.
                if (string.IsNullOrEmpty(this.IMONumber))
                {
                    return "Vessel IMO cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
            // The message is attached to VesselType, but the test reads VesselTypeId. A display
            // name with no id therefore fails, and an id with a blank name passes.
            this.AddPropertyValidation<string>(() => this.VesselType, () =>
            {
                if (string.IsNullOrWhiteSpace(this.VesselTypeId))
                {
                    return "Vessel type cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<string>(() => this.VesselSubType, () =>
            {
                // Mirrors the vessel type rule: the error shows against VesselSubType but is
                // decided by VesselSubTypeId.
                if (string.IsNullOrWhiteSpace(this.VesselSubTypeId))
                {
                    return "Vessel Sub Type cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<DateTime?>(() => this.BuiltYear, () =>
            {
                // Only presence is checked; any date value, however early or late, passes.
                if (!this.BuiltYear.HasValue)
                {
                    return "Built year cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<double?>(() => this.DeadWeight, () =>
            {
                // The explicit null test is needed because the lifted <= on a null double? yields
                // false, so a null would otherwise pass. Worked cases: null, 0 and -5 all fail,
                // while 0.1 passes.
                if (this.DeadWeight == null || this.DeadWeight <= 0)
                {
                    return "Dead Weight cannot be blank or zero.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<string>(() => this.VesselFlagName, () =>
            {
                // The rule tests the flag name only, so a set VesselFlagId with a blank
                // VesselFlagName still fails.
                if (string.IsNullOrWhiteSpace(this.VesselFlagName))
                {
                    return "Vessel flag cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<string>(() => this.TradingAreaId, () =>
            {
                // Only null is rejected; an empty string id passes this rule.
                if (this.TradingAreaId == null)
                {
                    return "Trading Area is not valid.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<string>(() => this.Currency, () =>
            {
                // Whitespace-only currency text such as " " fails, the same as null or "".
                if (string.IsNullOrWhiteSpace(this.Currency))
                {
                    return "Currency cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
            this.AddPropertyValidation<string>(() => this.ChartOfAccount, () =>
            {
                // Checks the ChartOfAccount text, not COAId, so an id with no display text still
                // fails.
                if (string.IsNullOrWhiteSpace(this.ChartOfAccount))
                {
                    return "Chart Of Account cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
        }

        /// <summary>
        /// Order matters: both callbacks are cleared first, so nothing reacts to later changes.
        /// Then the trading area selection is reset, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            vesselChartOfAccountChanged = null;
            vesselTypeChange = null;
            // Assigning through the property rather than the field raises a change notification,
            // so bound listeners see the selection become null before the base cleanup runs.
            SelectedTradingArea = null;

            base.Cleanup();
        }

        #region Properties

        /// <summary>
        /// Shows the pattern every entity-backed property here follows. The getter returns null
        /// when there is no Entity. The setter silently ignores an assignment while Entity is null.
        /// Otherwise it writes and marks dirty only on a real change, and it notifies in either
        /// case. Assigning the same value twice writes and marks dirty once but raises the
        /// notification twice.
        /// </summary>
        public int? BudgetYear
        {
            get { return this.Entity?.BudgetYear; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed values, so null against null counts as
                    // equal; clearing an already empty value marks nothing dirty.
                    if (!object.Equals(this.Entity.BudgetYear, value))
                    {
                        this.Entity.BudgetYear = value;
                        this.AddConditionalIsDirty();

                    }
                    // Raised outside the change check, so bound views refresh even on an
                    // assignment that changed nothing.
                    this.RaisePropertyChanged(() => this.BudgetYear);
                }
            }
        }

        public string VesselTypeId
        {
            get { return this.Entity?.VesselTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so replacing "abc"
                    // with "ABC" counts as a change and marks the entity dirty.
                    if (!object.Equals(this.Entity.VesselTypeId, value))
                    {
                        this.Entity.VesselTypeId = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.VesselTypeId);
                }
            }
        }
        /// <summary>
        /// One of only two properties with a side effect beyond storing and notifying; it also
        /// triggers vesselTypeChange.
        /// </summary>
        public string VesselType
        {
            get { return this.Entity?.VesselType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        this.AddConditionalIsDirty();
                        // Fires only on an actual change, not on repeated assignment of the same
                        // type. A handler that reads VesselType at this point already sees the new
                        // value, although the property-changed notification has not yet been
                        // raised.
                        OnVesselTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        public string VesselSubTypeId
        {
            get { return this.Entity?.VesselSubTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselSubTypeId, value))
                    {
                        this.Entity.VesselSubTypeId = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.VesselSubTypeId);
                }
            }
        }
        /// <summary>
        /// Unlike VesselType, a change to the sub type raises no callback; only the standard store,
        /// dirty and notify steps apply.
        /// </summary>
        public string VesselSubType
        {
            get { return this.Entity?.VesselSubType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselSubType, value))
                    {
                        this.Entity.VesselSubType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselSubType);
                }
            }
        }

        public string VesselName
        {
            get { return this.Entity?.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only, so a value with the same ticks but a different
        /// DateTimeKind is treated as unchanged and is not written.
        /// </summary>
        public DateTime? BuiltYear
        {
            get { return this.Entity?.BuiltYear; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BuiltYear, value))
                    {
                        this.Entity.BuiltYear = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.BuiltYear);
                }
            }
        }
    
        public string MainEngineMaker
        {
            get { return this.Entity?.MainEngineMaker;}
            // Same read-through and change-checked write as the other properties, written in a
            // compressed layout.
            set { if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MainEngineMaker, value))
                    {
                        this.Entity.MainEngineMaker = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.MainEngineMaker);
                }
            }
        }
        public string MainEngineModel
        {
            get { return this.Entity?.MainEngineModel;}
            set { if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MainEngineModel, value))
                    {
                        this.Entity.MainEngineModel = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.MainEngineModel);
                }
            }
        }
        /// <summary>
        /// double equality is exact, so a computed 0.1 + 0.2 against a stored 0.3 counts as
        /// different and marks the entity dirty.
        /// </summary>
        public double? MainEngineMCR
        {
            get { return this.Entity?.MainEngineMCR; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MainEngineMCR, value))
                    {
                        this.Entity.MainEngineMCR = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.MainEngineMCR);
                }
            }
        }
        public string AuxMaker
        {
            get { return this.Entity?.AuxMaker; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AuxMaker, value))
                    {
                        this.Entity.AuxMaker = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.AuxMaker);
                }
            }
        }
        public string AuxModel
        {
            get { return this.Entity?.AuxModel; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AuxModel, value))
                    {
                        this.Entity.AuxModel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxModel);
                }
            }
        }
        public double? AuxMCR
        {
            get { return this.Entity?.AuxMCR; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AuxMCR, value))
                    {
                        this.Entity.AuxMCR = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxMCR);
                }
            }
        }
        /// <summary>
        /// Stored exactly as entered, with no trimming or format check; the only rule on it rejects
        /// null or "".
        /// </summary>
        public string IMONumber
        {
            get { return this.Entity?.IMONumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IMONumber, value))
                    {
                        this.Entity.IMONumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IMONumber);
                }
            }
        }

        /// <summary>
        /// The setter accepts 0 or negative values. Rejection comes only from the validation rule,
        /// which reports but does not block the write.
        /// </summary>
        public double? DeadWeight
        {
            get { return this.Entity?.DeadWeight; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeadWeight, value))
                    {
                        this.Entity.DeadWeight = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.DeadWeight);
                }
            }
        }
        /// <summary>
        /// Stored independently of VesselFlagName; nothing here keeps the id and the name in step.
        /// </summary>
        public string VesselFlagId
        {
            get { return this.Entity?.VesselFlagId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselFlagId, value))
                    {
                        this.Entity.VesselFlagId = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.VesselFlagId);
                }
            }
        }
        public string VesselFlagName
        {
            get { return this.Entity?.VesselFlagName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselFlagName, value))
                    {
                        this.Entity.VesselFlagName = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.VesselFlagName);
                }
            }
        }
        /// <summary>
        /// No validation rule covers VesselId, so it may stay null while the other required fields
        /// pass.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity?.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Validated with IsNullOrEmpty, so a whitespace-only value is stored and passes.
        /// </summary>
        public string CoyId
        {
            get { return this.Entity?.CoyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();

                    }

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        public string CBAId
        {
            get { return this.Entity?.CBAId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CBAId, value))
                    {
                        this.Entity.CBAId = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.CBAId);
                }
            }
        }
        /// <summary>
        /// decimal equality ignores scale: with 1.0m stored, assigning 1.00m counts as equal, so
        /// the Entity keeps 1.0m and nothing is marked dirty.
        /// </summary>
        public decimal? BudgetMonth
        {
            get { return this.Entity?.BudgetMonth; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetMonth, value))
                    {
                        this.Entity.BudgetMonth = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.BudgetMonth);
                }
            }
        }

        /// <summary>
        /// A plain pass-through; no rule or callback depends on it.
        /// </summary>
        public string BudgetChartHeaderId
        {
            get { return this.Entity?.BudgetChartHeaderId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetChartHeaderId, value))
                    {
                        this.Entity.BudgetChartHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BudgetChartHeaderId);
                }
            }
        }

        /// <summary>
        /// Stored separately from ChartOfAccount; setting this id does not trigger
        /// vesselChartOfAccountChanged.
        /// </summary>
        public string COAId
        {
            get { return this.Entity?.COAId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.COAId, value))
                    {
                        this.Entity.COAId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.COAId);
                }
            }
        }

        /// <summary>
        /// The second property with a side effect; a real change to the account text triggers
        /// vesselChartOfAccountChanged.
        /// </summary>
        public string ChartOfAccount
        {
            get { return this.Entity?.ChartOfAccount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartOfAccount, value))
                    {
                        this.Entity.ChartOfAccount = value;
                        this.AddConditionalIsDirty();
                        // As with VesselType, the callback runs after the Entity holds the new
                        // value and before the ChartOfAccount notification is raised.
                        OnChartOfAccountChanged();
                    }
                    this.RaisePropertyChanged(() => this.ChartOfAccount);
                }
            }
        }

        /// <summary>
        /// A nullable enum compared by boxed value, so null versus a set member counts as a change.
        /// </summary>
        public ManagementType? ManagementType
        {
            get { return this.Entity?.ManagementType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ManagementType, value))
                    {
                        this.Entity.ManagementType = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.ManagementType);
                }
            }
        }
        public string Currency
        {
            get { return this.Entity?.Currency; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }
        /// <summary>
        /// No ordering against EndDate is enforced here; any pair of dates is accepted.
        /// </summary>
        public DateTime? StartDate
        {
            get { return this.Entity?.StartDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }
        /// <summary>
        /// May be set earlier than StartDate; the property only stores it.
        /// </summary>
        public DateTime? EndDate
        {
            get { return this.Entity?.EndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }
        public string Client
        {
            get { return this.Entity?.Client; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Client, value))
                    {
                        this.Entity.Client = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.Client);
                }
            }
        }
        /// <summary>
        /// A plain pass-through with no validation rule.
        /// </summary>
        public DateTime? DueDate
        {
            get { return this.Entity?.DueDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }
        /// <summary>
        /// Like BudgetMonth, decimal comparison ignores trailing zeros, so 5.0m and 5.00m count as
        /// equal.
        /// </summary>
        public decimal? ManagementFees
        {
            get { return this.Entity?.ManagementFees; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ManagementFees, value))
                    {
                        this.Entity.ManagementFees = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.ManagementFees);
                }
            }
        }
        /// <summary>
        /// Held separately from SelectedTradingArea; changing the selected lookup does not update
        /// this id here.
        /// </summary>
        public string TradingAreaId
        {
            get { return this.Entity?.TradingAreaId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TradingAreaId, value))
                    {
                        this.Entity.TradingAreaId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TradingAreaId);
                }
            }
        }

        public string ClientId
        {
            get { return this.Entity?.ClientId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientId, value))
                    {
                        this.Entity.ClientId = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.ClientId);
                }
            }
        }

        /// <summary>
        /// A plain pass-through; exact double comparison decides whether it is marked dirty.
        /// </summary>
        public double? HullValue
        {
            get { return this.Entity?.HullValue; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HullValue, value))
                    {
                        this.Entity.HullValue = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.HullValue);
                }
            }
        }

        /// <summary>
        /// The only non-nullable property: the getter returns 0 when there is no Entity, so a 0
        /// read back can mean a stored zero or a missing Entity.
        /// </summary>
        public int LastBudgetYear
        {
            get { return this.Entity?.LastBudgetYear ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastBudgetYear, value))
                    {
                        this.Entity.LastBudgetYear = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.LastBudgetYear);
                }
            }
        }

        /// <summary>
        /// No relation to FinancialYearEndDate is checked; each date is stored independently.
        /// </summary>
        public DateTime? FinancialYearStartDate
        {
            get { return this.Entity?.FinancialYearStartDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FinancialYearStartDate, value))
                    {
                        this.Entity.FinancialYearStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FinancialYearStartDate);
                }
            }
        }
        /// <summary>
        /// Stored independently of FinancialYearStartDate with the same change-checked write.
        /// </summary>
        public DateTime? FinancialYearEndDate
        {
            get { return this.Entity?.FinancialYearEndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FinancialYearEndDate, value))
                    {
                        this.Entity.FinancialYearEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FinancialYearEndDate);
                }
            }
        }
        /// <summary>
        /// Stored independently of WageGroupDescription; neither value updates the other.
        /// </summary>
        public string WageGroupId
        {
            get { return this.Entity?.WageGroupId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WageGroupId, value))
                    {
                        this.Entity.WageGroupId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WageGroupId);
                }
            }
        }
        /// <summary>
        /// A plain pass-through with the standard dirty and notify steps.
        /// </summary>
        public string WageGroupDescription
        {
            get { return this.Entity?.WageGroupDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WageGroupDescription, value))
                    {
                        this.Entity.WageGroupDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WageGroupDescription);
                }
            }
        }

        private string _selectedManagementTypeId = null;

        /// <summary>
        /// Backing field for SelectedTradingArea; it lives on the view model, not on the Entity, so
        /// it never reaches CreateBudgetVesselDetails through these setters.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedTradingArea;

        #endregion

        #region constructor

        /// <summary>
        /// Starts from a freshly constructed, empty CreateBudgetVesselDetails and passes
        /// isStartMarkingDirty through to the base. OnInitialised runs only after the base
        /// constructor has finished.
        /// </summary>
        public CreateBudgetVesselDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CreateBudgetVesselDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does nothing when no handler has been assigned, so setting VesselType before anyone
        /// subscribes is harmless.
        /// </summary>
        private void OnVesselTypeChanged()
        {
            if (vesselTypeChange != null)
            {
                vesselTypeChange();
            }
        }

        /// <summary>
        /// Same guard for the chart of account callback: with no handler, the change is stored and
        /// notified but nothing else runs.
        /// </summary>
        private void OnChartOfAccountChanged()
        {
            if (vesselChartOfAccountChanged != null)
            {
                vesselChartOfAccountChanged();
            }
        }

        #endregion

        /// <summary>
        /// Unlike the Entity-backed properties, this one has no equality check and no dirty
        /// marking. Every assignment, including the same lookup again or null, raises a change
        /// notification, and nothing here copies the choice into TradingAreaId.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedTradingArea
        {
            get { return _selectedTradingArea; }
            set
            {
                _selectedTradingArea = value;
                RaisePropertyChanged(() => SelectedTradingArea);
            }
        }
    }
}
