/*
 * Hides its GameObject at Start unless GameManager reports debug mode.
 */
namespace naichilab
{
	using UnityEngine;

	/// <summary>
	/// デバッグモードでないときは非表示にするクラス
	/// </summary>
	public class DebugObject : MonoBehaviour
	{
		private void Start()
		{
			gameObject.SetActive(GameManager.Instance.IsDebugMode);
		}
	}
}
