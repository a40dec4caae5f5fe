/*
 * A navigation view model titled "Crew List" in both places that adds nothing to
 * BaseNavigationViewModel. It only passes the same title twice and a null third argument to the
 * base constructor, so every behaviour comes from that base class.
 */
using System.Collections.Generic;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class CrewListNavigationViewModel : BaseNavigationViewModel
    {
        public CrewListNavigationViewModel() : base("Crew List", "Crew List", null)
        {
        }
    }
}
