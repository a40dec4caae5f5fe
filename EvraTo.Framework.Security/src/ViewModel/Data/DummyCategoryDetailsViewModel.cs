/*
 * Presents a CategoryDetails as drag data with a fixed title and keeps the supplied change
 * callback in a field.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Data
{
    public class DummyCategoryDetailsViewModel : BaseEntityWrapper<CategoryDetails>, IDragData
    {
        private Action<CategoryDetails> _onChangedAction;

        /// <summary>
        /// The same title is shown for any drag of these items, whatever category they hold.
        /// </summary>
        public string DragTitle
        {
            get { return "Selected Categories"; }
        }

        public DummyCategoryDetailsViewModel(CategoryDetails entity, INavigationContext context, Action<CategoryDetails> onChangedAction)
        {
            _onChangedAction = onChangedAction;
        }
    }
}
