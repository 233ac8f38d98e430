/*
 * Builds test prefabs for the spells other than FireBall and MagicBarrier. Each builder starts
 * from scene.SpellPrefab, fills the fields its controller reads with children, sub-prefabs, layer
 * masks and the scene's FloatingPoints, and ends with Added, which hands the spell to
 * scene.AddSpell. EnemyFireBall and Ground are different: they build nothing for the spell books.
 * EnemyFireBall launches an existing fireball, and Ground places a collider for ground checks.
 */
using UnityEngine;
using static DuelScene;

namespace Game.Tests
{
    /// <summary>The prefabs of the spells beyond FireBall and MagicBarrier, with what their
    /// controllers read, added to both wizards' spell books.</summary>
    public static class Spells
    {
        /// <summary>
        /// The Animator and its event handler share one child named "Bolt", instead of the handler
        /// sitting on the root.
        /// </summary>
        public static GameObject ThunderBolt(DuelScene scene)
        {
            GameObject bolt = scene.SpellPrefab<ThunderBoltController>("ThunderBolt");
            ThunderBoltController controller = bolt.GetComponent<ThunderBoltController>();
            controller.FloatingPoints = scene.FloatingPoints;
            controller.animatorThunderBolt = Make("Bolt", bolt.transform).AddComponent<Animator>();
            controller.animatorThunderBolt.gameObject.AddComponent<ThunderBoltEventHandler>();
            controller.electricityEffect = Prefab("Electricity");
            // Layer mask of bit 0 (Unity's Default layer) plus the tower layer's bit; with a tower
            // layer of 8 the mask is 1 | 256 = 257.
            controller.whatIsEnemy = 1 | 1 << scene.TowerLayer;
            return Added(scene, bolt);
        }

        public static GameObject IceRock(DuelScene scene)
        {
            GameObject rock = scene.SpellPrefab<IceRockController>("IceRock");
            // The collider is switched on explicitly before the controller is looked up.
            rock.GetComponent<Collider2D>().enabled = true;
            IceRockController controller = rock.GetComponent<IceRockController>();
            controller.FloatingPoints = scene.FloatingPoints;
            controller.IceExplodeParticles = Make("IceExplode", rock.transform);
            // The explosion particles start inactive at setup.
            controller.IceExplodeParticles.SetActive(false);
            controller.Crystal = Make("Crystal", rock.transform);
            controller.Crystal.AddComponent<MeshRenderer>();
            return Added(scene, rock);
        }

        public static GameObject ArcaneShots(DuelScene scene)
        {
            GameObject shots = scene.SpellPrefab<ArcaneShotsController>("ArcaneShots");
            ArcaneShotsController controller = shots.GetComponent<ArcaneShotsController>();
            controller.SpellAnimator = shots.AddComponent<Animator>();
            controller.PointToInitShots = Make("ShotsPoint", shots.transform).transform;
            controller.BoltPrefab = Prefab("ArcaneSingleShot");
            // The single shot gets Rigidbody2D and BoxCollider2D before its controller is added,
            // so both exist by the time that component is attached.
            controller.BoltPrefab.AddComponent<Rigidbody2D>();
            controller.BoltPrefab.AddComponent<BoxCollider2D>();
            Audio(controller.BoltPrefab, 2);
            ArcaneSingleShotController bolt = controller.BoltPrefab.AddComponent<ArcaneSingleShotController>();
            bolt.SpellAnimator = controller.BoltPrefab.AddComponent<Animator>();
            bolt.ExplosionEffect = Make("Explosion", controller.BoltPrefab.transform);
            bolt.FloatingPointsPrefab = scene.FloatingPoints;
            return Added(scene, shots);
        }

        public static GameObject SummonStone(DuelScene scene)
        {
            GameObject stone = scene.SpellPrefab<SummonStoneController>("SummonStone");
            // As with IceRock, the collider is turned on explicitly.
            stone.GetComponent<Collider2D>().enabled = true;
            SummonStoneController controller = stone.GetComponent<SummonStoneController>();
            // One "Stone" child carries the Animator, SpriteRenderer, Shatter and
            // AnimatorEventController together, while the pieces get their own inactive child.
            GameObject look = Make("Stone", stone.transform);
            controller.animatorSummonStone = look.AddComponent<Animator>();
            look.AddComponent<SpriteRenderer>();
            look.AddComponent<SpriteShatter.Shatter>();
            look.AddComponent<AnimatorEventController>();
            controller.ShatterElements = Make("Pieces", stone.transform);
            controller.ShatterElements.SetActive(false);
            return Added(scene, stone);
        }

