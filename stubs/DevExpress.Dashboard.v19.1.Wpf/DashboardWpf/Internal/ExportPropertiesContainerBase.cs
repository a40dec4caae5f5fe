// Stand-in for the DevExpress WPF dashboard's export options editor: edits one format's options of the exported element.
using System.Collections.Generic;
using DevExpress.DashboardCommon;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public abstract class ExportPropertiesContainerBase<T> : ViewModelBase where T : IDashboardExportOptions
    {
        private readonly ExportViewModel _model;

        /// <summary>
        /// Reads the options into the editor at once.
        /// </summary>
        protected ExportPropertiesContainerBase(ExportViewModel model)
        {
            _model = model;
            Initialize();
        }

        public virtual string Title { get; set; }

        protected abstract string Caption { get; }

        protected abstract DashboardExportFormat ExportFormat { get; }

        protected ExportViewModel Model
        {
            get { return _model; }
        }

        protected IDashboardInteractivityItemProvider DashboardViewModel
        {
            get { return _model.DashboardViewModel; }
        }

        protected BaseViewModelXpf ElementModel
        {
            get { return _model.ElementModel; }
        }

        /// <summary>
        /// The title starts as the exported element's title.
        /// </summary>
        protected virtual void Initialize()
        {
            Title = ElementModel == null ? null : ElementModel.ExportTitle;
        }

        protected abstract void Assign();

        protected abstract T GetOptions();

        protected abstract IList<string> GetProperties();

        protected abstract string GetSaveDialogFilters();

        protected abstract object Create(ExportViewModel model);

        protected virtual bool IsReadonly(string propertyName)
        {
            return false;
        }
    }
}
