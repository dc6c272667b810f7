/*
 * Backs a debug screen whose toggles, input field and buttons read and overwrite the game's save
 * data through GameManager.Instance.SaveData, reporting each change in the message window. Start
 * copies the saved flags, orb count, character name and the five status values into the UI while
 * the initializing flag is raised, so that handlers run during those assignments do nothing. The
 * status buttons build a CharacterStatus offset and pass it through ChangeStatus to
 * CharacterManager.ChangeParameter, then redraw the values from the save data. A forced character
 * change also redraws the name.
 */
using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine.UI;

namespace naichilab
{
    /// <summary>
    /// デバッグ シーンにアタッチして使用して下さい。
    /// </summary>
    public class DebugSceneManager : UnityEngine.MonoBehaviour
    {
        #region Serialize Field

        [UnityEngine.SerializeField]
        private Toggle FirstPlayDoneToggle;

        [UnityEngine.SerializeField]
        private Toggle OrbDontGenerateToggle;

        [UnityEngine.SerializeField]
        private Toggle CharacterHideToggle;

        [UnityEngine.SerializeField]
        private Toggle EventHideToggle;

        /// <summary>
        /// Start fills this with the saved orb count, and PossessionOrbSetButtonClick parses it
        /// back as an int.
        /// </summary>
        [UnityEngine.SerializeField]
        private TMPro.TMP_InputField PossessionOrbText;

        /// <summary>
        /// The delete button below stays hidden until this toggle is turned on, so deleting takes
        /// two deliberate steps.
        /// </summary>
        [UnityEngine.SerializeField]
        private Toggle DeleteAllDataToggle;

        [UnityEngine.SerializeField]
        private Button DeleteAllDataButton;

        [UnityEngine.SerializeField]
        private TMPro.TextMeshProUGUI CurrentCharacterNameText;

        /// <summary>
        /// These five labels are filled only by ShowCurrentParameterValues, which reads them from
        /// the save data after every change.
        /// </summary>
        [UnityEngine.SerializeField]
        private TMPro.TextMeshProUGUI KappatsuValueText;

        [UnityEngine.SerializeField]
        private TMPro.TextMeshProUGUI OsyaberiValueText;

        [UnityEngine.SerializeField]
        private TMPro.TextMeshProUGUI UniqueValueText;

        [UnityEngine.SerializeField]
        private TMPro.TextMeshProUGUI SunaoValueText;

        [UnityEngine.SerializeField]
        private TMPro.TextMeshProUGUI PositiveValueText;

        #endregion

        /// <summary>
        /// If this flag=true, maintenance methods will ignore
        /// </summary>
        private bool initializing = false;

        #region MonoBehaviour

        private void Start()
        {
            // Raised before any assignment below. Setting a UI Toggle's isOn raises its
            // onValueChanged event, so while this is true the handlers return at once instead of
            // writing the same values back and printing messages.
            initializing = true;

            // Each toggle takes the current value of the matching SaveData getter; the handlers
            // below write the toggle back through the setter of the same name.
            FirstPlayDoneToggle.isOn = GameManager.Instance.SaveData.FirstPlayDone();
            OrbDontGenerateToggle.isOn = GameManager.Instance.SaveData.OrbGenerate();
            CharacterHideToggle.isOn = GameManager.Instance.SaveData.CharacterVisible();
            EventHideToggle.isOn = GameManager.Instance.SaveData.EventVisible();

            PossessionOrbText.text = GameManager.Instance.SaveData.PossessionOrb().ToString();
            // Every visit starts with deletion disarmed, whatever state the toggle and button were
            // left in before.
            DeleteAllDataToggle.isOn = false;
            DeleteAllDataButton.gameObject.SetActive(false);

            // Name and values are drawn here once; later changes redraw them through ChangeStatus
            // and ChangeCharacterButtonClick.
            ShowCurrentCharacterName();
            ShowCurrentParameterValues();

            // Lowered only after all UI writes, so changes the user makes from here on reach the
            // handlers.
            initializing = false;
        }

        #endregion

        #region Toggle states

        /// <summary>
        /// Saves the toggle state as the first-play-done flag and confirms on or off in the message
        /// window.
        /// </summary>
        public void FirstPlayDoneValueChanged()
        {
            if (initializing) return;

            var isOn = FirstPlayDoneToggle.isOn;
            GameManager.Instance.SaveData.FirstPlayDone(isOn);
            if (isOn)
                GameManager.Instance.MessageWindowManager.Write("しょかいプレイずみフラグ オン にしました。");
            else
                GameManager.Instance.MessageWindowManager.Write("しょかいプレイずみフラグ オフ にしました。");
        }

