/*
 * Builds every scene of the game in code. Scenes pairs each name with a layout method for
 * Host.Start, and each layout creates objects with Obj and Add, where Add fills a component's
 * fields right after adding it. Prefabs are built once in static fields through Host.Prefab, then
 * placed or handed to scripts. Floor and both boss layouts start from Level, and Boss adds the
 * boss with its health bar and a state machine built from State and To. Object names matter
 * elsewhere, because the console finds buttons and sliders by name.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the build's scenes laid out in code from prefabs made here, with the values a scene gives the
/// scripts' fields, and the bosses' and the elevator fade's animator states.
/// </summary>
public static class Game
{
    /// <summary>
    /// The index is the scene number that Host.Start takes and Look prints. The three floors of
    /// each level share Floor and differ only in name.
    /// </summary>
    public static readonly (string name, Action layout)[] Scenes =
    {
        ("Menu", Menu), ("Level_1a", Floor), ("Level_1b", Floor), ("Level_1c", Floor), ("Boss_1", BossOne),
        ("Level_2a", Floor), ("Level_2b", Floor), ("Level_2c", Floor), ("Boss_2", BossTwo), ("End", End), ("Death", Death),
    };

    /// <summary>
    /// shot is the player's bullet, aimed at objects tagged Enemy, and paperplane is the first
    /// boss's. The numbers are damage, seconds before the projectile destroys itself, and collider
    /// radius.
    /// </summary>
    static readonly GameObject shot = Prefab("Shot", "Enemy", 50, 1, 0.2f);
    static readonly GameObject paperplane = Prefab("PaperPlane", "Player", 10, 3, 0.2f);
    /// <summary>
    /// Loot values are 10 health or energy, 1 vacation day, and 0 for the keycard, whose Collect
    /// only sets hasKey.
    /// </summary>
    static readonly GameObject healthLoot = Host.Prefab("HealthLoot", go => Loot<HealthLoot>(go, 10));
    static readonly GameObject energyLoot = Host.Prefab("EnergyLoot", go => Loot<EnergyLoot>(go, 10));
    static readonly GameObject vacationDays = Host.Prefab("VacationDays", go => Loot<VacationDays>(go, 1));
    static readonly GameObject keyCard = Host.Prefab("KeyCard", go => Loot<KeyCard>(go, 0));
    /// <summary>
    /// This is the same enemy as a floor's Security object, handed to the second boss as
    /// securityPrefab.
    /// </summary>
    static readonly GameObject security = Host.Prefab("Security", go => Gunther(go, true));
    /// <summary>
    /// No setter is passed, so pencils and scissors keep whatever damage, target and range their
    /// fields start with.
    /// </summary>
    static readonly GameObject pencil = Host.Prefab("Pencil", go => Flying<Pencil>(go, 0.2f));
    static readonly GameObject scissors = Host.Prefab("Scissors", go => Flying<Scissors>(go, 0.2f));
    /// <summary>
    /// These are the second boss's words: a text mesh on a projectile aimed at the player, with 5
    /// damage, 2 seconds and radius 0.3.
    /// </summary>
    static readonly GameObject letter = Host.Prefab("Letter", go =>
    {
        Add<TextMeshPro>(go);
        Projectile(go, "Player", 5, 2, 0.3f);
    });
    /// <summary>
    /// There are two triggers: 0.3 around the bottle and 6 on a tagged child holding
    /// BeerBottleRadius, so the near and wide ranges reach different scripts. A duration of 3
    /// overrides the script's default.
    /// </summary>
    static readonly GameObject beerBottle = Host.Prefab("BeerBottle", go =>
    {
        go.tag = "BeerBottle";
        Add<BeerBottle>(go, b => b.duration = 3);
        Add<CircleCollider2D>(go, c => { c.isTrigger = true; c.radius = 0.3f; });
        GameObject radius = Obj("BeerBottleRadius", 0, 0, go, "BeerBottleRadius");
        Add<BeerBottleRadius>(radius);
        Add<CircleCollider2D>(radius, c => { c.isTrigger = true; c.radius = 6; });
    });

    /// <summary>
    /// Any index opens that scene first; for example, Start(4) lays out Boss_1 directly.
    /// </summary>
    public static void Start(int scene = 0) => Host.Start(scene, Scenes);

    // Scene parts

    static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root.
        go.transform.SetParent(parent?.transform);
        // The position is set after parenting, so x and y are world coordinates, not offsets; a
        // child FirePoint given the body's position sits on the body.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The setter runs right after AddComponent. Returning the component lets a caller hand it to
    /// another script's field, as Level does with the camera.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static void Place(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    static GameObject Prefab(string name, string target, float damage, float range, float radius) =>
        Host.Prefab(name, go => Projectile(go, target, damage, range, radius));

    static void Projectile(GameObject go, string target, float damage, float range, float radius) =>
        Flying<Projectile>(go, radius, p => { p.target = target; p.damage = damage; p.range = range; });

    static void Flying<T>(GameObject go, float radius, Action<T> set = null) where T : Projectile, new()
    {
        Add<Rigidbody2D>(go);
        Add<CircleCollider2D>(go, c => { c.isTrigger = true; c.radius = radius; });
        // T comes from set's declared type, so this compiles even when set is null.
        Add(go, set);
    }

    static void Loot<T>(GameObject go, float value) where T : Loot, new()
    {
        Add<SpriteRenderer>(go);
        // The collider is kept so that the loot script receives it as cc.
        CircleCollider2D cc = Add<CircleCollider2D>(go, c => { c.isTrigger = true; c.radius = 0.4f; });
        Add<T>(go, l => { l.value = value; l.collectSound = "Pickup"; l.cc = cc; });
    }

    // An enemy's body: tag, light body with drag, trigger collider and animator.
    static Animator Body(GameObject go, float radius)
    {
        go.tag = "Enemy";
        Add<Rigidbody2D>(go, rb => { rb.mass = 0.02f; rb.drag = 5; });
        Add<CircleCollider2D>(go, c => { c.isTrigger = true; c.radius = radius; });
        return Add<Animator>(go);
    }

    static void Gunther(GameObject go, bool isSecurity)
    {
        Animator animator = Body(go, 0.5f);
        Add<Pathfinding.Seeker>(go);
        // calcPoint is the enemy's own transform, and nextWaypointDistance is 1 here and in
        // Shooter.
        Add<Gunther>(go, g => { g.isSecurity = isSecurity; g.animator = animator; g.calcPoint = go.transform; g.nextWaypointDistance = 1; });
    }

    static void Shooter<T>(GameObject go, GameObject projectile) where T : ShootingEnemy, new()
    {
        Animator animator = Body(go, 0.5f);
        Add<Pathfinding.Seeker>(go);
        // The fire point is made as a child at the body's current position, so it sits on the
        // shooter and moves with it.
        GameObject firePoint = Obj("FirePoint", go.transform.position.x, go.transform.position.y, go);
        Add<T>(go, s => { s.animator = animator; s.calcPoint = go.transform; s.firePoint = firePoint; s.prefab = projectile; s.nextWaypointDistance = 1; });
    }

    // Buttons under a Menus object, each wired to its call as a scene wires them.
    static void Buttons(GameObject menus, params (string name, Action onClick)[] buttons)
    {
        Add<Menus>(menus);
        // Each button is a child at (0, 0) with the given name, and these names are what the
        // console's click command looks up.
        foreach ((string name, Action onClick) in buttons) Add<Button>(Obj(name, 0, 0, menus)).onClick.AddListener(onClick);
    }

    static TextMeshProUGUI Text(GameObject go, string text) => Add<TextMeshProUGUI>(go, t => t.text = text);

    // Every scene holds the AudioManager; only the first one is kept.
    static void Audio()
    {
        // Each clip is a fresh AudioClip carrying only its name. Pickup is the name every Loot
        // gets as collectSound.
        Sound Entry(string name, bool loop) => new Sound { name = name, clip = new AudioClip { name = name }, volume = 0.8f, loop = loop };
        Add<AudioManager>(Obj("AudioManager", 0, 0), a => a.sounds = new[]
        {
            Entry("Music1", true), Entry("Music2", true), Entry("Bossfight", true), Entry("Elevator", false),
            Entry("MenuSound", false), Entry("Pickup", false),
        });
    }

    // Scenes

    static void Menu()
    {
        Audio();
        GameObject menus = Obj("MainMenu", 0, 0);
        Add<SpriteRenderer>(menus, r => r.enabled = false);
        MainMenu main = Add<MainMenu>(menus);
        Buttons(menus, ("Play", main.PlayGame), ("Quit", main.QuitGame));
        GameObject music = Obj("MusicController", 0, 0);
        // The menu's looping music has its own AudioSource, separate from the AudioManager's list.
        AudioSource source = Add<AudioSource>(music, s => { s.clip = new AudioClip { name = "MenuMusic" }; s.loop = true; });
        Add<MusicController>(music, m => m.AudioSource = source);
    }

    static void Floor()
    {
        Level();
        Gunther(Obj("Gunther", -14, 8), false);
        Gunther(Obj("Security", 14, 8), true);
        Shooter<Carl>(Obj("Carl", 22, -10), pencil);
        Shooter<Susanne>(Obj("Susanne", -22, -10), scissors);
        GameObject david = Obj("David", 0, 24);
        Animator animator = Body(david, 0.5f);
        Add<David>(david, d =>
        {
            d.animator = animator;
            d.startWaitTime = 2;
            d.moveSpots = new[] { Obj("Spot", -6, 24).transform, Obj("Spot", 6, 24).transform, Obj("Spot", 0, 30).transform };
            CircleCollider2D Water() => Add<CircleCollider2D>(david, c => c.isTrigger = true);
            // The first entry is the trigger that Body added, which GetComponent finds because it
            // was David's first CircleCollider2D. Two more triggers with the default radius
            // follow.
            d.waterColliders = new[] { david.GetComponent<CircleCollider2D>(), Water(), Water() };
        });
        Place(healthLoot, 4, 4);
        Place(energyLoot, -2, -2);
        Place(vacationDays, 4, -4);
        Place(keyCard, -4, -4);
        Place(beerBottle, -6, 16);
        GameObject station = Obj("EnergyStation", 0, 0);
        Add<EnergyStation>(station, s =>
        {
            s.energyPrefab = energyLoot;
            s.stations = new[] { Obj("Station", -10, -18, station), Obj("Station", 10, -18, station), Obj("Station", -10, 18, station), Obj("Station", 10, 18, station) };
        });
        GameObject room = Obj("MerchantRoom", 0, -14);
        // A 6 by 4 trigger centred at (0, -14) covers x from -3 to 3 and y from -16 to -12.
        Add<BoxCollider2D>(room, b => { b.isTrigger = true; b.size = new Vector2(6, 4); });
        Add<MerchantRoom>(room);
    }

    // What every floor and boss floor holds: sound, player, camera, HUD, pause and help menus, loot list and elevator.
    static CameraMovement Level()
    {
        Audio();
        // The player is tagged Player so that projectiles whose target is "Player" match it.
        GameObject player = Obj("Player", 0, 0, null, "Player");
        Add<Rigidbody2D>(player);
        // Unlike the loot and enemy colliders, the player's collider is not a trigger.
        Add<CircleCollider2D>(player, c => c.radius = 0.5f);
        // PlayerStats comes first. If an earlier scene's PlayerStats is still the instance, its
        // Awake destroys this whole new player object.
        Add<PlayerStats>(player);
        Add<Player>(player, p => p.projectilePrefab = shot);
        Add<PlayerMovement>(player);
        // Sixpack registers itself with PlayerStats in Start, and Player reads it there when B is
        // pressed.
        Add<Sixpack>(player, s => s.beerBottlePrefab = beerBottle);

        GameObject rig = Obj("CameraRig", 0, 0);
        Camera camera = Add<Camera>(Obj("Main Camera", 0, 0, rig));
        CameraMovement cameraMovement = Add<CameraMovement>(rig, c => c.myCamera = camera);

        GameObject hud = Obj("HUD", 0, 0);
        GameObject energy = Obj("EnergyBar", 0, 0, hud);
        Add<RectTransform>(energy);
        Slider energySlider = Add<Slider>(energy);
        Add<EnergyBar>(energy, e => { e.slider = energySlider; e.fill = Add<Image>(Obj("Fill", 0, 0, energy)); });
        GameObject beer = Obj("BeerCounter", 0, 0, hud);
        Text(beer, "");
        Add<Image>(Obj("BeerIcon", 0, 0, beer));
        Add<BeerCounter>(beer);
        GameObject info = Obj("InfoBox", 0, 0, hud);
        Add<InfoBox>(info, i => i.infoText = Text(Obj("InfoText", 0, 0, info), ""));

        GameObject pause = Obj("PauseMenu", 0, 0);
        GameObject pauseUI = Obj("PauseMenuUI", 0, 0, pause);
        pauseUI.SetActive(false);
        PauseMenu pauseMenu = Add<PauseMenu>(pause, p => p.pauseMenuUI = pauseUI);
        Buttons(pauseUI, ("Resume", pauseMenu.Resume), ("Menu", pauseMenu.LoadMenu), ("Quit", pauseMenu.QuitGame));
        // The slider looks up AudioManager.instance at each change, not at layout time.
        Add<Slider>(Obj("Volume", 0, 0, pauseUI)).onValueChanged.AddListener(v => AudioManager.instance.updateVolume(v));

        GameObject help = Obj("HelpMenu", 0, 0);
        GameObject helpUI = Obj("Help", 0, 0, help);
        Text(helpUI, "Arrows or WASD move, Space fires, B throws a beer, Esc pauses, H shows this help.");
        // Visibility follows HelpMenu.GameInHelp as it stands when the scene is laid out.
        helpUI.SetActive(HelpMenu.GameInHelp);
        Add<HelpMenu>(help, h => h.helpMenuUI = helpUI);

        // The keycard is left out of the list that Enemy.DropLoot draws from.
        Add<SpawnManager>(Obj("SpawnManager", 0, 0), s => s.loot = new[] { healthLoot, energyLoot, vacationDays });

        GameObject elevator = Obj("Elevator", 0, 0);
        Add<BoxCollider2D>(elevator, b => { b.isTrigger = true; b.size = new Vector2(2, 2); });
        Add<EdgeCollider2D>(elevator, e => e.enabled = false);
        Add<Elevator>(elevator);
        GameObject fade = Obj("ElevatorFade", 0, 0);
        Animator animator = Add<Animator>(fade);
        Add<ElevatorSpriteFade>(fade, f => f.animator = animator);
        var controller = new AnimatorController();
        // Idle is created first, so it is the state the animator enters on its first step.
        AnimatorState idle = controller.State("Idle");
        AnimatorState fadeOut = controller.State("FadeOut").To(idle, after: 1);
        // FadeIn is third and Closed fourth, because the receiver's State call runs before its
        // argument's. Closed has no exits, so the fade rests there.
        AnimatorState fadeIn = controller.State("FadeIn", new CameraAnimation()).To(controller.State("Closed"), after: 1);
        // To returns the state it is called on, so both triggered exits leave Idle. After
        // ShowFadeIn, the next step consumes the trigger and enters FadeIn; one second later,
        // leaving it calls CameraAnimation's OnStateExit.
        idle.To(fadeOut, "FadeOut").To(fadeIn, "FadeIn");
        Host.Control(animator, controller);
        return cameraMovement;
    }

    // A boss with its health bar and icon, the camera centred on the arena.
    static T Boss<T>(float maxHealth, AnimatorController controller) where T : Enemy, new()
    {
        // This builds the shared level, then turns its camera to boss mode on an Arena point at
        // (0, 6) with 12.
        Level().ActivateBossMode(Obj("Arena", 0, 6).transform, 12);
        GameObject bar = Obj("BossHealthbar", 0, 0);
        Slider slider = Add<Slider>(bar);
        Add<BossHealthbar>(bar, b =>
        {
            b.slider = slider;
            b.fill = Add<Image>(Obj("Fill", 0, 0, bar));
            // Red at key time 0 and green at 1, blended in between.
            b.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) } };
        });
        GameObject icon = Obj("BossIcon", 0, 0);
        Add<BossIcon>(icon, i =>
        {
            // The icon starts on BossIcon1 and reads the same slider as the health bar.
            i.spriteRenderer = Add<SpriteRenderer>(icon, r => r.sprite = new Sprite { name = "BossIcon1" });
            i.secondSprite = new Sprite { name = "BossIcon2" };
            i.finalSprite = new Sprite { name = "BossIcon3" };
            i.slider = slider;
        });
        // The boss is named after its type, for example MrsMcBuff, and placed at (0, 10) with a
        // radius-1 body.
        GameObject boss = Obj(typeof(T).Name, 0, 10);
        Animator animator = Body(boss, 1);
        Host.Control(animator, controller);
        // health starts at the given maximum, and the caller also sets maxHealth.
        return Add<T>(boss, e => { e.health = maxHealth; e.animator = animator; e.calcPoint = boss.transform; });
    }

    static void BossOne()
    {
        var c = new AnimatorController();
        // Charge is the first state, so the fight begins there.
        AnimatorState charge = c.State("Charge", new MrsMcBuffCharge { startWaitTime = 2 });
        AnimatorState tackle = c.State("Tackle", new MrsMcBuffTackle { energyPrefab = energyLoot });
        AnimatorState shoot = c.State("Shoot", new MrsMcBuffShoot());
        AnimatorState preDeath = c.State("PreDeath", new MrsMcBuffPreDeath());
        // This exit is added before every other one, so once BossHealth is 0 or below, PreDeath
        // wins over any pending trigger.
        foreach (AnimatorState s in new[] { charge, tackle, shoot }) s.To(preDeath, when: a => a.GetFloat("BossHealth") <= 0);
        charge.To(tackle, "Tackle");
        // Both exits leave Tackle and need one second in it: Charge returns to charging, and
        // Decision goes to Shoot.
        tackle.To(charge, "Charge", after: 1).To(shoot, "Decision", after: 1);
        shoot.To(charge, when: a => a.GetInteger("BulletWaveCount") >= 3);
        preDeath.To(c.State("Death", new MrsMcBuffDeath()), after: 1);
        MrsMcBuff boss = Boss<MrsMcBuff>(700, c);
        boss.maxHealth = 700;
        boss.keyCard = keyCard;
        boss.paperplanePrefab = paperplane;
        boss.firePoint = Obj("FirePoint", 0, 10, boss.gameObject);
    }

    static void BossTwo()
    {
        var c = new AnimatorController();
        AnimatorState chase = c.State("Chase", new CeovanniChase { startWaitTime = 3 });
        AnimatorState shout = c.State("Shout", new CeovanniShout());
        AnimatorState call = c.State("CallSecurity", new CeovanniCallSecurity());
        AnimatorState choice = c.State("RNG", new CeovanniRNG());
        AnimatorState preDeath = c.State("PreDeath", new CeovanniPreDeath());
        foreach (AnimatorState s in new[] { chase, shout, call, choice }) s.To(preDeath, when: a => a.GetFloat("BossHealth") <= 0);
        // Both exits leave Chase: Phase2Enter goes to the RNG choice, and Shout goes straight to
        // shouting.
        chase.To(choice, "Phase2Enter").To(shout, "Shout");
        shout.To(chase, when: a => a.GetInteger("LetterCount") >= 8);
        call.To(chase, after: 1);
        // The first true exit wins, in order. RNG 0.7 passes both > 0.5 and > 0.3 but shouts, 0.4
        // returns to Chase, and 0.2 calls security.
        choice.To(shout, when: a => a.GetFloat("RNG") > 0.5f).To(call, when: a => a.GetFloat("RNG") < 0.3f)
            .To(chase, when: a => a.GetFloat("RNG") > 0.3f);
        Ceovanni boss = Boss<Ceovanni>(900, c);
        boss.maxHealth = 900;
        boss.keyCard = keyCard;
        boss.wordsPrefab = letter;
        boss.securityPrefab = security;
        boss.firePoint = Obj("FirePoint", 0, 10, boss.gameObject);
        // Four root points at (±12, 12) and (±12, -6).
        boss.entries = new[] { Obj("Entry", -12, 12), Obj("Entry", 12, 12), Obj("Entry", -12, -6), Obj("Entry", 12, -6) };
        Add<Pathfinding.Seeker>(boss.gameObject);
    }

    static void End()
    {
        Audio();
        GameObject end = Obj("EndMenu", 0, 0);
        EndMenu menu = Add<EndMenu>(end);
        Buttons(end, ("Return", menu.ReturnToMenu), ("Save", menu.SaveScore));
        Add<EndScreenTimeManager>(end, t => t.timerText = Text(Obj("Time", 0, 0, end), ""));
    }

    static void Death()
    {
        Audio();
        GameObject death = Obj("DeathMenu", 0, 0);
        DeathMenu menu = Add<DeathMenu>(death);
        Buttons(death, ("Play", menu.PlayGame), ("Menu", menu.GoToMenu));
    }
}
