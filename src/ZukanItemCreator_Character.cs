/*
 * Builds the character collection list, one prefab per CharacterId value, and shows the share of
 * characters found on a slider and as a percentage.
 */
using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

namespace naichilab
{
	public class ZukanItemCreator_Character : MonoBehaviour
	{
		[SerializeField]
		private GameObject prefab;

		[SerializeField]
		private Slider CompleteRatioSlider;

		[SerializeField]
		private TextMeshProUGUI CompleteRatioText;


		void Start()
		{
			int completedCount = 0;
			int allCount = 0;
			foreach (var value in System.Enum.GetValues(typeof(CharacterId)))
			{
				var charaId = (CharacterId)value;
				var chara = GameManager.Instance.CharacterScriptableObjectManager.Get(charaId);
				var found = GameManager.Instance.SaveData.CharacterFound(charaId);
				// In debug mode with the all-open switch on, every character counts as found.
				if (GameManager.Instance.IsDebugMode && Background_ZukanSceneManager.Instance.Debug_AllOpen)
				{
					found = true;
				}


				var item = Instantiate(prefab, transform);
				item.name = charaId.ToString();
				var initializer = item.GetComponent<ZukanItemInitializer_Character>();

				initializer.Initialize(chara, found);

				if (found)
				{
					completedCount++;
				}
				allCount++;


			}

			// The slider gets the exact ratio, while the label floors it to a whole percent.
			var ratio = (float)completedCount / (float)allCount;
			var ratioint = (int)Mathf.Floor(ratio * 100f);
			// Shows at least 1% once anything is found, and never 100% unless all are. Example: 1
			// of 150 gives 0.66, which floors to 0 and is raised to 1.
			if (ratioint == 0 && completedCount > 0)
			{
				ratioint = 1;
			}
			if (ratioint == 100 && completedCount != allCount)
			{
				ratioint = 99;
			}

			CompleteRatioSlider.value = ratio;
			CompleteRatioText.text = $"{ratioint}%";
			MyLogger.Log($"{completedCount}/{allCount} = {ratio} = {ratioint}%");
		}
	}
}
