/*
 * Builds in code every scene and prefab the game loads by name. Register first stores each prefab
 * builder under its resource key, then hands over one builder per scene name. The builders only
 * create GameObjects, add components and fill fields. Fields the game keeps private are reached
 * through Set and Get, which find a field by name on the object's class or any of its base
 * classes. Object names follow fixed rules: Children adds an index suffix, and Screen and Child
 * use the type name. Host's click and screen commands find and print objects by these names.
 */
using System;
using System.Linq;
using Cinemachine;
using Runtime.Context;
using Runtime.Entity.Animations;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Entity.Tags;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Views.Managers.BuildingManager;
using Runtime.Views.Managers.CameraManager;
using Runtime.Views.Managers.ClusterManager;
using Runtime.Views.Managers.Player;
using Runtime.Views.Managers.ProjectileManager;
using Runtime.Views.Managers.SoundManager;
using Runtime.Views.Managers.StackerManager;
using Runtime.Views.Managers.UnitManager;
using Runtime.Views.Screens;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The scenes and prefabs, built in code in their plainest form: what the game's code looks up, nothing for looks.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Scene names used as registration keys. Host.Boot loads only Game; the others are
        /// registered for loading by name.
        /// </summary>
        public const string Game = "Game";
        public const string UI = "UI";
        public const string Level = "Level";
        public const string LevelArt = "Level_1";

        public static void Register()
        {
            // Prefabs are registered first. The scene builders below are only handed over as
            // delegates and do not run here.
            RegisterPrefabs();
            SceneManager.Register(Game, () =>
            {
                // The Game scene holds only the game context root and a camera tagged MainCamera,
                // the tag Camera.main looks for.
                new GameObject("GameContext").AddComponent<GameContextRoot>();
                var mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
                mainCamera.AddComponent<Camera>();
                // The brain shows the live virtual camera.
                mainCamera.AddComponent<CinemachineBrain>();
            });
            SceneManager.Register(UI, BuildUI);
            SceneManager.Register(Level, BuildLevel);
            SceneManager.Register(LevelArt, BuildLevelArt);
        }

        /// <summary>The UI scene: its context and the screens, closed until the game opens them.</summary>
        private static void BuildUI()
        {
            // Every screen is a child of this UIContext root. Each is created inactive unless
            // Screen's second argument is true.
            var root = new GameObject("UIContext");
            root.AddComponent<UIContextRoot>();
            // The panel the screens keep clear of the notch and the banner.
            new GameObject("SafeArea", typeof(RectTransform), typeof(ResolveNotch)).transform.SetParent(root.transform, false);
            Screen<JoystickScreensView>(root, false);
            Screen<PlayerCurrencyScreensView>(root, false);
            Screen<RankUpgradeProgressScreensView>(root, false);
            // A war progress flag shows its state on its image.
            ((GameObject)Get(Screen<WarProgressScreensView>(root, false).GetComponent<WarProgressScreensView>(), "pfFlag")).AddComponent<Image>();
            var specialItems = Screen<SpecialItemProgressScreensView>(root, false).GetComponent<SpecialItemProgressScreensView>();
            // Children names each child with an index suffix, so this gives capacityState0 and
            // capacityState1. A count of 1, as below, gives a single PlaneRewarded0, taken with
            // [0].
            specialItems.CapacityStatesImage = Children<Image>(specialItems, "capacityState", 2);
            specialItems.CapacityTexts = Children<TMPro.TextMeshProUGUI>(specialItems, "capacityText", 2);
            specialItems.PlaneRewardedHandler = Children<RewardedHandler>(specialItems, "PlaneRewarded", 1)[0];
            specialItems.NukeRewardedHandler = Children<RewardedHandler>(specialItems, "NukeRewarded", 1)[0];
            specialItems.DropBoxView = Children<DropBoxView>(specialItems, "DropBox", 1)[0];
            // The nuke's and the plane's button groups fade in when their timers run out.
            ((GameObject)Get(specialItems, "nukeRoot")).AddComponent<CanvasGroup>();
            ((GameObject)Get(specialItems, "airplaneRoot")).AddComponent<CanvasGroup>();
            // The rewarded handler goes on the button object named DropBoxRewardedButton0 under
            // the drop box view.
            Children<Button>(specialItems.DropBoxView, "DropBoxRewardedButton", 1)[0].gameObject.AddComponent<RewardedHandler>();
            // The offer panels whose buy action the rewarded air support and drop box reuse.
            Children<Runtime.UI.Screens.Gameplay.SpecialEvents.AirSupportActorPanel>(specialItems, "AirSupportActorPanel", 1);
            // Like the line above, this panel is only created under its parent; the array Children
            // returns is not kept.
            Children<Runtime.UI.Screens.Gameplay.SpecialEvents.DropBoxActorPanel>(specialItems.DropBoxView, "DropBoxActorPanel", 1);
            Screen<CaptureEnemyFlagHintScreensView>(root, false);
            var rateUs = Screen<RateUsScreensView>(root, false).GetComponent<RateUsScreensView>();
            var stars = new Button[5];
            // Five star buttons are named star1 to star5, one-based unlike Children. Each has an
            // Image and a child icon Image, and they are stored in the private starButtons array
            // in that order.
            for (var i = 0; i < stars.Length; i++)
            {
                stars[i] = new GameObject("star" + (i + 1)).AddComponent<Button>();
                stars[i].gameObject.AddComponent<Image>();
                stars[i].transform.SetParent(rateUs.transform, false);
                new GameObject("icon").AddComponent<Image>().transform.SetParent(stars[i].transform, false);
            }
            Set(rateUs, "starButtons", stars);
            var airSupport = Screen<AirSupportRequestScreensView>(root, false);
            // visibleFor is 5. A child button named AirSupportRewardedButton calls RewardedClick
            // on this screen's view.
            airSupport.GetComponent<AirSupportRequestScreensView>().visibleFor = 5f;
            Button<AirSupportRequestScreensView>(airSupport, "AirSupportRewardedButton", v => v.RewardedClick());
            // The charge screen gets a ChargeButton that calls OnChargeClick, and Host's click
            // command finds both buttons by these names.
            Button<ChargeButtonScreensView>(Screen<ChargeButtonScreensView>(root, false), "ChargeButton", v => v.OnChargeClick());
            // This screen's object starts active, but its view is told to start hidden.
            Screen<PlaneBombScreensView>(root, true).GetComponent<PlaneBombScreensView>().startHidden = true;
            // The location indicator lays its arrows out in its screen's rect.
            Screen<LocationIndicatorScreensView>(root, false).AddComponent<RectTransform>();
            Screen<RankUpgradedScreensView>(root, true);
            Set(Screen<PlayerHealthBarScreensView>(root, true).GetComponent<PlayerHealthBarScreensView>(), "playerTransform", null);
            Screen<FadeScreensView>(root, true);
            var settings = Screen<SettingsScreensView>(root, true).GetComponent<SettingsScreensView>();
            // Each of the two buttons, read from the view's own fields, gets three Image children:
            // label0, label1 and label2.
            foreach (var toggle in new[] { "soundButton", "hapticButton" })
            {
                // A toggle shows its state on its second and third children.
                var button = (Component)Get(settings, toggle);
                for (var i = 0; i < 3; i++) new GameObject("label" + i).AddComponent<Image>().transform.SetParent(button.transform, false);
            }
        }

        private static GameObject Screen<T>(GameObject root, bool active) where T : Component
        {
            // The object is named after T without the ScreensView suffix, so JoystickScreensView
            // becomes Joystick, and Host prints it as screen Joystick.
            var screen = new GameObject(typeof(T).Name.Replace("ScreensView", ""));
            screen.transform.SetParent(root.transform, false);
            screen.AddComponent<T>();
            screen.SetActive(active);
            return screen;
        }

        private static void Button<T>(GameObject screen, string name, Action<T> onClick) where T : Component
        {
            var button = new GameObject(name).AddComponent<Button>();
            button.transform.SetParent(screen.transform, false);
            // The view is looked up once, when the button is built, and the listener passes that
            // same object on every click. If the screen has no T, it passes null.
            var view = screen.GetComponent<T>();
            button.onClick.AddListener(() => onClick(view));
        }

        /// <summary>The level scene: its context and the managers that show the level's models.</summary>
        private static void BuildLevel()
        {
            // Every manager is a child under the LevelContext root, named after its type.
            var root = new GameObject("LevelContext");
            root.AddComponent<LevelContextRoot>();
            Child<BuildingManagerView>(root);
            Child<HqBuildingManagerView>(root);
            var clusters = Child<EnemyClusterManagerView>(root);
            // The cluster component sits on the manager's own object, with epsilon 5 and a minimum
            // of one point per cluster.
            clusters.unitCluster = clusters.gameObject.AddComponent<Runtime.Entity.Cluster.UnitCluster>();
            clusters.unitCluster.epsilon = 5f;
            clusters.unitCluster.minPointPerCluster = 1;
            Child<PlayerView>(root).allowControl = true;
            var sound = Child<SoundManagerView>(root);
            // audioSourceCount and the private audioSources array both use 8, and the array's
            // slots are left null.
            sound.audioSourceCount = 8;
            Set(sound, "audioSources", new AudioSource[8]);
            Child<CurrencyVisualManagerView>(root);
            Child<UnitManagerView>(root);
            Child<ProjectileManagerView>(root);
            var cameras = Child<CameraManagerView>(root);
            // One virtual camera is made per CameraKey value, in enum order. Each is named after
            // its key and parented to the camera manager.
            cameras.cameraMap = new System.Collections.Generic.List<CameraManagerView.CameraMap>();
            foreach (CameraKey key in Enum.GetValues(typeof(CameraKey)))
            {
                var camera = new GameObject(key.ToString()).AddComponent<CinemachineVirtualCamera>();
                camera.transform.SetParent(cameras.transform, false);
                // The player camera is live at the start; no camera follows anything yet.
                camera.Priority = key == CameraKey.PLAYER_CAMERA ? 10 : 0;
                camera.Follow = camera.LookAt = null;
                // With PLAYER_CAMERA at 10 and the rest at 0, Host's screen command lists the
                // player camera as live.
                cameras.cameraMap.Add(new CameraManagerView.CameraMap { cameraKey = key, virtualCamera = camera });
            }
        }

        /// <summary>The level's own scene: the objects placed in the level.</summary>
        private static void BuildLevelArt()
        {
            // This scene has no context root; it holds only a tagged virtual camera object and two
            // enemy flags.
            var further = new GameObject("FurtherCinematicTrigger") { tag = "FurtherCinematicTrigger" };
            further.AddComponent<CinemachineVirtualCamera>();
            // The enemy flag behind the enemies of each section.
            foreach (var z in new[] { 26f, 56f })
            {
                var flag = new GameObject("EnemyFlag");
                // The flags stand on the z axis at 26 and 56. Each has a 3 by 2 by 3 trigger box
                // centred on it, so the first flag's zone spans z 24.5 to 27.5.
                flag.transform.position = new Vector3(0f, 0f, z);
                ObjectZone(flag, InteractableType.ENEMY_FLAG);
                flag.AddComponent<Runtime.Entity.Animations.Flag.FlagPole>();
            }
        }

        /// <summary>A zone of the type on the object, standing for the object itself.</summary>
        private static void ObjectZone(GameObject owner, InteractableType type)
        {
            // Unlike Zone, the trigger and the interactable go on the owner itself rather than on
            // a child, and referencedGameObject points back at the owner.
            var trigger = owner.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(3f, 2f, 3f);
            var interactable = owner.AddComponent<GenericGameObjectInteractable>();
            Set(interactable, "_interactableType", type);
            Set(interactable, "referencedGameObject", owner);
        }

        private static T[] Children<T>(Component parent, string name, int count) where T : Component
        {
            // Children are named with a zero-based index suffix and attached without keeping world
            // position, so each sits at its parent's origin.
            var children = new T[count];
            for (var i = 0; i < count; i++)
            {
                children[i] = new GameObject(name + i).AddComponent<T>();
                children[i].transform.SetParent(parent.transform, false);
            }

            return children;
        }

        private static T Child<T>(GameObject root) where T : Component
        {
            // The child is named after T, for example SoundManagerView, and only the added
            // component is returned.
            var child = new GameObject(typeof(T).Name);
            child.transform.SetParent(root.transform, false);
            return child.AddComponent<T>();
        }

        /// <summary>The prefabs the game spawns by key.</summary>
        private static void RegisterPrefabs()
        {
            // The team argument only decides the revivable-body setup in Unit and is never written
            // to the unit. The team 1 soldiers here skip that setup and nothing else.
            Prefab("PlayerPrefab", go => Unit<PlayerSoldier>(go, 0));
            Prefab("Solider_Rifle_F", go => Unit<FootSoldier>(go, 0));
            Prefab("Solider_Rifle_E", go => Unit<FootSoldier>(go, 1));
            Prefab("Solider_LifeSaver_F", go =>
            {
                // Two stretcher bearers, front and back, carry the wounded.
                go.AddComponent<CharacterController>();
                // The stretcher is a single FakeChild named stretcher0, assigned to fakeChild.
                var lifeSaver = go.AddComponent<LifeSaverUnit>();
                lifeSaver.fakeChild = Children<FakeChild>(lifeSaver, "stretcher", 1)[0];
            });
            // Each building prefab calls Building before Zone, because Zone reads the building's
            // BaseHqBuildingMono to fill rootHqBuilding.
            Prefab("HQ_Dispanser_1", go =>
            {
                Building<CurrencyHolderBuildingMono>(go);
                Zone(go, InteractableType.DISPENSER);
            });
            // Tents and tank hangars share one builder: a spawner building with an upgrade zone.
            foreach (var tent in new[] { "HQ_Tent_1", "HQ_TankHangar_1" })
                Prefab(tent, go =>
                {
                    Building<SpawnerHqBuildingMono>(go);
                    Zone(go, InteractableType.UPGRADE_AREA);
                });
            // The two stacks differ only in spacing: soldiers stand 1 apart, tanks 2.
            Prefab("HQ_SoliderStack_1", go => Stack(go, 1f));
            Prefab("HQ_Tank_Stack_1", go => Stack(go, 2f));
            Prefab("Tank_1_F", go =>
            {
                // A kinematic body and a box collider let the tank take part in collisions and
                // triggers while only code moves it.
                go.AddComponent<Rigidbody>().isKinematic = true;
                go.AddComponent<BoxCollider>();
                var tank = go.AddComponent<TankUnit>();
                // The tank drives to the points it is sent to, and turns its turret to its target.
                var vehicle = go.AddComponent<Runtime.Entity.Controls.VehicleController>();
                vehicle.usePathFinding = true;
                vehicle.stopDistance = 0.1f;
                var mechanism = go.AddComponent<Runtime.Entity.Animations.Tank.TankMechanism>();
                mechanism.turretAngularSpeed = 180f;
                Set(tank, "vehicleController", vehicle);
                Set(tank, "tankMechanism", mechanism);
                Set(tank, "tankExplosion", go.AddComponent<Runtime.Entity.Animations.Tank.TankExplosion>());
                // Its shell flies from the muzzle and hurts the first enemy it touches; the muzzle flash, the spent shell and
                // the smoke are blank effects.
                var shell = new GameObject("TankShell");
                shell.AddComponent<BoxCollider>().isTrigger = true;
                tank.projectilePoolable = shell.AddComponent<Runtime.Utility.Projectile>();
                tank.projectileMuzzlePoolable = tank.projectileShellPoolable = tank.projectileSmokePoolable =
                    new GameObject("TankFireEffect").AddComponent<Runtime.Utility.Poolable>();
                tank.damage.value = 20;
            });
            Prefab("HQ_MedicTent_1", go =>
            {
                // Five stretchers for the wounded at the tent's level 0, a row behind it.
                var tent = Building<MedicTentHqBuildingMono>(go);
                var row = new GameObject("stretchers").transform;
                row.SetParent(go.transform, false);
                var stretchers = new Transform[5];
                for (var i = 0; i < stretchers.Length; i++)
                {
                    stretchers[i] = new GameObject("stretcher" + i).transform;
                    stretchers[i].SetParent(row, false);
                    // x is i minus 2, giving local positions -2, -1, 0, 1 and 2, centred on the
                    // tent, all at z -2.
                    stretchers[i].localPosition = new Vector3(i - 2f, 0f, -2f);
                }

                // The map's class is taken from the element type of the stretchersLevelMaps field,
                // so that field must be a generic collection. One map is built and added to the
                // list the field already holds, giving one level entry.
                var map = Activator.CreateInstance(Field(tent, "stretchersLevelMaps").FieldType.GetGenericArguments()[0]);
                Set(map, "stretchersRoot", stretchers);
                ((System.Collections.IList)Get(tent, "stretchersLevelMaps")).Add(map);
                Zone(go, InteractableType.MEDIC_TENT_GET_SOLDIERS);
            });
            // The mortar building has no interaction zone.
            Prefab("HQ_Mortart_1", go => Building<MortarHqBuildingMono>(go));
            Prefab("HQ_RankArea_1", go =>
            {
                Building<RankAreaHqBuildingMono>(go);
                Zone(go, InteractableType.UPGRADE_AREA);
            });
            Prefab("HQ_StorageBox_1", go =>
            {
                Building<StorageHqBuildingMono>(go);
                // The deposit and withdraw zones are 3 wide and sit at x -2.5 and 2.5. They cover
                // -4 to -1 and 1 to 4, so they do not overlap.
                Zone(go, InteractableType.STORAGE_AREA_DEPOSIT, new Vector3(-2.5f, 0f, 0f));
                Zone(go, InteractableType.STORAGE_AREA_WITHDRAW, new Vector3(2.5f, 0f, 0f));
            });
            Prefab("HQ_ExchangeBuilding_1", go =>
            {
                Building<ExchangedHqBuildingMono>(go);
                Zone(go, InteractableType.EXCHANGE_AREA);
            });
            Prefab("HQ_ChargeArea_1", go =>
            {
                Building<BasicBuilding>(go);
                Zone(go, InteractableType.CHARGE_AREA);
            });
            Prefab("HQ_MountBuilding_1", go =>
            {
                var building = Building<MountHqBuildingMono>(go);
                // The currency stacker is a child named purchaseMountCurrencyStacker0.
                building.purchaseMountCurrencyStacker = Children<Runtime.Entity.CurrencyStacker.StorageBoxCurrencyStacker>(building, "purchaseMountCurrencyStacker", 1)[0];
                Zone(go, InteractableType.PURCHASE_MOUNT);
                // The upgrade zone at x -5 covers -6.5 to -3.5, clear of the purchase zone's -1.5
                // to 1.5.
                Zone(go, InteractableType.UPGRADE_AREA, new Vector3(-5f, 0f, 0f));
            });
            // The horse has no idle sound, because Mount defaults it to NONE, and its MAnimal goes
            // into the private animal field.
            Prefab("Mount_Horse_1", go => Set(Mount<Runtime.Entity.Mounts.HorseMount>(go), "animal", go.AddComponent<LanlerelAnimations.Controller.MAnimal>()));
            Prefab("Mount_Motorcycle_1", go =>
            {
                // The motorcycle and the jeep differ in idle sound and in speed, 8 against 10.
                // Each gets its own VehicleController in _vehicleController.
                var motorcycle = Mount<Runtime.Entity.Mounts.MotorcycleMount>(go, SoundType.MOTOR_IDLE);
                motorcycle.speed = 8f;
                Set(motorcycle, "_vehicleController", go.AddComponent<Runtime.Entity.Controls.VehicleController>());
            });
            Prefab("Mount_Jeep_1", go =>
            {
                var jeep = Mount<Runtime.Entity.Mounts.JeepMount>(go, SoundType.JEEP_IDLE);
                jeep.speed = 10f;
                Set(jeep, "_vehicleController", go.AddComponent<Runtime.Entity.Controls.VehicleController>());
            });
            Prefab("HQ_NukeBuilding_1", go =>
            {
                Building<NukeHqBuildingMono>(go);
                Zone(go, InteractableType.NUKE_TRIGGER_AREA);
            });
            Prefab("HQ_Airport_1", go =>
            {
                Building<AirportHqBuildingMono>(go);
                Zone(go, InteractableType.AIRPORT_ENTER_PLANE);
            });
            Prefab("HQ_AmmoProducer_1", go =>
            {
                // Per level: seconds to press a tag into a batch, tags it holds, ammo it holds, the player's weapon.
                var building = Building<AmmoHqBuildingMono>(go);
                // Every array holds two entries, one per level index. At index 1 a batch takes 0.5
                // seconds, holds 20 tags and 200 ammo, and gives the flamethrower. The four arrays
                // are kept the same length.
                building.weaponGenerateTime = new[] { 1f, 0.5f };
                building.maxTagCapacity = new[] { 10, 20 };
                building.maxWeaponCapacity = new[] { 100, 200 };
                building.playerWeaponPerLevel = new[] { WeaponType.MAUSER_RIFLE, WeaponType.FLAMETHROWER };
                // Three ammo MeshRenderers, ammo0 to ammo2, fill the private ammoVisuals field.
                Set(building, "ammoVisuals", Children<MeshRenderer>(building, "ammo", 3));
                // pfCoinTagRef must already hold a GameObject, whose Transform gets a single text
                // child named count0.
                Children<TMPro.TextMeshPro>(((GameObject)Get(building, "pfCoinTagRef")).transform, "count", 1);
                Zone(go, InteractableType.AMMO_PRODUCE_AREA, new Vector3(-2.5f, 0f, 0f));
                Zone(go, InteractableType.UPGRADE_AREA, new Vector3(2.5f, 0f, 0f));
            });
            // The ammo building's press, blank art.
            Prefab("FBX/Modular_Barracks_Ammo_Station/RealPress", go => { });
            Prefab("FBX/Modular_Barracks_Ammo_Station/RealAnim", go => new GameObject("Press_Stick").transform.SetParent(go.transform, false));
            Prefab("Mount_Plane_1", go =>
            {
                var plane = Mount<Runtime.Entity.Mounts.PlaneMount>(go, SoundType.PLANE_IDLE);
                plane.mountType = MountType.PLANE;
                plane.speed = 10f;
                // A plane with a mesh collider flies where the joystick points; physics moves its body.
                Object.DestroyImmediate(go.GetComponent<BoxCollider>());
                // Mount added a BoxCollider and a kinematic Rigidbody. The box is destroyed first
                // so the MeshCollider is the only collider, and the body is made non-kinematic.
                go.AddComponent<MeshCollider>();
                go.GetComponent<Rigidbody>().isKinematic = false;
                var controller = go.AddComponent<Runtime.Entity.Controls.PlaneController>();
                // The movement root is a child of the plane, with an empty model child beneath it.
                controller.planeMovementRoot = new GameObject("planeMovementRoot").transform;
                controller.planeMovementRoot.SetParent(go.transform, false);
                new GameObject("model").transform.SetParent(controller.planeMovementRoot, false);
                plane.planeController = controller;
                // Bombs fall from the bomb bay above the plane onto the point under it.
                plane.detectRadius = 1f;
                // The bomb weapon hangs directly under the plane, with damage chance 1, damage
                // 100, a fire delay of 0.5 and a shoot range of 3.
                var bomb = Weapon(go.transform, typeof(Runtime.Entity.Weapons.BombWeapon), new Runtime.Data.ValueObject.WeaponVo
                    { weaponType = WeaponType.BOMB, bulletKey = PoolKey.Bullet_Bomb, damageChance = 1f, fireDelay = 0.5f, damage = 100, projectileSpeed = 10f, shootRange = 3f });
                // The muzzle sits 3 above the plane. Rotating 90 degrees about x turns its forward
                // axis from +z to -y, pointing straight down.
                bomb.muzzle.localPosition = new Vector3(0f, 3f, 0f);
                bomb.muzzle.localRotation = Quaternion.Euler(90f, 0f, 0f);
                Set(plane, "baseWeapon", bomb);
                // Shot down, the plane leaves its wreck and its rider comes down by parachute.
                var wreck = Children<Runtime.Entity.Animations.Vehicles.DestroyedVehicle>(plane, "wreck", 1)[0];
                // The wreck starts inactive and is stored in the private pfDestroyed field.
                wreck.gameObject.SetActive(false);
                Set(plane, "pfDestroyed", wreck);
                // The parachute is a single child named Parachute0.
                plane.Parachute = Children<Parachute>(plane, "Parachute", 1)[0];
            });
            Prefab("Helicopter_1_F", go =>
            {
                go.AddComponent<Rigidbody>().isKinematic = true;
                go.AddComponent<CapsuleCollider>();
                var helicopter = go.AddComponent<HelicopterUnit>();
                Set(helicopter, "helicopterController", go.AddComponent<Runtime.Entity.Controls.HelicopterController>());
                // Two rockets, each fired from its launcher under the helicopter, and the wreck it leaves.
                var rockets = Children<HelicopterRocket>(helicopter, "rocket", 2);
                foreach (var rocket in rockets)
                {
                    // Each launcher is a child of the helicopter's root, at its origin, rather
                    // than of its rocket, so both rockets fire from the same point.
                    rocket.rocketFireTransformer = new GameObject("launcher").transform;
                    rocket.rocketFireTransformer.SetParent(go.transform, false);
                }

                Set(helicopter, "rockets", rockets);
                Set(helicopter, "tankExplosion", Children<Runtime.Entity.Animations.Tank.TankExplosion>(helicopter, "wreck", 1)[0]);
                // Damage 20, impact radius 3 and vision range 20 are set directly on the unit.
                helicopter.damage.value = 20;
                helicopter.impactRadiusUnitModifier.value = 3f;
                helicopter._visionRange = 20f;
            });
            Prefab("Building_DropBox_1", go =>
            {
                // The crate's body is on the crate itself; the box opens when the player walks into its zone.
                var crate = new GameObject("crate");
                crate.transform.SetParent(go.transform, false);
                // The kinematic body and the solid collider are on the crate child, while
                // ObjectZone puts the trigger and the interactable on the prefab root.
                crate.AddComponent<Rigidbody>().isKinematic = true;
                crate.AddComponent<BoxCollider>();
                Set(go.AddComponent<Runtime.Behaviours.Collectables.DropBox.Box>(), "dropBoxAnimation",
                    crate.AddComponent<Runtime.Entity.Specials.DropBox>());
                ObjectZone(go, InteractableType.DROP_BOX);
            });
            Prefab("NukeBomb", go =>
            {
                // The bomb has a radius of 8 and an explosion child named explosion0. The
                // explosion is also registered below as a prefab of its own.
                go.AddComponent<Runtime.Entity.Specials.NukeBomb>().nukeRadius = 8f;
                Children<Runtime.Entity.Specials.NukeBombExplosion>(go.transform, "explosion", 1);
            });
            Prefab("NukeBombExplosion", go => go.AddComponent<Runtime.Entity.Specials.NukeBombExplosion>());
            foreach (var currency in new[] { "DOG_TAG_GREY", "DOG_TAG_YELLOW", "AMMO" })
                Prefab(currency, go =>
                {
                    go.AddComponent<BoxCollider>().isTrigger = true;
                    // Each lambda captures its own loop value, and Enum.Parse turns the key into
                    // the CurrencyType of the same name. The keys must therefore match the enum's
                    // member names exactly.
                    go.AddComponent<StackableCurrency>().currencyType = Enum.Parse<CurrencyType>(currency);
                });
            // Mauser, bomb and flamethrower bullets all use BulletHolder; only the mortar bullet
            // uses MortarBulletHolder.
            foreach (var bullet in new[] { "Bullet_Mauser", "Bullet_Bomb" }) Prefab(bullet, go => go.AddComponent<BulletHolder>());
            Prefab("Bullet_Mortar", go => go.AddComponent<MortarBulletHolder>());
            Prefab("Bullet_Flamethrower", go => go.AddComponent<BulletHolder>());
            // The coin popup: its art (blank) and the amount it shows.
            Prefab("PopUps/Coin", go => Children<TMPro.TextMeshProUGUI>(go.AddComponent<Image>(), "amount", 1));
            Prefab("PellaVo/Panel/RatePopup", go =>
            {
                var popup = go.AddComponent<Garnodor.Utilities.RatePopup>();
                // Each GTButton comes from a count-1 Children call, so all five objects are named
                // star0. Only the fields m_GT_StarButton1 to m_GT_StarButton5 tell them apart.
                for (var i = 1; i <= 5; i++) Set(popup, "m_GT_StarButton" + i, Children<Garnodor.Utilities.GTButton>(popup, "star", 1)[0]);
            });
            // The consent panel: three pages, titled with the game's name, and the warning, each holding its buttons and
            // toggles; the warning starts hidden.
            Prefab("Garnodor/DataPermissionPanel", go =>
            {
                var panel = go.AddComponent<DataPermissionPanel>();
                var titles = Children<Text>(panel, "page", 3);
                // The {0} in each title is a format placeholder. The same three Text objects,
                // page0 to page2, serve both as the pages and as textsWithGameName.
                for (var i = 0; i < titles.Length; i++) titles[i].text = new[] { "{0} and your data", "How {0} uses your data", "What {0} may use" }[i];
                var pages = titles.Select(title => title.gameObject).ToArray();
                Set(panel, "pages", pages);
                Set(panel, "textsWithGameName", titles);
                // warningPanel must already hold a GameObject, and deactivating it also hides the
                // buttons moved under it below.
                var warning = (GameObject)Get(panel, "warningPanel");
                warning.SetActive(false);
                // Each button field, already set on the panel, is moved under its page. That puts
                // two buttons on the first page, two on the second, four on the third and three on
                // the warning.
                foreach (var (field, parent) in new[] { ("page1AcceptButton", pages[0]), ("manageDataSettingsButton", pages[0]), ("page2AcceptButton", pages[1]),
                             ("page2NextButton", pages[1]), ("page3AcceptButton", pages[2]), ("page3BackButton", pages[2]), ("analyticsToggleButton", pages[2]),
                             ("advertisingToggleButton", pages[2]), ("iUnderstandButton", warning), ("letMeFixMySettingsButton", warning), ("warningButton", warning) })
                    ((Component)Get(panel, field)).transform.SetParent(parent.transform, false);
                // Each toggle's on and off visuals (blank art); a toggle starts off, showing its off visual.
                foreach (var toggle in new[] { "analyticsToggleButton", "advertisingToggleButton" })
                {
                    // ToggleButton's onObject and offObject must already exist when the component
                    // is added, and each gets an Image.
                    var visuals = ((Component)Get(panel, toggle)).gameObject.AddComponent<ToggleButton>();
                    visuals.onObject.AddComponent<Image>();
                    visuals.offObject.AddComponent<Image>();
                    visuals.onObject.SetActive(false);
                }
            });
        }

        private static void Prefab(string key, Action<GameObject> build) =>
            Resources.Register(key, SceneManager.BuildAsset(() =>
            {
                // Each prefab starts as an empty object named with its full key, folder path
                // included, which build then fills.
                var go = new GameObject(key);
                build(go);
                return go;
            }));

        private static void Unit<T>(GameObject go, int team) where T : Component
        {
            // Every unit gets a kinematic body, a capsule collider and a NavMeshAgent before the
            // unit component. Its controller, animation and weapon list then go into private
            // fields.
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<CapsuleCollider>();
            go.AddComponent<UnityEngine.AI.NavMeshAgent>();
            var unit = go.AddComponent<T>();
            Set(unit, "unitController", go.AddComponent<Runtime.Entity.Controls.UnitController>());
            Set(unit, "unitAnimation", go.AddComponent<UnitAnimation>());
            // The player's weapon list runs up to FLAMETHROWER; other soldiers' lists stop at
            // MAUSER_RIFLE.
            Set(unit, "_weaponController", Weapons(go, unit is PlayerSoldier ? WeaponType.FLAMETHROWER : WeaponType.MAUSER_RIFLE));
            // The cast succeeds only when T is FootSoldier or derives from it, so every type
            // passed to Unit must, the player's included.
            var soldier = (FootSoldier)(object)unit;
            // The merged trigger sphere is the unit's own collider; a second one on a child would enter zones too.
            Object.DestroyImmediate(soldier.mergedTriggerSphereCollider.gameObject);
            soldier.mergedTriggerSphereCollider = soldier._normalCollider;
            // speedPerLevel has a single entry, and the NavMeshAgent speed modifier is 5.
            soldier.speedPerLevel = new[] { 3.5f };
            soldier.navMeshAgentSpeedModifier.value = 5f;
            // Team 1 soldiers stop here, and team 0 units go on to the revivable-body setup.
            if (team != 0) return;
            // The bodies of the player and his soldiers stay on the field when they die, to be revived.
            soldier.canOverrideAnimationCollection = ScriptableObject.CreateInstance<AnimationCollection>();
            soldier.canOverrideAnimationCollection.shouldPlayDeathAnimation = true;
            soldier.canOverrideAnimationCollection.TeamWeaponVo = new TeamWeaponVo();
            // Only the player soldier gets IK, a credit text named credit0 and an empty
            // dealItemVisualParent child.
            if (!(unit is PlayerSoldier)) return;
            Set(unit, "ikControl", go.AddComponent<IKControl>());
            soldier.unitVisual.credit = Children<TMPro.TextMeshPro>(soldier, "credit", 1)[0];
            soldier.unitVisual.dealItemVisualParent = new GameObject("dealItemVisualParent");
            soldier.unitVisual.dealItemVisualParent.transform.SetParent(go.transform, false);
        }

        /// <summary>A stack building whose units stand in rows, the given distance apart.</summary>
        private static void Stack(GameObject go, float spacing)
        {
            var stack = Building<UnitStackingHqBuildingMono>(go);
            stack.unitOffset = new Vector2(spacing, spacing);
            // One dot is made per unit of the component's maxWidth. Dots are placed one unit apart
            // whatever the spacing, so a maxWidth of 3 gives x 0, 1 and 2.
            var dots = new Transform[stack.maxWidth];
            for (var i = 0; i < dots.Length; i++)
            {
                dots[i] = new GameObject("dot" + i).transform;
                dots[i].SetParent(go.transform, false);
                dots[i].localPosition = new Vector3(i, 0f, 0f);
            }

            Set(stack, "dots", dots);
        }

        private static T Mount<T>(GameObject go, SoundType idleSound = SoundType.NONE) where T : Runtime.Entity.Mounts.BaseMount
        {
            // Mounts get a kinematic body and a box collider, and the plane changes both after
            // this returns.
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<BoxCollider>();
            var mount = go.AddComponent<T>();
            mount.idleSound = idleSound;
            return mount;
        }

        /// <summary>A weapon list with an entry per weapon type up to the last the unit can carry: the Mauser the soldiers
        /// carry, the flamethrower the ammo building arms the player with (the list is indexed by type).</summary>
        private static Runtime.Entity.Weapons.WeaponList Weapons(GameObject unit, WeaponType last)
        {
            var grab = new GameObject("WeaponGrabSource");
            grab.transform.SetParent(unit.transform, false);
            var list = unit.AddComponent<Runtime.Entity.Weapons.WeaponList>();
            // WeaponMap is a non-public type nested in WeaponList, so it is reached and built
            // through reflection.
            var mapType = typeof(Runtime.Entity.Weapons.WeaponList).GetNestedType("WeaponMap", System.Reflection.BindingFlags.NonPublic)!;
            // The array has one slot per WeaponType value from 0 to last, and each map is stored
            // at its type's value. A last with value 2, for example, gives maps at indices 0, 1
            // and 2.
            var maps = Array.CreateInstance(mapType, (int)last + 1);
            for (var type = (WeaponType)0; type <= last; type++)
            {
                // Only MAUSER_RIFLE gets MauserWeapon; every other type gets a plain BaseWeapon.
                // All share the same stats, and FLAMETHROWER differs only in its bullet key.
                var weapon = Weapon(grab.transform,
                    type == WeaponType.MAUSER_RIFLE ? typeof(Runtime.Entity.Weapons.MauserWeapon) : typeof(Runtime.Entity.Weapons.BaseWeapon),
                    new Runtime.Data.ValueObject.WeaponVo
                    {
                        weaponType = type, bulletKey = type == WeaponType.FLAMETHROWER ? PoolKey.Bullet_Flamethrower : PoolKey.Bullet_Mauser,
                        damageChance = 1f, fireDelay = 1f, damage = 10, projectileSpeed = 30f, damageRange = 1f, shootRange = 10f
                    });
                var map = Activator.CreateInstance(mapType);
                Set(map, "weaponType", type);
                Set(map, "weaponObjectsToEnable", new GameObject[0]);
                Set(map, "baseWeapon", weapon);
                maps.SetValue(map, (int)type);
            }

            Set(list, "weaponMaps", maps);
            Set(list, "weaponGrabSource", grab.transform);
            // The default weapon is MAUSER_RIFLE for the player too.
            list.defaultWeapon = WeaponType.MAUSER_RIFLE;
            return list;
        }

        /// <summary>A weapon on an object of its own (named after its type), its animator holding the aim, fire and idle
        /// clips.</summary>
        private static Runtime.Entity.Weapons.BaseWeapon Weapon(Transform parent, Type weaponType, Runtime.Data.ValueObject.WeaponVo weaponVo)
        {
            var weaponObject = new GameObject(weaponVo.weaponType.ToString());
            weaponObject.transform.SetParent(parent, false);
            weaponObject.AddComponent<Animator>();
            // AddComponent with a Type returns a Component, so weaponType must be BaseWeapon or
            // derive from it for the cast to succeed.
            var weapon = (Runtime.Entity.Weapons.BaseWeapon)weaponObject.AddComponent(weaponType);
            weapon.weaponVo = weaponVo;
            weapon.runtimeAnimatorController = new AnimatorOverrideController
                { animationClips = new[] { new AnimationClip(), new AnimationClip(), new AnimationClip() } };
            return weapon;
        }

        private static T Building<T>(GameObject go) where T : Component
        {
            // ModelsRenderers is added before the building component on every building.
            go.AddComponent<Runtime.Entity.Misc.ModelsRenderers>();
            return go.AddComponent<T>();
        }

        private static void Zone(GameObject building, InteractableType type, Vector3 offset = default)
        {
            var zone = new GameObject(type.ToString());
            zone.transform.SetParent(building.transform, false);
            // A zone is a 3 by 2 by 3 trigger box on a child named after its type, shifted by
            // offset from the building's origin.
            zone.transform.localPosition = offset;
            var trigger = zone.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(3f, 2f, 3f);
            // An upgrade slot is an interactable of its own kind.
            Component interactable = type == InteractableType.UPGRADE_AREA
                ? zone.AddComponent<UpgradeSlotInteractable>() : zone.AddComponent<GenericBuildingInteractable>();
            // UpgradeSlotInteractable gets no type field; only the generic interactable is told
            // its InteractableType. Both are linked to the building's BaseHqBuildingMono, which
            // GetComponent returns as null when there is none.
            if (interactable is GenericBuildingInteractable) Set(interactable, "_interactableType", type);
            Set(interactable, "rootHqBuilding", building.GetComponent<BaseHqBuildingMono>());
        }

        /// <summary>
        /// Reads a field, private or inherited, that Field locates by name.
        /// </summary>
        private static object Get(object target, string field) => Field(target, field).GetValue(target);

        /// <summary>A serialized field, as the editor would have set it.</summary>
        private static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

        private static System.Reflection.FieldInfo Field(object target, string field)
        {
            // This walks from the runtime type up through each base class with DeclaredOnly,
            // because GetField does not return private fields declared on a base class. The
            // nearest declaration wins.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (info != null) return info;
            }

            // A name found on no class in the chain throws MissingFieldException, naming the
            // object's type and the field.
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}
