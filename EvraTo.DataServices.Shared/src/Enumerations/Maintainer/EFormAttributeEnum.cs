/*
 * E-form attribute kinds: FormGroup (0, the default) or Main (1).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Maintainer
{
    public enum EFormAttributeEnum
    {
        FormGroup,
        Main,
    }
}
