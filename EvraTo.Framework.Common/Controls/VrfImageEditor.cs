using System.Windows.Controls;

namespace EvraTo.Framework.Common.Controls
{
    /// <summary>
    /// Editor of the images attached to an inspection report form; shows the image it edits as its content.
    /// </summary>
    public class VrfImageEditor : ContentControl
    {
    }
}
