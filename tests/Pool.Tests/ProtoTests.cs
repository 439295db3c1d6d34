/*
 * Checks that the game's protobuf messages follow the standard wire format. CCStatus is parsed
 * from byte arrays built by hand, covering known fields, skipped unknown fields and a missing
 * required field. A nested login response is then built, serialized and parsed back. The tests
 * share no state.
 */
using com.zenradex.proto;
using Google.ProtocolBuffers;
using Xunit;

/// <summary>
/// The game's messages on the protobuf wire: the hand-written CCStatus and the classes ProtoGen
/// makes from pool.proto, through the runtime in stubs/ProtocolBuffers.
/// </summary>
public class ProtoTests
{
    [Fact]
    public void StatusParsesHandMadeWireBytes()
    {
        // tag 8: field 1 varint; tag 18: field 2 length-delimited.
        byte[] wire = { 8, 1, 18, 4, (byte) 'f', (byte) 'u', (byte) 'l', (byte) 'l' };

        // The field number is the tag shifted right by three and the wire type is its low three
        // bits. So 18 is field 2, type 2, followed by length 4 and four bytes.
        CCStatus status = CCStatus.ParseFrom(wire);

        Assert.Equal(1, status.Status);
        Assert.Equal("full", status.ErrorReason);
    }

    [Fact]
    public void StatusSkipsUnknownFields()
    {
        // field 3 varint (300), field 4 fixed32, field 5 bytes sit between the known fields.
        byte[] wire = { 8, 2, 24, 0xAC, 0x02, 37, 1, 2, 3, 4, 42, 2, 9, 9, 18, 1, (byte) 'x' };

        // Unknown fields are stepped over by wire type: 0xAC 0x02 is the varint 44 + 2·128 = 300,
        // type 5 skips four bytes, and type 2 skips the length it gives.
        CCStatus status = CCStatus.ParseFrom(wire);

        Assert.Equal(2, status.Status);
        Assert.Equal("x", status.ErrorReason);
    }

    [Fact]
    public void StatusWithoutRequiredStatusIsRejected()
    {
        byte[] wire = { 18, 2, (byte) 'n', (byte) 'o' };

        // Only field 2 is present, so the parse is expected to throw for the absent Status.
        Assert.Throws<InvalidProtocolBufferException>(() => CCStatus.ParseFrom(wire));
    }

    [Fact]
    public void LoginResponseWithPlayerSurvivesTheWire()
    {
        CCAssetData asset = CCAssetData.CreateBuilder()
            .SetCueId(3).SetIconId(2).SetTableId(1)
            .AddCues(CCCueData.CreateBuilder().SetId(3).SetUseTimes(7).SetWinTimes(4).SetLeftUseTime(1L << 40).SetAutoCharge(true))
            .AddCues(CCCueData.CreateBuilder().SetId(5).SetLeftUseTimes(-1))
            .AddIconIds(1).AddIconIds(2)
            .Build();
        CCPlayer player = CCPlayer.CreateBuilder()
            .SetId("p-1").SetName("Ann \u00e9").SetCoin(123456789012L).SetExp(900).SetAssetData(asset)
            .SetOtherData(CCOtherData.CreateBuilder().AddRangeDailyBounsStates(new[] { 2, 1, 0 }))
            .Build();
        CCLoginResponse login = CCLoginResponse.CreateBuilder()
            .SetStatus(CCStatus.CreateBuilder().SetStatus(1))
            .SetCurrTimestamp(1700000000000L).SetTokenState(2).SetToken("t").SetPlayer(player)
            .Build();

        // Equal on the next line compares the whole message tree, so any field lost or altered on
        // the way fails the test.
        CCLoginResponse back = CCLoginResponse.ParseFrom(login.ToByteArray());

        Assert.Equal(login, back);
        Assert.Equal(1, back.Status.Status);
        // The non-ASCII name checks that the string is encoded and decoded as UTF-8.
        Assert.Equal("Ann \u00e9", back.Player.Name);
        Assert.Equal(2, back.Player.AssetData.CuesCount);
        // 1L << 40 needs more than 32 bits, so this checks that the 64-bit field keeps its high
        // bits.
        Assert.Equal(1L << 40, back.Player.AssetData.GetCues(0).LeftUseTime);
        Assert.Equal(-1, back.Player.AssetData.CuesList[1].LeftUseTimes);
        Assert.Equal(new[] { 1, 2 }, back.Player.AssetData.IconIdsList);
        Assert.Equal(new[] { 2, 1, 0 }, back.Player.OtherData.DailyBounsStatesList);
    }
}
