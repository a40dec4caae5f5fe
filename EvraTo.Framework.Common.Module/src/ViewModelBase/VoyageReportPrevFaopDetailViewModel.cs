/*
 * Exposes the fields of a wrapped VoyageReportPrevFaopDetail as bindable nullable properties
 * (floats, one double, four decimals and one DateTime) for a view to read and edit. Every property
 * reads from and writes to the Entity supplied by BaseEntityWrapper, and this part of the class
 * declares no fields, so the entity is the only state the view and the view model share. Each
 * setter takes the same steps in the same order: check that Entity is set, compare the boxed old
 * and new values, and on a difference store the value and call AddConditionalIsDirty, then raise
 * the change notification whether or not anything changed. The two grey-water properties also pass
 * through partial hook methods before the comparison and after the store. Writes made before
 * Entity is assigned are dropped, so Entity must be attached before the view pushes any edits.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageReportPrevFaopDetailViewModel : BaseEntityWrapper<VoyageReportPrevFaopDetail>
    {
        /// <summary>
        /// Each property passes through to the wrapped Entity. While Entity is null, the getter
        /// returns null, so it looks the same as a field that is really empty. The setter then does
        /// nothing: no store, no dirty mark and no notification.
        /// </summary>
        public float? FoRob
        {
            get
            {
                // default(float?) is the null float?, so both branches have the same type. While
                // an entity is attached, a stored 0 comes back as 0 and not as null, so the view
                // can tell a real zero from an empty field only while Entity is set.
                return Entity == null ? default(float?) : Entity.FoRob;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both nullables, so null compared with null counts as
                    // equal and is not treated as a change. Float equality also treats NaN as
                    // equal to NaN, and 0f as equal to -0f. So writing -0 over 0 leaves the stored
                    // value and the dirty state as they were.
                    if (!object.Equals(Entity.FoRob, value))
                    {
                        // Entity must be a reference type for this member assignment to be legal,
                        // so the write lands on the shared entity object. Any other holder of the
                        // same entity instance sees the new value at once.
                        Entity.FoRob = value;
                        // The dirty mark happens only on a real change, so setting the same value
                        // again does not mark the record as modified.
                        AddConditionalIsDirty();
                    }

                    // This is raised even when the value did not change, so a bound control
                    // re-reads the property after every write. A rejected or repeated edit is then
                    // redrawn from the entity.
                    RaisePropertyChanged(() => FoRob);
                }
            }
        }

        /// <summary>
        /// Worked case: with 12.5 stored, writing 12.5 makes object.Equals return true, so nothing
        /// is stored and AddConditionalIsDirty is skipped. Only the notification at the end of the
        /// setter fires.
        /// </summary>
        public float? LsfoRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.LsfoRob;
            }
            set
            {
                if (Entity != null)
                {
                    // Null and a number never compare equal. With null stored, writing 0 compares
                    // a null reference with a boxed 0f, which gives false, so filling an empty
                    // field counts as a change, and clearing a filled one does too.
                    if (!object.Equals(Entity.LsfoRob, value))
                    {
                        // The store comes before AddConditionalIsDirty, so whatever that call
                        // reads from Entity already holds the new value.
                        Entity.LsfoRob = value;
                        AddConditionalIsDirty();
                    }

                    // The lambda names the property by reference rather than by a string, so
                    // renaming LsfoRob keeps the notified member in step and the compiler checks
                    // it.
                    RaisePropertyChanged(() => LsfoRob);
                }
            }
        }

        /// <summary>
        /// This setter accepts any float, including negative values, infinities and NaN, and stores
        /// it unchanged whenever it differs from the current value. No range check happens in this
        /// property.
        /// </summary>
        public float? DoRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.DoRob;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is exact to the last bit. With 1.1f stored, writing
                    // 1.1000001f is a different float and counts as a change, so a figure that
                    // comes back through text with other rounding can mark the record.
                    if (!object.Equals(Entity.DoRob, value))
                    {
                        Entity.DoRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DoRob);
                }
            }
        }

        public float? GoRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.GoRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GoRob, value))
                    {
                        Entity.GoRob = value;
                        AddConditionalIsDirty();
                    }

                    // When Entity is null the setter returns before this line, so no event is
                    // raised and a bound control keeps whatever the user typed even though nothing
                    // was stored.
                    RaisePropertyChanged(() => GoRob);
                }
            }
        }

        public float? LngRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.LngRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LngRob, value))
                    {
                        Entity.LngRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngRob);
                }
            }
        }

        /// <summary>
        /// Each property touches only its own entity member. Writing LngCargoRob never changes,
        /// compares against or notifies LngRob, even when both hold the same figure.
        /// </summary>
        public float? LngCargoRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.LngCargoRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LngCargoRob, value))
                    {
                        Entity.LngCargoRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngCargoRob);
                }
            }
        }

        public float? FwRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.FwRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FwRob, value))
                    {
                        Entity.FwRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FwRob);
                }
            }
        }

        public float? FwTech
        {
            get
            {
                return Entity == null ? default(float?) : Entity.FwTech;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FwTech, value))
                    {
                        Entity.FwTech = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FwTech);
                }
            }
        }

        public float? ClyLubeOilRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.ClyLubeOilRob;
            }
            set
            {
                if (Entity != null)
                {
                    // Positive infinity equals itself, so writing float.PositiveInfinity over a
                    // stored infinity is no change. Writing it over any finite value is a change
                    // and is stored.
                    if (!object.Equals(Entity.ClyLubeOilRob, value))
                    {
                        Entity.ClyLubeOilRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClyLubeOilRob);
                }
            }
        }

        public float? CrankCaseRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.CrankCaseRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrankCaseRob, value))
                    {
                        Entity.CrankCaseRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrankCaseRob);
                }
            }
        }

        public float? AuxLubOilRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.AuxLubOilRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxLubOilRob, value))
                    {
                        Entity.AuxLubOilRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxLubOilRob);
                }
            }
        }

        /// <summary>
        /// Setting the same value twice in a row reaches AddConditionalIsDirty at most once,
        /// because the second write compares equal to what the first one stored.
        /// </summary>
        public float? GeneralLubOilRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.GeneralLubOilRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GeneralLubOilRob, value))
                    {
                        Entity.GeneralLubOilRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralLubOilRob);
                }
            }
        }

        /// <summary>
        /// Unlike most figures here, this is a double rather than a float, so it is checked with
        /// double precision.
        /// </summary>
        public double? VesMinDrft
        {
            get
            {
                // default(double?) keeps the null branch typed as double?, which matches
                // Entity.VesMinDrft, so no float conversion happens on the read.
                return Entity == null ? default(double?) : Entity.VesMinDrft;
            }
            set
            {
                if (Entity != null)
                {
                    // Double equality treats NaN as equal to NaN, so writing NaN again is not a
                    // change.
                    if (!object.Equals(Entity.VesMinDrft, value))
                    {
                        // A float handed to this setter widens to double exactly, so 0.1f arrives
                        // as 0.100000001490116. That differs from a stored double 0.1, so the
                        // write is a change and replaces the stored value.
                        Entity.VesMinDrft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesMinDrft);
                }
            }
        }

        /// <summary>
        /// This and the three rating properties below are decimals. Their change check follows
        /// decimal equality, not float equality.
        /// </summary>
        public decimal? MCR
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.MCR;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. For example, 1.0m over 1.00m counts as
                    // equal, so the entity keeps its old scale and the record is not marked dirty.
                    if (!object.Equals(Entity.MCR, value))
                    {
                        Entity.MCR = value;
                        AddConditionalIsDirty();
                    }

                    // Because this fires even when the values compare equal, writing 1.00m over a
                    // stored 1.0m hands the view 1.0m back from the entity instead of the 1.00m it
                    // sent.
                    RaisePropertyChanged(() => MCR);
                }
            }
        }

        /// <summary>
        /// Decimal has no NaN or infinity, so for this property and the other decimal ones the
        /// check is plain numeric equality, and null equals only null.
        /// </summary>
        public decimal? MCRRevolution
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.MCRRevolution;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MCRRevolution, value))
                    {
                        Entity.MCRRevolution = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MCRRevolution);
                }
            }
        }

        public decimal? NCR
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.NCR;
            }
            set
            {
                if (Entity != null)
                {
                    // Worked case: with 85.5m stored, writing 85.50m compares equal and is
                    // dropped, while writing 85.51m differs, so it is stored and
                    // AddConditionalIsDirty runs.
                    if (!object.Equals(Entity.NCR, value))
                    {
                        Entity.NCR = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NCR);
                }
            }
        }

        public decimal? NCRRevolution
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.NCRRevolution;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NCRRevolution, value))
                    {
                        Entity.NCRRevolution = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NCRRevolution);
                }
            }
        }

        /// <summary>
        /// No property here reads another, so this class keeps no relation between values. For
        /// example, FoRob may hold 900 while FoCapacity holds 800, and both writes are accepted.
        /// </summary>
        public float? FoCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.FoCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FoCapacity, value))
                    {
                        Entity.FoCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FoCapacity);
                }
            }
        }

        public float? LsfoCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.LsfoCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LsfoCapacity, value))
                    {
                        Entity.LsfoCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LsfoCapacity);
                }
            }
        }

        /// <summary>
        /// Like the other plain properties, this has no hook, so the only reaction to a change that
        /// this class offers is the notification and the AddConditionalIsDirty call.
        /// </summary>
        public float? GoCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.GoCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GoCapacity, value))
                    {
                        Entity.GoCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GoCapacity);
                }
            }
        }

        public float? DoCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.DoCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DoCapacity, value))
                    {
                        Entity.DoCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DoCapacity);
                }
            }
        }

        public float? LngCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.LngCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LngCapacity, value))
                    {
                        Entity.LngCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngCapacity);
                }
            }
        }

        public float? LngCargoCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.LngCargoCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LngCargoCapacity, value))
                    {
                        Entity.LngCargoCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngCargoCapacity);
                }
            }
        }

        public float? LpgPropaneCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.LpgPropaneCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LpgPropaneCapacity, value))
                    {
                        Entity.LpgPropaneCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LpgPropaneCapacity);
                }
            }
        }

        /// <summary>
        /// A write that reaches this setter while Entity is null is not queued. Attaching an entity
        /// later does not replay it, and the value is lost.
        /// </summary>
        public float? LpgButaneCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.LpgButaneCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LpgButaneCapacity, value))
                    {
                        Entity.LpgButaneCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LpgButaneCapacity);
                }
            }
        }

        public float? FWDomesticCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.FWDomesticCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FWDomesticCapacity, value))
                    {
                        Entity.FWDomesticCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FWDomesticCapacity);
                }
            }
        }

        public float? FWTechnicalCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.FWTechnicalCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FWTechnicalCapacity, value))
                    {
                        Entity.FWTechnicalCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FWTechnicalCapacity);
                }
            }
        }

        public float? AuxLuboilCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.AuxLuboilCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxLuboilCapacity, value))
                    {
                        Entity.AuxLuboilCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxLuboilCapacity);
                }
            }
        }

        /// <summary>
        /// The name is used exactly as the entity member, so the string carried by the notification
        /// matches both the bound path and this property.
        /// </summary>
        public float? CLOLuboilCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.CLOLuboilCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CLOLuboilCapacity, value))
                    {
                        Entity.CLOLuboilCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CLOLuboilCapacity);
                }
            }
        }

        public float? CrankLuboilCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.CrankLuboilCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrankLuboilCapacity, value))
                    {
                        Entity.CrankLuboilCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrankLuboilCapacity);
                }
            }
        }

        public float? GeneralLuboilCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.GeneralLuboilCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GeneralLuboilCapacity, value))
                    {
                        Entity.GeneralLuboilCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralLuboilCapacity);
                }
            }
        }

        public float? SludgeCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.SludgeCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SludgeCapacity, value))
                    {
                        Entity.SludgeCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SludgeCapacity);
                }
            }
        }

        /// <summary>
        /// Writing NaN over a stored number is a change, because NaN equals only NaN. After that,
        /// writing NaN again is not a change.
        /// </summary>
        public float? SlopCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.SlopCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SlopCapacity, value))
                    {
                        Entity.SlopCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlopCapacity);
                }
            }
        }

        public float? BilgeCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.BilgeCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BilgeCapacity, value))
                    {
                        Entity.BilgeCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BilgeCapacity);
                }
            }
        }

        /// <summary>
        /// This takes the plain path with no hooks, unlike SewageCapacityGreyWater at the end of
        /// the class, which runs partial methods around the same steps.
        /// </summary>
        public float? SewageCapacity
        {
            get
            {
                return Entity == null ? default(float?) : Entity.SewageCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SewageCapacity, value))
                    {
                        Entity.SewageCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SewageCapacity);
                }
            }
        }

        public float? SludgeRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.SludgeRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SludgeRob, value))
                    {
                        Entity.SludgeRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SludgeRob);
                }
            }
        }

        public float? SlopRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.SlopRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SlopRob, value))
                    {
                        Entity.SlopRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlopRob);
                }
            }
        }

        /// <summary>
        /// No hook runs here, unlike RobSewageGreyWater just below, so an edit to this value cannot
        /// be adjusted before it is stored.
        /// </summary>
        public float? SewageRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.SewageRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SewageRob, value))
                    {
                        Entity.SewageRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SewageRob);
                }
            }
        }

        public float? RobSewageGreyWater
        {
            get
            {
                // The getter never calls the hooks. They run only on writes, so a read returns
                // exactly what was stored after any adjustment made by the Changing hook.
                return Entity == null ? default(float?) : Entity.RobSewageGreyWater;
            }
            set
            {
                if (Entity != null)
                {
                    // This runs before the comparison and receives the value by ref. Whatever it
                    // leaves in value is what gets compared, stored and shown. If it sets value
                    // back to the current one, no change is recorded, but the notification below
                    // still fires.
                    OnRobSewageGreyWaterChanging(ref value);
                    // The value compared here is the one after the hook ran. The caller's original
                    // input is not kept anywhere, so if the hook replaces it, nothing in the
                    // setter can recover it.
                    if (!object.Equals(Entity.RobSewageGreyWater, value))
                    {
                        Entity.RobSewageGreyWater = value;
                        AddConditionalIsDirty();
                        // This runs only after the entity holds the new value and the dirty mark
                        // is done, so code here sees the updated state. It does not run when the
                        // value is unchanged or Entity is null.
                        OnRobSewageGreyWaterChanged();
                    }

                    RaisePropertyChanged(() => RobSewageGreyWater);
                }
            }
        }

        public float? BilgeRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.BilgeRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BilgeRob, value))
                    {
                        Entity.BilgeRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BilgeRob);
                }
            }
        }

        public float? FwdDraft
        {
            get
            {
                return Entity == null ? default(float?) : Entity.FwdDraft;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FwdDraft, value))
                    {
                        Entity.FwdDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FwdDraft);
                }
            }
        }

        public float? AftDraft
        {
            get
            {
                return Entity == null ? default(float?) : Entity.AftDraft;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AftDraft, value))
                    {
                        Entity.AftDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AftDraft);
                }
            }
        }

        public float? MidDraft
        {
            get
            {
                return Entity == null ? default(float?) : Entity.MidDraft;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MidDraft, value))
                    {
                        Entity.MidDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MidDraft);
                }
            }
        }

        /// <summary>
        /// Zero and sign follow float equality: writing 0f over a stored null is a change, while
        /// writing 0f over a stored -0f is not, and the stored -0f stays.
        /// </summary>
        public float? VesPropPitch
        {
            get
            {
                return Entity == null ? default(float?) : Entity.VesPropPitch;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesPropPitch, value))
                    {
                        Entity.VesPropPitch = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesPropPitch);
                }
            }
        }

        /// <summary>
        /// Worked case: writing null over a stored 250 is a change. The member becomes null and
        /// AddConditionalIsDirty runs, so clearing a field is tracked like any other edit.
        /// </summary>
        public float? BallastRob
        {
            get
            {
                return Entity == null ? default(float?) : Entity.BallastRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BallastRob, value))
                    {
                        Entity.BallastRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BallastRob);
                }
            }
        }

        public DateTime? ActivityDate
        {
            get
            {
                // default(DateTime?) is null, not DateTime.MinValue, so with no entity attached
                // the view reads no date rather than the minimum date.
                return Entity == null ? default(DateTime?) : Entity.ActivityDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs only in Kind
                    // counts as equal and is not stored.
                    if (!object.Equals(Entity.ActivityDate, value))
                    {
                        // Kind is stored only together with a change of ticks. With 10:00 Utc
                        // stored, writing 10:00 Local keeps Utc, while writing 10:01 Local
                        // replaces both the time and the Kind.
                        Entity.ActivityDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActivityDate);
                }
            }
        }

        public float? SewageCapacityGreyWater
        {
            get
            {
                return Entity == null ? default(float?) : Entity.SewageCapacityGreyWater;
            }
            set
            {
                if (Entity != null)
                {
                    // This hook can adjust the incoming value by ref before it is compared. The
                    // comparison, the stored value and the dirty mark all use the adjusted value.
                    OnSewageCapacityGreyWaterChanging(ref value);
                    // Worked case: if a Changing implementation turns a null input into 0 while
                    // null is stored, object.Equals(null, 0) is false, so 0 is stored,
                    // AddConditionalIsDirty runs and the Changed hook follows.
                    if (!object.Equals(Entity.SewageCapacityGreyWater, value))
                    {
                        Entity.SewageCapacityGreyWater = value;
                        AddConditionalIsDirty();
                        // This runs only after a real change has been stored and marked dirty. If
                        // the value is unchanged, only the notification below fires.
                        OnSewageCapacityGreyWaterChanged();
                    }

                    // This fires after both hooks have returned, so subscribers read the adjusted
                    // and stored value, never the raw input the caller passed.
                    RaisePropertyChanged(() => SewageCapacityGreyWater);
                }
            }
        }
        /// <summary>
        /// Under C# rules a partial method with no implementing part is dropped along with its
        /// call, and the argument is then not evaluated, so RobSewageGreyWater behaves like the
        /// plain properties. The ref parameter is what lets an implementation rewrite the incoming
        /// value.
        /// </summary>
        partial void OnRobSewageGreyWaterChanging(ref float? value);
        /// <summary>
        /// This has no parameters and is called after the store, so an implementation reads the new
        /// value through the property. The old value is not passed and has already been
        /// overwritten.
        /// </summary>
        partial void OnRobSewageGreyWaterChanged();
        /// <summary>
        /// The setter calls this only after its Entity null check, so an implementation can read
        /// Entity without checking it again. A partial void method is implicitly private, so only
        /// this class can implement or call it.
        /// </summary>
        partial void OnSewageCapacityGreyWaterChanging(ref float? value);
        /// <summary>
        /// If an implementation sets another property of this view model, that property's
        /// notification is raised before the one for SewageCapacityGreyWater, because the setter
        /// raises its own event only after this hook returns.
        /// </summary>
        partial void OnSewageCapacityGreyWaterChanged();
    }
}
