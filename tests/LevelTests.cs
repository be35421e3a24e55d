/*
 * Plays out each level's own goal by sending touches, hits, drags and releases, then checks the
 * objects, angles, masses, animator triggers and materials that the host reports. The tests cover
 * reaching the finish, a terrain crash, pushing stones off with the blade, excavator joint limits,
 * loading the truck, tipping the trailer, sweeping and rolling the road, and the final scene.
 */
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Full hierarchy path of the excavator bucket, used to check for its Load child.
    /// </summary>
    const string Bucket = "Vehicle/BodyJoint/ElbowJoint/ArmJoint/HandJoint/Bucket";

    [Fact]
    public void FinishCompletesLevelOneOnceTheTutorialIsDone()
    {
        // While the story board is still open, touching the finish does nothing, and the finish
        // stays shown.
        Do("click Play", "click Level1", "wait 3", "touch Vehicle Finish");
        Assert.Contains("Level1/Finish", Shown);
        Do("click closeObjective", "touch Vehicle Finish");
        Assert.Contains("Vehicle at (0, 0, 500), mass 1, frozen", Shown);
        Assert.DoesNotContain("Level1/Finish", Shown);
        Do("wait 0.5");
        // Half a second in, the fader has only partly covered the screen; the dialog follows after
        // 1.1 seconds in all.
        Assert.Contains("Fader cover 0.52", Shown);
        Do("wait 0.6");
        Assert.Contains("LevelCompleteDialog", Shown);
        Assert.Equal(2, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void TerrainContactEndsTheRunOnce()
    {
        Level(2);
        Do("hit Vehicle Terrain", "wait 1");
        Assert.Contains("GameOverDialog", Shown);
        // A second terrain hit after game over starts no new fade, so the cover stays at 0.
        Do("wait 1", "hit Vehicle Terrain", "wait 0.5");
        Assert.Contains("Fader cover 0", Shown);
    }

    [Fact]
    public void BladeMakesStonesLightAndFiveFallenStonesComplete()
    {
        Level(3);
        Assert.Contains("Level3/Stone1 at (0, 0, 0), mass 1000", Shown);
        Do("click BladeOn");
        Assert.Contains("Vehicle/Loader triggers [Active]", Shown);
        // Blade on fires Active and drops the stones from mass 1000 to 1; blade off fires Deactive
        // and restores 1000.
        Assert.Contains("Level3/Stone1 at (0, 0, 0), mass 1", Shown);
        Do("hit Stone1 Sides");
        // A stone counts only once: after its first hit its colliders are gone.
        Assert.Contains("no colliders Stone1 and Sides", Do("hit Stone1 Sides"));
        Do("click BladeOff", "hit Stone2 Terrain", "hit Stone3 Sides", "hit Stone4 Sides");
        Assert.Contains("Vehicle/Loader triggers [Active, Deactive]", Shown);
        Assert.Contains("Level3/Stone5 at (0, 0, 0), mass 1000", Shown);
        // Four stones are down, by terrain or by the sides, so there is no completion until the
        // fifth falls.
        Do("wait 2");
        Assert.DoesNotContain("LevelCompleteDialog", Shown);
        Do("hit Stone5 Sides", "wait 1.1");
        Assert.Contains("LevelCompleteDialog", Shown);
    }

    [Fact]
    public void ExcavatorJointsMoveWhileHeldAndStopAtTheirLimits()
    {
        Level(4);
        Do("drag Body 1", "wait 0.5");
        // Holding the control turns the joint about y, 52 degrees after half a second, and it
        // stops at 90, where the sound also stops.
        Assert.Contains("Vehicle/BodyJoint angles (0, 52, 0)", Shown);
        Assert.Contains("Vehicle/ExcavatorSound", Shown);
        Do("wait 1");
        Assert.Contains("Vehicle/BodyJoint angles (0, 90, 0)", Shown);
        Assert.DoesNotContain("Vehicle/ExcavatorSound", Shown);
        Do("release Body", "drag Elbow 0", "release Elbow", "wait 1");
        // Angles are shown from 0 to 360, so 358 is two degrees below zero and 320 is forty below.
        Assert.Contains("Vehicle/BodyJoint/ElbowJoint angles (358, 0, 0)", Shown);
        Do("drag Arm 0", "wait 2");
        Assert.Contains("Vehicle/BodyJoint/ElbowJoint/ArmJoint angles (320, 0, 0)", Shown);
    }

    [Fact]
    public void BucketLoadsTheTruckTwiceAndDropsAtTheLocation()
    {
        Level(4);
        Do("touch Bucket Stone1", "touch Bucket Truck", "touch Bucket Stone2");
        Assert.Contains("Level4/Truck/Slot1", Shown);
        Assert.Contains(Bucket + "/Load", Shown);
        // Tipping the hand over the drop location empties the bucket and plays snow for less than
        // 2.5 seconds.
        Do("drag Hand 0", "wait 0.5", "touch Bucket DropLocation");
        Assert.Contains("Level4/SnowParticle", Shown);
        Assert.DoesNotContain(Bucket + "/Load", Shown);
        Do("wait 2.5");
        Assert.DoesNotContain("Level4/SnowParticle", Shown);
        // A third stone, delivered to the truck after leaving the drop location, fills Slot2 and
        // completes the level.
        Do("leave Bucket DropLocation", "touch Bucket Stone3", "touch Bucket Truck", "wait 1.5");
        Assert.Contains("Level4/Truck/Slot2", Shown);
        Assert.Contains("LevelCompleteDialog", Shown);
    }

    [Fact]
    public void FourFallenStonesCompleteTheExcavatorLevel()
    {
        Level(4);
        // Level 4 completes after four fallen stones, one fewer than level 3.
        Do("hit Stone1 Terrain", "hit Stone2 Terrain", "hit Stone3 Sides", "hit Stone4 Sides", "wait 1.5");
        Assert.Contains("LevelCompleteDialog", Shown);
    }

    [Fact]
    public void TrailerTipsAndDoorLowersWhileHeld()
    {
        Level(2);
        Do("drag Trailer 0", "wait 2");
        Assert.Contains("Vehicle/TrailerJoint/TruckSnow1", Shown);
        Do("wait 1", "release Trailer", "wait 1");
        Assert.Contains("Vehicle/TrailerJoint angles (314.7, 0, 0)", Shown);
        Assert.Contains("Vehicle/TrailerJoint/TruckSnow2", Shown);
        Assert.DoesNotContain("Vehicle/TrailerJoint/TruckSnow1", Shown);
        Do("drag Door 1", "wait 1.3");
        // At 1.3 seconds held the door is not yet down; by 2.3 it rests at 280 degrees and counts
        // as down.
        Assert.False(GameManager.Instance.DoorDown);
        Do("wait 1", "release Door");
        Assert.Contains("Vehicle/TrailerJoint/DoorJoint angles (280, 0, 0)", Shown);
        Assert.True(GameManager.Instance.DoorDown);
    }

    [Fact]
    public void SweepingElevenRoadPiecesCompletesLevelFive()
    {
        Level(5);
        Do("touch Vehicle Anim");
        Assert.Contains("Vehicle/Broom triggers [Takein]", Shown);
        Assert.Contains("Vehicle/Dust", Shown);
        Do("leave Vehicle Anim");
        Assert.Contains("Vehicle/Broom triggers [Takein, TakeOut]", Shown);
        Assert.DoesNotContain("Vehicle/Dust", Shown);
        Do("touch Vehicle Road1");
        Assert.Contains("no colliders Vehicle and Road1", Do("touch Vehicle Road1"));
        // Each road piece turns to rock on its first touch and then has no colliders.
        Assert.Contains("Level5/Road1 material rock", Shown);
        for (int piece = 2; piece <= 10; piece++) Do("touch Vehicle Road" + piece);
        Do("wait 2");
        // Only ten of the eleven pieces are swept, so the level is not yet complete.
        Assert.DoesNotContain("LevelCompleteDialog", Shown);
        Do("touch Vehicle Road11", "wait 1.1");
        Assert.Contains("LevelCompleteDialog", Shown);
    }

    [Fact]
    public void RollerTakesOverAndFinishesTheRoad()
    {
        Level(6);
        Assert.Contains("Level6/Road1 material rock", Shown);
        Do("touch Vehicle Finish", "wait 1.6");
        // Finishing hands over to the roller: it appears, the camera follows it, and a message and
        // an arrow are shown.
        Assert.Contains("Roller at (500, 0, 500), mass 1", Shown);
        Assert.Contains("Camera follows Roller", Shown);
        Assert.Contains("GeneralPanel/GeneralText \"Now Using Roller Finalize The Road\"", Shown);
        Assert.Contains("Arrow", Shown);
        for (int piece = 1; piece <= 11; piece++) Do("touch Roller Road" + piece);
        Assert.Contains("Level6/Road11 material final", Shown);
        Do("wait 1.1");
        Assert.Contains("FinalScene", Shown);
        Assert.DoesNotContain("LevelCompleteDialog", Shown);
        // Level 6 ends in the final scene instead of the dialog, and the unlock stays at 6.
        Assert.Equal(6, Preferences.Instance.LevelUnlock);
    }
}
