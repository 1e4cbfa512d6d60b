/*
 * Checks that a level's stored star count only ever rises, keeping the highest value set for that
 * level.
 */
using UnityEngine;
using Xunit;

public class UserDataTests : GameTest
{
    [Fact]
    public void StarsAreSavedOnlyWhenHigher()
    {
        UserDataManager data = UserDataManager.getInstance();

        data.setStarsReached(2, 3);
        data.setStarsReached(2, 1);

        Assert.Equal(3, data.getStarsReached(2));
        data.setStarsReached(2, 5);
        Assert.Equal(5, data.getStarsReached(2));
    }
}
