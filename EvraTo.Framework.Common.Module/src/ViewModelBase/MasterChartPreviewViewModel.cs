/*
 * Wraps a MasterChartPreview entity for display, passing five fields through to the wrapped Entity
 * and deriving status and chart-type text from them. The setters update Entity only when the value
 * differs, call AddConditionalIsDirty on that change, and raise change notification for their own
 * property whenever Entity is present. StatusColor, Status and StatusDescription all branch on
 * ChartDeleted, while CoyChartDescription turns the string ChartType back into a vessel-type
 * description using the same EnumsHelper keys.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MasterChartPreviewViewModel : BaseEntityWrapper<MasterChartPreview>
    {

        /// <summary>
        /// Sets the status color based on whether the chart is deleted.
        /// </summary>
        public KPI StatusColor
        {
            get
            {
                // ChartDeleted reads false when Entity is null, so a wrapper without an entity
                // shows Green.
                if (ChartDeleted)
                {
                    return KPI.Red;
                }
                else
                {
                    return KPI.Green;
                }
            }
        }

        /// <summary>
        /// Get status based on if the record is deleted or not.
        /// </summary>
        public string Status
        {
            get
            {
                if (ChartDeleted)
                {
                    // Codes pair with StatusDescription: a deleted chart gives "I" and "InActive",
                    // any other gives "A" and "Active".
                    return "I";
                }
                else
                    return "A";
            }
        }

        /// <summary>
        /// Get status description based on if the record is deleted or not.
        /// </summary>
        public string StatusDescription
        {
            get
            {
                if (ChartDeleted)
                {
                    return "InActive";
                }
                else
                {
                    return "Active";
                }
            }
        }

        /// <summary>
        /// Get charts description based on the chart type.
        /// </summary>
        public string CoyChartDescription
        {
            get 
            {
                // Null, empty or whitespace ChartType is treated as having no vessel type and
                // falls through to "Entity".
                if(!string.IsNullOrWhiteSpace(ChartType))
                {
                    // ChartType is compared as an ordinal string to the key
                    // EnumsHelper.GetKeyValue gives for each member, computed afresh on every
                    // read.
                    if(ChartType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselTypeAttribute.Break_Bulk_Vessels))
                    {
                        return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(VesselTypeAttribute.Break_Bulk_Vessels);
                    }
                    else if (ChartType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselTypeAttribute.Tankers))
                    {
                        return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(VesselTypeAttribute.Tankers);
                    }
                    else
                    {
                        // Any other non-blank value, whether the Dry Bulk key or text matching no
                        // key, yields the Dry Bulk description; for example ChartType "X" reads as
                        // Dry Bulk.
                        return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(VesselTypeAttribute.Dry_Bulk_Vessels);
                    }
                }

                return "Entity";
            }
        }

        /// <summary>
        /// Gets the ID of chart preview.
        /// </summary>
        public string ChartHeaderId
        {
            get { return Entity?.ChartHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        // Dirty marking happens only on a real change; the notification below
                        // fires either way while Entity exists.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        /// <summary>
        /// Gets the description of chart preview.
        /// </summary>
        public string ChartDescription
        {
            get { return Entity?.ChartDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }

        /// <summary>
        /// Gets the CoyType of chart preview.
        /// </summary>
        public string CoyType
        {
            get { return Entity?.CoyType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyType, value))
                    {
                        Entity.CoyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyType);
                }
            }
        }

        /// <summary>
        /// Gets the ChartType of chart preview.
        /// </summary>
        public string ChartType
        {
            get { return Entity?.ChartType; }
            set
            {
                if (Entity != null)
                {
                    // Changing ChartType alters CoyChartDescription, but only ChartType's name is
                    // raised in this setter.
                    if (!object.Equals(Entity.ChartType, value))
                    {
                        Entity.ChartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartType);
                }
            }
        }

        /// <summary>
        /// Gets if the chart is deleted.
        /// </summary>
        public bool ChartDeleted
        {
            // A missing Entity reads as not deleted, which makes Status "A", StatusDescription
            // "Active" and StatusColor Green.
            get { return Entity != null ? Entity.ChartDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both bools and compares their values, so reassigning the
                    // same flag does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.ChartDeleted, value))
                    {
                        Entity.ChartDeleted = value;
                        AddConditionalIsDirty();
                    }
                    // Status, StatusDescription and StatusColor derive from this flag but are not
                    // named in this notification.
                    RaisePropertyChanged(() => ChartDeleted);
                }
            }

        }
    }
}
