/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its
 * paired XAML, adding no handlers, fields or state here.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.Commands;
using EvraTo.Framework.Resource.Interfaces;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.View.Payroll
{
    /// <summary>
    /// Interaction logic for CrewOnBoardDetailsView_NS.xaml
    /// </summary>
    public partial class CrewOnBoardDetailsView_NS : UserControl
    {

        public CrewOnBoardDetailsView_NS()
        {
            // InitializeComponent builds the element tree from XAML; any named element stays null
            // until this call returns.
            InitializeComponent();
        }
    }
}
