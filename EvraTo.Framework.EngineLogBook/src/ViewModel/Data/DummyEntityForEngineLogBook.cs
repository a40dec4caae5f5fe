/*
 * An empty view model: it derives from BaseViewModel, and its parameterless constructor has no
 * body, so it adds no state or behaviour.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class DummyEntityForEngineLogBook : BaseViewModel
    {
        public DummyEntityForEngineLogBook()
        {

        }
    }
}
