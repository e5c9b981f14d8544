// The host's scenes: builds the game's four scenes in code from src/'s classes and wires their
// fields as the scene files would. Art, sound and video are blank placeholders with a name and,
// for clips, a length.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes {
    /// <summary>
    /// The gun's local resting place; Screen shows the gun's offset from it.
    /// </summary>
    public static readonly Vector3 GunRest = new Vector3(0.3f, -0.3f, 0.5f);

    /// <summary>
    /// The intro hands over to build index 1, the game; the endings are given -1.
    /// </summary>
    public static void Intro() => Movie("intro", 1);
    public static void Won() => Movie("won", -1);
    public static void Lost() => Movie("lost", -1);

    static void Movie(string clipName, int sceneBuildNumNext) {
        var screen = new GameObject("Movie");
        var intro = screen.AddComponent<IntroManager>();
        // Each movie lasts 3 seconds of game time, 150 frames of 0.02 seconds.
        intro.clip = new VideoClip { name = clipName, length = 3 };
        intro.vPlayer = screen.AddComponent<VideoPlayer>();
        intro.sceneBuildNumNext = sceneBuildNumNext;
    }

    static GameObject Make(string name, Vector3 localPosition, Transform parent = null) {
        var made = new GameObject(name);
        // The parent is set before localPosition, so the position is taken relative to it; with no
        // parent it is a world position.
        made.transform.parent = parent;
        made.transform.localPosition = localPosition;
        return made;
    }

    static AudioClip Sound(string name, float length) => new AudioClip { name = name, length = length };

    static GameObject Prefab(string name, float radius) {
        // Marking it a prefab keeps it out of activeInHierarchy, so it gets no Start, Update or
        // trigger messages and Find skips it; Instantiate's copies do not carry the mark and join
        // the scene.
        var prefab = new GameObject(name) { prefab = true };
        if (radius > 0) prefab.AddComponent<SphereCollider>().radius = radius;
        return prefab;
    }

    static Landmark AddLandmark(GameObject holder, string landmarkName) {
        var landmark = holder.AddComponent<Landmark>();
        landmark.landmarkName = landmarkName;
        holder.AddComponent<MeshRenderer>();
        // The label sits at the holder's own place, so Screen reports a landmark's position as its
        // label's.
        landmark.mapLabel = Make("Label", new Vector3(), holder.transform).AddComponent<TextMesh>();
        return landmark;
    }

    /// <summary>A sprite first, then the map icon, as children of a crate or a survivor.</summary>
    static SpriteRenderer Icons(GameObject holder) {
        // Made first so that a GetComponentInChildren<SpriteRenderer> search from the holder finds
        // this one before MapIcon.
        Make("Sprite", new Vector3(), holder.transform).AddComponent<SpriteRenderer>();
        return Make("MapIcon", new Vector3(), holder.transform).AddComponent<SpriteRenderer>();
    }

    static ObjectsSpawner Spawner(SpawnType type, GameObject prefab, int numberOfSpawns, params Vector3[] points) {
        foreach (var point in points) {
            // Each point gets its own SpawnPoint of the given type, with a child marker carrying a
            // MeshRenderer.
            var spawnPoint = Make(type + " point", point).AddComponent<SpawnPoint>();
            spawnPoint.SpawnType = type;
            Make("Marker", new Vector3(), spawnPoint.transform).AddComponent<MeshRenderer>();
        }
        var spawner = new GameObject(type + " spawner").AddComponent<ObjectsSpawner>();
        spawner.spawnerOf = type;
        spawner.objectToSpawn = prefab;
        spawner.numberOfSpawns = numberOfSpawns;
        return spawner;
    }

    /// <summary>
    /// Supplies and survivors stand south of the landmarks' bounds, so that a landmark's trigger
    /// never covers them.
    /// </summary>
    public static void Game() {
        var managers = new GameObject("Managers");
        var game = managers.AddComponent<GameManager>();
        game.source = managers.AddComponent<AudioSource>();
        game.success = Sound("success", 1);
        game.darbuka = Sound("darbuka", 2);
        var ui = managers.AddComponent<UIManager>();
        ui.crosshair = new Sprite { name = "crosshair" };
        ui.pickupHand = new Sprite { name = "pickupHand" };
        ui.crosshairImage = new GameObject("Crosshair").AddComponent<Image>();
        ui.pickupDescription = new GameObject("Pickup").AddComponent<Text>();
        ui.debug = new GameObject("Debug").AddComponent<Text>();
        ui.healthSlider = new GameObject("Health").AddComponent<Slider>();
        managers.AddComponent<MenuManager>();

        var fire = Prefab("Campfire", 3);
        fire.AddComponent<Campfire>();
        var tower = Prefab("RadioTower", 0);
        AddLandmark(tower, "RADIO TOWER").randomizeLocation = false;
        var crate = Prefab("Crate", 2);
        var collectible = crate.AddComponent<BasicCollectible>();
        collectible.disableCollectableOnPickup = true;
        crate.AddComponent<Animator>();
        collectible.mapIcon = Icons(crate);
        var survivor = Prefab("Survivor", 2);
        survivor.AddComponent<BasicDestination>().mapIcon = Icons(survivor);

        // Fires stand at z -30, the tower at (200, -30), crates along z 0 and survivors along z
        // 30, at x steps of 40 from 0.
        managers.AddComponent<CollectionManager>().spawners = new[] {
            Spawner(SpawnType.Fire, fire, 2, new Vector3(0, 0, -30), new Vector3(80, 0, -30)),
            Spawner(SpawnType.RadioTower, tower, 1, new Vector3(200, 0, -30)),
            Spawner(SpawnType.Crate, crate, 3, new Vector3(0, 0, 0), new Vector3(40, 0, 0), new Vector3(80, 0, 0), new Vector3(120, 0, 0), new Vector3(160, 0, 0)),
            Spawner(SpawnType.Survivor, survivor, 6, new Vector3(0, 0, 30), new Vector3(40, 0, 30), new Vector3(80, 0, 30), new Vector3(120, 0, 30), new Vector3(160, 0, 30)),
        };

        foreach (var landmarkName in new[] { "LIGHTHOUSE", "OLD MILL", "WATER TOWER" }) {
            var holder = new GameObject(landmarkName);
            // Each of these landmarks sits at the origin with a 10-unit trigger; the radio tower,
            // a prefab without a collider, has none.
            holder.AddComponent<SphereCollider>().radius = 10;
            AddLandmark(holder, landmarkName);
        }
        // An empty object at x 500, z 1000, with only its name and place set.
        Make("NORTH", new Vector3(500, 0, 1000));

        // With a campfire at (0, 0, -30), go 0 -27 leaves 3 units between them, under the radius
        // sum of 4, so that command's own frame sends OnTriggerEnter.
        var player = Make("Player", new Vector3(0, 0, -60));
        player.tag = "Player";
        player.AddComponent<SphereCollider>().radius = 1;
        // As a child the map keeps its offset from the moving player but does not turn with it,
        // since turns do not pass to children.
        var map = Make("Map", new Vector3(0, -1, 1), player.transform);
        map.AddComponent<Animator>();
        map.AddComponent<MapController>();
        var control = player.AddComponent<CollectablesControl>();
        control.map = map.transform;
        control.offset = new Vector3(0, 0.5f, 0);
        player.AddComponent<AudioSource>();
        var footsteps = player.AddComponent<Footsteps>();
        // Three clips of 0.3 seconds each, shorter than the 0.5-second interval.
        footsteps.footsteps = new[] { Sound("step1", 0.3f), Sound("step2", 0.3f), Sound("step3", 0.3f) };
        footsteps.footstepInterval = 0.5f;
        var compass = Make("Compass", new Vector3(-0.3f, -0.3f, 0.5f), player.transform).AddComponent<Compass>();
        // Handles is the child whose y turn Screen reports as the compass.
        compass.handles = Make("Handles", new Vector3(), compass.transform).transform;
        // Placed at GunRest, so the offset Screen shows starts at zero.
        Make("Gun", GunRest, player.transform).AddComponent<GunSway>();
    }
}
