/*
 * Holds one character's ID, growth stage and Japanese and English texts as an asset created from
 * the editor menu. Each getter returns the Japanese field when LanguageDetecter.IsJapanese is true
 * and the English field otherwise.
 */
namespace naichilab
{
	using UnityEngine;

	[CreateAssetMenu(fileName = "Character.asset", menuName = "SunHuman/Character")]
	public class CharacterScriptableObject : ScriptableObject
	{
		[Header("キャラクター")]
		[SerializeField]
		string CharacterName;					// キャラクターの名前(日本語)
		/// <summary>
		/// Id and Stage are public, so other code such as CharacterManager and CharacterUtil reads
		/// them directly.
		/// </summary>
		[SerializeField]
		public CharacterId Id;			// キャラクターのID
		[SerializeField]
		public CharacterGrowthStage Stage;		// 成長段階
		[SerializeField][Tooltip("説明文。全角12文字*3行程度")][Multiline(3)]
		string Description;						// 説明文
		[SerializeField] [Tooltip("条件。全角12文字*2行程度")] [Multiline(2)]
		string Conditions;						// 前進化条件
		
		[Header("キャラクター")]
		[SerializeField] string CharacterNameEN;	// キャラクターの名前(英語)
		[SerializeField] [Tooltip("説明文。全角12文字*3行程度")] [Multiline(3)]
		string DescriptionEN;						// 説明文
		[SerializeField] [Tooltip("条件。全角12文字*2行程度")] [Multiline(2)]
		string ConditionsEN;						// 前進化条件

		public string GetCharacterName()
		{
			// The private texts are reachable only through these language-switching getters.
			return LanguageDetecter.IsJapanese ? CharacterName : CharacterNameEN;
		}

		public string GetDescription()
		{
			return LanguageDetecter.IsJapanese ? Description : DescriptionEN;
		}

		public string GetConditions()
		{
			return LanguageDetecter.IsJapanese ? Conditions : ConditionsEN;
		}
	}
}
