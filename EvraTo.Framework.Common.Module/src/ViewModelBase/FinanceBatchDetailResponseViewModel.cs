/*
 * Wraps a FinanceBatchDetailResponse entity so its fields can be bound and edited. Editable string
 * properties write through to the entity and mark it dirty only when the value changes. Print ids
 * are read-only, while the combined label and error list are derived from other properties on
 * every read.
 */
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FinanceBatchDetailResponseViewModel : BaseEntityWrapper<FinanceBatchDetailResponse>
    {
        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }
            // When Entity is null, an assigned value is dropped and no notification is raised.
            // Otherwise the notification is raised even when the value is unchanged, but
            // AddConditionalIsDirty runs only on a real change.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string StatusId
        {
            get
            {
                return Entity?.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string Description
        {
            get
            {
                return Entity?.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// The three print ids have no setter, so they can only change through the entity itself.
        /// </summary>
        public string InvAccrualPrintId
        {
            get
            {
                return Entity?.InvAccrualPrintId;
            }
        }
        public string ReceivedOrdAccrualPrintId
        {
            get
            {
                return Entity?.ReceivedOrdAccrualPrintId;
            }
        }
        public string NotReceivedOrdAccrualPrintId
        {
            get
            {
                return Entity?.NotReceivedOrdAccrualPrintId;
            }
        }
        public string CoyIdWithVesselName
        {
            // string.Format turns a null argument into an empty string, so a null VesselName with
            // CoyId "C1" gives "C1 - ".
            get => string.Format("{0} - {1}", CoyId, VesselName);
        }
        public List<string> ErrorsList
        {
            get
            {
                // Errors are reported only when Description has text and the status key differs
                // from the key of IssueBatchStatusMaster.OK. An OK batch yields null even if
                // Description is filled.
                if (!string.IsNullOrEmpty(Description) && StatusId!= EnumsHelper.GetKeyValue(IssueBatchStatusMaster.OK))
                {
                    // Only '\n' separates entries and blank entries are dropped, so "A\n\nB" gives
                    // ["A", "B"]. A '\r' before a newline stays at the end of its entry.
                    return new List<string>(Description.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }
                // Callers get null rather than an empty list when there is nothing to show.
                return null;
            }
        }

        public FinanceBatchDetailResponseViewModel(FinanceBatchDetailResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
    }
}
