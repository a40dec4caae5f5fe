/*
 * Binds one fuel change-over record to a screen through two kinds of property. The first group
 * keeps its values in private fields of this view model and hands each write to the base Set
 * helper, passing the field by reference, so those accessors never write into Entity. The second
 * group reads and writes straight through to Entity. Each of those setters checks for an entity,
 * writes the value and calls AddConditionalIsDirty only when Object.Equals reports a difference,
 * and then raises a change notification for that property. No property here reads or updates
 * another, so no rule that links two values, such as the from and to grades, is checked in these
 * accessors.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This wraps one RENTEVIAFuelChangeOver for binding. Entity-backed properties read and write
    /// through to Entity and mark the record dirty only on a real change. Field-backed properties
    /// at the top only notify the screen.
    /// </summary>
    public partial class RENTEVIAFuelChangeOverViewModel : BaseEntityWrapper<RENTEVIAFuelChangeOver>
    {

        #region Properties
        /// <summary>
        /// The six visibility flags are independent booleans. Setting one never clears another, so
        /// any combination can be bound, including several steps shown at once or none at all.
        /// </summary>
        public bool IsStartChangeOverVisible
        {
            // Reads only the backing field, so the value does not depend on Entity and stays
            // readable while Entity is null.
            get { return _isStartChangeOverVisible; }
            // Nothing in this setter calls AddConditionalIsDirty directly, so toggling a
            // visibility flag is not recorded as an edit of the entity by this code.
            set { Set(() => IsStartChangeOverVisible, ref  _isStartChangeOverVisible, value); }
        }
        public bool IsCompleteFuelChangeOverVisible
        {
            get { return _isCompleteFuelChangeOverVisible; }
            set { Set(() => IsCompleteFuelChangeOverVisible, ref  _isCompleteFuelChangeOverVisible, value); }
        }
        public bool IsRENTEVIAEntryVisible
        {
            get { return _isRENTEVIAEntryVisible; }
            set { Set(() => IsRENTEVIAEntryVisible, ref  _isRENTEVIAEntryVisible, value); }
        }
        public bool IsRENTEVIAExitVisible
        {
            get { return _isRENTEVIAExitVisible; }
            set { Set(() => IsRENTEVIAExitVisible, ref  _isRENTEVIAExitVisible, value); }
        }
        public bool IsExitChangeOverVisible
        {
            get { return _isExitChangeOverVisible; }
            set { Set(() => IsExitChangeOverVisible, ref  _isExitChangeOverVisible, value); }
        }
        public bool IsCompleteChangeOverVisible
        {
            get { return _isCompleteChangeOverVisible; }
            set { Set(() => IsCompleteChangeOverVisible, ref  _isCompleteChangeOverVisible, value); }
        }
        /// <summary>
        /// The two tank percentages are stored separately. Nothing checks that they add up to 100
        /// or stay between 0 and 100, so a pair such as 70 and 40 is kept exactly as given.
        /// </summary>
        public decimal? TankHSFOPercent
        {
            get { return _tankHSFOPercent; }
            set { Set(() => TankHSFOPercent, ref  _tankHSFOPercent, value); }
        }
        public decimal? TankLSFOPercent
        {
            get { return _tankLSFOPercent; }
            set { Set(() => TankLSFOPercent, ref  _tankLSFOPercent, value); }
        }
        /// <summary>
        /// No ordering is enforced between GeneratorStartDate and BoilerStartDate. Either date may
        /// be earlier, later or null without affecting the other.
        /// </summary>
        public DateTime? GeneratorStartDate
        {
            get { return _generatorStartDate; }
            set { Set(() => GeneratorStartDate, ref  _generatorStartDate, value); }
        }
        /// <summary>
        /// Degree, minute and indicator for each position are three separate values. Nothing here
        /// combines them into one coordinate or checks their ranges, so a minute of 75 or a
        /// negative degree is kept unchanged.
        /// </summary>
        public decimal? GeneratorLongitudeDegree
        {
            get { return _generatorLongitudeDegree; }
            set { Set(() => GeneratorLongitudeDegree, ref  _generatorLongitudeDegree, value); }
        }
        public decimal? GeneratorLongitudeMinute
        {
            get { return _generatorLongitudeMinute; }
            set { Set(() => GeneratorLongitudeMinute, ref  _generatorLongitudeMinute, value); }
        }
        /// <summary>
        /// The indicator is free text. Any string is accepted, including null or an empty one, and
        /// no case folding or trimming is applied before it is stored.
        /// </summary>
        public string GeneratorLongitudeIndicator
        {
            get { return _generatorLongitudeIndicator; }
            set { Set(() => GeneratorLongitudeIndicator, ref  _generatorLongitudeIndicator, value); }
        }
        /// <summary>
        /// The boiler position repeats the generator pattern in its own fields, so editing one
        /// position never copies to or changes the other.
        /// </summary>
        public DateTime? BoilerStartDate
        {
            get { return _boilerStartDate; }
            set { Set(() => BoilerStartDate, ref  _boilerStartDate, value); }
        }
        public decimal? BoilerLongitudeDegree
        {
            get { return _boilerLongitudeDegree; }
            set { Set(() => BoilerLongitudeDegree, ref  _boilerLongitudeDegree, value); }
        }
        public decimal? BoilerLongitudeMinute
        {
            get { return _boilerLongitudeMinute; }
            set { Set(() => BoilerLongitudeMinute, ref  _boilerLongitudeMinute, value); }
        }
        public string BoilerLongitudeIndicator
        {
            get { return _boilerLongitudeIndicator; }
            set { Set(() => BoilerLongitudeIndicator, ref  _boilerLongitudeIndicator, value); }
        }
        /// <summary>
        /// The latitude parts come after the longitude parts but follow the same pattern. Each of
        /// the twelve coordinate values is set on its own.
        /// </summary>
        public decimal? GeneratorLatitudeDegree
        {
            get { return _generatorLatitudeDegree; }
            set { Set(() => GeneratorLatitudeDegree, ref  _generatorLatitudeDegree, value); }
        }
        public decimal? GeneratorLatitudeMinute
        {
            get { return _generatorLatitudeMinute; }
            set { Set(() => GeneratorLatitudeMinute, ref  _generatorLatitudeMinute, value); }
        }
        public string GeneratorLatitudeIndicator
        {
            get { return _generatorLatitudeIndicator; }
            set { Set(() => GeneratorLatitudeIndicator, ref  _generatorLatitudeIndicator, value); }
        }
        public decimal? BoilerLatitudeDegree
        {
            get { return _boilerLatitudeDegree; }
            set { Set(() => BoilerLatitudeDegree, ref  _boilerLatitudeDegree, value); }
        }
        public decimal? BoilerLatitudeMinute
        {
            get { return _boilerLatitudeMinute; }
            set { Set(() => BoilerLatitudeMinute, ref  _boilerLatitudeMinute, value); }
        }
        public string BoilerLatitudeIndicator
        {
            get { return _boilerLatitudeIndicator; }
            set { Set(() => BoilerLatitudeIndicator, ref  _boilerLatitudeIndicator, value); }
        }

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, the getter
        /// returns null, zero or a default, and the setter does nothing and raises no notification,
        /// so a value bound before an entity is present is lost.
        /// </summary>
        public string RENTEVIADetailId
        {
            // The Entity check comes first so that an empty wrapper reads as null instead of
            // throwing a NullReferenceException when it dereferences Entity.
            get
            {
                if (Entity != null)
                {
                    return Entity.RENTEVIADetailId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    // Object.Equals stops an unchanged write, such as a binding pushing back the
                    // same value, from marking the record dirty. For strings the comparison is
                    // ordinal and case-sensitive, and null and an empty string count as different
                    // values.
                    if (!Object.Equals(Entity.RENTEVIADetailId, value))
                    {
                        // The entity is updated before the dirty mark and the notification, so
                        // anything reacting to either already sees the new value through the
                        // getter.
                        Entity.RENTEVIADetailId = value;
                        AddConditionalIsDirty();
                    }

                    // This notification is raised even when the value did not change. Only the
                    // dirty mark depends on the comparison above.
                    RaisePropertyChanged(() => RENTEVIADetailId);
                }
            }
        }

        /// <summary>
        /// The from and to tank grades are separate ids, and nothing checks that they differ.
        /// Assigning the same id to both is accepted and stored.
        /// </summary>
        public string GrdIdFromTank
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdIdFromTank;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    // Writing the current value back, for example the same grade id pushed again
                    // by a selection control, leaves the record unedited but still notifies.
                    if (!Object.Equals(Entity.GrdIdFromTank, value))
                    {
                        Entity.GrdIdFromTank = value;
                        AddConditionalIsDirty();
                    }

                    // The lambda names the property itself, so renaming the property through the
                    // compiler keeps this notification in step with it.
                    RaisePropertyChanged(() => GrdIdFromTank);
                }
            }
        }

        public string GrdIdToTank
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdIdToTank;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdIdToTank, value))
                    {
                        Entity.GrdIdToTank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdIdToTank);
                }
            }
        }

        /// <summary>
        /// TankDetailId and TankStageId are stored independently. Setting one neither resets nor
        /// checks the other.
        /// </summary>
        public string TankDetailId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.TankDetailId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TankDetailId, value))
                    {
                        Entity.TankDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TankDetailId);
                }
            }
        }

        public string TankStageId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.TankStageId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TankStageId, value))
                    {
                        Entity.TankStageId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TankStageId);
                }
            }
        }

        /// <summary>
        /// LatitudeLongitudeId and LatLongStageId form a pair like the tank ids above, and they are
        /// likewise not checked against each other.
        /// </summary>
        public string LatitudeLongitudeId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LatitudeLongitudeId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatitudeLongitudeId, value))
                    {
                        Entity.LatitudeLongitudeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeLongitudeId);
                }
            }
        }

        public string LatLongStageId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LatLongStageId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatLongStageId, value))
                    {
                        Entity.LatLongStageId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatLongStageId);
                }
            }
        }

        /// <summary>
        /// Changing EquipmentTypeId does not clear EquipmentDetailId. A detail id chosen under an
        /// earlier type stays on the entity until it is written separately.
        /// </summary>
        public string EquipmentTypeId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.EquipmentTypeId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EquipmentTypeId, value))
                    {
                        Entity.EquipmentTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentTypeId);
                }
            }
        }

        /// <summary>
        /// The comparison is ordinal. Changing "n" to "N" counts as a real change and marks the
        /// record edited, while writing "N" over "N" does not.
        /// </summary>
        public string LatitudeIndicator
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LatitudeIndicator;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LatitudeIndicator, value))
                    {
                        Entity.LatitudeIndicator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeIndicator);
                }
            }
        }

        /// <summary>
        /// This is the indicator paired with LongitudeDegree and LongitudeMinute, named as the
        /// entity names it.
        /// </summary>
        public string LogitudeIndicator
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.LogitudeIndicator;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    // An empty string written over null counts as a change here, so a cleared text
                    // box that sends an empty string marks the record edited.
                    if (!Object.Equals(Entity.LogitudeIndicator, value))
                    {
                        Entity.LogitudeIndicator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogitudeIndicator);
                }
            }
        }

        public string EquipmentDetailId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.EquipmentDetailId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EquipmentDetailId, value))
                    {
                        Entity.EquipmentDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentDetailId);
                }
            }
        }

        /// <summary>
        /// This reads false with no Entity, the same as an explicit "not required".
        /// </summary>
        public Boolean AnotherChangeOverRequired
        {
            // Returning false instead of throwing keeps a checkbox that is bound before any entity
            // arrives in its cleared state.
            get
            {
                if (Entity != null)
                {
                    return Entity.AnotherChangeOverRequired;
                }

                return false;
            }

            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes the two bool values and compares them by value. Setting
                    // true over true is therefore not an edit, and only a real flip calls
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.AnotherChangeOverRequired, value))
                    {
                        Entity.AnotherChangeOverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AnotherChangeOverRequired);
                }
            }
        }

        /// <summary>
        /// The remark is kept whatever AnotherChangeOverRequired holds. Nothing here clears it when
        /// the flag turns false.
        /// </summary>
        public string AnotherChangeOverRemark
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.AnotherChangeOverRemark;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    // Whitespace counts in the comparison. "ok" and "ok " are different values, so
                    // adding a trailing space marks the record edited.
                    if (!Object.Equals(Entity.AnotherChangeOverRemark, value))
                    {
                        Entity.AnotherChangeOverRemark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AnotherChangeOverRemark);
                }
            }
        }

        /// <summary>
        /// Category, type and specification exist once for the from grade and once for the to
        /// grade. Each of these six values is set separately, and none of them is derived from
        /// GrdIdFromTank or GrdIdToTank here.
        /// </summary>
        public string GrdFromCategory
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdFromCategory;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdFromCategory, value))
                    {
                        Entity.GrdFromCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdFromCategory);
                }
            }
        }

        public string GrdToCategory
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdToCategory;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdToCategory, value))
                    {
                        Entity.GrdToCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdToCategory);
                }
            }
        }

        /// <summary>
        /// The region id is stored as given, without any lookup against a list of regions. Null and
        /// unknown ids are written the same way as known ones.
        /// </summary>
        public string RenteviaRegionId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.RenteviaRegionId;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RenteviaRegionId, value))
                    {
                        Entity.RenteviaRegionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RenteviaRegionId);
                }
            }
        }

        public string GrdFromType
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdFromType;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdFromType, value))
                    {
                        Entity.GrdFromType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdFromType);
                }
            }
        }

        public string GrdToType
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdToType;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdToType, value))
                    {
                        Entity.GrdToType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdToType);
                }
            }
        }

        /// <summary>
        /// It is declared with the String alias, which is the same type as string, so this property
        /// behaves exactly like its neighbours.
        /// </summary>
        public String GrdToSpecification
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdToSpecification;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdToSpecification, value))
                    {
                        Entity.GrdToSpecification = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdToSpecification);
                }
            }
        }

        public string GrdFromSpecification
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GrdFromSpecification;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GrdFromSpecification, value))
                    {
                        Entity.GrdFromSpecification = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdFromSpecification);
                }
            }
        }

        /// <summary>
        /// The voyage number is held as text. "007" and "7" are different values, and switching
        /// between them marks the record edited.
        /// </summary>
        public string EdlVoyageNo
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.EdlVoyageNo;
                }

                return null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EdlVoyageNo, value))
                    {
                        Entity.EdlVoyageNo = value;
                        AddConditionalIsDirty();
                    }

                    // Any new entity-backed property should copy this setter's shape: the Entity
                    // check, the comparison before the write, the dirty mark only on change, and
                    // the notification after the write.
                    RaisePropertyChanged(() => EdlVoyageNo);
                }
            }
        }

        #endregion

        /// <summary>
        /// This wraps an existing entity and passes true for isStartMarkingDirty. Use the
        /// three-argument overload to pass false.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel(RENTEVIAFuelChangeOver entity, INavigationContext context) : 
            this(entity, context, true)
        {
        }

        /// <summary>
        /// This is the existing-entity path. It passes false as the third base argument, where the
        /// new-entity path passes true, and passes the caller's isStartMarkingDirty through.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel(RENTEVIAFuelChangeOver entity, INavigationContext context, Boolean isStartMarkingDirty) : 
            base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// For a new record this defaults isStartMarkingDirty to true.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel(INavigationContext context) : 
            this(context, true)
        {
        }

        /// <summary>
        /// This supplies a new RENTEVIAFuelChangeOver instead of taking one from the caller, and passes
        /// true as the third base argument.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel(INavigationContext context, Boolean isStartMarkingDirty) : 
            base(new RENTEVIAFuelChangeOver(), context, true, isStartMarkingDirty, true)
        {
        }  

        /// <summary>
        /// This calls the parameterless base constructor with no entity or context. While Entity is
        /// null, every entity-backed property reads its default and ignores writes.
        /// </summary>
        public RENTEVIAFuelChangeOverViewModel() : base()
        {
        }
    }
}
