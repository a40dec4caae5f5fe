/*
 * Pairs one tab setup entry with its groupbox setup entries, each wrapped in an
 * EngineLogBookVesselSetupViewModel, so that the tab's required state drives the groupboxes. At
 * construction the tab view model is built first. The bool returned by its
 * SetPrivateIsRequiredYesNo seeds every groupbox through SetPrivateIsRequired. A callback attached
 * to the tab then copies any value it reports to each groupbox's public IsRequired. Null inputs
 * give an empty view model or an empty list rather than null.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
   public class ELBSetupTabVisibility : BaseViewModel
   {
      private EngineLogBookVesselSetupViewModel _tabEntity;
      /// <summary>
      /// Groupbox data View Model
      /// </summary>
      public EngineLogBookVesselSetupViewModel TabEntity
      {
         get
         {
            return _tabEntity;
         }
         set
         {
            Set(() => TabEntity, ref _tabEntity, value);
         }
      }

      private SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> _groupboxList;
      /// <summary>
      /// Groupbox data List View Model
      /// </summary>
      public SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> GroupboxList
      {
         get
         {
            return _groupboxList;
         }
         set
         {
            Set(() => GroupboxList, ref _groupboxList, value);
         }
      }

      /// <summary>
      /// ELBSetUp Tab Visibility parameterless constuctor
      /// </summary>
      public ELBSetupTabVisibility() : base(NavigationContext.DesignContext())
      {
      }

      /// <summary>
      /// ELBSetUp Tab Visibility constuctor
      /// </summary>
      public ELBSetupTabVisibility(EngineLogBookVesselSetupResponse tabData, List<EngineLogBookVesselSetupResponse> groupboxData, INavigationContext context) : base(context)
      {
         SetGroupboxTabData(tabData, groupboxData);
      }

      private void SetGroupboxTabData(EngineLogBookVesselSetupResponse tabData, List<EngineLogBookVesselSetupResponse> groupboxData)
      {
         // Stays false when there is no tab data, so groupboxes built in that case start as not
         // required.
         bool tabRequired = false;
         if (tabData != null)
         {
            // The callback is attached only to a tab built from real data; the empty fallback view
            // model never drives the groupboxes.
            TabEntity = new EngineLogBookVesselSetupViewModel(tabData, NavigationContext) { OnTabRequiredValueChanged = SetGroupboxValuesOnTabChange };
            tabRequired = TabEntity.SetPrivateIsRequiredYesNo();
         }
         else
         {
            TabEntity = new EngineLogBookVesselSetupViewModel();
         }

         if (groupboxData != null)
         {
            GroupboxList = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(NavigationContext, groupboxData.Select(x => new EngineLogBookVesselSetupViewModel(x, NavigationContext)));
            // The initial sync goes through SetPrivateIsRequired, while later tab changes assign
            // the public IsRequired in SetGroupboxValuesOnTabChange.
            GroupboxList.ForEach(x => { x.SetPrivateIsRequired(tabRequired); });
         }
         else
         {
            GroupboxList = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>();
         }
      }

      private void SetGroupboxValuesOnTabChange(bool value)
      {
         // The list can be null after Cleanup or empty when no groupbox data was given; in both
         // cases the tab change is ignored.
         if (GroupboxList != null && GroupboxList.Any())
         {
            GroupboxList.ForEach(x=>x.IsRequired = value);
         }
      }

      public override void Cleanup()
      {
         if(_groupboxList != null)
         {
            // The list is cleared and then nulled before base cleanup, so a later tab callback
            // falls into the null guard above.
            _groupboxList.Clear();
            _groupboxList = null;
         }

         base.Cleanup();
      }
   }
}
