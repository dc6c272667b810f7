/*
 * Names the dialogs that can be shown over a window; declaration order sets each integer value.
 */
namespace naichilab
{
    /// <summary>
    /// ウィンドウの上に重ねて表示するダイアログ
    /// </summary>
    public enum Dialogs
    {
        FieldSelect,
        Status,
        Help,
        Setting,
        Review,
        ReviewEnding,
        ClearHint,
        TutorialShinka,
        TutorialOdekake,
        EndConfirm,
    }
}
