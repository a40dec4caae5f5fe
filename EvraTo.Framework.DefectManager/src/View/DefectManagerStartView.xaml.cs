/*
 * Code-behind for a WPF user control; construction only loads the XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Common;

namespace EvraTo.Framework.DefectManager.View
{
    public partial class DefectManagerStartView : UserControl
    {
        public DefectManagerStartView()
        {
            InitializeComponent(); 
        }
    }
}
