/*
 * Wraps a CrewCompatibilityDetail so the entity can be bound and edited. Each property reads from
 * the entity and writes back to it. When a write changes the value, AddConditionalIsDirty is
 * called, and change notification is raised even when the value is unchanged. CreateValidations
 * registers a rule on CompatibilityWithId whose message depends on which IncompatibilityType key
 * CompatibilityTypeId holds. The constructor shown builds a new empty entity and then calls
 * OnInitialised.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This create the Wrapper object/view model for CrewCompatibilityDetail, Here you need to provide the contract name and it will generate the view model with all properties available
    /// </summary>
    public class CrewCompatibilityDetailViewModel : BaseEntityWrapper<CrewCompatibilityDetail>
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewCompatibilityDetailViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewCompatibilityDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewCompatibilityDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base wrapper has been set up with the new entity, so any rule
            // registered there can read the properties.
            OnInitialised();
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// With no entity, the getter returns null and the setter drops the value without
        /// notifying.
        /// </summary>
        public string CompatibilityId
        {
            get { return Entity?.CompatibilityId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityId, value))
                    {
                        Entity.CompatibilityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityId);
                }
            }
        }

        /// <summary>
        /// This value selects which message the CompatibilityWithId rule produces; it is compared
        /// against the key of each IncompatibilityType in turn.
        /// </summary>
        public string CompatibilityTypeId
        {
            get { return Entity?.CompatibilityTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityTypeId, value))
                    {
                        Entity.CompatibilityTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityTypeId);
                }
            }
        }
        /// <summary>
        /// Stored alongside the type id, but validation looks only at the id.
        /// </summary>
        public string CompatibilityTypeDesc
        {
            get { return Entity?.CompatibilityTypeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityTypeDesc, value))
                    {
                        Entity.CompatibilityTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityTypeDesc);
                }
            }
        }
        
        /// <summary>
        /// The one property with a validation rule: a blank value fails, and the message depends on
        /// CompatibilityTypeId.
        /// </summary>
        public string CompatibilityWithId
        {
            get { return Entity?.CompatibilityWithId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityWithId, value))
                    {
                        Entity.CompatibilityWithId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityWithId);
                }
            }
        }
        /// <summary>
        /// Write-through like CompatibilityWithId; not checked by validation.
        /// </summary>
        public string CompatibilityWithDesc
        {
            get { return Entity?.CompatibilityWithDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityWithDesc, value))
                    {
                        Entity.CompatibilityWithDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityWithDesc);
                }
            }
        }
        /// <summary>
        /// object.Equals compares nullable dates by value, so assigning the same date again does
        /// not mark the entity dirty.
        /// </summary>
        public DateTime? CreatedOn
        {
            get { return Entity?.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        /// <summary>
        /// Setting this marks the wrapper dirty like any edited field.
        /// </summary>
        public string CreatedBy
        {
            get { return Entity?.CreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        /// <summary>
        /// Changing the text marks the entity dirty; writing identical text only raises
        /// notification.
        /// </summary>
        public string CompatibilityNotes
        {
            get { return Entity?.CompatibilityNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityNotes, value))
                    {
                        Entity.CompatibilityNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityNotes);
                }
            }
        }
        /// <summary>
        /// Same setter rule as the other string properties: changes go to the entity only when it
        /// exists.
        /// </summary>
        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// Write-through string; an unchanged value is not written to the entity again.
        /// </summary>
        public string OptimizerResponseBerthId
        {
            get { return Entity?.OptimizerResponseBerthId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OptimizerResponseBerthId, value))
                    {
                        Entity.OptimizerResponseBerthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OptimizerResponseBerthId);
                }
            }
        }
        /// <summary>
        /// Write-through string with dirty marking on change.
        /// </summary>
        public string SitId
        {
            get { return Entity?.SitId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SitId, value))
                    {
                        Entity.SitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SitId);
                }
            }
        }
        /// <summary>
        /// Nullable, so the getter returns null both when there is no entity and when the entity
        /// holds no value.
        /// </summary>
        public bool? IsCancelled
        {
            get { return Entity?.IsCancelled; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }
        /// <summary>
        /// The rank id, name, and description below are three separate write-through properties;
        /// changing one does not update the others.
        /// </summary>
        public string CompatibilityWithRankId
        {
            get { return Entity?.CompatibilityWithRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityWithRankId, value))
                    {
                        Entity.CompatibilityWithRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityWithRankId);
                }
            }
        }
        /// <summary>
        /// Same write-through rule as CompatibilityWithRankId.
        /// </summary>
        public string CompatibilityWithRank
        {
            get { return Entity?.CompatibilityWithRank; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityWithRank, value))
                    {
                        Entity.CompatibilityWithRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityWithRank);
                }
            }
        }
        /// <summary>
        /// Same write-through rule as CompatibilityWithRankId.
        /// </summary>
        public string CompatibilityWithRankDesc
        {
            get { return Entity?.CompatibilityWithRankDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityWithRankDesc, value))
                    {
                        Entity.CompatibilityWithRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityWithRankDesc);
                }
            }
        }
        /// <summary>
        /// Same write-through rule as CompatibilityWithRankId.
        /// </summary>
        public string CompatibilityWithPCN
        {
            get { return Entity?.CompatibilityWithPCN; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompatibilityWithPCN, value))
                    {
                        Entity.CompatibilityWithPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibilityWithPCN);
                }
            }
        }
        
        /// <summary>
        /// The getter falls back to false when there is no entity, so the binding always gets a
        /// plain bool.
        /// </summary>
        public bool IsLinkedRecocord
        {
            get { return Entity?.IsLinkedRecocord ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLinkedRecocord, value))
                    {
                        Entity.IsLinkedRecocord = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => IsLinkedRecocord);
                }

            }
        }
        /// <summary>
        /// The getter returns default(DateTime), which is DateTime.MinValue, when there is no
        /// entity.
        /// </summary>
        public DateTime UpdatedOn
        {
            get { return Entity?.UpdatedOn ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        /// <summary>
        /// Write-through string; setting it marks the wrapper dirty like any edit.
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity?.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }



        #endregion Public Properties

        #region Validation
        /// <summary>
        /// Creates the validation rules.
        /// </summary>
        private void CreateValidations()
        {
            // The rule returns a message only when CompatibilityWithId is null, empty, or
            // whitespace. The branches are tried in order and the first matching type wins. If the
            // type matches none of them, an empty string is returned.
            AddPropertyValidation(() => CompatibilityWithId, () =>
            {
                string validationText = string.Empty;

                if (string.IsNullOrWhiteSpace(CompatibilityWithId))
                {
                    // Worked case: with CompatibilityWithId set to " " and CompatibilityTypeId
                    // equal to the IncompatibilityWithCompany key, the result is the company
                    // message.
                    if (object.Equals(CompatibilityTypeId, EnumsHelper.GetKeyValue(IncompatibilityType.IncompatibilityWithCompany)))
                    {
                        validationText = "Company cannot be blank. Please select a company";
                    }
                    else if (object.Equals(CompatibilityTypeId, EnumsHelper.GetKeyValue(IncompatibilityType.IncompatibilityWithCrew)))
                    {
                        // The crew and crew-experience types give the same seafarer message.
                        validationText = "Seafarer cannot be blank. Please select a seaferar.";
                    }
                    else if (object.Equals(CompatibilityTypeId, EnumsHelper.GetKeyValue(IncompatibilityType.IncompatibilityWithUser)))
                    {
                        validationText = "User cannot be blank. Please select an User";
                    }
                    else if (object.Equals(CompatibilityTypeId, EnumsHelper.GetKeyValue(IncompatibilityType.IncompatibilityWithVessel)))
                    {
                        // Worked case: the IncompatibilityWithVessel key with a blank
                        // CompatibilityWithId gives the vessel message.
                        validationText = "Vessel cannot be blank. Please select a vessel.";
                    }
                    else if (object.Equals(CompatibilityTypeId, EnumsHelper.GetKeyValue(IncompatibilityType.IncompatibilityWithCrewExperience)))
                    {
                        validationText = "Seafarer cannot be blank. Please select a seaferar.";
                    }
                    else if (object.Equals(CompatibilityTypeId, EnumsHelper.GetKeyValue(IncompatibilityType.IncompatibilityWithOffice)))
                    {
                        validationText = "Office cannot be blank. Please select a office";
                    }
                    else if (object.Equals(CompatibilityTypeId, EnumsHelper.GetKeyValue(IncompatibilityType.B2BCompatibility)))
                    {
                        // B2BCompatibility is the last type checked; any other CompatibilityTypeId
                        // value leaves validationText empty.
                        validationText = "B2B cannot be blank. Please select a B2B";
                    }
                }

                // When CompatibilityWithId is not blank, validationText is never assigned and
                // stays empty, whatever the type.
                return validationText;
            });

        }

        #endregion
    }
}
