/*
 * Wraps a request entity for a screen, exposing each entity field as a bindable property that
 * reads from the entity and writes back to it. Every entity-backed setter follows the same path: a
 * changing hook that may rewrite the value, an equality check, then the write, a conditional dirty
 * mark and a changed hook, and last a change notification that goes out even when nothing changed.
 * The constructor gives the base a new empty entity, then runs OnCreated before OnInitialised.
 * PersonInCharge lives only on the wrapper, and two required-field rules cover the daughter vessel
 * id and the date.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class DaughterLaunchReturnDetailsRequestViewModel : BaseEntityWrapper<DaughterLaunchReturnDetailsRequest>
    {
        #region Fields
        /// <summary>
        /// Held only on the wrapper, so setting it never marks the record dirty and it is not sent
        /// with the entity.
        /// </summary>
        private string _personInCharge;
        #endregion

        #region ----------- PROPERTIES -------------
        /// <inheritdoc />
        public string PdlId
        {
            // A missing entity reads as null, the same as an empty field, so a binding cannot tell
            // the two apart.
            get { return Entity != null ? Entity.PdlId : null;}
            set
            {
                // Without an entity the whole setter is skipped: no hook runs, nothing is marked
                // dirty and no notification is raised, so the value is lost.
                if (Entity != null)
                {
                    // The changing hook may replace the value by ref before it is compared and
                    // stored.
                    OnPdlIdChanging(ref value);
                    // A repeated value skips the write, the dirty mark and the changed hook, but
                    // the change notification below still goes out.
                    if (!object.Equals(Entity.PdlId, value))
                    {
                        // The entity is written before the dirty mark and the changed hook, so
                        // both already see the new value.
                        Entity.PdlId = value;
                        // Called on every real change; the base decides whether it counts, since
                        // dirty marking can start off through isStartMarkingDirty.
                        AddConditionalIsDirty();
                        // Never runs for a repeated value, so work placed in this hook happens
                        // once per real change.
                        OnPdlIdChanged();
                    }
                    // If the changing hook rewrote the value back to what is stored, this
                    // notification still lets a binding reread the stored value; inside the
                    // equality check it would not be raised in that case.
                    RaisePropertyChanged(() => PdlId);
                }
            }
        }

        /// <inheritdoc />
        public string PosParentId
        {
            get { return Entity != null ? Entity.PosParentId : null;}
            set
            {
                if (Entity != null)
                {
                    OnPosParentIdChanging(ref value);
                    // object.Equals compares strings by content, so a new string with the same
                    // characters is no change; null and "" differ, so clearing a null field to ""
                    // still marks the record dirty.
                    if (!object.Equals(Entity.PosParentId, value))
                    {
                        Entity.PosParentId = value;
                        AddConditionalIsDirty();
                        OnPosParentIdChanged();
                    }
                    RaisePropertyChanged(() => PosParentId);
                }
            }
        }

        /// <inheritdoc />
        public string TypeId
        {
            get { return Entity != null ? Entity.TypeId : null;}
            set
            {
                if (Entity != null)
                {
                    OnTypeIdChanging(ref value);
                    // The string comparison is case-sensitive, so changing "A" to "a" counts as a
                    // real change and marks the record dirty.
                    if (!object.Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                        OnTypeIdChanged();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        /// <inheritdoc />
        public string DaughterVesselId
        {
            get { return Entity != null ? Entity.DaughterVesselId : null;}
            set
            {
                if (Entity != null)
                {
                    OnDaughterVesselIdChanging(ref value);
                    // A whitespace-only id such as " " is stored as given unless the changing hook
                    // replaces it; only the required rule in CreateValidations treats it as blank.
                    if (!object.Equals(Entity.DaughterVesselId, value))
                    {
                        Entity.DaughterVesselId = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselIdChanged();
                    }
                    RaisePropertyChanged(() => DaughterVesselId);
                }
            }
        }

        /// <inheritdoc />
        public string MotherVesselId
        {
            get { return Entity != null ? Entity.MotherVesselId : null;}
            set
            {
                if (Entity != null)
                {
                    OnMotherVesselIdChanging(ref value);
                    // No rule in CreateValidations covers this id, so null or blank is accepted
                    // here.
                    if (!object.Equals(Entity.MotherVesselId, value))
                    {
                        Entity.MotherVesselId = value;
                        AddConditionalIsDirty();
                        OnMotherVesselIdChanged();
                    }
                    RaisePropertyChanged(() => MotherVesselId);
                }
            }
        }

        /// <inheritdoc />
        public DateTime? Date
        {
            // A null entity reads as no date, the same as a date left unset.
            get { return Entity == null? null : Entity.Date;}
            set
            {
                // With no entity this setter ignores the value without notifying, as every
                // entity-backed setter here does.
                if (Entity != null)
                {
                    // The hook receives the nullable date by ref, so it can clear it to null or
                    // replace it before the comparison.
                    OnDateChanging(ref value);
                    // object.Equals on nullable dates treats null to null as no change and
                    // compares set dates by value.
                    if (!object.Equals(Entity.Date, value))
                    {
                        // Reached only when the ticks differ; DateTime equality ignores Kind, so
                        // turning a local value into a UTC value with the same ticks keeps the old
                        // value on the entity.
                        Entity.Date = value;
                        AddConditionalIsDirty();
                        OnDateChanged();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }

        /// <inheritdoc />
        public string CrewId
        {
            // CrewId and CrewIdTp are separate entity fields; setting one never changes the other.
            get { return Entity != null ? Entity.CrewId : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewIdChanging(ref value);
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <inheritdoc />
        public int Pax
        {
            // A missing entity reads as zero passengers, which looks the same as a count of zero.
            get { return Entity != null ? Entity.Pax : default(int);}
            set
            {
                if (Entity != null)
                {
                    // No range is enforced: a negative count is stored as given unless this hook
                    // replaces it.
                    OnPaxChanging(ref value);
                    // The ints are boxed and compared by value, so setting the same count again
                    // does not mark the record dirty.
                    if (!object.Equals(Entity.Pax, value))
                    {
                        // Stored as a plain int, so there is no unset state; a count of zero and a
                        // count never entered look the same.
                        Entity.Pax = value;
                        AddConditionalIsDirty();
                        OnPaxChanged();
                    }
                    RaisePropertyChanged(() => Pax);
                }
            }
        }

        /// <inheritdoc />
        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : null;}
            set
            {
                if (Entity != null)
                {
                    OnRemarksChanging(ref value);
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        // Nothing here trims or limits the text, so null, empty and any length are
                        // all stored as given.
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                        OnRemarksChanged();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <inheritdoc />
        public string DamageDesc
        {
            get { return Entity != null ? Entity.DamageDesc : null;}
            set
            {
                if (Entity != null)
                {
                    OnDamageDescChanging(ref value);
                    if (!object.Equals(Entity.DamageDesc, value))
                    {
                        // Stored apart from IsDamaged, so setting IsDamaged to false leaves an
                        // earlier description in place.
                        Entity.DamageDesc = value;
                        AddConditionalIsDirty();
                        OnDamageDescChanged();
                    }
                    RaisePropertyChanged(() => DamageDesc);
                }
            }
        }

        /// <inheritdoc />
        public bool? IsDamaged
        {
            // This is a three-way value: null means not answered, which is not the same as false.
            get { return Entity == null? null : Entity.IsDamaged;}
            set
            {
                if (Entity != null)
                {
                    // The hook gets the bool? by ref, so it may turn null into false, or the
                    // reverse, before the comparison.
                    OnIsDamagedChanging(ref value);
                    // A change between null and false counts as a real change and marks the record
                    // dirty.
                    if (!object.Equals(Entity.IsDamaged, value))
                    {
                        // For example null to true, true to false and false to null each count as
                        // a change and reach this write.
                        Entity.IsDamaged = value;
                        AddConditionalIsDirty();
                        OnIsDamagedChanged();
                    }
                    RaisePropertyChanged(() => IsDamaged);
                }
            }
        }

        /// <inheritdoc />
        public bool IsDeleted
        {
            // A missing entity reads as false, the same as a record not marked deleted.
            get { return Entity != null ? Entity.IsDeleted : default(bool);}
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        // Only the flag changes on the entity; nothing in this class removes the
                        // record or stops its other properties from being edited.
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <inheritdoc />
        public string CrewIdTp
        {
            get { return Entity != null ? Entity.CrewIdTp : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewIdTpChanging(ref value);
                    if (!object.Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                        OnCrewIdTpChanged();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <inheritdoc />
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null;}
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <inheritdoc />
        public string TypeDesc
        {
            get { return Entity != null ? Entity.TypeDesc : null;}
            set
            {
                if (Entity != null)
                {
                    OnTypeDescChanging(ref value);
                    if (!object.Equals(Entity.TypeDesc, value))
                    {
                        // TypeDesc is a separate entity field; changing TypeId never updates it,
                        // so the two can disagree until both are set.
                        Entity.TypeDesc = value;
                        AddConditionalIsDirty();
                        OnTypeDescChanged();
                    }
                    RaisePropertyChanged(() => TypeDesc);
                }
            }
        }

        /// <inheritdoc />
        public string DaughterVesselName
        {
            get { return Entity != null ? Entity.DaughterVesselName : null;}
            set
            {
                if (Entity != null)
                {
                    OnDaughterVesselNameChanging(ref value);
                    if (!object.Equals(Entity.DaughterVesselName, value))
                    {
                        // Likewise DaughterVesselName is not derived from DaughterVesselId; each
                        // setter writes only its own field.
                        Entity.DaughterVesselName = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselNameChanged();
                    }
                    RaisePropertyChanged(() => DaughterVesselName);
                }
            }
        }

        /// <inheritdoc />
        public string CrewForeName
        {
            get { return Entity != null ? Entity.CrewForeName : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewForeNameChanging(ref value);
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        // Unlike the crew details wrapper, this class builds no full name from the
                        // name parts, so each part is stored and notified on its own.
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                        OnCrewForeNameChanged();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        /// <inheritdoc />
        public string CrewSurName
        {
            get { return Entity != null ? Entity.CrewSurName : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewSurNameChanging(ref value);
                    if (!object.Equals(Entity.CrewSurName, value))
                    {
                        Entity.CrewSurName = value;
                        AddConditionalIsDirty();
                        OnCrewSurNameChanged();
                    }
                    RaisePropertyChanged(() => CrewSurName);
                }
            }
        }

        /// <inheritdoc />
        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewMiddleNameChanging(ref value);
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                        OnCrewMiddleNameChanged();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// Set raises the change only when the value differs, and there is no hook or dirty mark
        /// for this property.
        /// </summary>
        public string PersonInCharge
        {
            // Backed by the wrapper field, so it reads and writes even when Entity is null, unlike
            // every entity-backed property here.
            get { return _personInCharge; }
            set { Set(() => PersonInCharge, ref _personInCharge, value); }
        }
        #endregion

        #region ----------- CONSTRUCTORS-------------

        /// <summary>
        /// The base always gets a fresh empty entity, so the properties write to it from the first
        /// assignment on.
        /// </summary>
        public DaughterLaunchReturnDetailsRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DaughterLaunchReturnDetailsRequest(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so OnInitialised sees whatever setup the
            // partial hook did.
            OnCreated();

            // NOTE: Calls the initialised method when its initialised
            OnInitialised();
        }


        #endregion

        #region ------------- METHODS -------------

        /// <summary>
        /// Adds the checks for the fields that must be filled in: the daughter vessel and the date.
        /// </summary>
        private void CreateValidations()
        {
            // Returns null when the rule holds; an id that is only whitespace fails the same as a
            // missing one.
            AddPropertyValidation(() => DaughterVesselId, () => string.IsNullOrWhiteSpace(DaughterVesselId) ? "Daughter vessel cannot be blank." : null);
            // Only an unset date fails this check; any date that is set passes, with no range
            // check.
            AddPropertyValidation(() => Date, () => !Date.HasValue ? Messages.DateBlankMessage : null);
        }

        #endregion
        /// <summary>
        /// Each property has one hook that can rewrite the incoming value and one that runs after a
        /// real change; under C# rules a partial hook with no body is removed together with every
        /// call to it, so its setter then acts as though those calls were absent.
        /// </summary>
        partial void OnPdlIdChanging(ref string value);
        partial void OnPdlIdChanged();
        partial void OnPosParentIdChanging(ref string value);
        partial void OnPosParentIdChanged();
        partial void OnTypeIdChanging(ref string value);
        partial void OnTypeIdChanged();
        partial void OnDaughterVesselIdChanging(ref string value);
        partial void OnDaughterVesselIdChanged();
        partial void OnMotherVesselIdChanging(ref string value);
        partial void OnMotherVesselIdChanged();
        /// <summary>
        /// The changing hook's parameter has the property's own type, here DateTime?, so it can set
        /// the value to null as well as change it.
        /// </summary>
        partial void OnDateChanging(ref DateTime? value);
        partial void OnDateChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnPaxChanging(ref int value);
        partial void OnPaxChanged();
        partial void OnRemarksChanging(ref string value);
        partial void OnRemarksChanged();
        partial void OnDamageDescChanging(ref string value);
        partial void OnDamageDescChanged();
        partial void OnIsDamagedChanging(ref bool? value);
        partial void OnIsDamagedChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnCrewIdTpChanging(ref string value);
        partial void OnCrewIdTpChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnTypeDescChanging(ref string value);
        partial void OnTypeDescChanged();
        partial void OnDaughterVesselNameChanging(ref string value);
        partial void OnDaughterVesselNameChanged();
        partial void OnCrewForeNameChanging(ref string value);
        partial void OnCrewForeNameChanged();
        partial void OnCrewSurNameChanging(ref string value);
        partial void OnCrewSurNameChanged();
        partial void OnCrewMiddleNameChanging(ref string value);
        partial void OnCrewMiddleNameChanged();
    }
}
