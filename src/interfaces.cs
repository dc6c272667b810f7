/*
 * Declares the contracts and enums that connect game settings, message display, orb generation,
 * saved data, scene switching and two button managers. Several interfaces are linked by setter
 * injection: a timer is given an orb generator manager, a message window manager is given a
 * message window, and the ads and world serihu managers are each given their button object. Many
 * members are named pairs of overloads, where the overload taking a value writes it and the one
 * without arguments reads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace naichilab
{
    public interface IGlobalSetting
    {
        /// <summary>
        /// Durations are returned as float values, while orb limits and bonus amounts are returned
        /// as int.
        /// </summary>
        float GetOrbGenerateTotalSeconds();
        float GetOrbGenerateIntervalSeconds();
        float GetNonActiveOrbGenerateIntervalSeconds();
        int GetStandardOrbMaxNumber();

        /// <summary>
        /// There are three separate bonus amounts, one for each of field change, event and reward.
        /// </summary>
        int GetOrbBonus_FieldChange();
        int GetOrbBonus_Event();
        int GetOrbBonus_Reward();

        float GetFieldChangeIntervalSeconds();

        float GetEventLifetimeSeconds();
        float GetEventRaiseIntervalSeconds();

        float BGMVolume { get; }
        float SEVolume { get; }
    }

    /// <summary>
    /// Text can be written as one string or as a sequence of strings. Page feed and completion are
    /// exposed as UnityEvents, which callers obtain and subscribe to.
    /// </summary>
    public interface IMessageWindow
    {
        void WriteStart(string text);
        void WriteStart(IEnumerable<string> textList);

        void Clear();

        void OnTouch();

        UnityEngine.Events.UnityEvent GetOnPageFeededUnityEvent();
        UnityEngine.Events.UnityEvent GetOnCompletedUnityEvent();

        /// <summary>
        /// These two properties let callers poll the writing state without subscribing to either
        /// event.
        /// </summary>
        float LastWriteSkippedTime { get; }
        bool IsTextWriting { get; }

        void FlashText();
    }

    /// <summary>
    /// Receives an IMessageWindow through SetMessageWindow and repeats its write, clear, flash and
    /// state members. Here the callbacks are plain Action delegates instead of UnityEvents.
    /// </summary>
    public interface IMessageWindowManager
    {
        void SetMessageWindow(IMessageWindow messageWindow);

        void Write(string text);
        void Write(IEnumerable<string> textList);
        void Clear();
        /// <summary>
        /// Each callback kind has its own setter and its own Has query, while ClearCallback takes
        /// no argument.
        /// </summary>
        void SetPageFeedCallback(Action callback);
        void SetCompletedCallback(Action callback);

        bool HasPageFeedCallback { get; }
        bool HasCompletedCallback { get; }

        void ClearCallback();

        float LastWriteSkippedTime { get; }
        bool IsTextWriting { get; }

        void FlashText();

    }

    public interface IOrbCounter
    {
        /// <summary>
        /// The overloads differ only in whether a count is given.
        /// </summary>
        void Add();
        void Add(int count);
    }

    /// <summary>
    /// The timer reaches a generator only through SetOrbGenerator, so that call comes before
    /// generation can act on any manager.
    /// </summary>
    public interface IOrbGenerateTimer
    {
        void SetInterval(float interval);
        void SetOrbGenerator(IOrbGeneratorManager generator);

        void EnableGenerating(bool enable);
    }

    /// <summary>
    /// Orbの生成を抽掌するオブジェクトのインターフェース
    /// </summary>
    public interface IOrbGeneratorManager
    {
        /// <summary>
        /// Orb生成時の最大数をセット
        /// </summary>
        void SetMaxOrbNumber(OrbNumber maxOrbNumber);

        /// <summary>
        /// prefabをロードする
        /// </summary>
        void LoadOrbPrefab();
            
        /// <summary>
        /// プレハブを除く、現在の表示オーブ数を取得する
        /// </summary>
        OrbNumber GetOrbNumber();

        /// <summary>
        /// 通常オーブを生成する
        /// </summary>
        void GenerateStandardOrb();

        /// <summary>
        /// Event and reward orbs take a starting world position, while standard orbs take none.
        /// </summary>
        void GenerateEventOrb(UnityEngine.Vector3 initialPos);

        void GenerateRewardOrb(UnityEngine.Vector3 initialPos);

        /// <summary>
        /// 引数Orbを削除する
        /// </summary>
        void RemoveOrb(Orb orb);

        void ClearOrbs();

        void SetOrbVisible(bool value);

        UnityEngine.Vector3 GetGoalPos();

        /// <summary>
        /// Overloaded as a setter with a bool argument and as a getter with no arguments.
        /// </summary>
        void IsGenerating(bool value);
        bool IsGenerating();

        UnityEngine.GameObject GetOrbPrefab();

        /// <summary>
        /// Neither member takes arguments, so whatever count is saved stays inside the implementer.
        /// </summary>
        void GenerateUpToLastSaved();
        void SaveCurrentOrbCount();

        /// <summary>
        /// Returns the concrete OrbGenerator type rather than an interface.
        /// </summary>
        OrbGenerator GetRewardBonusOrbGenerator();
    }

    /// <summary>
    /// Most stored values use one name for a write overload that takes a value and a read overload
    /// that takes none. Counters and flags are exposed as properties instead.
    /// </summary>
    public interface ISaveData
    {
        void DeleteAll();

        void FirstPlayDone(bool value);
        bool FirstPlayDone();

        void TutorialShinkaDone(bool value);
        bool TutorialShinkaDone();

        void TutorialOdekakeDone(bool value);
        bool TutorialOdekakeDone();

        void ReviewStatus(ReviewStatus value);
        ReviewStatus ReviewStatus();

        void OrbGenerate(bool value);
        bool OrbGenerate();

        void CharacterVisible(bool value);
        bool CharacterVisible();

        void EventVisible(bool value);
        bool EventVisible();

        void PossessionOrb(int number);
        int PossessionOrb();

        void LastSelectedField(Fields f);
        Fields LastSelectedField();

        void CharacterId(CharacterId c);
        CharacterId CharacterId();

        void CharacterStatus(CharacterStatus st);
        CharacterStatus CharacterStatus();

        void LastDisplayedCharacterStatus(CharacterStatus st);
        CharacterStatus LastDisplayedCharacterStatus();

        /// <summary>
        /// A string key lets separate orb counts be stored side by side.
        /// </summary>
        void CurrentOrb(string key, int num);
        int CurrentOrb(string key);

        void LastUpdated(DateTime dt);
        DateTime LastUpdated();

        void LastFieldChanged(DateTime dt);
        DateTime LastFieldChanged();

        /// <summary>
        /// Writes take an event name and a DoneFlags value, while reads take an event id and return
        /// a whole EventDoneStatus.
        /// </summary>
        void DoneEvent(string eventName, EventDoneStatus.DoneFlags f);
        EventDoneStatus DoneEvent(string eventId);

        int EventPlayCount { get; set; }
        int WorldSerihuLastNumber { get; set; }

        void CharacterFound(CharacterId c, bool found);
        bool CharacterFound(CharacterId c);

        bool EnableBGM { get; set; }
        bool EnableSE { get; set; }
        bool EnableNotification { get; set; }

        int ClearCount { get; set; }

        DateTime LastEventPlayed { get; set; }

        bool ForceDebug { get; set; }

        /// <summary>
        /// This interface has no setter for the count; it changes only through
        /// CharacterCountIncrement.
        /// </summary>
        int CharacterCount(CharacterId c);

        void CharacterCountIncrement(CharacterId c);

        bool IsJapanese { get; set; }
    }

    /// <summary>
    /// どこからでもSceneを切り替えられるようにするためのインターフェース
    /// </summary>
    public interface ISceneSwitcher
    {
        bool IsMultipleSceneLoaded();

        void LoadInitialScene();

        void ChangeWindow(Windows window);

        void ChangeField(Fields field);
        /// <summary>
        /// A field can be selected either by the Fields enum or by a name string.
        /// </summary>
        void ChangeField(string fieldName);

        void ShowDialog(Dialogs dialog);
        void CloseDialog();

        void UpdateEvoInfo();

        /// <summary>
        /// Open dialogs come back as a Stack, whose top is the last dialog pushed.
        /// </summary>
        Stack<Dialogs> GetCurrentDialogs();

        /// <summary>
        /// The nullable return lets the implementer report that no window is current.
        /// </summary>
        Windows? GetCurrentWindow();
    }

    public enum OrbInitialMoveType
    {
        None,
        Natual,
        Event
    }
   
    public enum ReviewStatus
    {
        None,
        MataKondo,
        Rejected,
        Cooperated
    }

    /// <summary>
    /// Entries are grouped by prefix: Background_, FrontUI_, Debug_ and Dialog_, plus three
    /// unprefixed ones.
    /// </summary>
    public enum Scenes
    {
        SplashLogos,
        Title,
        Opening,
        Background_Home,
        Background_Neon,
        Background_Park,
        Background_Shrine,
        Background_Sweets,
        Background_Evolution,
        Background_Zukan,
        Background_Wakusei,
        FrontUI_Menu,
        Debug_Prefs,
        Dialog_FieldSelect,
        Dialog_Status,
        Dialog_Help,
        Dialog_Setting,
        Dialog_Review,
        Dialog_ReviewEnding,
        Dialog_ClearHint,
        Dialog_TutorialShinka,
        Dialog_TutorialOdekake,
        Dialog_WakuseiEndConfirm
    }

    /// <summary>
    /// This is a smaller set than Scenes, so several Background_ and Dialog_ entries have no
    /// matching window.
    /// </summary>
    public enum Windows
    {
        SplashLogos,
        Title,
        Opening,
        Field,
        Zukan,
        Debug,
        Evolution,
        Wakusei
    }

    /// <summary>
    /// Has the same shape as IWorldSerihuButtonManager: a button set once, a controllable toggle,
    /// image visibility, EventCountDown and a click callback.
    /// </summary>
    public interface IVideoAdsManager
    {
        void SetDougaButton(IDougaButton button);
        void SetDougaButtonControllable(bool value);
        
        void ImageVisible(bool visible);
        void EventCountDown();

        //button
        void DougaButtonClickedCallback();
    }

    public interface IWorldSerihuButtonManager
    {
        void SetWorldSerihuButtonController(IWorldSerihuButtonController controller);

        void SetWorldSerihuButtonControllable(bool value);

        void ImageVisible(bool visible);
        void EventCountDown();

        //button
        void WorldSerihuButtonClickedCallback();
    }

    /// <summary>
    /// These are the operations a world serihu manager can invoke on its button.
    /// </summary>
    public interface IWorldSerihuButtonController
    {
        void In();
        void Out();
        void Reset();

        void ShowImage();
        void HideImage();
    }
}
