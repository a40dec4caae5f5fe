/*
 * Code-behind handlers for the shared data templates: one opens a clicked hyperlink, the other
 * loads tree children on demand.
 */
using System.Diagnostics;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DataVisualization;
using Telerik.Windows.Controls.ImageEditor.Commands;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ViewModel.Crews;

namespace EvraTo.Framework.Common.Module.DataTemplates
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Navigation;

    public partial class DataTemplates : ResourceDictionary
    {
        #region HyperlinkClickEvents

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the absolute URI to Process.Start, so the link opens outside the application.
            Process.Start(e.Uri.AbsoluteUri); 
        }
        #endregion  

        /// <summary>
        /// Expects the expanded RadTreeViewItem's first child to be a PagingPlaceholder whose
        /// DataContext is a ResourcePropertiesViewModel, and passes the item's own
        /// CrewEndorsementPropertyViewModel to its LoadData.
        /// </summary>
        void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {   
            (((e.Source as RadTreeViewItem).Items[0] as PagingPlaceholder).DataContext as ResourcePropertiesViewModel).LoadData((e.Source as RadTreeViewItem).DataContext as CrewEndorsementPropertyViewModel);
        }   
    }
}
