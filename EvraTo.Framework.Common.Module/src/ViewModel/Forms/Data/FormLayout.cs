/*
 * Groups four layout columns into one row of a form template and sends their change notifications
 * to a single callback supplied by the owner. Each column is built with this object's OnChanged,
 * so edits inside any column reach the owner's callback. Replacing a column or changing RowIndex
 * here also reaches it. CleanUp detaches the layout's own handler and then cleans up each column,
 * after which no column reports any more.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public class FormLayout : BaseViewModel
    {
        private Action _onChanged;
        private FormLayoutColumn _column1;
        private FormLayoutColumn _column2;
        private FormLayoutColumn _column3;
        private FormLayoutColumn _column4;

        public FormLayoutColumn Column1
        {
            get { return _column1; }
            set { Set(() => Column1, ref _column1, value); }
        }

        public FormLayoutColumn Column2
        {
            get { return _column2; }
            set { Set(() => Column2, ref _column2, value); }
        }
        public FormLayoutColumn Column3
        {
            get { return _column3; }
            set { Set(() => Column3, ref _column3, value); }
        }
        public FormLayoutColumn Column4
        {
            get { return _column4; }
            set { Set(() => Column4, ref _column4, value); }
        }

        /// <summary>
        /// onChanged may be null; OnChanged then does nothing.
        /// </summary>
        public FormLayout(Action onChanged, INavigationContext navigationContext) : base(navigationContext)
        {
            _onChanged = onChanged;
            _column1 = new FormLayoutColumn(OnChanged, navigationContext);
            _column2 = new FormLayoutColumn(OnChanged, navigationContext);
            _column3 = new FormLayoutColumn(OnChanged, navigationContext);
            _column4 = new FormLayoutColumn(OnChanged, navigationContext);

            PropertyChanged += FormLayout_PropertyChanged;
        }

        private void FormLayout_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a default branch exists, so every property change on the layout, RowIndex
            // included, is reported to the owner.
            switch (e.PropertyName)
            {
                default:
                    OnChanged();
                    break;
            }
        }

        private void OnChanged()
        {
            _onChanged?.Invoke();
        }

        public void CleanUp()
        {
            PropertyChanged -= FormLayout_PropertyChanged;
            // Column cleanup drops each column's callback, so after this call no edit in a column
            // reaches the owner.
            Column1.CleanUp();
            Column2.CleanUp();
            Column3.CleanUp();
            Column4.CleanUp();
        }

        /// <summary>
        /// Setting a different value raises PropertyChanged, which the handler above forwards to
        /// the owner.
        /// </summary>
        private int _rowIndex;

        public int RowIndex
        {
            get { return _rowIndex; }
            set { Set(() => RowIndex, ref _rowIndex, value); }
        }
    }
}
