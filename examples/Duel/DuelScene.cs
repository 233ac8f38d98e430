/*
 * Builds a playable copy of the Level1 duel in code, with no scene file, and fakes the player's
 * touches. Build creates the object and then BuildObjects, which makes GameControl from
 * GameData.json, the three layers, the camera, the UI, the two spell prefabs, both wizards, the AI
 * and the towers, filling each controller's fields. The order matters: layers come before the
 * objects that use them, the spells before the wizards hold them, and the wizards before Tower and
 * Health read their components. DrawSpell, Tap and CastSpell feed touches through
 * EngineHost.SetTouches and advance time with RunFrame, while Hit does the physics' part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpriteShatter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part, not the game's: the objects of Level1 that a duel needs, built as the level's
/// scene holds them (art left blank), and the player's finger.
/// </summary>
public class DuelScene
{
    public GameControl Control;
    public Camera Camera;
    public WizardPlayerController Player;
    public WizardEnemyController Enemy;
    public AIController Ai;
    public TowerController PlayerTower, EnemyTower;
    public CounterCooldownSpell PlayerCooldowns, EnemyCooldowns;
    public PointsCounterController Points;
    public BackgroundController BlackLayer;
    public GameObject FloatingPoints;
    public int SpellLayer, GroundLayer, TowerLayer;

    public static DuelScene Build()
    {
        var scene = new DuelScene();
        scene.BuildObjects();
        return scene;
    }

    private void BuildObjects()
    {
        // GameData.json is read from the program's base directory, and File.ReadAllText throws if
        // it is missing, so nothing else gets built; Control then reads GameControl.instance
        // straight after the component is added.
        EngineHost.AddComponent<GameControl>(new GameObject("GameControl"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameData.json")));
        Control = GameControl.instance;
        // Layers are resolved before anything is placed on them: SpellPrefab and Tower set these
        // numbers, and the player's masks shift 1 by them, so layer 8, for example, becomes mask
        // 256.
        SpellLayer = Layer("SpellLayer");
        GroundLayer = Layer("GroundLayer");
        TowerLayer = Layer("TowerLayer");

        GameObject cameraObject = Make("Main Camera");
        cameraObject.tag = "MainCamera";
        Camera = cameraObject.AddComponent<Camera>();
        // The camera's half-height equals SpellFinder.cameraFactor, which PixelsPerPatternUnit
        // also divides by, so while the camera stays at this size, pattern units and world units
        // map to the same number of pixels.
        Camera.orthographicSize = SpellFinder.cameraFactor;
        SceneEffectScript effects = cameraObject.AddComponent<SceneEffectScript>();
        effects.audioOnTrail = cameraObject.AddComponent<AudioSource>();
        effects.particleStarContainer = Prefab("StarParticles");
        effects.particleStarContainer.AddComponent<ParticleSystem>();
        GameObject trail = Prefab("FingerTrail");
        trail.AddComponent<TrailRenderer>();
        cameraObject.AddComponent<SpecialEffectsScript>().trailPrefab = trail;

        Ui("Canvas");
        // The win effect is registered as a resource rather than placed in the scene; Health
        // places only the defeat effect in the scene.
        EngineHost.AddResource("WinEndGameEffect", Prefab("WinEndGameEffect", true));
        Ui("WizardLevelLabel").AddComponent<Text>();
        PlayerCooldowns = Cooldowns("PlayerCounterCooldownSpell");
        EnemyCooldowns = Cooldowns("EnemyCounterCooldownSpell");
        GameObject points = Ui("PointsCounter");
        points.AddComponent<Animator>();
        points.AddComponent<Text>();
        Points = points.AddComponent<PointsCounterController>();
        FloatingPoints = Prefab("FloatingPoints");
        FloatingPointsController floating = FloatingPoints.AddComponent<FloatingPointsController>();
        floating.PointsTextMesh = Make("Text", FloatingPoints.transform).AddComponent<TextMesh>();
        floating.TresholdsForScaleIncrease = new[] { 20, 50, 100 };
        floating.ScaleIncreaseValue = 0.2f;
        GameObject blackLayer = Make("BlackLayer");
        blackLayer.AddComponent<Animator>();
        BlackLayer = blackLayer.AddComponent<BackgroundController>();

        // The explosion child starts inactive and has Sparks under it, but only Ball and Explosion
        // go into the sorting list, not Sparks.
        GameObject fireBall = SpellPrefab<FireBallController>("FireBall");
        FireBallController fireBallController = fireBall.GetComponent<FireBallController>();
        fireBallController.FloatingPoints = FloatingPoints;
        ParticleSystem explosion = Particles("Explosion", fireBall.transform);
        explosion.gameObject.SetActive(false);
        Particles("Sparks", explosion.transform);
        fireBallController.listOfEffectsToSortLayer = new List<ParticleSystem> { Particles("Ball", fireBall.transform), explosion };
        GameObject barrier = SpellPrefab<MagicBarrierController>("MagicBarrier");
        // SpellPrefab switched every collider off; only the barrier's is switched back on here, so
        // the fireball's stays off until its own controller changes it.
        barrier.GetComponent<Collider2D>().enabled = true;
        MagicBarrierController barrierController = barrier.GetComponent<MagicBarrierController>();
        barrierController.magicBarierAnimator = barrier.AddComponent<Animator>();
        barrierController.Shield = Make("Shield", barrier.transform);
        barrierController.Shield.AddComponent<Renderer>();
        barrierController.EffectOnHit = Prefab("HoneyComb");
        barrierController.EffectOnHit.AddComponent<Renderer>();

        // The player stands at x -10 facing right (scale 1), and the enemy at x 10 with scale -1,
        // which mirrors it to face left.
        Player = Wizard<WizardPlayerController>("WizardPlayer", "wizardPlayer", -10, 1);
        Player.spellsGameObject = new[] { fireBall, barrier };
        Player.whatIsGround = 1 << GroundLayer;
        Player.spellLayer = 1 << SpellLayer;
        Player.incantationeffect = Make("Incantation", Player.transform);
        Player.buttonMagicBarier = Ui("ButtonMagicBarrier");
        Player.buttonMagicBarier.SetActive(false);
        Player.MacinCameraContainer = Make("CameraContainer").AddComponent<Animator>();
        Player.FloatingPointsPrefab = FloatingPoints;
        Player.groundCheck = Make("GroundCheck", Player.transform).transform;

        Ai = Make("AIController").AddComponent<AIController>();
        // The single cast point (-10, -3, 0) is where Wizard puts the player's container, so the
        // AI aims at the player.
        Ai.pointsToCast = new[] { Make("CastPoint", Ai.transform).transform };
        Ai.pointsToCast[0].position = new Vector3(-10, -3, 0);
        // FireBall gets cooldown 3 and effect-over-time 0; MagicBarrier gets cooldown 12 and
        // effect-over-time 5, both at level 1.
        Ai.EnemyWizardAvailableSpell = new[] { SpellData("FireBall", 3, 0), SpellData("MagicBarrier", 12, 5) };
        Enemy = Wizard<WizardEnemyController>("WizardEnemy", "wizardEnemy", 10, -1);
        Enemy.aiController = Ai;
        // The enemy shares the player's array object itself, not a copy; AddSpell keeps this true
        // by handing the enemy the new array as well.
        Enemy.spellsGameObject = Player.spellsGameObject;
        Enemy.whatIsGround = Player.whatIsGround;
        Enemy.spellLayer = Player.spellLayer;
        Enemy.incantationeffect = Make("Incantation", Enemy.transform);
        Enemy.groundCheck = Make("GroundCheck", Enemy.transform).transform;

        // The towers stand at x -14 and 14 and y -6, behind and below their wizards at x ±10 and y
        // -3.
        PlayerTower = Tower("TowerWizardPlayer", Player.gameObject, -14);
        EnemyTower = Tower("TowerWizardEnemy", Enemy.gameObject, 14);
        // Each wizard gets its own tower and the opponent's Animator as the winner's; only the
        // enemy has victoryIfNoHealth true, so its health running out counts as the player's win.
        Health(Player.gameObject, PlayerTower, Enemy.GetComponent<Animator>(), false);
        Health(Enemy.gameObject, EnemyTower, Player.GetComponent<Animator>(), true);
    }

    /// <summary>Adds a spell the wizards can cast: a prefab named after it.</summary>
    public void AddSpell(GameObject spellPrefab)
    {
        // Concat and ToArray build a new array with the prefab at the end, and the enemy is then
        // pointed at that same array. Call this only after Build, because both wizards must exist.
        Player.spellsGameObject = Player.spellsGameObject.Concat(new[] { spellPrefab }).ToArray();
        Enemy.spellsGameObject = Player.spellsGameObject;
    }

    /// <summary>A spell prefab on the spell layer: a resting body, a switched-off collider, three
    /// sounds and its controller.</summary>
    public GameObject SpellPrefab<T>(string name) where T : Component
    {
        GameObject spell = Prefab(name);
        spell.layer = SpellLayer;
        // The body is kinematic and the collider is off, so a fresh spell neither falls nor
        // collides; Hit delivers collisions by message instead.
        spell.AddComponent<Rigidbody2D>().isKinematic = true;
        spell.AddComponent<BoxCollider2D>().enabled = false;
        // Adds three AudioSources to the spell, held in order by its AudioController.
        Audio(spell, 3);
        spell.AddComponent<T>();
        return spell;
    }

    public static WizardSpellData SpellData(string spellName, float cooldown, float effectOverTime, int level = 1) =>
        new WizardSpellData { spellName = spellName, spellLevel = level, spellCooldown = cooldown, spellEffectOverTime = effectOverTime, requiredExperienceToNextLevel = new int[3] };

    public static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // With a null parent the object stays at the root, so a local position of zero is the
        // world origin.
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    public static GameObject Ui(string name, Transform parent = null)
    {
        // Made with a RectTransform, so callers can cast its transform to RectTransform, as
        // Cooldowns and Health do.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    public static GameObject Prefab(string name, bool ui = false) =>
        EngineHost.MakePrefab(ui ? Ui(name) : new GameObject(name));

    public static AudioController Audio(GameObject go, int sources)
    {
        AudioController audio = go.AddComponent<AudioController>();
        // Adds one AudioSource per requested source, all on go itself; 0 gives an empty array.
        audio.AudioToPlay = Enumerable.Range(0, sources).Select(_ => go.AddComponent<AudioSource>()).ToArray();
        return audio;
    }

    public static ParticleSystem Particles(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Renderer>();
        return go.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// NameToLayer gives -1 for an unknown name, and only then does EngineHost add the layer; a
    /// known name is looked up twice.
    /// </summary>
    public static int Layer(string name) => LayerMask.NameToLayer(name) >= 0 ? LayerMask.NameToLayer(name) : EngineHost.AddLayer(name);

    private CounterCooldownSpell Cooldowns(string name)
    {
        CounterCooldownSpell counter = Ui(name).AddComponent<CounterCooldownSpell>();
        counter.SpelNamePositionSpawn = (RectTransform)Ui("SpellNames", counter.transform).transform;
        counter.SpellNamePrefab = Prefab("SpellName", true);
        Ui("Name", counter.SpellNamePrefab.transform).AddComponent<Text>();
        Ui("Shadow", counter.SpellNamePrefab.transform).AddComponent<Text>();
        counter.SpellIconPrefab = Prefab("SpellIcon", true);
        GameObject place = Ui("Place", counter.SpellIconPrefab.transform);
        place.AddComponent<Animator>();
        place.AddComponent<SpellIconController>();
        Ui("Frame", place.transform);
        ((RectTransform)Ui("Fill", place.transform).transform).sizeDelta = new Vector2(100, 100);
        counter.FailedTextPrefab = Prefab("FailedText", true);
        // One icon prefab per spell, in FireBall then MagicBarrier order, named by adding "Icon"
        // to the spell, such as "FireBallIcon".
        counter.SpellIcons = new[] { "FireBall", "MagicBarrier" }.Select(spell => Prefab(spell + "Icon", true)).ToArray();
        return counter;
    }

    private T Wizard<T>(string containerName, string name, float x, float facing) where T : Component
    {
        GameObject container = Make(containerName);
        // The container carries the world position (x, -3); the wizard sits at its local origin,
        // and only the x scale flips it.
        container.transform.position = new Vector3(x, -3, 0);
        GameObject wizard = Make(name, container.transform);
        wizard.transform.localScale = new Vector3(facing, 1, 1);
        wizard.AddComponent<Animator>();
        wizard.AddComponent<BoxCollider2D>();
        Audio(wizard, 1);
        wizard.AddComponent<HealthBarController>();
        // HealthBarController is added before the controller T, and Health later finds it with
        // GetComponent.
        return wizard.AddComponent<T>();
    }

    private static void Health(GameObject wizard, TowerController tower, Animator winner, bool victoryIfNoHealth)
    {
        HealthBarController health = wizard.GetComponent<HealthBarController>();
        health.WizardTowerController = tower;
        // The mask and decrease effect are root objects, not children of the Canvas.
        health.healthBarMask = (RectTransform)Ui("HealthBarMask").transform;
        health.healthDecreaseEffect = Ui("HealthDecrease");
        health.healthDecreaseEffect.AddComponent<Animation>();
        health.EffectWin = Make("EffectWin", wizard.transform);
        health.EffectWin.SetActive(false);
        // The player's defeat has its end in the scene; a victory loads it from Resources.
        if (!victoryIfNoHealth)
        {
            health.endGameHandler = Make("LoseEndGameEffect");
            health.endGameHandler.SetActive(false);
        }
        health.wizardWinnerAnimator = winner;
        health.VictoryIfNoHealth = victoryIfNoHealth;
    }

    private TowerController Tower(string name, GameObject wizard, float x)
    {
        GameObject tower = Make(name);
        tower.transform.position = new Vector3(x, -6, 0);
        tower.layer = TowerLayer;
        tower.AddComponent<BoxCollider2D>();
        Audio(tower, 2);
        TowerController towerController = tower.AddComponent<TowerController>();
        towerController.wizard = wizard;
        // Both fire points sit at the tower's origin, because Make zeroes the local position.
        towerController.pointsOfSpawns = new[] { Make("FirePoint", tower.transform).transform, Make("FirePoint", tower.transform).transform };
        towerController.BurningEffect = Prefab("TowerUnderFireEffect");
        towerController.BurningEffect.AddComponent<FireTowerParticles>().listOfEffectsToSortLayer = new[] { Particles("Smoke", towerController.BurningEffect.transform) };
        towerController.towerDamageEffect = Prefab("TowerDamageEffect");
        towerController.towerDamageEffect.AddComponent<TowerDamageEffectController>();
        towerController.ExplosionEffect = Prefab("Explosion");
        towerController.ExplosionEffect.AddComponent<AudioSource>();
        towerController.ExplosionEffect.AddComponent<ExplosionController>();
        towerController.ExplosionEffectOnShatterTower = Make("ShatterExplosion", tower.transform);
        towerController.ExplosionEffectOnShatterTower.SetActive(false);
        towerController.TowerBackground = Make("Background", tower.transform);
        // One Shatter sits on the tower itself and one on its Stones child.
        towerController.TowerShatterController = tower.AddComponent<Shatter>();
        towerController.TowerShatterElements = new[] { Make("Stones", tower.transform).AddComponent<Shatter>() };
        return towerController;
    }

    /// <summary>Screen pixels a pattern unit spans (SpellFinder reads tracks at any zoom alike).</summary>
    public static float PixelsPerPatternUnit => Screen.height / (2 * SpellFinder.cameraFactor);

    public static Touch Finger(TouchPhase phase, Vector2 position) =>
        new Touch { phase = phase, position = position, tapCount = 1 };

    /// <summary>Three fingers start the incantation, then one finger draws the pattern, a frame a
    /// point, and lifts (or the system cancels the touch).</summary>
    public static void DrawSpell(Vector3[] pattern, float frame = 0.02f, TouchPhase lift = TouchPhase.Ended)
    {
        Vector2 start = new Vector2(200, 600);
        // Three touches that begin at the same point start the incantation, and one frame is run
        // with them.
        EngineHost.SetTouches(Finger(TouchPhase.Began, start), Finger(TouchPhase.Began, start), Finger(TouchPhase.Began, start));
        EngineHost.RunFrame(frame);
        // An empty pattern skips this loop and then throws at the lift, which indexes its last
        // point.
        for (int i = 0; i < pattern.Length; i++)
        {
            // The first point begins a new one-finger touch, and each later point moves it; each
            // point is placed at start plus the point times the pixels per unit, so (1, 0) at 100
            // pixels lands at (300, 600).
            EngineHost.SetTouches(Finger(i == 0 ? TouchPhase.Began : TouchPhase.Moved, start + (Vector2)pattern[i] * PixelsPerPatternUnit));
            EngineHost.RunFrame(frame);
        }
        // The finger lifts at the last point with the given phase, so passing Canceled tests a
        // touch the system cancels.
        EngineHost.SetTouches(Finger(lift, start + (Vector2)pattern[pattern.Length - 1] * PixelsPerPatternUnit));
        EngineHost.RunFrame(frame);
    }

    /// <summary>
    /// First throws when no pattern maps to the name; when several do, the dictionary's first one
    /// wins.
    /// </summary>
    public static Vector3[] Pattern(string spellName) => SpellTrails.spellTrailsDictionary.First(p => p.Value == spellName).Key;

    /// <summary>A single tap on a point of the world.</summary>
    public void Tap(Vector3 world)
    {
        // Uses the camera's current size, unlike PixelsPerPatternUnit. For example, with 100
        // pixels per unit, a point 2 units right of the camera maps to Screen.width / 2 + 200.
        float pixelsPerUnit = Screen.height / (2 * Camera.orthographicSize);
        Vector3 camera = Camera.transform.position;
        EngineHost.SetTouches(Finger(TouchPhase.Began, new Vector2(
            (world.x - camera.x) * pixelsPerUnit + Screen.width / 2f, (world.y - camera.y) * pixelsPerUnit + Screen.height / 2f)));
        EngineHost.RunFrame();
    }

    /// <summary>Draws the spell, taps the target, and fires the throw animation's event.</summary>
    public void CastSpell(string spellName, Vector3 target)
    {
        DrawSpell(Pattern(spellName));
        Tap(target);
        // This message plays the part of the throw animation's event; a further frame then lets
        // the thrown spell run.
        Player.SendMessage("ThrowSpell");
        EngineHost.RunFrame();
    }

    /// <summary>What the physics would do: the spell flies to the target for a frame and collides
    /// with it.</summary>
    public static void Hit(GameObject spell, GameObject target)
    {
        // One frame runs first so the spell can be set up, then the spell is moved onto the target
        // and sent OnCollisionEnter2D with a single contact at the target's position.
        EngineHost.RunFrame();
        spell.transform.position = target.transform.position;
        spell.SendMessage("OnCollisionEnter2D", new Collision2D(target, new ContactPoint2D(target.transform.position)));
    }
}
