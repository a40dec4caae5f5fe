/*
 * Enumerations for the security view models, where each member carries an EnumValueData attribute
 * giving a display Name and a string KeyValue.
 */
namespace EvraTo.Framework.Security.ViewModel.Data
{
    public static class Enumerations
    {

        /// <summary>
        /// The KeyValue does not match the numeric value here: All is 0 with key "-1", and No is 2
        /// with key "0". Conversions must therefore read the attribute, not cast.
        /// </summary>
        public enum ApplicableForVessels : int
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "All", KeyValue = "-1")]
            All = 0,

            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Yes", KeyValue = "1")]
            Yes = 1,

            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "No", KeyValue = "0")]
            No = 2
        }

        /// <summary>
        /// Here each KeyValue equals the member's numeric value.
        /// </summary>
        public enum MenuApplicableOn : int
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Office & Vessel", KeyValue = "0")]
            OfficeAndVessel = 0,

            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Office", KeyValue = "1")]
            Office = 1,

            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Vessel", KeyValue = "2")]
            Vessel = 2
        }
    }
}
