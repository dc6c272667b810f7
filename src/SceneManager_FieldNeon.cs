/*
 * Attached to the neon field scene; its Start and Update do nothing.
 */
using UnityEngine;

namespace naichilab {
	/// <summary>
	/// フィールドネオンシーンのマネージャー
	/// </summary>
	public class SceneManager_FieldNeon : MonoBehaviour {
			
		void Start(){
		}
		
		// Update is called once per frame
		void Update () {

		}
	}
}
