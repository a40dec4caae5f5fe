using System;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Contracts.DtoClasses;

using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Implements a view model for the Fleet class.
    /// </summary>
    public class FleetViewModel : BaseEntityWrapper<Fleet>
    {
        /// <summary>
        /// Gets or sets the value of DepId.
        /// </summary>
        public string DepId
        {
            // Every property returns null or false while no entity is wrapped, and setters do
            // nothing in that state.
            get { return Entity != null ? Entity.DepId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of FltActive.
        /// </summary>
        public bool FltActive
        {
            get { return Entity != null ? Entity.FltActive : false; }

            set
            {
                if (Entity != null)
                {
                    // The boxed bool compare stops dirty marking when the flag is set to its
                    // current state.
                    if (!object.Equals(Entity.FltActive, value))
                    {
                        Entity.FltActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FltActive);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of FltDesc.
        /// </summary>
        public string FltDesc
        {
            get { return Entity != null ? Entity.FltDesc : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FltDesc, value))
                    {
                        Entity.FltDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FltDesc);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of FltId.
        /// </summary>
        public string FltId
        {
            get { return Entity != null ? Entity.FltId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FltId, value))
                    {
                        Entity.FltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FltId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of FltType.
        /// </summary>
        public string FltType
        {
            get { return Entity != null ? Entity.FltType : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FltType, value))
                    {
                        Entity.FltType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FltType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SitId.
        /// </summary>
        public string SitId
        {
            get { return Entity != null ? Entity.SitId : null; }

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
        /// Gets or sets the value of UserId.
        /// </summary>
        public string UserId
        {
            get { return Entity != null ? Entity.UserId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of UserName.
        /// </summary>
        public string UserName
        {
            get { return Entity != null ? Entity.UserName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserName);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FleetViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public FleetViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new Fleet(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs once the base constructor has wrapped a new Fleet.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FleetViewModel"/> class for an existing fleet.
        /// </summary>
        /// <param name="entity">The fleet.</param>
        /// <param name="context">The navigation context.</param>
        public FleetViewModel(Fleet entity, INavigationContext context) : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Determines whether [is equal to] [the specified vm].
        /// </summary>
        /// <param name="vm">The vm.</param>
        public bool Equals(FleetViewModel vm)
        {
            // Equality uses FltId only; a null vm argument throws, and two view models whose ids
            // are both null count as equal.
            return object.Equals(vm.FltId, this.FltId);
        }

        private void OnInitialised()
        {
            CreateValidationRules();
        }

        /// <summary>
        /// Creates the validation rules.
        /// </summary>
        private void CreateValidationRules()
        {
            // Only the description is required; FltId and the other fields have no validation
            // rule.
            AddPropertyValidation(() => FltDesc, () => 
            {
                if (string.IsNullOrWhiteSpace(FltDesc))
                {
                    // Whitespace-only text fails the same way as null or empty text; a non-empty
                    // return is the error message.
                    return "Description cannot be blank ";
                }
                else
                    return string.Empty;
            });

        }
    }
}
