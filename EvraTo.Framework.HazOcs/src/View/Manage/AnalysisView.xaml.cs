/*
 * Constructing AnalysisView loads its markup once and binds its named controls.
 */
namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// AnalysisView
    /// </summary>
    public partial class AnalysisView
    {
        public AnalysisView()
        {
            InitializeComponent();
        }
    }
}
