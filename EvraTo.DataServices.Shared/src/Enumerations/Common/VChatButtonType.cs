/*
 * VChat button kinds: with an action and URL (0), or action only (1).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum VChatButtonType
    {
        ActionAndURL,
        ActionOnly,
    }
}
