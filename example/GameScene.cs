using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The TaskMode scene (levels 0-5, chosen by the stored SelectLevel), and BattleMode: the same
    /// flat with gameMode Battle and a BattleMainTask as its main task.
    /// </summary>
    public static class GameScene
    {
        public static void TaskMode()
        {
            Build(GameMode.Task);
        }

        public static void BattleMode()
        {
            Build(GameMode.Battle);
        }

        private static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false)
        {
            GameObject go = Obj(name, parent, typeof(BoxCollider));
            go.transform.position = position;
            go.tag = tag;
            go.GetComponent<BoxCollider>().size = size;
            go.GetComponent<BoxCollider>().isTrigger = trigger;
            return go;
        }

        private static Transform Spot(string name, Vector3 position)
        {
            Transform spot = Obj(name, null).transform;
            spot.position = position;
            return spot;
        }

        /// <summary> Something the mosquito can pick up (tag Hold), lying still on its own Rigidbody. </summary>
        private static GameObject Holdable(string name, Vector3 position, System.Type part = null)
        {
            GameObject go = Box(name, null, position, new Vector3(0.2f, 0.2f, 0.2f), "Hold");
            go.AddComponent<Rigidbody>().useGravity = false;
            Set(go.AddComponent<HoldItme>(), "rig", go.GetComponent<Rigidbody>());
            if (part != null)
            {
                go.AddComponent(part);
            }
            return go;
        }

        private static CheckTargetInArea Area(string name, Vector3 position, Vector3 size, GameObject target)
        {
            CheckTargetInArea area = Box(name, null, position, size, "Untagged", true).AddComponent<CheckTargetInArea>();
            area.gameObject.layer = 2;
            Set(area, "target", target);
            return area;
        }

        private static InteractionObject Interaction(GameObject go, UnityEngine.Events.UnityAction onEnd)
        {
            InteractionObject interaction = go.AddComponent<InteractionObject>();
            interaction.onEnd.AddListener(onEnd);
            return interaction;
        }

        private static void Build(GameMode mode)
        {
            Commands.slides.Clear();
            Obj("AudioManager", null, typeof(AudioManager));
            GameObject player = Mosquito();
            GameObject woman = Woman(mode);
            Transform canvas = Ui("Canvas", null).transform;
            Commands.canvas = canvas;
            GameObject diePanel;
            GameObject timePanel;
            GameManager game = Obj("GameManager", null).AddComponent<GameManager>();
            game.gameMode = mode;
            game.player = player;
            game.woman = woman;
            game.playerAttr = MainMenuScene.Skins();
            game.sleepPath = Spot("Bed", Vector3.zero);
            game.toOpenLightPath = Spot("LightSpot", new Vector3(1.5f, 0, 1f));
            game.toCloseTVPath = Spot("TVSpot", new Vector3(-1f, 0, -0.3f));
            game.toOpenFanPath = Spot("FanSpot", new Vector3(-1f, 0, -1.5f));
            game.toOpenShowerDoorPath = Spot("DoorSpot", new Vector3(2.5f, 0, -0.4f));
            game.toBathPath = Spot("Bathtub", new Vector3(4.5f, 0, 0));
            game.toShowerPath = Spot("Shower", new Vector3(5.5f, 0, 1.5f));
            game.bathRoomSpawn = Spot("BathroomSpawn", new Vector3(4.5f, 1f, -1f));
            Set(woman.GetComponent<NavMeshAI>(), "fixedPath", new[] { new NavMeshAI.Path { transform = game.sleepPath } });

            GamePlayUIManager ui = Obj("GamePlayUIManager", null, typeof(AudioSource)).AddComponent<GamePlayUIManager>();
            Commands.music = ui.GetComponent<AudioSource>();
            ui.gamePlayUI = PlayPanel(canvas, player, mode);
            ui.gameTaskUI = TaskPanel(canvas);
            ui.gamePauseUI = PausePanel(canvas);
            ui.gameWinUI = Ui("Win", canvas, typeof(GameWinUI));
            ui.gameWinUI.GetComponent<GameWinUI>().nextButton = Button("Next", ui.gameWinUI.transform);
            ui.gameWinUI.GetComponent<GameWinUI>().mainMenuButton = Button("MainMenu", ui.gameWinUI.transform);
            ui.gameWinUI.SetActive(false);
            ui.gameLoseUI = Ui("Lose", canvas, typeof(Animator), typeof(GameLoseUI));
            ui.gameLoseUI.GetComponent<GameLoseUI>().restartButton = Button("Restart", ui.gameLoseUI.transform);
            ui.gameLoseUI.GetComponent<GameLoseUI>().mainMenuButton = Button("MainMenu", ui.gameLoseUI.transform);
            ui.gameLoseUI.SetActive(false);
            ui.recommendUI = Ui("Recommend", canvas, typeof(RecommendUI));
            ui.recommendUI.GetComponent<RecommendUI>().backButton = Button("Back", ui.recommendUI.transform);
            ui.recommendUI.GetComponent<RecommendUI>().goPlayerShopButton = Button("PlayerShop", ui.recommendUI.transform);
            ui.recommendUI.SetActive(false);

            diePanel = Ui("Death", canvas);
            Button("Reborn", diePanel.transform).onClick.AddListener(game.Reborn);
            Button("Cancel", diePanel.transform).onClick.AddListener(player.GetComponent<PlayerManager>().Cancel);
            diePanel.SetActive(false);
            timePanel = Ui("TimeUp", canvas);
            Button("WatchAd", timePanel.transform).onClick.AddListener(game.WatchAd);
            Button("Back", timePanel.transform).onClick.AddListener(game.Back);
            timePanel.SetActive(false);
            game.DiePan = diePanel;
            game.TimePan = timePanel;
            player.GetComponent<PlayerManager>().DiePan = diePanel;
            game.mTimeText = Text("Time", Ui("Clock", canvas).transform, "01:30");

            ui.loadSceneUI = Ui("Loading", canvas, typeof(AsyncLoadScene));
            Set(ui.loadSceneUI.GetComponent<AsyncLoadScene>(), "delayTime", 1f);
            Button("Confirm", ui.loadSceneUI.transform).onClick.AddListener(ui.loadSceneUI.GetComponent<AsyncLoadScene>().Confirm);
            ui.loadSceneUI.SetActive(false);

            TaskManager tasks = Obj("TaskManager", null).AddComponent<TaskManager>();
            Set(tasks, "tasks", mode == GameMode.Battle ? new[] { Tasks(0) } : new[] { Tasks(1), Tasks(1), Tasks(1), Tasks(1), Tasks(1), Tasks(1) });
            Set(tasks, "mainTasks", MainTasks(mode, game, player, woman));
            Commands.world = () => World(player, woman);
        }

        private static Task Tasks(int arm)
        {
            Task task = ScriptableObject.CreateInstance<Task>();
            task.tasks = new Task._Task[arm];
            for (int i = 0; i < arm; i++)
            {
                task.tasks[i] = new Task._Task { bloodType = BloodType.Arm, count = 2, taskTip = "吸手臂的血" };
            }
            return task;
        }

        private static GameObject Mosquito()
        {
            GameObject player = Obj("Mosquito", null, typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource));
            player.tag = "Player";
            player.transform.position = new Vector3(0.35f, 1f, -1f);
            player.GetComponent<Rigidbody>().useGravity = false;
            player.GetComponent<CapsuleCollider>().radius = 0.01f;
            player.GetComponent<CapsuleCollider>().height = 0.03f;
            GameObject[] skins = new GameObject[2];
            for (int i = 0; i < skins.Length; i++)
            {
                skins[i] = Obj("Skin" + i, player.transform, typeof(Animator));
                Animator animator = skins[i].GetComponent<Animator>();
                animator.Play("Move");
                animator.AddTransition("BeAttack", "Move");
                animator.AddTransition("Move", "Smoking", "Smoking");
                animator.AddTransition("Smoking", "Move", "Smoking", false);
            }
            Camera back = Obj("BackCamera", player.transform, typeof(Camera)).GetComponent<Camera>();
            back.transform.localPosition = new Vector3(0, 0.05f, -0.15f);
            Camera up = Obj("UpCamera", player.transform, typeof(Camera)).GetComponent<Camera>();
            up.transform.localPosition = new Vector3(0, 0.1f, 0);
            GameObject hold = Obj("Hold", player.transform);
            hold.transform.localPosition = new Vector3(0, 0, 0.03f);
            PlayerManager manager = player.AddComponent<PlayerManager>();
            manager.backCamera = back;
            manager.upCamera = up;
            manager.smokingTime = 3;
            Set(manager, "hold", hold);
            Set(manager, "FBX", skins);
            Set(manager, "attackEffectAnima", Obj("AttackEffect", player.transform, typeof(Animator)).GetComponent<Animator>());
            player.AddComponent<PlayerController>().playerRigidbody = player.GetComponent<Rigidbody>();
            return player;
        }

        private static GameObject Woman(GameMode mode)
        {
            GameObject woman = Obj("Woman", null, typeof(CapsuleCollider));
            woman.layer = 2;
            woman.GetComponent<CapsuleCollider>().isTrigger = true;
            woman.GetComponent<CapsuleCollider>().center = new Vector3(0, 0.85f, 0);
            woman.GetComponent<CapsuleCollider>().radius = 0.2f;
            woman.GetComponent<CapsuleCollider>().height = 1.7f;
            GameObject model = Obj("Model", woman.transform, typeof(Animator), typeof(LookAtIK), typeof(AimIK));
            Animator animator = model.GetComponent<Animator>();
            animator.Play("Move");
            animator.AddTransition(null, "Dead", "Dead");
            foreach (string act in new[] { "ToBathtub", "Scrub", "DigOut" })
            {
                foreach (string from in new[] { "Move", "GoBed", "SleepUp", "SleepRight", "SleepClimb" })
                {
                    animator.AddTransition(from, act, act);
                }
                animator.AddTransition(act, "Move", act, false);
            }
            animator.AddTransition("ToBathtub", "WipeFace", "WipeFace");
            animator.AddTransition("WipeFace", "Move", "WipeFace", false);
            animator.AddTransition("Move", "GoBed", "InBed");
            animator.AddTransition("GoBed", "SleepUp");
            foreach (string pose in new[] { "SleepUp", "SleepRight", "SleepClimb" })
            {
                string side = pose == "SleepRight" ? "SleepRight" : "SleepUp";
                animator.AddTransition(pose, "OutBed", "InBed", false);
                animator.AddTransition(pose, side + "Wave", "ToWave");
                animator.AddTransition(pose, side + "Attack", "SleepAttack");
                animator.AddTransition(side + "Wave", side);
                animator.AddTransition(side + "Attack", side);
            }
            animator.AddTransition("SleepUp", "SleepRight", "ToRightSleep");
            animator.AddTransition("SleepUp", "SleepClimb", "ToClimbSleep");
            animator.AddTransition("SleepRight", "SleepUp", "ToRightSleep", false);
            animator.AddTransition("SleepClimb", "SleepUp", "ToClimbSleep", false);
            animator.AddTransition("OutBed", "Move");
            Transform leftHand = Obj("LeftHand", model.transform).transform;
            leftHand.localPosition = new Vector3(-0.3f, 0.8f, 0.2f);
            Transform rightHand = Obj("RightHand", model.transform).transform;
            rightHand.localPosition = new Vector3(0.05f, 0.8f, 0.45f);
            animator.AddMotion(1, rightHand, new Vector3(0, 0.2f, 0));
            GameObject handWeapon = Box("HandWeapon", rightHand, rightHand.position, new Vector3(0.25f, 0.25f, 0.25f));
            handWeapon.AddComponent<HumanWeapon>();
            MainMenuScene.Clothes(woman, model.transform);
            GameObject eye = Obj("Eye", woman.transform);
            eye.transform.localPosition = new Vector3(0, 1.6f, 0.1f);
            Box("Arm", woman.transform, new Vector3(0.35f, 1f, 0), new Vector3(0.2f, 0.2f, 0.6f), "Human").AddComponent<HumanSkin>().bloodType = BloodType.Arm;
            Box("Chest", woman.transform, new Vector3(0, 1f, 0.15f), new Vector3(0.4f, 0.3f, 0.1f), "Human").AddComponent<HumanSkin>().bloodType = BloodType.Arm;

            Human human = ScriptableObject.CreateInstance<Human>();
            Set(human, "hp", mode == GameMode.Battle ? 10 : 100);
            Woman her = woman.AddComponent<Woman>();
            Set(her, "_human", human);
            Set(her, "_eye", eye);
            her.handWeapon = handWeapon;
            her.leftHand = leftHand;
            her.rightHand = rightHand;
            her.FBX = new[] { model };
            woman.AddComponent<NavMeshAgent>();
            woman.AddComponent<NavMeshAI>().meshAgent = woman.GetComponent<NavMeshAgent>();
            Set(woman.AddComponent<Bag>(), "placements", new[] { Insecticide() });
            MainMenuScene.Face(woman, "Sleeping", "CloseEye", "OpenEye", "Attack", "Boxing", "Faint", "Scrub");
            woman.AddComponent<AudioSource>();
            woman.AddComponent<MainTaskInteractive>().interactionSystem = woman.AddComponent<InteractionSystem>();
            return woman;
        }

        private static GameObject Insecticide()
        {
            GameObject can = Obj("Insecticide", null, typeof(AudioSource));
            Insecticide insecticide = can.AddComponent<Insecticide>();
            insecticide.spoutPos = Obj("Spout", can.transform, typeof(LookTarget)).transform;
            insecticide.sprayPre = Spray();
            return Engine.Prefab(can);
        }

        private static GameObject Spray()
        {
            GameObject spray = Obj("Spray", null, typeof(Rigidbody), typeof(SphereCollider), typeof(HumanWeapon), typeof(Spray));
            spray.GetComponent<Rigidbody>().useGravity = false;
            spray.GetComponent<SphereCollider>().radius = 0.05f;
            spray.GetComponent<SphereCollider>().isTrigger = true;
            return Engine.Prefab(spray);
        }

        private static GameObject PlayPanel(Transform canvas, GameObject player, GameMode mode)
        {
            GameObject panel = Ui("Play", canvas, typeof(AudioSource), typeof(MobileVisionInput));
            panel.GetComponent<MobileVisionInput>().target = player.transform;
            GamePlayUI play = panel.AddComponent<GamePlayUI>();
            play.mobileVisionInput = panel.GetComponent<MobileVisionInput>();
            play.smokingButton = Button("Feed", panel.transform);
            play.smokingButton.gameObject.AddComponent<OnButtonPressed>();
            play.pauseButton = Button("Pause", panel.transform);
            play.taskButton = Button("Tasks", panel.transform);
            play.hpImg = Image("HpBar", panel.transform);
            play.hpAnima = play.hpImg.gameObject.AddComponent<Animator>();
            play.smoking = Ui("Feeding", panel.transform, typeof(Animator));
            play.smokingOkAnima = play.smoking.GetComponent<Animator>();
            Image("FeedBar", play.smoking.transform);
            play.aimAnima = Ui("Aim", panel.transform, typeof(Animator)).GetComponent<Animator>();
            play.aimAnima.AddTransition(null, "Aim", "Aim");
            play.aimAnima.AddTransition("Aim", "Idle", "Aim", false);
            play.tipsAnima = Ui("Tips", panel.transform, typeof(Animator)).GetComponent<Animator>();
            play.tipsText = Text("Tip", play.tipsAnima.transform);
            play.timer = Ui("Found", panel.transform, typeof(Animator));
            Image("FoundBar", play.timer.transform);
            play.upCameraRaw = Image("UpView", panel.transform, "UpCamera").gameObject;
            play.womanHp = Image("WomanHpBar", panel.transform);
            play.womanHp.gameObject.SetActive(mode == GameMode.Battle);
            return panel;
        }

        private static GameObject TaskPanel(Transform canvas)
        {
            GameObject panel = Ui("TaskPanel", canvas);
            Slide(panel, "UIShowTaskUI");
            TaskUI taskUI = panel.AddComponent<TaskUI>();
            taskUI.mainTaskToggle = Ui("MainTask", panel.transform, typeof(Toggle)).GetComponent<Toggle>();
            taskUI.mainTaskTipText = Text("MainTaskText", taskUI.mainTaskToggle.transform);
            taskUI.otherTaskContent = Ui("Rows", panel.transform).GetComponent<RectTransform>();
            GameObject row = Ui("Row", canvas, typeof(Toggle));
            Image("Check", row.transform, "Check");
            Ui("Count", Text("Label", row.transform).transform, typeof(TMPro.TMP_Text));
            Image("Done", row.transform, "Done").gameObject.SetActive(false);
            taskUI.otherTaskPre = Engine.Prefab(row);
            taskUI.closeButton = Button("Close", panel.transform);
            taskUI.tipButton = Button("Tip", panel.transform);
            taskUI.tip = Ui("TipPanel", panel.transform);
            taskUI.tipText = Text("TipText", taskUI.tip.transform);
            taskUI.tip.SetActive(false);
            taskUI.asset = ScriptableObject.CreateInstance<TipText>();
            taskUI.asset.levelMainTaskTip = new[]
            {
                "飞到电视上点开关，\\n她就会去开灯", "把火柴带到火点上，\\n她热了就会开风扇", "多吸几次血，\\n让她起床十次",
                "让她追你走够路，\\n她就会去洗澡", "把洗发水放到浴缸上，\\n再打开浴缸开关", "把衣服都丢进水里，\\n再把肥皂放到她头上"
            };
            return panel;
        }

        private static GameObject PausePanel(Transform canvas)
        {
            GameObject panel = Ui("Pause", canvas, typeof(Animator));
            GamePauseUI pause = panel.AddComponent<GamePauseUI>();
            pause.closeButton = Button("Close", panel.transform);
            pause.restartButton = Button("Restart", panel.transform);
            pause.mainMenuButton = Button("MainMenu", panel.transform);
            pause.soundClickButton = Button("Sound", panel.transform, AudioManagerSprite("Sound"));
            pause.musicClickButton = Button("Music", panel.transform, AudioManagerSprite("Music"));
            pause.soundImg = Sprites("SoundOff", "SoundOn");
            pause.musicImg = Sprites("MusicOff", "MusicOn");
            pause.cameraSpeedSlider = Ui("CameraSpeed", panel.transform, typeof(Slider)).GetComponent<Slider>();
            panel.SetActive(false);
            return panel;
        }

        private static string AudioManagerSprite(string key)
        {
            return key + (PlayerPrefs.GetInt(key, 1) == 1 ? "On" : "Off");
        }

        private static GameObject[] MainTasks(GameMode mode, GameManager game, GameObject player, GameObject woman)
        {
            if (mode == GameMode.Battle)
            {
                GameObject battle = Obj("BattleTask", null, typeof(BattleMainTask));
                battle.SetActive(false);
                return new[] { battle };
            }
            GameObject[] levels = new GameObject[6];
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i] = Obj("Level" + i + "Task", null);
                levels[i].SetActive(false);
            }

            TVSwitch tv = Box("TV", null, new Vector3(-1.5f, 1f, -0.3f), new Vector3(0.1f, 0.4f, 0.6f), "Switch").AddComponent<TVSwitch>();
            tv.tvScreen = Obj("Screen", tv.transform);
            tv.interactionObject = Interaction(tv.gameObject, tv.Switch);
            LightSwitch lamp = Obj("LightSwitch", null, typeof(Animator), typeof(Light)).AddComponent<LightSwitch>();
            lamp.transform.position = new Vector3(1.5f, 1.2f, 1.5f);
            lamp.switchAnima = lamp.GetComponent<Animator>();
            lamp.light = new[] { lamp.GetComponent<Light>() };
            lamp.interactionObject = Interaction(lamp.gameObject, lamp.Switch);
            Level0MainTask level0 = levels[0].AddComponent<Level0MainTask>();
            level0.tvSwitch = tv;
            level0.lightSwitch = lamp;

            Level1MainTask level1 = levels[1].AddComponent<Level1MainTask>();
            level1.fireSwitch = Box("FirePoint", null, new Vector3(-0.5f, 1f, -1.9f), new Vector3(0.3f, 0.3f, 0.3f), "Untagged", true).AddComponent<FireSwitch>();
            level1.fireSwitch.firePoint = level1.fireSwitch.gameObject.AddComponent<MeshRenderer>();
            level1.fireSwitch.firePoint.materials = new[] { new Material("FirePoint", new Texture("Unlit")) };
            level1.fireSwitch.firePointMaterial = new Material("Fire", new Texture("Lit"));
            level1.fireSwitch.fireLight = Obj("FireLight", level1.fireSwitch.transform);
            GameObject match = Holdable("Match", new Vector3(-0.5f, 1f, -1f));
            Box("Flame", match.transform, match.transform.position, new Vector3(0.1f, 0.1f, 0.1f), "Fire", true);
            level1.fanSwitch = Obj("Fan", null).AddComponent<FanSwitch>();
            level1.fanSwitch.transform.position = new Vector3(-1f, 1.2f, -2f);
            level1.fanSwitch.fans = new[] { Obj("Blades", level1.fanSwitch.transform, typeof(Animator)).GetComponent<Animator>() };
            level1.fanSwitch.interactionObject = Interaction(level1.fanSwitch.gameObject, level1.fanSwitch.Switch);

            levels[2].AddComponent<Level2MainTask>();

            foreach (Vector3[] wall in new[]
            {
                new[] { new Vector3(3f, 1f, -1f), new Vector3(0.1f, 2f, 1f) }, new[] { new Vector3(3f, 1f, 1.5f), new Vector3(0.1f, 2f, 2f) },
                new[] { new Vector3(4.5f, 1f, -1.5f), new Vector3(3f, 2f, 0.1f) }, new[] { new Vector3(4.5f, 1f, 2.5f), new Vector3(3f, 2f, 0.1f) },
                new[] { new Vector3(6f, 1f, 0.5f), new Vector3(0.1f, 2f, 4f) }
            })
            {
                Box("BathroomWall", null, wall[0], wall[1]);
            }
            Level3MainTask level3 = levels[3].AddComponent<Level3MainTask>();
            level3.taskTargetWalkDistance = 5;
            Door door = Box("ShowerDoor", null, new Vector3(3f, 1f, 0f), new Vector3(0.1f, 2f, 1f)).AddComponent<Door>();
            door.gameObject.AddComponent<Animator>();
            door.doorCollider = door.GetComponent<BoxCollider>();
            level3.doorSwitch = Obj("DoorHandle", null).AddComponent<DoorSwitch>();
            level3.doorSwitch.transform.position = new Vector3(2.9f, 1f, -0.4f);
            level3.doorSwitch.door = door;
            level3.doorSwitch.interactionObject = Interaction(level3.doorSwitch.gameObject, level3.doorSwitch.Switch);
            level3.checkPlayerInArea = Area("PlayerInBathroom", new Vector3(4.5f, 1f, 0.5f), new Vector3(2.8f, 2f, 3.8f), player);
            level3.checkWomanInArea = Area("WomanInBathroom", new Vector3(4.5f, 1f, 0f), new Vector3(1f, 2f, 1f), woman);
            level3.checkPlayerInArea.gameObject.SetActive(false);
            level3.checkWomanInArea.gameObject.SetActive(false);

            Light bathroomLight = Obj("BathroomLight", null, typeof(Light)).GetComponent<Light>();
            Level4MainTask level4 = levels[4].AddComponent<Level4MainTask>();
            level4.shampooBottle = Holdable("ShampooBottle", new Vector3(4f, 1f, -1f), typeof(SprayBottle));
            level4.shampooBottle.AddComponent<AudioSource>();
            level4.shampooBottle.GetComponent<SprayBottle>().sprayPre = Spray();
            level4.shampooBottle.GetComponent<SprayBottle>().spoutPos = Obj("Nozzle", level4.shampooBottle.transform).transform;
            level4.shampooBottleInArea = Area("BottleArea", new Vector3(4.5f, 1f, -0.3f), new Vector3(0.3f, 0.3f, 0.2f), level4.shampooBottle);
            level4.shampooBottleInArea.gameObject.SetActive(false);
            level4.bathubSwitch = Box("BathtubTap", null, new Vector3(5.6f, 1f, -1f), new Vector3(0.1f, 0.2f, 0.2f), "Switch").AddComponent<BathubSwitch>();
            level4.bathubSwitch.waterLoseAnima = Obj("Water", level4.bathubSwitch.transform, typeof(Animator)).GetComponent<Animator>();
            level4.bathubSwitch.switchAnima = Obj("Tap", level4.bathubSwitch.transform, typeof(Animator)).GetComponent<Animator>();
            level4.bathRoomLight = bathroomLight;
            level4.showerEffect = Obj("ShowerWater", null);
            level4.womanInShowerArea = Area("ShowerArea", new Vector3(5.5f, 1f, 1.5f), new Vector3(1f, 2f, 1f), woman);

            Level5MainTask level5 = levels[5].AddComponent<Level5MainTask>();
            level5.bathRoomLight = bathroomLight;
            GameObject shirt = Holdable("Shirt", new Vector3(3.8f, 1f, -0.4f));
            GameObject skirt = Holdable("Skirt", new Vector3(5.2f, 1f, -0.4f));
            level5.clothesInWaterArea = new[] { Area("ShirtInWater", new Vector3(4.1f, 1f, 0.3f), new Vector3(0.3f, 0.3f, 0.3f), shirt), Area("SkirtInWater", new Vector3(4.9f, 1f, 0.3f), new Vector3(0.3f, 0.3f, 0.3f), skirt) };
            level5.soap = Holdable("Soap", new Vector3(3.6f, 1f, -1.2f));
            level5.soapInHeadArea = Area("HeadArea", new Vector3(4.5f, 1f, -0.3f), new Vector3(0.3f, 0.3f, 0.3f), level5.soap);
            return levels;
        }

        private static IEnumerable<string> World(GameObject player, GameObject woman)
        {
            PlayerManager pm = player.GetComponent<PlayerManager>();
            string aim = "";
            if (Physics.Raycast(player.transform.position, player.transform.forward, out RaycastHit hit, 0.1f))
            {
                aim = "; aims at " + hit.collider.name + " " + hit.distance.ToString("0.000");
            }
            Transform hold = System.Array.Find(player.GetComponentsInChildren<Transform>(), t => t.name == "Hold");
            yield return "Mosquito: at " + player.transform.position + " facing " + player.transform.forward + aim
                + (pm.inSmoking ? "; feeding" : "") + (hold.childCount > 0 ? "; holding " + hold.GetChild(0).name : "");
            Woman her = woman.GetComponent<Woman>();
            yield return "Woman: at " + woman.transform.position + " facing " + woman.transform.forward + "; " + her.state + (her.human.sleep ? ", asleep" : "")
                + "; pose " + her.human.animator.GetCurrentAnimatorStateInfo(0).name
                + "; face " + woman.GetComponent<ChangingFace>().faceSkinMeshRenderer.materials[0].mainTexture.name;
            List<string> room = new List<string>();
            foreach (Behaviour part in Object.FindObjectsOfType<Behaviour>())
            {
                bool on = part is TVSwitch tv ? tv.open : part is LightSwitch lamp ? lamp.open : part is FireSwitch fire ? fire.open
                    : part is FanSwitch fan ? fan.open : part is Door door ? door.open : part is BathubSwitch tap && tap.open;
                if (part is TVSwitch || part is LightSwitch || part is FireSwitch || part is FanSwitch || part is Door || part is BathubSwitch)
                {
                    room.Add(part.name + (on ? " on" : " off"));
                }
            }
            foreach (HoldItme thing in Object.FindObjectsOfType<HoldItme>())
            {
                room.Add(thing.name + " at " + thing.transform.position);
            }
            foreach (Spray cloud in Object.FindObjectsOfType<Spray>())
            {
                room.Add("Spray at " + cloud.transform.position);
            }
            foreach (CheckTargetInArea area in Object.FindObjectsOfType<CheckTargetInArea>())
            {
                room.Add(area.name + " at " + area.transform.position + (area.inArea ? " (in)" : ""));
            }
            yield return "Room: " + string.Join(", ", room);
        }
    }
}
