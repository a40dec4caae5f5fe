/*
 * Shows one optimiser configuration entry as a key and a readable value. SetValue strips
 * JSON-style brackets and quotes, then turns vessel main type and solve type ids into enum
 * descriptions, and raises Value itself. Because SetValue branches on Key, the key must be set
 * first.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class OptimiserConfigurationPreviewViewModel : BaseViewModel
    {
        #region Private members


        private string _key;

        private string _value;

        #endregion


        #region Public Properties
        public string Key { get { return _key; } set { Set(() => Key, ref _key, value); } }

        public string Value { get { return _value; } set { Set(() => Value, ref _value, value); } }

        #endregion

        #region Constructors

        /// <summary>
        /// Setkey runs before SetValue on purpose. In the reverse order Key would still be null,
        /// and both enum translations would be skipped.
        /// </summary>
        public OptimiserConfigurationPreviewViewModel(INavigationContext context, string key, string value) : base(context)
        {
            Setkey(key);
            SetValue(value);
        }
        /// <summary>
        /// Leaves Key and Value null until Setkey and SetValue are called.
        /// </summary>
        public OptimiserConfigurationPreviewViewModel()
        {

        }
        public void SetValue(string value)
        {
            // A null value throws here. For example, the raw text ["2"] becomes 2 after the three
            // Replace calls.
            value = value.Replace("[", string.Empty);
            value = value.Replace("]", string.Empty);
            value = value.Replace("\"", string.Empty);
            if (Key == "VesselMainType")
            {
                // The stored number is zero-based, so 1 is added before the enum lookup: "0" looks
                // up id "1". Text that is not a number throws, and an id with no matching enum
                // gives a null Value.
                _value = EnumsHelper.HasValidEnumById<VesselPlanningType>((Convert.ToInt32(value) + 1).ToString()) ? EnumsHelper.GetDescription((EnumsHelper.GetEnumById<VesselPlanningType>((Convert.ToInt32(value) + 1).ToString()))) : null;
            }
            else if (Key == "SolveType")
            {
                // Unlike VesselMainType, the id is used as given, with no offset.
                _value = EnumsHelper.HasValidEnumById<MasterPlannerSolveType>(value) ? EnumsHelper.GetDescription(EnumsHelper.GetEnumById<MasterPlannerSolveType>(value)) : null;
            }
            else
            {
                _value = value;
            }
            RaisePropertyChanged(() => Value);
        }
        /// <summary>
        /// Writes the field directly and raises Key. Unlike the Key setter, it does not go through
        /// Set.
        /// </summary>
        public void Setkey(string key)
        {
            _key = key;
            RaisePropertyChanged(() => Key);
        }

        #endregion
    }
}
