namespace EvraTo.Framework.PortPlanning.View.Start.DataTemplates
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        #region " Constructor "

        /// <summary>
        /// Initializes a new instance of the <see cref="StartDataTemplates" /> class.
        /// </summary>
        public StartDataTemplates()
        {
        }

        #endregion
    }
}
