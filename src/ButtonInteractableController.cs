/*
 * Sets up one field-travel button once at Start: the label gets the field's name, and the button
 * is usable only when the current character's growth stage has reached the configured Stage and
 * the field is not the one last selected. When usable, the hint is hidden and the label centred;
 * otherwise the hint explains why, and a locked stage takes precedence over already being on that
 * field.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace naichilab
{
    /// <summary>
    /// 宇宙移動ボタンの状態を管理する
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ButtonInteractableController : MonoBehaviour
    {
        [SerializeField]
        private CharacterGrowthStage Stage;

        [SerializeField]
        private TextMeshProUGUI StageNameText;

        [SerializeField]
        private TextMeshProUGUI HintText;

        [SerializeField]
        private Fields TargetField;

        private Button btn;

        private void Awake()
        {
            btn = GetComponent<Button>();
        }

        // Use this for initialization
        void Start()
        {
            var fieldName = CharacterUtil.GetFieldName(TargetField);
            StageNameText.text = fieldName;

            var cso = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
            var currentStage = cso.Stage;

            // Uses enum order: a button set to the current stage or any earlier one is unlocked.
            var stageIsUnlock = Stage <= currentStage;
            var isNotOn = !(TargetField == GameManager.Instance.SaveData.LastSelectedField());
            
            // 行ける星 
            btn.interactable = stageIsUnlock && (isNotOn);

            if (stageIsUnlock && (isNotOn))
            {
                HintText.gameObject.SetActive(false);
                StageNameText.alignment = TextAlignmentOptions.Center;
            }
            else if (!stageIsUnlock)
            {
                HintText.text = LanguageDetecter.IsJapanese ? "せいちょう すると いけるよ" : "The boy is not big enough yet.";
            }
            else if (!isNotOn)
            {
                HintText.text = LanguageDetecter.IsJapanese ? "ここに います" : "We're already here!";
            }
        }
    }
}
