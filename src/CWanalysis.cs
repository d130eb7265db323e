using System;
using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Windows.Forms;

namespace BIRDS_3_CW_Analysis_Software
{
    public class CWanalysis
    {
        Form1 _form1;
        Save _save;
        public string Error_CW;
        public string cw_type;
        public double bat_vol;
        public double bat_cur;
        public double bat_temp;
        public string op_mode;
        public string kill_main;
        public string kill_FAB;
        public string ant_dep;
        public string sc_pX;
        public string sc_mY;
        public string sc_mZ;
        public string sc_pY;
        public string sc_pZ;
        public Int32 time_num;
        public double gyro_X;
        public double gyro_Y;
        public double gyro_Z;
        public string autoHSM;
        public string autoCAM;
        public string autoADCS;
        public string autoLDM;
        public string bat_heater;
        public string RSC_check;
        public string UL_success;
        public double BP_temp;
        public int s_callsign = 0;

        double[] bat_gyro = new double[3];
        /// <summary>
        /// Static, so this buffer is shared by all instances.
        /// </summary>
        static char[] time_bin = new char[5];
        string[] bin_code = new string[2];
        char[] bp_temp_c = new char[8];

        public CWanalysis(Form1 form1)
        {
            this._form1 = form1;
        }

        public CWanalysis(Save save)
        {
            this._save = save;
        }

        /// <summary>
        /// Returns 0 when the length is 10 and 1 otherwise, with Error_CW set only on failure. Any
        /// non-hex character makes Convert.ToInt32 throw, and a null code throws on Length.
        /// </summary>
        public Int32 Analysis(string code)
        {
            if(code.Length == 10)
            {
               // Splits the code into five two-character bytes. The first three are measurement
               // bytes and the last two are flag bytes.
               string[] bytes = Split_byte(code, 2);
                for(int i = 0; i <3; i++)
                {
                    bat_gyro[i] = Convert.ToInt32(bytes[i], 16);
                }
                for(int i = 0; i <2; i++)
                {
                    // PadLeft keeps each flag string at eight characters so that index 0 is always
                    // the most significant bit. Without it, small values would move every flag
                    // index.
                    bin_code[i] = Convert.ToString(Convert.ToInt32(bytes[i + 3], 16), 2).PadLeft(8, '0');
                }
                // The top bit of the fourth byte picks the frame layout. Each branch sets only its
                // own fields, so fields from the other type keep stale values.
                if(bin_code[0][0] == '0')
                {
                    CW_Type1();
                    cw_type = "Type1";
                }
                else if(bin_code[0][0] == '1')
                {
                    CW_Type2();
                    cw_type = "Type2";
                }
                return 0;
            }
            else
            {
                Error_CW = "Please input 10 letters";
                return 1;
            }
        }


        //CW responces of type 1
        /*check[0] = 0
         * check[1] & [2] = operation mode: 11 => normal     00 or 01 or 10 => LPM
         * check[3] = killswitch main: 0 => normal     1 => kill
         * check[4] = killswitch FAB: 0 => normal     1 => send kill command to FAB
         * check[5] = antenna deploymet succeeded: 0 => nothing     1 => success
         * check[6] = +X axis sun sensor: 1 => in the sunshine     0 => in the shadow
         * check[7] = -Y axis sun sensor: 1 => in the sunshine     0 => in the shadow
         * check[8] = -Z axis sun sensor: 1 => in the sunshine     0 => in the shadow
         * check[9] = +Y axis sun sensor: 1 => in the sunshine     0 => in the shadow
         * check[10] = +Z axis sun sensor: 1 => in the sunshine     0 => in the shadow
         * check[11]~[15] = no. of pass times today: integer
         */

        public void CW_Type1()
        {
            // Byte is taken as a fraction of 256 of a 3.256 reference, times 2. Example: byte 0xC0
            // = 192 gives 0.75*3.256*2 = 4.884.
            bat_vol = bat_gyro[0] / 256 * 3.256 * 2;
            // Current falls as the raw byte rises. Example: byte 0x80 = 128 gives -2.99589*2048 +
            // 6129.78533, about -5.80.
            bat_cur = -2.99589 * bat_gyro[1] * 16 + 6129.78533;
            // Temperature falls as the byte rises. Example: byte 0x80 = 128 gives 75 -
            // 0.5*3.256*30 = 26.16.
            bat_temp = 75 - (bat_gyro[2] / 256) * 3.256 * 30; 

            if (bin_code[0][1] == '1' && bin_code[0][2] == '1') op_mode = "Normal";
            else op_mode = "Low Power";

            if (bin_code[0][3] == '0') kill_main = "Normal";
            else kill_main = "Kill";

            if (bin_code[0][4] == '0') kill_FAB = "Normal";
            else kill_FAB = "Kill";

            if (bin_code[0][5] == '1') ant_dep = "Success";
            else ant_dep = "Unsucess";

            if (bin_code[0][6] == '1') sc_pX = "Sunshine";
            else sc_pX = "Shadow";

            if (bin_code[0][7] == '1') sc_mY = "Sunshine";
            else sc_mY = "Shadow";
            
            if (bin_code[1][0] == '1') sc_mZ = "Sunshine";
            else sc_mZ = "Shadow";

            if (bin_code[1][1] == '1') sc_pY = "Sunshine";
            else sc_pY = "Shadow";

            if (bin_code[1][2] == '1') sc_pZ = "Sunshine";
            else sc_pZ = "Shadow";

            for (int i = 0; i < 5; i++)
            {
               // The low five bits of the second flag byte hold the pass count, so the result is
               // always between 0 and 31.
               time_bin[i] = bin_code[1][i + 3];
            }
            time_num = Convert.ToInt32(new string(time_bin), 2);
        }

