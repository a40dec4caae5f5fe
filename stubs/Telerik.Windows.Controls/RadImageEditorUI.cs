// Stand-in for Telerik UI for WPF's RadImageEditorUI: an image editor with its tools; hosts a RadImageEditor.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadImageEditorUI : ContentControl
    {
        public RadImageEditorUI()
        {
            ImageEditor = new RadImageEditor();
            Content = ImageEditor;
        }

        public RadImageEditor ImageEditor { get; }
    }
}
