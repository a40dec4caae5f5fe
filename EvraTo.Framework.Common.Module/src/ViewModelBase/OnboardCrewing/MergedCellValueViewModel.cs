/*
 * Wraps a merged cell's id, value and style type as a bindable view model. The constructor writes
 * the backing fields directly, so creating a cell raises no change notification, while every later
 * property set goes through Set.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing
{
    public partial class MergedCellValueViewModel : BaseViewModel
    {
        MergeCellValueStyleType _styleType;
        object _value;
        bool? _isExcluded;
        string _id;

        public MergedCellValueViewModel(string id, object value, MergeCellValueStyleType styleType)
        {
            _id = id;
            _value = value;
            _styleType = styleType;
        }

        public string Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        public object Value
        {
            get { return _value; }
            set { Set(() => Value, ref _value, value); }
        }

        public MergeCellValueStyleType StyleType
        {
            get { return _styleType; }
            set { Set(() => StyleType, ref _styleType, value); }
        }

        /// <summary>
        /// Two cells are equal when Value, Id and StyleType match; _isExcluded is not compared.
        /// GetHashCode is not overridden here.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for a null argument or for any other type, so both compare
            // unequal.
            var mergedObj = obj as MergedCellValueViewModel;

            if (mergedObj != null)
            {
                // Object.Equals copes with null on either side, so two cells with null Value and
                // equal Id and style type match.
                return Object.Equals(this.Value, mergedObj.Value) &&
                       Object.Equals(this.Id, mergedObj.Id) &&
                       Object.Equals(this.StyleType, mergedObj.StyleType);
            }

            return (false);                  
        }
    }
}
