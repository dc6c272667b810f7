/*
 * Stores the player's progress and settings through EncryptedPlayerPrefs, one key per value, with
 * each pair of same-named overloads or property accessors reading and writing that key. Nothing is
 * cached: every getter reads storage and every setter writes straight through, so callers always
 * see the last saved value. Enums are stored by name and parsed back, and dates are stored as
 * DateTime strings. Per-item values sit under a constant prefix joined with a character, field,
 * event or status suffix. The first read of the character id stores the egg, which also counts one
 * birth for it.
 */
using System;

namespace naichilab
{
    /// <summary>
    /// プレイヤープレファレンスへの保存に関するロジックを提供するクラス
    /// </summary>
    public class SaveData : UnityEngine.MonoBehaviour, ISaveData
    {
        // 保存キーを定義
        private const string FIRST_PLAY_DONE = "FIRST_PLAY_DONE";   // チュートリアルを経たかどうか
        /// <summary>
        /// Joined with a tutorial name; the methods below use SHINKA and ODEKAKE, giving
        /// TUTORIAL_PLAY_DONE_SHINKA and TUTORIAL_PLAY_DONE_ODEKAKE.
        /// </summary>
        private const string TUTORIAL_PLAY_DONE_ = "TUTORIAL_PLAY_DONE_";   // チュートリアルを見たかどうか
        private const string REVIEW_STATUS = "REVIEW_STATUS";   //レビュー状況
        /// <summary>
        /// OrbGenerate reads and writes this key directly with a default of true, so a stored true
        /// means orbs are generated.
        /// </summary>
        private const string ORB_DONT_GENERATE = "ORB_DONT_GENERATE";  // オーブを生成しないかどうか
        /// <summary>
        /// Backs CharacterVisible, and EVENT_HIDE below backs EventVisible, both defaulting to
        /// true, so a stored true means shown.
        /// </summary>
        private const string CHARACTER_HIDE = "CHARACTER_HIDE"; // キャラを非表示にするかどうか
        private const string EVENT_HIDE = "EVENT_HIDE"; // イベントを非表示にするかどうか
        private const string POSSESSION_ORB = "POSSESSION_ORB"; // 現在所有オーブ総数
        private const string LAST_SELECTED_FIELD = "LAST_SELECTED_FIELD";   // 最後に選択したフィールド
        private const string CHARACTER_ID = "CHARACTER_ID"; // 保持キャラ
        /// <summary>
        /// Followed by the integer value of a CharacterStatusType, e.g. a member with value 3 is
        /// stored under CHARACTER_STATUS_3.
        /// </summary>
        private const string CHARACTER_STATUS_PREFIX = "CHARACTER_STATUS_"; // キャラステータス
        /// <summary>
        /// Placed in front of the full status key, so the displayed copy of value 3 lives under
        /// LAST_DISPLAYED_PREFIXCHARACTER_STATUS_3, apart from the current one.
        /// </summary>
        private const string LAST_DISPLAYED_PREFIX = "LAST_DISPLAYED_PREFIX";   // 最後に表示したキャラステータス
        /// <summary>
        /// Followed by the caller's field string, giving one orb count per field.
        /// </summary>
        private const string CURRENT_ORB_PREFIX = "CURRENT_ORB_";   // フィールド毎のオーブ所有数

        private const string LAST_UPDATED = "LAST_UPDATED"; // 最終セーブ日時
        private const string LAST_FIELD_CHANGED = "LAST_FIELD_CHANGED"; // 最終フィールド変更時刻

        /// <summary>
        /// Followed by the event name; the stored int holds EventDoneStatus.DoneFlags bits.
        /// </summary>
        private const string DONE_EVENT = "DONE_EVENT"; // 各イベント発生状況

        private const string EVENT_PLAY_COUNT = "EVENT_PLAY_COUNT"; // イベントシーン再生回数

        private const string WORLD_SERIHU_LAST_NUMBER = "WORLD_SERIHU_LAST_NUMBER"; // ワールドセリフ

        private const string CHARACTER_FOUND = "CHARACTER_FOUND"; // キャラ発見状況
        private const string ENABLE_BGM = "ENABLE_BGM"; // BGM鳴らすかどうか
        private const string ENABLE_SE = "ENABLE_SE"; // SE鳴らすかどうか
        private const string ENABLE_NOTIFICATION = "ENABLE_NOTIFICATION"; // プッシュ通知を受け取るか

        // 隕石撃破した回数
        private const string CLEAR_COUNT = "CLEAR_COUNT";

        // キャラクター毎の通算誕生回数
        private const string CHARACTER_COUNT = "CHARACTER_COUNT_";

        private const string LAST_EVENT_PLAYED = "LAST_EVENT_PLAYED"; // 最終イベント視聴日時

        private const string FORCE_DEBUG = "FORCE_DEBUG"; // デバッグメニュー強制オン


