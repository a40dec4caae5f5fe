/*
 * Kinds of form input control, each with an explicit integer value from 0 to 6.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public enum ControlType
    {
        TextBox = 0,
        DateTimePicker = 1,
        CheckBox = 2,
        Dropdown = 3,
        VGridView = 4,
        RadioButton = 5,
        Partial = 6
    }
}
