using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PawnStatesAndShotsTests : World
    {
        static PlayerPawnStateController MakePlayer(params string[] states)
        {
            var player = new GameObject("Player");
            player.tag = NORRELIAStrings.tagPlayer;
            player.SetActive(false);
            var model = new GameObject("Model");
            model.transform.parent = player.transform;
            var animator = model.AddComponent<Animator>();
            model.AddComponent<PawnAnimEventHandler>();
            foreach (string state in states)
            {
                Animator.State s = animator.AddState(state);
                s.fullPathHash = s.hash;
            }
            var controller = player.AddComponent<PlayerPawnStateController>();
            player.AddComponent<PlayerPawnController>();
            player.AddComponent<PawnDamageable>();
            player.AddComponent<PlayerPawn>();
            player.SetActive(true);
            return controller;
        }

        /// <summary>A projectile prefab, kept out of the scene under an inactive parent.</summary>
        static GameObject MakeBullet()
        {
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var bullet = new GameObject("Bullet", typeof(Rigidbody), typeof(Projectile));
            bullet.transform.parent = prefabs.transform;
            return bullet;
        }

        [Fact]
        public void ShotPatternSpawnsPooledProjectilesThatMoveAndEnd()
        {
            MakePlayer("Default");
            UnitySingleton<GameManager>.Instance.gameState = GameState.Arena;
            new GameObject("PoolSceneProfile").AddComponent<PoolSceneProfile>().data = new PoolSceneProfileData[3];
            new GameObject("Projectiles").AddComponent<ActiveProjectilesManager>();
            GameObject bullet = MakeBullet();
            var shot = ScriptableObject.CreateInstance<ProjectileInfo>();
            shot.prefab = bullet;
            shot.speed = 10;
            shot.lifeTime = 0.5f;
            var pattern = ScriptableObject.CreateInstance<ShootPatternInfo>();
            pattern.shootables = new ShootableInfo[] { shot, shot };
            pattern.specials = new SpecialShootInfo[0];
            var turret = new GameObject("Turret").AddComponent<GameplayObjectOwner>();
            Engine.Step();

            ShootPatternHelper.PlayShootPatternAsSimpleProjectileWave(pattern, Vector3.zero, Vector3.forward, turret);
            Projectile[] fired = Object.FindObjectsOfType<Projectile>();
            Assert.Equal(2, fired.Length);
            Engine.RunFor(0.25f);
            Assert.All(fired, p => Assert.True(p.GetComponent<Rigidbody>().velocity == Vector3.forward * 10 && !p.readyToUse));
            Engine.RunFor(1f);
            Assert.All(fired, p => Assert.True(p.readyToUse));

            ShootPatternHelper.PlayShootPatternAsSimpleProjectileWave(pattern, Vector3.zero, Vector3.forward, turret);
            Assert.Equal(fired, Object.FindObjectsOfType<Projectile>());
            Assert.All(fired, p => Assert.False(p.readyToUse));
        }

        [Fact]
        public void EveryThirdShotOfAHealOptionIsAHealProjectile()
        {
            MakePlayer("Default");
            UnitySingleton<GameManager>.Instance.gameState = GameState.Arena;
            new GameObject("Projectiles").AddComponent<ActiveProjectilesManager>();
            var heal = ScriptableObject.CreateInstance<HealProjectileOption>();
            heal.healProjectilePrefab = MakeBullet();
            heal.healProjectilePrefab.name = "Heal";
            heal.shotsPerHealProjectile = 3;
            var shot = ScriptableObject.CreateInstance<ProjectileInfo>();
            shot.prefab = MakeBullet();
            shot.lifeTime = 5;
            shot.healProjectileOptions = new[] { heal };
            shot.properties = new ShootablePropertyInfo[0];
            var turret = new GameObject("Turret").AddComponent<GameplayObjectOwner>();

            for (int i = 0; i < 7; i++)
                ShootPatternHelper.FireProjectile(shot, Vector3.zero, Vector3.forward, turret, 0);

            Projectile[] fired = Object.FindObjectsOfType<Projectile>();
            Assert.Equal(2, System.Array.FindAll(fired, p => p.replacedByHealOption && p.name == "Heal").Length);
            Assert.Equal(5, System.Array.FindAll(fired, p => !p.replacedByHealOption && p.name == "Bullet").Length);
        }

        [Fact]
        public void AHealProjectileKeepsTheSpeedCurveOfItsShot()
        {
            MakePlayer("Default");
            new GameObject("Projectiles").AddComponent<ActiveProjectilesManager>();
            var heal = ScriptableObject.CreateInstance<HealProjectileOption>();
            heal.healProjectilePrefab = MakeBullet();
            heal.shotsPerHealProjectile = 1;
            var speed = ScriptableObject.CreateInstance<SpeedCurvePropertyInfo>();
            speed.type = SPEType.SpeedProjectileProperty;
            speed.speedCurve = AnimationCurve.Linear(0, 0, 1, 1);
            var shot = ScriptableObject.CreateInstance<ProjectileInfo>();
            shot.prefab = MakeBullet();
            shot.lifeTime = 5;
            shot.healProjectileOptions = new[] { heal };
            shot.properties = new ShootablePropertyInfo[] { speed };

            ShootPatternHelper.FireProjectile(shot, Vector3.zero, Vector3.forward, new GameObject("Turret").AddComponent<GameplayObjectOwner>(), 0);

            Assert.IsType<SpeedProjectileProperty>(Assert.Single(Object.FindObjectOfType<Projectile>().properties));
        }

        [Fact]
        public void ProjectileHitLowersThePawnsHP()
        {
            Pawn player = MakePlayer("Default").pawn;
            GameObject bullet = MakeBullet();
            bullet.AddComponent<HitResolver>().hitProperties = new HitProperties { type = HitProperties.EHitType.Bullet, hitDamage = EDamage.Medium };
            var turret = new GameObject("Turret").AddComponent<GameplayObjectOwner>();
            Projectile shot = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(bullet);
            shot.Init(turret, Vector3.zero, Vector3.zero, 10, 1, true);
            shot.Trigger();
            float hp = player.damageable.hp;

            shot.hitResolver.ProcessGameObject(player.gameObject);

            Assert.True(player.damageable.hp < hp);
        }

        [Fact]
        public void LaserHitsThePawnInItsBeamAndStopsAtTheEndOfItsLife()
        {
            Pawn player = MakePlayer("Default").pawn;
            player.transform.position = new Vector3(3, 0, 5);
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var beam = new GameObject("Beam", typeof(Laser));
            beam.transform.parent = prefabs.transform;
            beam.AddComponent<HitResolver>().hitProperties = new HitProperties { type = HitProperties.EHitType.Laser, hitDamage = EDamage.Medium };
            var info = ScriptableObject.CreateInstance<LaserInfo>();
            info.prefab = beam;
            info.length = 20;
            info.lifeTime = 1;
            Engine.Step();

            ShootPatternHelper.FireLaser(info, Vector3.zero, Vector3.forward, new GameObject("Turret").AddComponent<GameplayObjectOwner>());
            Laser laser = Object.FindObjectOfType<Laser>();
            float hp = player.damageable.hp;
            Engine.Run(3);
            Assert.Equal(hp, player.damageable.hp);
            player.transform.position = new Vector3(0.4f, 0, 25);
            Engine.Run(3);
            Assert.Equal(hp, player.damageable.hp);
            player.transform.position = new Vector3(0.4f, 0, 15);
            Engine.Run(3);
            Assert.True(player.damageable.hp < hp);

            Engine.RunFor(1f);
            Assert.False(laser.enabled);
        }

        [Fact]
        public void PlayerPawnEnteringAnAnimatorStateGetsThatStatesPawnState()
        {
            PlayerPawnStateController controller = MakePlayer("Default", "NormalIdle", "SReceiveHit", "SGrab1");
            Engine.Step();

            controller.animator.Play("SReceiveHit");
            Engine.Run(2);
            Assert.IsType<ReceiveHitPawnState>(controller.currentState);
            controller.animator.Play("SGrab1");
            Engine.Run(2);
            Assert.IsType<GrabPawnState>(controller.currentState);
        }

        [Fact]
        public void BossStatesTakeTheClassAndMoveTheirDataNames()
        {
            Pawn pawn = MakePlayer("Default").pawn;
            UnitySingleton<GlobalGameManager>.Instance.IsInit();
            Assert.True(Engine.RunUntil(() => PawnStateFactory.prepareDictInfoDone, 10));
            HashManager hashes = UnitySingleton<HashManager>.Instance;

            Assert.IsType<GuardPawnState>(PawnStateFactory.CreateState(hashes.SGuardStart, pawn));
            Assert.IsType<WeakIdlePawnState>(PawnStateFactory.CreateState(hashes.Sweakened2Idle, pawn));
            PawnState idle = PawnStateFactory.CreateState(hashes.SLawBasicIdlestance1_idle, pawn);
            Assert.IsType<AutoGeneratedPawnState>(idle);
            Assert.True(idle.IsDoingMove("BasicIdle"));
            Assert.False(idle.IsDoingMove("Guard"));
        }

        [Fact]
        public void PillarsOpenOnFreeCellsOfASegmentAndFreeThemWhenPooledBack()
        {
            GridManager arena = new GameObject("Arena").AddComponent<GridManager>();
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var prefab = new GameObject("Pillar", typeof(HexagonPillar));
            prefab.transform.parent = prefabs.transform;
            Vector3 start = arena.Grid.GridToWorldPosition(new CellPosition(0, 2));
            Vector3 end = arena.Grid.GridToWorldPosition(new CellPosition(5, 2));

            Assert.True(HexagonPillar.OpenSegment(prefab, start, end));
            HexagonPillar[] pillars = Object.FindObjectsOfType<HexagonPillar>();
            Assert.Equal(6, pillars.Length);
            Assert.False(HexagonPillar.OpenPillar(prefab, start));
            pillars[0].Desactivate();
            Assert.True(HexagonPillar.OpenPillar(prefab, pillars[0].transform.position));
            Assert.Equal(6, Object.FindObjectsOfType<HexagonPillar>().Length);
        }

        [Fact]
        public void PillarSegmentCrossesNeighbouringCellsFromStartToEnd()
        {
            var grid = new HexaGrid<NORRELIACell>();
            grid.Init(10, 10, new GameObject("Grid").transform);
            Vector3 start = grid.GridToWorldPosition(new CellPosition(0, 1));
            Vector3 end = grid.GridToWorldPosition(new CellPosition(4, 5));

            NORRELIACell[] cells = grid.CellOnSegment(start, end);

            Assert.Same(grid.PositionToCell(start), cells[0]);
            Assert.Same(grid.PositionToCell(end), cells[cells.Length - 1]);
            for (int i = 1; i < cells.Length; i++)
                Assert.Equal(1, grid.Distance(cells[i - 1], cells[i]));
            Assert.Null(grid.PositionToCell(new Vector3(-50, 0, -50)));
        }

        [Fact]
        public void SplineClosestTimeFindsThePointOnTheCurve()
        {
            var spline = new GameObject("Path").AddComponent<BezierSpline>();
            spline.transform.position = new Vector3(10, 0, 0);
            spline.points = new[] { Vector3.zero, new Vector3(0, 0, 5), new Vector3(5, 0, 10), new Vector3(10, 0, 10), new Vector3(15, 0, 10), new Vector3(20, 0, 5), new Vector3(20, 0, 0) };

            Assert.Equal(new Vector3(20, 0, 10), spline.GetPoint(0.5f));
            Assert.Equal(0.7f, spline.ClosestTimeOnBezier(spline.GetPoint(0.7f) + Vector3.up), 2);
            Assert.Equal(1f, spline.ClosestTimeOnBezier(new Vector3(40, 0, -20)), 3);
        }

        [Fact]
        public void PillarOpensOnACellInTheRightPartOfTheArenasFirstRow()
        {
            GridManager arena = new GameObject("Arena").AddComponent<GridManager>();
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var prefab = new GameObject("Pillar", typeof(HexagonPillar));
            prefab.transform.parent = prefabs.transform;
            Vector3 lastCell = arena.Grid.GridToWorldPosition(new CellPosition(arena.width - 1, 0));

            Assert.True(HexagonPillar.OpenPillar(prefab, lastCell));
        }

        [Fact]
        public void RainfallOverAnAreaWithoutGroundStillDropsEachOfItsProjectilesInTheArea()
        {
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var drop = new GameObject("Drop").AddComponent<RainfallProjectile>();
            drop.trails = new ParticleSystem[0];
            drop.transform.parent = prefabs.transform;
            var rainfall = new GameObject("Rainfall").AddComponent<RainfallProjectiles>();
            rainfall.transform.parent = prefabs.transform;
            var info = ScriptableObject.CreateInstance<ProjectilesRainfallInfo>();
            info.prefab = rainfall.gameObject;
            info.projectilePrefab = drop.gameObject;
            info.projectilesNumber = 2;
            info.duration = 1f;
            info.rainfallAreaRadius = 5f;
            info.projectileAoERadius = 1f;
            info.projectileAoEDuration = 1f;
            var turret = new GameObject("Turret").AddComponent<GameplayObjectOwner>();
            Engine.Step();

            // The stand-in physics finds no ground under any point of the area.
            ShootPatternHelper.FireSpecial(info, Vector3.zero, Vector3.forward, turret);
            Engine.RunFor(1.1f);

            RainfallProjectile[] drops = Object.FindObjectsOfType<RainfallProjectile>();
            Assert.Equal(2, drops.Length);
            Assert.All(drops, d => Assert.InRange(new Vector2(d.transform.position.x, d.transform.position.z).magnitude, 0f, 5f));
        }

        [Fact]
        public void ALawGunShotWithNoPropertyListIsStillFiredWhenItsHealOptionReplacesIt()
        {
            Arena.Load(EDamage.Medium, 10);
            var animator = Arena.Boss.model.GetComponent<Animator>();
            var info = (ProjectileInfo)animator.runtimeAnimatorController.animationClips[0].events[0].objectReferenceParameter;
            var heal = ScriptableObject.CreateInstance<HealProjectileOption>();
            heal.healProjectilePrefab = MakeBullet();
            heal.shotsPerHealProjectile = 1;
            info.healProjectileOptions = new[] { heal };
            Projectile fired = null;
            GameEventManager.OnProjectileActivated += (shot, active) => { if (active) fired = shot; };
            Engine.Run(2);

            animator.Play("SLawStance1GunShotBasicstance1_gunShot3Shot");
            Engine.RunFor(0.6f);
            Assert.NotNull(fired);
            Assert.True(fired.replacedByHealOption);
        }

        [Fact]
        public void AYoYoShotHomingOnItsOwnerThatMovedAwayKeepsFlyingBackPastTheTimeOfItsWayOut()
        {
            MakePlayer("Default");
            UnitySingleton<GameManager>.Instance.gameState = GameState.Arena;
            new GameObject("Projectiles").AddComponent<ActiveProjectilesManager>();
            var yoyo = ScriptableObject.CreateInstance<YoYoPropertyInfo>();
            yoyo.type = SPEType.YoYoProjectileProperty;
            yoyo.speedCurve = AnimationCurve.Linear(0, 0, 1, 1);
            yoyo.goBackToPawn = true;
            var shot = ScriptableObject.CreateInstance<ProjectileInfo>();
            shot.prefab = MakeBullet();
            shot.speed = 10;
            shot.lifeTime = 1;
            shot.properties = new ShootablePropertyInfo[] { yoyo };
            var turret = new GameObject("Turret").AddComponent<GameplayObjectOwner>();

            ShootPatternHelper.FireProjectile(shot, Vector3.zero, Vector3.forward, turret, 0);
            var fired = Object.FindObjectOfType<Projectile>();
            Assert.IsType<YoYoProjectileProperty>(Assert.Single(fired.properties));
            Engine.RunFor(1f);
            turret.transform.position = new Vector3(0, 0, -10); // the owner steps back while the shot is out

            Engine.RunFor(2f); // longer than the way out: the shot still flies back towards its owner
            Assert.False(fired.readyToUse);
            Assert.True(fired.GetComponent<Rigidbody>().velocity.z < 0f);
        }
    }
}
