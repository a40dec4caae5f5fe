/*
 * Wraps a FuelTypeEmissionFactor entity for editing and saving. Every property reads through to
 * the entity and, when set, writes and marks the record dirty only on a real change. With no
 * entity, reads give null or false and writes do nothing. Both constructors end in OnInitialised,
 * which registers rules for the three IDs and the factor. ExecuteSave hands the entity to the
 * EUMRV service.
 */
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// There are two ways in: one constructor builds a new entity and the other wraps a given one.
    /// Both then register the same validation rules.
    /// </summary>
    public class FuelTypeEmissionFactorViewModel : BaseEntityWrapper<FuelTypeEmissionFactor>
    {
        /// <summary>
        /// The service's UpdateResponse is awaited and returned as is. The token is passed straight
        /// through, so a cancellation reaches the service call.
        /// </summary>
        protected override async Task<UpdateResponse<FuelTypeEmissionFactor>> ExecuteSave(FuelTypeEmissionFactor entity, CancellationToken token)
        {
            return await VMService.DataService.VesselEUMRVService.SaveFuelTypeAndEmissionFactor(entity, token);
        }

        /// <summary>
        /// Each constructor calls this as its last step, after the base constructor has run with
        /// the entity.
        /// </summary>
        private void OnInitialised()
        {
            // A new constructor that skipped this call would build instances without these four
            // rules.
            CreateValidations();
        }

        /// <summary>
        /// These rules run through the base validation. The three ID checks reject null, empty and
        /// whitespace-only values.
        /// </summary>
        private void CreateValidations()
        {
            // Each rule pairs a property with a function that returns a message or null, and null
            // means the property passes. For example, FuelOriginId "  " returns the blank message,
            // while "X" returns null.
            AddPropertyValidation(() => FuelOriginId, () => string.IsNullOrWhiteSpace(FuelOriginId) ? $"Fuel origin cannot be blank." : null);
            AddPropertyValidation(() => FuelTypeId, () => string.IsNullOrWhiteSpace(FuelTypeId) ? $"Fuel type cannot be blank." : null);
            // The rules read the wrapper properties rather than the entity, so with no entity all
            // three IDs read as null and report blank.
            AddPropertyValidation(() => FactorReferenceId, () => string.IsNullOrWhiteSpace(FactorReferenceId) ? $"Factor reference cannot be blank." : null);

            // A decimal comparison ignores scale, so 0.000m also equals 0 and is rejected. A
            // factor of 3.114m returns null and passes.
            AddPropertyValidation(() => Factor, () =>
            {
                // A null factor counts as 0, so both a missing and a zero factor give the same
                // message. A negative factor passes this check.
                if (Factor.GetValueOrDefault() == 0)
                {
                    return $"Factor (t-Co2/t-Fuel) cannot be 0.";
                }

                return null;
            });
        }

        /// <summary>
        /// object.Equals handles null on either side, so setting null over null neither writes nor
        /// marks dirty. The change notification is still raised.
        /// </summary>
        public string EetId
        {
            get { return Entity?.EetId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EetId, value))
                    {
                        Entity.EetId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EetId);
                }
            }
        }

        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string FuelOriginId
        {
            get { return Entity?.FuelOriginId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelOriginId, value))
                    {
                        Entity.FuelOriginId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelOriginId);
                }
            }
        }

        /// <summary>
        /// FuelOrigin is stored on its own. Setting FuelOriginId does not update it, and only the
        /// ID is validated.
        /// </summary>
        public string FuelOrigin
        {
            get { return Entity?.FuelOrigin; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelOrigin, value))
                    {
                        Entity.FuelOrigin = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelOrigin);
                }
            }
        }

        public string FuelTypeId
        {
            get { return Entity?.FuelTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelTypeId, value))
                    {
                        Entity.FuelTypeId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelTypeId);
                }
            }
        }

        /// <summary>
        /// Like FuelOrigin, this text is independent of FuelTypeId and has no validation rule.
        /// </summary>
        public string FuelType
        {
            get { return Entity?.FuelType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelType, value))
                    {
                        Entity.FuelType = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelType);
                }
            }
        }

        public string FactorReferenceId
        {
            get { return Entity?.FactorReferenceId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FactorReferenceId, value))
                    {
                        Entity.FactorReferenceId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FactorReferenceId);
                }
            }
        }

        /// <summary>
        /// Independent of FactorReferenceId, and only that ID is checked for blanks.
        /// </summary>
        public string FactorReference
        {
            get { return Entity?.FactorReference; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FactorReference, value))
                    {
                        Entity.FactorReference = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FactorReference);
                }
            }
        }

        /// <summary>
        /// Kept nullable so an empty input can be told apart from a typed value before validation,
        /// although validation rejects both null and 0.
        /// </summary>
        public decimal? Factor
        {
            get { return Entity?.Factor; }
            set
            {
                if (Entity != null)
                {
                    // Both sides box to decimal, and decimal equality compares value, not scale.
                    // Changing 1.0m to 1.00m is therefore not a change and does not mark the
                    // record dirty.
                    if (!object.Equals(Entity.Factor, value))
                    {
                        Entity.Factor = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Factor);
                }
            }
        }
        /// <summary>
        /// With no entity this returns null, not 0.
        /// </summary>
        public int? DensityMethodValue
        {
            get { return Entity?.DensityMethodValue; }
            set
            {
                if (Entity != null)
                {
                    // Both sides box to int or null, so 5 replacing 5 is skipped, while null
                    // replacing 5 is written.
                    if (!object.Equals(Entity.DensityMethodValue, value))
                    {
                        Entity.DensityMethodValue = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DensityMethodValue);
                }
            }
        }

        /// <summary>
        /// This is a plain text field with no rule, so it can stay empty whatever fuel type is
        /// chosen.
        /// </summary>
        public string OtherFuelType
        {
            get { return Entity?.OtherFuelType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OtherFuelType, value))
                    {
                        Entity.OtherFuelType = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtherFuelType);
                }
            }
        }

        /// <summary>
        /// Stored as one string, so any list of methodologies has to be encoded by the caller.
        /// </summary>
        public string Methodologies
        {
            get { return Entity?.Methodologies; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Methodologies, value))
                    {
                        Entity.Methodologies = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Methodologies);
                }
            }
        }

        /// <summary>
        /// Setting this only flags the entity and marks it dirty. Nothing is removed until the
        /// record is saved.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity?.IsDeleted ?? false; }
            set
            {
                if (Entity != null)
                {
                    // A repeated true does not mark the record dirty again.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Wraps a freshly created entity. The third and fifth base arguments are fixed at true,
        /// and isStartMarkingDirty, which defaults to true, is passed through.
        /// </summary>
        public FuelTypeEmissionFactorViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new FuelTypeEmissionFactor(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an entity supplied by the caller, using the base constructor's two-argument form,
        /// which takes no flags.
        /// </summary>
        public FuelTypeEmissionFactorViewModel(FuelTypeEmissionFactor entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Registers the same rules as the other constructor, so loaded records are validated
            // just like new ones.
            OnInitialised();
        }
    }
}
