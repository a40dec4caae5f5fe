/*
 * Shows the chats for one inspection as a tab, using the vessel variant of the shared chat
 * list/detail view. The constructor builds a channel request tagged INSPECTION with an exact match
 * and passes it to that view. After each refresh of the view, the tab title is set to its chat
 * count, and cleanup runs on the UI thread.
 */
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EvraTo.Framework.Inspection.ViewModel.Start.VChat
{
    public class InspectionVesselVChatTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        private string _inspectionId;
        private CommonVesselVChatListDetailViewModel _vchatView;
        public CommonVesselVChatListDetailViewModel VChatView
        {
            get { return _vchatView; }
            set { Set(() => VChatView, ref _vchatView, value); }
        }
        
        public InspectionVesselVChatTabViewModel(INavigationContext context,string inspectionId)
            : base(context, "CHATS (0)")
        {
            _inspectionId = inspectionId;
            InitialiseVChatView();
        }
        
        private VChatChannelItemRequest GetVChatChannelItemRequest()
        {
            // Chooses Parameter.InspectionId when it is not blank and falls back to the
            // constructor id; when both are blank, the view receives a null request.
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
            // Because this is created only once in the constructor, the request reflects only the
            // values present at that time.
            if (_vchatView == null)
            {
                VChatView = new CommonVesselVChatListDetailViewModel(NavigationContext, GetVChatChannelItemRequest())
                {
                    OnVChatRefreshComplete = SetTitle,
                };
            }
        }

        private void SetTitle()
        {
            if(_vchatView!=null && _vchatView.VChats!=null && _vchatView.VChats.Any())
            {
                // For example, twelve loaded chats give the title "CHATS (12)"; a null or empty
                // list falls back to "CHATS (0)".
                Title = $"CHATS ({_vchatView.VChats.ItemsCount.ToString()})";
            }
            else
            {
                Title = "CHATS (0)";
            }
        }

        public override void Cleanup()
        {
            // The whole cleanup, including base.Cleanup, is marshalled synchronously onto the UI
            // thread, because the chat view is released there.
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
