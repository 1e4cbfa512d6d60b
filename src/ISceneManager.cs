/*
 * Supplies a scene's five-star coin threshold, starting checkpoint and background theme.
 */
using UnityEngine;

public interface ISceneManager
{
    int getMinEarnedCoinsFor5Stars();
    CheckpointGillotine getInitialCheckpoint();

    Enums.BackgroundTheme getThemeColor();
}
