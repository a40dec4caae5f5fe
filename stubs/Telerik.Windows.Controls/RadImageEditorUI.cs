// Stand-in for Telerik UI for WPF's RadImageEditorUI: an image editor with its tools; hosts a RadImageEditor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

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
