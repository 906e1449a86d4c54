/*
 * Plays level 1 of mission 2 through typed commands and checks the scene's setup, timed doors,
 * friend rescue, checkpoint restart, sniper sequence, CCTV slideshow, stealth takedown and
 * rewarded-video door. Each test drives the game only through Do and Heard, where Heard returns
 * the console lines for sounds and ads. State is read back through the Play helpers by object
 * name. Because xUnit builds a new instance for every fact, each test starts from a freshly loaded
 * Menu.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class MissionTwoTests : Play
{
    /// <summary>
    /// The base constructor has already reset the host and loaded the Menu, so StartLevel can walk
    /// the menus from there; it ends one second into the level.
    /// </summary>
    public MissionTwoTests() => StartLevel(1, mission: 2);

    [Fact]
    public void LevelSetup()
    {
        // Assert.Single fails on zero or several guards and otherwise returns the one guard.
        var guard = Assert.Single(Guards());
        Assert.True(guard.isMainEnemy);
        Assert.True(On("PlayerBody0"));
        Assert.Equal("policeManMaterial", Of<SkinnedMeshRenderer>("PlayerBody0").material.name);
        Assert.Equal(At("checkPointPosition"), At("checkPoint"));
        Assert.Equal(At("PlayerStartPosition"), At("Player"));
        Assert.Equal(CameraClearFlags.Color, Of<Camera>("Cam").clearFlags);
        Assert.Equal("21", Text("GameUI_Texts1"));
    }

    [Fact]
    public void FurtherLevelStartsItsDoorsAndFarPlane()
    {
        var handler = Of<FurtherLevelHandler>("FurtherLevelHandler");
        Assert.Same(handler, GameController.Instance.levelHandler);
        Assert.Equal(handler.messageInTip, Text("tipText"));
        Assert.Equal(300, Of<Camera>("Cam").farClipPlane);
        Assert.False(Of<Animator>("doorsAnimInStart0").enabled);
        // One second has already passed in the constructor, so the animator is still off at one
        // second and on by 2.2 seconds.
        Do("wait 1.2");
        Assert.True(Of<Animator>("doorsAnimInStart0").enabled);
        Assert.False(Of<NavMeshObstacle>("doorsAnimInStart0").carving);
        // Carving is switched on one second after the animator starts.
        Do("wait 1");
        Assert.True(Of<NavMeshObstacle>("doorsAnimInStart0").carving);

        // The trigger sets the far plane to 50 and then turns itself off.
        Do("hit ChangeCameraFar");
        Assert.Equal(50, Of<Camera>("Cam").farClipPlane);
        Assert.False(On("ChangeCameraFar"));
    }

    [Fact]
    public void RescuingTheFriendShowsTheLevelClearThatWinsTheLevel()
    {
        Assert.Contains("[audio] thanksSolider", Heard("hit Friend"));
        Assert.Equal("run", Of<Animator>("Friend").lastTrigger);
        // The positions are compared as strings, so float noise below Vector3's printed precision
        // does not fail the test.
        Assert.Equal(O("destinationPos").transform.position.ToString(), Of<NavMeshAgent>("Friend").destination.ToString());
        // A second hit must stay silent, so the thanks sound plays only once.
        Assert.DoesNotContain("thanksSolider", Heard("hit Friend"));
        Do("hit weaponBox");
        Assert.False(On("weaponBox"));
        Assert.False(On("levelClear"));
        Do("wait 1.5");
        Assert.True(On("levelClear"));
        Assert.Equal(At("LevelCompletePosition"), At("levelClear"));

        Do("hit levelClear", "wait 2");
        Assert.True(On("Lvl_Completed"));
        // Clearing level 1 of mission 2 stores 2 under this key.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels2"));
    }

    [Fact]
    public void CheckpointIsWhereTheRestartBegins()
    {
        Assert.Contains("[audio] checkPoint", Heard("hit checkPoint"));
        Assert.False(On("checkPoint"));
        Do("tap Game_Controller RestartBtn", "wait 0.1");
        Assert.Equal(At("checkPointPosition"), At("Player"));
        // The last argument is the number of decimal places that must match.
        Assert.Equal(180, O("Player").transform.rotation.eulerAngles.y, 3);
        Assert.False(On("checkPoint"));
    }

    [Fact]
    public void SniperZoomsAndShootsTheGuardInTheAim()
    {
        Do("hit reachedAtPoint");
        Assert.False(On("Gameplay_Panel"));
        Do("wait 1.5");
        Assert.False(On("Player"));
        Assert.True(On("sniperPlayerUiPanel"));
        Assert.False(Of<Camera>("Cam").enabled);

        var sniperCamera = Of<Camera>("MouseLookingSecondPlayer");
        Do("tap ShootUiController ZoomPress");
        Assert.True(On("slider") && On("scopeImage"));
        Assert.False(On("sniperRifle"));
        Assert.False(Of<SkinnedMeshRenderer>("playerBody0").enabled);
        // A slider value of 0.5 yields a field of view of 40; pressing zoom again restores 60.
        Do("tap slider value 0.5", "tap ShootUiController SliderValue slider");
        Assert.Equal(40, sniperCamera.fieldOfView, 3);
        Do("tap ShootUiController ZoomPress");
        Assert.Equal(60, sniperCamera.fieldOfView, 3);
        Assert.True(On("sniperRifle"));

        // Aiming at the screen's corner misses, so the guard survives and the sniper panel stays
        // up.
        O("aim").transform.position = new Vector3(0, 0, 0);
        Do("tap ShootUiController Shoot", "wait 0.5");
        Assert.Single(Guards());
        Assert.True(On("sniperPlayerUiPanel"));

        // Centring the aim on the screen hits the guard.
        O("aim").transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Assert.Contains("[audio] sniperShoot", Heard("tap ShootUiController Shoot"));
        Assert.Equal("0", Text("GameUI_Texts0"));
        // 0.35 seconds after the hit, control is back with the player.
        Do("wait 0.35");
        Assert.True(On("Player"));
        Assert.False(On("sniperPlayerUiPanel"));
        Assert.True(On("Gameplay_Panel"));
        Assert.True(Of<Camera>("Cam").enabled);
        Do("wait 1.2");
        Assert.True(On("levelClear"));

        Do("tap ShootHandling OffTipPanel");
        Assert.False(On("tipPanel"));
    }

    [Fact]
    public void DraggingOnTheRightTurnsTheSniperView()
    {
        Do("hit reachedAtPoint", "wait 1.5");
        var view = O("MouseLookingSecondPlayer").transform;
        // With dragging off, even a move on the right side leaves the view at 0.
        Do("tap ShootUiController Drag false", "touch 1000 360 Began", "wait 0.1", "touch 1100 360 Moved", "wait 0.5");
        Assert.Equal(0, view.localEulerAngles.y, 3);
        // With dragging on, a move near the left edge is still ignored.
        Do("tap ShootUiController Drag true", "touch 50 360 Began", "wait 0.1", "touch 90 360 Moved", "wait 0.5");
        Assert.Equal(0, view.localEulerAngles.y, 3);
        Do("touch 1000 360 Began", "wait 0.1", "touch 1100 360 Moved", "wait 0.5", "touch");
        Assert.InRange(view.localEulerAngles.y, 1, 180);
    }

    [Fact]
    public void PoliceLocatorSoundsWhenThePlayerEnters()
    {
        Assert.Contains("[audio] policaMan", Heard("hit PolicaManLocator"));
    }

    [Fact]
    public void CctvImageFadesOutChangesAndFadesBackIn()
    {
        var image = Of<SpriteRenderer>("CctvImagesHandler");
        // At 6.5 seconds the image is fully opaque with no sprite yet.
        Do("wait 6.5");
        Assert.Equal(1, image.color.a);
        Assert.Null(image.sprite);
        float faintest = 1;
        // The loop runs at most 330 frames and stops once a sprite is set and alpha is back at 1;
        // the lowest alpha seen shows that it faded fully to 0.
        for (int frame = 0; frame < 30 * 11 && !(image.sprite != null && image.color.a == 1); frame++)
        {
            Host.Frame();
            faintest = Math.Min(faintest, image.color.a);
        }
        Assert.Equal(0, faintest);
        Assert.Equal(1, image.color.a);
        Assert.StartsWith("cctvImages", image.sprite.name);
    }

    [Fact]
    public void TakedownLinesUpWithTheGuardThenStandsUpright()
    {
        // ReachEnemy moves the takedown under the enemy's parent and copies its pose.
        Do("tap Animation_Test ReachEnemy");
        Transform takedown = O("Animation_Test").transform, enemy = O("Enemy").transform;
        Assert.Same(enemy.parent, takedown.parent);
        Assert.Equal(enemy.position.ToString(), takedown.position.ToString());
        Assert.Equal(enemy.rotation.eulerAngles.ToString(), takedown.rotation.eulerAngles.ToString());
        // StopStealth_Attack unparents it and keeps only the enemy's yaw, so it stands upright.
        Do("tap Animation_Test StopStealth_Attack");
        Assert.Null(takedown.parent);
        Assert.Equal(0, takedown.rotation.eulerAngles.x, 3);
        Assert.Equal(0, takedown.rotation.eulerAngles.z, 3);
        Assert.Equal(enemy.rotation.eulerAngles.y, takedown.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void DoorOpensAfterARewardedVideo()
    {
        Assert.Contains("[ads] ShowRewardedVideo", Heard("tap DoorsOpeningHandler OpenDoorByWatchVideo door"));
        // The door's animator is on right after the call, with no wait.
        Assert.True(Of<Animator>("door").enabled);
    }
}
