// Stand-in for the game's protocol assembly: the player state that ReconnectData holds.
namespace com.netease.protodll
{
    public enum UserState
    {
    }
}
