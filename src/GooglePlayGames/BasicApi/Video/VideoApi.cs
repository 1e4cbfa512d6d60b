using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Video
{
}
