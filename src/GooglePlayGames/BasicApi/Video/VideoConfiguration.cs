namespace GooglePlayGames.BasicApi.Video
{
}