        public void DeleteAll()
        {
            // Removes every PlayerPrefs entry, not only the keys defined here, so all values fall
            // back to their defaults and the next CharacterId read stores the egg again.
            UnityEngine.PlayerPrefs.DeleteAll();
        }

        public bool FirstPlayDone()
        {
            return EncryptedPlayerPrefs.LoadBool(FIRST_PLAY_DONE, false);
        }

        public void FirstPlayDone(bool value)
        {
            EncryptedPlayerPrefs.SaveBool(FIRST_PLAY_DONE, value);
        }

        public bool TutorialShinkaDone()
        {
            return EncryptedPlayerPrefs.LoadBool(TUTORIAL_PLAY_DONE_ + "SHINKA", false);
        }

        public void TutorialShinkaDone(bool value)
        {
            EncryptedPlayerPrefs.SaveBool(TUTORIAL_PLAY_DONE_ + "SHINKA", value);
        }

        public bool TutorialOdekakeDone()
        {
            return EncryptedPlayerPrefs.LoadBool(TUTORIAL_PLAY_DONE_ + "ODEKAKE", false);
        }

        public void TutorialOdekakeDone(bool value)
        {
            EncryptedPlayerPrefs.SaveBool(TUTORIAL_PLAY_DONE_ + "ODEKAKE", value);
        }
        
        public ReviewStatus ReviewStatus()
        {
            // Stored as the enum name; a missing entry gives None, and a name that is not a
            // ReviewStatus member makes Enum.Parse throw ArgumentException.
            ReviewStatus status = (ReviewStatus)Enum.Parse(typeof(ReviewStatus), EncryptedPlayerPrefs.LoadString(REVIEW_STATUS, "None"));           
            return status;
        }

        public void ReviewStatus(ReviewStatus rs)
        {
            EncryptedPlayerPrefs.SaveString(REVIEW_STATUS, rs.ToString());            
        }

        public bool OrbGenerate()
        {
            // A missing entry means orb generation is on.
            return EncryptedPlayerPrefs.LoadBool(ORB_DONT_GENERATE, true);
        }

        public void OrbGenerate(bool value)
        {
            EncryptedPlayerPrefs.SaveBool(ORB_DONT_GENERATE, value);
        }

        public bool CharacterVisible()
        {
            return EncryptedPlayerPrefs.LoadBool(CHARACTER_HIDE, true);
        }

        public void CharacterVisible(bool value)
        {
            EncryptedPlayerPrefs.SaveBool(CHARACTER_HIDE, value);
        }

        public bool EventVisible()
        {
            return EncryptedPlayerPrefs.LoadBool(EVENT_HIDE, true);
        }

        public void EventVisible(bool value)
        {
            EncryptedPlayerPrefs.SaveBool(EVENT_HIDE, value);
        }

        public int PossessionOrb()
        {
            return EncryptedPlayerPrefs.LoadInt(POSSESSION_ORB, 0);
        }

        public void PossessionOrb(int number)
        {
            EncryptedPlayerPrefs.SaveInt(POSSESSION_ORB, number);
        }

        public Fields LastSelectedField()
        {
            // Stored as the enum name; a missing entry gives Home, and an unknown name makes
            // Enum.Parse throw.
            Fields field = (Fields)Enum.Parse(typeof(Fields), EncryptedPlayerPrefs.LoadString(LAST_SELECTED_FIELD, Fields.Home.ToString()));            
            return field;
        }

        public void LastSelectedField(Fields f)
        {
            EncryptedPlayerPrefs.SaveString(LAST_SELECTED_FIELD, f.ToString());            
        }

        public CharacterId CharacterId()
        {
            // On the first read the egg is written through the setter, which also raises its birth
            // count from 0 to 1.
            if (!this.HasCharacterId)
            {
                //データがなければ
                CharacterId(global::naichilab.CharacterId.c11_Tamago);
            }

            return (CharacterId)EncryptedPlayerPrefs.LoadInt(CHARACTER_ID, (int)naichilab.CharacterId.c11_Tamago);
        }

        public void CharacterId(CharacterId id)
        {
            // Runs on every save, even when id equals the stored one, so saving the same character
            // twice counts two births.
            this.CharacterCountIncrement(id);
            EncryptedPlayerPrefs.SaveInt(CHARACTER_ID, (int)id);
            MyLogger.Log("Character Saved : " + id);
        }       

        public CharacterStatus CharacterStatus()
        {
            CharacterStatus st = new CharacterStatus();

            // Values are enumerated as their underlying ints, so each key uses the number and not
            // the member name.
            foreach (int s in Enum.GetValues(typeof(CharacterStatusType)))
            {
                CharacterStatusType statusType = (CharacterStatusType)s;

                string key = CHARACTER_STATUS_PREFIX + s.ToString();

                // A status that was never saved reads as 2.
                int value = EncryptedPlayerPrefs.LoadInt(key, 2);               

                st.SetValue(statusType, value);
            }

            return st;
        }

