/*
 * Loads parameter and group lists into the form's own containers and exposes its tab control and
 * list view, so a caller can fill the form's data and then work with its controls directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ParamEditor
{
    public partial class FormOrg : Form
    {
        /// <summary>
        /// Each list is cleared before appending, so calling this again replaces the earlier
        /// contents instead of adding to them.
        /// </summary>
        public void InitDatas(CParams Params, CGroupMap Groups)
        {
            m_Params.m_Params.Clear();
            m_Params.m_Params.AddRange(Params.m_Params.GetRange(0, Params.m_Params.Count));//慣用複製
            m_Groups.AlarmDescription.Clear();
            m_Groups.AlarmDescription.AddRange(Groups.AlarmDescription.GetRange(0, Groups.AlarmDescription.Count));//慣用複製
            m_Groups.GroupName.Clear();
            m_Groups.GroupName.AddRange(Groups.GroupName.GetRange(0, Groups.GroupName.Count));//慣用複製
            m_Groups.Groups.Clear();
            m_Groups.Groups.AddRange(Groups.Groups.GetRange(0, Groups.Groups.Count));//慣用複製
            m_Groups.IDDescription.Clear();
            m_Groups.IDDescription.AddRange(Groups.IDDescription.GetRange(0, Groups.IDDescription.Count));//慣用複製
        }

        /// <summary>
        /// Returns the form's own control instance, not a copy.
        /// </summary>
        public TabControl GetTabControl()
        {
            return tabControl1;
        }

        public MyListView GetListView()
        {
            return listView1;
        }

    }
}
