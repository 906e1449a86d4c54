/*
 * Plays mission one levels end to end and checks the gameplay rules: level setup, the level and
 * lock timers, the lock and continue panels, guards going down and dropping pickups, passcodes,
 * losing and continuing, pause and restart, and tips and doors. Each test unlocks levels through
 * PlayerPrefs where needed, starts one with StartLevel, advances it with tap and wait steps, and
 * asserts on named objects through On, Of, Text and At. Each wait is the longest an asserted
 * effect may take.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class MissionOneTests : Play
{
    [Fact]
    public void LevelSetup()
    {
        PlayerPrefs.SetInt("UnlockedLevels1", 20);
        // Level 12 has a pistol guard and a rifle guard; the rifle guard starts at (8, 1, 20)
        // walking between Move_Pos0 and Move_Pos1, and the timer text already reads 298 or 299
        // Secs.
        StartLevel(12);
        var guards = Guards();
        Assert.Equal(new[] { "PistolFire", "RifleFire" }, guards.Select(g => g.Enemy_Attack));
        Assert.Equal("(8.00, 1.00, 20.00)", guards[1].transform.position.ToString());
        Assert.Equal(Enemy_Behaviour.Enemy_StartState.Walk2D, guards[1].StartState);
        Assert.Equal(new[] { O("Move_Pos0"), O("Move_Pos1") }, guards[1].Enemy_Destinations);
        Assert.All(guards, g => Assert.True(g.Enemy_E.activeSelf && g.Enemy_E.transform.parent == g.transform));
        Assert.Equal("(10.00, 1.00, 10.00)", At("Laptop"));
        Assert.Equal("12", Text("GameUI_Texts1"));
        Assert.Equal("2", Text("T_E"));
        Assert.Matches("^29[89] Secs$", Text("GameUI_Texts3"));
        Assert.Equal(At("PlayerStartPosition"), At("Player"));
        Assert.True(On("PlayerBody1"));
        Assert.False(On("PlayerBody0"));
        Assert.True(On("Tip"));
        Assert.True(On("Mission_Des"));
        Assert.True(On("Stealth_Btn"));
    }

    [Fact]
    public void FirstLevelNeedsNoGuardDownAndHidesTheStealthButton()
    {
        // Level 1 differs: the first guard's Enemy_E is off, PlayerBody0 shows and the stealth
        // button is hidden, and two Call_LockAgain taps complete the level within 5.6 seconds.
        StartLevel(1);
        Assert.False(Guards()[0].Enemy_E.activeSelf);
        Assert.True(Guards()[1].Enemy_E.activeSelf);
        Assert.True(On("PlayerBody0"));
        Assert.False(On("Stealth_Btn"));
        Do("tap Game_Controller Call_LockAgain", "tap Game_Controller Call_LockAgain", "wait 5.6");
        Assert.True(On("Lvl_Completed"));
    }

    [Fact]
    public void TimerAlertsTheGuardsOnceThenLosesTheLevel()
    {
        StartLevel(1);
        // At 280 seconds every guard is alerted and the alarm sound and timer animation start; the
        // alert happens once, since a guard reset by hand is still calm a second later.
        Do("wait 280");
        Assert.All(Guards(), g => Assert.True(g.isAlerted));
        Assert.True(Of<AudioSource>("Game_Controller").enabled);
        Assert.True(Of<Animator>("GameUI_Texts3").enabled);
        Guards()[0].isAlerted = false;
        Do("wait 1");
        Assert.False(Guards()[0].isAlerted);
        // The backup message comes 22 seconds after the alert and Lvl_Failed 2 seconds after that;
        // a video continue hides it, and 104 more seconds fail the level again.
        Do("wait 21");
        Assert.Equal("YOU CAN'T ESCAPE NOW,THEIR BACKUP IS HERE.", Text("GO_Msg"));
        Do("wait 2");
        Assert.True(On("Lvl_Failed"));
        Do("tap Game_Controller Vid_Continue_Btn", "tap Game_Controller Continue");
        Assert.False(On("Lvl_Failed"));
        Do("wait 104");
        Assert.True(On("Lvl_Failed"));
    }

    [Fact]
    public void LockTimerRunsOnlyWhileALockIsPicked()
    {
        StartLevel(1);
        Do("wait 50");
        Assert.Equal("", Text("Lock_Txt"));
        // Lock_Txt stays empty until a lock is picked; 42 seconds in it reads 17 left, so the lock
        // timer runs about 59 to 60 seconds, and by 61.5 seconds the false lock has fired.
        Do("tap Game_Controller Lk Lock", "wait 42");
        Assert.Equal("Remaining Time : 17", Text("Lock_Txt"));
        Assert.True(Of<AudioSource>("Game_Controller").enabled);
        Do("wait 19.5");
        Assert.True(Of<Moving_Pin>("F_Lock").False_Lock);
        Assert.Equal("YOU CAN'T ESCAPE NOW,THEIR BACKUP IS HERE.", Text("GO_Msg"));
        Do("wait 2");
        Assert.False(On("Lock"));
        Assert.True(On("Lvl_Failed"));
    }

    [Fact]
    public void LocksOneAfterAnotherWithTheContinuePanel()
    {
        PlayerPrefs.SetInt("UnlockedLevels1", 3);
        StartLevel(3);
        // Turning with L gives the player a yaw of 90 degrees to 3 decimals, and every guard's
        // Animator is stopped.
        Do("tap Game_Controller Player_Lock_Rot L");
        Assert.Equal(90, O("Player").transform.rotation.eulerAngles.y, 3);
        Assert.All(Guards(), g => Assert.False(g.GetComponent<Animator>().enabled));

        // On level 3 this tap moves Passcode to (-10, 1, 10), shows Locator and Continue_Panel,
        // hides JoyPad and triggers Idle on the player.
        Do("tap Game_Controller Call_LockAgain");
        Assert.Equal("(-10.00, 1.00, 10.00)", At("Passcode"));
        Assert.True(On("Locator"));
        Assert.True(On("Continue_Panel"));
        Assert.False(On("JoyPad"));
        Assert.Equal("Idle", Of<Animator>("Player").lastTrigger);

        var close = "tap Game_Controller Close_ContinuePanel";
        // Over five closes of the continue panel the heard text names OnReplayButton three times
        // and ShowRewardedVideo once; after them the guards animate again and JoyPad is back.
        var ads = Heard(close, close, close, close, close);
        Assert.Equal(3, Regex.Matches(ads, "OnReplayButton").Count);
        Assert.Single(Regex.Matches(ads, "ShowRewardedVideo"));
        Assert.All(Guards(), g => Assert.True(g.GetComponent<Animator>().enabled));
        Assert.False(On("Continue_Panel"));
        Assert.True(On("JoyPad"));

        // Unlike level 1, two Call_LockAgain taps on level 3 do not complete it within 6 seconds.
        Do("tap Game_Controller Call_LockAgain", "wait 6");
        Assert.False(On("Lvl_Completed"));
    }

    [Fact]
    public void GuardsDownDropTheirPickupsAndTheLastWinsTheLevel()
    {
        PlayerPrefs.SetInt("UnlockedLevels1", 2);
        StartLevel(2);
        var guards = Guards();
        // Two 100-point punches down the first guard: within 0.1 s the guard count drops to 1 and
        // a Drop_Objs1 clone lies at (0, 2, 20) turned 90 degrees about z.
        guards[0].Enemy_Heatlh(100, "Punch");
        guards[0].Enemy_Heatlh(100, "Punch");
        Do("wait 0.1");
        Assert.Equal("1", Text("GameUI_Texts0"));
        var drop = O("Drop_Objs1(Clone)").transform;
        Assert.Equal("(0.00, 2.00, 20.00)", drop.position.ToString());
        Assert.Equal(90, drop.rotation.eulerAngles.z, 3);
        Do("wait 1.5");
        // The guard counts as null through Object's == once it has been destroyed.
        Assert.True(guards[0] == null);

        // One punch downs the second guard; within 4.1 s the level is won with an accuracy of 70
        // to 89 percent, UnlockedLevels1 goes from 2 to 3 and timeScale is 0.
        guards[1].Enemy_Heatlh(100, "Punch");
        Do("wait 4.1");
        Assert.Equal("0", Text("GameUI_Texts0"));
        Assert.True(On("Lvl_Completed"));
        Assert.Matches("^[0-9]+ Secs$", Text("T"));
        Assert.Matches("^[78][0-9]%$", Text("Acc"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels1"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AWeaponAlreadyOwnedDropsTheCommonPickup()
    {
        // With Weapon at 2 the first guard drops Drop_Objs4 instead of Drop_Objs1.
        PlayerPrefs.SetInt("Weapon", 2);
        StartLevel(1);
        Guards()[0].Enemy_Heatlh(100, "Punch");
        Assert.Null(GameObject.Find("Drop_Objs1(Clone)"));
        Assert.True(On("Drop_Objs4(Clone)"));
    }

    [Fact]
    public void PasscodesShowAndOneOfTheFirstThreeIsReal()
    {
        StartLevel(1);
        // Passcode_Texts3–5 repeat Passcode_Texts0–2, and the controller's PassCode is one of the
        // first three; PC_Msg is gone within 3 seconds.
        Do("tap Game_Controller Get_Codes");
        var codes = Enumerable.Range(0, 3).Select(i => Text("Passcode_Texts" + i)).ToArray();
        Assert.Equal(codes, Enumerable.Range(3, 3).Select(i => Text("Passcode_Texts" + i)));
        Assert.Contains(Of<Game_Controller>("Game_Controller").PassCode.ToString(), codes);
        Assert.True(On("Passcode_imgs2"));
        Assert.True(On("PC_Msg"));
        Do("wait 3");
        Assert.False(On("PC_Msg"));
    }

    [Fact]
    public void LosingThenContinuingWithCashOrAVideo()
    {
        PlayerPrefs.SetInt("Cash", 600);
        StartLevel(1);
        // An ENEMY loss shows its message at once and Lvl_Failed 2 seconds later; a cash continue
        // takes 500 of the 600, and Continue brings back play at 100% with 99 Secs on the clock.
        Do("wait 200", "tap Game_Controller Level_GameOver ENEMY");
        Assert.Equal("BRUTAL GUARDS ATTACKS MADE YOU PASS OUT.", Text("GO_Msg"));
        Assert.Equal("600", Text("Cash_Txt"));
        Assert.False(On("Lvl_Failed"));
        Do("wait 2");
        Assert.True(On("Lvl_Failed"));

        Do("tap Game_Controller Cash_Continue_Btn");
        Assert.Equal("100", Text("Cash_Txt"));
        Assert.True(On("ContinueBtns2"));
        Do("tap Game_Controller Continue");
        Assert.False(On("Lvl_Failed"));
        Assert.True(On("Gameplay_Panel"));
        Assert.Equal("100%", Text("GameUI_Texts2"));
        Assert.Equal("99 Secs", Text("GameUI_Texts3"));

        // With 100 cash left a second cash continue is refused, while a video continue is still
        // offered.
        Do("tap Game_Controller Cash_Continue_Btn");
        Assert.Equal("SORRY,NOT ENOUGH CASH!", Text("Msg_Txt"));
        Do("tap Game_Controller Vid_Continue_Btn");
        Assert.Equal("PRESS CONTINUE BUTTON TO RETURN TO GAME", Text("Msg_Txt"));
        Assert.True(On("ContinueBtns2"));
    }

    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        StartLevel(1);
        // Pause sets timeScale to 0 and resume back to 1; restart replaces the Game_Controller
        // with a fresh level 1, and MenuBtn returns to the menu with Gameplay_Check at 0.
        Do("tap Game_Controller Level_Paused");
        Assert.Equal(0, Time.timeScale);
        Assert.True(On("Lvl_Paused"));
        Do("tap Game_Controller ResumeBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(On("Lvl_Paused"));

        var before = O("Game_Controller");
        Do("tap Game_Controller RestartBtn", "wait 0.1");
        Assert.True(before == null);
        Assert.Equal("1", Text("GameUI_Texts1"));

        Do("tap Game_Controller MenuBtn", "wait 0.1");
        Assert.True(On("UIScreensHandler"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gameplay_Check", -1));
    }

    [Fact]
    public void MessagesAndDoors()
    {
        StartLevel(1);
        // The tip shows for at most 7.5 seconds and only once, as a second Show_Tip leaves it off.
        Do("tap Game_Controller Show_Tip");
        Assert.True(On("TipText"));
        Do("wait 7.5");
        Assert.False(On("TipText"));
        Do("tap Game_Controller Show_Tip");
        Assert.False(On("TipText"));

        Do("tap Game_Controller StealthTip", "tap Game_Controller Cash_Picked");
        Assert.True(On("Stealth_TImages0"));
        Assert.True(On("Cash_Msg"));
        Do("wait 1.5");
        Assert.False(On("Cash_Msg"));
        Do("wait 4.5");
        Assert.False(On("Stealth_TImages0"));

        // Both door Animators start and Doorfor_Pass stops carving; within 1.5 s Door_forPickuP
        // carves and Doorfor_Pass carves only while stationary.
        Do("tap Game_Controller Open_PickUPDoor", "tap Game_Controller Open_PassDoor");
        Assert.True(Of<Animator>("Door_forPickuP").enabled && Of<Animator>("Doorfor_Pass").enabled);
        Assert.False(Of<NavMeshObstacle>("Doorfor_Pass").carving);
        Do("wait 1.5");
        Assert.True(Of<NavMeshObstacle>("Door_forPickuP").carving && Of<NavMeshObstacle>("Doorfor_Pass").carveOnlyStationary);

        // Alerting all cruisers disables the Enemy_FrontView collider.
        Do("tap Game_Controller Alert_AllCrusiers");
        Assert.False(Of<Collider>("Enemy_FrontView").enabled);
    }
}
