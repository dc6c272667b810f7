// The Common scene as the engine's scene file holds it: the GameManager object with every component
// GameManager.Awake looks up, the stage and UI cameras, the boy, the Finger, the orb target and goal,
// the floor and walls the orbs rest on, the sound managers, and the Orb prefab for Resources.Load.
//
// World coordinates: 1 pixel = 1 unit (CameraSizeInitializer), the stage camera sits at the origin
// with orthographic size 568, so screen pixel (x, y) is world (x - 320, y - 568). The background
// origin (MoveToBackgroundOrigin) is world (-320, -270 + ad height): the orb generating area
// (OrbUtil, local 20..620 x 20..170) and the boy's walking area (CharacterAreaMove, local 32..608 x
// 0..60) are measured from it, so the floor's top is that origin's line.
using System.Collections.Generic;
using System.Linq;
using naichilab;
using UnityEngine;

namespace Host
{
    public static partial class SceneBuilders
    {
        /// <summary>World y of the floor line (the background origin) without an ad banner.</summary>
        private const float Common_FloorLineY = -Constants.RESOLUTION_Y / 2 + Constants.STAGEPANEL_BOTTOM_OFFSET_Y;

        // A small finger: a tap on an orb's screen position takes that orb, not its neighbours.
        private const float Common_OrbRadius = 16f;
        private const float Common_FingerRadius = 4f;

        static void Build_Common()
        {
            // The prefab comes first: GameManager.Awake loads it through OrbGeneratorManager.LoadOrbPrefab.
            Resources.Register("Prefabs/Orb", Common_OrbPrefab());

            // The GameManager object comes first, its GameManager component first on it: the other
            // components' Awake (SerihuDictionary through LanguageDetecter) reads what GameManager.Awake sets.
            GameObject gmObject = Kit.Obj("GameManager");
            var gm = Kit.Add<GameManager>(gmObject);

            // Cameras.
            Camera uiCamera = Common_Camera("UICamera", null);
            Camera stageCamera = Common_Camera("StageCamera", "MainCamera");
            Kit.Set(Kit.Add<CameraSizeInitializer>(stageCamera.gameObject), "SizeSynchronizeCamera", uiCamera);
            Kit.Add<StageCamera>(stageCamera.gameObject);

            // The stage: background origin with the boy, the floor and the walls.
            float ad = Common_AdHeight();
            GameObject origin = Kit.Obj("BackgroundOrigin");
            origin.transform.position = new Vector3(-320, Common_FloorLineY + ad, 0);
            Kit.Add<MoveToBackgroundOrigin>(origin);

            Character boy = Common_Boy(origin);
            Common_Wall("Floor", origin, new Vector3(320, -100, 0), new Vector3(2000, 200, 100));
            Common_Wall("WallLeft", origin, new Vector3(-100, 568, 0), new Vector3(200, 4000, 100));
            Common_Wall("WallRight", origin, new Vector3(740, 568, 0), new Vector3(200, 4000, 100));

            // Finger: follows the touch; its trigger collects orbs and touches the boy.
            GameObject finger = Kit.Obj("Finger");
            finger.tag = "Finger";
            finger.transform.position = new Vector3(-640, 0, 0);
            Kit.Add<SpriteRenderer>(finger).sprite = Sprite.Create("finger");
            var fingerCollider = Kit.Add<SphereCollider>(finger);
            fingerCollider.isTrigger = true;
            fingerCollider.radius = Common_FingerRadius;
            var fingerBody = Kit.Add<Rigidbody>(finger);
            fingerBody.isKinematic = true;
            fingerBody.useGravity = false;
            Kit.Add<Finger>(finger);

            // OrbTarget: follows the touch too (Vacuum).
            GameObject target = Kit.Obj("OrbTarget");
            target.transform.position = new Vector3(-640, 0, 0);
            Kit.Add<SpriteRenderer>(target).sprite = Sprite.Create("orb_target");
            Kit.Add<OrbTarget>(target);

            // The orb goal: at the header's orb counter, where OrbGeneratorManager sends gained orbs.
            GameObject goal = Kit.Obj("OrbGoal");
            goal.tag = "OrbGoal";
            goal.transform.position = new Vector3(178, 568 - ad - 30, 0);
            var goalCollider = Kit.Add<BoxCollider>(goal);
            goalCollider.isTrigger = true;
            goalCollider.size = new Vector3(120, 80, 100);

            // Sound.
            Common_SoundManagers();

            // The GameManager object's other components and fields, now that what they hold exists.
            Kit.Add<SceneSwitcher>(gmObject);
            Kit.Add<GlobalSetting>(gmObject);
            Kit.Add<SaveData>(gmObject);
            Kit.Set(Kit.Add<CharacterManager>(gmObject), "chara", boy);
            Kit.Add<EventGenerateManager>(gmObject);
            Kit.Add<EventGenerateTimer>(gmObject);
            Kit.Add<EventProcessor>(gmObject);
            Kit.Add<OrbCounter>(gmObject);
            Kit.Add<PlayerPrefsSaveRequestManager>(gmObject);
            // The scene's store and privacy pages; placeholders, as the real addresses are not in the code.
            SocialConnectorAdapter social = Kit.Add<SocialConnectorAdapter>(gmObject);
            Kit.Set(social, "StoreUrl", "https://example.com/store");
            Kit.Set(social, "PrivacyPolicyUrl", "https://example.com/privacy");
            Common_CharacterAssets(Kit.Add<CharacterScriptableObjectManager>(gmObject));
            Kit.Add<LocalNotifyController>(gmObject);
            Kit.Add<SerihuDictionary>(gmObject);
            Kit.Add<WorldSerihuDictionary>(gmObject);
            Common_EventAssets(Kit.Add<EventDictionary>(gmObject));
            Kit.Add<AdMob>(gmObject);
            Kit.Set(gm, "EnableLogoScene", true);
            Kit.Set(gm, "InitialWindow", Windows.Opening);
            gm.StageCamera = stageCamera;
            gm.UICamera = uiCamera;
        }

