/*
 * Lists the world dialogue lines already seen and shows how many of all lines that is on a slider
 * and as a percentage.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    public class ZukanItemCreator_Serihu : MonoBehaviour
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

            // Lines numbered up to the last seen number count as seen, since they are shown in
            // order.
            int doneSerihu = GameManager.Instance.SaveData.WorldSerihuLastNumber;
            foreach (var s in GameManager.Instance.WorldSerihuDictionaty.GetAllSerihu())
            {
                // Only seen lines get a prefab, unless debug mode's all-open switch is on; unseen
                // lines still add to the total.
                if ((GameManager.Instance.IsDebugMode && Background_ZukanSceneManager.Instance.Debug_AllOpen) || s.No <= doneSerihu)
                {

                    var item = Instantiate(prefab, transform);
                    item.name = s.No.ToString();
                    var initializer = item.GetComponent<ZukanItemInitializer_Serihu>();
                    initializer.Initialize(s.No, s.TextList);

                    completedCount++;

                }
                allCount++;
            }

            // Example: 5 of 17 lines seen gives 0.294, shown as 29%.
            var ratio = (float)completedCount/(float)allCount;
            var ratioint = (int)Mathf.Floor(ratio * 100f);
            // Shows at least 1% once anything is seen, and 100% only when every line is.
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
