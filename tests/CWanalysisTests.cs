/*
 * Checks how CWanalysis decodes fixed codes: gyro values for each satellite, and the flag bits and
 * counts of both code types.
 */
using BIRDS_3_CW_Analysis_Software;
using Xunit;

public class CWanalysisTests
{
    static CWanalysis Decode(string code, int satellite)
    {
        // Decode fails the test at once if Analysis does not return 0, so every assertion below
        // sees only successful decodes.
        CWanalysis cw = new CWanalysis(new Save());
        cw.s_callsign = satellite;
        Assert.Equal(0, cw.Analysis(code));
        return cw;
    }

    [Theory]
    [InlineData(1, 127 + 3.225, -128 - 0.727, -62 + 0.44)]
    [InlineData(2, 127 + 4.18, -128 - 0.4, -62 - 0.56)]
    [InlineData(3, 127 - 5.06, -128 - 0.07, -62 - 0.171)]
    public void Gyro_offsets_per_satellite_and_bytes_above_127_read_negative(int satellite, double x, double y, double z)
    {
        // Bytes 7F, 80 and C2 read as signed 127, -128 and -62, and each expected value adds that
        // satellite's offset.
        CWanalysis cw = Decode("7F80C2A740", satellite);
        Assert.Equal(x, cw.gyro_X, 9);
        Assert.Equal(y, cw.gyro_Y, 9);
        Assert.Equal(z, cw.gyro_Z, 9);
    }

    [Fact]
    public void Type1_flag_bits_and_pass_count()
    {
        // 0x6A = 0110 1010, 0x55 = 0101 0101
        CWanalysis cw = Decode("0000006A55", 1);
        Assert.Equal("Type1", cw.cw_type);
        Assert.Equal(new[] { "Normal", "Normal", "Kill", "Unsucess", "Sunshine", "Shadow", "Shadow", "Sunshine", "Shadow" },
            new[] { cw.op_mode, cw.kill_main, cw.kill_FAB, cw.ant_dep, cw.sc_pX, cw.sc_mY, cw.sc_mZ, cw.sc_pY, cw.sc_pZ });
        // The expected 21 matches the low five bits of 0x55, 10101.
        Assert.Equal(21, cw.time_num);
        // Two different op-mode bit patterns are both expected to read Low Power.
        Assert.Equal("Low Power", Decode("0000002000", 1).op_mode);
        Assert.Equal("Low Power", Decode("0000004000", 1).op_mode);
    }

    [Fact]
    public void Type2_flag_bits()
    {
        // 0xAA = 1010 1010
        CWanalysis cw = Decode("000000AA00", 1);
        Assert.Equal(new[] { "x", "o", "x", "o", "OFF", "Reserve", "Not Success" },
            new[] { cw.autoHSM, cw.autoCAM, cw.autoLDM, cw.autoADCS, cw.bat_heater, cw.RSC_check, cw.UL_success });
        Assert.Equal(-50, cw.BP_temp, 9);
    }
}