        /// <summary>
        /// Writes the toggle state through SaveData.OrbGenerate, the same member Start reads it
        /// from, and picks the message from that state.
        /// </summary>
        public void OrbGenerateToggleValueChanged()
        {
            if (initializing) return;

            var generate = OrbDontGenerateToggle.isOn;
            GameManager.Instance.SaveData.OrbGenerate(generate);
            if (generate)
                GameManager.Instance.MessageWindowManager.Write("オーブはっせい しない にしました。");
            else
                GameManager.Instance.MessageWindowManager.Write("オーブはっせい する にしました。");
        }

        /// <summary>
        /// Round trip with SaveData.CharacterVisible: Start loads it into this toggle and this
        /// handler writes the toggle state back.
        /// </summary>
        public void CharacterVisibleToggleValueChanged()
        {
            if (initializing) return;
            var isOn = CharacterHideToggle.isOn;
            GameManager.Instance.SaveData.CharacterVisible(isOn);
            if (isOn)
                GameManager.Instance.MessageWindowManager.Write("キャラクター ひひょうじ にしました。");
            else
                GameManager.Instance.MessageWindowManager.Write("キャラクター ひょうじ にしました。");
        }

        /// <summary>
        /// Round trip with SaveData.EventVisible, in the same way as the character toggle above.
        /// </summary>
        public void EventVisibleToggleValueChanged()
        {
            if (initializing) return;
            var isOn = EventHideToggle.isOn;
            GameManager.Instance.SaveData.EventVisible(isOn);
            if (isOn)
                GameManager.Instance.MessageWindowManager.Write("イベント ひひょうじ にしました。");
            else
                GameManager.Instance.MessageWindowManager.Write("イベント ひょうじ にしました。");
        }

        /// <summary>
        /// Only shows or hides the delete button; nothing is deleted here, so data is removed only
        /// after this toggle is on and the button is then pressed.
        /// </summary>
        public void DeleteAllDataToggleValueChanged()
        {
            if (initializing) return;

            var isOn = DeleteAllDataToggle.isOn;
            DeleteAllDataButton.gameObject.SetActive(isOn);
        }

        #endregion

        #region Button events

        /// <summary>
        /// Stores the parsed number as the possessed orb count. int.TryParse leaves value at 0 when
        /// the text is not a whole number or does not fit in an int, so "25" stores 25 while "abc"
        /// or "99999999999" stores 0. The message shows the stored number, not the typed text.
        /// </summary>
        public void PossessionOrbSetButtonClick()
        {
            if (initializing) return;

            int value = 0;
            int.TryParse(PossessionOrbText.text, out value);
            GameManager.Instance.SaveData.PossessionOrb(value);

            GameManager.Instance.MessageWindowManager.Write("しょじオーブすう " + value.ToString() + " にしました。");
        }

        /// <summary>
        /// Deletes all save data and asks the player to restart; the labels on this screen are not
        /// refreshed afterwards.
        /// </summary>
        public void DeleteAllDataButtonClick()
        {
            if (initializing) return;
            GameManager.Instance.SaveData.DeleteAll();
            GameManager.Instance.MessageWindowManager.Write("すべての でーたを さくじょ しました。さいきどう してください。");
        }

        /// <summary>
        /// Each up or down handler makes a fresh CharacterStatus with only one status set to +1 or
        /// -1 and hands it to ChangeStatus. For example, Kappatsu up sends Kappatsu 1 and leaves
        /// the other four unset.
        /// </summary>
        public void StatusKappatsuUpClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Kappatsu, 1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("かっぱつ プラス");
        }

