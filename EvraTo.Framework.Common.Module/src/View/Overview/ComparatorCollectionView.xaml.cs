/*
 * A WPF user control whose constructor only calls InitializeComponent, which builds its element
 * tree from the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Overview
{
    /// <summary>
    /// Interaction logic for ComparatorCollectionView.xaml
    /// </summary>
    public partial class ComparatorCollectionView : UserControl
    {
        public ComparatorCollectionView()
        {
            InitializeComponent();
        }
    }
}
