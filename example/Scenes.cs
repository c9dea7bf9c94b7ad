// The game's two scenes, built from its scripts as the editor's scenes would be: objects, components,
// and Inspector fields set before Awake, private ones included.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer numbers are used as bit positions in the sight mask below: 1 &lt;&lt; 6 | 1 &lt;&lt; 7
    /// = 192, so the ray can see the player, the wardrobe and granny.
    /// </summary>
    public const int PlayerLayer = 6, CoverLayer = 7;

    // Reaction assets outlive scenes: made once, and pointed at each load's objects by the level.
    public static readonly RepairReaction repair = Set(ScriptableObject.CreateInstance<RepairReaction>(), ("timeToRepair", 3f));
    /// <summary>
    /// Its audioSource is pointed at each level's BrokenObject, because the previous one is
    /// destroyed with its scene.
    /// </summary>
    public static readonly AudioReaction hammering = Set(ScriptableObject.CreateInstance<AudioReaction>(), ("audioClip", Clip("hammering")), ("delay", 0.5f));
    public static readonly MoveReaction climb = ScriptableObject.CreateInstance<MoveReaction>();

    public static void Register()
    {
        // Register must run before the first LoadScene, which calls the builder stored for that
        // index. Scene 0 is the menu: music but no level.
        Host.Register(0, () => { Music(); Menu(); });
        Host.Register(1, Level);
    }

    static void Level()
    {
        Music();
        MenuScript menu = Menu();
        // Bubble and bar are children 1.5 above the player, so they follow it.
        GameObject player = Place("Player", 0, 0), bubble = Place("Bubble", 0, 1.5f, player), bar = Place("ProgressBar", 0, 1.5f, player);
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.AddComponent<Rigidbody2D>();
        Add<BoxCollider2D>(player, ("size", new Vector2(1, 2)));
        Add<AudioSource>(player, ("clip", Clip("footsteps")));
        // With speed 3, holding right for 1 s moves the player about 3 units, as the tests expect.
        PlayerMovement movement = Add<PlayerMovement>(player, ("speed", 3), ("anim", player.AddComponent<Animator>()), ("playerBody", Place("Body", 0, 0, player).transform));
        Place("PlayerIdeaSprite", 0, 0, bubble).AddComponent<SpriteRenderer>();

        GameObject broken = Place("BrokenObject", 6, 0);
        ChangeSpriteObj change = Add<ChangeSpriteObj>(broken, ("brokeObj", Place("Broken", 0, 0, broken)), ("repairObj", Place("Repaired", 0, 0, broken)));
        hammering.audioSource = broken.AddComponent<AudioSource>();
        Interactable(broken, "wrench", repair, hammering);
        Add<PlayerInteraction>(player, ("playerIdea", bubble), ("playerProgressBar", bar), ("percent", bar.AddComponent<TextMeshProUGUI>()),
            ("percentSlider", bar.AddComponent<Slider>()), ("changeSpriteobje", change));
        // These are hidden only after PlayerInteraction holds references to them. Wake skips
        // inactive objects, so the bar's text and slider wake when it is first shown.
        bubble.SetActive(false);
        bar.SetActive(false);

        Set(climb, ("pointToMove", Place("UpperFloor", -4, 5).transform));
        Interactable(Place("Stairs", -4, 0), "stairs", climb);
        // The wardrobe sits on the cover layer, and its box from x 2.25 to 3.75 can come between
        // granny's sight ray and a player standing at x 3.
        Add<BoxCollider2D>(Place("Wardrobe", 3, 0), ("size", new Vector2(1.5f, 2)), ("isTrigger", true)).gameObject.layer = CoverLayer;

        GameObject granny = Place("Granny", 14, 0);
        granny.layer = CoverLayer;
        Add<BoxCollider2D>(granny, ("size", new Vector2(1, 2)));
        granny.AddComponent<Animator>();
        granny.AddComponent<AudioSource>();
        // These waypoints have no parent, so their positions are absolute: start at 14, left to 9,
        // up to (9, 5), then right to (16, 5).
        Transform[] wayPoints = { Place("WayPoint0", 14, 0).transform, Place("WayPoint1", 9, 0).transform, Place("WayPoint2", 9, 5).transform, Place("WayPoint3", 16, 5).transform };
        Add<GrannyMovement>(granny, ("wayPoints", wayPoints), ("waitGranny", 2), ("grannySpeed", 2f));
        Add<GrannyAnimation>(granny, ("steps", new[] { Clip("step1"), Clip("step2") }));
        Add<GrannySight>(Place("Sight", 0, 0.5f, granny), ("distance", 6f), ("watchableLayer", (LayerMask)(1 << PlayerLayer | 1 << CoverLayer)));

        GameObject michu = Place("Michu", -2, 0);
        michu.AddComponent<AudioSource>();
        Add<MichuAnimation>(michu, ("meow", Clip("meow")), ("scratch", Clip("scratch")));
        Add<GameManager>(Place("GameManager", 0, 0), ("playerMovement", movement), ("menuScript", menu));
        GameObject audio = Place("AudioManager", 0, 0);
        audio.AddComponent<AudioSource>();
        Add<AudioManager>(audio, ("metalGearSolid", Clip("metal gear")), ("fanfare", Clip("fanfare")));
    }

    /// <summary>
    /// Built again on every load, menu and level alike; playOnAwake makes the source play at its
    /// Start.
    /// </summary>
    static void Music() => Add<AudioSource>(Place("MusicManager", 0, 0), ("clip", Clip("music")), ("playOnAwake", true)).gameObject.AddComponent<MusicManager>();

    static MenuScript Menu() => Add<MenuScript>(Place("Menu", 0, 0), ("WinUI", Place("WinUI", 0, 0)), ("LoseUI", Place("LoseUI", 0, 0)));

    // An interactable with its icon, and its reactions on a child, as the editor lays them out.
    static void Interactable(GameObject target, string icon, params Reaction[] reactions)
    {
        Add<BoxCollider2D>(target, ("size", new Vector2(2, 2)), ("isTrigger", true));
        // The collection sits on a child named after its target, such as BrokenObjectReactions.
        ReactionCollection collection = Add<ReactionCollection>(Place(target.name + "Reactions", 0, 0, target), ("reactions", reactions));
        // The icon is a sprite named by the string; the tests read that name from
        // PlayerIdeaSprite.
        Add<Interactable>(target, ("icon", new Sprite { name = icon }), ("defaultReactionCollection", collection));
    }

    static GameObject Place(string name, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        // The parent is set before the local position, so x and y are relative to the parent. With
        // no parent the object stays at the root.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static T Add<T>(GameObject target, params (string, object)[] fields) where T : Component, new() => Set(target.AddComponent<T>(), fields);

    static T Set<T>(T target, params (string field, object value)[] fields)
    {
        foreach ((string field, object value) in fields)
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }
}
