/*
 * Whether environment attachments are required; AtleastOne is 0, the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum EnvironmentAttachmentMandatoryType
    {
        AtleastOne,
        Mandatory,
        NA,
        OtherStorage,
        Yes,
    }
}
