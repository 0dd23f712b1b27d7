/*
 * Tests for the single-player GrassLandScene race, run through the Play harness. The Race helper
 * starts the scene and waits out the countdown. Tests then hold keys, touch or crash objects, set
 * component values or call handlers directly. They read car script fields, wheel collider torques
 * and angles, UI texts and PlayerPrefs. Timed effects are checked by waiting just before and after
 * their end, and by combining pickups to check how their effects overlap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>A single-player race past its countdown.</summary>
    static Play Race(params (string, object)[] prefs)
    {
        var play = new Play("GrassLandScene", prefs);
        // A 1.5-second wait is what the countdown test shows is needed before time scale returns
        // from 0 to 1 and the start panel hides.
        play.Run("wait 1.5");
        return play;
    }

    static PlayerCarScript Player(Play play)
    {
        return play.Get<PlayerCarScript>("PlayerCarObject");
    }

    [Fact]
    public void TheSelectedCarCountsDownWithTimeFrozenThenRaces()
    {
        using var play = new Play("GrassLandScene", ("SelectedCar", 3));
        // SelectedCar 3 puts 350 into the player car's maxTorque and leaves PlayerCar1 hidden.
        Assert.Equal(350, Player(play).maxTorque);
        Assert.False(play.Active("PlayerCar1"));
        // The accelerator touch button's static obj must refer to this same car script.
        Assert.Same(Player(play), PointerTrackerAccelarator.obj);
        // During the countdown time is frozen at scale 0, and the start timer shows 3.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("3", play.Text("StartTimmer"));
        play.Run("wait 1.5");
        Assert.Equal(1, Time.timeScale);
        Assert.False(play.Active("RaceStartPanel"));
        // Another 2.05 seconds after the countdown brings the race timer to 3.
        play.Run("wait 2.05");
        Assert.Equal("3", play.Text("GameTimer"));

        // While paused, 2 seconds pass but the race timer stays at 3.
        play.Run("click PauseButtonCLick", "wait 2");
        Assert.Equal("3", play.Text("GameTimer"));
        Assert.True(play.Active("GamePausePanel"));
        play.Run("click ResumeButtonClick");
        Assert.Equal(1, Time.timeScale);
        // Q leaves the race for MainMenu.
        Assert.Contains("scene MainMenu", play.Run("key Q"));
    }

    [Fact]
    public void KeysAndTouchButtonsDriveBrakeReverseAndSteer()
    {
        using var play = Race();
        PlayerCarScript car = Player(play);
        play.Run("hold W", "frames 1");
        // Holding W gives the rear wheel the car's full maxTorque.
        Assert.Equal(car.maxTorque, car.WheelRL.motorTorque);
        play.Run("set PlayerCarObject/WheelRL WheelCollider.rpm 2000", "frames 1");
        // With wheel rpm at 2000 the car no longer drives and brakes with decellarationSpeed
        // instead.
        Assert.Equal(0, car.WheelRL.motorTorque);
        Assert.Equal(car.decellarationSpeed, car.WheelRL.brakeTorque);
        play.Run("release W", "hold S", "frames 1");
        // Holding S adds 1000 to decellarationSpeed as rear brake torque and switches on the
        // brake-light material.
        Assert.Equal(car.decellarationSpeed + 1000, car.WheelRR.brakeTorque);
        Assert.Equal("activeBreakLight", car.breakingMesh.material.name);
        play.Run("wait 2.1");
        // After 2.1 seconds of S the car reverses at a fifth of maxTorque.
        Assert.True(car.reversing);
        Assert.Equal(-car.maxTorque * 0.2f, car.WheelRL.motorTorque);
        play.Run("release S");
        Assert.Equal("idleBreakLight", car.breakingMesh.material.name);

        // A key let go while paused, when no physics step runs, still stops the car.
        play.Run("hold W", "click PauseButtonCLick", "release W", "click ResumeButtonClick", "frames 1");
        // movementFlag has to clear even though W was let go while paused.
        Assert.False(car.movementFlag);
        Assert.Equal(0, car.WheelRL.motorTorque);

        play.Run("press LeftArrow");
        // A pressed LeftArrow steers -30 degrees while the car is at rest.
        Assert.Equal(-30, car.WheelFL.steerAngle);
        play.Run("set PlayerCarObject Rigidbody.velocity 0,0,20", "frames 1");
        // At velocity 20 the steer is -30 divided by 2.6, about -11.54.
        Assert.Equal(-30 / 2.6f, car.WheelFR.steerAngle, 2);
        play.Run("lift LeftArrow", "press Accelarator");
        // Lifting the arrow centres the wheels. The Accelarator touch button sets movementFlag on
        // its own.
        Assert.Equal(0, car.WheelFL.steerAngle);
        Assert.True(car.movementFlag);
    }

    [Fact]
    public void EngineAndBrakeUpgradesRaiseTheCar()
    {
        using var play = Race(("EngineFilledValue", 2), ("BrakesFilledValue", 4));
        PlayerCarScript car = Player(play);
        // Expected values are written as the base figure plus the upgrade bonus: 250 torque and
        // 150 top speed with EngineFilledValue 2, and 300 brake with BrakesFilledValue 4.
        Assert.Equal(250 + 150, car.maxTorque);
        Assert.Equal(150 + 75, car.topSpeed);
        Assert.Equal(300 + 1000, car.decellarationSpeed);
    }

    [Theory]
    [InlineData(90)]
    [InlineData(-90)]
    public void ARolledCarIsSetUpright(int roll)
    {
        using var play = Race();
        // For a roll of 90 or -90 the car is put upright: the roll goes to 0, the 30-degree yaw is
        // kept and the height becomes 0.3.
        play.Run("set PlayerCarObject Transform.eulerAngles 0,30," + roll);
        Transform car = Shell.Find("PlayerCarObject").transform;
        Assert.Equal(0, car.eulerAngles.z, 3);
        Assert.Equal(30, car.eulerAngles.y, 3);
        Assert.Equal(0.3f, car.position.y, 3);
    }

    [Fact]
    public void CoinNitroAndShieldScoreAndLast()
    {
        // NitroFilledValue 2 is saved so the nitro lasts until somewhere between 10.1 and 18.1
        // seconds, unlike the unupgraded one.
        using var play = Race(("NitroFilledValue", 2));
        PlayerCarScript car = Player(play);
        float torque = car.maxTorque;
        play.Run("touch PlayerCarObject CoinPickup", "touch PlayerCarObject NitroPickup", "touch PlayerCarObject ShieldPickup");
        // Score 120 is the total from the coin, nitro and shield pickups, while only the coin adds
        // to the coin count.
        Assert.Equal("120", play.Text("GameScore"));
        Assert.Equal("1", play.Text("GameCoins"));
        // Nitro adds 500 to maxTorque. The picked coin is hidden, not destroyed.
        Assert.Equal(torque + 500, car.maxTorque);
        Assert.False(play.Active("CoinPickup"));

        // With the shield up, the obstacle and the poison box are both hidden and the nitro torque
        // is left as it was.
        play.Run("crash PlayerCarObject Obstacle", "touch PlayerCarObject PoisonBoxPickup");
        Assert.False(play.Active("Obstacle"));
        Assert.False(play.Active("PoisonBoxPickup"));
        Assert.Equal(torque + 500, car.maxTorque);
        // By 18.1 seconds both the nitro and the shield have worn off.
        play.Run("wait 18.1");
        Assert.Equal(torque, car.maxTorque);
        Assert.False(play.Active("carShield"));
        // After 30.2 seconds in all, the hidden coin and obstacle are shown again.
        play.Run("wait 12.1");
        Assert.True(play.Active("CoinPickup"));
        Assert.True(play.Active("Obstacle"));
    }

    [Fact]
    public void APoisonBoxSlowsTheCarFor15Seconds()
    {
        using var play = Race();
        PlayerCarScript car = Player(play);
        float torque = car.maxTorque;
        // Nitro taken while poisoned does not raise the car: torque stays 30 and top speed 100.
        play.Run("touch PlayerCarObject PoisonBoxPickup", "touch PlayerCarObject NitroPickup");
        Assert.Equal(30, car.maxTorque);
        Assert.Equal(100, car.topSpeed);
        // After 15 seconds the poison ends and the earlier torque comes back.
        play.Run("wait 15");
        Assert.Equal(torque, car.maxTorque);
    }

    [Fact]
    public void APoisonDuringANitroLeavesNoBoostBehind()
    {
        using var play = Race();
        PlayerCarScript car = Player(play);
        float torque = car.maxTorque, top = car.topSpeed;
        // At 10.1 seconds the poison still holds torque at 30. When it ends at 15.1, neither
        // torque nor top speed keeps any boost.
        play.Run("touch PlayerCarObject NitroPickup", "touch PlayerCarObject PoisonBoxPickup", "wait 10.1");
        Assert.Equal(30, car.maxTorque);
        play.Run("wait 5");
        Assert.Equal(torque, car.maxTorque);
        Assert.Equal(top, car.topSpeed);

        // The pickups are back; a rival takes them the same way.
        var ai = play.Get<AICarScript>("AICar2");
        // The rival's nitro time is set to 10, below the 15 seconds of poison, so the two effects
        // overlap.
        play.Get<RivalCarCollidingObjectsDetectionScript>("AICar2").NitroTime = 10;
        // 15 more seconds, 30.1 in all since the pickups were taken, bring them back for the
        // rival.
        play.Run("wait 15");
        torque = ai.maxTorque;
        top = ai.topSpeed;
        play.Run("touch AICar2 NitroPickup", "touch AICar2 PoisonBoxPickup", "wait 10.1");
        Assert.Equal(30, ai.maxTorque);
        play.Run("wait 5");
        Assert.Equal(torque, ai.maxTorque);
        Assert.Equal(top, ai.topSpeed);
    }

    [Fact]
    public void ThePunchFliesForwardPoisonsAnUnshieldedCarAndIsGone()
    {
        using var play = Race();
        // The car is turned to face +x, where the punch flies too.
        play.Run("touch PlayerCarObject MegaPunchPickup", "set PlayerCarObject Transform.eulerAngles 0,90,0");
        Assert.True(play.Active("MegaPunch"));
        // Pressing and lifting the button hides the button and sets the hit object flying.
        play.Run("press MegaPunch", "lift MegaPunch");
        Assert.False(play.Active("MegaPunch"));
        Transform hit = Shell.Find("MegaPunchHit").transform;
        play.Run("wait 1");
        // Within 1 second the hit passes x 60 and stays on z 0.
        Assert.True(hit.position.x > 60);
        Assert.Equal(0, hit.position.z, 0);

        // An unshielded rival hit by the punch is poisoned to torque 30, and the hit object is
        // destroyed.
        play.Run("touch AICar1 MegaPunchHit");
        Assert.Equal(30, play.Get<AICarScript>("AICar1").maxTorque);
        Assert.Contains("no object", play.Run("show MegaPunchHit"));

        // The 30-second wait lets the punch pickup return. An unused hit survives to 14.9 seconds
        // and is gone by 15.1.
        play.Run("wait 30", "touch PlayerCarObject MegaPunchPickup", "lift MegaPunch", "wait 14.9");
        Assert.True(play.Active("MegaPunchHit"));
        play.Run("wait 0.2");
        Assert.Contains("no object", play.Run("show MegaPunchHit"));
    }

    [Fact]
    public void AShieldedCarShrugsOffAPunch()
    {
        using var play = Race();
        play.Run("touch PlayerCarObject ShieldPickup", "touch PlayerCarObject MegaPunchPickup", "lift MegaPunch");
        play.Run("touch PlayerCarObject MegaPunchHit");
        // With a shield up, the hit is destroyed and poisons nothing.
        Assert.False(play.Get<CollidingObjectsDetectionScript>("PlayerCarObject").PoisonedFlag);
        Assert.Contains("no object", play.Run("show MegaPunchHit"));
    }

    [Theory]
    [InlineData(1, 0, 3)]
    [InlineData(2, 2, 4)]
    [InlineData(3, 3, 5)]
    public void DifficultySetsTheRivalsTier(int level, int lowest, int above)
    {
        using var play = new Play("GrassLandScene", ("DifficultyLevel", level));
        play.Run("frames 1");
        foreach (AICarScript ai in Object.FindObjectsOfType<AICarScript>())
        {
            // InRange includes both ends, so the exclusive upper tier value becomes above - 1. For
            // example, level 2 allows upgrade values 2 and 3.
            Assert.InRange(ai.upgradeValue, lowest, above - 1);
            Assert.InRange(ai.GetComponent<RivalCarCollidingObjectsDetectionScript>().upgradeValue, lowest, above - 1);
        }
    }

    [Fact]
    public void RivalsSteerAlongTheRoutesAndSwitchAtWaypoints()
    {
        using var play = Race();
        var ai = play.Get<AICarScript>("AICar2");
        // AICar2 stands at x 8 with its first waypoint ahead and to the left.
        Assert.True(ai.WheelFL.steerAngle < 0);
        play.Run("set AICar2 Transform.position 0,0.5,30", "set AICar2 Rigidbody.velocity 0,0,8", "frames 1");
        // Placed at z 30 and moving, the rival has moved on to waypoint 1 and picked a route
        // counter from 1 to 3.
        Assert.Equal(1, ai.currentPathObj);
        Assert.InRange(ai.CurrentPathDecidingCounter, 1, 3);
        Assert.Equal(25, ai.maxSteer);
        play.Run("set AICar2/WheelRL WheelCollider.rpm 500", "set AICar2 Rigidbody.velocity 0,0,12");
        // At wheel rpm 500 and speed 12 the steering limit falls from 25 to 5.
        Assert.Equal(5, ai.maxSteer);
    }

    [Fact]
    public void SensorsSteerAwayFromAnObstacleAndBrake()
    {
        using var play = Race();
        var ai = play.Get<AICarScript>("AICar1");
        // The obstacle, 3 wide at x -8 and z 30, is ahead of AICar1's right front sensor only.
        play.Run("set AICar1 Transform.position -9,0.5,20", "set AICar1 Rigidbody.velocity 0,0,8", "set AICar1/WheelRL WheelCollider.rpm 300", "frames 1");
        // The rival steers to the left at avoidSpeed and brakes with decellarationSpeed.
        Assert.Equal(-ai.avoidSpeed, ai.WheelFL.steerAngle, 3);
        Assert.Equal(ai.decellarationSpeed, ai.WheelRL.brakeTorque);
    }

    [Fact]
    public void AStuckRivalReversesThenRespawnsAtThePreviousWaypoint()
    {
        using var play = Race();
        var ai = play.Get<AICarScript>("AICar3");
        // AICar3 is blocked at the start. After 2 seconds it is reversing at full negative
        // maxTorque.
        play.Run("wait 2");
        Assert.True(ai.reversing);
        Assert.Equal(-ai.maxTorque, ai.WheelRL.motorTorque);
        play.Run("wait 4.2");
        Transform car = ai.transform;
        // The previous waypoint wraps to the last one in the path when the current index is 0.
        Vector3 previous = (ai.currentPathObj == 0 ? ai.path[ai.path.Count - 1] : ai.path[ai.currentPathObj - 1]).position;
        Assert.Equal(previous, car.position);
    }

    [Fact]
    public void RivalsTakePickupsAndPunchACarAhead()
    {
        // DifficultyLevel 1 is saved for this race.
        using var play = Race(("DifficultyLevel", 1));
        var ai = play.Get<AICarScript>("AICar2");
        var rival = play.Get<RivalCarCollidingObjectsDetectionScript>("AICar2");
        float torque = ai.maxTorque;
        play.Run("touch AICar2 NitroPickup");
        // A rival's nitro also adds 500 to maxTorque.
        Assert.Equal(torque + 500, ai.maxTorque);
        play.Run("touch AICar2 ShieldPickup", "touch AICar2 PoisonBoxPickup");
        // The rival's shield blocks the poison box, which is still hidden.
        Assert.False(rival.PoisonedFlag);
        Assert.False(play.Active("PoisonBoxPickup"));

        play.Run("touch AICar2 MegaPunchPickup");
        Assert.True(rival.RivalCarMegaPunchFlag);
        // Placing the player car ahead of AICar2 makes the rival use its punch: the flag clears
        // and MegaPunchHit appears.
        play.Run("set PlayerCarObject Transform.position 8,0.5,40", "frames 1");
        Assert.False(rival.RivalCarMegaPunchFlag);
        Assert.True(play.Active("MegaPunchHit"));
    }

    [Fact]
    public void ThirdRivalHomeEndsTheRaceAndTheLastPlaceIsPaid()
    {
        using var play = Race();
        play.Run("wait 3");
        // Two rivals over the line are not enough to end the race.
        play.Run("touch AICar2 EndLine", "touch AICar1 EndLine");
        Assert.False(play.Active("GameOverPanel"));
        play.Run("touch AICar3 EndLine", "frames 1");
        // Places follow the order of arrival: AICar2 first, AICar1 second and AICar3 third.
        Assert.Equal(new[] { 2, 1, 3 }, new[] { "AICar1", "AICar2", "AICar3" }.Select(c => play.Get<AICarScript>(c).CarPosition));
        Assert.True(play.Active("GameOverPanel"));
        Assert.Equal("Losser", play.Text("GameResultText"));
        Assert.Equal("Position: Last", play.Text("PositionText"));
        // A last place after three rivals pays 5 coins, which are saved to TotalCoins. With no
        // earlier high score, 998 becomes the high score.
        Assert.Equal("5", play.Text("RewardText"));
        // The timer stands at 4: 0.5 of it a second is taken off 1000.
        Assert.Equal("Score: 998", play.Text("ScoreText"));
        Assert.Equal(5, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(998, PlayerPrefs.GetInt("HighScore"));
        Assert.Contains("scene MainMenu", play.Run("click GameOverMainMenuButtonClick"));
        // Leaving for the main menu puts time scale back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(0, "Winner", "Position: 1", 501, 1019.9)]
    [InlineData(1, "Winner", "Position: 2", 301, 1019.8)]
    [InlineData(2, "Winner", "Position: 3", 201, 1019.7)]
    public void PlacesPayByArrival(int rivalsAhead, string result, string position, int coins, double score)
    {
        // HighScore 5000 is above any score reached here, so the test can check it is not
        // overwritten.
        using var play = Race(("TotalCoins", 1000), ("HighScore", 5000));
        play.Run("touch PlayerCarObject CoinPickup");
        // AICar1 up to AICar(rivalsAhead) cross the line first, so the player finishes in place
        // rivalsAhead + 1.
        for (int i = 1; i <= rivalsAhead; i++) play.Run("touch AICar" + i + " EndLine");
        play.Run("touch PlayerCarObject EndLine", "frames 1");
        Assert.Equal(result, play.Text("GameResultText"));
        Assert.Equal(position, play.Text("PositionText"));
        Assert.Equal("" + coins, play.Text("RewardText"));
        // The reward shown includes the picked-up coin and is added to the saved 1000. Each place
        // lower also takes 0.1 off the score.
        Assert.Equal(1000 + coins, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(score, play.Get<GrassLandGameController>("GrassLandGameController").DuringGameScore, 2);
        Assert.Equal(5000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void ACarTouchingTheLineTwiceTakesOnePlace()
    {
        using var play = Race();
        GameObject car = Shell.Find("PlayerCarObject"), line = Shell.Find("EndLine");
        // Two of the car's colliders meet the line in one physics step.
        Engine.Touch(car, line, false);
        Engine.Touch(car, line, false);
        Engine.Touch(Shell.Find("AICar1"), line, false);
        // The duplicate touch is counted once, so AICar1 still gets second place.
        Assert.Equal(1, Player(play).CarPosition);
        Assert.Equal(2, play.Get<AICarScript>("AICar1").CarPosition);
    }

    [Fact]
    public void AFourthPlaceIsALoss()
    {
        using var play = Race();
        var line = play.Get<EndLineScript>("EndLine");
        // With the first three places already taken, the player finishes fourth. That pays 40,
        // unlike the 5 paid when three rivals end the race.
        line.Position1Flag = line.Position2Flag = line.Position3Flag = true;
        play.Run("touch PlayerCarObject EndLine", "frames 1");
        Assert.Equal("Losser", play.Text("GameResultText"));
        Assert.Equal("40", play.Text("RewardText"));
        Assert.Equal("Position: Last", play.Text("PositionText"));
    }

    [Fact]
    public void SceneryTurnsWheelsFollowAndGuiFitsTheScreen()
    {
        using var play = Race();
        Quaternion coin = Shell.Find("CoinPickup").transform.rotation;
        play.Run("frames 1");
        // In one frame the coin turns 4 degrees and the gate 3 degrees about y. The % 360 handles
        // the wrap past 360.
        Assert.Equal((coin.eulerAngles.y + 4) % 360, Shell.Find("CoinPickup").transform.eulerAngles.y, 2);
        float gate = Shell.Find("AluminiumGateContainer").transform.eulerAngles.y;
        play.Run("frames 1");
        Assert.Equal((gate + 3) % 360, Shell.Find("AluminiumGateContainer").transform.eulerAngles.y, 2);

        Transform mesh = Shell.Find("AICar1/WheelFLMesh").transform;
        // The wheel mesh follows its collider down to height 0.4.
        Assert.Equal(0.4f, mesh.position.y, 3);

        play.Run("screen 1024 768");
        // GameScore is moved for the screen size: y 300 at 1024 by 768 and y 320 at 960 by 640.
        Assert.Equal(300, Shell.Find("GameScore").transform.position.y);
        play.Run("screen 960 640");
        Assert.Equal(320, Shell.Find("GameScore").transform.position.y);
    }

    [Fact]
    public void CarControllerDrivesFromKeysAndButtonsAndTurnsItsTires()
    {
        using var play = Race();
        var car = play.Get<CarController>("Car");
        play.Run("hold W", "hold S", "hold D");
        // W, S and D give 500 motor torque, 1000 brake torque and a 30-degree steer.
        Assert.Equal(500, car.BL.motorTorque);
        Assert.Equal(1000, car.FL.brakeTorque);
        Assert.Equal(30, car.FR.steerAngle);
        play.Run("hold RightArrow", "hold UpArrow", "frames 1", "release UpArrow");
        Assert.Equal(30, car.FrontLeftTire.transform.eulerAngles.y, 2);
        // After a frame with UpArrow held, the back tire has spun 20 degrees about x and the front
        // tire faces the 30-degree steer.
        Assert.Equal(20, car.BackLeftTire.transform.eulerAngles.x, 2);
        // The front tires keep their spin and turn with the car's body.
        play.Run("set Car Transform.eulerAngles 0,90,0");
        Assert.Equal(20, car.FrontLeftTire.transform.eulerAngles.x, 2);
        Assert.Equal(120, car.FrontLeftTire.transform.eulerAngles.y, 2);
        // D is let go while paused, when no physics step runs, past the half second after GO
        // in which the game sets time running each frame.
        play.Run("wait 0.5", "click PauseButtonCLick", "release D", "click ResumeButtonClick", "release RightArrow");
        Assert.Equal(0, car.FR.steerAngle);
        // Letting go of the steering resets both the wheel and the front tire's local yaw to 0.
        Assert.Equal(0, car.FrontLeftTire.transform.localEulerAngles.y, 2);
        play.Run("release S", "release W");
        Assert.Equal(0, car.FR.brakeTorque);
        Assert.Equal(0, car.BR.motorTorque);

        // The button handlers set the brake and a -30-degree steer when called directly, without
        // any key input.
        car.OnBrakeDown();
        car.OnLeftArrowDown();
        Assert.Equal(1000, car.BR.brakeTorque);
        Assert.Equal(-30, car.FL.steerAngle);
    }
}
