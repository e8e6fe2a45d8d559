// A level scene: the managers, the player and its effects, the camera, the HUD, the pause menu and a
// small layout made from the level's data (environment by world; world 0 levels 0-2 add their tutorial).
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class LevelScene
    {
        public const int kPlayerLayer = 8, kPlatformLayer = 9, kAreaLayer = 10;

        // Platforms (from x, to x, tag), top at y = 0: a jump over each gap, the third platform red.
        public static readonly (float From, float To, string Tag)[] Platforms = { (-3f, 10f, "Blue"), (11.5f, 22f, "Blue"), (23.5f, 27.5f, "Red"), (29f, 55f, "Blue") };
        public static readonly float[] CoinXs = { 3f, 4f, 5f, 16f, 25.5f };
        public static readonly float[] CrystalXs = { 10.75f, 22.75f, 28.25f };
        public const float kFinishX = 41f;

        // Tutorial regions of world 0 levels 0-2: id, from x, width, time scale, hint key.
        private static readonly (string Id, float X, float Width, float Scale, string Key)[][] TutorialRegions =
        {
            new[] { ("TapToJump", 7.5f, 2.5f, 0.4f, "TutorialTapToJump"), ("HoldToJump", 18.8f, 2.2f, 0.4f, "TutorialHoldToJump"),
                ("TapToSwitch", 22.1f, 2.2f, 0.2f, "TutorialTapToSwitch"), ("JumpAndSwitch", 24f, 3.5f, 0.4f, "TutorialJumpAndSwitch") },
            new[] { ("DoubleJump", 7.5f, 2.5f, 0.5f, "TutorialDoubleJump") },
            new[] { ("LateSwitch", 18.8f, 2.2f, 0.5f, "TutorialLateSwitch") },
        };
        private static readonly (string Id, float X)[] TutorialTriggers = { (null, 0f), ("Pickups", 2f), ("Checkpoints", 12.5f) };

        public static void Build(int worldNum, int levelNum, LevelStaticData level)
        {
            // Managers
            GameObject managers = Kit.Go("Managers");
            managers.AddComponent<MainGameSetup>();
            managers.AddComponent<TimeManager>();
            Wire(managers.AddComponent<GameControlsManager>(), "_touchControllsManager", managers.AddComponent<TouchControllsManager>());
            managers.AddComponent<CoinManager>();
            managers.AddComponent<CrystalManager>();
            managers.AddComponent<CheckpointManager>();
            managers.AddComponent<SpeedUpPickupManager>();
            managers.AddComponent<GlobalEffects>()._circlePS = Ps("CirclePS", managers.transform);
            EnvironmentManager environment = managers.AddComponent<EnvironmentManager>();
            environment._environmentType = (EnvironmentManager.EnvironmentTypeEnum)worldNum;
            environment._levelFinish = Kit.Go("Finish");
            environment._levelFinish.transform.position = new Vector3(kFinishX, 1f, 0f);
            GameplayManager gameplay = managers.AddComponent<GameplayManager>();
            MainGameParts parts = managers.AddComponent<MainGameParts>();
            CoreManagers core = managers.AddComponent<CoreManagers>();
            // Unity's AudioClip has no public constructor taking a name; clips there are imported
            // assets or are made with AudioClip.Create.
            Wire(managers.AddComponent<MusicStarter>(), "_musicAudioClips", new[] { new AudioClip("Music" + environment._environmentType) }, "_volume", 0.6f);

            // The player: body, controls and colour; the character model with its animator (a landing clip steps)
            GameObject player = Kit.Go("Player");
            player.layer = kPlayerLayer;
            player.transform.position = new Vector3(0f, 0.25f, 0f);
            Rigidbody2D body = parts._playerRigidbody2D = player.AddComponent<Rigidbody2D>();
            player.AddComponent<CircleCollider2D>().radius = 0.25f;
            GroundedCheck grounded = Wire(player.AddComponent<GroundedCheck>(), "_groundLayerMask", (LayerMask)(1 << kPlatformLayer), "_radius", 0.2f, "_groundNormalCheckDistance", 0.1f);
            PlayerColor color = player.AddComponent<PlayerColor>();
            AreaDetector areaDetector = player.AddComponent<AreaDetector>();
            areaDetector._areaAffectorLayerMask = 1 << kAreaLayer;
            PlayerMovement movement = Wire(player.AddComponent<PlayerMovement>(), "_areaDetector", areaDetector);
            PlayerJump jump = Wire(player.AddComponent<PlayerJump>(), "_groundedCheck", grounded);
            LateColorSwitchBoost late = Wire(player.AddComponent<LateColorSwitchBoost>(), "_playerColor", color, "_groundedCheck", grounded, "_playerMovement", movement);
            SpeedUpPickupPlayerBoost boost = Wire(player.AddComponent<SpeedUpPickupPlayerBoost>(), "_playerMovement", movement);
            PlayerController controller = parts._playerController = player.AddComponent<PlayerController>();
            Wire(controller, "_groundedCheck", grounded, "_playerColor", color, "_playerMovement", movement, "_lateColorSwitchBoost", late);
            GameObject character = Kit.Go("Character", player.transform);
            // Unity's Animator has no AddEvent method; in Unity, animation events belong to an
            // AnimationClip and call a method by name at a set time in the clip.
            character.AddComponent<Animator>().AddEvent("FloorGrounded", true, 0.1f, "LeftFootDidTouchTheGround");
            CharacterAnimEvents animEvents = character.AddComponent<CharacterAnimEvents>();
            GameObject skate = Kit.Go("Skate", character.transform);
            skate.SetActive(false);
            Wire(character.AddComponent<CharacterAnimsController>(), "_groundCheck", grounded, "_playerJump", jump, "_playerRigidBody", body, "_speedUpPickupPlayerBoost", boost, "_skateGO", skate);
            Material blue = Mat("Blue", new Color(0.1f, 0.5f, 1f)), red = Mat("Red", new Color(1f, 0.2f, 0.4f));
            Wire(character.AddComponent<CharacterColors>(), "_redMaterial", red, "_blueMaterial", blue, "_chameleonMaterial", Mat("Chameleon", Color.white), "_playerColor", color);
            Wire(character.AddComponent<CharacterColorSwitchRotation>(), "_playerColor", color);

            // Effects on the player's events
            Transform effects = Kit.Go("Effects").transform;
            GameObject debrisPrefab(string name)
            {
                GameObject go = Kit.Go(name);
                go.SetActive(false);
                Wire(go.AddComponent<GroundHitDebris>(), "_visibilityChecker", go.AddComponent<VisibilityChecker>());
                return go;
            }
            GroundHitDebrisManager debris = Wire(effects.gameObject.AddComponent<GroundHitDebrisManager>(), "_blueGroundHitDebrisPrefab", debrisPrefab("BlueDebris"), "_redGroundHitDebrisPrefab", debrisPrefab("RedDebris"));
            Wire(controller, "_groundDeathEffect", Wire(effects.gameObject.AddComponent<GroundDeathEffect>(), "_groundHitDebrisManager", debris, "_displacementPS", Ps("DisplacementPS", effects), "_smokePS", Ps("DeathSmokePS", effects)));
            Wire(effects.gameObject.AddComponent<GroundHitEffect>(), "_playerColor", color, "_groundedCheck", grounded, "_smokePS", Ps("HitSmokePS", effects), "_groundHitDebrisManager", debris);
            JumpPS jumpPS = Ps("JumpPS", effects).gameObject.AddComponent<JumpPS>();
            jumpPS._playerJump = jump;
            jumpPS._playerTransform = player.transform;
            Wire(effects.gameObject.AddComponent<JumpingEffect>(), "_jump0PS", Ps("Jump0PS", effects), "_jump1PS", Ps("Jump1PS", effects), "_playerJump", jump, "_playerTransform", player.transform);
            Wire(Ps("GroundMovementPS", effects).gameObject.AddComponent<GroundMovementPS>(), "_groundCheck", grounded);
            Wire(effects.gameObject.AddComponent<PlayerSkateEffect>(), "_flyingParticleSystem", Ps("FlyingPS", effects), "_groundParticleSystem", Ps("SparksPS", effects), "_playerRigidbody2D", body,
                "_anchorTransform", character.transform, "_groundedCheck", grounded, "_playerJump", jump, "_playerColor", color, "_blueMaterial", blue, "_redMaterial", red);
            Wire(effects.gameObject.AddComponent<LateColorSwitchBoostEffect>(), "_particleSystem", Ps("BoostPS", effects), "_lateColorSwitchBoost", late, "_playerRigidbody2D", body);
            Wire(effects.gameObject.AddComponent<SkatingRunningSwitchEffect>(), "_speedUpPickupPlayerBoost", boost, "_switchToRunningPS", Ps("SwitchToRunningPS", effects), "_playerTransform", player.transform);
            PlayerTrail trail = Kit.Add<PlayerTrail>("Trail", effects);
            trail._playerController = controller;
            trail._trail = Wire(trail.gameObject.AddComponent<HMTrail>(), "_followTransform", player.transform, "_gradient", new Gradient());
            ShadowProjector shadow = Kit.Add<ShadowProjector>("Shadow", effects);
            Wire(shadow, "_playerTransform", player.transform, "_shadowProjector", shadow.gameObject.AddComponent<Projector>(), "_platformsLayerMask", (LayerMask)(1 << kPlatformLayer));

            // Sounds: one-shots on the manager's source, the looping ones on their own
            GameObject sounds = Kit.Go("GameSound");
            GameSoundManager soundManager = Wire(sounds.AddComponent<GameSoundManager>(), "_audioSource", sounds.AddComponent<AudioSource>());
            T Loop<T>(string name) where T : MonoBehaviour
            {
                AudioSource source = Kit.Add<AudioSource>(name, sounds.transform);
                source.clip = new AudioClip(name);
                source.loop = true;
                return Wire(source.gameObject.AddComponent<T>(), "_audioSource", source);
            }
            Wire(soundManager, "_flyingSoundController", Loop<FlyingSoundController>("Flying"), "_skatingSoundController", Loop<SkatingSoundController>("Skating"),
                "_coinSoundController", Wire(Loop<PitchIncreasingSoundController>("CoinSound"), "_audioClips", new[] { new AudioClip("Coin") }),
                "_colorSwitchAudioClips", new[] { new AudioClip("SwitchToBlue"), new AudioClip("SwitchToRed") });
            foreach (string clip in new[] { "JumpStart", "DoubleJump", "JumpFromNowhere", "Death", "Finish", "SkatePickup", "BoltPickup", "BodyHit" })
            {
                Kit.Set(soundManager, "_" + char.ToLower(clip[0]) + clip.Substring(1) + "AudioClip", new AudioClip(clip));
            }
            foreach (string clips in new[] { "Step", "Landing", "CrystalPickup", "LateColorSwitch" })
            {
                Kit.Set(soundManager, "_" + char.ToLower(clips[0]) + clips.Substring(1) + "AudioClips", new[] { new AudioClip(clips) });
            }
            Wire(sounds.AddComponent<GameSoundController>(), "_gameplayManager", gameplay);
            Wire(player.AddComponent<PlayerSounds>(), "_playerJump", jump, "_characterAnimEvents", animEvents, "_groundedCheck", grounded, "_playerColor", color, "_playerController", controller, "_speedUpPickupPlayerBoost", boost);

            // Camera: the rig follows the player, the camera in it shakes and tilts; background, fog and post effects
            GameObject rig = Kit.Go("CameraRig");
            GameCameraFollow follow = parts._gameCameraFollow = Wire(rig.AddComponent<GameCameraFollow>(), "_targetTransform", player.transform);
            Camera camera = parts._mainCamera = Kit.Camera();
            camera.transform.SetParent(rig.transform, false);
            camera.transform.localPosition = Vector3.zero;
            GameObject cam = camera.gameObject;
            parts._mainCameraScreenshake = Wire(cam.AddComponent<Screenshake>(), "_strengthCurve", AnimationCurve.Linear(0f, 1f, 1f, 0f));
            Wire(cam.AddComponent<GameCameraAngle>(), "_playerTransform", player.transform);
            Wire(cam.AddComponent<CameraBGColorPicker>(), "_camera", camera, "_oceanBGColor", new Color(0.2f, 0.6f, 0.9f), "_jungleBGColor", new Color(0.2f, 0.6f, 0.3f));
            Wire(cam.AddComponent<CustomFog>(), "_oceanFogColor", new Color(0.4f, 0.7f, 1f), "_jungleFogColor", new Color(0.4f, 0.8f, 0.4f), "_halloweenFogColor", new Color(0.5f, 0.3f, 0.6f));
            Wire(cam.AddComponent<MainEffect>(), "_simpleDOFShader", Shader.Find("SimpleDOF"), "_kawaseDOFShader", Shader.Find("KawaseDOF"));
            Wire(cam.AddComponent<DitheringPostProcess>(), "_shader", Shader.Find("Dithering"));

            // HUD: the time, the pause button, the speed-up indicators and the bonus indicators
            GameObject canvas = Kit.Canvas("HUD");
            HUDTopBar topBar = Kit.Go("TopBar", canvas.transform).AddComponent<HUDTopBar>();
            topBar._timeText = Kit.Text("Time", topBar.transform);
            topBar._timeImage = Kit.Ui("TimeIcon", topBar.transform).AddComponent<RawImage>();
            core._HUDManager = Wire(canvas.AddComponent<HUDManager>(), "_hudTopBar", topBar, "_gameplayManager", gameplay);
            Button pauseButton = Kit.Button("Pause", canvas.transform, gameplay.PauseButtonPressed);
            pauseButton.gameObject.AddComponent<DeactivateOnTouchDevices>();
            Wire(canvas.AddComponent<ActivateOnTouchDevices>(), "_gameObject", pauseButton.gameObject);
            GameObject start = Kit.Ui("StartEffect", canvas.transform);
            Wire(start.AddComponent<StartEffect>(), "_top", Kit.Ui("Top", start.transform).transform, "_bottom", Kit.Ui("Bottom", start.transform).transform);
            foreach (string name in new[] { "SlowMotion", "Skating" })
            {
                GameObject indicator = Kit.Ui(name + "Indicator", canvas.transform);
                GameObject main = Kit.Ui(name, indicator.transform);
                MonoBehaviour script = name == "Skating" ? indicator.AddComponent<SkateIndicator>() : (MonoBehaviour)indicator.AddComponent<SlowMotionIndicator>();
                Wire(script, "_speedUpPickupPlayerBoost", boost, "_canvasGroup", Kit.CanvasGroup(main), "_slider", Kit.Slider(name + "Time", main.transform), "_mainObjects", main);
            }
            GameObject bonus = Kit.Ui("Bonus", null);
            bonus.SetActive(false);
            Kit.Text("BonusText", bonus.transform);
            bonus.AddComponent<BonusIndicator>();
            Kit.Ui("Bonuses", canvas.transform).AddComponent<BonusIndicatorManager>()._bonusIndicatorPrefab = bonus;

            // Death and finish effects: overlays that darken or whiten the screen while time bends
            DeathEffect death = Wire(Kit.Add<DeathEffect>("DeathEffect"), "_timeCurve", AnimationCurve.EaseInOut(0f, 0.2f, 1f, 1f));
            FinishEffect finish = Wire(Kit.Add<FinishEffect>("FinishEffect"), "_timeCurve", AnimationCurve.EaseInOut(0f, 0.3f, 1f, 0.1f), "_cameraZoomCurve", AnimationCurve.Linear(0f, 1f, 1f, 0.6f),
                "_levelFinishSizeCurve", AnimationCurve.Linear(0f, 1f, 1f, 3f), "_rotationCurve", AnimationCurve.EaseInOut(0f, 0f, 1f, 0.1f));
            foreach (MonoBehaviour effect in new MonoBehaviour[] { death, finish })
            {
                GameObject overlay = Kit.Canvas(effect.name + "Overlay");
                overlay.SetActive(false);
                Wire(effect, "_overlayCanvasGO", overlay, "_overlayImage", Kit.Image("Overlay", overlay.transform), "_overlayImageCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
                if (effect == death) Wire(gameplay, "_deathEffectOverlayCanvasGO", overlay);
            }

            // Pause menu: its animator (unscaled) shows the panel; its tutorial clip hides the objectives
            PauseMenuManager pause = Kit.Ui("PauseMenu", Kit.Canvas("PauseCanvas").transform).AddComponent<PauseMenuManager>();
            GameObject panel = Kit.Ui("Menu", pause.transform);
            GameObject objectives = Kit.Ui("Objectives", panel.transform);
            Animator pauseAnimator = Show(pause.gameObject, "ShowMenu", panel);
            pauseAnimator.AddEvent("Tutorial", true, 0f, "HideOther");
            pause.GetComponent<ClipActivation>()._other = objectives;
            Wire(pause, "_animator", pauseAnimator);
            string[] objectiveNames = { "Coins", "Crystals", "NoSwitch" };
            for (int i = 0; i < LevelDynamicData.kNumberOfObjectives; i++)
            {
                PauseObjective objective = Kit.Ui(objectiveNames[i] + "Objective", objectives.transform).AddComponent<PauseObjective>();
                objective._checkmarkImage = Kit.Image("Done", objective.transform);
                objective._detailText = Kit.Text(objectiveNames[i], objective.transform);
                if (i == 2)
                {
                    Wire(objective._detailText.gameObject.AddComponent<LocalizedUIText>(), "_key", "PauseNoColorSwitch");
                }
                objective._lockImage = Kit.Image("Lock", objective.transform);
                Kit.Set(pause, "_objective" + i, objective);
            }
            Kit.Button("Home", panel.transform, pause.HomeButtonPressed);
            Kit.Button("Restart", panel.transform, pause.RestartButtonPressed);
            Kit.Button("Continue", panel.transform, pause.ContinueButtonPressed);
            Button resume = Kit.Button("ControllerContinue", panel.transform, pause.ContinueButtonPressed);
            resume.gameObject.AddComponent<DeactivateOnNonTouchDevices>();
            resume.gameObject.SetActive(false);
            Wire(pause.gameObject.AddComponent<ActivateOnNonTouchDevices>(), "_gameObject", resume.gameObject);
            Wire(pause, "_nonTouchContinueButton", resume.gameObject);
            Kit.Column(panel);
            panel.SetActive(false);
            Wire(gameplay, "_pauseMenuManager", pause, "_deathEffect", death, "_finishEffect", finish, "_playerColor", color);
            Kit.EventSystem(resume.gameObject);

            // Layout
            GameObject layout = Kit.Go("Level");
            foreach (var p in Platforms)
            {
                BoxCollider2D box = Kit.Add<BoxCollider2D>(p.Tag + "Platform", layout.transform);
                box.gameObject.tag = p.Tag;
                box.gameObject.layer = kPlatformLayer;
                box.transform.position = new Vector3((p.From + p.To) * 0.5f, -0.5f, 0f);
                box.size = new Vector2(p.To - p.From, 1f);
            }
            foreach (float x in CoinXs)
            {
                Coin coin = Pickup<Coin>("Coin", layout, x, 0.3f);
                Wire(coin, "_modelTransform", coin.transform, "_deathAnimation", coin.gameObject.AddComponent<Animation>());
            }
            foreach (float x in CrystalXs)
            {
                Pickup<Crystal>("Crystal", layout, x, 1.3f);
            }
            foreach (SpeedUpPickup.SpeedUpPickupTypeEnum kind in new[] { SpeedUpPickup.SpeedUpPickupTypeEnum.Bolt, SpeedUpPickup.SpeedUpPickupTypeEnum.Skate, SpeedUpPickup.SpeedUpPickupTypeEnum.SlowTime })
            {
                SpeedUpPickup speedUp = Pickup<SpeedUpPickup>(kind.ToString(), layout, 31f + 2f * (int)kind, 0.3f);
                Wire(speedUp, "_speedUpPickupType", kind, "_deathAnimation", speedUp.gameObject.AddComponent<Animation>(), "_numberOfObjectivesToUnlockThis", 1);
            }
            foreach (var p in new[] { (13f, ChameleonColor.Blue), (25f, ChameleonColor.Red), (32f, ChameleonColor.Blue) })
            {
                Checkpoint checkpoint = Trigger<Checkpoint>("Checkpoint", layout, p.Item1, 0.25f, new Vector2(0.2f, 3f));
                checkpoint._chameleonColor = p.Item2;
                checkpoint._playerLayerMask = 1 << kPlayerLayer;
            }
            AreaAffector area = Trigger<AreaAffector>("NoFrictionArea", layout, 35.5f, 0.5f, new Vector2(6f, 2f));
            area.gameObject.layer = kAreaLayer;
            area._areaTypeMask = AreaAffector.AreaTypeEnum.NoFriction;
            Decor(layout, player);

            if (level.IsTutorial)
            {
                BuildTutorial(levelNum, canvas, layout);
            }
        }

        // The tutorial's driver, its regions, the HUD that shows the hints and prompts, and a trigger with its screen.
        private static void BuildTutorial(int levelNum, GameObject canvas, GameObject layout)
        {
            GameObject go = Kit.Go("Tutorial");
            Tutorial tutorial = levelNum == 0 ? go.AddComponent<IntroTutorial>() : levelNum == 1 ? go.AddComponent<Tutorial1>() : (Tutorial)go.AddComponent<Tutorial2>();
            tutorial._rangeRegionManager = Kit.Add<RangeRegionManager>("Regions", go.transform);
            foreach (var r in TutorialRegions[levelNum])
            {
                TextTutorialRegion region = Wire(Kit.Add<TextTutorialRegion>(r.Id, tutorial._rangeRegionManager.transform), "_ID", r.Id, "_width", r.Width, "_timeScale", r.Scale, "_key", r.Key);
                region.transform.position = new Vector3(r.X, 0f, 0f);
            }

            GameObject tutorialHud = Kit.Ui("TutorialHUD", canvas.transform);
            TutorialHUDManager hudManager = Wire(tutorialHud.AddComponent<TutorialHUDManager>(), "_animator", tutorialHud.AddComponent<Animator>(), "_showControls", levelNum == 0);
            foreach (string controls in new[] { "Touch", "AppleTV", "Gamepad" })
            {
                Kit.Set(hudManager, "_" + char.ToLower(controls[0]) + controls.Substring(1) + "ControlsAnimator", Kit.Ui(controls + "Controls", tutorialHud.transform).AddComponent<Animator>());
            }
            HUDFadeText fadeText = Kit.Ui("Hint", tutorialHud.transform).AddComponent<HUDFadeText>();
            fadeText._text = Kit.Text("TutorialText", fadeText.transform);
            fadeText._text.enabled = false;
            fadeText._canvasGroup = Kit.CanvasGroup(fadeText.gameObject);
            Wire(hudManager, "_tutorialFadeText", fadeText);

            if (TutorialTriggers[levelNum].Id == null)
            {
                return;
            }
            string id = TutorialTriggers[levelNum].Id;
            go.AddComponent<TutorialTriggerManager>();
            TutorialScreenManager screens = go.AddComponent<TutorialScreenManager>();
            TutorialTrigger trigger = Trigger<TutorialTrigger>(id + "Trigger", layout, TutorialTriggers[levelNum].X, 1f, new Vector2(0.2f, 3f));
            trigger._ID = id;
            trigger._playerLayerMask = 1 << kPlayerLayer;
            TutorialScreen screen = Kit.Go(id + "Screen", go.transform).AddComponent<TutorialScreen>();
            screen._ID = id;
            screen._tutorialAnimation = ShowHide(Kit.Go(id + "Animation", screen.transform));
            GameObject ui = Kit.Ui(id + "Tutorial", canvas.transform);
            screen._tutorialUIAnimation = ShowHide(ui);
            Wire(Kit.Text(id + "Text", ui.transform).gameObject.AddComponent<LocalizedUIText>(), "_key", "TutorialScreen" + id);
            Kit.Button("Close", ui.transform, screens.CloseButtonPressed).gameObject.AddComponent<SelectOnEnable>();
            screens._tutorialScreens = new[] { screen };
        }

        private static ShowHideAnimationController ShowHide(GameObject go)
        {
            return Wire(go.AddComponent<ShowHideAnimationController>(), "_animator", Show(go, "Show", go));
        }

        // An animator running while paused, whose clips of a bool activate the target, and deactivate it when hiding ends.
        private static Animator Show(GameObject go, string parameter, GameObject target)
        {
            Animator animator = go.AddComponent<Animator>();
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;
            ClipActivation clips = go.AddComponent<ClipActivation>();
            clips._target = target;
            clips._parameter = parameter;
            animator.AddEvent(parameter, true, 0f, "ShowTarget");
            animator.AddEvent(parameter, false, 0.3f, "HideTarget");
            return animator;
        }

        // Things that move by themselves or with the player, and a spring.
        private static void Decor(GameObject layout, GameObject player)
        {
            GameObject background = Kit.Go("Background", layout.transform);
            FixedFollow fixedFollow = background.AddComponent<FixedFollow>();
            fixedFollow.followObject = player;
            fixedFollow.offset = new Vector3(0f, 0f, 20f);
            fixedFollow.fixedY = true;
            BGMountain mountain = Kit.Add<BGMountain>("Mountain", background.transform);
            mountain._meshTransform = Kit.Go("MountainMesh", mountain.transform).transform;
            mountain._animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            Kit.Add<SinMove>("Buoy", layout.transform)._offset = new Vector3(0f, 0.3f, 0f);
            Kit.Add<Jumping>("Fish", layout.transform).transform.position = new Vector3(17f, -2f, 3f);
            MoveInCircle bird = Kit.Add<MoveInCircle>("Bird", layout.transform);
            bird._radius = 2f;
            bird._speed = 1f;
            Kit.Add<MoveInDirection>("Cloud", layout.transform)._direction = new Vector3(0.3f, 0f, 0f);
            GameObject log = Kit.Go("FloatingLog", layout.transform);
            log.transform.position = new Vector3(30f, 5f, 2f);
            log.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            Kit.Set(log.AddComponent<Rigidbody2DSinMoveAndRotation>(), "_offset", new Vector3(0f, 0.5f, 0f));
            GameObject spring = Kit.Go("Spring", layout.transform);
            spring.transform.position = new Vector3(40f, 6f, 2f);
            spring.AddComponent<SpringJoint2D>();
            spring.AddComponent<SpringJoint2DFixer>();
        }

        private static T Pickup<T>(string name, GameObject layout, float x, float y) where T : MonoBehaviour
        {
            GameObject go = Kit.Go(name, layout.transform);
            go.transform.position = new Vector3(x, y, 0f);
            CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
            collider.isTrigger = true;
            collider.radius = 0.3f;
            return go.AddComponent<T>();
        }

        private static T Trigger<T>(string name, GameObject layout, float x, float y, Vector2 size) where T : MonoBehaviour
        {
            BoxCollider2D box = Kit.Add<BoxCollider2D>(name, layout.transform);
            box.transform.position = new Vector3(x, y, 0f);
            box.size = size;
            box.isTrigger = true;
            return box.gameObject.AddComponent<T>();
        }

        // Sets serialized fields by name, as a scene does: Wire(target, "_field", value, "_other", value, ...).
        private static T Wire<T>(T target, params object[] fieldsAndValues)
        {
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                Kit.Set(target, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
            }
            return target;
        }

        private static ParticleSystem Ps(string name, Transform parent) { return Kit.Go(name, parent).AddComponent<ParticleSystem>(); }

        private static Material Mat(string name, Color color) { return new Material(Shader.Find(name)) { color = color }; }
    }

    // What an animation clip does to objects that no script touches: shows or hides them (a hiding clip
    // that a new show interrupted ends without hiding).
    public class ClipActivation : MonoBehaviour
    {
        public GameObject _target;
        public GameObject _other;
        public string _parameter;

        private void ShowTarget() { _target.SetActive(true); }
        private void HideTarget() { _target.SetActive(GetComponent<Animator>().GetBool(_parameter)); }
        private void HideOther() { _other.SetActive(false); }
    }
}