        public void StatusKappatsuDownClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Kappatsu, -1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("かっぱつ マイナス");

        }

        public void StatusOsyaberiUpClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Osyaberi, 1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("おしゃべり プラス");
        }

        public void StatusOsyaberiDownClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Osyaberi, -1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("おしゃべり マイナス");

        }

        public void StatusUniqueUpClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Unique, 1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("ユニーク プラス");
        }

        public void StatusUniqueDownClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Unique, -1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("ユニーク マイナス");
        }
        public void StatusSunaoUpClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Sunao, 1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("すなお プラス");
        }

        public void StatusSunaoDownClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Sunao, -1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("すなお マイナス");
        }

        public void StatusPositiveUpClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Positive, 1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("ポジティブ プラス");
        }

        public void StatusPositiveDownClick()
        {
            if (initializing) return;
            var offset = new CharacterStatus();
            offset.SetValue(CharacterStatusType.Positive, -1);
            this.ChangeStatus(offset);
            GameManager.Instance.MessageWindowManager.Write("ポジティブ マイナス");
        }

        /// <summary>
        /// Draws a new value for every CharacterStatusType between 0 and the current character's
        /// stage maximum. It then applies the difference from the saved values as one offset, the
        /// same path the plus and minus buttons use.
        /// </summary>
        public void StatusRandomButtonClick()
        {
            if (initializing) return;

            var currentValue = GameManager.Instance.SaveData.CharacterStatus();
            var currentCharacter = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
            // The upper limit depends on the current character's Stage, so a forced character
            // change alters the range of later draws.
            var maxValue = CharacterUtil.GetMaxStatus(currentCharacter.Stage);

            var randomValue = new CharacterStatus();
            foreach (int i in Enum.GetValues(typeof(CharacterStatusType)))
            {
                var type = (CharacterStatusType)i;
                // UnityEngine.Random.Range with int arguments excludes its upper bound, so adding
                // 1 makes maxValue itself reachable; with maxValue 10 this draws 0 to 10.
                var val = UnityEngine.Random.Range(0, maxValue + 1);
                randomValue.SetValue(type, val);
            }

            // Turns the target into a change: a drawn 2 minus a current 5 gives -3 for that
            // status.
            var offset = randomValue - currentValue;
            this.ChangeStatus(offset);

            GameManager.Instance.MessageWindowManager.Write("ステータス ランダム");
        }

        /// <summary>
        /// Schedules six notifications, one per icon, at 4, 6, 8, 10, 12 and 14 seconds from now,
        /// each with its own colour, so the icons can be compared on the device.
        /// </summary>
        public void DebugButtonClick()
        {
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(4), "Bell", "Bell", new UnityEngine.Color(1, 0, 0), NotificationIcon.Bell);
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(6), "Clock", "Clock", new UnityEngine.Color(1, 1, 0), NotificationIcon.Clock);
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(8), "Event", "Event", new UnityEngine.Color(1, 0, 1), NotificationIcon.Event);
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(10), "Heart", "Heart", new UnityEngine.Color(0, 1, 0), NotificationIcon.Heart);
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(12), "Message", "Message", new UnityEngine.Color(0, 0, 1), NotificationIcon.Message);
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(14), "Star", "Star", new UnityEngine.Color(0, 1, 1), NotificationIcon.Star);

        }

        /// <summary>
        /// キャラクター強制変更ボタンを押した際の処理
        /// </summary>
        /// <param name="id"></param>
        public void ChangeCharacterButtonClick(int id)
        {
            if (initializing) return;

            // The int from the button is cast to CharacterId for the lookup; the looked-up
            // character's own Id is what gets saved.
            var newCharacter = GameManager.Instance.CharacterScriptableObjectManager.Get((CharacterId)id);

            GameManager.Instance.SaveData.CharacterId(newCharacter.Id);
            GameManager.Instance.MessageWindowManager.Write("むりやり " + newCharacter.GetCharacterName() + " に しんか させた！！");

            GameManager.Instance.CharacterManager.ChangeParameter(new CharacterStatus()); // キャラクター情報更新のためだけに処理する
            // Both the name and the values are redrawn so the labels match the character just
            // forced in.
            ShowCurrentCharacterName();
            ShowCurrentParameterValues();
        }

        #endregion

        #region Maintenance

        /// <summary>
        /// Shows the name of whatever character GetCurrentCharacter returns; called from Start and
        /// after a forced character change.
        /// </summary>
        private void ShowCurrentCharacterName()
        {
            var character = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
            CurrentCharacterNameText.text = character.GetCharacterName();
        }

        /// <summary>
        /// Reads the values back from the save data rather than from the offset, so the labels show
        /// what ChangeParameter actually stored.
        /// </summary>
        private void ShowCurrentParameterValues()
        {
            var currentValue = GameManager.Instance.SaveData.CharacterStatus();
            KappatsuValueText.text = currentValue.GetValue(CharacterStatusType.Kappatsu).ToString();
            OsyaberiValueText.text = currentValue.GetValue(CharacterStatusType.Osyaberi).ToString();
            UniqueValueText.text = currentValue.GetValue(CharacterStatusType.Unique).ToString();
            SunaoValueText.text = currentValue.GetValue(CharacterStatusType.Sunao).ToString();
            PositiveValueText.text = currentValue.GetValue(CharacterStatusType.Positive).ToString();
        }

        /// <summary>
        /// Shared by every status button and the random button. ChangeParameter must run before the
        /// redraw, or the labels would show the old values.
        /// </summary>
        private void ChangeStatus(CharacterStatus offset)
        {
            if (initializing) return;

            GameManager.Instance.CharacterManager.ChangeParameter(offset); // これで実際のセーブデータとステータスバル・キャラクターが更新される
            ShowCurrentParameterValues();
        }

        #endregion
    }
}
