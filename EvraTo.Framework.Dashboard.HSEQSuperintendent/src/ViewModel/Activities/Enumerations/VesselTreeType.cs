using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations
{
    /// <summary>
    /// This is the VesselTreeType enumeration class which indicates the vessel list selector 
    /// or clicked item based reload operation with the relevant type
    /// </summary>
    public enum VesselTreeType
    {
        /// <summary>
        /// The UserId
        /// </summary>
        [EnumValueData(Name = "UserId", KeyValue = "0")]
        UserId = 0,

        /// <summary>
        /// The vessel
        /// </summary>
        [EnumValueData(Name = "Vessel", KeyValue = "1")]
        Vessel = 1,

        /// <summary>
        /// The fleet
        /// </summary>
        [EnumValueData(Name = "Fleet", KeyValue = "2")]
        Fleet = 2,

        /// <summary>
        /// The office
        /// </summary>
        [EnumValueData(Name = "Office", KeyValue = "3")]
        Office = 3,

        /// <summary>
        /// The Client
        /// </summary>
        [EnumValueData(Name = "Client", KeyValue = "4")]
        Client = 4,

        /// <summary>
        /// The Entering Management
        /// </summary>
        [EnumValueData(Name = "EnteringManagement", KeyValue = "5")]
        EnteringManagement = 5,

        /// <summary>
        /// The Responsible Entering Management
        /// </summary>
        [EnumValueData(Name = "ResponsibleEnteringManagement", KeyValue = "6")]
        ResponsibleEnteringManagement = 6,

        /// <summary>
        /// The Leaving Management
        /// </summary>
        [EnumValueData(Name = "LeavingManagement", KeyValue = "7")]
        LeavingManagement = 7,

        /// <summary>
        /// The Left Management
        /// </summary>
        [EnumValueData(Name = "LeftManagement", KeyValue = "8")]
        LeftManagement = 8,

        /// <summary>
        /// The Responsible Leaving Management
        /// </summary>
        [EnumValueData(Name = "ResponsibleLeavingManagement", KeyValue = "9")]
        ResponsibleLeavingManagement = 9
    }
}
