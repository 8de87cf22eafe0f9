/*
 * Checks PhoneNumber, looked up by name in MainForm's assembly: packing numbers into either 8-byte
 * half of a buffer and reading them back, and which characters each position accepts.
 */
using System;
using IxvoNor;
using Xunit;

public class PhoneNumberTests
{
    static readonly Type PHONE = typeof(MainForm).Assembly.GetType("IxvoNor.PhoneNumber");

    [Fact]
    public void WrittenNumbersReadBackInBothHalves()
    {
        byte[] buffer = new byte[16];
        // A 19-character number comes back cut to 16 and a short one padded with spaces to 16, so
        // each 8-byte half holds 16 characters; writing the second half leaves the first intact.
        Ui.Call(PHONE, "write_to", "+33*6-1234567890123", buffer, 0);
        Ui.Call(PHONE, "write_to", "0612 34", buffer, 8);
        Assert.Equal("+33*6-1234567890", Ui.Call(PHONE, "read_from", buffer, 0));
        Assert.Equal("0612 34         ", Ui.Call(PHONE, "read_from", buffer, 8));
        Assert.Equal("+33*6-1234567890", Ui.Call(PHONE, "read_from", buffer, 0));
    }

    [Theory]
    [InlineData(0, '+', true)]
    [InlineData(6, '*', true)]
    [InlineData(3, '-', true)]
    [InlineData(2, 'a', false)]
    [InlineData(7, '+', false)]
    [InlineData(7, '*', false)]
    [InlineData(15, ' ', true)]
    [InlineData(9, '9', true)]
    public void ValidCharactersDependOnPosition(int index, char ch, bool valid)
    {
        Assert.Equal(valid, Ui.Call(PHONE, "is_valid_char", index, ch));
    }
}
