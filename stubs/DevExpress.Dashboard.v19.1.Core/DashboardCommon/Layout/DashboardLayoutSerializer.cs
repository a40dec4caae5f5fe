// Stand-in for the DevExpress dashboard's layout serializer: a pane tree to and from a "LayoutTree" element.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon.Layout
{
    /// <summary>
    /// Saves a pane tree as a LayoutTree element of nested Pane elements, with Size written in
    /// invariant culture and a null Name left out. Loading reads the given Pane element or its
    /// first Pane child, keeps factory defaults for missing attributes, throws on unknown enum
    /// names and always gives each pane a child list.
    /// </summary>
    public static class DashboardLayoutSerializer
    {
        private const string RootName = "LayoutTree";
        private const string PaneName = "Pane";

        public static XElement SaveLayoutToXml(DashboardPane root)
        {
            if (root == null)
                throw new ArgumentNullException(nameof(root));
            return new XElement(RootName, SavePane(root));
        }

        /// <summary>
        /// The pane tree under the root's first pane element, or null when there is none.
        /// </summary>
        public static object LoadLayoutFromXml(XElement element, DashboardPaneFactory factory)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            if (factory == null)
                throw new ArgumentNullException(nameof(factory));
            XElement paneElement = element.Name.LocalName == PaneName ? element : element.Element(PaneName);
            return paneElement == null ? null : LoadPane(paneElement, factory);
        }

        private static XElement SavePane(DashboardPane pane)
        {
            XElement element = new XElement(PaneName,
                new XAttribute("Type", pane.Type),
                new XAttribute("Orientation", pane.Orientation),
                new XAttribute("Size", pane.Size.ToString("R", CultureInfo.InvariantCulture)));
            if (pane.Name != null)
                element.Add(new XAttribute("Name", pane.Name));
            if (pane.Panes != null)
                element.Add(pane.Panes.Select(SavePane));
            return element;
        }

        private static DashboardPane LoadPane(XElement element, DashboardPaneFactory factory)
        {
            DashboardPane pane = factory.CreatePane();
            pane.Name = (string)element.Attribute("Name");
            XAttribute type = element.Attribute("Type");
            if (type != null)
                pane.Type = (DashboardLayoutNodeType)Enum.Parse(typeof(DashboardLayoutNodeType), type.Value);
            XAttribute orientation = element.Attribute("Orientation");
            if (orientation != null)
                pane.Orientation = (DashboardLayoutGroupOrientation)Enum.Parse(typeof(DashboardLayoutGroupOrientation), orientation.Value);
            XAttribute size = element.Attribute("Size");
            if (size != null)
                pane.Size = double.Parse(size.Value, CultureInfo.InvariantCulture);
            pane.Panes = element.Elements(PaneName).Select(e => LoadPane(e, factory)).ToList();
            return pane;
        }
    }
}
