/*
 * Exposes a VesselExtraInfoEntity for binding: each property reads and writes the wrapped Entity,
 * marks it dirty only on a real change and raises a change notice. Four float measures are rounded
 * to two places on change, and three methods register the insurance, general-tab and range
 * validation rules. BindLookControls builds four company pickers from stored ids and loaded
 * related companies, so those must be loaded first; each picker's callback writes the chosen id
 * back, three into this entity and one into the related Vessel. ExecuteSave rounds insurance
 * amounts for saving, and Cleanup releases the pickers and list before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselExtraInfoEntityViewModel : BaseEntityWrapper<VesselExtraInfoEntity>
    {
        #region Bindable Properties
        /// <summary>
        /// With no Entity this reads as null, which is also how a stored null reads, so a view
        /// cannot tell the two apart from this property alone.
        /// </summary>
        public Guid? Rowguid
        {
            // Every bound property follows one pattern. With no Entity, the getter returns null
            // and the setter does nothing. The entity is marked dirty only when the value really
            // changes, but the change notice is always raised, so the view can re-read a value the
            // entity has normalised.
            get => Entity?.Rowguid;
            set
            {
                if (Entity != null)
                {
                    // This is the static object.Equals, so both nullable values are boxed before
                    // comparing: two nulls are equal, a null and a value are not, and otherwise
                    // the boxed type's own Equals decides. Every entity-backed setter below uses
                    // the same check.
                    if (!Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        // Reached only on a real change, so writing back the value already stored
                        // never calls it.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

        /// <summary>
        /// A nullable bool has three states, so moving from false to null counts as a change and
        /// reaches the dirty mark just as false to true does.
        /// </summary>
        public bool? VesApplicableForCii
        {
            get => Entity?.VesApplicableForCii;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesApplicableForCii, value))
                    {
                        Entity.VesApplicableForCii = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesApplicableForCii);
                }
            }
        }

        /// <summary>
        /// The count is compared exactly, and none of the validation methods here register a rule
        /// for it, so 0, negative values and null are all stored.
        /// </summary>
        public int? VesAvComplement
        {
            get => Entity?.VesAvComplement;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesAvComplement, value))
                    {
                        Entity.VesAvComplement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesAvComplement);
                }
            }
        }

        /// <summary>
        /// Decimal equality is numeric, so writing 5.00 over a stored 5.0 is not a change: the
        /// entity keeps 5.0, nothing is marked dirty, and only the notice is raised.
        /// </summary>
        public decimal? VesBoilerPerDayConsumption
        {
            get => Entity?.VesBoilerPerDayConsumption;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesBoilerPerDayConsumption, value))
                    {
                        Entity.VesBoilerPerDayConsumption = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesBoilerPerDayConsumption);
                }
            }
        }

        /// <summary>
        /// Three-state flag handled like VesApplicableForCii; no other member here reads it.
        /// </summary>
        public bool? VesComponentDualModeApplicable
        {
            get => Entity?.VesComponentDualModeApplicable;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesComponentDualModeApplicable, value))
                    {
                        Entity.VesComponentDualModeApplicable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesComponentDualModeApplicable);
                }
            }
        }

        /// <summary>
        /// A float like VesConsFo, but it has no rounding hook and no range rule, so the value is
        /// kept with every place its float form holds.
        /// </summary>
        public float? VesConsDo
        {
            get => Entity?.VesConsDo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesConsDo, value))
                    {
                        Entity.VesConsDo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesConsDo);
                }
            }
        }

        /// <summary>
        /// Rounded on each real change and then checked by the "Design consumption" rule, which
        /// allows 0 or 0.01 to 999. Example: entering 0.004 stores 0, which passes as not entered,
        /// while 999.006 stores 999.01 and fails.
        /// </summary>
        public float? VesConsFo
        {
            get => Entity?.VesConsFo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesConsFo, value))
                    {
                        Entity.VesConsFo = value;
                        // The rounding runs after this, so the entity is marked dirty even when
                        // the rounded result equals the old value. Example: with 12.35 stored,
                        // entering 12.351 differs, so it is marked dirty and then rounded back to
                        // 12.35.
                        AddConditionalIsDirty();
                        // Runs after the dirty mark and before the notice, so bound controls see
                        // the rounded value.
                        OnVesConsFoChanged();
                    }

                    RaisePropertyChanged(() => VesConsFo);
                }
            }
        }

        /// <summary>
        /// Of the three consumption floats, only VesConsFo is rounded; this one is stored as given.
        /// </summary>
        public float? VesConsGo
        {
            get => Entity?.VesConsGo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesConsGo, value))
                    {
                        Entity.VesConsGo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesConsGo);
                }
            }
        }

        /// <summary>
        /// Three-state flag; null, false and true are each a distinct value for the change check.
        /// </summary>
        public bool? VesConsiderForCiiPwa
        {
            get => Entity?.VesConsiderForCiiPwa;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesConsiderForCiiPwa, value))
                    {
                        Entity.VesConsiderForCiiPwa = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesConsiderForCiiPwa);
                }
            }
        }

        /// <summary>
        /// Stored as entered; no rule registered here rejects a negative value.
        /// </summary>
        public int? VesContAllTier
        {
            get => Entity?.VesContAllTier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesContAllTier, value))
                    {
                        Entity.VesContAllTier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesContAllTier);
                }
            }
        }

        /// <summary>
        /// Decimal with no rounding or range rule here, so its scale is whatever the binding
        /// supplies, and an edit that changes only the scale is not a change.
        /// </summary>
        public decimal? VesDeckArea
        {
            get => Entity?.VesDeckArea;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesDeckArea, value))
                    {
                        Entity.VesDeckArea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesDeckArea);
                }
            }
        }

        /// <summary>
        /// Compared exactly, so only a different number or a switch to or from null marks the
        /// entity dirty.
        /// </summary>
        public int? VesDeckCapacity
        {
            get => Entity?.VesDeckCapacity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesDeckCapacity, value))
                    {
                        Entity.VesDeckCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesDeckCapacity);
                }
            }
        }

        /// <summary>
        /// Handled like VesDeckArea; nothing in this class derives it from the other deck measures
        /// or checks it against them.
        /// </summary>
        public decimal? VesDeckStrength
        {
            get => Entity?.VesDeckStrength;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesDeckStrength, value))
                    {
                        Entity.VesDeckStrength = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesDeckStrength);
                }
            }
        }

        /// <summary>
        /// Plain decimal pass-through; no other member in this class reads it.
        /// </summary>
        public decimal? VesDefaultReeferMepc
        {
            get => Entity?.VesDefaultReeferMepc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesDefaultReeferMepc, value))
                    {
                        Entity.VesDefaultReeferMepc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesDefaultReeferMepc);
                }
            }
        }

        /// <summary>
        /// A negative value is stored as given, since no rule here limits its sign.
        /// </summary>
        public decimal? VesDistanceFromMidshift
        {
            get => Entity?.VesDistanceFromMidshift;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesDistanceFromMidshift, value))
                    {
                        Entity.VesDistanceFromMidshift = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesDistanceFromMidshift);
                }
            }
        }

        /// <summary>
        /// Decimal pass-through with no rounding or validation in this class.
        /// </summary>
        public decimal? VesFcChemicalTanker
        {
            get => Entity?.VesFcChemicalTanker;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesFcChemicalTanker, value))
                    {
                        Entity.VesFcChemicalTanker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesFcChemicalTanker);
                }
            }
        }

        public decimal? VesFiVseSelfUnloader
        {
            get => Entity?.VesFiVseSelfUnloader;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesFiVseSelfUnloader, value))
                    {
                        Entity.VesFiVseSelfUnloader = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesFiVseSelfUnloader);
                }
            }
        }

        /// <summary>
        /// Unlike the insurance amounts, this decimal is not rounded in ExecuteSave, so it is saved
        /// with whatever places it holds.
        /// </summary>
        public decimal? VesGeneratorPerDayConsumption
        {
            get => Entity?.VesGeneratorPerDayConsumption;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesGeneratorPerDayConsumption, value))
                    {
                        Entity.VesGeneratorPerDayConsumption = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesGeneratorPerDayConsumption);
                }
            }
        }

        public decimal? VesHeightOfDeck
        {
            get => Entity?.VesHeightOfDeck;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesHeightOfDeck, value))
                    {
                        Entity.VesHeightOfDeck = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesHeightOfDeck);
                }
            }
        }

        /// <summary>
        /// The setters do not link this flag to VesIceclassValue: clearing the flag leaves that
        /// value as it was.
        /// </summary>
        public bool? VesIceclass
        {
            get => Entity?.VesIceclass;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesIceclass, value))
                    {
                        Entity.VesIceclass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesIceclass);
                }
            }
        }

        /// <summary>
        /// Independent of VesIceclass; it can hold a number while the flag is false or null.
        /// </summary>
        public decimal? VesIceclassValue
        {
            get => Entity?.VesIceclassValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesIceclassValue, value))
                    {
                        Entity.VesIceclassValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesIceclassValue);
                }
            }
        }

        /// <summary>
        /// Decimal pass-through that is not rounded on save.
        /// </summary>
        public decimal? VesInertGasPerDayConsumption
        {
            get => Entity?.VesInertGasPerDayConsumption;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInertGasPerDayConsumption, value))
                    {
                        Entity.VesInertGasPerDayConsumption = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInertGasPerDayConsumption);
                }
            }
        }

        /// <summary>
        /// Validated by CreateValidationRules, where only null fails, so any enum value passes,
        /// including 0. Boxed enum equality compares the underlying values, so picking the same
        /// option again is not a change. InsurancePlacedByList holds values of this same enum type.
        /// </summary>
        public VesselInsurancePlacedBy? VesInsBy
        {
            get => Entity?.VesInsBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsBy, value))
                    {
                        Entity.VesInsBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsBy);
                }
            }
        }

        /// <summary>
        /// One of the seven amounts ExecuteSave rounds to two places. While editing, the setter
        /// keeps every place given, so 1000.125 stays as entered in the bound entity until the save
        /// writes 1000.12 to the entity being saved.
        /// </summary>
        public decimal? VesInsHmAmount
        {
            get => Entity?.VesInsHmAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsHmAmount, value))
                    {
                        Entity.VesInsHmAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsHmAmount);
                }
            }
        }

        /// <summary>
        /// Rounded in ExecuteSave together with VesInsHmAmount.
        /// </summary>
        public decimal? VesInsHmDeduct
        {
            get => Entity?.VesInsHmDeduct;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsHmDeduct, value))
                    {
                        Entity.VesInsHmDeduct = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsHmDeduct);
                }
            }
        }

        /// <summary>
        /// Rounded only in ExecuteSave; until then, bound controls show the unrounded value.
        /// </summary>
        public decimal? VesInsIncrValue
        {
            get => Entity?.VesInsIncrValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsIncrValue, value))
                    {
                        Entity.VesInsIncrValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsIncrValue);
                }
            }
        }

        public decimal? VesInsLhAmount
        {
            get => Entity?.VesInsLhAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsLhAmount, value))
                    {
                        Entity.VesInsLhAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsLhAmount);
                }
            }
        }

        /// <summary>
        /// Rounded on save like the other amounts. Nothing here multiplies it by VesInsLhDays or
        /// checks it against VesInsLhAmount.
        /// </summary>
        public decimal? VesInsLhDaily
        {
            get => Entity?.VesInsLhDaily;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsLhDaily, value))
                    {
                        Entity.VesInsLhDaily = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsLhDaily);
                }
            }
        }

        /// <summary>
        /// An integer day count, so ExecuteSave's two-place rounding does not touch it.
        /// </summary>
        public int? VesInsLhDays
        {
            get => Entity?.VesInsLhDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsLhDays, value))
                    {
                        Entity.VesInsLhDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsLhDays);
                }
            }
        }

        /// <summary>
        /// This one is an int? rather than a decimal and is not among the values ExecuteSave
        /// rounds.
        /// </summary>
        public int? VesInsLhDeduct
        {
            get => Entity?.VesInsLhDeduct;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsLhDeduct, value))
                    {
                        Entity.VesInsLhDeduct = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsLhDeduct);
                }
            }
        }

        /// <summary>
        /// Rounded to two places in ExecuteSave.
        /// </summary>
        public decimal? VesInsTlv
        {
            get => Entity?.VesInsTlv;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsTlv, value))
                    {
                        Entity.VesInsTlv = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsTlv);
                }
            }
        }

        /// <summary>
        /// Required by CreateValidationRules, where only null fails. DateTime equality compares
        /// ticks and ignores Kind, so assigning the same ticks with only a different Kind is not a
        /// change and the stored Kind is kept.
        /// </summary>
        public DateTime? VesInsValid
        {
            get => Entity?.VesInsValid;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsValid, value))
                    {
                        Entity.VesInsValid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsValid);
                }
            }
        }

        /// <summary>
        /// Rounded to two places in ExecuteSave, like the other insurance amounts.
        /// </summary>
        public decimal? VesInsWarRisk
        {
            get => Entity?.VesInsWarRisk;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesInsWarRisk, value))
                    {
                        Entity.VesInsWarRisk = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesInsWarRisk);
                }
            }
        }

        /// <summary>
        /// Three-state flag with no dependent logic in this class.
        /// </summary>
        public bool? VesIsProjectCargoRequired
        {
            get => Entity?.VesIsProjectCargoRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesIsProjectCargoRequired, value))
                    {
                        Entity.VesIsProjectCargoRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesIsProjectCargoRequired);
                }
            }
        }

        /// <summary>
        /// Date pass-through whose change check ignores Kind, as for VesInsValid.
        /// </summary>
        public DateTime? VesIwsDate
        {
            get => Entity?.VesIwsDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesIwsDate, value))
                    {
                        Entity.VesIwsDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesIwsDate);
                }
            }
        }

        /// <summary>
        /// Rounded on each real change and checked by the keel-to-top-hatchcover rule, whose range
        /// 0.01 to 999999 rejects 0. Example: entering 0.005 stores 0, because the float nearest
        /// 0.005 lies just below it and rounds down, and 0 then fails the rule.
        /// </summary>
        public float? VesKeelHatchcover
        {
            get => Entity?.VesKeelHatchcover;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesKeelHatchcover, value))
                    {
                        Entity.VesKeelHatchcover = value;
                        // Marked dirty before rounding, so a change that rounds back to the stored
                        // value still marks the entity dirty.
                        AddConditionalIsDirty();
                        // Runs before the notice, so the view shows the rounded value.
                        OnVesKeelHatchcoverChanged();
                    }

                    RaisePropertyChanged(() => VesKeelHatchcover);
                }
            }
        }

        /// <summary>
        /// Rounded on change and checked by the keel-to-masthead rule, 0.01 to 999999. No rule
        /// compares it with VesKeelHatchcover, so a masthead height below the hatchcover height
        /// passes.
        /// </summary>
        public float? VesKeelMasthead
        {
            get => Entity?.VesKeelMasthead;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesKeelMasthead, value))
                    {
                        Entity.VesKeelMasthead = value;
                        AddConditionalIsDirty();
                        // Runs before the notice, so the view shows the rounded value.
                        OnVesKeelMastheadChanged();
                    }

                    RaisePropertyChanged(() => VesKeelMasthead);
                }
            }
        }

        /// <summary>
        /// Date pass-through with the same Kind-blind equality as VesInsValid.
        /// </summary>
        public DateTime? VesLatestVersionInstalledDate
        {
            get => Entity?.VesLatestVersionInstalledDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesLatestVersionInstalledDate, value))
                    {
                        Entity.VesLatestVersionInstalledDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesLatestVersionInstalledDate);
                }
            }
        }

        /// <summary>
        /// The manifold counts are separate fields, and nothing here keeps VesNoOfManifolds equal
        /// to the fore and aft counts added together.
        /// </summary>
        public int? VesNoOfAftManifolds
        {
            get => Entity?.VesNoOfAftManifolds;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNoOfAftManifolds, value))
                    {
                        Entity.VesNoOfAftManifolds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNoOfAftManifolds);
                }
            }
        }

        public int? VesNoOfAssignedVessels
        {
            get => Entity?.VesNoOfAssignedVessels;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNoOfAssignedVessels, value))
                    {
                        Entity.VesNoOfAssignedVessels = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNoOfAssignedVessels);
                }
            }
        }

        /// <summary>
        /// Integer pass-through with no range rule.
        /// </summary>
        public int? VesNoOfCabins
        {
            get => Entity?.VesNoOfCabins;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNoOfCabins, value))
                    {
                        Entity.VesNoOfCabins = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNoOfCabins);
                }
            }
        }

        public int? VesNoOfDeck
        {
            get => Entity?.VesNoOfDeck;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNoOfDeck, value))
                    {
                        Entity.VesNoOfDeck = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNoOfDeck);
                }
            }
        }

        public int? VesNoOfForeManifolds
        {
            get => Entity?.VesNoOfForeManifolds;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNoOfForeManifolds, value))
                    {
                        Entity.VesNoOfForeManifolds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNoOfForeManifolds);
                }
            }
        }

        /// <summary>
        /// Not derived from VesNoOfForeManifolds and VesNoOfAftManifolds, so the three values can
        /// disagree.
        /// </summary>
        public int? VesNoOfManifolds
        {
            get => Entity?.VesNoOfManifolds;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNoOfManifolds, value))
                    {
                        Entity.VesNoOfManifolds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNoOfManifolds);
                }
            }
        }

        public int? VesNoOfPassengers
        {
            get => Entity?.VesNoOfPassengers;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNoOfPassengers, value))
                    {
                        Entity.VesNoOfPassengers = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNoOfPassengers);
                }
            }
        }

        /// <summary>
        /// Each engine and generator count is an independent int?; nothing here adds them up or
        /// ties VesNumOfBoilerGenerator to VesBoilerPerDayConsumption.
        /// </summary>
        public int? VesNumOfBoilerGenerator
        {
            get => Entity?.VesNumOfBoilerGenerator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfBoilerGenerator, value))
                    {
                        Entity.VesNumOfBoilerGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfBoilerGenerator);
                }
            }
        }

        public int? VesNumOfDieselGenerator
        {
            get => Entity?.VesNumOfDieselGenerator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfDieselGenerator, value))
                    {
                        Entity.VesNumOfDieselGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfDieselGenerator);
                }
            }
        }

        public int? VesNumOfFreshWaterGenerator
        {
            get => Entity?.VesNumOfFreshWaterGenerator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfFreshWaterGenerator, value))
                    {
                        Entity.VesNumOfFreshWaterGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfFreshWaterGenerator);
                }
            }
        }

        public int? VesNumOfIgs
        {
            get => Entity?.VesNumOfIgs;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfIgs, value))
                    {
                        Entity.VesNumOfIgs = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfIgs);
                }
            }
        }

        public int? VesNumOfIncinerationGenerator
        {
            get => Entity?.VesNumOfIncinerationGenerator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfIncinerationGenerator, value))
                    {
                        Entity.VesNumOfIncinerationGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfIncinerationGenerator);
                }
            }
        }

        /// <summary>
        /// No range check; 0, negative values and null are all stored.
        /// </summary>
        public int? VesNumOfMainEngine
        {
            get => Entity?.VesNumOfMainEngine;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfMainEngine, value))
                    {
                        Entity.VesNumOfMainEngine = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfMainEngine);
                }
            }
        }

        public int? VesNumOfShaftGenerator
        {
            get => Entity?.VesNumOfShaftGenerator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfShaftGenerator, value))
                    {
                        Entity.VesNumOfShaftGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfShaftGenerator);
                }
            }
        }

        public int? VesNumOfTurboGenerator
        {
            get => Entity?.VesNumOfTurboGenerator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesNumOfTurboGenerator, value))
                    {
                        Entity.VesNumOfTurboGenerator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNumOfTurboGenerator);
                }
            }
        }

        /// <summary>
        /// Stored and notified only; no member in this class reads it back or checks its range.
        /// </summary>
        public int? VesProfileAttachmentSizeLimitInKb
        {
            get => Entity?.VesProfileAttachmentSizeLimitInKb;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesProfileAttachmentSizeLimitInKb, value))
                    {
                        Entity.VesProfileAttachmentSizeLimitInKb = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesProfileAttachmentSizeLimitInKb);
                }
            }
        }

        public decimal? VesRchemicalTanker
        {
            get => Entity?.VesRchemicalTanker;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesRchemicalTanker, value))
                    {
                        Entity.VesRchemicalTanker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesRchemicalTanker);
                }
            }
        }

        /// <summary>
        /// Decimal pass-through; the CII flags above do not control whether it can be set.
        /// </summary>
        public decimal? VesReferenceCii
        {
            get => Entity?.VesReferenceCii;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesReferenceCii, value))
                    {
                        Entity.VesReferenceCii = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesReferenceCii);
                }
            }
        }

        public decimal? VesSfocvalue
        {
            get => Entity?.VesSfocvalue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesSfocvalue, value))
                    {
                        Entity.VesSfocvalue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesSfocvalue);
                }
            }
        }

        /// <summary>
        /// A float speed with no rounding hook and no rule, unlike VesSpeedLoad.
        /// </summary>
        public float? VesSpeedBall
        {
            get => Entity?.VesSpeedBall;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesSpeedBall, value))
                    {
                        Entity.VesSpeedBall = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesSpeedBall);
                }
            }
        }

        /// <summary>
        /// Rounded on change and checked by the "Design consumption speed" rule, where 0 is allowed
        /// and any other value must lie from 0.01 to 99. Example: 99.004 rounds to 99 and passes,
        /// while 99.006 rounds to 99.01 and fails.
        /// </summary>
        public float? VesSpeedLoad
        {
            get => Entity?.VesSpeedLoad;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesSpeedLoad, value))
                    {
                        Entity.VesSpeedLoad = value;
                        AddConditionalIsDirty();
                        // Runs before the notice, so the view shows the rounded value.
                        OnVesSpeedLoadChanged();
                    }

                    RaisePropertyChanged(() => VesSpeedLoad);
                }
            }
        }

        public decimal? VesStstankerValue
        {
            get => Entity?.VesStstankerValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesStstankerValue, value))
                    {
                        Entity.VesStstankerValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesStstankerValue);
                }
            }
        }

        /// <summary>
        /// Backs InsurancePlacedByList, whose items share VesInsBy's enum type; Cleanup cleans its
        /// items and then nulls it.
        /// </summary>
        private SpecialisedObservableCollection<VesselInsurancePlacedBy> _insurancePlacedByList;
        #endregion
        /// <summary>
        /// Backing fields for the four company pickers. BindLookControls assigns them through their
        /// properties, and Cleanup cleans each one and nulls it.
        /// </summary>
        private CompanyLookupControlViewModel _brokerLookup;
        private CompanyLookupControlViewModel _hullLookup;
        private CompanyLookupControlViewModel _pIClubLookup;
        private CompanyLookupControlViewModel _fDDClubLookup;
        /// <summary>
        /// View-model state only: it is not stored in Entity and marks nothing dirty. While true,
        /// it makes LmrId required.
        /// </summary>
        private bool _isVesselLeavingManagement;

        /// <summary>
        /// Rounds the fuel-oil consumption to two decimals after each real change. The setter calls
        /// this only after the value has changed. It writes Entity directly rather than the
        /// property, so it does not re-enter the setter or mark the entity dirty a second time. For
        /// example, 12.3456 becomes 12.35. The float is widened to double, rounded with banker's
        /// rounding and cast back, so the stored float can still differ slightly from the decimal
        /// shown.
        /// </summary>
        private void OnVesConsFoChanged()
        {
            // A null value stays null; only a present value is rounded.
            if (Entity.VesConsFo.HasValue)
            {
                Entity.VesConsFo = (float)Math.Round(Entity.VesConsFo.Value, 2);
            }
        }

        /// <summary>
        /// Rounds to two decimals, the same way as OnVesConsFoChanged. For example, 2.125 becomes
        /// 2.12 under banker's rounding.
        /// </summary>
        private void OnVesKeelHatchcoverChanged()
        {
            if (Entity.VesKeelHatchcover.HasValue)
            {
                Entity.VesKeelHatchcover = (float)Math.Round(Entity.VesKeelHatchcover.Value, 2);
            }
        }

        /// <summary>
        /// Rounds to two decimals, the same way as OnVesConsFoChanged.
        /// </summary>
        private void OnVesKeelMastheadChanged()
        {
            // Example: 25.678 becomes 25.68, and a value already at two places, such as 25.5, is
            // written back unchanged.
            if (Entity.VesKeelMasthead.HasValue)
            {
                Entity.VesKeelMasthead = (float)Math.Round(Entity.VesKeelMasthead.Value, 2);
            }
        }

        /// <summary>
        /// Rounds to two decimals, the same way as OnVesConsFoChanged.
        /// </summary>
        private void OnVesSpeedLoadChanged()
        {
            // Skips null, so a cleared speed stays null, and the speed rule then passes because
            // comparisons with null are false.
            if (Entity.VesSpeedLoad.HasValue)
            {
                Entity.VesSpeedLoad = (float)Math.Round(Entity.VesSpeedLoad.Value, 2);
            }
        }

        /// <summary>
        /// Insurance-tab rules: both fields are required, and only a null value fails.
        /// </summary>
        public void CreateValidationRules()
        {
            // Each rule pairs a property with a message function that returns an empty string when
            // the value is valid. VesInsBy fails only while null, so any enum value, including 0,
            // passes.
            AddPropertyValidation(() => VesInsBy, () => !VesInsBy.HasValue ? $"Insurance placed by cannot not be blank." : string.Empty);
            // Any date, past or future, passes; only a missing date fails.
            AddPropertyValidation(() => VesInsValid, () => !VesInsValid.HasValue ? $"Insurance details valid on cannot be blank." : string.Empty);
        }

        /// <summary>
        /// A leaving-management reason is required only while IsVesselLeavingManagement is true.
        /// Whitespace counts as blank.
        /// </summary>
        public void CreateGeneralTabValidationRules()
        {
            // While the flag is false, any LmrId passes, including null. The
            // IsVesselLeavingManagement setter raises a notice only for itself, not for LmrId.
            AddPropertyValidation(() => LmrId, () => IsVesselLeavingManagement && string.IsNullOrWhiteSpace(LmrId) ? $"Reason for leaving management is required." : string.Empty);
        }

        /// <summary>
        /// Range rules. A null value never fails here, because comparisons on a null nullable float
        /// are false. Zero fails the keel heights but passes the fuel-consumption and speed rules,
        /// which treat 0 as "not entered".
        /// </summary>
        public void GenerateValidationRules()
        {
            // The range is 0.01 to 999999 inclusive, so 0 and negative values fail.
            AddPropertyValidation(() => VesKeelMasthead, () => VesKeelMasthead < 0.01f || VesKeelMasthead > 999999f ? $"{"Keel to masthead height"} should be between 0.01 and 999999.00." : string.Empty);
            // Same bounds as the masthead rule. The setter rounds first, so a float just under
            // 0.01 can pass: entering 0.0051 stores 0.01, which is not below 0.01f.
            AddPropertyValidation(() => VesKeelHatchcover, () => VesKeelHatchcover < 0.01f || VesKeelHatchcover > 999999f ? $"{"Keel to top hatchcover"} should be between 0.01 and 999999.00." : string.Empty);
            // A value of 0 is allowed. Any other value must be from 0.01 to 999 inclusive.
            AddPropertyValidation(() => VesConsFo, () => VesConsFo != 0 && (VesConsFo < 0.01f || VesConsFo > 999f) ? $"{"Design consumption"} should be between 0.01 and 999.00." : string.Empty);
            // A value of 0 is allowed. Any other value must be from 0.01 to 99 inclusive.
            AddPropertyValidation(() => VesSpeedLoad, () => VesSpeedLoad != 0 && (VesSpeedLoad < 0.01f || VesSpeedLoad > 99f) ? $"{"Design consumption speed"} should be between 0.01 and 99.00." : string.Empty);
        }

        /// <summary>
        /// Builds the four company pickers and preselects each one from the currently stored
        /// company. Each picker's initial parameter item is created only when a stored id or a
        /// loaded company exists. That is why the id and name assignments below can rely on it
        /// being non-null.
        /// </summary>
        private void BindLookControls()
        {
            // The id comes from the stored key and the name from the loaded related company.
            // Either one can be missing without the other.
            CompanySearchResponse companyInsuranceBrokerResponse = null; if (!string.IsNullOrWhiteSpace(this.VesInsBroker) || CompanyInsuranceBroker != null)
            {
                // Created when either source exists, so the id and name assignments that follow
                // have an object to fill. Example: VesInsBroker "B1" with no loaded company gives
                // CompanyId "B1" and a null name; a loaded company with a blank VesInsBroker gives
                // a name and a null id; with neither, the parameters carry a null SelectedItem.
                companyInsuranceBrokerResponse = new CompanySearchResponse();
            }
            if (!string.IsNullOrWhiteSpace(this.VesInsBroker))
            {
                // Reached only when the response was created above, so it is not null here.
                companyInsuranceBrokerResponse.CompanyId = this.VesInsBroker;
            }
            // Only the name is taken from the loaded company. Its CmpId is not compared with
            // VesInsBroker, so if the two disagree the id and name here come from different
            // companies.
            if (CompanyInsuranceBroker != null)
            {
                companyInsuranceBrokerResponse.CompanyName = this.CompanyInsuranceBroker.CmpName;
            }
            var brokerLookupParameters = new CompanyLookupParameters()
            {
                CompanyType = CompanyTypeEnum.Broker,
                SelectedItem = companyInsuranceBrokerResponse,
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Broker },
            };
            // Selection changes are passed back through BrokerLookupOnSelectedItemChanged, which
            // writes VesInsBroker.
            this.BrokerLookup = new CompanyLookupControlViewModel(this.NavigationContext, brokerLookupParameters, BrokerLookupOnSelectedItemChanged, false);
            // The picker was just created, so this branch runs on each call and sets SelectedItem
            // over the item passed in the parameters.
            if (BrokerLookup != null)
            {
                // The full selected item, including address and country, is available only when
                // the related company is loaded. Otherwise the picker is cleared even if a stored
                // id exists.
                if (CompanyInsuranceBroker != null)
                {
                    // This full item takes its id from CmpId rather than VesInsBroker. Country is
                    // read only when the company has one loaded; CntId is still copied, so
                    // CountryId can be set while Country is null.
                    BrokerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyId = this.CompanyInsuranceBroker.CmpId,
                        CompanyName = this.CompanyInsuranceBroker.CmpName,
                        Address = this.CompanyInsuranceBroker.CmpAddr,
                        CountryId = this.CompanyInsuranceBroker.CntId,
                        Country = this.CompanyInsuranceBroker.Country != null ? this.CompanyInsuranceBroker.Country.CntDesc : null
                    });
                }
                else
                {
                    BrokerLookup.SelectedItem = null;
                }
            }

            // Same pattern as the broker picker, for the hull and machinery lead underwriter.
            CompanySearchResponse companyHullMachineryLeadResponse = null; if (!string.IsNullOrWhiteSpace(this.VesInsHmlead) || CompanyHullMachineryLead != null)
            {
                // As for the broker, created only when VesInsHmlead or CompanyHullMachineryLead is
                // present.
                companyHullMachineryLeadResponse = new CompanySearchResponse();
            }
            if (!string.IsNullOrWhiteSpace(this.VesInsHmlead))
            {
                companyHullMachineryLeadResponse.CompanyId = this.VesInsHmlead;
            }
            if (CompanyHullMachineryLead != null)
            {
                // Name only; the stored VesInsHmlead id is kept even if it differs from
                // CompanyHullMachineryLead.CmpId.
                companyHullMachineryLeadResponse.CompanyName = this.CompanyHullMachineryLead.CmpName;
            }
            var hullLookupParameters = new CompanyLookupParameters()
            {
                CompanyType = CompanyTypeEnum.UnderwriterHullMachineryLead,
                SelectedItem = companyHullMachineryLeadResponse,
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.UnderwriterHullMachineryLead },
            };
            // Selection changes come back through HullLookupOnSelectedItemChanged, which writes
            // VesInsHmlead.
            this.HullLookup = new CompanyLookupControlViewModel(this.NavigationContext, hullLookupParameters, HullLookupOnSelectedItemChanged, false);
            if (HullLookup != null)
            {
                if (CompanyHullMachineryLead != null)
                {
                    // Built from the loaded related company, so its id is CmpId and not
                    // VesInsHmlead.
                    HullLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyId = this.CompanyHullMachineryLead.CmpId,
                        CompanyName = this.CompanyHullMachineryLead.CmpName,
                        Address = this.CompanyHullMachineryLead.CmpAddr,
                        CountryId = this.CompanyHullMachineryLead.CntId,
                        Country = this.CompanyHullMachineryLead.Country != null ? this.CompanyHullMachineryLead.Country.CntDesc : null
                    });
                }
                else
                {
                    HullLookup.SelectedItem = null;
                }
            }

            // The PIClub data is read from the related Vessel rather than from this entity, so
            // with no Vessel the response stays null and the picker is not seeded.
            CompanySearchResponse pIClubResponse = null; if (this.Vessel != null)
            {
                // Runs only when a Vessel is present; the two assignments below rely on the
                // response created here.
                if (!string.IsNullOrWhiteSpace(this.Vessel.VesPiclub) || Vessel.InsuranceCompany != null)
                {
                    pIClubResponse = new CompanySearchResponse();
                }
                if (!string.IsNullOrWhiteSpace(this.Vessel.VesPiclub))
                {
                    pIClubResponse.CompanyId = this.Vessel.VesPiclub;
                }
                if (this.Vessel.InsuranceCompany != null)
                {
                    pIClubResponse.CompanyName = this.Vessel.InsuranceCompany.CmpName;
                }
            }

            // SelectedItem is null when there is no Vessel or when the Vessel has neither a
            // VesPiclub id nor an InsuranceCompany.
            var pIClubLookupParameters = new CompanyLookupParameters()
            {
                CompanyType = CompanyTypeEnum.Pandi,
                SelectedItem = pIClubResponse,
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Pandi },
            };
            // Its callback writes to Vessel.VesPiclub, not to a field of this entity.
            this.PIClubLookup = new CompanyLookupControlViewModel(this.NavigationContext, pIClubLookupParameters, PIClubLookupOnSelectedItemChanged, false);
            if (PIClubLookup != null)
            {
                // Both checks are needed. InsuranceCompany is read through Vessel, which may be
                // null.
                if (this.Vessel != null && Vessel.InsuranceCompany != null)
                {
                    PIClubLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyId = this.Vessel.InsuranceCompany.CmpId,
                        CompanyName = this.Vessel.InsuranceCompany.CmpName,
                        Address = this.Vessel.InsuranceCompany.CmpAddr,
                        CountryId = this.Vessel.InsuranceCompany.CntId,
                        Country = this.Vessel.InsuranceCompany.Country != null ? this.Vessel.InsuranceCompany.Country.CntDesc : null
                    });
                }
                else
                {
                    PIClubLookup.SelectedItem = null;
                }
            }

            // Same pattern again, for VesInsFddclub and CompanyFDDClub.
            CompanySearchResponse fDDClubResponse = null; if (!string.IsNullOrWhiteSpace(this.VesInsFddclub) || CompanyFDDClub != null)
            {
                fDDClubResponse = new CompanySearchResponse();
            }
            if (!string.IsNullOrWhiteSpace(this.VesInsFddclub))
            {
                fDDClubResponse.CompanyId = this.VesInsFddclub;
            }
            if (CompanyFDDClub != null)
            {
                fDDClubResponse.CompanyName = this.CompanyFDDClub.CmpName;
            }
            // Given the same Pandi company type as the PIClub picker, so both pickers get
            // identical type settings.
            var fDDClubLookupParameters = new CompanyLookupParameters()
            {
                CompanyType = CompanyTypeEnum.Pandi,
                SelectedItem = fDDClubResponse,
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Pandi },
            };
            // Selection changes return through FDDClubLookupOnSelectedItemChanged, which writes
            // VesInsFddclub.
            this.FDDClubLookup = new CompanyLookupControlViewModel(this.NavigationContext, fDDClubLookupParameters, FDDClubLookupOnSelectedItemChanged, false);
            if (FDDClubLookup != null)
            {
                if (CompanyFDDClub != null)
                {
                    FDDClubLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyId = this.CompanyFDDClub.CmpId,
                        CompanyName = this.CompanyFDDClub.CmpName,
                        Address = this.CompanyFDDClub.CmpAddr,
                        CountryId = this.CompanyFDDClub.CntId,
                        Country = this.CompanyFDDClub.Country != null ? this.CompanyFDDClub.Country.CntDesc : null
                    });
                }
                else
                {
                    FDDClubLookup.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Copies the chosen company id into VesInsBroker. A cleared selection, or one with an
        /// empty id, stores null.
        /// </summary>
        private void BrokerLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // With no Entity the selection is ignored; the VesInsBroker setter would do nothing in
            // that case anyway.
            if (Entity != null)
            {
                // An empty CompanyId is treated as no selection, so a blank key is never stored.
                if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                {
                    // Written through the wrapper property, so a real change marks the entity
                    // dirty and raises a notice. CompanyInsuranceBroker is not updated to match
                    // the new id.
                    VesInsBroker = selectedItem.Entity.CompanyId;
                }
                else
                {
                    // Null rather than empty, so a cleared picker and a field that was never set
                    // both read as null.
                    VesInsBroker = null;
                }
            }
        }

        /// <summary>
        /// Copies the chosen company id into VesInsHmlead, or null when the selection is cleared or
        /// empty.
        /// </summary>
        private void HullLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (Entity != null)
            {
                if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                {
                    // Through the property, so only a different id marks the entity dirty;
                    // CompanyHullMachineryLead is left as it was.
                    VesInsHmlead = selectedItem.Entity.CompanyId;
                }
                else
                {
                    VesInsHmlead = null;
                }
            }
        }

        /// <summary>
        /// Copies the chosen company id into VesInsFddclub, or null when the selection is cleared
        /// or empty.
        /// </summary>
        private void FDDClubLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (Entity != null)
            {
                if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                {
                    // Through the property, so re-picking the same company marks nothing dirty.
                    VesInsFddclub = selectedItem.Entity.CompanyId;
                }
                else
                {
                    VesInsFddclub = null;
                }
            }
        }

        /// <summary>
        /// Writes the club to the related Vessel's VesPiclub. Nothing is written when this entity
        /// has no Vessel loaded.
        /// </summary>
        private void PIClubLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Entity.Vessel and this.Vessel are the same reference, so this check gives the writes
            // below a target.
            if (Entity != null && Entity.Vessel != null)
            {
                if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                {
                    // Writes straight to the VesselEntity, not through a setter of this view
                    // model, so this write does not call AddConditionalIsDirty or
                    // RaisePropertyChanged here.
                    this.Vessel.VesPiclub = selectedItem.Entity.CompanyId;
                }
                else
                {
                    this.Vessel.VesPiclub = null;
                }
            }
        }

        /// <summary>
        /// Rounds the insurance amounts to two decimal places before saving. Math.Round defaults to
        /// banker's rounding, so 1000.125 becomes 1000.12 and 1000.135 becomes 1000.14.
        /// Convert.ToDecimal turns a null amount into 0, so an empty amount field is written back
        /// as 0.00 rather than null.
        /// </summary>
        protected override async Task<UpdateResponse<VesselExtraInfoEntity>> ExecuteSave(VesselExtraInfoEntity entity, CancellationToken token)
        {
            // The response is created before the null check, and this same object is returned
            // whether or not entity is null.
            var response = new UpdateResponse<VesselExtraInfoEntity>();
            if (entity != null)
            {
                // The rounded values are read from the bound Entity and written onto the entity
                // passed in to be saved.
                entity.VesInsHmAmount = Math.Round(Convert.ToDecimal(Entity.VesInsHmAmount), 2);
                // Each amount is read from Entity, converted and rounded on its own, and none
                // depends on another, so their order does not matter. Example: a bound 250.005 is
                // saved as 250.00, because the 5 rounds toward the even 0, while 250.015 becomes
                // 250.02.
                entity.VesInsIncrValue = Math.Round(Convert.ToDecimal(Entity.VesInsIncrValue), 2);
                entity.VesInsTlv = Math.Round(Convert.ToDecimal(Entity.VesInsTlv), 2);
                entity.VesInsHmDeduct = Math.Round(Convert.ToDecimal(Entity.VesInsHmDeduct), 2);
                entity.VesInsWarRisk = Math.Round(Convert.ToDecimal(Entity.VesInsWarRisk), 2);
                entity.VesInsLhAmount = Math.Round(Convert.ToDecimal(Entity.VesInsLhAmount), 2);
                // VesInsLhDays and VesInsLhDeduct are int? and are left out of this rounding. If
                // entity is not the bound Entity, the view keeps showing the unrounded amounts.
                entity.VesInsLhDaily = Math.Round(Convert.ToDecimal(Entity.VesInsLhDaily), 2);
                try
                {

                }
                catch (OperationCanceledException) { }
            }
            return response;
        }

        /// <summary>
        /// Releases the pickers and the placed-by list before the base cleanup. Each member is
        /// nulled, so a second call does nothing.
        /// </summary>
        public override void Cleanup()
        {
            // Each picker gets its own Cleanup before the reference is dropped. Setting the
            // property to null also raises its change notice, so bindings see the picker go.
            if (BrokerLookup != null)
            {
                BrokerLookup.Cleanup();
                BrokerLookup = null;
            }

            if (HullLookup != null)
            {
                HullLookup.Cleanup();
                HullLookup = null;
            }

            if (PIClubLookup != null)
            {
                PIClubLookup.Cleanup();
                PIClubLookup = null;
            }

            if (FDDClubLookup != null)
            {
                FDDClubLookup.Cleanup();
                FDDClubLookup = null;
            }

            if (InsurancePlacedByList != null)
            {
                // The items are cleaned up before Clear, because Clear removes the collection's
                // references to them.
                InsurancePlacedByList.CleanupItems();
                InsurancePlacedByList.Clear();
                InsurancePlacedByList.Cleanup();
                // Nulled through the property, which raises a notice for the binding.
                InsurancePlacedByList = null;
            }

            // The base cleanup runs last, after the pickers and list are released.
            base.Cleanup();
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no equality check and no dirty
        /// mark: every assignment raises a notice, even of the same instance.
        /// </summary>
        public SpecialisedObservableCollection<VesselInsurancePlacedBy> InsurancePlacedByList
        {
            get { return _insurancePlacedByList; }
            set
            {
                _insurancePlacedByList = value;
                RaisePropertyChanged(() => InsurancePlacedByList);
            }
        }

        /// <summary>
        /// Same plain pattern as InsurancePlacedByList. BindLookControls assigns it, and Cleanup
        /// nulls it.
        /// </summary>
        public CompanyLookupControlViewModel BrokerLookup
        {
            get { return _brokerLookup; }
            set
            {
                _brokerLookup = value;
                RaisePropertyChanged(() => BrokerLookup);
            }
        }

        public CompanyLookupControlViewModel HullLookup
        {
            get { return _hullLookup; }
            set
            {
                _hullLookup = value;
                RaisePropertyChanged(() => HullLookup);
            }
        }

        public CompanyLookupControlViewModel PIClubLookup
        {
            get { return _pIClubLookup; }
            set
            {
                _pIClubLookup = value;
                RaisePropertyChanged(() => PIClubLookup);
            }
        }

        public CompanyLookupControlViewModel FDDClubLookup
        {
            get { return _fDDClubLookup; }
            set
            {
                _fDDClubLookup = value;
                RaisePropertyChanged(() => FDDClubLookup);
            }
        }

        /// <summary>
        /// Every assignment raises a notice, even when the value is unchanged.
        /// </summary>
        public bool IsVesselLeavingManagement
        {
            get { return _isVesselLeavingManagement; }
            set
            {
                _isVesselLeavingManagement = value;
                RaisePropertyChanged(() => IsVesselLeavingManagement);
            }
        }

        /// <summary>
        /// Same pattern as the bound properties above, written with explicit null checks;
        /// default(string) is null.
        /// </summary>
        public string LmrId
        {
            get { return Entity != null ? Entity.LmrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LmrId, value))
                    {
                        Entity.LmrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LmrId);
                }
            }
        }

        /// <summary>
        /// Replacing the Vessel marks the entity dirty, but the PIClub picker keeps what
        /// BindLookControls read from the old Vessel until that method runs again.
        /// </summary>
        public VesselEntity Vessel
        {
            get { return Entity != null ? Entity.Vessel : default(VesselEntity); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Vessel, value))
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Vessel);
                }
            }
        }

        /// <summary>
        /// String ids compare by ordinal content, so a change in case only, such as "abc" to "ABC",
        /// counts as a change and marks the entity dirty.
        /// </summary>
        public string VesInsHmlead
        {
            get { return Entity != null ? Entity.VesInsHmlead : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesInsHmlead, value))
                    {
                        Entity.VesInsHmlead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesInsHmlead);
                }
            }
        }

        /// <summary>
        /// Set by FDDClubLookupOnSelectedItemChanged and read by BindLookControls to seed the
        /// picker's id.
        /// </summary>
        public string VesInsFddclub
        {
            get { return Entity != null ? Entity.VesInsFddclub : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesInsFddclub, value))
                    {
                        Entity.VesInsFddclub = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesInsFddclub);
                }
            }
        }

        /// <summary>
        /// Read by BindLookControls for the picker's initial id and written back by
        /// BrokerLookupOnSelectedItemChanged.
        /// </summary>
        public string VesInsBroker
        {
            get { return Entity != null ? Entity.VesInsBroker : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesInsBroker, value))
                    {
                        Entity.VesInsBroker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesInsBroker);
                }
            }
        }

        /// <summary>
        /// Supplies the broker picker's name, address and country. When neither side is null or the
        /// same reference, object.Equals here uses CompanyEntity's own Equals.
        /// </summary>
        public CompanyEntity CompanyInsuranceBroker
        {
            get { return Entity != null ? Entity.CompanyInsuranceBroker : default(CompanyEntity); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyInsuranceBroker, value))
                    {
                        Entity.CompanyInsuranceBroker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyInsuranceBroker);
                }
            }
        }

        /// <summary>
        /// Only BindLookControls reads it. The hull callback writes VesInsHmlead and leaves this
        /// related company as it was.
        /// </summary>
        public CompanyEntity CompanyHullMachineryLead
        {
            get { return Entity != null ? Entity.CompanyHullMachineryLead : default(CompanyEntity); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHullMachineryLead, value))
                    {
                        Entity.CompanyHullMachineryLead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHullMachineryLead);
                }
            }
        }

        /// <summary>
        /// When loaded, it supplies the FDDClub picker's full selected item; otherwise that picker
        /// starts cleared.
        /// </summary>
        public CompanyEntity CompanyFDDClub
        {
            get { return Entity != null ? Entity.CompanyFDDClub : default(CompanyEntity); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyFDDClub, value))
                    {
                        Entity.CompanyFDDClub = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDDClub);
                }
            }
        }
    }
}
