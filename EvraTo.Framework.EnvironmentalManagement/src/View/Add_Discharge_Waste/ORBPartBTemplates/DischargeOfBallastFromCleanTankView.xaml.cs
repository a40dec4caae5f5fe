/*
 * Code-behind for a WPF user control that adds no behaviour of its own; its constructor only loads
 * the layout declared in the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// Interaction logic for DischargeOfBallastFromCleanTankView.xaml
    /// </summary>
    public partial class DischargeOfBallastFromCleanTankView : UserControl
    {
        public DischargeOfBallastFromCleanTankView()
        {
            // Builds the visual tree from the XAML, so code touching named elements must come
            // after this call.
            InitializeComponent();
        }
    }
}
