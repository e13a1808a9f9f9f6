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
}
