/*
 * Runs the evolution scene: on Start a coroutine waits a frame, clears the shared UI and loads the
 * current character into BeforeCharacter. A character at its final stage goes straight to
 * GoToWakusei; any other gets its evolved form from its status, the BGM stops and the evolution
 * animation starts, with StartCharacterAnimation called part-way through. GoToWakusei sets up the
 * ending text and the WakuseiPre buttons, and OnPreWakuseiNextButtonPressed then moves to the
 * Wakusei window. All shared UI is reached through GameManager.Instance.
 */
using System.Collections;
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 進化シーンのマネージャー。
    /// 進化前と進化後のキャラクターを用意して進化演出を始める。演出の途中はEvoAnimationBridgeがアニメーションイベントで進める。
    /// 最終段階（せいねん）まで育った時は、惑星へ向かう前の画面にして、次へボタンで惑星ウィンドウに移る。
    /// </summary>
    public class Background_EvolutionSceneManager : SingletonMonoBehaviour<Background_EvolutionSceneManager>
    {
        [SerializeField]
        [Tooltip("進化演出全体のアニメーター。EvoAnimationBridgeと同じオブジェクトに置く")]
        private Animator EvolutionAnimator;

        [SerializeField]
        [Tooltip("進化前のキャラクターが進化後のキャラクターに入れ替わる演出のアニメーター")]
        private Animator CharacterAnimator;

        [SerializeField]
        private CharacterAnimatorControllerManager BeforeCharacter;

        [SerializeField]
        private CharacterAnimatorControllerManager AfterCharacter;

        void Start()
        {
            // Start cannot wait itself, so the work runs as a coroutine to allow the one-frame
            // wait below.
            StartCoroutine(StartEvolution());
        }

        private IEnumerator StartEvolution()
        {
            // 一緒に読み込まれるメニューUIの準備を待つ
            yield return new WaitForEndOfFrame();

            CharacterScriptableObject current = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();

            GameManager.Instance.FrontUIManager.SetHelpButtonVisible(false);
            GameManager.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.None);
            GameManager.Instance.MessageWindowManager.Clear();

            // Set before the final-stage check, so the current character is shown on both paths.
            BeforeCharacter.SetAnimatorController(current.Id);

            // 最終段階まで育っていればこれ以上進化しないので、惑星へ向かう
            if (current.Stage == CharacterGrowthStage.c40_Seinen)
            {
                // On the final-stage path there is no evolved form, so its display is switched off
                // instead of being loaded.
                AfterCharacter.gameObject.SetActive(false);
                GoToWakusei();
                yield break;
            }

            CharacterStatus status = GameManager.Instance.SaveData.CharacterStatus();
            // The evolved form depends on the saved status, so the same character can evolve into
            // different forms.
            CharacterScriptableObject after = CharacterUtil.GetEvolutionAfterCharacter(current, status);
            AfterCharacter.SetAnimatorController(after.Id);

            MyLogger.Log(string.Format("Evolution Start {0} -> {1}", current.Id, after.Id));

            // The BGM stops before the animation starts; the ending music is only started in
            // GoToWakusei.
            SingletonMonoBehaviour<BgmManager>.Instance.Stop();
            // Both animators are driven by a trigger named StartAnimation, so their controllers
            // must define a trigger with that name.
            EvolutionAnimator.SetTrigger("StartAnimation");
        }

        /// <summary>
        /// 進化演出の途中でEvoAnimationBridgeから呼ばれ、キャラクターの入れ替わり演出を始める
        /// </summary>
        public void StartCharacterAnimation()
        {
            MyLogger.Log("Background_EvolutionSceneManager.StartCharacterAnimation()");
            // Separate from EvolutionAnimator: this drives only the swap from the previous form to
            // the evolved one.
            CharacterAnimator.SetTrigger("StartAnimation");
        }

        /// <summary>
        /// 最終段階になった時に呼ばれる。エンディング曲を流し、むすこの姿を語って、惑星へ向かうボタンを出す
        /// </summary>
        public void GoToWakusei()
        {
            MyLogger.Log("Background_EvolutionSceneManager.GoToWakusei()");

            CharacterScriptableObject current = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();

            // Only c44_Satori gets its own ending track; every other final character gets
            // NameBGM.Ending.
            string bgm = current.Id == CharacterId.c44_Satori ? NameBGM.Ending_satori : NameBGM.Ending;
            SingletonMonoBehaviour<BgmManager>.Instance.Play(bgm, true);

            SerihuDictionary dictionary = GameManager.Instance.SerihuDictionary;
            // The ending line is looked up under section Endi by the character's converted id, so
            // every final character needs an Endi entry.
            SerihuDictionary.Serihu serihu = dictionary.Get(SerihuDictionary.F.Endi, dictionary.Convert(current.Id));
            GameManager.Instance.MessageWindowManager.Write(serihu.Text);

            GameManager.Instance.FrontUIManager.SetCharacterName(current.GetCharacterName());
            GameManager.Instance.FrontUIManager.SetHelpButtonVisible(false);
            GameManager.Instance.FrontUIManager.SetWakuseiPreButtonText(LanguageDetecter.IsJapanese ? "わくせいへ" : "To the planet");
            // The panel is switched last, after the button text is set, so the WakuseiPre button
            // shows the new text as soon as it appears.
            GameManager.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.WakuseiPre);
        }

        /// <summary>
        /// 惑星へ向かうボタンが押されたら、惑星ウィンドウに移って惑星の様子を語る
        /// </summary>
        public void OnPreWakuseiNextButtonPressed()
        {
            MyLogger.Log("Background_EvolutionSceneManager.OnPreWakuseiNextButtonPressed()");

            CharacterScriptableObject current = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();

            // このシーンは閉じられるので、以降はGameManager経由でだけ操作する
            GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Wakusei);
            // Window and buttons are switched before the message is written, so the text appears
            // in the Wakusei window.
            GameManager.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.Wakusei);

            SerihuDictionary dictionary = GameManager.Instance.SerihuDictionary;
            SerihuDictionary.Serihu serihu = dictionary.Get(SerihuDictionary.F.EndiWakusei, dictionary.Convert(current.Id));
            GameManager.Instance.MessageWindowManager.Write(serihu.Text);

            // まだ見つけていない姿があれば、ほかの育ち方のヒントを出す
            if (!GameManager.Instance.WorldSerihuDictionaty.IsCompleteZukanChara())
            {
                GameManager.Instance.SceneSwitcher.ShowDialog(Dialogs.ClearHint);
            }
        }
    }
}
