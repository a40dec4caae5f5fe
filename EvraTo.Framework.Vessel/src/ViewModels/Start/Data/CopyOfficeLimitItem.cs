/*
 * A bindable row that pairs a label with an optional decimal limit and a standard value type.
 * Label and Limit raise change notifications through Set.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class CopyOfficeLimitItem : BaseViewModel
    {
        private Enumerations.StandardValueType _type;

        private string _label;

        public string Label
        {
            get { return _label; }
            set { Set(() => Label, ref _label, value); }
        }

        private decimal? _limit;

        public decimal? Limit
        {
            get { return _limit; }
            set { Set(() => Limit, ref _limit, value); }
        }
        public Enumerations.StandardValueType Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        public CopyOfficeLimitItem(INavigationContext context, string label, decimal? limit, Enumerations.StandardValueType type) : base(context)
        {
            Label = label;
            Limit = limit;
            // Type is written to its backing field directly, so construction raises no Type change
            // notification, while Label and Limit still notify through their setters.
            this._type = type;
        }
    }
}