        public void CharacterStatus(CharacterStatus st)
        {
            // Writes one key per status type with the same key layout as the read loop, so a save
            // followed by a load returns the same values.
            foreach (int s in Enum.GetValues(typeof(CharacterStatusType)))
            {
                CharacterStatusType statusType = (CharacterStatusType)s;

                int value = st.GetValue(statusType);

                string key = CHARACTER_STATUS_PREFIX + s.ToString();

                EncryptedPlayerPrefs.SaveInt(key, value);
            }
        }

        public CharacterStatus LastDisplayedCharacterStatus()
        {
            CharacterStatus st = new CharacterStatus();

            foreach (int s in Enum.GetValues(typeof(CharacterStatusType)))
            {
                CharacterStatusType statusType = (CharacterStatusType)s;

                // Same layout as CharacterStatus but under the extra prefix, so the two snapshots
                // are stored apart; missing values also read as 2.
                string key = LAST_DISPLAYED_PREFIX + CHARACTER_STATUS_PREFIX + s.ToString();

                int value = EncryptedPlayerPrefs.LoadInt(key, 2);

                st.SetValue(statusType, value);
            }

            return st;
        }

        public void LastDisplayedCharacterStatus(CharacterStatus st)
        {
            foreach (int s in Enum.GetValues(typeof(CharacterStatusType)))
            {
                CharacterStatusType statusType = (CharacterStatusType)s;

                int value = st.GetValue(statusType);

                string key = LAST_DISPLAYED_PREFIX + CHARACTER_STATUS_PREFIX + s.ToString();

                EncryptedPlayerPrefs.SaveInt(key, value);
            }
        }

        public int CurrentOrb(string key)
        {
            // Example: key Park reads CURRENT_ORB_Park; a field that was never saved has 0 orbs.
            string k = CURRENT_ORB_PREFIX + key;
            return EncryptedPlayerPrefs.LoadInt(k, 0);
        }

        public void CurrentOrb(string key, int num)
        {
            string k = CURRENT_ORB_PREFIX + key;
            EncryptedPlayerPrefs.SaveInt(k, num);
        }

        public DateTime LastUpdated()
        {
            // Without a saved value the current time is returned, so time elapsed since the last
            // save reads as zero.
            string d = EncryptedPlayerPrefs.LoadString(LAST_UPDATED, DateTime.Now.ToString());
            return DateTime.Parse(d);
        }

        public void LastUpdated(DateTime dt)
        {
            // ToString and DateTime.Parse both use the current culture, and the default format
            // drops fractions of a second.
            EncryptedPlayerPrefs.SaveString(LAST_UPDATED, dt.ToString());
        }

        public DateTime LastFieldChanged()
        {
            // A missing entry gives DateTime.MinValue, so the time since the last field change is
            // as large as it can be.
            string d = EncryptedPlayerPrefs.LoadString(LAST_FIELD_CHANGED, DateTime.MinValue.ToString());
            return DateTime.Parse(d);
        }

        public void LastFieldChanged(DateTime dt)
        {
            EncryptedPlayerPrefs.SaveString(LAST_FIELD_CHANGED, dt.ToString());
        }

        public EventDoneStatus DoneEvent(string eventName)
        {
            string key = DONE_EVENT + eventName;
            int flags = EncryptedPlayerPrefs.LoadInt(key, 0);

            return new EventDoneStatus(flags);
        }

        public void DoneEvent(string eventName, EventDoneStatus.DoneFlags f)
        {
            // Read-modify-write: the new bits are ORed into the stored ones, so a flag once set is
            // never cleared here.
            EventDoneStatus status = this.DoneEvent(eventName);

            //  既存の値+引数値で更新して保存する
            status.Flags |= f;

            //　イベント発生済フラグは常に立てる
            status.Flags |= EventDoneStatus.DoneFlags.Event;

            string key = DONE_EVENT + eventName;
            // Example: stored 0 and a single bit X saves X | Event; a later call with Y saves X |
            // Y | Event.
            EncryptedPlayerPrefs.SaveInt(key, (int)status.Flags);
        }


        #region イベント再生

        /// <summary>
        /// Each get loads and each set saves, so an increment on this property is one load followed
        /// by one save.
        /// </summary>
        public int EventPlayCount
        {
            get
            {
                return EncryptedPlayerPrefs.LoadInt(EVENT_PLAY_COUNT, 0);
            }
            set
            {
                EncryptedPlayerPrefs.SaveInt(EVENT_PLAY_COUNT, value);
            }
        }

        #endregion


