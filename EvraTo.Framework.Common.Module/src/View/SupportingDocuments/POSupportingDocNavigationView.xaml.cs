/*
 * Code-behind for a partial view whose constructor only calls InitializeComponent to load the
 * markup compiled from the matching XAML; no other logic lives here.
 */
using System.Windows;
using EvraTo.Framework.Resource;
using Microsoft.Practices.Prism;
using Unity;
using Telerik.Windows.Controls;
using Telerik.Windows;

namespace EvraTo.Framework.Common.Module.View.SupportingDocuments
{
    /// <summary>
    /// Interaction logic for POSupportingDocNavigationView.xaml
    /// </summary>
    public partial class POSupportingDocNavigationView 
    {
        public POSupportingDocNavigationView()
        {
            InitializeComponent();
        }
    }
}
