/*
 * Print preview settings shown in a property grid. Initialize copies values from
 * DashboardPrintPreviewOptions, and GetOptions builds a new options object from the edits. The
 * ICustomTypeDescriptor implementation exposes only the names from GetProperties, each with a
 * read-only flag from IsReadonly. Reset runs Initialize again with the stored options, initial
 * title and item type. CanReset compares every exposed value with a freshly initialized instance
 * of the same runtime type, and the dashboard subclass adds filter and parameter settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.DashboardCommon;
using DevExpress.Utils;
using DevExpress.PropertyGrid.Internal;
using DevExpress.DashboardCommon.Localization;
using DevExpress.Mvvm.DataAnnotations;

namespace DevExpress.DashboardWpf.Internal {
    public class TitlePrintPreviewPropertiesViewModel : ViewModelBase, ICustomTypeDescriptor {
        public static string[] TitleProperties = new string[]
        {
            "ShowTitle", "Title"
        };
        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPrintTitle, ": ")]
        public virtual bool ShowTitle { get; set; }

        [PropertyGridEditor(TemplateKey = "Text")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsTitle, ": ")]
        public virtual string Title {
            get;
            set;
        }

        /// <summary>
        /// These stored values let Reset and Create rebuild the same starting state.
        /// </summary>
        protected DashboardItemType? ItemType { get; set; }
        protected DashboardPrintPreviewOptions PrintPreviewOptions { get; set; }
        protected string InitialTitle { get; set; }

        /// <summary>
        /// ShowTitle is false only for DefaultBoolean.False. InitialTitle keeps the passed title,
        /// so later edits to Title don't change what Reset restores.
        /// </summary>
        internal virtual void Initialize(DashboardPrintPreviewOptions printPreviewOptions, string title, DashboardItemType? itemType) {
            PrintPreviewOptions = printPreviewOptions;
            Title = title;
            InitialTitle = title;
            ItemType = itemType;
            ShowTitle = !(printPreviewOptions.ShowTitle == DefaultBoolean.False);
        }

        /// <summary>
        /// Only ShowTitle is carried over; Title is not written into the new options.
        /// </summary>
        internal virtual DashboardPrintPreviewOptions GetOptions() {
            return new DashboardPrintPreviewOptions() {
                ShowTitle = ShowTitle ? DefaultBoolean.True : DefaultBoolean.False
            };
        }

        /// <summary>
        /// The attributes argument is ignored. TypeDescriptor.GetProperties(this, true) skips
        /// custom type descriptors, which avoids calling back into this method. The read-only flag
        /// is computed here, so toggling ShowTitle takes effect only when the grid asks for
        /// properties again.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
            var originalProperties = TypeDescriptor.GetProperties(this, true);
            IList<string> properties = GetProperties();
            return new PropertyDescriptorCollection(properties.Select(name =>
                new PropertyDescriptorWrapperAttribute() {
                    BasePropertyDescriptor = () => originalProperties[name],
                    IsReadOnly = this.IsReadonly(name)
                }.WrapPropertyDescriptor(name)).ToArray());
        }

        /// <summary>
        /// A new list on each call lets subclasses append names without changing the static array.
        /// </summary>
        protected virtual List<string> GetProperties() {
            return new List<string>(TitleProperties);
        }

        public void Reset() {
            this.Initialize(PrintPreviewOptions, InitialTitle, ItemType);
        }
        /// <summary>
        /// Returns true when any exposed value differs from a fresh copy. Example: Title edited
        /// from the initial "Sales" to "Q1" gives true.
        /// </summary>
        public bool CanReset() {
            ICustomTypeDescriptor defaultProperties = this.Create(this.PrintPreviewOptions);
            ICustomTypeDescriptor thisProperties = this;
            PropertyDescriptorCollection pdc1 = thisProperties.GetProperties(new Attribute[] { });
            PropertyDescriptorCollection pdc2 = defaultProperties.GetProperties(new Attribute[] { });
            foreach(PropertyDescriptor pd1 in pdc1) {
                if(!object.Equals(pd1.GetValue(this), pdc2[pd1.Name].GetValue(defaultProperties)))
                    return true;
            }

            return false;
        }

        ICustomTypeDescriptor Create(DashboardPrintPreviewOptions options) {
            // Activator uses the runtime type, so subclasses compare their own extra properties;
            // that type needs a public parameterless constructor.
            var newInstance = (TitlePrintPreviewPropertiesViewModel)Activator.CreateInstance(this.GetType());
            newInstance.Initialize(this.PrintPreviewOptions, this.InitialTitle, this.ItemType);
            return newInstance;
        }

        protected virtual bool IsReadonly(string propertyName) {
            return propertyName == "Title" && !ShowTitle;
        }
    }
    public class DashboardPrintPreviewPropertiesViewModel : TitlePrintPreviewPropertiesViewModel {
        public static string[] FilterProperties = new string[]
        {
            "ExportParameters", "ExportFilters", "DashboardStatePosition"
        };

        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsExportParameters, ": ", "Include ")]
        public virtual bool ExportParameters { get; set; }

        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsExportFilters, ": ", "Include ")]
        public virtual bool ExportFilters { get; set; }

        [PropertyGridEditor(TemplateKey = "ComboList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsDashboardStatePosition, ": ")]
        public virtual WpfStateExportPosition DashboardStatePosition { get; set; }

        internal override void Initialize(DashboardPrintPreviewOptions printPreviewOptions, string title, DashboardItemType? itemType) {
            base.Initialize(printPreviewOptions, title, itemType);
            ExportFilters = printPreviewOptions.ExportFilters;
            ExportParameters = printPreviewOptions.ExportParameters;
            // Any position other than None becomes StateAbove.
            DashboardStatePosition = printPreviewOptions.DashboardStatePosition == DashboardStateExportPosition.None ? WpfStateExportPosition.None : WpfStateExportPosition.StateAbove;
        }

        internal override DashboardPrintPreviewOptions GetOptions() {
            DashboardPrintPreviewOptions options = base.GetOptions();
            options.ExportParameters = ExportParameters;
            options.ExportFilters = ExportFilters;
            // The reverse mapping sends every value except None to StateAbove.
            options.DashboardStatePosition = DashboardStatePosition == WpfStateExportPosition.None ? DashboardStateExportPosition.None : DashboardStateExportPosition.StateAbove;
            return options;
        }

        protected override List<string> GetProperties() {
            List<string> properties = base.GetProperties();
            properties.AddRange(FilterProperties);
            return properties;
        }

        /// <summary>
        /// A base rule that locks the property wins before the state-position rule is checked.
        /// </summary>
        protected override bool IsReadonly(string propertyName) {
            bool baseResult = base.IsReadonly(propertyName);
            if(baseResult)
                return true;
            return propertyName == "DashboardStatePosition" && (!ExportFilters && !ExportParameters);
        }
    }
    public class DashboardItemPrintPreviewPropertiesViewModel : DashboardPrintPreviewPropertiesViewModel {
    }
}