        /// <summary>
        /// Defaults to 0 when nothing is stored.
        /// </summary>
        public int WorldSerihuLastNumber
        {
            get
            {
                return EncryptedPlayerPrefs.LoadInt(WORLD_SERIHU_LAST_NUMBER, 0);
            }
            set
            {
                EncryptedPlayerPrefs.SaveInt(WORLD_SERIHU_LAST_NUMBER, value);
            }
        }

        public bool CharacterFound(CharacterId c)
        {
            // たまごから変わらない子の場合は発見状況に関係なくtrueを返す
            if (c == naichilab.CharacterId.c11_Tamago)
            {
                return true;
            }

            string key = CHARACTER_FOUND + c.ToString();
            // Other characters count as found only after CharacterFound(c, true) stored true under
            // CHARACTER_FOUND plus the enum name.
            return EncryptedPlayerPrefs.LoadBool(key, false);
        }

        public void CharacterFound(CharacterId c, bool found)
        {
            string key = CHARACTER_FOUND + c.ToString();
            EncryptedPlayerPrefs.SaveBool(key, found);
        }

        /// <summary>
        /// Sound and notification settings below all default to on until a value is saved.
        /// </summary>
        public bool EnableBGM
        {
            get
            {
                return EncryptedPlayerPrefs.LoadBool(ENABLE_BGM, true);
            }
            set
            {
                EncryptedPlayerPrefs.SaveBool(ENABLE_BGM, value);
            }
        }

        public bool EnableSE
        {
            get
            {
                return EncryptedPlayerPrefs.LoadBool(ENABLE_SE, true);
            }
            set
            {
                EncryptedPlayerPrefs.SaveBool(ENABLE_SE, value);
            }
        }

        public bool EnableNotification
        {
            get
            {
                return EncryptedPlayerPrefs.LoadBool(ENABLE_NOTIFICATION, true);
            }
            set
            {
                EncryptedPlayerPrefs.SaveBool(ENABLE_NOTIFICATION, value);
            }
        }

        /// <summary>
        /// Defaults to 0 when nothing is stored.
        /// </summary>
        public int ClearCount
        {
            get
            {
                return EncryptedPlayerPrefs.LoadInt(CLEAR_COUNT, 0);
            }
            set
            {
                EncryptedPlayerPrefs.SaveInt(CLEAR_COUNT, value);
            }
        }

        /// <summary>
        /// 誕生回数調べる返す
        /// </summary>
        /// <returns>The count.</returns>
        /// <param name="c">C.</param>
        public int CharacterCount(CharacterId c)
        {
            string key = CHARACTER_COUNT + c.ToString();
            // The key is CHARACTER_COUNT_ plus the enum name; a character never born gives 0.
            return EncryptedPlayerPrefs.LoadInt(key, 0);
        }

        /// <summary>
        /// idの誕生回数をインクリメントする
        /// </summary>
        /// <param name="c">C.</param>
        public void CharacterCountIncrement(CharacterId c)
        {
            UnityEngine.Debug.LogWarning("CharacterCountIncrement!!!" + c);
            // Reads the current count and writes one more, e.g. 2 becomes 3; a missing entry
            // becomes 1.
            int num = CharacterCount(c);
            string key = CHARACTER_COUNT + c.ToString();
            EncryptedPlayerPrefs.SaveInt(key, num + 1);
        }
        public DateTime LastEventPlayed
        {
            get
            {
                // A missing entry gives DateTime.MinValue, as with LastFieldChanged.
                string str = EncryptedPlayerPrefs.LoadString(LAST_EVENT_PLAYED, DateTime.MinValue.ToString());
                return DateTime.Parse(str);
            }
            set
            {
                EncryptedPlayerPrefs.SaveString(LAST_EVENT_PLAYED, value.ToString());
            }
        }

        /// <summary>
        /// Off unless explicitly saved as true.
        /// </summary>
        public bool ForceDebug
        {
            get
            {
                return EncryptedPlayerPrefs.LoadBool(FORCE_DEBUG, false);
            }
            set
            {
                EncryptedPlayerPrefs.SaveBool(FORCE_DEBUG, value);
            }
        }

        // キャラを保存済かどうかを判断するのに使用
        private bool HasCharacterId
        {
            get
            {
                // Reads the id key as a string, and any non-empty result counts as a stored
                // character.
                return !string.IsNullOrEmpty(EncryptedPlayerPrefs.LoadString(CHARACTER_ID, string.Empty));

            }
        }

        // 日本語表示にするかどうか
        private const string IS_JAPANESE = "IS_JAPANESE";

        public bool IsJapanese
        {
            get
            {
                // Until a choice is saved, the device's system language sets the default: true
                // only when it is Japanese.
                return EncryptedPlayerPrefs.LoadBool(IS_JAPANESE, UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Japanese);
            }
            set
            {
                EncryptedPlayerPrefs.SaveBool(IS_JAPANESE, value);
            }
        }

    }
}
