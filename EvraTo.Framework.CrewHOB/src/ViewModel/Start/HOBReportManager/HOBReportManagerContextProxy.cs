/*
 * A WPF Freezable holding one object in a dependency property, so a value can be bound into it and
 * read back through DataSource.
 */
using System.Windows;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    public class HOBReportManagerContextProxy : Freezable
    {
        protected override System.Windows.Freezable CreateInstanceCore()
        {
            return new HOBReportManagerContextProxy();
        }

        /// <summary>
        /// The property is registered under the name "DataSource", which bindings must use, even
        /// though the field is named DataProperty.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("DataSource", typeof(object), typeof(HOBReportManagerContextProxy), new UIPropertyMetadata(null));


        public object DataSource
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
    }
}
