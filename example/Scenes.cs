/*
 * Builds in code the scenes and prefabs the game expects, using a small set of helpers. Register
 * first adds each ammo and toast prefab to Resources under its load path, then registers one
 * builder per scene name. Those builders assemble managers, the HUD, the player and the map from
 * the helpers. Ship, Site and Shot hold the setup shared by each family and return the component,
 * so callers set only type-specific fields afterwards. The static mixer is handed to both
 * StaticLoader and the settings bars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Welnolor.Stars.Example
{
    /// <summary>
    /// Builds in code, as the engine would load them from the scene and prefab files, the scenes
    /// and prefabs the game needs. Art and sound are blank placeholders.
    /// </summary>
    public static class Scenes
    {
        /// <summary>The game's one audio mixer asset, with the Music and Effect levels.</summary>
        public static readonly AudioMixer mixer = new AudioMixer();

        /// <summary>Registers the assets that Resources.Load reads and a builder for each scene the code loads.</summary>
        public static void Register()
        {
            // Bullet takes speed, damage, scatter and lifeTime in that order, and each name is
            // registered under "Prefab/Ammo/" plus that name.
            Bullet("RG1", 20, 5, 2, 1.5f);
            Bullet("RG2", 22, 4, 2, 1.4f);
            Bullet("XD1", 15, 4, 15, 1f);
            // Beams pass distance, damage and lifeTime; their speed and scatter are fixed at 0
            // inside Beam.
            Beam("L1", 25, 30, 1f);
            Beam("L2", 30, 40, 1.2f);
            // Bombs pass radius and damage; Bomb fixes their speed at 10 and lifeTime at 3.
            Bomb("Bomber1", 3, 30);
            Bomb("Bomber2", 3.5f, 40);
            var toast = UI("Toast", null);
            toast.AddComponent<Text>();
            toast.AddComponent<Toast>();
            Resources.Add("Prefab/UI/Toast", toast);
            // These names are the ones SceneChanger.target, MapManager.nextScene and Program
            // compare against, so they must stay identical.
            Host.AddScene("MainMenu", MainMenu);
            Host.AddScene("LoadScene", LoadScene);
            Host.AddScene("Spawn", Spawn);
            Host.AddScene("Teaching", Teaching);
        }

        public static void MainMenu()
        {
            // Loader comes first here and in Spawn, so both scenes get the ToastManager and
            // StaticLoader objects.
            Loader();
            var changer = Obj("SceneChanger").AddComponent<SceneChanger>();
            changer.target = "Spawn";
            changer.switchAni = Ani(changer.gameObject);
        }

        public static void LoadScene()
        {
            var manager = Obj("LoadSceneManager").AddComponent<LoadSceneManager>();
            manager.bar = Bar("Bar", manager.transform);
            manager.switchAni = Ani(manager.gameObject);
        }

        /// <summary>The battle: the player, the HUD, the managers and a map of combat sites full of Lings.</summary>
        public static void Spawn()
        {
            Obj("TurretParent").AddComponent<TurretParent>();
            Obj("PauseManager").AddComponent<PauseManager>();
            Obj("EnemyManager").AddComponent<EnemyManager>();
            Obj("GameManager").AddComponent<GameManager>();
            Obj("SaveManager").AddComponent<SaveManager>();
            Loader();
            // One box prefab is shared by the equipment buttons in the HUD and by the combat and
            // core sites.
            var box = Host.Prefab(Box(null));
            Hud(box);
            PlayerShip();
            var camera = Obj("PlayerCamera").AddComponent<PlayerCamera>();
            camera.location = new Vector3(0, 0, -10);
            camera.gameObject.AddComponent<Camera>();
            var minimapCamera = Obj("MinimapCamera").AddComponent<Camera>();
            minimapCamera.orthographicSize = 20;
            minimapCamera.gameObject.AddComponent<MinimapCamera>();
            var map = Obj("MapManager").AddComponent<MapManager>();
            // A single Ling prefab, armed with RG1 and carrying no devices, feeds both the combat
            // site and the core site.
            var ling = Host.Prefab(Ling(ItemType.RG1, 0));
            // Only one combat site template is given while combatSiteCount is 2. That template's
            // wave repeats the Ling three times.
            map.combatSites = new[] { Host.Prefab(CombatSite(ling, 3, box)) };
            map.combatSiteCount = 2;
            map.relicSites = new[] { Host.Prefab(RelicSite()) };
            map.starGateSite = Host.Prefab(StarGateSite());
            map.nextScene = "Spawn";
            map.coreSite = Host.Prefab(CoreSite(ling, box));
            map.size = new Vector2(300, 300);
            map.minDis = 80;
        }

        /// <summary>The tutorial: the battle with no combat sites, the script's text and its practice objects.</summary>
        public static void Teaching()
        {
            Spawn();
            // Teaching reuses the whole battle and then finds MapManager by the object name Spawn
            // gave it, to turn off combat sites.
            GameObject.Find("MapManager").GetComponent<MapManager>().combatSiteCount = 0;
            // The practice objects are parented under TeachingObjects and all deactivated by the
            // loop below. They are Move1, a RG1 Ling, an L1 Ling renamed D, a Box and an
            // InfiniteSite.
            var to = Obj("TeachingObjects").transform;
            Obj("Move1", to).SetActive(false);
            Ling(ItemType.RG1, 0).transform.parent = to;
            var d = Ling(ItemType.L1, 0);
            d.name = "D";
            d.transform.parent = to;
            Box(to);
            InfiniteSite().transform.parent = to;
            for (int i = 0; i < to.childCount; i++) to.GetChild(i).gameObject.SetActive(false);
            // Site names its object after its type, so the tutorial site is found as
            // "InfiniteSite" and renamed, then found again under its new name to move it to y 150.
            to.Find("InfiniteSite").name = "C_Teaching";
            to.Find("C_Teaching").position = new Vector3(0, 150, 0);
            // "UI" is the HUD object that Hud creates under MainUI, so this lookup depends on
            // Spawn having already run.
            var text = UI("TeachingText", GameObject.Find("UI").transform);
            text.AddComponent<Text>();
            text.AddComponent<TeachingMission>().to = to;
        }

        public static GameObject Obj(string name, Transform parent = null, string layer = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            // The layer is resolved by name through LayerMask.NameToLayer and is left untouched
            // when no name is given.
            if (layer != null) go.layer = LayerMask.NameToLayer(layer);
            return go;
        }

        static GameObject UI(string name, Transform parent, float width = 100, float height = 100)
        {
            var go = Obj(name, parent);
            // A RectTransform is added with the given size, which defaults to 100 by 100.
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            return go;
        }

        static Animation Ani(GameObject go) => go.AddComponent<Animation>();

        /// <summary>
        /// Sprites are read from Resources under "Texture/" plus the name.
        /// </summary>
        static Sprite Art(string name) => Resources.Load<Sprite>("Texture/" + name);

        static CircleCollider2D Trigger(GameObject go, float radius)
        {
            // Every trigger helper call yields a trigger circle collider, not a solid one.
            var col = go.AddComponent<CircleCollider2D>();
            col.isTrigger = true;
            col.radius = radius;
            return col;
        }

        static HProgressBar Bar(string name, Transform parent)
        {
            var go = UI(name, parent);
            var bar = go.AddComponent<HProgressBar>();
            // The bar fills the Image on its own object, which is what HProgressBar.SetValue
            // clamps and writes to.
            bar.fill = go.AddComponent<Image>();
            return bar;
        }

        static FloatText Float(Transform parent)
        {
            var go = Obj("FloatText", parent);
            go.AddComponent<Text>();
            return go.AddComponent<FloatText>();
        }

        static T Button<T>(string name, Transform parent) where T : HButton, new()
        {
            var go = UI(name, parent);
            var button = go.AddComponent<T>();
            // ani is filled because HButton plays its drag clips on it.
            button.ani = Ani(go);
            return button;
        }

        static T Frame<T>(string name, Transform parent) where T : ItemButton, new()
        {
            var go = UI(name, parent);
            var frame = go.AddComponent<T>();
            frame.ani = Ani(go);
            // An item frame has an Image child named Display and a progress bar child named
            // Progress, each sized 100 by 100.
            frame.display = UI("Display", go.transform).AddComponent<Image>();
            frame.progressBar = Bar("Progress", go.transform);
            return frame;
        }

        static void Loader()
        {
            Obj("ToastManager");
            // Both scenes' StaticLoader receive the same static mixer that the AudioBars in Hud
            // use.
            Obj("StaticLoader").AddComponent<StaticLoader>().mixer = mixer;
        }

        /// <summary>
        /// Shot holds the setup common to every ammo kind: sprite, animation, hit sprite, layers
        /// "Main" and "Player", and registration under "Prefab/Ammo/". It returns the component so
        /// Beam and Bomb can add their own fields.
        /// </summary>
        static T Shot<T>(string name, float speed, float damage, float scatter, float lifeTime) where T : Ammo, new()
        {
            var go = Obj(name);
            var ammo = go.AddComponent<T>();
            ammo.img = go.AddComponent<SpriteRenderer>();
            ammo.ani = Ani(go);
            ammo.effect = Art("Ammo/Hit");
            ammo.speed = speed;
            ammo.damage = damage;
            ammo.scatter = scatter;
            ammo.lifeTime = lifeTime;
            ammo.layers = new[] { "Main", "Player" };
            Resources.Add("Prefab/Ammo/" + name, go);
            return ammo;
        }

        /// <summary>
        /// Bullets get a 0.1 radius trigger.
        /// </summary>
        static void Bullet(string name, float speed, float damage, float scatter, float lifeTime) =>
            Trigger(Shot<Ammo>(name, speed, damage, scatter, lifeTime).gameObject, .1f);

        static void Beam(string name, float distance, float damage, float lifeTime)
        {
            var laser = Shot<LaserAmmo>(name, 0, damage, 0, lifeTime);
            laser.distance = distance;
            // The laser carries a LineRenderer and a LaserEffect child in place of a trigger.
            laser.r = laser.gameObject.AddComponent<LineRenderer>();
            laser.laserEff = Obj("LaserEffect", laser.transform);
        }

        static void Bomb(string name, float radius, float damage)
        {
            var bomb = Shot<Bomb>(name, 10, damage, 0, 3);
            bomb.radius = radius;
            bomb.bombEff = Obj("BombEffect", bomb.transform);
            bomb.clip = Resources.Load<AudioClip>("Audio/Combat/Bomb");
            bomb.gameObject.AddComponent<AudioSource>();
            Obj("Trail", bomb.transform);
            // A bomb has an AudioSource for its clip, BombEffect and Trail children, and a 0.2
            // radius trigger.
            Trigger(bomb.gameObject, .2f);
        }

        /// <summary>A ship with its sprite, collider, Lock, Mark and Effects children and, if asked, a turret.</summary>
        public static T Ship<T>(string name, string layer, float hp, float shelter, float energy, bool turret = true) where T : Spaceship, new()
        {
            var go = Obj(name, null, layer);
            go.AddComponent<SpriteRenderer>();
            Ani(go);
            go.AddComponent<CircleCollider2D>();
            var ship = go.AddComponent<T>();
            ship.hname = name;
            // hp, shelter and energy are set together with their maxima, so every ship starts
            // full. For the player that means 400, 100 and 400.
            ship.hp = ship.maxHp = hp;
            ship.shelter = ship.maxShelter = shelter;
            ship.energy = ship.maxEnergy = energy;
            // These are the base values: regain times of 1 and 0.1, move speed 5 and rotate speed
            // 0.1. PlayerShip and Ling overwrite some of them.
            ship.shelterRegainTime = 1;
            ship.energyRegainTime = .1f;
            ship.moveSpeed = 5;
            ship.rotateSpeed = .1f;
            ship.destoryImg = Art("Ship/Destroyed");
            // The Lock child starts inactive, while Mark and Effects start active.
            Obj("Lock", go.transform).SetActive(false);
            Obj("Mark", go.transform);
            var effects = Obj("Effects", go.transform);
            Ani(Obj("ShelterEffect", effects.transform));
            var equipment = Obj("EquipmentEffect", effects.transform);
            equipment.AddComponent<SpriteRenderer>();
            Ani(equipment);
            // LargeDummy passes false here and builds its five turrets itself.
            if (turret) ship.turret = Turret(ship, "Turret", new Vector3(0, .2f, 0));
            return ship;
        }

        public static ShipTurret Turret(Spaceship ship, string name, Vector3 at)
        {
            var go = Obj(name, ship.transform);
            // The turret is a child placed at the given local offset, which is 0, 0.2 for the
            // default ship turret. Its owner and spaceship point back to the ship.
            go.transform.localPosition = at;
            var turret = go.AddComponent<ShipTurret>();
            turret.owner = ship.transform;
            turret.spaceship = ship;
            turret.head = new Vector3(0, .6f, 0);
            turret.display = go.AddComponent<SpriteRenderer>();
            go.AddComponent<AudioSource>();
            return turret;
        }

        static Player PlayerShip()
        {
            // Here the layer is "Player" and the tag is also "Player". The player regains shield
            // twice as fast and energy twice as fast as the base ship, and moves at 6 in place of
            // 5.
            var player = Ship<Player>("Player", "Player", 400, 100, 400);
            player.gameObject.tag = "Player";
            player.gameObject.AddComponent<Rigidbody2D>();
            player.moveSpeed = 6;
            player.energyRegainTime = .05f;
            player.shelterRegainTime = .5f;
            player.equipmentCount = 2;
            // By ItemType's digit rule, RG1 and L1 are weapons and SG1 and ER1 are devices. The
            // two device slots match the two EquipmentButtons in Hud.
            player.startings = new[] { ItemType.RG1, ItemType.L1, ItemType.SG1, ItemType.ER1 };
            player.floatText = Float(player.transform);
            return player;
        }

        public static GameObject Ling(ItemType weapon, int devices)
        {
            // A Ling has 30 hp, 10 shelter and 100 energy, and moves at 3. Its devices argument
            // becomes equipmentCount.
            var ling = Ship<Ling>("Ling", "Main", 30, 10, 100);
            ling.moveSpeed = 3;
            ling.weaponType = weapon;
            ling.equipmentCount = devices;
            return ling.gameObject;
        }

        public static GameObject Dummy()
        {
            var dummy = Ship<Dummy>("Dummy", "Main", 60, 20, 100);
            dummy.weaponType = ItemType.Bomber1;
            dummy.equipmentCount = 1;
            return dummy.gameObject;
        }

        /// <summary>A carrier with five turrets that launches Lings every spawnTime seconds.</summary>
        public static GameObject LargeDummy(GameObject spawn)
        {
            // turrets and weapons are parallel arrays of five. Turret i sits at x = i - 2, from -2
            // to 2, and uses weapons[i], so turret 0 has RG1 and turret 4 has Bomber1.
            var boss = Ship<Large_Dummy>("Large_Dummy", "Main", 500, 100, 300, false);
            boss.equipmentCount = 1;
            boss.turrets = new ShipTurret[5];
            for (int i = 0; i < 5; i++) boss.turrets[i] = Turret(boss, "Turret" + i, new Vector3(i - 2, 0, 0));
            boss.weapons = new[] { ItemType.RG1, ItemType.RG2, ItemType.Bomber2, ItemType.XD1, ItemType.Bomber1 };
            // The one spawn entry is the prefab the boss launches, every spawnTime of 5, offset 3
            // below its centre.
            boss.spawns = new[] { spawn };
            boss.spawnTime = 5;
            boss.spawnPos = new Vector3(0, -3, 0);
            return boss.gameObject;
        }

        public static GameObject MobSpawner(GameObject[] mobs)
        {
            var spawner = Obj("MobSpawner").AddComponent<MobSpawner>();
            spawner.mobs = mobs;
            spawner.delay = 1;
            return spawner.gameObject;
        }

        /// <summary>A supply crate with its interaction trigger and floating text.</summary>
        public static GameObject Box(Transform parent)
        {
            var go = Obj("Box", parent);
            var box = go.AddComponent<Box>();
            box.img = Art("Structure/Box");
            box.text = Float(go.transform);
            // The box interacts through a trigger of radius 3.
            Trigger(go, 3);
            return go;
        }

        static T Site<T>(string hname, SiteType type, float radius) where T : Site, new()
        {
            // The object is named after the site type, such as "InfiniteSite", and Teaching relies
            // on that name. A trigger is added only for a radius above 0, so relic, shop and star
            // gate sites have none on the site object itself.
            var go = Obj(typeof(T).Name);
            var site = go.AddComponent<T>();
            site.hname = hname;
            site.type = type;
            if (radius > 0) Trigger(go, radius);
            return site;
        }

        static List<EnemySpawnInfo> Wave(params GameObject[] enemies)
        {
            var list = new List<EnemySpawnInfo>();
            for (int i = 0; i < enemies.Length; i++)
                list.Add(new EnemySpawnInfo { prefab = enemies[i], location = new Vector2(i % 3 * 2 - 2, 6), count = 1 });
            return list;
        }

        public static GameObject CombatSite(GameObject enemy, int count, GameObject box)
        {
            var site = Site<CombatSite>("敌对信号", SiteType.Combat, 15);
            site.enemies = Wave(enemy);
            // The single wave entry's count is overwritten, so CombatSite(ling, 3, box) spawns
            // three Lings from one position.
            site.enemies[0].count = count;
            site.relicPossibility = .25f;
            site.box = box;
            site.minMoney = 50;
            site.maxMoney = 100;
            site.item = ItemType.RG2;
            site.itemPossibility = .3f;
            return site.gameObject;
        }

        /// <summary>Waves every time seconds while its core stands.</summary>
        public static GameObject CoreSite(GameObject enemy, GameObject box)
        {
            var site = Site<CoreSite>("核心信号", SiteType.Combat, 15);
            // Two Ling entries are spawned, at x -2 and 0. itemPossibility 1 sets the L2 chance to
            // one.
            site.enemies = Wave(enemy, enemy);
            site.time = 5;
            site.box = box;
            site.minMoney = 200;
            site.maxMoney = 300;
            site.item = ItemType.L2;
            site.itemPossibility = 1;
            // The core is a Main-layer attackable child with 300 hp and its own inactive Lock. It
            // is the object the site keeps as core.
            var core = Obj("Core", site.transform, "Main");
            core.AddComponent<SpriteRenderer>();
            Ani(core);
            core.AddComponent<CircleCollider2D>();
            var item = core.AddComponent<AttackableItem>();
            item.hname = "核心";
            item.hp = item.maxHp = 300;
            Obj("Lock", core.transform).SetActive(false);
            site.core = core;
            return site.gameObject;
        }

        /// <summary>Endless waves; the last of its nine entries is the boss.</summary>
        public static GameObject InfiniteSite()
        {
            var site = Site<InfiniteSite>("教程信号", SiteType.Combat, 15);
            // This site makes its own Ling prefabs rather than using Spawn's. The gunner variant
            // has RG2 and two devices.
            var ling = Host.Prefab(Ling(ItemType.RG1, 0));
            var gunner = Host.Prefab(Ling(ItemType.RG2, 2));
            // Nine entries give x positions -2, 0, 2 three times over. The boss is at index 8, so
            // 8 % 3 * 2 - 2 puts it at x 2, and it launches the plain Ling prefab.
            site.enemies = Wave(ling, ling, ling, gunner, gunner, gunner, Host.Prefab(Dummy()), ling, Host.Prefab(LargeDummy(ling)));
            return site.gameObject;
        }

        public static GameObject RelicSite()
        {
            var site = Site<RelicSite>("遗迹信号", SiteType.Relic, 0);
            // The relic's box is built as a child of the site, not taken from the shared box
            // prefab.
            site.box = Box(site.transform).GetComponent<Box>();
            site.types = new[] { ItemType.L2, ItemType.AR2, ItemType.XD1 };
            return site.gameObject;
        }

        /// <summary>Three shops in a row, four units apart, drawn from four items.</summary>
        public static GameObject ShopSite(GameObject box)
        {
            var site = Site<ShopSite>("商店信号", SiteType.Shop, 0);
            // The shop is built standalone and turned into a prefab for the site to place. Its
            // trigger has radius 1.5.
            var shop = Obj("Shop").AddComponent<Shop>();
            shop.img = Art("Structure/Shop");
            shop.text = Float(shop.transform);
            shop.box = box;
            Trigger(shop.gameObject, 1.5f);
            site.shop = Host.Prefab(shop.gameObject);
            // Each entry gives an item with a minMoney to maxMoney price range. For example, RG2
            // spans 100 to 150.
            site.items = new[]
            {
                new ShopItem { item = ItemType.RG2, minMoney = 100, maxMoney = 150 },
                new ShopItem { item = ItemType.AR2, minMoney = 120, maxMoney = 160 },
                new ShopItem { item = ItemType.XD1, minMoney = 80, maxMoney = 120 },
                new ShopItem { item = ItemType.L2, minMoney = 200, maxMoney = 260 }
            };
            site.count = 3;
            site.startLocation = new Vector3(-4, 0, 0);
            site.devide = 4;
            return site.gameObject;
        }

        /// <summary>Trades 50 energy for 40 armor, twice.</summary>
        public static GameObject RepairShop()
        {
            var shop = Obj("RepairShop").AddComponent<RepairShop>();
            shop.gameObject.AddComponent<SpriteRenderer>();
            // The sprite shown comes from Structure/Repair, with Structure/RepairBroken kept as
            // broken, and the BreakEffect child starts inactive.
            shop.img = Art("Structure/Repair");
            shop.text = Float(shop.transform);
            shop.cost = 50;
            shop.amount = 40;
            shop.useTime = 2;
            shop.broken = Art("Structure/RepairBroken");
            shop.effect = Obj("BreakEffect", shop.transform);
            shop.effect.SetActive(false);
            Trigger(shop.gameObject, 3);
            return shop.gameObject;
        }

        public static GameObject StarGateSite()
        {
            var site = Site<StarGateSite>("星门", SiteType.StarGate, 0);
            var gate = Obj("StarGate", site.transform).AddComponent<StarGate>();
            gate.img = Art("Structure/StarGate");
            gate.relaxAngle = 5;
            gate.wait = .5f;
            // The clips are kept in order: Turn, then Warp.
            gate.clips = new[] { Resources.Load<AudioClip>("Audio/Gate/Turn"), Resources.Load<AudioClip>("Audio/Gate/Warp") };
            gate.gameObject.AddComponent<AudioSource>();
            Trigger(gate.gameObject, 5);
            // WarpEffect is a child of the site, not of the gate, and it gets its own Animation.
            gate.eff = Obj("WarpEffect", site.transform);
            Ani(gate.eff);
            site.starGate = gate;
            return site.gameObject;
        }

        /// <summary>A stick inside its background, for the HJoyStick script.</summary>
        public static HJoyStick HStick()
        {
            var bg = UI("HJoyStick", null, 110, 110);
            var stick = bg.AddComponent<HJoyStick>();
            stick.bg = (RectTransform)bg.transform;
            // The background is 110 by 110 and the stick child is 40 by 40, and both are
            // referenced as RectTransforms.
            stick.stick = (RectTransform)UI("Stick", bg.transform, 40, 40).transform;
            stick.ani = Ani(bg);
            return stick;
        }

        static GameObject WarpPad()
        {
            var go = UI("WarpPad", null);
            var pad = go.AddComponent<WarpPad>();
            // The icons follow SiteType's order, Combat, StarGate, Relic and Shop, so a site type
            // can pick its icon by position.
            pad.icons = new[] { Art("UI/Combat"), Art("UI/StarGate"), Art("UI/Relic"), Art("UI/Shop") };
            pad.icon = UI("Icon", go.transform).AddComponent<Image>();
            pad.title = UI("Title", go.transform).AddComponent<Text>();
            var button = go.AddComponent<WarpToButton>();
            button.pad = pad;
            button.ani = Ani(go);
            button.wrapClip = Resources.Load<AudioClip>("Audio/Warp");
            go.AddComponent<AudioSource>();
            // WarpList receives this as a prefab; it is the object whose WarpToButton children
            // Program walks in the container.
            return Host.Prefab(go);
        }

        /// <summary>MainUI with its Mask, the HUD under UI, the pause menu and the settings panel.</summary>
        static void Hud(GameObject box)
        {
            // MainUI is 1920 by 1080 and holds Mask, the HUD root named UI, PauseMenu and
            // SettingPanel. Teaching finds "UI" by that name.
            var main = UI("MainUI", null, 1920, 1080);
            main.AddComponent<MainUI>();
            Ani(main);
            UI("Mask", main.transform).AddComponent<CanvasGroup>();
            var ui = UI("UI", main.transform);
            ui.AddComponent<CanvasGroup>();
            ui.AddComponent<SingleAreaFitter>().rtf = (RectTransform)ui.transform;
            var hud = ui.transform;
            Button<ShootButton>("ShootButton", hud);
            var stick = UI("MoveStick", hud, 200, 200).AddComponent<MoveStick>();
            stick.content = (RectTransform)UI("Content", stick.transform, 60, 60).transform;
            stick.ani = Ani(stick.gameObject);
            Frame<WeaponSwicher>("WeaponSwicher", hud);
            // Two equipment buttons are made, with indexes 0 and 1, to match the player's
            // equipmentCount of 2.
            for (int i = 0; i < 2; i++)
            {
                var button = Frame<EquipmentButton>("EquipmentButton" + i, hud);
                button.index = i;
                button.img = button.gameObject.AddComponent<Image>();
                button.box = box;
                button.normalSprite = Art("UI/Equipment");
                button.disabledSprite = Art("UI/EquipmentDisabled");
            }
            var warp = Button<WarpButton>("WarpButton", hud);
            warp.gameObject.AddComponent<Image>();
            warp.normalImg = Art("UI/Warp");
            warp.chosenImg = Art("UI/WarpChosen");
            var list = UI("WarpList", hud).AddComponent<WarpList>();
            // The warp list starts with its x scale at 0, so it is collapsed horizontally until
            // something scales it back.
            list.transform.localScale = new Vector3(0, 1, 1);
            Ani(list.gameObject);
            list.container = (RectTransform)UI("Container", list.transform).transform;
            list.warpPad = WarpPad();
            var interaction = Button<InteractionButton>("InteractionButton", hud);
            interaction.img = UI("Icon", interaction.transform).AddComponent<Image>();
            UI("EditSign", hud).AddComponent<EditSign>();
            UI("MoneyText", hud).AddComponent<Text>().gameObject.AddComponent<MoneyText>();
            var info = UI("EnemyInfoPanel", hud).AddComponent<EnemyInfoPanel>();
            info.title = UI("Title", info.transform).AddComponent<Text>();
            info.hpBar = Bar("Hp", info.transform);
            info.energyBar = Bar("Energy", info.transform);
            UI("MinimapArrow", hud).AddComponent<MinimapArrow>();
            Button<SwitchTargetButton>("SwitchTargetButton", hud);
            var minimap = UI("Minimap", hud, 256, 192).AddComponent<MinimapCanva>();
            minimap.rectTransform = (RectTransform)minimap.transform;
            minimap.image = minimap.gameObject.AddComponent<RawImage>();

            // PauseButton sits on the HUD, while the resume, home and settings buttons sit inside
            // the menu. The buttons that toggle it hold a reference to the menu, which starts
            // inactive.
            var menu = UI("PauseMenu", main.transform);
            menu.AddComponent<CanvasGroup>();
            Button<PauseButton>("PauseButton", hud).pauseMenu = menu;
            Button<ReventButton>("ReventButton", menu.transform).pauseMenu = menu;
            Button<HomeButton>("HomeButton", menu.transform);
            Button<SettingButton>("SettingButton", menu.transform).pauseMenu = menu;
            menu.SetActive(false);
            var panel = UI("SettingPanel", main.transform);
            panel.AddComponent<CanvasGroup>();
            panel.AddComponent<SettingPanel>();
            var content = UI("Content", panel.transform);
            foreach (var type in new[] { VolumeType.Music, VolumeType.Effect })
            {
                // There is one AudioBar per VolumeType on the shared mixer. Its Slider calls
                // OnValueChanged on every change, and the lambda drops the new value.
                var bar = UI(type + "Bar", content.transform).AddComponent<AudioBar>();
                bar.type = type;
                bar.mixer = mixer;
                UI("Slider", bar.transform).AddComponent<Slider>().onValueChanged.AddListener(v => bar.OnValueChanged());
            }
            Button<SettingCloseButton>("SettingCloseButton", panel.transform).pauseMenu = menu;
        }
    }
}
