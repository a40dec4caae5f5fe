/*
 * Wraps a ParentFolderVesselMappingResponse as a selectable vessel row. Vessel, office, fleet and
 * client fields pass straight through to the entity, while selection, checkability, the Mfm values
 * and the vessel age are held on this object. Both constructors end in OnInitialised, which
 * derives VesselAge from BuiltDate once; each change to VesselAge also refreshes the formatted age
 * text. A change to IsSelected through its setter marks the row dirty and invokes the
 * ExternalChanges callback, whereas SetIsSelectedInternally updates the check state without doing
 * either. One constructor wraps an existing entity, and the other creates a new entity and also
 * runs OnCreated.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Shared
{
    public partial class ParentFolderVesselMappingResponseViewModel : BaseEntityWrapper<ParentFolderVesselMappingResponse>
    {
        /// <summary>
        /// A single callback, invoked after IsSelected actually changes through its setter.
        /// Assigning it with = replaces any earlier handler, and it may be left null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Nullable, so null is a third state besides true and false; it starts as null.
        /// </summary>
        private bool? _isSelected;
        /// <summary>
        /// Starts true, and only its setter changes it.
        /// </summary>
        private bool _isCheckable = true;
        private string _mfmId;
        private bool _mfmDeleted;
        /// <summary>
        /// Derived from BuiltDate in OnInitialised, but it can be set afterwards through the public
        /// setter.
        /// </summary>
        private double? _vesselAge;

        public bool? IsSelected
        {
            get { return _isSelected; }
            // Dirty marking and the ExternalChanges callback run only when Set reports a change,
            // so assigning the same value again triggers neither.
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    AddConditionalIsDirty();
                    // This runs after dirty marking, so a handler sees the row already marked.
                    RaiseExternalChanges();
                }
            }
        }
        public bool IsCheckable
        {
            get { return _isCheckable; }
            set
            {
                Set(() => IsCheckable, ref _isCheckable, value);
            }
        }
        /// <summary>
        /// MfmId and MfmDeleted exist only on this view model; their setters neither mark the row
        /// dirty nor touch the entity.
        /// </summary>
        public string MfmId
        {
            get { return _mfmId; }
            set { Set(() => MfmId, ref _mfmId, value); }
        }
        public bool MfmDeleted
        {
            get { return _mfmDeleted; }
            set { Set(() => MfmDeleted, ref _mfmDeleted, value); }
        }
        public double? VesselAge
        {
            get { return _vesselAge; }
            // The formatted text has no backing field, so its change has to be raised here
            // whenever VesselAge really changes.
            set { if (Set(() => VesselAge, ref _vesselAge, value)) { RaisePropertyChanged(() => VesselAgeStringFormatted); } }
        }
        public string VesselAgeStringFormatted 
        { 
            // N0 rounds to a whole number and uses the current culture's group separator before
            // the unit is appended; for example, 1 gives "1 year" and 9 gives "9 years". Only
            // values above 1 take the plural, and null gives an empty string.
            get 
            { 
                return VesselAge == null ? string.Empty : VesselAge.Value.ToString("N0") + " year" + (VesselAge > 1 ? "s" : string.Empty); 
            } 
        }

        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            // The Changing hook can replace value through ref before the comparison. The entity
            // write, dirty marking and Changed hook run only on a real change, but PropertyChanged
            // is raised on every set. When Entity is null the set is ignored. Every entity-backed
            // property below follows this same pattern.
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }


        public string ImoNumber
        {
            get { return Entity == null ? null : Entity.ImoNumber; }
            set
            {
                if (Entity != null)
                {
                    OnImoNumberChanging(ref value);
                    if (!object.Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                        OnImoNumberChanged();
                    }

                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }


        public DateTime? BuiltDate
        {
            get { return Entity == null ? null : Entity.BuiltDate; }
            // Changing BuiltDate here does not recompute VesselAge; that happens only in
            // OnInitialised.
            set
            {
                if (Entity != null)
                {
                    OnBuiltDateChanging(ref value);
                    if (!object.Equals(Entity.BuiltDate, value))
                    {
                        Entity.BuiltDate = value;
                        AddConditionalIsDirty();
                        OnBuiltDateChanged();
                    }

                    RaisePropertyChanged(() => BuiltDate);
                }
            }
        }


        public string Size
        {
            get { return Entity == null ? null : Entity.Size; }
            set
            {
                if (Entity != null)
                {
                    OnSizeChanging(ref value);
                    if (!object.Equals(Entity.Size, value))
                    {
                        Entity.Size = value;
                        AddConditionalIsDirty();
                        OnSizeChanged();
                    }

                    RaisePropertyChanged(() => Size);
                }
            }
        }


        public string VesselType
        {
            get { return Entity == null ? null : Entity.VesselType; }
            set
            {
                if (Entity != null)
                {
                    OnVesselTypeChanging(ref value);
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                        OnVesselTypeChanged();
                    }

                    RaisePropertyChanged(() => VesselType);
                }
            }
        }


        public string OfficeName
        {
            get { return Entity == null ? null : Entity.OfficeName; }
            set
            {
                if (Entity != null)
                {
                    OnOfficeNameChanging(ref value);
                    if (!object.Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                        OnOfficeNameChanged();
                    }

                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }


        public string ClientName
        {
            get { return Entity == null ? null : Entity.ClientName; }
            set
            {
                if (Entity != null)
                {
                    OnClientNameChanging(ref value);
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                        OnClientNameChanged();
                    }

                    RaisePropertyChanged(() => ClientName);
                }
            }
        }


        public string Flag
        {
            get { return Entity == null ? null : Entity.Flag; }
            set
            {
                if (Entity != null)
                {
                    OnFlagChanging(ref value);
                    if (!object.Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                        OnFlagChanged();
                    }

                    RaisePropertyChanged(() => Flag);
                }
            }
        }


        public string VtyId
        {
            get { return Entity == null ? null : Entity.VtyId; }
            set
            {
                if (Entity != null)
                {
                    OnVtyIdChanging(ref value);
                    if (!object.Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        AddConditionalIsDirty();
                        OnVtyIdChanged();
                    }

                    RaisePropertyChanged(() => VtyId);
                }
            }
        }


        public string Country
        {
            get { return Entity == null ? null : Entity.Country; }
            set
            {
                if (Entity != null)
                {
                    OnCountryChanging(ref value);
                    if (!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }

                    RaisePropertyChanged(() => Country);
                }
            }
        }


        public string DimensionId
        {
            get { return Entity == null ? null : Entity.DimensionId; }
            set
            {
                if (Entity != null)
                {
                    OnDimensionIdChanging(ref value);
                    if (!object.Equals(Entity.DimensionId, value))
                    {
                        Entity.DimensionId = value;
                        AddConditionalIsDirty();
                        OnDimensionIdChanged();
                    }

                    RaisePropertyChanged(() => DimensionId);
                }
            }
        }


        public string OfficeId
        {
            get { return Entity == null ? null : Entity.OfficeId; }
            set
            {
                if (Entity != null)
                {
                    OnOfficeIdChanging(ref value);
                    if (!object.Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                        OnOfficeIdChanged();
                    }

                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }


        public string FleetId
        {
            get { return Entity == null ? null : Entity.FleetId; }
            set
            {
                if (Entity != null)
                {
                    OnFleetIdChanging(ref value);
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                        OnFleetIdChanged();
                    }

                    RaisePropertyChanged(() => FleetId);
                }
            }
        }


        public string FleetName
        {
            get { return Entity == null ? null : Entity.FleetName; }
            set
            {
                if (Entity != null)
                {
                    OnFleetNameChanging(ref value);
                    if (!object.Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                        OnFleetNameChanged();
                    }

                    RaisePropertyChanged(() => FleetName);
                }
            }
        }


        public string ClientId
        {
            get { return Entity == null ? null : Entity.ClientId; }
            set
            {
                if (Entity != null)
                {
                    OnClientIdChanging(ref value);
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                        OnClientIdChanged();
                    }

                    RaisePropertyChanged(() => ClientId);
                }
            }
        }


        public string ClientFleetId
        {
            get { return Entity == null ? null : Entity.ClientFleetId; }
            set
            {
                if (Entity != null)
                {
                    OnClientFleetIdChanging(ref value);
                    if (!object.Equals(Entity.ClientFleetId, value))
                    {
                        Entity.ClientFleetId = value;
                        AddConditionalIsDirty();
                        OnClientFleetIdChanged();
                    }

                    RaisePropertyChanged(() => ClientFleetId);
                }
            }
        }


        public string ClientFleetName
        {
            get { return Entity == null ? null : Entity.ClientFleetName; }
            set
            {
                if (Entity != null)
                {
                    OnClientFleetNameChanging(ref value);
                    if (!object.Equals(Entity.ClientFleetName, value))
                    {
                        Entity.ClientFleetName = value;
                        AddConditionalIsDirty();
                        OnClientFleetNameChanged();
                    }

                    RaisePropertyChanged(() => ClientFleetName);
                }
            }
        }


        /// <summary>
        /// Wraps an existing entity as it is. OnCreated is not called, and false is passed where
        /// the other constructor passes true. VesselAge is still derived from the entity's
        /// BuiltDate.
        /// </summary>
        public ParentFolderVesselMappingResponseViewModel(ParentFolderVesselMappingResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh entity and runs OnCreated before OnInitialised, so the age is computed
        /// from BuiltDate as OnCreated leaves it.
        /// </summary>
        public ParentFolderVesselMappingResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ParentFolderVesselMappingResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Takes the whole days since BuiltDate, because TimeSpan.Days drops partial days, and
        /// divides them by 365.25. Convert.ToInt16 then rounds to the nearest integer, with ties
        /// going to even. For example, 3,000 days gives 8.21 and so 8, and 3,150 days gives 8.62
        /// and so 9. The local clock is read once at construction, and a BuiltDate in the future
        /// gives a negative age.
        /// </summary>
        private void OnInitialised()
        {
            // Convert.ToDateTime only unwraps the date here, since the conditional has already
            // handled null. The short result is widened to double? on assignment, which also
            // raises VesselAgeStringFormatted through the VesselAge setter.
            VesselAge = BuiltDate == null ? null : Convert.ToInt16((DateTime.Now - Convert.ToDateTime(BuiltDate)).Days / 365.25);//As it is calculating the age with 365.25, not taking leap year days, can ignore the universal calculation. For UI show as double and for calculation convert as int
        }

        /// <summary>
        /// Invokes ExternalChanges only when a handler is assigned; with none, a selection change
        /// just marks the row dirty.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Lets a caller update the check state without dirty marking or invoking ExternalChanges.
        /// It accepts only true or false, never null.
        /// </summary>
        public void SetIsSelectedInternally(bool isSelected)
        {
            // Assigning the field directly skips Set's equality check, so PropertyChanged below is
            // raised even when the value is unchanged.
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }
        /// <summary>
        /// These partial hooks have no body here. If no implementation exists, the compiler removes
        /// the calls, and each Changing hook can substitute the incoming value through ref.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnImoNumberChanging(ref string value);
        partial void OnImoNumberChanged();
        partial void OnBuiltDateChanging(ref DateTime? value);
        partial void OnBuiltDateChanged();
        partial void OnSizeChanging(ref string value);
        partial void OnSizeChanged();
        partial void OnVesselTypeChanging(ref string value);
        partial void OnVesselTypeChanged();
        partial void OnOfficeNameChanging(ref string value);
        partial void OnOfficeNameChanged();
        partial void OnClientNameChanging(ref string value);
        partial void OnClientNameChanged();
        partial void OnFlagChanging(ref string value);
        partial void OnFlagChanged();
        partial void OnVtyIdChanging(ref string value);
        partial void OnVtyIdChanged();
        partial void OnCountryChanging(ref string value);
        partial void OnCountryChanged();
        partial void OnDimensionIdChanging(ref string value);
        partial void OnDimensionIdChanged();
        partial void OnOfficeIdChanging(ref string value);
        partial void OnOfficeIdChanged();
        partial void OnFleetIdChanging(ref string value);
        partial void OnFleetIdChanged();
        partial void OnFleetNameChanging(ref string value);
        partial void OnFleetNameChanged();
        partial void OnClientIdChanging(ref string value);
        partial void OnClientIdChanged();
        partial void OnClientFleetIdChanging(ref string value);
        partial void OnClientFleetIdChanged();
        partial void OnClientFleetNameChanging(ref string value);
        partial void OnClientFleetNameChanged();
    }
}
