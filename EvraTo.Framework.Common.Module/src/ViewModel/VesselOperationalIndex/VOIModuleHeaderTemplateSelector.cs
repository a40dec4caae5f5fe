/*
 * Chooses the WPF header template: a DefectWorkOrderViewModel gets DefectDetailsTemplate, and any
 * other item, including null, gets whatever the base selector returns.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    public partial class VOIModuleHeaderTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// The header template of a defect work order.
        /// </summary>
        public DataTemplate DefectDetailsTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate context = null;
            if (item != null)
            {
                if (item is DefectWorkOrderViewModel)
                {
                    context = DefectDetailsTemplate;
                }
            }

            // A null DefectDetailsTemplate also falls through to the base selection.
            return context ?? base.SelectTemplate(item, container);
        }
    }
}
