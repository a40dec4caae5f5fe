using System;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data
{
    /// <summary>
    /// Display text of the dashboard's enumeration values.
    /// </summary>
    public static class EnumDescriptionExtensions
    {
        /// <summary>
        /// The value's display name, e.g. "Mobilisation Cell" for CrewPoolType.MobilisationCell.
        /// </summary>
        public static string ToDescription(this Enum value)
        {
            return value.GetDescription();
        }
    }
}
