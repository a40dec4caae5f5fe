/*
 * Presents a PortInadequacyRecords entity to bindable views by exposing most of its fields as
 * properties that read through the wrapped Entity and write back only when an entity is present. A
 * write that changes a field calls AddConditionalIsDirty and then raises PropertyChanged, so edits
 * pass from the view into the entity and into the base class's dirty tracking. The two volumes and
 * the three selector properties live in private backing fields updated through Set. The selectors
 * then copy their result into entity fields, turning a chosen CategoriesDetail into a description
 * string or a key string into a Marpol enum value. Every constructor except the parameterless one
 * ends by calling OnInitialised once the base wrapper is built.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortInadequacyRecordsViewModel : BaseEntityWrapper<PortInadequacyRecords>
    {
        #region Properties

        #region Wrapper Properties

        #region EniId

        /// <summary>
        /// The <see cref="EniId" /> property's name.
        /// </summary>
        public const string EniIdPropertyName = "EniId";
        /// <summary>
        /// The wrapper properties below all follow this pattern: a null-safe read of Entity, and a
        /// write that is dropped when there is no entity.
        /// </summary>
        public string EniId
        {
            get
            {
                // Yields null when no entity is wrapped, the same as an entity whose EniId is
                // unset.
                return Entity?.EniId;
            }

            set
            {
                // With no entity the assignment is silently discarded and no change notification
                // is raised, so a bound control keeps showing the getter's fallback.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning "A" over "A" neither writes nor marks the record dirty.
                    if (!object.Equals(Entity.EniId, value))
                    {
                        Entity.EniId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, even one that changed
                    // nothing, so bindings always re-read the current value.
                    RaisePropertyChanged(() => EniId);
                }
            }
        }
        #endregion

        #region IsDeleted

        /// <summary>
        /// The <see cref="IsDeleted" /> property's name.
        /// </summary>
        public const string IsDeletedPropertyName = "IsDeleted";
        public bool IsDeleted
        {
            get
            {
                // Falls back to false when no entity is wrapped.
                return Entity?.IsDeleted ?? default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region Marpol

        /// <summary>
        /// The <see cref="Marpol" /> property's name.
        /// </summary>
        public const string MarpolPropertyName = "Marpol";
        /// <summary>
        /// Can be assigned directly, or indirectly whenever MarpolType receives a non-blank key.
        /// </summary>
        public EnvironmentCategoriesType Marpol
        {
            get
            {
                // Falls back to the enum's zero value when no entity is wrapped.
                return Entity?.Marpol ?? default(EnvironmentCategoriesType);
            }

            set
            {
                if (Entity != null)
                {
                    // Both enum values are boxed, and equal members compare equal, so re-assigning
                    // the current category does not mark the record dirty.
                    if (!object.Equals(Entity.Marpol, value))
                    {
                        Entity.Marpol = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Marpol);
                }
            }
        }
        #endregion

        #region ProblemEncountered

        /// <summary>
        /// The <see cref="ProblemEncountered" /> property's name.
        /// </summary>
        public const string ProblemEncounteredPropertyName = "ProblemEncountered";
        /// <summary>
        /// Also written by SelectedProblemEncountered, which copies the chosen item's
        /// EncDescription here, so picking an item marks the record dirty through this setter.
        /// </summary>
        public string ProblemEncountered
        {
            get
            {
                return Entity?.ProblemEncountered;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProblemEncountered, value))
                    {
                        Entity.ProblemEncountered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProblemEncountered);
                }
            }
        }
        #endregion

        #region WasteTypeId

        /// <summary>
        /// The <see cref="WasteTypeId" /> property's name.
        /// </summary>
        public const string WasteTypeIdPropertyName = "WasteTypeId";
        /// <summary>
        /// Kept separately from WasteType; choosing SelectedWasteType updates only the description,
        /// not this identifier.
        /// </summary>
        public string WasteTypeId
        {
            get
            {
                return Entity?.WasteTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WasteTypeId, value))
                    {
                        Entity.WasteTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteTypeId);
                }
            }
        }
        #endregion

        #region WasteType

        /// <summary>
        /// The <see cref="WasteType" /> property's name.
        /// </summary>
        public const string WasteTypePropertyName = "WasteType";
        /// <summary>
        /// Also written by SelectedWasteType, which copies the chosen item's EncDescription here or
        /// clears it to null.
        /// </summary>
        public string WasteType
        {
            get
            {
                return Entity?.WasteType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WasteType, value))
                    {
                        Entity.WasteType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteType);
                }
            }
        }
        #endregion

        #region MaxVolume

        /// <summary>
        /// The <see cref="MaxVolume" /> property's name.
        /// </summary>
        public const string MaxVolumePropertyName = "MaxVolume";
        #endregion

        #region DischargeRejectedVolume
        /// <summary>
        /// The <see cref="DischargeRejectedVolume" /> property's name.
        /// </summary>
        public const string DischargeRejectedVolumePropertyName = "DischargeRejectedVolume";
        #endregion

        #region PortFacilityAvailable
        /// <summary>
        /// The <see cref="PortFacilityAvailable" /> property's name.
        /// </summary>
        public const string PortFacilityAvailablePropertyName = "PortFacilityAvailable";
        #endregion

        #region ProblemEncounteredId

        /// <summary>
        /// The <see cref="ProblemEncounteredId" /> property's name.
        /// </summary>
        public const string ProblemEncounteredIdPropertyName = "ProblemEncounteredId";
        /// <summary>
        /// Set independently; nothing in SelectedProblemEncountered writes this identifier.
        /// </summary>
        public string ProblemEncounteredId
        {
            get
            {
                return Entity?.ProblemEncounteredId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProblemEncounteredId, value))
                    {
                        Entity.ProblemEncounteredId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProblemEncounteredId);
                }
            }
        }
        #endregion

        #region IssueReported

        /// <summary>
        /// The <see cref="IssueReported" /> property's name.
        /// </summary>
        public const string IssueReportedPropertyName = "IssueReported";
        #endregion

        #region ReportedTo

        /// <summary>
        /// The <see cref="ReportedTo" /> property's name.
        /// </summary>
        public const string ReportedToPropertyName = "ReportedTo";
        /// <summary>
        /// Uses the same null-safe read and conditional write as the other wrapper properties.
        /// </summary>
        public string ReportedTo
        {
            get
            {
                return Entity?.ReportedTo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportedTo, value))
                    {
                        Entity.ReportedTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedTo);
                }
            }
        }
        #endregion

        #region ResponseRecord

        /// <summary>
        /// The <see cref="ResponseRecord" /> property's name.
        /// </summary>
        public const string ResponseRecordPropertyName = "ResponseRecord";
        /// <summary>
        /// Uses the same null-safe read and conditional write as the other wrapper properties.
        /// </summary>
        public string ResponseRecord
        {
            get
            {
                return Entity?.ResponseRecord;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponseRecord, value))
                    {
                        Entity.ResponseRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponseRecord);
                }
            }
        }
        #endregion

        #region Comments

        /// <summary>
        /// The <see cref="Comments" /> property's name.
        /// </summary>
        public const string CommentsPropertyName = "Comments";
        /// <summary>
        /// Uses the same null-safe read and conditional write as the other wrapper properties.
        /// </summary>
        public string Comments
        {
            get
            {
                return Entity?.Comments;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        #endregion

        #region IsIssueReported

        #endregion

        #region IsIssueUnReported

        #endregion

        #region IsPortFacilityAvailable

        #endregion

        #region IsPortFacilityUnAvailable

        #endregion

        #region MaxVol

        /// <summary>
        /// The <see cref="MaxVol" /> property's name.
        /// </summary>
        public const string MaxVolPropertyName = "MaxVol";


        /// <summary>
        /// Stored in a view-model field rather than on the entity, so it holds values and raises
        /// notifications even when Entity is null.
        /// </summary>
        public decimal? MaxVol
        {
            get
            {
                return _maxVol;
            }

            set
            {
                // Set stores the value and raises PropertyChanged itself, returning true only when
                // the value actually changed; assigning 5 over 5 therefore does nothing further.
                if (Set(() => MaxVol, ref _maxVol, value))
                {
                    // Changes made while _isInitialised is false do not count as edits, so values
                    // loaded during setup leave the record clean.
                    if (_isInitialised)
                    {
                        AddConditionalIsDirty();
                    }
                }
            }
        }
        #endregion

        #region DischargeRejectedVol

        /// <summary>
        /// The <see cref="DischargeRejectedVol" /> property's name.
        /// </summary>
        public const string DischargeRejectedVolPropertyName = "DischargeRejectedVol";


        /// <summary>
        /// Like MaxVol, this value is kept in the view model and not on the wrapped entity.
        /// </summary>
        public decimal? DischargeRejectedVol
        {
            get
            {
                return _dischargeRejectedVol;
            }

            set
            {
                // An actual change is marked dirty only after initialisation, following the same
                // rule as MaxVol.
                if (Set(() => DischargeRejectedVol, ref _dischargeRejectedVol, value))
                {
                    if (_isInitialised)
                    {
                       AddConditionalIsDirty();
                    }
                }
            }
        }
        #endregion

        #region MarpolDescription

        #endregion

        #region SelectedProblemEncountered

        /// <summary>
        /// The <see cref="SelectedProblemEncountered" /> property's name.
        /// </summary>
        public const string SelectedProblemEncounteredPropertyName = "SelectedProblemEncountered";


        /// <summary>
        /// Holds the picked category item; its description, not the item itself, is what reaches
        /// the entity.
        /// </summary>
        public CategoriesDetail SelectedProblemEncountered
        {
            get
            {
                return _selectedProblemEncountered;
            }

            set
            {
                // The copy below runs only when the selection really changes, so re-selecting the
                // same item leaves ProblemEncountered untouched.
                if (Set(() => SelectedProblemEncountered, ref _selectedProblemEncountered, value))
                {                
                    if(value != null)
                    {
                        // Goes through the ProblemEncountered setter, which writes the entity and
                        // marks it dirty only if the text differs.
                        ProblemEncountered = value.EncDescription;                     
                    }
                    else
                    {
                        // Clearing the selection also clears the stored description, keeping the
                        // two in step.
                        ProblemEncountered = null;
                    }
                }
            }
        }
        #endregion

        #region SelectedWasteType

        /// <summary>
        /// The <see cref="SelectedWasteType" /> property's name.
        /// </summary>
        public const string SelectedWasteTypePropertyName = "SelectedWasteType";


        /// <summary>
        /// Holds the picked waste category and mirrors its description into WasteType.
        /// </summary>
        public CategoriesDetail SelectedWasteType
        {
            get
            {
                return _selectedWasteType;
            }

            set
            {
                // As with SelectedProblemEncountered, only a real change of selection updates
                // WasteType.
                if (Set(() => SelectedWasteType, ref _selectedWasteType, value))
                {
                    if (value != null)
                    {
                        // Routed through the WasteType setter, so an unchanged description does
                        // not mark the record dirty.
                        WasteType = value.EncDescription;
                    }
                    else
                    {
                        WasteType = null;
                    }
                }
            }
        }
        #endregion

        #region MarpolType

        /// <summary>
        /// The <see cref="MarpolType" /> property's name.
        /// </summary>
        public const string MarpolTypePropertyName = "MarpolType";


        /// <summary>
        /// Takes a key string and translates it into the Marpol enum, so callers can set the
        /// category from a key without parsing it themselves.
        /// </summary>
        public string MarpolType
        {
            get
            {
                return _marpolType;
            }

            set
            {
                // The backing field is stored first, so if the parse below throws, MarpolType
                // keeps the new key while Marpol keeps its old value.
                if (Set(() => MarpolType, ref _marpolType, value))
                {
                    // A null, empty or whitespace key leaves Marpol as it was instead of resetting
                    // it.
                    if(!string.IsNullOrWhiteSpace(value))
                    {
                       // The helper maps the key to a string that Enum.Parse must recognise as an
                       // EnvironmentCategoriesType name or number; otherwise Enum.Parse throws and
                       // Marpol is not assigned.
                       Marpol = (EnvironmentCategoriesType)(Enum.Parse(typeof(EnvironmentCategoriesType), Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(EnvironmentCategoriesType), value)));                    
                    }                
                }
            }
        }
        #endregion



        #endregion



        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRecordsViewModel" /> class.
        /// </summary>
        /// <param name="entity">The entity that has to be wrapped.</param>
        /// <param name="context">The data context.</param>
        public PortInadequacyRecordsViewModel(PortInadequacyRecords entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Starts false, so MaxVol and DischargeRejectedVol do not call AddConditionalIsDirty until
        /// this flag becomes true.
        /// </summary>
        private bool _isInitialised = false;
        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRecordsViewModel" /> class.
        /// </summary>
        /// <param name="entity">The entity that has to be wrapped.</param>
        /// <param name="context">The data context.</param>
        /// <param name="isStartMarkingDirty">True, if the entity has to mark it's state as dirty in case of a property has changed, else false.</param>
        public PortInadequacyRecordsViewModel(PortInadequacyRecords entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has attached the supplied entity, so anything
            // it sets up can rely on Entity being in place.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRecordsViewModel" /> class.
        /// </summary>
        /// <param name="context">The data context.</param>
        public PortInadequacyRecordsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRecordsViewModel" /> class.
        /// </summary>
        /// <param name="context">The data context.</param>
        /// <param name="isStartMarkingDirty">True, if the entity has to mark it's state as dirty in case of a property has changed, else false.</param>
        public PortInadequacyRecordsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortInadequacyRecords(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the freshly created
            // PortInadequacyRecords, following the same order as the entity-taking constructor.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInadequacyRecordsViewModel" /> class.
        /// </summary>
        public PortInadequacyRecordsViewModel()
        {
        }
        #endregion
    }
}
