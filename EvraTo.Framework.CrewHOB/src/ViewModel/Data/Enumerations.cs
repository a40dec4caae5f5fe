/*
 * Declares two enums whose members carry a display name and a key value through EnumValueData; the
 * HOBGroupUserMenuItemType key values are the strings the vessel hierarchy stores in, and compares
 * with, a menu item's UserMenuItemType.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public static class Enumerations
    {
        public enum CrweHOBMasterRuleStatus
        {
            [EnumValueData(Name = "All", KeyValue = "1")]
            All,

            [EnumValueData(Name = "Active", KeyValue = "2")]
            Active,

            [EnumValueData(Name = "Inactive", KeyValue = "3")]
            Inactive

        }

        public enum HOBGroupUserMenuItemType
        {
            [EnumValueData(Name = "HOB Groups", KeyValue = "HOBGroups")]
            HOBGroups,

            [EnumValueData(Name = "HOB Cell", KeyValue = "HOBCell")]
            HOBCell,

            [EnumValueData(Name = "HOB Vessel", KeyValue = "HOBVessel")]
            HOBVessel
        }


    }
}
