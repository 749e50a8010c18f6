/*
 * Checks single pieces of the game against fixed expected values, from settings read out of a
 * resource to a layer change on nested objects.
 */
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void InitGameConfigReadsTheResourceAndBuildsUrlsFromTheSettings()
    {
        GameConfig.InitGameConfig();
        Assert.Equal(6, GameConfig.GameId);
        Assert.Equal("1.0.0", GameConfig.AppVersion);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Enumerable.Range(0, 6).Select(i => GameConfig.PlayerSoundIndex[0, i]));
        Assert.Equal(new[] { 7, 8, 9, 10, 11, 12 }, Enumerable.Range(0, 6).Select(i => GameConfig.PlayerSoundIndex[1, i]));
        Assert.Equal("https://game-host.example:2489/api/games/createTable", GameConfig.URL_CreatDesk);
    }

    [Fact]
    public void AutoCreateAccountGivesFiveFieldsFromTheLocalAddressAndARandomPassword()
    {
        string[] fields = AutoLogin.AutoCreateAccount().Split('|');
        Assert.Equal(5, fields.Length);
        Assert.Equal(7, fields[0].Length);
        Assert.Equal(fields[0].Substring(0, 6), fields[1]);
        // The password is "s" followed by seven characters from the 32 symbols 0-9 and a-v, and
        // must differ from "s" plus the account.
        Assert.Matches("^s[0-9a-v]{7}$", fields[2]);
        Assert.NotEqual("s" + fields[0], fields[2]);
        Assert.InRange(int.Parse(fields[3]), 0, 1);
        Assert.InRange(int.Parse(fields[4]), 1, 12);
        // Without an address the account would be 255255255255 plus up to 9999, kept to its last 7 base-32 digits.
        long account = fields[0].Aggregate(0L, (n, c) => n * 32 + (c <= '9' ? c - '0' : c - 'a' + 10));
        // 255255255255 minus 7 × 34359738368 (32^7) leaves 14737086679, so this range is exactly
        // the no-address account plus 0 to 9999.
        Assert.NotInRange(account, 14737086679L, 14737096678L);
    }

    [Fact]
    public void DesEncryptRoundTripsAndDecryptsAKnownCipherText()
    {
        Assert.Equal("牛牛房间 12345", DESEncrypt.decrypt(DESEncrypt.encrypt("牛牛房间 12345")));
        // A fixed cipher text pins the key and mode, which a round trip alone would not catch.
        Assert.Equal("hello", DESEncrypt.decrypt("f6fH40+MdFc="));
    }

    [Fact]
    public void ErrorCodeAfterStartLooksUpEachOverload()
    {
        Scene.Load("ErrorCode");
        Assert.Equal("房间不存在", ErrorCode.GetErrorCode(3));
        Assert.Equal("房间不存在", ErrorCode.GetErrorCode((byte)3));
        Assert.Equal("房间不存在", ErrorCode.GetErrorCode("3"));
        // Unknown codes differ by overload: the int lookup gives "-2", the byte and string lookups
        // an empty string.
        Assert.Equal("-2", ErrorCode.GetErrorCode(99));
        Assert.Equal(string.Empty, ErrorCode.GetErrorCode((byte)99));
        Assert.Equal(string.Empty, ErrorCode.GetErrorCode("99"));
    }

    [Fact]
    public void SetLayerReachesAChildTwoLevelsDown()
    {
        Scene.Load("UIRecords");
        GameObject child = Scene.Find("UIRecords/UIDetails/Top/player0").gameObject;
        LayerHelper.SetLayer(Scene.Find("UIRecords/UIDetails"), true);
        // Indices 8 and 9 are "2d" and "3d" in the LayerMask table, so true gives the 2d layer and
        // false the 3d layer, here on an object two levels below the one passed.
        Assert.Equal(8, child.layer);
        LayerHelper.SetLayer(Scene.Find("UIRecords/UIDetails"), false);
        Assert.Equal(9, child.layer);
    }
}
