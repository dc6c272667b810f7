/*
 * Places the object once, after the first frame finishes rendering, at a fixed world position
 * raised by the AdMob height and the stage panel bottom offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
	/// <summary>
	/// Android機種によってBackground背景がWorld背景の一部から離れるのがなぜか治ま らないので
	/// </summary>
	public class MoveToBackgroundOrigin : MonoBehaviour
	{
		void Start()
		{
			StartCoroutine(move());
		}
		IEnumerator move()
		{
			yield return new WaitForEndOfFrame();
			transform.position = new Vector3(-320, -568 + AdSizeUtil.GetAdMobHeight() + Constants.STAGEPANEL_BOTTOM_OFFSET_Y);
		}
	}
}
