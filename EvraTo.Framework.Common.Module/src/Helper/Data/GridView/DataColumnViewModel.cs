/*
 * Holds the backing fields behind the column settings and releases what the column owns when it is
 * cleaned up. Cleanup looks at the entity and then the header, calls MvvmLight's ICleanup.Cleanup
 * on whichever implements it, and only then runs the base class cleanup. Footer, HeaderGroup and
 * the binding values are never cleaned up here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.Helper.Data.GridView
{
    public partial class DataColumnViewModel<TEntity> : BaseViewModel, IDataColumn<TEntity>
    {
        #region Variables and properties
        /// <summary>
        /// Every field except _entity starts as null, so each nullable setting reads as not set
        /// until its property is first assigned.
        /// </summary>
        private TEntity _entity;
        private string _columnStyleStaticResourceKey;
        private string _cellStyleStaticResourceKey;
        private string _cellTemplateStaticResourceKey;
        private string _cellEditTemplateStaticResourceKey;
        private string _headerCellStyleStaticResourceKey;
        private string _headerTemplateStaticResourceKey;
        private string _headerGroupTemplateStaticResourceKey;
        private string _footerCellStyleStaticResourceKey;
        private string _headerGroupStyleStaticResourceKey;
        private string _dataMemberBindingPropertyPath;
        private string _isReadOnlyBindingPropertyPath;
        private object _header;
        private bool? _isReadOnly;
        private TextAlignment? _textAlignment;
        private object _footer;
        private bool? _isVisible;
        private GridViewTabStop? _tabStopMode;
        private double? _minWidth;
        private double? _maxWidth;
        private GridViewLength? _width;
        private bool? _isFilterable;
        private string _headerGroupName;
        private object _headerGroup;
        private TextWrapping? _headerGroupTextWrapping;
        private object _dataMemberBindingFallbackValue;
        private object _dataMemberBindingTargetNullValue;
        private string _dataMemberBindingStringFormat;

        #endregion

        /// <summary>
        /// The owned objects are cleaned up before base.Cleanup, while the column still holds
        /// references to them.
        /// </summary>
        public override void Cleanup()
        {
            if (Entity != null)
            {
                // An entity that does not implement ICleanup is left untouched, and the column
                // keeps its reference to it.
                if (Entity is GalaSoft.MvvmLight.ICleanup)
                {
                    (Entity as GalaSoft.MvvmLight.ICleanup).Cleanup();
                }
            }

            if (Header != null)
            {
                if (Header is GalaSoft.MvvmLight.ICleanup)
                {
                    (Header as GalaSoft.MvvmLight.ICleanup).Cleanup();
                }
            }
            // Runs last, after the entity and header, so the base class is torn down only once the
            // owned objects are released.
            base.Cleanup();
        }
    }
}
