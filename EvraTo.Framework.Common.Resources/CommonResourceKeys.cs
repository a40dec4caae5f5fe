namespace EvraTo.Framework.Common.Resources
{
    /// <summary>
    /// Keys of the shared styles and brushes (EvraTo.Framework.Resource's Themes/Common.xaml) that
    /// code looks up by name.
    /// </summary>
    public static class CommonResourceKeys
    {
        public const string GridViewStyle = "VGridViewStyle";

        public const string LookupControlStyle = "LookUpControlStyle";

        public const string LabelControlStyle = "LabelControlStyle";

        public const string PathButtonStyle = "VPathButtonStyle";

        public const string GroupBoxStyle = "GroupBoxStyle";

        public const string ActiveBrush = "ActiveColorBrush";
    }
}
