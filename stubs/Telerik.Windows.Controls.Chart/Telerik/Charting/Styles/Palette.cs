// Stand-in for Telerik UI for WPF's chart palette; the tree only imports it and uses none of its members.

namespace Telerik.Charting.Styles
{
    public static class Palette
    {
    }
}
