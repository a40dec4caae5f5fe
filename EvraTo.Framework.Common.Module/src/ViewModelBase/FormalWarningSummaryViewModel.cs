/*
 * Exposes a FormalWarningSummary entity as bindable properties and deletes the matching crew
 * formal warning through the crewing data service. Each property reads through to Entity, returns
 * the type default when no entity is wrapped, and on a real change writes the value and calls
 * AddConditionalIsDirty. ExecuteDelete overrides the base delete step. It sends only the warning
 * id to the data service and turns the boolean result into an UpdateResponse or null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructors, fields or state of its own. Apart from the delete override, every
    /// member passes through to Entity.
    /// </summary>
    public class FormalWarningSummaryViewModel : BaseEntityWrapper<FormalWarningSummary>
    {
        #region FormalWarningId
        /// <summary>
        /// Gets or sets the FormalWarningId property. 
        /// </summary>
        [EntityPropertyName(CustomFieldNames.CrewInfoCustomFieldNames.FormalWarningId)]
        public string FormalWarningId
        {
            // Yields null when no entity is wrapped. ExecuteDelete reads the id from its entity
            // argument, not from this property.
            get { return Entity == null ? default(string) : Entity.FormalWarningId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats equal strings and two nulls as equal, so assigning the
                    // same id does not call AddConditionalIsDirty.
                    if (!Object.Equals(Entity.FormalWarningId, value))
                    {
                        Entity.FormalWarningId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormalWarningId);
                }
            }
        }
        #endregion FormalWarningId

        #region FormalWarningIssuedDate
        /// <summary>
        /// Gets or sets the FormalWarningIssuedDate property. 
        /// </summary>
        [EntityPropertyName(CustomFieldNames.CrewInfoCustomFieldNames.FormalWarningIssuedDate)]
        public DateTime? FormalWarningIssuedDate
        {
            // default(DateTime?) is null, so a missing entity and a missing issue date look the
            // same.
            get { return Entity == null ? default(DateTime?) : Entity.FormalWarningIssuedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FormalWarningIssuedDate, value))
                    {
                        Entity.FormalWarningIssuedDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormalWarningIssuedDate);
                }
            }
        }
        #endregion FormalWarningIssuedDate

        #region Description
        /// <summary>
        /// Gets or sets the Description property. 
        /// </summary>
        [EntityPropertyName(CustomFieldNames.CrewInfoCustomFieldNames.Description)]
        public string Description
        {
            get { return Entity == null ? default(string) : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        #endregion Description

        #region NumberOfAttachments
        /// <summary>
        /// Gets or sets the NumberOfAttachments property. 
        /// </summary>
        [EntityPropertyName(CustomFieldNames.CrewInfoCustomFieldNames.NumberOfAttachments)]
        public int? NumberOfAttachments
        {
            // Nullable, so null means "not set". The setter applies no range check, and any int,
            // negative values included, is stored.
            get { return Entity == null ? default(int?) : Entity.NumberOfAttachments; }
            set
            {
                if (Entity != null)
                {
                    // Boxed int? values compare by value. For example, 3 to 3 skips the dirty
                    // call, and 3 to null makes it.
                    if (!Object.Equals(Entity.NumberOfAttachments, value))
                    {
                        Entity.NumberOfAttachments = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfAttachments);
                }
            }
        }
        #endregion NumberOfAttachments

        #region VesselName
        /// <summary>
        /// Gets or sets the VesselName property. 
        /// </summary>
        [EntityPropertyName(CustomFieldNames.CrewInfoCustomFieldNames.VesselName)]
        public string VesselName
        {
            get { return Entity == null ? default(string) : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        #endregion VesselName

        #region VesselId
        /// <summary>
        /// Gets or sets the VesselId property. 
        /// </summary>
        [EntityPropertyName(CustomFieldNames.CrewInfoCustomFieldNames.VesselId)]
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion VesselId

        #region DELETE
        /// <summary>
        /// The base calls this with the entity to delete and a cancellation token. It returns null
        /// when there is nothing to delete or when the service reports failure.
        /// </summary>
        protected override async Task<UpdateResponse<FormalWarningSummary>> ExecuteDelete(FormalWarningSummary entity, CancellationToken token)
        {
            if (entity != null)
            {
                // Only FormalWarningId is sent. The token is forwarded, and any exception or
                // cancellation from the awaited call passes out of this method to the caller.
                bool result = await VMService.DataService.CrewingDataserviceAPI.DeleteCrewFormalWarning(entity.FormalWarningId, token);
                // A false result falls through to the final return, so the caller sees null
                // instead of a response.
                if (result)
                {
                    // Return the deleted entity as response
                    return new UpdateResponse<FormalWarningSummary>()
                    {
                        Result = Entity
                    };
                }
            }

            // Reached when entity is null or the delete call returned false.
            return null;
        }
        #endregion DELETE
    }
}
