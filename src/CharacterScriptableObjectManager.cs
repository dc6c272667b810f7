/*
 * Maps each character ID to its data asset assigned in the inspector, and resolves the saved
 * character through the same map. Get logs an error and returns null for an ID without a case, and
 * GetCurrentCharacter passes that null on to its caller. The class derives from
 * SingletonMonoBehaviour, and the shown code reaches it through
 * GameManager.Instance.CharacterScriptableObjectManager.
 */
namespace naichilab
{
	using UnityEngine;

	/// <summary>
	/// Character.assetを管理する
	/// </summary>
	public class CharacterScriptableObjectManager : SingletonMonoBehaviour<CharacterScriptableObjectManager>
	{
		/// <summary>
		/// Each field must be assigned in the inspector, because an unassigned one makes Get return
		/// null for its ID with no error logged.
		/// </summary>
		[SerializeField] private CharacterScriptableObject Tamago;
		[SerializeField] private CharacterScriptableObject Himawari;
		[SerializeField] private CharacterScriptableObject Tsukushi;
		[SerializeField] private CharacterScriptableObject Masaru;
		[SerializeField] private CharacterScriptableObject Jimmy;
		[SerializeField] private CharacterScriptableObject Fujitsubo;
		[SerializeField] private CharacterScriptableObject Taiyo;
		[SerializeField] private CharacterScriptableObject Bunbun;
		[SerializeField] private CharacterScriptableObject Hedoro;
		[SerializeField] private CharacterScriptableObject Satori;
		[SerializeField] private CharacterScriptableObject Futsuu;

		public CharacterScriptableObject Get(CharacterId id)
		{
			switch (id)
			{
				case CharacterId.c11_Tamago:
					return Tamago;
					
				case CharacterId.c21_Himawari:
					return Himawari;
					
				case CharacterId.c22_Tsukushi:
					return Tsukushi;
					
				case CharacterId.c31_Masaru:
					return Masaru;
					
				case CharacterId.c32_Jimmy:
					return Jimmy;
					
				case CharacterId.c33_Fujitsubo:
					return Fujitsubo;
					
				case CharacterId.c41_Taiyo:
					return Taiyo;
					
				case CharacterId.c42_Bunbun:
					return Bunbun;
					
				case CharacterId.c43_Hedoro:
					return Hedoro;
					
				case CharacterId.c44_Satori:
					return Satori;
					
				case CharacterId.c45_Futsuu:
					return Futsuu;

				default:
					MyLogger.LogError("不明なキャラクターIDです。");
					return null;
			}

		}

		public CharacterScriptableObject GetCurrentCharacter()
		{
			// The ID is read from save data on every call, so the result follows the latest saved
			// character.
			CharacterId id = GameManager.Instance.SaveData.CharacterId();
			return Get(id);
		}
	}
}