        /// <summary>Children in the order the imp's code reads them: the lord's spell sits on the
        /// fourth.</summary>
        public static GameObject SummonImp(DuelScene scene)
        {
            GameObject imp = scene.SpellPrefab<SummonImpController>("SummonImp");
            imp.GetComponent<Collider2D>().enabled = true;
            SummonImpController controller = imp.GetComponent<SummonImpController>();
            // The Make calls under imp create, in order, Body, SpellSpawn, CheckTrap, GroundCheck,
            // Scepter and HealthBar. Inserting or reordering them shifts the child indices the
            // summary above depends on.
            GameObject body = Make("Body", imp.transform);
            controller.impAnimator = body.AddComponent<Animator>();
            controller.spriteRenderer = body.AddComponent<SpriteRenderer>();
            Audio(body, 1);
            controller.ImpEventHandler = body.AddComponent<ImpEventHandler>();
            // The handler gets a back-reference to the controller that owns it.
            controller.ImpEventHandler.controller = controller;
            controller.ImpEventHandler.PartsOfBodyDynamicColor = new[] { Make("Head", body.transform).AddComponent<SpriteRenderer>() };
            // These are empty arrays rather than null, so anything reading them sees zero parts.
            controller.ImpEventHandler.PartsOfBodyConstColor = new SpriteRenderer[0];
            controller.ImpEventHandler.PartsOfBodyImpLord = new SpriteRenderer[0];
            controller.SpellSpawnPosition = Make("SpellSpawn", imp.transform).transform;
            controller.checkTrap = Make("CheckTrap", imp.transform).transform;
            controller.GroundCheckPosition = Make("GroundCheck", imp.transform).transform;
            // The ground check sits one unit below the imp's origin; the Ground helper can place a
            // collider there so the check finds it.
            controller.GroundCheckPosition.localPosition = new Vector3(0, -1, 0);
            controller.ImpLordScepterPointToInitAttack = Make("Scepter", imp.transform).transform;
            controller.healthBar = Make("HealthBar", imp.transform).AddComponent<EasySprite_Clip>();
            // Both masks are single bits: the ground layer from the scene, and a layer looked up
            // by the name "TrapLayer".
            controller.groundLayer = 1 << scene.GroundLayer;
            controller.whatIsTrap = 1 << Layer("TrapLayer");
            controller.creatureSpell = Prefab("CreatureFireBall");
            controller.creatureSpell.AddComponent<Rigidbody2D>();
            controller.creatureSpell.AddComponent<Animator>();
            controller.creatureSpell.AddComponent<CreatureFireBallController>().FloatingPointsPrefab = scene.FloatingPoints;
            controller.ImpLordAttackPrefab = Prefab("ImpLordMagicAttack");
            controller.ImpLordAttackPrefab.AddComponent<Rigidbody2D>();
            Audio(controller.ImpLordAttackPrefab, 2);
            ImpLordMagicAttackController attack = controller.ImpLordAttackPrefab.AddComponent<ImpLordMagicAttackController>();
            attack.FloatingPointsPrefab = scene.FloatingPoints;
            attack.ExplosionEffect = Make("Explosion", controller.ImpLordAttackPrefab.transform);
            controller.ImpLordHealPrefab = Prefab("ImpLordMagicHeal");
            // The heal checks the Default layer plus the scene's spell layer.
            controller.ImpLordHealPrefab.AddComponent<ImpLordMagicHealController>().LayersToCheck = 1 | 1 << scene.SpellLayer;
            return Added(scene, imp);
        }

