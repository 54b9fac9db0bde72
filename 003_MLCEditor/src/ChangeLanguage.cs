/*
 * Switches a Windows Forms form to another UI culture while it is running. Apply checks its
 * arguments, builds a CultureInfo from the language name, stores the name in
 * MainData.SystemUICulture and makes it the current thread's UI culture, then reapplies the form's
 * localized resources. The two ApplyLanguage overloads walk the control tree recursively: one
 * handles Control and the other handles ToolStripItem. Both read resources keyed by each control's
 * Name from one ComponentResourceManager. The thread culture has to be set before ApplyResources
 * runs, because that call reads the current UI culture.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MLCEditor
{
    public class ChangeLanguage
    {
        public ChangeLanguage() { }
        /// <summary>
        /// Change the language of the given form.
        /// </summary>
        /// <param name="form">Form that the language should be changed.</param>
        /// <param name="language">A string that represents the language.</param>
        public void Apply(Form Form, String Language)
        {
            // A null or empty language returns without changing anything. This check runs before
            // the form null check, so a null form with an empty language also returns silently.
            if (String.IsNullOrEmpty(Language) == true) { return; }

            // set chk
            if (Form == null)
            {
                throw new ArgumentNullException("form");
            }
            // set culture & ui culture
            CultureInfo ci;
            try
            {
                // The CultureInfo constructor throws when the name is not a known culture, which
                // skips the next line. MainData.SystemUICulture therefore changes only for a valid
                // name.
                ci = new CultureInfo(Language);
                MainData.SystemUICulture = Language;
            }
            catch (Exception e)
            {
                throw e; // cultureInfo for given language does not exist
            }


            // Only the calling thread's UI culture changes. CurrentCulture, which controls number
            // and date formatting, is left as it was.
            Thread.CurrentThread.CurrentUICulture = ci; // set thread culture

            // applyresources
            ComponentResourceManager crm = null;
            try
            {
                // get the type of the form
                crm = new ComponentResourceManager(Form.GetType());
                // ApplyResources on "$this" can set the form's size from the resources. Saving
                // ClientSize first and restoring it afterwards keeps the window at its current
                // size.
                Size size = Form.ClientSize;

                // apply resources to current form
                crm.ApplyResources(Form, "$this");

                // restore size after apply
                Form.ClientSize = size;

                // apply resources to the controls on the current form
                foreach (Control control in Form.Controls)
                {
                    // Only top-level controls are looped over here, and the recursive overload
                    // reaches the nested ones.
                    ApplyLanguage(control, crm);
                }
                // apply resources to the controls on the ContextMenu
                ApplyLanguage(Form.ContextMenuStrip, crm);


                // Invalidate followed by Update forces an immediate repaint, so the new texts show
                // at once.
                Form.Invalidate(); // invalidate form
                Form.Update(); // update form
            }
            finally
            {
                crm = null; // dispose and free memory
            }
        }
        /// <summary>
        /// Branch order matters: MenuStrip derives from ToolStrip, so it has to be tested first.
        /// Each branch applies resources under the control's own Name before recursing.
        /// </summary>
        private void ApplyLanguage(Control Ctrl, ComponentResourceManager Manager)
        {
            if (Ctrl != null)
            {
                if (Ctrl is MenuStrip)
                {
                    MenuStrip _ctl = Ctrl as MenuStrip;
                    // Strip items are not members of Controls, so they are walked through Items
                    // with the ToolStripItem overload.
                    Manager.ApplyResources(Ctrl, Ctrl.Name);
                    foreach (ToolStripItem item in _ctl.Items)
                    {
                        ApplyLanguage(item, Manager);
                    }
                }
                else if (Ctrl is ToolStrip)
                {
                    ToolStrip _ctl = Ctrl as ToolStrip;
                    Manager.ApplyResources(Ctrl, Ctrl.Name);
                    foreach (ToolStripItem item in _ctl.Items)
                    {
                        ApplyLanguage(item, Manager);
                    }
                }
                else if (Ctrl is DataGridView)
                {
                    Manager.ApplyResources(Ctrl, Ctrl.Name);
                    foreach (Control control in Ctrl.Controls)
                    {
                        ApplyLanguage(control, Manager);
                    }


                    DataGridView dgv = Ctrl as DataGridView;

                    // Column headers of the dgvDevCmt grid come from MainData.rmLang by text key.
                    // Columns with any other name keep whatever ApplyResources gave them.
                    if (dgv.Name == "dgvDevCmt")
                    {
                        foreach (DataGridViewColumn dc in dgv.Columns)
                        {
                            switch (dc.Name)
                            {
                                case "Used":
                                    dc.HeaderText = MainData.rmLang.GetString("Used"); break;
                                case "DevName":
                                    dc.HeaderText = MainData.rmLang.GetString("Device Name"); break;
                                case "DevSym":
                                    dc.HeaderText = MainData.rmLang.GetString("Device Symbol"); break;
                                case "Comment":
                                    dc.HeaderText = MainData.rmLang.GetString("Device Comment"); break;
                            }
                        }
                    }
                }
                else if (Ctrl is SplitContainer)
                {
                    // The SplitContainer itself gets no resources, and only its child controls are
                    // visited.
                    foreach (Control control in Ctrl.Controls)
                    {
                        ApplyLanguage(control, Manager);
                    }
                }
                else
                {
                    // Any other control, including containers such as panels, gets its own
                    // resources and then has its child controls visited.
                    Manager.ApplyResources(Ctrl, Ctrl.Name);
                    foreach (Control control in Ctrl.Controls)
                    {
                        ApplyLanguage(control, Manager);
                    }
                }
            }
        }
        /// <summary>
        /// Menu items recurse into DropDownItems, so submenus at any depth are localized. Other
        /// item kinds get only their own resources.
        /// </summary>
        private void ApplyLanguage(ToolStripItem Ctrl, ComponentResourceManager Manager)
        {
            Manager.ApplyResources(Ctrl, Ctrl.Name);
            ToolStripMenuItem _ctl = Ctrl as ToolStripMenuItem;
            if (_ctl != null)
            {
                foreach (ToolStripItem item in _ctl.DropDownItems)
                {
                    ApplyLanguage(item, Manager);
                }
            }
        }
    }
}
