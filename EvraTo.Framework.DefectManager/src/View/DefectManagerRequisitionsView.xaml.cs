/*
 * WPF user control code-behind whose constructor only loads its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Common;

namespace EvraTo.Framework.DefectManager.View
{
    public partial class DefectManagerRequisitionsView : UserControl
    {
        public DefectManagerRequisitionsView()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
