/*
 * Wraps one dry-dock variance record for data binding. Each property reads through to the wrapped
 * entity and writes back only when an entity is present. A setter that changes a value calls
 * AddConditionalIsDirty, and every setter on a present entity raises PropertyChanged, even when
 * the value is unchanged. Saving and deleting both go through the overrides at the end, which call
 * the same save method of the dry-dock service with the entity and token they are given. Nothing
 * in this class calls those overrides itself; they are protected hooks for the base wrapper.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Binding wrapper for one dry-dock variance record. Property setters track dirty state, and
    /// the Save and Delete overrides go to the dry-dock service.
    /// </summary>
    public class DrydockVarianceDetailViewModel : BaseEntityWrapper<DrydockVarianceDetail>
    {
        #region Properties

        /// <summary>
        /// Every property below follows one pattern. With no entity, the getter returns null and
        /// the setter does nothing, so a value bound before an entity is attached is dropped rather
        /// than stored.
        /// </summary>
        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares strings by value. For example, setting VesId to the
                    // text it already holds raises PropertyChanged but does not call
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string VdiId
        {
            get { return Entity?.VdiId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VdiId, value))
                    {
                        Entity.VdiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdiId);
                }
            }
        }

        public string DvdId
        {
            get { return Entity?.DvdId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DvdId, value))
                    {
                        Entity.DvdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DvdId);
                }
            }
        }

        public string VarianceReferenceNumber
        {
            get { return Entity?.VarianceReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VarianceReferenceNumber, value))
                    {
                        Entity.VarianceReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VarianceReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Both nullable dates are boxed and compared by their ticks. A change to only the time
        /// part therefore counts as a change and marks the wrapper dirty.
        /// </summary>
        public DateTime? VarianceDate
        {
            get { return Entity?.VarianceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VarianceDate, value))
                    {
                        Entity.VarianceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VarianceDate);
                }
            }
        }

        public string AssignedToId
        {
            get { return Entity?.AssignedToId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssignedToId, value))
                    {
                        Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AssignedToId);
                }
            }
        }

        public string AssignedTo
        {
            get { return Entity?.AssignedTo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssignedTo, value))
                    {
                        Entity.AssignedTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AssignedTo);
                }
            }
        }

        public string Currency
        {
            get { return Entity?.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros. For example, replacing 10.5 with 10.50 is not a
        /// change and does not call AddConditionalIsDirty, although PropertyChanged is still
        /// raised.
        /// </summary>
        public decimal? Cost
        {
            get { return Entity?.Cost; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Cost);
                }
            }
        }

        public string Remarks
        {
            get { return Entity?.Remarks; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        /// <summary>
        /// Reads as false when no entity is wrapped, because a non-nullable bool cannot use the
        /// null-propagating getter that the other properties use.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // ExecuteDelete never changes this flag. The delete call sends whatever value
                    // the entity holds at that moment.
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// The count is stored like any edited field, so a different attachment count also marks
        /// the wrapper dirty.
        /// </summary>
        public int? AttachmentCount
        {
            get { return Entity?.AttachmentCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AttachmentCount);
                }
            }
        }

        #endregion

        #region Save/Delete

        /// <summary>
        /// The dirty flag is cleared only when the service returns a result entity. On a null
        /// response or null result the wrapper stays dirty, so the edits are still reported as
        /// unsaved. The returned entity is assigned only to the local parameter and does not
        /// replace Entity.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<DrydockVarianceDetail>> ExecuteSave(DrydockVarianceDetail entity, System.Threading.CancellationToken token)
        {
            // The caller's token is passed straight through. There is no try or catch here, so a
            // cancellation or a service exception propagates out of this method.
            var result = await this.VMService.DataService.DrydockServiceAPI.SaveDrydockVarianceDetail(entity, token);
            // The response is checked before its Result, so a response object with a null Result
            // skips the dirty reset instead of throwing.
            if (result != null && result.Result != null)
            {
                // Only the parameter is reassigned here. The caller still holds the entity it
                // passed in and can read the saved copy from result.Result.
                entity = result.Result;
                ClearIsDirty();
            }
            // The raw response is returned in every case, including null, so the caller must
            // handle a missing result itself.
            return result;
        }

        /// <summary>
        /// Deletion goes through the same save endpoint as ExecuteSave, so the entity is sent as-is
        /// and presumably carries IsDeleted for the server to act on. Unlike ExecuteSave, this
        /// method does not clear the dirty flag.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<DrydockVarianceDetail>> ExecuteDelete(DrydockVarianceDetail entity, System.Threading.CancellationToken token)
        {
            // Delete reuses the save call with the same entity and token, so the same rules apply:
            // exceptions and cancellation propagate uncaught.
            var result = await this.VMService.DataService.DrydockServiceAPI.SaveDrydockVarianceDetail(entity, token);
            // The response is returned unchanged. Any update to the dirty or deleted state after a
            // delete is left to the caller.
            return result;
        }

        #endregion
    }
}
