/*
 * WPF user control whose code-behind only builds the content declared in its XAML; the class body
 * declares no fields or event handlers.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource;
using System.Windows.Ink;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.CM;
using Unity;



namespace EvraTo.Framework.EnvironmentalManagement.View.AdvancedNotification
{
    /// <summary>
    /// Interaction logic for AdvancedNotificationView.xaml
    /// </summary>
    public partial class AdvancedNotificationView : UserControl
    {
        public AdvancedNotificationView()
        {
            // Before this call returns, the control has no content.
            InitializeComponent();
        }
    }
}
