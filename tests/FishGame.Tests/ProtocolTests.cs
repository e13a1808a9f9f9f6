/*
 * Round-trips protocol messages through the packing and parsing code without a server. A login
 * request that is packed, parsed from its bytes and unpacked must give back each field. The second
 * test checks fixed-length cutting, 64-bit user ids and the timestamp conversion pair.
 */
using NetBox;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void LoginRequestPackedParsedAndUnpackedGivesWhatWentIn()
    {
        CS_Protocol.RequestLogin request = new CS_Protocol.RequestLogin();
        request.m_account.m_account = "player01";
        request.m_account.m_password = "secret9";
        request.m_account.m_channel = "baidu";
        request.m_version = 3;
        request.m_key = 0xCAFEBABE;
        byte[] bytes = request.Pack().ByteArray();

        ParsePacket packet = new ParsePacket();
        Assert.Equal((int)PacketErrorCode.PACKET_NOT_FULL, packet.Parse(bytes));
        Assert.Equal((ushort)NetCmd.Cmd_CS.kRequestLogin, packet.cmd);

        CS_Protocol.RequestLogin back = new CS_Protocol.RequestLogin();
        Assert.True(back.UnPack(packet.data));
        Assert.Equal("player01", back.m_account.m_account);
        Assert.Equal("secret9", back.m_account.m_password);
        Assert.Equal("baidu", back.m_account.m_channel);
        Assert.Equal(3, back.m_version);
        Assert.Equal(0xCAFEBABE, back.m_key);
    }

    [Fact]
    public void FixedFieldsAreCutToLengthUserIdsKeepSixtyFourBitsAndTimestampsRoundTrip()
    {
        PackPacket field = new PackPacket();
        // A length shorter than the array cuts it, so three bytes pushed with length 2 come back
        // as {1, 2}.
        field.PushByteArray(new byte[] { 1, 2, 3 }, 2);
        Assert.Equal(new byte[] { 1, 2 }, field.ByteArray());

        SC_Protocol.LoginResult result = new SC_Protocol.LoginResult();
        // 0x100000002 sets bit 32, so a user id cut to 32 bits would come back as 2.
        result.m_userID = 0x100000002UL;
        ParsePacket packet = new ParsePacket();
        packet.Parse(result.Pack().ByteArray());
        SC_Protocol.LoginResult back = new SC_Protocol.LoginResult();
        Assert.True(back.UnPack(packet.data));
        Assert.Equal(0x100000002UL, back.m_userID);

        System.DateTime time = new System.DateTime(2026, 12, 13, 10, 30, 0);
        // Converting to the int form and back must give the same DateTime, down to the second.
        Assert.Equal(time, NetFunction.ConvertIntDatetime(NetFunction.ConvertDateTimeInt(time)));
    }
}
