using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex;

namespace EvraTo.Framework.Common.Module.View.VesselOperationalIndex
{
    /// <summary>
    /// Builds the header content the VOI views place over their ratings: the record the rating is
    /// for (the view model's TemplateViewModel), shown with the template of its module.
    /// </summary>
    public class VesselOperationalIndexTemplateMgmt
    {
        /// <summary>
        /// The header of the rating entry screen.
        /// </summary>
        public FrameworkElement getVesselOperationalIndexDetail()
        {
            return CreateTemplateContent();
        }

        /// <summary>
        /// The header of the read-only rating screen.
        /// </summary>
        public FrameworkElement getViewRatingDetail()
        {
            return CreateTemplateContent();
        }

        private static FrameworkElement CreateTemplateContent()
        {
            var content = new ContentControl
            {
                ContentTemplateSelector = new VOIModuleHeaderTemplateSelector
                {
                    DefectDetailsTemplate = CreateDefectDetailsTemplate()
                }
            };
            content.SetBinding(ContentControl.ContentProperty, new Binding("TemplateViewModel"));
            return content;
        }

        /// <summary>
        /// A defect work order shows its number, name and status.
        /// </summary>
        private static DataTemplate CreateDefectDetailsTemplate()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            foreach (var path in new[] { "DefectNumber", "DefectName", "Status" })
            {
                var textBlockFactory = new FrameworkElementFactory(typeof(TextBlock));
                textBlockFactory.SetBinding(TextBlock.TextProperty, new Binding(path));
                textBlockFactory.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 10, 0));
                panel.AppendChild(textBlockFactory);
            }

            var template = new DataTemplate { VisualTree = panel };
            template.Seal();
            return template;
        }
    }
}
