/*
 * Extends landing-page tile details with a bindable SecondaryType holding any enum value, which
 * the linked-order counts fill with a ProjectListLinksCountType.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectList
{
    public class ProjectListLandingPageDetails : LandingPageDetails
    {
        private Enum _secondaryType;
        public Enum SecondaryType
        {
            get
            {
                return _secondaryType;
            }
            set
            {
                this.Set(() => SecondaryType, ref _secondaryType, value);
            }
        }
    }
}
