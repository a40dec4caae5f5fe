using System.Windows;

namespace EvraTo.Framework.HazOcs.View.DataTemplates
{
    /// <summary>
    /// Represents the StartDataTemplates ResourceDictionary
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public StartDataTemplates()
        {
            // Without InitializeComponent the dictionary holds no templates, so any lookup of its
            // keys fails when it is merged.
            InitializeComponent();
        }
    }
}
