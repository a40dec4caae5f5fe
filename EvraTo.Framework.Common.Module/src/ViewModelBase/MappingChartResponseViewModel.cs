/*
 * Wraps a MappingChartResponse entity for binding, passing five stored fields through to the
 * wrapped Entity and deriving four read-only display values from them. Each setter writes to
 * Entity only when the value differs, calls AddConditionalIsDirty on that change, and raises
 * change notification for its own property whenever Entity is present. The derived getters read
 * through these same properties, so while Entity is null they return null or false.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MappingChartResponseViewModel : BaseEntityWrapper<MappingChartResponse>
    {

        /// <summary>
        /// Formats the ID and description of the master record.
        /// </summary>
        public string MasterAccIdDesc
        {
            get
            {
                // Whitespace-only descriptions count as absent: MasterAccId "1000" with
                // description "Cash" gives "1000 - Cash", while "  " or null gives just "1000".
                if(!string.IsNullOrWhiteSpace(MasterAccDescription))
                {
                    return MasterAccId + " - " + MasterAccDescription;
                }
                else
                {
                    // Returns MasterAccId as is, which is null when Entity is null or has no ID.
                    return MasterAccId;
                }
            }
        }

        /// <summary>
        /// Return true if the chart header is entity otherwise false.
        /// </summary>
        public bool IsEntity
        {
            get
            {
                // Ordinal, case-sensitive comparison: only exactly "A" yields true, while "a",
                // null or a missing Entity yield false.
                if (ChartHeaderCoyType == "A")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Get vessel based on vessel type.
        /// </summary>
        public string VesselChartTypes
        {
            get
            {
                // Each branch maps one of three VesselTypeAttribute members to its key through
                // EnumsHelper.GetKeyValue; MasterChartPreviewViewModel compares its string
                // ChartType against these same keys.
                if(ChartType == VesselTypeAttribute.Break_Bulk_Vessels)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselTypeAttribute.Break_Bulk_Vessels);
                }
                else if (ChartType == VesselTypeAttribute.Tankers)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselTypeAttribute.Tankers);
                }
                else if (ChartType == VesselTypeAttribute.Dry_Bulk_Vessels)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselTypeAttribute.Dry_Bulk_Vessels);
                }

                // Reached when ChartType is null, including when Entity is null, or holds any enum
                // value other than the three listed.
                return null;
            }
        }

        /// <summary>
        /// Get vessel description based on vessel type.
        /// </summary>
        public string VesselChartTypesDesc
        {
            get
            {
                // Mirrors VesselChartTypes branch for branch but returns the description instead
                // of the key, so the two agree only while their branch lists match.
                if (ChartType == VesselTypeAttribute.Break_Bulk_Vessels)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(VesselTypeAttribute.Break_Bulk_Vessels);
                }
                else if (ChartType == VesselTypeAttribute.Tankers)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(VesselTypeAttribute.Tankers);
                }
                else if (ChartType == VesselTypeAttribute.Dry_Bulk_Vessels)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(VesselTypeAttribute.Dry_Bulk_Vessels);
                }

                // Same fallback as VesselChartTypes: null for a null or unlisted ChartType.
                return null;
            }
        }

        /// <summary>
        /// Gets the description of chart.
        /// </summary>
        public string ChartDescription
        {
            get { return Entity?.ChartDescription; }
            set
            {
                // With no Entity the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning the current text does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, as long as Entity exists.
                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }

        /// <summary>
        /// Gets the type of chart.
        /// </summary>
        public VesselTypeAttribute? ChartType
        {
            get { return Entity?.ChartType; }
            set
            {
                if (Entity != null)
                {
                    // For the nullable enum, object.Equals compares the boxed values, so null to
                    // null or the same member counts as unchanged.
                    if (!object.Equals(Entity.ChartType, value))
                    {
                        Entity.ChartType = value;
                        AddConditionalIsDirty();
                    }
                    // VesselChartTypes and VesselChartTypesDesc read this value, but only
                    // ChartType is named in this notification.
                    RaisePropertyChanged(() => ChartType);
                }
            }
        }

        /// <summary>
        /// Gets the Master ID of the charts.
        /// </summary>
        public string MasterAccId
        {
            get { return Entity?.MasterAccId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MasterAccId, value))
                    {
                        Entity.MasterAccId = value;
                        AddConditionalIsDirty();
                    }
                    // MasterAccIdDesc is built from this value but is not named in this
                    // notification.
                    RaisePropertyChanged(() => MasterAccId);
                }
            }
        }

        /// <summary>
        /// Gets description of the charts.
        /// </summary>
        public string MasterAccDescription
        {
            get { return Entity?.MasterAccDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MasterAccDescription, value))
                    {
                        Entity.MasterAccDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterAccDescription);
                }
            }
        }

        /// <summary>
        /// Gets the CoyType of chart.
        /// </summary>
        public string ChartHeaderCoyType
        {
            get { return Entity?.ChartHeaderCoyType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderCoyType, value))
                    {
                        Entity.ChartHeaderCoyType = value;
                        AddConditionalIsDirty();
                    }
                    // IsEntity depends on this field, yet only ChartHeaderCoyType is announced
                    // here.
                    RaisePropertyChanged(() => ChartHeaderCoyType);
                }
            }
        }
    }
}
