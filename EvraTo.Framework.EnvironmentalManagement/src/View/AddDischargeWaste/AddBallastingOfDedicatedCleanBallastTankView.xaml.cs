/*
 * Code-behind for a WPF view whose constructor only loads the layout defined in its paired XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste
{
    public partial class AddBallastingOfDedicatedCleanBallastTankView
    {
        public AddBallastingOfDedicatedCleanBallastTankView()
        {
            // Named XAML elements stay null until this generated call builds the element tree.
            this.InitializeComponent();
        }
    }
}
