namespace GooglePlayGames.Android
{
}
