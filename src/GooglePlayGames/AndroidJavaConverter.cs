using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
}
