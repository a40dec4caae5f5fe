/*
 * Lists vessel tree node kinds. On each member, EnumValueData gives the member name as Name and
 * its own number as KeyValue, from "0" for UserId to "9" for ResponsibleLeavingManagement.
 * Inserting a member mid-list would shift the numbers after it away from their KeyValue strings.
 */
using EvraTo.DataServices.Shared.DataAttributes;
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations
{
    public enum VesselTreeType
    {
        [EnumValueData(Name = "UserId", KeyValue = "0")]
        UserId,
        [EnumValueData(Name = "Vessel", KeyValue = "1")]
        Vessel,
        [EnumValueData(Name = "Fleet", KeyValue = "2")]
        Fleet,
        [EnumValueData(Name = "Office", KeyValue = "3")]
        Office,
        [EnumValueData(Name = "Client", KeyValue = "4")]
        Client,
        [EnumValueData(Name = "EnteringManagement", KeyValue = "5")]
        EnteringManagement,
        [EnumValueData(Name = "ResponsibleEnteringManagement", KeyValue = "6")]
        ResponsibleEnteringManagement,
        [EnumValueData(Name = "LeavingManagement", KeyValue = "7")]
        LeavingManagement,
        [EnumValueData(Name = "LeftManagement", KeyValue = "8")]
        LeftManagement,
        [EnumValueData(Name = "ResponsibleLeavingManagement", KeyValue = "9")]
        ResponsibleLeavingManagement
    }
}
