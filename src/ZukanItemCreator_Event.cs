/*
 * Builds the event collection list, one prefab per enabled event, and shows the completion ratio
 * on a slider and as a percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace naichilab
{
	public class ZukanItemCreator_Event : MonoBehaviour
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
			foreach (var ev in GameManager.Instance.EventDictionary.AllEvents)
			{
				if (!ev.Enabled)
				{
					continue;
				}

				var doneEvent = GameManager.Instance.SaveData.DoneEvent(ev.EventID);

				// In debug mode with the all-open switch on, the event and both selections are
				// marked done before scoring.
				if (GameManager.Instance.IsDebugMode && Background_ZukanSceneManager.Instance.Debug_AllOpen)
				{
					doneEvent.DoneEvent = true;
					doneEvent.DoneSelectionA = true;
					doneEvent.DoneSelectionB = true;
				}

				// Each event is worth 3 points and earns its CompleteValue. Example: 10 events
				// with 18 points earned give 18/30, shown as 60%.
				allCount += 3;
				completedCount += doneEvent.CompleteValue;

				var item = Instantiate(prefab, transform);
				item.name = ev.name;
				var initializer = item.GetComponent<ZukanItemInitializer_Event>();
				initializer.Initialize(ev, doneEvent);

			}

			var ratio = (float)completedCount / (float)allCount;
			var ratioint = (int)Mathf.Floor(ratio * 100f);

			// Keeps 0% and 100% for the true extremes.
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

		void Update()
		{
		}
	}
}
