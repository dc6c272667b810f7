// The five field backgrounds that SceneSwitcher.ChangeField loads inside the Field window: each a
// stage canvas with the field's picture, HomeSceneManager on Home and SceneManager_FieldNeon on Neon.
using naichilab;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneBuilders
    {
        static void Build_Background_Home()
        {
            Fields_Background("home");
            Kit.Make<HomeSceneManager>("HomeSceneManager");
        }

        static void Build_Background_Park()
        {
            Fields_Background("park");
        }

        static void Build_Background_Sweets()
        {
            Fields_Background("sweets");
        }

        static void Build_Background_Shrine()
        {
            Fields_Background("shrine");
        }

        static void Build_Background_Neon()
        {
            Fields_Background("neon");
            Kit.Make<SceneManager_FieldNeon>("SceneManager_FieldNeon");
        }

        /// <summary>The field's picture on a canvas drawn by the stage camera, behind everything.</summary>
        private static void Fields_Background(string field)
        {
            RectTransform canvas = Kit.Canvas("BackgroundCanvas", CanvasInitializer.Cameras.Stage, "Background", 0);

            Image bg = Kit.Image("Background", canvas);
            bg.sprite = Sprite.Create("bg_" + field);
        }
    }
}
