/*
 * Swaps this object's Animator controller to the one that matches a character ID, and can fire a
 * start trigger. Awake caches the Animator, which RequireComponent guarantees.
 * SetAnimatorController maps the ID through GetController to one of eleven controllers assigned in
 * the inspector, assigns it, and resets an Image on the same object to white. StartAnim fires its
 * trigger on whichever controller was assigned last, so it relies on a SetAnimatorController call
 * coming first.
 */
namespace naichilab
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// キャラクターのアニメーションのコントローラを管理するクラス
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class CharacterAnimatorControllerManager : MonoBehaviour
	{
		/// <summary>
		/// Filled once in Awake, so SetAnimatorController and StartAnim must not run before Awake.
		/// </summary>
		private Animator Anim;										// アニメータコンポーネント(自キャッシュ用変数)
		
		[SerializeField] private RuntimeAnimatorController Tamago;	// たまご
		[SerializeField] private RuntimeAnimatorController Himawari;	// ひまわり
		[SerializeField] private RuntimeAnimatorController Tsukushi;	// つくし
		[SerializeField] private RuntimeAnimatorController Masaru;	// まさる
		[SerializeField] private RuntimeAnimatorController Jimmy;	// じみー
		[SerializeField] private RuntimeAnimatorController Fujitsubo;	// 富士壺
		[SerializeField] private RuntimeAnimatorController Taiyo;	// 太陽
		[SerializeField] private RuntimeAnimatorController Bunbun;	// ぶんぶん
		[SerializeField] private RuntimeAnimatorController Hedoro;	// へどろ
		[SerializeField] private RuntimeAnimatorController Satori;	// さとり
		[SerializeField] private RuntimeAnimatorController Futsuu;	// 普通

		private void Awake()
		{
			Anim = GetComponent<Animator>();
		}

		/// <summary>
		/// キャラクターのアニメーションを、IDに対応するアニメーションコントローラに更新する
		/// </summary>
		public void SetAnimatorController(CharacterId id)
		{
			// For an ID with no case, GetController logs an error and returns null, and that null
			// is still assigned, leaving the Animator with no controller.
			RuntimeAnimatorController anim = GetController(id);
			Anim.runtimeAnimatorController = anim;

			// 表示切り替えGifだったら、色を白に設定しなおす
			Image image = GetComponent<Image>();
			// Objects without an Image skip the color reset and only get the new controller.
			if (image != null)
			{
				image.color = Color.white;
			}

		}

		private RuntimeAnimatorController GetController(CharacterId id)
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
			}

			// Reached only for IDs not listed above, since every case returns directly.
			MyLogger.LogError("不明なキャラクターIDです。");
			return null;
		}

		public void StartAnim()
		{
			Anim.SetTrigger("StartAnim");
		}
	}
}
