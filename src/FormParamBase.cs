using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// Modeless parameter window of a pick command: one labelled control a row; each edit is written
    /// back at once into the values the command reads at its next pick.
    /// </summary>
    public class FormParamBase : Form
    {
        protected Form m_formAnchor;
        protected TableLayoutPanel m_panel;
        private List<Tuple<string, TextBox, bool>> m_numberBoxes = new List<Tuple<string, TextBox, bool>>();

        /// <summary>
        /// formAnchor: the window this one is placed below (the size table), or null.
        /// </summary>
        public FormParamBase(Form formAnchor, string sTitle)
        {
            m_formAnchor = formAnchor;
            Text = sTitle;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.Manual;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_panel = new TableLayoutPanel();
            m_panel.ColumnCount = 2;
            m_panel.AutoSize = true;
            m_panel.Padding = new Padding(6);
            Controls.Add(m_panel);
        }

        protected Control AddRow(string sLabel, Control ctrl)
        {
            ctrl.Width = Math.Max(ctrl.Width, 140);
            if (sLabel == null)
            {
                m_panel.Controls.Add(ctrl);
                m_panel.SetColumnSpan(ctrl, 2);
            }
            else
            {
                m_panel.Controls.Add(new Label { Text = sLabel, AutoSize = true, Anchor = AnchorStyles.Left });
                m_panel.Controls.Add(ctrl);
            }
            return ctrl;
        }

        protected TextBox AddText(string sLabel, string sValue, Action<string> setter)
        {
            TextBox tb = new TextBox();
            tb.Text = sValue;
            tb.TextChanged += delegate { setter(tb.Text.Trim()); };
            AddRow(sLabel, tb);
            return tb;
        }

        /// <summary>
        /// Only text that parses as a number is written back; other text leaves the value as it was.
        /// </summary>
        protected TextBox AddFloat(string sLabel, float fValue, Action<float> setter)
        {
            TextBox tb = new TextBox();
            tb.Text = fValue.ToString();
            tb.TextChanged += delegate
            {
                float f;
                if (float.TryParse(tb.Text.Trim(), out f))
                {
                    setter(f);
                }
                OnValueChanged();
            };
            AddRow(sLabel, tb);
            m_numberBoxes.Add(Tuple.Create(sLabel, tb, false));
            return tb;
        }

        /// <summary>
        /// Called after every edit of a number box.
        /// </summary>
        protected virtual void OnValueChanged()
        {
        }

        /// <summary>
        /// Null when every number box holds a number, else a message naming the first that does not.
        /// </summary>
        protected string CheckNumbers()
        {
            foreach (Tuple<string, TextBox, bool> box in m_numberBoxes)
            {
                float f;
                int n;
                string sText = box.Item2.Text.Trim();
                if (box.Item3 ? !int.TryParse(sText, out n) : !float.TryParse(sText, out f))
                {
                    return box.Item1 + (box.Item3 ? " 应为整数!" : " 输入的不是数值!");
                }
            }
            return null;
        }

        protected TextBox AddInt(string sLabel, int nValue, Action<int> setter)
        {
            TextBox tb = new TextBox();
            tb.Text = nValue.ToString();
            tb.TextChanged += delegate
            {
                int n;
                if (int.TryParse(tb.Text.Trim(), out n))
                {
                    setter(n);
                }
                OnValueChanged();
            };
            AddRow(sLabel, tb);
            m_numberBoxes.Add(Tuple.Create(sLabel, tb, true));
            return tb;
        }

        /// <summary>
        /// Pick mode of the point-select commands. A change cancels the pick in progress (Esc to
        /// the main window); the command sees m_bChangingSelectMethod and picks again in the new mode.
        /// </summary>
        protected ComboBox AddSelectMethod()
        {
            TSelectMethod[] methods = { TSelectMethod.Single, TSelectMethod.Rectangle, TSelectMethod.Cross };
            return AddChoice("选择方式", new string[] { "点选", "窗选", "交选" },
                Array.IndexOf(methods, TSelectPointElement.m_selectMethod), delegate (int n)
                {
                    TSelectPointElement.m_selectMethod = methods[n];
                    TSelectPointElement.m_bChangingSelectMethod = true;
                    PostEscape();
                });
        }

        protected static void PostEscape()
        {
            CyriLin.WinAPI.PostMessage(TGsGlobal.Application.MdiClientWindowHandle.Handle, 256, 27, 0);
        }

        protected CheckBox AddCheck(string sText, bool bValue, Action<bool> setter)
        {
            CheckBox cb = new CheckBox();
            cb.Text = sText;
            cb.AutoSize = true;
            cb.Checked = bValue;
            cb.CheckedChanged += delegate { setter(cb.Checked); };
            AddRow(null, cb);
            return cb;
        }

        protected ComboBox AddChoice(string sLabel, string[] sItems, int nSel, Action<int> setter)
        {
            ComboBox cb = new ComboBox();
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Items.AddRange(sItems);
            if (sItems.Length > 0)
            {
                cb.SelectedIndex = (nSel >= 0 && nSel < sItems.Length) ? nSel : 0;
            }
            cb.SelectedIndexChanged += delegate { setter(cb.SelectedIndex); };
            AddRow(sLabel, cb);
            return cb;
        }

        /// <summary>
        /// The template the command places: the one chosen here, the first one until another is chosen.
        /// </summary>
        protected ComboBox AddTemplateChoice(string sLabel, SSTemplateManager templateManager, string sCurrent, Action<string> setter)
        {
            List<string> sNames = templateManager.GetAllTemplatesName();
            int nSel = Math.Max(0, sNames.IndexOf(sCurrent));
            setter(sNames.Count > 0 ? sNames[nSel] : "");
            return AddChoice(sLabel, sNames.ToArray(), nSel, n => setter(sNames[n]));
        }

        protected ComboBox AddHolePosition(sbyte chPosType, Action<sbyte> setter)
        {
            return AddChoice("洞口位置", new string[] { "距左(下)端", "距右(上)端", "居中" }, chPosType, n => setter((sbyte)n));
        }

        protected Button AddButton(string sText, EventHandler onClick)
        {
            Button bt = new Button();
            bt.Text = sText;
            bt.Click += onClick;
            AddRow(null, bt);
            return bt;
        }

        /// <summary>
        /// A button that runs the whole job of the running command (T) without picking.
        /// </summary>
        protected Button AddJobButton<T>(string sText, Action<T> job) where T : TElement
        {
            return AddButton(sText, delegate
            {
                T command = TGsGlobal.States.m_pCurrentElement as T;
                if (command != null)
                {
                    job(command);
                }
            });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Placed below the size table when there is one, else at the top left of the screen.
            if (m_formAnchor != null && !m_formAnchor.IsDisposed)
            {
                Location = new Point(m_formAnchor.Left, m_formAnchor.Bottom);
            }
            else
            {
                Location = new Point(Screen.PrimaryScreen.WorkingArea.Left + 20, Screen.PrimaryScreen.WorkingArea.Top + 120);
            }
        }

        /// <summary>
        /// The command owns the window and disposes it when it ends; closing it only hides it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
