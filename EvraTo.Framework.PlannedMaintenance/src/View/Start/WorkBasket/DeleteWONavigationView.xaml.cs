/*
 * Code-behind for a XAML view with no logic of its own.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    using System.Windows.Controls;
    using Unity;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Common.Module;

    public partial class DeleteWONavigationView
    {
        /// <summary>
        /// Builds the content and named elements defined in the markup.
        /// </summary>
        public DeleteWONavigationView() => this.InitializeComponent();
    }
}
