namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The text a row shows for itself, such as an attachment's file name.
    /// </summary>
    public class DisplayTextViewModel
    {
        public DisplayTextViewModel(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
