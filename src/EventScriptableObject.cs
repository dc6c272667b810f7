/*
 * A designer-authored asset describing one event: its localized title and message, the camera and
 * character layout, and two selectable answers. Each answer has localized text and five per-stat
 * deltas. EventProcessor reads the text, layout and deltas. EventRandomSelector reads Enabled and
 * Stock to decide how often the event enters its shuffled queue.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// Adds a menu entry for creating a new event asset named Event.asset.
    /// </summary>
    [CreateAssetMenu(fileName = "Event.asset", menuName = "SunHuman/Event")]
    public class EventScriptableObject : ScriptableObject
    {
        [Header("イベント")]
        [SerializeField]
        public Sprite Thumbnail;
        [SerializeField]
        public Fields Field;
        /// <summary>
        /// EventID keys the saved done-status and is sent lower-cased in the EventFinished
        /// analytics event.
        /// </summary>
        [SerializeField]
        public string EventID;
        [SerializeField]
        public string Title;
        [SerializeField]
        public string TitleEN;
        [SerializeField, Multiline]
        public string Message;
        [SerializeField, Multiline]
        public string MessageEN;

        [Header("表示")]
        [SerializeField]
        public Vector2 Position;
        /// <summary>
        /// ZoomCenter and ZoomRatio are passed to the stage camera's Zoom when the event starts;
        /// ResetZoom undoes it at the end.
        /// </summary>
        [SerializeField]
        public Vector2 ZoomCenter;
        /// <summary>
        /// The character is pinned here for the duration of the event and released by
        /// ResetPosition.
        /// </summary>
        [SerializeField]
        public Vector2 CharacterPosition;
        [SerializeField]
        public float ZoomRatio;
        
        [Header("回答A")]
        [SerializeField, Multiline]
        public string SelectionA;
        [SerializeField, Multiline]
        public string SelectionA_EN;
        /// <summary>
        /// Shown as the first result line after A is chosen, before the per-stat change lines.
        /// </summary>
        [SerializeField, Multiline]
        public string AnswerA;
        [SerializeField, Multiline]
        public string AnswerA_EN;
        /// <summary>
        /// The five StatusA values are requested stat deltas: positive raises, negative lowers,
        /// zero leaves the stat alone. GetStatusA packs them into a CharacterStatus.
        /// </summary>
        [SerializeField]
        public int StatusA_Kappatsu;
        [SerializeField]
        public int StatusA_Osyaberi;
        [SerializeField]
        public int StatusA_Unique;
        [SerializeField]
        public int StatusA_Sunao;
        [SerializeField]
        public int StatusA_Positive;

        [Header("回答B")]
        [SerializeField, Multiline]
        public string SelectionB;
        [SerializeField, Multiline]
        public string SelectionB_EN;
        [SerializeField, Multiline]
        public string AnswerB;
        [SerializeField, Multiline]
        public string AnswerB_EN;
        /// <summary>
        /// The StatusB values mirror StatusA and are packed by GetStatusB.
        /// </summary>
        [SerializeField]
        public int StatusB_Kappatsu;
        [SerializeField]
        public int StatusB_Osyaberi;
        [SerializeField]
        public int StatusB_Unique;
        [SerializeField]
        public int StatusB_Sunao;
        [SerializeField]
        public int StatusB_Positive;

        [SerializeField, Tooltip("イベントを発生させるかどうか")]
        public bool Enabled = true;
        [SerializeField, Tooltip("イベント在庫数")]
        public int Stock = 10;

        /// <summary>
        /// Fills only the layout and the two selection texts, and uses the asset name as the Title;
        /// all text, answer and status fields are left unchanged.
        /// </summary>
        public void SetSample(Vector2 pos, Vector2 zoomPos, Vector2 charaPos, float zoomRatio, string selA, string selB)
        {
            this.Title = this.name;
            this.Position = pos;
            this.ZoomCenter = zoomPos;
            this.CharacterPosition = charaPos;
            this.ZoomRatio = zoomRatio;
            this.SelectionA = selA;
            this.SelectionB = selB;
        }

        /// <summary>
        /// Builds a new CharacterStatus on each call, so the caller can pass it on without changing
        /// the asset.
        /// </summary>
        public CharacterStatus GetStatusA()
        {
            CharacterStatus status = new CharacterStatus();
            status.SetValue(CharacterStatusType.Kappatsu, this.StatusA_Kappatsu);
            status.SetValue(CharacterStatusType.Osyaberi, this.StatusA_Osyaberi);
            status.SetValue(CharacterStatusType.Unique, this.StatusA_Unique);
            status.SetValue(CharacterStatusType.Sunao, this.StatusA_Sunao);
            status.SetValue(CharacterStatusType.Positive, this.StatusA_Positive);
            return status;
        }

        public CharacterStatus GetStatusB()
        {
            CharacterStatus status = new CharacterStatus();
            status.SetValue(CharacterStatusType.Kappatsu, this.StatusB_Kappatsu);
            status.SetValue(CharacterStatusType.Osyaberi, this.StatusB_Osyaberi);
            status.SetValue(CharacterStatusType.Unique, this.StatusB_Unique);
            status.SetValue(CharacterStatusType.Sunao, this.StatusB_Sunao);
            status.SetValue(CharacterStatusType.Positive, this.StatusB_Positive);
            return status;
        }
    }
}
