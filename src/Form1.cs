/*
 * Shows a window that decodes a typed code for a chosen satellite and either lists the decoded
 * values or appends them to a workbook. Both paths read values by name through Value, in Fields
 * order. The form and its Save object each hold their own CWanalysis, so saving decodes the text
 * again and reports errors from that second instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BIRDS_3_CW_Analysis_Software
{
    public class Form1 : Form
    {
        /// <summary>
        /// The fields of each CW type, in the order they are shown and saved.
        /// </summary>
        public static Dictionary<string, string[]> Fields = new Dictionary<string, string[]>
        {
            { "Type1", new[] { "bat_vol", "bat_cur", "bat_temp", "op_mode", "kill_main", "kill_FAB", "ant_dep",
                "sc_pX", "sc_mY", "sc_mZ", "sc_pY", "sc_pZ", "time_num" } },
            { "Type2", new[] { "gyro_X", "gyro_Y", "gyro_Z", "autoHSM", "autoCAM", "autoLDM", "autoADCS",
                "bat_heater", "RSC_check", "UL_success", "BP_temp" } }
        };

        public CWanalysis cw;
        public Save save = new Save();
        public TextBox code_box = new TextBox();
        public ComboBox sat_box = new ComboBox();
        public Button analysis_button = new Button();
        public Button save_button = new Button();
        public Label error_label = new Label();
        public ListView result_list = new ListView();

        public Form1()
        {
            cw = new CWanalysis(this);
            Text = "CW Analysis";
            ClientSize = new Size(360, 400);
            code_box.SetBounds(10, 10, 110, 20);
            sat_box.SetBounds(130, 10, 90, 20);
            sat_box.DropDownStyle = ComboBoxStyle.DropDownList;
            sat_box.Items.AddRange(new object[] { "Satellite 1", "Satellite 2", "Satellite 3" });
            sat_box.SelectedIndex = 0;
            analysis_button.SetBounds(230, 9, 60, 23);
            analysis_button.Text = "Analysis";
            analysis_button.Click += Analysis_Click;
            save_button.SetBounds(295, 9, 55, 23);
            save_button.Text = "Save";
            save_button.Click += Save_Click;
            error_label.SetBounds(10, 40, 340, 20);
            result_list.SetBounds(10, 65, 340, 325);
            result_list.View = View.Details;
            result_list.Columns.Add("Name", 120);
            result_list.Columns.Add("Value", 200);
            Controls.AddRange(new Control[] { code_box, sat_box, analysis_button, save_button, error_label, result_list });
        }

        public static object Value(CWanalysis cw, string name)
        {
            // GetField returns null for a name that is not a public field, so an unknown name
            // throws here instead of giving an empty value.
            return typeof(CWanalysis).GetField(name).GetValue(cw);
        }

        void Analysis_Click(object sender, EventArgs e)
        {
            // Combo index 0 maps to satellite 1, so the three entries give callsigns 1 to 3.
            cw.s_callsign = sat_box.SelectedIndex + 1;
            // The list is cleared before decoding, so a failed code leaves it empty instead of
            // showing the previous result.
            result_list.Items.Clear();
            if (cw.Analysis(code_box.Text) == 0)
            {
                error_label.Text = "";
                // The type row comes first, then that type's fields; Convert.ToString prints the
                // full value, for example an unrounded double.
                result_list.Items.Add(new ListViewItem(new[] { "cw_type", cw.cw_type }));
                foreach (string name in Fields[cw.cw_type])
                {
                    result_list.Items.Add(new ListViewItem(new[] { name, Convert.ToString(Value(cw, name)) }));
                }
            }
            else error_label.Text = cw.Error_CW;
        }

        void Save_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Excel workbook (*.xlsx)|*.xlsx";
            // The overwrite prompt is off because Save_Excel adds a row to an existing workbook
            // rather than replacing it.
            dialog.OverwritePrompt = false;
            if (dialog.ShowDialog() != DialogResult.OK) return;

            // The error comes from save.cw, the instance that decoded this text, not from the
            // form's own cw.
            if (save.Save_Excel(dialog.FileName, code_box.Text, sat_box.SelectedIndex + 1) == 0) error_label.Text = "";
            else error_label.Text = save.cw.Error_CW;
        }
    }
}