        private static float Common_AdHeight()
        {
            return AdSizeUtil.GetAdMobHeight();
        }

        private static Camera Common_Camera(string name, string tag)
        {
            GameObject go = Kit.Obj(name);
            if (tag != null)
            {
                go.tag = tag;
            }
            go.transform.position = new Vector3(0, 0, -10);
            var cam = Kit.Add<Camera>(go);
            cam.orthographic = true;
            cam.orthographicSize = 568;
            return cam;
        }

        private static void Common_Wall(string name, GameObject parent, Vector3 localCenter, Vector3 size)
        {
            GameObject go = Kit.Obj(name, parent.transform);
            go.transform.localPosition = localCenter;
            var box = Kit.Add<BoxCollider>(go);
            box.isTrigger = false;
            box.size = size;
        }

        private static Character Common_Boy(GameObject origin)
        {
            GameObject go = Kit.Obj("Character", origin.transform);
            go.transform.localPosition = new Vector3(320, 30, 0);
            Kit.Add<SpriteRenderer>(go).sprite = Sprite.Create("character");
            var anim = Kit.Add<Animator>(go);
            var controllers = Kit.Add<CharacterAnimatorControllerManager>(go);
            foreach (string n in new[] { "Tamago", "Himawari", "Tsukushi", "Masaru", "Jimmy", "Fujitsubo", "Taiyo", "Bunbun", "Hedoro", "Satori", "Futsuu" })
            {
                Kit.Set(controllers, n, Common_Controller(n));
            }
            anim.runtimeAnimatorController = (RuntimeAnimatorController)Kit.Get(controllers, "Tamago");
            Kit.Add<CharacterAreaMove>(go);
            // His body, from his feet (the transform) up, as a trigger the Finger touches.
            var box = Kit.Add<BoxCollider>(go);
            box.isTrigger = true;
            box.center = new Vector3(0, 60, 0);
            box.size = new Vector3(80, 120, 100);

            // The reaction icon above his head.
            GameObject effect = Kit.Obj("Effect", go.transform);
            effect.transform.localPosition = new Vector3(0, 160, 0);
            Kit.Add<SpriteRenderer>(effect);
            var effectAnim = Kit.Add<Animator>(effect);
            effectAnim.runtimeAnimatorController = Common_Controller("Effect");

            var chara = Kit.Add<Character>(go);
            Kit.Set(chara, "EffectAnimator", effectAnim);
            return chara;
        }

        private static RuntimeAnimatorController Common_Controller(string name)
        {
            var c = new RuntimeAnimatorController();
            c.name = name;
            return c;
        }

        private static GameObject Common_OrbPrefab()
        {
            // No OrbMove on the prefab: OrbMoveFactory adds the move (with its own gravity) per orb, so the
            // engine's gravity is off. Drag 2 is what OrbMove's and Orb's force formulas are written for.
            GameObject orb = GameObject.CreatePrefab("Orb");
            Kit.Add<SpriteRenderer>(orb).sprite = Sprite.Create("orb");
            var body = Kit.Add<Rigidbody>(orb);
            body.mass = 1;
            body.drag = 2;
            body.useGravity = false;
            var sphere = Kit.Add<SphereCollider>(orb);
            sphere.radius = Common_OrbRadius;
            sphere.isTrigger = false;
            Kit.Add<Orb>(orb);
            return orb;
        }

        private static void Common_CharacterAssets(CharacterScriptableObjectManager manager)
        {
            foreach (CharacterScriptableObject c in Resources.LoadAll<CharacterScriptableObject>("Characters"))
            {
                // c11_Tamago is held in the field Tamago.
                string id = c.Id.ToString();
                Kit.Set(manager, id.Substring(id.IndexOf('_') + 1), c);
            }
        }

        private static void Common_EventAssets(EventDictionary dictionary)
        {
            Kit.Set(dictionary, "Events", Resources.LoadAll<EventScriptableObject>("Events").ToList());
        }

        /// <summary>
        /// BgmManager and SeManager load their clips from Resources/BGM/&lt;name&gt; and Resources/SE/&lt;name&gt;:
        /// a blank clip is registered for each name of NameBGM and NameSE.
        /// </summary>
        private static void Common_SoundManagers()
        {
            foreach (string name in Common_Names(typeof(NameBGM)))
            {
                Resources.Register("BGM/" + name, AudioClip.Create(name));
            }
            foreach (string name in Common_Names(typeof(NameSE)))
            {
                Resources.Register("SE/" + name, AudioClip.Create(name));
            }

            GameObject bgm = Kit.Obj("BgmManager");
            Kit.Add<AudioSource>(bgm);
            Kit.Add<BgmManager>(bgm);

            GameObject se = Kit.Obj("SeManager");
            Kit.Add<AudioSource>(se);
            Kit.Add<SeManager>(se);
        }

        private static IEnumerable<string> Common_Names(System.Type names)
        {
            return names.GetFields()
                .Where(f => f.IsLiteral && f.FieldType == typeof(string))
                .Select(f => (string)f.GetRawConstantValue());
        }
    }
}
