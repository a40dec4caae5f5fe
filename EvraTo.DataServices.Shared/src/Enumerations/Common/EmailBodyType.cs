/*
 * Email body formats; HTML is the only member, so it is also the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum EmailBodyType
    {
        HTML,
    }
}
