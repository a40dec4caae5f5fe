/*
 * Holds the editable list of third-party crew search results. New rows are built on the shared
 * navigation context, and an optional external callback is invoked on every item update.
 */
using EvraTo.Framework.Common.Module.ViewModel.ThirdPartyCrew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonAddThirdPartyCrew
{
    public class CommonAddThirdPartyCrewCollectionViewModel : BaseEditableCollection<ThirdPartyCrewSearchResponseViewModel>
    {
        public Action RaiseExternalCommandChanges;

        public CommonAddThirdPartyCrewCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public override object Create()
        {
            return new ThirdPartyCrewSearchResponseViewModel(NavigationContext);
        }

        protected override void UpdateItem(ThirdPartyCrewSearchResponseViewModel item)
        {
            // The callback runs before the base update, so the owner hears of the change first. A
            // null callback is simply skipped.
            if (RaiseExternalCommandChanges != null)
                RaiseExternalCommandChanges();
            base.UpdateItem(item);
        }
    }
}
