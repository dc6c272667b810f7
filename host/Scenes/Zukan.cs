// The collection book scene (Background_Zukan), built as its scene file would hold it: the scene
// manager, ZukanTab with its three tab buttons and panels (each panel with a ScrollRect below it),
// and in each scroll view's content an item creator holding its item prefab, completion slider and
// percent text. The item prefabs are assets (GameObject.CreatePrefab) holding their initializers and
// every object those hold. No game rule lives here.
using System.Collections.Generic;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneBuilders
    {
        private static void Build_Background_Zukan()
        {
            // One canvas holds the whole book; the scene manager is made as a child of it, beside
            // the tab root.
            RectTransform root = Kit.Canvas("ZukanCanvas", CanvasInitializer.Cameras.UI, "UI", 5);
            Kit.Make<Background_ZukanSceneManager>("Background_ZukanSceneManager", root);

            // ZukanTab sits on the tab root, with its buttons and its panels held in two separate
            // child containers.
            RectTransform tabRoot = Kit.Rect("ZukanTab", root);
            var tab = Kit.Add<ZukanTab>(tabRoot.gameObject);
            RectTransform buttons = Kit.Rect("ZukanTabButtons", tabRoot);
            RectTransform panels = Kit.Rect("ZukanPanels", tabRoot);

            // The tab labels are chosen once here, when the scene is built, from
            // LanguageDetecter.IsJapanese.
            bool ja = LanguageDetecter.IsJapanese;
            // Order matters: the list index is the tab index, so Character, Event and Serihu
            // become tabs 0, 1 and 2. Each entry gets its own item prefab and the creator type
            // that fills its scroll view.
            var list = new List<ZukanTab.ButtonAndPanel>
            {
                ZukanTabAndPanel("Character", ja ? "キャラクター" : "Characters", buttons, panels, ZukanCharacterItemPrefab(), typeof(ZukanItemCreator_Character)),
                ZukanTabAndPanel("Event", ja ? "できごと" : "Events", buttons, panels, ZukanEventItemPrefab(), typeof(ZukanItemCreator_Event)),
                ZukanTabAndPanel("Serihu", ja ? "せかいの はなし" : "World lines", buttons, panels, ZukanSerihuItemPrefab(), typeof(ZukanItemCreator_Serihu)),
            };
            // Kit.Set takes member names as strings, so renaming a field on ZukanTab or any other
            // component here is not caught by the compiler.
            Kit.Set(tab, "ButtonAndPanels", list);
            // Index 0 opens the Character tab first; it must stay within the list's three entries.
            Kit.Set(tab, "DefaultActivePanelIndex", 0);
        }

        /// <summary>One tab: its button (ZukanTab wires the click itself) with its label, and its panel
        /// holding the completion slider and text and a scroll view whose content creates the items.</summary>
        private static ZukanTab.ButtonAndPanel ZukanTabAndPanel(string kind, string label, Component buttons, Component panels, GameObject prefab, System.Type creatorType)
        {
            // kind prefixes every object name made here, so two tabs with the same kind would make
            // objects with the same names.
            Button button = Kit.Button(kind + "TabButton", buttons);
            TextMeshProUGUI labelText = Kit.Text(kind + "TabLabel", button, label);

            RectTransform panel = Kit.Rect(kind + "Panel", panels);
            Kit.Add<ZukanPanelInitializer>(panel.gameObject);
            // The slider and ratio text are children of the panel rather than of the scroll
            // content, so they stay in place while the items scroll.
            Slider slider = Kit.Make<Slider>(kind + "CompleteRatioSlider", panel);
            TextMeshProUGUI ratioText = Kit.Text(kind + "CompleteRatioText", panel);

            // The hierarchy is scroll view, viewport, content; the ScrollRect moves only the rect
            // assigned to scroll.content, so the items must be created under that rect.
            var scroll = Kit.Make<ScrollRect>(kind + "ScrollView", panel);
            RectTransform viewport = Kit.Rect(kind + "Viewport", scroll);
            RectTransform content = Kit.Rect(kind + "Content", viewport);
            scroll.content = content;

            // AddComponent(Type) returns a Component; the cast throws InvalidCastException unless
            // creatorType derives from MonoBehaviour, and Kit.Set needs the MonoBehaviour.
            var creator = (MonoBehaviour)content.gameObject.AddComponent(creatorType);
            // The creator receives the prefab it spawns items from, plus the slider and text it
            // reports completion to.
            Kit.Set(creator, "prefab", prefab);
            Kit.Set(creator, "CompleteRatioSlider", slider);
            Kit.Set(creator, "CompleteRatioText", ratioText);

            // Sprite names use the lowered kind: Character gives zukan_tab_character_on and
            // zukan_tab_character_off.
            return new ZukanTab.ButtonAndPanel
            {
                Button = button,
                OnImage = Sprite.Create("zukan_tab_" + kind.ToLower() + "_on"),
                OffImage = Sprite.Create("zukan_tab_" + kind.ToLower() + "_off"),
                LabelText = labelText,
                Panel = panel,
            };
        }

        /// <summary>A character entry: title button (its click plays the form's animation), lamp,
        /// name, description, the form's animated image and the condition to find it.</summary>
        private static GameObject ZukanCharacterItemPrefab()
        {
            // The prefab root gets a RectTransform so its UI children are laid out in UI space,
            // then the initializer that receives all references below.
            GameObject prefab = GameObject.CreatePrefab("ZukanItem_Character");
            Kit.Add<RectTransform>(prefab);
            var init = Kit.Add<ZukanItemInitializer_Character>(prefab);

            // The title button holds the lamp and the name; the collapse image holds the
            // description, the animation and the condition, so hiding the collapse image hides all
            // of them together.
            Button title = Kit.Button("CharacterTitleButton", prefab.transform);
            Image collapse = Kit.Image("CharacterCollapseImage", prefab.transform);
            Image lamp = Kit.Image("CharacterLamp", title);
            TextMeshProUGUI name = Kit.Text("CharacterNameText", title);
            TextMeshProUGUI description = Kit.Text("CharacterDescriptionText", collapse);

            // The Animator is added first, on the same object as the controller manager that
            // supplies its controllers.
            Image animated = Kit.Image("CharacterAnimation", collapse);
            Kit.Add<Animator>(animated.gameObject);
            var animManager = Kit.Add<CharacterAnimatorControllerManager>(animated.gameObject);
            // Each of these eleven strings is both a member name on
            // CharacterAnimatorControllerManager and part of the controller name, so Tamago sets
            // member Tamago to the controller from EvolutionController("ZukanTamago").
            foreach (string form in new[] { "Tamago", "Himawari", "Tsukushi", "Masaru", "Jimmy", "Fujitsubo", "Taiyo", "Bunbun", "Hedoro", "Satori", "Futsuu" })
            {
                Kit.Set(animManager, form, EvolutionController("Zukan" + form));
            }

            Image conditionPanel = Kit.Image("CharacterConditionPanel", collapse);
            TextMeshProUGUI condition = Kit.Text("CharacterConditionText", conditionPanel);

            // The trigger is given the same manager the initializer gets, so a click on the title
            // plays the form loaded into that manager.
            var trigger = Kit.Add<ZukanCharacterAnimationTrigger>(prefab);
            Kit.Set(trigger, "m", animManager);
            // The listener is persistent, so it is kept in the prefab; nameof keeps the method
            // name checked by the compiler.
            title.onClick.AddPersistentListener(trigger, nameof(trigger.StartAnim));

            // The initializer gets every reference set up above, plus the empty and full lamp
            // sprites.
            Kit.Set(init, "TitleButton", title);
            Kit.Set(init, "Lamp", lamp);
            Kit.Set(init, "CollapseImage", collapse);
            Kit.Set(init, "CharacterNameText", name);
            Kit.Set(init, "CharacterDescriptionText", description);
            Kit.Set(init, "CharacterAnimatorControllerManager", animManager);
            Kit.Set(init, "ConditionPanel", conditionPanel);
            Kit.Set(init, "ConditionText", condition);
            Kit.Set(init, "LampEmptySprite", Sprite.Create("zukan_lamp_empty"));
            Kit.Set(init, "LampFullSprite", Sprite.Create("zukan_lamp_full"));
            return prefab;
        }

        /// <summary>An event entry: title button, field name, title, description, thumbnail, lamp and
        /// the two choices with their status changes.</summary>
        private static GameObject ZukanEventItemPrefab()
        {
            // Same layout as the character entry: a title button with lamp, field name and title,
            // and a collapse image holding the rest.
            GameObject prefab = GameObject.CreatePrefab("ZukanItem_Event");
            Kit.Add<RectTransform>(prefab);
            var init = Kit.Add<ZukanItemInitializer_Event>(prefab);

            Button title = Kit.Button("EventTitleButton", prefab.transform);
            Image lamp = Kit.Image("EventLamp", title);
            TextMeshProUGUI fieldName = Kit.Text("EventFieldNameText", title);
            TextMeshProUGUI titleText = Kit.Text("EventTitleText", title);
            Image collapse = Kit.Image("EventCollapseImage", prefab.transform);
            TextMeshProUGUI description = Kit.Text("EventDescriptionText", collapse);
            Image thumbnail = Kit.Image("EventThumbnail", collapse);

            // Choices A and B are built the same way: a panel holding the choice text and its
            // parameter text.
            Image panelA = Kit.Image("EventSelectionAPanel", collapse);
            TextMeshProUGUI textA = Kit.Text("EventSelectionAText", panelA);
            TextMeshProUGUI paramA = Kit.Text("EventSelectionAParamText", panelA);
            Image panelB = Kit.Image("EventSelectionBPanel", collapse);
            TextMeshProUGUI textB = Kit.Text("EventSelectionBText", panelB);
            TextMeshProUGUI paramB = Kit.Text("EventSelectionBParamText", panelB);

            Kit.Set(init, "EventTitleButton", title);
            Kit.Set(init, "CollapseImage", collapse);
            Kit.Set(init, "FieldNameText", fieldName);
            Kit.Set(init, "TitleText", titleText);
            Kit.Set(init, "DescriptionText", description);
            Kit.Set(init, "Thumbnail", thumbnail);
            Kit.Set(init, "Lamp", lamp);
            Kit.Set(init, "SelectionAPanel", panelA);
            Kit.Set(init, "SelectionAText", textA);
            Kit.Set(init, "SelectionAParamText", paramA);
            Kit.Set(init, "SelectionBPanel", panelB);
            Kit.Set(init, "SelectionBText", textB);
            Kit.Set(init, "SelectionBParamText", paramB);
            // Four lamp sprites are handed over; the initializer picks among them.
            Kit.Set(init, "LampEmptySprite", Sprite.Create("zukan_event_lamp_empty"));
            Kit.Set(init, "LampLeftSprite", Sprite.Create("zukan_event_lamp_left"));
            Kit.Set(init, "LampRightSprite", Sprite.Create("zukan_event_lamp_right"));
            Kit.Set(init, "LampAllSprite", Sprite.Create("zukan_event_lamp_all"));
            return prefab;
        }

        /// <summary>A world-line entry: its number and lines, sized by its layout element.</summary>
        private static GameObject ZukanSerihuItemPrefab()
        {
            // Unlike the other entries there is no title button or collapse image: the number and
            // the lines sit directly under the root.
            GameObject prefab = GameObject.CreatePrefab("ZukanItem_Serihu");
            Kit.Add<RectTransform>(prefab);
            var init = Kit.Add<ZukanItemInitializer_Serihu>(prefab);
            // The LayoutElement is handed to the initializer so the entry's size in the scroll
            // list can follow its text.
            var layout = Kit.Add<LayoutElement>(prefab);
            Kit.Set(init, "LayoutElement", layout);
            // The member names here are lowercase title and text, unlike the other initializers.
            Kit.Set(init, "title", Kit.Text("SerihuTitleText", prefab.transform));
            Kit.Set(init, "text", Kit.Text("SerihuText", prefab.transform));
            return prefab;
        }
    }
}
