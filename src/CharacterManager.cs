/*
 * Wraps one Character so other code can show, hide, pin and restore it, and applies saved data to
 * it. ShowCharacter activates the object and then reapplies the saved character type. FixPosition
 * and ResetPosition are meant to come in pairs, because the stored position is overwritten by each
 * FixPosition and zeroed by ResetPosition. ChangeParameter adds an offset to the saved status,
 * clamps it for the current growth stage, saves it and returns the change actually applied.
 */
namespace naichilab
{
	using UnityEngine;

	public class CharacterManager : MonoBehaviour, ICharacterManager
	{
		[SerializeField] 
		private Character chara;
		private Vector3 originalPosition;

		public void SetCharacter(Character c)
		{
			chara = c;
		}
		
		public void ShowCharacter()
		{
			chara.gameObject.SetActive(true);
			LoadFromSaveData();
		}

		public void HideCharacter()
		{
			chara.gameObject.SetActive(false);
		}
		
		public void FixPosition(Vector2 pos)
		{
			// A second FixPosition without a ResetPosition in between stores the already pinned
			// position instead of the first one.
			originalPosition = chara.transform.localPosition;
			chara.SetPosition(pos);
			chara.SetAreaMoveEnable(false);
		}

		public void ResetPosition()
		{
			chara.SetPosition(originalPosition);
			chara.SetAreaMoveEnable(true);
			originalPosition = Vector3.zero;
		}

		public void LoadFromSaveData()
		{
			CharacterId id = GameManager.Instance.SaveData.CharacterId();
			chara.SetCharacterType(id);
		}

		/// <summary>
		/// offsetで指定された値を現在の育成卵のステータスに加算する。
		/// </summary>
		/// <param name="offset"></param>
		public CharacterStatus ChangeParameter(CharacterStatus offset)
		{
			// 増える前の値をキープしておく
			CharacterScriptableObject currentCharacter = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
			CharacterStatus beforeStatus = GameManager.Instance.SaveData.CharacterStatus();

			// ステータスの加算
			CharacterStatus addedStatus = beforeStatus + offset;

			// 驚異的な差があるとバグると思うので、範囲補正をかける
			CharacterStatus correctedStatus = CharacterUtil.CorrectStatusRange(currentCharacter.Stage, addedStatus);

			// 保存して、今回の増減値を返す
			GameManager.Instance.SaveData.CharacterStatus(correctedStatus);
			// Clamping can make the returned change smaller than the offset, e.g. a value of 4 at
			// a stage cap of 4 with an offset of +2 stays 4, giving a change of 0.
			CharacterStatus diff = correctedStatus - beforeStatus;

			return diff;
		}

		public void HideEffect()
		{
			chara.HideEffect();
		}
	}
}
