/*
 * Backs a chats tab for a defect work order. The constructor stores the work order and vessel
 * name, then creates a CommonVChatListDetailViewModel from a channel request. That request carries
 * four exact-match tags (defect id, defect number, vessel id, vessel name) joined with "AND". The
 * list view calls SetTitle when a refresh completes, so the tab title follows the chat count.
 * Cleanup runs on the UI dispatcher and also cleans up the work order passed in.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.ViewModel.VChat;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VChat;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
namespace EvraTo.Framework.DefectManager.ViewModel.Start.VChat
{
  public class DefectManagerVChatTabViewModel : TabItemViewModel
  {
    #region Data Members
    private String _vesselName;
    /// <summary>
    /// Read when building the channel request and cleaned up by this tab's Cleanup, so callers
    /// should not use it after the tab is cleaned up.
    /// </summary>
    private DefectWorkOrderViewModel _sharedObject;

    #endregion Data Members

    #region Public Properties
    private CommonVChatListDetailViewModel _vchatView;
    public CommonVChatListDetailViewModel VChatView
    {
      get { return _vchatView; }
      set { Set(() => VChatView, ref _vchatView, value); }
    }
    #endregion Public Properties

    #region Constructor
    /// <summary>
    /// The title stays "CHATS (0)" until the first refresh callback.
    /// </summary>
    public DefectManagerVChatTabViewModel(INavigationContext context, DefectWorkOrderViewModel sharedObject, String vesselName)
      : base(context, $"CHATS (0)",
        false)
    {
      _sharedObject = sharedObject;
      _vesselName = vesselName;
      #region Constructor Body

      // Runs after both fields are assigned because the request reads them.
      InitialiseVChatView();
      #endregion Constructor Body
    }
    #endregion Constructor

    #region Private Methods

    /// <summary>
    /// Returns null when there is no work order or its DwoId is blank, and the list view is then
    /// created with a null request.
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
      // Keeps an existing view, so a repeat call creates nothing new.
      if (_vchatView == null)
      {
        VChatView = new CommonVChatListDetailViewModel(NavigationContext, GetVChatChannelItemRequest())
        {
          OnVChatRefreshComplete = SetTitle
        };
      }
    }

    public override void Cleanup()
    {
      // Invoke blocks until the lambda finishes on the UI thread, so all cleanup is complete when
      // this method returns.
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
        // For example, with ItemsCount 3 the title becomes "CHATS (3)"; a null or empty VChats
        // gives "CHATS (0)".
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
