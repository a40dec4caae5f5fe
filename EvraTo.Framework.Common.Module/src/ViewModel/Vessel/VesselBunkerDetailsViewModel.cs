/*
 * Wraps a VesselBunkerDetails entity for binding, with write-through setters that mark the wrapper
 * dirty and raise notification. It keeps the weight in step with volume and density: a new
 * BntCapacity is rounded to two decimals and recomputes BntWeight, and a new BntSg recomputes it
 * too. Validation rules are picked once, when CreateValidations runs, from the current
 * VlkIdBunkerType. Fresh water, LPG and every other type each get their own required fields and
 * ranges. The constructor taking a vessel id and oil type fills those in before registering the
 * rules, so the type is known when the branch is chosen.
 */
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselBunkerDetailsViewModel : BaseEntityWrapper<VesselBunkerDetails>
    {
        /// <summary>
        /// Read by the BntName rule, which reports an existing compartment name while this is true.
        /// </summary>
        private bool _isDuplicate;
        #region Properties

        public bool IsDuplicate
        {
            get => _isDuplicate;
            set => Set(() => IsDuplicate, ref _isDuplicate, value);
        }

        /// <summary>
        /// Uses the same setter pattern as the other entity properties. The setter is ignored while
        /// Entity is null, and the Changing hook may rewrite the value. Only a real change is
        /// stored, marks the wrapper dirty and runs the Changed hook, but the notification is
        /// raised either way.
        /// </summary>
        public string BntId
        {
            get => Entity?.BntId;
            set
            {
                if (Entity != null)
                {
                    OnBntIdChanging(ref value);
                    if (!object.Equals(Entity.BntId, value))
                    {
                        Entity.BntId = value;
                        AddConditionalIsDirty();
                        OnBntIdChanged();
                    }
                    RaisePropertyChanged(() => BntId);
                }
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string BntName
        {
            get => Entity?.BntName;
            set
            {
                if (Entity != null)
                {
                    OnBntNameChanging(ref value);
                    if (!object.Equals(Entity.BntName, value))
                    {
                        Entity.BntName = value;
                        AddConditionalIsDirty();
                        OnBntNameChanged();
                    }
                    RaisePropertyChanged(() => BntName);
                }
            }
        }

        public string VlkIdBunkerSubType
        {
            get => Entity?.VlkIdBunkerSubType;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdBunkerSubTypeChanging(ref value);
                    if (!object.Equals(Entity.VlkIdBunkerSubType, value))
                    {
                        Entity.VlkIdBunkerSubType = value;
                        AddConditionalIsDirty();
                        OnVlkIdBunkerSubTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdBunkerSubType);
                }
            }
        }

        /// <summary>
        /// This value decides which validation set CreateValidations registers, so it must be in
        /// place before that call.
        /// </summary>
        public string VlkIdBunkerType
        {
            get => Entity?.VlkIdBunkerType;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdBunkerTypeChanging(ref value);
                    if (!object.Equals(Entity.VlkIdBunkerType, value))
                    {
                        Entity.VlkIdBunkerType = value;
                        AddConditionalIsDirty();
                        OnVlkIdBunkerTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdBunkerType);
                }
            }
        }

        public string VlkIdFreshWaterType
        {
            get => Entity?.VlkIdFreshWaterType;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdFreshWaterTypeChanging(ref value);
                    if (!object.Equals(Entity.VlkIdFreshWaterType, value))
                    {
                        Entity.VlkIdFreshWaterType = value;
                        AddConditionalIsDirty();
                        OnVlkIdFreshWaterTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdFreshWaterType);
                }
            }
        }

        public string BntType
        {
            get => Entity?.BntType;
            set
            {
                if (Entity != null)
                {
                    OnBntTypeChanging(ref value);
                    if (!object.Equals(Entity.BntType, value))
                    {
                        Entity.BntType = value;
                        AddConditionalIsDirty();
                        OnBntTypeChanged();
                    }
                    RaisePropertyChanged(() => BntType);
                }
            }
        }

        public string VctId
        {
            get => Entity?.VctId;
            set
            {
                if (Entity != null)
                {
                    OnVctIdChanging(ref value);
                    if (!object.Equals(Entity.VctId, value))
                    {
                        Entity.VctId = value;
                        AddConditionalIsDirty();
                        OnVctIdChanged();
                    }
                    RaisePropertyChanged(() => VctId);
                }
            }
        }

        /// <summary>
        /// A missing entity reads as false, since this property is a plain bool while the entity
        /// may be null.
        /// </summary>
        public bool BntDeleted
        {
            get => Entity?.BntDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    OnBntDeletedChanging(ref value);
                    if (!object.Equals(Entity.BntDeleted, value))
                    {
                        Entity.BntDeleted = value;
                        AddConditionalIsDirty();
                        OnBntDeletedChanged();
                    }
                    RaisePropertyChanged(() => BntDeleted);
                }
            }
        }

        /// <summary>
        /// A different density runs OnBntSgChanged, which recomputes BntWeight from the stored
        /// volume and this value.
        /// </summary>
        public decimal? BntSg
        {
            get => Entity?.BntSg;
            set
            {
                if (Entity != null)
                {
                    OnBntSgChanging(ref value);
                    if (!object.Equals(Entity.BntSg, value))
                    {
                        Entity.BntSg = value;
                        AddConditionalIsDirty();
                        OnBntSgChanged();
                    }
                    RaisePropertyChanged(() => BntSg);
                }
            }
        }

        public decimal? BntCapacity
        {
            get => Entity?.BntCapacity;
            set
            {
                if (Entity != null)
                {
                    OnBntCapacityChanging(ref value);
                    if (!object.Equals(Entity.BntCapacity, value))
                    {
                        Entity.BntCapacity = value;
                        AddConditionalIsDirty();
                        OnBntCapacityChanged();
                    }
                    // Raised after OnBntCapacityChanged has rounded Entity.BntCapacity, so
                    // bindings read back the rounded figure; for example, 12.3456 entered shows as
                    // 12.35.
                    RaisePropertyChanged(() => BntCapacity);
                }
            }
        }

        /// <summary>
        /// Normally written by CalculateWeight. A direct assignment is kept as given until the
        /// volume or density changes again.
        /// </summary>
        public decimal? BntWeight
        {
            get => Entity?.BntWeight;
            set
            {
                if (Entity != null)
                {
                    OnBntWeightChanging(ref value);
                    if (!object.Equals(Entity.BntWeight, value))
                    {
                        Entity.BntWeight = value;
                        AddConditionalIsDirty();
                        OnBntWeightChanged();
                    }
                    RaisePropertyChanged(() => BntWeight);
                }
            }
        }

        /// <summary>
        /// Creates a new entity with dirty tracking on from the start.
        /// </summary>
        public VesselBunkerDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity with dirty tracking on from the start.
        /// </summary>
        public VesselBunkerDetailsViewModel(VesselBunkerDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// On this existing-entity path the base gets false plus an extra true instead of the
        /// new-entity arguments. Only OnInitialised runs, so OnCreated is skipped and validations
        /// come from OnInitialised when BntId is set.
        /// </summary>
        public VesselBunkerDetailsViewModel(VesselBunkerDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds an empty VesselBunkerDetails, then runs OnCreated before OnInitialised.
        /// </summary>
        public VesselBunkerDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new VesselBunkerDetails(),context, true, isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Starts from the new-entity constructor, fills in the vessel and fuel type, then
        /// registers validations. A null, empty or whitespace argument leaves the matching field as
        /// the new entity had it.
        /// </summary>
        public VesselBunkerDetailsViewModel(INavigationContext context, string vesselId, string oilType)
           : this(context)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VesId = vesselId;
            }
            if (!string.IsNullOrWhiteSpace(oilType))
            {
                VlkIdBunkerType = oilType;
            }
            // Fresh water gets a density of 1.00, written through the BntSg setter, which also
            // runs CalculateWeight. With no volume yet, the weight comes out as 0.
            if (VlkIdBunkerType == EnumsHelper.GetKeyValue(BunkerFuelType.FreshWater))
            {
                BntSg = 1.00M;
            }
            // Called last so that the fuel type set above selects the branch in CreateValidations.
            CreateValidations();
        }


        /// <summary>
        /// Only an entity whose BntId is already non-null gets its rules here. The
        /// vessel-and-oil-type constructor registers its own rules after setting the fuel type.
        /// </summary>
        public void OnInitialised()
        {
            if (BntId != null)
            {
                CreateValidations();
            }
        }
        #endregion
        partial void OnBntIdChanged();
        partial void OnBntIdChanged()
        {
        }
        partial void OnVesIdChanged();
        partial void OnVesIdChanged()
        {
        }
        partial void OnBntNameChanged();
        partial void OnBntNameChanged()
        {
        }
        partial void OnVlkIdBunkerSubTypeChanged();
        partial void OnVlkIdBunkerSubTypeChanged()
        {
        }
        partial void OnVlkIdBunkerTypeChanged();
        partial void OnVlkIdBunkerTypeChanged()
        {
        }
        partial void OnVlkIdFreshWaterTypeChanged();
        partial void OnVlkIdFreshWaterTypeChanged()
        {
        }
        partial void OnBntTypeChanged();
        partial void OnBntTypeChanged()
        {
        }
        partial void OnVctIdChanged();
        partial void OnVctIdChanged()
        {
        }
        partial void OnBntDeletedChanged();
        partial void OnBntDeletedChanged()
        {
        }

        /// <summary>
        /// Called from the BntCapacity setter after the new value is stored. It rounds through
        /// double to two decimals and writes Entity.BntCapacity directly, so the setter is not
        /// entered again, then recomputes the weight. A null volume skips the rounding and leads to
        /// a weight of 0.
        /// </summary>
        public void OnBntCapacityChanged()
        {
            if (Entity.BntCapacity != null)
            {
                Entity.BntCapacity = (decimal)Math.Round((double)(double)Entity.BntCapacity, 2);
            }
                
            CalculateWeight();
        }
        partial void OnBntSgChanged();
        partial void OnBntSgChanged()
        {
            // A density change only recomputes the weight; the stored density itself is not
            // rounded, only CalculateWeight's local copy.
            CalculateWeight();
        }
        partial void OnBntWeightChanged();
        partial void OnBntWeightChanged()
        {
        }

        /// <summary>
        /// Weight = volume × density × 0.98, rounded to four decimals, where a missing volume or
        /// density counts as 0. For example, volume 100 and density 0.85 give 100 × 0.85 × 0.98 =
        /// 83.3.
        /// </summary>
        private void CalculateWeight()
        {
            // The volume is rounded to two decimals and the density to four, and both are
            // converted to float. The product is therefore computed in binary floating point and
            // may carry tiny errors until the final rounding.
            var capacityInM3 = Entity.BntCapacity == null ? 0.00f : (float)Math.Round(Entity.BntCapacity.Value,2);
            var denstity = Entity.BntSg == null ? 0.0000f : (float)Math.Round(Entity.BntSg.Value,4);

            var weightInMT = Math.Round(capacityInM3 * denstity * .98, 4);

            // Assigned through the BntWeight property, so the new weight is compared, marked dirty
            // and announced like any other edit.
            BntWeight = (decimal)weightInMT;
        }

        /// <summary>
        /// Adds rules with no guard and chooses the branch from VlkIdBunkerType at the moment of
        /// the call; changing the fuel type afterwards does not swap the rules.
        /// </summary>
        private void CreateValidations()
        {
            // A name is required for every fuel type, and the blank message takes precedence over
            // the duplicate message.
            AddPropertyValidation(() => BntName,
                   () => string.IsNullOrWhiteSpace(BntName)
                       ? "Compartment name cannot be blank."
                       : IsDuplicate == true ? "Compartment name already exists." :
                       string.Empty);

            // For fresh water, the water type is required and the volume must lie between 0.01 and
            // 999. No density rule is added; the vessel-and-oil-type constructor sets density to
            // 1.00 instead.
            if (VlkIdBunkerType == EnumsHelper.GetKeyValue(BunkerFuelType.FreshWater))
            {
                AddPropertyValidation(() => VlkIdFreshWaterType,
                       () => string.IsNullOrWhiteSpace(VlkIdFreshWaterType)
                           ? "Fresh water type cannot be blank."
                           : string.Empty);

                // The range is checked before null, so 1000 yields "Volume should be between 0.01
                // to 999." while null yields the blank message.
                AddPropertyValidation(() => BntCapacity,
                    () => BntCapacity != null && (BntCapacity < 0.01M || BntCapacity > 999) ? string.Format("Volume should be between {0} to {1}.", "0.01", "999")
                        : BntCapacity == null ? "Volume cannot be blank." : string.Empty);
            }
            else if (VlkIdBunkerType == EnumsHelper.GetKeyValue(BunkerFuelType.LPG))
            {
                // For LPG, the sub type is required, the volume is limited to 0.01 to 999 and the
                // density to 0.0001 to 5.0000.
                AddPropertyValidation(() => VlkIdBunkerSubType,
                       () => string.IsNullOrWhiteSpace(VlkIdBunkerSubType)
                           ? "LPG type cannot be blank."
                           : string.Empty);


       

                AddPropertyValidation(() => BntCapacity,
                    () => BntCapacity != null && (BntCapacity < 0.01M || BntCapacity > 999) ? string.Format("Volume should be between {0} to {1}.", "0.01", "999")
                        : BntCapacity == null ? "Volume cannot be blank." : string.Empty);

                AddPropertyValidation(() => BntSg, () => BntSg != null && (BntSg < 0.0001M || BntSg > 5.0000M) ? string.Format("Density should be between {0} and {1}.", "0.0001", "5.0000") : BntSg == null ? "Density cannot be blank." : string.Empty);
            }
            else
            {
                // Every other fuel type allows volumes up to 9999, so 1500 passes here but fails
                // under the fresh water or LPG branch.
                AddPropertyValidation(() => BntCapacity,
                    () => BntCapacity != null && (BntCapacity < 0.01M || BntCapacity > 9999) ? string.Format("Volume should be between {0} to {1}.", "0.01", "9999")
                        : BntCapacity == null ? "Volume cannot be blank." : string.Empty);

                // A density of 0 fails with the range message, while a null density gets "Density
                // cannot be blank."
                AddPropertyValidation(() => BntSg, () => BntSg != null && (BntSg < 0.0001M || BntSg > 5.0000M) ? string.Format("Density should be between {0} and {1}.", "0.0001", "5.0000") : BntSg == null ? "Density cannot be blank." : string.Empty);
            }
        }
        /// <summary>
        /// Changing hooks that each setter calls with its incoming value by reference. Under C#
        /// partial-method rules, an unimplemented hook and its calls are removed, so the value
        /// stays unchanged.
        /// </summary>
        partial void OnBntIdChanging(ref string value);
        partial void OnVesIdChanging(ref string value);
        partial void OnBntNameChanging(ref string value);
        partial void OnVlkIdBunkerSubTypeChanging(ref string value);
        partial void OnVlkIdBunkerTypeChanging(ref string value);
        partial void OnVlkIdFreshWaterTypeChanging(ref string value);
        partial void OnBntTypeChanging(ref string value);
        partial void OnVctIdChanging(ref string value);
        partial void OnBntDeletedChanging(ref bool value);
        partial void OnBntSgChanging(ref decimal? value);
        partial void OnBntCapacityChanging(ref decimal? value);
        partial void OnBntWeightChanging(ref decimal? value);
    }
}
