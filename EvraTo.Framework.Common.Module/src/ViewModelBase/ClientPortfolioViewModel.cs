/*
 * A display row of three text values: an attribute name, its value and a text alignment. They live
 * in the view model's own fields, not on the wrapped ClientPortfolio, which carries no data. Each
 * setter stores through Set with the property expression and the backing field.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientPortfolioViewModel : BaseEntityWrapper<ClientPortfolio>
    {

        private string _attributeName;
        public string AttributeName
        {
            get { return _attributeName; }
            set { Set(() => AttributeName, ref _attributeName, value); }
        }
        private string _value;
        public string Value
        {
            get { return _value; }
            set { Set(() => Value, ref _value, value); }
        }
        private string _textAlignment;
        public string TextAlignment
        {
            get { return _textAlignment; }
            set { Set(() => TextAlignment, ref _textAlignment, value); }
        }

        /// <summary>
        /// Wraps a new empty ClientPortfolio, so the wrapped entity never holds any of this row's
        /// data.
        /// </summary>
        public ClientPortfolioViewModel(INavigationContext context) : base(new ClientPortfolio(), context, false, true) { }


        public ClientPortfolioViewModel()
        {

        }
    }
}
