/*
 * Entry point for tab and widget operations carried out for one user. Each method opens an
 * EntTimedLog entry named after the operation. It then packs the user's Guid and its own arguments
 * into a dictionary keyed by workflow property names, and runs the matching workflow through
 * WorkflowHelper. Methods that return a value read it back from the same dictionary after the
 * workflow runs. They therefore depend on the helper writing output properties back into it.
 */
using System;
using System.Collections.Generic;
using BusinessLayer.Workflows;

namespace BusinessLayer
{
    public class Facade
    {
        /// <summary>
        /// Set once in the constructor and sent as "UserGuid" to every workflow, so every
        /// permission check runs against this one identity.
        /// </summary>
        private Guid _UserGuid;
        /// <summary>
        /// Used only as the identity on log entries, never in the workflow parameters.
        /// </summary>
        private string _UserName;

        public Facade(Guid userGuid, string userName)
        {
            _UserGuid = userGuid;
            _UserName = userName;
        }

        public void Tab_UpdateTitle(int TabID, string Title)
        {
            // The using block disposes the log entry both when the workflow finishes and when it
            // throws.
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "Tab_UpdateTitle", TabID + ":" + Title))
            {
                // Keys must match the workflow's property names exactly. For example, "TabId" here
                // supplies the Tab_UpdateTitle workflow's TabId.
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                wfInstanceParams.Add("Title", Title);
                WorkflowHelper.ExecuteWorkflow(typeof(Tab_UpdateTitle), wfInstanceParams);
            }
        }

        public void Tab_Delete(int TabID, int NewActiveTabId)
        {
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "Tab_Delete", TabID.ToString()))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                // NewActiveTabId is passed through as given; this method does not check it against
                // TabID.
                wfInstanceParams.Add("NewActiveTabId", NewActiveTabId);
                WorkflowHelper.ExecuteWorkflow(typeof(Tab_Delete), wfInstanceParams);
            }
        }

        public DataLayer.TabWidget Tab_AddWidget(int TabID, int WidgetId, string State)
        {
            // Null Title and Icon are forwarded unchanged to the five-argument overload, and from
            // there to the workflow.
            return Tab_AddWidget(TabID, WidgetId, State, null, null);
        }
        public DataLayer.TabWidget Tab_AddWidget(int TabID, int WidgetId, string State, string Title, string Icon)
        {
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "Tab_AddWidget", TabID + ":" + WidgetId + ":" + Title))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                wfInstanceParams.Add("WidgetId", WidgetId);
                // The key is added with null so that the workflow has an entry to fill.
                wfInstanceParams.Add("WidgetInstance", null);
                wfInstanceParams.Add("State", State);
                wfInstanceParams.Add("Title", Title);
                wfInstanceParams.Add("Icon", Icon);
                WorkflowHelper.ExecuteWorkflow(typeof(Tab_AddWidget), wfInstanceParams);
                // The as cast yields null, rather than throwing, when the entry was never filled
                // or holds something other than a TabWidget.
                return wfInstanceParams["WidgetInstance"] as DataLayer.TabWidget;
            }
        }

        public void Tab_DeleteWidget(int TabID, int WidgetId)
        {
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "Tab_DeleteWidget", TabID + ":" + WidgetId))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                wfInstanceParams.Add("WidgetId", WidgetId);
                WorkflowHelper.ExecuteWorkflow(typeof(Tab_DeleteWidget), wfInstanceParams);
            }
        }

        public int Tab_Create()
        {
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "Tab_Create"))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                // The value starts at 0. The method returns whatever TabId the workflow leaves in
                // the dictionary, and the unboxing cast throws if that entry is null or not an
                // int.
                wfInstanceParams.Add("TabId", 0);
                WorkflowHelper.ExecuteWorkflow(typeof(Tab_Create), wfInstanceParams);
                return (int)wfInstanceParams["TabId"];
            }
        }

        public void Tab_ResizeColumns(int TabID, byte C1, byte C2, byte C3, byte C4, string innerHtml)
        {
            // The log detail joins every argument with colons, including the full innerHtml, so
            // its length grows with that HTML.
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "Tab_ResizeColumns", TabID + ":" + C1 + ":" + C2 + ":" + C3 + ":" + C4+":"+innerHtml))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                // The widths are boxed as byte, which matches the Byte type of the
                // Tab_ResizeColumns properties they are bound to.
                wfInstanceParams.Add("C1", C1);
                wfInstanceParams.Add("C2", C2);
                wfInstanceParams.Add("C3", C3);
                wfInstanceParams.Add("C4", C4);
                wfInstanceParams.Add("innerHTML", innerHtml);
                WorkflowHelper.ExecuteWorkflow(typeof(Tab_ResizeColumns), wfInstanceParams);
            }
        }

        public void Tab_ReorderWidget(int TabID, int ColumnNo, string OrderStr)
        {
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "Tab_ReorderWidget", TabID + ":" + ColumnNo + ":" + OrderStr))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                wfInstanceParams.Add("ColumnNo", ColumnNo);
                wfInstanceParams.Add("OrderStr", OrderStr);
                WorkflowHelper.ExecuteWorkflow(typeof(Tab_ReorderWidget), wfInstanceParams);
            }
        }

        public void WidgetInstance_UpdateProperty(int TabID, int WidgetInstanceId, string Property, string Value)
        {
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "WidgetInstance_UpdateProperty", TabID + ":" + WidgetInstanceId + ":" + Property + ":" + Value))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                wfInstanceParams.Add("WidgetInstanceId", WidgetInstanceId);
                // This method uses the singular keys "wProperty" and "wValue", unlike the
                // "wProperties" key in the method below.
                wfInstanceParams.Add("wProperty", Property);
                wfInstanceParams.Add("wValue", Value);
                WorkflowHelper.ExecuteWorkflow(typeof(WidgetInstance_UpdateProperty), wfInstanceParams);
            }
        }

        public void WidgetInstance_UpdateProperties(int TabID, int WidgetInstanceId, Dictionary<string, string> wProperties)
        {
            // The log detail holds only the tab and instance IDs, not the dictionary's contents.
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "WidgetInstance_UpdateProperties", TabID + ":" + WidgetInstanceId))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                wfInstanceParams.Add("WidgetInstanceId", WidgetInstanceId);
                wfInstanceParams.Add("wProperties", wProperties);
                WorkflowHelper.ExecuteWorkflow(typeof(WidgetInstance_UpdateProperties), wfInstanceParams);
            }
        }

        /// <summary>
        /// Check if the current user has read permission on this tab.
        /// </summary>
        public bool Tab_CheckReadPermission(int TabID)
        {
            // Unlike the other methods, this log entry carries no detail, not even TabID.
            using (EntLib.EntTimedLog l = new EntLib.EntTimedLog(_UserName, "Tab_CheckReadPermission"))
            {
                Dictionary<string, object> wfInstanceParams = new Dictionary<string, object>();
                wfInstanceParams.Add("UserGuid", _UserGuid);
                wfInstanceParams.Add("TabId", TabID);
                // The value starts as false, so the method returns false unless the workflow's
                // Result comes back true.
                wfInstanceParams.Add("Result", false);
                WorkflowHelper.ExecuteWorkflow(typeof(Tab_CheckReadPermission), wfInstanceParams);
                return (bool)wfInstanceParams["Result"];
            }
        }
    }
}
