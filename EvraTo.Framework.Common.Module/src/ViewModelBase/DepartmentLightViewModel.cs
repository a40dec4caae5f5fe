using System;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Contracts.DtoClasses;

using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Implements a view model for the DepartmentLight class.
    /// </summary>
    public class DepartmentLightViewModel : BaseEntityWrapper<DepartmentLight>
    {
        /// <summary>
        /// Gets or sets the value of DepartmentId.
        /// </summary>
        public string DepartmentId
        {
            // DepartmentId is the only field Equals compares, so two view models with the same id
            // count as equal even when their names differ.
            get { return Entity != null ? Entity.DepartmentId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DepartmentName.
        /// </summary>
        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of IsActive.
        /// </summary>
        public bool? IsActive
        {
            get { return Entity != null ? Entity.IsActive : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of IsAppraiseDepartment.
        /// </summary>
        public bool IsAppraiseDepartment
        {
            // Non-nullable flags read as false when no entity is wrapped, so an empty view model
            // looks like an unflagged department.
            get { return Entity != null ? Entity.IsAppraiseDepartment : false; }

            set
            {
                if (Entity != null)
                {
                    // Comparing boxed bools still works by value, so toggling to the current state
                    // does not mark the record dirty.
                    if (!object.Equals(Entity.IsAppraiseDepartment, value))
                    {
                        Entity.IsAppraiseDepartment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAppraiseDepartment);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of IsValidSuperintendent.
        /// </summary>
        public bool IsValidSuperintendent
        {
            get { return Entity != null ? Entity.IsValidSuperintendent : false; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidSuperintendent, value))
                    {
                        Entity.IsValidSuperintendent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsValidSuperintendent);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of IsValidSupernumerary.
        /// </summary>
        public bool IsValidSupernumerary
        {
            get { return Entity != null ? Entity.IsValidSupernumerary : false; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidSupernumerary, value))
                    {
                        Entity.IsValidSupernumerary = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsValidSupernumerary);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of PCNGroup.
        /// </summary>
        public short? PCNGroup
        {
            get { return Entity != null ? Entity.PCNGroup : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PCNGroup, value))
                    {
                        Entity.PCNGroup = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PCNGroup);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of Sequence.
        /// </summary>
        public int? Sequence
        {
            get { return Entity != null ? Entity.Sequence : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Sequence, value))
                    {
                        Entity.Sequence = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Sequence);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ShortCode.
        /// </summary>
        public string ShortCode
        {
            get { return Entity != null ? Entity.ShortCode : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DepartmentLightViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public DepartmentLightViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DepartmentLight(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has wrapped a fresh DepartmentLight,
            // so setup sees an entity that is not null.
            OnInitialised();
        }

        /// <summary>
        /// Determines whether [is equal to] [the specified vm].
        /// </summary>
        /// <param name="vm">The vm.</param>
        public bool Equals(DepartmentLightViewModel vm)
        {
            // A null vm argument throws here, because vm.DepartmentId is read before anything
            // else.
            return object.Equals(vm.DepartmentId, this.DepartmentId);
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
            // Each rule returns an empty string when the field passes and a message when it fails.
            AddPropertyValidation(() => DepartmentName, () =>
            {
                string errorMessage = string.Empty;
                if (string.IsNullOrWhiteSpace(DepartmentName))
                {
                    errorMessage = "Department Name cannot be blank.";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => ShortCode, () =>
            {
                string errorMessage = string.Empty;
                if (string.IsNullOrWhiteSpace(ShortCode))
                {
                    errorMessage = "Short Code cannot be blank.";
                }
                return errorMessage;
            });


            // A null int? gives an empty string from ToString, so only a missing Sequence fails;
            // zero or negative numbers pass.
            AddPropertyValidation(() => Sequence, () =>
            {
                string errorMessage = string.Empty;
                // For example, Sequence null gives "" and fails, while Sequence 0 gives "0" and
                // passes.
                if (string.IsNullOrWhiteSpace(Sequence.ToString()))
                {
                    errorMessage = "Sequence Number cannot be blank.";
                }
                return errorMessage;
            });

        }

        /// <summary>
        /// Executes the actual save operation.
        /// Note: Override this method to make the actual data service call to save.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns>The update response, or null if the save did not succeed.</returns>
        protected override async Task<UpdateResponse<DepartmentLight>> ExecuteSave(DepartmentLight entity, CancellationToken token)
        {
            // Result stays false if the entity is null or the save is cancelled, and both cases
            // return null.
            bool result = false;
            if (entity != null)
            {
                // Names are trimmed before saving, and a blank or whitespace-only name is stored
                // as null. For example, "  Deck " becomes "Deck" and "   " becomes null.
                entity.DepartmentName = !string.IsNullOrWhiteSpace(entity.DepartmentName) ? entity.DepartmentName.Trim() : null;
                // Short codes follow the same rule, so stray spaces never reach the data service.
                entity.ShortCode = !string.IsNullOrWhiteSpace(entity.ShortCode) ? entity.ShortCode.Trim() : null;
                try
                {
                    // Call the crewing dataservice method to save the department
                    result = await this.VMService.DataService.CrewingDataserviceAPI.SaveDepartment(entity, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
            // Only a true result from the service produces a response, and that response carries
            // the same trimmed entity instance.
            if (result)
            {
                return new UpdateResponse<DepartmentLight>() { Result = entity };
            }

            // Null signals to the caller that nothing was saved.
            return null;
        }

        public DepartmentLightViewModel()
        {
        }

        public DepartmentLightViewModel(DepartmentLight entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // OnInitialised runs after the base constructor has wrapped a fresh DepartmentLight,
            // so setup sees an entity that is not null.
            OnInitialised();
        }
    }
}
