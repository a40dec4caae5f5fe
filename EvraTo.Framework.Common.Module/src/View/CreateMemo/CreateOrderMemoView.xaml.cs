/*
 * Order memo view with no logic beyond loading its XAML layout and named controls at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CreateMemo
{
    /// <summary>
    /// Interaction logic for CreateOrderMemoView.xaml
    /// </summary>
    public partial class CreateOrderMemoView : UserControl
    {
        public CreateOrderMemoView()
        {
            InitializeComponent();
        }
    }
}
