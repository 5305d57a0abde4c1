using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The build list: each scene is built from the game's own classes with the objects, fields and
/// links its scene file would hold. Art is blank placeholders: named clips and tiles.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register("MainMenu", MainMenuScene);
        Engine.Register("Intro", IntroScene);
        Engine.Register("LevelSelect", LevelSelectScene);
        Engine.Register("GameScene", GameScene);
        Engine.Register("Level2", Level2Scene);
        Engine.Register("Level3", Level3Scene);
        Engine.Register("testScene", TestScene);
    }

    static void MainMenuScene()
    {
        var audio = Make("AudioManager");
        audio.AddComponent<AudioSource>();
        var sounds = audio.AddComponent<AudioManager>();
        sounds.buttonClickSound = Clip("ButtonClick");
        sounds.shootSound = Clip("Shoot");
        sounds.bubblePopSound = Clip("BubblePop");

        var bgm = Make("BGMManager");
        var music = bgm.AddComponent<BGMManager>();
        music.audioSource = bgm.AddComponent<AudioSource>();
        music.bgmClip = Clip("MenuBGM");

        var menu = Make("Menu");
        var source = menu.AddComponent<AudioSource>();
        var load = menu.AddComponent<LoadScene>();
        load.collectSound = Clip("Collect");
        var mainMenu = menu.AddComponent<MainMenu>();
        var quit = menu.AddComponent<exit>();
        var playAudio = menu.AddComponent<PlayAudio>();
        playAudio.audioClip = Clip("Sound");
        playAudio.audioSource = source;

        MakeButton("StartButton", sounds.PlayButtonClickSound, load.intro);
        MakeButton("LevelsButton", sounds.PlayButtonClickSound, load.LevelSelect);
        MakeButton("TestButton", sounds.PlayButtonClickSound, mainMenu.StartBtnOnClick);
        MakeButton("QuitButton", sounds.PlayButtonClickSound, quit.QuitGame);
        MakeButton("SoundButton", playAudio.PlayAudioClip, load.PlayAudio);
    }

    static void IntroScene()
    {
        MakeCamera();
        var intro = Make("ComicIntroController").AddComponent<ComicIntroController>();
        var panels = new[] { "Panel1", "Panel2", "Panel3" }.Select(name => Make(name).AddComponent<Image>()).ToArray();
        var next = MakeButton("NextButton");
        MakeText("Text", "下一页").transform.SetParent(next.transform);
        Set(intro, "comicPanels", panels);
        Set(intro, "skipButton", MakeButton("SkipButton"));
        Set(intro, "nextButton", next);
        Set(intro, "backgroundMusic", Clip("IntroBGM"));
        Set(intro, "pageTurnSound", Clip("PageTurn"));
    }

    static void LevelSelectScene()
    {
        var load = Make("LoadScene").AddComponent<LoadScene>();
        MakeButton("Level1Button", load.Level_1);
        MakeButton("Level2Button", load.Level_2);
        MakeButton("Level3Button", load.Level_3);
        MakeButton("MenuButton", load.returnMenu);
    }

    static void GameScene()
    {
        var kit = new LevelKit();
        kit.timer.gameObject.SetActive(false);

        var group = Engine.Prefab("EnemyGroup");
        MakeEnemy("Enemy1", 0, 0, group.transform).AddComponent<EnemyController>();
        MakeEnemy("Enemy2", 2, 0, group.transform).AddComponent<EnemyController>();
        var spawnerObject = Make("EnemySpawner_2", 8, 4);
        var spawner = spawnerObject.AddComponent<EnemySpawner_2>();
        spawner.enemyGroupPrefab = group;
        spawnerObject.SetActive(false);

        var dialogue = Make("DialogueManager").AddComponent<DialogueManager>();
        dialogue.dialogueText = MakeText("DialogueText", "");
        dialogue.sentences = new[]
        {
            "你好，勇敢的泡泡战士！",
            "敌人正在用颜料侵占这片土地。",
            "点击鼠标发射颜料泡泡，把地面涂成你的颜色。",
            "使用 WASD 或方向键移动。",
            "小心！敌人来了！",
            "坚持住，守护你的领地。",
            "胜利就在眼前！",
        };
        dialogue.enemySpawner = spawner;
        dialogue.timerText = kit.timer;
        MakeButton("NextButton", dialogue.NextSentence);

        var manager = Make("Level_1Manager").AddComponent<Level_1Manager>();
        manager.level1BGM = Clip("Level1BGM");
        manager.timerText = kit.timer;
        manager.dialogueManager = dialogue;
        manager.sliderController = kit.slider;
        manager.playerController = kit.player;
        manager.enemySpawner = spawner;
        manager.winText = kit.win;
        manager.loseText = kit.lose;
        dialogue.level1_Manager = manager;
    }

    static void Level2Scene()
    {
        var kit = new LevelKit();
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.timerText = kit.timer;
        manager.sliderController = kit.slider;
        manager.playerController = kit.player;
        manager.winText = kit.win;
        manager.loseText = kit.lose;

        var groupA = Engine.Prefab("EnemyGroupA");
        MakeEnemy("Enemy1", 0, 0, groupA.transform).AddComponent<EnemyController>();
        MakeEnemy("Enemy2", 2, 0, groupA.transform).AddComponent<EnemyController>();
        var groupB = Engine.Prefab("EnemyGroupB");
        var painter = MakeEnemy("PainterEnemy", 0, 0, groupB.transform).AddComponent<EnemyController_2>();
        painter.tilemap = kit.tilemap;
        painter.paintTiles = new TileBase[] { kit.enemyTile };
        var spawner = Make("EnemySpawner", -8, 4).AddComponent<EnemySpawner>();
        spawner.enemyGroupPrefab = groupA;
        spawner.enemyGroupPrefab2 = groupB;

        var collection = Make("CollectionSpawner").AddComponent<CollectionSpawner>();
        collection.collectiblePrefab = MakeHeart(Engine.Prefab("Heart"));
        collection.spawnAreaMin = new Vector2(-8, -4);
        collection.spawnAreaMax = new Vector2(8, 4);
        MakeHeart(Make("Heart", 3, -2));
    }

    static void Level3Scene()
    {
        var kit = new LevelKit();
        var manager = Make("Level_3GameManager").AddComponent<Level_3GameManager>();
        manager.timerText = kit.timer;
        manager.sliderController = kit.slider;
        manager.playerController = kit.player;
        manager.winText = kit.win;
        manager.loseText = kit.lose;

        var bossObject = Make("Boss", 0, -4);
        var boss = bossObject.AddComponent<BossController>();
        boss.animator = bossObject.AddComponent<Animator>();
        boss.effect = Make("AttackEffect", 0, 0, bossObject.transform);
        boss.effect.SetActive(false);
        boss.tilemap = kit.tilemap;
        boss.paintTile = kit.enemyTile;
        boss.collectSound = Clip("BossAttack");

        var goldBubble = Engine.Prefab("GoldBubble");
        goldBubble.AddComponent<CircleCollider2D>();
        goldBubble.AddComponent<GoldBubble>();
        var spawner = Make("BubbleSpawner").AddComponent<BubbleSpawner>();
        spawner.bubblePrefab = goldBubble;
        spawner.spawnPoint = Make("BubbleSpawnPoint", 4, 2).transform;
    }

    static void TestScene()
    {
        MakeCamera();
        Make("EventSystem").AddComponent<EventSystem>();
        MakeHearts();

        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<GirdPlayerController>();
        player.AddComponent<TilePainter_2>().bubblePrefab = Engine.Prefab("Bubble");
        player.AddComponent<CharacterAttributes>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<SphereCollider>();

        var enemy = Make("Enemy", 3, 0);
        enemy.tag = "Enemy";
        enemy.AddComponent<CircleCollider2D>();
        enemy.AddComponent<SphereCollider>();

        var dialogue = Make("DialogueManager_1").AddComponent<DialogueManager_1>();
        dialogue.dialogueText = MakeText("DialogueText", "");
        dialogue.sentences = new[] { "欢迎来到测试场景！" };
    }

    /// <summary>What every level holds: camera, tilemap and tiles, player, hearts, slider, texts and buttons.</summary>
    class LevelKit
    {
        public Tilemap tilemap;
        public Tile enemyTile;
        public PlayerController player;
        public SliderController slider;
        public Text timer, win, lose;

        public LevelKit()
        {
            MakeCamera().gameObject.AddComponent<ScreenShake>();
            Make("EventSystem").AddComponent<EventSystem>();
            tilemap = Make("Tilemap").AddComponent<Tilemap>();
            var playerTile = new Tile { name = "PlayerTile" };
            var flashTile = new Tile { name = "FlashTile" };
            enemyTile = new Tile { name = "EnemyTile" };
            MakeHearts();

            var damage = Make("DamageEffect");
            var flash = damage.AddComponent<DamageFlashEffect>();
            Set(flash, "damageVignette", Make("Vignette", 0, 0, damage.transform).AddComponent<Image>());

            var playerObject = Make("Player");
            playerObject.tag = "Player";
            playerObject.AddComponent<Rigidbody2D>();
            playerObject.AddComponent<Animator>();
            playerObject.AddComponent<CircleCollider2D>();
            player = playerObject.AddComponent<PlayerController>();
            player.playerHitSound = Clip("PlayerHit");
            player.DamageEffect = damage;
            var painter = playerObject.AddComponent<TilePainter>();
            painter.bubblePrefab = Engine.Prefab("Bubble");
            painter.tilemap = tilemap;
            painter.paintTiles = new TileBase[] { playerTile, flashTile };
            painter.shootSound = Clip("Shoot");
            painter.bubbleExplosionSound = Clip("BubbleExplosion");

            var sliderObject = Make("Slider");
            slider = sliderObject.AddComponent<SliderController>();
            slider.slider = sliderObject.AddComponent<Slider>();
            slider.tilemap = tilemap;
            slider.playerTile = playerTile;
            slider.enemyTile = enemyTile;

            timer = MakeText("TimerText", "");
            win = MakeText("WinText", "游戏成功");
            win.gameObject.SetActive(false);
            lose = MakeText("LoseText", "游戏失败");
            lose.gameObject.SetActive(false);

            var ui = Make("UI");
            MakeButton("ResetButton", ui.AddComponent<reset>().ReinitializeGame);
            MakeButton("MenuButton", ui.AddComponent<LoadScene>().returnMenu);
        }
    }

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Camera MakeCamera()
    {
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        return camera.AddComponent<Camera>();
    }

    static void MakeHearts()
    {
        var healthUI = Make("HealthUI");
        for (int i = 1; i <= 5; i++)
        {
            Make($"Heart{i}", 0, 0, healthUI.transform).AddComponent<Image>();
        }
    }

    static Text MakeText(string name, string text)
    {
        var label = Make(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, params UnityAction[] onClick)
    {
        var button = Make(name).AddComponent<Button>();
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    /// <summary>An enemy inside a group prefab: tag Enemy, a trigger collider and an Animator.</summary>
    static GameObject MakeEnemy(string name, float x, float y, Transform group)
    {
        var enemy = Engine.Prefab(name);
        enemy.tag = "Enemy";
        enemy.transform.SetParent(group);
        enemy.transform.localPosition = new Vector3(x, y, 0);
        enemy.AddComponent<CircleCollider2D>();
        enemy.AddComponent<Animator>();
        return enemy;
    }

    static GameObject MakeHeart(GameObject heart)
    {
        heart.AddComponent<CircleCollider2D>();
        heart.AddComponent<Heart>().collectSound = Clip("HeartCollect");
        return heart;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>Sets a serialized private field, as Unity's scene loading does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