        /* CW responces of type 2
         * check[0] = 1
         * check[1] = autoHSM normal: 1 => normal   0 => stopped
         * check[2] = autoCAM normal: 1 => normal   0 => stopped
         * check[3] = autoLDM normal: 1 => normal   0 => stopped
         * check[4] = autoADCS normal: 1 => normal   0 => stopped
         * check[5] = Battery heater:  ON => 1  OFF => 0
         * check[6] = RSC acceptance: 1 => Reserve   0 => Nothing
         * check[7] = UL success: 1 => success     0 => not success
         * check[8]~[15] => BP temp
         */
        public void CW_Type2()
        {
            // If s_callsign is not 1, 2 or 3, the gyro fields are not written and keep whatever
            // values they had before.
            if (s_callsign == 3)
            {
                // Bytes above 127 are read as two's complement negatives before the per-satellite
                // offset is applied. Example: 0xFE = 254 becomes -2, minus 5.06 gives -7.06.
                if (bat_gyro[0] > 127) gyro_X = bat_gyro[0] - 256 - 5.06;
                else gyro_X = bat_gyro[0] - 5.06;

                if (bat_gyro[1] > 127) gyro_Y = bat_gyro[1] - 256 - 0.07;
                else gyro_Y = bat_gyro[1] - 0.07;

                if (bat_gyro[2] > 127) gyro_Z = bat_gyro[2] - 256 - 0.171;
                else gyro_Z = bat_gyro[2] - 0.171;
            }
            else if(s_callsign == 1)
            {
                if (bat_gyro[0] > 127) gyro_X = bat_gyro[0] - 256 + 3.225;
                else gyro_X = bat_gyro[0] + 3.225;

                if (bat_gyro[1] > 127) gyro_Y = bat_gyro[1] - 256 - 0.727;
                else gyro_Y = bat_gyro[1] - 0.727;

                if (bat_gyro[2] > 127) gyro_Z = bat_gyro[2] - 256 + 0.44;
                else gyro_Z = bat_gyro[2] + 0.44;
            }
            else if (s_callsign == 2)
            {
                if (bat_gyro[0] > 127) gyro_X = bat_gyro[0] - 256 + 4.18;
                else gyro_X = bat_gyro[0] + 4.18;

                if (bat_gyro[1] > 127) gyro_Y = bat_gyro[1] - 256 - 0.4;
                else gyro_Y = bat_gyro[1] - 0.4;

                if (bat_gyro[2] > 127) gyro_Z = bat_gyro[2] - 256 - 0.56;
                else gyro_Z = bat_gyro[2] - 0.56;
            }

            if (bin_code[0][1] == '1') autoHSM = "o";
            else autoHSM = "x";

            if (bin_code[0][2] == '1') autoCAM = "o";
            else autoCAM = "x";

            if (bin_code[0][3] == '1') autoLDM = "o";
            else autoLDM = "x";

            if (bin_code[0][4] == '1') autoADCS = "o";
            else autoADCS = "x";

            if (bin_code[0][5] == '1') bat_heater = "ON";
            else bat_heater = "OFF";

            if (bin_code[0][6] == '1') RSC_check = "Reserve";
            else RSC_check = "Nothing";

            if (bin_code[0][7] == '1') UL_success = "Success";
            else UL_success = "Not Success";

            for (int i = 0; i < 8; i++) bp_temp_c[i] = bin_code[1][i];
            // Raw byte scaled by 16 then by 2.5 V / 4096 in millivolts, minus a 500 mV offset,
            // divided by 10 mV per degree. Example: byte 0x50 = 80 gives 80*16 = 1280, *2500/4096
            // = 781.25 mV, minus 500 = 281.25, /10 = 28.125.
            BP_temp = (Convert.ToInt32(new string(bp_temp_c), 2) * 16 * 2.5 * 1000 / 4096 - 500) / 10;
        }

        static string[] Split_byte(string str, int count)
        {
            List<string> list = new List<string>();

            // With a length of 10 and a count of 2 this always gives exactly five parts. A shorter
            // last part only happens when the length is not a multiple of count.
            for (int i = 0; i < Math.Ceiling((double)str.Length / count); i++)
            {
                int start_index = count * i;
                if (str.Length <= start_index) break;  // end loop past the end of the string

                if (str.Length < start_index + count)
                {
                    list.Add(str.Substring(start_index));
                }
                else
                {
                    list.Add(str.Substring(start_index, count));
                }
            }
            return list.ToArray();
        }
    }
}
