/*
 * Represents a character object: it caches its area-move and animator helpers, exposes position,
 * movement and appearance setters, and reacts to touches. A trigger from an object tagged "Finger"
 * does nothing unless the text area is visible; then it either flashes text still being written or
 * writes a line chosen for the saved field and character, fires a reaction trigger on
 * EffectAnimator and plays a sound.
 */
using UnityEngine;

namespace naichilab
{
    [RequireComponent(typeof(CharacterAreaMove))]
    [RequireComponent(typeof(CharacterAnimatorControllerManager))]
    public class Character : MonoBehaviour
    {
        private CharacterAreaMove areaMoveComponent;

        private CharacterAnimatorControllerManager animManager;

        [SerializeField]
        private Animator EffectAnimator;

        void Awake()
        {
            areaMoveComponent = GetComponent<CharacterAreaMove>();
            animManager = GetComponent<CharacterAnimatorControllerManager>();
        }

        /// <summary>
        /// キャラクターの配置位置を設定するメソッド
        /// </summary>
        public void SetPosition(Vector2 pos)
        {
            // z is always 0; only the local x and y come from the argument.
            transform.localPosition = new Vector3(pos.x, pos.y, 0);
        }

        /// <summary>
        /// エリア移動機能が有効かを設定する
        /// </summary>
        public void SetAreaMoveEnable(bool value)
        {
            areaMoveComponent.enabled = value;
        }

        public void SetCharacterType(CharacterId cid)
        {
            animManager.SetAnimatorController(cid);
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Finger")
            {
                MyLogger.Log("Character Touched!!");

                // テキストがアクティブならテキストを流す
                if (GameManager.Instance.FrontUIManager.TextAreaVisible)
                {
                    // MessageWindowが流れてたらスキップして終了
                    if (GameManager.Instance.MessageWindowManager.IsTextWriting)
                    {
                        // A touch while text is being written only completes it, and the return
                        // keeps that same touch from also starting a new line.
                        GameManager.Instance.MessageWindowManager.FlashText();
                        return; // 複数回のタップ検知を防ぐため必ずここでリターン
                    }
                    else
                    {
                        // ラスト会話をskipした時間から0.3秒以内は　会話開始とみなさない
                        var skiptime = GameManager.Instance.MessageWindowManager.LastWriteSkippedTime;
                        // Touches within 0.3 s of the last skip are ignored: a skip at 10.0 blocks
                        // a touch at 10.2 (10.3 > 10.2) but not one at 10.4.
                        if (skiptime + 0.3f > Time.time) { return; }

                        // 現在の星で
                        var field = GameManager.Instance.SaveData.LastSelectedField();
                        // 現在の成長体
                        var cid = GameManager.Instance.SaveData.CharacterId();

                        // The field and character id are converted into the dictionary's own key
                        // types before the lookup.
                        var f = GameManager.Instance.SerihuDictionary.Convert(field);
                        var c = GameManager.Instance.SerihuDictionary.Convert(cid);

                        // 台詞を取得
                        var serihu = GameManager.Instance.SerihuDictionary.Get(f, c);

                        // 台詞をセットして表示
                        GameManager.Instance.MessageWindowManager.Write(serihu.Text);

                        // リアクションアイコンを表示
                        var triggerName = GameManager.Instance.SerihuDictionary.GetTriggerName(serihu.Icon);
                        EffectAnimator.SetTrigger(triggerName);

                        SingletonMonoBehaviour<SeManager>.Instance.Play("musuko");
                    }
                }
            }
        }

        public void HideEffect()
        {
            // Fires the "Hide" trigger on the same animator that shows the reaction icons.
            EffectAnimator.SetTrigger("Hide");
        }
    }
}
