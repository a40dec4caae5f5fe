/*
 * Shows the chats for one inspection as a tab. It builds a channel request that matches the
 * INSPECTION tag exactly, passes it to a shared chat list/detail view, and retitles the tab with
 * the chat count each time that view finishes a refresh. Cleanup tears down the chat view and the
 * tab on the UI thread.
 */
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VChat;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EvraTo.Framework.Inspection.ViewModel.Start.VChat
{
    public class InspectionVChatTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        private string _inspectionId;
        private CommonVChatListDetailViewModel _vchatView;
        public CommonVChatListDetailViewModel VChatView
        {
            get { return _vchatView; }
            set { Set(() => VChatView, ref _vchatView, value); }
        }
        
        public InspectionVChatTabViewModel(INavigationContext context,string inspectionId)
            : base(context, "CHATS (0)")
        {
            _inspectionId = inspectionId;
            InitialiseVChatView();
        }
        
        private VChatChannelItemRequest GetVChatChannelItemRequest()
        {
            // An InspectionId on Parameter takes priority over the id given to the constructor; if
            // neither is present, null is returned and the chat view is built without a request.
            if (!string.IsNullOrWhiteSpace(_inspectionId) || (Parameter!=null && !string.IsNullOrWhiteSpace(Parameter.InspectionId)))
            {
                string inspectionId = (Parameter!=null && !string.IsNullOrWhiteSpace(Parameter.InspectionId))?
                    Parameter.InspectionId:_inspectionId;
                return new VChatChannelItemRequest
                {
                    tags = new List<VChatChannelTags>()
                    {
                        new VChatChannelTags()
                        {
                            key = "INSPECTION",
                            exactMatch = true,
                            value = inspectionId
                        }
                    },
                    Operator = "AND",
                };
            }
            return null;
        }

        private void InitialiseVChatView()
        {
            // The request is built once, during construction, so later changes to Parameter do not
            // reach an existing chat view.
            if (_vchatView == null)
            {
                VChatView = new CommonVChatListDetailViewModel(NavigationContext, GetVChatChannelItemRequest())
                {
                    OnVChatRefreshComplete = SetTitle,
                };
            }
        }

        private void SetTitle()
        {
            if(_vchatView!=null && _vchatView.VChats!=null && _vchatView.VChats.Any())
            {
                // For example, five loaded chats give the title "CHATS (5)".
                Title = $"CHATS ({_vchatView.VChats.ItemsCount.ToString()})";
            }
            else
            {
                Title = "CHATS (0)";
            }
        }

        public override void Cleanup()
        {
            // Dispatcher.Invoke runs synchronously on the UI thread, so the chat view and base
            // cleanup finish before this method returns.
            Application.Current.Dispatcher.Invoke(() => {
                if(_vchatView!=null)
                {
                    _vchatView.Cleanup();
                    _vchatView = null;
                }
                base.Cleanup();
            });
            
        }
    }
}
