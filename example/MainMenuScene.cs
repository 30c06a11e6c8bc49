/*
 * Builds the main menu scene from game objects and components: a camera, an audio manager, the
 * woman with clothes, face and turning control, two mosquito objects, and a canvas holding the
 * menu, both shops, level select, the unlock dialog and the loading screen, each wired to its UI
 * script. Build fills the static Commands fields slides, canvas, music and world as it goes. The
 * woman is made before the shop so the shop can hold her, and the mosquito array is shared by the
 * player shop and the world report. Skins, Face and Clothes are public helpers that only build and
 * return or attach components.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary> The MainMenu scene: menu, shops, level select, unlock dialog, loading screen and the menu woman. </summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            // Commands.slides is emptied before the Slide calls below, so entries from a scene
            // built earlier do not stay in it.
            Commands.slides.Clear();
            GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(Animator));
            // Camera.main finds a camera by this tag, so scripts that use it depend on this line.
            camera.tag = "MainCamera";
            Obj("AudioManager", null, typeof(AudioManager));

            GameObject woman = Woman();
            // The same two-element array goes to the player shop as playerFBX and to World, which
            // reports whichever of them is active.
            GameObject[] mosquitoes = { Obj("Mosquito0", null), Obj("Mosquito1", null) };
            Transform canvas = Ui("Canvas", null).transform;
            Commands.canvas = canvas;

            GameObject menu = Ui("MainMenu", canvas);
            Slide(menu, "UIShowWomanShop", true);
            MainMenuUI menuUI = menu.AddComponent<MainMenuUI>();
            // The order matters to the menu script: index 0 is the task start button and index 1
            // the battle start button.
            menuUI.startGameButton = new[] { Button("StartTask", menu.transform), Button("StartBattle", menu.transform) };
            menuUI.soundClickButton = Button("Sound", menu.transform, "SoundOn");
            menuUI.musicClickButton = Button("Music", menu.transform, "MusicOn");
            // Each sprite pair lists the off sprite first, then the on sprite, while the buttons
            // above start showing the on sprite.
            menuUI.soundImg = Sprites("SoundOff", "SoundOn");
            menuUI.musicImg = Sprites("MusicOff", "MusicOn");
            menuUI.playerShopButton = Button("PlayerShop", menu.transform);
            menuUI.womanShopButton = Button("WomanShop", menu.transform);
            menuUI.selectLevelButton = Button("SelectLevel", menu.transform);
            Button("MoreInfo", menu.transform).gameObject.AddComponent<MoreInfo>();
            Button unlockBattle = Button("UnlockBattle", menu.transform);
            unlockBattle.onClick.AddListener(menuUI.UnlockBattleMode);
            // The menu keeps the unlock button's whole object rather than the Button, and the
            // click listener is attached here rather than by the menu script.
            menuUI.unlockBattleModeButton = unlockBattle.gameObject;

            GameObject womanShop = Ui("WomanShop", canvas);
            Slide(womanShop, "UIWomanShop");
            WomanShopUI shop = womanShop.AddComponent<WomanShopUI>();
            shop.backButton = Button("Back", womanShop.transform);
            shop.unlockButton1 = Button("UnlockTop", womanShop.transform, "Unlock");
            shop.unlockButton2 = Button("UnlockBottom", womanShop.transform, "Unlock");
            shop.upperBody = Ui("Tops", womanShop.transform).GetComponent<RectTransform>();
            shop.lowerBody = Ui("Bottoms", womanShop.transform).GetComponent<RectTransform>();
            // The outfit button is put together once on the canvas with an icon, a hidden
            // selection mark and a lock, then passed to Engine.Prefab; the result becomes the
            // shop's selectButtonPre.
            GameObject outfit = Button("Outfit", canvas).gameObject;
            Image("Icon", outfit.transform);
            Image("Selected", outfit.transform, "Selected").gameObject.SetActive(false);
            Image("Lock", outfit.transform, "Lock");
            shop.selectButtonPre = Engine.Prefab(outfit);
            shop.woman = woman;
            // Three top and three bottom sprites, matching the three tops and three bottoms
            // Clothes creates on the model.
            shop.uppperBodyImage = Sprites("Top0", "Top1", "Top2");
            shop.lowerBodyImage = Sprites("Bottom0", "Bottom1", "Bottom2");

            GameObject playerShop = Ui("PlayerShop", canvas);
            Slide(playerShop, "UIShowPlayerShop");
            PlayerShopUI players = playerShop.AddComponent<PlayerShopUI>();
            players.backButton = Button("Back", playerShop.transform);
            players.befromButton = Button("Previous", playerShop.transform);
            players.nextButton = Button("Next", playerShop.transform);
            players.selectButton = Button("Select", playerShop.transform);
            players.selectImg = new Sprite("Use");
            players.unlockImg = new Sprite("Unlock");
            players.useImg = new Sprite("InUse");
            players.playerFBX = mosquitoes;
            players.maxHp = 200;
            players.attack = 5;
            players.speed = 0.05f;
            players.smokingTime = 1;
            players.userName = Text("Name", playerShop.transform);
            // The bars' order is what the shop script indexes: hit points, attack, speed, then
            // feed.
            players.playerAttrSlider = new[] { Image("HpBar", playerShop.transform), Image("AttackBar", playerShop.transform), Image("SpeedBar", playerShop.transform), Image("FeedBar", playerShop.transform) };
            players.playerAttr = Skins();

            GameObject selectLevel = Ui("SelectLevel", canvas);
            Slide(selectLevel, "UIShowSelectLevel");
            SelectLevelUI levels = selectLevel.AddComponent<SelectLevelUI>();
            levels.backButton = Button("Back", selectLevel.transform);
            // Six level buttons; labels are one-based, so Level0 shows "1" and Level5 shows "6",
            // and each starts with a lock image.
            levels.selectButtons = new Button[6];
            for (int i = 0; i < 6; i++)
            {
                levels.selectButtons[i] = Button("Level" + i, selectLevel.transform);
                Text("Label", levels.selectButtons[i].transform, (i + 1).ToString());
                Image("Lock", levels.selectButtons[i].transform, "Lock");
            }

            // The dialog gets UnlockLevelUI through Ui's component list, is looked up twice to
            // wire its buttons, and then starts hidden.
            GameObject unlockLevel = Ui("UnlockLevel", canvas, typeof(UnlockLevelUI));
            unlockLevel.GetComponent<UnlockLevelUI>().backButton = Button("Back", unlockLevel.transform);
            unlockLevel.GetComponent<UnlockLevelUI>().unlockButton = Button("Unlock", unlockLevel.transform);
            unlockLevel.SetActive(false);

            GameObject loading = Ui("Loading", canvas, typeof(AsyncLoadScene));
            // The loader's settings are set by field name through Set: one second of delay and
            // automatic confirmation.
            Set(loading.GetComponent<AsyncLoadScene>(), "delayTime", 1f);
            Set(loading.GetComponent<AsyncLoadScene>(), "autoConfirm", true);
            loading.SetActive(false);

            // The manager receives every panel object, and its AudioSource is also handed to
            // Commands as the music source.
            GameObject manager = Obj("MainMenuUIManager", null, typeof(AudioSource), typeof(MainMenuUIManager));
            MainMenuUIManager ui = manager.GetComponent<MainMenuUIManager>();
            ui.mainMenuUI = menu;
            ui.womanShopUI = womanShop;
            ui.playerShopUI = playerShop;
            ui.selectLevelUI = selectLevel;
            ui.unlockLevelUI = unlockLevel;
            ui.loadSceneUI = loading;
            Commands.music = manager.GetComponent<AudioSource>();

            // The lambda captures the woman, camera and mosquitoes, so each call to Commands.world
            // runs World again on the current state.
            Commands.world = () => World(woman, camera, mosquitoes);
        }

        /// <summary> The mosquito skins: PlayerAttr assets, shared with the game scenes. </summary>
        public static PlayerAttr[] Skins()
        {
            // The common skin sets only its name and keeps PlayerAttr's defaults; the tiger skin
            // sets id 1 and its own stats.
            PlayerAttr common = ScriptableObject.CreateInstance<PlayerAttr>();
            common.name = "Common mosquito";
            PlayerAttr tiger = ScriptableObject.CreateInstance<PlayerAttr>();
            tiger.id = 1;
            tiger.name = "Tiger mosquito";
            tiger.maxHp = 150;
            tiger.smokingTime = 3;
            tiger.speed = 0.02f;
            tiger.attack = 3;
            return new[] { common, tiger };
        }

        /// <summary> A face material per key, and the face animations that name them. </summary>
        public static ChangingFace Face(GameObject woman, params string[] keys)
        {
            // keys must not be empty, because keys[0] gives the starting face texture; the face
            // mesh starts on a material named Face with that texture.
            ChangingFace face = woman.AddComponent<ChangingFace>();
            SkinnedMeshRenderer skin = Obj("Face", woman.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
            skin.materials = new[] { new Material("Face", new Texture(keys[0])) };
            face.faceSkinMeshRenderer = skin;
            // One material per key in key order, so faceAnimas[i] and faceMaterial[i] line up; for
            // example Face(woman, "Idel", "Hello", "Wink") makes FaceIdel, FaceHello and FaceWink,
            // and only the Idel animation loops.
            face.faceMaterial = System.Array.ConvertAll(keys, k => new Material("Face" + k, new Texture(k)));
            face.faceAnimas = new ChangingFace.FaceAnima[keys.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                face.faceAnimas[i] = new ChangingFace.FaceAnima
                {
                    name = keys[i],
                    loop = keys[i] == "Idel" || keys[i] == "Sleeping",
                    animaAxis = new[] { new ChangingFace.Anima { index = i }, new ChangingFace.Anima { index = i, playTime = 1f } }
                };
            }
            return face;
        }

        /// <summary> Tops, bottoms and the mosaic on a woman's model. </summary>
        public static void Clothes(GameObject woman, Transform model)
        {
            // Tops and bottoms are created under the model, not the woman, three of each, by index
            // Top0 to Top2 and Bottom0 to Bottom2.
            ChangingClothes clothes = woman.AddComponent<ChangingClothes>();
            clothes.clothes = new GameObject[3];
            clothes.trousers = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                clothes.clothes[i] = Obj("Top" + i, model);
                clothes.trousers[i] = Obj("Bottom" + i, model);
            }
            woman.AddComponent<Mosaic>().mosaic = new[] { Obj("Mosaic", model) };
            // GetComponent returns the Mosaic added just above; its only object starts hidden.
            woman.GetComponent<Mosaic>().mosaic[0].SetActive(false);
        }

        /// <summary>
        /// World reads the model as the woman's first child, so Model must stay the first object
        /// created under her; Face adds its Face object after it.
        /// </summary>
        private static GameObject Woman()
        {
            GameObject woman = Obj("Woman", null);
            GameObject model = Obj("Model", woman.transform, typeof(Animator));
            Animator animator = model.GetComponent<Animator>();
            animator.Play("Idel");
            animator.AddTransition("Hello", "Idel");
            Clothes(woman, model.transform);
            WomanMain main = woman.AddComponent<WomanMain>();
            main.changingFace = Face(woman, "Idel", "Hello", "Wink");
            main.changingClothes = woman.GetComponent<ChangingClothes>();
            main.FBX = new[] { model };
            FBXTransformController turn = woman.AddComponent<FBXTransformController>();
            turn.target = model;
            // The turn limits are set by field name: -60 to 60 degrees on x and -20 to 20 on y.
            Set(turn, "xLimet", new FBXTransformController.Limet { min = -60, max = 60 });
            Set(turn, "yLimet", new FBXTransformController.Limet { min = -20, max = 20 });
            return woman;
        }

        private static IEnumerable<string> World(GameObject woman, GameObject camera, GameObject[] mosquitoes)
        {
            List<string> wearing = new List<string>();
            // GetComponentsInChildren also returns the model itself and deeper objects, so the
            // parent check keeps only the model's direct children, the clothing and mosaic
            // objects.
            foreach (Transform part in woman.transform.GetChild(0).GetComponentsInChildren<Transform>())
            {
                if (part.parent == woman.transform.GetChild(0))
                {
                    wearing.Add(part.name);
                }
            }
            Animator pose = woman.transform.GetChild(0).GetComponent<Animator>();
            // The face reported is the name of the main texture of the face mesh's first material.
            yield return "Woman: " + string.Join(", ", wearing) + "; face " + woman.GetComponent<ChangingFace>().faceSkinMeshRenderer.materials[0].mainTexture.name
                + "; pose " + pose.GetCurrentAnimatorStateInfo(0).name + "; turned " + woman.transform.GetChild(0).eulerAngles;
            AnimatorStateInfo view = camera.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            // The camera's state name is reported only once it is at least halfway through; at
            // normalizedTime 0.3 the line reads "Camera: menu".
            yield return "Camera: " + (view.normalizedTime >= 0.5f ? view.name : "menu");
            foreach (GameObject m in mosquitoes)
            {
                // Only active mosquitoes give a line, so with both inactive World yields just the
                // woman and camera lines.
                if (m.activeSelf)
                {
                    yield return "Mosquito on show: " + m.name;
                }
            }
        }
    }
}
