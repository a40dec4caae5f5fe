/*
 * Code-behind for a WPF ResourceDictionary. Its constructor is empty, so creating one runs no code
 * of its own from this class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntityDataTemplates
{
    /// <summary>
    /// Interaction logic for EntityStartDataTemplates.xaml
    /// </summary>
    public partial class EntityStartDataTemplates : ResourceDictionary
    {        
        public EntityStartDataTemplates()
        {            
        }
    }
}
