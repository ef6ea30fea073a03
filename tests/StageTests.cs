/*
 * Drives a new stage with scripted input, checking that the enemy switches to chasing and then
 * drops below 100 health points after three fire presses.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
    [Fact]
    public void PlayerWalksToTheEnemyWhoChasesAndTakesHisAttack()
    {
        Play.NewStage();
        var enemy = Stage.Enemy.GetComponent<EnemyControl>();
        Play.Hold(90, horizontal: 1);
        Assert.Equal(EnemyStates.Chase, enemy.State);
        Play.Hold(20);
        // Each fire press is followed by a ten-step hold.
        for (int i = 0; i < 3; i++) { Play.Press("Fire1"); Play.Hold(10); }
        Assert.True(Stage.Enemy.GetComponent<EnemyHealth>().Points < 100);
    }
}
