using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    /// <summary>
    /// Hands a view model the editable content control its view has set.
    /// </summary>
    public class EditableContentControlProvider
    {
        private readonly EditableContentControl _control;

        public EditableContentControlProvider(EditableContentControl control)
        {
            _control = control;
        }
    }
}
