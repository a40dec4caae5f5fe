/*
 * Wraps a crew pool nationality entity so its identifiers, description and flags can be edited
 * through bindable properties. Each property reads through to Entity, falling back to null or
 * false when none is wrapped. Its setter stores a differing value, calls AddConditionalIsDirty and
 * then raises notification. Every constructor path ends in one that calls OnInitialised exactly
 * once, which registers the single validation rule on NationalityDescription.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewPoolNationalityDetailsViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.CrewPoolNationalityDetails>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewPoolNationalityDetailsViewModel(EvraTo.Contracts.Custom.Crew.CrewPoolNationalityDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewPoolNationalityDetailsViewModel(EvraTo.Contracts.Custom.Crew.CrewPoolNationalityDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The two-argument existing-entity constructor also reaches validation registration
            // through this call, since it chains here with isStartMarkingDirty set to true.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewPoolNationalityDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region Properties
        Lookup _selectedHobGroupNationality;

        /// <summary>
        /// Every property in this class follows the same entity-backed pattern. Writes with no
        /// Entity are dropped without notification, and notification is raised even when the value
        /// is unchanged.
        /// </summary>
        public string CrewPoolNationalityId
        {
            get { return Entity != null ? Entity.CrewPoolNationalityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolNationalityId, value))
                    {
                        Entity.CrewPoolNationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolNationalityId);
                }
            }
        }

        public string CrewPoolId
        {
            get { return Entity != null ? Entity.CrewPoolId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolId, value))
                    {
                        Entity.CrewPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolId);
                }
            }
        }

        /// <summary>
        /// NationalityId carries no rule, so a filled id with a blank description still fails
        /// validation.
        /// </summary>
        public string NationalityId
        {
            get { return Entity != null ? Entity.NationalityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        /// <summary>
        /// This is the target of the only validation rule, registered in AddValidations.
        /// </summary>
        public string NationalityDescription
        {
            get { return Entity != null ? Entity.NationalityDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityDescription, value))
                    {
                        Entity.NationalityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityDescription);
                }
            }
        }

        /// <summary>
        /// object.Equals compares the boxed booleans by value, so assigning false over false skips
        /// the dirty flag.
        /// </summary>
        public bool IsCancelled
        {
            get { return Entity != null ? Entity.IsCancelled : false; }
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

        public bool IsDefault
        {
            get { return Entity != null ? Entity.IsDefault : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }



        #endregion
        #region Constructor
        /// <summary>
        /// The new-entity constructor wraps a freshly created CrewPoolNationalityDetails and passes
        /// true as the base's third argument, where the existing-entity path passes false. The
        /// one-argument constructor chains here with isStartMarkingDirty set to true.
        /// </summary>
        public CrewPoolNationalityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Crew.CrewPoolNationalityDetails(), context, true, isStartMarkingDirty, true)
        {
            // Initialise
            OnInitialised();
        }

        private void OnInitialised()
        {
            AddValidations();
        }

        /// <summary>
        /// Blank means null, empty or whitespace only, so "   " fails; a non-blank value returns
        /// null.
        /// </summary>
        void AddValidations()
        {
            base.AddPropertyValidation(() => NationalityDescription, () =>
            {
                if (string.IsNullOrWhiteSpace(NationalityDescription))
                {
                    return "HOB Group nationality cannot be blank.";
                }
                return null;
            });
        }

        #endregion
    }
}
