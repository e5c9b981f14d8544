/*
 * Drives the game through Program's text commands and checks both the returned screen text and the
 * live engine objects found with FindObjectsOfType. Every test starts a fresh run with
 * Program.Start(7), mostly through InGame, because engine state is static and carries over between
 * tests. The helpers turn moves into "go x z" commands and pickups into a move followed by a key
 * press. Quest and Held read the current delivery pair and the carried crate, and each test traces
 * how these change as commands run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the program's scenes through its typed commands.</summary>
public class GameTests {
    /// <summary>
    /// Current pair: col is the crate to deliver and colDest is the survivor who should get it.
    /// Both are replaced once a delivery succeeds.
    /// </summary>
    static CollectionManager Quest => CollectionManager.instance;
    /// <summary>
    /// Inventory of the first CollectablesControl. It holds only the last crate taken and is null
    /// after a successful delivery.
    /// </summary>
    static ICollectible Held => All<CollectablesControl>()[0].inventory;
    static float Health => UIManager.instance.healthSlider.value;

    /// <summary>
    /// The intro test shows scene 1 loads between 2.9 and 3.1 seconds, so waiting 3.1 returns the
    /// first screen of the game scene.
    /// </summary>
    static string InGame() {
        Program.Start(7);
        return Program.Run("wait 3.1");
    }

    static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

    /// <summary>
    /// Invariant formatting keeps a decimal point rather than a culture comma in the command. Only
    /// x and z are sent, so height is ignored.
    /// </summary>
    static string Go(Vector3 place) => Program.Run(System.FormattableString.Invariant($"go {place.x} {place.z}"));

    static string Go(ICollectibleObject thing) => Go(thing.GameObject.transform.position);

    /// <summary>
    /// E is the default key. Mouse1 also takes, as the crate-holding test shows.
    /// </summary>
    static string Take(ICollectibleObject crate, string key = "E") {
        Go(crate);
        return Program.Run("press " + key);
    }

    /// <summary>
    /// Returns the parent of each enabled sprite named MapIcon, so the result can be compared with
    /// the quest's own GameObjects.
    /// </summary>
    static GameObject[] MapIcons() => All<SpriteRenderer>().Where(r => r.enabled && r.gameObject.name == "MapIcon").Select(r => r.transform.parent.gameObject).ToArray();

    /// <summary>
    /// The cast makes both sides of != UnityEngine.Object, so the result is the first destination
    /// that is not the current quest survivor.
    /// </summary>
    static BasicDestination OtherSurvivor() => All<BasicDestination>().First(d => d != (Object)Quest.colDest);

    [Fact]
    public void IntroPlaysItsClipThenLoadsTheGame() {
        Assert.Contains("--- scene 0", Program.Start(7));
        var screen = Program.Run("wait 2.9");
        Assert.Contains("--- scene 0", screen);
        Assert.Contains("clips started: intro", screen);
        Assert.Contains("--- scene 1", Program.Run("wait 0.2"));
        Program.Start(7);
        // Overriding sceneBuildNumNext after the restart shows that the scene loaded after the
        // clip comes from this field.
        All<IntroManager>()[0].sceneBuildNumNext = 2;
        Assert.Contains("--- scene 2", Program.Run("wait 3.1"));
    }

    [Fact]
    public void SpawnersFillDistinctRandomPointsOrEveryPointAndHideMarkers() {
        InGame();
        var crates = All<BasicCollectible>();
        Assert.Equal(3, crates.Length);
        // Three crates with three distinct x values, so no spawn point was used twice.
        Assert.Equal(3, crates.Select(c => c.transform.position.x).Distinct().Count());
        Assert.All(crates, c => Assert.Equal("Crate(Clone)", c.gameObject.name));
        // Survivors fill all five points, 40 apart on x, from 0 to 160.
        Assert.Equal(new float[] { 0, 40, 80, 120, 160 }, All<BasicDestination>().Select(d => d.transform.position.x).OrderBy(x => x));
        Assert.Equal(2, All<Campfire>().Length);
        Assert.Null(GameObject.Find("Marker"));
    }

    [Fact]
    public void CratesAndSurvivorsGetNamesFromNameMaker() {
        InGame();
        Assert.All(All<BasicCollectible>(), c => Assert.Contains(c.myName, NameMaker.Instance.crateNames));
        Assert.All(All<BasicDestination>(), d => Assert.Contains(d.myName, NameMaker.Instance.survivorNames));
    }

    [Fact]
    public void QuestShowsItsPairInTheDebugTextAndOnTheMap() {
        var screen = InGame();
        Assert.Contains($"debug: Give {Quest.col.CollectibleName} to {Quest.colDest.CollectibleName}\n", screen);
        // Both lists are sorted by name because FindObjectsOfType gives no fixed order. The icons
        // must be exactly the crate and survivor of the quest.
        Assert.Equal(new[] { Quest.col.GameObject, Quest.colDest.GameObject }.OrderBy(g => g.name), MapIcons().OrderBy(g => g.name));
    }

    [Fact]
    public void PromptsAndCrosshairFollowWhatThePlayerFaces() {
        var screen = InGame();
        Assert.Contains("crosshair crosshair\npickup: \n", screen);
        // Captured up front because Quest moves on after a delivery.
        var (crate, survivor, other) = (Quest.col, Quest.colDest, OtherSurvivor());
        Assert.Contains($"crosshair pickupHand\npickup: [E/RMB] TAKE {crate.CollectibleName}\n", Go(crate));
        Assert.Contains("crosshair crosshair\npickup: 'I DIDN'T CALL YOU. OR MAYBE YOU HAVE A WRONG PACKAGE?'\n", Go(survivor));
        Assert.Contains("crosshair crosshair\npickup: \n", Take(crate));
        Assert.Contains("crosshair pickupHand\npickup: 'THIS IS NOT MY PACKAGE. THERE ARE OTHERS NEARBY!'\n", Go(other));
        Assert.Contains($"crosshair pickupHand\npickup: [E/RMB] GIVE {crate.CollectibleName} TO {survivor.CollectibleName}\n", Go(survivor));
        Assert.Contains("crosshair crosshair\npickup: 'THANK YOU, BUT MORE SURVIVORS NEED HELP! CHECK YOUR MAP.'\n", Program.Run("press E"));
        // Point (0, -60) is away from every trigger, so the prompt clears and the crosshair
        // resets.
        Assert.Contains("crosshair crosshair\npickup: \n", Program.Run("go 0 -60"));
    }

    [Fact]
    public void TakingOpensTheCrateHidesItAndHoldsTheLastOneTaken() {
        InGame();
        var crate = (BasicCollectible)Quest.col;
        Take(crate);
        Assert.True(crate.GetComponent<Animator>().GetBool("Open"));
        Assert.False(crate.gameObject.GetComponentInChildren<SpriteRenderer>().enabled);
        Assert.False(crate.mapIcon.enabled);
        Assert.Same(crate, Held);
        // Taking a second crate replaces the first in Held rather than adding to it.
        var other = All<BasicCollectible>().First(c => c != crate);
        Take(other, "Mouse1");
        Assert.Same(other, Held);
    }

    [Fact]
    public void DeliveringToTheSurvivorWhoAskedServesItAndStartsTheNextQuest() {
        InGame();
        var (crate, survivor) = (Quest.col, (BasicDestination)Quest.colDest);
        // Talking to the right survivor before holding the crate does not end the quest.
        Go(survivor);
        Program.Run("press E");
        Take(crate);
        Go(OtherSurvivor());
        Program.Run("press E");
        // Pressing E at the wrong survivor leaves both the quest and the held crate unchanged.
        Assert.Same(crate, Quest.col);
        Assert.Same(crate, Held);
        Go(survivor);
        var screen = Program.Run("press E");
        Assert.Contains("clips started: success", screen);
        Assert.True(GameManager.instance.source.isPlaying);
        Assert.NotSame(crate, Quest.col);
        Assert.Null(Held);
        Assert.True(survivor.isServed);
        Assert.False(survivor.mapIcon.enabled);
        Assert.False(survivor.gameObject.GetComponentInChildren<SpriteRenderer>().enabled);
        Assert.Contains($"debug: Give {Quest.col.CollectibleName} to {Quest.colDest.CollectibleName}\n", screen);
        // The old crate is handed to the survivor who was already served, and the new quest must
        // stay the same.
        var next = Quest.col;
        Take(crate);
        Go(survivor);
        Program.Run("press E");
        Assert.Same(next, Quest.col);
    }

    [Fact]
    public void TheLastDeliveryWinsAndTheWinningClipQuits() {
        InGame();
        var debug = UIManager.instance.debug;
        // Three deliveries, one per spawned crate. Each Take also checks that the game is still in
        // scene 1.
        for (int quest = 0; quest < 3; quest++) {
            Assert.Contains("--- scene 1", Take(Quest.col));
            Go(Quest.colDest);
            Program.Run("press E");
        }
        Assert.Equal("YOU WON! (no more pairs to generate)", debug.text);
        var screen = Program.Run("wait 3.1");
        Assert.Contains("--- scene 2", screen);
        Assert.Contains("clips started: won", screen);
        Assert.Contains("the game quit", screen);
    }

    [Fact]
    public void HealthDrainsWarnsAtTwentyFiveAndLosesAtZero() {
        InGame();
        // Health drops by 1 per second: 99 after 1 s and 22 after 78 s. The warning clip starts
        // twice between 74 and 78 s, and the game is lost by 104 s. It quits 3 s after that.
        Assert.Contains("health 99/100", Program.Run("wait 1"));
        Assert.DoesNotContain("darbuka", Program.Run("wait 73"));
        var screen = Program.Run("wait 4");
        Assert.Contains("health 22/100", screen);
        Assert.Contains("clips started: darbuka, darbuka", screen);
        screen = Program.Run("wait 26");
        Assert.Contains("--- scene 3", screen);
        Assert.Contains("darbuka, lost\n", screen);
        Assert.Contains("the game quit", Program.Run("wait 3"));
    }

    [Fact]
    public void StandingInACampfireRefillsHealthEveryFrame() {
        InGame();
        Program.Run("wait 20");
        var before = Health;
        Go(All<Campfire>()[0].transform.position);
        Program.Run("wait 0.1");
        // The test expects six refills of 1.25 within 0.1 s, which gives a gain of 7.5.
        Assert.Equal(before + 6 * 1.25f, Health, 0.01f);
    }

    [Fact]
    public void TriggersMoveTheMapAndTheRightButtonPullsItUp() {
        InGame();
        var map = GameObject.Find("Map");
        var rest = map.transform.localPosition.y;
        Go(Quest.col);
        // Standing in a crate's trigger raises the map by 0.5. Leaving the trigger returns it to
        // rest.
        Assert.Equal(rest + 0.5f, map.transform.localPosition.y, 0.001f);
        Program.Run("go 0 -60");
        Assert.Equal(rest, map.transform.localPosition.y, 0.001f);
        Program.Run("hold Mouse1");
        Assert.True(map.GetComponent<Animator>().GetBool("Pullup"));
        Program.Run("release Mouse1");
        Assert.False(map.GetComponent<Animator>().GetBool("Pullup"));
    }

    [Fact]
    public void CompassHandlesTurnTowardNorth() {
        // The heading reads 335 at the start and 43 after moving to x = 1500.
        Assert.Contains("compass 335,", InGame());
        Assert.Contains("compass 43,", Program.Run("go 1500 -60"));
    }

    [Fact]
    public void FootstepsPlayEveryIntervalWhileMovingOnly() {
        InGame();
        Program.Run("hold W");
        // Splitting on "step" and subtracting one counts its occurrences: two steps in one second
        // with W held.
        Assert.Equal(2, Program.Run("wait 1").Split("step").Length - 1);
        Program.Run("release W");
        Assert.DoesNotContain("step", Program.Run("wait 1"));
    }

    [Fact]
    public void GunSwaysWithTheMouseAndEasesBack() {
        InGame();
        var gun = GameObject.Find("Gun").transform;
        Program.Run("mouse 10 0");
        // Mouse movement pushes the gun more than 0.01 right of rest. After 2 s it is back within
        // 0.001.
        Assert.True(gun.localPosition.x - Scenes.GunRest.x > 0.01f);
        Program.Run("wait 2");
        Assert.Equal(Scenes.GunRest.x, gun.localPosition.x, 0.001f);
    }

    [Fact]
    public void LandmarksLabelPlaceAndHideThemselvesAndMoveApartWhenTouching() {
        InGame();
        var landmarks = All<Landmark>();
        Assert.All(landmarks, l => Assert.Equal(l.landmarkName, l.mapLabel.text));
        Assert.All(landmarks, l => Assert.False(l.GetComponent<MeshRenderer>().enabled));
        // Exactly one landmark keeps its fixed spot at (200, -30). The rest are placed at random
        // within x 50–850 and z 100–900.
        var tower = landmarks.Single(l => !l.randomizeLocation).transform.position;
        Assert.Equal((200f, -30f), (tower.x, tower.z));
        var placed = landmarks.Where(l => l.randomizeLocation).ToArray();
        Assert.All(placed, l => Assert.InRange(l.transform.position.x, 50, 850));
        Assert.All(placed, l => Assert.InRange(l.transform.position.z, 100, 900));
        Program.Run("wait 0.3");
        Assert.All(landmarks, l => Assert.True(l.GetComponent<MeshRenderer>().enabled));
        // Two landmarks are stacked on one spot. Within 0.02 s the moved one must be pushed off
        // that spot.
        placed[0].transform.position = placed[1].transform.position;
        var touched = placed[1].transform.position;
        Program.Run("wait 0.02");
        Assert.NotEqual(touched.x, placed[0].transform.position.x);
    }

    [Fact]
    public void DebugKeysRefillReloadAndQuitWithoutSingletonViolations() {
        InGame();
        Program.Run("wait 2");
        // Alpha9 raises health, which reads 99.25 after the 2-second drain.
        Assert.Contains("health 99.25/100", Program.Run("press Alpha9"));
        var log = new StringWriter();
        var console = System.Console.Out;
        // Console output is captured so the reload's log can be searched. The finally block
        // restores the real writer even if an assertion fails.
        System.Console.SetOut(log);
        try {
            // Alpha0 reloads the intro scene, and the game returns to scene 1 after the clip. The
            // log must show no "Singleton Violation!", so the reload must not leave duplicate
            // managers behind.
            Assert.Contains("--- scene 0", Program.Run("press Alpha0"));
            Assert.Contains("--- scene 1", Program.Run("wait 3.1"));
        }
        finally {
            System.Console.SetOut(console);
        }
        Assert.DoesNotContain("Singleton Violation!", log.ToString());
        Assert.Contains("the game quit", Program.Run("press Escape"));
    }

    [Fact]
    public void GiveEndsTheQuestOnlyAtTheSurvivorWhoAccepts() {
        InGame();
        var (crate, survivor) = (Quest.col, Quest.colDest);
        // Calling Give directly ends the quest only when the receiver is the quest survivor, and
        // then both halves of the pair change.
        crate.Give(OtherSurvivor());
        Assert.Same(crate, Quest.col);
        crate.Give(survivor);
        Assert.NotSame(crate, Quest.col);
        Assert.NotSame(survivor, Quest.colDest);
    }

    [Fact]
    public void SurvivorsAcceptOnlyTheVeryCrateTheyRequested() {
        InGame();
        var crate = (BasicCollectible)Quest.col;
        var twin = All<BasicCollectible>().First(c => c != crate);
        // The twin gets the same name, yet it is rejected, so Accept matches the crate object
        // itself and not its name. A null crate is also rejected.
        twin.myName = crate.myName;
        Assert.False(OtherSurvivor().Accept(crate));
        Assert.True(Quest.colDest.Accept(crate));
        Assert.False(Quest.colDest.Accept(twin));
        Assert.False(Quest.colDest.Accept(null));
    }
}
