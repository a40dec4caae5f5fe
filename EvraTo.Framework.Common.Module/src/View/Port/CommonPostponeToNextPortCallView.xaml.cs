/*
 * WPF user control backed entirely by its XAML; the constructor's single call creates the declared
 * elements and assigns any named element fields.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Port
{
    /// <summary>
    /// Interaction logic for CommonPostponeToNextPortCallView.xaml
    /// </summary>
    public partial class CommonPostponeToNextPortCallView : UserControl
    {
        public CommonPostponeToNextPortCallView()
        {
            InitializeComponent();
        }
    }
}
