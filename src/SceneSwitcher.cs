/*
 * Controls what is on screen by loading and unloading Unity scenes additively at three levels: one
 * window, one field background inside the Field window, and a stack of dialogs above both.
 * ChangeWindow closes every dialog and unloads the previous window's scenes before loading the new
 * ones. It also resets the character, banner ads, menu UI and the orb and event timers. For Field
 * it then calls ChangeField with the last saved field, which needs CurrentWindow set first.
 * ChangeField swaps backgrounds, plays BGM and grants bonus orbs on a real move, and the change
 * and dialog methods call UpdateEvoInfo to refresh the evolution button from saved orbs.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace naichilab
{
    public class SceneSwitcher : UnityEngine.MonoBehaviour, ISceneSwitcher
    {
        /// <summary>
        /// Scenes owned by the current window, including the field background added by ChangeField;
        /// all of them are unloaded on the next window change. Dialog scenes are tracked
        /// separately.
        /// </summary>
        List<Scenes> CurrentWindowLoadedScenes = new List<Scenes>();
        /// <summary>
        /// Open dialogs with the most recent on top; one entry per dialog, since ShowDialog refuses
        /// duplicates.
        /// </summary>
        Stack<Dialogs> CurrentDialogs = new Stack<Dialogs>();

        /// <summary>
        /// Null until the first ChangeWindow, and null again while a window is being swapped.
        /// </summary>
        private Windows? CurrentWindow { get; set; }
        /// <summary>
        /// Set only by ChangeField and cleared on every window change, so after ChangeWindow(Field)
        /// the following ChangeField treats the field as a fresh load.
        /// </summary>
        private Fields? CurrentField { get; set; }

        public Stack<Dialogs> GetCurrentDialogs()
        {
            // Returns the live stack, not a copy, so pushing or popping on it changes what
            // CloseDialog will unload.
            return this.CurrentDialogs;
        }

        public Windows? GetCurrentWindow()
        {
            return this.CurrentWindow;
        }

        /// <summary>
        /// True whenever at least one scene is loaded alongside the first.
        /// </summary>
        public bool IsMultipleSceneLoaded()
        {
            //  複数のシーンが読み込まれているかどうかを判定する
            return UnityEngine.SceneManagement.SceneManager.sceneCount > 1;
        }

        public void LoadInitialScene()
        {
            // Only returning players get the sleep bonus; on the very first launch FirstPlayDone
            // is still false.
            if (GameManager.Instance.SaveData.FirstPlayDone())
            {
                GameManager.Instance.GainSleepBonusOrb();
            }

            CharacterScriptableObject currentCharacter = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();

            // A character at the c40_Seinen stage opens Evolution instead, so no field, orbs or
            // FirstPlay message are set up.
            if (currentCharacter.Stage == CharacterGrowthStage.c40_Seinen)
            {
                //  成体だったら進化完了シーン
                GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Evolution);
            }
            else
            {
                //  それ以外だったらフィールドシーン
                GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Field);

                //  オーブ降ってくるのを遅らせる
                StartCoroutine(this.FirstPlay());
            }
        }


        /// <summary>
        /// Waits seven end-of-frames, giving the additive loads requested by ChangeWindow, which
        /// Unity applies on a later frame, time to finish before the message and dialog.
        /// </summary>
        IEnumerator FirstPlay()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            //  フィールドに関するセリフを表示
            Fields lastSelectedField = GameManager.Instance.SaveData.LastSelectedField();
            // Picks Japanese or English text from LanguageDetecter and names the saved field,
            // which ChangeWindow(Field) has just loaded.
            GameManager.Instance.MessageWindowManager.Write(string.Format((LanguageDetecter.IsJapanese ? "むすこは {0} に います。" : "The boy is at {0}."), CharacterUtil.GetFieldName(lastSelectedField)));

            // This method never sets FirstPlayDone, so Help is shown on every launch while the
            // flag stays false.
            if (GameManager.Instance.SaveData.FirstPlayDone())
            {
                //  2回目以降はダイアログを表示しない
            }
            else
            {
                //  1回目にはダイアログを表示する

                //  ヘルプ画面を表示する
                GameManager.Instance.SceneSwitcher.ShowDialog(Dialogs.Help);
            }
           
        }


        public void ChangeWindow(Windows window)
        {
            Debug.Log(string.Format("Call ChangeWindow({0})", window.ToString()));

            // Dialogs are closed first, even when the window will not change; CloseDialog empties
            // the whole stack in one call, so this loop runs once.
            while (this.CurrentDialogs.Count > 0)
            {
                this.CloseDialog();
            }

            //  同じウィンドウが表示済なら何もしない
            if (this.CurrentWindow != null)
            {
                // While CurrentWindow is null the check above skips this, so the first call always
                // goes on to load.
                if (this.CurrentWindow == window)
                {
                    Debug.Log(string.Format("Window({0}) is already loaded.", window.ToString()));
                    return;
                }
            }

            if (this.CurrentWindow != null)
            {
                // Unloads every scene the old window owned, including the field background
                // ChangeField added, then forgets the window and the field.
                foreach (Scenes loaded in CurrentWindowLoadedScenes)
                {
                    this.UnloadScene(loaded);
                }

                this.CurrentWindow = null;
                this.CurrentWindowLoadedScenes.Clear();

                this.CurrentField = null;
            }

            //  フィールドシーン開始と終了で変化する状態
            bool enableMenuUI = false;
            // Defaults for the new window; each case below sets them again, and only Zukan turns
            // the message window off.
            bool enableOrbGenerate = false;
            bool enableEventGenerate = false;
            bool enableCharacterVisible = false;
            bool enableBannerAds = true;
            bool enableMessageWindow = true;

            //  UIシーンが読み込み済かどうか
            bool isMenuUILoaded = UnityEngine.SceneManagement.SceneManager.GetSceneByName(Scenes.FrontUI_Menu.ToString()).isLoaded;

            // Scenes the new window owns; the Field case adds none, because its background comes
            // from ChangeField.
            List<Scenes> sceneList = new List<Scenes>();

            switch (window)
            {
                case Windows.SplashLogos:
                    sceneList.Add(Scenes.SplashLogos);

                    enableMenuUI = false;
                    enableOrbGenerate = false;
                    enableEventGenerate = false;
                    enableCharacterVisible = false;
                    enableBannerAds = false;
                    break;

                case Windows.Title:
                    sceneList.Add(Scenes.Title);

                    enableMenuUI = false;
                    enableOrbGenerate = false;
                    enableEventGenerate = false;
                    enableCharacterVisible = false;
                    enableBannerAds = false;
                    break;

                case Windows.Opening:
                    sceneList.Add(Scenes.Opening);

                    enableMenuUI = false;
                    enableOrbGenerate = false;
                    enableEventGenerate = false;
                    enableCharacterVisible = false;
                    enableBannerAds = false;
                    break;

                // The only window with orb and event generation and a visible character.
                case Windows.Field:
                    // フィールドの時だけuiとorb生成フラグ立てる
                    enableMenuUI = true;
                    enableOrbGenerate = true;
                    enableEventGenerate = true;
                    enableCharacterVisible = true;
                    enableBannerAds = true;
                    break;

                case Windows.Debug:
                    sceneList.Add(Scenes.Debug_Prefs);

                    enableMenuUI = true;
                    enableOrbGenerate = false;
                    enableEventGenerate = false;
                    enableCharacterVisible = false;
                    enableBannerAds = true;
                    break;

                case Windows.Evolution:
                    sceneList.Add(Scenes.Background_Evolution);

                    enableMenuUI = true;
                    enableOrbGenerate = false;
                    enableEventGenerate = false;
                    enableCharacterVisible = false;
                    enableBannerAds = false;
                    break;

                case Windows.Zukan:
                    sceneList.Add(Scenes.Background_Zukan);

                    enableMenuUI = true;
                    enableMessageWindow = false;
                    enableOrbGenerate = false;
                    enableEventGenerate = false;
                    enableCharacterVisible = false;
                    enableBannerAds = true;
                    break;

                case Windows.Wakusei:
                    sceneList.Add(Scenes.Background_Wakusei);

                    enableMenuUI = true;
                    enableMessageWindow = true;
                    enableOrbGenerate = false;
                    enableEventGenerate = false;
                    enableCharacterVisible = false;
                    enableBannerAds = false;
                    break;

                // An unknown window returns after the old window has been unloaded, leaving
                // CurrentWindow and CurrentField null and ads, UI and timers as they were.
                default:
                    Debug.LogWarning(string.Format("Window({0}) called, but Not Implemented.", window.ToString()));
                    return;
            }

            //  新しいシーンをロードする
            foreach (Scenes scene in sceneList)
            {
                // Loading skips a scene that is already loaded, but the scene is still recorded as
                // owned and so is unloaded on the next change.
                this.LoadSceneAdditive(scene);
                this.CurrentWindowLoadedScenes.Add(scene);
            }

            //  キャラ表示切り替え
            if (!GameManager.Instance.SaveData.CharacterVisible())
            {
                // The saved setting can only turn the character off; it never shows it on a window
                // that hides it.
                enableCharacterVisible = false;
            }

            if (enableCharacterVisible)
            {
                GameManager.Instance.CharacterManager.ShowCharacter();                
            }
            else
            {
                GameManager.Instance.CharacterManager.HideCharacter();                
            }

            // 広告表示切り替え
            if (enableBannerAds)
            {
                // Both banner providers follow the same flag; Adfurikun is addressed by banner
                // index 0.
                GameManager.Instance.AdMob.Show();

                AdfurikunUtility.instance.showBannerAd(0);
            }
            else
            {
                GameManager.Instance.AdMob.Hide();

                AdfurikunUtility.instance.hideBannerAd(0);
            }

            //  ウィンドウシーンを登録する

            this.CurrentWindow = window;

            //  UIシーンロード
            if (enableMenuUI && !isMenuUILoaded)
            {
                // isMenuUILoaded was read before any loading, so the menu UI is loaded or unloaded
                // only when the wanted state differs, and it stays in place between windows that
                // both use it.
                this.LoadSceneAdditive(Scenes.FrontUI_Menu);
            }
            //  UIシーン消去
            else if (!enableMenuUI && isMenuUILoaded)
            {
                this.UnloadScene(Scenes.FrontUI_Menu);
            }

            // 外部フラグを見てオーブ生成を無効化する
            if (!GameManager.Instance.SaveData.OrbGenerate())
            {
                // Like character visibility, the saved setting can only disable generation.
                enableOrbGenerate = false;
            }

            //  オーブ表示切り替え
            GameManager.Instance.OrbGenerator.ClearOrbs();
            // Orbs on screen are cleared on every window change; the timer then runs only for
            // Field with generation enabled.
            GameManager.Instance.OrbGenerateTimer.EnableGenerating(enableOrbGenerate);
            GameManager.Instance.EventGenerateTimer.EnableGenerating(enableEventGenerate);

            // テキストエリアの表示
            GameManager.Instance.FrontUIManager.TextAreaVisible = enableMessageWindow;

            //  フッターボタンを更新する（フィールドはChangeFieldのCloseDialogで更新する）
            if (window != Windows.Field) this.UpdateEvoInfo();

            //  フィールドに切り替え、メッセージを表示する
            if (window == Windows.Field)
            {
                //  フィールドに切り替わった場合はメニューボタンを表示する

                GameManager.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.Menu);

                //  常に最後にセーブされたフィールドに変更する
                GameManager.Instance.SceneSwitcher.ChangeField(GameManager.Instance.SaveData.LastSelectedField());
            }
            else
            {
                //  フィールド以外に切り替わった場合の分析タグのログ送信
                Analytics.CustomEvent("WindowChanged", new Dictionary<string, object>() { { "window", window.ToString().ToLower() } });

                // フィールドチェンジに必要な制限時間を更新しておく
                GameManager.Instance.FrontUIManager.CheckFieldChangeRemainTime();
            }

            //  動画広告ボタンのコントロールを変更する
            GameManager.Instance.VideoAdsManager.SetDougaButtonControllable(window == Windows.Field);

            //  ワールドセリフボタンのコントロールを変更する
            GameManager.Instance.WorldSerihuButtonManager.SetWorldSerihuButtonControllable(window == Windows.Field);
        }

        public void ChangeField(string fieldName)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // Fields member.
            Fields f = (Fields)System.Enum.Parse(typeof(Fields), fieldName);
            this.ChangeField(f);
        }

        public void ChangeField(Fields field)
        {
            Debug.Log(string.Format("Call ChangeField({0})", field.ToString()));

            //  フィールド以外のウィンドウだったら、先にウィンドウを変更する
            if (this.CurrentWindow.Value != Windows.Field)
            {
                // Coming from another window, a different target is saved with a timestamp and
                // earns the bonus, then ChangeWindow(Field) calls back here with that saved field.
                // Example: saved Park and a request for Shrine from Zukan saves Shrine, grants the
                // bonus and opens Field on Shrine; a request for Park grants nothing.
                Debug.LogWarning(string.Format("Window({0}) is open. Please call ChangeWindow(FIELD) before this method.", this.CurrentWindow.ToString()));

                //  最後にいたフィールドとは別の場所に行くなら、ボーナスオーブを付与する
                if (GameManager.Instance.SaveData.LastSelectedField() != field)
                {
                    GameManager.Instance.SaveData.LastFieldChanged(System.DateTime.Now);
                    GameManager.Instance.SaveData.LastSelectedField(field);

                    GameManager.Instance.GainFieldChangeBonusOrb();
                    MyLogger.Log("ボーナスオーブ獲得！！！");
                }

                // On that call back CurrentField is null, so no second bonus is granted.
                this.ChangeWindow(Windows.Field);

                return;
            }

            //  ダイアログが開いてたら閉じる
            this.CloseDialog();

            //  フィールド表示済なら何もしない
            if (this.CurrentField != null)
            {
                // Dialogs were already closed above, so picking the current field again still
                // closes any open dialog and then stops here.
                if (this.CurrentField == field)
                {
                    Debug.Log(string.Format("Field({0}) is already loaded.", field.ToString()));
                    return;
                }
            }

            //  オーブ消す
            GameManager.Instance.OrbGenerator.ClearOrbs();

            //  新しいシーンをロードする
            Scenes scene = GetSceneByField(field);
            // The new background is loaded before the old one is unloaded, so one background is
            // loaded throughout the swap.
            this.LoadSceneAdditive(scene);
            this.CurrentWindowLoadedScenes.Add(scene);

            //  古いシーンをアンロードする
            if (this.CurrentField != null)
            {
                Debug.Log("this.CurrentField.HasValue true");

                Scenes removeScene = GetSceneByField(this.CurrentField.Value);
                // Moving between two fields inside the Field window always earns the bonus,
                // because the same-field case returned earlier.
                this.UnloadScene(removeScene);
                this.CurrentWindowLoadedScenes.Remove(removeScene);

                //  別の場所に行くならボーナスオーブを付与する
                GameManager.Instance.SaveData.LastFieldChanged(System.DateTime.Now);
                GameManager.Instance.GainFieldChangeBonusOrb();
                MyLogger.Log("ボーナスオーブ獲得！！！");
            }
            else
            {
                Debug.Log("this.CurrentField.HasValue false");
                Debug.Log(GameManager.Instance.SaveData.LastSelectedField().ToString());
            }

            //  BGMを変更する
            MyLogger.Log("Play Field BGM " + field.ToString());
            // The BGM track is chosen by the field's enum name, e.g. Park.
            BgmManager.Instance.Play(field.ToString(), true);

            //  フィールドのアクセスを登録する
            this.CurrentField = field;

            //  最後に見発見したフィールドとして保存を登録しておく
            GameManager.Instance.SaveData.LastSelectedField(field);

            //  このフィールドでの降ってるオーブを初期化して生成する
            GameManager.Instance.OrbGenerator.GenerateUpToLastSaved();

            //  制限時間を確認して表示OK/NGを判断しておく
            GameManager.Instance.FrontUIManager.CheckFieldChangeRemainTime();

            //  フィールドに切り替わった場合の分析タグのログ送信
            Analytics.CustomEvent("FieldChanged", new Dictionary<string, object>() { { "field", field.ToString().ToLower() } });

            //  動画広告ボタンのコントロールを変更する
            GameManager.Instance.VideoAdsManager.SetDougaButtonControllable(true);

            //  ワールドセリフボタンのコントロールを変更する
            GameManager.Instance.WorldSerihuButtonManager.SetWorldSerihuButtonControllable(true);
        }

        /// <summary>
        /// Maps each field to its background scene. An unlisted field logs a warning and then
        /// scene.Value throws InvalidOperationException, because the nullable was never set.
        /// </summary>
        private Scenes GetSceneByField(Fields f)
        {
            Scenes? scene = null;
            switch (f)
            {
                case Fields.Home:
                    scene = Scenes.Background_Home;
                    break;

                case Fields.Park:
                    scene = Scenes.Background_Park;
                    break;

                case Fields.Sweets:
                    scene = Scenes.Background_Sweets;
                    break;

                case Fields.Shrine:
                    scene = Scenes.Background_Shrine;
                    break;

                case Fields.Neon:
                    scene = Scenes.Background_Neon;
                    break;

                default:
                    Debug.LogWarning(string.Format("Field({0}) called, but Not Implemented.", f.ToString()));
                    break;
            }
            return scene.Value;
        }

        /// <summary>
        /// Same mapping for dialogs; EndConfirm opens Dialog_WakuseiEndConfirm. An unlisted dialog
        /// throws the same way after its warning.
        /// </summary>
        private Scenes GetSceneByDialog(Dialogs d)
        {
            Scenes? scene = null;
            switch (d)
            {
                case Dialogs.FieldSelect:
                    scene = Scenes.Dialog_FieldSelect;
                    break;

                case Dialogs.Status:
                    scene = Scenes.Dialog_Status;
                    break;

                case Dialogs.Help:
                    scene = Scenes.Dialog_Help;
                    break;

                case Dialogs.Setting:
                    scene = Scenes.Dialog_Setting;
                    break;

                case Dialogs.Review:
                    scene = Scenes.Dialog_Review;
                    break;

                case Dialogs.ReviewEnding:
                    scene = Scenes.Dialog_ReviewEnding;
                    break;

                case Dialogs.ClearHint:
                    scene = Scenes.Dialog_ClearHint;
                    break;

                case Dialogs.TutorialShinka:
                    scene = Scenes.Dialog_TutorialShinka;
                    break;

                case Dialogs.TutorialOdekake:
                    scene = Scenes.Dialog_TutorialOdekake;
                    break;

                case Dialogs.EndConfirm:
                    scene = Scenes.Dialog_WakuseiEndConfirm;
                    break;

                default:
                    Debug.LogWarning(string.Format("Dialog({0}) called, but Not Implemented.", d.ToString()));
                    break;
            }
            return scene.Value;
        }

        public void ShowDialog(Dialogs dialog)
        {
            // A dialog already on the stack is not loaded again, which keeps one stack entry per
            // loaded dialog scene for CloseDialog.
            if (this.CurrentDialogs.Contains(dialog))
            {
                Debug.Log(string.Format("Dialog({0}) is already shown.", dialog.ToString()));
                return;
            }

            Scenes scene = GetSceneByDialog(dialog);
            this.LoadSceneAdditive(scene);
            // Pushed before UpdateEvoInfo, so the refresh sees an open dialog and disables
            // evolution; this also stops UpdateEvoInfo from opening the shinka tutorial again from
            // inside this call.
            this.CurrentDialogs.Push(dialog);

            // ダイアログ入るとフィールド状態を抜けるのでボタン状態を更新する
            this.UpdateEvoInfo();

            //　フィールド表示中ならオーブ生成タイマーを有効にする
            Windows? w = SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.GetCurrentWindow();
            // Orbs keep being generated (when enabled) while a dialog covers the Field window.
            if (w != null && w == Windows.Field)
            {
                GameManager.Instance.OrbGenerateTimer.EnableGenerating(GameManager.Instance.SaveData.OrbGenerate());
            }

            // Finger input stays off while any dialog is open; CloseDialog turns it back on.
            SingletonMonoBehaviour<Finger>.Instance.SetEnable(false);
        }

        public void CloseDialog()
        {
            MyLogger.Log("CloseDialog Called. CurrentDialogs = " + this.CurrentDialogs.Count);

            while (this.CurrentDialogs.Count > 0)
            {
                // Pops every open dialog, not just the top one, unloading each scene and playing
                // the close sound once per dialog; with no dialogs nothing is played.
                Dialogs dialog = this.CurrentDialogs.Pop();
                Scenes scene = GetSceneByDialog(dialog);

                this.UnloadScene(scene);

                SingletonMonoBehaviour<SeManager>.Instance.Play("close");
            }

            //　イベント発生中は抜けているので、イベント終了時に同じ処理を呼ぶようにしているので、ここでリターン
            if (SingletonMonoBehaviour<GameManager>.Instance.EventProcessor.IsEventProcessing()) return;


            // Reached only when no event is running; the early return above skips the button,
            // timer, Finger and footer updates.
            this.UpdateEvoInfo();

            //　ダイアログ抜けるとフィールド状態に戻るので確認して元に戻す
            Windows? w = SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.GetCurrentWindow();
            if (w != null && w == Windows.Field)
            {
                GameManager.Instance.OrbGenerateTimer.EnableGenerating(GameManager.Instance.SaveData.OrbGenerate());
            }

            // Finger is turned back on even when the current window is not Field.
            SingletonMonoBehaviour<Finger>.Instance.SetEnable(true);

            // ボタンの状態を確認する
            if (SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.HasBottomButtonsController())
            {
                // Footer colors are refreshed only when the bottom buttons controller exists.
                SingletonMonoBehaviour<FrontUI_MenuSceneManager>.Instance.SetFooterButtonsColor();
            }
        }

        /// <summary>
        /// メニューから、進化ボタンの状態更新に使ってます
        /// </summary>
        public void UpdateEvoInfo()
        {
            // Evolution is usable only in the Field window, with no dialog open and no event
            // running.
            bool IsControllable = (this.CurrentWindow != null && this.CurrentWindow.Value == Windows.Field && this.CurrentDialogs.Count == 0 && !SingletonMonoBehaviour<GameManager>.Instance.EventProcessor.IsEventProcessing());

            // On first use this read stores the egg and counts its birth.
            CharacterId c = SingletonMonoBehaviour<GameManager>.Instance.SaveData.CharacterId();
            int current_num = SingletonMonoBehaviour<GameManager>.Instance.SaveData.PossessionOrb();
            int need_num = CharacterUtil.GetOrbNumberForEvolution(c);
            // Example: 12 orbs owned and 10 needed gives true; 9 owned gives false.
            bool can_shinka = current_num >= need_num;
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.SetEvoButtonState(IsControllable, can_shinka, need_num);

            if (IsControllable && can_shinka)
            {
                //  初めて進化できるようになったら進化のチュートリアルを表示する
                if (!SingletonMonoBehaviour<GameManager>.Instance.SaveData.TutorialShinkaDone())
                {
                    // The flag is saved before the tutorial opens, so it is shown once;
                    // ShowDialog's own call back here sees an open dialog and does nothing more.
                    SingletonMonoBehaviour<GameManager>.Instance.SaveData.TutorialShinkaDone(true);

                    SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.ShowDialog(Dialogs.TutorialShinka);
                }
            }
        }

        #region シーンの途中追加・削除

        private void LoadSceneAdditive(Scenes scene)
        {
            this.LoadSceneAdditive(scene.ToString());
        }

        private void UnloadScene(Scenes scene)
        {
            this.UnloadScene(scene.ToString());
        }

        private void LoadSceneAdditive(string sceneName)
        {
            // Skips a scene that is already loaded, so repeated requests never add a second copy.
            if (!UnityEngine.SceneManagement.SceneManager.GetSceneByName(sceneName).isLoaded)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
            }
        }

        //  Additiveで追加したシーンを削除する
        private void UnloadScene(string sceneName)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetSceneByName(sceneName).isLoaded)
            {
                // Unloads the scene at once, then asks Unity to free assets that no loaded scene
                // still references.
                UnityEngine.SceneManagement.SceneManager.UnloadScene(sceneName);
                Resources.UnloadUnusedAssets();
            }
        }

        #endregion

    }
}
