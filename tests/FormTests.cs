/*
 * Drives Form1 through its controls as a user would, and checks the name=value rows that the
 * result list shows.
 */
using System.Linq;
using System.Windows.Forms;
using BIRDS_3_CW_Analysis_Software;
using Xunit;

public class FormTests
{
    static string[] Run(Form1 form, string code, int satellite)
    {
        form.code_box.Text = code;
        form.sat_box.SelectedIndex = satellite - 1;
        // Each test shows the form first because PerformClick raises Click only for a control that
        // can be selected, and that requires it to be visible.
        form.analysis_button.PerformClick();
        return form.result_list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "=" + i.SubItems[1].Text).ToArray();
    }

    [Fact]
    public void Type1_code_shows_type1_fields_only()
    {
        using (Form1 form = new Form1())
        {
            form.Show();
            string[] shown = Run(form, "C0808000FF", 1);
            // bat_cur is compared with the form's own value because its text is the full double;
            // the next assertion checks it to three places.
            Assert.Equal(new[] { "cw_type=Type1", "bat_vol=4.884", "bat_cur=" + form.cw.bat_cur, "bat_temp=26.16",
                "op_mode=Low Power", "kill_main=Normal", "kill_FAB=Normal", "ant_dep=Unsucess", "sc_pX=Shadow",
                "sc_mY=Shadow", "sc_mZ=Sunshine", "sc_pY=Sunshine", "sc_pZ=Sunshine", "time_num=31" }, shown);
            Assert.Equal(-5.797, form.cw.bat_cur, 3);
        }
    }

    [Fact]
    public void Type2_code_uses_chosen_satellite()
    {
        using (Form1 form = new Form1())
        {
            form.Show();
            Assert.Equal(new[] { "cw_type=Type2", "gyro_X=-7.06", "gyro_Y=0.93", "gyro_Z=1.829", "autoHSM=o",
                "autoCAM=o", "autoLDM=o", "autoADCS=o", "bat_heater=ON", "RSC_check=Reserve",
                "UL_success=Success", "BP_temp=28.125" }, Run(form, "FE0102FF50", 3));
        }
    }

    [Fact]
    public void Wrong_length_shows_error_and_clears_results()
    {
        using (Form1 form = new Form1())
        {
            form.Show();
            Run(form, "C0808000FF", 1);
            // The valid run first fills the list, so an empty list here shows that the failed run
            // cleared it.
            Assert.Empty(Run(form, "123", 1));
            Assert.Equal("Please input 10 letters", form.error_label.Text);
        }
    }
}
