/*
 * User profile kinds; values 0 to 10 each pair a display Name with a short KeyValue code, while
 * Site, value 11, has no attribute data.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>   
    /// Specifies type of users.
    /// </summary>
    public enum UserProfileType
    {
        [EnumValueData(Name = "User", KeyValue = "U")]
        User = 0,

        [EnumValueData(Name = "Administrator", KeyValue = "A")]
        Administrator = 1,

        [EnumValueData(Name = "Vessel Only", KeyValue = "V")]
        Vessel = 2,

        /// <summary>
        /// FleetOnly's code is T, not F; F belongs to VMSClientSite, so a code does not follow the
        /// first letter of its name.
        /// </summary>
        [EnumValueData(Name = "Fleet only", KeyValue = "T")]
        FleetOnly = 3,

        [EnumValueData(Name = "Internet", KeyValue = "I")]
        Internet = 4,

        [EnumValueData(Name = "Profile", KeyValue = "P")]
        Profile = 5,

        [EnumValueData(Name = "Restricted Profile", KeyValue = "R")]
        RestrictedProfile = 6,

        [EnumValueData(Name = "VMS Client  site", KeyValue = "F")]
        VMSClientSite = 7,

        /// <summary>
        /// From here the codes grow to two or three letters, so a code cannot be assumed to be a
        /// single character.
        /// </summary>
        [EnumValueData(Name = "Third Party Agent", KeyValue = "TP")]
        ThirdPartyAgent = 8,

        [EnumValueData(Name = "Client - System User", KeyValue = "CSU")]
        ClientSystemUser = 9,

        [EnumValueData(Name = "Client External", KeyValue = "CE")]
        ClientExternal = 10,
        Site = 11,
    }
}
