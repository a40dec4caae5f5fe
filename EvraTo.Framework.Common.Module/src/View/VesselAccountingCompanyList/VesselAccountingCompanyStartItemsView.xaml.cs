/*
 * Code-behind for a start items view whose constructor only calls InitializeComponent to build the
 * visual tree from its XAML; no other behaviour is defined here.
 */
using System.Windows;
using EvraTo.Framework.Resource;
using Unity;
using Telerik.Windows.Controls;
using Microsoft.Practices.Prism;

namespace EvraTo.Framework.Common.Module.View.VesselAccountingCompanyList
{
    /// <summary>
    /// Interaction logic for VesselAccountingCompanyStartItemsView.xaml
    /// </summary>
    public partial class VesselAccountingCompanyStartItemsView 
    {
        public VesselAccountingCompanyStartItemsView()
        {
            InitializeComponent();
        }
    }
}
