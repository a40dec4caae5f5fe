/*
 * Edits one COVID vaccination record by wrapping a CovidVaccineDetail entity, using the same
 * read-through and write-back property pattern as the other entity wrappers. Construction
 * registers three validations: provider required, first dose date required, and completion date
 * not earlier than the first dose. Saving runs through ExecuteSave. That method trims the batch
 * number, sends the entity to the crewing data service, and copies back the identifier the server
 * assigns. Cleanup clears two selection fields before delegating to the base.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Both constructors call OnInitialised, so the validations are registered regardless of how
    /// the wrapper is created.
    /// </summary>
    public class CovidVaccineDetailViewModel : BaseEntityWrapper<CovidVaccineDetail>
    {
        #region Private Variables
        /// <summary>
        /// Only read and cleared in Cleanup; no property exposes these two selections.
        /// </summary>
        private TableAttribute _selectedVaccineProvider = null;
        private TableAttribute _selectedVaccineType = null;
        #endregion

        #region Public Properties
        public string CrewCovidVaccineId
        {
            get { return Entity != null ? Entity.CrewCovidVaccineId : null; }
            set
            {
                if (Entity != null)
                {
                    // Changes are detected with object.Equals, so only a real difference calls
                    // AddConditionalIsDirty. PropertyChanged still fires on every assignment while
                    // Entity is set.
                    if (!object.Equals(Entity.CrewCovidVaccineId, value))
                    {
                        Entity.CrewCovidVaccineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCovidVaccineId);
                }
            }
        }
        public string CrewDocumentId
        {
            get { return Entity != null ? Entity.CrewDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewDocumentId, value))
                    {
                        Entity.CrewDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDocumentId);
                }
            }
        }
        public int? VaccineProviderId
        {
            // The null-conditional read yields null for a missing entity, which the provider
            // validation then reports as blank.
            get { return Entity?.VaccineProviderId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VaccineProviderId, value))
                    {
                        Entity.VaccineProviderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VaccineProviderId);
                }
            }
        }
        public int? VaccineTypeId
        {
            get { return Entity?.VaccineTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VaccineTypeId, value))
                    {
                        Entity.VaccineTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VaccineTypeId);
                }
            }
        }
        public string BatchNumber
        {
            get { return Entity != null ? Entity.BatchNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BatchNumber, value))
                    {
                        Entity.BatchNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchNumber);
                }
            }
        }
        public string CountryId
        {
            get { return Entity != null ? Entity.CountryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string VaccinePlace
        {
            get { return Entity != null ? Entity.VaccinePlace : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VaccinePlace, value))
                    {
                        Entity.VaccinePlace = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VaccinePlace);
                }
            }
        }
        public DateTime? VaccineDate
        {
            get { return Entity?.VaccineDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VaccineDate, value))
                    {
                        Entity.VaccineDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VaccineDate);
                }
            }
        }
        public DateTime? VaccineCompletedOn
        {
            get { return Entity?.VaccineCompletedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VaccineCompletedOn, value))
                    {
                        Entity.VaccineCompletedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VaccineCompletedOn);
                }
            }
        }
        /// <summary>
        /// object.Equals on boxed decimals compares numeric value, so replacing 1.0 with 1.00 is
        /// not treated as a change and does not mark the wrapper dirty.
        /// </summary>
        public decimal? EstimatedDurationLength
        {
            get { return Entity?.EstimatedDurationLength; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimatedDurationLength, value))
                    {
                        Entity.EstimatedDurationLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedDurationLength);
                }
            }
        }
      
        public bool IsCancelled
        {
            // Non-nullable, so a missing entity reads as false rather than null.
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
        public string CreatedBy
        {
            get { return Entity != null ? Entity.CreatedBy : null; }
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
        /// Without an entity this reads default(DateTime), which is DateTime.MinValue, not null.
        /// </summary>
        public DateTime CreatedOn
        {
            get { return Entity != null ? Entity.CreatedOn : default; }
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
        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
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
        public DateTime UpdatedOn
        {
            get { return Entity != null ? Entity.UpdatedOn : default; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs from the
                    // stored one only in its Kind is not treated as a change.
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string DocumentName
        {
            get { return Entity != null ? Entity.DocumentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentName);
                }
            }
        }
        public string VaccineProvider
        {
            get { return Entity != null ? Entity.VaccineProvider : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VaccineProvider, value))
                    {
                        Entity.VaccineProvider = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VaccineProvider);
                }
            }
        }
        public string VaccineType
        {
            get { return Entity != null ? Entity.VaccineType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VaccineType, value))
                    {
                        Entity.VaccineType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VaccineType);
                }
            }
        }
        public string CountryDesc
        {
            get { return Entity != null ? Entity.CountryDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryDesc, value))
                    {
                        Entity.CountryDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryDesc);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing record. It passes false where the creating constructor passes true,
        /// and forwards isStartMarkingDirty to the base unchanged.
        /// </summary>
        public CovidVaccineDetailViewModel(CovidVaccineDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty CovidVaccineDetail for a record that does not exist yet.
        /// </summary>
        public CovidVaccineDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CovidVaccineDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region Base Overrides
        /// <summary>
        /// Returns a response wrapping the same entity instance that was passed in when the service
        /// reports success. It returns null when the service returns nothing or reports failure.
        /// </summary>
        protected override async Task<UpdateResponse<CovidVaccineDetail>> ExecuteSave(CovidVaccineDetail entity, CancellationToken token)
        {
            // Trimming happens before the await, so the trimmed batch number is what the data
            // service receives.
            TrimEntityValues();

            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCovidVaccineDetail(entity, token);
            
            // The null check comes first, so a missing response falls through to the null return
            // instead of throwing on OperationSuccess.
            if (result != null && result.OperationSuccess)
            {
                // The server identifier is copied only when it is non-blank. A blank identifier in
                // the response leaves the entity's existing CrewCovidVaccineId untouched, so a
                // newly created record can get its key after the first save.
                if (result?.Result != null && !string.IsNullOrWhiteSpace(result.Result.CrewCovidVaccineId))
                {
                    entity.CrewCovidVaccineId = result.Result.CrewCovidVaccineId;
                }
                // The returned Result is the caller's entity, not result.Result, so any other
                // values the server may have changed are not taken from the response.
                return new UpdateResponse<CovidVaccineDetail>() { Result = entity };
            }            
            return null;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Writes through the BatchNumber property, so an actual trim goes through the usual change
        /// check and notification. For example, " AB12 " becomes "AB12" and counts as a change,
        /// while "AB12" is reassigned unchanged.
        /// </summary>
        private void TrimEntityValues()
        {
            // Null, empty or all-whitespace batch numbers are left exactly as they are, not
            // reduced to an empty string.
            if (!string.IsNullOrWhiteSpace(BatchNumber))
            {
                BatchNumber = BatchNumber.Trim();
            }
        }
        #endregion
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each validator returns an empty string to mean valid and a message to mean invalid; it
        /// is tied to the property named by the first expression.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => VaccineProviderId, () =>
            {
                string errorMessage = string.Empty;
                // The check is on the numeric id, so a VaccineProvider display string alone does
                // not satisfy it.
                if (VaccineProviderId == null)
                {
                    errorMessage = "Vaccine provider cannot be blank.";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => VaccineDate, () =>
            {
                string errorMessage = string.Empty;
                if (VaccineDate == null)
                {
                    errorMessage = "Vaccine date cannot be blank.";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => VaccineCompletedOn, () =>
            {
                string errorMessage = string.Empty;
                // The completion date is checked only when both dates are present, and equal
                // values pass. For example, a completion date one hour before VaccineDate fails,
                // while the same instant passes.
                if (VaccineDate != null && VaccineCompletedOn != null && VaccineCompletedOn < VaccineDate)
                {
                    errorMessage = "Completing dose date should be greater than or equal to first dose date.";
                }
                return errorMessage;
            });
        }
        /// <summary>
        /// Clears both selection fields before the base cleanup; the wrapped entity itself is left
        /// to the base.
        /// </summary>
        public override void Cleanup()
        {

            if (_selectedVaccineProvider != null)
            {
                _selectedVaccineProvider = null;
            }

            if (_selectedVaccineType != null)
            {
                _selectedVaccineType = null;
            }

            base.Cleanup();
        }
    }
}
