/*
 * Code-behind whose constructor only loads the XAML-defined content, leaving all layout and
 * behavior to markup.
 */
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CombinedExperience
{
    /// <summary>
    /// Interaction logic for CombinedExperienceMaintainerStartView.xaml
    /// </summary>
    public partial class CombinedExperienceMaintainerStartView
    {
        public CombinedExperienceMaintainerStartView()
        {
            // Builds the controls declared in XAML, and named fields become non-null only
            // afterwards.
            InitializeComponent();
        }
    }
}