        public static GameObject ImpLord(DuelScene scene)
        {
            GameObject lord = scene.SpellPrefab<ImpLordController>("ImpLord");
            ImpLordController controller = lord.GetComponent<ImpLordController>();
            controller.SpellAnimator = lord.AddComponent<Animator>();
            controller.ParticlesEffect = Particles("Particles", lord.transform);
            controller.ImpSpellLayer = 1 << scene.SpellLayer;
            // Here the Animator stays on the root, and the event handler goes on a separate
            // "Animation" child linked back through SpellController; ForceField and FireTrap
            // repeat this layout.
            Make("Animation", lord.transform).AddComponent<ImpLordAnimatorEventHandler>().SpellController = controller;
            return Added(scene, lord);
        }

        public static GameObject ForceField(DuelScene scene)
        {
            GameObject field = scene.SpellPrefab<ForceFieldController>("ForceField");
            ForceFieldController controller = field.GetComponent<ForceFieldController>();
            controller.SpellAnimator = field.AddComponent<Animator>();
            Make("Animation", field.transform).AddComponent<ForceFieldAnimatorEventHandler>().SpellController = controller;
            return Added(scene, field);
        }

        public static GameObject FireTrap(DuelScene scene)
        {
            GameObject trap = scene.SpellPrefab<FireTrapController>("FireTrap");
            FireTrapController controller = trap.GetComponent<FireTrapController>();
            controller.SpellAnimator = trap.AddComponent<Animator>();
            // Fixed source and force vectors keep every run of the trap identical.
            controller.explosionSource = new Vector2(0, -1);
            controller.explosionForce = new Vector2(4, 6);
            controller.PositionsOfSpawnSingleFireTrap = new Transform[3];
            // Three spawn points at local x = i - 1, so -1, 0 and 1 for i = 0, 1 and 2.
            for (int i = 0; i < 3; i++)
            {
                controller.PositionsOfSpawnSingleFireTrap[i] = Make("TrapPoint", trap.transform).transform;
                controller.PositionsOfSpawnSingleFireTrap[i].localPosition = new Vector3(i - 1, 0, 0);
            }
            controller.SingleFireTrapPrefab = Prefab("FireTrapSingle");
            controller.SingleFireTrapPrefab.AddComponent<Rigidbody2D>();
            Audio(controller.SingleFireTrapPrefab, 1);
            FireTrapSingleController single = controller.SingleFireTrapPrefab.AddComponent<FireTrapSingleController>();
            single.coreParticleSystem = Particles("Fire", controller.SingleFireTrapPrefab.transform);
            single.FloatingPoints = scene.FloatingPoints;
            // Mask 1 covers layer 0 only.
            single.SpellLayers = 1;
            Make("Animation", trap.transform).AddComponent<FireTrapAnimatorEventHandler>().SpellController = controller;
            return Added(scene, trap);
        }

        /// <summary>A fireball the enemy wizard prepared, flying at the player's side.</summary>
        public static GameObject EnemyFireBall(DuelScene scene)
        {
            // The player's first spell prefab is used, but it is prepared by the enemy wizard, so
            // the ball belongs to the enemy.
            GameObject prefab = scene.Player.spellsGameObject[0];
            GameObject ball = prefab.GetComponent<FireBallController>().prepareSpell(prefab, scene.Enemy.GetWizard());
            // One frame runs between prepare and cast, so the new ball is live in the engine
            // before cast is called.
            EngineHost.RunFrame();
            // The ball is aimed at the player's current position.
            ball.GetComponent<FireBallController>().cast(scene.Player.transform.position);
            return ball;
        }

        /// <summary>Ground at a point, where a ground check finds it.</summary>
        public static GameObject Ground(DuelScene scene, Vector3 position)
        {
            // Ground has no parent. Its layer must match the groundLayer mask that ground checks
            // use, for example the imp's.
            GameObject ground = Make("Ground");
            ground.layer = scene.GroundLayer;
            ground.AddComponent<BoxCollider2D>();
            ground.transform.position = position;
            return ground;
        }

        /// <summary>
        /// Registers the spell and returns the same object, so each builder can end with a single
        /// return.
        /// </summary>
        private static GameObject Added(DuelScene scene, GameObject spell)
        {
            scene.AddSpell(spell);
            return spell;
        }
    }
}
