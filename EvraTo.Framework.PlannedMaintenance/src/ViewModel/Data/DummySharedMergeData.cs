/*
 * A BaseViewModel with two constructors: one takes a navigation context and a vessel id, and a
 * parameterless one uses the design-time navigation context.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
     public class DummySharedMergeData : BaseViewModel
    {
        #region Constructor

        public DummySharedMergeData(INavigationContext context, string vesselId) : base(context)
        {
                 
        }
        #endregion Constructor

        public DummySharedMergeData() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
         
            }
        }



    }
}
