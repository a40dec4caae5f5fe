/*
 * Backs a chats tab for a defect work order, like DefectManagerVChatTabViewModel but built on
 * CommonVesselVChatListDetailViewModel. The constructor keeps the work order and vessel name, then
 * creates the vessel chat list from a request of four exact-match tags joined with "AND". When
 * that list reports a finished refresh, SetTitle writes the chat count into the tab title.
 * Cleanup, run synchronously on the UI dispatcher, disposes the list and the supplied work order
 * before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VChat;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VChat;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.VChat
{
  public class DefectManagerVesselVChatTabViewModel : TabItemViewModel
  {
    #region Data Members
    private String _vesselName;
    /// <summary>
    /// Owned by this tab once passed in: Cleanup cleans it up and clears the field.
    /// </summary>
    private DefectWorkOrderViewModel _sharedObject;

    #endregion Data Members

    #region Public Properties
    private CommonVesselVChatListDetailViewModel _vchatView;
    public CommonVesselVChatListDetailViewModel VChatView
    {
      get { return _vchatView; }
      set { Set(() => VChatView, ref _vchatView, value); }
    }
    #endregion Public Properties

    #region Constructor
    /// <summary>
    /// Starts with the title "CHATS (0)", which SetTitle later replaces.
    /// </summary>
    public DefectManagerVesselVChatTabViewModel(INavigationContext context, DefectWorkOrderViewModel sharedObject, String vesselName)
      : base(context, $"CHATS (0)",
        false)
    {
      _sharedObject = sharedObject;
      _vesselName = vesselName;
      #region Constructor Body

      // Must follow the field assignments, since GetVChatChannelItemRequest reads _sharedObject
      // and _vesselName.
      InitialiseVChatView();
      #endregion Constructor Body
    }
    #endregion Constructor

    #region Private Methods

    /// <summary>
    /// Yields null unless a work order with a non-blank DwoId is present.
    /// </summary>
    private VChatChannelItemRequest GetVChatChannelItemRequest()
    {
      if (_sharedObject != null
               && !string.IsNullOrWhiteSpace(_sharedObject.DwoId))
      {
        return new VChatChannelItemRequest()
        {
          tags = new List<VChatChannelTags>()
                   {
                     new VChatChannelTags()
                     {
                            // The DefectNumber, VesId and vessel name values are sent as they are,
                            // even when null.
                            key = "DEFECT",
                            exactMatch = true,
                            value = _sharedObject.DwoId
                     },
                     new VChatChannelTags()
                     {
                       key = "DEFECTNUMBER",
                       exactMatch = true,
                       value = _sharedObject.DefectNumber
                     },
                     new VChatChannelTags()
                     {
                       key = "VESSEL",
                       exactMatch = true,
                       value = _sharedObject.VesId
                     },
                     new VChatChannelTags()
                     {
                       key = "VESSELNAME",
                       exactMatch = true,
                       value = _vesselName
                     }
                   },
          Operator = "AND"
        };
      }

      return null;
    }


    private void InitialiseVChatView()
    {
      if (_vchatView == null)
      {
        // SetTitle is attached as the refresh callback here, so the title updates after each
        // refresh of this list.
        VChatView = new CommonVesselVChatListDetailViewModel(NavigationContext, GetVChatChannelItemRequest())
        {
          OnVChatRefreshComplete = SetTitle
        };
      }
    }

    public override void Cleanup()
    {
      // Application.Current must exist here, since its dispatcher runs the whole cleanup.
      System.Windows.Application.Current.Dispatcher.Invoke(() =>
      {
        if (_vchatView != null)
        {
          _vchatView.Cleanup();
          _vchatView = null;
        }

        if(_sharedObject != null)
        {
          _sharedObject.Cleanup();
          _sharedObject = null;
        }

        base.Cleanup();
      });
    }

    private void SetTitle()
    {
      if (_vchatView != null
                && _vchatView.VChats != null
                && _vchatView.VChats.Any())
      {
        // The count comes from ItemsCount; for example, 5 items give "CHATS (5)".
        Title = "CHATS (" + _vchatView.VChats.ItemsCount.ToString() + ")";
      }
      else
      {
        Title = "CHATS (0)";
      }
    }

    #endregion Private Methods
  }
}
