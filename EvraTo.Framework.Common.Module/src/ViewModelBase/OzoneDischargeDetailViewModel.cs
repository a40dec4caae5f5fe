/*
 * Wraps an ozone discharge record for editing. Each entity field is exposed as a notifying
 * property, and radio-button flags are derived from the entity's nullable booleans: atmosphere
 * versus onboard or shore, deliberate or not, and full or partial recharge. Checking a flag writes
 * an entity field, and its setter runs an On...Changed hook. That hook refreshes dependent
 * bindings and, through OnIsRechargeDetailRequiredRaised, clears or defaults the recharge fields.
 * OnInitialised runs from every constructor: it builds a child WasteDischargeDetailViewModel,
 * whose DischargeMethod changes switch this record's mode, and registers the validation rules.
 * Cleanup detaches the child, and ExecuteSave hands the entity to the vessel service.
 */
#region Using Directives
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts;
using Telerik.Windows.Controls;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Resource;
using System.Security;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OzoneDischargeDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.OzoneDischargeDetail>
    {
        private bool _isInitialise;
        #region Variables
        /// <summary>
        /// Receive date bound on screen, held apart from the entity's non-nullable OnboardDate.
        /// OnInitialised seeds it only when OnboardDate is not DateTime.MinValue, so an unset date
        /// stays null here.
        /// </summary>
        private DateTime? _onboardDateTime;
        /// <summary>
        /// Child view model for the linked waste discharge detail. Its PropertyChanged is
        /// subscribed in InitialisedWasteDischarge and unsubscribed in Cleanup.
        /// </summary>
        private WasteDischargeDetailViewModel _wasteDischarge;
        /// <summary>
        /// Display text built once in OnInitialised from DutyOfficer and DutyOfficeRank. Later
        /// edits to either field do not rebuild it.
        /// </summary>
        private string _dutyOfficerWithRank;
        #endregion

        #region Properties
        /// <summary>
        /// Same test as IsNonDeliberate: true only when Deliberate is false. In that case AtmosMass
        /// is copied from Mass by OnMassChanged and OnDeliberateChanged. A null Deliberate gives
        /// false.
        /// </summary>
        public bool IsAtmosMassReadOnly
        {
            get
            {
                return this.Deliberate.HasValue ? !this.Deliberate.Value : false;
            }
        }

        /// <summary>
        /// IsDeliberate and IsNonDeliberate form a radio pair over the nullable Deliberate. Null
        /// makes both read false. A setter given false does nothing, so only the option being
        /// checked writes the entity, and the other option's state follows through the
        /// notifications in OnDeliberateChanged.
        /// </summary>
        public bool IsDeliberate
        {
            get
            {
                return this.Deliberate.HasValue ? this.Deliberate.Value : false;
            }
            set
            {
                if (value) this.Deliberate = true;
            }
        }

        public bool IsNonDeliberate
        {
            get
            {
                return this.Deliberate.HasValue ? !this.Deliberate.Value : false;
            }
            set
            {
                if (value) this.Deliberate = false;
            }
        }

        /// <summary>
        /// Onboard and shore are exclusive. Checking one writes true to its field and false to the
        /// other. Each write whose value changes runs that field's hook, which refreshes both
        /// flags, the duty officer bindings and the recharge requirement.
        /// </summary>
        public bool IsDischargeOnboard
        {
            get
            {
                return this.DischargeOnboard.HasValue ? this.DischargeOnboard.Value : false;
            }
            set
            {
                if (value)
                {
                    this.DischargeOnboard = true;
                    this.DischargeShore = false;
                }
            }
        }

        public bool IsDischargeShore
        {
            get
            {
                return this.DischargeShore.HasValue ? this.DischargeShore.Value : false;
            }
            set
            {
                if (value)
                {
                    this.DischargeShore = true;
                    this.DischargeOnboard = false;
                }
            }
        }

        /// <summary>
        /// Checking atmosphere also forces non-deliberate and resets onboard and shore. Each of
        /// these four writes runs its own hook when its value changes, so the recharge requirement
        /// is recomputed several times during one click.
        /// </summary>
        public bool IsDischargeAtmos
        {
            get
            {
                return this.DischargeAtmos.HasValue ? this.DischargeAtmos.Value : false;
            }
            set
            {
                if (value)
                {
                    // DischargeAtmos is written first, so the Deliberate write below already sees
                    // atmosphere mode. Trace from an onboard, deliberate record: the
                    // DischargeAtmos hook finds the detail not required and clears the recharge
                    // fields. Then Deliberate = false makes it required and sets Rechargefull to
                    // true.
                    this.DischargeAtmos = true;
                    this.Deliberate = false;
                    // Onboard and shore go to null, not false. Both flags then read false, and the
                    // rules that test DischargeOnboard or DischargeShore for true stop applying.
                    this.DischargeOnboard = null;
                    this.DischargeShore = null;
                }
            }
        }

        /// <summary>
        /// Full and partial recharge form a radio pair over Rechargefull, with the same rules as
        /// the deliberate pair: null reads as neither, and a false write is ignored.
        /// </summary>
        public bool IsFullRecharge
        {
            get
            {
                return this.Rechargefull.HasValue ? this.Rechargefull.Value : false;
            }
            set
            {
                if (value) this.Rechargefull = true;
            }
        }

        public bool IsPartialRecharge
        {
            get
            {
                return this.Rechargefull.HasValue ? !this.Rechargefull.Value : false;
            }
            set
            {
                if (value) this.Rechargefull = false;
            }
        }

        /// <summary>
        /// Duty officer binding for atmosphere mode. It is null in the other modes, so only the
        /// visible picker shows a value.
        /// </summary>
        public string DutyOfficerFirstId
        { 
            get
            {
                // Falls back to CrwIdTp when DutyOfficerId is blank. Example: atmosphere mode,
                // blank DutyOfficerId and CrwIdTp set returns CrwIdTp, while the second and third
                // bindings return null.
                return this.IsDischargeAtmos ? !string.IsNullOrWhiteSpace(this.DutyOfficerId) ? this.DutyOfficerId : !string.IsNullOrWhiteSpace(this.CrwIdTp) ? this.CrwIdTp : null : null;
            }
            set
            {
                // All three duty officer setters write the same DutyOfficerId. Its hook then
                // refreshes all three bindings.
                this.DutyOfficerId = value;
            }
        }

        /// <summary>
        /// Binding for non-atmosphere onboard mode. The getter has the same fallback as
        /// DutyOfficerFirstId.
        /// </summary>
        public string DutyOfficerSecondId
        {
            get
            {
                return this.IsDischargeNonAtmos && this.IsDischargeOnboard ? !string.IsNullOrWhiteSpace(this.DutyOfficerId) ? this.DutyOfficerId : !string.IsNullOrWhiteSpace(this.CrwIdTp) ? this.CrwIdTp : null : null;
            }
            set
            {
                this.DutyOfficerId = value;
            }
        }
         /// <summary>
         /// Binding for non-atmosphere shore mode. The getter has the same fallback as
         /// DutyOfficerFirstId.
         /// </summary>
         public string DutyOfficerThirdId
        {
            get
            {
                return this.IsDischargeNonAtmos && this.IsDischargeShore ? !string.IsNullOrWhiteSpace(this.DutyOfficerId) ? this.DutyOfficerId : !string.IsNullOrWhiteSpace(this.CrwIdTp) ? this.CrwIdTp : null : null;
            }
            set
            {
                this.DutyOfficerId = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Recomputes everything that depends on IsRechargeDetailRequied. It is called from the
        /// atmosphere, shore, onboard and deliberate hooks, so it runs after every mode change.
        /// </summary>
        private void OnIsRechargeDetailRequiredRaised()
        {
            if (this.WasteDischarge != null)
            {
                // The child's remarks become required exactly when the recharge detail is
                // required.
                this.WasteDischarge.IsRemarksRquired = this.IsRechargeDetailRequied;

                if(!this.IsRechargeDetailRequied)
                {
                    this.WasteDischarge.Remarks = null;
                }
            }
            // Clears the recharge fields when they no longer apply. The writes cascade: Mass =
            // null runs OnMassChanged, which also nulls AtmosMass for a non-deliberate record.
            // OdsId = null refreshes the three ODS bindings. Rechargefull = null makes both
            // recharge flags read false. EquipmentName and OdsName are left as they are.
            if (!this.IsRechargeDetailRequied)
            {
                this.OdsId = null;
                this.EquipmentId = null;
                this.Mass = null;
                this.Capacity = null;
                this.Rechargefull = null;

            }
            else
            {
                // This runs on every call while the detail is required. A partial recharge chosen
                // earlier is therefore set back to full whenever atmosphere, shore, onboard or
                // deliberate changes again.
                this.Rechargefull = true;
            }
        }

        /// <summary>
        /// Builds the child view model. It wraps the existing WasteDischargeDetail if there is one;
        /// otherwise it starts a new one with the same navigation context and dirty-marking
        /// setting.
        /// </summary>
        private void InitialisedWasteDischarge()
        {
            this.WasteDischarge = this.WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(this.WasteDischargeDetail, this.NavigationContext, this.IsMarkDirty, true) : new WasteDischargeDetailViewModel(this.NavigationContext, this.IsMarkDirty, true);

            // For a new child, its entity is attached to this entity so the two stay linked.
            if (this.WasteDischargeDetail == null && this.WasteDischarge != null)
            {
                this.WasteDischargeDetail = this.WasteDischarge.Entity;
            }

            if (this.WasteDischarge != null)
            {
                // Sets the child's initial remarks requirement. Later changes are pushed by
                // OnIsRechargeDetailRequiredRaised.
                this.WasteDischarge.IsRemarksRquired = this.IsRechargeDetailRequied;

                // This subscription is removed in Cleanup before the child is cleaned up.
                this.WasteDischarge.PropertyChanged += this.OnWasteDischargePropertyChange;
            }
        }

        /// <summary>
        /// Keeps this record's mode in step with the child's DischargeMethod. Other child property
        /// changes are ignored.
        /// </summary>
        private void OnWasteDischargePropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // The literal must match the name the child raises for DischargeMethod; otherwise this
            // branch never runs.
            if (e.PropertyName == "DischargeMethod")
            {
                if (this.WasteDischarge.DischargeMethod == DischargeMethod.Atmos)
                {
                    // Runs the cascade traced at the IsDischargeAtmos setter, then clears the
                    // facility, address and onboard and shore masses, which atmosphere mode does
                    // not validate.
                    this.IsDischargeAtmos = true;
                    this.FacilityName = null;
                    this.Address = null;
                    this.OdsId = null;
                    this.OnboardMass = null;
                    this.ShoreMass = null;
                }
                else
                {
                    // Only DischargeAtmos is written false here. Onboard and shore keep their
                    // values, which may be null from an earlier atmosphere choice; in that case
                    // both flags read false. OdsId is cleared in both branches.
                    this.IsDischargeNonAtmos = true;
                    this.AtmosMass = null;
                    this.OdsId = null;
                }
            }
        }

        /// <summary>
        /// Registers one rule per property. Each rule is a lambda that returns an error message, or
        /// null when the value passes, and it reads the current mode flags each time it is
        /// evaluated. It is called once, from OnInitialised.
        /// </summary>
        private void AddValidations()
        {
            // Applies only while the recharge detail is required, and accepts values above zero up
            // to 999999.000. Example: 0 gives the "less than equal" message, 1000000 gives the
            // "more than" message, and 999999.000 passes.
            this.AddPropertyValidation<decimal?>(() => this.Capacity, () =>
            {
                if (this.IsRechargeDetailRequied)
                {
                    if (!this.Capacity.HasValue)
                    {
                        return "Capacity cannot be blank";
                    }
                    else if (this.Capacity.Value <= 0)
                    {
                        return "Capacity cannot be less than equal to zero";
                    }
                    else if (this.Capacity.Value > 999999.000M)
                    {
                        return "Capacity cannot be more than 999999.000";
                    }
                }

                return null;
            });

            // Applies only when DischargeOnboard is true. It has the same range as Capacity and,
            // unlike the other mass rules, no comparison with Capacity.
            this.AddPropertyValidation<decimal?>(() => this.OnboardMass, () =>
            {
                if (this.DischargeOnboard.HasValue && this.DischargeOnboard.Value)
                {
                    if (!this.OnboardMass.HasValue)
                    {
                        return "Mass cannot be blank";
                    }
                    else if (this.OnboardMass.Value <= 0)
                    {
                        return "Mass cannot be less than or equal to zero";
                    }
                    else if (this.OnboardMass.Value > 999999.000M)
                    {
                        return "Mass cannot be more than 999999.000";
                    }
                }

                return null;
            });

            // Same condition and range as Capacity, plus Mass may not exceed Capacity when
            // Capacity is set. Example: Capacity 10 and Mass 12 give "Mass cannot be more than
            // capacity."; with Capacity null that check is skipped.
            this.AddPropertyValidation<decimal?>(() => this.Mass, () =>
            {
                if (this.IsRechargeDetailRequied)
                {
                    if (!this.Mass.HasValue)
                    {
                        return "Mass cannot be blank";
                    }
                    else if (this.Mass.Value <= 0)
                    {
                        return "Mass cannot be less than or equal to zero";
                    }
                    else if (this.Mass.Value > 999999.000M)
                    {
                        return "Mass cannot be more than 999999.000";
                    }
                    else if (this.Capacity.HasValue &&  this.Mass.Value > this.Capacity.Value)
                    {
                        return "Mass cannot be more than capacity.";
                    }
                }

                return null;
            });

            // Applies only to a deliberate atmosphere release; a non-deliberate one gets AtmosMass
            // copied from Mass. It has the same range and Capacity check as Mass.
            this.AddPropertyValidation<decimal?>(() => this.AtmosMass, () =>
            {
                if (this.IsDeliberate && this.DischargeAtmos.HasValue && this.DischargeAtmos.Value)
                {
                    if (!this.AtmosMass.HasValue)
                    {
                        return "Mass cannot be blank";
                    }
                    else if (this.AtmosMass.Value <= 0)
                    {
                        return "Mass cannot be less than or equal to zero";
                    }
                    else if (this.AtmosMass.Value > 999999.000M)
                    {
                        return "Mass cannot be more than 999999.000";
                    }
                    else if (this.Capacity.HasValue && this.AtmosMass.Value > this.Capacity.Value)
                    {
                        return "Mass cannot be more than capacity.";
                    }
                }

                return null;
            });

            // Applies only when DischargeShore is true. It has the same range and Capacity check
            // as Mass.
            this.AddPropertyValidation<decimal?>(() => this.ShoreMass, () =>
            {
                if (this.DischargeShore.HasValue && this.DischargeShore.Value)
                {
                    if (!this.ShoreMass.HasValue)
                    {
                        return "Mass cannot be blank";
                    }
                    else if (this.ShoreMass.Value <= 0)
                    {
                        return "Mass cannot be less than or equal to zero";
                    }
                    else if (this.ShoreMass.Value > 999999.000M)
                    {
                        return "Mass cannot be more than 999999.000";
                    }
                    else if (this.Capacity.HasValue && this.ShoreMass.Value > this.Capacity.Value)
                    {
                        return "Mass cannot be more than capacity.";
                    }
                }

                return null;
            });


            // Each ODS rule tests one of the three mode bindings over the single OdsId. This one
            // applies while the recharge detail is required.
            this.AddPropertyValidation<string>(() => this.OdsIdFirst, () =>
            {
                if (this.IsRechargeDetailRequied && string.IsNullOrWhiteSpace(this.OdsIdFirst))
                {
                    return "Ods name cannot be blank";
                }
                else
                {
                    return null;
                }
            });

            // Applies whenever IsDeliberate is true and checks OdsIdSecond.
            this.AddPropertyValidation<string>(() => this.OdsIdSecond, () =>
            {
                if (this.IsDeliberate && string.IsNullOrWhiteSpace(this.OdsIdSecond))
                {
                    return "Ods name cannot be blank";
                }
                else
                {
                    return null;
                }
            });

            // Applies whenever IsDischargeOnboard is true and checks OdsIdThird.
            this.AddPropertyValidation<string>(() => this.OdsIdThird, () =>
            {
                if (this.IsDischargeOnboard && string.IsNullOrWhiteSpace(this.OdsIdThird))
                {
                    return "Ods name cannot be blank";
                }
                else
                {
                    return null;
                }
            });

            // Equipment is required only together with the other recharge fields.
            this.AddPropertyValidation<string>(() => this.EquipmentId, () =>
            {
                if (this.IsRechargeDetailRequied && string.IsNullOrWhiteSpace(this.EquipmentId))
                {
                    return "Equipment cannot be blank";
                }
                else
                {
                    return null;
                }
            });

            // The duty officer rules test the same modes as the matching getters. Because a getter
            // falls back to CrwIdTp, a blank DutyOfficerId with CrwIdTp set passes.
            this.AddPropertyValidation<string>(() => this.DutyOfficerFirstId, () =>
            {
                if (IsDischargeAtmos && string.IsNullOrWhiteSpace(this.DutyOfficerFirstId))
                {
                    return "Duty Officer cannot be blank";
                }
                else
                {
                    return null;
                }
            });

            // Applies only in non-atmosphere onboard mode and tests DutyOfficerSecondId.
            this.AddPropertyValidation<string>(() => this.DutyOfficerSecondId, () =>
            {
                if (this.IsDischargeNonAtmos && IsDischargeOnboard && string.IsNullOrWhiteSpace(this.DutyOfficerSecondId))
                {
                    return "Duty Officer cannot be blank";
                }
                else
                {
                    return null;
                }
            });
            // Applies only in non-atmosphere shore mode and tests DutyOfficerThirdId.
            this.AddPropertyValidation<string>(() => this.DutyOfficerThirdId, () =>
            {
                if (this.IsDischargeNonAtmos && IsDischargeShore && string.IsNullOrWhiteSpace(this.DutyOfficerThirdId))
                {
                    return "Duty Officer cannot be blank";
                }
                else
                {
                    return null;
                }
            });
            // Address and facility name are required only when DischargeShore is true.
            this.AddPropertyValidation<string>(() => this.Address, () =>
            {
                if (this.DischargeShore.HasValue && this.DischargeShore.Value && string.IsNullOrWhiteSpace(this.Address))
                {
                    return "Address cannot be blank";
                }
                else
                {
                    return null;
                }
            });

            // Same shore-only condition as the Address rule, applied to FacilityName.
            this.AddPropertyValidation<string>(() => this.FacilityName, () =>
            {
                if (this.DischargeShore.HasValue && this.DischargeShore.Value && string.IsNullOrWhiteSpace(this.FacilityName))
                {
                    return "Facility Name cannot be blank";
                }
                else
                {
                    return null;
                }
            });

            // Applies only in non-atmosphere onboard mode. The date must be present and lie within
            // the child's start and end dates, compared by calendar day.
            this.AddPropertyValidation<DateTime?>(() => this.OnboardDateTime, () =>
            {
                if (this.IsDischargeNonAtmos && this.IsDischargeOnboard && !this.OnboardDateTime.HasValue)
                {
                    return "Receive ODS date cannot be blank";
                }
                else if (this.IsDischargeNonAtmos && this.IsDischargeOnboard && this.WasteDischarge != null && this.WasteDischarge.StartOnlyDate.HasValue && this.OnboardDateTime.Value.Date < this.WasteDischarge.StartOnlyDate)
                {
                    return "Receive ODS date cannot be less than discharge from date";
                }
                else if (this.IsDischargeNonAtmos && this.IsDischargeOnboard && this.WasteDischarge != null && this.WasteDischarge.EndOnlyDate.HasValue && this.OnboardDateTime.Value.Date > this.WasteDischarge.EndOnlyDate)
                {
                    return "Receive ODS date cannot be greater than discharge to date";
                }

                return null;
            });
        }

        
        #endregion

        #region Protected Methods
        /// <summary>
        /// Saving is delegated to the vessel service API; the cancellation token is passed straight
        /// through.
        /// </summary>
        protected override Task<UpdateResponse<OzoneDischargeDetail>> ExecuteSave(OzoneDischargeDetail entity, System.Threading.CancellationToken token)
        {
            return this.VMService.DataService.VesselServiceCoreAPI.SaveOzoneDischargeDetail(entity, true, token);
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Detaches and releases the child before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this.WasteDischarge != null)
            {
                // Unsubscribing first stops the child's own cleanup from calling back into
                // OnWasteDischargePropertyChange.
                WasteDischarge.PropertyChanged -= this.OnWasteDischargePropertyChange;
                this.WasteDischarge.Cleanup();
                this.WasteDischarge = null;
            }

            base.Cleanup();
        }
        #endregion


        #region Wrapper Properties
        /// <summary>
        /// Every wrapper property follows one pattern. The getter returns null or the default when
        /// there is no Entity, and the setter ignores writes in that case. A differing value is
        /// written to the entity and followed by AddConditionalIsDirty and the property's change
        /// hook, if it has one. PropertyChanged is raised for each write, even an unchanged one.
        /// </summary>
        public decimal? Capacity
        {
            get
            {
                return base.Entity == null ? default(decimal?) : base.Entity.Capacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Capacity, value))
                    {
                        Entity.Capacity = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change.
                    RaisePropertyChanged(() => Capacity);
                }
            }
        }
        public bool? Rechargefull
        {
            get
            {
                return base.Entity == null ? default(bool?) : base.Entity.Rechargefull;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Rechargefull, value))
                    {
                        Entity.Rechargefull = value;
                        AddConditionalIsDirty();
                        // Refreshes the full and partial recharge flags.
                        OnRechargefullChanged();
                    }

                    RaisePropertyChanged(() => Rechargefull);
                }
            }
        }
        public decimal? Mass
        {
            get
            {
                return base.Entity == null ? default(decimal?) : base.Entity.Mass;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Mass, value))
                    {
                        Entity.Mass = value;
                        AddConditionalIsDirty();
                        // Copies the new Mass into AtmosMass for a non-deliberate record.
                        OnMassChanged();
                    }

                    RaisePropertyChanged(() => Mass);
                }
            }
        }

        public bool? DischargeAtmos
        {
            get
            {
                return base.Entity == null ? default(bool?) : base.Entity.DischargeAtmos;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeAtmos, value))
                    {
                        Entity.DischargeAtmos = value;
                        AddConditionalIsDirty();
                        // The atmosphere hook refreshes the mode flags, the duty officer bindings
                        // and the recharge fields.
                        OnDischargeAtmosChanged();
                    }

                    RaisePropertyChanged(() => DischargeAtmos);
                }
            }
        }
        public bool? DischargeShore
        {
            get
            {
                return base.Entity == null ? default(bool?) : base.Entity.DischargeShore;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeShore, value))
                    {
                        Entity.DischargeShore = value;
                        AddConditionalIsDirty();
                        // The shore hook recomputes the onboard and shore flags and the recharge
                        // requirement.
                        OnDischargeShoreChanged();
                    }

                    RaisePropertyChanged(() => DischargeShore);
                }
            }
        }
        public bool? DischargeOnboard
        {
            get
            {
                return base.Entity == null ? default(bool?) : base.Entity.DischargeOnboard;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeOnboard, value))
                    {
                        Entity.DischargeOnboard = value;
                        AddConditionalIsDirty();
                        // The onboard hook is the same sequence as the shore hook.
                        OnDischargeOnboardChanged();
                    }

                    RaisePropertyChanged(() => DischargeOnboard);
                }
            }
        }
        public bool? Deliberate
        {
            get
            {
                return base.Entity == null ? default(bool?) : base.Entity.Deliberate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Deliberate, value))
                    {
                        Entity.Deliberate = value;
                        AddConditionalIsDirty();
                        // The deliberate hook copies Mass into AtmosMass when non-deliberate and
                        // recomputes the recharge requirement.
                        OnDeliberateChanged();
                    }

                    RaisePropertyChanged(() => Deliberate);
                }
            }
        }
        /// <summary>
        /// No hook: the copy from Mass runs only the other way.
        /// </summary>
        public decimal? AtmosMass
        {
            get
            {
                return base.Entity == null ? default(decimal?) : base.Entity.AtmosMass;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AtmosMass, value))
                    {
                        Entity.AtmosMass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AtmosMass);
                }
            }
        }
        public decimal? ShoreMass
        {
            get
            {
                return base.Entity == null ? default(decimal?) : base.Entity.ShoreMass;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ShoreMass, value))
                    {
                        Entity.ShoreMass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShoreMass);
                }
            }
        }
        /// <summary>
        /// Non-nullable. OnInitialised treats DateTime.MinValue as unset when seeding
        /// OnboardDateTime.
        /// </summary>
        public DateTime OnboardDate
        {
            get
            {
                return base.Entity == null ? default(DateTime) : base.Entity.OnboardDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnboardDate, value))
                    {
                        Entity.OnboardDate = value;
                        AddConditionalIsDirty();
                        // OnOnboardDateChanged is a partial method. With no implementing
                        // declaration, the compiler removes this call.
                        OnOnboardDateChanged();
                    }

                    RaisePropertyChanged(() => OnboardDate);
                }
            }
        }
        public decimal? OnboardMass
        {
            get
            {
                return base.Entity == null ? default(decimal?) : base.Entity.OnboardMass;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnboardMass, value))
                    {
                        Entity.OnboardMass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardMass);
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Shared by every constructor and run after the base constructor. The child is built
        /// before AddValidations, so it and its remarks requirement exist when the rules that read
        /// its dates are registered.
        /// </summary>
        private void OnInitialised()
        {
            // MinValue is what an unset non-nullable date holds, so it leaves OnboardDateTime
            // null.
            if (this.OnboardDate != DateTime.MinValue)
            {
                this.OnboardDateTime = this.OnboardDate;
            }

            this.InitialisedWasteDischarge();

            this.AddValidations();

            // Joins officer and rank as "name, rank". With only a rank set, += on a null string
            // yields the rank alone. With neither set, DutyOfficerWithRank stays null.
            if (!string.IsNullOrWhiteSpace(this.DutyOfficer))
            {
                this.DutyOfficerWithRank = this.DutyOfficer;
            }

            if (!string.IsNullOrWhiteSpace(this.DutyOfficeRank))
            {
                if (!string.IsNullOrWhiteSpace(this.DutyOfficerWithRank))
                {
                    this.DutyOfficerWithRank += ", ";
                }

                this.DutyOfficerWithRank += this.DutyOfficeRank;
            }

            _isInitialise = true;
        }

        /// <summary>
        /// The three ODS bindings all derive from OdsId, so each must be refreshed when it changes.
        /// </summary>
        private void OnOdsIdChanged()
        {
            RaisePropertyChanged(() => OdsIdFirst);
            RaisePropertyChanged(() => OdsIdSecond);
            RaisePropertyChanged(() => OdsIdThird);
        }

        private void OnRechargefullChanged()
        {
            RaisePropertyChanged(() => IsFullRecharge);
            RaisePropertyChanged(() => IsPartialRecharge);
        }

        /// <summary>
        /// A non-deliberate record's atmosphere mass always mirrors Mass. A null Deliberate copies
        /// nothing.
        /// </summary>
        private void OnMassChanged()
        {
            if (this.Deliberate.HasValue && !this.Deliberate.Value)
            {
                this.AtmosMass = this.Mass;
            }
        }

        /// <summary>
        /// Notifies the flags first, then the duty officer bindings, whose mode tests have changed,
        /// then recomputes the recharge fields.
        /// </summary>
        private void OnDischargeAtmosChanged()
        {
            RaisePropertyChanged(() => IsDischargeAtmos);
            RaisePropertyChanged(() => IsDischargeNonAtmos);
            RaisePropertyChanged(() => IsRechargeDetailRequied);
            this.OnDutyOfficerIdChanged();
            this.OnIsRechargeDetailRequiredRaised();
        }

        /// <summary>
        /// Shore and onboard changes also move the duty officer bindings, whose getters test these
        /// flags.
        /// </summary>
        private void OnDischargeShoreChanged()
        {
            RaisePropertyChanged(() => IsRechargeDetailRequied);
            this.OnDutyOfficerIdChanged();
            RaisePropertyChanged(() => IsDischargeOnboard);
            RaisePropertyChanged(() => IsDischargeShore);
            this.OnIsRechargeDetailRequiredRaised();
        }

        /// <summary>
        /// Same sequence as the shore hook.
        /// </summary>
        private void OnDischargeOnboardChanged()
        {
            RaisePropertyChanged(() => IsRechargeDetailRequied);
            this.OnDutyOfficerIdChanged();
            RaisePropertyChanged(() => IsDischargeOnboard);
            RaisePropertyChanged(() => IsDischargeShore);
            this.OnIsRechargeDetailRequiredRaised();
        }

        /// <summary>
        /// The copy happens before the notifications, so the locked atmosphere mass already shows
        /// the mirrored value.
        /// </summary>
        private void OnDeliberateChanged()
        {
            if (this.Deliberate.HasValue && !this.Deliberate.Value)
            {
                this.AtmosMass = this.Mass;
            }

            RaisePropertyChanged(() => IsAtmosMassReadOnly);
            RaisePropertyChanged(() => IsDeliberate);
            RaisePropertyChanged(() => IsNonDeliberate);
            RaisePropertyChanged(() => IsRechargeDetailRequied);
            this.OnIsRechargeDetailRequiredRaised();
        }

        /// <summary>
        /// All three bindings return DutyOfficerId in their own mode, so all are refreshed.
        /// </summary>
        private void OnDutyOfficerIdChanged()
        {
            this.RaisePropertyChanged(() => DutyOfficerFirstId);
            this.RaisePropertyChanged(() => DutyOfficerSecondId);
            this.RaisePropertyChanged(() => DutyOfficerThirdId);
        }

        /// <summary>
        /// CrwIdTp is the fallback value for the three duty officer bindings, so they are refreshed
        /// as well.
        /// </summary>
        private void OnCrwIdTpChanged()
        {
            this.RaisePropertyChanged(() => DutyOfficerFirstId);
            this.RaisePropertyChanged(() => DutyOfficerSecondId);
            this.RaisePropertyChanged(() => DutyOfficerThirdId);
        }

        #endregion
        partial void OnOnboardDateChanged();

        /// <summary>
        /// Writes only the field. It does not call AddConditionalIsDirty and does not touch the
        /// entity's OnboardDate.
        /// </summary>
        public DateTime? OnboardDateTime
        {
            get { return _onboardDateTime; }
            set
            {
                _onboardDateTime = value;
                RaisePropertyChanged(() => OnboardDateTime);
            }
        }

        /// <summary>
        /// A plain setter: subscription to the child's PropertyChanged is handled by
        /// InitialisedWasteDischarge and Cleanup, not here.
        /// </summary>
        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set
            {
                _wasteDischarge = value;
                RaisePropertyChanged(() => WasteDischarge);
            }
        }

        public string DutyOfficerWithRank
        {
            get { return _dutyOfficerWithRank; }
            set
            {
                _dutyOfficerWithRank = value;
                RaisePropertyChanged(() => DutyOfficerWithRank);
            }
        }

        /// <summary>
        /// The value read by all three duty officer bindings; its hook refreshes them.
        /// </summary>
        public string DutyOfficerId
        {
            get { return Entity == null ? default(string) : Entity.DutyOfficerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DutyOfficerId, value))
                    {
                        Entity.DutyOfficerId = value;
                        AddConditionalIsDirty();
                        OnDutyOfficerIdChanged();
                    }
                    RaisePropertyChanged(() => DutyOfficerId);
                }
            }
        }

        /// <summary>
        /// Fallback value for the duty officer bindings when DutyOfficerId is blank.
        /// </summary>
        public string CrwIdTp
        {
            get { return Entity == null ? default(string) : Entity.CrwIdTp; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwIdTp, value))
                    {
                        Entity.CrwIdTp = value;
                        AddConditionalIsDirty();
                        OnCrwIdTpChanged();
                    }
                    RaisePropertyChanged(() => CrwIdTp);
                }
            }
        }

        /// <summary>
        /// Single value behind OdsIdFirst, OdsIdSecond and OdsIdThird; its hook refreshes all
        /// three.
        /// </summary>
        public string OdsId
        {
            get { return Entity == null ? default(string) : Entity.OdsId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OdsId, value))
                    {
                        Entity.OdsId = value;
                        AddConditionalIsDirty();
                        OnOdsIdChanged();
                    }
                    RaisePropertyChanged(() => OdsId);
                }
            }
        }

        /// <summary>
        /// Entity navigation to the linked waste discharge. InitialisedWasteDischarge reads it and
        /// fills it when it is empty.
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get { return Entity == null ? default(WasteDischargeDetail) : Entity.WasteDischargeDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }

        public string FacilityName
        {
            get { return Entity == null ? default(string) : Entity.FacilityName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FacilityName, value))
                    {
                        Entity.FacilityName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FacilityName);
                }
            }
        }

        public string EquipmentId
        {
            get { return Entity == null ? default(string) : Entity.EquipmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentId, value))
                    {
                        Entity.EquipmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentId);
                }
            }
        }

        public string Address
        {
            get { return Entity == null ? default(string) : Entity.Address; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }

        /// <summary>
        /// DutyOfficer and DutyOfficeRank are read for the display text only in OnInitialised.
        /// </summary>
        public string DutyOfficer
        {
            get { return Entity == null ? default(string) : Entity.DutyOfficer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DutyOfficer, value))
                    {
                        Entity.DutyOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DutyOfficer);
                }
            }
        }

        public string DutyOfficeRank
        {
            get { return Entity == null ? default(string) : Entity.DutyOfficeRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DutyOfficeRank, value))
                    {
                        Entity.DutyOfficeRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DutyOfficeRank);
                }
            }
        }

        /// <summary>
        /// The partner of IsDischargeAtmos: the substance went onboard or ashore rather than into
        /// the atmosphere. Unchecking is ignored as with the other radio pairs.
        /// </summary>
        public bool IsDischargeNonAtmos
        {
            get
            {
                // A null DischargeAtmos reads false here and in IsDischargeAtmos, so a new record
                // shows neither mode checked.
                return this.DischargeAtmos.HasValue ? !this.DischargeAtmos.Value : false;
            }
            set
            {
                if (value)
                {
                    // Writing false runs OnDischargeAtmosChanged, which finds the recharge detail
                    // no longer required and clears it.
                    this.DischargeAtmos = false;
                }
            }
        }

        /// <summary>
        /// A non-deliberate release to the atmosphere is a leak, and the equipment it came from
        /// is recharged: then the recharge detail (capacity, mass, equipment, ODS) is required.
        /// </summary>
        public bool IsRechargeDetailRequied
        {
            get
            {
                // Example: atmosphere with Deliberate false gives true. Atmosphere with Deliberate
                // null gives false, because IsNonDeliberate reads null as false.
                return this.IsDischargeAtmos && this.IsNonDeliberate;
            }
        }

        /// <summary>
        /// Three bindings share the single OdsId, one per discharge mode, as the duty officer
        /// bindings do.
        /// </summary>
        public string OdsIdFirst
        {
            get
            {
                return this.IsDischargeAtmos ? this.OdsId : null;
            }
            set
            {
                this.OdsId = value;
            }
        }

        public string OdsIdSecond
        {
            get
            {
                return this.IsDischargeNonAtmos && this.IsDischargeOnboard ? this.OdsId : null;
            }
            set
            {
                this.OdsId = value;
            }
        }

        public string OdsIdThird
        {
            get
            {
                return this.IsDischargeNonAtmos && this.IsDischargeShore ? this.OdsId : null;
            }
            set
            {
                this.OdsId = value;
            }
        }
        /// <summary>
        /// Stored next to EquipmentId; clearing the id in OnIsRechargeDetailRequiredRaised does not
        /// clear this name.
        /// </summary>
        public string EquipmentName
        {
            get { return Entity == null ? default(string) : Entity.EquipmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }

        /// <summary>
        /// Stored next to OdsId and likewise not cleared with it.
        /// </summary>
        public string OdsName
        {
            get { return Entity == null ? default(string) : Entity.OdsName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OdsName, value))
                    {
                        Entity.OdsName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OdsName);
                }
            }
        }

        /// <summary>
        /// Starts from a new empty entity and then runs OnInitialised, so a new record gets a new
        /// linked waste discharge detail.
        /// </summary>
        public OzoneDischargeDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.OzoneDischargeDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a loaded entity using the base constructor's remaining defaults.
        /// </summary>
        public OzoneDischargeDetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.OzoneDischargeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
        /// <summary>
        /// Wraps a loaded record; a copy (<paramref name="isCopy"/>) is saved as a new record.
        /// </summary>
        public OzoneDischargeDetailViewModel(bool isCopy, EvraTo.Contracts.Custom.EnvironmentalManagement.OzoneDischargeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, isCopy, isStartMarkingDirty, true)
        {
            // The copy flag goes to the base; initialisation is the same as for the other
            // constructors.
            OnInitialised();
        }
    }
}
