using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// User Task Document Source Type.
    /// </summary>
    public enum UserTaskDocumentSourceType
    {
        /// <summary>
        /// Represents EvraTo Amazon Repository.
        /// </summary>
        [EnumValueData(Name = "EvraTo Amazon Repository", KeyValue = "0")]
        EvraToAmazonRepository = 0,

        /// <summary>
        /// Represents EvraTo Onboarding Repository.
        /// </summary>
        [EnumValueData(Name = "EvraTo OnBoarding Repository", KeyValue = "10")]
        EvraToOnBoardingRepository
    }
}
