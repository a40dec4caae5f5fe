/*
 * WPF user control holding only the constructor that loads its XAML, with no other code-behind
 * logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for GarbageRecordBookActionsNavigationView.xaml
    /// </summary>
    public partial class GarbageRecordBookActionsNavigationView : UserControl
    {
        public GarbageRecordBookActionsNavigationView()
        {
            // Loads the associated XAML and creates its named elements, so they are usable only
            // after this call.
            InitializeComponent();
        }
    }
    


}
